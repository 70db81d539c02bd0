// Stands in for the Basic4ppc Registry library, on Microsoft.Win32.Registry (Mono keeps it in files).
using Microsoft.Win32;

namespace Registry
{
	public class Registry
	{
		private RegistryKey root;

		public void RootKey(uint key)
		{
			root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)key), RegistryView.Default);
		}

		public void CreateSubKey(string parent, string key)
		{
			root.CreateSubKey(parent == "" ? key : parent + "\\" + key).Close();
		}

		public void SetStringValue(string key, string name, string value)
		{
			using (RegistryKey subKey = root.OpenSubKey(key, true))
				subKey.SetValue(name, value);
		}
	}
}
