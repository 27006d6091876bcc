/*
 * Two-way link between a file dialog's FileName and a value model: when the user accepts the
 * dialog, the model gets the chosen name, and a change in the model writes back into the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralvelia.AppScan.Binding.Models;

namespace Ralvelia.AppScan.Binding.Adapters
{
	public class FileDialogAdapter
	{
		private FileDialog view;

		private IValueModel model;

		public FileDialogAdapter(FileDialog view, IValueModel model)
		{
			this.view = view;
			this.model = model;
			view.FileOk += new CancelEventHandler(view_FileOk);
			model.ValueChanged += new EventHandler(model_ValueChanged);
		}

		private void view_FileOk(object sender, CancelEventArgs e)
		{
			model.Value = view.FileName;
		}

		private void model_ValueChanged(object sender, EventArgs e)
		{
			// The model value must be a string or null, or the cast throws InvalidCastException.
			view.FileName = (string) model.Value;
		}
	}
}
