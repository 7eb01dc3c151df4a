/*
 * Describes one category node for data binding. Icon and WatermarkIcon are WPF dependency
 * properties, while the other values live in plain fields whose setters raise PropertyChanged by
 * name. Each category owns a Categories collection of children, so categories form a tree that
 * callers fill through Children. MenuDisplayName falls back to DisplayName, and ToString returns
 * DisplayName for display in lists.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Welrano.PluginFramework
{
	public class Category : DependencyObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Registered once for the type, with values stored per instance by the dependency property
		/// system; as with any DependencyObject, they must be set on the thread that created the
		/// object.
		/// </summary>
		public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Category), new PropertyMetadata(null));
		public static DependencyProperty WatermarkIconProperty = DependencyProperty.Register("WatermarkIcon", typeof(object), typeof(Category), new PropertyMetadata(null));

		public override string ToString()
		{
			return DisplayName;
		}


		private string _MenuDisplayName = string.Empty;
		private string _DisplayName = string.Empty;
		private string _Tooltip= string.Empty;
		private string _Key = string.Empty;
		private string _Description = string.Empty;
		/// <summary>
		/// Starts at int.MaxValue (2147483647), not at the uint maximum.
		/// </summary>
		private uint _Priority = int.MaxValue;
		private Categories _Children = new Categories();
		private DisplayLocation _DisplayLocation = DisplayLocation.FileMenuAndCategoryList;
		private GuidePageTask _GuidePageTask = null;

		// Start of Init For Data Binding
		public event PropertyChangedEventHandler PropertyChanged;

		void NotifyPropertyChanged(String strName)
		{
			if( PropertyChanged != null )
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strName));
			}
		}
        public String ToolTip
        {
            get { return _Tooltip; }
            set { _Tooltip = value; NotifyPropertyChanged("ToolTip"); }
        }
		public String Key
		{
			get { return _Key; }
			set { _Key = value; NotifyPropertyChanged("Key"); }
		}
		public Object Icon
		{
			get { return GetValue(IconProperty); }
			// Raises PropertyChanged as well as the dependency property's own change notice, so
			// INotifyPropertyChanged bindings also update.
			set { SetValue(IconProperty, value); NotifyPropertyChanged("Icon"); }
		}
		public Object WatermarkIcon
		{
			get { return GetValue(WatermarkIconProperty); }
			set { SetValue(WatermarkIconProperty, value); NotifyPropertyChanged("WatermarkIcon");}
		}
		public String DisplayName
		{
			get { return _DisplayName; }
			set { _DisplayName = value; 
				NotifyPropertyChanged("DisplayName");
			}
		}
		public String MenuDisplayName
		{
			get
			{
				// A null or empty menu name falls back to the display name field, so DisplayName
				// "Backup" with no menu name shows "Backup"; setting DisplayName raises no
				// MenuDisplayName change.
				if (String.IsNullOrEmpty(_MenuDisplayName))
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
		public String Description
		{
			get { return _Description; }
			set { _Description = value; NotifyPropertyChanged("Description"); }
		}
		public UInt32 Priority
		{
			get { return _Priority; }
			set { _Priority = value; NotifyPropertyChanged("Priority"); }
		}
		public Categories Children
		{
			// There is no setter: the collection is created with the category, so children are
			// added to it rather than replacing it.
			get { return _Children; }
		}
		public DisplayLocation DisplayLocation
		{
			get { return _DisplayLocation; }
			set { _DisplayLocation = value; NotifyPropertyChanged("DisplayLocation"); }
		}
		public GuidePageTask GuidePageTask
		{
			get { return _GuidePageTask; }
			set { _GuidePageTask = value; NotifyPropertyChanged("GuidePageTask"); }
		}
		// End of Init For Data Binding
	}
}
