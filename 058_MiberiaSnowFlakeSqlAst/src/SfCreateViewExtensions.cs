/*
 * Extension methods that look up a Snowflake-specific clause in a SqlCreateView's
 * ViewSpecification by its runtime type. Each one returns the first matching clause, or null when
 * no clause of that type is present.
 */
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast
{
    public static class SfCreateViewExtensions
    {
        public static SfViewClusterBy ClusterbyClause(this SqlCreateView CreateView) =>
            CreateView.ViewSpecification.FirstOrDefault(clause => clause is SfViewClusterBy) as SfViewClusterBy;
        public static SfCommentClause CommentClause(this SqlCreateView CreateView) =>
            CreateView.ViewSpecification.FirstOrDefault(clause => clause is SfCommentClause) as SfCommentClause;
        public static SfViewCopyGrants CopyGrantsClause(this SqlCreateView CreateView) =>
            CreateView.ViewSpecification.FirstOrDefault(clause => clause is SfViewCopyGrants) as SfViewCopyGrants;
    }
}
