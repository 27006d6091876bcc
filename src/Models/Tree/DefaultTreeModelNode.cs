/*
 * A tree node holding one arbitrary value, reporting value changes to its tree model and showing
 * the value as its text.
 */
using System;

namespace Ralvelia.AppScan.Binding.Models.Tree
{
	public class DefaultTreeModelNode : AbstractTreeModelNode
	{
		public DefaultTreeModelNode() {}
		public DefaultTreeModelNode(object value)
		{
			this.value = value;
		}
		
		public object Value
		{
			get { 
				return value; 
			}
			set	{ 
				// == on object compares references, so an equal but separately boxed value, such
				// as 5 after 5, still counts as a change and fires NodeChanged with this node as
				// both old and new.
				if (this.value == value)
					return;
				
				this.value = value;
				
				if (TreeModel != null)
					TreeModel.FireNodeChanged(new NodeChangedEventArgs(Parent, this, this)); 
			}
		}
		
		public override String ToString()
		{
			return value == null ? String.Empty : value.ToString();
		}

		private object value;
	}
}
