/*
 * Pattern matchers for several Oracle SQL syntax-tree node kinds, one matcher class per node kind,
 * each holding sub-matchers for that node's properties. Match checks the node's runtime type, then
 * tests each property in declaration order, returning the first failing property result as is or
 * else all property results combined onto an initial success. MultiMatchCompound instead threads a
 * running binding result through the property sub-matchers with nested enumerations, yielding one
 * result for every combination the sub-matchers accept. GenerateMatchinePattern writes a textual
 * pattern for the node kind by wrapping each sub-matcher's own pattern text in a type clause.
 * Choice properties must agree with their ChoiceMatcher's Kind, and optional properties must agree
 * with their OptionMatcher's Specified flag.
 */
#pragma warning disable 1591

namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using AST = Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraAllowDisallowNonSchemaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Succeeds only when the node is an OraAllowDisallowNonSchema and its AllowOrDisallow
            /// atom is accepted by the property matcher; the result is that property's result
            /// combined onto a fresh success, so what the property result carries is kept.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type, including null, fails at once without consulting the
                // property matcher.
                if (!(compound is OraAllowDisallowNonSchema))
                    return MatchResult.Fail;
                OraAllowDisallowNonSchema __tmpCompound__ = (OraAllowDisallowNonSchema)compound;
                // Starting from a plain success gives Combine a successful starting point to which
                // each property result is added in turn.
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = AllowOrDisallowPropMatcher.MatchAtom(__tmpCompound__.AllowOrDisallow);
                // A failing property result is returned unchanged rather than MatchResult.Fail, so
                // whatever the sub-matcher put in it reaches the caller.
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            /// <summary>
            /// Enumerates the ways the AllowOrDisallow atom can match given the bindings already in
            /// currBs; each yielded result is one alternative passed back from the property
            /// matcher, and a node of the wrong type yields nothing, which callers see as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraAllowDisallowNonSchema))
                    yield break;
                OraAllowDisallowNonSchema __tmpCompound__ = (OraAllowDisallowNonSchema)compound;
                // accum is handed to the property matcher so it works from what earlier matching
                // has already bound, rather than from an empty result.
                IMatchResult accum = currBs;
                foreach (IMatchResult __propMatches__ in AllowOrDisallowPropMatcher.MultiMatchAtom(__tmpCompound__.AllowOrDisallow, accum, ctxt))
                {
                    accum = __propMatches__;
                    yield return accum;
                }
            }

            /// <summary>
            /// Writes the pattern as nested parentheses: the node type with a placeholder name,
            /// then one property clause tagged @`_.AllowOrDisallow` followed by the sub-matcher's
            /// own pattern; with a sub-pattern P the text is (OraAllowDisallowNonSchema _:
            /// ((@`_.AllowOrDisallow` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAllowDisallowNonSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllowOrDisallow` :");
                this.AllowOrDisallowPropMatcher.GenerateMatchinePattern(builder);
                // The three closing parentheses balance the three opened above; dropping one would
                // misnest the text of any pattern that embeds this one.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraBequeath node through its single User property, which is matched as an
        /// atom.
        /// </summary>
        public class OraBequeathMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for User, set by the constructor and used by Match, MultiMatchCompound
            /// and GenerateMatchinePattern alike.
            /// </summary>
            IMatcher UserPropMatcher;
            
            public OraBequeathMatcher(IMatcher UserPropMatcher)
            {
                this.UserPropMatcher = UserPropMatcher;
            }

            /// <summary>
            /// Same shape as the other single-property Match methods: type check, one property
            /// test, then the property result combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraBequeath))
                    return MatchResult.Fail;
                OraBequeath __tmpCompound__ = (OraBequeath)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = UserPropMatcher.MatchAtom(__tmpCompound__.User);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraBequeath))
                    yield break;
                OraBequeath __tmpCompound__ = (OraBequeath)compound;
                IMatchResult accum = currBs;
                // Each alternative the User matcher produces from the incoming bindings is yielded
                // directly, because User is the only property and nothing follows to narrow it.
                foreach (IMatchResult __propMatches__ in UserPropMatcher.MultiMatchAtom(__tmpCompound__.User, accum, ctxt))
                {
                    accum = __propMatches__;
                    yield return accum;
                }
            }

            /// <summary>
            /// Same layout as the other single-property patterns; only the type name and the
            /// @`_.User` tag differ, giving (OraBequeath _: ((@`_.User` :P))) for a sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraBequeath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.User` :");
                this.UserPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraEditionOption node whose EditionOption property is a two-way choice: Kind
        /// 1 holds an atom in Value1 and Kind 2 holds a compound in Value2.
        /// </summary>
        public class OraEditionOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher fixes which alternative is wanted through its Kind and supplies
            /// one Matcher for that alternative's value.
            /// </summary>
            ChoiceMatcher EditionOptionPropMatcher;
            
            public OraEditionOptionMatcher(ChoiceMatcher EditionOptionPropMatcher)
            {
                this.EditionOptionPropMatcher = EditionOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraEditionOption))
                    return MatchResult.Fail;
                OraEditionOption __tmpCompound__ = (OraEditionOption)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                // The node's choice must be the same alternative the ChoiceMatcher was built for;
                // for example a node of Kind 2 against a matcher of Kind 1 fails here without
                // looking at either value.
                if (__tmpCompound__.EditionOption.Kind == EditionOptionPropMatcher.Kind)
                {
                    // Kind 1 values are atoms and Kind 2 values are compounds, so the same Matcher
                    // is called through MatchAtom or MatchCompound to suit; any other Kind number
                    // fails.
                    if (__tmpCompound__.EditionOption.Kind == 1)
                        __propMatch__ = EditionOptionPropMatcher.Matcher.MatchAtom(__tmpCompound__.EditionOption.Value1);
                    else if (__tmpCompound__.EditionOption.Kind == 2)
                        __propMatch__ = EditionOptionPropMatcher.Matcher.MatchCompound(__tmpCompound__.EditionOption.Value2);
                    else
                        __propMatch__ = MatchResult.Fail;
                }
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraEditionOption))
                    yield break;
                OraEditionOption __tmpCompound__ = (OraEditionOption)compound;
                IMatchResult accum = currBs;
                // When the kinds differ the loop below is skipped and nothing is yielded, which is
                // how a choice mismatch shows up in multi-matching.
                if (__tmpCompound__.EditionOption.Kind == EditionOptionPropMatcher.Kind)
                {
                    // Starts empty so that only a recognised Kind supplies alternatives; an
                    // unrecognised Kind leaves through the yield break below instead.
                    IEnumerable<IMatchResult> __matches__ = MatchResult.EmptyEnumerable;
                    if (__tmpCompound__.EditionOption.Kind == 1)
                        __matches__ = EditionOptionPropMatcher.Matcher.MultiMatchAtom(__tmpCompound__.EditionOption.Value1, accum, ctxt);
                    else if (__tmpCompound__.EditionOption.Kind == 2)
                        __matches__ = EditionOptionPropMatcher.Matcher.MultiMatchCompound(__tmpCompound__.EditionOption.Value2, accum, ctxt);
                    else
                        yield break;
                    foreach (IMatchResult __propMatches__ in __matches__)
                    {
                        accum = __propMatches__;
                        // Each alternative from the chosen value's matcher is yielded as is, since
                        // there is no later property to check.
                        yield return accum;
                    }
                }
            }

            /// <summary>
            /// The ChoiceMatcher writes its own pattern text after the @`_.EditionOption` tag; this
            /// method only supplies the surrounding type clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEditionOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EditionOption` :");
                this.EditionOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraObjectViewClause by checking, in order, the compound TypeName, the two-way
        /// ObjViewClauseOptions choice whose alternatives are both compounds, and the optional
        /// ObjViewClauseConstraintOptions; the first failing property ends the match.
        /// </summary>
        public class OraObjectViewClauseMatcher : BaseTypeMatcher
        {
            IMatcher TypeNamePropMatcher;
            /// <summary>
            /// Must carry the same Kind as the node's ObjViewClauseOptions, as for the other choice
            /// properties.
            /// </summary>
            ChoiceMatcher ObjViewClauseOptionsPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects a constraint-options value at all; its
            /// Matcher is used only when both pattern and node have one.
            /// </summary>
            OptionMatcher ObjViewClauseConstraintOptionsPropMatcher;
            
            public OraObjectViewClauseMatcher(IMatcher TypeNamePropMatcher, ChoiceMatcher ObjViewClauseOptionsPropMatcher, OptionMatcher ObjViewClauseConstraintOptionsPropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
                this.ObjViewClauseOptionsPropMatcher = ObjViewClauseOptionsPropMatcher;
                this.ObjViewClauseConstraintOptionsPropMatcher = ObjViewClauseConstraintOptionsPropMatcher;
            }

            /// <summary>
            /// Each property test either returns its failing result at once or combines its success
            /// into __accumulatedMatch__, so a successful result holds all three property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraObjectViewClause))
                    return MatchResult.Fail;
                OraObjectViewClause __tmpCompound__ = (OraObjectViewClause)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = TypeNamePropMatcher.MatchCompound(__tmpCompound__.TypeName);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                // Both alternatives hold compounds, so Kind 1 and Kind 2 differ only in which
                // value, Value1 or Value2, is handed to the Matcher.
                if (__tmpCompound__.ObjViewClauseOptions.Kind == ObjViewClauseOptionsPropMatcher.Kind)
                {
                    if (__tmpCompound__.ObjViewClauseOptions.Kind == 1)
                        __propMatch__ = ObjViewClauseOptionsPropMatcher.Matcher.MatchCompound(__tmpCompound__.ObjViewClauseOptions.Value1);
                    else if (__tmpCompound__.ObjViewClauseOptions.Kind == 2)
                        __propMatch__ = ObjViewClauseOptionsPropMatcher.Matcher.MatchCompound(__tmpCompound__.ObjViewClauseOptions.Value2);
                    else
                        __propMatch__ = MatchResult.Fail;
                }
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                // Optional property rule: if the node has a value and the pattern specifies one,
                // the value is matched; if neither has one, plain success; if only one side has
                // one, failure. So a pattern with Specified false rejects a node that does carry
                // constraint options.
                if( __tmpCompound__.ObjViewClauseConstraintOptions.HasValue && ObjViewClauseConstraintOptionsPropMatcher.Specified)
                     __propMatch__ = this.ObjViewClauseConstraintOptionsPropMatcher.Matcher.MatchCompound(__tmpCompound__.ObjViewClauseConstraintOptions.Value);
                else if( __tmpCompound__.ObjViewClauseConstraintOptions.HasValue==false && !ObjViewClauseConstraintOptionsPropMatcher.Specified)
                __propMatch__ = new MatchResult(true);
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            /// <summary>
            /// Nested loops give a depth-first search: for each TypeName alternative the options
            /// choice is tried, and for each of those the constraint options, so the yielded
            /// results are every combination the three sub-matchers accept, grouped by TypeName
            /// alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraObjectViewClause))
                    yield break;
                OraObjectViewClause __tmpCompound__ = (OraObjectViewClause)compound;
                IMatchResult accum = currBs;
                foreach (IMatchResult __propMatches__ in TypeNamePropMatcher.MultiMatchCompound(__tmpCompound__.TypeName, accum, ctxt))
                {
                    // Resetting accum from the loop variable on each pass discards bindings left
                    // by the inner loops of the previous pass, so each alternative starts only
                    // from what TypeName produced.
                    accum = __propMatches__;
                    IEnumerable<IMatchResult> __matches__ = MatchResult.EmptyEnumerable;
                    // A kind mismatch or unknown Kind ends the whole enumeration, not just this
                    // pass; since the Kind test does not depend on the TypeName alternative, every
                    // pass would reach the same outcome.
                    if (__tmpCompound__.ObjViewClauseOptions.Kind == ObjViewClauseOptionsPropMatcher.Kind)
                    {
                        if (__tmpCompound__.ObjViewClauseOptions.Kind == 1)
                            __matches__ = ObjViewClauseOptionsPropMatcher.Matcher.MultiMatchCompound(__tmpCompound__.ObjViewClauseOptions.Value1, accum, ctxt);
                        else if (__tmpCompound__.ObjViewClauseOptions.Kind == 2)
                            __matches__ = ObjViewClauseOptionsPropMatcher.Matcher.MultiMatchCompound(__tmpCompound__.ObjViewClauseOptions.Value2, accum, ctxt);
                        else
                            yield break;
                    }
                    else
                        yield break;
                    foreach (IMatchResult __propMatches1__ in __matches__)
                    {
                        accum = __propMatches1__;
                        IEnumerable<IMatchResult> __matches1__ = MatchResult.EmptyEnumerable;
                        // Same optional rule as in Match; when neither side has a value the
                        // current bindings pass through unchanged as a one-element sequence, so
                        // the inner loop yields exactly once.
                        if( __tmpCompound__.ObjViewClauseConstraintOptions.HasValue && ObjViewClauseConstraintOptionsPropMatcher.Specified)
                            __matches1__ = this.ObjViewClauseConstraintOptionsPropMatcher.Matcher.MultiMatchCompound(__tmpCompound__.ObjViewClauseConstraintOptions.Value, accum, ctxt);
                        else if( __tmpCompound__.ObjViewClauseConstraintOptions.HasValue==false && !ObjViewClauseConstraintOptionsPropMatcher.Specified)
                            __matches1__ = MatchResult.SingleElementSequence(accum);
                        else
                            yield break;
                        foreach (IMatchResult __propMatches2__ in __matches1__)
                        {
                            // Here accum holds the outcome of all three properties for this
                            // combination, and it is what the caller receives.
                            accum = __propMatches2__;
                            yield return accum;
                        }
                    }
                }
            }

            /// <summary>
            /// Property clauses are joined with &amp; in declaration order; with sub-patterns A, B
            /// and C the text is (OraObjectViewClause _: ((@`_.TypeName`
            /// :A)&amp;(@`_.ObjViewClauseOptions` :B)&amp;(@`_.ObjViewClauseConstraintOptions`
            /// :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraObjectViewClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
                // Each clause closes before the & is appended, so the separator sits between
                // clauses and never inside a sub-pattern.
                builder.Append(")");                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjViewClauseOptions` :");
                this.ObjViewClauseOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjViewClauseConstraintOptions` :");
                this.ObjViewClauseConstraintOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraObjViewClauseConstraintOptions node by handing its ConstraintsSequence to
        /// a sequence matcher.
        /// </summary>
        public class OraObjViewClauseConstraintOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over OraConstraintsOptions elements; both Match and MultiMatch call
            /// it with a starting position of 0.
            /// </summary>
            ISeqMatcher<OraConstraintsOptions> ConstraintsSequencePropMatcher;
            
            public OraObjViewClauseConstraintOptionsMatcher(ISeqMatcher<OraConstraintsOptions> ConstraintsSequencePropMatcher)
            {
                this.ConstraintsSequencePropMatcher = ConstraintsSequencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraObjViewClauseConstraintOptions))
                    return MatchResult.Fail;
                OraObjViewClauseConstraintOptions __tmpCompound__ = (OraObjViewClauseConstraintOptions)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                // The 0 is the starting position passed to the sequence matcher, so matching
                // begins at the first element of ConstraintsSequence.
                __propMatch__ = ConstraintsSequencePropMatcher.Match(0, __tmpCompound__.ConstraintsSequence);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraObjViewClauseConstraintOptions))
                    yield break;
                OraObjViewClauseConstraintOptions __tmpCompound__ = (OraObjViewClauseConstraintOptions)compound;
                IMatchResult accum = currBs;
                // The multi form also starts at position 0 and receives the current bindings,
                // yielding each alternative the sequence matcher finds.
                foreach (IMatchResult __propMatches__ in ConstraintsSequencePropMatcher.MultiMatch(0, __tmpCompound__.ConstraintsSequence, accum, ctxt))
                {
                    accum = __propMatches__;
                    yield return accum;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraObjViewClauseConstraintOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConstraintsSequence` :");
                this.ConstraintsSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraObjViewClauseUnder node through its compound SuperViewName, in the same
        /// single-property shape as the other one-field matchers.
        /// </summary>
        public class OraObjViewClauseUnderMatcher : BaseTypeMatcher
        {
            IMatcher SuperViewNamePropMatcher;
            
            public OraObjViewClauseUnderMatcher(IMatcher SuperViewNamePropMatcher)
            {
                this.SuperViewNamePropMatcher = SuperViewNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraObjViewClauseUnder))
                    return MatchResult.Fail;
                OraObjViewClauseUnder __tmpCompound__ = (OraObjViewClauseUnder)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = SuperViewNamePropMatcher.MatchCompound(__tmpCompound__.SuperViewName);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraObjViewClauseUnder))
                    yield break;
                OraObjViewClauseUnder __tmpCompound__ = (OraObjViewClauseUnder)compound;
                IMatchResult accum = currBs;
                foreach (IMatchResult __propMatches__ in SuperViewNamePropMatcher.MultiMatchCompound(__tmpCompound__.SuperViewName, accum, ctxt))
                {
                    accum = __propMatches__;
                    yield return accum;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraObjViewClauseUnder _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SuperViewName` :");
                this.SuperViewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraObjViewClauseWithObject node: the atom Keyword first, then the two-way
        /// Options choice whose Kind 1 value is an atom and Kind 2 value a compound.
        /// </summary>
        public class OraObjViewClauseWithObjectMatcher : BaseTypeMatcher
        {
            IMatcher KeywordPropMatcher;
            ChoiceMatcher OptionsPropMatcher;
            
            public OraObjViewClauseWithObjectMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher OptionsPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraObjViewClauseWithObject))
                    return MatchResult.Fail;
                OraObjViewClauseWithObject __tmpCompound__ = (OraObjViewClauseWithObject)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = KeywordPropMatcher.MatchAtom(__tmpCompound__.Keyword);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                // The Options choice is checked only after Keyword succeeds; the same Kind
                // agreement applies as for the other choice properties.
                if (__tmpCompound__.Options.Kind == OptionsPropMatcher.Kind)
                {
                    if (__tmpCompound__.Options.Kind == 1)
                        __propMatch__ = OptionsPropMatcher.Matcher.MatchAtom(__tmpCompound__.Options.Value1);
                    else if (__tmpCompound__.Options.Kind == 2)
                        __propMatch__ = OptionsPropMatcher.Matcher.MatchCompound(__tmpCompound__.Options.Value2);
                    else
                        __propMatch__ = MatchResult.Fail;
                }
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraObjViewClauseWithObject))
                    yield break;
                OraObjViewClauseWithObject __tmpCompound__ = (OraObjViewClauseWithObject)compound;
                IMatchResult accum = currBs;
                // For each Keyword alternative the Options choice is tried with those bindings, so
                // results come out grouped by Keyword alternative.
                foreach (IMatchResult __propMatches__ in KeywordPropMatcher.MultiMatchAtom(__tmpCompound__.Keyword, accum, ctxt))
                {
                    accum = __propMatches__;
                    IEnumerable<IMatchResult> __matches__ = MatchResult.EmptyEnumerable;
                    if (__tmpCompound__.Options.Kind == OptionsPropMatcher.Kind)
                    {
                        if (__tmpCompound__.Options.Kind == 1)
                            __matches__ = OptionsPropMatcher.Matcher.MultiMatchAtom(__tmpCompound__.Options.Value1, accum, ctxt);
                        else if (__tmpCompound__.Options.Kind == 2)
                            __matches__ = OptionsPropMatcher.Matcher.MultiMatchCompound(__tmpCompound__.Options.Value2, accum, ctxt);
                        else
                            yield break;
                    }
                    else
                        yield break;
                    foreach (IMatchResult __propMatches1__ in __matches__)
                    {
                        accum = __propMatches1__;
                        yield return accum;
                    }
                }
            }

            /// <summary>
            /// With sub-patterns K and O the text is (OraObjViewClauseWithObject _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Options` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraObjViewClauseWithObject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraStoreAllVarrays node through its atom LobsOrTables property, in the same
        /// single-property shape as OraBequeathMatcher.
        /// </summary>
        public class OraStoreAllVarraysMatcher : BaseTypeMatcher
        {
            IMatcher LobsOrTablesPropMatcher;
            
            public OraStoreAllVarraysMatcher(IMatcher LobsOrTablesPropMatcher)
            {
                this.LobsOrTablesPropMatcher = LobsOrTablesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraStoreAllVarrays))
                    return MatchResult.Fail;
                OraStoreAllVarrays __tmpCompound__ = (OraStoreAllVarrays)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                __propMatch__ = LobsOrTablesPropMatcher.MatchAtom(__tmpCompound__.LobsOrTables);
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraStoreAllVarrays))
                    yield break;
                OraStoreAllVarrays __tmpCompound__ = (OraStoreAllVarrays)compound;
                IMatchResult accum = currBs;
                foreach (IMatchResult __propMatches__ in LobsOrTablesPropMatcher.MultiMatchAtom(__tmpCompound__.LobsOrTables, accum, ctxt))
                {
                    accum = __propMatches__;
                    yield return accum;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraStoreAllVarrays _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LobsOrTables` :");
                this.LobsOrTablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraSubQueryRestrictionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Must agree in Kind with the node's ReadOnlyOrCheckOption; both alternatives hold
            /// compounds.
            /// </summary>
            ChoiceMatcher ReadOnlyOrCheckOptionPropMatcher;
            /// <summary>
            /// Specified must agree with whether the node carries a ConstraintName, as for the
            /// optional property in OraObjectViewClauseMatcher.
            /// </summary>
            OptionMatcher ConstraintNamePropMatcher;
            
            public OraSubQueryRestrictionClauseMatcher(ChoiceMatcher ReadOnlyOrCheckOptionPropMatcher, OptionMatcher ConstraintNamePropMatcher)
            {
                this.ReadOnlyOrCheckOptionPropMatcher = ReadOnlyOrCheckOptionPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            }

            /// <summary>
            /// Checks the choice property first and the optional ConstraintName second; for example
            /// a node of Kind 1 with no ConstraintName matches a pattern of Kind 1 with Specified
            /// false, giving the Kind 1 value's result combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraSubQueryRestrictionClause))
                    return MatchResult.Fail;
                OraSubQueryRestrictionClause __tmpCompound__ = (OraSubQueryRestrictionClause)compound;
                IMatchResult __accumulatedMatch__ = new MatchResult(true);
                IMatchResult __propMatch__ = null;
                if (__tmpCompound__.ReadOnlyOrCheckOption.Kind == ReadOnlyOrCheckOptionPropMatcher.Kind)
                {
                    if (__tmpCompound__.ReadOnlyOrCheckOption.Kind == 1)
                        __propMatch__ = ReadOnlyOrCheckOptionPropMatcher.Matcher.MatchCompound(__tmpCompound__.ReadOnlyOrCheckOption.Value1);
                    else if (__tmpCompound__.ReadOnlyOrCheckOption.Kind == 2)
                        __propMatch__ = ReadOnlyOrCheckOptionPropMatcher.Matcher.MatchCompound(__tmpCompound__.ReadOnlyOrCheckOption.Value2);
                    else
                        __propMatch__ = MatchResult.Fail;
                }
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                // A pattern that specifies a constraint name rejects a node without one, and a
                // pattern without one rejects a node that has one.
                if( __tmpCompound__.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                     __propMatch__ = this.ConstraintNamePropMatcher.Matcher.MatchCompound(__tmpCompound__.ConstraintName.Value);
                else if( __tmpCompound__.ConstraintName.HasValue==false && !ConstraintNamePropMatcher.Specified)
                __propMatch__ = new MatchResult(true);
                else
                    __propMatch__ = MatchResult.Fail;
                if (!__propMatch__.Success) return __propMatch__;
                __accumulatedMatch__ = __accumulatedMatch__.Combine(__propMatch__);
                return __accumulatedMatch__;
            }
        }
    }
}
