namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The ScheduleSetting table, kept in &lt;InstallPath&gt;/DataBase/ScheduleSetting.xml.
	/// </summary>
	public class MLWScheduleSettingClass : MLWDataBaseClass
	{
		public MLWScheduleSettingClass() : base("ScheduleSetting")
		{
		}
	}
}
