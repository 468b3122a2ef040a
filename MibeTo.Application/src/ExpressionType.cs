/*
 * How filters combine: And is zero and so the default, while Or is minus one.
 */
namespace MibeTo.Application
{
	public enum ExpressionType : int
	{
		And =0x00,
		Or=-0x01
	}
}
