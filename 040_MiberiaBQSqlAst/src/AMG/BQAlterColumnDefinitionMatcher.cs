/*
 * Matches a BQAlterColumnDefinition node against five property matchers, one each for AlterModify,
 * Column, IfExists, ColumnName and AlterColumnAction, checked in that order. Match gives a single
 * result and stops at the first property that fails. MultiMatchCompound instead threads a binding
 * set through nested loops and yields every combination the property matchers accept.
 * GenerateMatchinePattern writes the same structure as text. Column and IfExists are optional on
 * the node, so their OptionMatcher fields must agree with the node on presence before their inner
 * matcher is called.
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
        public class BQAlterColumnDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher AlterModifyPropMatcher;
            /// <summary>
            /// Column is optional on the node: Specified says whether the pattern expects a value,
            /// and Matcher is used only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private OptionMatcher IfExistsPropMatcher;
            private IMatcher ColumnNamePropMatcher;
            private IMatcher AlterColumnActionPropMatcher;

            public BQAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher
            , OptionMatcher ColumnPropMatcher
            , OptionMatcher IfExistsPropMatcher
            , IMatcher ColumnNamePropMatcher
            , IMatcher AlterColumnActionPropMatcher)
                : base()
            {
                this.AlterModifyPropMatcher = AlterModifyPropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.AlterColumnActionPropMatcher = AlterColumnActionPropMatcher;
            }

            /// <summary>
            /// Checks the node's type, then each property in declaration order, starting from a
            /// fresh success and folding each property's result in with Combine. A failing property
            /// returns its own result at once, so later matchers are not run and nothing gathered
            /// so far is kept. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQAlterColumnDefinition)
                {
                    IMatchResult MRcomp;
                    IMatchResult MRprop;
                    var castedCompound = (BQAlterColumnDefinition)compound;

                    MRcomp = new MatchResult(true);

                    MRprop = AlterModifyPropMatcher.MatchAtom(castedCompound.AlterModify);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    // Presence must agree. If the value is present and the pattern is specified,
                    // the inner matcher runs on Column.Value. If both are absent, the match
                    // succeeds. One without the other fails, for example a node with no Column
                    // against a pattern that specifies one.
                    if (castedCompound.Column.HasValue && ColumnPropMatcher.Specified)
                        MRprop = ColumnPropMatcher.Matcher.MatchAtom(castedCompound.Column.Value);
                    else if (!castedCompound.Column.HasValue && !ColumnPropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    // Same presence rule as Column, but IfExists.Value is matched as a compound
                    // rather than an atom.
                    if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        MRprop = IfExistsPropMatcher.Matcher.MatchCompound(castedCompound.IfExists.Value);
                    else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        MRprop = new MatchResult(true);
                    else
                        MRprop = MatchResult.Fail;
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    MRprop = ColumnNamePropMatcher.MatchCompound(castedCompound.ColumnName);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    MRprop = AlterColumnActionPropMatcher.MatchCompound(castedCompound.AlterColumnAction);
                    if (!MRprop.Success)
                        return MRprop;
                    MRcomp = MRcomp.Combine(MRprop);

                    return MRcomp;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields every binding set under which all five properties match, as a
            /// depth-first product. Each loop passes its current result to the next property's
            /// matcher, so bindings made for AlterModify are visible when Column is matched, and so
            /// on down to AlterColumnAction, whose results are yielded. If any matcher yields
            /// nothing, the branches beneath it produce nothing. A node of another type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult _bs = currBs;
                if (compound is BQAlterColumnDefinition)
                {
                    BQAlterColumnDefinition castedCompound = (BQAlterColumnDefinition)compound;

                    foreach (var resAlterModify in AlterModifyPropMatcher.MultiMatchAtom(castedCompound.AlterModify, _bs, ctxt))
                    {
                        _bs = resAlterModify;
                        IEnumerable<IMatchResult> multiRes;
                        // The presence check here does not depend on which AlterModify result is
                        // current. On a mismatch, the break therefore leaves the outer loop on its
                        // first pass, and the whole sequence ends with nothing yielded.
                        if (castedCompound.Column.HasValue && ColumnPropMatcher.Specified)
                            multiRes = ColumnPropMatcher.Matcher.MultiMatchAtom(castedCompound.Column.Value, _bs, ctxt);
                        else if (!castedCompound.Column.HasValue && !ColumnPropMatcher.Specified)
                            multiRes = MatchResult.SingleElementSequence(_bs);
                        else
                            break;
                        foreach (var resColumn in multiRes)
                        {
                            _bs = resColumn;
                            IEnumerable<IMatchResult> multiRes1;
                            // A presence mismatch on IfExists ends the whole enumeration through
                            // yield break. When both are absent, the current binding set passes
                            // through unchanged as the only element.
                            if (castedCompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                                multiRes1 = IfExistsPropMatcher.Matcher.MultiMatchCompound(castedCompound.IfExists.Value, _bs, ctxt);
                            else if (!castedCompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                                multiRes1 = MatchResult.SingleElementSequence(_bs);
                            else
                                yield break;
                            foreach (var resIfExists in multiRes1)
                            {
                                _bs = resIfExists;
                                foreach (var resColumnName in ColumnNamePropMatcher.MultiMatchCompound(castedCompound.ColumnName, _bs, ctxt))
                                {
                                    _bs = resColumnName;
                                    foreach (var resAlterColumnAction in AlterColumnActionPropMatcher.MultiMatchCompound(castedCompound.AlterColumnAction, _bs, ctxt))
                                    {
                                        _bs = resAlterColumnAction;
                                        yield return _bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends a textual pattern and hands each property's part to its own matcher. If the
            /// sub-patterns are A to E, the output is (BQAlterColumnDefinition _:
            /// ((@`_.AlterModify` :A)&amp;(@`_.Column` :B)&amp;(@`_.IfExists`
            /// :C)&amp;(@`_.ColumnName` :D)&amp;(@`_.AlterColumnAction` :E))), with properties in
            /// the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("BQAlterColumnDefinition _");
                    builder.Append(": (");
                                builder.Append("(");
                                builder.Append("@`_.AlterModify` :");
                                AlterModifyPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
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
                                builder.Append("@`_.ColumnName` :");
                                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                                builder.Append("&");
                                builder.Append("(");
                                builder.Append("@`_.AlterColumnAction` :");
                                AlterColumnActionPropMatcher.GenerateMatchinePattern(builder);
                                builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
