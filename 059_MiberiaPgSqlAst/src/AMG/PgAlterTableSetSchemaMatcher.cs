/*
 * Matches a PgAlterTableSetSchema node by passing its one compound property, SetSchema, to a
 * single stored matcher. Match returns one combined or failing result, and MultiMatchCompound
 * lazily passes through each alternative that matcher yields. GenerateMatchinePattern writes the
 * same shape as pattern text.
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

        public class PgAlterTableSetSchemaMatcher : BaseTypeMatcher
        {
            private IMatcher SetSchemaPropMatcher;

            public PgAlterTableSetSchemaMatcher(IMatcher SetSchemaPropMatcher)
            {
                this.SetSchemaPropMatcher = SetSchemaPropMatcher;
            }
            /// <summary>
            /// Any other node type, or null, gives MatchResult.Fail. SetSchema is a compound and
            /// uses MatchCompound. A failing result is returned unchanged, and a success is
            /// combined onto a fresh empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableSetSchema)
                {
                    var node = compound as PgAlterTableSetSchema;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    rs = this.SetSchemaPropMatcher.MatchCompound(node.SetSchema);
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
            /// Lazy: the incoming result goes to the SetSchema matcher, and each of its results is
            /// yielded as is. A node of another type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableSetSchema)
                {
                    var node = compound as PgAlterTableSetSchema;
                    IEnumerable<IMatchResult> rs;
                    rs = this.SetSchemaPropMatcher.MultiMatchCompound(node.SetSchema, bs, ctxt);
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableSetSchema _: ((@`_.SetSchema` :X)))', where X comes from the
            /// SetSchema matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableSetSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetSchema` :");
                SetSchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
