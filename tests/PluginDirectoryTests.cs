/*
 * Tests FrequentTasksList reading and the ClassAssembly type converter, which both resolve names
 * against PluginMgr.Current.PluginDirectory. The constructor creates a fresh temp folder and sets
 * it as that directory, and Dispose deletes it. Sharing the PluginMgr collection with TaskTests
 * keeps xUnit from running these alongside other tests that change the shared manager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Welrano.PluginFramework;
using Xunit;

namespace Welrano.PluginFramework.Tests
{
	/// <summary>
	/// FrequentTasksList and ClassAssemblyConverter, which both look in PluginMgr.Current.PluginDirectory.
	/// </summary>
	[Collection("PluginMgr")]
	public class PluginDirectoryTests : IDisposable
	{
		/// <summary>
		/// Uses a random name for each test instance. xUnit builds a new instance for every fact,
		/// so each fact gets its own folder.
		/// </summary>
		readonly string _Directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public PluginDirectoryTests()
		{
			Directory.CreateDirectory(_Directory);
			PluginMgr.Current.PluginDirectory = _Directory;
		}

		public void Dispose()
		{
			Directory.Delete(_Directory, true);
		}

		[Fact]
		public void FrequentTasksListReadsHexPrioritiesAndDecimalRunCount()
		{
			// Priorities are read as hex and RunCount as decimal: "1A" gives 26, "10" gives 16,
			// and RunCount "12" stays 12. Bare has no attributes, so all of its Set flags stay
			// false.
			File.WriteAllText(Path.Combine(_Directory, "Frequent.xml"),
				"<FrequentTasksList><Task Key=\"Open\" FrequentTasksPriority=\"1A\" CategoryFeaturedTasksPriority=\"10\" RunCount=\"12\"/><Task Key=\"Bare\"/></FrequentTasksList>");

			var tasks = new FrequentTasksList("Frequent.xml").FrequentTasks;

			Assert.Equal(2, tasks.Count);
			Assert.Equal("Open", tasks[0].Key);
			Assert.Equal(26u, tasks[0].FrequentTasksPriority);
			Assert.Equal(16u, tasks[0].CategoryFeaturedTasksPriority);
			Assert.Equal(12, tasks[0].RunCount);
			Assert.True(tasks[0].FrequentTasksPrioritySet && tasks[0].CategoryFeaturedTasksPrioritySet && tasks[0].RunCountSet);
			Assert.False(tasks[1].FrequentTasksPrioritySet || tasks[1].CategoryFeaturedTasksPrioritySet || tasks[1].RunCountSet);
		}

		[Fact]
		public void FrequentTasksListIsEmptyForNoNameMissingFileOrOtherExtension()
		{
			File.WriteAllText(Path.Combine(_Directory, "Frequent.txt"), "<FrequentTasksList><Task Key=\"Open\"/></FrequentTasksList>");

			Assert.Empty(new FrequentTasksList("").FrequentTasks);
			Assert.Empty(new FrequentTasksList("Missing.xml").FrequentTasks);
			// A name that does not end in .xml is ignored even though the file exists and its
			// content is valid.
			Assert.Empty(new FrequentTasksList("Frequent.txt").FrequentTasks);
		}

		[Fact]
		public void FrequentTasksListKeepsTasksReadBeforeABadValue()
		{
			File.WriteAllText(Path.Combine(_Directory, "Bad.xml"),
				"<FrequentTasksList><Task Key=\"Good\" RunCount=\"3\"/><Task Key=\"Bad\" FrequentTasksPriority=\"ZZ\"/><Task Key=\"After\"/></FrequentTasksList>");

			// "ZZ" is not hex, so reading stops at Bad. Good is kept, and neither Bad nor After is
			// added.
			var tasks = new FrequentTasksList("Bad.xml").FrequentTasks;

			Assert.Single(tasks);
			Assert.Equal("Good", tasks[0].Key);
		}

		static Assembly Convert(string value)
		{
			ContentTask task = new ContentTask();
			return (Assembly)TypeDescriptor.GetProperties(task)["ClassAssembly"].Converter.ConvertFrom(value);
		}

		[Fact]
		public void ClassAssemblyConvertsFromLoadedNamePluginDirectoryAndRootedPath()
		{
			Assembly library = typeof(Task).Assembly;
			string pluginCopy = Path.Combine(_Directory, "PluginCopy.dll");
			// A copy under a different file name lets Location show whether a name was loaded from
			// the plugin folder or matched the library already loaded.
			File.Copy(library.Location, pluginCopy);

			// A loaded assembly's name returns that same assembly, "PluginCopy" resolves to the
			// copy in the plugin directory, and a rooted path loads from that path.
			Assert.Same(library, Convert("Welrano.PluginFramework"));
			Assert.Equal(pluginCopy, Convert("PluginCopy").Location);
			Assert.Equal(library.Location, Convert(library.Location).Location);
			// A rooted path to an absent file converts to null rather than throwing.
			Assert.Null(Convert(Path.Combine(_Directory, "Missing.dll")));
		}
	}
}
