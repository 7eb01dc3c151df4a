/*
 * Checks how Category and Categories behave: lookup by key, the cached read-only view, the
 * fallback for the menu name, and the change notice from the Icon property. Each fact builds its
 * own objects, so none of them touches PluginMgr.
 */
using System.Collections.Generic;
using Welrano.PluginFramework;
using Xunit;

namespace Welrano.PluginFramework.Tests
{
	public class CategoryTests
	{
		static Category Make(string key, string displayName)
		{
			Category category = new Category();
			category.Key = key;
			category.DisplayName = displayName;
			return category;
		}

		[Fact]
		public void IndexerFindsFirstByKeyAndNullWhenAbsent()
		{
			Categories categories = new Categories();
			Category first = Make("a", "First");
			categories.Add(first);
			// A second category with the same key is added so the indexer must still return the
			// first one, not the later one.
			categories.Add(Make("a", "Second"));

			Assert.Same(first, categories["a"]);
			Assert.Null(categories["missing"]);
		}

		[Fact]
		public void AsReadonlyIsOneCachedViewThatFollowsAdds()
		{
			Categories categories = new Categories();
			// The view is taken before the Add. The later count of one shows that it follows the
			// live list rather than holding a snapshot.
			var view = categories.AsReadonly;
			categories.Add(Make("a", "A"));

			Assert.Same(view, categories.AsReadonly);
			Assert.Single(view);
		}

		[Fact]
		public void MenuDisplayNameFallsBackToDisplayNameWhenEmpty()
		{
			Category category = Make("a", "Display");
			Assert.Equal("Display", category.MenuDisplayName);
			category.MenuDisplayName = "Menu";
			Assert.Equal("Menu", category.MenuDisplayName);
			// An empty string counts as unset, just like never setting the menu name.
			category.MenuDisplayName = "";
			Assert.Equal("Display", category.MenuDisplayName);
		}

		[Fact]
		public void IconIsDependencyPropertyAndRaisesPropertyChanged()
		{
			Category category = new Category();
			List<string> changed = new List<string>();
			category.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
			object icon = new object();

			category.Icon = icon;

			Assert.Same(icon, category.GetValue(Category.IconProperty));
			// Exactly one notice, named Icon, must be raised. A second event for the same change
			// would make the list longer and fail the check.
			Assert.Equal(new[] { "Icon" }, changed);
		}
	}
}
