namespace Welrano.PluginFramework
{
	/// <summary>
	/// The one plugin manager the host shares through Current: the host sets PluginDirectory and
	/// adds its categories to CategoryList.
	/// </summary>
	public class PluginMgr
	{
		private static PluginMgr _Current = new PluginMgr();
		private string _PluginDirectory = string.Empty;
		private Categories _CategoryList = new Categories();

		public static PluginMgr Current
		{
			get { return _Current; }
		}

		public string PluginDirectory
		{
			get { return _PluginDirectory; }
			set { _PluginDirectory = value; }
		}

		public Categories CategoryList
		{
			get { return _CategoryList; }
		}
	}
}
