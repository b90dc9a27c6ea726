/*
 * Builds and runs structural matchers over the Dsx syntax tree, one matcher class for each node
 * kind that has a prepare method here. The constructor fills a function table, indexed by
 * node-kind constants, with Prepare*Matcher methods. Each of those methods takes a pattern node,
 * builds sub-matchers for its properties with helpers from BaseMatcherProcessor, and hands them to
 * Factory. The nested matcher classes then test a candidate node in three ways. Match returns one
 * result and stops at the first failing property. MultiMatchCompound lazily yields every
 * combination of bindings, threading an accumulated result from property to property.
 * GenerateMatchinePattern writes the same structure out as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Snowflake.SnowConvert.Dsx.AST.AMG
{
    /// <summary>
    /// Abstract base that maps each Dsx node kind to the method building its matcher. The nested
    /// classes in the Matching Functions region do the matching itself. The prepare methods are
    /// virtual, so a subclass can override how one node kind's pattern is turned into a matcher
    /// while keeping the rest of the table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor
        : BaseMatcherProcessor
    {
        /// <summary>
        /// Public and assigned once here, but not readonly, so a subclass or caller can swap in
        /// another factory before matchers are prepared; every Prepare method below reads this
        /// field at call time rather than caching it.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Registers one prepare delegate per supported node kind; the table is inherited from
        /// BaseMatcherProcessor, so whatever dispatch it does by node kind relies on these slots
        /// being filled before any pattern is prepared.
        /// </summary>
        public MatcherProcessor()
        {

            // The array length of 21 bounds every DsxConstants index used below; a constant of 21
            // or more would throw IndexOutOfRangeException here during construction, before any
            // matching could start.
            this.functions = new Func<ICompound, IPrepareContext, IMatcher>[21];

            // Each assignment binds the method group of the virtual method, so an override in a
            // subclass is what lands in the table; seventeen node kinds are registered, one per
            // Prepare method in this class.
            this.functions[DsxConstants.BpBinary] = PrepareBpBinaryMatcher;
            this.functions[DsxConstants.BpSource] = PrepareBpSourceMatcher;
            this.functions[DsxConstants.Comment] = PrepareCommentMatcher;
            this.functions[DsxConstants.ExecJob] = PrepareExecJobMatcher;
            this.functions[DsxConstants.Header] = PrepareHeaderMatcher;
            this.functions[DsxConstants.Job] = PrepareJobMatcher;
            this.functions[DsxConstants.ParameterSets] = PrepareParameterSetsMatcher;
            this.functions[DsxConstants.Property] = PreparePropertyMatcher;
            this.functions[DsxConstants.Record] = PrepareRecordMatcher;
            this.functions[DsxConstants.Routines] = PrepareRoutinesMatcher;
            this.functions[DsxConstants.Script] = PrepareScriptMatcher;
            this.functions[DsxConstants.SharedContainer] = PrepareSharedContainerMatcher;
            this.functions[DsxConstants.StageTypes] = PrepareStageTypesMatcher;
            this.functions[DsxConstants.SubRecord] = PrepareSubRecordMatcher;
            this.functions[DsxConstants.TableDefs] = PrepareTableDefsMatcher;
            this.functions[DsxConstants.TerminatorBlock] = PrepareTerminatorBlockMatcher;
            this.functions[DsxConstants.Unit] = PrepareUnitMatcher;


        }


        /// <summary>
        /// Turns a DsxBpBinary pattern into a matcher with two parts: an optional Identifier and
        /// the BFields sequence, passed in the same order the nested DsxBpBinaryMatcher constructor
        /// takes its fields.
        /// </summary>
        virtual public IMatcher PrepareBpBinaryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Direct cast, not "as": a node of any other type reaching this slot throws
            // InvalidCastException instead of yielding a null matcher.
            var p = (DsxBpBinary)xP;


            // The optional Identifier is a compound, so it goes through PrepareTypeMatcher with
            // the flag true; when the pattern has no Identifier, null goes in its place. BFields
            // is a list and goes through the sequence helper, which gets the same context.
            return Factory.CreateDsxBpBinaryMatcher(
                PrepareOptionTypeMatcher(true,
                    p.Identifier.HasValue
                        ? PrepareTypeMatcher(p.Identifier.Value, ctxt)
                        : null),
                PrepareCompoundSequenceTypeMatcher(
                    p.BFields,
                    ctxt));
        }

        /// <summary>
        /// Both BpSource properties are optional compounds, so both go through
        /// PrepareOptionTypeMatcher with true and a PrepareTypeMatcher result, or null when the
        /// pattern leaves that property out.
        /// </summary>
        virtual public IMatcher PrepareBpSourceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxBpSource)xP;


            // Argument order is Identifier then SourceContent; this order must stay aligned with
            // the nested DsxBpSourceMatcher constructor and with the order its Match tests the
            // properties.
            return Factory.CreateDsxBpSourceMatcher(
                PrepareOptionTypeMatcher(true,
                    p.Identifier.HasValue
                        ? PrepareTypeMatcher(p.Identifier.Value, ctxt)
                        : null),
                PrepareOptionTypeMatcher(true,
                    p.SourceContent.HasValue
                        ? PrepareTypeMatcher(p.SourceContent.Value, ctxt)
                        : null));
        }

        /// <summary>
        /// A comment carries one optional atom, its Text, so the wrapped sub-matcher comes from
        /// PrepareAtomValueMatcher.
        /// </summary>
        virtual public IMatcher PrepareCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxComment)xP;


            // The flag is false here; across this file, false goes with atom-valued properties and
            // true with compound-valued ones, so a new optional atom property should follow the
            // same pairing.
            return Factory.CreateDsxCommentMatcher(
                PrepareOptionTypeMatcher(false,
                    p.Text.HasValue
                        ? PrepareAtomValueMatcher(p.Text.Value, ctxt)
                        : null));
        }

        /// <summary>
        /// ExecJob has three sequence properties and no optional ones, so each list is prepared
        /// independently with the shared context.
        /// </summary>
        virtual public IMatcher PrepareExecJobMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxExecJob)xP;


            // Properties, Records and CommentLines are passed in that order, which is also the
            // nesting order in which DsxExecJobMatcher.MultiMatchCompound enumerates them.
            return Factory.CreateDsxExecJobMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Properties,
                    ctxt),
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt),
                PrepareCompoundSequenceTypeMatcher(
                    p.CommentLines,
                    ctxt));
        }

        /// <summary>
        /// Header holds only a property list, so the whole pattern reduces to one sequence matcher.
        /// </summary>
        virtual public IMatcher PrepareHeaderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxHeader)xP;


            return Factory.CreateDsxHeaderMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Properties,
                    ctxt));
        }

        /// <summary>
        /// Job and SharedContainer share this shape: a top-level property sequence followed by a
        /// record sequence.
        /// </summary>
        virtual public IMatcher PrepareJobMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxJob)xP;


            return Factory.CreateDsxJobMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.TopLevelProperties,
                    ctxt),
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }

        /// <summary>
        /// Only the Records list of a ParameterSets pattern is matched; the node contributes
        /// nothing else.
        /// </summary>
        virtual public IMatcher PrepareParameterSetsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxParameterSets)xP;


            return Factory.CreateDsxParameterSetsMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }

        /// <summary>
        /// Property is the one node mixing a required atom (Name), an optional compound
        /// (TerminatorBlock) and an optional atom (Value).
        /// </summary>
        virtual public IMatcher PreparePropertyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxProperty)xP;


            // Name has no HasValue check and no option wrapper, so a pattern property always
            // constrains its name; the two optional parts become null inside their wrappers when
            // absent from the pattern.
            return Factory.CreateDsxPropertyMatcher(
                PrepareAtomValueMatcher(p.Name,
                    ctxt),
                PrepareOptionTypeMatcher(true, p.TerminatorBlock.HasValue ? PrepareTypeMatcher(p.TerminatorBlock.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, p.Value.HasValue ? PrepareAtomValueMatcher(p.Value.Value, ctxt) : null));
        }

        /// <summary>
        /// A record's Elements list is prepared as one sequence; its element type is
        /// IDsxRecordMember in the nested matcher, so the list can mix member kinds.
        /// </summary>
        virtual public IMatcher PrepareRecordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxRecord)xP;


            return Factory.CreateDsxRecordMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Elements,
                    ctxt));
        }

        /// <summary>
        /// Same single-Records shape as ParameterSets, StageTypes and TableDefs.
        /// </summary>
        virtual public IMatcher PrepareRoutinesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxRoutines)xP;


            return Factory.CreateDsxRoutinesMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }


        /// <summary>
        /// Mirrors BpSource: two optional compounds, Identifier then ScriptContent, each wrapped
        /// with the flag true.
        /// </summary>
        virtual public IMatcher PrepareScriptMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxScript)xP;


            return Factory.CreateDsxScriptMatcher(
                PrepareOptionTypeMatcher(true,
                    p.Identifier.HasValue
                        ? PrepareTypeMatcher(p.Identifier.Value, ctxt)
                        : null),
                PrepareOptionTypeMatcher(true,
                    p.ScriptContent.HasValue
                        ? PrepareTypeMatcher(p.ScriptContent.Value, ctxt)
                        : null));
        }

        /// <summary>
        /// Same two-sequence shape as PrepareJobMatcher, built over a DsxSharedContainer.
        /// </summary>
        virtual public IMatcher PrepareSharedContainerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxSharedContainer)xP;


            return Factory.CreateDsxSharedContainerMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.TopLevelProperties,
                    ctxt),
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }

        /// <summary>
        /// Only the Records list of a StageTypes pattern is turned into a matcher.
        /// </summary>
        virtual public IMatcher PrepareStageTypesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxStageTypes)xP;


            return Factory.CreateDsxStageTypesMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }

        /// <summary>
        /// A sub-record is matched by its Properties list alone, like Header.
        /// </summary>
        virtual public IMatcher PrepareSubRecordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxSubRecord)xP;


            return Factory.CreateDsxSubRecordMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Properties,
                    ctxt));
        }

        /// <summary>
        /// Only the Records list of a TableDefs pattern is turned into a matcher.
        /// </summary>
        virtual public IMatcher PrepareTableDefsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxTableDefs)xP;


            return Factory.CreateDsxTableDefsMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.Records,
                    ctxt));
        }

        /// <summary>
        /// A terminator block has a single optional atom, Content, wrapped with false like
        /// Comment's Text.
        /// </summary>
        virtual public IMatcher PrepareTerminatorBlockMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxTerminatorBlock)xP;


            return Factory.CreateDsxTerminatorBlockMatcher(
                PrepareOptionTypeMatcher(false,
                    p.Content.HasValue
                        ? PrepareAtomValueMatcher(p.Content.Value, ctxt)
                        : null));
        }

        /// <summary>
        /// Unit is the root shape: its TopLevelElements list becomes one sequence matcher, and
        /// nested element patterns reach their own prepare methods through that helper.
        /// </summary>
        virtual public IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (DsxUnit)xP;


            return Factory.CreateDsxUnitMatcher(
                PrepareCompoundSequenceTypeMatcher(
                    p.TopLevelElements,
                    ctxt));
        }


        #region Matching Functions




        /// <summary>
        /// Tests a DsxBpBinary node against a prepared pattern of one optional Identifier and one
        /// BFields sequence; the fields are set once in the constructor and only read afterwards.
        /// </summary>
        public class DsxBpBinaryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the Identifier sub-matcher with a Specified flag; Matcher is read only when
            /// Specified is true.
            /// </summary>
            OptionMatcher IdentifierPropMatcher;
            /// <summary>
            /// Matches the BFields list, starting at position 0 in both Match and MultiMatch.
            /// </summary>
            ISeqMatcher<DsxProperty> BFieldsPropMatcher;

            public DsxBpBinaryMatcher(OptionMatcher IdentifierPropMatcher, ISeqMatcher<DsxProperty> BFieldsPropMatcher)
            {

                this.IdentifierPropMatcher = IdentifierPropMatcher;
                this.BFieldsPropMatcher = BFieldsPropMatcher;
            }

            /// <summary>
            /// Starts from a success result and folds in one part result per property in
            /// declaration order, returning early as soon as any part fails.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                // Wrong node types fall to the else branch and produce MatchResult.Fail, so a
                // matcher can be tried against any compound.
                if (compound is DsxBpBinary)
                {

                    IMatchResult partResult;

                    var node = (DsxBpBinary)compound;

                    // Seed for Combine; with every property matching, the returned value is this
                    // seed combined with each part result in turn.
                    result = new MatchResult(true);

                    // Optional property rule: pattern and node must agree on presence. Both
                    // present delegates to the sub-matcher, both absent is an automatic success,
                    // and any mismatch fails the whole node.
                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        partResult = (IdentifierPropMatcher.Matcher.MatchCompound(node.Identifier.Value));
                    }
                    else if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        // Returns directly instead of setting result, so BFields is never examined
                        // once the Identifier presence disagrees.
                        return MatchResult.Fail;
                    }



                    // On failure the sub-matcher's own failing result is returned rather than
                    // MatchResult.Fail, so whatever that result carries reaches the caller
                    // unchanged.
                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    // The sequence matcher is given the whole list and the index 0, so the pattern
                    // is applied from the first field.
                    partResult = (BFieldsPropMatcher.Match(0, node.BFields));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Lazy backtracking counterpart of Match: nothing runs until the caller enumerates,
            /// and each yielded value is one complete way to match every property, built on top of
            /// currBs.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr carries the accumulated result; each nested call receives curr as it was
                // when that call was made, so reassigning it inside a loop does not disturb
                // enumerators already created.
                var curr = currBs;


                // A node of another type yields an empty sequence, which plays the role
                // MatchResult.Fail plays in Match.
                if (compound is DsxBpBinary)
                {

                    var node = (DsxBpBinary)compound;

                    // Presence mismatch has no branch here, so that case ends the iterator without
                    // yielding, matching the Fail outcome in Match.
                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        // Every Identifier alternative is tried, and for each one the whole
                        // BFields enumeration is restarted from it; with 2 Identifier results and
                        // 3 BFields results each, 6 results are yielded.
                        foreach (var aI in IdentifierPropMatcher.Matcher.MultiMatchCompound(node.Identifier.Value, curr, ctxt))
                        {
                            curr = aI;

                            foreach (var aB in BFieldsPropMatcher.MultiMatch(0, node.BFields, curr, ctxt))
                            {
                                curr = aB;
                                yield return curr;
                            }
                        }
                    }
                    else
                        if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        // Wraps curr in a one-item sequence so the absent-on-both-sides case keeps
                        // the same nested shape as the present case and passes curr through
                        // unchanged.
                        foreach (var aI in MatchResult.SingleElementSequence(curr))
                        {
                            curr = aI;

                            foreach (var aB in BFieldsPropMatcher.MultiMatch(0, node.BFields, curr, ctxt))
                            {
                                curr = aB;
                                yield return curr;
                            }
                        }
                    }

                }
            }

            /// <summary>
            /// Writes the pattern as text: "(DsxBpBinary _: ((@`_.Identifier` :" then the
            /// Identifier pattern, ")&amp;(@`_.BFields` :", the BFields pattern and ")))". Every
            /// "(" appended has a matching ")".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                // The "_" names the node under test, and each following "@`_.Prop`" refers to a
                // property of it.
                builder.Append("DsxBpBinary _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // "&" joins property clauses, meaning every clause has to hold, just as Match
                // requires every part to succeed.
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.BFields` :");
                BFieldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxBpSource node: two optional compound properties, Identifier then
        /// SourceContent, each needing the same presence in pattern and node.
        /// </summary>
        public class DsxBpSourceMatcher : BaseTypeMatcher
        {
            OptionMatcher IdentifierPropMatcher;
            OptionMatcher SourceContentPropMatcher;

            public DsxBpSourceMatcher(OptionMatcher IdentifierPropMatcher, OptionMatcher SourceContentPropMatcher)
            {

                this.IdentifierPropMatcher = IdentifierPropMatcher;
                this.SourceContentPropMatcher = SourceContentPropMatcher;
            }

            /// <summary>
            /// Checks Identifier, then SourceContent, with the same agree-on-presence rule; a
            /// failure at Identifier skips SourceContent entirely.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxBpSource)
                {

                    IMatchResult partResult;

                    var node = (DsxBpSource)compound;

                    result = new MatchResult(true);

                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        partResult = (IdentifierPropMatcher.Matcher.MatchCompound(node.Identifier.Value));
                    }
                    else if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    // Evaluated only after the Identifier part succeeded and was combined; the
                    // mismatch branch below returns Fail even though Identifier already matched.
                    if (node.SourceContent.HasValue && SourceContentPropMatcher.Specified)
                    {
                        partResult = (SourceContentPropMatcher.Matcher.MatchCompound(node.SourceContent.Value));
                    }
                    else if (!node.SourceContent.HasValue && !SourceContentPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Two levels of nesting, one per optional property, giving four code paths for the
            /// present and absent combinations; a presence mismatch on either property yields
            /// nothing from that path.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxBpSource)
                {

                    var node = (DsxBpSource)compound;

                    // When Identifier is present on both sides, each of its alternatives seeds a
                    // fresh SourceContent enumeration.
                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        foreach (var aI in IdentifierPropMatcher.Matcher.MultiMatchCompound(node.Identifier.Value, curr, ctxt))
                        {
                            curr = aI;

                            // This check sits inside the Identifier loop, so it is repeated for
                            // every Identifier alternative even though its outcome never changes
                            // between them.
                            if (node.SourceContent.HasValue && SourceContentPropMatcher.Specified)
                            {
                                foreach (var aS in SourceContentPropMatcher.Matcher.MultiMatchCompound(node.SourceContent.Value, curr, ctxt))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }
                            else
                                        if (!node.SourceContent.HasValue && !SourceContentPropMatcher.Specified)
                            {
                                foreach (var aS in MatchResult.SingleElementSequence(curr))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }

                        }
                    }
                    else
                                if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        // Identifier absent on both sides: the single pass-through result stands
                        // in for it, and SourceContent is handled exactly as in the branch above.
                        foreach (var aI in MatchResult.SingleElementSequence(curr))
                        {
                            curr = aI;

                            if (node.SourceContent.HasValue && SourceContentPropMatcher.Specified)
                            {
                                foreach (var aS in SourceContentPropMatcher.Matcher.MultiMatchCompound(node.SourceContent.Value, curr, ctxt))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }
                            else
                                        if (!node.SourceContent.HasValue && !SourceContentPropMatcher.Specified)
                            {
                                foreach (var aS in MatchResult.SingleElementSequence(curr))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }

                        }
                    }

                }
            }

            /// <summary>
            /// Output shape for a BpSource pattern: "(DsxBpSource _: ((@`_.Identifier`
            /// :…)&amp;(@`_.SourceContent` :…)))", where each … is written by the OptionMatcher.
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxBpSource _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.SourceContent` :");
                SourceContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxComment node whose one optional property, Text, is an atom rather than a
        /// compound.
        /// </summary>
        public class DsxCommentMatcher : BaseTypeMatcher
        {
            OptionMatcher TextPropMatcher;

            public DsxCommentMatcher(OptionMatcher TextPropMatcher)
            {

                this.TextPropMatcher = TextPropMatcher;
            }

            /// <summary>
            /// Single-property version of the optional rule; the node matches when Text is present
            /// in both and the atom matches, or absent in both.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxComment)
                {

                    IMatchResult partResult;

                    var node = (DsxComment)compound;

                    result = new MatchResult(true);

                    if (node.Text.HasValue && TextPropMatcher.Specified)
                    {
                        // MatchAtom rather than MatchCompound, because Text holds an atom value.
                        partResult = (TextPropMatcher.Matcher.MatchAtom(node.Text.Value));
                    }
                    else if (!node.Text.HasValue && !TextPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each atom binding for Text, or curr once when Text is absent on both sides; a
            /// mismatch yields nothing.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxComment)
                {

                    var node = (DsxComment)compound;

                    if (node.Text.HasValue && TextPropMatcher.Specified)
                    {
                        foreach (var aT in TextPropMatcher.Matcher.MultiMatchAtom(node.Text.Value, curr, ctxt))
                        {
                            curr = aT;
                            yield return curr;
                        }
                    }
                    else
                        if (!node.Text.HasValue && !TextPropMatcher.Specified)
                    {
                        foreach (var aT in MatchResult.SingleElementSequence(curr))
                        {
                            curr = aT;
                            yield return curr;
                        }
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxComment _: ((@`_.Text` :" then the Text pattern and ")))"; with a single
            /// property there is no "&amp;".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxComment _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxExecJob node through three sequence properties, all required to match in
        /// order: Properties, Records, CommentLines.
        /// </summary>
        public class DsxExecJobMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxProperty> PropertiesPropMatcher;
            ISeqMatcher<DsxRecord> RecordsPropMatcher;
            ISeqMatcher<DsxComment> CommentLinesPropMatcher;

            public DsxExecJobMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher, ISeqMatcher<DsxComment> CommentLinesPropMatcher)
            {

                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.RecordsPropMatcher = RecordsPropMatcher;
                this.CommentLinesPropMatcher = CommentLinesPropMatcher;
            }

            /// <summary>
            /// Each sequence is matched from index 0; the first failing sequence returns its own
            /// result and the later ones are not tried.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxExecJob)
                {

                    IMatchResult partResult;

                    var node = (DsxExecJob)compound;

                    result = new MatchResult(true);

                    partResult = (PropertiesPropMatcher.Match(0, node.Properties));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    partResult = (CommentLinesPropMatcher.Match(0, node.CommentLines));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Three-level nesting: for every Properties binding, every Records binding; for each
            /// of those, every CommentLines binding. With 2, 1 and 3 alternatives, 6 results are
            /// yielded.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxExecJob)
                {

                    var node = (DsxExecJob)compound;

                    // Outermost loop; its enumerator was created with the incoming currBs, so
                    // later reassignments of curr do not reach it.
                    foreach (var aP in PropertiesPropMatcher.MultiMatch(0, node.Properties, curr, ctxt))
                    {
                        curr = aP;

                        foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                        {
                            curr = aR;

                            foreach (var aC in CommentLinesPropMatcher.MultiMatch(0, node.CommentLines, curr, ctxt))
                            {
                                curr = aC;
                                yield return curr;
                            }
                        }
                    }

                }
            }

            /// <summary>
            /// Writes three "&amp;"-joined clauses, one per sequence, inside "(DsxExecJob _: (" and
            /// "))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxExecJob _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.CommentLines` :");
                CommentLinesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxHeader node by its Properties sequence alone.
        /// </summary>
        public class DsxHeaderMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxProperty> PropertiesPropMatcher;

            public DsxHeaderMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher)
            {

                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

            /// <summary>
            /// One property means one part: the result is the seed combined with the Properties
            /// match, or that match's own failure.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxHeader)
                {

                    IMatchResult partResult;

                    var node = (DsxHeader)compound;

                    result = new MatchResult(true);

                    partResult = (PropertiesPropMatcher.Match(0, node.Properties));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Passes through every binding the Properties sequence matcher yields, each already
            /// layered on currBs.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxHeader)
                {

                    var node = (DsxHeader)compound;

                    foreach (var aP in PropertiesPropMatcher.MultiMatch(0, node.Properties, curr, ctxt))
                    {
                        curr = aP;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxHeader _: ((@`_.Properties` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxHeader _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxJob node by its TopLevelProperties sequence and then its Records sequence.
        /// </summary>
        public class DsxJobMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher;
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxJobMatcher(ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.TopLevelPropertiesPropMatcher = TopLevelPropertiesPropMatcher;
                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// TopLevelProperties is matched first; Records runs only if that part succeeded.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxJob)
                {

                    IMatchResult partResult;

                    var node = (DsxJob)compound;

                    result = new MatchResult(true);

                    partResult = (TopLevelPropertiesPropMatcher.Match(0, node.TopLevelProperties));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Each TopLevelProperties binding seeds a new Records enumeration, so all combinations
            /// are produced in order of the top-level alternatives.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxJob)
                {

                    var node = (DsxJob)compound;

                    foreach (var aT in TopLevelPropertiesPropMatcher.MultiMatch(0, node.TopLevelProperties, curr, ctxt))
                    {
                        curr = aT;

                        foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                        {
                            curr = aR;
                            yield return curr;
                        }
                    }

                }
            }

            /// <summary>
            /// Two "&amp;"-joined clauses, TopLevelProperties then Records, inside the DsxJob
            /// header.
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxJob _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.TopLevelProperties` :");
                TopLevelPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxParameterSets node by its Records sequence alone.
        /// </summary>
        public class DsxParameterSetsMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxParameterSetsMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// Result is the Records sequence match from index 0, combined onto a success seed.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxParameterSets)
                {

                    IMatchResult partResult;

                    var node = (DsxParameterSets)compound;

                    result = new MatchResult(true);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each binding from the Records sequence matcher in turn.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxParameterSets)
                {

                    var node = (DsxParameterSets)compound;

                    foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                    {
                        curr = aR;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxParameterSets _: ((@`_.Records` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxParameterSets _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxProperty node: a required atom Name, then an optional compound
        /// TerminatorBlock, then an optional atom Value.
        /// </summary>
        public class DsxPropertyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain IMatcher with no option wrapper; Name is required in every pattern.
            /// </summary>
            IMatcher NamePropMatcher;
            OptionMatcher TerminatorBlockPropMatcher;
            OptionMatcher ValuePropMatcher;

            public DsxPropertyMatcher(IMatcher NamePropMatcher, OptionMatcher TerminatorBlockPropMatcher, OptionMatcher ValuePropMatcher)
            {

                this.NamePropMatcher = NamePropMatcher;
                this.TerminatorBlockPropMatcher = TerminatorBlockPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Order of checks is Name, TerminatorBlock, Value; a failure at any step returns at
            /// once, so later properties are not matched.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxProperty)
                {

                    IMatchResult partResult;

                    var node = (DsxProperty)compound;

                    result = new MatchResult(true);

                    // Name has no presence check: the atom is always handed to the matcher.
                    partResult = (NamePropMatcher.MatchAtom(node.Name));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    // Same agree-on-presence rule as the other optional properties. For example, a
                    // pattern without a terminator block fails against a node that has one, even
                    // if Name matches.
                    if (node.TerminatorBlock.HasValue && TerminatorBlockPropMatcher.Specified)
                    {
                        partResult = (TerminatorBlockPropMatcher.Matcher.MatchCompound(node.TerminatorBlock.Value));
                    }
                    else if (!node.TerminatorBlock.HasValue && !TerminatorBlockPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    // Value is an atom, so when present on both sides MatchAtom is used instead of
                    // MatchCompound.
                    if (node.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        partResult = (ValuePropMatcher.Matcher.MatchAtom(node.Value.Value));
                    }
                    else if (!node.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Deepest nesting in this class: every Name binding, then every TerminatorBlock
            /// binding or one pass-through, then every Value binding or one pass-through. A
            /// presence mismatch on either optional part yields nothing for that Name binding.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxProperty)
                {

                    var node = (DsxProperty)compound;

                    // Name is never absent, so it needs no pass-through branch; each of its
                    // bindings drives the rest of the search.
                    foreach (var aN in NamePropMatcher.MultiMatchAtom(node.Name, curr, ctxt))
                    {
                        curr = aN;

                        // Checked again for each Name binding, though its outcome does not depend
                        // on which binding is current.
                        if (node.TerminatorBlock.HasValue && TerminatorBlockPropMatcher.Specified)
                        {
                            foreach (var aT in TerminatorBlockPropMatcher.Matcher.MultiMatchCompound(node.TerminatorBlock.Value, curr, ctxt))
                            {
                                curr = aT;

                                if (node.Value.HasValue && ValuePropMatcher.Specified)
                                {
                                    foreach (var aV in ValuePropMatcher.Matcher.MultiMatchAtom(node.Value.Value, curr, ctxt))
                                    {
                                        curr = aV;
                                        yield return curr;
                                    }
                                }
                                else
                                            if (!node.Value.HasValue && !ValuePropMatcher.Specified)
                                {
                                    foreach (var aV in MatchResult.SingleElementSequence(curr))
                                    {
                                        curr = aV;
                                        yield return curr;
                                    }
                                }

                            }
                        }
                        else
                                    if (!node.TerminatorBlock.HasValue && !TerminatorBlockPropMatcher.Specified)
                        {
                            // TerminatorBlock absent on both sides: curr passes through once, and
                            // Value is then handled exactly as in the branch above.
                            foreach (var aT in MatchResult.SingleElementSequence(curr))
                            {
                                curr = aT;

                                if (node.Value.HasValue && ValuePropMatcher.Specified)
                                {
                                    foreach (var aV in ValuePropMatcher.Matcher.MultiMatchAtom(node.Value.Value, curr, ctxt))
                                    {
                                        curr = aV;
                                        yield return curr;
                                    }
                                }
                                else
                                            if (!node.Value.HasValue && !ValuePropMatcher.Specified)
                                {
                                    foreach (var aV in MatchResult.SingleElementSequence(curr))
                                    {
                                        curr = aV;
                                        yield return curr;
                                    }
                                }

                            }
                        }

                    }

                }
            }

            /// <summary>
            /// Three "&amp;"-joined clauses for Name, TerminatorBlock and Value; Name's clause
            /// comes from a plain IMatcher, the other two from OptionMatchers.
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxProperty _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.TerminatorBlock` :");
                TerminatorBlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxRecord node by its Elements sequence, whose items are typed as
        /// IDsxRecordMember so one pattern can cover mixed member kinds.
        /// </summary>
        public class DsxRecordMatcher : BaseTypeMatcher
        {
            ISeqMatcher<IDsxRecordMember> ElementsPropMatcher;

            public DsxRecordMatcher(ISeqMatcher<IDsxRecordMember> ElementsPropMatcher)
            {

                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            /// <summary>
            /// The Elements sequence match from index 0 decides the whole result.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxRecord)
                {

                    IMatchResult partResult;

                    var node = (DsxRecord)compound;

                    result = new MatchResult(true);

                    partResult = (ElementsPropMatcher.Match(0, node.Elements));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each binding of the Elements sequence, layered on currBs.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxRecord)
                {

                    var node = (DsxRecord)compound;

                    foreach (var aE in ElementsPropMatcher.MultiMatch(0, node.Elements, curr, ctxt))
                    {
                        curr = aE;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxRecord _: ((@`_.Elements` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxRecord _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxRoutines node by its Records sequence alone.
        /// </summary>
        public class DsxRoutinesMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxRoutinesMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// Same one-sequence logic as ParameterSets, applied to a DsxRoutines node.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxRoutines)
                {

                    IMatchResult partResult;

                    var node = (DsxRoutines)compound;

                    result = new MatchResult(true);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each binding from the Records sequence matcher.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxRoutines)
                {

                    var node = (DsxRoutines)compound;

                    foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                    {
                        curr = aR;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxRoutines _: ((@`_.Records` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxRoutines _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxScript node with the same two-optional-compound shape as BpSource: Identifier
        /// then ScriptContent.
        /// </summary>
        public class DsxScriptMatcher : BaseTypeMatcher
        {
            OptionMatcher IdentifierPropMatcher;
            OptionMatcher ScriptContentPropMatcher;

            public DsxScriptMatcher(OptionMatcher IdentifierPropMatcher, OptionMatcher ScriptContentPropMatcher)
            {

                this.IdentifierPropMatcher = IdentifierPropMatcher;
                this.ScriptContentPropMatcher = ScriptContentPropMatcher;
            }

            /// <summary>
            /// Identifier presence and match are settled first; ScriptContent is considered only
            /// after that part succeeded.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxScript)
                {

                    IMatchResult partResult;

                    var node = (DsxScript)compound;

                    result = new MatchResult(true);

                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        partResult = (IdentifierPropMatcher.Matcher.MatchCompound(node.Identifier.Value));
                    }
                    else if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    // A presence mismatch here returns Fail even after Identifier already matched.
                    if (node.ScriptContent.HasValue && ScriptContentPropMatcher.Specified)
                    {
                        partResult = (ScriptContentPropMatcher.Matcher.MatchCompound(node.ScriptContent.Value));
                    }
                    else if (!node.ScriptContent.HasValue && !ScriptContentPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Four presence paths, as in the BpSource matcher; only paths where pattern and node
            /// agree on both properties yield anything.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxScript)
                {

                    var node = (DsxScript)compound;

                    if (node.Identifier.HasValue && IdentifierPropMatcher.Specified)
                    {
                        foreach (var aI in IdentifierPropMatcher.Matcher.MultiMatchCompound(node.Identifier.Value, curr, ctxt))
                        {
                            curr = aI;

                            if (node.ScriptContent.HasValue && ScriptContentPropMatcher.Specified)
                            {
                                foreach (var aS in ScriptContentPropMatcher.Matcher.MultiMatchCompound(node.ScriptContent.Value, curr, ctxt))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }
                            else
                                        if (!node.ScriptContent.HasValue && !ScriptContentPropMatcher.Specified)
                            {
                                foreach (var aS in MatchResult.SingleElementSequence(curr))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }

                        }
                    }
                    else
                                if (!node.Identifier.HasValue && !IdentifierPropMatcher.Specified)
                    {
                        // Identifier absent on both sides: one pass-through of curr, then the
                        // ScriptContent handling repeats the logic of the branch above.
                        foreach (var aI in MatchResult.SingleElementSequence(curr))
                        {
                            curr = aI;

                            if (node.ScriptContent.HasValue && ScriptContentPropMatcher.Specified)
                            {
                                foreach (var aS in ScriptContentPropMatcher.Matcher.MultiMatchCompound(node.ScriptContent.Value, curr, ctxt))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }
                            else
                                        if (!node.ScriptContent.HasValue && !ScriptContentPropMatcher.Specified)
                            {
                                foreach (var aS in MatchResult.SingleElementSequence(curr))
                                {
                                    curr = aS;
                                    yield return curr;
                                }
                            }

                        }
                    }

                }
            }

            /// <summary>
            /// Writes two "&amp;"-joined clauses, Identifier then ScriptContent, inside "(DsxScript
            /// _: (" and "))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxScript _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ScriptContent` :");
                ScriptContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxSharedContainer node: TopLevelProperties sequence, then Records sequence, the
        /// same shape as the Job matcher.
        /// </summary>
        public class DsxSharedContainerMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher;
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxSharedContainerMatcher(ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.TopLevelPropertiesPropMatcher = TopLevelPropertiesPropMatcher;
                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// Short-circuits on TopLevelProperties before Records is tried.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxSharedContainer)
                {

                    IMatchResult partResult;

                    var node = (DsxSharedContainer)compound;

                    result = new MatchResult(true);

                    partResult = (TopLevelPropertiesPropMatcher.Match(0, node.TopLevelProperties));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Every TopLevelProperties binding is paired with every Records binding built on it.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxSharedContainer)
                {

                    var node = (DsxSharedContainer)compound;

                    foreach (var aT in TopLevelPropertiesPropMatcher.MultiMatch(0, node.TopLevelProperties, curr, ctxt))
                    {
                        curr = aT;

                        foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                        {
                            curr = aR;
                            yield return curr;
                        }
                    }

                }
            }

            /// <summary>
            /// Writes two "&amp;"-joined clauses inside "(DsxSharedContainer _: (" and "))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxSharedContainer _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.TopLevelProperties` :");
                TopLevelPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxStageTypes node by its Records sequence alone.
        /// </summary>
        public class DsxStageTypesMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxStageTypesMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// One part: the Records match from index 0, or its own failure.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxStageTypes)
                {

                    IMatchResult partResult;

                    var node = (DsxStageTypes)compound;

                    result = new MatchResult(true);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each Records binding layered on currBs.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxStageTypes)
                {

                    var node = (DsxStageTypes)compound;

                    foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                    {
                        curr = aR;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxStageTypes _: ((@`_.Records` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxStageTypes _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxSubRecord node by its Properties sequence alone.
        /// </summary>
        public class DsxSubRecordMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxProperty> PropertiesPropMatcher;

            public DsxSubRecordMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher)
            {

                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

            /// <summary>
            /// Result is the Properties match from index 0, combined onto the success seed.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxSubRecord)
                {

                    IMatchResult partResult;

                    var node = (DsxSubRecord)compound;

                    result = new MatchResult(true);

                    partResult = (PropertiesPropMatcher.Match(0, node.Properties));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each binding of the Properties sequence.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxSubRecord)
                {

                    var node = (DsxSubRecord)compound;

                    foreach (var aP in PropertiesPropMatcher.MultiMatch(0, node.Properties, curr, ctxt))
                    {
                        curr = aP;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxSubRecord _: ((@`_.Properties` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxSubRecord _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxTableDefs node by its Records sequence alone.
        /// </summary>
        public class DsxTableDefsMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxRecord> RecordsPropMatcher;

            public DsxTableDefsMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher)
            {

                this.RecordsPropMatcher = RecordsPropMatcher;
            }

            /// <summary>
            /// One part: the Records match from index 0, or its own failure.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxTableDefs)
                {

                    IMatchResult partResult;

                    var node = (DsxTableDefs)compound;

                    result = new MatchResult(true);

                    partResult = (RecordsPropMatcher.Match(0, node.Records));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each Records binding in turn.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxTableDefs)
                {

                    var node = (DsxTableDefs)compound;

                    foreach (var aR in RecordsPropMatcher.MultiMatch(0, node.Records, curr, ctxt))
                    {
                        curr = aR;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxTableDefs _: ((@`_.Records` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxTableDefs _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Records` :");
                RecordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests a DsxTerminatorBlock node by its one optional atom, Content.
        /// </summary>
        public class DsxTerminatorBlockMatcher : BaseTypeMatcher
        {
            OptionMatcher ContentPropMatcher;

            public DsxTerminatorBlockMatcher(OptionMatcher ContentPropMatcher)
            {

                this.ContentPropMatcher = ContentPropMatcher;
            }

            /// <summary>
            /// Content must be present in both or absent in both; when present, MatchAtom decides.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxTerminatorBlock)
                {

                    IMatchResult partResult;

                    var node = (DsxTerminatorBlock)compound;

                    result = new MatchResult(true);

                    if (node.Content.HasValue && ContentPropMatcher.Specified)
                    {
                        partResult = (ContentPropMatcher.Matcher.MatchAtom(node.Content.Value));
                    }
                    else if (!node.Content.HasValue && !ContentPropMatcher.Specified)
                    {
                        partResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }



                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each Content binding, or curr once when Content is absent on both sides; a
            /// mismatch ends the iterator with nothing.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxTerminatorBlock)
                {

                    var node = (DsxTerminatorBlock)compound;

                    if (node.Content.HasValue && ContentPropMatcher.Specified)
                    {
                        foreach (var aC in ContentPropMatcher.Matcher.MultiMatchAtom(node.Content.Value, curr, ctxt))
                        {
                            curr = aC;
                            yield return curr;
                        }
                    }
                    else
                                if (!node.Content.HasValue && !ContentPropMatcher.Specified)
                    {
                        foreach (var aC in MatchResult.SingleElementSequence(curr))
                        {
                            curr = aC;
                            yield return curr;
                        }
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxTerminatorBlock _: ((@`_.Content` :" then the option pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxTerminatorBlock _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Content` :");
                ContentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
        /// <summary>
        /// Tests the root DsxUnit node by its TopLevelElements sequence, typed as
        /// DsxTopLevelElement.
        /// </summary>
        public class DsxUnitMatcher : BaseTypeMatcher
        {
            ISeqMatcher<DsxTopLevelElement> TopLevelElementsPropMatcher;

            public DsxUnitMatcher(ISeqMatcher<DsxTopLevelElement> TopLevelElementsPropMatcher)
            {

                this.TopLevelElementsPropMatcher = TopLevelElementsPropMatcher;
            }

            /// <summary>
            /// The whole unit matches exactly when the TopLevelElements sequence matches from index
            /// 0.
            /// </summary>
            override public IMatchResult Match(ICompound compound)
            {


                IMatchResult result;

                if (compound is DsxUnit)
                {

                    IMatchResult partResult;

                    var node = (DsxUnit)compound;

                    result = new MatchResult(true);

                    partResult = (TopLevelElementsPropMatcher.Match(0, node.TopLevelElements));

                    if (!partResult.Success) return partResult; result = result.Combine(partResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields every binding of the top-level sequence; nested element matchers, reached
            /// through that sequence matcher, add their own bindings on top of curr.
            /// </summary>
            override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;


                if (compound is DsxUnit)
                {

                    var node = (DsxUnit)compound;

                    foreach (var aT in TopLevelElementsPropMatcher.MultiMatch(0, node.TopLevelElements, curr, ctxt))
                    {
                        curr = aT;
                        yield return curr;
                    }

                }
            }

            /// <summary>
            /// Writes "(DsxUnit _: ((@`_.TopLevelElements` :" then the sequence pattern and ")))".
            /// </summary>
            override public void GenerateMatchinePattern(StringBuilder builder)
            {

                builder.Append("(");

                builder.Append("DsxUnit _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.TopLevelElements` :");
                TopLevelElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }

        #endregion
    }
}
