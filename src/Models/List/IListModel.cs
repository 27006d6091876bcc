/*
 * List that raises events for single additions, removals and replacements, and ItemsModified for
 * index ranges, as ListViewSelectionAdapter reads them.
 */
using System;
using System.Collections;

namespace Ralvelia.AppScan.Binding.Models.List
{
	/// <summary>
	/// An IList that raises events when items are added/removed.
	/// </summary>
	public interface IListModel : IList
	{
		event EventHandler ItemAdded;

		event EventHandler ItemRemoved;

		event EventHandler ItemChanged;

		event EventHandler ItemsModified;

		void AddRange(IList items);
	}
}
