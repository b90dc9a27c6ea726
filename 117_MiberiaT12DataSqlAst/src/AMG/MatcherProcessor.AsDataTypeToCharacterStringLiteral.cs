/*
 * Matches AST compound nodes against per-property sub-matchers, with one nested matcher class per
 * node type. Match gives a single combined result. It first tests the node's runtime type, then
 * checks each property in declared order and returns the first failure unchanged.
 * MultiMatchCompound lazily enumerates every binding set instead. It threads the incoming result
 * through the property matchers in nested loops, so a later property is matched starting from the
 * bindings an earlier one produced. GenerateMatchinePattern writes each matcher back as pattern
 * text, nesting the sub-matchers' own text. Optional properties need OptionMatcher.Specified to
 * agree with HasValue, and choice properties compare Kind before matching.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    /// Represents a pattern-based AST matcher processor
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Represents a matcher for the TdAsDataType compound node
        /// </summary>
        public partial class TdAsDataTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Builds the pattern from the type head plus one clause per property, joined by
            /// "&amp;", with each clause's body written by its property matcher. If the two
            /// sub-matchers wrote X and Y, the output would be "(TdAsDataType _: ((@`_.DataType`
            /// :X)&amp;(@`_.DataTypeAttribute` :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // This outer parenthesis is closed by the last Append, and the clause block opened
                // by ": (" is closed just before it, so the pairs must stay balanced when clauses
                // are added or removed.
                builder.Append("(");
                builder.Append("TdAsDataType _");
                builder.Append(": (");
                builder.Append("(");
                // The "_" in the property path is the same placeholder written after the type name
                // in the head.
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" separates the clauses; with a single property no separator is written,
                // as in the other matchers below.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataTypeAttribute` :");
                this.DataTypeAttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdAsDeferredLocator compound node
        /// </summary>
        public class TdAsDeferredLocatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the expected Kind and the one matcher applied to whichever alternative value
            /// that Kind selects.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher DeferredOrLocatorPropMatcher;

            public TdAsDeferredLocatorMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher DeferredOrLocatorPropMatcher)
            {
                this.DeferredOrLocatorPropMatcher = DeferredOrLocatorPropMatcher;
            }

            /// <summary>
            /// Requires a TdAsDeferredLocator whose DeferredOrLocator.Kind equals the matcher's
            /// Kind. Kind 1 sends Value1 to MatchCompound and Kind 2 sends Value2 to MatchAtom. For
            /// example, a node of Kind 2 against a matcher of Kind 1 fails without calling the
            /// sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdAsDeferredLocator c_)
                {
                    IMatchResult auxMatchRes;
                    // Starts from an empty success and merges each property result into it, so the
                    // returned result carries the bindings of every matched property.
                    var result = new MatchResult(true);
                    if(c_.DeferredOrLocator.Kind == DeferredOrLocatorPropMatcher.Kind)
                    {
                        if(c_.DeferredOrLocator.Kind == 1)
                        {
                            auxMatchRes = DeferredOrLocatorPropMatcher.Matcher.MatchCompound(c_.DeferredOrLocator.Value1);
                        }
                        else if(c_.DeferredOrLocator.Kind == 2)
                        {
                            auxMatchRes = DeferredOrLocatorPropMatcher.Matcher.MatchAtom(c_.DeferredOrLocator.Value2);
                        }
                        else
                        {
                            // Kinds other than 1 or 2 fail even when node and matcher agree on
                            // them.
                            auxMatchRes = MatchResult.Fail;
                        }

                    }
                    else 
                    {
                        auxMatchRes = MatchResult.Fail;
                    }
                    if(!auxMatchRes.Success)
                    {
                        // The sub-matcher's own failure result is returned as-is rather than
                        // replaced with MatchResult.Fail.
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                // Any other node type fails here.
                return MatchResult.Fail;

            }

            /// <summary>
            /// The Kind comparison sits in the same condition as the type test, so a Kind mismatch
            /// yields an empty sequence. Otherwise one result is yielded for each binding set the
            /// selected sub-matcher produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // prevBs carries the binding set forward; each yielded result replaces it.
                IMatchResult prevBs = currBs;
                if(compound is TdAsDeferredLocator c_ && c_.DeferredOrLocator.Kind == DeferredOrLocatorPropMatcher.Kind)
                {
                    IEnumerable<IMatchResult> matchResult;
                    if(c_.DeferredOrLocator.Kind == 1)
                    {
                        matchResult = DeferredOrLocatorPropMatcher.Matcher.MultiMatchCompound(c_.DeferredOrLocator.Value1, prevBs, ctxt);
                    }
                    else if(c_.DeferredOrLocator.Kind == 2)
                    {
                        matchResult = DeferredOrLocatorPropMatcher.Matcher.MultiMatchAtom(c_.DeferredOrLocator.Value2, prevBs, ctxt);
                    }
                    else
                    {
                        // A Kind other than 1 or 2 ends the sequence with no results.
                        yield break;
                    }


                    foreach(var m_r in matchResult)
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            /// <summary>
            /// With one property the output has no "&amp;", for example "(TdAsDeferredLocator _:
            /// ((@`_.DeferredOrLocator` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAsDeferredLocator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DeferredOrLocator` :");
                this.DeferredOrLocatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdAssignmentStat compound node
        /// </summary>
        public class TdAssignmentStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both the Left and Right matchers are applied to compound values, never to atoms.
            /// </summary>
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;

            public TdAssignmentStatMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Left is matched before Right, and Right is never tried when Left fails. On success
            /// the result merges both sides' bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdAssignmentStat c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = LeftPropMatcher.MatchCompound(c_.Left);
                    if (!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    auxMatchRes = RightPropMatcher.MatchCompound(c_.Right);
                    if (!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Nested enumeration: for every binding set from Left, Right is matched starting from
            /// that set, so Right's candidates can depend on Left's bindings. If Left yields 2 sets
            /// and Right yields 3 for each, 6 results come out, ordered by Left first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdAssignmentStat c_)
                {
                    foreach(var m_left in LeftPropMatcher.MultiMatchCompound(c_.Left, prevBs, ctxt))
                    {
                        prevBs = m_left;
                        foreach(var m_right in RightPropMatcher.MultiMatchCompound(c_.Right, prevBs, ctxt))
                        {
                            // Each yielded result already includes the Left bindings it was
                            // derived from, because Right started from them.
                            prevBs = m_right;
                            yield return prevBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes Left and Right clauses in the same order Match checks them, joined by
            /// "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAssignmentStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdAssignNumber compound node
        /// </summary>
        public class TdAssignNumberMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Number is matched as an atom, so this matcher must accept MatchAtom/MultiMatchAtom
            /// calls.
            /// </summary>
            private IMatcher NumberPropMatcher;

            public TdAssignNumberMatcher(IMatcher NumberPropMatcher)
            {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a TdAssignNumber whose Number atom matches. The result is an empty
            /// success merged with that atom's bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdAssignNumber c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = NumberPropMatcher.MatchAtom(c_.Number);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Yields one result per binding set produced for Number from currBs. If there are
            /// none, or the node is another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdAssignNumber c_)
                {
                    foreach(var m_r in NumberPropMatcher.MultiMatchAtom(c_.Number, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAssignNumber _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                this.NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdAtNameExpr compound node
        /// </summary>
        public class TdAtNameExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Identifier is matched as a compound, unlike Number above.
            /// </summary>
            private IMatcher IdentifierPropMatcher;

            public TdAtNameExprMatcher(IMatcher IdentifierPropMatcher)
            {
                this.IdentifierPropMatcher = IdentifierPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a TdAtNameExpr whose Identifier matches; the sub-matcher's failure
            /// is passed back unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdAtNameExpr c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = IdentifierPropMatcher.MatchCompound(c_.Identifier);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Passes each Identifier binding set through unchanged, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdAtNameExpr c_)
                {
                    foreach(var m_r in IdentifierPropMatcher.MultiMatchCompound(c_.Identifier, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAtNameExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                this.IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdAutoCompress compound node
        /// </summary>
        public class TdAutoCompressMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified tells whether the pattern expects No to be present; Matcher is only
            /// consulted when it does.
            /// </summary>
            private OptionMatcher NoPropMatcher;

            public TdAutoCompressMatcher(OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }

            /// <summary>
            /// Three cases decide No. If both the value and Specified are present, the atom is
            /// matched. If both are absent, the result is an empty success. If only one side is
            /// present, the match fails. For example, a node with No set against an unspecified
            /// option fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdAutoCompress c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    if (c_.No.HasValue && NoPropMatcher.Specified)
                    {
                        auxMatchRes = NoPropMatcher.Matcher.MatchAtom(c_.No.Value);
                    }
                    else if ((!c_.No.HasValue) && !NoPropMatcher.Specified)
                    {
                        // Absence on both sides counts as a match that adds no bindings.
                        auxMatchRes = new MatchResult(true);
                    }
                    else
                    {
                        auxMatchRes = MatchResult.Fail;
                    }
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Uses the same three cases as Match. The both-absent case yields currBs once,
            /// unchanged, through SingleElementSequence, so enumeration continues with the caller's
            /// bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdAutoCompress c_)
                {
                    IEnumerable<IMatchResult> matchResult;
                    if (c_.No.HasValue && NoPropMatcher.Specified)
                    {
                        matchResult = NoPropMatcher.Matcher.MultiMatchAtom(c_.No.Value, prevBs, ctxt);
                    }
                    else if ((!c_.No.HasValue) && !NoPropMatcher.Specified)
                    {
                        matchResult = MatchResult.SingleElementSequence(prevBs);
                    }
                    else
                    {
                        // A presence mismatch between node and pattern yields nothing.
                        yield break;
                    }
                    foreach(var m_r in matchResult)
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            /// <summary>
            /// The option matcher writes its own clause body, including the case where no value is
            /// expected.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAutoCompress _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdBeginEndRequest compound node
        /// </summary>
        public class TdBeginEndRequestMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Statements is a list of ISqlStatement, matched by a sequence matcher rather than
            /// element by element here.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;

            public TdBeginEndRequestMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            /// <summary>
            /// The whole Statements list goes to the sequence matcher with 0 as its first argument,
            /// the same value MultiMatch receives below.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdBeginEndRequest c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = StatementsPropMatcher.Match(0, c_.Statements);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Yields each binding set the sequence matcher produces for Statements from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdBeginEndRequest c_)
                {
                    foreach(var m_r in StatementsPropMatcher.MultiMatch(0, c_.Statements, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginEndRequest _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdBT compound node
        /// </summary>
        public class TdBTMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// TdBT has no matched properties, so the constructor takes no sub-matchers.
            /// </summary>
            public TdBTMatcher()
            {
            }

            /// <summary>
            /// Any TdBT node matches, with an empty success and no bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdBT c_)
                {
                    var result = new MatchResult(true);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// A TdBT yields the incoming binding set exactly once; any other node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdBT c_)
                {
                    yield return prevBs;
                }
            }

            /// <summary>
            /// The pattern is just the head, "(TdBT _)", with no clause block.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBT _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdByMultipleColumns compound node
        /// </summary>
        public class TdByMultipleColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// IndexColumns is matched as a single compound value, not as a sequence.
            /// </summary>
            private IMatcher IndexColumnsPropMatcher;

            public TdByMultipleColumnsMatcher(IMatcher IndexColumnsPropMatcher)
            {
                this.IndexColumnsPropMatcher = IndexColumnsPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a TdByMultipleColumns whose IndexColumns compound matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdByMultipleColumns c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = IndexColumnsPropMatcher.MatchCompound(c_.IndexColumns);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Each IndexColumns binding set, started from currBs, is yielded in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdByMultipleColumns c_)
                {
                    foreach(var m_r in IndexColumnsPropMatcher.MultiMatchCompound(c_.IndexColumns, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        yield return prevBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdByMultipleColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexColumns` :");
                this.IndexColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdCaseN compound node
        /// </summary>
        public class TdCaseNMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ConditionalExpressions is a list of SqlExpr matched as a sequence. NoCaseUnknown is
            /// optional, and its value is matched as a compound.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ConditionalExpressionsPropMatcher;
            private OptionMatcher NoCaseUnknownPropMatcher;

            public TdCaseNMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ConditionalExpressionsPropMatcher, OptionMatcher NoCaseUnknownPropMatcher)
            {
                this.ConditionalExpressionsPropMatcher = ConditionalExpressionsPropMatcher;
                this.NoCaseUnknownPropMatcher = NoCaseUnknownPropMatcher;
            }

            /// <summary>
            /// The sequence is checked first. The optional NoCaseUnknown then follows the same
            /// three presence cases as in TdAutoCompressMatcher, so a present value against an
            /// unspecified option fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdCaseN c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = ConditionalExpressionsPropMatcher.Match(0, c_.ConditionalExpressions);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    if (c_.NoCaseUnknown.HasValue && NoCaseUnknownPropMatcher.Specified)
                    {
                        auxMatchRes = NoCaseUnknownPropMatcher.Matcher.MatchCompound(c_.NoCaseUnknown.Value);
                    }
                    else if ((!c_.NoCaseUnknown.HasValue) && !NoCaseUnknownPropMatcher.Specified)
                    {
                        auxMatchRes = new MatchResult(true);
                    }
                    else
                    {
                        auxMatchRes = MatchResult.Fail;
                    }
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// For each binding set from the sequence, NoCaseUnknown is matched starting from it,
            /// and every resulting set is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdCaseN c_)
                {
                    foreach(var m_r in ConditionalExpressionsPropMatcher.MultiMatch(0, c_.ConditionalExpressions, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        IEnumerable<IMatchResult> matchResult;
                        if (c_.NoCaseUnknown.HasValue && NoCaseUnknownPropMatcher.Specified)
                        {
                            matchResult = NoCaseUnknownPropMatcher.Matcher.MultiMatchCompound(c_.NoCaseUnknown.Value, prevBs, ctxt);
                        }
                        else if ((!c_.NoCaseUnknown.HasValue) && !NoCaseUnknownPropMatcher.Specified)
                        {
                            // Both absent: the sequence's binding set passes through once,
                            // unchanged.
                            matchResult = MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                        {
                            // The presence check depends only on the node and the option matcher,
                            // not on bindings. A mismatch is therefore found on the first sequence
                            // result, and the break ends the enumeration with nothing yielded.
                            break;
                        }
                        foreach(var m_r2 in matchResult)
                        {
                            prevBs = m_r2;
                            yield return prevBs;
                        }
                    }
                }
            }

            /// <summary>
            /// The clause order matches Match: ConditionalExpressions first, then NoCaseUnknown,
            /// joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCaseN _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionalExpressions` :");
                this.ConditionalExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NoCaseUnknown` :");
                this.NoCaseUnknownPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdCastTargetType compound node
        /// </summary>
        public class TdCastTargetTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// TypeTarget is matched as a compound, and ColumnAttributes as a sequence of
            /// ISqlColumnDefinitionOption.
            /// </summary>
            private IMatcher TypeTargetPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnAttributesPropMatcher;

            public TdCastTargetTypeMatcher(IMatcher TypeTargetPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnAttributesPropMatcher)
            {
                this.TypeTargetPropMatcher = TypeTargetPropMatcher;
                this.ColumnAttributesPropMatcher = ColumnAttributesPropMatcher;
            }

            /// <summary>
            /// TypeTarget must match before ColumnAttributes is tried. The sequence matcher
            /// receives the whole list with 0 as its first argument.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                if(compound is TdCastTargetType c_)
                {
                    IMatchResult auxMatchRes;
                    var result = new MatchResult(true);
                    auxMatchRes = TypeTargetPropMatcher.MatchCompound(c_.TypeTarget);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    auxMatchRes = ColumnAttributesPropMatcher.Match(0, c_.ColumnAttributes);
                    if(!auxMatchRes.Success)
                    {
                        return auxMatchRes;
                    }
                    result = result.Combine(auxMatchRes);
                    return result;

                }
                return MatchResult.Fail;

            }

            /// <summary>
            /// Every ColumnAttributes result is derived from one TypeTarget binding set, so the
            /// results come out grouped by TypeTarget match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prevBs = currBs;
                if(compound is TdCastTargetType c_)
                {
                    foreach(var m_r in TypeTargetPropMatcher.MultiMatchCompound(c_.TypeTarget, prevBs, ctxt))
                    {
                        prevBs = m_r;
                        foreach(var m_r2 in ColumnAttributesPropMatcher.MultiMatch(0, c_.ColumnAttributes, prevBs, ctxt))
                        {
                            prevBs = m_r2;
                            yield return prevBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the TypeTarget clause, then the ColumnAttributes clause, separated by
            /// "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCastTargetType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeTarget` :");
                this.TypeTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnAttributes` :");
                this.ColumnAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Represents a matcher for the TdCharacterStringLiteral compound node
        /// </summary>
        public partial class TdCharacterStringLiteralMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// CharacterSet is optional, so its presence must agree with the option's Specified
            /// flag, as with the other OptionMatcher fields.
            /// </summary>
            private OptionMatcher CharacterSetPropMatcher;
            private IMatcher LiteralPropMatcher;

            /// <summary>
            /// Stores the character-set option matcher and the literal matcher.
            /// </summary>
            public TdCharacterStringLiteralMatcher(OptionMatcher CharacterSetPropMatcher, IMatcher LiteralPropMatcher)
            {
                this.CharacterSetPropMatcher = CharacterSetPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
        }
    }
}
