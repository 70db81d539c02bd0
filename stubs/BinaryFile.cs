// Stands in for BinaryFile, the Basic4ppc binary file library: src/b4p.cs only declares two fields of this type.
namespace BinaryFile
{
	public class BinaryFile
	{
	}
}
