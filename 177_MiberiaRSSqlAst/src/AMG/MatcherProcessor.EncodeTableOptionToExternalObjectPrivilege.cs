/*
 * Nested matchers test whether an AST compound is one particular node type and, where the node has
 * properties, pass each property to a child matcher given through the constructor. Match gives one
 * result: it returns the first failing child result unchanged, or else all child results combined
 * in property order. MultiMatchCompound lazily yields every binding state reachable from the
 * incoming one, feeding each property's results into the next property's matcher through nested
 * loops. GenerateMatchinePattern writes the same structure as pattern text, and each child matcher
 * writes its own part in place. Optional properties go through OptionMatcher and a two-way
 * property through ChoiceMatcher, and each checks presence or kind first.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    // Corresponds to rule: RSTrailingTableConstraint
    // matches: RSTrailingTableConstraint
    public partial class RSTrailingTableConstraintMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Yields nothing when the node is not an RSTrailingTableConstraint, null included, so a
        /// wrong type leaves the sequence empty instead of producing a failure result. Otherwise
        /// every binding state that ConstraintPropMatcher produces from the incoming state is
        /// passed on unchanged.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSTrailingTableConstraint)
            {
                var tShape = (RSTrailingTableConstraint)compound;

                // This is an iterator, so the constraint matcher runs only as the caller
                // enumerates, and each of its results is yielded before the next one is requested.
                foreach (var mR0 in ConstraintPropMatcher.MultiMatchCompound(tShape.Constraint, current, ctxt))
                {
                    current = mR0;
                    yield return current;
                }
            }

        }

        /// <summary>
        /// Writes the node type, the placeholder _ and one property clause. For a constraint
        /// pattern C the text is (RSTrailingTableConstraint _: ((@`_.Constraint` :C))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSTrailingTableConstraint _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.Constraint`");
            builder.Append(" :");
            // The child appends its own pattern text here, between ' :' and the closing brackets.
            // The three parentheses appended after it balance the three opened above.
            this.ConstraintPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }



    // Corresponds to rule: RSEncodeTableOptionEnd
    // matches: RSEncodeTableOption
    public class RSEncodeTableOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Holds no child matchers, because only the node type is checked and none of its contents.
        /// </summary>
        public RSEncodeTableOptionMatcher()
        {
        }

        /// <summary>
        /// Type test only. Any RSEncodeTableOption succeeds with a fresh successful result, and any
        /// other value, null included, gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSEncodeTableOption)
            {
                var tShape = (RSEncodeTableOption)compound;

                return new MatchResult(true);
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the incoming binding state once and unchanged for an RSEncodeTableOption, and
        /// nothing otherwise. It never adds bindings and never branches.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSEncodeTableOption)
            {
                var tShape = (RSEncodeTableOption)compound;

                yield return current;
            }

        }

        /// <summary>
        /// With no properties, the pattern is just (RSEncodeTableOption _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSEncodeTableOption _");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSUserPasswordOption
    // matches: RSUserPasswordOption
    public class RSUserPasswordOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Carries both the kind the two-way property must have and the matcher to apply to the
        /// chosen branch.
        /// </summary>
        private ChoiceMatcher DisableOrLiteralPropMatcher;

        public RSUserPasswordOptionMatcher(ChoiceMatcher DisableOrLiteralPropMatcher)
        {
            this.DisableOrLiteralPropMatcher = DisableOrLiteralPropMatcher;
        }

        /// <summary>
        /// Succeeds only if the node is an RSUserPasswordOption, its DisableOrLiteral kind equals
        /// the matcher's kind, and the inner matcher accepts the value stored under that kind.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSUserPasswordOption)
            {
                var tShape = (RSUserPasswordOption)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                // The kinds must agree before any inner matching. If the node holds kind 2 but the
                // matcher expects kind 1, the result is Fail and the inner matcher is never
                // called.
                if (tShape.DisableOrLiteral.Kind == DisableOrLiteralPropMatcher.Kind)
                {
                    // Kind 1 keeps its value in Value1, which is matched as an atom. Kind 2 keeps
                    // it in Value2, which is matched as a compound. The one Matcher receives
                    // either shape, chosen by kind.
                    if (tShape.DisableOrLiteral.Kind == 1)
                    {
                        innerMatch = DisableOrLiteralPropMatcher.Matcher.MatchAtom(tShape.DisableOrLiteral.Value1);
                    }
                    else if (tShape.DisableOrLiteral.Kind == 2)
                    {
                        innerMatch = DisableOrLiteralPropMatcher.Matcher.MatchCompound(tShape.DisableOrLiteral.Value2);
                    }
                    else
                    {
                        // Any kind other than 1 or 2 fails, even when the node's kind and the
                        // matcher's kind are equal.
                        innerMatch = MatchResult.Fail;
                    }

                }
                else
                {
                    innerMatch = MatchResult.Fail;
                }
                // A failed inner result is returned as is, so the caller sees the child's own
                // failure instead of a fresh Fail.
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Streaming form of Match. A kind mismatch or an unknown kind yields nothing. A match on
        /// kind 1 or 2 passes on every state the inner matcher produces from the incoming one.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSUserPasswordOption)
            {
                var tShape = (RSUserPasswordOption)compound;

                if (tShape.DisableOrLiteral.Kind == DisableOrLiteralPropMatcher.Kind)
                {
                    IEnumerable<IMatchResult> innerMatchings;
                    if (tShape.DisableOrLiteral.Kind == 1)
                    {
                        innerMatchings = DisableOrLiteralPropMatcher.Matcher.MultiMatchAtom(tShape.DisableOrLiteral.Value1, current, ctxt);
                    }
                    else if (tShape.DisableOrLiteral.Kind == 2)
                    {
                        innerMatchings = DisableOrLiteralPropMatcher.Matcher.MultiMatchCompound(tShape.DisableOrLiteral.Value2, current, ctxt);
                    }
                    else
                    {
                        // yield break ends the sequence with no results, which is the streaming
                        // counterpart of returning Fail.
                        yield break;
                    }

                    foreach (var mR0 in innerMatchings)
                    {
                        current = mR0;
                        yield return current;
                    }

                }

            }

        }

        /// <summary>
        /// For a choice pattern P the output is (RSUserPasswordOption _: ((@`_.DisableOrLiteral`
        /// :P))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSUserPasswordOption _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.DisableOrLiteral`");
            builder.Append(" :");
            this.DisableOrLiteralPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSViewWithEnd
    // matches: RSViewWith
    public class RSViewWithMatcher : BaseTypeMatcher
    {
        public RSViewWithMatcher()
        {
        }

        /// <summary>
        /// Type-only test. An RSViewWith succeeds no matter what it contains, and anything else
        /// fails.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSViewWith)
            {
                var tShape = (RSViewWith)compound;

                return new MatchResult(true);
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// One unchanged state for an RSViewWith, and an empty sequence for anything else.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSViewWith)
            {
                var tShape = (RSViewWith)compound;

                yield return current;
            }

        }

        /// <summary>
        /// Pattern is (RSViewWith _), with no property clauses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSViewWith _");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSAccountPrivilege
    // matches: RSAccountPrivilege
    public class RSAccountPrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Optional-property matchers. Specified tells whether the pattern requires the property to
        /// be present, and Matcher is applied only when it is.
        /// </summary>
        private OptionMatcher ToPropMatcher;
        /// <summary>
        /// Required property, so Expr is checked on every RSAccountPrivilege.
        /// </summary>
        private IMatcher ExprPropMatcher;
        private OptionMatcher ViaCatalogOptionPropMatcher;

        public RSAccountPrivilegeMatcher(OptionMatcher ToPropMatcher, IMatcher ExprPropMatcher, OptionMatcher ViaCatalogOptionPropMatcher)
        {
            this.ToPropMatcher = ToPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
            this.ViaCatalogOptionPropMatcher = ViaCatalogOptionPropMatcher;
        }

        /// <summary>
        /// Checks To, then Expr, then ViaCatalogOption, and stops at the first failure. The
        /// returned result holds every child's combined result only when all three succeed.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSAccountPrivilege)
            {
                var tShape = (RSAccountPrivilege)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                // Presence must agree with the pattern. A present value with a specified matcher
                // runs the atom matcher, and both absent counts as success. Present but
                // unspecified, or absent but specified, fails.
                if (tShape.To.HasValue && ToPropMatcher.Specified)
                {
                    innerMatch = ToPropMatcher.Matcher.MatchAtom(tShape.To.Value);
                }
                else if (!tShape.To.HasValue && !ToPropMatcher.Specified)
                {
                    innerMatch = new MatchResult(true);
                }
                else
                {
                    innerMatch = MatchResult.Fail;
                }
                // On a presence mismatch this returns MatchResult.Fail before Expr is examined.
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                // Expr is not optional, so its compound matcher runs on the value unconditionally.
                innerMatch = (ExprPropMatcher.MatchCompound(tShape.Expr));
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                // Same presence rule as To, except that the present value is matched as a
                // compound, not an atom.
                if (tShape.ViaCatalogOption.HasValue && ViaCatalogOptionPropMatcher.Specified)
                {
                    innerMatch = ViaCatalogOptionPropMatcher.Matcher.MatchCompound(tShape.ViaCatalogOption.Value);
                }
                else if (!tShape.ViaCatalogOption.HasValue && !ViaCatalogOptionPropMatcher.Specified)
                {
                    innerMatch = new MatchResult(true);
                }
                else
                {
                    innerMatch = MatchResult.Fail;
                }
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Produces every combination of the three properties' results. For each To state it takes
        /// every Expr state built from it, and for each of those every ViaCatalogOption state.
        /// Example: 2 To states, each giving 3 Expr states, each giving 1 ViaCatalogOption state,
        /// yields 6 results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSAccountPrivilege)
            {
                var tShape = (RSAccountPrivilege)compound;

                IEnumerable<IMatchResult> innerMatching;
                if (tShape.To.HasValue && ToPropMatcher.Specified)
                {
                    innerMatching = ToPropMatcher.Matcher.MultiMatchAtom(tShape.To.Value, current, ctxt);
                }
                else if (!tShape.To.HasValue && !ToPropMatcher.Specified)
                {
                    // Wrapping the unchanged state in a one-element sequence lets the absent case
                    // go through the same loop as the present one.
                    innerMatching = MatchResult.SingleElementSequence(current);
                }
                else
                {
                    // A presence mismatch on To yields no results at all.
                    yield break;
                }

                foreach (var mR0 in innerMatching)
                {
                    // Setting current from the outer loop variable starts each Expr match from
                    // this To state, not from whatever an earlier branch left in current.
                    current = mR0;

                    // Expr is matched from the state chosen by the outer loop, so its results
                    // build on that To state's bindings.
                    foreach (var mR1 in (ExprPropMatcher.MultiMatchCompound(tShape.Expr, current, ctxt)))
                    {
                        // Reassigning current here restarts each ViaCatalogOption match from this
                        // Expr state, even after the inner loop below overwrote current with an
                        // earlier branch's result.
                        current = mR1;

                            IEnumerable<IMatchResult> innerMatchings;
                            // This presence test does not depend on the loop variables, so it
                            // gives the same outcome on every pass.
                            if (tShape.ViaCatalogOption.HasValue && ViaCatalogOptionPropMatcher.Specified)
                            {
                                innerMatchings = ViaCatalogOptionPropMatcher.Matcher.MultiMatchCompound(tShape.ViaCatalogOption.Value, current, ctxt);
                            }
                            else if (!tShape.ViaCatalogOption.HasValue && !ViaCatalogOptionPropMatcher.Specified)
                            {
                                innerMatchings = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // Because it sits inside the loops, yield break ends the whole
                                // enumeration, not just the current branch. The test above gives
                                // the same outcome on every pass, so it fires on the first pass,
                                // before anything is yielded.
                                yield break;
                            }

                            foreach (var mR2 in innerMatchings)
                            {
                                current = mR2;

                                yield return current;
                            }

                    }
                }
            }

        }

        /// <summary>
        /// Clauses are joined with &amp;. For child patterns T, E and V the text is
        /// (RSAccountPrivilege _: ((@`_.To` :T)&amp;(@`_.Expr` :E)&amp;(@`_.ViaCatalogOption`
        /// :V))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSAccountPrivilege _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.To`");
            builder.Append(" :");
            this.ToPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr`");
            builder.Append(" :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ViaCatalogOption`");
            builder.Append(" :");
            this.ViaCatalogOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSNamespacePrivilege
    // matches: RSNamespacePrivilege
    public class RSNamespacePrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Optional To, matched as an atom when present. It follows the same presence rule as in
        /// the account privilege matcher.
        /// </summary>
        private OptionMatcher ToPropMatcher;
        private IMatcher ExprPropMatcher;

        public RSNamespacePrivilegeMatcher(OptionMatcher ToPropMatcher, IMatcher ExprPropMatcher)
        {
            this.ToPropMatcher = ToPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// Checks To and then Expr. A To presence mismatch returns Fail before Expr is looked at,
        /// and a failing Expr returns its own result unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSNamespacePrivilege)
            {
                var tShape = (RSNamespacePrivilege)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                if (tShape.To.HasValue && ToPropMatcher.Specified)
                {
                    innerMatch = ToPropMatcher.Matcher.MatchAtom(tShape.To.Value);
                }
                else if (!tShape.To.HasValue && !ToPropMatcher.Specified)
                {
                    innerMatch = new MatchResult(true);
                }
                else
                {
                    innerMatch = MatchResult.Fail;
                }
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                innerMatch = (ExprPropMatcher.MatchCompound(tShape.Expr));
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one result for each pair of a To state and an Expr state derived from it. If the
        /// To matcher yields nothing, Expr is never tried.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSNamespacePrivilege)
            {
                var tShape = (RSNamespacePrivilege)compound;

                IEnumerable<IMatchResult> innerMatching;
                if (tShape.To.HasValue && ToPropMatcher.Specified)
                {
                    innerMatching = ToPropMatcher.Matcher.MultiMatchAtom(tShape.To.Value, current, ctxt);
                }
                else if (!tShape.To.HasValue && !ToPropMatcher.Specified)
                {
                    innerMatching = MatchResult.SingleElementSequence(current);
                }
                else
                {
                    // Presence disagreement on To gives an empty sequence.
                    yield break;
                }

                foreach (var mR0 in innerMatching)
                {
                    current = mR0;

                    foreach (var mR1 in (ExprPropMatcher.MultiMatchCompound(tShape.Expr, current, ctxt)))
                    {
                        current = mR1;

                        yield return current;
                    }
                }
            }

        }

        /// <summary>
        /// Gives (RSNamespacePrivilege _: ((@`_.To` :T)&amp;(@`_.Expr` :E))) for child patterns T
        /// and E.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSNamespacePrivilege _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.To`");
            builder.Append(" :");
            this.ToPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr`");
            builder.Append(" :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSRLSPolicyClause
    // matches: RSRLSPolicyClause
    public class RSRLSPolicyClauseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// NameList is a required compound property, so no presence check applies to it.
        /// </summary>
        private IMatcher NameListPropMatcher;

        public RSRLSPolicyClauseMatcher(IMatcher NameListPropMatcher)
        {
            this.NameListPropMatcher = NameListPropMatcher;
        }

        /// <summary>
        /// Succeeds only when the node is an RSRLSPolicyClause and its NameList matches. A failure
        /// from the name-list matcher is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSRLSPolicyClause)
            {
                var tShape = (RSRLSPolicyClause)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                innerMatch = (NameListPropMatcher.MatchCompound(tShape.NameList));
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Streams the name-list matcher's states starting from the incoming state, yielding each
        /// as soon as it is produced.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSRLSPolicyClause)
            {
                var tShape = (RSRLSPolicyClause)compound;

                foreach (var mR0 in NameListPropMatcher.MultiMatchCompound(tShape.NameList, current, ctxt))
                {
                    current = mR0;
                    yield return current;
                }

            }

        }

        /// <summary>
        /// Gives (RSRLSPolicyClause _: ((@`_.NameList` :N))) for a name-list pattern N.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSRLSPolicyClause _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.NameList`");
            builder.Append(" :");
            this.NameListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSViaCatalogOptionEnd
    // matches: RSViaCatalogOption
    public class RSViaCatalogOptionMatcher : BaseTypeMatcher
    {
        public RSViaCatalogOptionMatcher()
        {
        }

        /// <summary>
        /// Type-only test. An RSViaCatalogOption carries nothing that this matcher inspects.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSViaCatalogOption)
            {
                var tShape = (RSViaCatalogOption)compound;

                return new MatchResult(true);
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// One unchanged state for the right type, none otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSViaCatalogOption)
            {
                var tShape = (RSViaCatalogOption)compound;

                yield return current;
            }

        }

        /// <summary>
        /// Pattern is (RSViaCatalogOption _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSViaCatalogOption _");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSExternalFunctionForPrivilege
    // matches: RSExternalFunctionForPrivilege
    public class RSExternalFunctionForPrivilegeMatcher : BaseTypeMatcher
    {
        public RSExternalFunctionForPrivilegeMatcher()
        {
        }

        /// <summary>
        /// Type-only test. Any RSExternalFunctionForPrivilege succeeds, and other values, null
        /// included, fail.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSExternalFunctionForPrivilege)
            {
                var tShape = (RSExternalFunctionForPrivilege)compound;

                return new MatchResult(true);
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Adds no bindings. It passes the incoming state through once when the type matches.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSExternalFunctionForPrivilege)
            {
                var tShape = (RSExternalFunctionForPrivilege)compound;

                yield return current;
            }

        }

        /// <summary>
        /// Pattern is (RSExternalFunctionForPrivilege _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSExternalFunctionForPrivilege _");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSKeywordForPrivilege
    // matches: RSKeywordForPrivilege
    public class RSKeywordForPrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Keyword is an atom property, so it uses MatchAtom and MultiMatchAtom rather than the
        /// compound forms.
        /// </summary>
        private IMatcher KeywordPropMatcher;

        public RSKeywordForPrivilegeMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }

        /// <summary>
        /// Succeeds when the node is an RSKeywordForPrivilege and its Keyword atom matches. Any
        /// child failure is returned as is.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSKeywordForPrivilege)
            {
                var tShape = (RSKeywordForPrivilege)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                innerMatch = KeywordPropMatcher.MatchAtom(tShape.Keyword);
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Each state the keyword matcher yields from the incoming state is yielded in turn.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSKeywordForPrivilege)
            {
                var tShape = (RSKeywordForPrivilege)compound;

                foreach (var mR0 in KeywordPropMatcher.MultiMatchAtom(tShape.Keyword, current, ctxt))
                {
                    current = mR0;
                    yield return current;
                }

            }

        }

        /// <summary>
        /// Gives (RSKeywordForPrivilege _: ((@`_.Keyword` :K))) for a keyword pattern K.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSKeywordForPrivilege _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.Keyword`");
            builder.Append(" :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSForPrivilegeClause
    // matches: RSForPrivilegeClause
    public class RSForPrivilegeClauseMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// A sequence matcher over the node's list of IRSForPrivilege items, not a single-value
        /// matcher.
        /// </summary>
        private ISeqMatcher<IRSForPrivilege> PrivilegesPropMatcher;

        public RSForPrivilegeClauseMatcher(ISeqMatcher<IRSForPrivilege> PrivilegesPropMatcher)
        {
            this.PrivilegesPropMatcher = PrivilegesPropMatcher;
        }

        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSForPrivilegeClause)
            {
                var tShape = (RSForPrivilegeClause)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                // Index 0 starts matching at the first element of Privileges. How far the list is
                // consumed from there is decided by the sequence matcher.
                innerMatch = PrivilegesPropMatcher.Match(0, tShape.Privileges);
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSForPrivilegeClause)
            {
                var tShape = (RSForPrivilegeClause)compound;

                // Uses the same start index as Match and begins from the incoming state, so each
                // way the list can match becomes a separate result.
                foreach (var mR0 in PrivilegesPropMatcher.MultiMatch(0, tShape.Privileges, current, ctxt))
                {
                    current = mR0;
                    yield return current;
                }

            }

        }

        /// <summary>
        /// Gives (RSForPrivilegeClause _: ((@`_.Privileges` :S))), where S is the sequence
        /// matcher's own pattern text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSForPrivilegeClause _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.Privileges`");
            builder.Append(" :");
            this.PrivilegesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSAllOrDefaultPrivilege
    // matches: RSAllOrDefaultPrivilege
    public class RSAllOrDefaultPrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// AllOrDefault is an atom property.
        /// </summary>
        private IMatcher AllOrDefaultPropMatcher;

        public RSAllOrDefaultPrivilegeMatcher(IMatcher AllOrDefaultPropMatcher)
        {
            this.AllOrDefaultPropMatcher = AllOrDefaultPropMatcher;
        }

        /// <summary>
        /// Succeeds when the node is an RSAllOrDefaultPrivilege and its AllOrDefault atom matches.
        /// A failing child result is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound? compound)
        {
            if (compound is RSAllOrDefaultPrivilege)
            {
                var tShape = (RSAllOrDefaultPrivilege)compound;

                var res = new MatchResult(true);

                IMatchResult innerMatch;
                innerMatch = AllOrDefaultPropMatcher.MatchAtom(tShape.AllOrDefault);
                if (!innerMatch.Success) return innerMatch;
                res = res.Combine(innerMatch);

                return res;
            }            
            return MatchResult.Fail;
        }

        /// <summary>
        /// Streams the atom matcher's states from the incoming state, and yields nothing for any
        /// other node type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound? compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var current = currBs;

            if (compound is RSAllOrDefaultPrivilege)
            {
                var tShape = (RSAllOrDefaultPrivilege)compound;

                foreach (var mR0 in AllOrDefaultPropMatcher.MultiMatchAtom(tShape.AllOrDefault, current, ctxt))
                {
                    current = mR0;
                    yield return current;
                }

            }

        }

        /// <summary>
        /// Gives (RSAllOrDefaultPrivilege _: ((@`_.AllOrDefault` :A))) for an atom pattern A.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("RSAllOrDefaultPrivilege _");
            builder.Append(": (");    
            builder.Append("(");
            builder.Append("@`_.AllOrDefault`");
            builder.Append(" :");
            this.AllOrDefaultPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    // Corresponds to rule: RSExternalObjectPrivilege
    // matches: RSExternalObjectPrivilege
    public partial class RSExternalObjectPrivilegeMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Child matcher for the TableOrSchema property, set once by the constructor.
        /// </summary>
        private IMatcher TableOrSchemaPropMatcher;

        /// <summary>
        /// Takes the property matcher from the caller, as the other matchers here do.
        /// </summary>
        public RSExternalObjectPrivilegeMatcher(IMatcher TableOrSchemaPropMatcher)
        {
            this.TableOrSchemaPropMatcher = TableOrSchemaPropMatcher;
        }
    }

}
