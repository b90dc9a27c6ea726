/*
 * Matches AST nodes of the types TdParamFormatAsName, TdParenthesizedLiteral, TdPartitionBy,
 * TdPartitionByColumnExpr, TdPartitionByDerivedColumnLevel and TdPartitionByExpr against patterns
 * made of one sub-matcher per node property. Each nested matcher first checks the node's runtime
 * type, then visits the properties in a fixed order and passes each value to its sub-matcher. The
 * Match overrides return a single combined result and stop at the first property that fails.
 * MultiMatchCompound instead lazily enumerates every way the properties can match, feeding each
 * binding result from one property into the next, so backtracking comes from nested enumeration.
 * Optional properties are held in OptionMatcher and pass only when the node's value is present
 * exactly when that pattern part is Specified, while GenerateMatchinePattern writes the same
 * structure out as pattern text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    #region Class:  MatcherProcessor
    /// <summary>
    ///   Matcher processor partial class.
    /// </summary>
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        /// <summary>
        ///   Matcher class for TdParamFormatAsName
        /// </summary>
        public partial class TdParamFormatAsNameMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding result under which this TdParamFormatAsName node matches,
            /// starting from currBs. Properties are tried in the order Param, Lpar, Format, Rpar,
            /// AsClause, and each nested loop feeds every candidate from one property into the
            /// matcher of the next. The result count is therefore the product of the alternatives
            /// at each level: two Param bindings, each followed by three Format bindings, give six
            /// results. A node of another type yields an empty sequence. Because this is an
            /// iterator, none of it runs until the caller enumerates it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the binding currently being extended; each loop level overwrites it with
                // its own candidate before going deeper.
                IMatchResult newBs = currBs;
                // A failed cast leaves ast2m null, so the method yields nothing, which callers
                // read as no match.
                var ast2m = compound as TdParamFormatAsName;
                if (ast2m != null)
                {
                    // Param holds one of several alternatives, told apart by Kind; the node can
                    // only match when ParamPropMatcher carries the same Kind, otherwise the
                    // sequence stays empty.
                    if (ast2m.Param.Kind == ParamPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> ParamPropResults;
                        // Kind 1 selects Value1 and Kind 2 selects Value2; both are handed as
                        // compounds to the same sub-matcher.
                        if (ast2m.Param.Kind == 1)
                        {
                    ParamPropResults = ParamPropMatcher.Matcher.MultiMatchCompound(ast2m.Param.Value1, newBs, ctxt);
                        }
                        else if (ast2m.Param.Kind == 2)
                        {
                    ParamPropResults = ParamPropMatcher.Matcher.MultiMatchCompound(ast2m.Param.Value2, newBs, ctxt);
                        }
                        else
                        {
                            // Any other Kind leaves no value to match, so the enumeration ends
                            // without a result.
                            yield break;
                        }
                        foreach (IMatchResult rs0 in ParamPropResults)
                        {
                            // Resetting newBs from the outer candidate is required because deeper
                            // levels have overwritten it; without this, the next Lpar attempt
                            // would start from a binding that already holds a previous branch's
                            // Format, Rpar and AsClause.
                            newBs = rs0;
                            IEnumerable<IMatchResult> LparPropResults;
                            // Lpar is optional: it is matched only when the node has it and the
                            // pattern specifies it. When both lack it, the current binding passes
                            // through unchanged as a one-element sequence.
                            if (ast2m.Lpar.HasValue && LparPropMatcher.Specified)
                            {
                                LparPropResults = LparPropMatcher.Matcher.MultiMatchAtom(ast2m.Lpar.Value, newBs, ctxt);
                            }
                            else if (!ast2m.Lpar.HasValue && !LparPropMatcher.Specified)
                            {
                                LparPropResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                // A presence mismatch fails the match. Leaving this loop ends the
                                // enumeration because no code follows it, so this acts like the
                                // yield break used at the other levels. The check does not depend
                                // on the binding, so stopping every outer candidate drops no
                                // result.
                                break;
                            }
                            foreach (IMatchResult rs1 in LparPropResults)
                            {
                                newBs = rs1;
                                IEnumerable<IMatchResult> FormatPropResults;
                                if (ast2m.Format.HasValue && FormatPropMatcher.Specified)
                                {
                                    FormatPropResults = FormatPropMatcher.Matcher.MultiMatchCompound(ast2m.Format.Value, newBs, ctxt);
                                }
                                else if (!ast2m.Format.HasValue && !FormatPropMatcher.Specified)
                                {
                                    FormatPropResults = MatchResult.SingleElementSequence(newBs);
                                }
                                else
                                {
                                    // Format follows the same presence rule. The yield break ends
                                    // the whole sequence, not only this branch, and that drops no
                                    // result because the check gives the same answer for every
                                    // candidate binding.
                                    yield break;
                                }
                                foreach (IMatchResult rs2 in FormatPropResults)
                                {
                                    newBs = rs2;
                                    IEnumerable<IMatchResult> RparPropResults;
                                    if (ast2m.Rpar.HasValue && RparPropMatcher.Specified)
                                    {
                                        RparPropResults = RparPropMatcher.Matcher.MultiMatchAtom(ast2m.Rpar.Value, newBs, ctxt);
                                    }
                                    else if (!ast2m.Rpar.HasValue && !RparPropMatcher.Specified)
                                    {
                                        RparPropResults = MatchResult.SingleElementSequence(newBs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult rs3 in RparPropResults)
                                    {
                                        newBs = rs3;
                                        IEnumerable<IMatchResult> AsClausePropResults;
                                        if (ast2m.AsClause.HasValue && AsClausePropMatcher.Specified)
                                        {
                                            AsClausePropResults = AsClausePropMatcher.Matcher.MultiMatchCompound(ast2m.AsClause.Value, newBs, ctxt);
                                        }
                                        else if (!ast2m.AsClause.HasValue && !AsClausePropMatcher.Specified)
                                        {
                                            AsClausePropResults = MatchResult.SingleElementSequence(newBs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        // AsClause is the last property, so every candidate that
                                        // reaches this loop is a complete match.
                                        foreach (IMatchResult rs4 in AsClausePropResults)
                                        {
                                            newBs = rs4;
                                            // Each yielded result is the binding built up through
                                            // all five properties. The caller may stop enumerating
                                            // early, and the remaining alternatives are then never
                                            // computed.
                                            yield return newBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends this matcher as pattern text: the node type with the placeholder _, then one
            /// "(@`_.Prop` :" group per property, the groups joined by "&amp;" in the same order
            /// MultiMatchCompound checks them. Each sub-matcher appends its own pattern in place,
            /// so reordering these appends would put sub-patterns in the wrong groups. With
            /// sub-patterns P1 to P5 the text is "(TdParamFormatAsName _: ((@`_.Param`
            /// :P1)&amp;(@`_.Lpar` :P2)&amp;(@`_.Format` :P3)&amp;(@`_.Rpar`
            /// :P4)&amp;(@`_.AsClause` :P5)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdParamFormatAsName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Param` :");
                ParamPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Format` :");
                FormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closing parenthesis ends the property list opened by ": (" and the
                // second ends the group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        ///   Matcher class for TdParenthesizedLiteral
        /// </summary>
        public class TdParenthesizedLiteralMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the required Literal property, which is matched as an atom rather
            /// than a compound.
            /// </summary>
            private IMatcher     LiteralPropMatcher;
            public TdParenthesizedLiteralMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            #region Matcher:  Match

            /// <summary>
            ///   Match the specified node against the specified generic pattern node.
            /// </summary>
            /// <param name="compound">
            /// AST node to match.
            /// </param>
            /// <returns> The result of the match process.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Starting from Fail means a node of any other type returns Fail unchanged.
                IMatchResult res = MatchResult.Fail;
                var ast3m = compound as TdParenthesizedLiteral;
                if (ast3m != null)
                {
                    IMatchResult actRes;
                    var ast3 = ast3m;
                    // For a node of the right type, the result starts as an empty success and each
                    // property result is combined into it.
                    res = new MatchResult(true);
                    actRes = LiteralPropMatcher.MatchAtom(ast3.Literal);
                    // If the literal does not match, its own failing result is returned directly
                    // instead of being combined.
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }
                

            #endregion

            /// <summary>
            /// Yields one result for each way the Literal atom matches from currBs; a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                var ast3m = compound as TdParenthesizedLiteral;
                if (ast3m != null)
                {
                    var ast3 = ast3m;
                    foreach (IMatchResult rs0 in LiteralPropMatcher.MultiMatchAtom(ast3.Literal, newBs, ctxt))
                    {
                        newBs = rs0;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// Produces "(TdParenthesizedLiteral _: ((@`_.Literal` :L)))", where L is whatever
            /// LiteralPropMatcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdParenthesizedLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        ///   Matcher class for TdPartitionBy
        /// </summary>
        public class TdPartitionByMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Lpar, Rpar and Comma are optional atoms; each OptionMatcher's Specified flag tells
            /// whether the pattern expects that token to be present.
            /// </summary>
            private OptionMatcher     LparPropMatcher;
            /// <summary>
            /// Sequence matcher over the node's list of TdPartitioningLevel items. Both Match and
            /// MultiMatch start it at index 0, so it always covers the whole list.
            /// </summary>
            private ISeqMatcher<TdPartitioningLevel>     PartitioningLevelPropMatcher;
            private OptionMatcher     RparPropMatcher;
            private OptionMatcher     CommaPropMatcher;
            public TdPartitionByMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdPartitioningLevel> PartitioningLevelPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.PartitioningLevelPropMatcher = PartitioningLevelPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }
            #region Matcher:  Match

            /// <summary>
            ///   Match the specified node against the specified generic pattern node.
            /// </summary>
            /// <param name="compound">
            /// AST node to match.
            /// </param>
            /// <returns> The result of the match process.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Fail by default covers a node of another type.
                IMatchResult res = MatchResult.Fail;
                var ast5m = compound as TdPartitionBy;
                if (ast5m != null)
                {
                    IMatchResult actRes;
                    var ast5 = ast5m;
                    res = new MatchResult(true);
                    // The optional-property rule has three cases. If the node has the value and
                    // the pattern specifies it, the sub-matcher decides. If neither has it, the
                    // result is an empty success. If only one has it, the match fails; for
                    // example, a node with Lpar fails against a pattern whose Lpar is not
                    // specified.
                    if (ast5.Lpar.HasValue && LparPropMatcher.Specified)
                        actRes = LparPropMatcher.Matcher.MatchAtom(ast5.Lpar.Value);
                    else if (! ast5.Lpar.HasValue && ! LparPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    // The first failing property ends the match and its own result is returned, so
                    // later properties are never inspected.
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    // The levels are matched as one sequence starting at position 0, not item by
                    // item.
                    actRes = PartitioningLevelPropMatcher.Match(0,ast5.PartitioningLevel);
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    // Rpar and Comma follow the same presence rule as Lpar.
                    if (ast5.Rpar.HasValue && RparPropMatcher.Specified)
                        actRes = RparPropMatcher.Matcher.MatchAtom(ast5.Rpar.Value);
                    else if (! ast5.Rpar.HasValue && ! RparPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    if (ast5.Comma.HasValue && CommaPropMatcher.Specified)
                        actRes = CommaPropMatcher.Matcher.MatchAtom(ast5.Comma.Value);
                    else if (! ast5.Comma.HasValue && ! CommaPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }
                

            #endregion

            /// <summary>
            /// Lazy form of Match. Lpar, PartitioningLevel, Rpar and Comma are matched in the same
            /// order, and each nested loop extends every candidate binding from the level before.
            /// MultiMatch on the level list returns a sequence, so this may yield several results
            /// where Match returns only one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                var ast5m = compound as TdPartitionBy;
                if (ast5m != null)
                {
                    var ast5 = ast5m;
                    IEnumerable<IMatchResult> LparPropResults;
                    if (ast5.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        LparPropResults = LparPropMatcher.Matcher.MultiMatchAtom(ast5.Lpar.Value, newBs, ctxt);
                    }
                    else if (!ast5.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        LparPropResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        // A presence mismatch on Lpar means no result at all.
                        yield break;
                    }
                    foreach (IMatchResult rs0 in LparPropResults)
                    {
                        newBs = rs0;
                        // Each binding for the level list is tried in turn with whatever Rpar and
                        // Comma allow after it.
                        foreach (IMatchResult rs1 in PartitioningLevelPropMatcher.MultiMatch(0, ast5.PartitioningLevel, newBs, ctxt))
                        {
                            // Taking the level binding here keeps Rpar and Comma extending the
                            // current branch rather than an earlier one.
                            newBs = rs1;
                            IEnumerable<IMatchResult> RparPropResults;
                            if (ast5.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                RparPropResults = RparPropMatcher.Matcher.MultiMatchAtom(ast5.Rpar.Value, newBs, ctxt);
                            }
                            else if (!ast5.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                RparPropResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                // This check gives the same answer for every binding, so ending
                                // the entire sequence drops no result.
                                yield break;
                            }
                            foreach (IMatchResult rs2 in RparPropResults)
                            {
                                newBs = rs2;
                                IEnumerable<IMatchResult> CommaPropResults;
                                if (ast5.Comma.HasValue && CommaPropMatcher.Specified)
                                {
                                    CommaPropResults = CommaPropMatcher.Matcher.MultiMatchAtom(ast5.Comma.Value, newBs, ctxt);
                                }
                                else if (!ast5.Comma.HasValue && !CommaPropMatcher.Specified)
                                {
                                    CommaPropResults = MatchResult.SingleElementSequence(newBs);
                                }
                                else
                                {
                                    yield break;
                                }
                                // Comma is last, so every candidate reaching the yield is a
                                // complete match.
                                foreach (IMatchResult rs3 in CommaPropResults)
                                {
                                    newBs = rs3;
                                    yield return newBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdPartitionBy _: ((@`_.Lpar` :A)&amp;(@`_.PartitioningLevel`
            /// :B)&amp;(@`_.Rpar` :C)&amp;(@`_.Comma` :D)))", where A to D are the sub-matchers'
            /// own patterns, each appended in place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPartitionBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitioningLevel` :");
                PartitioningLevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        ///   Matcher class for TdPartitionByColumnExpr
        /// </summary>
        public class TdPartitionByColumnExprMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// All three properties are optional compounds, so they go through MatchCompound and
            /// MultiMatchCompound rather than the atom methods.
            /// </summary>
            private OptionMatcher     AutoCompressPropMatcher;
            private OptionMatcher     ColumnPartitionPropMatcher;
            private OptionMatcher     AddConstantPropMatcher;
            public TdPartitionByColumnExprMatcher(OptionMatcher AutoCompressPropMatcher, OptionMatcher ColumnPartitionPropMatcher, OptionMatcher AddConstantPropMatcher)
            {
                this.AutoCompressPropMatcher = AutoCompressPropMatcher;
                this.ColumnPartitionPropMatcher = ColumnPartitionPropMatcher;
                this.AddConstantPropMatcher = AddConstantPropMatcher;
            }
            #region Matcher:  Match

            /// <summary>
            ///   Match the specified node against the specified generic pattern node.
            /// </summary>
            /// <param name="compound">
            /// AST node to match.
            /// </param>
            /// <returns> The result of the match process.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Fail by default covers a node of another type.
                IMatchResult res = MatchResult.Fail;
                var ast4m = compound as TdPartitionByColumnExpr;
                if (ast4m != null)
                {
                    IMatchResult actRes;
                    var ast4 = ast4m;
                    res = new MatchResult(true);
                    // AutoCompress, ColumnPartition and AddConstant each pass only when their
                    // presence in the node agrees with Specified. A node with none of them
                    // therefore matches a pattern that specifies none, as an empty success.
                    if (ast4.AutoCompress.HasValue && AutoCompressPropMatcher.Specified)
                        actRes = AutoCompressPropMatcher.Matcher.MatchCompound(ast4.AutoCompress.Value);
                    else if (! ast4.AutoCompress.HasValue && ! AutoCompressPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    // The first failing property's result is returned as is, and the remaining
                    // properties are skipped.
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    if (ast4.ColumnPartition.HasValue && ColumnPartitionPropMatcher.Specified)
                        actRes = ColumnPartitionPropMatcher.Matcher.MatchCompound(ast4.ColumnPartition.Value);
                    else if (! ast4.ColumnPartition.HasValue && ! ColumnPartitionPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    if (ast4.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                        actRes = AddConstantPropMatcher.Matcher.MatchCompound(ast4.AddConstant.Value);
                    else if (! ast4.AddConstant.HasValue && ! AddConstantPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }
                

            #endregion

            /// <summary>
            /// Enumerates bindings for AutoCompress, then ColumnPartition, then AddConstant, each
            /// level extending the candidate produced by the one before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                var ast4m = compound as TdPartitionByColumnExpr;
                if (ast4m != null)
                {
                    var ast4 = ast4m;
                    IEnumerable<IMatchResult> AutoCompressPropResults;
                    if (ast4.AutoCompress.HasValue && AutoCompressPropMatcher.Specified)
                    {
                        AutoCompressPropResults = AutoCompressPropMatcher.Matcher.MultiMatchCompound(ast4.AutoCompress.Value, newBs, ctxt);
                    }
                    else if (!ast4.AutoCompress.HasValue && !AutoCompressPropMatcher.Specified)
                    {
                        AutoCompressPropResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        // A presence mismatch on AutoCompress ends the sequence before any binding
                        // is produced.
                        yield break;
                    }
                    foreach (IMatchResult rs0 in AutoCompressPropResults)
                    {
                        newBs = rs0;
                        IEnumerable<IMatchResult> ColumnPartitionPropResults;
                        if (ast4.ColumnPartition.HasValue && ColumnPartitionPropMatcher.Specified)
                        {
                            ColumnPartitionPropResults = ColumnPartitionPropMatcher.Matcher.MultiMatchCompound(ast4.ColumnPartition.Value, newBs, ctxt);
                        }
                        else if (!ast4.ColumnPartition.HasValue && !ColumnPartitionPropMatcher.Specified)
                        {
                            ColumnPartitionPropResults = MatchResult.SingleElementSequence(newBs);
                        }
                        else
                        {
                            // Leaving this loop ends the method because nothing follows it, so
                            // this acts like yield break. The mismatch holds for every candidate
                            // alike, so no result is lost.
                            break;
                        }
                        foreach (IMatchResult rs1 in ColumnPartitionPropResults)
                        {
                            newBs = rs1;
                            IEnumerable<IMatchResult> AddConstantPropResults;
                            if (ast4.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                            {
                                AddConstantPropResults = AddConstantPropMatcher.Matcher.MultiMatchCompound(ast4.AddConstant.Value, newBs, ctxt);
                            }
                            else if (!ast4.AddConstant.HasValue && !AddConstantPropMatcher.Specified)
                            {
                                AddConstantPropResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                // The AddConstant check is the same for every binding, so ending
                                // the whole sequence drops no result.
                                yield break;
                            }
                            foreach (IMatchResult rs2 in AddConstantPropResults)
                            {
                                newBs = rs2;
                                yield return newBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdPartitionByColumnExpr _: ((@`_.AutoCompress`
            /// :A)&amp;(@`_.ColumnPartition` :B)&amp;(@`_.AddConstant` :C)))", with each
            /// sub-pattern appended in place by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPartitionByColumnExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AutoCompress` :");
                AutoCompressPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnPartition` :");
                ColumnPartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AddConstant` :");
                AddConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        ///   Matcher class for TdPartitionByDerivedColumnLevel
        /// </summary>
        public class TdPartitionByDerivedColumnLevelMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// ColName and DataType are required compounds matched directly; only AddConstant is
            /// optional.
            /// </summary>
            private IMatcher     ColNamePropMatcher;
            private IMatcher     DataTypePropMatcher;
            private OptionMatcher     AddConstantPropMatcher;
            public TdPartitionByDerivedColumnLevelMatcher(IMatcher ColNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher AddConstantPropMatcher)
            {
                this.ColNamePropMatcher = ColNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.AddConstantPropMatcher = AddConstantPropMatcher;
            }
            #region Matcher:  Match

            /// <summary>
            ///   Match the specified node against the specified generic pattern node.
            /// </summary>
            /// <param name="compound">
            /// AST node to match.
            /// </param>
            /// <returns> The result of the match process.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = MatchResult.Fail;
                var ast1m = compound as TdPartitionByDerivedColumnLevel;
                if (ast1m != null)
                {
                    IMatchResult actRes;
                    var ast1 = ast1m;
                    res = new MatchResult(true);
                    // ColName is checked first, and a failure returns before DataType is tried.
                    actRes = ColNamePropMatcher.MatchCompound(ast1.ColName);
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    actRes = DataTypePropMatcher.MatchCompound(ast1.DataType);
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    // AddConstant follows the presence rule: a value with a specified pattern part
                    // is delegated, both absent is an empty success, and any other combination
                    // fails.
                    if (ast1.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                        actRes = AddConstantPropMatcher.Matcher.MatchCompound(ast1.AddConstant.Value);
                    else if (! ast1.AddConstant.HasValue && ! AddConstantPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }
                

            #endregion

            /// <summary>
            /// Nests ColName, DataType and AddConstant. For example, two ColName bindings, each
            /// with one DataType binding, with AddConstant absent on both sides, give two results.
            /// Each of them is a ColName binding extended by DataType and passed through unchanged
            /// by AddConstant.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                var ast1m = compound as TdPartitionByDerivedColumnLevel;
                if (ast1m != null)
                {
                    var ast1 = ast1m;
                    foreach (IMatchResult rs0 in ColNamePropMatcher.MultiMatchCompound(ast1.ColName, newBs, ctxt))
                    {
                        newBs = rs0;
                        // DataType is matched from the current ColName binding, so its results
                        // build on that branch.
                        foreach (IMatchResult rs1 in DataTypePropMatcher.MultiMatchCompound(ast1.DataType, newBs, ctxt))
                        {
                            newBs = rs1;
                            IEnumerable<IMatchResult> AddConstantPropResults;
                            if (ast1.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                            {
                                AddConstantPropResults = AddConstantPropMatcher.Matcher.MultiMatchCompound(ast1.AddConstant.Value, newBs, ctxt);
                            }
                            else if (!ast1.AddConstant.HasValue && !AddConstantPropMatcher.Specified)
                            {
                                AddConstantPropResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult rs2 in AddConstantPropResults)
                            {
                                newBs = rs2;
                                yield return newBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdPartitionByDerivedColumnLevel _: ((@`_.ColName` :A)&amp;(@`_.DataType`
            /// :B)&amp;(@`_.AddConstant` :C)))", with each sub-pattern appended in place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPartitionByDerivedColumnLevel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColName` :");
                ColNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AddConstant` :");
                AddConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        ///   Matcher class for TdPartitionByExpr
        /// </summary>
        public class TdPartitionByExprMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// ExprPropMatcher handles the required Expr compound; AddConstantPropMatcher handles
            /// the optional one.
            /// </summary>
            private IMatcher     ExprPropMatcher;
            private OptionMatcher     AddConstantPropMatcher;
            public TdPartitionByExprMatcher(IMatcher ExprPropMatcher, OptionMatcher AddConstantPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.AddConstantPropMatcher = AddConstantPropMatcher;
            }
            #region Matcher:  Match

            /// <summary>
            ///   Match the specified node against the specified generic pattern node.
            /// </summary>
            /// <param name="compound">
            /// AST node to match.
            /// </param>
            /// <returns> The result of the match process.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = MatchResult.Fail;
                var ast2m = compound as TdPartitionByExpr;
                if (ast2m != null)
                {
                    IMatchResult actRes;
                    var ast2 = ast2m;
                    res = new MatchResult(true);
                    // Expr is checked first, and a failure returns its own result before
                    // AddConstant is looked at.
                    actRes = ExprPropMatcher.MatchCompound(ast2.Expr);
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                    // AddConstant passes only when its presence in the node agrees with Specified;
                    // when both lack it, the result is an empty success.
                    if (ast2.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                        actRes = AddConstantPropMatcher.Matcher.MatchCompound(ast2.AddConstant.Value);
                    else if (! ast2.AddConstant.HasValue && ! AddConstantPropMatcher.Specified)
                         actRes = new MatchResult(true);
                    else
                        actRes = MatchResult.Fail;
                    if (! actRes.Success)
                        return actRes;
                    res = res.Combine(actRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }
                

            #endregion

            /// <summary>
            /// Yields each Expr binding extended by AddConstant. When AddConstant is absent on both
            /// sides, every Expr binding comes through unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                var ast2m = compound as TdPartitionByExpr;
                if (ast2m != null)
                {
                    var ast2 = ast2m;
                    foreach (IMatchResult rs0 in ExprPropMatcher.MultiMatchCompound(ast2.Expr, newBs, ctxt))
                    {
                        newBs = rs0;
                        IEnumerable<IMatchResult> AddConstantPropResults;
                        if (ast2.AddConstant.HasValue && AddConstantPropMatcher.Specified)
                        {
                            AddConstantPropResults = AddConstantPropMatcher.Matcher.MultiMatchCompound(ast2.AddConstant.Value, newBs, ctxt);
                        }
                        else if (!ast2.AddConstant.HasValue && !AddConstantPropMatcher.Specified)
                        {
                            AddConstantPropResults = MatchResult.SingleElementSequence(newBs);
                        }
                        else
                        {
                            // Leaving this loop ends the method because nothing follows it, and
                            // the mismatch is the same for every Expr binding, so no result is
                            // lost.
                            break;
                        }
                        foreach (IMatchResult rs1 in AddConstantPropResults)
                        {
                            newBs = rs1;
                            yield return newBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdPartitionByExpr _: ((@`_.Expr` :A)&amp;(@`_.AddConstant` :B)))", where A
            /// and B are appended in place by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPartitionByExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AddConstant` :");
                AddConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
    #endregion
}
