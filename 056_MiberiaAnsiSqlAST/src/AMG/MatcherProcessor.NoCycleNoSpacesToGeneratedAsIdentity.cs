/*
 * Defines type matchers for SQL syntax-tree nodes, nested in MatcherProcessor. Each one tests
 * whether a compound node has one exact node type and, where that type has properties, hands each
 * property to a sub-matcher given through its constructor. Every matcher expresses the same rule
 * three ways: Match returns one combined result; MultiMatchCompound threads an incoming binding
 * state through the property matchers and yields each state that survives; GenerateMatchinePattern
 * writes the pattern as text into a StringBuilder. Optional properties obey a presence rule set by
 * an OptionMatcher, and a two-way choice property is dispatched on its Kind, so composite matchers
 * are built bottom-up from their parts.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlNoCycleNoSpacesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Succeeds on the node type alone, because no property of a SqlNoCycleNoSpaces node is
            /// checked. Any other compound, including a related but different node type, yields the
            /// shared failure result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoCycleNoSpaces))
                {
                    SqlNoCycleNoSpaces tcompound = ((SqlNoCycleNoSpaces)(compound));
                    // A fresh successful result with nothing combined into it, so the match adds
                    // no bindings.
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    // The shared failure value is returned here; callers test Success on it rather
                    // than expecting null.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Because this is an iterator, the type test runs only when the caller enumerates. A
            /// matching node yields the incoming state currBs exactly once and unchanged. A
            /// non-matching node yields an empty sequence, which callers treat as "no way to
            /// match", not as an error.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoCycleNoSpaces))
                {
                    SqlNoCycleNoSpaces tcompound = ((SqlNoCycleNoSpaces)(compound));
                    yield return cBs;
                }
            }

            /// <summary>
            /// Writes "(SqlNoCycleNoSpaces _)". The underscore stands for the node itself, the same
            /// placeholder the composite patterns below use in "@`_.Prop`".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoCycleNoSpaces _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Leaf matcher for SqlNoMaxValue nodes. It holds no sub-matchers, so its parameterless
        /// constructor has nothing to store.
        /// </summary>
        public class SqlNoMaxValueMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            public SqlNoMaxValueMatcher()
            {
            }

            /// <summary>
            /// Only the runtime type decides the outcome. A subclass of SqlNoMaxValue would also
            /// pass, because the test uses "is".
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoMaxValue))
                {
                    SqlNoMaxValue tcompound = ((SqlNoMaxValue)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes currBs through untouched when the type fits, so any bindings gathered earlier
            /// by a parent matcher survive this step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoMaxValue))
                {
                    SqlNoMaxValue tcompound = ((SqlNoMaxValue)(compound));
                    yield return cBs;
                }
            }

            /// <summary>
            /// Emits "(SqlNoMaxValue _)". With no properties there is no ": (...)" section, unlike
            /// the composite matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoMaxValue _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Leaf matcher for SqlNoMaxValueNoSpaces. It is a separate class from
        /// SqlNoMaxValueMatcher, and each type test is exact, so one will not accept the other's
        /// nodes unless those node types are related by inheritance.
        /// </summary>
        public class SqlNoMaxValueNoSpacesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            public SqlNoMaxValueNoSpacesMatcher()
            {
            }

            /// <summary>
            /// Returns success or the shared failure value purely on the type check.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoMaxValueNoSpaces))
                {
                    SqlNoMaxValueNoSpaces tcompound = ((SqlNoMaxValueNoSpaces)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields at most one state, the unchanged currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoMaxValueNoSpaces))
                {
                    SqlNoMaxValueNoSpaces tcompound = ((SqlNoMaxValueNoSpaces)(compound));
                    yield return cBs;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoMaxValueNoSpaces _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Leaf matcher for SqlNoMinValue nodes. It follows the same shape as the other
        /// property-less matchers: a type test, a pass-through multi-match and a bare pattern.
        /// </summary>
        public class SqlNoMinValueMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            public SqlNoMinValueMatcher()
            {
            }

            /// <summary>
            /// Type-only test. The result carries no property results because none are combined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoMinValue))
                {
                    SqlNoMinValue tcompound = ((SqlNoMinValue)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Zero or one yielded state, decided by the type alone.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoMinValue))
                {
                    SqlNoMinValue tcompound = ((SqlNoMinValue)(compound));
                    yield return cBs;
                }
            }

            /// <summary>
            /// Produces "(SqlNoMinValue _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoMinValue _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Leaf matcher for SqlNoMinValueNoSpaces nodes.
        /// </summary>
        public class SqlNoMinValueNoSpacesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            public SqlNoMinValueNoSpacesMatcher()
            {
            }

            /// <summary>
            /// Type-only test against SqlNoMinValueNoSpaces.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoMinValueNoSpaces))
                {
                    SqlNoMinValueNoSpaces tcompound = ((SqlNoMinValueNoSpaces)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once on a type match, otherwise nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoMinValueNoSpaces))
                {
                    SqlNoMinValueNoSpaces tcompound = ((SqlNoMinValueNoSpaces)(compound));
                    yield return cBs;
                }
            }

            /// <summary>
            /// Produces "(SqlNoMinValueNoSpaces _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoMinValueNoSpaces _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Leaf matcher for SqlNoOrderNoSpaces nodes, which need no property checks.
        /// </summary>
        public class SqlNoOrderNoSpacesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            public SqlNoOrderNoSpacesMatcher()
            {
            }

            /// <summary>
            /// Type-only test against SqlNoOrderNoSpaces.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlNoOrderNoSpaces))
                {
                    SqlNoOrderNoSpaces tcompound = ((SqlNoOrderNoSpaces)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once on a type match, otherwise nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlNoOrderNoSpaces))
                {
                    SqlNoOrderNoSpaces tcompound = ((SqlNoOrderNoSpaces)(compound));
                    yield return cBs;
                }
            }

            /// <summary>
            /// Produces "(SqlNoOrderNoSpaces _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoOrderNoSpaces _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlOrder nodes, whose one checked property No is nullable, so its sub-matcher is
        /// an OptionMatcher that records whether the pattern expects a value at all.
        /// </summary>
        public class SqlOrderMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Set once in the constructor. Its Specified flag decides the presence rule, and its
            /// inner Matcher is used only when a value is present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;

            public SqlOrderMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }

            /// <summary>
            /// Type test first, then the optional No property, and finally the property result
            /// combined into the overall result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlOrder))
                {
                    SqlOrder tcompound = ((SqlOrder)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // The presence rule has four cases. If No has a value and Specified is true,
                    // the inner matcher runs. If No has no value and Specified is false, it
                    // succeeds with nothing to check. If No has a value but Specified is false, or
                    // No is empty but Specified is true, it fails. So a pattern saying "no No"
                    // rejects a node that has one.
                    if (((tcompound.No.HasValue) && (NoPropMatcher.Specified == true)))
                    {
                        // The unwrapped value is cast to Atom before it reaches MatchAtom, which
                        // is the atom-level entry point of the inner matcher.
                        propMatchResult = NoPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(tcompound.No.Value)));
                    }
                    else if (((!tcompound.No.HasValue) && (NoPropMatcher.Specified == false)))
                    {
                        propMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // The two mismatched presence cases end here without calling any
                        // sub-matcher.
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A failed property result is returned as it is, not replaced by the shared
                    // Fail value, so any detail it carries reaches the caller.
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    // Combine merges the property result into the running result. The merged value
                    // is returned, so reassigning result is required.
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Streams every binding state that fits both the type and the No property rule,
            /// starting from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlOrder))
                {
                    SqlOrder tcompound = ((SqlOrder)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    // The same four-case presence rule as Match. Here the matching case produces a
                    // sequence of states instead of one result.
                    if (((tcompound.No.HasValue) && (NoPropMatcher.Specified == true)))
                    {
                        propSequence = NoPropMatcher.Matcher.MultiMatchAtom(tcompound.No.Value, cBs, ctxt);
                    }
                    else if (((!tcompound.No.HasValue) && (NoPropMatcher.Specified == false)))
                    {
                        // With no value expected and none present, currBs is passed through
                        // SingleElementSequence so the loop below can treat both accepted cases
                        // the same way.
                        propSequence = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                    }
                    else
                    {
                        // A presence mismatch ends the iterator with no states yielded.
                        yield break;
                    }
                    // Each state from the property matcher is yielded in turn. If the inner
                    // matcher finds several ways to match, all of them reach the caller in its
                    // order.
                    foreach (var currentProp_1 in propSequence)
                    {
                        cBs = currentProp_1;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For an inner pattern P, writes "(SqlOrder _: ((@`_.No` :P)))". The OptionMatcher
            /// writes its own part, which includes P when it has one.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOrder _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlSequenceGeneratorIncrement nodes by their required IncrementValue compound.
        /// </summary>
        public class SqlSequenceGeneratorIncrementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Plain IMatcher rather than OptionMatcher, because IncrementValue is read without any
            /// presence check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IncrementValuePropMatcher;

            public SqlSequenceGeneratorIncrementMatcher(Zenletia.Common.Tools.Matching.IMatcher IncrementValuePropMatcher)
            {
                this.IncrementValuePropMatcher = IncrementValuePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlSequenceGeneratorIncrement))
                {
                    SqlSequenceGeneratorIncrement tcompound = ((SqlSequenceGeneratorIncrement)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // IncrementValue goes straight to MatchCompound. There is no HasValue test, so
                    // whether an empty value is accepted depends on the sub-matcher.
                    propMatchResult = IncrementValuePropMatcher.MatchCompound(tcompound.IncrementValue);
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlSequenceGeneratorIncrement))
                {
                    SqlSequenceGeneratorIncrement tcompound = ((SqlSequenceGeneratorIncrement)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    // The incoming state is handed to the sub-matcher, which may extend it. Every
                    // state it yields is passed on unchanged in order.
                    propSequence = IncrementValuePropMatcher.MultiMatchCompound(tcompound.IncrementValue, cBs, ctxt);
                    foreach (var currentProp_0 in propSequence)
                    {
                        cBs = currentProp_0;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For an inner pattern V, writes "(SqlSequenceGeneratorIncrement _:
            /// ((@`_.IncrementValue` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSequenceGeneratorIncrement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IncrementValue` :");
                IncrementValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlSequenceGeneratorIncrementByOption nodes on two properties: the optional By
        /// atom and the required GeneratorIncrement compound. Both must succeed.
        /// </summary>
        public class SqlSequenceGeneratorIncrementByOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option-aware matcher for By. Its Specified flag must agree with whether the node has
            /// a By value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ByPropMatcher;
            /// <summary>
            /// Matcher for the GeneratorIncrement compound, applied only after By has passed.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher GeneratorIncrementPropMatcher;

            public SqlSequenceGeneratorIncrementByOptionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ByPropMatcher, Zenletia.Common.Tools.Matching.IMatcher GeneratorIncrementPropMatcher)
            {
                this.ByPropMatcher = ByPropMatcher;
                this.GeneratorIncrementPropMatcher = GeneratorIncrementPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlSequenceGeneratorIncrementByOption))
                {
                    SqlSequenceGeneratorIncrementByOption tcompound = ((SqlSequenceGeneratorIncrementByOption)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // Same four-case presence rule as in SqlOrderMatcher. By.Value goes to
                    // MatchAtom without the explicit Atom cast used there.
                    if (((tcompound.By.HasValue) && (ByPropMatcher.Specified == true)))
                    {
                        propMatchResult = ByPropMatcher.Matcher.MatchAtom(tcompound.By.Value);
                    }
                    else if (((!tcompound.By.HasValue) && (ByPropMatcher.Specified == false)))
                    {
                        propMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    // The By result is folded in before GeneratorIncrement is tried, so the final
                    // result holds both. A By failure returns early and GeneratorIncrement is
                    // never evaluated.
                    result = result.Combine(propMatchResult);
                    // Second property check. Its failure is returned as it is, discarding the By
                    // result already combined.
                    propMatchResult = GeneratorIncrementPropMatcher.MatchCompound(tcompound.GeneratorIncrement);
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            /// <summary>
            /// Chains the two property matchers. States from By feed the GeneratorIncrement
            /// matcher, so only states that satisfy both are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlSequenceGeneratorIncrementByOption))
                {
                    SqlSequenceGeneratorIncrementByOption tcompound = ((SqlSequenceGeneratorIncrementByOption)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    if (((tcompound.By.HasValue) && (ByPropMatcher.Specified == true)))
                    {
                        propSequence = ByPropMatcher.Matcher.MultiMatchAtom(tcompound.By.Value, cBs, ctxt);
                    }
                    else if (((!tcompound.By.HasValue) && (ByPropMatcher.Specified == false)))
                    {
                        propSequence = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(cBs);
                    }
                    else
                    {
                        yield break;
                    }
                    // Nested enumeration forms a product of alternatives. If By yields 2 states
                    // and GeneratorIncrement yields 3 for each, up to 6 states come out: all 3 for
                    // the first By state, then all 3 for the second.
                    foreach (var currentProp_0 in propSequence)
                    {
                        cBs = currentProp_0;
                        // Each By state becomes the starting state for GeneratorIncrement.
                        // Bindings made while matching By are therefore visible when
                        // GeneratorIncrement is matched.
                        foreach (var currentProp_1 in GeneratorIncrementPropMatcher.MultiMatchCompound(tcompound.GeneratorIncrement, cBs, ctxt))
                        {
                            cBs = currentProp_1;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns B and G, writes "(SqlSequenceGeneratorIncrementByOption _:
            /// ((@`_.By` :B)&amp;(@`_.GeneratorIncrement` :G)))". The "&amp;" joins the two
            /// property clauses, in the same order the match methods check them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSequenceGeneratorIncrementByOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.By` :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.GeneratorIncrement` :");
                GeneratorIncrementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlSequenceGeneratorMaxValue nodes by their Value compound.
        /// </summary>
        public class SqlSequenceGeneratorMaxValueMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Value property, read unconditionally.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public SqlSequenceGeneratorMaxValueMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlSequenceGeneratorMaxValue))
                {
                    SqlSequenceGeneratorMaxValue tcompound = ((SqlSequenceGeneratorMaxValue)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // Value is passed to MatchCompound with no presence test. A failure from it
                    // becomes the result of the whole match.
                    propMatchResult = ValuePropMatcher.MatchCompound(tcompound.Value);
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlSequenceGeneratorMaxValue))
                {
                    SqlSequenceGeneratorMaxValue tcompound = ((SqlSequenceGeneratorMaxValue)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    // The sub-matcher receives the current state and decides how many states come
                    // out, from none to several.
                    propSequence = ValuePropMatcher.MultiMatchCompound(tcompound.Value, cBs, ctxt);
                    foreach (var currentProp_0 in propSequence)
                    {
                        cBs = currentProp_0;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For sub-pattern V, writes "(SqlSequenceGeneratorMaxValue _: ((@`_.Value` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSequenceGeneratorMaxValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlSequenceGeneratorMinValue nodes by their Value compound, with the same
        /// structure as SqlSequenceGeneratorMaxValueMatcher but an exact type test on a different
        /// node type.
        /// </summary>
        public class SqlSequenceGeneratorMinValueMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Value property of the min-value node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public SqlSequenceGeneratorMinValueMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlSequenceGeneratorMinValue))
                {
                    SqlSequenceGeneratorMinValue tcompound = ((SqlSequenceGeneratorMinValue)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // The type check passes first, then the property decides. The two outcomes are
                    // the combined success or the property's own failure.
                    propMatchResult = ValuePropMatcher.MatchCompound(tcompound.Value);
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlSequenceGeneratorMinValue))
                {
                    SqlSequenceGeneratorMinValue tcompound = ((SqlSequenceGeneratorMinValue)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    // States from the Value matcher are forwarded one by one, and the last one
                    // stays in cBs only as a local.
                    propSequence = ValuePropMatcher.MultiMatchCompound(tcompound.Value, cBs, ctxt);
                    foreach (var currentProp_0 in propSequence)
                    {
                        cBs = currentProp_0;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For sub-pattern V, writes "(SqlSequenceGeneratorMinValue _: ((@`_.Value` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSequenceGeneratorMinValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlAlwaysOrDefault nodes, whose Value is a two-way choice. Kind 1 is read as an
        /// atom through Value1, and kind 2 as a compound through Value2.
        /// </summary>
        public class SqlAlwaysOrDefaultMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher fixes which Kind the pattern expects and holds the matcher for
            /// that alternative.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher;

            public SqlAlwaysOrDefaultMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlAlwaysOrDefault))
                {
                    SqlAlwaysOrDefault tcompound = ((SqlAlwaysOrDefault)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // The node's Kind must equal the matcher's Kind before anything else is
                    // checked. A node holding the other alternative fails even if its content
                    // would match.
                    if ((tcompound.Value.Kind == ValuePropMatcher.Kind))
                    {
                        // With the kinds equal, Kind 1 sends Value1 to MatchAtom. For example, a
                        // node of Kind 1 against a matcher of Kind 1 checks Value1 and never looks
                        // at Value2.
                        if (((int)tcompound.Value.Kind == 1))
                        {
                            propMatchResult = ValuePropMatcher.Matcher.MatchAtom(tcompound.Value.Value1);
                        }
                        else if (((int)tcompound.Value.Kind == 2))
                        {
                            // Kind 2 sends Value2 to MatchCompound instead.
                            propMatchResult = ValuePropMatcher.Matcher.MatchCompound(tcompound.Value.Value2);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 fails, even when node and matcher agree
                            // on it.
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Reached when the node's Kind and the matcher's Kind differ.
                        return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlAlwaysOrDefault))
                {
                    SqlAlwaysOrDefault tcompound = ((SqlAlwaysOrDefault)(compound));
                    // A Kind mismatch yields no states. There is no explicit yield break here; the
                    // iterator simply ends.
                    if ((tcompound.Value.Kind == ValuePropMatcher.Kind))
                    {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                        if (((int)tcompound.Value.Kind == 1))
                        {
                            propSequence = ValuePropMatcher.Matcher.MultiMatchAtom(tcompound.Value.Value1, cBs, ctxt);
                        }
                        else if (((int)tcompound.Value.Kind == 2))
                        {
                            propSequence = ValuePropMatcher.Matcher.MultiMatchCompound(tcompound.Value.Value2, cBs, ctxt);
                        }
                        else
                        {
                            // An agreed Kind outside 1 and 2 produces no states, matching the
                            // failure in Match.
                            yield break;
                        }
                        // Every state the chosen alternative's matcher yields is passed on in
                        // order.
                        foreach (var currentProp_0 in propSequence)
                        {
                            cBs = currentProp_0;
                            yield return cBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For choice pattern C, writes "(SqlAlwaysOrDefault _: ((@`_.Value` :C)))". The
            /// ChoiceMatcher writes its own alternative.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlwaysOrDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlCommonSequenceGeneratorOptions nodes by their CommonSequenceOption
        /// collection, using a sequence matcher instead of a per-element check.
        /// </summary>
        public class SqlCommonSequenceGeneratorOptionsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher typed to ISqlCommonSequenceGeneratorOption elements. It receives
            /// the whole collection in one call.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher;

            public SqlCommonSequenceGeneratorOptionsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher)
            {
                this.CommonSequenceOptionPropMatcher = CommonSequenceOptionPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is SqlCommonSequenceGeneratorOptions))
                {
                    SqlCommonSequenceGeneratorOptions tcompound = ((SqlCommonSequenceGeneratorOptions)(compound));
                    var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult propMatchResult;
                    // The collection is passed along with 0. How elements are matched and what an
                    // empty collection gives is decided by the sequence matcher.
                    propMatchResult = CommonSequenceOptionPropMatcher.Match(0, tcompound.CommonSequenceOption);
                    if (propMatchResult.Success == false)
                    {
                        return propMatchResult;
                    }
                    result = result.Combine(propMatchResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cBs = currBs;
                if ((compound is SqlCommonSequenceGeneratorOptions))
                {
                    SqlCommonSequenceGeneratorOptions tcompound = ((SqlCommonSequenceGeneratorOptions)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> propSequence;
                    // The multi-state form of the same call. The sequence matcher receives the
                    // current state and context and may yield several states for different ways of
                    // matching the elements.
                    propSequence = CommonSequenceOptionPropMatcher.MultiMatch(0, tcompound.CommonSequenceOption, cBs, ctxt);
                    foreach (var currentProp_0 in propSequence)
                    {
                        cBs = currentProp_0;
                        yield return cBs;
                    }
                }
            }

            /// <summary>
            /// For sequence pattern S, writes "(SqlCommonSequenceGeneratorOptions _:
            /// ((@`_.CommonSequenceOption` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCommonSequenceGeneratorOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommonSequenceOption` :");
                CommonSequenceOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SqlGeneratedAsIdentityMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option-aware matcher for the CommonSequence property of the identity node. As with
            /// By and No, its Specified flag states whether the pattern expects that property to be
            /// present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CommonSequencePropMatcher;

            /// <summary>
            /// Stores the option matcher once. It is the only sub-matcher this class receives
            /// through its constructor.
            /// </summary>
            public SqlGeneratedAsIdentityMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CommonSequencePropMatcher)
            {
                this.CommonSequencePropMatcher = CommonSequencePropMatcher;
            }
        }
    }
}
