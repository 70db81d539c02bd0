/*
 * Declares a closable stream interface, reader and writer classes that take a path and an
 * encoding, and a comparer that orders values numerically.
 */
using System.Collections;
using System.IO;
using System.Text;
using Dbasic.sdkCopy.Interfaces;

namespace Dbasic.sdkCopy.Interfaces
{
	public interface IStream
	{
		void Close();
	}
}

namespace InterfaceImplementations
{
	public class CStreamReader : StreamReader, IStream
	{
		public CStreamReader(string path, Encoding encoding) : base(path, encoding)
		{
		}
	}

	public class CStreamWriter : StreamWriter, IStream
	{
		public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding)
		{
		}
	}
}

namespace Dbasic.sdkCopy
{
	public class CCompareNumbers : IComparer
	{
		public int Compare(object x, object y)
		{
			// Both values are parsed as doubles with b4p.cul, so "9" sorts before "10", unlike
			// text order. Non-numeric text throws.
			return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
		}
	}
}
