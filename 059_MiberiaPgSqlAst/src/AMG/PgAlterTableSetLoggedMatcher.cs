/*
 * Matches a PgAlterTableSetLogged node by handing its single Keyword atom to one stored matcher.
 * Match returns that matcher's verdict folded into an empty success, and MultiMatchCompound passes
 * through every alternative it yields. GenerateMatchinePattern writes the same check as pattern
 * text.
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

        public class PgAlterTableSetLoggedMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            public PgAlterTableSetLoggedMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// A node of another type, or null, gives MatchResult.Fail. A failing Keyword result is
            /// returned as is. Otherwise that result is combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableSetLogged)
                {
                    var node = compound as PgAlterTableSetLogged;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    rs = this.KeywordPropMatcher.MatchAtom(node.Keyword);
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
            /// Lazy: the incoming result goes to the Keyword matcher, and each result it yields is
            /// passed on unchanged. A node of another type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableSetLogged)
                {
                    var node = compound as PgAlterTableSetLogged;
                    IEnumerable<IMatchResult> rs;
                    rs = this.KeywordPropMatcher.MultiMatchAtom(node.Keyword, bs, ctxt);
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableSetLogged _: ((@`_.Keyword` :X)))', where X is written by the
            /// Keyword matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableSetLogged _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
