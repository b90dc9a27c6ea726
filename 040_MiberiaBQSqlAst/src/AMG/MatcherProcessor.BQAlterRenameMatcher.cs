/*
 * Matches a BQAlterRename node against four property matchers, for Column, IfExists,
 * SourceColumnName and TargetColumnName, checked in that order. The first three are optional on
 * the node. They use OptionMatcher fields whose Specified flag must agree with the node on
 * presence before the inner matcher runs. TargetColumnName always goes through a sequence matcher
 * called with 0. Match stops at the first failing property, MultiMatchCompound yields every
 * binding set reached through all four, and GenerateMatchinePattern writes the four parts as text
 * joined by &.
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
        public class BQAlterRenameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Column is matched as an atom, while IfExists and SourceColumnName below are matched
            /// as compounds through their OptionMatcher's inner Matcher.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private OptionMatcher IfExistsPropMatcher;
            private OptionMatcher SourceColumnNamePropMatcher;
            private ISeqMatcher<SqlName> TargetColumnNamePropMatcher;

            public BQAlterRenameMatcher(OptionMatcher ColumnPropMatcher
            , OptionMatcher IfExistsPropMatcher
            , OptionMatcher SourceColumnNamePropMatcher
            , ISeqMatcher<SqlName> TargetColumnNamePropMatcher)
                : base()
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.SourceColumnNamePropMatcher = SourceColumnNamePropMatcher;
                this.TargetColumnNamePropMatcher = TargetColumnNamePropMatcher;
            }

            /// <summary>
            /// Builds the result from a fresh success, combining each property's result in turn.
            /// Any failure returns that property's own result and skips the rest. A node of another
            /// type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQAlterRename)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQAlterRename)compound;

                    MRcomp = new MatchResult(true);

                    // If the value is present and the pattern is specified, the inner matcher
                    // runs. If both are absent, the match succeeds. Any other pairing fails, for
                    // example a node with no Column against a pattern that requires one.
                    if (castedCompound.Column.HasValue && ColumnPropMatcher.Specified)
                        MRprop = ColumnPropMatcher.Matcher.MatchAtom(castedCompound.Column.Value);
                    else if (!castedCompound.Column.HasValue && !ColumnPropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        MRprop = IfExistsPropMatcher.Matcher.MatchCompound(castedCompound.IfExists.Value);
                    else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    // SourceColumnName follows the same presence rule, so a pattern that leaves it
                    // unspecified matches only nodes that have no SourceColumnName value.
                    if (castedCompound.SourceColumnName.HasValue && SourceColumnNamePropMatcher.Specified)
                        MRprop = SourceColumnNamePropMatcher.Matcher.MatchCompound(castedCompound.SourceColumnName.Value);
                    else if (!castedCompound.SourceColumnName.HasValue && !SourceColumnNamePropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    MRprop = TargetColumnNamePropMatcher.Match(0, castedCompound.TargetColumnName);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    return MRcomp;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily enumerates the product of all four matchers. Each loop's current result
            /// becomes the binding set handed to the next property, and the results of the
            /// innermost TargetColumnName matcher are yielded. A matcher that yields nothing prunes
            /// only its own branch. A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQAlterRename)
                {
                    BQAlterRename castedCompound = (BQAlterRename)compound;

                    IEnumerable<IMatchResult> multiRes;
                    // A presence mismatch on Column ends the sequence before any matcher has run.
                    if (castedCompound.Column.HasValue && ColumnPropMatcher.Specified)
                        multiRes = ColumnPropMatcher.Matcher.MultiMatchAtom(castedCompound.Column.Value, _bs, ctxt);
                    else if (!castedCompound.Column.HasValue && !ColumnPropMatcher.Specified)
                        multiRes = MatchResult.SingleElementSequence(_bs);
                    else
                        yield break;
                    foreach (var resColumn in multiRes)
                    {
                        _bs = resColumn;
                        IEnumerable<IMatchResult> multiRes1;
                        // The IfExists presence check gives the same answer for every Column
                        // result. On a mismatch, the break therefore leaves the loop on its first
                        // pass, and nothing is yielded at all.
                        if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                            multiRes1 = IfExistsPropMatcher.Matcher.MultiMatchCompound(castedCompound.IfExists.Value, _bs, ctxt);
                        else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                            multiRes1 = MatchResult.SingleElementSequence(_bs);
                        else
                            break;
                        foreach (var resIfExists in multiRes1)
                        {
                            _bs = resIfExists;
                            IEnumerable<IMatchResult> multiRes2;
                            // A mismatch on SourceColumnName ends the whole enumeration. When both
                            // are absent, the current binding set is passed through as a
                            // one-element sequence.
                            if (castedCompound.SourceColumnName.HasValue && SourceColumnNamePropMatcher.Specified)
                                multiRes2 = SourceColumnNamePropMatcher.Matcher.MultiMatchCompound(castedCompound.SourceColumnName.Value, _bs, ctxt);
                            else if (!castedCompound.SourceColumnName.HasValue && !SourceColumnNamePropMatcher.Specified)
                                multiRes2 = MatchResult.SingleElementSequence(_bs);
                            else
                                yield break;
                            foreach (var resSourceColumnName in multiRes2)
                            {
                                _bs = resSourceColumnName;
                                foreach (var resTargetColumnName in TargetColumnNamePropMatcher.MultiMatch(0, castedCompound.TargetColumnName, _bs, ctxt))
                                {
                                    _bs = resTargetColumnName;
                                    yield return _bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (BQAlterRename _: ((@`_.Column` :A)&amp;(@`_.IfExists`
            /// :B)&amp;(@`_.SourceColumnName` :C)&amp;(@`_.TargetColumnName` :D))), where each
            /// letter stands for the text its property matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQAlterRename _");
                    builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.Column` :");
                                ColumnPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.IfExists` :");
                                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.SourceColumnName` :");
                                SourceColumnNamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.TargetColumnName` :");
                                TargetColumnNamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
