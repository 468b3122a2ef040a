/*
 * Four static Hashtables shared across the assembly; none is created here, so each starts null.
 */
using System.Collections;

internal class SharedTables
{
	internal static Hashtable FirstTable;
	internal static Hashtable SecondTable;
	internal static Hashtable ThirdTable;
	internal static Hashtable FourthTable;
}
