using System;

namespace Welrano.PluginFramework
{
	/// <summary>
	/// Displays its category's name, description and icon; while Category does not resolve,
	/// DisplayName gives the task's own name and the other two getters throw.
	/// </summary>
	public class GuidePageTask : ContentTask
	{
		public override String DisplayName
		{
			get { return this.Category != null ? this.Category.DisplayName : base.DisplayName; }
		}
		public override String Description
		{
			get { return this.Category.Description; }
		}
		public override Object Icon
		{
			get { return this.Category.Icon; }
		}

		private string _HelpFile = string.Empty;
		public string HelpFile
		{ 
			get { return _HelpFile; }
			set { _HelpFile = value; }
		}
		private string _HelpTopic = string.Empty;        
		public string HelpTopic
		{
			get { return _HelpTopic; }
			set { _HelpTopic = value; }
		}
	}
}
