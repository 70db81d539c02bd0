using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

/// <summary>
/// Classes in this collection share one Site and do not run in parallel.
/// </summary>
[CollectionDefinition("APOD")]
public class ApodCollection : ICollectionFixture<Site>
{
}

public class Site : IDisposable
{
	private static Process process;
	/// <summary>
	/// Passed to the script, then replaced by the first line it prints, so a later Start after Stop
	/// passes the port already in http_proxy.
	/// </summary>
	public static string Port = "0";

	public Site()
	{
		Start();
	}

	public static void Start()
	{
		process = Process.Start(new ProcessStartInfo("python3", Path.Combine(Apod.Dir, "../../../../stubs/apod_site.py") + " " + Port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
		// stderr is drained asynchronously so a full pipe cannot block the script.
		process.BeginErrorReadLine();
		Port = process.StandardOutput.ReadLine();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
	}

	public static void Stop()
	{
		process.Kill();
		process.WaitForExit();
	}

	public void Dispose()
	{
		Stop();
	}
}

public class Apod : IDisposable
{
	public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(b4p).Assembly.CodeBase).LocalPath);
	public static readonly string Saved = Path.Combine(Dir, "saved");
	public b4p Program;
	public CEnhancedForm Main;
	private Thread thread;

	public Apod()
	{
		thread = new Thread(delegate() { new b4p(new string[0]); });
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		// InvokeRequired is true only once the form's handle exists on the program's thread, so
		// Invoke calls on it can then succeed.
		Main = (CEnhancedForm)Wait(() => Find(f => f is CEnhancedForm && ((CEnhancedForm)f).name == "_frmmain" && f.InvokeRequired));
		// The program is read from the form's private field program.
		Program = (b4p)typeof(CEnhancedForm).GetField("program", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main);
	}

	public static void Clean()
	{
		if (Directory.Exists(Saved))
			Directory.Delete(Saved, true);
		File.Delete(Path.Combine(Dir, "apod.ini"));
	}

	public static void SavePicture(string day, int width, int height)
	{
		Directory.CreateDirectory(Saved);
		using (Bitmap bitmap = new Bitmap(width, height))
		using (FileStream stream = File.Create(Path.Combine(Saved, "ap" + day + ".jpg")))
			bitmap.Save(stream, ImageFormat.Jpeg);
		File.WriteAllText(Path.Combine(Saved, "ap" + day + ".txt"), "TEXT OF " + day);
	}

	/// <summary>
	/// Polls up to 300 times at 100 ms, about 30 seconds; InvalidOperationException from reading
	/// forms mid-change counts as not found yet.
	/// </summary>
	public static T Wait<T>(Func<T> find) where T : class
	{
		for (int i = 0; i < 300; i++)
		{
			try
			{
				T found = find();
				if (found != null)
					return found;
			}
			catch (InvalidOperationException)
			{
			}
			Thread.Sleep(100);
		}
		throw new TimeoutException();
	}

	public static Form Find(Func<Form, bool> match)
	{
		return Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed && f.Visible && match(f));
	}

	public T Get<T>(string name)
	{
		return (T)Program.htControls[name];
	}

	/// <summary>
	/// The sleep and the DoEvents pass let messages posted by the action run before the test
	/// asserts.
	/// </summary>
	public void Do(Action action)
	{
		Main.Invoke(action);
		Thread.Sleep(50);
		Main.Invoke(new Action(Application.DoEvents));
	}

	/// <summary>
	/// Invoke would block until a modal box opened by the action closes, so such actions are posted
	/// and Answer closes the box.
	/// </summary>
	public void Begin(Action action)
	{
		Main.BeginInvoke(action);
	}

	public void Raise(Control control, string method, EventArgs e)
	{
		Do(() => typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e }));
	}

	public void Click(Control control)
	{
		Raise(control, "OnClick", EventArgs.Empty);
	}

	public void Key(Keys key)
	{
		Raise(Main, "OnKeyDown", new KeyEventArgs(key));
	}

	public void Pick(DateTime date)
	{
		Do(() => Get<Form>("_frmset").Controls.OfType<DateTimePicker>().First().Value = date);
	}

	public void Menu(string name)
	{
		Do(() => Get<MenuItem>(name).PerformClick());
	}

	public string Answer(DialogResult result)
	{
		// Reads the box's private msgbox_text, closes it by setting DialogResult, then waits until
		// it is gone; Wait needs a non-null result, so the box itself signals that.
		Form box = Wait(() => Find(f => f.GetType().Name == "MessageBoxForm"));
		string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		box.Invoke(new Action(() => box.DialogResult = result));
		Wait(() => Find(f => f == box) == null ? box : null);
		return text;
	}

	public bool Ended
	{
		get { return thread.Join(10000); }
	}

	/// <summary>
	/// A running program asks for confirmation on close, which Answer(Yes) gives.
	/// </summary>
	public void Dispose()
	{
		if (!thread.IsAlive)
			return;
		Begin(() => Main.Close());
		Answer(DialogResult.Yes);
		thread.Join(10000);
	}
}
