/*
 * Lazily yields the _lstFiles entries, in list order, whose author, attribute and description each
 * pass MatchesFilter against their stored filter values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;
using com.mivenia.query.lorneRaService;
using Lassalle.PrnFlow;

namespace com.mivenia.query.dialogs
{
	public partial class DlgQuery : Form
	{
		#region Klassenmethoden
		private IEnumerable<StructureQueryFileInfo> FilteredList
		{
			get
			{
				// In this iterator the tracer opens only on the first enumeration step and closes
				// when the loop ends or the enumerator is disposed.
				using (var t = LogManager.GetTracer(Logger))
				{
					foreach (var di in _lstFiles)
					{
						if (MatchesFilter(_filterAutor, di.Author) && MatchesFilter(_filterAttribut, di.Attribut) && MatchesFilter(_filterBeschreibung, di.Description))
						{
							yield return di;
						}
					}
				}
			}
		}
		#endregion
	}
}
