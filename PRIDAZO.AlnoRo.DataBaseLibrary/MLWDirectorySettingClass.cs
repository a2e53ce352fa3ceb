namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The DirectorySetting table, kept in &lt;InstallPath&gt;/DataBase/DirectorySetting.xml.
	/// </summary>
	public class MLWDirectorySettingClass : MLWDataBaseClass
	{
		public MLWDirectorySettingClass() : base("DirectorySetting")
		{
		}
	}
}
