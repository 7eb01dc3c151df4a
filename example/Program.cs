using System;
using System.ComponentModel;
using System.Configuration;
using Welrano.PluginFramework;

namespace Example
{
	/// <summary>
	/// A short host: sets up the plugin manager, makes a few tasks, records a run of each, and reads a
	/// frequent-tasks file. Usage: Example.exe &lt;plugin folder&gt; [frequent-tasks file]
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			if( args.Length < 1 )
			{
				Console.Error.WriteLine("usage: Example.exe <plugin folder> [frequent-tasks file]");
				return 2;
			}

			// A host with user settings has a per-user configuration file; the tracking files sit beside it.
			ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).Save(ConfigurationSaveMode.Modified, true);

			PluginMgr.Current.PluginDirectory = args[0];
			Category tools = new Category { Key = "Tools", DisplayName = "Tools", Description = "Everyday tools" };
			tools.Children.Add(new Category { Key = "Convert", DisplayName = "Convert" });
			PluginMgr.Current.CategoryList.Add(tools);

			// Key goes last: setting it reads the task's stored run count.
			Task open = new Task { CategoryKey = "Tools", SubCategoryKey = "Convert", DisplayName = "Open file", Key = "OpenFile" };
			LauncherTask launch = new LauncherTask { CategoryKey = "Tools", DisplayName = "Launch browser", Key = "LaunchBrowser" };
			GuidePageTask guide = new GuidePageTask { CategoryKey = "Tools", Key = "ToolsGuide" };
			EmbeddedTask editor = new EmbeddedTask { CategoryKey = "Tools", DisplayName = "Editor", Key = "Editor" };
			editor.ClassAssembly = (System.Reflection.Assembly)TypeDescriptor.GetProperties(editor)["ClassAssembly"].Converter.ConvertFrom("Welrano.PluginFramework");

			foreach( Task task in new Task[] { open, launch, guide, editor } )
			{
				Console.WriteLine("{0}: category {1}, subcategory {2}, launcher {3}, run count {4}",
					task.DisplayName, task.Category, task.SubCategory, task.IsLauncher, task.RunCount);
				task.RunCount = task.RunCount + 1;
				task.LastRunTime = DateTime.Now;
			}
			Console.WriteLine("Editor class assembly: {0}", editor.ClassAssembly.GetName().Name);

			FileAssociations associations = new FileAssociations();
			associations.Add(new FileAssociation("TXT", editor.Key, 1));
			Console.WriteLine(".txt opens with {0}", associations.GetItem(".txt").TaskKey);

			if( args.Length > 1 )
			{
				foreach( FrequentTask frequent in new FrequentTasksList(args[1]).FrequentTasks )
				{
					Console.WriteLine("frequent {0}: priority {1}, featured priority {2}, run count {3}",
						frequent.Key, frequent.FrequentTasksPriority, frequent.CategoryFeaturedTasksPriority, frequent.RunCount);
				}
			}
			return 0;
		}
	}
}
