namespace Welrano.PluginFramework
{
	/// <summary>
	/// Where a category is shown.
	/// </summary>
	public enum DisplayLocation
	{
		FileMenuAndCategoryList
	}
}
