/*
 * Lists Values, Indices and Pairs, each with an explicit number.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ValuesIndicesPairs
	{
		Values = 612,
		Indices = 861,
		Pairs = 1009
	}
}
