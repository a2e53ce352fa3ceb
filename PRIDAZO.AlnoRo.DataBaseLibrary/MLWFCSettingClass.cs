namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The FCSetting table, kept in &lt;InstallPath&gt;/DataBase/FCSetting.xml.
	/// </summary>
	public class MLWFCSettingClass : MLWDataBaseClass
	{
		public MLWFCSettingClass() : base("FCSetting")
		{
		}
	}
}
