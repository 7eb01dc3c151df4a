namespace Welrano.PluginFramework
{
	/// <summary>
	/// A task that launches something outside the application; Task.IsLauncher tells it apart.
	/// </summary>
	public class LauncherTask : Task
	{
	}
}
