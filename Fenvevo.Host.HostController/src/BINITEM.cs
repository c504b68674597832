namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// A paper source (bin) of the device and the number the driver gives it (value, up to 65535).
	/// </summary>
	public class BINITEM
	{
		public int id;
		public string name = "";
		public string value = "";
	}
}
