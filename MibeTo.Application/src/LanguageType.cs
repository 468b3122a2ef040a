namespace MibeTo.Application
{
	/// <summary>
	/// Language of the user interface. The member names are used as file and resource names
	/// (lang.French.gif, Languages\Custom.gif).
	/// </summary>
	public enum LanguageType : int
	{
		French = 0x00,
		English = 0x01,
		Deutsch = 0x02,
		Spanish = 0x03,
		Custom = 0x04
	}
}
