/*
 * Matches a PgAlterTableSetTablespace node: first its required NewName compound, then its optional
 * NoWait value. Match stops at the first failing property and otherwise returns both results
 * combined. MultiMatchCompound lazily yields one result for each NewName alternative that the
 * NoWait check also accepts. GenerateMatchinePattern writes both properties as pattern text in the
 * same order.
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

        public class PgAlterTableSetTablespaceMatcher : BaseTypeMatcher
        {
            private IMatcher NewNamePropMatcher;
            private OptionMatcher NoWaitPropMatcher;

            public PgAlterTableSetTablespaceMatcher(IMatcher NewNamePropMatcher, OptionMatcher NoWaitPropMatcher)
            {
                this.NewNamePropMatcher = NewNamePropMatcher;
                this.NoWaitPropMatcher = NoWaitPropMatcher;
            }
            /// <summary>
            /// Another node type, or null, gives MatchResult.Fail. NewName is checked first, and
            /// its failing result is returned without looking at NoWait.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableSetTablespace)
                {
                    var node = compound as PgAlterTableSetTablespace;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    rs = this.NewNamePropMatcher.MatchCompound(node.NewName);
                    if (!rs.Success)
                    {
                        return rs;
                    }
                    bs = bs.Combine(rs);
                    // NoWait is matched only when the node has a value and the pattern specifies
                    // one. Both absent succeeds. A present value with an unspecified pattern
                    // fails, and so does the reverse. NoWait holds a compound, so it uses
                    // MatchCompound.
                    if (node.NoWait.HasValue && this.NoWaitPropMatcher.Specified)
                    {
                        rs = this.NoWaitPropMatcher.Matcher.MatchCompound(node.NoWait.Value);
                    }
                    else if (!node.NoWait.HasValue && !this.NoWaitPropMatcher.Specified)
                    {
                        rs = new MatchResult(true);
                    }
                    else
                    {
                        rs = MatchResult.Fail;
                    }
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
            /// Each NewName result becomes the incoming result for the NoWait stage. For example,
            /// two NewName results, with NoWait absent on both sides, yield those same two results
            /// unchanged. A node of another type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableSetTablespace)
                {
                    var node = compound as PgAlterTableSetTablespace;
                    IEnumerable<IMatchResult> rs;
                    rs = this.NewNamePropMatcher.MultiMatchCompound(node.NewName, bs, ctxt);
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        System.Collections.Generic.IEnumerable<IMatchResult> rs1;
                        if (node.NoWait.HasValue && this.NoWaitPropMatcher.Specified)
                        {
                            rs1 = this.NoWaitPropMatcher.Matcher.MultiMatchCompound(node.NoWait.Value, bs, ctxt);
                        }
                        else if (!node.NoWait.HasValue && !this.NoWaitPropMatcher.Specified)
                        {
                            rs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Ends the whole enumeration. The NoWait presence test ignores bs, so
                            // it fails on the first NewName result, before any yield, or never.
                            yield break;
                        }
                        foreach (var r2 in rs1)
                        {
                            bs = r2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableSetTablespace _: ((@`_.NewName` :X)&amp;(@`_.NoWait` :X)))'.
            /// The NoWait part is written even when that option is unspecified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableSetTablespace _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NoWait` :");
                NoWaitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
