/*
 * Matches DB2 SQL syntax-tree nodes against patterns, with one nested matcher class per node kind
 * inside the shared MatcherProcessor partial class. Every matcher first tests the runtime type of
 * the incoming compound and then, in a fixed property order, hands each child property to a
 * sub-matcher supplied through its constructor. Match gives a single result: it returns the first
 * failing sub-result as soon as one appears, and otherwise folds all successes together with
 * Combine. MultiMatchCompound is the enumerating form: it threads the current bindings through
 * each property in turn and lazily yields every binding set that survives all of them.
 * GenerateMatchinePattern writes a parenthesised text form of the same pattern by appending the
 * node name and then the pattern of each sub-matcher.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

public abstract partial class MatcherProcessor
    : BaseMatcherProcessor
{


    public partial class Db2XQueryArgumentMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Stores two matchers for the ValueExpression and Identifier properties and two
        /// OptionMatcher instances for the By and Ref properties. Match, MultiMatchCompound and
        /// GenerateMatchinePattern all visit these four in the same order: ValueExpression,
        /// Identifier, By, Ref.
        /// </summary>
        public Db2XQueryArgumentMatcher(IMatcher ValueExpressionPropMatcher, IMatcher IdentifierPropMatcher, OptionMatcher ByPropMatcher, OptionMatcher RefPropMatcher)
        {
            this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
            this.IdentifierPropMatcher = IdentifierPropMatcher;
            this.ByPropMatcher = ByPropMatcher;
            this.RefPropMatcher = RefPropMatcher;
        }

        /// <summary>
        /// Tests the four properties in order and stops at the first failure. It returns that
        /// failing sub-result itself rather than the partly combined b, so earlier successes are
        /// discarded. Any compound that is not a Db2XQueryArgument gets MatchResult.Fail without
        /// any sub-matcher being called.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2XQueryArgument))
            {
                Db2XQueryArgument s = (Db2XQueryArgument)compound;
                // Starts from a plain success so that each later Combine has something to fold
                // into. If all four checks pass, b ends as the combination of all four
                // sub-results.
                IMatchResult b = new MatchResult(true);
                IMatchResult r;
                // ValueExpression and Identifier go straight to their compound matchers with no
                // presence check, unlike By and Ref below, which are atoms wrapped in a value that
                // may be absent.
                r = ValueExpressionPropMatcher.MatchCompound(s.ValueExpression);
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                r = IdentifierPropMatcher.MatchCompound(s.Identifier);
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                // The optional By property is matched only when the node has a value and the
                // pattern specifies one. Present with Specified true goes to the inner matcher,
                // and absent with Specified false is a trivial success. Present with Specified
                // false, or absent with Specified true, fails. So an unspecified option in the
                // pattern requires the node to lack the property; it does not accept anything.
                if (((s.By != default) 
                            && (ByPropMatcher.Specified == true)))
                {
                    // s.By.Value is read only after the check above has ruled out the default, so
                    // the unwrap always sees a present value.
                    r = ByPropMatcher.Matcher.MatchAtom(s.By.Value);
                }
                else
                {
                    if (((s.By == default) 
                                && (ByPropMatcher.Specified == false)))
                    {
                        // This branch passes without consulting any matcher, because pattern and
                        // node agree that By is absent.
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                }

                // One test covers all three branches above, so a failed inner match and a presence
                // mismatch both leave the method the same way, by returning that failed result.
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                // Ref follows the same four-way rule as By: present and specified matches the
                // atom, absent and unspecified succeeds, and any mix of the two fails.
                if (((s.Ref != default) 
                            && (RefPropMatcher.Specified == true)))
                {
                    r = RefPropMatcher.Matcher.MatchAtom(s.Ref.Value);
                }
                else
                {
                    if (((s.Ref == default) 
                                && (RefPropMatcher.Specified == false)))
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                }

                if ((r.Success == false))
                {
                    return r;
                }

                // Reached only when all four properties passed; b now folds every sub-result in
                // property order.
                b = b.Combine(r);
                return b;
            }

            // Also returned for a null compound, since the type test above is false for null.
            return MatchResult.Fail;
        }

        /// <summary>
        /// Enumerates every way the node can match, depth-first: each binding set produced for
        /// ValueExpression is fed into the Identifier matcher, each of those results into By, then
        /// into Ref, and every result that reaches the innermost loop is yielded. For example, if
        /// ValueExpression gives two results and Identifier one for each, while By and Ref each
        /// pass a single result through, the caller receives two binding sets. The body runs lazily
        /// as the caller enumerates, and a non-matching node type yields an empty sequence rather
        /// than a Fail result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2XQueryArgument))
            {
                Db2XQueryArgument c = (Db2XQueryArgument)compound;
                foreach(IMatchResult _ in ValueExpressionPropMatcher.MultiMatchCompound(c.ValueExpression, currentBindings, ctxt))
                {
                    // currentBindings is overwritten on each outer step. The inner matchers
                    // therefore always start from the bindings of the branch being explored, not
                    // from a sibling branch that finished earlier.
                    currentBindings = _;
                    foreach(IMatchResult __ in IdentifierPropMatcher.MultiMatchCompound(c.Identifier, currentBindings, ctxt))
                    {
                        currentBindings = __;
                        IEnumerable<IMatchResult> ___;
                        // Same four-way presence rule as in Match, but the passing cases produce a
                        // sequence: either the inner matcher's alternatives, or the incoming
                        // bindings unchanged as a one-element sequence.
                        if (((c.By != default) 
                                    && (ByPropMatcher.Specified == true)))
                        {
                            ___ = ByPropMatcher.Matcher.MultiMatchAtom(c.By.Value, currentBindings, ctxt);
                        }
                        else
                        {
                            if (((c.By == default) 
                                        && (ByPropMatcher.Specified == false)))
                            {
                                ___ = MatchResult.SingleElementSequence(currentBindings);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not just this branch.
                                // The outcome matches skipping the branch, because the test
                                // depends only on c.By and ByPropMatcher.Specified, which this
                                // method does not change, so every other branch would stop here
                                // too.
                                yield break;
                            }
                        }

                        // Each By alternative becomes the starting bindings for the Ref step.
                        foreach(IMatchResult ____ in ___)
                        {
                            currentBindings = ____;
                            IEnumerable<IMatchResult> _____;
                            // Ref repeats the By logic, starting from the bindings of the current
                            // By alternative.
                            if (((c.Ref != default) 
                                        && (RefPropMatcher.Specified == true)))
                            {
                                _____ = RefPropMatcher.Matcher.MultiMatchAtom(c.Ref.Value, currentBindings, ctxt);
                            }
                            else
                            {
                                if (((c.Ref == default) 
                                            && (RefPropMatcher.Specified == false)))
                                {
                                    _____ = MatchResult.SingleElementSequence(currentBindings);
                                }
                                else
                                {
                                    // As with By, this exits the entire iterator. The Ref test
                                    // also depends only on the node and the pattern, so no later
                                    // branch could pass it.
                                    yield break;
                                }
                            }

                            foreach(IMatchResult ______ in _____)
                            {
                                currentBindings = ______;
                                // Only binding sets that came through all four properties reach
                                // this point, and each is handed to the caller as soon as it is
                                // found.
                                yield return currentBindings;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pattern as nested parentheses: the node name with the placeholder _, then one
        /// clause per property joined by &amp;. Each clause names the property path and is followed
        /// by its sub-matcher's own text. With sub-patterns A, B, C and D the output reads
        /// (Db2XQueryArgument _: ((@`_.ValueExpression` :A)&amp;(@`_.Identifier` :B)&amp;(@`_.By`
        /// :C)&amp;(@`_.Ref` :D))). Text is appended to the builder in place, after whatever it
        /// already holds.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2XQueryArgument _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ValueExpression` :");
            ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Identifier` :");
            IdentifierPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.By` :");
            ByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Ref` :");
            RefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Closes the group opened by ": (" and then the outermost group, the two parentheses
            // that no property clause closes.
            builder.Append(")");
            builder.Append(")");
        }
        }


    public partial class Db2ClientKeywordMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the single Keyword property, set once by the constructor.
        /// </summary>
        private IMatcher KeywordPropMatcher;

        public Db2ClientKeywordMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }

        /// <summary>
        /// Succeeds only for a Db2ClientKeyword whose Keyword atom the sub-matcher accepts. A
        /// failed sub-match is returned as it is, and a success is folded into a fresh success with
        /// Combine.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2ClientKeyword))
            {
                Db2ClientKeyword s = (Db2ClientKeyword)compound;
                IMatchResult b = new MatchResult(true);
                IMatchResult r;
                r = KeywordPropMatcher.MatchAtom(s.Keyword);
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one binding set for each alternative the Keyword matcher produces from the
        /// incoming bindings, and nothing for any other node type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2ClientKeyword))
            {
                Db2ClientKeyword c = (Db2ClientKeyword)compound;
                foreach(IMatchResult _ in KeywordPropMatcher.MultiMatchAtom(c.Keyword, currentBindings, ctxt))
                {
                    currentBindings = _;
                    yield return currentBindings;
                }
            }
        }

        /// <summary>
        /// For a Keyword sub-pattern K this writes (Db2ClientKeyword _: ((@`_.Keyword` :K))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2ClientKeyword _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentClientKeywordMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Holds the sub-matcher for the Keyword atom of a Db2CurrentClientKeyword node.
        /// </summary>
        private IMatcher KeywordPropMatcher;

        public Db2CurrentClientKeywordMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }

        /// <summary>
        /// Same single-property shape as Db2ClientKeywordMatcher, but the type test is for
        /// Db2CurrentClientKeyword, so a Db2ClientKeyword node fails here even with an equal
        /// Keyword.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentClientKeyword))
            {
                Db2CurrentClientKeyword s = (Db2CurrentClientKeyword)compound;
                IMatchResult b = new MatchResult(true);
                IMatchResult r;
                r = KeywordPropMatcher.MatchAtom(s.Keyword);
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Passes each alternative from the Keyword matcher straight through, and yields nothing
        /// when the node is of another type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentClientKeyword))
            {
                Db2CurrentClientKeyword c = (Db2CurrentClientKeyword)compound;
                foreach(IMatchResult _ in KeywordPropMatcher.MultiMatchAtom(c.Keyword, currentBindings, ctxt))
                {
                    currentBindings = _;
                    yield return currentBindings;
                }
            }
        }

        /// <summary>
        /// For a Keyword sub-pattern K this writes (Db2CurrentClientKeyword _: ((@`_.Keyword`
        /// :K))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentClientKeyword _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentDbpartitionnumMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// This matcher checks no properties of Db2CurrentDbpartitionnum, so any node of that type
        /// matches with a fresh success, and everything else, null included, fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentDbpartitionnum))
            {
                Db2CurrentDbpartitionnum s = (Db2CurrentDbpartitionnum)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the incoming bindings unchanged exactly once for a matching node and yields
        /// nothing otherwise, so it adds no bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentDbpartitionnum))
            {
                Db2CurrentDbpartitionnum c = (Db2CurrentDbpartitionnum)compound;
                yield return currentBindings;
            }
        }

        /// <summary>
        /// Writes just (Db2CurrentDbpartitionnum _), with no property clauses, since nothing beyond
        /// the type is tested.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentDbpartitionnum _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentDecfloatRoundingModeMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test: any Db2CurrentDecfloatRoundingMode node succeeds, and any other node
        /// fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentDecfloatRoundingMode))
            {
                Db2CurrentDecfloatRoundingMode s = (Db2CurrentDecfloatRoundingMode)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Passes currBs through once for a matching node, so this step neither adds nor filters
        /// bindings beyond the type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentDecfloatRoundingMode))
            {
                Db2CurrentDecfloatRoundingMode c = (Db2CurrentDecfloatRoundingMode)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentDecfloatRoundingMode _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentDefaultTransformGroupMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test: a Db2CurrentDefaultTransformGroup node gives a fresh success, any other
        /// node MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentDefaultTransformGroup))
            {
                Db2CurrentDefaultTransformGroup s = (Db2CurrentDefaultTransformGroup)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentDefaultTransformGroup))
            {
                Db2CurrentDefaultTransformGroup c = (Db2CurrentDefaultTransformGroup)compound;
                yield return currentBindings;
            }
        }

        /// <summary>
        /// Writes (Db2CurrentDefaultTransformGroup _), the bare node name with its placeholder.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentDefaultTransformGroup _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentDegreeMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentDegree; no child property is consulted.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentDegree))
            {
                Db2CurrentDegree s = (Db2CurrentDegree)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the incoming bindings once for a Db2CurrentDegree node and an empty sequence for
        /// anything else.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentDegree))
            {
                Db2CurrentDegree c = (Db2CurrentDegree)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentDegree _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentExplainModeMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentExplainMode, following the same shape as the other
        /// parameterless matchers.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentExplainMode))
            {
                Db2CurrentExplainMode s = (Db2CurrentExplainMode)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentExplainMode))
            {
                Db2CurrentExplainMode c = (Db2CurrentExplainMode)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentExplainMode _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentExplainSnapshotMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentExplainSnapshot; the result holds no sub-results to
        /// combine.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentExplainSnapshot))
            {
                Db2CurrentExplainSnapshot s = (Db2CurrentExplainSnapshot)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentExplainSnapshot))
            {
                Db2CurrentExplainSnapshot c = (Db2CurrentExplainSnapshot)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentExplainSnapshot _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentFederatedAsynchronyMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentFederatedAsynchrony: success for that type,
        /// MatchResult.Fail otherwise.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentFederatedAsynchrony))
            {
                Db2CurrentFederatedAsynchrony s = (Db2CurrentFederatedAsynchrony)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentFederatedAsynchrony))
            {
                Db2CurrentFederatedAsynchrony c = (Db2CurrentFederatedAsynchrony)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentFederatedAsynchrony _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentImplicitXmlparseOptionMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentImplicitXmlparseOption.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentImplicitXmlparseOption))
            {
                Db2CurrentImplicitXmlparseOption s = (Db2CurrentImplicitXmlparseOption)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentImplicitXmlparseOption))
            {
                Db2CurrentImplicitXmlparseOption c = (Db2CurrentImplicitXmlparseOption)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentImplicitXmlparseOption _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentIsolationMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentIsolation; no property of the node is read.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentIsolation))
            {
                Db2CurrentIsolation s = (Db2CurrentIsolation)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentIsolation))
            {
                Db2CurrentIsolation c = (Db2CurrentIsolation)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentIsolation _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentLocaleLcKeywordMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the LcKeyword atom, the only property this matcher checks.
        /// </summary>
        private IMatcher LcKeywordPropMatcher;

        public Db2CurrentLocaleLcKeywordMatcher(IMatcher LcKeywordPropMatcher)
        {
            this.LcKeywordPropMatcher = LcKeywordPropMatcher;
        }

        /// <summary>
        /// Succeeds only for a Db2CurrentLocaleLcKeyword whose LcKeyword atom the sub-matcher
        /// accepts. A failure from that matcher is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentLocaleLcKeyword))
            {
                Db2CurrentLocaleLcKeyword s = (Db2CurrentLocaleLcKeyword)compound;
                IMatchResult b = new MatchResult(true);
                IMatchResult r;
                r = LcKeywordPropMatcher.MatchAtom(s.LcKeyword);
                if ((r.Success == false))
                {
                    return r;
                }

                b = b.Combine(r);
                return b;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one binding set for each alternative of the LcKeyword matcher, each built on the
        /// incoming bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentLocaleLcKeyword))
            {
                Db2CurrentLocaleLcKeyword c = (Db2CurrentLocaleLcKeyword)compound;
                foreach(IMatchResult _ in LcKeywordPropMatcher.MultiMatchAtom(c.LcKeyword, currentBindings, ctxt))
                {
                    currentBindings = _;
                    yield return currentBindings;
                }
            }
        }

        /// <summary>
        /// For a sub-pattern L this writes (Db2CurrentLocaleLcKeyword _: ((@`_.LcKeyword` :L))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentLocaleLcKeyword _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LcKeyword` :");
            LcKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentLockTimeoutMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentLockTimeout.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentLockTimeout))
            {
                Db2CurrentLockTimeout s = (Db2CurrentLockTimeout)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentLockTimeout))
            {
                Db2CurrentLockTimeout c = (Db2CurrentLockTimeout)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentLockTimeout _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentMaintainedTableMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test for Db2CurrentMaintainedTable: a node of that type always matches, others
        /// never do.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentMaintainedTable))
            {
                Db2CurrentMaintainedTable s = (Db2CurrentMaintainedTable)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentBindings = currBs;
            if ((compound is Db2CurrentMaintainedTable))
            {
                Db2CurrentMaintainedTable c = (Db2CurrentMaintainedTable)compound;
                yield return currentBindings;
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2CurrentMaintainedTable _");
            builder.Append(")");
        }
        }


    public partial class Db2CurrentMdcRolloutModeMatcher : BaseTypeMatcher
    {


        /// <summary>
        /// Type-only test like the other parameterless matchers: a Db2CurrentMdcRolloutMode node
        /// gives a fresh success, and any other node or null gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if ((compound is Db2CurrentMdcRolloutMode))
            {
                Db2CurrentMdcRolloutMode s = (Db2CurrentMdcRolloutMode)compound;
                IMatchResult b = new MatchResult(true);
                return b;
            }

            return MatchResult.Fail;
        }
        }
}
