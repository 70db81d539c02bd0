/*
 * Helpers that a b4p program calls for strings, bitmaps, controls, dates, file searches and
 * sorting. The constructor installs the program's three comparers, which GetComparar later returns
 * by index, and the control helpers read the program's htControls table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dbasic;
using Dbasic.sdkCopy;

namespace TextToCode
{
	public class Other
	{
		private b4p program;

		public Other(b4p program)
		{
			this.program = program;
			program.caseCompare = new Comparer(b4p.cul);
			program.caseNotCompare = new CaseInsensitiveComparer(b4p.cul);
			program.numbersCompare = new CCompareNumbers();
		}

		public string SubString(string text, int start, int count)
		{
			return text.Substring(start, count);
		}

		public Bitmap GetBitmapFromString(object image)
		{
			if (image is Bitmap)
				return new Bitmap((Bitmap)image);
			// Any argument that is not a Bitmap is cast to a file path.
			using (Stream stream = File.OpenRead((string)image))
				return CopyBitmap(stream);
		}

		public Bitmap GetBitmapFromResource(string name)
		{
			using (Stream stream = GetType().Assembly.GetManifestResourceStream(name))
				return CopyBitmap(stream);
		}

		/// <summary>
		/// GDI+ needs a bitmap's source stream to stay open for the bitmap's life, so the decoded
		/// image is copied before the caller disposes the stream.
		/// </summary>
		private static Bitmap CopyBitmap(Stream stream)
		{
			using (Bitmap bitmap = new Bitmap(stream))
				return new Bitmap(bitmap);
		}

		public string[] GetControls(string formName)
		{
			ArrayList names = new ArrayList();
			object form = program.CEnhancedObject.GetControlStringOrRef(formName);
			// An empty formName lists every key; otherwise only controls on that form, not the
			// form itself, with Substring(1) dropping the key's leading underscore.
			foreach (DictionaryEntry entry in program.htControls)
				if (formName == "" || entry.Value is Control && entry.Value != form && ((Control)entry.Value).FindForm() == form)
					names.Add(((string)entry.Key).Substring(1));
			return (string[])names.ToArray(typeof(string));
		}

		public string ControlType(string name)
		{
			// Keys are an underscore plus the lower-cased name; a type name left as Combo after
			// dropping CEnhanced is renamed ComboBox.
			string type = program.htControls["_" + name.ToLower(b4p.cul)].GetType().Name.Replace("CEnhanced", "");
			return type == "Combo" ? "ComboBox" : type;
		}

		public long DateTimeParse(string text, string format)
		{
			return DateTime.ParseExact(text, format, b4p.cul).Ticks;
		}

		public void FileSearch(string arrayListName, string folder, string pattern)
		{
			((ArrayList)program.htControls[arrayListName]).AddRange(Directory.GetFiles(folder, pattern));
		}

		public IComparer GetComparar(int type)
		{
			// Index 0 is the case-sensitive comparer, 1 the case-insensitive one and 2 the numbers
			// comparer; any other index throws.
			return new IComparer[] { program.caseCompare, program.caseNotCompare, program.numbersCompare }[type];
		}
	}
}
