// Stands in for the Basic4ppc Hardware library (namespace System): the .NET version and garbage collection for real;
// the device backlight and hardware keys are stand-ins, there being no device here: the backlight only keeps
// what it was told, and the arrow keys and Enter of the form act as the hardware keys.
using System.Windows.Forms;

namespace System
{
	public class Hardware
	{
		public bool lightOn;

		public string NetVersion
		{
			get { return Environment.Version.ToString(); }
		}

		public void GCCollect()
		{
			GC.Collect();
		}

		public void BackLightOn()
		{
			lightOn = true;
		}

		public void BackLightNormal()
		{
			lightOn = false;
		}
	}

	public class HardKeys
	{
		public readonly int KeyUp = (int)Keys.Up;
		public readonly int KeyDown = (int)Keys.Down;
		public readonly int KeyLeft = (int)Keys.Left;
		public readonly int KeyRight = (int)Keys.Right;
		public readonly int KeyEnter = (int)Keys.Enter;
		public int KeyPressed;
		public event EventHandler HardKeyPressed;

		public HardKeys(Form form, bool navigation, bool applicationKeys, bool action)
		{
			form.KeyPreview = true;
			form.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (Array.IndexOf(new int[] { KeyUp, KeyDown, KeyLeft, KeyRight, KeyEnter }, (int)e.KeyCode) < 0)
					return;
				KeyPressed = (int)e.KeyCode;
				e.Handled = true;
				HardKeyPressed(this, EventArgs.Empty);
			};
		}
	}
}
