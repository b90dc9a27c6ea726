/*
 * Structural matchers for several Oracle SQL AST node types. Each matcher first tests the runtime
 * type of a compound, then visits the node's properties in a fixed order, handing each one to a
 * child matcher that was passed to its constructor. Match stops at the first failing property and
 * returns that result; otherwise it returns the successful results folded together with Combine.
 * MultiMatchCompound is the backtracking form: one binding state flows through nested loops, one
 * loop per property, and every state that reaches the innermost loop is yielded.
 * GenerateMatchinePattern writes the same structure as pattern text, in the same property order.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraTablePartitionDescriptionVarrayColPropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Accepts only an OraTablePartitionDescriptionVarrayColProperties and passes its one
            /// property, VarrayColProperties, to VarrayColPropertiesPropMatcher. Any other compound
            /// gets MatchResult.Fail, and so does null, because an is test is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraTablePartitionDescriptionVarrayColProperties)
                {
                    IMatchResult tmpResult;
                    var ourCompound = (OraTablePartitionDescriptionVarrayColProperties)compound;
                    // A fresh successful result is the seed that each property result is folded
                    // into with Combine; with one property, the returned value is this seed
                    // combined with one child result.
                    result = new MatchResult(true);
                    tmpResult = VarrayColPropertiesPropMatcher.MatchCompound(ourCompound.VarrayColProperties);
                    // A failing child result is returned unchanged, so the caller sees the child's
                    // own failure and not the generic MatchResult.Fail.
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// currBs is the binding state built up so far. Each alternative that the property
            /// matcher produces for VarrayColProperties from that state is yielded as is. A
            /// compound of another type yields an empty sequence rather than a failure value, and
            /// because this is an iterator nothing runs until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpResult = currBs;
                if (compound is OraTablePartitionDescriptionVarrayColProperties)
                {
                    var ourCompound = (OraTablePartitionDescriptionVarrayColProperties)compound;
                    foreach (var VarrayColPropertiesBs in VarrayColPropertiesPropMatcher.MultiMatchCompound(ourCompound.VarrayColProperties, tmpResult, ctxt))
                    {
                        tmpResult = VarrayColPropertiesBs;
                        yield return tmpResult;
                    }
                }
            }
            /// <summary>
            /// For this node the output is "(OraTablePartitionDescriptionVarrayColProperties _:
            /// ((@`_.VarrayColProperties` :", then the child matcher's pattern, then ")))". The
            /// node is bound to _, and each property group names its path from _ before nesting the
            /// child pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTablePartitionDescriptionVarrayColProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarrayColProperties` :");
                VarrayColPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraDirectoryLocation by three parts taken in this order: the optional Lpar
        /// atom, the DirectoryLocationSequence of OraDirectoryLocationSpecifier items, and the
        /// optional Rpar atom.
        /// </summary>
        public class OraDirectoryLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// When Specified is set, its Matcher is applied to the Lpar atom; when it is not set,
            /// the node must have no Lpar at all.
            /// </summary>
            OptionMatcher LparPropMatcher;
            /// <summary>
            /// Applied to the whole DirectoryLocationSequence, always starting at index 0.
            /// </summary>
            ISeqMatcher<OraDirectoryLocationSpecifier> DirectoryLocationSequencePropMatcher;
            /// <summary>
            /// Follows the same presence rule as the Lpar matcher, but for the closing Rpar atom.
            /// </summary>
            OptionMatcher RparPropMatcher;

            /// <summary>
            /// Only stores the three property matchers. Match and MultiMatchCompound never reassign
            /// these fields, so one instance can serve repeated calls.
            /// </summary>
            public OraDirectoryLocationMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<OraDirectoryLocationSpecifier> DirectoryLocationSequencePropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.DirectoryLocationSequencePropMatcher = DirectoryLocationSequencePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Checks Lpar, then the sequence, then Rpar, and returns on the first failure. The
            /// node type matters as well: any compound that is not an OraDirectoryLocation gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDirectoryLocation)
                {
                    IMatchResult tmpResult;
                    var ourCompound = (OraDirectoryLocation)compound;
                    result = new MatchResult(true);
                    // Three-way presence rule for an optional atom. Value present and matcher
                    // specified: match the atom. Both absent: succeed with nothing to add. One
                    // present without the other: Fail. Example: a node with a Lpar against a
                    // pattern that leaves Lpar unspecified fails here, before the sequence is ever
                    // looked at.
                    if (ourCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        tmpResult = LparPropMatcher.Matcher.MatchAtom(ourCompound.Lpar.Value);
                    }
                    else if (!ourCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // Index 0 makes the sequence matcher consider the list from its first element;
                    // its result can fail just like the optional parts.
                    tmpResult = DirectoryLocationSequencePropMatcher.Match(0, ourCompound.DirectoryLocationSequence);
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // Same presence rule as for Lpar, applied to Rpar after the sequence has
                    // succeeded.
                    if (ourCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        tmpResult = RparPropMatcher.Matcher.MatchAtom(ourCompound.Rpar.Value);
                    }
                    else if (!ourCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Each loop level takes one alternative state from the previous property and feeds it
            /// to the next. Example: if Lpar yields 1 state, the sequence yields 2 alternatives,
            /// and Rpar yields 1 state for each, the caller receives 2 results in sequence order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpResult = currBs;
                if (compound is OraDirectoryLocation)
                {
                    var ourCompound = (OraDirectoryLocation)compound;
                    IEnumerable<IMatchResult> LparBss;
                    if (ourCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        LparBss = LparPropMatcher.Matcher.MultiMatchAtom(ourCompound.Lpar.Value, tmpResult, ctxt);
                    }
                    else if (!ourCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // With both Lpar and its matcher absent, the current state is wrapped with
                        // SingleElementSequence, so the loop below runs once with it unchanged.
                        LparBss = MatchResult.SingleElementSequence(tmpResult);
                    }
                    else
                    {
                        // A presence mismatch gives no results at all, which matches the Fail that
                        // Match returns for the same node.
                        yield break;
                    }
                    foreach (var LparBs in LparBss)
                    {
                        // tmpResult is reset at every outer alternative, so the sequence matcher
                        // starts from this alternative's state and not from whatever an inner loop
                        // last stored.
                        tmpResult = LparBs;
                        foreach (var DirectoryLocationSequenceBs in DirectoryLocationSequencePropMatcher.MultiMatch(0, ourCompound.DirectoryLocationSequence, tmpResult, ctxt))
                        {
                            tmpResult = DirectoryLocationSequenceBs;
                            IEnumerable<IMatchResult> RparBss;
                            if (ourCompound.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                RparBss = RparPropMatcher.Matcher.MultiMatchAtom(ourCompound.Rpar.Value, tmpResult, ctxt);
                            }
                            else if (!ourCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                RparBss = MatchResult.SingleElementSequence(tmpResult);
                            }
                            else
                            {
                                // The Rpar presence test does not depend on the binding state, so
                                // a mismatch would fail every remaining alternative just the same;
                                // yield break ends the whole enumeration at once.
                                yield break;
                            }
                            foreach (var RparBs in RparBss)
                            {
                                tmpResult = RparBs;
                                yield return tmpResult;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// The property groups are joined with "&amp;". Each group is "(@`_.Prop` :" followed
            /// by the child pattern and ")", in the same order that Match checks the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDirectoryLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DirectoryLocationSequence` :");
                DirectoryLocationSequencePropMatcher.GenerateMatchinePattern(builder);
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
        /// Wraps a single sequence property, IndividualHashSubpartsSequence, whose items are
        /// OraIndividualHashPartitionItem nodes.
        /// </summary>
        public class OraIndividualHashSubpartsSequenceMatcher : BaseTypeMatcher
        {
            ISeqMatcher<OraIndividualHashPartitionItem> IndividualHashSubpartsSequencePropMatcher;

            public OraIndividualHashSubpartsSequenceMatcher(ISeqMatcher<OraIndividualHashPartitionItem> IndividualHashSubpartsSequencePropMatcher)
            {
                this.IndividualHashSubpartsSequencePropMatcher = IndividualHashSubpartsSequencePropMatcher;
            }

            /// <summary>
            /// Type test first, then the sequence matcher from index 0. An
            /// OraIndividualHashSubpartsSequence whose sequence does not match returns the sequence
            /// matcher's failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraIndividualHashSubpartsSequence)
                {
                    IMatchResult tmpResult;
                    var ourCompound = (OraIndividualHashSubpartsSequence)compound;
                    result = new MatchResult(true);
                    tmpResult = IndividualHashSubpartsSequencePropMatcher.Match(0, ourCompound.IndividualHashSubpartsSequence);
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each alternative the sequence matcher produces from currBs. A compound of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpResult = currBs;
                if (compound is OraIndividualHashSubpartsSequence)
                {
                    var ourCompound = (OraIndividualHashSubpartsSequence)compound;
                    foreach (var IndividualHashSubpartsSequenceBs in IndividualHashSubpartsSequencePropMatcher.MultiMatch(0, ourCompound.IndividualHashSubpartsSequence, tmpResult, ctxt))
                    {
                        tmpResult = IndividualHashSubpartsSequenceBs;
                        yield return tmpResult;
                    }
                }
            }
            /// <summary>
            /// Output has the form "(OraIndividualHashSubpartsSequence _:
            /// ((@`_.IndividualHashSubpartsSequence` :" + sequence pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraIndividualHashSubpartsSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndividualHashSubpartsSequence` :");
                IndividualHashSubpartsSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraListSubpartitionDesc over six properties. ListValuesClause is required and
        /// takes a plain IMatcher. The other five are optional and each is paired with an
        /// OptionMatcher whose Matcher is called through MatchCompound rather than MatchAtom.
        /// </summary>
        public class OraListSubpartitionDescMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For each OptionMatcher field here, Specified must agree with whether the matching
            /// node property has a value, or the whole match fails.
            /// </summary>
            OptionMatcher SubpartitionNamePropMatcher;
            /// <summary>
            /// Always applied, because ListValuesClause is not optional on the node.
            /// </summary>
            IMatcher ListValuesClausePropMatcher;
            OptionMatcher ReadOnlyClausePropMatcher;
            OptionMatcher IndexingClausePropMatcher;
            OptionMatcher PartitoningStorageClausePropMatcher;
            OptionMatcher ExternalPartSubpartDataPropsPropMatcher;

            /// <summary>
            /// Takes the property matchers in the order in which Match checks them, and stores them
            /// unchanged.
            /// </summary>
            public OraListSubpartitionDescMatcher(OptionMatcher SubpartitionNamePropMatcher, IMatcher ListValuesClausePropMatcher, OptionMatcher ReadOnlyClausePropMatcher, OptionMatcher IndexingClausePropMatcher, OptionMatcher PartitoningStorageClausePropMatcher, OptionMatcher ExternalPartSubpartDataPropsPropMatcher)
            {
                this.SubpartitionNamePropMatcher = SubpartitionNamePropMatcher;
                this.ListValuesClausePropMatcher = ListValuesClausePropMatcher;
                this.ReadOnlyClausePropMatcher = ReadOnlyClausePropMatcher;
                this.IndexingClausePropMatcher = IndexingClausePropMatcher;
                this.PartitoningStorageClausePropMatcher = PartitoningStorageClausePropMatcher;
                this.ExternalPartSubpartDataPropsPropMatcher = ExternalPartSubpartDataPropsPropMatcher;
            }

            /// <summary>
            /// Property order is SubpartitionName, ListValuesClause, ReadOnlyClause,
            /// IndexingClause, PartitoningStorageClause, ExternalPartSubpartDataProps. The first
            /// failure returns at once, so later properties are never matched once an earlier one
            /// fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraListSubpartitionDesc)
                {
                    IMatchResult tmpResult;
                    var ourCompound = (OraListSubpartitionDesc)compound;
                    result = new MatchResult(true);
                    // Example: a node with no SubpartitionName, checked against a matcher whose
                    // Specified is false, takes the middle branch and succeeds without adding
                    // anything.
                    if (ourCompound.SubpartitionName.HasValue && SubpartitionNamePropMatcher.Specified)
                    {
                        tmpResult = SubpartitionNamePropMatcher.Matcher.MatchCompound(ourCompound.SubpartitionName.Value);
                    }
                    else if (!ourCompound.SubpartitionName.HasValue && !SubpartitionNamePropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // The required clause is matched directly, with no presence test; its failure
                    // is returned just like an optional one.
                    tmpResult = ListValuesClausePropMatcher.MatchCompound(ourCompound.ListValuesClause);
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // Same presence rule as for SubpartitionName; a read-only clause on the node
                    // with an unspecified matcher fails here.
                    if (ourCompound.ReadOnlyClause.HasValue && ReadOnlyClausePropMatcher.Specified)
                    {
                        tmpResult = ReadOnlyClausePropMatcher.Matcher.MatchCompound(ourCompound.ReadOnlyClause.Value);
                    }
                    else if (!ourCompound.ReadOnlyClause.HasValue && !ReadOnlyClausePropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // The presence rule applies again to IndexingClause.
                    if (ourCompound.IndexingClause.HasValue && IndexingClausePropMatcher.Specified)
                    {
                        tmpResult = IndexingClausePropMatcher.Matcher.MatchCompound(ourCompound.IndexingClause.Value);
                    }
                    else if (!ourCompound.IndexingClause.HasValue && !IndexingClausePropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // PartitoningStorageClause is spelled as the node property is named; the
                    // matcher field follows that same spelling.
                    if (ourCompound.PartitoningStorageClause.HasValue && PartitoningStorageClausePropMatcher.Specified)
                    {
                        tmpResult = PartitoningStorageClausePropMatcher.Matcher.MatchCompound(ourCompound.PartitoningStorageClause.Value);
                    }
                    else if (!ourCompound.PartitoningStorageClause.HasValue && !PartitoningStorageClausePropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                    // Last optional property. Only when it matches is the fully combined result
                    // returned below.
                    if (ourCompound.ExternalPartSubpartDataProps.HasValue && ExternalPartSubpartDataPropsPropMatcher.Specified)
                    {
                        tmpResult = ExternalPartSubpartDataPropsPropMatcher.Matcher.MatchCompound(ourCompound.ExternalPartSubpartDataProps.Value);
                    }
                    else if (!ourCompound.ExternalPartSubpartDataProps.HasValue && !ExternalPartSubpartDataPropsPropMatcher.Specified)
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Six nested loops, one per property, in Match's order. Each level starts from the
            /// state left by the alternative above it. The number of results is the sum over all
            /// paths: if SubpartitionName yields 2 states and each later property yields 1, then 2
            /// results come out. An empty sequence at any level prunes that path without ending the
            /// others.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpResult = currBs;
                if (compound is OraListSubpartitionDesc)
                {
                    var ourCompound = (OraListSubpartitionDesc)compound;
                    IEnumerable<IMatchResult> SubpartitionNameBss;
                    if (ourCompound.SubpartitionName.HasValue && SubpartitionNamePropMatcher.Specified)
                    {
                        SubpartitionNameBss = SubpartitionNamePropMatcher.Matcher.MultiMatchCompound(ourCompound.SubpartitionName.Value, tmpResult, ctxt);
                    }
                    else if (!ourCompound.SubpartitionName.HasValue && !SubpartitionNamePropMatcher.Specified)
                    {
                        // The unchanged state is wrapped so that the ListValuesClause loop still
                        // runs once when no name is present on either side.
                        SubpartitionNameBss = MatchResult.SingleElementSequence(tmpResult);
                    }
                    else
                    {
                        // This mismatch is found before any loop starts, so nothing is yielded.
                        yield break;
                    }
                    foreach (var SubpartitionNameBs in SubpartitionNameBss)
                    {
                        tmpResult = SubpartitionNameBs;
                        // The required clause always goes through its matcher's
                        // MultiMatchCompound, with the state from the current SubpartitionName
                        // alternative.
                        foreach (var ListValuesClauseBs in ListValuesClausePropMatcher.MultiMatchCompound(ourCompound.ListValuesClause, tmpResult, ctxt))
                        {
                            tmpResult = ListValuesClauseBs;
                            IEnumerable<IMatchResult> ReadOnlyClauseBss;
                            if (ourCompound.ReadOnlyClause.HasValue && ReadOnlyClausePropMatcher.Specified)
                            {
                                ReadOnlyClauseBss = ReadOnlyClausePropMatcher.Matcher.MultiMatchCompound(ourCompound.ReadOnlyClause.Value, tmpResult, ctxt);
                            }
                            else if (!ourCompound.ReadOnlyClause.HasValue && !ReadOnlyClausePropMatcher.Specified)
                            {
                                ReadOnlyClauseBss = MatchResult.SingleElementSequence(tmpResult);
                            }
                            else
                            {
                                // This presence mismatch is the same for every alternative, so
                                // ending the whole iterator loses no result that Match would
                                // accept.
                                yield break;
                            }
                            foreach (var ReadOnlyClauseBs in ReadOnlyClauseBss)
                            {
                                tmpResult = ReadOnlyClauseBs;
                                IEnumerable<IMatchResult> IndexingClauseBss;
                                if (ourCompound.IndexingClause.HasValue && IndexingClausePropMatcher.Specified)
                                {
                                    IndexingClauseBss = IndexingClausePropMatcher.Matcher.MultiMatchCompound(ourCompound.IndexingClause.Value, tmpResult, ctxt);
                                }
                                else if (!ourCompound.IndexingClause.HasValue && !IndexingClausePropMatcher.Specified)
                                {
                                    IndexingClauseBss = MatchResult.SingleElementSequence(tmpResult);
                                }
                                else
                                {
                                    // The same early end applies to IndexingClause: its presence
                                    // does not vary between alternatives.
                                    yield break;
                                }
                                foreach (var IndexingClauseBs in IndexingClauseBss)
                                {
                                    tmpResult = IndexingClauseBs;
                                    IEnumerable<IMatchResult> PartitoningStorageClauseBss;
                                    if (ourCompound.PartitoningStorageClause.HasValue && PartitoningStorageClausePropMatcher.Specified)
                                    {
                                        PartitoningStorageClauseBss = PartitoningStorageClausePropMatcher.Matcher.MultiMatchCompound(ourCompound.PartitoningStorageClause.Value, tmpResult, ctxt);
                                    }
                                    else if (!ourCompound.PartitoningStorageClause.HasValue && !PartitoningStorageClausePropMatcher.Specified)
                                    {
                                        PartitoningStorageClauseBss = MatchResult.SingleElementSequence(tmpResult);
                                    }
                                    else
                                    {
                                        // The same early end applies to PartitoningStorageClause.
                                        yield break;
                                    }
                                    foreach (var PartitoningStorageClauseBs in PartitoningStorageClauseBss)
                                    {
                                        tmpResult = PartitoningStorageClauseBs;
                                        IEnumerable<IMatchResult> ExternalPartSubpartDataPropsBss;
                                        if (ourCompound.ExternalPartSubpartDataProps.HasValue && ExternalPartSubpartDataPropsPropMatcher.Specified)
                                        {
                                            ExternalPartSubpartDataPropsBss = ExternalPartSubpartDataPropsPropMatcher.Matcher.MultiMatchCompound(ourCompound.ExternalPartSubpartDataProps.Value, tmpResult, ctxt);
                                        }
                                        else if (!ourCompound.ExternalPartSubpartDataProps.HasValue && !ExternalPartSubpartDataPropsPropMatcher.Specified)
                                        {
                                            ExternalPartSubpartDataPropsBss = MatchResult.SingleElementSequence(tmpResult);
                                        }
                                        else
                                        {
                                            // The same early end applies to
                                            // ExternalPartSubpartDataProps.
                                            yield break;
                                        }
                                        foreach (var ExternalPartSubpartDataPropsBs in ExternalPartSubpartDataPropsBss)
                                        {
                                            tmpResult = ExternalPartSubpartDataPropsBs;
                                            // Only states that have passed all six properties
                                            // reach this point and are handed to the caller.
                                            yield return tmpResult;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Six groups joined with "&amp;", in the order Match uses. The optional groups take
            /// their text from the OptionMatcher's GenerateMatchinePattern, so an unspecified
            /// option still produces a group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListSubpartitionDesc _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SubpartitionName` :");
                SubpartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ListValuesClause` :");
                ListValuesClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReadOnlyClause` :");
                ReadOnlyClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexingClause` :");
                IndexingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitoningStorageClause` :");
                PartitoningStorageClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExternalPartSubpartDataProps` :");
                ExternalPartSubpartDataPropsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Wraps a single sequence property, ListSubpartitionDescSequence, whose items are
        /// OraListSubpartitionDesc nodes.
        /// </summary>
        public class OraListSubpartitionDescSequenceMatcher : BaseTypeMatcher
        {
            ISeqMatcher<OraListSubpartitionDesc> ListSubpartitionDescSequencePropMatcher;

            public OraListSubpartitionDescSequenceMatcher(ISeqMatcher<OraListSubpartitionDesc> ListSubpartitionDescSequencePropMatcher)
            {
                this.ListSubpartitionDescSequencePropMatcher = ListSubpartitionDescSequencePropMatcher;
            }

            /// <summary>
            /// Type test, then the sequence matcher from index 0; a failure comes back as the
            /// sequence matcher reported it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraListSubpartitionDescSequence)
                {
                    IMatchResult tmpResult;
                    var ourCompound = (OraListSubpartitionDescSequence)compound;
                    result = new MatchResult(true);
                    tmpResult = ListSubpartitionDescSequencePropMatcher.Match(0, ourCompound.ListSubpartitionDescSequence);
                    if (!tmpResult.Success)
                    {
                        return tmpResult;
                    }
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each alternative of the sequence matcher, each starting from currBs. A
            /// compound of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpResult = currBs;
                if (compound is OraListSubpartitionDescSequence)
                {
                    var ourCompound = (OraListSubpartitionDescSequence)compound;
                    foreach (var ListSubpartitionDescSequenceBs in ListSubpartitionDescSequencePropMatcher.MultiMatch(0, ourCompound.ListSubpartitionDescSequence, tmpResult, ctxt))
                    {
                        tmpResult = ListSubpartitionDescSequenceBs;
                        yield return tmpResult;
                    }
                }
            }
            /// <summary>
            /// Output has the form "(OraListSubpartitionDescSequence _:
            /// ((@`_.ListSubpartitionDescSequence` :" + sequence pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListSubpartitionDescSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ListSubpartitionDescSequence` :");
                ListSubpartitionDescSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraRangeSubpartitionDescMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Same six-property layout as the list form, except that the required second property
            /// is RangeValuesClause and not ListValuesClause.
            /// </summary>
            OptionMatcher SubpartitionNamePropMatcher;
            /// <summary>
            /// A plain IMatcher, because the range values clause is not optional.
            /// </summary>
            IMatcher RangeValuesClausePropMatcher;
            /// <summary>
            /// Like SubpartitionNamePropMatcher above it, this and the other OptionMatcher fields
            /// pair Specified with an optional node property.
            /// </summary>
            OptionMatcher ReadOnlyClausePropMatcher;
            OptionMatcher IndexingClausePropMatcher;
            OptionMatcher PartitoningStorageClausePropMatcher;
            OptionMatcher ExternalPartSubpartDataPropsPropMatcher;

            /// <summary>
            /// Stores the six matchers in the same order as the list form's constructor, with the
            /// range values matcher second.
            /// </summary>
            public OraRangeSubpartitionDescMatcher(OptionMatcher SubpartitionNamePropMatcher, IMatcher RangeValuesClausePropMatcher, OptionMatcher ReadOnlyClausePropMatcher, OptionMatcher IndexingClausePropMatcher, OptionMatcher PartitoningStorageClausePropMatcher, OptionMatcher ExternalPartSubpartDataPropsPropMatcher)
            {
                this.SubpartitionNamePropMatcher = SubpartitionNamePropMatcher;
                this.RangeValuesClausePropMatcher = RangeValuesClausePropMatcher;
                this.ReadOnlyClausePropMatcher = ReadOnlyClausePropMatcher;
                this.IndexingClausePropMatcher = IndexingClausePropMatcher;
                this.PartitoningStorageClausePropMatcher = PartitoningStorageClausePropMatcher;
                this.ExternalPartSubpartDataPropsPropMatcher = ExternalPartSubpartDataPropsPropMatcher;
            }
        }
    }
}
