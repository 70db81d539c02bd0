/*
 * Runs a Windows Forms viewer for an online astronomy picture-of-the-day archive, building three
 * forms in code, downloading day pages and images over HTTP, showing the picture with its
 * explanation, and saving both into a "saved" folder under the program directory. Main constructs
 * b4p, whose constructor calls initialize (controls plus the htSubs name-to-delegate table), then
 * _globals (screen scale values), then _app_start (helper objects, image format, last saved
 * picture), and only then starts the message loop. Event handlers share state through string
 * fields such as var_url, var_cur_p, var_stretch and dateFormat, which some methods switch and
 * then set back. Each underscore-prefixed method catches its own exceptions and reports them
 * through ShowError; those with an err_ flag instead call themselves once more, so that their
 * error branch at the top runs with the locals restored from localVars. Numbers are mostly held as
 * strings and read back with Num in the en-US culture.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Door;
using Dbasic.EnhancedControls;
using Dbasic.sdkCopy;
using Dbasic.sdkCopy.Interfaces;
using InterfaceImplementations;
using TextToCode;
namespace Dbasic 
{
	/// <summary>
	/// Holds both the program state and the user interface; every control and helper object is a
	/// field, and is also stored in htControls under an underscore-prefixed lowercase name so it
	/// can be found by string.
	/// </summary>
	public class b4p
	{
    
    /// <summary>
    /// ShowError closes mainForm when the user chooses to stop; the constructor enters the message
    /// loop only while shownForm is non-null.
    /// </summary>
    public CEnhancedForm mainForm = null;
    public CEnhancedForm shownForm = null;
    public Color transColor = Color.Violet;
    public SolidBrush foreBrush = new SolidBrush(Color.Violet);
    public CEnhancedObject CEnhancedObject = null;
    /// <summary>
    /// Set by ShowError on "No" and by CloseProgram; once set, ShowError returns true at once
    /// without prompting.
    /// </summary>
    public bool quitFlag = false;
    /// <summary>
    /// Maps each sub name to a delegate of type del0 to del3, chosen by parameter count; filled at
    /// the start of initialize.
    /// </summary>
    public Hashtable htSubs = new Hashtable(); 
    /// <summary>
    /// Every control and helper object keyed by name; RegisterObject uses Add, so a name must be
    /// removed before it is registered again.
    /// </summary>
    public Hashtable htControls = new Hashtable();
    public ASCIIEncoding ae = new ASCIIEncoding();
    public string sender = "";
    /// <summary>
    /// Open file streams keyed by a short handle such as "c1"; FileClose closes a stream and drops
    /// its entry so the handle can be reused.
    /// </summary>
    public Hashtable htStreams = new Hashtable();
		public CaseInsensitiveComparer caseNotCompare;
		public Comparer caseCompare;
		public CCompareNumbers numbersCompare;
		private Other Other;
		/// <summary>
		/// Carries a method's locals from a failing call into its own repeated call; only
		/// meaningful while that method's err_ flag is non-zero.
		/// </summary>
		private string[] localVars = null;
		private Random rnd = new Random();
    /// <summary>
    /// Shared format string: _app_start sets "yyMMdd", while _getmonth and _getpicturedate switch
    /// it temporarily and set it back to "yyMMdd", which URL and file-name building depend on.
    /// </summary>
    public  string dateFormat;
    public  string timeFormat;
    public  string b4pdir;
    private string[] var_args;
    /// <summary>
    /// "true" unless a file: prefix was stripped from the code base on a non-CE platform; it picks
    /// the first line of the About text.
    /// </summary>
    private string cPPC;
    private CEnhancedForm _frmmain = null;
    private CEnhancedLabel _labprg = null;
    private ArrayList _alfiles = null;
    private object var_imgs = null;
    private object var_controls = null;
    private CEnhancedTextBox _txtapod = null;
    private CEnhancedPanel _panapod = null;
    private CEnhancedImage _imgapod = null;
    private CEnhancedMenu _mnuset = null;
    private CEnhancedMenu _mnugo = null;
    private CEnhancedForm _frmabout = null;
    private CEnhancedImage _imgabout = null;
    private CEnhancedLabel _lababout = null;
    private CEnhancedImage _image4 = null;
    private CEnhancedMenu _mnuaboutdone = null;
    private CEnhancedForm _frmset = null;
    private CEnhancedCheckBox _chkmonth = null;
    private CEnhancedImage _imgthumb = null;
    private CEnhancedButton _buttsearch = null;
    private CEnhancedListBox _lstsearch = null;
    private CEnhancedCombo _cmbcat = null;
    private CEnhancedRadioBtn _radcat = null;
    private CEnhancedTextBox _txtkey = null;
    private CEnhancedRadioBtn _radkey = null;
    private CEnhancedRadioBtn _raddate = null;
    private CEnhancedButton _buttnow = null;
    private CEnhancedImage _imgset = null;
    private CEnhancedCheckBox _chkback = null;
    private CEnhancedCheckBox _chkthumb = null;
    private CEnhancedMenu _mnudone = null;
    private CEnhancedMenu _mnuabout = null;
    private Door.Object _obj = null;
    private object var_buffer = null;
    private ArrayList _allinks = null;
    private FormLib.FormLib _formlib1 = null;
    private HTTP.WebResponse _response = null;
    private object var_ims;
    /// <summary>
    /// Scan position, held as a string, shared by the two list parsers and _getdetail.
    /// </summary>
    private string var_pointer = "";
    private string var_search_url = "";
    private string var_img_h = "";
    private string var_honyaku = "";
    /// <summary>
    /// Index into _alfiles of the saved picture on screen, as a string; written to apod.ini on
    /// close and read back at start.
    /// </summary>
    private string var_cur_p = "";
    private Door.Object _pnl1obj = null;
    private dzImage.ImageClass _dz = null;
    private ControlsExDevice.DateTimePicker _dtpick = null;
    /// <summary>
    /// The constructor runs the whole program, message loop included, so Main only has to construct
    /// the object.
    /// </summary>
    private static void Main(string[] args) 
    {
      new b4p(args);
    }
    /// <summary>
    /// Extension for saved images; _app_start may switch it to ".bmp" by OS version, and it is also
    /// used to list saved files and to derive their ".txt" companions.
    /// </summary>
    private string var_imgext = ".jpg";
    /// <summary>
    /// Integer screen scale factor computed in _globals; it multiplies every layout size that is
    /// based on a 240-pixel-wide screen.
    /// </summary>
    private string var_fg = "";
    private string var_credit = "";
    private string var_img_w = "";
    private System.HardKeys _hk = null;
    private FormLib.ContextMenu _context1 = null;
    private System.Hardware _hard = null;
    /// <summary>
    /// "true"/"false" flag that _imgapod_click flips on every call; callers set it to "false" first
    /// so the flip lands in the stretched layout.
    /// </summary>
    private string var_stretch = "";
    /// <summary>
    /// Ratio of the image width to the screen width, computed in _imgapod_click and used to scale
    /// the stretched height.
    /// </summary>
    private string var_img_r = "";
    private BinaryFile.BinaryFile _reader = null;
    private string var_regkey = "";
    private bDeviceInfo.Class_bDeviceInfo _os = null;
    private Door.ObjectArray _args = null;
    /// <summary>
    /// Page address of the selected day; set by _dtpick_valuechanged, _lstsearch_selectionchanged
    /// and _getmonth, and read when fetching, saving and building thumbnails.
    /// </summary>
    private string var_url = "";
    private BinaryFile.BinaryFile _writer = null;
    private FormLib.ContextMenu _context2 = null;
    private HTTP.WebRequest _request = null;
    private string var_is_wm = "";
    private Registry.Registry _reg = null;
		/// <summary>
		/// The thread that constructed the program, captured in the constructor.
		/// </summary>
		public System.Threading.Thread tdRunning;
		/// <summary>
		/// The exception that sent a method into its own error branch.
		/// </summary>
		public System.Exception lastError;
    /// <summary>
    /// Attaches a handler sub by name: controls implementing IEnhancedControl wire the event
    /// themselves, and any other registered object goes through CEnhancedObject along with its
    /// name.
    /// </summary>
    private void AddRuntimeEvent(string name, string eventName, string subName) 
    {
      if (htControls[name] is IEnhancedControl) 
        ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
      else 
        CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
    }
    /// <summary>
    /// Plain string equality, except that "" and "0" count as equal in either order, matching Num
    /// reading "" as 0; "0.0" and "0" still differ.
    /// </summary>
    public bool CompareEqual(string rSide, string lSide) 
    {
      if((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "")) 
        return true;
     return lSide == rSide;
    }
    /// <summary>
    /// Resets the cursor and, if the program is already quitting, returns true without asking.
    /// Otherwise it stops every enabled Timer in htControls so none fires while the dialog is open,
    /// and asks whether to continue. "No" sets quitFlag, closes mainForm if set and returns true;
    /// "Yes" restarts the timers it stopped and returns false. The callers in this class do not use
    /// the result.
    /// </summary>
    public bool ShowError(Exception ex, string subName)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        System.Collections.ArrayList timers;
        if (quitFlag) 
          return true;
        // Only the timers that this call disabled are recorded, so timers that were already off
        // stay off after "Yes".
        timers = new System.Collections.ArrayList();
        foreach (System.Collections.DictionaryEntry dictionaryEntry in htControls)
        {
            object control = dictionaryEntry.Value;
            if (control is System.Windows.Forms.Timer)
            {
                if (((System.Windows.Forms.Timer)control).Enabled)
                {
                    ((System.Windows.Forms.Timer)control).Enabled = false;
                    timers.Add(control);
                }
            }
        }

        if (System.Windows.Forms.MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
        {
            quitFlag = true;
            if (mainForm != null) mainForm.Close();
            return true;
        }

        foreach (System.Windows.Forms.Timer timer in timers)
        {
            timer.Enabled = true;
        }
        return false;
    }
		/// <summary>
		/// Marks the program as quitting, clears the reverse name map and closes every open stream.
		/// For each registered object it closes forms other than mainForm, stops timers and
		/// disposes anything IDisposable, and finally empties htControls.
		/// </summary>
		public void CloseProgram() {
			quitFlag = true;
			shownForm = null;
			if(CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
			foreach(DictionaryEntry de in htStreams)
				((IStream)de.Value).Close();
				htStreams.Clear();
			foreach(DictionaryEntry de in htControls) {
				object obj = de.Value;
				if(obj is CEnhancedForm && obj != mainForm)
				((CEnhancedForm)obj).Close();
				else
				{
				if(obj is System.Windows.Forms.Timer) 
				{
				((System.Windows.Forms.Timer)obj).Enabled = false;
				} 
				}
				// A failing Dispose is swallowed so that one object cannot stop the loop over the
				// rest.
				try 
				{
				if(obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
				} catch {}
				}
				htControls.Clear();
				GC.Collect();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
				/// <summary>
				/// Fixed en-US culture with user overrides turned off, so numbers and dates format
				/// and parse the same on every device, for example "1.5" rather than "1,5".
				/// </summary>
				public static System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("en-US", false);
				/// <summary>
				/// Delegate shapes for subs taking zero to three string arguments and returning a
				/// string; initialize picks one by arity when filling htSubs.
				/// </summary>
				public delegate string del0();
				public delegate string del1(string a);
				public delegate string del2(string a, string b);
				public delegate string del3(string a, string b, string c);
				/// <summary>
				/// The order matters: initialize creates and registers the controls that _globals
				/// and _app_start use. Any exception that escapes shows "Error loading program",
				/// and Application.Run is then skipped, so the program ends.
				/// </summary>
				public b4p(string[] args) 
				{
					try 
					{
						var_args = args;
						CEnhancedObject = new CEnhancedObject(this);
						Other = new Other(this);
						dateFormat = "MM/dd/yyyy";
						timeFormat = "HH:mm";
						tdRunning = Thread.CurrentThread;
						// The code base can carry a file: prefix; the block below strips it.
						// Example: "file:\Program Files\apod" loses 6 characters and becomes
						// "\Program Files\apod", while a "file:/" prefix loses 5, which keeps the
						// leading slash.
						b4pdir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
						cPPC = "true";
						if (b4pdir.StartsWith(@"file:\") || b4pdir.StartsWith("file:/")) 
						{
							b4pdir = b4pdir.Remove(0, b4pdir.StartsWith("file:/") ? 5 : 6);
							// cPPC becomes "false" only when a prefix was stripped and the
							// platform is not Windows CE.
							if (Environment.OSVersion.Platform != PlatformID.WinCE) 
								cPPC = "false";
						}
						initialize();
						_globals();
						_app_start();
						// Application.Run blocks here until shownForm closes.
						if(shownForm != null) Application.Run(shownForm);
					}
					catch(Exception ex) 
					{
						MessageBox.Show("Error loading program.\n"+ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					}
				}
				private static double Num(string value)
				{
					return value == "" ? 0d : double.Parse(value, cul);
				}
				/// <summary>
				/// Hashtable.Add throws on a duplicate key, which is why every caller removes the
				/// name first; the reverse object-to-name map keeps only the first name given for
				/// an object.
				/// </summary>
				private void RegisterObject(string name, object obj)
				{
					htControls.Add(name, obj);
					if (!CEnhancedObject.htShemotAzamim.Contains(obj)) CEnhancedObject.htShemotAzamim.Add(obj, name);
				}
				/// <summary>
				/// An unknown handle is ignored; removing the entry frees the handle, because the
				/// next htStreams.Add with "c1" would throw while it is still present.
				/// </summary>
				private void FileClose(string handle)
				{
					if (htStreams.Contains(handle))
					{
						((IStream)htStreams[handle]).Close();
						htStreams.Remove(handle);
						GC.Collect();
					}
				}
				private string _globals()
				{
					try
					{
						// Rounds the screen width divided by 240 to the nearest integer: 240 gives
						// 1, 320 gives floor(1.83) = 1, 400 gives floor(2.17) = 2, and 480 gives
						// 2.
						var_fg = Math.Floor(Screen.PrimaryScreen.Bounds.Width / 240d + 0.5).ToString(cul);
						var_stretch = "true";
						// Default image size of 240x160 times the scale, for example 480x320 when
						// var_fg is 2; _imgapod_click later replaces it with the real size.
						var_img_h = (160d * Num(var_fg)).ToString(cul);
						var_img_w = (240d * Num(var_fg)).ToString(cul);
						var_img_r = "1";
						// Two-element placeholder until _imgapod_click stores the int array
						// returned by _dz.ImageSize.
						var_imgs = new string[2];
						var_controls = new string[0];
						var_buffer = new byte[0];
						var_honyaku = "YOUR_TRANSLATOR_APP_ID";
						var_regkey = "Software\\ZalroVia\\APOD";
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_globals");
						return "";
					}
				}
				/// <summary>
				/// Sets the handled flag of the explanation box for every key; var_key itself is
				/// not examined.
				/// </summary>
				private string _txtapod_keypress(string var_key)
				{
					try
					{
						_txtapod.handled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_txtapod_keypress");
						return "";
					}
				}
				/// <summary>
				/// Builds the About text, whose first line depends on cPPC. "&amp;&amp;" is used
				/// because a label treats a single "&amp;" as a mnemonic prefix, so "&amp;&amp;"
				/// shows one ampersand. It reads _hard.NetVersion, so _app_start must already have
				/// created _hard.
				/// </summary>
				private string _mnuabout_click()
				{
					string text = "";
					try
					{
						if (cPPC == "true")
							text = "APOD for the Pocket PC\r\n";
						else
							text = "APOD for Windows\r\n";
						text += "Ver 0.56 (provided as-is)\r\n";
						text += "Sam Sample, Example Island\r\n";
						text += "www.apodviewer.example/\r\n";
						text += "author@apodviewer.example\r\n\r\n";
						text += "Basic4PPC Ver 6.30\r\n";
						text = text + ".NET Ver " + _hard.NetVersion + "\r\n\r\n";
						text += "Astronomy Picture of the Day\r\n";
						text += "Authors && Editors:\r\n";
						text += "Robert Nemiroff && Jerry Bonnell\r\n\r\n";
						text += "A service of\r\n";
						text += "ASD at NASA/GSFC and\r\n";
						text += "Michigan Technological University\r\n";
						_lababout.Text = text;
						_frmabout.show();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_mnuabout_click");
						return "";
					}
				}
				/// <summary>
				/// Creates the helper objects, wires the date picker and hardware keys, chooses the
				/// image extension, opens the last saved picture and shows the main form.
				/// errorLabel stays 0 during setup, so failures there go to ShowError. Once
				/// errorLabel is 1, an exception calls the method again with err_app_start set to
				/// 1, which restores line and osVersion, clears the flag and only shows the main
				/// form.
				/// </summary>
				private string _app_start()
				{
					string osVersion = "";
					string line = "";
					int errorLabel = 0;
					try
					{
						// Error branch, reached only through the call made from the catch block
						// below.
						if (err_app_start > 0)
						{
							line = localVars[1];
							osVersion = localVars[0];
							if (err_app_start == 1)
							{
								err_app_start = 0;
								_frmmain.show();
								return "";
							}
						}
						// Each helper follows the same pattern: drop any old registration, create
						// the object, then register it, since RegisterObject throws on a name that
						// is still present.
						htControls.Remove("_hard");
						_hard = new System.Hardware();
						RegisterObject("_hard", _hard);
						htControls.Remove("_dz");
						_dz = new dzImage.ImageClass();
						RegisterObject("_dz", _dz);
						htControls.Remove("_os");
						_os = new bDeviceInfo.Class_bDeviceInfo();
						RegisterObject("_os", _os);
						htControls.Remove("_reg");
						_reg = new Registry.Registry();
						RegisterObject("_reg", _reg);
						// Selects the registry root by a numeric value; _frmmain_close later
						// writes under var_regkey relative to this root.
						_reg.RootKey(2147483649u);
						htControls.Remove("_pnl1obj");
						_pnl1obj = new Door.Object(false);
						RegisterObject("_pnl1obj", _pnl1obj);
						// The panAPOD panel is wrapped so its AutoScroll can be turned on, which
						// lets an unstretched image larger than the panel be scrolled.
						_pnl1obj.FromControl(CEnhancedObject.GetControlStringOrRef("panAPOD"));
						_pnl1obj.SetProperty("AutoScroll", "true");
						// Doubling runs before the date picker is created; the picker instead gets
						// its position and width multiplied by var_fg directly.
						if (Num(var_fg) > 1d)
							_changetovga();
						htControls.Remove("_dtpick");
						_dtpick = new ControlsExDevice.DateTimePicker((Form)CEnhancedObject.GetControlStringOrRef("frmSet"), (int)(35d * Num(var_fg)), (int)(50d * Num(var_fg)), (int)(135d * Num(var_fg)));
						RegisterObject("_dtpick", _dtpick);
						// Picker changes, hardware keys and context-menu clicks are all routed to
						// the same CEnhancedObject.MetapelEruim handler.
						_dtpick.ValueChanged += new EventHandler(CEnhancedObject.MetapelEruim);
						_dtpick.Height = (int)(_dtpick.Height * Num(var_fg));
						_dtpick.Format = 8;
						_dtpick.CustomFormat = "MMM d, yyyy (ddd)";
						_setcontextmenu();
						// Must be set before _raddate_click, which builds var_url from the picker
						// date with this format; for example 22 Jan 2007 gives "070122".
						dateFormat = "yyMMdd";
						_raddate_click();
						htControls.Remove("_obj");
						_obj = new Door.Object(false);
						RegisterObject("_obj", _obj);
						htControls.Remove("_args");
						_args = new Door.ObjectArray(1);
						RegisterObject("_args", _args);
						htControls.Remove("_hk");
						_hk = new System.HardKeys((Form)CEnhancedObject.GetControlStringOrRef("frmMain"), true, false, true);
						RegisterObject("_hk", _hk);
						_hk.HardKeyPressed += new EventHandler(CEnhancedObject.MetapelEruim);
						// Selects the first category entry, "APOD of the Year".
						_cmbcat.SelectedIndex = 0;
						// Creates the saved folder; Directory.CreateDirectory does nothing if the
						// folder already exists.
						Directory.CreateDirectory(Path.Combine(b4pdir, b4pdir + "\\saved"));
						osVersion = _os.GetOSVersionString();
						// The OS version checks run in order: "4.20" and "4.21" pick ".bmp", "5.1"
						// and "5.2" pick ".jpg", a later match overrides an earlier one, and with
						// no match the ".jpg" default stays.
						if (osVersion.IndexOf("4.20", 0) > -1)
							var_imgext = ".bmp";
						var_is_wm = "false";
						if (osVersion.IndexOf("4.21", 0) > -1)
							var_imgext = ".bmp";
						var_is_wm = "false";
						if (osVersion.IndexOf("5.1", 0) > -1)
							var_imgext = ".jpg";
						var_is_wm = "true";
						if (osVersion.IndexOf("5.2", 0) > -1)
							var_imgext = ".jpg";
						var_is_wm = "true";
						// Must follow the extension choice, because only saved files with
						// var_imgext are listed into _alfiles.
						_getsavedpictures();
						// From here on, a failure calls the method again, which just shows the
						// main form without the saved picture.
						errorLabel = 1;
						if (_alfiles.Count > 0)
						{
							// The first line of apod.ini holds the index saved on close. A missing
							// line becomes "@eof@", which Num cannot parse, so the exception sends
							// control to the error branch and the picture is skipped; an index
							// beyond _alfiles throws in the same way.
							htStreams.Add("c1", new CStreamReader(Path.Combine(b4pdir, "apod.ini"), Encoding.UTF8));
							line = ((StreamReader)htStreams["c1"]).ReadLine();
							var_cur_p = line == null ? "@eof@" : line;
							FileClose("c1");
							_getpicture(Path.GetFileName(_alfiles[(int)Num(var_cur_p)].ToString()));
						}
						_frmmain.show();
						return "";
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_app_start = errorLabel;
							localVars = new string[] { osVersion, line };
							return _app_start();
						}
						ShowError(ex, "_app_start");
						return "";
					}
				}
				/// <summary>
				/// Fills _allinks and the result list from a category page. Each entry runs from a
				/// "&lt;p&gt;" to the next "&lt;br&gt;", and the link and title are taken from
				/// inside it. Example: '&lt;p&gt;x &lt;a href="ap070122.html"&gt;APOD:
				/// Comet&lt;/a&gt;&lt;br&gt;' yields the link "ap070122.html", prefixed with the
				/// archive folder, and the title "Comet". An empty page returns at once and leaves
				/// the old results in place.
				/// </summary>
				private string _parsecategoryfile(string var_x)
				{
					try
					{
						if (CompareEqual(var_x, ""))
							return "";
						_allinks.Clear();
						_lstsearch.Items.Clear();
						string startTag = "<p>";
						string endTag = "<br>";
						var_x = var_x.Replace("\n", "\r\n");
						int startLength = startTag.Length;
						// Scanning starts at the first "editor" in the lowercased page, so
						// everything before it is skipped.
						var_pointer = var_x.ToLower(cul).IndexOf("editor", 0).ToString(cul);
						int start;
						do
						{
							// Tags are searched in a lowercased copy so their case does not
							// matter, and the positions found are then used on the original text.
							start = var_x.ToLower(cul).IndexOf(startTag, (int)Num(var_pointer));
							if (start > -1)
							{
								// The search for "<br>" starts 5 characters past the end of "<p>",
								// so a "<br>" directly after the tag is not taken as the end.
								int end = var_x.ToLower(cul).IndexOf(endTag, start + startTag.Length + 5);
								if (end > -1)
								{
									// Moves the scan just past this entry's end so the next pass
									// finds the following "<p>".
									var_pointer = (end + 1).ToString(cul);
									string entry = Other.SubString(var_x, start + startLength, end - start - startLength) + "\r\n";
									// The link comes from the lowercased entry and the title from
									// the original, so titles keep their case.
									string link = _getsection(entry.ToLower(cul), "<a href=\"", "\">");
									string title = _getsection(entry, "APOD: ", "</a>");
									// Entries without an ".html" link or without an "APOD: " title
									// are skipped, which keeps _allinks and the list items in
									// step.
									if (link.IndexOf(".html", 0) > -1 && !CompareEqual(title, ""))
									{
										_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/" + link);
										_lstsearch.Items.Add(title);
									}
								}
								else
									start = -1;
							}
						} while (start != -1);
						_lstsearch.SelectedIndex = 0;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_parsecategoryfile");
						return "";
					}
				}
				/// <summary>
				/// Loads a fixed list of 12 picture pages with their titles. Links and list items
				/// are added in pairs so that position i in the list box always matches position i
				/// in _allinks, which _lstsearch_selectionchanged relies on.
				/// </summary>
				private string _apoy()
				{
					try
					{
						_allinks.Clear();
						_lstsearch.Items.Clear();
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070122.html");
						_lstsearch.Items.Add("2007 January 22 - The Magnificent Tail of Comet McNaught");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070203.html");
						_lstsearch.Items.Add("2007 February 3 - Alborz Mountains in Moonlight");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070316.html");
						_lstsearch.Items.Add("2007 March 16 - Eclipsing the Rings");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070413.html");
						_lstsearch.Items.Add("2007 April 13 - Seven Dusty Sisters");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070418.html");
						_lstsearch.Items.Add("2007 April 18 - Barred Spiral Galaxy NGC 1672");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070508.html");
						_lstsearch.Items.Add("2007 May 8 - A Dark Sky Over Death Valley");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070608.html");
						_lstsearch.Items.Add("2007 June 8 - Markarian's Eyes");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070625.html");
						_lstsearch.Items.Add("2007 June 25 - The International Space Station Expands Again");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap070920.html");
						_lstsearch.Items.Add("2007 September 20 - Northern Cygnus");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap071010.html");
						_lstsearch.Items.Add("2007 October 10 - The Strange Trailing Side of Saturn's Iapetus");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap071022.html");
						_lstsearch.Items.Add("2007 October 22 - Victoria Crater on Mars");
						_allinks.Add("http://antwrp.gsfc.nasa.gov/apod/ap071110.html");
						_lstsearch.Items.Add("2007 November 10 - A Tale of Comet Holmes");
						_lstsearch.SelectedIndex = 0;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_apoy");
						return "";
					}
				}
				/// <summary>
				/// Runs the search for the mode that is chosen: a keyword search, a category page,
				/// or the fixed list.
				/// </summary>
				private string _buttsearch_click()
				{
					try
					{
						if (_radkey.Checked)
						{
							string keyword = _txtkey.Text.ToLower(cul);
							// The keyword is lowercased only for this check: broad terms and empty
							// input are refused with a message, while the request itself appends
							// the text as typed.
							switch (keyword)
							{
								case "ngc":
								case "messier":
								case "ic":
								case "rover":
								case "nasa":
								case "jpl":
								case "usa":
								case "atmosphere":
								case "sun":
								case "moon":
								case "nebula":
								case "nebulae":
								case "star":
								case "stars":
								case "galaxy":
								case "galaxies":
								case "planet":
								case "planets":
								case "solar system":
								case "interstellar":
								case "giant":
								case "nearby":
								case "solar":
									MessageBox.Show("Sorry, this keyword would yield too many hits. Please enter a more specific term.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
									return "";
								case "":
									MessageBox.Show("Please provide a keyword.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
									return "";
								default:
									_parsekeywordfile(_gethtmldata("http://antwrp.gsfc.nasa.gov/cgi-bin/apod/apod_search?" + _txtkey.Text));
									break;
							}
						}
						// Category entries 0 to 2 ("APOD of the Year", "---2007", "Stars") use the
						// fixed list in _apoy; higher entries fetch var_search_url set by
						// _cmbcat_selectionchanged. Both branches act only while _radcat is
						// checked.
						if (_cmbcat.SelectedIndex > 2)
						{
							if (_radcat.Checked)
								_parsecategoryfile(_gethtmldata(var_search_url));
						}
						else
						{
							if (_radcat.Checked)
								_apoy();
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_buttsearch_click");
						return "";
					}
				}
				/// <summary>
				/// Requests a fixed external site and returns "true" once a response arrives. Any
				/// failure after errorLabel is set calls the method again, and that call clears the
				/// flag and returns "false", so a network failure never reaches ShowError.
				/// </summary>
				private string _isonline()
				{
					int errorLabel = 0;
					try
					{
						if (err_isonline == 1)
						{
							err_isonline = 0;
							return "false";
						}
						errorLabel = 1;
						htControls.Remove("_response");
						_response = new HTTP.WebResponse();
						RegisterObject("_response", _response);
						htControls.Remove("_request");
						_request = new HTTP.WebRequest("http://www.microsoft.com");
						RegisterObject("_request", _request);
						_response.Value = _request.GetResponse();
						_response.Close();
						return "true";
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_isonline = errorLabel;
							localVars = new string[0];
							return _isonline();
						}
						ShowError(ex, "_isonline");
						return "";
					}
				}
				/// <summary>
				/// Builds the category page address from the chosen entry. Example: "---Black
				/// Holes" becomes "---black holes", then "black holes", then "black_holes", giving
				/// "black_holes.html" in the archive folder. Search is enabled only for such
				/// entries.
				/// </summary>
				private string _cmbcat_selectionchanged(string var_index, string var_value)
				{
					try
					{
						_buttsearch.Enabled = false;
						string category = _cmbcat.Items[(int)Num(var_index)].ToString().ToLower(cul);
						// Heading entries lack "---"; they leave Search disabled and keep the
						// previous var_search_url and results.
						if (category.IndexOf("---", 0) == -1)
							return "";
						// Removes every hyphen, including any inside a category name, not only the
						// leading "---".
						category = category.Replace("-", "");
						category = category.Replace(" ", "_");
						var_search_url = "http://antwrp.gsfc.nasa.gov/apod/" + category + ".html";
						_allinks.Clear();
						_lstsearch.Items.Clear();
						_buttsearch.Enabled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_cmbcat_selectionchanged");
						return "";
					}
				}
				private string _mnudone_click()
				{
					try
					{
						_frmset.close();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_mnudone_click");
						return "";
					}
				}
				/// <summary>
				/// Switches to keyword mode: date and category controls are disabled, GO stays off
				/// until a result is selected, and old results are cleared so stale links cannot be
				/// opened.
				/// </summary>
				private string _radkey_click()
				{
					try
					{
						_txtkey.Enabled = true;
						_lstsearch.Enabled = true;
						_buttsearch.Enabled = true;
						_cmbcat.Enabled = false;
						_dtpick.Enabled = false;
						_chkmonth.Enabled = false;
						_mnugo.Enabled = false;
						_allinks.Clear();
						_lstsearch.Items.Clear();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_radkey_click");
						return "";
					}
				}
				/// <summary>
				/// GO either saves a whole month or shows one day. The single-day path looks for a
				/// saved copy first and only downloads and parses the page when none exists.
				/// </summary>
				private string _mnugo_click()
				{
					string fileName = "";
					try
					{
						if (_chkmonth.Checked)
						{
							_getmonth();
							return "";
						}
						fileName = Path.GetFileName(var_url);
						// Builds the local file name. The current-day page "astropix.html" becomes
						// "ap" plus today's date in dateFormat, for example "ap070122.html", and
						// then ".html" is replaced by the extension, giving "ap070122.jpg".
						fileName = fileName.Replace("astropix", "ap" + DateTime.Now.ToString(dateFormat, cul));
						fileName = fileName.Replace(".html", var_imgext);
						if (File.Exists(Path.Combine(b4pdir, b4pdir + "\\saved\\" + fileName)))
						{
							_getpicture(fileName);
							var_credit = "Saved";
						}
						else
							_parsedatefile(_gethtmldata(var_url));
						// The window title is set from the file name in both the saved and the
						// downloaded case.
						_getpicturedate(fileName);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_mnugo_click");
						return "";
					}
				}
				/// <summary>
				/// Fills the text box and the image from a day page. It returns "false" for an
				/// empty page or a failed image download and "" otherwise; _getmonth uses this to
				/// decide whether to save.
				/// </summary>
				private string _parsedatefile(string var_x)
				{
					string title = "";
					string imageUrl = "";
					string explanation = "";
					try
					{
						if (CompareEqual(var_x, ""))
							return "false";
						// Four spellings of the Explanation heading are tried in order until one
						// gives a non-empty section; each section ends at the next "<p>".
						explanation = _getsection(var_x, "<b> Explanation: </b>", "<p>");
						if (CompareEqual(explanation, ""))
							explanation = _getsection(var_x, "<b>Explanation:</b>", "<p>");
						if (CompareEqual(explanation, ""))
							explanation = _getsection(var_x, "<B>Explanation</B>:", "<p>");
						if (CompareEqual(explanation, ""))
							explanation = _getsection(var_x, "<h3> Explanation: </h3>", "<p>");
						// Line breaks are flattened to spaces before tags are stripped, so the
						// explanation becomes one paragraph.
						explanation = explanation.Replace("\r\n", " ");
						explanation = explanation.Replace("\n", " ");
						// Anchor openings are removed first, and then any remaining tags; closing
						// anchors are also dropped by the Replace.
						explanation = _removestring(explanation, "<a href=", ">");
						explanation = explanation.Replace("</a>", "");
						explanation = explanation.Replace("&quot;", "\"");
						explanation = explanation.Replace("&amp;", "&");
						explanation = explanation.Replace("&AMP;", "&");
						// Two passes of double-space to single space: four spaces become two and
						// then one.
						explanation = explanation.Replace("  ", " ");
						explanation = explanation.Replace("  ", " ");
						// The image path is read after 'src="image/' in either letter case and is
						// then prefixed with the archive's image folder.
						imageUrl = _getsection(var_x, "<img src=\"image/", "\"");
						if (CompareEqual(imageUrl, ""))
							imageUrl = _getsection(var_x, "<IMG SRC=\"image/", "\"");
						imageUrl = "http://antwrp.gsfc.nasa.gov/apod/image/" + imageUrl;
						// The page is lowercased only after the explanation and the image path
						// have been taken, so the title comes out lowercase and is upper-cased for
						// display.
						var_x = var_x.ToLower(cul);
						title = _getsection(var_x, "<b>", "</b>");
						title = title.Replace("\n", "");
						var_credit = _getsection(var_x, "credit", "<p>");
						if (var_credit.IndexOf(">nasa<", 0) > -1)
							var_credit = "Public Domain";
						else
							var_credit = "Copyrighted";
						_txtapod.Text = title.ToUpper(cul) + "\r\n\r\n" + explanation + "\r\n\r\nImage is " + var_credit;
						// On success the downloaded Bitmap is left in _obj.Value and handed to
						// _dz.
						if (CompareEqual(_getapodimage1(imageUrl), "false"))
							return "false";
						_dz.Image = (Bitmap)_obj.Value;
						// In single-day mode var_stretch is set to "false" so that the toggle in
						// _imgapod_click lands in the stretched layout; month mode leaves the
						// layout as it is.
						if (!_chkmonth.Checked)
						{
							var_stretch = "false";
							_imgapod_click();
						}
						_imgapod.MyBitmap = Other.GetBitmapFromString(_dz.Image);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_parsedatefile");
						return "";
					}
				}
				/// <summary>
				/// Returns the text between the first var_t1 and the next var_t2 after it, or "" if
				/// either is missing. Example: ("ap070122.jpg", "ap", ".") gives "070122".
				/// </summary>
				private string _getsection(string var_x, string var_t1, string var_t2)
				{
					try
					{
						int startLength = var_t1.Length;
						int start = var_x.IndexOf(var_t1, 0);
						if (start > -1)
						{
							int end = var_x.IndexOf(var_t2, start + startLength);
							if (end > 0)
								return Other.SubString(var_x, start + startLength, end - start - startLength);
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getsection");
						return "";
					}
				}
				/// <summary>
				/// Index 0 (Expand) lets the text box cover the whole 270*var_fg area from the top;
				/// index 1 (Collapse) puts it back below the image panel.
				/// </summary>
				private string _context2_click()
				{
					try
					{
						switch (_context2.SelectedIndex.ToString(cul))
						{
							case "0":
								_txtapod.Top = 0;
								_txtapod.Height = (int)(270d * Num(var_fg));
								break;
							case "1":
								_txtapod.Top = _panapod.Height;
								_txtapod.Height = (int)(270d * Num(var_fg) - _panapod.Height);
								break;
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_context2_click");
						return "";
					}
				}
				/// <summary>
				/// Shows a small preview of the selected day, but only while thumbnails are
				/// switched on. Any failure calls the method again, and that call returns ""
				/// without a message.
				/// </summary>
				private string _showthumbnail()
				{
					string thumbUrl = "";
					int errorLabel = 0;
					try
					{
						if (err_showthumbnail > 0)
						{
							thumbUrl = localVars[0];
							if (err_showthumbnail == 1)
							{
								err_showthumbnail = 0;
								return "";
							}
						}
						if (!_chkthumb.Checked)
							return "";
						errorLabel = 1;
						// Example: ".../apod/ap070122.html" becomes
						// ".../apod/calendar/S_070122.jpg"; the current-day page first gets
						// today's date in place of "astropix".
						thumbUrl = var_url.Replace("astropix", "ap" + DateTime.Now.ToString(dateFormat, cul));
						thumbUrl = thumbUrl.Replace("apod/ap", "apod/calendar/S_");
						thumbUrl = thumbUrl.Replace("html", "jpg");
						// The result is not checked; whatever _obj.Value holds afterwards is
						// shown.
						_getapodimage1(thumbUrl);
						_imgthumb.MyBitmap = Other.GetBitmapFromString(_obj.Value);
						return "";
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_showthumbnail = errorLabel;
							localVars = new string[] { thumbUrl };
							return _showthumbnail();
						}
						ShowError(ex, "_showthumbnail");
						return "";
					}
				}
				/// <summary>
				/// Copies the chosen value into the keyword box.
				/// </summary>
				private string _cmbkey_selectionchanged(string var_index, string var_value)
				{
					try
					{
						_txtkey.Text = var_value;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_cmbkey_selectionchanged");
						return "";
					}
				}
				/// <summary>
				/// Moves through the saved pictures with the hardware keys and shows the one
				/// selected; it does nothing when there are none.
				/// </summary>
				private string _hk_hardkeypressed()
				{
					try
					{
						if (_alfiles.Count < 1)
							return "";
						// Keys are compared as the string forms of their key codes.
						string key = _hk.KeyPressed.ToString(cul);
						if (key == _hk.KeyUp.ToString(cul))
							var_cur_p = (_alfiles.Count - 1).ToString(cul);
						else if (key == _hk.KeyDown.ToString(cul))
							var_cur_p = "0";
						else if (key == _hk.KeyEnter.ToString(cul))
							var_cur_p = Math.Floor((_alfiles.Count - 1d) / 2d).ToString(cul);
						else if (key == _hk.KeyLeft.ToString(cul))
							var_cur_p = ((Num(var_cur_p) - 1d) % _alfiles.Count).ToString(cul);
						else if (key == _hk.KeyRight.ToString(cul))
							var_cur_p = ((Num(var_cur_p) + 1d) % _alfiles.Count).ToString(cul);
						if (CompareEqual(var_cur_p, "-1"))
							var_cur_p = (_alfiles.Count - 1).ToString(cul);
						// Any other key reloads the current picture.
						_getpicture(Path.GetFileName(_alfiles[(int)Num(var_cur_p)].ToString()));
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_hk_hardkeypressed");
						return "";
					}
				}
				/// <summary>
				/// Doubles the position and size of each control of the listed types, for example a
				/// button at (165,240) sized 60x20 becomes (330,480) sized 120x40. The factor is
				/// always 2 whatever var_fg is. Controls are looked up as "_" plus the lowercase
				/// name, matching the keys used in initialize; types not listed are left alone.
				/// </summary>
				private string _changetovga()
				{
					try
					{
						var_controls = Other.GetControls("");
						string[] names = (string[])var_controls;
						int last = names.GetLength(0) - 1;
						for (int index = 0; index <= last; index++)
						{
							string name = names[index] == null ? "" : names[index];
							switch (Other.ControlType(name))
							{
								case "ListBox":
								case "NumUpDown":
								case "Button":
								case "TextBox":
								case "Label":
								case "ComboBox":
								case "Panel":
								case "RadioBtn":
								case "Table":
								case "ImageButton":
								case "CheckBox":
								case "Image":
									System.Windows.Forms.Control control = (System.Windows.Forms.Control)htControls["_" + name.ToLower(cul)];
									control.Left = (int)(2d * control.Left);
									control.Top = (int)(2d * control.Top);
									control.Height = (int)(2d * control.Height);
									control.Width = (int)(2d * control.Width);
									break;
							}
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_changetovga");
						return "";
					}
				}
				private string _frmmain_close()
				{
					try
					{
						// Answering No sets cancelClose so the form stays open.
						if (MessageBox.Show("Sure to close APOD?", " Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
						{
							_frmmain.cancelClose = true;
							return "";
						}
						_hard.BackLightNormal();
						_hard.GCCollect();
						// The index is saved only when saved pictures exist; the writer does not
						// append, so apod.ini holds just this one line.
						if (_alfiles.Count > 0)
						{
							htStreams.Add("c1", new CStreamWriter(Path.Combine(b4pdir, "apod.ini"), false, Encoding.UTF8));
							((StreamWriter)htStreams["c1"]).WriteLine(var_cur_p);
							FileClose("c1");
						}
						// Records the program path under var_regkey, below the root set in
						// _app_start.
						_reg.CreateSubKey("", var_regkey);
						_reg.SetStringValue(var_regkey, "Path", b4pdir + "\\apod.exe");
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_frmmain_close");
						return "";
					}
				}
				/// <summary>
				/// Saves the shown image and its explanation text under the saved folder, using the
				/// same file name rule as _mnugo_click. Failures after errorLabel is set call the
				/// method again, which shows a message naming both files.
				/// </summary>
				private string _saveimage()
				{
					string textFile = "";
					string imageFile = "";
					int errorLabel = 0;
					try
					{
						if (err_saveimage > 0)
						{
							imageFile = localVars[1];
							textFile = localVars[0];
							if (err_saveimage == 1)
							{
								err_saveimage = 0;
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
								MessageBox.Show("Error saving\r\n" + imageFile + "\r\n" + textFile, " APOD", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								return "";
							}
						}
						// Lets pending window messages, such as repaints, run before the slower
						// work starts.
						Application.DoEvents();
						errorLabel = 1;
						imageFile = Path.GetFileName(var_url);
						imageFile = imageFile.Replace("astropix", "ap" + DateTime.Now.ToString(dateFormat, cul));
						imageFile = imageFile.Replace(".html", var_imgext);
						// The duplicate check runs only in single-day mode; month mode overwrites
						// existing files.
						if (!_chkmonth.Checked)
						{
							if (File.Exists(Path.Combine(b4pdir, b4pdir + "\\saved\\" + imageFile)))
							{
								MessageBox.Show("This image is already saved.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								return "";
							}
						}
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						// The text file shares the image's base name, for example "ap070122.jpg"
						// gives "ap070122.txt".
						textFile = imageFile.Replace(var_imgext, ".txt");
						// The writer is chosen by extension; both write the bitmap currently
						// shown, so an inverted image is saved inverted.
						if (CompareEqual(var_imgext, ".bmp"))
							_dz.SaveImageBMP(_imgapod.MyBitmap, b4pdir + "\\saved\\" + imageFile);
						if (CompareEqual(var_imgext, ".jpg"))
							_dz.SaveImageJPEG(_imgapod.MyBitmap, b4pdir + "\\saved\\" + imageFile);
						htStreams.Add("c1", new CStreamWriter(Path.Combine(b4pdir, b4pdir + "\\saved\\" + textFile), false, Encoding.UTF8));
						((StreamWriter)htStreams["c1"]).WriteLine(_txtapod.Text);
						FileClose("c1");
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						if (!_chkmonth.Checked)
							MessageBox.Show("Image saved as\r\n" + imageFile + "\r\nText saved as\r\n" + textFile, " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						// Rebuilds _alfiles so the new file can be browsed; this also resets
						// var_cur_p to Count-2.
						_getsavedpictures();
						return "";
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_saveimage = errorLabel;
							localVars = new string[] { textFile, imageFile };
							return _saveimage();
						}
						ShowError(ex, "_saveimage");
						return "";
					}
				}
				/// <summary>
				/// Downloads and saves every day of the picked month, with the main form disabled
				/// and a progress bar shown. It relies on _parsedatefile returning "false" for days
				/// that could not be loaded.
				/// </summary>
				private string _getmonth()
				{
					string firstDay = "";
					string days = "";
					try
					{
						_frmmain.Enabled = false;
						// The picker value is in ticks.
						DateTime picked = new DateTime((long)_dtpick.Value);
						DateTime now = DateTime.Now;
						days = _getmonthdays(picked.Year.ToString(cul), picked.Month.ToString(cul));
						// In the current month only days up to yesterday are fetched; on the 1st,
						// days becomes "0" and the loop does not run.
						if (picked.Year == now.Year && picked.Month == now.Month)
							days = (now.Day - 1).ToString(cul);
						_labprg.Width = 1;
						_labprg.Visible = true;
						firstDay = "1";
						// Year 1995 starts at day 20 instead of 1.
						if (picked.Year == 1995)
							firstDay = "20";
						double lastDay = Num(days);
						for (double day = double.Parse(firstDay, cul); day <= lastDay; day++)
						{
							dateFormat = "yyMM";
							// Example: March 2007 with day 5 gives "ap070305.html"; the "d2"
							// format pads the day to two digits.
							var_url = "http://antwrp.gsfc.nasa.gov/apod/ap" + new DateTime((long)_dtpick.Value).ToString(dateFormat, cul) + ((int)day).ToString("d2", cul) + ".html";
							// Only days whose page and image both loaded are dated and saved.
							if (!CompareEqual(_parsedatefile(_gethtmldata(var_url)), "false"))
							{
								_getpicturedate(Path.GetFileName(var_url));
								_saveimage();
							}
							// Progress width grows with the day: with var_fg 1 and 30 days, day 15
							// gives 240/30*15 + 1 = 121 pixels.
							_labprg.Width = (int)(240d * Num(var_fg) / lastDay * day + 1d);
							Application.DoEvents();
						}
						// Restores the format that the single-day paths expect.
						dateFormat = "yyMMdd";
						_chkmonth.Checked = false;
						_labprg.Visible = false;
						_frmmain.Enabled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getmonth");
						return "";
					}
				}
				/// <summary>
				/// Turns a file or page name such as "ap070122.jpg" into the window title "APOD -
				/// Jan 22, 2007" and enables image taps, leaving dateFormat at "yyMMdd" afterwards.
				/// </summary>
				private string _getpicturedate(string var_x)
				{
					try
					{
						// Takes the digits between "ap" and the first dot after it, for example
						// "070122".
						var_x = _getsection(var_x, "ap", ".");
						dateFormat = "yyMMdd";
						// The parsed date is treated as a tick count: it is turned into a string
						// here and back into a DateTime below.
						var_x = Other.DateTimeParse(var_x, dateFormat).ToString(cul);
						dateFormat = "MMM d, yyyy";
						_frmmain.Text = "APOD - " + new DateTime((long)Num(var_x)).ToString(dateFormat, cul);
						dateFormat = "yyMMdd";
						_imgapod.Enabled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getpicturedate");
						return "";
					}
				}
				/// <summary>
				/// Collects every var_t1...var_t2 section, starting from the shared var_pointer,
				/// and shows them in a message box. The pointer moves to 10 past each end, so the
				/// caller must set it first, since a value left by a parser makes the scan start
				/// later.
				/// </summary>
				private string _getdetail(string var_x, string var_t1, string var_t2)
				{
					string details = "";
					try
					{
						int startLength = var_t1.Length;
						int start = 0;
						do
						{
							start = var_x.IndexOf(var_t1, (int)Num(var_pointer));
							if (start > -1)
							{
								int end = var_x.IndexOf(var_t2, start + var_t1.Length);
								if (end > 0)
								{
									var_pointer = (end + 10).ToString(cul);
									details = details + Other.SubString(var_x, start + startLength, end - start - startLength) + "\r\n";
								}
								else
									start = -1;
							}
						} while (start != -1);
						MessageBox.Show(details, "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getdetail");
						return "";
					}
				}
				/// <summary>
				/// Creates the two context menus. The item order fixes the indexes handled in
				/// _context1_click and _context2_click: "-" is an index-3 separator that does
				/// nothing.
				/// </summary>
				private string _setcontextmenu()
				{
					try
					{
						htControls.Remove("_formlib1");
						_formlib1 = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("frmSet"), this);
						RegisterObject("_formlib1", _formlib1);
						htControls.Remove("_context1");
						_context1 = new FormLib.ContextMenu();
						RegisterObject("_context1", _context1);
						_context1.Click += new EventHandler(CEnhancedObject.MetapelEruim);
						_context1.AddItem("Image Size");
						_context1.AddItem("Negative Image");
						_context1.AddItem("Save Image and Text");
						_context1.AddItem("-");
						_context1.AddItem("Select another Image");
						_formlib1.AddContextMenu(CEnhancedObject.GetControlStringOrRef("imgAPOD"), _context1.Value);
						htControls.Remove("_context2");
						_context2 = new FormLib.ContextMenu();
						RegisterObject("_context2", _context2);
						_context2.Click += new EventHandler(CEnhancedObject.MetapelEruim);
						_context2.AddItem("Expand");
						_context2.AddItem("Collapse");
						_formlib1.AddContextMenu(CEnhancedObject.GetControlStringOrRef("txtAPOD"), _context2.Value);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_setcontextmenu");
						return "";
					}
				}
				/// <summary>
				/// Measures the current picture and switches between a stretched layout and a
				/// normal layout, flipping var_stretch on every call.
				/// </summary>
				private string _imgapod_click()
				{
					try
					{
						var_imgs = _dz.ImageSize(_dz.Image);
						var_img_w = ((int[])var_imgs)[0].ToString(cul);
						var_img_h = ((int[])var_imgs)[1].ToString(cul);
						// Example: with var_fg 1, a 480x320 image gives a ratio of 2, so the
						// stretched panel is 320/2 = 160 pixels high.
						var_img_r = (Num(var_img_w) / (240d * Num(var_fg))).ToString(cul);
						var_stretch = (!(var_stretch.ToLower(cul) == "true")).ToString(cul).ToLower(cul);
						if (var_stretch.ToLower(cul) == "true")
						{
							_panapod.Height = (int)(Num(var_img_h) / Num(var_img_r));
							_imgapod.MyImageMode = "cstretchimage";
							_imgapod.Width = (int)(240d * Num(var_fg));
							_imgapod.Height = _panapod.Height;
							_txtapod.Top = _imgapod.Height;
							// The text box fills the rest of a 540-pixel area when var_fg is "2"
							// and of a 270-pixel area otherwise.
							if (CompareEqual(var_fg, "2"))
								_txtapod.Height = 540 - _panapod.Height;
							else
								_txtapod.Height = 270 - _panapod.Height;
						}
						else
						{
							// The normal layout keeps the panel at 160*var_fg and shows the image
							// at native size, which the panel's AutoScroll lets the user scroll.
							_panapod.Height = (int)(160d * Num(var_fg));
							_imgapod.MyImageMode = "cnormalimage";
							_imgapod.Width = (int)Num(var_img_w);
							_imgapod.Height = (int)Num(var_img_h);
							_txtapod.Top = (int)(160d * Num(var_fg));
							_txtapod.Height = (int)(110d * Num(var_fg));
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_imgapod_click");
						return "";
					}
				}
				/// <summary>
				/// Switches to date mode and recomputes var_url from the picker before enabling GO.
				/// </summary>
				private string _raddate_click()
				{
					try
					{
						_dtpick.Enabled = true;
						_chkmonth.Enabled = true;
						_lstsearch.Enabled = false;
						_buttsearch.Enabled = false;
						_txtkey.Enabled = false;
						_cmbcat.Enabled = false;
						_dtpick_valuechanged();
						_mnugo.Enabled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_raddate_click");
						return "";
					}
				}
				private string _mnuaboutdone_click()
				{
					try
					{
						_frmabout.close();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_mnuaboutdone_click");
						return "";
					}
				}
				/// <summary>
				/// The list index maps directly into _allinks; an index outside it throws and is
				/// reported through ShowError.
				/// </summary>
				private string _lstsearch_selectionchanged(string var_index, string var_value)
				{
					try
					{
						var_url = _allinks[(int)Num(var_index)].ToString();
						_showthumbnail();
						_mnugo.Enabled = true;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_lstsearch_selectionchanged");
						return "";
					}
				}
				private string _mnuset_click()
				{
					try
					{
						_frmset.show();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_mnuset_click");
						return "";
					}
				}
				private string _chkback_click()
				{
					try
					{
						if (_chkback.Checked)
							_hard.BackLightOn();
						else
							_hard.BackLightNormal();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_chkback_click");
						return "";
					}
				}
				/// <summary>
				/// Acts on the chosen item of the image menu; index 3 is the separator and does
				/// nothing.
				/// </summary>
				private string _context1_click()
				{
					try
					{
						switch (_context1.SelectedIndex.ToString(cul))
						{
							case "0":
								_getimageinfo();
								break;
							case "1":
								// The inverted bitmap replaces the one shown, so a later save
								// writes the inverted image.
								_imgapod.MyBitmap = Other.GetBitmapFromString(dzImage.ImageClass.InvertImage(_imgapod.MyBitmap));
								break;
							case "2":
								_saveimage();
								break;
							case "3":
								break;
							case "4":
								_frmset.show();
								break;
						}
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_context1_click");
						return "";
					}
				}
				/// <summary>
				/// Reports the size stored by the last _imgapod_click, or the _globals defaults if
				/// no picture has been measured yet.
				/// </summary>
				private string _getimageinfo()
				{
					string info = "";
					try
					{
						info = info + "Image size: " + var_img_w + " x " + var_img_h + " px\r\n";
						MessageBox.Show(info, " Image Size", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getimageinfo");
						return "";
					}
				}
				/// <summary>
				/// Loads a saved picture and its text from the saved folder and sets the window
				/// title from its name.
				/// </summary>
				private string _getpicture(string var_img)
				{
					string textFile = "";
					try
					{
						// The wait cursor is shown only for .bmp files.
						if (CompareEqual(var_imgext, ".bmp"))
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						Application.DoEvents();
						_imgapod.MyBitmap = Other.GetBitmapFromString(b4pdir + "\\saved\\" + var_img);
						// _dz gets the same bitmap so that _imgapod_click can measure it.
						_dz.Image = _imgapod.MyBitmap;
						// Setting "false" makes the toggle in _imgapod_click land in the stretched
						// layout.
						var_stretch = "false";
						_imgapod_click();
						// Text is loaded only when the companion .txt file exists; otherwise the
						// previous text stays.
						textFile = var_img.Replace(var_imgext, ".txt");
						if (File.Exists(Path.Combine(b4pdir, b4pdir + "\\saved\\" + textFile)))
						{
							htStreams.Add("c1", new CStreamReader(Path.Combine(b4pdir, b4pdir + "\\saved\\" + textFile), Encoding.UTF8));
							_txtapod.Text = ((StreamReader)htStreams["c1"]).ReadToEnd();
							FileClose("c1");
						}
						_getpicturedate(var_img);
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getpicture");
						return "";
					}
				}
				/// <summary>
				/// First removes every span from var_t1 through the next var_t2, then any remaining
				/// "&lt;...&gt;" tag. Example: 'a &lt;a href="x"&gt;b&lt;i&gt;c' becomes 'a
				/// b&lt;i&gt;c' and then 'a bc'.
				/// </summary>
				private string _removestring(string var_x, string var_t1, string var_t2)
				{
					try
					{
						int start;
						int end;
						do
						{
							start = var_x.IndexOf(var_t1, 0);
							if (start != -1)
							{
								end = var_x.IndexOf(var_t2, start);
								// If var_t2 does not follow var_t1, end is -1 and Remove gets a
								// negative count and throws, which goes to ShowError and returns
								// "".
								var_x = var_x.Remove(start, end - start + var_t2.Length);
							}
						} while (start != -1);
						do
						{
							start = var_x.IndexOf("<", 0);
							if (start != -1)
							{
								end = var_x.IndexOf(">", start);
								var_x = var_x.Remove(start, end - start + 1);
							}
						} while (start != -1);
						return var_x;
					}
					catch (Exception ex)
					{
						ShowError(ex, "_removestring");
						return "";
					}
				}
				/// <summary>
				/// Downloads an image into _obj as a Bitmap and returns ""; a failure calls the
				/// method again, which shows an offline message and returns "false".
				/// </summary>
				private string _getapodimage1(string var_u)
				{
					int errorLabel = 0;
					try
					{
						if (err_getapodimage1 == 1)
						{
							err_getapodimage1 = 0;
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Device is offline or service or desired image not currently available.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							return "false";
						}
						errorLabel = 1;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						htControls.Remove("_request");
						_request = new HTTP.WebRequest(var_u);
						RegisterObject("_request", _request);
						htControls.Remove("_response");
						_response = new HTTP.WebResponse();
						RegisterObject("_response", _response);
						_response.Value = _request.GetResponse();
						// The response stream is passed as the only constructor argument.
						_args.SetObject(0, _response.GetStream());
						// Creates a new Bitmap inside _obj from the stream; callers read it
						// through _obj.Value.
						_obj.CreateNew("System.Drawing.Bitmap" + Door.Object.System_Drawing, _args.Value);
						_response.Close();
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						return "";
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_getapodimage1 = errorLabel;
							localVars = new string[0];
							return _getapodimage1(var_u);
						}
						ShowError(ex, "_getapodimage1");
						return "";
					}
				}
				/// <summary>
				/// Downloads a page as text. An empty page or one containing "Nothing found" shows
				/// "No links found" and returns "", and the parsers return early on ""; network
				/// failures call the method again, which shows an offline message.
				/// </summary>
				private string _gethtmldata(string var_u)
				{
					string html = "";
					int errorLabel = 0;
					try
					{
						if (err_gethtmldata > 0)
						{
							html = localVars[0];
							if (err_gethtmldata == 1)
							{
								err_gethtmldata = 0;
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
								MessageBox.Show("Device is offline or service not currently available.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								return "";
							}
						}
						errorLabel = 1;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						htControls.Remove("_request");
						_request = new HTTP.WebRequest(var_u);
						RegisterObject("_request", _request);
						htControls.Remove("_response");
						_response = new HTTP.WebResponse();
						RegisterObject("_response", _response);
						Application.DoEvents();
						_response.Value = _request.GetResponse();
						html = _response.GetString();
						_response.Close();
						if (CompareEqual(html, "") || html.IndexOf("Nothing found", 0) > -1)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("No links found.", " APOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							return "";
						}
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						return html;
					}
					catch (Exception ex)
					{
						if (errorLabel > 0)
						{
							lastError = ex;
							err_gethtmldata = errorLabel;
							localVars = new string[] { html };
							return _gethtmldata(var_u);
						}
						ShowError(ex, "_gethtmldata");
						return "";
					}
				}
				/// <summary>
				/// Sets the picker to the current time in ticks.
				/// </summary>
				private string _buttnow_click()
				{
					try
					{
						_dtpick.Value = DateTime.Now.Ticks;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_buttnow_click");
						return "";
					}
				}
				/// <summary>
				/// Switches to category mode, clearing old results and disabling GO.
				/// </summary>
				private string _radcat_click()
				{
					try
					{
						_lstsearch.Enabled = true;
						// If the current combo entry is a heading, Search stays disabled until a
						// "---" entry is chosen.
						if (_cmbcat.Items[_cmbcat.SelectedIndex].ToString().IndexOf("---", 0) == -1)
							_buttsearch.Enabled = false;
						_cmbcat.Enabled = true;
						_txtkey.Enabled = false;
						_dtpick.Enabled = false;
						_chkmonth.Enabled = false;
						_mnugo.Enabled = false;
						_allinks.Clear();
						_lstsearch.Items.Clear();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_radcat_click");
						return "";
					}
				}
				/// <summary>
				/// Clamps the picked date and builds var_url for it, then refreshes the thumbnail.
				/// </summary>
				private string _dtpick_valuechanged()
				{
					try
					{
						// A value below a fixed day count is reset to a fixed tick value.
						if (_dtpick.Value / TimeSpan.TicksPerDay < 728459d)
							_dtpick.Value = 6.29388576e+17;
						// Future dates are clamped to now.
						if (_dtpick.Value > DateTime.Now.Ticks)
							_dtpick.Value = DateTime.Now.Ticks;
						// Any time within the last 24 hours maps to the current-day page rather
						// than a dated one.
						if (_dtpick.Value > DateTime.Now.Ticks - TimeSpan.TicksPerDay)
							var_url = "http://antwrp.gsfc.nasa.gov/apod/astropix.html";
						else
							var_url = "http://antwrp.gsfc.nasa.gov/apod/ap" + new DateTime((long)_dtpick.Value).ToString(dateFormat, cul) + ".html";
						_showthumbnail();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_dtpick_valuechanged");
						return "";
					}
				}
				/// <summary>
				/// Returns the number of days in a month as a string, using the Gregorian leap
				/// rule: 2000 gives 29, 1900 gives 28, 2008 gives 29.
				/// </summary>
				private string _getmonthdays(string var_yy, string var_mm)
				{
					string days = "";
					try
					{
						if (CompareEqual(var_mm, "2"))
						{
							double year = Num(var_yy);
							if (year % 400d == 0d || (year % 100d != 0d && year % 4d == 0d))
								days = "29";
							else
								days = "28";
						}
						else
						{
							// Months are compared as unpadded strings, so "02" or "04" would fall
							// through to 31; the callers pass int.ToString values such as "2".
							if (CompareEqual(var_mm, "4") || CompareEqual(var_mm, "6") || CompareEqual(var_mm, "9") || CompareEqual(var_mm, "11"))
								days = "30";
							else
								days = "31";
						}
						return days;
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getmonthdays");
						return "";
					}
				}
				/// <summary>
				/// Relists the saved images of the current extension, sorted, and points var_cur_p
				/// at the second-to-last one: 5 files give "3", and no files give "-2".
				/// </summary>
				private string _getsavedpictures()
				{
					try
					{
						_alfiles.Clear();
						// The list to fill is given by its registered name.
						Other.FileSearch("_alfiles", b4pdir + "\\saved", "*" + var_imgext);
						_alfiles.Sort(Other.GetComparar(1));
						var_cur_p = (_alfiles.Count - 2).ToString(cul);
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_getsavedpictures");
						return "";
					}
				}
				/// <summary>
				/// Fills the results from a keyword search page. It works like _parsecategoryfile
				/// but scans from the start, ends each entry at a line break, and keeps links as
				/// found without adding a folder.
				/// </summary>
				private string _parsekeywordfile(string var_x)
				{
					try
					{
						if (CompareEqual(var_x, ""))
							return "";
						_allinks.Clear();
						_lstsearch.Items.Clear();
						string startTag = "<p>";
						string endTag = "\r\n";
						// Line feeds become CRLF so that the "\r\n" end marker is found.
						var_x = var_x.Replace("\n", "\r\n");
						int startLength = startTag.Length;
						var_pointer = "0";
						int start;
						do
						{
							start = var_x.ToLower(cul).IndexOf(startTag, (int)Num(var_pointer));
							if (start > -1)
							{
								// The search for the line break starts 5 characters past the tag,
								// so a break directly after "<p>" is skipped.
								int end = var_x.ToLower(cul).IndexOf(endTag, start + startTag.Length + 5);
								if (end > -1)
								{
									var_pointer = (end + 1).ToString(cul);
									string entry = Other.SubString(var_x, start + startLength, end - start - startLength) + "\r\n";
									string link = _getsection(entry.ToLower(cul), "<a href=", ">");
									string title = _getsection(entry, "APOD: ", "\r\n");
									if (link.IndexOf(".html", 0) > -1 && !CompareEqual(title, ""))
									{
										_allinks.Add(link);
										_lstsearch.Items.Add(title);
									}
								}
								else
									start = -1;
							}
						} while (start != -1);
						_lstsearch.SelectedIndex = 0;
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_parsekeywordfile");
						return "";
					}
				}
				/// <summary>
				/// Turns thumbnails on only when _isonline succeeds, otherwise unchecks the box;
				/// the thumbnail image is visible exactly when the box stays checked.
				/// </summary>
				private string _chkthumb_click()
				{
					try
					{
						if (!(_isonline().ToLower(cul) == "true"))
							_chkthumb.Checked = false;
						_imgthumb.Visible = _chkthumb.Checked;
						if (_chkthumb.Checked)
							_showthumbnail();
						return "";
					}
					catch (Exception ex)
					{
						ShowError(ex, "_chkthumb_click");
						return "";
					}
				}
				/// <summary>
				/// Fills htSubs with every sub by name, then builds the main, About and settings
				/// forms and their controls at 240-pixel base positions. Each control is stored in
				/// htControls as "_" plus its lowercase name, the key that _changetovga uses to
				/// find it.
				/// </summary>
				private void initialize() 
				{
					// Duplicate names would throw in Hashtable.Add, so each sub is listed once.
					htSubs.Add("_chkthumb_click",new del0(_chkthumb_click));
					htSubs.Add("_parsekeywordfile",new del1(_parsekeywordfile));
					htSubs.Add("_getsavedpictures",new del0(_getsavedpictures));
					htSubs.Add("_getmonthdays",new del2(_getmonthdays));
					htSubs.Add("_dtpick_valuechanged",new del0(_dtpick_valuechanged));
					htSubs.Add("_radcat_click",new del0(_radcat_click));
					htSubs.Add("_buttnow_click",new del0(_buttnow_click));
					htSubs.Add("_gethtmldata",new del1(_gethtmldata));
					htSubs.Add("_getapodimage1",new del1(_getapodimage1));
					htSubs.Add("_removestring",new del3(_removestring));
					htSubs.Add("_getpicture",new del1(_getpicture));
					htSubs.Add("_getimageinfo",new del0(_getimageinfo));
					htSubs.Add("_context1_click",new del0(_context1_click));
					htSubs.Add("_chkback_click",new del0(_chkback_click));
					htSubs.Add("_mnuset_click",new del0(_mnuset_click));
					htSubs.Add("_lstsearch_selectionchanged",new del2(_lstsearch_selectionchanged));
					htSubs.Add("_mnuaboutdone_click",new del0(_mnuaboutdone_click));
					htSubs.Add("_raddate_click",new del0(_raddate_click));
					htSubs.Add("_imgapod_click",new del0(_imgapod_click));
					htSubs.Add("_setcontextmenu",new del0(_setcontextmenu));
					htSubs.Add("_getdetail",new del3(_getdetail));
					htSubs.Add("_getpicturedate",new del1(_getpicturedate));
					htSubs.Add("_getmonth",new del0(_getmonth));
					htSubs.Add("_saveimage",new del0(_saveimage));
					htSubs.Add("_frmmain_close",new del0(_frmmain_close));
					htSubs.Add("_changetovga",new del0(_changetovga));
					htSubs.Add("_hk_hardkeypressed",new del0(_hk_hardkeypressed));
					htSubs.Add("_cmbkey_selectionchanged",new del2(_cmbkey_selectionchanged));
					htSubs.Add("_showthumbnail",new del0(_showthumbnail));
					htSubs.Add("_context2_click",new del0(_context2_click));
					htSubs.Add("_getsection",new del3(_getsection));
					htSubs.Add("_parsedatefile",new del1(_parsedatefile));
					htSubs.Add("_mnugo_click",new del0(_mnugo_click));
					htSubs.Add("_radkey_click",new del0(_radkey_click));
					htSubs.Add("_mnudone_click",new del0(_mnudone_click));
					htSubs.Add("_cmbcat_selectionchanged",new del2(_cmbcat_selectionchanged));
					htSubs.Add("_isonline",new del0(_isonline));
					htSubs.Add("_buttsearch_click",new del0(_buttsearch_click));
					htSubs.Add("_apoy",new del0(_apoy));
					htSubs.Add("_parsecategoryfile",new del1(_parsecategoryfile));
					htSubs.Add("_app_start",new del0(_app_start));
					htSubs.Add("_mnuabout_click",new del0(_mnuabout_click));
					htSubs.Add("_txtapod_keypress",new del1(_txtapod_keypress));
					htSubs.Add("_globals",new del0(_globals));
					// The main form is painted with its back colour before its events are
					// attached.
					_frmmain = new CEnhancedForm(this);
					((CEnhancedForm)_frmmain).name = "_frmmain";
					((CEnhancedForm)_frmmain).Text = "APOD";
					((CEnhancedForm)_frmmain).BackColor = Color.FromArgb(-2302756);
					((CEnhancedForm)_frmmain).graphics.FillRectangle(new SolidBrush(((CEnhancedForm)_frmmain).BackColor),0,0,((CEnhancedForm)_frmmain).Width,((CEnhancedForm)_frmmain).Height);
					((CEnhancedForm)_frmmain).AddEvents();
					htControls.Add("_frmmain",_frmmain);
					_labprg = new CEnhancedLabel(this);
					((CEnhancedLabel)_labprg).name = "_labprg";
					((CEnhancedLabel)_labprg).Left = 0;
					((CEnhancedLabel)_labprg).Top = 0;
					((CEnhancedLabel)_labprg).Width = 25;
					((CEnhancedLabel)_labprg).Height = 15;
					((CEnhancedLabel)_labprg).Text = "";
					((CEnhancedLabel)_labprg).BackColor = Color.FromArgb(-16744193);
					((CEnhancedLabel)_labprg).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedLabel)_labprg).Enabled = true;
					((CEnhancedLabel)_labprg).Visible = false;
					((CEnhancedLabel)_labprg).Font = new Font(((CEnhancedLabel)_labprg).Font.Name,(float)7,((CEnhancedLabel)_labprg).Font.Style);
					((CEnhancedForm)_frmmain).Controls.Add((CEnhancedLabel)_labprg);
					htControls.Add("_labprg",_labprg);
					// The saved-file list is registered like a control, so Other.FileSearch can
					// find it by name.
					_alfiles = new ArrayList();
					htControls.Add("_alfiles",_alfiles);
					// The starting text tells the user how to use Set and GO before any picture is
					// loaded.
					_txtapod = new CEnhancedTextBox(this);
					((CEnhancedTextBox)_txtapod).name = "_txtapod";
					((CEnhancedTextBox)_txtapod).Left = 0;
					((CEnhancedTextBox)_txtapod).Top = 160;
					((CEnhancedTextBox)_txtapod).Width = 240;
					((CEnhancedTextBox)_txtapod).Height = 110;
					((CEnhancedTextBox)_txtapod).Text = "Tap on Set, make your choice and tap on Done in the Setting screen.\r\n\r\nTo view the selected image, tap on GO.\r\n\r\nTo view the latest image, just tap on GO.";
					((CEnhancedTextBox)_txtapod).BackColor = Color.FromArgb(-8355712);
					((CEnhancedTextBox)_txtapod).ForeColor = Color.FromArgb(-1);
					((CEnhancedTextBox)_txtapod).Enabled = true;
					((CEnhancedTextBox)_txtapod).Visible = true;
					((CEnhancedTextBox)_txtapod).Font = new Font(((CEnhancedTextBox)_txtapod).Font.Name,(float)9,((CEnhancedTextBox)_txtapod).Font.Style);
					((CEnhancedTextBox)_txtapod).multiline = true;
					((CEnhancedTextBox)_txtapod).AddEvents();
					((CEnhancedForm)_frmmain).Controls.Add((CEnhancedTextBox)_txtapod);
					htControls.Add("_txtapod",_txtapod);
					_panapod = new CEnhancedPanel(this);
					((CEnhancedPanel)_panapod).name = "_panapod";
					((CEnhancedPanel)_panapod).Left = 0;
					((CEnhancedPanel)_panapod).Top = 0;
					((CEnhancedPanel)_panapod).Width = 240;
					((CEnhancedPanel)_panapod).Height = 160;
					((CEnhancedPanel)_panapod).BackColor = Color.FromArgb(-16777216);
					((CEnhancedPanel)_panapod).Enabled = true;
					((CEnhancedPanel)_panapod).Visible = true;
					((CEnhancedPanel)_panapod).AddEvents();
					((CEnhancedForm)_frmmain).Controls.Add((CEnhancedPanel)_panapod);
					htControls.Add("_panapod",_panapod);
					// The image starts disabled; _getpicturedate enables it once a picture has
					// been given a date.
					_imgapod = new CEnhancedImage(this);
					((CEnhancedImage)_imgapod).name = "_imgapod";
					((CEnhancedImage)_imgapod).Left = 0;
					((CEnhancedImage)_imgapod).Top = 0;
					((CEnhancedImage)_imgapod).Width = 240;
					((CEnhancedImage)_imgapod).Height = 160;
					((CEnhancedImage)_imgapod).BackColor = Color.FromArgb(-16777216);
					((CEnhancedImage)_imgapod).Enabled = false;
					((CEnhancedImage)_imgapod).Visible = true;
					((CEnhancedImage)_imgapod).MyImageMode = @"cStretchImage";
					((CEnhancedImage)_imgapod).MyBitmap = Other.GetBitmapFromResource("b4p.splash.jpg");
					((CEnhancedImage)_imgapod).AddEvents();
					((CEnhancedPanel)_panapod).Controls.Add((CEnhancedImage)_imgapod);
					htControls.Add("_imgapod",_imgapod);
					// Menus are attached to their form by the form's registered name.
					_mnuset = new CEnhancedMenu(this);
					((CEnhancedMenu)_mnuset).name = "_mnuset";
					((CEnhancedMenu)_mnuset).Text = "Set";
					((CEnhancedMenu)_mnuset).Enabled = true;
					((CEnhancedMenu)_mnuset).Checked = false;
					((CEnhancedMenu)_mnuset).AddToObject("_frmmain");
					((CEnhancedMenu)_mnuset).AddEvents();
					htControls.Add("_mnuset",_mnuset);
					_mnugo = new CEnhancedMenu(this);
					((CEnhancedMenu)_mnugo).name = "_mnugo";
					((CEnhancedMenu)_mnugo).Text = "GO";
					((CEnhancedMenu)_mnugo).Enabled = true;
					((CEnhancedMenu)_mnugo).Checked = false;
					((CEnhancedMenu)_mnugo).AddToObject("_frmmain");
					((CEnhancedMenu)_mnugo).AddEvents();
					htControls.Add("_mnugo",_mnugo);
					_frmabout = new CEnhancedForm(this);
					((CEnhancedForm)_frmabout).name = "_frmabout";
					((CEnhancedForm)_frmabout).Text = "APOD";
					((CEnhancedForm)_frmabout).BackColor = Color.FromArgb(-2302756);
					((CEnhancedForm)_frmabout).graphics.FillRectangle(new SolidBrush(((CEnhancedForm)_frmabout).BackColor),0,0,((CEnhancedForm)_frmabout).Width,((CEnhancedForm)_frmabout).Height);
					((CEnhancedForm)_frmabout).AddEvents();
					htControls.Add("_frmabout",_frmabout);
					_imgabout = new CEnhancedImage(this);
					((CEnhancedImage)_imgabout).name = "_imgabout";
					((CEnhancedImage)_imgabout).Left = 10;
					((CEnhancedImage)_imgabout).Top = 50;
					((CEnhancedImage)_imgabout).Width = 32;
					((CEnhancedImage)_imgabout).Height = 32;
					((CEnhancedImage)_imgabout).BackColor = Color.FromArgb(-657956);
					((CEnhancedImage)_imgabout).Enabled = true;
					((CEnhancedImage)_imgabout).Visible = true;
					((CEnhancedImage)_imgabout).MyImageMode = @"cStretchImage";
					((CEnhancedImage)_imgabout).MyBitmap = Other.GetBitmapFromResource("b4p.apod.gif");
					((CEnhancedImage)_imgabout).AddEvents();
					((CEnhancedForm)_frmabout).Controls.Add((CEnhancedImage)_imgabout);
					htControls.Add("_imgabout",_imgabout);
					_lababout = new CEnhancedLabel(this);
					((CEnhancedLabel)_lababout).name = "_lababout";
					((CEnhancedLabel)_lababout).Left = 60;
					((CEnhancedLabel)_lababout).Top = 50;
					((CEnhancedLabel)_lababout).Width = 180;
					((CEnhancedLabel)_lababout).Height = 215;
					((CEnhancedLabel)_lababout).Text = "";
					((CEnhancedLabel)_lababout).BackColor = Color.FromArgb(-2302756);
					((CEnhancedLabel)_lababout).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedLabel)_lababout).Enabled = true;
					((CEnhancedLabel)_lababout).Visible = true;
					((CEnhancedLabel)_lababout).Font = new Font(((CEnhancedLabel)_lababout).Font.Name,(float)8,((CEnhancedLabel)_lababout).Font.Style);
					((CEnhancedForm)_frmabout).Controls.Add((CEnhancedLabel)_lababout);
					htControls.Add("_lababout",_lababout);
					_image4 = new CEnhancedImage(this);
					((CEnhancedImage)_image4).name = "_image4";
					((CEnhancedImage)_image4).Left = 0;
					((CEnhancedImage)_image4).Top = 0;
					((CEnhancedImage)_image4).Width = 240;
					((CEnhancedImage)_image4).Height = 40;
					((CEnhancedImage)_image4).BackColor = Color.FromArgb(-657956);
					((CEnhancedImage)_image4).Enabled = true;
					((CEnhancedImage)_image4).Visible = true;
					((CEnhancedImage)_image4).MyImageMode = @"cStretchImage";
					((CEnhancedImage)_image4).MyBitmap = Other.GetBitmapFromResource("b4p.banner.jpg");
					((CEnhancedImage)_image4).AddEvents();
					((CEnhancedForm)_frmabout).Controls.Add((CEnhancedImage)_image4);
					htControls.Add("_image4",_image4);
					_mnuaboutdone = new CEnhancedMenu(this);
					((CEnhancedMenu)_mnuaboutdone).name = "_mnuaboutdone";
					((CEnhancedMenu)_mnuaboutdone).Text = "Done";
					((CEnhancedMenu)_mnuaboutdone).Enabled = true;
					((CEnhancedMenu)_mnuaboutdone).Checked = false;
					((CEnhancedMenu)_mnuaboutdone).AddToObject("_frmabout");
					((CEnhancedMenu)_mnuaboutdone).AddEvents();
					htControls.Add("_mnuaboutdone",_mnuaboutdone);
					_frmset = new CEnhancedForm(this);
					((CEnhancedForm)_frmset).name = "_frmset";
					((CEnhancedForm)_frmset).Text = "APOD";
					((CEnhancedForm)_frmset).BackColor = Color.FromArgb(-2302756);
					((CEnhancedForm)_frmset).graphics.FillRectangle(new SolidBrush(((CEnhancedForm)_frmset).BackColor),0,0,((CEnhancedForm)_frmset).Width,((CEnhancedForm)_frmset).Height);
					((CEnhancedForm)_frmset).AddEvents();
					htControls.Add("_frmset",_frmset);
					_chkmonth = new CEnhancedCheckBox(this);
					((CEnhancedCheckBox)_chkmonth).name = "_chkmonth";
					((CEnhancedCheckBox)_chkmonth).Left = 15;
					((CEnhancedCheckBox)_chkmonth).Top = 70;
					((CEnhancedCheckBox)_chkmonth).Width = 225;
					((CEnhancedCheckBox)_chkmonth).Height = 20;
					((CEnhancedCheckBox)_chkmonth).Text = "Save all images of the selected month";
					((CEnhancedCheckBox)_chkmonth).BackColor = Color.FromArgb(-2302756);
					((CEnhancedCheckBox)_chkmonth).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedCheckBox)_chkmonth).Enabled = true;
					((CEnhancedCheckBox)_chkmonth).Visible = true;
					((CEnhancedCheckBox)_chkmonth).Checked = false;
					((CEnhancedCheckBox)_chkmonth).Font = new Font(((CEnhancedCheckBox)_chkmonth).Font.Name,(float)8,((CEnhancedCheckBox)_chkmonth).Font.Style);
					((CEnhancedCheckBox)_chkmonth).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedCheckBox)_chkmonth);
					htControls.Add("_chkmonth",_chkmonth);
					_imgthumb = new CEnhancedImage(this);
					((CEnhancedImage)_imgthumb).name = "_imgthumb";
					((CEnhancedImage)_imgthumb).Left = 172;
					((CEnhancedImage)_imgthumb).Top = 0;
					((CEnhancedImage)_imgthumb).Width = 60;
					((CEnhancedImage)_imgthumb).Height = 40;
					((CEnhancedImage)_imgthumb).BackColor = Color.FromArgb(-16777216);
					((CEnhancedImage)_imgthumb).Enabled = true;
					((CEnhancedImage)_imgthumb).Visible = false;
					((CEnhancedImage)_imgthumb).MyImageMode = @"cStretchImage";
					((CEnhancedImage)_imgthumb).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedImage)_imgthumb);
					htControls.Add("_imgthumb",_imgthumb);
					_allinks = new ArrayList();
					htControls.Add("_allinks",_allinks);
					_buttsearch = new CEnhancedButton(this);
					((CEnhancedButton)_buttsearch).name = "_buttsearch";
					((CEnhancedButton)_buttsearch).Left = 165;
					((CEnhancedButton)_buttsearch).Top = 240;
					((CEnhancedButton)_buttsearch).Width = 60;
					((CEnhancedButton)_buttsearch).Height = 20;
					((CEnhancedButton)_buttsearch).Text = "Search";
					((CEnhancedButton)_buttsearch).BackColor = Color.FromArgb(-2830136);
					((CEnhancedButton)_buttsearch).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedButton)_buttsearch).Enabled = true;
					((CEnhancedButton)_buttsearch).Visible = true;
					((CEnhancedButton)_buttsearch).Font = new Font(((CEnhancedButton)_buttsearch).Font.Name,(float)9,((CEnhancedButton)_buttsearch).Font.Style);
					((CEnhancedButton)_buttsearch).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedButton)_buttsearch);
					htControls.Add("_buttsearch",_buttsearch);
					_lstsearch = new CEnhancedListBox(this);
					((CEnhancedListBox)_lstsearch).name = "_lstsearch";
					((CEnhancedListBox)_lstsearch).Left = 15;
					((CEnhancedListBox)_lstsearch).Top = 145;
					((CEnhancedListBox)_lstsearch).Width = 210;
					((CEnhancedListBox)_lstsearch).Height = 80;
					((CEnhancedListBox)_lstsearch).Text = "";
					((CEnhancedListBox)_lstsearch).BackColor = Color.FromArgb(-1);
					((CEnhancedListBox)_lstsearch).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedListBox)_lstsearch).Enabled = true;
					((CEnhancedListBox)_lstsearch).Visible = true;
					((CEnhancedListBox)_lstsearch).Font = new Font(((CEnhancedListBox)_lstsearch).Font.Name,(float)8,((CEnhancedListBox)_lstsearch).Font.Style);
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedListBox)_lstsearch);
					htControls.Add("_lstsearch",_lstsearch);
					((CEnhancedListBox)_lstsearch).AddEvents();
					// Entries starting with "---" are selectable categories and the rest are
					// headings; indexes 0 to 2 are served by the fixed list in _apoy.
					_cmbcat = new CEnhancedCombo(this);
					((CEnhancedCombo)_cmbcat).name = "_cmbcat";
					((CEnhancedCombo)_cmbcat).Left = 90;
					((CEnhancedCombo)_cmbcat).Top = 120;
					((CEnhancedCombo)_cmbcat).Width = 135;
					((CEnhancedCombo)_cmbcat).Height = 22;
					((CEnhancedCombo)_cmbcat).Text = "";
					((CEnhancedCombo)_cmbcat).BackColor = Color.FromArgb(-1);
					((CEnhancedCombo)_cmbcat).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedCombo)_cmbcat).Enabled = true;
					((CEnhancedCombo)_cmbcat).Visible = true;
					((CEnhancedCombo)_cmbcat).Font = new Font(((CEnhancedCombo)_cmbcat).Font.Name,(float)9,((CEnhancedCombo)_cmbcat).Font.Style);
					((CEnhancedCombo)_cmbcat).Items.Add((object)"APOD of the Year");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---2007");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Stars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Binary Stars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Black Holes");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Globular Clusters");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Individual Stars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Neutron Stars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Stellar Nurseries");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Open Clusters");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Sun");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---White Dwarfs");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Galaxies");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Clusters of Galaxies");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Colliding Galaxies");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Elliptical Galaxies");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Local Group");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Milky Way");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Spiral Galaxies");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Nebulae");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Dark Nebulae");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Emission Nebulae");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Planetary Nebulae");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Reflection Nebulae");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Supernova Remnants");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Miscellaneous");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Quasars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Dark Matter");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Solar System");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Sun");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Mercury");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Venus");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Earth");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Moon");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Mars");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Asteroids");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Jupiter");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Jupiter Moons");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Saturn");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Saturn Moons");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Uranus");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Neptune");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Pluto");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Comets");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Hyakutake");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---HaleBopp");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Halley");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Asteroids");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Asteroids");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"Space Technology");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Earth Observatories");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Orbiting Observatories");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Rockets");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Space Stations");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"People");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Astronauts");
					((CEnhancedCombo)_cmbcat).Items.Add((object)"---Scientists");
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedCombo)_cmbcat);
					htControls.Add("_cmbcat",_cmbcat);
					((CEnhancedCombo)_cmbcat).AddEvents();
					_radcat = new CEnhancedRadioBtn(this);
					((CEnhancedRadioBtn)_radcat).name = "_radcat";
					((CEnhancedRadioBtn)_radcat).Left = 15;
					((CEnhancedRadioBtn)_radcat).Top = 120;
					((CEnhancedRadioBtn)_radcat).Width = 75;
					((CEnhancedRadioBtn)_radcat).Height = 20;
					((CEnhancedRadioBtn)_radcat).Text = "Choice";
					((CEnhancedRadioBtn)_radcat).BackColor = Color.FromArgb(-2302756);
					((CEnhancedRadioBtn)_radcat).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedRadioBtn)_radcat).Enabled = true;
					((CEnhancedRadioBtn)_radcat).Visible = true;
					((CEnhancedRadioBtn)_radcat).Checked = false;
					((CEnhancedRadioBtn)_radcat).Font = new Font(((CEnhancedRadioBtn)_radcat).Font.Name,(float)9,((CEnhancedRadioBtn)_radcat).Font.Style);
					((CEnhancedRadioBtn)_radcat).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedRadioBtn)_radcat);
					htControls.Add("_radcat",_radcat);
					// Default keyword shown in the box.
					_txtkey = new CEnhancedTextBox(this);
					((CEnhancedTextBox)_txtkey).name = "_txtkey";
					((CEnhancedTextBox)_txtkey).Left = 90;
					((CEnhancedTextBox)_txtkey).Top = 95;
					((CEnhancedTextBox)_txtkey).Width = 135;
					((CEnhancedTextBox)_txtkey).Height = 22;
					((CEnhancedTextBox)_txtkey).Text = "Extrasolar";
					((CEnhancedTextBox)_txtkey).BackColor = Color.FromArgb(-1);
					((CEnhancedTextBox)_txtkey).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedTextBox)_txtkey).Enabled = true;
					((CEnhancedTextBox)_txtkey).Visible = true;
					((CEnhancedTextBox)_txtkey).Font = new Font(((CEnhancedTextBox)_txtkey).Font.Name,(float)9,((CEnhancedTextBox)_txtkey).Font.Style);
					((CEnhancedTextBox)_txtkey).multiline = false;
					((CEnhancedTextBox)_txtkey).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedTextBox)_txtkey);
					htControls.Add("_txtkey",_txtkey);
					_radkey = new CEnhancedRadioBtn(this);
					((CEnhancedRadioBtn)_radkey).name = "_radkey";
					((CEnhancedRadioBtn)_radkey).Left = 15;
					((CEnhancedRadioBtn)_radkey).Top = 95;
					((CEnhancedRadioBtn)_radkey).Width = 75;
					((CEnhancedRadioBtn)_radkey).Height = 20;
					((CEnhancedRadioBtn)_radkey).Text = "Keyword";
					((CEnhancedRadioBtn)_radkey).BackColor = Color.FromArgb(-2302756);
					((CEnhancedRadioBtn)_radkey).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedRadioBtn)_radkey).Enabled = true;
					((CEnhancedRadioBtn)_radkey).Visible = true;
					((CEnhancedRadioBtn)_radkey).Checked = false;
					((CEnhancedRadioBtn)_radkey).Font = new Font(((CEnhancedRadioBtn)_radkey).Font.Name,(float)9,((CEnhancedRadioBtn)_radkey).Font.Style);
					((CEnhancedRadioBtn)_radkey).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedRadioBtn)_radkey);
					htControls.Add("_radkey",_radkey);
					// Date mode is the checked option at start.
					_raddate = new CEnhancedRadioBtn(this);
					((CEnhancedRadioBtn)_raddate).name = "_raddate";
					((CEnhancedRadioBtn)_raddate).Left = 15;
					((CEnhancedRadioBtn)_raddate).Top = 50;
					((CEnhancedRadioBtn)_raddate).Width = 20;
					((CEnhancedRadioBtn)_raddate).Height = 20;
					((CEnhancedRadioBtn)_raddate).Text = "";
					((CEnhancedRadioBtn)_raddate).BackColor = Color.FromArgb(-2302756);
					((CEnhancedRadioBtn)_raddate).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedRadioBtn)_raddate).Enabled = true;
					((CEnhancedRadioBtn)_raddate).Visible = true;
					((CEnhancedRadioBtn)_raddate).Checked = true;
					((CEnhancedRadioBtn)_raddate).Font = new Font(((CEnhancedRadioBtn)_raddate).Font.Name,(float)9,((CEnhancedRadioBtn)_raddate).Font.Style);
					((CEnhancedRadioBtn)_raddate).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedRadioBtn)_raddate);
					htControls.Add("_raddate",_raddate);
					_buttnow = new CEnhancedButton(this);
					((CEnhancedButton)_buttnow).name = "_buttnow";
					((CEnhancedButton)_buttnow).Left = 175;
					((CEnhancedButton)_buttnow).Top = 50;
					((CEnhancedButton)_buttnow).Width = 50;
					((CEnhancedButton)_buttnow).Height = 20;
					((CEnhancedButton)_buttnow).Text = "Today";
					((CEnhancedButton)_buttnow).BackColor = Color.FromArgb(-2830136);
					((CEnhancedButton)_buttnow).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedButton)_buttnow).Enabled = true;
					((CEnhancedButton)_buttnow).Visible = true;
					((CEnhancedButton)_buttnow).Font = new Font(((CEnhancedButton)_buttnow).Font.Name,(float)8,((CEnhancedButton)_buttnow).Font.Style);
					((CEnhancedButton)_buttnow).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedButton)_buttnow);
					htControls.Add("_buttnow",_buttnow);
					_imgset = new CEnhancedImage(this);
					((CEnhancedImage)_imgset).name = "_imgset";
					((CEnhancedImage)_imgset).Left = 0;
					((CEnhancedImage)_imgset).Top = 0;
					((CEnhancedImage)_imgset).Width = 240;
					((CEnhancedImage)_imgset).Height = 40;
					((CEnhancedImage)_imgset).BackColor = Color.FromArgb(-657956);
					((CEnhancedImage)_imgset).Enabled = true;
					((CEnhancedImage)_imgset).Visible = true;
					((CEnhancedImage)_imgset).MyImageMode = @"cStretchImage";
					((CEnhancedImage)_imgset).MyBitmap = Other.GetBitmapFromResource("b4p.banner.jpg");
					((CEnhancedImage)_imgset).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedImage)_imgset);
					htControls.Add("_imgset",_imgset);
					_chkback = new CEnhancedCheckBox(this);
					((CEnhancedCheckBox)_chkback).name = "_chkback";
					((CEnhancedCheckBox)_chkback).Left = 15;
					((CEnhancedCheckBox)_chkback).Top = 245;
					((CEnhancedCheckBox)_chkback).Width = 135;
					((CEnhancedCheckBox)_chkback).Height = 20;
					((CEnhancedCheckBox)_chkback).Text = "Force backlight ON";
					((CEnhancedCheckBox)_chkback).BackColor = Color.FromArgb(-2302756);
					((CEnhancedCheckBox)_chkback).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedCheckBox)_chkback).Enabled = true;
					((CEnhancedCheckBox)_chkback).Visible = true;
					((CEnhancedCheckBox)_chkback).Checked = false;
					((CEnhancedCheckBox)_chkback).Font = new Font(((CEnhancedCheckBox)_chkback).Font.Name,(float)9,((CEnhancedCheckBox)_chkback).Font.Style);
					((CEnhancedCheckBox)_chkback).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedCheckBox)_chkback);
					htControls.Add("_chkback",_chkback);
					_chkthumb = new CEnhancedCheckBox(this);
					((CEnhancedCheckBox)_chkthumb).name = "_chkthumb";
					((CEnhancedCheckBox)_chkthumb).Left = 15;
					((CEnhancedCheckBox)_chkthumb).Top = 225;
					((CEnhancedCheckBox)_chkthumb).Width = 135;
					((CEnhancedCheckBox)_chkthumb).Height = 20;
					((CEnhancedCheckBox)_chkthumb).Text = "Show Thumbnails";
					((CEnhancedCheckBox)_chkthumb).BackColor = Color.FromArgb(-2302756);
					((CEnhancedCheckBox)_chkthumb).ForeColor = Color.FromArgb(-16777216);
					((CEnhancedCheckBox)_chkthumb).Enabled = true;
					((CEnhancedCheckBox)_chkthumb).Visible = true;
					((CEnhancedCheckBox)_chkthumb).Checked = false;
					((CEnhancedCheckBox)_chkthumb).Font = new Font(((CEnhancedCheckBox)_chkthumb).Font.Name,(float)9,((CEnhancedCheckBox)_chkthumb).Font.Style);
					((CEnhancedCheckBox)_chkthumb).AddEvents();
					((CEnhancedForm)_frmset).Controls.Add((CEnhancedCheckBox)_chkthumb);
					htControls.Add("_chkthumb",_chkthumb);
					_mnudone = new CEnhancedMenu(this);
					((CEnhancedMenu)_mnudone).name = "_mnudone";
					((CEnhancedMenu)_mnudone).Text = "Done";
					((CEnhancedMenu)_mnudone).Enabled = true;
					((CEnhancedMenu)_mnudone).Checked = false;
					((CEnhancedMenu)_mnudone).AddToObject("_frmset");
					((CEnhancedMenu)_mnudone).AddEvents();
					htControls.Add("_mnudone",_mnudone);
					_mnuabout = new CEnhancedMenu(this);
					((CEnhancedMenu)_mnuabout).name = "_mnuabout";
					((CEnhancedMenu)_mnuabout).Text = "About";
					((CEnhancedMenu)_mnuabout).Enabled = true;
					((CEnhancedMenu)_mnuabout).Checked = false;
					((CEnhancedMenu)_mnuabout).AddToObject("_frmset");
					((CEnhancedMenu)_mnuabout).AddEvents();
					htControls.Add("_mnuabout",_mnuabout);
					}
					/// <summary>
					/// Each err_ flag is 0 in normal runs, is set to 1 by its method's catch block
					/// just before it calls itself again, and is cleared by the error branch it
					/// triggers.
					/// </summary>
					private int err_app_start = 0;
					private int err_isonline = 0;
					private int err_showthumbnail = 0;
					private int err_saveimage = 0;
					private int err_getapodimage1 = 0;
					private int err_gethtmldata = 0;
					}
				}
