/*
 * Checks FileAssociations.Add and GetItem. Extensions in any case and with extra dots match one
 * stored ".txt", and only one association is kept per extension. A smaller priority number
 * replaces the existing association, while an equal or larger one is refused.
 */
using Welrano.PluginFramework;
using Xunit;

namespace Welrano.PluginFramework.Tests
{
	public class FileAssociationsTests
	{
		[Fact]
		public void AddKeepsOnePerExtensionAndLowerPriorityNumberWins()
		{
			FileAssociations associations = new FileAssociations();

			Assert.True(associations.Add(new FileAssociation("..Txt", "Editor", 5)));
			Assert.Equal(".txt", associations.GetItem("txt").Extension);
			// Equal priority 5 is refused, so a tie leaves the first association in place.
			Assert.False(associations.Add(new FileAssociation(".TXT", "Viewer", 5)));
			Assert.False(associations.Add(new FileAssociation("txt", "Viewer", 9)));
			Assert.Equal("Editor", associations.GetItem("TXT").TaskKey);

			// 2 is below 5, so Notepad replaces Editor and Add reports true.
			Assert.True(associations.Add(new FileAssociation("txt", "Notepad", 2)));
			Assert.Equal("Notepad", associations.GetItem("..txt").TaskKey);
			Assert.Null(associations.GetItem("doc"));
		}

		[Fact]
		public void AddRefusesNullOrIncompleteAssociations()
		{
			FileAssociations associations = new FileAssociations();

			Assert.False(associations.Add(null));
			// A default association and an empty task key are both refused, and nothing is stored
			// for txt.
			Assert.False(associations.Add(new FileAssociation()));
			Assert.False(associations.Add(new FileAssociation("txt", "", 1)));
			Assert.Null(associations.GetItem("txt"));
		}
	}
}
