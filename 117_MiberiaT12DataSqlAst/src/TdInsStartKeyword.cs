/*
 * Syntax-tree node for the opening of an insert statement, made of a single keyword held in Ins.
 */
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Sql.Ast
{
	[Annotations(typeof(TdLanguageServices), typeof(TdConstants))]
	[ExhaustiveBuilder]
	[Syntax("InsStartKeyword", AstType = "InsStartKeyword", Services = typeof(TdLanguageServices))]
	public partial class TdInsStartKeyword : SqlInsertStatementStart, IT12DataAst
	{
		[Child]
		public readonly TdKeyword Ins;
	}
}
