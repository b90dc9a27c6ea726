/*
 * These nested matchers test whether an Oracle ALTER TYPE AST node of one kind fits a pattern
 * built from per-property sub-matchers given to the constructor. Each one offers three operations.
 * Match gives a single result made by combining the sub-results. MultiMatchCompound lazily
 * enumerates every binding set by passing the current bindings through nested loops, one per
 * property, in a fixed order. GenerateMatchinePattern writes the pattern as text. Optional
 * properties share one rule: the node's value and the sub-matcher's Specified flag must both be
 * present or both be absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

#region UserCodeRegion
#endregion

namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        #region OraAlterTypeAddAttributeMatcher

        /// <summary>
        /// Matches an OraAlterTypeAddAttribute node by checking four properties in order: optional
        /// Lpar, the Attributes sequence, optional Rpar and optional DependentHandling.
        /// </summary>
        public class OraAlterTypeAddAttributeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for the opening parenthesis. Its Specified flag says whether the
            /// pattern expects Lpar to be present, and its Matcher is used only when both sides
            /// have a value.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Sequence matcher for the attribute column definitions. Match and MultiMatch both
            /// start it at index 0, so it sees the whole list.
            /// </summary>
            private ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Matched as a compound, unlike Lpar and Rpar, which are matched as atoms.
            /// </summary>
            private OptionMatcher DependentHandlingPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers without checking them; a null argument only shows up
            /// when Match or MultiMatchCompound reaches that property.
            /// </summary>
            public OraAlterTypeAddAttributeMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
            }

            #region Matching methods

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it starts from a success
            /// and folds in each property's sub-result with Combine. The first failing sub-result
            /// is returned at once, so later properties are not examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeAddAttribute)
                {
                    var c = (OraAlterTypeAddAttribute)compound;

                    var result = new MatchResult(true);
                    IMatchResult subMatch;

                    // Presence rule for an option: if the node has a value and the pattern is
                    // specified, the sub-matcher decides; if both are absent, the step succeeds;
                    // any other pairing fails. Example: a node without parentheses (Lpar absent)
                    // checked against a pattern that specifies Lpar falls to the else branch and
                    // fails.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        subMatch = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // Both sides are absent, so there is nothing to compare and the step
                        // counts as a plain success.
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        // The failing sub-result is returned as it is, not replaced by
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        return subMatch;
                    }
                    // Combine runs only after a success check, so result never takes in a failing
                    // sub-result.
                    result = result.Combine(subMatch);

                    // The sequence has no presence check. An empty Attributes list is passed on,
                    // and the sequence matcher decides.
                    subMatch = AttributesPropMatcher.Match(0, c.Attributes);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        subMatch = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                    {
                        subMatch = DependentHandlingPropMatcher.Matcher.MatchCompound(c.DependentHandling.Value);
                    }
                    else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    // All four checks passed, so result holds the four sub-results combined in
                    // property order.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields every binding set under which the node matches, starting from currBs;
            /// a node of another type yields nothing. Each property extends the bindings left by
            /// the previous one, so the output is the cross product of alternatives in property
            /// order. Example: two Lpar alternatives, each leading to three Attributes
            /// alternatives, with a single Rpar and DependentHandling outcome, yield six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                // baseBs holds the bindings reached so far on the current path. Each loop
                // overwrites it with its own alternative before going deeper, and each
                // sub-sequence is built from the value current at that moment.
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeAddAttribute)
                {
                    var c = (OraAlterTypeAddAttribute)compound;

                    IEnumerable<IMatchResult> lparBss;
                    // Same presence rule as in Match, but here a mismatch ends the whole
                    // enumeration with no result, because nothing has been yielded yet.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        lparBss = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, baseBs, ctxt);
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        lparBss = MatchResult.SingleElementSequence(baseBs);
                    else
                        yield break;

                    foreach (var resLparBs in lparBss)
                    {
                        baseBs = resLparBs;

                        // Called again for every Lpar alternative, each time starting from that
                        // alternative's bindings.
                        foreach (var resAttributesBs in AttributesPropMatcher.MultiMatch(0, c.Attributes, baseBs, ctxt))
                        {
                            baseBs = resAttributesBs;

                            IEnumerable<IMatchResult> rparBss;
                            // The presence test does not depend on the loop variables. A mismatch
                            // here is therefore hit on the first pass, before anything is yielded,
                            // and the method returns an empty sequence.
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                rparBss = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, baseBs, ctxt);
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                rparBss = MatchResult.SingleElementSequence(baseBs);
                            else
                                yield break;

                            foreach (var resRparBs in rparBss)
                            {
                                baseBs = resRparBs;

                                IEnumerable<IMatchResult> dependentHandlingBss;
                                if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                                    dependentHandlingBss = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(c.DependentHandling.Value, baseBs, ctxt);
                                else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                                    dependentHandlingBss = MatchResult.SingleElementSequence(baseBs);
                                else
                                    yield break;

                                foreach (var resDependentHandlingBs in dependentHandlingBss)
                                {
                                    baseBs = resDependentHandlingBs;

                                    // A binding set is produced only after all four properties
                                    // have matched on this path.
                                    yield return baseBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the pattern as text: the node type bound as _, then each property path with
            /// its sub-matcher's own pattern text, joined by &amp;. For sub-patterns P1 to P4 the
            /// output is (OraAlterTypeAddAttribute _: ((@`_.Lpar` :P1)&amp;(@`_.Attributes`
            /// :P2)&amp;(@`_.Rpar` :P3)&amp;(@`_.DependentHandling` :P4))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeAddAttribute _"); // Type to be matched open parenthesis
                // Opens the group that the Inheritance close parenthesis line closes. Each
                // property group below balances on its own, so the last two closing parentheses
                // match this one and the wrapping one.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DependentHandling` :");
                DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")"); // Inheritance close parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

        #region OraAlterTypeAddMethodMatcher

        /// <summary>
        /// Matches an OraAlterTypeAddMethod node on its Modifiers sequence, its required MethodSpec
        /// and its optional DependentHandling, in that order.
        /// </summary>
        public class OraAlterTypeAddMethodMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<OraCreateTypeInheritanceClause> ModifiersPropMatcher;
            /// <summary>
            /// A plain matcher rather than an OptionMatcher, so MethodSpec is handed to it with no
            /// presence check.
            /// </summary>
            private IMatcher MethodSpecPropMatcher;
            private OptionMatcher DependentHandlingPropMatcher;

            public OraAlterTypeAddMethodMatcher(ISeqMatcher<OraCreateTypeInheritanceClause> ModifiersPropMatcher, IMatcher MethodSpecPropMatcher, OptionMatcher DependentHandlingPropMatcher)
            {
                this.ModifiersPropMatcher = ModifiersPropMatcher;
                this.MethodSpecPropMatcher = MethodSpecPropMatcher;
                this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
            }

            #region Matching methods

            /// <summary>
            /// Same scheme as the attribute matcher: a wrong type fails, and each property's
            /// sub-result is combined in order, stopping at the first failure. Only
            /// DependentHandling uses the presence rule here.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeAddMethod)
                {
                    var c = (OraAlterTypeAddMethod)compound;

                    var result = new MatchResult(true);
                    IMatchResult subMatch;

                    // Modifiers are matched from index 0. An empty list is passed through to the
                    // sequence matcher.
                    subMatch = ModifiersPropMatcher.Match(0, c.Modifiers);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    // MethodSpec goes straight to MatchCompound; what happens with a missing value
                    // is up to the sub-matcher.
                    subMatch = MethodSpecPropMatcher.MatchCompound(c.MethodSpec);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    // Both present means the sub-matcher decides, both absent means success, and a
                    // mismatch means failure.
                    if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                    {
                        subMatch = DependentHandlingPropMatcher.Matcher.MatchCompound(c.DependentHandling.Value);
                    }
                    else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates the cross product of Modifiers, MethodSpec and DependentHandling
            /// alternatives, each extending the bindings from the step before. Example: two
            /// Modifiers alternatives, one MethodSpec alternative each, and a DependentHandling
            /// absent on both sides give two results, each being the MethodSpec bindings passed
            /// through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeAddMethod)
                {
                    var c = (OraAlterTypeAddMethod)compound;

                    // The outer loops have no presence checks, so they run once for each
                    // alternative their sub-matchers yield. Zero alternatives means no output.
                    foreach (var resModifiersBs in ModifiersPropMatcher.MultiMatch(0, c.Modifiers, baseBs, ctxt))
                    {
                        // Overwritten on every alternative, so the MethodSpec step always builds
                        // on the Modifiers bindings of the current path.
                        baseBs = resModifiersBs;

                        foreach (var resMethodSpecBs in MethodSpecPropMatcher.MultiMatchCompound(c.MethodSpec, baseBs, ctxt))
                        {
                            baseBs = resMethodSpecBs;

                            IEnumerable<IMatchResult> dependentHandlingBss;
                            // Checked inside the loops but independent of them, so a presence
                            // mismatch ends the enumeration on the first pass, before any result.
                            if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                                dependentHandlingBss = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(c.DependentHandling.Value, baseBs, ctxt);
                            else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                                dependentHandlingBss = MatchResult.SingleElementSequence(baseBs);
                            else
                                yield break;

                            foreach (var resDependentHandlingBs in dependentHandlingBss)
                            {
                                baseBs = resDependentHandlingBs;

                                yield return baseBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (OraAlterTypeAddMethod _: ((@`_.Modifiers`
            /// :P1)&amp;(@`_.MethodSpec` :P2)&amp;(@`_.DependentHandling` :P3))), where each P is
            /// the text written by the matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeAddMethod _"); // Type to be matched open parenthesis
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Modifiers` :");
                ModifiersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MethodSpec` :");
                MethodSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DependentHandling` :");
                DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")"); // Inheritance close parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

        #region OraAlterTypeCascadeClauseMatcher

        /// <summary>
        /// Matches an OraAlterTypeCascadeClause node. Both of its properties, TableDataHandling and
        /// Exceptions, are optional compounds.
        /// </summary>
        public class OraAlterTypeCascadeClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher TableDataHandlingPropMatcher;
            private OptionMatcher ExceptionsPropMatcher;

            /// <summary>
            /// The order of the arguments fixes which matcher checks which property; swapping them
            /// would check the wrong properties.
            /// </summary>
            public OraAlterTypeCascadeClauseMatcher(OptionMatcher TableDataHandlingPropMatcher, OptionMatcher ExceptionsPropMatcher)
            {
                this.TableDataHandlingPropMatcher = TableDataHandlingPropMatcher;
                this.ExceptionsPropMatcher = ExceptionsPropMatcher;
            }

            #region Matching methods

            /// <summary>
            /// Both options use the presence rule, TableDataHandling first. The first failure is
            /// returned, so a node missing both values, checked against a pattern that specifies
            /// both, fails on TableDataHandling.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeCascadeClause)
                {
                    var c = (OraAlterTypeCascadeClause)compound;

                    var result = new MatchResult(true);
                    IMatchResult subMatch;

                    if (c.TableDataHandling.HasValue && TableDataHandlingPropMatcher.Specified)
                    {
                        subMatch = TableDataHandlingPropMatcher.Matcher.MatchCompound(c.TableDataHandling.Value);
                    }
                    else if (!c.TableDataHandling.HasValue && !TableDataHandlingPropMatcher.Specified)
                    {
                        // A node with neither option, checked against a pattern that specifies
                        // neither, succeeds with just two empty successes combined.
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    if (c.Exceptions.HasValue && ExceptionsPropMatcher.Specified)
                    {
                        subMatch = ExceptionsPropMatcher.Matcher.MatchCompound(c.Exceptions.Value);
                    }
                    else if (!c.Exceptions.HasValue && !ExceptionsPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the TableDataHandling alternatives, each extended by the Exceptions
            /// alternatives. When both options are absent on both sides, it yields currBs once,
            /// passed through unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeCascadeClause)
                {
                    var c = (OraAlterTypeCascadeClause)compound;

                    IEnumerable<IMatchResult> tableDataHandlingBss;
                    // A TableDataHandling mismatch ends the enumeration before any result.
                    if (c.TableDataHandling.HasValue && TableDataHandlingPropMatcher.Specified)
                        tableDataHandlingBss = TableDataHandlingPropMatcher.Matcher.MultiMatchCompound(c.TableDataHandling.Value, baseBs, ctxt);
                    else if (!c.TableDataHandling.HasValue && !TableDataHandlingPropMatcher.Specified)
                        tableDataHandlingBss = MatchResult.SingleElementSequence(baseBs);
                    else
                        yield break;

                    foreach (var resTableDataHandlingBs in tableDataHandlingBss)
                    {
                        baseBs = resTableDataHandlingBs;

                        IEnumerable<IMatchResult> exceptionsBss;
                        // On an Exceptions mismatch, break leaves the outer loop, and since
                        // nothing follows that loop the method ends. The test does not depend on
                        // the loop, so it fires on the first pass and no result is produced.
                        if (c.Exceptions.HasValue && ExceptionsPropMatcher.Specified)
                            exceptionsBss = ExceptionsPropMatcher.Matcher.MultiMatchCompound(c.Exceptions.Value, baseBs, ctxt);
                        else if (!c.Exceptions.HasValue && !ExceptionsPropMatcher.Specified)
                            exceptionsBss = MatchResult.SingleElementSequence(baseBs);
                        else
                            break;

                        foreach (var resExceptionsBs in exceptionsBss)
                        {
                            baseBs = resExceptionsBs;

                            yield return baseBs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns P1 and P2 this writes (OraAlterTypeCascadeClause _:
            /// ((@`_.TableDataHandling` :P1)&amp;(@`_.Exceptions` :P2))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeCascadeClause _"); // Type to be matched open parenthesis
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableDataHandling` :");
                TableDataHandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Exceptions` :");
                ExceptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")"); // Inheritance close parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

        #region OraAlterTypeConvertToSubstitutableMatcher

        /// <summary>
        /// Matches any OraAlterTypeConvertToSubstitutable node. No properties are checked, so the
        /// node type alone decides.
        /// </summary>
        public class OraAlterTypeConvertToSubstitutableMatcher : BaseTypeMatcher
        {

            public OraAlterTypeConvertToSubstitutableMatcher()
            {
            }

            #region Matching methods

            /// <summary>
            /// Returns a new success for the right type and MatchResult.Fail for any other; the
            /// cast into c is not used further.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeConvertToSubstitutable)
                {
                    var c = (OraAlterTypeConvertToSubstitutable)compound;

                    var result = new MatchResult(true);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For the right type, yields currBs once, unchanged and with no bindings added; for
            /// any other type, yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeConvertToSubstitutable)
                {
                    var c = (OraAlterTypeConvertToSubstitutable)compound;


                    yield return baseBs;
                }
            }

            /// <summary>
            /// With no properties there is no inheritance group, so the text is just
            /// (OraAlterTypeConvertToSubstitutable _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeConvertToSubstitutable _"); // Type to be matched open parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

        #region OraAlterTypeDependentHandlingMatcher

        /// <summary>
        /// Matches an OraAlterTypeDependentHandling node. Its Handling value is a two-way choice:
        /// alternative 1 is matched as an atom and alternative 2 as a compound.
        /// </summary>
        public class OraAlterTypeDependentHandlingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds, in Kind, the alternative number the pattern expects, along with the
            /// sub-matcher used for that alternative.
            /// </summary>
            private ChoiceMatcher HandlingPropMatcher;

            public OraAlterTypeDependentHandlingMatcher(ChoiceMatcher HandlingPropMatcher)
            {
                this.HandlingPropMatcher = HandlingPropMatcher;
            }

            #region Matching methods

            /// <summary>
            /// The node's Handling.Kind must equal the pattern's Kind; then Kind 1 reads Value1 and
            /// Kind 2 reads Value2. Example: node Kind 2 with pattern Kind 2 calls MatchCompound on
            /// Value2, while node Kind 1 against pattern Kind 2 fails without calling the
            /// sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeDependentHandling)
                {
                    var c = (OraAlterTypeDependentHandling)compound;

                    var result = new MatchResult(true);
                    IMatchResult subMatch;

                    if (c.Handling.Kind == HandlingPropMatcher.Kind)
                    {
                        // Equal kinds other than 1 or 2 still fail, because no value slot is read
                        // for them.
                        if (c.Handling.Kind == 1)
                            subMatch = HandlingPropMatcher.Matcher.MatchAtom(c.Handling.Value1);
                        else if (c.Handling.Kind == 2)
                            subMatch = HandlingPropMatcher.Matcher.MatchCompound(c.Handling.Value2);
                        else
                            subMatch = MatchResult.Fail;
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeDependentHandling)
                {
                    var c = (OraAlterTypeDependentHandling)compound;

                    // Same kind test as Match. A kind mismatch or an unknown kind yields nothing;
                    // otherwise every binding set from the chosen alternative's sub-matcher is
                    // passed on.
                    if (c.Handling.Kind == HandlingPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> handlingBss;
                        if (c.Handling.Kind == 1)
                            handlingBss = HandlingPropMatcher.Matcher.MultiMatchAtom(c.Handling.Value1, baseBs, ctxt);
                        else if (c.Handling.Kind == 2)
                            handlingBss = HandlingPropMatcher.Matcher.MultiMatchCompound(c.Handling.Value2, baseBs, ctxt);
                        else
                            yield break;

                        // Each alternative from the sub-matcher is yielded as it is, since
                        // Handling is the only property.
                        foreach (var resHandlingBs in handlingBss)
                        {
                            baseBs = resHandlingBs;

                            yield return baseBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraAlterTypeDependentHandling _: ((@`_.Handling` :P))), where P is the
            /// choice matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeDependentHandling _"); // Type to be matched open parenthesis
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Handling` :");
                HandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")"); // Inheritance close parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

        #region OraAlterTypeDropAttributeMatcher

        /// <summary>
        /// Matches an OraAlterTypeDropAttribute node the same way the add-attribute matcher does,
        /// with the same four properties in the same order. Only the Attributes element type
        /// differs: names here, instead of column definitions.
        /// </summary>
        public class OraAlterTypeDropAttributeMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Sequence matcher over attribute names, started at index 0 in both matching methods.
            /// </summary>
            private ISeqMatcher<SqlName> AttributesPropMatcher;
            private OptionMatcher RparPropMatcher;
            private OptionMatcher DependentHandlingPropMatcher;

            public OraAlterTypeDropAttributeMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
            }

            #region Matching methods

            /// <summary>
            /// A wrong type fails. Otherwise Lpar, Attributes, Rpar and DependentHandling are
            /// checked in order and combined, and the first failing sub-result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAlterTypeDropAttribute)
                {
                    var c = (OraAlterTypeDropAttribute)compound;

                    var result = new MatchResult(true);
                    IMatchResult subMatch;

                    // Option rule: present and specified means the sub-matcher decides, absent and
                    // unspecified means success, and any other pairing fails. Example: a node with
                    // parentheses (Lpar present), checked against a pattern that leaves Lpar
                    // unspecified, fails.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        subMatch = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    // The sequence has no presence rule; an empty list goes straight to the
                    // sequence matcher.
                    subMatch = AttributesPropMatcher.Match(0, c.Attributes);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        subMatch = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                    {
                        // DependentHandling is a compound, so it goes through MatchCompound, while
                        // Lpar and Rpar above go through MatchAtom.
                        subMatch = DependentHandlingPropMatcher.Matcher.MatchCompound(c.DependentHandling.Value);
                    }
                    else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                    {
                        subMatch = new MatchResult(true);
                    }
                    else
                    {
                        subMatch = MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    result = result.Combine(subMatch);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes the bindings through Lpar, Attributes, Rpar and DependentHandling
            /// alternatives in nested loops and yields one result per complete path. Any presence
            /// mismatch ends the enumeration before the first result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult baseBs = currBs;

                if (compound is OraAlterTypeDropAttribute)
                {
                    var c = (OraAlterTypeDropAttribute)compound;

                    IEnumerable<IMatchResult> lparBss;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        lparBss = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, baseBs, ctxt);
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        lparBss = MatchResult.SingleElementSequence(baseBs);
                    else
                        yield break;

                    foreach (var resLparBs in lparBss)
                    {
                        baseBs = resLparBs;

                        // Attributes alternatives are enumerated afresh for each Lpar alternative,
                        // starting from that alternative's bindings.
                        foreach (var resAttributesBs in AttributesPropMatcher.MultiMatch(0, c.Attributes, baseBs, ctxt))
                        {
                            baseBs = resAttributesBs;

                            IEnumerable<IMatchResult> rparBss;
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                rparBss = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, baseBs, ctxt);
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                rparBss = MatchResult.SingleElementSequence(baseBs);
                            else
                                yield break;

                            foreach (var resRparBs in rparBss)
                            {
                                baseBs = resRparBs;

                                IEnumerable<IMatchResult> dependentHandlingBss;
                                // The pass-through when both sides are absent keeps the loop below
                                // running once with the Rpar bindings.
                                if (c.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                                    dependentHandlingBss = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(c.DependentHandling.Value, baseBs, ctxt);
                                else if (!c.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                                    dependentHandlingBss = MatchResult.SingleElementSequence(baseBs);
                                else
                                    yield break;

                                foreach (var resDependentHandlingBs in dependentHandlingBss)
                                {
                                    baseBs = resDependentHandlingBs;

                                    yield return baseBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (OraAlterTypeDropAttribute _: ((@`_.Lpar` :P1)&amp;(@`_.Attributes`
            /// :P2)&amp;(@`_.Rpar` :P3)&amp;(@`_.DependentHandling` :P4))). The text differs from
            /// the add-attribute form only in the type name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("("); // Wrapping open parenthesis
                builder.Append("OraAlterTypeDropAttribute _"); // Type to be matched open parenthesis
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DependentHandling` :");
                DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")"); // Inheritance close parenthesis
                builder.Append(")"); // Matcher close parenthesis
            }
            #endregion
        }

        #endregion

    }
}
