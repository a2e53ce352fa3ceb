namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The MJSDBSetting table, kept in &lt;InstallPath&gt;/DataBase/MJSDBSetting.xml.
	/// </summary>
	public class MLWMJSDBSettingClass : MLWDataBaseClass
	{
		public MLWMJSDBSettingClass() : base("MJSDBSetting")
		{
		}
	}
}
