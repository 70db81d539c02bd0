// Stands in for FormLib, the Basic4ppc library of form extras: context menus, as src/b4p.cs uses them.
using System;
using System.Windows.Forms;

namespace FormLib
{
	public class FormLib
	{
		public FormLib(Form form, object program)
		{
		}

		public void AddContextMenu(object control, object menu)
		{
			((Control)control).ContextMenu = (System.Windows.Forms.ContextMenu)menu;
		}
	}

	public class ContextMenu
	{
		public System.Windows.Forms.ContextMenu Value = new System.Windows.Forms.ContextMenu();
		public int SelectedIndex = -1;
		public event EventHandler Click;

		public void AddItem(string text)
		{
			Value.MenuItems.Add(text, delegate(object sender, EventArgs e)
			{
				SelectedIndex = ((MenuItem)sender).Index;
				Click(this, e);
			});
		}
	}
}
