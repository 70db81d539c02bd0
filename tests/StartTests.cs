/*
 * Tests of the start-up state: with nothing saved, with a remembered saved picture, and control
 * bounds on a 480-wide screen.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

[Collection("APOD")]
public class StartTests
{
	public StartTests()
	{
		Apod.Clean();
	}

	[Fact]
	public void StartsWithTheSplashAndHelpWhenNothingIsSaved()
	{
		using (Apod app = new Apod())
		{
			// No saved pictures: the plain title, the help text and the 240 x 160 splash picture,
			// with the saved folder created.
			Assert.Equal("APOD", app.Main.Text);
			Assert.StartsWith("Tap on Set", app.Get<TextBox>("_txtapod").Text);
			Assert.Equal(new[] { "Set", "GO" }, new[] { app.Main.Menu.MenuItems[0].Text, app.Main.Menu.MenuItems[1].Text });
			Assert.Equal(new Size(240, 160), app.Get<CEnhancedImage>("_imgapod").MyBitmap.Size);
			Assert.True(Directory.Exists(Apod.Saved));
		}
	}

	[Fact]
	public void StartsWithTheRememberedSavedPicture()
	{
		Apod.SavePicture("950620", 320, 200);
		Apod.SavePicture("950621", 300, 200);
		// apod.ini holds a zero-based position among the saved pictures in name order: 1 picks
		// 950621 of 950620 and 950621.
		File.WriteAllText(Path.Combine(Apod.Dir, "apod.ini"), "1\r\n");
		using (Apod app = new Apod())
		{
			Assert.Equal("APOD - Jun 21, 1995", app.Main.Text);
			Assert.Equal("TEXT OF 950621", app.Get<TextBox>("_txtapod").Text);
			Assert.Equal(300, app.Get<CEnhancedImage>("_imgapod").MyBitmap.Width);
		}
	}

	[Fact, Trait("Screen", "VGA")]
	public void VgaScreenDoublesEveryControl()
	{
		// Runs only on a 480-wide screen, where every bound is doubled, for example 240 x 160 to
		// 480 x 320 for the picture.
		Assert.Equal(480, Screen.PrimaryScreen.Bounds.Width);
		using (Apod app = new Apod())
		{
			Assert.Equal(new Rectangle(0, 0, 480, 320), app.Get<Control>("_imgapod").Bounds);
			Assert.Equal(new Rectangle(0, 0, 480, 320), app.Get<Control>("_panapod").Bounds);
			Assert.Equal(new Rectangle(0, 320, 480, 220), app.Get<Control>("_txtapod").Bounds);
			Assert.Equal(new Rectangle(330, 480, 120, 40), app.Get<Control>("_buttsearch").Bounds);
			Assert.Equal(new Rectangle(30, 140, 450, 40), app.Get<Control>("_chkmonth").Bounds);
		}
	}
}
