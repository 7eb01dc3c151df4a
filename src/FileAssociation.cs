/*
 * Maps a file extension to a task key with a priority, and compares associations by extension,
 * ignoring case.
 */
using System;

namespace Welrano.PluginFramework
{
	public class FileAssociation : IComparable<string>, IComparable<FileAssociation>
	{
		private string _Extension = string.Empty;
		private string _TaskKey   = string.Empty;
		private UInt32	_Priority = UInt32.MaxValue;

		public FileAssociation()
		{ }

		public FileAssociation(string extension, string taskKey, UInt32 priority)
		{
			// The extension is normalized to one leading dot and lower case.
			_Extension = FormatExtension(extension);
			_TaskKey = taskKey;
			_Priority = priority;
		}

		public int CompareTo(FileAssociation target)
		{
			return String.Compare(Extension, FormatExtension(target.Extension), true);
		}

		public int CompareTo(string extension)
		{
			return String.Compare(Extension, FormatExtension(extension), true);
		}

		public string Extension
		{
			get { return _Extension; }
			set { _Extension = FormatExtension(value); }
		}
		public string TaskKey
		{
			get { return _TaskKey; }
			set { _TaskKey = value; }
		}
		public UInt32 Priority
		{
			get { return _Priority; }
			set { _Priority = value; }
		}

		private string FormatExtension(string extension)
		{
			// Strips all leading dots and lower-cases the rest, so "..TXT" and "txt" both become
			// ".txt"; an empty string becomes ".", and null throws NullReferenceException.
			return String.Format(".{0}", extension.TrimStart(new char[] { '.' }).ToLowerInvariant());
		}
	}
}
