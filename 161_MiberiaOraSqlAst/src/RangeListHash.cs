/*
 * Offers Hash, List or Range, each with an explicit integer value.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{

	public enum RangeListHash
	{
		Hash = 241,
		List = 894,
		Range = 447
	}
}
