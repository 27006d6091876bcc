using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvelia.AppScan.Binding.Tests
{
	/// <summary>
	/// Puts controls on a shown form with created handles, and raises a control's own protected
	/// On... method where a test stands in for the user's mouse or keyboard.
	/// </summary>
	internal static class Ui
	{
		public static Form Show(params Control[] controls)
		{
			Form form = new Form();
			form.Controls.AddRange(controls);
			form.Show();
			foreach (Control control in controls)
				control.CreateControl();
			Application.DoEvents();
			return form;
		}

		public static void Raise(object target, string method, EventArgs args)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
				new Type[] { args.GetType() }, null).Invoke(target, new object[] { args });
		}

		public static MouseEventArgs RightClickOn(System.Drawing.Rectangle bounds)
		{
			return new MouseEventArgs(MouseButtons.Right, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
		}
	}
}
