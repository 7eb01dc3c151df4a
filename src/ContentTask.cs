/*
 * Holds settings for a task that shows content, and converts a string into a loaded assembly for
 * its ClassAssembly property. The converter tries a rooted path first, then assemblies already
 * loaded in the app domain, then the plugin directory, then the entry assembly's directory. It
 * returns null when none of these yields a file.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;

namespace Welrano.PluginFramework
{
	public class ClassAssemblyConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if(value is string)
			{
				Assembly    assembly = null;
				string      strAssembly = (string)value;
				string      strExtension = Path.GetExtension(strAssembly);

				// A bare name gets ".dll", so "Reports" becomes "Reports.dll", while "Reports.exe"
				// is kept as given.
				if(string.IsNullOrEmpty(strExtension))
					strAssembly += ".dll";

				if(Path.IsPathRooted(strAssembly))
				{
					if(File.Exists(strAssembly))
						assembly = Assembly.LoadFile(strAssembly);
				}
				else
				{
					Assembly[]	loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

					foreach( Assembly a in loadedAssemblies )
					{
						// The string as passed in is matched case-insensitively, without the
						// ".dll" added above.
						if( string.Compare(a.GetName().Name, (string)value, true) == 0 )
						{
							assembly = a;
							break;
						}
					}

					if( assembly == null )
					{
						// Relative names are tried under PluginMgr.Current.PluginDirectory before
						// the entry assembly's own directory.
						string strAssemblyPath = Path.Combine(PluginMgr.Current.PluginDirectory, strAssembly);

						if(File.Exists(strAssemblyPath))
						{
							assembly = Assembly.LoadFile(strAssemblyPath);
						}
						else
						{
							// check app dir
							strAssemblyPath = Path.Combine( Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
															strAssembly);

							if(File.Exists(strAssemblyPath))
								assembly = Assembly.LoadFile(strAssemblyPath);
						}
					}
				}

				// Returns null when no candidate file exists; values that are not strings go to
				// the base converter.
				return assembly;
			}

			return base.ConvertFrom(context, culture, value);
		}
	}

	public class ContentTask : Task
	{
		private Uri _ContentUri;
		private string _ClassName;
		private Assembly _ClassAssembly;
		private string _ClassAssemblyLocation;
		private bool _ProjectSaveEnabled;
		private bool _bShowHtml;
		private string _FullTypeName;
		private string _LocalHtmlPage;

		public string ClassName
		{
			get { return _ClassName; }
			set { _ClassName = value; }
		}

		/// <summary>
		/// Lets a string value for this property be turned into an Assembly through
		/// ClassAssemblyConverter.
		/// </summary>
		[TypeConverter(typeof(ClassAssemblyConverter))]
		public Assembly ClassAssembly
		{
			get { return _ClassAssembly; }
			set { _ClassAssembly = value; }
		}

		public string ClassAssemblyLocation
		{
			get { return _ClassAssemblyLocation; }
			set { _ClassAssemblyLocation = value; }
		}

		public Uri ContentUri
		{
			get { return _ContentUri; }
			set { _ContentUri = value; }
		}

		public bool ProjectSaveEnabled
		{
			get { return _ProjectSaveEnabled; }
			// This is the only property in ContentTask that raises PropertyChanged.
			set { _ProjectSaveEnabled = value; NotifyPropertyChanged("ProjectSaveEnabled"); }
		}

		public bool bShowHtml
		{
			get { return _bShowHtml; }
			set { _bShowHtml = value; }
		}

		public string FullTypeName
		{
			get { return _FullTypeName; }
			set { _FullTypeName = value; }
		}

		public string LocalHtmlPage
		{
			get { return _LocalHtmlPage; }
			set { _LocalHtmlPage = value; }
		}
	}

}
