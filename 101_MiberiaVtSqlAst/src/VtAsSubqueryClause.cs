/*
 * Completes the partial node class by returning the shared VtLanguageServices instance from its
 * overridden Services property.
 */
namespace Miberia.Vt.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using AST = global::Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;

    public partial class VtAsSubqueryClause: AST.SqlAsSubqueryClause
	{
		public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
	}
}
