// Stands in for ControlsExDevice, the Basic4ppc device controls library: its DateTimePicker, on the WinForms one.
using System;
using System.Windows.Forms;

namespace ControlsExDevice
{
	public class DateTimePicker
	{
		private System.Windows.Forms.DateTimePicker picker = new System.Windows.Forms.DateTimePicker();
		public event EventHandler ValueChanged;

		public DateTimePicker(Form form, int left, int top, int width)
		{
			picker.SetBounds(left, top, width, picker.Height);
			picker.ValueChanged += delegate { ValueChanged(this, EventArgs.Empty); };
			form.Controls.Add(picker);
		}

		public double Value
		{
			get { return picker.Value.Ticks; }
			set { picker.Value = new DateTime((long)value); }
		}

		public int Format
		{
			set { picker.Format = (DateTimePickerFormat)value; }
		}

		public string CustomFormat
		{
			set { picker.CustomFormat = value; }
		}

		public int Height
		{
			get { return picker.Height; }
			set { picker.Height = value; }
		}

		public bool Enabled
		{
			set { picker.Enabled = value; }
		}
	}
}
