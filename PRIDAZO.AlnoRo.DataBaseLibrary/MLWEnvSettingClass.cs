namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The EnvSetting table, kept in &lt;InstallPath&gt;/DataBase/EnvSetting.xml.
	/// </summary>
	public class MLWEnvSettingClass : MLWDataBaseClass
	{
		public MLWEnvSettingClass() : base("EnvSetting")
		{
		}
	}
}
