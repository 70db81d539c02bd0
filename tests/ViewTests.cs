/*
 * Tests of viewing saved pictures: fit and actual size, the description menu and keys, hardware
 * keys, the about and set forms, the backlight box, and the close prompt. Each test starts from
 * three saved pictures and apod.ini at 0, so the program opens on 950620, which is 480 x 240.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

[Collection("APOD")]
public class ViewTests
{
	public ViewTests()
	{
		Apod.Clean();
		Apod.SavePicture("950620", 480, 240);
		Apod.SavePicture("950621", 300, 200);
		Apod.SavePicture("950622", 240, 120);
		File.WriteAllText(Path.Combine(Apod.Dir, "apod.ini"), "0\r\n");
	}

	[Fact]
	public void ClickingThePictureSwitchesFitAndActualSize()
	{
		using (Apod app = new Apod())
		{
			CEnhancedImage image = app.Get<CEnhancedImage>("_imgapod");
			TextBox text = app.Get<TextBox>("_txtapod");
			Assert.Equal(PictureBoxSizeMode.StretchImage, image.SizeMode);
			// Fitting 480 x 240 into 240 wide gives height 120, so the text starts at 120; actual
			// size makes it 480 x 240 with the text at 160 and the panel scrolling.
			Assert.Equal(new[] { 240, 120, 120 }, new[] { image.Width, image.Height, text.Top });
			app.Click(image);
			Assert.Equal(PictureBoxSizeMode.Normal, image.SizeMode);
			Assert.Equal(new[] { 480, 240, 160 }, new[] { image.Width, image.Height, text.Top });
			Assert.True(app.Get<Panel>("_panapod").AutoScroll);
			app.Click(image);
			Assert.Equal(new[] { 240, 120 }, new[] { image.Width, text.Top });
		}
	}

	[Fact]
	public void DescriptionMenuExpandsAndCollapses()
	{
		using (Apod app = new Apod())
		{
			TextBox text = app.Get<TextBox>("_txtapod");
			app.Do(() => text.ContextMenu.MenuItems[0].PerformClick());
			// Expanding gives the text all 270 pixels from the top; collapsing returns it below
			// the picture, 120 plus 150 making the same 270.
			Assert.Equal(new[] { 0, 270 }, new[] { text.Top, text.Height });
			app.Do(() => text.ContextMenu.MenuItems[1].PerformClick());
			Assert.Equal(new[] { 120, 150 }, new[] { text.Top, text.Height });
		}
	}

	[Fact]
	public void HardwareKeysBrowseTheSavedPictures()
	{
		using (Apod app = new Apod())
		{
			string[] titles = new string[5];
			Keys[] keys = { Keys.Up, Keys.Right, Keys.Left, Keys.Down, Keys.Enter };
			for (int i = 0; i < keys.Length; i++)
			{
				app.Key(keys[i]);
				// Substring(7) drops the "APOD - " prefix. From 950620, Up goes to the last
				// picture, 950622, then Right, Left and Down alternate, and Enter ends on 950621.
				titles[i] = app.Main.Text.Substring(7);
			}
			Assert.Equal(new[] { "Jun 22, 1995", "Jun 20, 1995", "Jun 22, 1995", "Jun 20, 1995", "Jun 21, 1995" }, titles);
			Assert.Equal("TEXT OF 950621", app.Get<TextBox>("_txtapod").Text);
		}
	}

	[Fact]
	public void DescriptionIgnoresTyping()
	{
		using (Apod app = new Apod())
		{
			KeyPressEventArgs press = new KeyPressEventArgs('x');
			app.Raise(app.Get<TextBox>("_txtapod"), "OnKeyPress", press);
			// Handled set on a key press means typed characters are dropped.
			Assert.True(press.Handled);
		}
	}

	[Fact]
	public void AboutShowsTheVersionsAndDoneClosesIt()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			app.Menu("_mnuabout");
			Form about = app.Get<Form>("_frmabout");
			Assert.True(about.Visible);
			Assert.StartsWith("APOD for Windows\r\n", app.Get<Label>("_lababout").Text);
			// The version comes from the Hardware stub's NetVersion, which reports
			// Environment.Version.
			Assert.Contains(".NET Ver " + Environment.Version + "\r\n", app.Get<Label>("_lababout").Text);
			app.Menu("_mnuaboutdone");
			Assert.False(about.Visible);
			Assert.True(app.Get<Form>("_frmset").Visible);
		}
	}

	[Fact]
	public void BacklightFollowsItsBox()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			app.Click(app.Get<CheckBox>("_chkback"));
			Assert.True(app.Get<System.Hardware>("_hard").lightOn);
			app.Click(app.Get<CheckBox>("_chkback"));
			Assert.False(app.Get<System.Hardware>("_hard").lightOn);
		}
	}

	[Fact]
	public void ClosingAsksAndRemembersThePictureAndPath()
	{
		// Removing the key first means the assertion below reads only what this run writes.
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZalroVia", false);
		using (Apod app = new Apod())
		{
			app.Begin(() => app.Main.Close());
			// Answering No leaves the main form open.
			Assert.Equal("Sure to close APOD?", app.Answer(DialogResult.No));
			Assert.True(app.Main.Visible);
			// Up moves from 950620 to 950622, position 2, which closing stores in apod.ini; the
			// Trim drops a byte order mark and line breaks.
			app.Key(Keys.Up);
			app.Begin(() => app.Main.Close());
			app.Answer(DialogResult.Yes);
			Assert.True(app.Ended);
		}
		Assert.Equal("2", File.ReadAllText(Path.Combine(Apod.Dir, "apod.ini")).Trim('\uFEFF', '\r', '\n'));
		Assert.Equal(Apod.Dir + "\\apod.exe", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZalroVia\APOD").GetValue("Path"));
	}
}
