/*
 * Eleven folder kinds numbered from one; none is zero, so default(FolderType) names no folder.
 */
namespace MibeTo.Application
{
	public enum FolderType :int
	{
		Application = 0x01,
		Cache = 0x02,
		Update = 0x03,
		Report = 0x04,
		Backup = 0x05,
		Language = 0x06,
		Option = 0x07,
		Wizard =0x08,
		Template =0x09,
		Renderer=0x0A,
		Script = 0x0B
	}
}
