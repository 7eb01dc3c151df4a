/*
 * Keeps at most one association per file extension, choosing between entries by priority, and
 * looks associations up by extension.
 */
using System;
using System.Collections.Generic;
using UTrace = Framework.UTrace;

namespace Welrano.PluginFramework
{
	public class FileAssociations
    {
		private List<FileAssociation> _FileAssociationList = new List<FileAssociation>();

		public bool Add( FileAssociation fileAssoc )
		{
			if( fileAssoc == null )
			{
				UTrace.TraceOut.Error( "FileAssociations.Add: input FileAssociation is null.  Ouch!" );
				return false;
			}

			// A default-constructed association whose Extension or TaskKey was never set is
			// refused with false.
			if( string.IsNullOrEmpty( fileAssoc.Extension ) || string.IsNullOrEmpty( fileAssoc.TaskKey ) )
			{
				UTrace.TraceOut.Error( "FileAssociations.Add: missing Extension or TaskKey value." );
				return false;
			}

			bool bNewAssociationCreated = false;
			FileAssociation existing = GetItem( fileAssoc.Extension );

			if( existing == null )
			{
				_FileAssociationList.Add( fileAssoc );
				bNewAssociationCreated = true;
			}
			else
			{
				// The lower number wins: an existing ".txt" at priority 10 is replaced by one at
				// 5, but kept against one at 10 or 20, which returns false.
				if( fileAssoc.Priority < existing.Priority )
				{
					_FileAssociationList.Remove( existing );
					_FileAssociationList.Add( fileAssoc );
					bNewAssociationCreated = true;
				}
				else
				{
					UTrace.TraceOut.Info( "FileAssociations.Add: Association \"{0}\" already exists of equal or lower numeric priority.", fileAssoc.Extension );
				}
			}
			return bNewAssociationCreated;
		}

		public FileAssociation GetItem( string fileExtension )
		{
			FileAssociation matchingFileAssoc = null;

			foreach( FileAssociation fileAssoc in _FileAssociationList )
			{
				// CompareTo normalizes the argument, so "TXT", "txt" and ".txt" all find the
				// ".txt" entry; null is returned when nothing matches.
				if( fileAssoc.CompareTo( fileExtension ) == 0 )
				{
					matchingFileAssoc = fileAssoc;
					break;
				}
			}

			return matchingFileAssoc;
		}
	}
}
