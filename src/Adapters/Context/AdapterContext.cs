/*
 * Holds a two-way map between model items and the view items an adapter made for them, plus the
 * view and model being bound. Adapters register each pair with ConnectItems and look up either
 * side later, as ListViewCheckingAdapter does when translating between list view rows and model
 * items. Each key keeps a list of its partners, so a list may hold equal items, such as the same
 * string twice, and a lookup gives the first partner still connected.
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
			
			return First(model2view[modelItem]);
		}
		
		public object GetModelItem(object viewItem)
		{
			if (viewItem == null) return null;
			
			return First(view2model[viewItem]);
		}
		
		public void ConnectItems(object modelItem, object viewItem)
		{
			// A Hashtable takes no null key, so a null item is shown but not found again: a null
			// lookup must keep giving null, which single selection reads as nothing selected.
			Connect(model2view, modelItem, viewItem);
			Connect(view2model, viewItem, modelItem);
		}
		
		public void DisconnectItems(object modelItem, object viewItem)
		{
			// Null sides are skipped, and the Trace.Assert calls then report which argument was
			// null.
			if (modelItem != null)
				Disconnect(model2view, modelItem, viewItem);
			Trace.Assert(modelItem != null, "Model item is null (nothing to disconnect)");
			if (viewItem != null)
				Disconnect(view2model, viewItem, modelItem);
			Trace.Assert(viewItem != null, "View item is null (nothing to disconnect)");
		}
		
		private static object First(object partners)
		{
			return partners == null ? null : ((IList) partners)[0];
		}
		
		private static void Connect(IDictionary map, object key, object partner)
		{
			if (key == null) return;
			if (!map.Contains(key))
				map.Add(key, new ArrayList());
			((IList) map[key]).Add(partner);
		}
		
		private static void Disconnect(IDictionary map, object key, object partner)
		{
			// Only this pair goes; the key stays while an equal item is still connected.
			IList partners = (IList) map[key];
			if (partners == null) return;
			partners.Remove(partner);
			if (partners.Count == 0)
				map.Remove(key);
		}
	}
}
