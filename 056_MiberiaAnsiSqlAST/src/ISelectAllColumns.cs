/*
 * Contract for select-all column items: asterisk flag, referenced table and set of ignored
 * columns.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{ 
	public interface ISelectAllColumns : ISqlCompound
	{
		bool HasAsterisk { get; }
		string ReferencedTable { get; }
		ISet<string> IgnoredColumns { get; }
	}
}
