/*
 * Tests that drive the program against the local site through menus, the set form and the picture
 * menu, checking titles, description text, bitmap sizes, message texts and saved files. Each test
 * starts from Apod.Clean, so no saved folder or apod.ini carries over, and builds its own Apod,
 * whose disposal answers the close prompt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

[Collection("APOD")]
public class SiteTests
{
	public SiteTests()
	{
		Apod.Clean();
	}

	[Fact]
	public void GoShowsTheLatestPicture()
	{
		using (Apod app = new Apod())
		{
			// Nothing picked yet, so Go loads today's page and the title carries today's date in
			// b4p.cul format.
			app.Menu("_mnugo");
			Assert.Equal("APOD - " + DateTime.Now.ToString("MMM d, yyyy", Dbasic.b4p.cul), app.Main.Text);
			Assert.Equal(" A TALE OF COMET HOLMES \r\n\r\n In October Comet Holmes brightened a million times in a few hours, its expanding coma becoming a fuzzy ball easily seen without a telescope. \r\n\r\nImage is Copyrighted", app.Get<TextBox>("_txtapod").Text);
			Assert.Equal(new Size(560, 400), app.Get<CEnhancedImage>("_imgapod").MyBitmap.Size);
		}
	}

	[Fact]
	public void GoShowsThePictureOfTheChosenDate()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			DateTimePicker picker = app.Get<Form>("_frmset").Controls.OfType<DateTimePicker>().First();
			// A date before the range is moved up to 1995-06-16, and one three days ahead back to
			// today.
			app.Pick(new DateTime(1990, 1, 1));
			Assert.Equal(new DateTime(1995, 6, 16), picker.Value);
			app.Pick(DateTime.Now.AddDays(3));
			Assert.Equal(DateTime.Now.Date, picker.Value.Date);
			app.Pick(new DateTime(1995, 6, 25));
			app.Menu("_mnudone");
			app.Menu("_mnugo");
			Assert.Equal("APOD - Jun 25, 1995", app.Main.Text);
			Assert.Equal(" THE ANDROMEDA GALAXY \r\n\r\n The Andromeda Galaxy is the nearest large spiral galaxy to our own Milky Way, over two million light years away & still visible to the eye. \r\n\r\nImage is Copyrighted", app.Get<TextBox>("_txtapod").Text);
			app.Pick(new DateTime(1995, 6, 29));
			app.Menu("_mnugo");
			Assert.EndsWith("Image is Public Domain", app.Get<TextBox>("_txtapod").Text);
			// The site has no page for 1996-02-02, so Go shows the offline message in a modal box,
			// hence Begin and Answer.
			app.Pick(new DateTime(1996, 2, 2));
			app.Begin(() => app.Get<MenuItem>("_mnugo").PerformClick());
			Assert.Equal("Device is offline or service not currently available.", app.Answer(DialogResult.OK));
			app.Menu("_mnuset");
			app.Do(() => app.Get<Button>("_buttnow").PerformClick());
			Assert.Equal(DateTime.Now.Date, picker.Value.Date);
		}
	}

	[Fact]
	public void KeywordSearchListsMatchesAndGoShowsThePickedOne()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			app.Do(() => app.Get<RadioButton>("_radkey").PerformClick());
			ListBox list = app.Get<ListBox>("_lstsearch");
			string[] messages = new string[3];
			// An empty word, a too-common word and an unknown word each give their own message in
			// this order, and the list stays empty.
			string[] words = { "", "Sun", "xyzzy" };
			for (int i = 0; i < words.Length; i++)
			{
				app.Do(() => app.Get<TextBox>("_txtkey").Text = words[i]);
				app.Begin(() => app.Get<Button>("_buttsearch").PerformClick());
				messages[i] = app.Answer(DialogResult.OK);
			}
			Assert.Equal(new[] { "Please provide a keyword.", "Sorry, this keyword would yield too many hits. Please enter a more specific term.", "No links found." }, messages);
			Assert.Empty(list.Items);
			app.Do(() => app.Get<TextBox>("_txtkey").Text = "comet");
			app.Do(() => app.Get<Button>("_buttsearch").PerformClick());
			Assert.Equal(new[] { "1997 April 1 - Three Great Comets", "2007 January 22 - The Magnificent Tail of Comet McNaught", "2007 November 10 - A Tale of Comet Holmes" }, list.Items.Cast<string>());
			// Index 1 of the three comet hits is the 2007 January 22 entry, whose date Go then
			// shows.
			app.Do(() => list.SelectedIndex = 1);
			app.Menu("_mnudone");
			app.Menu("_mnugo");
			Assert.Equal("APOD - Jan 22, 2007", app.Main.Text);
			Assert.StartsWith(" THE MAGNIFICENT TAIL OF COMET MCNAUGHT ", app.Get<TextBox>("_txtapod").Text);
		}
	}

	[Fact]
	public void CategorySearchListsTheCategoryAndGoShowsThePickedOne()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			ComboBox categories = app.Get<ComboBox>("_cmbcat");
			Button search = app.Get<Button>("_buttsearch");
			ListBox list = app.Get<ListBox>("_lstsearch");
			// Picking category search disables the search button until a category is chosen; index
			// 1 lists 12 entries, the last being Comet Holmes.
			app.Do(() => app.Get<RadioButton>("_radcat").PerformClick());
			Assert.False(search.Enabled);
			app.Do(() => categories.SelectedIndex = 1);
			app.Do(() => search.PerformClick());
			Assert.Equal(12, list.Items.Count);
			Assert.Equal("2007 November 10 - A Tale of Comet Holmes", list.Items[11]);
			// The Galaxies heading keeps search disabled, while its ---Spiral Galaxies sub-entry
			// enables it and lists two entries.
			app.Do(() => categories.SelectedIndex = categories.Items.IndexOf("Galaxies"));
			Assert.False(search.Enabled);
			app.Do(() => categories.SelectedIndex = categories.Items.IndexOf("---Spiral Galaxies"));
			app.Do(() => search.PerformClick());
			Assert.Equal(new[] { "1995 June 25 - The Andromeda Galaxy", "2007 April 18 - Barred Spiral Galaxy NGC 1672" }, list.Items.Cast<string>());
			app.Do(() => list.SelectedIndex = 1);
			app.Menu("_mnudone");
			app.Menu("_mnugo");
			Assert.Equal("APOD - Apr 18, 2007", app.Main.Text);
			Assert.EndsWith("Image is Public Domain", app.Get<TextBox>("_txtapod").Text);
		}
	}

	[Fact]
	public void ThumbnailsFollowTheDateAndUntickWhenOffline()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			CheckBox box = app.Get<CheckBox>("_chkthumb");
			CEnhancedImage thumbnail = app.Get<CEnhancedImage>("_imgthumb");
			// Ticking loads today's 70 x 50 thumbnail; picking 1995-06-22 reloads it at 50 x 50.
			app.Click(box);
			Assert.True(box.Checked && thumbnail.Visible);
			Assert.Equal(new Size(70, 50), thumbnail.MyBitmap.Size);
			app.Pick(new DateTime(1995, 6, 22));
			Assert.Equal(new Size(50, 50), thumbnail.MyBitmap.Size);
			app.Click(box);
			// With the site stopped, ticking again fails to load, so the box unticks and the
			// thumbnail hides; the finally restarts the site on the same port for later tests.
			Site.Stop();
			try
			{
				app.Click(box);
				Assert.False(box.Checked || thumbnail.Visible);
			}
			finally
			{
				Site.Start();
			}
		}
	}

	[Fact]
	public void PictureMenuSizesInvertsSavesAndSelects()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			app.Pick(new DateTime(1995, 6, 22));
			app.Menu("_mnudone");
			app.Menu("_mnugo");
			CEnhancedImage image = app.Get<CEnhancedImage>("_imgapod");
			// Items used here: 0 reports the size, 1 inverts, 2 saves and 4 opens the set form.
			Menu.MenuItemCollection items = image.ContextMenu.MenuItems;
			app.Begin(() => items[0].PerformClick());
			Assert.Equal("Image size: 400 x 400 px\r\n", app.Answer(DialogResult.OK));
			Color color = image.MyBitmap.GetPixel(0, 0);
			app.Do(() => items[1].PerformClick());
			// Each channel becomes 255 minus its old value, so R 10 becomes 245; the ToArgb round
			// trip compares bare ARGB values only.
			Assert.Equal(Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B), Color.FromArgb(image.MyBitmap.GetPixel(0, 0).ToArgb()));
			app.Begin(() => items[2].PerformClick());
			// Saving writes ap950622.jpg and ap950622.txt under Saved, so a second save reports
			// the picture as already saved.
			Assert.Equal("Image saved as\r\nap950622.jpg\r\nText saved as\r\nap950622.txt", app.Answer(DialogResult.OK));
			Assert.StartsWith(" ALGOL: AN ECLIPSING BINARY ", File.ReadAllText(Path.Combine(Apod.Saved, "ap950622.txt")));
			Assert.True(File.Exists(Path.Combine(Apod.Saved, "ap950622.jpg")));
			app.Begin(() => items[2].PerformClick());
			Assert.Equal("This image is already saved.", app.Answer(DialogResult.OK));
			app.Do(() => items[4].PerformClick());
			Assert.True(app.Get<Form>("_frmset").Visible);
		}
	}

	[Fact]
	public void GoOnASavedDateShowsTheSavedPicture()
	{
		// A 300-wide saved picture, not the 400 x 400 one the site serves for this date, proves Go
		// reads the saved files.
		Apod.SavePicture("950622", 300, 200);
		using (Apod app = new Apod())
		{
			app.Pick(new DateTime(1995, 6, 22));
			app.Menu("_mnugo");
			Assert.Equal("TEXT OF 950622", app.Get<TextBox>("_txtapod").Text);
			Assert.Equal(300, app.Get<CEnhancedImage>("_imgapod").MyBitmap.Width);
			Assert.Equal("APOD - Jun 22, 1995", app.Main.Text);
		}
	}

	[Fact]
	public void SavingAMonthSavesEveryDayThatTheSiteHas()
	{
		using (Apod app = new Apod())
		{
			app.Menu("_mnuset");
			app.Pick(new DateTime(1995, 6, 25));
			app.Click(app.Get<CheckBox>("_chkmonth"));
			app.Menu("_mnudone");
			app.Menu("_mnugo");
			// Range(20, 11) gives days 20 to 30, so ap950620 to ap950630: 11 pictures and 22 files
			// in all.
			string[] days = Enumerable.Range(20, 11).Select(day => "ap9506" + day).ToArray();
			Assert.Equal(days.Select(day => day + ".jpg").Concat(days.Select(day => day + ".txt")).OrderBy(name => name), Directory.GetFiles(Apod.Saved).Select(Path.GetFileName).OrderBy(name => name));
			Assert.StartsWith(" MARS FROM VIKING ", File.ReadAllText(Path.Combine(Apod.Saved, "ap950630.txt")));
			Assert.False(app.Get<CheckBox>("_chkmonth").Checked);
			Assert.False(app.Get<Label>("_labprg").Visible);
			app.Menu("_mnuset");
			app.Pick(new DateTime(2007, 2, 3));
			app.Click(app.Get<CheckBox>("_chkmonth"));
			app.Menu("_mnudone");
			app.Begin(() => app.Get<MenuItem>("_mnugo").PerformClick());
			// February 2007 has 28 days: 27 offline messages, one per day from 1 to 27 answered in
			// turn, plus day 3, which the site serves and which adds ap070203.
			for (int day = 1; day < 28; day++)
				Assert.Equal("Device is offline or service not currently available.", app.Answer(DialogResult.OK));
			// The month box unticks once the run ends, so the file check waits for that.
			Apod.Wait(() => app.Get<CheckBox>("_chkmonth").Checked ? null : "");
			Assert.Equal(days.Concat(new[] { "ap070203" }).SelectMany(day => new[] { day + ".jpg", day + ".txt" }).OrderBy(name => name), Directory.GetFiles(Apod.Saved).Select(Path.GetFileName).OrderBy(name => name));
		}
	}
}
