namespace PRIDAZO.AlnoRo.DataBaseLibrary
{
	/// <summary>
	/// The PRIDAZOInstalled table, kept in &lt;InstallPath&gt;/DataBase/PRIDAZOInstalled.xml.
	/// </summary>
	public class MLWMJSInstalledClass : MLWDataBaseClass
	{
		public MLWMJSInstalledClass() : base("PRIDAZOInstalled")
		{
		}
	}
}
