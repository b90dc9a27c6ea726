/*
 * Matches T-SQL syntax tree nodes for column and index options against patterns, with one nested
 * matcher class per node type inside MatcherProcessor. Each matcher holds one sub-matcher per node
 * property. Match gives one combined result or the first failure. MultiMatchCompound lazily lists
 * every binding that satisfies all properties, using one nested foreach per property in
 * declaration order and passing the running result inward. GenerateMatchinePattern writes the
 * matcher back out as pattern text. Optional properties have matchers with a Specified flag: when
 * the property is present and the matcher is specified the call is delegated, when both are absent
 * the current result passes through unchanged, and any other combination fails.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlColumnMaskedOption.  </para> 
        ///  <para>See  TSqlColumnMaskedOption  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlColumnMaskedOption _: (@`_.With`)&(@`_.Lpar`)&(@`_.Function`)&(@`_.Equal`)&(@`_.MaskFunction`)&(@`_.Rpar`)]]></pre>
        /// <seealso cref="TSqlColumnMaskedOption"/>
        public partial class TSqlColumnMaskedOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists every way the six properties With, Lpar, Function, Equal, MaskFunction and
            /// Rpar can all match, checked in that order. Each candidate result from one property
            /// becomes the starting result for the next, and a result is yielded only after Rpar
            /// matches. A compound of any other type yields an empty sequence rather than a failure
            /// result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Running binding. Each loop level overwrites it with its own current candidate
                // before going deeper, so when an outer loop moves on, the next candidate replaces
                // whatever an inner level left behind.
                IMatchResult b = currBs;
                if (compound is TSqlColumnMaskedOption)
                {
                    TSqlColumnMaskedOption t = ((TSqlColumnMaskedOption)compound);
                    IEnumerable<IMatchResult> b0;
                    // Three-way presence rule, repeated for every property. A present value with a
                    // specified matcher is delegated. An absent value with an unspecified matcher
                    // passes through. A present value with an unspecified matcher, or an absent
                    // value with a specified one, ends the enumeration.
                    if (t.With.HasValue && WithPropMatcher.Specified)
                    {
                        b0 = WithPropMatcher.Matcher.MultiMatchAtom(t.With.Value, b, ctxt);
                    }
                    else if (!t.With.HasValue && !WithPropMatcher.Specified)
                    {
                        // When both sides are absent, the property matches without adding
                        // bindings: the current result is wrapped in a one-element sequence, so
                        // the next loop runs exactly once with it.
                        b0 = MatchResult.SingleElementSequence(b);
                    }
                    else
                    {
                        // Mismatch on With. The presence test depends only on t and the property
                        // matcher, never on a loop variable, so a mismatch at any level is found
                        // before anything is yielded and the whole sequence comes out empty.
                        yield break;
                    }
                    // Evaluated lazily. If the With matcher produces no candidates, Lpar and the
                    // later properties are never examined.
                    foreach (IMatchResult r in b0)
                    {
                        IEnumerable<IMatchResult> b1;
                        b = r;
                        // The same presence rule, applied to Lpar for each With candidate.
                        if (t.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            b1 = LparPropMatcher.Matcher.MultiMatchAtom(t.Lpar.Value, b, ctxt);
                        }
                        else if (!t.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            b1 = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // Leaves the loop over the With candidates. Nothing follows that loop,
                            // so this ends the enumeration just as yield break does at the deeper
                            // levels.
                            break;
                        }
                        // foreach takes its enumerator from b1 once, here. Assigning b1 again
                        // inside the body starts a new sequence for the next level and does not
                        // disturb this loop.
                        foreach (IMatchResult a in b1)
                        {
                            b = a;
                            // Function presence check, run once per Lpar candidate.
                            if (t.Function.HasValue && FunctionPropMatcher.Specified)
                            {
                                // This reassignment reuses b1 for the Function candidates. The
                                // enclosing loop keeps iterating the Lpar sequence it already
                                // captured.
                                b1 = FunctionPropMatcher.Matcher.MultiMatchAtom(t.Function.Value, b, ctxt);
                            }
                            else if (!t.Function.HasValue && !FunctionPropMatcher.Specified)
                            {
                                b1 = MatchResult.SingleElementSequence(b);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult a0 in b1)
                            {
                                b = a0;
                                // Equal presence check, run once per Function candidate, with the
                                // same three-way rule.
                                if (t.Equal.HasValue && EqualPropMatcher.Specified)
                                {
                                    b1 = EqualPropMatcher.Matcher.MultiMatchAtom(t.Equal.Value, b, ctxt);
                                }
                                else if (!t.Equal.HasValue && !EqualPropMatcher.Specified)
                                {
                                    b1 = MatchResult.SingleElementSequence(b);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult a1 in b1)
                                {
                                    b = a1;
                                    // MaskFunction is the only property here that is matched as a
                                    // compound, through MultiMatchCompound. The others go through
                                    // MultiMatchAtom. Both of its accepting branches continue with
                                    // the same Rpar handling.
                                    if (t.MaskFunction.HasValue && MaskFunctionPropMatcher.Specified)
                                    {
                                        // Candidates for MaskFunction, each extending the binding
                                        // that came through With, Lpar, Function and Equal.
                                        IEnumerable<IMatchResult> b2 = MaskFunctionPropMatcher.Matcher.MultiMatchCompound(t.MaskFunction.Value, b, ctxt);
                                        foreach (IMatchResult r0 in b2)
                                        {
                                            b = r0;
                                            // Rpar is the last property, so its candidates become
                                            // the final results directly.
                                            if (t.Rpar.HasValue && RparPropMatcher.Specified)
                                            {
                                                // b2 is reassigned while the loop above is iterating
                                                // it. As with b1, the loop holds its own enumerator,
                                                // so only the inner foreach sees the new sequence.
                                                b2 = RparPropMatcher.Matcher.MultiMatchAtom(t.Rpar.Value, b, ctxt);
                                            }
                                            else if (!t.Rpar.HasValue && !RparPropMatcher.Specified)
                                            {
                                                b2 = MatchResult.SingleElementSequence(b);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (IMatchResult r1 in b2)
                                            {
                                                b = r1;
                                                // Each yield is one complete binding that satisfies
                                                // all six properties. For example, if the With
                                                // matcher yields two candidates and every later
                                                // property yields one, two results come out in
                                                // With's order.
                                                yield return b;
                                            }
                                        }
                                    }
                                    else if (!t.MaskFunction.HasValue && !MaskFunctionPropMatcher.Specified)
                                    {
                                        // MaskFunction absent on both sides: a one-element
                                        // sequence holding the current binding, so the Rpar step
                                        // below runs once.
                                        IEnumerable<IMatchResult> b2 = MatchResult.SingleElementSequence(b);
                                        foreach (IMatchResult r0 in b2)
                                        {
                                            b = r0;
                                            // Same Rpar rule as in the branch above, duplicated so
                                            // that the absent-MaskFunction path also ends with the
                                            // closing-parenthesis check.
                                            if (t.Rpar.HasValue && RparPropMatcher.Specified)
                                            {
                                                b2 = RparPropMatcher.Matcher.MultiMatchAtom(t.Rpar.Value, b, ctxt);
                                            }
                                            else if (!t.Rpar.HasValue && !RparPropMatcher.Specified)
                                            {
                                                b2 = MatchResult.SingleElementSequence(b);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (IMatchResult r1 in b2)
                                            {
                                                b = r1;
                                                yield return b;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Mismatch on MaskFunction, either present without a
                                        // specified matcher or specified but absent. This yields
                                        // nothing.
                                        yield break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as a parenthesised type binder followed by one "(@`_.Name` :sub)"
            /// group per property, joined with "&amp;" in the same order the match checks them.
            /// Each property's matcher writes its own sub-pattern in place, so the output nests as
            /// deeply as the sub-matchers do.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlColumnMaskedOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With`").Append(" :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar`").Append(" :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Function`").Append(" :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Equal`").Append(" :");
                EqualPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaskFunction`").Append(" :");
                MaskFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar`").Append(" :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the property list opened by ": (" and the outer
                // group opened first.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlColumnOptionKeyword.  </para> 
        ///  <para>See  TSqlColumnOptionKeyword  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlColumnOptionKeyword _: (@`_.Keyword`)]]></pre>
        /// <seealso cref="TSqlColumnOptionKeyword"/>
        public class TSqlColumnOptionKeywordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the mandatory Keyword property. It is a plain IMatcher with no Specified
            /// flag, so Keyword is matched without any presence check.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            /// <summary>
            /// Stores the property matcher given by the caller. Match, MultiMatchCompound and
            /// GenerateMatchinePattern all delegate to it.
            /// </summary>
            public TSqlColumnOptionKeywordMatcher(IMatcher KeywordPropMatcher)
                : base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Single-result match. It starts from a successful empty result and folds in the
            /// property's result with Combine. A failing property result is returned as it is, so
            /// the caller sees that failure rather than a combined one. A compound of another type
            /// gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlColumnOptionKeyword)
                {
                    TSqlColumnOptionKeyword t = ((TSqlColumnOptionKeyword)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    // Keyword is matched as an atom.
                    a = KeywordPropMatcher.MatchAtom(t.Keyword);
                    if (!a.Success)
                    {
                        // Returning early drops c, which is safe here because c holds only the
                        // initial success.
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Yields exactly what the Keyword matcher yields for this node, starting from currBs.
            /// A compound of another type gives an empty sequence, whereas Match returns
            /// MatchResult.Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlColumnOptionKeyword)
                {
                    TSqlColumnOptionKeyword t = ((TSqlColumnOptionKeyword)compound);
                    foreach (IMatchResult r in KeywordPropMatcher.MultiMatchAtom(t.Keyword, b, ctxt))
                    {
                        b = r;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlColumnOptionKeyword _: ((@`_.Keyword` :K)))", where K is whatever the
            /// Keyword matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlColumnOptionKeyword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword`").Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlDataCompression.  </para> 
        ///  <para>See  TSqlDataCompression  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlDataCompression _: (@`_.Keyword`)&(@`_.OnPartitions`)]]></pre>
        /// <seealso cref="TSqlDataCompression"/>
        public class TSqlDataCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Mandatory atom property, matched with no presence check.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            /// <summary>
            /// Optional property. Its Specified flag says whether the pattern expects OnPartitions
            /// to be present, and its Matcher is used only when both sides agree that it is.
            /// </summary>
            private OptionMatcher OnPartitionsPropMatcher;

            /// <summary>
            /// Both sub-matchers are taken as given and kept for the matcher's lifetime.
            /// </summary>
            public TSqlDataCompressionMatcher(IMatcher KeywordPropMatcher, OptionMatcher OnPartitionsPropMatcher)
                : base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.OnPartitionsPropMatcher = OnPartitionsPropMatcher;
            }

            /// <summary>
            /// Checks Keyword and then OnPartitions, stopping at the first failure. The result on
            /// success is the combination of both property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlDataCompression)
                {
                    TSqlDataCompression t = ((TSqlDataCompression)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    a = KeywordPropMatcher.MatchAtom(t.Keyword);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                    // OnPartitions is a compound, so the delegated call is MatchCompound. Both
                    // sides absent counts as a success with nothing to combine. A present value
                    // without a specified matcher, or the reverse, fails.
                    if (t.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
                    {
                        a = OnPartitionsPropMatcher.Matcher.MatchCompound(t.OnPartitions.Value);
                    }
                    else if (!t.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
                    {
                        a = new MatchResult(true);
                    }
                    else
                    {
                        a = MatchResult.Fail;
                    }
                    // A failure from either branch is returned without the Keyword result that was
                    // already combined into c.
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// For each Keyword candidate, applies the OnPartitions presence rule and yields each
            /// resulting binding. The number of results is the Keyword candidates times the
            /// OnPartitions candidates for each, or zero if any step gives none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlDataCompression)
                {
                    TSqlDataCompression t = ((TSqlDataCompression)compound);
                    foreach (IMatchResult r in KeywordPropMatcher.MultiMatchAtom(t.Keyword, b, ctxt))
                    {
                        IEnumerable<IMatchResult> b0;
                        b = r;
                        // Same three-way rule as in Match, but every accepting branch produces a
                        // sequence so that the loop below handles all cases alike.
                        if (t.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
                        {
                            b0 = OnPartitionsPropMatcher.Matcher.MultiMatchCompound(t.OnPartitions.Value, b, ctxt);
                        }
                        else if (!t.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
                        {
                            b0 = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // A presence mismatch does not depend on the Keyword candidate, so it
                            // is met on the first iteration and leaving the loop yields nothing.
                            break;
                        }
                        foreach (IMatchResult a in b0)
                        {
                            b = a;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlDataCompression _: ((@`_.Keyword` :K)&amp;(@`_.OnPartitions` :P)))".
            /// The option matcher is asked to write its own text directly, not through its Matcher,
            /// whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDataCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword`").Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnPartitions`").Append(" :");
                OnPartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlEncryptionTypeEquals.  </para> 
        ///  <para>See  TSqlEncryptionTypeEquals  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlEncryptionTypeEquals _: (@`_.Keyword`)]]></pre>
        /// <seealso cref="TSqlEncryptionTypeEquals"/>
        public class TSqlEncryptionTypeEqualsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for this node's only property, which is matched as an atom without a
            /// presence check.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public TSqlEncryptionTypeEqualsMatcher(IMatcher KeywordPropMatcher)
                : base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// The result is the Keyword matcher's result combined onto an initial success, or that
            /// matcher's own failure, or MatchResult.Fail for a compound of another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlEncryptionTypeEquals)
                {
                    TSqlEncryptionTypeEquals t = ((TSqlEncryptionTypeEquals)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    a = KeywordPropMatcher.MatchAtom(t.Keyword);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Passes each Keyword binding through unchanged. The yielded results are exactly those
            /// of KeywordPropMatcher.MultiMatchAtom for this node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlEncryptionTypeEquals)
                {
                    TSqlEncryptionTypeEquals t = ((TSqlEncryptionTypeEquals)compound);
                    foreach (IMatchResult r in KeywordPropMatcher.MultiMatchAtom(t.Keyword, b, ctxt))
                    {
                        b = r;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Writes one property group, in the form "(TSqlEncryptionTypeEquals _: ((@`_.Keyword`
            /// :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlEncryptionTypeEquals _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword`").Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlFileStreamOn.  </para> 
        ///  <para>See  TSqlFileStreamOn  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlFileStreamOn _: (@`_.FilestreamValue`)]]></pre>
        /// <seealso cref="TSqlFileStreamOn"/>
        public class TSqlFileStreamOnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single FilestreamValue property. Unlike Keyword elsewhere in this
            /// file, this property is matched as a compound.
            /// </summary>
            private IMatcher FilestreamValuePropMatcher;

            /// <summary>
            /// Keeps the given matcher for use by all three operations.
            /// </summary>
            public TSqlFileStreamOnMatcher(IMatcher FilestreamValuePropMatcher)
                : base()
            {
                this.FilestreamValuePropMatcher = FilestreamValuePropMatcher;
            }

            /// <summary>
            /// One-property match. The FilestreamValue result decides the outcome, and a success is
            /// combined onto an initially successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlFileStreamOn)
                {
                    TSqlFileStreamOn t = ((TSqlFileStreamOn)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    // MatchCompound hands the nested node to the sub-matcher, which can match its
                    // structure rather than a single atom value.
                    a = FilestreamValuePropMatcher.MatchCompound(t.FilestreamValue);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Enumerates the bindings the FilestreamValue matcher finds, each continuing from
            /// currBs. A node of another type gives no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlFileStreamOn)
                {
                    TSqlFileStreamOn t = ((TSqlFileStreamOn)compound);
                    foreach (IMatchResult r in FilestreamValuePropMatcher.MultiMatchCompound(t.FilestreamValue, b, ctxt))
                    {
                        b = r;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Writes "(TSqlFileStreamOn _: ((@`_.FilestreamValue` :F)))", where F is the
            /// sub-matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFileStreamOn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FilestreamValue`").Append(" :");
                FilestreamValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlFillFactor.  </para> 
        ///  <para>See  TSqlFillFactor  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlFillFactor _: (@`_.FillfactorValue`)]]></pre>
        /// <seealso cref="TSqlFillFactor"/>
        public class TSqlFillFactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for FillfactorValue, a mandatory property that is matched as a compound.
            /// </summary>
            private IMatcher FillfactorValuePropMatcher;

            public TSqlFillFactorMatcher(IMatcher FillfactorValuePropMatcher)
                : base()
            {
                this.FillfactorValuePropMatcher = FillfactorValuePropMatcher;
            }

            /// <summary>
            /// Succeeds only if the node is a TSqlFillFactor and its FillfactorValue matches. The
            /// first failing result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlFillFactor)
                {
                    TSqlFillFactor t = ((TSqlFillFactor)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    a = FillfactorValuePropMatcher.MatchCompound(t.FillfactorValue);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Yields each binding produced by matching FillfactorValue as a compound, in the order
            /// the sub-matcher gives them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlFillFactor)
                {
                    TSqlFillFactor t = ((TSqlFillFactor)compound);
                    foreach (IMatchResult r in FillfactorValuePropMatcher.MultiMatchCompound(t.FillfactorValue, b, ctxt))
                    {
                        b = r;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Pattern text is one type binder with a single "@`_.FillfactorValue`" group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFillFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FillfactorValue`").Append(" :");
                FillfactorValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlGeneratedAsRow.  </para> 
        ///  <para>See  TSqlGeneratedAsRow  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlGeneratedAsRow _: (@`_.Keyword`)&(@`_.Hidden`)]]></pre>
        /// <seealso cref="TSqlGeneratedAsRow"/>
        public class TSqlGeneratedAsRowMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Mandatory atom property, checked before Hidden in every operation.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            /// <summary>
            /// Optional atom property. It uses the Specified/Matcher pair, so presence on the node
            /// must agree with the pattern.
            /// </summary>
            private OptionMatcher HiddenPropMatcher;

            public TSqlGeneratedAsRowMatcher(IMatcher KeywordPropMatcher, OptionMatcher HiddenPropMatcher)
                : base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.HiddenPropMatcher = HiddenPropMatcher;
            }

            /// <summary>
            /// Keyword must match first. Hidden then follows the three-way rule, and both results
            /// are combined on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlGeneratedAsRow)
                {
                    TSqlGeneratedAsRow t = ((TSqlGeneratedAsRow)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    a = KeywordPropMatcher.MatchAtom(t.Keyword);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                    // Hidden is an atom, so a present value goes to MatchAtom. For example, a node
                    // with no Hidden value checked against a matcher whose Specified is true gives
                    // MatchResult.Fail here.
                    if (t.Hidden.HasValue && HiddenPropMatcher.Specified)
                    {
                        a = HiddenPropMatcher.Matcher.MatchAtom(t.Hidden.Value);
                    }
                    else if (!t.Hidden.HasValue && !HiddenPropMatcher.Specified)
                    {
                        a = new MatchResult(true);
                    }
                    else
                    {
                        a = MatchResult.Fail;
                    }
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Nested enumeration over Keyword and then Hidden. Every yielded result extends a
            /// Keyword candidate with a Hidden candidate, or passes it through unchanged when both
            /// sides are absent.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlGeneratedAsRow)
                {
                    TSqlGeneratedAsRow t = ((TSqlGeneratedAsRow)compound);
                    foreach (IMatchResult r in KeywordPropMatcher.MultiMatchAtom(t.Keyword, b, ctxt))
                    {
                        IEnumerable<IMatchResult> b0;
                        b = r;
                        if (t.Hidden.HasValue && HiddenPropMatcher.Specified)
                        {
                            b0 = HiddenPropMatcher.Matcher.MultiMatchAtom(t.Hidden.Value, b, ctxt);
                        }
                        else if (!t.Hidden.HasValue && !HiddenPropMatcher.Specified)
                        {
                            b0 = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // Leaving the Keyword loop on a presence mismatch ends the sequence
                            // before any yield, because the test does not depend on r.
                            break;
                        }
                        foreach (IMatchResult a in b0)
                        {
                            b = a;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Keyword group and then the Hidden group, joined by "&amp;", inside the
            /// TSqlGeneratedAsRow binder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlGeneratedAsRow _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword`").Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Hidden`").Append(" :");
                HiddenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlIndexOptionCompressionDelay.  </para> 
        ///  <para>See  TSqlIndexOptionCompressionDelay  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlIndexOptionCompressionDelay _: (@`_.Delay`)&(@`_.Minutes`)]]></pre>
        /// <seealso cref="TSqlIndexOptionCompressionDelay"/>
        public class TSqlIndexOptionCompressionDelayMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for Delay, which is mandatory and matched as a compound node.
            /// </summary>
            private IMatcher DelayPropMatcher;

            /// <summary>
            /// Optional matcher for Minutes, which is matched as an atom when both the node and the
            /// pattern have it.
            /// </summary>
            private OptionMatcher MinutesPropMatcher;

            public TSqlIndexOptionCompressionDelayMatcher(IMatcher DelayPropMatcher, OptionMatcher MinutesPropMatcher)
                : base()
            {
                this.DelayPropMatcher = DelayPropMatcher;
                this.MinutesPropMatcher = MinutesPropMatcher;
            }

            /// <summary>
            /// Delay is checked first, as a compound. Minutes is then checked under the presence
            /// rule. Either failure ends the match with that failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlIndexOptionCompressionDelay)
                {
                    TSqlIndexOptionCompressionDelay t = ((TSqlIndexOptionCompressionDelay)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    a = DelayPropMatcher.MatchCompound(t.Delay);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                    // Both absent gives a plain success. A present Minutes with an unspecified
                    // matcher fails even if Delay matched.
                    if (t.Minutes.HasValue && MinutesPropMatcher.Specified)
                    {
                        a = MinutesPropMatcher.Matcher.MatchAtom(t.Minutes.Value);
                    }
                    else if (!t.Minutes.HasValue && !MinutesPropMatcher.Specified)
                    {
                        a = new MatchResult(true);
                    }
                    else
                    {
                        a = MatchResult.Fail;
                    }
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// For each Delay candidate, Minutes is applied under the presence rule, and each
            /// surviving binding is yielded. A Delay matcher with no candidates gives an empty
            /// result without Minutes being looked at.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlIndexOptionCompressionDelay)
                {
                    TSqlIndexOptionCompressionDelay t = ((TSqlIndexOptionCompressionDelay)compound);
                    foreach (IMatchResult r in DelayPropMatcher.MultiMatchCompound(t.Delay, b, ctxt))
                    {
                        IEnumerable<IMatchResult> b0;
                        b = r;
                        if (t.Minutes.HasValue && MinutesPropMatcher.Specified)
                        {
                            b0 = MinutesPropMatcher.Matcher.MultiMatchAtom(t.Minutes.Value, b, ctxt);
                        }
                        else if (!t.Minutes.HasValue && !MinutesPropMatcher.Specified)
                        {
                            b0 = MatchResult.SingleElementSequence(b);
                        }
                        else
                        {
                            // The presence outcome is the same for every Delay candidate, so this
                            // exit happens on the first pass and nothing is yielded.
                            break;
                        }
                        foreach (IMatchResult a in b0)
                        {
                            b = a;
                            yield return b;
                        }
                    }
                }
            }

            /// <summary>
            /// Output lists Delay before Minutes, matching the order in which both match methods
            /// check them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlIndexOptionCompressionDelay _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Delay`").Append(" :");
                DelayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Minutes`").Append(" :");
                MinutesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlIndexOptionDataCompression.  </para> 
        ///  <para>See  TSqlIndexOptionDataCompression  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlIndexOptionDataCompression _: (@`_.DataCompression`)]]></pre>
        /// <seealso cref="TSqlIndexOptionDataCompression"/>
        public class TSqlIndexOptionDataCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for DataCompression, the single mandatory property of this node, which is
            /// handed over as a compound.
            /// </summary>
            private IMatcher DataCompressionPropMatcher;

            public TSqlIndexOptionDataCompressionMatcher(IMatcher DataCompressionPropMatcher)
                : base()
            {
                this.DataCompressionPropMatcher = DataCompressionPropMatcher;
            }

            /// <summary>
            /// Its outcome depends only on DataCompression. A success is combined onto an initial
            /// success, and a failure is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult c;
                if (compound is TSqlIndexOptionDataCompression)
                {
                    TSqlIndexOptionDataCompression t = ((TSqlIndexOptionDataCompression)compound);
                    IMatchResult a;
                    c = new MatchResult(true);
                    // The nested node is passed whole to the sub-matcher, which may itself be a
                    // matcher from this file, such as the one for TSqlDataCompression.
                    a = DataCompressionPropMatcher.MatchCompound(t.DataCompression);
                    if (!a.Success)
                    {
                        return a;
                    }
                    c = c.Combine(a);
                }
                else
                {
                    c = MatchResult.Fail;
                }
                return c;
            }

            /// <summary>
            /// Yields the DataCompression bindings continuing from currBs. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b = currBs;
                if (compound is TSqlIndexOptionDataCompression)
                {
                    TSqlIndexOptionDataCompression t = ((TSqlIndexOptionDataCompression)compound);
                    foreach (IMatchResult r in DataCompressionPropMatcher.MultiMatchCompound(t.DataCompression, b, ctxt))
                    {
                        b = r;
                        yield return b;
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlIndexOptionDataCompression _: ((@`_.DataCompression` :D)))", with D
            /// written by the property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlIndexOptionDataCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataCompression`").Append(" :");
                DataCompressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary> 
        ///  <para>This class implements a matcher for  TSqlIndexOptionFillfactor.  </para> 
        ///  <para>See  TSqlIndexOptionFillfactor  for more details on the pattern and properties that are accepted.</para> 
        /// </summary> 
        ///
        /// <pre><![CDATA[ TSqlIndexOptionFillfactor _: (@`_.Fillfactor`)]]></pre>
        /// <seealso cref="TSqlIndexOptionFillfactor"/>
        public partial class TSqlIndexOptionFillfactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Fillfactor property named in the pattern above. It is typed as a
            /// plain IMatcher, as the other classes here do for the properties they match without a
            /// presence check.
            /// </summary>
            private IMatcher FillfactorPropMatcher;
        }
    }
}
