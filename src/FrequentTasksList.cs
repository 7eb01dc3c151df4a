/*
 * Loads frequent-task entries from an XML file in the plugin directory into a list of FrequentTask
 * objects. A missing name, a missing file or an extension other than ".xml" leaves the list empty.
 * A read or parse error is logged, and the entries added before it are kept.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UTrace = Framework.UTrace;

namespace Welrano.PluginFramework
{
	public class FrequentTasksList
	{
		List<FrequentTask> _FrequentTasks;

		public FrequentTasksList(string file)
		{
			FrequentTasks = new List<FrequentTask>();

			// A null name is replaced by an empty string so Path.Combine does not throw.
			string filepath = Path.Combine(PluginMgr.Current.PluginDirectory, file ?? string.Empty);

			// The extension test ignores case, so "Tasks.XML" is accepted.
			if( !( string.IsNullOrEmpty( file ) || !File.Exists( filepath ) ||
				   Path.GetExtension( filepath ).ToLower() != ".xml" ) )
			{
				XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
				xmlReaderSettings.IgnoreComments = true;
				xmlReaderSettings.IgnoreProcessingInstructions = true;
				xmlReaderSettings.IgnoreWhitespace = true;

				XmlReader xmlReader = null;
				try
				{
					// Create the XmlReader object.
					xmlReader = XmlReader.Create(filepath, xmlReaderSettings);

					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.Load(xmlReader);

					XmlElement root = xmlDoc.SelectSingleNode("/FrequentTasksList") as XmlElement;

					if (root != null && root.HasChildNodes)
					{
						// Each Task element directly under the root becomes one entry; Key is
						// empty when that attribute is absent.
						XmlNodeList taskNodes = xmlDoc.SelectNodes("/FrequentTasksList/Task");
						
						foreach( XmlElement taskNode in taskNodes )
						{
							FrequentTask frequentTask = new FrequentTask();

							frequentTask.Key = taskNode.GetAttribute("Key");

							string temp = taskNode.GetAttribute("FrequentTasksPriority");
							if (!string.IsNullOrEmpty(temp))
							{
								// Priorities are hexadecimal, so "1F" gives 31; invalid text
								// throws and ends the loop.
								frequentTask.FrequentTasksPriority = Convert.ToUInt32(temp, 16);
								frequentTask.FrequentTasksPrioritySet = true;
							}

							temp = taskNode.GetAttribute("CategoryFeaturedTasksPriority");
							if (!string.IsNullOrEmpty(temp))
							{
								frequentTask.CategoryFeaturedTasksPriority = Convert.ToUInt32(temp, 16);
								frequentTask.CategoryFeaturedTasksPrioritySet = true;
							}

							temp = taskNode.GetAttribute("RunCount");
							if (!string.IsNullOrEmpty(temp))
							{
								// RunCount is decimal and is read as a 32-bit value before
								// widening to long.
								frequentTask.RunCount = Convert.ToInt32(temp);
								frequentTask.RunCountSet = true;
							}

							FrequentTasks.Add(frequentTask);
						}
					}
				}
				catch (Exception ex)
				{
					UTrace.TraceOut.Error(ex);
				}
				finally
				{
					if (xmlReader != null)
						xmlReader.Close();
				}
			}
		}	
		public List<FrequentTask> FrequentTasks
		{
			get
			{
				return _FrequentTasks;
			}
			private set
			{
				_FrequentTasks = value;
			}
		}
	}
}
