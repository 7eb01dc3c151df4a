/*
 * Describes a plugin task for data binding: display names, category keys, priorities, state, file
 * associations, and a run count with a last run time. Category and SubCategory are looked up on
 * each read from PluginMgr.Current.CategoryList using the stored keys. Setting Key reads tracking
 * info from a per-task file beside the user's configuration file, and the finalizer writes it back
 * using whatever Key holds then. Most setters raise PropertyChanged, though several plain ones do
 * not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Configuration;
using UTrace = Framework.UTrace;

namespace Welrano.PluginFramework
{
    public class Task : INotifyPropertyChanged
    {
		public enum TaskState
		{
			Unknown, Normal, Hidden, Trial, TrialOver
		}
		
		public class TaskTrackingInfo
		{
			/// <summary>
			/// Public fields, so XmlSerializer writes and reads them as the elements of the
			/// tracking file; LastRunTime starts at DateTime.MinValue.
			/// </summary>
			public long				RunCount = 0;
			public DateTime			LastRunTime = new DateTime();
		}

		private string _GrayURL = string.Empty;
		private string _Key            = string.Empty;
        private string _MenuDisplayName = string.Empty;
        private string _DisplayName    = string.Empty;
        private string _Description    = string.Empty;
		private string _CategoryKey    = string.Empty;
		private string _SubCategoryKey = string.Empty;
		/// <summary>
		/// The priority fields start at int.MaxValue (2147483647), not at the uint maximum.
		/// </summary>
		private uint _Priority = int.MaxValue;
		private uint _CategoryFeaturedTasksPriority = int.MaxValue;
		private uint _FrequentTasksPriority = int.MaxValue;
		private string _TrialFeatureName = string.Empty;
		private TaskTrackingInfo _TaskTrackingInfo = new TaskTrackingInfo();
		private List<FileAssociation>	_FileAssociationList = new List<FileAssociation>();
        private bool _ShowInMenus = true;
		private bool _ShowInFrequentTasksList = true;
		private bool _EnableWriteTrackingInfo = true;
        /// <summary>
        /// An internal field, so code in the same assembly can set the key that the read-only
        /// PluginKey returns.
        /// </summary>
        internal string _PluginKey = string.Empty;

		private bool _IsGrayLauncher = false;
		private string _PopupText;
		private string _LearnMoreText;
		private string _tpid;
		private bool _bUnavailable = false;


		// Start of data binding specific vars. 
		private object _Icon = null;
		private TaskState _State = TaskState.Unknown;

		// End of data binding specific vars

        public Task() { }

        /// <summary>
        /// Tracking info is saved from the finalizer, so it is written only when the object is
        /// collected, and this runs on the finalizer thread; a failed write is logged.
        /// </summary>
        ~Task()
        {
            // Clearing EnableWriteTrackingInfo before collection skips the write.
            if(EnableWriteTrackingInfo)
            {
                try
                {
                    WriteTrackingInfo();
                }
                catch (Exception ex)
                {
                    UTrace.TraceOut.Error(ex);
                }
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public virtual string MenuDisplayName
        {
            get 
			{
				// Falls back to the _DisplayName field, not to the virtual DisplayName, so a
				// subclass that overrides DisplayName does not change the menu name.
				if(string.IsNullOrEmpty(_MenuDisplayName))
				{
					return _DisplayName;
				}
				return _MenuDisplayName;
			}
            set
			{ 
                _MenuDisplayName = value;
                NotifyPropertyChanged("MenuDisplayName");
			}
        }
		public virtual string DisplayName
        {
            get 
			{
				return _DisplayName;
			}
            set
			{ 
                _DisplayName = value;
                NotifyPropertyChanged("DisplayName");
			}
        }
		public virtual Category Category
		{
			get
			{
				// Looked up again on every read, so it follows changes to CategoryKey and to the
				// manager's category list.
				return PluginMgr.Current.CategoryList[CategoryKey];
			}
		}
		public virtual string CategoryKey
		{
			get
			{
				return _CategoryKey;
			}
			set
			{
				_CategoryKey = value;
                NotifyPropertyChanged("CategoryKey");
			}
		}

		public virtual Category SubCategory
		{
			get
			{
				// Returns the child whose key equals SubCategoryKey. When no child matches or
				// Category is null, it returns Category itself, which may be null. Each use of
				// Category here repeats the lookup.
				if( (Category != null) && (Category.Children != null) )
				{
					Category c = Category.Children[SubCategoryKey];
					if( c != null )
					{
						return c;
					}
					return Category;
				}
				return Category;
			}
		}
		public virtual string SubCategoryKey
		{
			get
			{
				return _SubCategoryKey;
			}
			set
			{
				_SubCategoryKey = value;
                NotifyPropertyChanged("SubCategoryKey");
			}
		}
		public virtual UInt32 Priority
		{
			get { return _Priority; }
			set { _Priority = value; NotifyPropertyChanged("Priority"); }
		}
		public virtual UInt32 CategoryFeaturedTasksPriority
		{
			get { return _CategoryFeaturedTasksPriority; }
			set { _CategoryFeaturedTasksPriority = value; NotifyPropertyChanged("CategoryFeaturedTasksPriority"); }
		}
		public virtual UInt32 FrequentTasksPriority
		{
			get { return _FrequentTasksPriority; }
			set { _FrequentTasksPriority = value; NotifyPropertyChanged("FrequentTasksPriority"); }
		}
		public virtual String Description
		{
			get { return _Description;}
			set { _Description = value; NotifyPropertyChanged("Description");}
		}
		public virtual object Icon
		{
			get { return _Icon; }
			set { _Icon = value; NotifyPropertyChanged("Icon"); }
		}
        public virtual string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
                // Setting Key loads tracking info for the new key at once. A file that reads
                // replaces the current run count and last run time, a read error resets them to
                // defaults, and a missing file leaves the previous values.
                ReadTrackingInfo();
            }
        }
		public virtual TaskState State
		{
			get { return _State; }
			set { _State = value; NotifyPropertyChanged("State"); }
		}
		public virtual string TrialFeatureName
		{
			get { return _TrialFeatureName; }
			set { _TrialFeatureName = value;}
		}
        public virtual long RunCount
        {
            get
            {
				return _TaskTrackingInfo.RunCount;
            }
            set
            {
				// Only increases are kept: with RunCount 5, setting 3 leaves 5 and setting 6
				// stores 6.
				if (_TaskTrackingInfo.RunCount < value)
				{
					_TaskTrackingInfo.RunCount = value;
				}
            }
        }
        public virtual DateTime LastRunTime
        {
            get
            {
                return _TaskTrackingInfo.LastRunTime;
            }
            set
            {
				_TaskTrackingInfo.LastRunTime = value;
            }
        }
        public virtual string  PluginKey
        {
			get { return _PluginKey; }
        }
		public virtual List<FileAssociation> FileAssociationList
		{
			get { return _FileAssociationList; }
			set { _FileAssociationList = value; }
		}
        public virtual bool ShowInMenus
        {
            get
            {
                return _ShowInMenus;
            }
            set
            {
                _ShowInMenus = value;
            }
        }
        public virtual bool IsLauncher
        {
            get
            {
                // True for LauncherTask and for any subclass of it.
                return this is LauncherTask;
            }
        }

		public string GrayURL
		{
			get
			{
				return _GrayURL;
			}
			set
			{
				_GrayURL = value;
			}
		}

		public bool IsGrayLauncher
		{
			get
			{
				return _IsGrayLauncher;
			}
			set
			{
				_IsGrayLauncher = value;
			}
		}
		public string PopupText
		{
			get
			{
				return _PopupText;
			}
			set
			{
				_PopupText = value;
			}
		}
		public string LearnMoreText
		{
			get
			{
				return _LearnMoreText;
			}
			set
			{
				_LearnMoreText = value;
			}
		}
		public string tpid
		{
			get
			{
				return _tpid;
			}
			set
			{
				_tpid = value;
			}
		}

		public bool bUnavailable
		{
			get
			{
				return _bUnavailable;
			}
			set
			{
				_bUnavailable = value;
			}
		}


		bool _NeedsAttention = false;
		public virtual bool NeedsAttention {
			get
			{
				return _NeedsAttention;
			}
			set
			{
				_NeedsAttention = value;
				NotifyPropertyChanged("NeedsAttention");
			}
		}
		public virtual bool ShowInFrequentTasksList
		{
			get
			{
				return _ShowInFrequentTasksList;
			}
			set
			{
				_ShowInFrequentTasksList = value;
				NotifyPropertyChanged("ShowInFrequentTasksList");
			}
		}
		/// <summary>
		/// Only the finalizer checks this flag; reading on Key assignment happens regardless.
		/// </summary>
		public virtual bool EnableWriteTrackingInfo
		{
			get
			{
				return _EnableWriteTrackingInfo;
			}
			set
			{
				_EnableWriteTrackingInfo = value;
			}
		}

		/// <summary>
		/// Builds the tracking file path from the executable's per-user roaming-and-local
		/// configuration.
		/// </summary>
		private bool GetConfigFilePath(out string FilePath)
		{
			bool bDone = false;
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
				
			// The per-user config file must already exist; otherwise this logs and returns false
			// with an empty path, and no tracking info is read or written.
			if( config != null && File.Exists(config.FilePath) )
			{
				// The tracking file is "<Key>.config" in that config file's folder, so Key
				// "Backup" gives "Backup.config" beside the user configuration file.
				FilePath = Path.Combine( Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath), 
										 Key + ".config");
				bDone = true;
			}
			else
			{
				UTrace.TraceOut.Error("Unable to determine tracking info configuration file path for {0} ({1})", DisplayName, Key);
				FilePath = string.Empty;
			}
			return bDone;
		}


		/// <summary>
		/// Called only from the finalizer in Task. It logs the values, serializes the tracking
		/// object to the tracking file, and closes the stream even when serialization throws.
		/// </summary>
		private void WriteTrackingInfo()
		{
			string FilePath;

			if(GetConfigFilePath(out FilePath) == true)
			{
				UTrace.TraceOut.Info("Writing tracking info for {0} ({1}) to {2}", DisplayName, Key, FilePath);
				UTrace.TraceOut.Info("  RunCount={0}, LastRunTime={1}", _TaskTrackingInfo.RunCount, _TaskTrackingInfo.LastRunTime);

				XmlSerializer configSerializer;
				configSerializer = new XmlSerializer(typeof(TaskTrackingInfo));
				if (configSerializer != null)
				{
					// StreamWriter replaces any earlier file content, so each write stores only
					// the current values.
					StreamWriter configStream = new StreamWriter(FilePath);
					if (configStream != null)
					{
						try
						{
							configSerializer.Serialize(configStream, _TaskTrackingInfo);
						}
						finally
						{
							configStream.Close();
						}
					}
					else
					{
						UTrace.TraceOut.Error("Failed to create StreamWriter object from {0}!", FilePath);
					}
				}
				else
				{
					UTrace.TraceOut.Error("Failed to create Xml Serialization object!");
				}
			}

		}


		private void ReadTrackingInfo()
		{
			string FilePath;

			// An empty Key skips reading entirely and keeps the current values.
			if(!string.IsNullOrEmpty(Key) && GetConfigFilePath(out FilePath) == true)
			{
				if (File.Exists(FilePath) == true)
				{
					UTrace.TraceOut.Info("Reading tracking info for {0} ({1}) from {2}", DisplayName, Key, FilePath);

					try
					{
						XmlSerializer configSerializer = new XmlSerializer(typeof(TaskTrackingInfo));
						if (configSerializer != null)
						{
							StreamReader configStream = new StreamReader(FilePath);
							if (configStream != null)
							{
								try
								{
									// A successful read replaces the whole tracking object, so a
									// run count or time set before Key was assigned is lost.
									_TaskTrackingInfo = configSerializer.Deserialize(configStream) as TaskTrackingInfo;
								}
								finally
								{
									configStream.Close();
								}
							}
							else
							{
								UTrace.TraceOut.Error("Failed to create StreamReader object from {0}!", FilePath);
							}
						}
						else
						{
							UTrace.TraceOut.Error("Failed to create Xml Serialization object! (Oh my!)");
						}
					}
					catch (Exception ex)
					{
						UTrace.TraceOut.Error(ex);
						// Any failure while reading starts over from defaults: a count of 0 and a
						// time of DateTime.MinValue.
						_TaskTrackingInfo = new TaskTrackingInfo();
					}
				}
				else
				{
					UTrace.TraceOut.Info("Failed to read tracking info for {0} ({1}) {2} doesn't exist.", DisplayName, Key, FilePath);
					// A missing file keeps the values already held and skips the summary log line.
					return;
				}

				UTrace.TraceOut.Info("  RunCount={0}, LastRunTime={1}", _TaskTrackingInfo.RunCount, _TaskTrackingInfo.LastRunTime);

			}
		}

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected so that subclasses raise the same event, as ContentTask and EmbeddedTask do
        /// for their own properties.
        /// </summary>
        protected void NotifyPropertyChanged(String strName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strName));
            }
        }

        #endregion
    }
}
