/*
 * A list of categories whose changes the UI can observe, with lookup by key and a cached read-only
 * view that reflects later additions and removals.
 */
using System.Collections.ObjectModel;

namespace Welrano.PluginFramework
{
	public class Categories : ObservableCollection<Category>
	{
		/// <summary>
		/// Linear, case-sensitive search on Key; the first match wins, and null is returned when no
		/// key matches.
		/// </summary>
		public Category this[string categoryKey]
		{
			get
			{
				Category category = null;

				foreach( Category c in this )
				{
					if( c.Key == categoryKey )
					{
						category = c;
						break;
					}
				}

				return category;
			}
		}

        ReadOnlyObservableCollection<Category> _ReadonlyCategory = null;
		public ReadOnlyObservableCollection<Category> AsReadonly
		{
			get
			{
                if (_ReadonlyCategory == null)
                {
                    _ReadonlyCategory = new ReadOnlyObservableCollection<Category>(this);
                }
				return _ReadonlyCategory;
			}
		}
	}
}
