/*
 * Matches a PgAlterTableStatement node against five per-property matchers, always in the order
 * IfExists, Only, TableName, Pointer, AlterTableAction. Match returns one result: it checks each
 * property in turn and stops at the first failure. MultiMatchCompound lazily yields every
 * combination of results, passing each partial result on to the matcher of the next property. The
 * three optional properties follow one rule: a value is matched only when the pattern specifies
 * it, and absence on both sides counts as success. GenerateMatchinePattern writes the same
 * properties, in the same order, as pattern text.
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

        public class PgAlterTableStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// IfExists, Only and Pointer use OptionMatcher because the node's values for them may
            /// be absent. TableName and AlterTableAction use sequence matchers, which are given the
            /// whole list.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;
            private OptionMatcher OnlyPropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
            private OptionMatcher PointerPropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;

            /// <summary>
            /// Stores the matchers as given. Both matching methods dereference some of them, and
            /// GenerateMatchinePattern dereferences all five, so none may be null.
            /// </summary>
            public PgAlterTableStatementMatcher(OptionMatcher IfExistsPropMatcher, OptionMatcher OnlyPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher, OptionMatcher PointerPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher)
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.OnlyPropMatcher = OnlyPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.PointerPropMatcher = PointerPropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type, null included, because the is test
            /// is false for null. Otherwise it starts from an empty success and folds each
            /// property's result into it with Combine. On a failing check it returns that failing
            /// result itself rather than MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterTableStatement)
                {
                    var node = compound as PgAlterTableStatement;
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult rs;
                    // Optional-property rule, repeated for Only and Pointer. If the value is
                    // present and the pattern specifies it, the inner matcher decides. If both are
                    // absent, the check succeeds. Any mismatch fails. For example, a node with
                    // IfExists empty matches only a pattern that leaves IfExists unspecified.
                    if (node.IfExists.HasValue && this.IfExistsPropMatcher.Specified)
                    {
                        // IfExists holds a compound value, so it goes through MatchCompound,
                        // whereas Only and Pointer hold atoms and use MatchAtom.
                        rs = this.IfExistsPropMatcher.Matcher.MatchCompound(node.IfExists.Value);
                    }
                    else if (!node.IfExists.HasValue && !this.IfExistsPropMatcher.Specified)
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
                    if (node.Only.HasValue && this.OnlyPropMatcher.Specified)
                    {
                        rs = this.OnlyPropMatcher.Matcher.MatchAtom(node.Only.Value);
                    }
                    else if (!node.Only.HasValue && !this.OnlyPropMatcher.Specified)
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
                    // The sequence matcher starts at index 0 with the whole TableName list.
                    rs = this.TableNamePropMatcher.Match(0, node.TableName);
                    if (!rs.Success)
                    {
                        return rs;
                    }
                    bs = bs.Combine(rs);
                    if (node.Pointer.HasValue && this.PointerPropMatcher.Specified)
                    {
                        rs = this.PointerPropMatcher.Matcher.MatchAtom(node.Pointer.Value);
                    }
                    else if (!node.Pointer.HasValue && !this.PointerPropMatcher.Specified)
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
            /// Lazy counterpart of Match: nothing runs until the caller enumerates. Each property
            /// adds one nesting level, and each alternative becomes the incoming result for the
            /// next property, so one result comes out per complete path. For example, suppose
            /// TableName yields two results, AlterTableAction yields three for each of them, and
            /// every other stage yields one. The caller then sees six results. A node of another
            /// type yields an empty sequence rather than Fail.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PgAlterTableStatement)
                {
                    var node = compound as PgAlterTableStatement;
                    System.Collections.Generic.IEnumerable<IMatchResult> rs;
                    if (node.IfExists.HasValue && this.IfExistsPropMatcher.Specified)
                    {
                        rs = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(node.IfExists.Value, bs, ctxt);
                    }
                    else if (!node.IfExists.HasValue && !this.IfExistsPropMatcher.Specified)
                    {
                        // An absent, unspecified option passes the incoming result through
                        // unchanged as a one-element sequence, so the nesting below stays the
                        // same.
                        rs = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var r1 in rs)
                    {
                        bs = r1;
                        System.Collections.Generic.IEnumerable<IMatchResult> rs1;
                        if (node.Only.HasValue && this.OnlyPropMatcher.Specified)
                        {
                            rs1 = this.OnlyPropMatcher.Matcher.MultiMatchAtom(node.Only.Value, bs, ctxt);
                        }
                        else if (!node.Only.HasValue && !this.OnlyPropMatcher.Specified)
                        {
                            rs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // This yield break ends the whole enumeration, not just the current
                            // branch. The presence test depends only on the node and the matcher,
                            // not on bs, so it is reached before anything has been yielded and
                            // fails either on the first pass or never.
                            yield break;
                        }
                        foreach (var r2 in rs1)
                        {
                            bs = r2;
                            IEnumerable<IMatchResult> rs2;
                            // TableName is matched once for each result from the Only stage, and
                            // each run starts from the result built by the stages before it.
                            rs2 = this.TableNamePropMatcher.MultiMatch(0, node.TableName, bs, ctxt);
                            foreach (var r3 in rs2)
                            {
                                bs = r3;
                                System.Collections.Generic.IEnumerable<IMatchResult> rs3;
                                if (node.Pointer.HasValue && this.PointerPropMatcher.Specified)
                                {
                                    rs3 = this.PointerPropMatcher.Matcher.MultiMatchAtom(node.Pointer.Value, bs, ctxt);
                                }
                                else if (!node.Pointer.HasValue && !this.PointerPropMatcher.Specified)
                                {
                                    rs3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var r4 in rs3)
                                {
                                    bs = r4;
                                    IEnumerable<IMatchResult> rs4;
                                    rs4 = this.AlterTableActionPropMatcher.MultiMatch(0, node.AlterTableAction, bs, ctxt);
                                    foreach (var r5 in rs4)
                                    {
                                        bs = r5;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes '(PgAlterTableStatement _: ((@`_.IfExists` :X)&amp;(@`_.Only`
            /// :X)&amp;(@`_.TableName` :X)&amp;(@`_.Pointer` :X)&amp;(@`_.AlterTableAction` :X)))',
            /// where each X is what that property's matcher appends. Unspecified options are
            /// written too, in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterTableStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Pointer` :");
                PointerPropMatcher.GenerateMatchinePattern(builder);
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
