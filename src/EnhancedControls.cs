/*
 * Connects Windows Forms controls to subs stored as delegates in program.htSubs, keyed by the
 * control's name, an underscore and a lowercase event name. Each control's AddEvents asks
 * CEnhancedObject.AddEvents whether such a sub exists and, if so, gets called back through
 * AddRunTimeEvent. That method either hooks one specific event itself or hands off to reflection.
 * Handlers run subs through RunSub, so the name field must be set before AddEvents is called.
 * Forms also share program.mainForm and program.shownForm, which decide whether closing ends the
 * form or only hides it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	/// <summary>
	/// Holds the shared lookup and event-hookup logic that the control classes reach through
	/// program.CEnhancedObject.
	/// </summary>
	public class CEnhancedObject
	{
		/// <summary>
		/// Maps a sender object to the name prefix that MetapelEruim uses to build sub names.
		/// </summary>
		public Hashtable htShemotAzamim = new Hashtable();
		private b4p program;

		public CEnhancedObject(b4p program)
		{
			this.program = program;
		}

		public object GetControlStringOrRef(string name)
		{
			// Controls are stored under an underscore plus the lowercased name, so "Btn1" is
			// looked up as "_btn1".
			return program.htControls["_" + name.ToLower(b4p.cul)];
		}

		public string RunSub(string subName, params string[] args)
		{
			// The string array becomes the argument list, one string per sub parameter. A sub
			// whose result is not a string makes the cast throw.
			return (string)((Delegate)program.htSubs[subName]).DynamicInvoke((object[])args);
		}

		public void AddEvents(IEnhancedControl control, string name, string eventName)
		{
			// The key is case-sensitive, so callers pass lowercase event names; for example, name
			// "btn1" with "click" checks for "btn1_click".
			if (program.htSubs.Contains(name + "_" + eventName))
				control.AddRunTimeEvent(eventName, name + "_" + eventName);
		}

		public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
		{
			// IgnoreCase lets a lowercase "click" find the Click event. The handler ignores sender
			// and arguments and calls the sub with no arguments.
			EventInfo info = obj.GetType().GetEvent(eventName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
			info.AddEventHandler(obj, new EventHandler(delegate { RunSub(subName); }));
		}

		public void RunSelectionChanged(ListControl list, string subName)
		{
			// SelectedIndex is -1 when nothing is selected, and then the sub is skipped. Otherwise
			// the sub receives the index as text and the selected text.
			if (list.SelectedIndex > -1)
				RunSub(subName, list.SelectedIndex.ToString(b4p.cul), list.Text);
		}

		/// <summary>
		/// Walks the sender type's events in reflection order and runs only the first existing sub
		/// named prefix_event. It does this whichever event actually fired. An unregistered sender
		/// gives an empty prefix, so the keys become "_event".
		/// </summary>
		public void MetapelEruim(object sender, EventArgs e)
		{
			foreach (EventInfo info in sender.GetType().GetEvents())
			{
				string subName = htShemotAzamim[sender] + "_" + info.Name.ToLower(b4p.cul);
				if (program.htSubs.Contains(subName))
				{
					RunSub(subName);
					return;
				}
			}
		}
	}

	public class CEnhancedForm : Form, IEnhancedControl
	{
		public string name;
		public bool cancelClose;
		public Graphics graphics;
		private b4p program;

		/// <summary>
		/// Manual positioning lets Bounds fill the primary screen's working area. Drawing through
		/// graphics paints onto the background bitmap, so the drawing persists on the form.
		/// </summary>
		public CEnhancedForm(b4p program)
		{
			this.program = program;
			StartPosition = FormStartPosition.Manual;
			Bounds = Screen.PrimaryScreen.WorkingArea;
			BackgroundImage = new Bitmap(Width, Height);
			graphics = Graphics.FromImage(BackgroundImage);
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "close");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			// eventName is ignored, and the sub always runs on FormClosing.
			FormClosing += delegate { program.CEnhancedObject.RunSub(subName); };
		}

		public void show()
		{
			// The first form shown becomes both mainForm and shownForm without Show being called
			// here. Later forms are shown and activated.
			if (program.mainForm == null)
				program.mainForm = program.shownForm = this;
			else
			{
				Show();
				Activate();
			}
		}

		public void close()
		{
			Close();
		}

		/// <summary>
		/// cancelClose is reset before the FormClosing subs run, so a sub can set it to keep the
		/// form open. Forms other than mainForm are always cancelled and hidden instead, so they
		/// can be shown again.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			cancelClose = false;
			base.OnFormClosing(e);
			e.Cancel = this != program.mainForm || cancelClose;
			if (this != program.mainForm)
				Hide();
		}
	}

	public class CEnhancedLabel : Label
	{
		public string name;

		/// <summary>
		/// The program argument is unused, and labels get no event hookup.
		/// </summary>
		public CEnhancedLabel(b4p program)
		{
		}
	}

	public class CEnhancedTextBox : TextBox, IEnhancedControl
	{
		public string name;
		/// <summary>
		/// Reset before each KeyPress sub runs; the sub sets it to true to suppress the key.
		/// </summary>
		public bool handled;
		private b4p program;

		public CEnhancedTextBox(b4p program)
		{
			this.program = program;
		}

		/// <summary>
		/// Write-only; a vertical scrollbar appears only in multiline mode.
		/// </summary>
		public bool multiline
		{
			set
			{
				Multiline = value;
				ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
			}
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "keypress");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			KeyPress += delegate(object sender, KeyPressEventArgs e)
			{
				handled = false;
				program.CEnhancedObject.RunSub(subName, e.KeyChar.ToString());
				e.Handled = handled;
			};
		}
	}

	public class CEnhancedPanel : Panel, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedPanel(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedImage : PictureBox, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedImage(b4p program)
		{
			this.program = program;
		}

		public Bitmap MyBitmap
		{
			// The cast throws if the current Image is not a Bitmap.
			get { return (Bitmap)Image; }
			set { Image = value; }
		}

		public string MyImageMode
		{
			// Only "cstretchimage", in any letter case, stretches; every other value selects
			// Normal.
			set { SizeMode = value.ToLower(b4p.cul) == "cstretchimage" ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal; }
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedMenu : MenuItem, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedMenu(b4p program)
		{
			this.program = program;
		}

		public void AddToObject(string formName)
		{
			// The form key is used exactly as given, without the underscore and lowercasing of
			// GetControlStringOrRef. A MainMenu is created for the first item, and later items are
			// appended in call order.
			Form form = (Form)program.htControls[formName];
			if (form.Menu == null)
				form.Menu = new MainMenu();
			form.Menu.MenuItems.Add(this);
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedButton : Button, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedButton(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedCheckBox : CheckBox, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedCheckBox(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedRadioBtn : RadioButton, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedRadioBtn(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedListBox : ListBox, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedListBox(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "selectionchanged");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			SelectedIndexChanged += delegate { program.CEnhancedObject.RunSelectionChanged(this, subName); };
		}
	}

	public class CEnhancedCombo : ComboBox, IEnhancedControl
	{
		public string name;
		private b4p program;

		public CEnhancedCombo(b4p program)
		{
			this.program = program;
			// DropDownList restricts the user to existing items.
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void AddEvents()
		{
			program.CEnhancedObject.AddEvents(this, name, "selectionchanged");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			SelectedIndexChanged += delegate { program.CEnhancedObject.RunSelectionChanged(this, subName); };
		}
	}
}
