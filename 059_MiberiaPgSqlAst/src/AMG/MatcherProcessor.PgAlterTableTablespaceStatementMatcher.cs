/*
 * Matches a PgAlterTableTablespaceStatement node by checking TableName, then the optional Owned
 * value, then AlterTableAction, in that fixed order. Match stops at the first failing property and
 * otherwise returns the combined result. MultiMatchCompound lazily yields one result per complete
 * path through the three matchers, passing each partial result on to the next.
 * GenerateMatchinePattern writes the three properties as pattern text in the same order.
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

        public class PgAlterTableTablespaceStatementMatcher : BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
            private OptionMatcher OwnedPropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;

            public PgAlterTableTablespaceStatementMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher, OptionMatcher OwnedPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.OwnedPropMatcher = OwnedPropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail when the node is of another type or null. Otherwise it
            /// starts from an empty success and folds in each property's result with Combine. It
            /// returns the first failing result as is, so later properties are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableTablespaceStatement)
                {
                    var node = compound as PgAlterTableTablespaceStatement;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    rs = this.TableNamePropMatcher.Match(0, node.TableName);
                    if (!rs.Success)
                    {
                        return rs;
                    }
                    bs = bs.Combine(rs);
                    // Owned is matched only when the node has a value and the pattern specifies
                    // one. Both absent succeeds, and any mismatch fails. Owned holds a compound,
                    // so it uses MatchCompound.
                    if (node.Owned.HasValue && this.OwnedPropMatcher.Specified)
                    {
                        rs = this.OwnedPropMatcher.Matcher.MatchCompound(node.Owned.Value);
                    }
                    else if (!node.Owned.HasValue && !this.OwnedPropMatcher.Specified)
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
                    rs = this.AlterTableActionPropMatcher.Match(0, node.AlterTableAction);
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
            /// A node of another type yields an empty sequence. Otherwise each TableName
            /// alternative feeds the Owned stage, and each result of that feeds AlterTableAction.
            /// For example, two TableName results with one Owned and two action results each give
            /// four yielded results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableTablespaceStatement)
                {
                    var node = compound as PgAlterTableTablespaceStatement;
                    IEnumerable<IMatchResult> rs;
                    rs = this.TableNamePropMatcher.MultiMatch(0, node.TableName, bs, ctxt);
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        System.Collections.Generic.IEnumerable<IMatchResult> rs1;
                        if (node.Owned.HasValue && this.OwnedPropMatcher.Specified)
                        {
                            rs1 = this.OwnedPropMatcher.Matcher.MultiMatchCompound(node.Owned.Value, bs, ctxt);
                        }
                        else if (!node.Owned.HasValue && !this.OwnedPropMatcher.Specified)
                        {
                            rs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Ends the whole enumeration. The Owned presence test does not depend
                            // on bs, so it fails on the first TableName result, before anything
                            // has been yielded, or not at all.
                            yield break;
                        }
                        foreach (var r2 in rs1)
                        {
                            bs = r2;
                            IEnumerable<IMatchResult> rs2;
                            rs2 = this.AlterTableActionPropMatcher.MultiMatch(0, node.AlterTableAction, bs, ctxt);
                            foreach (var r3 in rs2)
                            {
                                bs = r3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces '(PgAlterTableTablespaceStatement _: ((@`_.TableName` :X)&amp;(@`_.Owned`
            /// :X)&amp;(@`_.AlterTableAction` :X)))', with each X written by that property's
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableTablespaceStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Owned` :");
                OwnedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTableAction` :");
                AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
