/*
 * Matches parsed wrapped-heading nodes (OraWrappedFunctionHeading, OraWrappedPackageBodyHeading,
 * OraWrappedPackageHeading, OraWrappedProcedureHeading, OraWrappedTypeBodyHeading) against
 * patterns built from per-property matchers. The matchers test the same four properties in a fixed
 * order: the optional Or, REPLACE and EditionableKeyword atoms through OptionMatcher members, then
 * the Name compound through an IMatcher. Match gives one answer. It stops at the first failing
 * property and folds each success into a running result. MultiMatchCompound walks the same order
 * lazily as nested loops, passing the running result from one property to the next so that every
 * combination of alternatives is yielded. GenerateMatchinePattern writes the pattern as text, with
 * each property matcher appending its own part.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class OraWrappedFunctionHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Lists every way an OraWrappedFunctionHeading can satisfy this pattern. It starts
            /// from currBs and extends it one property at a time, in the order Or, REPLACE,
            /// EditionableKeyword, Name. Nothing is tested until the caller iterates. Each yielded
            /// value is the result reached after the Name matcher, so a caller that takes only the
            /// first item does no further backtracking.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // current holds the result reached so far. Each loop level below resets it from
                // its own loop variable, so each alternative at a level starts from its parent's
                // result. It does not start from a deeper result left behind by the previous pass.
                Zenletia.Common.Tools.Matching.IMatchResult current = currBs;
                // For any other node type the iterator ends without yielding anything, and the
                // caller sees an empty sequence as no match.
                if (compound is OraWrappedFunctionHeading)
                {
                    OraWrappedFunctionHeading heading = ((OraWrappedFunctionHeading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> orMatches;
                    // The three option properties share one rule. A present value with a Specified
                    // matcher lets the atom matcher decide. An absent value with an unspecified
                    // matcher passes current through unchanged. Any other pairing fails: for
                    // example, a heading with no Or value against a Specified Or matcher yields
                    // nothing.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        // An atom matcher may return several results for one value, and each
                        // becomes a separate branch below. Here current is still currBs, so
                        // earlier bindings are passed in.
                        orMatches = OrPropMatcher.Matcher.MultiMatchAtom(heading.Or.Value, current, ctxt);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        // Wraps current in a one-item sequence so the loop below runs exactly once
                        // with the result unchanged. This keeps one code path for both the absent
                        // and the matched cases.
                        orMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        // The node and the pattern disagree about whether Or is present, so no
                        // result is produced.
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult orMatch in orMatches)
                    {
                        // Each Or alternative becomes the base that the REPLACE step extends.
                        current = orMatch;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> replaceMatches;
                        // This is rechecked for each Or alternative because the atom match is
                        // given the current result and may depend on it.
                        if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                        {
                            // MultiMatchAtom gets this branch's current value at call time, so
                            // later reassignments of current inside the loop do not change this
                            // sequence.
                            replaceMatches = REPLACEPropMatcher.Matcher.MultiMatchAtom(heading.REPLACE.Value, current, ctxt);
                        }
                        else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // Leaves the loop over Or alternatives, and since nothing follows that
                            // loop the sequence ends. The REPLACE pairing does not depend on which
                            // Or alternative is current, so no later alternative could pass it
                            // either.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult replaceMatch in replaceMatches)
                        {
                            // Fixes the base for the EditionableKeyword step to this REPLACE
                            // alternative.
                            current = replaceMatch;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> editionableMatches;
                            // Same option rule again, applied to the EditionableKeyword atom and
                            // its matcher.
                            if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(heading.EditionableKeyword.Value, current, ctxt);
                            }
                            else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                            {
                                // No EditionableKeyword on either side, so this level adds one
                                // pass-through branch.
                                editionableMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A presence mismatch on EditionableKeyword ends the whole
                                // enumeration, including any Or and REPLACE alternatives not yet
                                // tried.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult editionableMatch in editionableMatches)
                            {
                                // Resetting here matters because the Name loop below overwrites
                                // current with each Name result.
                                current = editionableMatch;
                                // Name is a compound, so its matcher's MultiMatchCompound is used.
                                // The sequence is obtained once per EditionableKeyword result,
                                // with current passed by value at that moment.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult nameMatch in NamePropMatcher.MultiMatchCompound(heading.Name, current, ctxt))
                                {
                                    current = nameMatch;
                                    // Each complete chain yields one result. If Name offers three
                                    // results under one EditionableKeyword result, three items
                                    // come out for that branch before the next branch is tried.
                                    yield return current;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends this matcher's pattern text to builder and nests each property matcher's own
            /// text in a group. With the property parts written as A, B, C and N, the output is
            /// (OraWrappedFunctionHeading _: ((@`_.Or` :A)&amp;(@`_.REPLACE`
            /// :B)&amp;(@`_.EditionableKeyword` :C)&amp;(@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append(@"(");
                // The _ written after the type name is the same token used in the @`_.Prop`
                // selectors that follow.
                builder.Append(@"OraWrappedFunctionHeading _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Or` :");
                // The Or option matcher writes its own text here, whether or not it is Specified.
                OrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                // The & joins follow the matching rule that all four properties must succeed, and
                // the groups appear in the same order the properties are matched.
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.REPLACE` :");
                REPLACEPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.EditionableKeyword` :");
                EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Name` :");
                // Name is the last group, as it is the last step when matching.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                // Closes the property group opened after the colon, then the outer group opened by
                // the first append. Removing either leaves the parentheses unbalanced.
                builder.Append(@")");
                builder.Append(@")");
            }
        }
        /// <summary>
        /// Matcher for OraWrappedPackageBodyHeading nodes. It has the same four properties and the
        /// same rules as the function heading matcher above, and differs only in the node type it
        /// accepts and names in its pattern.
        /// </summary>
        public class OraWrappedPackageBodyHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the optional Or atom. Its Specified flag must agree with whether the
            /// heading has an Or value, or matching fails.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher;
            /// <summary>
            /// Matcher for the optional REPLACE atom, under the same presence rule as Or.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher;
            /// <summary>
            /// Matcher for the optional EditionableKeyword atom, under the same presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher;
            /// <summary>
            /// Matches the Name compound. It is not optional: it runs whenever the three option
            /// checks pass.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            /// <summary>
            /// Stores the four property matchers unchanged. This class is not partial and only this
            /// constructor assigns the fields, so they stay fixed for the matcher's lifetime.
            /// </summary>
            public OraWrappedPackageBodyHeadingMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher,
                        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.OrPropMatcher = OrPropMatcher;
                this.REPLACEPropMatcher = REPLACEPropMatcher;
                this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Gives a single answer with no incoming result or context. It checks the node type,
            /// then Or, REPLACE, EditionableKeyword and Name in order. It returns the first failing
            /// field result as is, or otherwise the combination of all four field results.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult mr;
                if (compound is OraWrappedPackageBodyHeading)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mrField;
                    OraWrappedPackageBodyHeading heading = ((OraWrappedPackageBodyHeading)(compound));
                    // Starts from a successful result so that Combine can fold in each field's
                    // result in turn.
                    mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Same pairing rule as in MultiMatchCompound, but producing one result. For
                    // example, a heading with REPLACE present while the REPLACE matcher is not
                    // Specified gives Fail at that step.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        // MatchAtom is used rather than MultiMatchAtom because only one answer is
                        // needed here.
                        mrField = OrPropMatcher.Matcher.MatchAtom(heading.Or.Value);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        // Both sides agree Or is absent, which counts as success and adds nothing
                        // of its own.
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // The failing field result is returned in place of mr. Whatever earlier fields
                    // contributed is dropped, and later fields are never examined.
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    // Folds the Or result into the running result before REPLACE is tested.
                    mr = mr.Combine(mrField);
                    // REPLACE is checked only after Or has succeeded, so a failure here comes back
                    // as REPLACE's own result.
                    if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                    {
                        mrField = REPLACEPropMatcher.Matcher.MatchAtom(heading.REPLACE.Value);
                    }
                    else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Same early return as for Or, here on the REPLACE result.
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // EditionableKeyword is the last optional atom, tested only after Or and
                    // REPLACE have passed.
                    if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = EditionableKeywordPropMatcher.Matcher.MatchAtom(heading.EditionableKeyword.Value);
                    }
                    else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // Name is matched with MatchCompound, not MatchAtom, and is always consulted
                    // at this point.
                    mrField = NamePropMatcher.MatchCompound(heading.Name);
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    // mr now holds the combination of all four successful field results and is
                    // returned below.
                    mr = mr.Combine(mrField);
                }
                else
                {
                    // A wrong node type fails at once, without looking at any property.
                    mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Lazy multi-result form for OraWrappedPackageBodyHeading. It nests Or, REPLACE,
            /// EditionableKeyword and Name loops, and each loop extends the result handed down by
            /// the one outside it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // Running result. It is reset at the top of every loop level so that each
                // alternative at that level starts from its parent's result.
                Zenletia.Common.Tools.Matching.IMatchResult current = currBs;
                if (compound is OraWrappedPackageBodyHeading)
                {
                    OraWrappedPackageBodyHeading heading = ((OraWrappedPackageBodyHeading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> orMatches;
                    // A present Or with a Specified matcher delegates to the atom matcher. Both
                    // absent passes through. Any mix yields nothing.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        orMatches = OrPropMatcher.Matcher.MultiMatchAtom(heading.Or.Value, current, ctxt);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        // One-item sequence, so the REPLACE loop still runs once with the incoming
                        // result.
                        orMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        // Ends the enumeration with no results when the Or presence disagrees.
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult orMatch in orMatches)
                    {
                        current = orMatch;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> replaceMatches;
                        // Checked again for every Or alternative because each passes a different
                        // current to the atom matcher.
                        if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = REPLACEPropMatcher.Matcher.MultiMatchAtom(heading.REPLACE.Value, current, ctxt);
                        }
                        else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // Exits the Or loop, and with nothing after it the sequence finishes;
                            // a REPLACE presence mismatch would reject every Or alternative alike.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult replaceMatch in replaceMatches)
                        {
                            current = replaceMatch;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> editionableMatches;
                            // Option rule for EditionableKeyword, evaluated under each REPLACE
                            // alternative.
                            if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(heading.EditionableKeyword.Value, current, ctxt);
                            }
                            else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // Stops the whole enumeration on an EditionableKeyword presence
                                // mismatch.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult editionableMatch in editionableMatches)
                            {
                                current = editionableMatch;
                                // Name results are produced from the current EditionableKeyword
                                // branch, and each one is yielded as a complete match.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult nameMatch in NamePropMatcher.MultiMatchCompound(heading.Name, current, ctxt))
                                {
                                    current = nameMatch;
                                    // The yielded value carries everything bound along this path:
                                    // Or, REPLACE, EditionableKeyword, then Name.
                                    yield return current;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (OraWrappedPackageBodyHeading _: ((@`_.Or` :A)&amp;(@`_.REPLACE`
            /// :B)&amp;(@`_.EditionableKeyword` :C)&amp;(@`_.Name` :N))), where A, B, C and N are
            /// the texts appended by the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append(@"(");
                // Only the type name differs from the other matchers' pattern text.
                builder.Append(@"OraWrappedPackageBodyHeading _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Or` :");
                // Delegates to the Or option matcher so that its text sits inside this group.
                OrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.REPLACE` :");
                REPLACEPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.EditionableKeyword` :");
                EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Name` :");
                // The Name matcher appends its own nested pattern, which may itself be a full type
                // pattern like this one.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                // Closes the property group and then the outer group; the opening appends at the
                // top must stay balanced with these.
                builder.Append(@")");
                builder.Append(@")");
            }
        }
        /// <summary>
        /// Matcher for OraWrappedPackageHeading nodes, with the same Or, REPLACE,
        /// EditionableKeyword and Name rules as the package body matcher.
        /// </summary>
        public class OraWrappedPackageHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional Or matcher. Its Specified flag must match whether the heading carries an Or
            /// value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher;
            /// <summary>
            /// Required Name matcher, consulted once all three options agree.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            /// <summary>
            /// Keeps the four matchers as given. The class is not partial and only this constructor
            /// assigns them.
            /// </summary>
            public OraWrappedPackageHeadingMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher,
                        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.OrPropMatcher = OrPropMatcher;
                this.REPLACEPropMatcher = REPLACEPropMatcher;
                this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// One-shot match. It type-tests, checks the three options and then Name, and returns
            /// the first failing field result or the combined success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult mr;
                if (compound is OraWrappedPackageHeading)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mrField;
                    OraWrappedPackageHeading heading = ((OraWrappedPackageHeading)(compound));
                    // Successful starting point for the Combine chain.
                    mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // If the Or value is present and the matcher is Specified, the atom matcher
                    // decides. If both are absent, it succeeds. Otherwise the result is Fail.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        mrField = OrPropMatcher.Matcher.MatchAtom(heading.Or.Value);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // On failure the field's own result is returned, and mr with its earlier
                    // combinations is discarded.
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // REPLACE uses the same three-way rule, reached only after Or passed.
                    if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                    {
                        mrField = REPLACEPropMatcher.Matcher.MatchAtom(heading.REPLACE.Value);
                    }
                    else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // EditionableKeyword uses the same rule, reached only after Or and REPLACE
                    // passed.
                    if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = EditionableKeywordPropMatcher.Matcher.MatchAtom(heading.EditionableKeyword.Value);
                    }
                    else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // Name is matched as a compound and has no presence check of its own.
                    mrField = NamePropMatcher.MatchCompound(heading.Name);
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    // All four fields passed, so mr is their combination.
                    mr = mr.Combine(mrField);
                }
                else
                {
                    // Any node that is not an OraWrappedPackageHeading fails immediately.
                    mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Lazy enumeration for OraWrappedPackageHeading. Each yielded item is one consistent
            /// choice of Or, REPLACE, EditionableKeyword and Name results built on currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult current = currBs;
                // Other node types produce an empty sequence.
                if (compound is OraWrappedPackageHeading)
                {
                    OraWrappedPackageHeading heading = ((OraWrappedPackageHeading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> orMatches;
                    // Delegate, pass through or stop, depending on whether the value's presence
                    // agrees with Specified.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        orMatches = OrPropMatcher.Matcher.MultiMatchAtom(heading.Or.Value, current, ctxt);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        orMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        yield break;
                    }
                    // Each Or result is tried in turn as the base for the REPLACE step.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult orMatch in orMatches)
                    {
                        current = orMatch;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> replaceMatches;
                        if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = REPLACEPropMatcher.Matcher.MultiMatchAtom(heading.REPLACE.Value, current, ctxt);
                        }
                        else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // Ends the Or loop, and so the method; later Or alternatives would
                            // meet the same REPLACE mismatch.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult replaceMatch in replaceMatches)
                        {
                            current = replaceMatch;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> editionableMatches;
                            // EditionableKeyword rule, checked for each REPLACE result.
                            if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(heading.EditionableKeyword.Value, current, ctxt);
                            }
                            else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A presence mismatch here stops the entire sequence.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult editionableMatch in editionableMatches)
                            {
                                current = editionableMatch;
                                // Name alternatives extend the current EditionableKeyword result;
                                // each one is yielded.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult nameMatch in NamePropMatcher.MultiMatchCompound(heading.Name, current, ctxt))
                                {
                                    current = nameMatch;
                                    yield return current;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends (OraWrappedPackageHeading _: (...)) with the four property groups joined by
            /// &amp;, in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append(@"(");
                builder.Append(@"OraWrappedPackageHeading _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Or` :");
                // The Or option matcher supplies its own text, whatever its Specified state.
                OrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.REPLACE` :");
                REPLACEPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.EditionableKeyword` :");
                EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Name` :");
                // Name's sub-pattern goes last, mirroring the matching order.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
        /// <summary>
        /// Matcher for OraWrappedProcedureHeading nodes. It uses the same property rules as the
        /// other heading matchers here and accepts only that node type.
        /// </summary>
        public class OraWrappedProcedureHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional Or matcher, paired with the heading's Or presence.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher;
            /// <summary>
            /// Name matcher. It is always consulted after the options succeed.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            /// <summary>
            /// Stores the matchers. Only this constructor assigns them in this non-partial class.
            /// </summary>
            public OraWrappedProcedureHeadingMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher,
                        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.OrPropMatcher = OrPropMatcher;
                this.REPLACEPropMatcher = REPLACEPropMatcher;
                this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Type check, then Or, REPLACE, EditionableKeyword and Name in order. The first
            /// failure is returned unchanged; otherwise the combined results of all four are
            /// returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult mr;
                if (compound is OraWrappedProcedureHeading)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mrField;
                    OraWrappedProcedureHeading heading = ((OraWrappedProcedureHeading)(compound));
                    // Begins with a success so the first Combine has something to fold into.
                    mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // For example, a heading with Or present and a Specified Or matcher uses
                    // MatchAtom on that value. The same heading against an unspecified matcher
                    // fails.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        mrField = OrPropMatcher.Matcher.MatchAtom(heading.Or.Value);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // An early exit keeps later fields from being evaluated once one has failed.
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // REPLACE follows the same presence rule as Or.
                    if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                    {
                        mrField = REPLACEPropMatcher.Matcher.MatchAtom(heading.REPLACE.Value);
                    }
                    else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // EditionableKeyword follows the same presence rule.
                    if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = EditionableKeywordPropMatcher.Matcher.MatchAtom(heading.EditionableKeyword.Value);
                    }
                    else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // Name is matched with MatchCompound.
                    mrField = NamePropMatcher.MatchCompound(heading.Name);
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                }
                else
                {
                    // Non-procedure nodes fail without any property check.
                    mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return mr;
            }
            /// <summary>
            /// Lazy backtracking match for OraWrappedProcedureHeading. Results come out
            /// depth-first: all Name results for the first EditionableKeyword, REPLACE and Or
            /// choices before any later choice.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult current = currBs;
                if (compound is OraWrappedProcedureHeading)
                {
                    OraWrappedProcedureHeading heading = ((OraWrappedProcedureHeading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> orMatches;
                    // Or option rule: delegate, pass through unchanged, or yield nothing.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        orMatches = OrPropMatcher.Matcher.MultiMatchAtom(heading.Or.Value, current, ctxt);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        // With no Or on either side, current continues unchanged for one
                        // iteration.
                        orMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult orMatch in orMatches)
                    {
                        current = orMatch;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> replaceMatches;
                        if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = REPLACEPropMatcher.Matcher.MultiMatchAtom(heading.REPLACE.Value, current, ctxt);
                        }
                        else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                        {
                            replaceMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                        }
                        else
                        {
                            // Leaves the Or loop, which ends the method; a REPLACE mismatch holds
                            // for every Or alternative.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult replaceMatch in replaceMatches)
                        {
                            current = replaceMatch;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> editionableMatches;
                            if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                            {
                                // The atom matcher gets the current REPLACE result so it can
                                // extend that path.
                                editionableMatches = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(heading.EditionableKeyword.Value, current, ctxt);
                            }
                            else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                            {
                                editionableMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // An EditionableKeyword presence mismatch ends everything.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult editionableMatch in editionableMatches)
                            {
                                current = editionableMatch;
                                // The Name matcher extends this path; every result it gives is
                                // yielded.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult nameMatch in NamePropMatcher.MultiMatchCompound(heading.Name, current, ctxt))
                                {
                                    current = nameMatch;
                                    // Each yield is one full match for the procedure heading.
                                    yield return current;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (OraWrappedProcedureHeading _: ((@`_.Or` :A)&amp;(@`_.REPLACE`
            /// :B)&amp;(@`_.EditionableKeyword` :C)&amp;(@`_.Name` :N))), with the parts supplied
            /// by the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append(@"(");
                // The type name here must match the node type this matcher accepts.
                builder.Append(@"OraWrappedProcedureHeading _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Or` :");
                OrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.REPLACE` :");
                REPLACEPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.EditionableKeyword` :");
                EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Name` :");
                // Name's nested pattern text goes inside the last group.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }
        public partial class OraWrappedTypeBodyHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional Or matcher. Specified must agree with whether the heading has an Or value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher;
            /// <summary>
            /// Name matcher, consulted after the three option checks pass.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            /// <summary>
            /// Stores the four property matchers for use by Match and by other members of this
            /// partial class.
            /// </summary>
            public OraWrappedTypeBodyHeadingMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher OrPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher REPLACEPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher EditionableKeywordPropMatcher,
                        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.OrPropMatcher = OrPropMatcher;
                this.REPLACEPropMatcher = REPLACEPropMatcher;
                this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Single-answer match for OraWrappedTypeBodyHeading. It follows the same order and
            /// early-return rule as the other Match methods here.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult mr;
                if (compound is OraWrappedTypeBodyHeading)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult mrField;
                    OraWrappedTypeBodyHeading heading = ((OraWrappedTypeBodyHeading)(compound));
                    // A successful start value, into which each field result is combined.
                    mr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Present value and Specified matcher means the atom matcher decides. Both
                    // absent succeeds. A mix fails.
                    if (heading.Or.HasValue && OrPropMatcher.Specified)
                    {
                        mrField = OrPropMatcher.Matcher.MatchAtom(heading.Or.Value);
                    }
                    else if (!heading.Or.HasValue && !OrPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returns the failing field result directly, skipping the remaining fields.
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // REPLACE is tested only once Or has passed.
                    if (heading.REPLACE.HasValue && REPLACEPropMatcher.Specified)
                    {
                        mrField = REPLACEPropMatcher.Matcher.MatchAtom(heading.REPLACE.Value);
                    }
                    else if (!heading.REPLACE.HasValue && !REPLACEPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // EditionableKeyword is tested only once Or and REPLACE have passed.
                    if (heading.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = EditionableKeywordPropMatcher.Matcher.MatchAtom(heading.EditionableKeyword.Value);
                    }
                    else if (!heading.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
                    {
                        mrField = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mrField = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                    // Name is matched as a compound and has no presence check.
                    mrField = NamePropMatcher.MatchCompound(heading.Name);
                    if (!mrField.Success)
                    {
                        return mrField;
                    }
                    mr = mr.Combine(mrField);
                }
                else
                {
                    // Any other node type fails immediately.
                    mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return mr;
            }
        }
    }
}
