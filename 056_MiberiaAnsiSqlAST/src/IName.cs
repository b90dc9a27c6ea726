/*
 * Contract for compounds giving a name formatted on request, or as separate name parts.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public interface IName : ICompound
	{
		string GetName(NameFormat format);

		IEnumerable<string> Names { get; }
	}
}
