/*
 * Returns the first PgWithViewParameters clause in a CREATE VIEW's view specification, or null if
 * none is present.
 */
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public static class PgCreateViewExtensions
	{
		public static PgWithViewParameters WithViewParametersClause(this SqlCreateView CreateView)
			=> CreateView.ViewSpecification.FirstOrDefault(clause => clause is PgWithViewParameters) as PgWithViewParameters;
	}
}
