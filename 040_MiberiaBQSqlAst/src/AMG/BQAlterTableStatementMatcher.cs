/*
 * Matches a BQAlterTableStatement node against three property matchers, for IfExists, TableName
 * and AlterTableAction, checked in that order. IfExists is optional on the node and goes through
 * an OptionMatcher whose Specified flag must agree with the node on presence. TableName and
 * AlterTableAction go through sequence matchers, each called with 0 and the node's whole property.
 * Match returns one result or the first failure, MultiMatchCompound yields every combined binding
 * set, and GenerateMatchinePattern renders the same structure as text.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class BQAlterTableStatementMatcher : BaseTypeMatcher
        {
            private OptionMatcher IfExistsPropMatcher;
            private ISeqMatcher<SqlName> TableNamePropMatcher;
            private ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher;

            public BQAlterTableStatementMatcher(OptionMatcher IfExistsPropMatcher
            , ISeqMatcher<SqlName> TableNamePropMatcher
            , ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher)
                : base()
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
            }

            /// <summary>
            /// Starts from a fresh success, checks IfExists presence and value, then runs the two
            /// sequence matchers, combining each success into MRcomp. The first failing property's
            /// own result is returned unchanged. A node of another type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQAlterTableStatement)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQAlterTableStatement)compound;

                    MRcomp = new MatchResult(true);

                    // If both are present, the inner matcher runs on IfExists.Value; if both are
                    // absent, the match succeeds. Any other pairing fails without calling a
                    // matcher, for example a node whose IfExists has a value against a pattern
                    // whose option is not specified.
                    if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        MRprop = IfExistsPropMatcher.Matcher.MatchCompound(castedCompound.IfExists.Value);
                    else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    MRprop = TableNamePropMatcher.Match(0, castedCompound.TableName);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    MRprop = AlterTableActionPropMatcher.Match(0, castedCompound.AlterTableAction);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    return MRcomp;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields each binding set for which all three properties match. Every IfExists
            /// result seeds the TableName matcher, every TableName result seeds the
            /// AlterTableAction matcher, and the AlterTableAction outputs are yielded. The presence
            /// check comes first, so a mismatch ends the sequence before any matcher runs. A node
            /// of another type also yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQAlterTableStatement)
                {
                    BQAlterTableStatement castedCompound = (BQAlterTableStatement)compound;

                    IEnumerable<IMatchResult> multiRes;
                    if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        multiRes = IfExistsPropMatcher.Matcher.MultiMatchCompound(castedCompound.IfExists.Value, _bs, ctxt);
                    else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        multiRes = MatchResult.SingleElementSequence(_bs);
                    else
                        yield break;
                    foreach (var resIfExists in multiRes)
                    {
                        _bs = resIfExists;
                        foreach (var resTableName in TableNamePropMatcher.MultiMatch(0, castedCompound.TableName, _bs, ctxt))
                        {
                            _bs = resTableName;
                            foreach (var resAlterTableAction in AlterTableActionPropMatcher.MultiMatch(0, castedCompound.AlterTableAction, _bs, ctxt))
                            {
                                _bs = resAlterTableAction;
                                yield return _bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (BQAlterTableStatement _: ((@`_.IfExists` :A)&amp;(@`_.TableName`
            /// :B)&amp;(@`_.AlterTableAction` :C))), where A, B and C are the texts the three
            /// property matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQAlterTableStatement _");
                    builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.IfExists` :");
                                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.TableName` :");
                                TableNamePropMatcher.GenerateMatchinePattern(builder);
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
