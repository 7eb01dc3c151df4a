/*
 * Checks how Task finds its category and subcategory through the shared PluginMgr list, the
 * menu-name fallback, the launcher flag, a run count that only rises, and GuidePageTask taking its
 * text and icon from its category. The static constructor registers one category with a Convert
 * child a single time for all these facts, and it stays in the list afterwards.
 */
using System;
using System.Reflection;
using Welrano.PluginFramework;
using Xunit;

namespace Welrano.PluginFramework.Tests
{
	/// <summary>
	/// Puts every class that touches PluginMgr.Current into one collection, so xUnit runs them one
	/// after another instead of in parallel.
	/// </summary>
	[CollectionDefinition("PluginMgr")]
	public class PluginMgrCollection { }

	[Collection("PluginMgr")]
	public class TaskTests
	{
		// Stays registered, so a GuidePageTask finalized later still resolves its category.
		static readonly Category Tools = new Category { Key = "TaskTests.Tools", DisplayName = "Tools", Description = "Everyday tools", Icon = "tools-icon" };

		static TaskTests()
		{
			Tools.Children.Add(new Category { Key = "Convert" });
			PluginMgr.Current.CategoryList.Add(Tools);
		}

		[Fact]
		public void TaskFindsCategoryAndSubCategoryThroughPluginMgr()
		{
			Task task = new Task();
			task.CategoryKey = "TaskTests.Tools";
			task.SubCategoryKey = "Convert";

			Assert.Same(Tools, task.Category);
			Assert.Same(Tools.Children["Convert"], task.SubCategory);

			task.SubCategoryKey = "NoSuchChild";
			// An unknown subcategory key falls back to the category itself.
			Assert.Same(Tools, task.SubCategory);

			task.CategoryKey = "NoSuchCategory";
			// With no category found, SubCategory is null as well.
			Assert.Null(task.Category);
			Assert.Null(task.SubCategory);
		}

		[Fact]
		public void MenuDisplayNameFallsBackAndIsLauncherOnlyForLauncherTask()
		{
			Task task = new Task();
			task.DisplayName = "Open";
			Assert.Equal("Open", task.MenuDisplayName);
			task.MenuDisplayName = "Open...";
			Assert.Equal("Open...", task.MenuDisplayName);

			Assert.False(task.IsLauncher);
			Assert.False(new EmbeddedTask().IsLauncher);
			Assert.True(new LauncherTask().IsLauncher);
		}

		[Fact]
		public void RunCountOnlyRises()
		{
			Task task = new Task();
			// Setting 3 after 5 is ignored, so the count stays 5.
			task.RunCount = 5;
			task.RunCount = 3;
			Assert.Equal(5, task.RunCount);
		}

		[Fact]
		public void GuidePageTaskShowsItsCategory()
		{
			GuidePageTask guide = new GuidePageTask();
			guide.CategoryKey = "TaskTests.Tools";

			Assert.Equal("Tools", guide.DisplayName);
			Assert.Equal("Everyday tools", guide.Description);
			Assert.Equal("tools-icon", guide.Icon);
		}

		static void RunFinalizer(Task task)
		{
			// Runs it now, as the collector would, and only this once.
			GC.SuppressFinalize(task);
			// Finalize is protected, so it is reached through reflection with NonPublic and
			// Instance.
			typeof(Task).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(task, null);
		}

		[Fact]
		public void GuidePageTaskWithoutItsCategoryTakesAKeyAndIsFinalized()
		{
			GuidePageTask guide = new GuidePageTask();
			guide.CategoryKey = "NoSuchCategory";
			guide.DisplayName = "Lost guide";
			// Key is set once the category is known to be missing. The fact then expects
			// DisplayName to keep its own value and the finalizer to run without throwing.
			guide.Key = "TaskTests.LostGuide";

			Assert.Equal("Lost guide", guide.DisplayName);
			RunFinalizer(guide);
		}
	}
}
