namespace Welrano.PluginFramework
{
	/// <summary>
	/// How often an embedded task's content may be created.
	/// </summary>
	public enum CreateKind
	{
		OnlyOnce
	}
}
