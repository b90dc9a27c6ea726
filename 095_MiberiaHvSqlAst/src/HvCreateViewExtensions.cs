/*
 * Adds lookups on a CREATE VIEW node that return the first view specification clause of the
 * requested Hv type, or null when none is present.
 */
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Hv.Sql.Ast
{
    public static class HvCreateViewExtensions {
        public static HvViewComment? ViewCommentClause(this SqlCreateView CreateView) {
            return CreateView.ViewSpecification.FirstOrDefault(clause => clause is HvViewComment) as HvViewComment;
        }

        public static HvViewTableProperties? ViewTablePropertiesClause(this SqlCreateView CreateView) {
            return CreateView.ViewSpecification.FirstOrDefault(clause => clause is HvViewTableProperties) as HvViewTableProperties;
        }
    }
}
