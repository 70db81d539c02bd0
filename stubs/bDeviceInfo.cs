// Stands in for bDeviceInfo, the Basic4ppc device information library: the Pocket PC that APOD runs on,
// Windows Mobile 6 (Windows CE 5.2), so that pictures are saved as .jpg.
namespace bDeviceInfo
{
	public class Class_bDeviceInfo
	{
		public string GetOSVersionString()
		{
			return "5.2.19202";
		}
	}
}
