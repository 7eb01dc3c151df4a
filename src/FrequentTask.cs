/*
 * Holds one task's values as read from a frequent-tasks list: two priorities and a run count, each
 * paired with a flag.
 */
using System;

namespace Welrano.PluginFramework
{
	public class FrequentTask
	{
		string _Key;
		UInt32 _FrequentTasksPriority;
		/// <summary>
		/// The Set flags become true only when the matching attribute was present, since the value
		/// alone cannot tell an absent attribute from zero.
		/// </summary>
		bool _FrequentTasksPrioritySet;
		UInt32 _CategoryFeaturedTasksPriority;
		bool _CategoryFeaturedTasksPrioritySet;
		/// <summary>
		/// Stored as long, though the list reader parses it as a 32-bit integer.
		/// </summary>
		long _RunCount;
		bool _RunCountSet;

		public FrequentTask()
		{ }

		public string Key
		{
			get
			{
				return _Key;
			}
			set
			{
				_Key = value;
			}
		}

		public UInt32 FrequentTasksPriority
		{
			get
			{
				return _FrequentTasksPriority;
			}
			set
			{
				_FrequentTasksPriority = value;
			}
		}

		public bool FrequentTasksPrioritySet
		{
			get
			{
				return _FrequentTasksPrioritySet;
			}
			set
			{
				_FrequentTasksPrioritySet = value;
			}
		}

		public UInt32 CategoryFeaturedTasksPriority
		{
			get
			{
				return _CategoryFeaturedTasksPriority;
			}
			set
			{
				_CategoryFeaturedTasksPriority = value;
			}
		}

		public bool CategoryFeaturedTasksPrioritySet
		{
			get
			{
				return _CategoryFeaturedTasksPrioritySet;
			}
			set
			{
				_CategoryFeaturedTasksPrioritySet = value;
			}
		}

		public long RunCount
		{
			get
			{
				return _RunCount;
			}
			set
			{
				_RunCount = value;
			}
		}

		public bool RunCountSet
		{
			get
			{
				return _RunCountSet;
			}
			set
			{
				_RunCountSet = value;
			}
		}
	}
}
