/*
 * Matches a PgAlterTableSetResetStorageParameter node by passing its one compound property,
 * NodeValue, to a single stored matcher. Match gives one combined result or the failing one, and
 * MultiMatchCompound yields every alternative the inner matcher produces. GenerateMatchinePattern
 * prints the same shape as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class PgAlterTableSetResetStorageParameterMatcher : BaseTypeMatcher
        {
            private IMatcher NodeValuePropMatcher;

            public PgAlterTableSetResetStorageParameterMatcher(IMatcher NodeValuePropMatcher)
            {
                this.NodeValuePropMatcher = NodeValuePropMatcher;
            }
            /// <summary>
            /// Any other node type, or null, gives MatchResult.Fail. NodeValue is a compound, so it
            /// goes through MatchCompound. A failure is returned unchanged, and a success is
            /// combined onto a fresh empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableSetResetStorageParameter)
                {
                    var node = compound as PgAlterTableSetResetStorageParameter;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    rs = this.NodeValuePropMatcher.MatchCompound(node.NodeValue);
                    if (!rs.Success)
                    {
                        return rs;
                    }
                    bs = bs.Combine(rs);
                    return bs;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Runs only when the caller enumerates. The incoming result is threaded into the
            /// NodeValue matcher, and each of its results is yielded in turn. Another node type
            /// yields an empty sequence rather than Fail.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableSetResetStorageParameter)
                {
                    var node = compound as PgAlterTableSetResetStorageParameter;
                    IEnumerable<IMatchResult> rs;
                    rs = this.NodeValuePropMatcher.MultiMatchCompound(node.NodeValue, bs, ctxt);
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableSetResetStorageParameter _: ((@`_.NodeValue` :X)))', with X
            /// appended by the NodeValue matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableSetResetStorageParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NodeValue` :");
                NodeValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
