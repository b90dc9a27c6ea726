/*
 * Structural pattern matchers for several syntax tree node types, nested in the matcher processor:
 * a character SUBSTR call, its separator, a user-value function, BY expression lists, EXECUTE MAP,
 * HASH/PARTITION/DIMENSION clauses, OUT TABLE entries and their lists, and a table operator. Most
 * matchers first check the node's runtime type, then hand each property to a child matcher
 * supplied from outside. Match returns one combined result and stops at the first failing
 * property. MultiMatchCompound threads a running result through nested loops and yields every
 * successful combination. GenerateMatchinePattern writes the same structure as pattern text, one
 * parenthesized group per property.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Ast node parsers
        /// <summary>
        /// Matcher for <see cref="TdCharacterSubstrFunctionExpr"/> elements.
        /// </summary>
        public partial class TdCharacterSubstrFunctionExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Matcher methods

            /// <summary>
            /// Enumerates every way the six properties can match, with one nested loop per property
            /// in the order Keyword, StringExpression, FirstSeparator, N1, SecondSeparator, N2.
            /// Each loop passes the result from the loop above into the next child matcher as its
            /// starting state, so a yielded result holds what all six matchers contributed. A node
            /// of any other type yields nothing. If Keyword yields 2 results and StringExpression
            /// yields 3 for each of them, the FirstSeparator matcher is entered up to 6 times.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                // Reassigned at the top of every loop. When an outer loop moves to its next
                // result, br is reset to that result before the inner matchers run again, so one
                // branch's bindings never leak into another.
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdCharacterSubstrFunctionExpr)
                {
                    var typedNode = (TdCharacterSubstrFunctionExpr)compound;
                    
                    // Keyword is matched as an atom with MultiMatchAtom, while the other five
                    // properties go through MultiMatchCompound.
                    foreach (var result1 in KeywordPropMatcher.MultiMatchAtom(typedNode.Keyword, br, ctxt))
                    {
                        br = result1;
                    
                        foreach (var result2 in StringExpressionPropMatcher.MultiMatchCompound(typedNode.StringExpression, br, ctxt))
                        {
                            br = result2;
                    
                            foreach (var result3 in FirstSeparatorPropMatcher.MultiMatchCompound(typedNode.FirstSeparator, br, ctxt))
                            {
                                br = result3;
                    
                                foreach (var result4 in N1PropMatcher.MultiMatchCompound(typedNode.N1, br, ctxt))
                                {
                                    br = result4;
                                    // SecondSeparator is optional on the node, and its matcher
                                    // records through Specified whether a value is expected. Both
                                    // present means the child matcher runs. Both absent means br
                                    // passes through unchanged as a one-element sequence. Any
                                    // other pairing ends the enumeration.
                                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultSeq5;
                                    // The test depends only on the node and the matcher, not on
                                    // br. A mismatch therefore shows up on the first pass through
                                    // the loops, before anything is yielded, and the yield break
                                    // leaves an empty sequence.
                                    if (typedNode.SecondSeparator.HasValue && SecondSeparatorPropMatcher.Specified)
                                       resultSeq5 = SecondSeparatorPropMatcher.Matcher.MultiMatchCompound(typedNode.SecondSeparator.Value, br, ctxt);
                                    else if (!typedNode.SecondSeparator.HasValue && !SecondSeparatorPropMatcher.Specified)
                                        resultSeq5 = MatchResult.SingleElementSequence(br);
                                    else
                                        yield break;
                                    // When SecondSeparator is absent on both sides, this loop runs
                                    // exactly once with br unchanged.
                                    foreach (var result5 in resultSeq5)
                                    {
                                        br = result5;
                                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultSeq6;
                                        // N2 follows the same optional rule as SecondSeparator. A
                                        // node with N2 set against a matcher with Specified false
                                        // yields no results at all.
                                        if (typedNode.N2.HasValue && N2PropMatcher.Specified)
                                           resultSeq6 = N2PropMatcher.Matcher.MultiMatchCompound(typedNode.N2.Value, br, ctxt);
                                        else if (!typedNode.N2.HasValue && !N2PropMatcher.Specified)
                                            resultSeq6 = MatchResult.SingleElementSequence(br);
                                        else
                                            yield break;
                                        foreach (var result6 in resultSeq6)
                                        {
                                            br = result6;
                                    
                                            // Reached only after all six properties have matched
                                            // in this combination. The yielded value is the result
                                            // built up through every level.
                                            yield return br;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Writes the pattern text for this node type. The layout is
            /// "(TdCharacterSubstrFunctionExpr _: (" followed by six "(@`_.Prop` :&lt;child&gt;)"
            /// groups joined by "&amp;", then "))". The groups appear in the same order that
            /// MultiMatchCompound visits the properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCharacterSubstrFunctionExpr _");
                builder.Append(": (");
                    // Each property group opens here and closes after the child matcher has
                    // written its own pattern, so the child's text sits inside the group's
                    // parentheses.
                    builder.Append("(");
                        builder.Append("@`_.Keyword` :");
                        KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.StringExpression` :");
                        StringExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.FirstSeparator` :");
                        FirstSeparatorPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.N1` :");
                        N1PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.SecondSeparator` :");
                        SecondSeparatorPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.N2` :");
                        N2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               // These two closers match the "(" and ": (" written at the start. Along with each
               // group's own pair, this keeps the parentheses in the output balanced.
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdSubstrFunctionSeparator"/> elements.
        /// </summary>
        public class TdSubstrFunctionSeparatorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes a choice matcher for the separator. Choice matchers are used here for
            /// properties whose value can be one of two alternatives, told apart by Kind.
            /// </summary>
            public TdSubstrFunctionSeparatorMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher SeparatorPropMatcher)
            {
                this.SeparatorPropMatcher = SeparatorPropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Holds both the expected alternative (Kind) and the matcher applied to that
                /// alternative's value.
                /// </summary>
                private Zenletia.Common.Tools.Matching.ChoiceMatcher SeparatorPropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Single-result match. Returns Fail for any other node type, the failing child result
            /// when the separator does not match, and otherwise a success combined with the
            /// separator's result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdSubstrFunctionSeparator)
                {
                    var typedNode = (TdSubstrFunctionSeparator)compound;
                    
                    // The starting success value; every passing property result is combined into
                    // it.
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    Zenletia.Common.Tools.Matching.IMatchResult resultSeq7;
                    // The node's alternative must equal the one the matcher expects. Kind 1 reads
                    // Value1 and kind 2 reads Value2, and any other kind fails. The final else
                    // binds to the outer Kind comparison, because the inner if/else-if/else chain
                    // is already complete.
                    if (typedNode.Separator.Kind == SeparatorPropMatcher.Kind)
                        if (typedNode.Separator.Kind == 1)
                            resultSeq7 = SeparatorPropMatcher.Matcher.MatchAtom(typedNode.Separator.Value1);
                        else if (typedNode.Separator.Kind == 2)
                            resultSeq7 = SeparatorPropMatcher.Matcher.MatchAtom(typedNode.Separator.Value2);
                        else
                            resultSeq7 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    else
                        resultSeq7 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // The child's own failure result is returned as is, not replaced with
                    // MatchResult.Fail.
                    if (!resultSeq7.Success)
                        return resultSeq7;
                    // Merges the separator's result into the accumulated success.
                    br = br.Combine(resultSeq7);
                }
                else br = MatchResult.Fail;
                // Either the combined success or Fail for a node of another type.
                return br;
            }

            /// <summary>
            /// Multi-result form of Match. It yields each result the separator matcher produces
            /// from currBs, and it yields nothing when the node type or the alternative Kind
            /// differs.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdSubstrFunctionSeparator)
                {
                    var typedNode = (TdSubstrFunctionSeparator)compound;
                    
                    // A Kind mismatch skips the block, so the iterator ends without yielding.
                    if (typedNode.Separator.Kind == SeparatorPropMatcher.Kind)
                    {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultSeq8;
                        // Only kinds 1 and 2 are read. Any other matching Kind ends the
                        // enumeration before any result is produced.
                        if (typedNode.Separator.Kind == 1)
                            resultSeq8 = SeparatorPropMatcher.Matcher.MultiMatchAtom(typedNode.Separator.Value1, br, ctxt);
                        else if (typedNode.Separator.Kind == 2)
                            resultSeq8 = SeparatorPropMatcher.Matcher.MultiMatchAtom(typedNode.Separator.Value2, br, ctxt);
                        else
                            yield break;
                        // Each result is passed straight on; there are no further properties to
                        // chain after the separator.
                        foreach (var result8 in resultSeq8)
                        {
                            br = result8;
                    
                            yield return br;
                        }
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Emits "(TdSubstrFunctionSeparator _: ((@`_.Separator` :" + child pattern + ")))".
            /// That is three opening and three closing parentheses around the choice matcher's
            /// text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSubstrFunctionSeparator _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Separator` :");
                        SeparatorPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdUserValueFunction"/> elements.
        /// </summary>
        public class TdUserValueFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Matcher methods

            /// <summary>
            /// The user-value function node has no properties to check, so only the runtime type
            /// decides the result: success for a TdUserValueFunction and Fail otherwise.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdUserValueFunction)
                {
                    var typedNode = (TdUserValueFunction)compound;
                    
                    // A plain success with nothing combined into it.
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// For a matching type it yields currBs exactly once and unchanged; for any other type
            /// it yields nothing.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdUserValueFunction)
                {
                    var typedNode = (TdUserValueFunction)compound;

                // Passes the incoming result through, since there are no properties to match.
                yield return br;
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// With no properties the pattern is just the type and its binder,
            /// "(TdUserValueFunction _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUserValueFunction _");
                builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdByExpressionSequence"/> elements.
        /// </summary>
        public class TdByExpressionSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes a sequence matcher over SqlExpr elements for the node's expression list.
            /// </summary>
            public TdByExpressionSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ExprSeqPropMatcher)
            {
                this.ExprSeqPropMatcher = ExprSeqPropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Used by Match, MultiMatchCompound and the pattern builder, always on ExprSeq.
                /// </summary>
                private Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> ExprSeqPropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Type check, then one call to the sequence matcher over the whole ExprSeq list. A
            /// failed sequence match is returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdByExpressionSequence)
                {
                    var typedNode = (TdByExpressionSequence)compound;
                    
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Called with 0 and the expression list. MultiMatchCompound passes the same 0
                    // to MultiMatch.
                    var resultSeq9 = ExprSeqPropMatcher.Match(0, typedNode.ExprSeq);
                    if (!resultSeq9.Success)
                        return resultSeq9;
                    br = br.Combine(resultSeq9);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// Yields every result the sequence matcher produces from currBs over ExprSeq. A
            /// sequence matcher can give several results for one list, and each is yielded in turn.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdByExpressionSequence)
                {
                    var typedNode = (TdByExpressionSequence)compound;
                    
                    // br is reassigned before each yield, so every yielded value is the sequence
                    // matcher's own result.
                    foreach (var result10 in ExprSeqPropMatcher.MultiMatch(0, typedNode.ExprSeq, br, ctxt))
                    {
                        br = result10;
                    
                        yield return br;
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Emits the type header, then one "(@`_.ExprSeq` :" group holding the sequence
            /// matcher's pattern, then the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdByExpressionSequence _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.ExprSeq` :");
                        ExprSeqPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdExecuteMap"/> elements.
        /// </summary>
        public class TdExecuteMapMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes a general matcher for the node's map option.
            /// </summary>
            public TdExecuteMapMatcher(Zenletia.Common.Tools.Matching.IMatcher MapOptionPropMatcher)
            {
                this.MapOptionPropMatcher = MapOptionPropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Applied to the MapOption property as a compound node.
                /// </summary>
                private Zenletia.Common.Tools.Matching.IMatcher MapOptionPropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Type check, then MatchCompound on MapOption. The option's failure result is returned
            /// directly; otherwise it is combined into a fresh success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdExecuteMap)
                {
                    var typedNode = (TdExecuteMap)compound;
                    
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // The result of the only property decides the outcome.
                    var resultSeq11 = MapOptionPropMatcher.MatchCompound(typedNode.MapOption);
                    if (!resultSeq11.Success)
                        return resultSeq11;
                    br = br.Combine(resultSeq11);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// Yields each result from matching MapOption with the incoming currBs, or nothing for
            /// another node type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdExecuteMap)
                {
                    var typedNode = (TdExecuteMap)compound;
                    
                    // Each option result is passed on as is, since MapOption is the only property.
                    foreach (var result12 in MapOptionPropMatcher.MultiMatchCompound(typedNode.MapOption, br, ctxt))
                    {
                        br = result12;
                    
                        yield return br;
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Pattern text: the TdExecuteMap header and one MapOption group.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExecuteMap _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.MapOption` :");
                        MapOptionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdHashOrPartitionOrDimension"/> elements.
        /// </summary>
        public class TdHashOrPartitionOrDimensionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes a choice matcher for the keyword alternative and an option matcher for the BY
            /// expression list, which the node may not have.
            /// </summary>
            public TdHashOrPartitionOrDimensionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ByExpressionSequencePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ByExpressionSequencePropMatcher = ByExpressionSequencePropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Expected keyword alternative and its matcher; the Kind must agree with the
                /// node's Keyword.Kind.
                /// </summary>
                private Zenletia.Common.Tools.Matching.ChoiceMatcher KeywordPropMatcher;
                
                /// <summary>
                /// Specified tells whether a BY expression list is expected; Matcher is used only
                /// when both sides have one.
                /// </summary>
                private Zenletia.Common.Tools.Matching.OptionMatcher ByExpressionSequencePropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Checks Keyword first, then ByExpressionSequence, returning as soon as either fails.
            /// For example, a node with kind 1 against a matcher expecting kind 2 returns Fail at
            /// once, and the BY list is never looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdHashOrPartitionOrDimension)
                {
                    var typedNode = (TdHashOrPartitionOrDimension)compound;
                    
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    Zenletia.Common.Tools.Matching.IMatchResult resultSeq13;
                    // Same selection rule as the separator matcher: the kinds must be equal, only
                    // kinds 1 and 2 are read, and the trailing else belongs to the outer Kind
                    // comparison.
                    if (typedNode.Keyword.Kind == KeywordPropMatcher.Kind)
                        if (typedNode.Keyword.Kind == 1)
                            resultSeq13 = KeywordPropMatcher.Matcher.MatchAtom(typedNode.Keyword.Value1);
                        else if (typedNode.Keyword.Kind == 2)
                            resultSeq13 = KeywordPropMatcher.Matcher.MatchAtom(typedNode.Keyword.Value2);
                        else
                            resultSeq13 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    else
                        resultSeq13 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!resultSeq13.Success)
                        return resultSeq13;
                    br = br.Combine(resultSeq13);
                    
                    // The variable is reused for the second property. When the list is absent on
                    // both sides, a plain success stands in for it, so the combine step below adds
                    // nothing that was matched.
                    if (typedNode.ByExpressionSequence.HasValue && ByExpressionSequencePropMatcher.Specified)
                        resultSeq13 = ByExpressionSequencePropMatcher.Matcher.MatchCompound(typedNode.ByExpressionSequence.Value);
                    else if (!typedNode.ByExpressionSequence.HasValue && !ByExpressionSequencePropMatcher.Specified)
                        resultSeq13 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        resultSeq13 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!resultSeq13.Success)
                        return resultSeq13;
                    br = br.Combine(resultSeq13);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// Chains the keyword results into the BY-list matcher and yields each combination.
            /// When both sides lack a BY list, each keyword result is yielded once, unchanged.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdHashOrPartitionOrDimension)
                {
                    var typedNode = (TdHashOrPartitionOrDimension)compound;
                    
                    // On a Kind mismatch the block is skipped and nothing is yielded.
                    if (typedNode.Keyword.Kind == KeywordPropMatcher.Kind)
                    {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultSeq14;
                        if (typedNode.Keyword.Kind == 1)
                            resultSeq14 = KeywordPropMatcher.Matcher.MultiMatchAtom(typedNode.Keyword.Value1, br, ctxt);
                        else if (typedNode.Keyword.Kind == 2)
                            resultSeq14 = KeywordPropMatcher.Matcher.MultiMatchAtom(typedNode.Keyword.Value2, br, ctxt);
                        else
                            yield break;
                        foreach (var result14 in resultSeq14)
                        {
                            br = result14;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultSeq15;
                            // The presence test depends only on the node and the matcher, so a
                            // mismatch ends the iterator on the first keyword result, before any
                            // yield. The one-element array does the same job as
                            // SingleElementSequence in the substring matcher.
                            if (typedNode.ByExpressionSequence.HasValue && ByExpressionSequencePropMatcher.Specified)
                                resultSeq15 = ByExpressionSequencePropMatcher.Matcher.MultiMatchCompound(typedNode.ByExpressionSequence.Value, br, ctxt);
                            else if (!typedNode.ByExpressionSequence.HasValue && !ByExpressionSequencePropMatcher.Specified)
                                resultSeq15 = new Zenletia.Common.Tools.Matching.IMatchResult[]{br};
                            else
                                yield break;
                            // br is taken from this loop's result before each yield; the outer
                            // loop resets it for the next keyword result.
                            foreach (var result15 in resultSeq15)
                            {
                                br = result15;
                    
                                yield return br;
                            }
                        }
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Two groups joined by "&amp;", Keyword and then ByExpressionSequence, in the same
            /// order the match methods check them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHashOrPartitionOrDimension _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Keyword` :");
                        KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.ByExpressionSequence` :");
                        ByExpressionSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdOutTable"/> elements.
        /// </summary>
        public class TdOutTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes separate matchers for the entry's name and for its output table.
            /// </summary>
            public TdOutTableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher OutputTablePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.OutputTablePropMatcher = OutputTablePropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Matched against the Name property before OutputTable in every method here.
                /// </summary>
                private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
                
                private Zenletia.Common.Tools.Matching.IMatcher OutputTablePropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Matches Name and then OutputTable, combining both into one success. If Name fails,
            /// its result is returned and OutputTable is never matched.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdOutTable)
                {
                    var typedNode = (TdOutTable)compound;
                    
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // The variable is reused for the second property's result below.
                    var resultSeq16 = NamePropMatcher.MatchCompound(typedNode.Name);
                    if (!resultSeq16.Success)
                        return resultSeq16;
                    br = br.Combine(resultSeq16);
                    
                    // Reached only after Name has succeeded and been combined in.
                    resultSeq16 = OutputTablePropMatcher.MatchCompound(typedNode.OutputTable);
                    if (!resultSeq16.Success)
                        return resultSeq16;
                    br = br.Combine(resultSeq16);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// For each Name result, it runs the OutputTable matcher from that result and yields
            /// every combination. With 2 name results and 1 table result each, two values are
            /// yielded.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdOutTable)
                {
                    var typedNode = (TdOutTable)compound;
                    
                    // Name results seed the OutputTable match, so the table matcher sees any state
                    // the name match produced.
                    foreach (var result16 in NamePropMatcher.MultiMatchCompound(typedNode.Name, br, ctxt))
                    {
                        br = result16;
                    
                        // br already holds this branch's Name result here, and it is the starting
                        // state for the table matcher.
                        foreach (var result17 in OutputTablePropMatcher.MultiMatchCompound(typedNode.OutputTable, br, ctxt))
                        {
                            br = result17;
                    
                            yield return br;
                        }
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Emits Name and OutputTable groups joined by "&amp;" inside the TdOutTable header.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOutTable _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.OutputTable` :");
                        OutputTablePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdOutTableSequence"/> elements.
        /// </summary>
        public class TdOutTableSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Takes a sequence matcher over TdOutTable elements; the element matching itself is up
            /// to that matcher.
            /// </summary>
            public TdOutTableSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TdOutTable> TableSequencePropMatcher)
            {
                this.TableSequencePropMatcher = TableSequencePropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Applied to the TableSequence list in Match, MultiMatchCompound and the pattern
                /// builder.
                /// </summary>
                private Zenletia.Common.Tools.Matching.ISeqMatcher<TdOutTable> TableSequencePropMatcher;

            #endregion

            #region Matcher methods

            /// <summary>
            /// Type check, then one sequence match over TableSequence. A failure result is returned
            /// as is, and a success is combined into a fresh success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br;
                if (compound is TdOutTableSequence)
                {
                    var typedNode = (TdOutTableSequence)compound;
                    
                    br = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Called with 0 and the list, the same way as the BY expression matcher.
                    var resultSeq18 = TableSequencePropMatcher.Match(0, typedNode.TableSequence);
                    if (!resultSeq18.Success)
                        return resultSeq18;
                    br = br.Combine(resultSeq18);
                }
                else br = MatchResult.Fail;
                return br;
            }

            /// <summary>
            /// Yields each result the sequence matcher gives from currBs, or nothing for another
            /// node type.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult br = currBs;
                if (compound is TdOutTableSequence)
                {
                    var typedNode = (TdOutTableSequence)compound;
                    
                    // Each yielded value is exactly what the sequence matcher produced for the
                    // list.
                    foreach (var result19 in TableSequencePropMatcher.MultiMatch(0, typedNode.TableSequence, br, ctxt))
                    {
                        br = result19;
                    
                        yield return br;
                    }
                }
            }

            #endregion

            #region Machine pattern construction

            /// <summary>
            /// Pattern text: the TdOutTableSequence header and one TableSequence group containing
            /// the sequence matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOutTableSequence _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.TableSequence` :");
                        TableSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref="TdTableOperator"/> elements.
        /// </summary>
        public partial class TdTableOperatorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            #region Constructor

            /// <summary>
            /// Stores seven child matchers, one per table-operator property. Plain matchers cover
            /// required properties, a sequence matcher covers the ON clause list, and option
            /// matchers cover the properties a node may leave out.
            /// </summary>
            public TdTableOperatorMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<TdTableOperatorOnClause> TableOperatorOnClauseSequencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExecuteMapPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OutTableSequencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingNameValuesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AsCorrelationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamesSequencePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TableOperatorOnClauseSequencePropMatcher = TableOperatorOnClauseSequencePropMatcher;
                this.ExecuteMapPropMatcher = ExecuteMapPropMatcher;
                this.OutTableSequencePropMatcher = OutTableSequencePropMatcher;
                this.UsingNameValuesPropMatcher = UsingNameValuesPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
                this.ColumnNamesSequencePropMatcher = ColumnNamesSequencePropMatcher;
            }
        
            #endregion

            #region Properties

                /// <summary>
                /// Matcher for the operator's name.
                /// </summary>
                private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
                
                /// <summary>
                /// Matches the list of ON clauses as a sequence of TdTableOperatorOnClause
                /// elements.
                /// </summary>
                private Zenletia.Common.Tools.Matching.ISeqMatcher<TdTableOperatorOnClause> TableOperatorOnClauseSequencePropMatcher;
                
                /// <summary>
                /// Optional EXECUTE MAP part; its Specified flag says whether the node is expected
                /// to have one.
                /// </summary>
                private Zenletia.Common.Tools.Matching.OptionMatcher ExecuteMapPropMatcher;
                
                private Zenletia.Common.Tools.Matching.OptionMatcher OutTableSequencePropMatcher;
                
                private Zenletia.Common.Tools.Matching.OptionMatcher UsingNameValuesPropMatcher;
                
                /// <summary>
                /// A plain matcher rather than an option matcher, so the AS correlation name is
                /// handled as a required property.
                /// </summary>
                private Zenletia.Common.Tools.Matching.IMatcher AsCorrelationNamePropMatcher;
                
                private Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamesSequencePropMatcher;

            #endregion
        }
        #endregion
    }
}
