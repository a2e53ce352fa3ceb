namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The FilterSetting table, kept in &lt;InstallPath&gt;/DataBase/FilterSetting.xml.
	/// </summary>
	public class MLWFilterSettingClass : MLWDataBaseClass
	{
		public MLWFilterSettingClass() : base("FilterSetting")
		{
		}
	}
}
