using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	/// <summary>
	/// Calculates the text to be displayed by a ListControl.
	/// </summary>
	public delegate string ListControlItemRenderer(object value);

	/// <summary>
	/// Constructs a ListViewItem from an item.
	/// </summary>
	public delegate ListViewItem ListViewItemRenderer(object value);
}
