/*
 * Adds a creation mode, a long name, busy text and an active-list flag to a content task.
 * CreateKind defaults to OnlyOnce and AddToActiveList to true, and only LongName raises
 * PropertyChanged.
 */
using System.Windows;


namespace Welrano.PluginFramework
{
	public class EmbeddedTask : ContentTask
	{
        public CreateKind CreateKind
        {
            get { return _CreateKind; }
            set { _CreateKind = value; }
        }

		private string _LongName = "";
	    public string LongName
	    {
		    get { return _LongName; }
		    set { _LongName = value; NotifyPropertyChanged("LongName"); }
	    }

		private string _BusyText = "";
		public string BusyText
		{
			get { return _BusyText; }
			set { _BusyText = value; }
		}

		private bool _AddToActiveList = true;
		public bool AddToActiveList
		{
			get { return _AddToActiveList; }
			set { _AddToActiveList = value; }
		}
		          
        private CreateKind _CreateKind = CreateKind.OnlyOnce;
	}
}
