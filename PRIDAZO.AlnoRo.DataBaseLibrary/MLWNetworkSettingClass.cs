namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The NetworkSetting table, kept in &lt;InstallPath&gt;/DataBase/NetworkSetting.xml.
	/// </summary>
	public class MLWNetworkSettingClass : MLWDataBaseClass
	{
		public MLWNetworkSettingClass() : base("NetworkSetting")
		{
		}
	}
}
