/*
 * Holds a two-way map between model items and the view items an adapter made for them, plus the
 * view and model being bound. Adapters register each pair with ConnectItems and look up either
 * side later, as ListViewCheckingAdapter does when translating between list view rows and model
 * items.
 */
using System.Collections;
using System.Diagnostics;

namespace Ralvelia.AppScan.Binding.Adapters.Context
{
	public class AdapterContext
	{
		private object view;
		private object model;
		private IDictionary model2view;
		private IDictionary view2model;
		
		public AdapterContext(object view, object model)
		{
			this.view = view;
			this.model = model;
			model2view = new Hashtable();
			view2model = new Hashtable();
		}
		
		public object View
		{
			get { return view; }
		}
		
		public object Model
		{
			get { return model; }
		}
		
		public void Clear()
		{
			model2view.Clear();
			view2model.Clear();
		}
		
		public object GetViewItem(object modelItem)
		{
			// A null or unregistered item gives null, since Hashtable's indexer returns null for a
			// missing key.
			if (modelItem == null) return null;
			
			return model2view[modelItem];
		}
		
		public object GetModelItem(object viewItem)
		{
			if (viewItem == null) return null;
			
			return view2model[viewItem];
		}
		
		public void ConnectItems(object modelItem, object viewItem)
		{
			// Hashtable.Add throws on a null key or a key already present, so each model item and
			// each view item can be connected only once at a time.
			model2view.Add(modelItem, viewItem);
			view2model.Add(viewItem, modelItem);
		}
		
		public void DisconnectItems(object modelItem, object viewItem)
		{
			// Null sides are skipped, and the Trace.Assert calls then report which argument was
			// null.
			if (modelItem != null)
				model2view.Remove(modelItem);
			Trace.Assert(modelItem != null, "Model item is null (nothing to disconnect)");
			if (viewItem != null)
				view2model.Remove(viewItem);
			Trace.Assert(viewItem != null, "View item is null (nothing to disconnect)");
		}
	}
}
