/*
 * Applies the list-control binding to a combo box by exposing its Items collection; the stored
 * control is cast to ComboBox on each access, and items default to their ToString text.
 */
using System.Collections;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Adapters.Context;
using Ralvelia.AppScan.Binding.Models.List;

namespace Ralvelia.AppScan.Binding.Adapters
{
    public class ComboBoxAdapter : ListControlAdapter
    {
        public ComboBoxAdapter(ComboBox control, IListModel items) : base(control, items) { }

        public ComboBoxAdapter(ComboBox control, IListModel items, ListControlItemRenderer itemRenderer) : base(control, items, itemRenderer) { }

        protected override IList ControlItems { get { return ((ComboBox)control).Items; } }
    }
}
