/*
 * Nested matcher classes that check Oracle SQL syntax-tree nodes against a pattern, one class per
 * node type. Most of the classes follow the same three-part protocol. Match tests a node once and
 * stops at the first failing property. MultiMatchCompound lazily enumerates every way the node's
 * properties can match, passing the running result from one property matcher into the next so that
 * choices made earlier constrain later ones. GenerateMatchinePattern writes the same structure as
 * pattern text. Optional properties use OptionMatcher, two-way alternatives use ChoiceMatcher, and
 * required children use a plain IMatcher.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraFileWithClobOrBinaryAndLobParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates all match results for the three properties in order: FileKeyw, then
            /// ClobOrBinaryXml, then LobClause. It nests one loop per property, so the outputs
            /// multiply. For example, if FileKeyw yields 2 results and ClobOrBinaryXml yields 3 for
            /// each of them, and LobClause is absent and unspecified, then 6 results come out.
            /// Because this is an iterator, no property matcher runs until the caller starts
            /// pulling results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // r17 holds the running result. It starts as the caller's currBs and is replaced
                // by each inner result before the next property is tried, so every yielded value
                // carries the bindings of all three properties.
                IMatchResult r17 = currBs;
                // A node of any other type produces an empty sequence, not a failure result.
                if (compound is OraFileWithClobOrBinaryAndLobParameter)
                {
                    OraFileWithClobOrBinaryAndLobParameter c = (OraFileWithClobOrBinaryAndLobParameter)compound;
                    IEnumerable<IMatchResult> r1;
                    // An optional property matches only when the node and the pattern agree. If
                    // both have the value, matching is delegated to the inner matcher. If neither
                    // has it, the current result passes through unchanged as a one-element
                    // sequence. If only one side has it, the enumeration ends with nothing
                    // yielded.
                    if (c.FileKeyw.HasValue && FileKeywPropMatcher.Specified)
                        r1 = FileKeywPropMatcher.Matcher.MultiMatchAtom(c.FileKeyw.Value, r17, ctxt);
                    else if (!c.FileKeyw.HasValue && !FileKeywPropMatcher.Specified)
                        r1 = MatchResult.SingleElementSequence(r17);
                    else
                        yield break;
                    foreach (IMatchResult r2 in r1)
                    {
                        // Reassigning here, rather than reusing currBs, makes ClobOrBinaryXml
                        // match against whatever FileKeyw bound in this particular alternative.
                        r17 = r2;
                        IEnumerable<IMatchResult> r4;
                        // The node's alternative must be the same kind the pattern expects. A node
                        // holding kind 2 never matches a pattern for kind 1, even if the values
                        // would otherwise agree.
                        if (c.ClobOrBinaryXml.Kind == ClobOrBinaryXmlPropMatcher.Kind)
                        {
                            switch (c.ClobOrBinaryXml.Kind)
                            {
                                // Kind 1 holds an atom in Value1, so it goes through
                                // MultiMatchAtom. Kind 2 holds a compound in Value2 and goes
                                // through MultiMatchCompound.
                                case 1/*Atom*/:
                                    r4 = ClobOrBinaryXmlPropMatcher.Matcher.MultiMatchAtom(c.ClobOrBinaryXml.Value1, r17, ctxt);
                                    break;
                                case 2/*Compound*/:
                                    r4 = ClobOrBinaryXmlPropMatcher.Matcher.MultiMatchCompound(c.ClobOrBinaryXml.Value2, r17, ctxt);
                                    break;
                                // Any other kind, including one that equals the pattern's kind but
                                // is neither 1 nor 2, ends the whole enumeration.
                                default:
                                    yield break;
                            }
                        }
                        else
                            yield break;
                        foreach (IMatchResult r5 in r4)
                        {
                            r17 = r5;
                            IEnumerable<IMatchResult> r7;
                            // LobClause is optional and is checked with the same agree-or-stop
                            // rule as FileKeyw. A mismatch here stops every remaining outer
                            // alternative too, not just the current one.
                            if (c.LobClause.HasValue && LobClausePropMatcher.Specified)
                                r7 = LobClausePropMatcher.Matcher.MultiMatchCompound(c.LobClause.Value, r17, ctxt);
                            else if (!c.LobClause.HasValue && !LobClausePropMatcher.Specified)
                                r7 = MatchResult.SingleElementSequence(r17);
                            else
                                yield break;
                            // Only results that have passed all three properties reach the caller.
                            // There is one per surviving combination.
                            foreach (IMatchResult r8 in r7)
                            {
                                r17 = r8;
                                yield return r17;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as nested parentheses with the three property sub-patterns joined
            /// by "&amp;". The text for each is supplied by its property matcher, so the output
            /// nests as deeply as the matcher tree does.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraFileWithClobOrBinaryAndLobParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileKeyw` :");
                FileKeywPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ClobOrBinaryXml` :");
                ClobOrBinaryXmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LobClause` :");
                LobClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with no properties to compare, so the node's type is the only test.
        /// </summary>
        public class OraForeignKeyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Succeeds with a fresh successful result for any OraForeignKey and fails for any
            /// other node type. There are no bindings to combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraForeignKey)
                {
                    OraForeignKey c = (OraForeignKey)compound;
                    r9 = new MatchResult(true);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// Yields the incoming result unchanged, exactly once, for an OraForeignKey. It yields
            /// nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraForeignKey)
                {
                    OraForeignKey c = (OraForeignKey)compound;
                    yield return r17;
                }
            }

            /// <summary>
            /// Writes the fixed text "(OraForeignKey _)", with no property sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraForeignKey _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose single required property, Name, must satisfy the nested matcher
        /// supplied at construction.
        /// </summary>
        public class OraForExchangeMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public OraForExchangeMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Starts from a successful result and combines in the Name result. If Name fails, that
            /// failing result is returned as is, without being combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraForExchange)
                {
                    OraForExchange c = (OraForExchange)compound;
                    r9 = new MatchResult(true);
                    IMatchResult r0;
                    r0 = NamePropMatcher.MatchCompound(c.Name);
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// Produces one output per result of the Name matcher, each seeded with the caller's
            /// current result. Name is required, so there is no absent-versus-unspecified branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraForExchange)
                {
                    OraForExchange c = (OraForExchange)compound;
                    foreach (IMatchResult r0 in NamePropMatcher.MultiMatchCompound(c.Name, r17, ctxt))
                    {
                        r17 = r0;
                        yield return r17;
                    }
                }
            }

            /// <summary>
            /// For a nested pattern X, this writes "(OraForExchange _: ((@`_.Name` :" followed by X
            /// and then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraForExchange _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with two optional compound properties, CommonSequence and
        /// IdentitySequence. Each one must agree with the pattern on whether it is present.
        /// </summary>
        public class OraGeneratedAsIdentityMatcher : BaseTypeMatcher
        {
            private OptionMatcher CommonSequencePropMatcher;
            private OptionMatcher IdentitySequencePropMatcher;

            public OraGeneratedAsIdentityMatcher(OptionMatcher CommonSequencePropMatcher, OptionMatcher IdentitySequencePropMatcher)
            {
                this.CommonSequencePropMatcher = CommonSequencePropMatcher;
                this.IdentitySequencePropMatcher = IdentitySequencePropMatcher;
            }

            /// <summary>
            /// Checks CommonSequence first and then IdentitySequence, and returns the first failing
            /// result unchanged. When both succeed, their results are merged into the one returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraGeneratedAsIdentity)
                {
                    OraGeneratedAsIdentity c = (OraGeneratedAsIdentity)compound;
                    r9 = new MatchResult(true);
                    IMatchResult r0;
                    // Present and specified delegates to the inner matcher. Absent and unspecified
                    // counts as success. Any other combination fails.
                    if (c.CommonSequence.HasValue && CommonSequencePropMatcher.Specified)
                        r0 = CommonSequencePropMatcher.Matcher.MatchCompound(c.CommonSequence.Value);
                    else if (!c.CommonSequence.HasValue && !CommonSequencePropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    // Returning here skips IdentitySequence entirely. The caller sees the
                    // property's own failing result, not a combined one.
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                    if (c.IdentitySequence.HasValue && IdentitySequencePropMatcher.Specified)
                        r0 = IdentitySequencePropMatcher.Matcher.MatchCompound(c.IdentitySequence.Value);
                    else if (!c.IdentitySequence.HasValue && !IdentitySequencePropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// Nests IdentitySequence matching inside every CommonSequence result, so each result
            /// yielded carries the bindings of both properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraGeneratedAsIdentity)
                {
                    OraGeneratedAsIdentity c = (OraGeneratedAsIdentity)compound;
                    IEnumerable<IMatchResult> r1;
                    if (c.CommonSequence.HasValue && CommonSequencePropMatcher.Specified)
                        r1 = CommonSequencePropMatcher.Matcher.MultiMatchCompound(c.CommonSequence.Value, r17, ctxt);
                    else if (!c.CommonSequence.HasValue && !CommonSequencePropMatcher.Specified)
                        r1 = MatchResult.SingleElementSequence(r17);
                    else
                        yield break;
                    foreach (IMatchResult r2 in r1)
                    {
                        r17 = r2;
                        IEnumerable<IMatchResult> r4;
                        // This presence check does not depend on r2, so a mismatch gives the same
                        // outcome on the first outer alternative. The enumeration then ends before
                        // anything is yielded.
                        if (c.IdentitySequence.HasValue && IdentitySequencePropMatcher.Specified)
                            r4 = IdentitySequencePropMatcher.Matcher.MultiMatchCompound(c.IdentitySequence.Value, r17, ctxt);
                        else if (!c.IdentitySequence.HasValue && !IdentitySequencePropMatcher.Specified)
                            r4 = MatchResult.SingleElementSequence(r17);
                        else
                            yield break;
                        foreach (IMatchResult r5 in r4)
                        {
                            r17 = r5;
                            yield return r17;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type header followed by the two property sub-patterns joined by "&amp;",
            /// in the same order that MultiMatchCompound checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraGeneratedAsIdentity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommonSequence` :");
                CommonSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IdentitySequence` :");
                IdentitySequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Like the foreign-key matcher, this matches on node type alone. It succeeds for every
        /// OraIdentityLimitValue and yields the incoming result once.
        /// </summary>
        public class OraIdentityLimitValueMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraIdentityLimitValue)
                {
                    OraIdentityLimitValue c = (OraIdentityLimitValue)compound;
                    r9 = new MatchResult(true);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraIdentityLimitValue)
                {
                    OraIdentityLimitValue c = (OraIdentityLimitValue)compound;
                    yield return r17;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIdentityLimitValue _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an optional opening token, a required sequence of common sequence options, and
        /// an optional closing token, in that order.
        /// </summary>
        public class OraIdentitySequenceOptionsMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Matches the whole CommonSequenceOption collection as a sequence, rather than one
            /// element at a time.
            /// </summary>
            private ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher;
            private OptionMatcher RparPropMatcher;

            public OraIdentitySequenceOptionsMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.CommonSequenceOptionPropMatcher = CommonSequenceOptionPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraIdentitySequenceOptions)
                {
                    OraIdentitySequenceOptions c = (OraIdentitySequenceOptions)compound;
                    r9 = new MatchResult(true);
                    IMatchResult r0;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        r0 = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                    // The sequence matcher gets 0 and the full collection. Its result must
                    // succeed, like a required property, before Rpar is checked.
                    r0 = CommonSequenceOptionPropMatcher.Match(0, c.CommonSequenceOption);
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                        r0 = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// This is three nested enumerations: Lpar, then every way the option sequence can
            /// match, then Rpar. Each stage receives the result the previous stage produced in its
            /// current alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraIdentitySequenceOptions)
                {
                    OraIdentitySequenceOptions c = (OraIdentitySequenceOptions)compound;
                    IEnumerable<IMatchResult> r1;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        r1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, r17, ctxt);
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        r1 = MatchResult.SingleElementSequence(r17);
                    else
                        yield break;
                    foreach (IMatchResult r2 in r1)
                    {
                        r17 = r2;
                        // The sequence matcher can yield several results for one input. Each of
                        // them is carried separately into the Rpar check.
                        foreach (IMatchResult r3 in CommonSequenceOptionPropMatcher.MultiMatch(0, c.CommonSequenceOption, r17, ctxt))
                        {
                            r17 = r3;
                            IEnumerable<IMatchResult> r5;
                            // A presence mismatch on Rpar ends the entire enumeration, even if
                            // other sequence alternatives remain untried.
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                r5 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, r17, ctxt);
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                r5 = MatchResult.SingleElementSequence(r17);
                            else
                                yield break;
                            foreach (IMatchResult r6 in r5)
                            {
                                r17 = r6;
                                yield return r17;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three property sub-patterns in node order, with the sequence matcher
            /// writing its own text for the middle part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIdentitySequenceOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommonSequenceOption` :");
                CommonSequenceOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose StartWithOption holds one of two compound alternatives. The pattern
        /// fixes which alternative is allowed.
        /// </summary>
        public class OraIdentityStartWithOptionMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher StartWithOptionPropMatcher;

            public OraIdentityStartWithOptionMatcher(ChoiceMatcher StartWithOptionPropMatcher)
            {
                this.StartWithOptionPropMatcher = StartWithOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraIdentityStartWithOption)
                {
                    OraIdentityStartWithOption c = (OraIdentityStartWithOption)compound;
                    r9 = new MatchResult(true);
                    IMatchResult r0;
                    // The kinds must be equal before any value is compared. A different kind fails
                    // without consulting the inner matcher.
                    if (c.StartWithOption.Kind == StartWithOptionPropMatcher.Kind)
                    {
                        switch (c.StartWithOption.Kind)
                        {
                            // Both alternatives hold compounds, so both go to MatchCompound and
                            // differ only in which value slot is read.
                            case 1:
                                r0 = StartWithOptionPropMatcher.Matcher.MatchCompound(c.StartWithOption.Value1);
                                break;
                            case 2:
                                r0 = StartWithOptionPropMatcher.Matcher.MatchCompound(c.StartWithOption.Value2);
                                break;
                            // An equal kind outside 1 and 2 still fails, which keeps unexpected
                            // kinds from counting as matches.
                            default:
                                r0 = MatchResult.Fail;
                                break;
                        }
                    }
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// When the kinds differ, nothing is yielded. When they agree, the chosen alternative's
            /// results are passed through one by one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraIdentityStartWithOption)
                {
                    OraIdentityStartWithOption c = (OraIdentityStartWithOption)compound;
                    if (c.StartWithOption.Kind == StartWithOptionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r1;
                        switch (c.StartWithOption.Kind)
                        {
                            case 1:
                                r1 = StartWithOptionPropMatcher.Matcher.MultiMatchCompound(c.StartWithOption.Value1, r17, ctxt);
                                break;
                            case 2:
                                r1 = StartWithOptionPropMatcher.Matcher.MultiMatchCompound(c.StartWithOption.Value2, r17, ctxt);
                                break;
                            default:
                                // A kind other than 1 or 2 yields nothing, which matches the
                                // failure Match gives in the same case.
                                yield break;
                        }
                        foreach (IMatchResult r2 in r1)
                        {
                            r17 = r2;
                            yield return r17;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraIdentityStartWithOption _: ((@`_.StartWithOption` :" followed by the
            /// choice matcher's own pattern text and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIdentityStartWithOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartWithOption` :");
                StartWithOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a required EnableDisable atom followed by two optional atoms, All and Keys.
        /// </summary>
        public class OraLogicalReplicationMatcher : BaseTypeMatcher
        {
            private IMatcher EnableDisablePropMatcher;
            private OptionMatcher AllPropMatcher;
            private OptionMatcher KeysPropMatcher;

            public OraLogicalReplicationMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher AllPropMatcher, OptionMatcher KeysPropMatcher)
            {
                this.EnableDisablePropMatcher = EnableDisablePropMatcher;
                this.AllPropMatcher = AllPropMatcher;
                this.KeysPropMatcher = KeysPropMatcher;
            }

            /// <summary>
            /// Checks EnableDisable, All and Keys in order, combining each success into r9 and
            /// returning the first failure directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r9;
                if (compound is OraLogicalReplication)
                {
                    OraLogicalReplication c = (OraLogicalReplication)compound;
                    r9 = new MatchResult(true);
                    IMatchResult r0;
                    // EnableDisable is required, so it has no presence check, and a failure here
                    // skips All and Keys.
                    r0 = EnableDisablePropMatcher.MatchAtom(c.EnableDisable);
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                    if (c.All.HasValue && AllPropMatcher.Specified)
                        r0 = AllPropMatcher.Matcher.MatchAtom(c.All.Value);
                    else if (!c.All.HasValue && !AllPropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                    if (c.Keys.HasValue && KeysPropMatcher.Specified)
                        r0 = KeysPropMatcher.Matcher.MatchAtom(c.Keys.Value);
                    else if (!c.Keys.HasValue && !KeysPropMatcher.Specified)
                        r0 = new MatchResult(true);
                    else
                        r0 = MatchResult.Fail;
                    if (!r0.Success)
                        return r0;
                    r9 = r9.Combine(r0);
                }
                else
                    r9 = MatchResult.Fail;
                return r9;
            }

            /// <summary>
            /// Nests All inside each EnableDisable result and Keys inside each All result. The
            /// number of outputs is the product of the result counts at each stage.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r17 = currBs;
                if (compound is OraLogicalReplication)
                {
                    OraLogicalReplication c = (OraLogicalReplication)compound;
                    foreach (IMatchResult r1 in EnableDisablePropMatcher.MultiMatchAtom(c.EnableDisable, r17, ctxt))
                    {
                        r17 = r1;
                        IEnumerable<IMatchResult> r3;
                        // All counts only when the node and the pattern agree on its presence.
                        // When both lack it, the running result passes through untouched.
                        if (c.All.HasValue && AllPropMatcher.Specified)
                            r3 = AllPropMatcher.Matcher.MultiMatchAtom(c.All.Value, r17, ctxt);
                        else if (!c.All.HasValue && !AllPropMatcher.Specified)
                            r3 = MatchResult.SingleElementSequence(r17);
                        else
                            yield break;
                        foreach (IMatchResult r4 in r3)
                        {
                            r17 = r4;
                            IEnumerable<IMatchResult> r6;
                            // Keys uses the same agree-or-stop rule. A mismatch ends the
                            // enumeration, not just the current branch.
                            if (c.Keys.HasValue && KeysPropMatcher.Specified)
                                r6 = KeysPropMatcher.Matcher.MultiMatchAtom(c.Keys.Value, r17, ctxt);
                            else if (!c.Keys.HasValue && !KeysPropMatcher.Specified)
                                r6 = MatchResult.SingleElementSequence(r17);
                            else
                                yield break;
                            foreach (IMatchResult r7 in r6)
                            {
                                r17 = r7;
                                yield return r17;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three property sub-patterns joined by "&amp;", wrapped in the type header
            /// and the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLogicalReplication _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisable` :");
                EnableDisablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.All` :");
                AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keys` :");
                KeysPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraNestedTableColPropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the pattern's alternative for NestedItemOrKeyword. Only a node whose
            /// alternative has the same kind can match.
            /// </summary>
            private ChoiceMatcher NestedItemOrKeywordPropMatcher;
            /// <summary>
            /// Optional pattern for Substitutable. A node matches only if it has Substitutable
            /// exactly when this is specified.
            /// </summary>
            private OptionMatcher SubstitutablePropMatcher;
            /// <summary>
            /// Optional pattern for GlobalOrLocal, with the same presence rule.
            /// </summary>
            private OptionMatcher GlobalOrLocalPropMatcher;
            /// <summary>
            /// StorageTable is the only property here held in a plain matcher, so it is always
            /// compared.
            /// </summary>
            private IMatcher StorageTablePropMatcher;
            /// <summary>
            /// Optional pattern for Properties.
            /// </summary>
            private OptionMatcher PropertiesPropMatcher;
            /// <summary>
            /// Optional pattern for ReturnAs.
            /// </summary>
            private OptionMatcher ReturnAsPropMatcher;
        }
    }
}
