/*
 * Tests Oracle SQL syntax tree nodes for LOB retention, LOB parameters and LOB partitioning
 * storage against patterns, and writes each pattern back out as text. Each matcher class gets one
 * sub-matcher per node property through its constructor and offers up to three routes. Match
 * checks the node type, then each property in a fixed order, and returns at the first failure.
 * MultiMatchCompound lazily yields every binding state reachable from the incoming one by nesting
 * one loop per property. GenerateMatchinePattern appends a parenthesised form naming the node type
 * and each property path. Optional properties go through an OptionMatcher, and two-way union
 * properties go through a ChoiceMatcher whose Kind must equal the node's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            public partial class OraLobParametersMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Writes the node type bound to _, then the Items property path and the
                /// sub-matcher's own text, then closes the three opened parentheses; for a
                /// sub-pattern P the output is (OraLobParameters _: ((@`_.Items` :P))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobParameters _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Items` :");
                    // The sub-matcher writes into the same builder here, so its text lands between
                    // the property path and the closing parentheses appended next.
                    ItemsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            

            /// <summary>
            /// Matches an OraLobRetentionClause through its single property RetentionOpt, which the
            /// node may or may not carry.
            /// </summary>
            public class OraLobRetentionClauseMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Specified tells whether the pattern expects RetentionOpt to be present; Matcher
                /// is consulted only when both pattern and node have a value.
                /// </summary>
                private OptionMatcher RetentionOptPropMatcher;

                public OraLobRetentionClauseMatcher(OptionMatcher RetentionOptPropMatcher)
                {
                    this.RetentionOptPropMatcher = RetentionOptPropMatcher;
                }

                /// <summary>
                /// Returns Fail for any other node type; otherwise starts from a successful result
                /// with no bindings and folds in the RetentionOpt outcome.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobRetentionClause)
                    {
                        OraLobRetentionClause node = (OraLobRetentionClause)compound;
                        result = new MatchResult(true);
                        IMatchResult mrRetentionOpt;
                        // Three cases: both present, and the value is matched as a compound; both
                        // absent, and the property succeeds with no bindings; only one present,
                        // and it fails. So a pattern without RetentionOpt never matches a clause
                        // that has one, and the reverse.
                        if (node.RetentionOpt.HasValue && RetentionOptPropMatcher.Specified)
                            mrRetentionOpt = RetentionOptPropMatcher.Matcher.MatchCompound(node.RetentionOpt.Value);
                        else if (!node.RetentionOpt.HasValue && !RetentionOptPropMatcher.Specified)
                            mrRetentionOpt = new MatchResult(true);
                        else
                            mrRetentionOpt = MatchResult.Fail;

                        // A failed property result is returned as it is, not combined, so the
                        // caller sees that failure directly.
                        if (!mrRetentionOpt.Success) return mrRetentionOpt;
                        result = result.Combine(mrRetentionOpt);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields each binding state that extends currBs for this clause; yields nothing
                /// for another node type or when node and pattern disagree on whether RetentionOpt
                /// is present.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobRetentionClause)
                    {
                        OraLobRetentionClause node = (OraLobRetentionClause)compound;
                        IEnumerable<IMatchResult> mrsRetentionOpt;
                        if (node.RetentionOpt.HasValue && RetentionOptPropMatcher.Specified)
                            mrsRetentionOpt = RetentionOptPropMatcher.Matcher.MultiMatchCompound(node.RetentionOpt.Value, bs, ctxt);
                        else if (!node.RetentionOpt.HasValue && !RetentionOptPropMatcher.Specified)
                            mrsRetentionOpt = MatchResult.SingleElementSequence(bs);
                        else
                            yield break;

                        // Each alternative from the sub-matcher becomes the current state and is
                        // yielded in turn, so the caller can backtrack over them one by one; when
                        // both sides lack RetentionOpt the single result is currBs unchanged.
                        foreach (IMatchResult mr in mrsRetentionOpt)
                        {
                            bs = mr;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Output for a sub-pattern P is (OraLobRetentionClause _: ((@`_.RetentionOpt`
                /// :P))); the option matcher writes its own form of present or absent.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobRetentionClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.RetentionOpt` :");
                    RetentionOptPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            

            /// <summary>
            /// Matches an OraLobRetentionMin by its Integer property, which the code always reads
            /// and treats as an atom rather than a compound node.
            /// </summary>
            public class OraLobRetentionMinMatcher : BaseTypeMatcher
            {
                private IMatcher IntegerPropMatcher;

                public OraLobRetentionMinMatcher(IMatcher IntegerPropMatcher)
                {
                    this.IntegerPropMatcher = IntegerPropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; otherwise the single Integer result decides,
                /// passed back as it is on failure or combined into the starting success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobRetentionMin)
                    {
                        OraLobRetentionMin node = (OraLobRetentionMin)compound;
                        result = new MatchResult(true);
                        IMatchResult mrInteger;
                        // Integer is matched with MatchAtom, the leaf-value path, not
                        // MatchCompound.
                        mrInteger = IntegerPropMatcher.MatchAtom(node.Integer);
                        if (!mrInteger.Success) return mrInteger;
                        result = result.Combine(mrInteger);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields each state from MultiMatchAtom on Integer, starting from currBs; another
                /// node type gives an empty sequence rather than a failure value.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobRetentionMin)
                    {
                        OraLobRetentionMin node = (OraLobRetentionMin)compound;
                        foreach (IMatchResult mr in IntegerPropMatcher.MultiMatchAtom(node.Integer, bs, ctxt))
                        {
                            bs = mr;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Output for a sub-pattern P is (OraLobRetentionMin _: ((@`_.Integer` :P))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobRetentionMin _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Integer` :");
                    IntegerPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            
            

            /// <summary>
            /// Matches an OraLobRetentionOption, whose KeywordOrMin holds one of two alternatives:
            /// Kind 1 an atom in Value1, Kind 2 a compound in Value2.
            /// </summary>
            public class OraLobRetentionOptionMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Its Kind names the alternative the pattern expects, and its Matcher is applied
                /// to that alternative's value.
                /// </summary>
                private ChoiceMatcher KeywordOrMinPropMatcher;

                public OraLobRetentionOptionMatcher(ChoiceMatcher KeywordOrMinPropMatcher)
                {
                    this.KeywordOrMinPropMatcher = KeywordOrMinPropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; for this type the outcome rests entirely on
                /// KeywordOrMin.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobRetentionOption)
                    {
                        OraLobRetentionOption node = (OraLobRetentionOption)compound;
                        result = new MatchResult(true);
                        IMatchResult mrKeywordOrMin;
                        // The node's alternative must equal the pattern's Kind before any value is
                        // looked at; a node of Kind 2 against a pattern of Kind 1 fails at once. A
                        // Kind other than 1 or 2 fails even when both sides agree on it.
                        if (node.KeywordOrMin.Kind == KeywordOrMinPropMatcher.Kind) {
                            // Value1 goes through MatchAtom and Value2 through MatchCompound,
                            // following what each alternative holds.
                            if (node.KeywordOrMin.Kind == 1) mrKeywordOrMin = KeywordOrMinPropMatcher.Matcher.MatchAtom(node.KeywordOrMin.Value1);
                            else if (node.KeywordOrMin.Kind == 2) mrKeywordOrMin = KeywordOrMinPropMatcher.Matcher.MatchCompound(node.KeywordOrMin.Value2);
                            else mrKeywordOrMin = MatchResult.Fail;
                        }
                        else mrKeywordOrMin = MatchResult.Fail;
                        if (!mrKeywordOrMin.Success) return mrKeywordOrMin;
                        result = result.Combine(mrKeywordOrMin);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields the states from the chosen alternative's multi-match; a wrong node type
                /// or a Kind mismatch skips the block, so the sequence ends empty.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobRetentionOption)
                    {
                        OraLobRetentionOption node = (OraLobRetentionOption)compound;
                        if (node.KeywordOrMin.Kind == KeywordOrMinPropMatcher.Kind)
                        {
                            IEnumerable<IMatchResult> mrsKeywordOrMin;
                            // Same split as in Match; an unknown Kind ends the sequence with no
                            // results.
                            if (node.KeywordOrMin.Kind == 1)
                                mrsKeywordOrMin = KeywordOrMinPropMatcher.Matcher.MultiMatchAtom(node.KeywordOrMin.Value1, bs, ctxt);
                            else if (node.KeywordOrMin.Kind == 2)
                                mrsKeywordOrMin = KeywordOrMinPropMatcher.Matcher.MultiMatchCompound(node.KeywordOrMin.Value2, bs, ctxt);
                            else yield break;

                            // Each alternative state replaces bs and is yielded, so the caller
                            // receives them lazily in the sub-matcher's order.
                            foreach (IMatchResult mr in mrsKeywordOrMin)
                            {
                                bs = mr;
                                yield return bs;
                            }
                        }
                    }
                }
                /// <summary>
                /// Output for a sub-pattern P is (OraLobRetentionOption _: ((@`_.KeywordOrMin`
                /// :P))); the choice matcher writes its own text, which the code here does not
                /// inspect.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobRetentionOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.KeywordOrMin` :");
                    KeywordOrMinPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            


            /// <summary>
            /// Matches an OraLobParameterOrTablespace by two properties in order: Property, a
            /// two-way choice whose alternatives are both compounds, then Storage, which is
            /// optional.
            /// </summary>
            public class OraLobParameterOrTablespaceMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Choice matcher for Property; its Kind must equal the node's before either value
                /// is matched.
                /// </summary>
                private ChoiceMatcher PropertyPropMatcher;

                /// <summary>
                /// Option matcher for Storage; Specified must agree with whether the node has a
                /// Storage value.
                /// </summary>
                private OptionMatcher StoragePropMatcher;

                public OraLobParameterOrTablespaceMatcher(ChoiceMatcher PropertyPropMatcher, OptionMatcher StoragePropMatcher)
                {
                    this.PropertyPropMatcher = PropertyPropMatcher;
                    this.StoragePropMatcher = StoragePropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; otherwise Property and then Storage are folded
                /// into a starting success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobParameterOrTablespace)
                    {
                        OraLobParameterOrTablespace node = (OraLobParameterOrTablespace)compound;
                        result = new MatchResult(true);
                        IMatchResult mrProperty;
                        // Both alternatives are compounds, so each goes through MatchCompound; a
                        // Kind mismatch or a Kind other than 1 or 2 gives Fail.
                        if (node.Property.Kind == PropertyPropMatcher.Kind) {
                            if (node.Property.Kind == 1) mrProperty = PropertyPropMatcher.Matcher.MatchCompound(node.Property.Value1);
                            else if (node.Property.Kind == 2) mrProperty = PropertyPropMatcher.Matcher.MatchCompound(node.Property.Value2);
                            else mrProperty = MatchResult.Fail;
                        }
                        else mrProperty = MatchResult.Fail;
                        // Property is checked first, and Storage is never examined once Property
                        // fails.
                        if (!mrProperty.Success) return mrProperty;
                        result = result.Combine(mrProperty);
                        IMatchResult mrStorage;
                        // Present on both sides means a compound match, absent on both means
                        // success with no bindings, and any mismatch means Fail.
                        if (node.Storage.HasValue && StoragePropMatcher.Specified)
                            mrStorage = StoragePropMatcher.Matcher.MatchCompound(node.Storage.Value);
                        else if (!node.Storage.HasValue && !StoragePropMatcher.Specified)
                            mrStorage = new MatchResult(true);
                        else
                            mrStorage = MatchResult.Fail;

                        if (!mrStorage.Success) return mrStorage;
                        result = result.Combine(mrStorage);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Nests one loop per property: each Property state is the start for matching
                /// Storage, and every Storage state is yielded. With 2 Property states and 3
                /// Storage states for each, up to 6 results come out, grouped by Property state.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobParameterOrTablespace)
                    {
                        OraLobParameterOrTablespace node = (OraLobParameterOrTablespace)compound;
                        // A Kind mismatch skips the whole block, so the sequence is empty.
                        if (node.Property.Kind == PropertyPropMatcher.Kind)
                        {
                            IEnumerable<IMatchResult> mrsProperty;
                            if (node.Property.Kind == 1)
                                mrsProperty = PropertyPropMatcher.Matcher.MultiMatchCompound(node.Property.Value1, bs, ctxt);
                            else if (node.Property.Kind == 2)
                                mrsProperty = PropertyPropMatcher.Matcher.MultiMatchCompound(node.Property.Value2, bs, ctxt);
                            else yield break;

                            // Iterates the Property alternatives; for each one Storage is matched
                            // again from scratch.
                            foreach (IMatchResult mr1 in mrsProperty)
                            {
                                IEnumerable<IMatchResult> mrsStorage;
                                // bs is reset to the current Property state before Storage is
                                // tried, so Storage bindings build on that state and not on the
                                // last Storage result.
                                bs = mr1;
                                // When Storage presence differs, break leaves the loop over
                                // Property states; nothing follows that loop, so the sequence
                                // ends. The presence test does not depend on the Property state,
                                // so no later state could pass it either.
                                if (node.Storage.HasValue && StoragePropMatcher.Specified)
                                    mrsStorage = StoragePropMatcher.Matcher.MultiMatchCompound(node.Storage.Value, bs, ctxt);
                                else if (!node.Storage.HasValue && !StoragePropMatcher.Specified)
                                    mrsStorage = MatchResult.SingleElementSequence(bs);
                                else break;

                                // Each Storage state is yielded as a full result for the node.
                                foreach (IMatchResult mr in mrsStorage)
                                {
                                    bs = mr;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Properties are joined with &amp; inside the parentheses: for sub-patterns A and
                /// B the output is (OraLobParameterOrTablespace _: ((@`_.Property`
                /// :A)&amp;(@`_.Storage` :B))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobParameterOrTablespace _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Property` :");
                    PropertyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Storage` :");
                    StoragePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            

            /// <summary>
            /// Matches an OraLobParameterOrTablespaceSeq by its ParameterOrTablespace list, handing
            /// the list to a sequence matcher typed on that element type.
            /// </summary>
            public class OraLobParameterOrTablespaceSeqMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// The sequence matcher is given a start position and the whole list, and it
                /// decides how the pattern's elements line up with the list.
                /// </summary>
                private ISeqMatcher<OraLobParameterOrTablespace> ParameterOrTablespacePropMatcher;

                public OraLobParameterOrTablespaceSeqMatcher(ISeqMatcher<OraLobParameterOrTablespace> ParameterOrTablespacePropMatcher)
                {
                    this.ParameterOrTablespacePropMatcher = ParameterOrTablespacePropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; otherwise the sequence result alone decides.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobParameterOrTablespaceSeq)
                    {
                        OraLobParameterOrTablespaceSeq node = (OraLobParameterOrTablespaceSeq)compound;
                        result = new MatchResult(true);
                        IMatchResult mrParameterOrTablespace;
                        // Matching starts at position 0, the first element of the list.
                        mrParameterOrTablespace = ParameterOrTablespacePropMatcher.Match(0, node.ParameterOrTablespace);
                        if (!mrParameterOrTablespace.Success) return mrParameterOrTablespace;
                        result = result.Combine(mrParameterOrTablespace);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields each state from the sequence matcher's MultiMatch, which also starts at
                /// position 0 and from currBs; another node type gives an empty sequence.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobParameterOrTablespaceSeq)
                    {
                        OraLobParameterOrTablespaceSeq node = (OraLobParameterOrTablespaceSeq)compound;
                        foreach (IMatchResult mr in ParameterOrTablespacePropMatcher.MultiMatch(0, node.ParameterOrTablespace, bs, ctxt))
                        {
                            bs = mr;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Output for a sub-pattern P is (OraLobParameterOrTablespaceSeq _:
                /// ((@`_.ParameterOrTablespace` :P))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobParameterOrTablespaceSeq _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ParameterOrTablespace` :");
                    ParameterOrTablespacePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            

            /// <summary>
            /// Matches an OraLobPartitioningStorage by three properties in this order: LobItemName,
            /// always present and matched as a compound; SecureOrBasicFile, optional and matched as
            /// an atom; PartTwo, optional and matched as a compound.
            /// </summary>
            public class OraLobPartitioningStorageMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Plain matcher with no option wrapper, since the code always matches LobItemName.
                /// </summary>
                private IMatcher LobItemNamePropMatcher;

                /// <summary>
                /// Option matcher whose Specified must agree with whether the node has
                /// SecureOrBasicFile.
                /// </summary>
                private OptionMatcher SecureOrBasicFilePropMatcher;

                /// <summary>
                /// Option matcher whose Specified must agree with whether the node has PartTwo.
                /// </summary>
                private OptionMatcher PartTwoPropMatcher;

                public OraLobPartitioningStorageMatcher(IMatcher LobItemNamePropMatcher, OptionMatcher SecureOrBasicFilePropMatcher, OptionMatcher PartTwoPropMatcher)
                {
                    this.LobItemNamePropMatcher = LobItemNamePropMatcher;
                    this.SecureOrBasicFilePropMatcher = SecureOrBasicFilePropMatcher;
                    this.PartTwoPropMatcher = PartTwoPropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; otherwise each property is checked in turn, and
                /// the first failure is returned as it is.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobPartitioningStorage)
                    {
                        OraLobPartitioningStorage node = (OraLobPartitioningStorage)compound;
                        result = new MatchResult(true);
                        IMatchResult mrLobItemName;
                        // LobItemName comes first, so neither optional property is looked at when
                        // it fails.
                        mrLobItemName = LobItemNamePropMatcher.MatchCompound(node.LobItemName);
                        if (!mrLobItemName.Success) return mrLobItemName;
                        result = result.Combine(mrLobItemName);
                        IMatchResult mrSecureOrBasicFile;
                        // SecureOrBasicFile holds a leaf value, so it goes through MatchAtom; if
                        // only one side has it, the match fails.
                        if (node.SecureOrBasicFile.HasValue && SecureOrBasicFilePropMatcher.Specified)
                            mrSecureOrBasicFile = SecureOrBasicFilePropMatcher.Matcher.MatchAtom(node.SecureOrBasicFile.Value);
                        else if (!node.SecureOrBasicFile.HasValue && !SecureOrBasicFilePropMatcher.Specified)
                            mrSecureOrBasicFile = new MatchResult(true);
                        else
                            mrSecureOrBasicFile = MatchResult.Fail;

                        if (!mrSecureOrBasicFile.Success) return mrSecureOrBasicFile;
                        result = result.Combine(mrSecureOrBasicFile);
                        IMatchResult mrPartTwo;
                        // PartTwo follows the same present, absent or mismatch rule, but its value
                        // is a compound.
                        if (node.PartTwo.HasValue && PartTwoPropMatcher.Specified)
                            mrPartTwo = PartTwoPropMatcher.Matcher.MatchCompound(node.PartTwo.Value);
                        else if (!node.PartTwo.HasValue && !PartTwoPropMatcher.Specified)
                            mrPartTwo = new MatchResult(true);
                        else
                            mrPartTwo = MatchResult.Fail;

                        if (!mrPartTwo.Success) return mrPartTwo;
                        result = result.Combine(mrPartTwo);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Three nested loops, one per property, each starting from the state yielded by
                /// the one outside it. With 2 LobItemName states, 1 SecureOrBasicFile state and 2
                /// PartTwo states, up to 4 results come out, in LobItemName-major order.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobPartitioningStorage)
                    {
                        OraLobPartitioningStorage node = (OraLobPartitioningStorage)compound;
                        foreach (IMatchResult mr1 in LobItemNamePropMatcher.MultiMatchCompound(node.LobItemName, bs, ctxt))
                        {
                            IEnumerable<IMatchResult> mrsSecureOrBasicFile;
                            // bs is reset to the current LobItemName state so the optional
                            // properties build on it.
                            bs = mr1;
                            // When SecureOrBasicFile presence differs, break leaves the outer loop
                            // and, as nothing follows it, the sequence ends; the test does not
                            // depend on the LobItemName state.
                            if (node.SecureOrBasicFile.HasValue && SecureOrBasicFilePropMatcher.Specified)
                                mrsSecureOrBasicFile = SecureOrBasicFilePropMatcher.Matcher.MultiMatchAtom(node.SecureOrBasicFile.Value, bs, ctxt);
                            else if (!node.SecureOrBasicFile.HasValue && !SecureOrBasicFilePropMatcher.Specified)
                                mrsSecureOrBasicFile = MatchResult.SingleElementSequence(bs);
                            else break;

                            foreach (IMatchResult mr2 in mrsSecureOrBasicFile)
                            {
                                IEnumerable<IMatchResult> mrsPartTwo;
                                // bs is reset again, now to the SecureOrBasicFile state, before
                                // PartTwo is tried.
                                bs = mr2;
                                // When PartTwo presence differs, yield break ends the whole
                                // sequence at once.
                                if (node.PartTwo.HasValue && PartTwoPropMatcher.Specified)
                                    mrsPartTwo = PartTwoPropMatcher.Matcher.MultiMatchCompound(node.PartTwo.Value, bs, ctxt);
                                else if (!node.PartTwo.HasValue && !PartTwoPropMatcher.Specified)
                                    mrsPartTwo = MatchResult.SingleElementSequence(bs);
                                else yield break;

                                // Each PartTwo state is a full match of the node and is yielded.
                                foreach (IMatchResult mr in mrsPartTwo)
                                {
                                    bs = mr;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Three property groups joined by &amp;: for A, B and C the output is
                /// (OraLobPartitioningStorage _: ((@`_.LobItemName` :A)&amp;(@`_.SecureOrBasicFile`
                /// :B)&amp;(@`_.PartTwo` :C))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobPartitioningStorage _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LobItemName` :");
                    LobItemNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SecureOrBasicFile` :");
                    SecureOrBasicFilePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.PartTwo` :");
                    PartTwoPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            


            /// <summary>
            /// Matches an OraLobPartitioningStorageOrVarrayColProperties through its Item, a
            /// two-way choice whose alternatives are both compounds.
            /// </summary>
            public class OraLobPartitioningStorageOrVarrayColPropertiesMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Choice matcher whose Kind must equal the node's Item Kind.
                /// </summary>
                private ChoiceMatcher ItemPropMatcher;

                public OraLobPartitioningStorageOrVarrayColPropertiesMatcher(ChoiceMatcher ItemPropMatcher)
                {
                    this.ItemPropMatcher = ItemPropMatcher;
                }

                /// <summary>
                /// Another node type gives Fail; for this type the Item result alone decides.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    if (compound is OraLobPartitioningStorageOrVarrayColProperties)
                    {
                        OraLobPartitioningStorageOrVarrayColProperties node = (OraLobPartitioningStorageOrVarrayColProperties)compound;
                        result = new MatchResult(true);
                        IMatchResult mrItem;
                        // A Kind mismatch, or a Kind other than 1 or 2, gives Fail; otherwise
                        // Value1 or Value2 goes through MatchCompound.
                        if (node.Item.Kind == ItemPropMatcher.Kind) {
                            if (node.Item.Kind == 1) mrItem = ItemPropMatcher.Matcher.MatchCompound(node.Item.Value1);
                            else if (node.Item.Kind == 2) mrItem = ItemPropMatcher.Matcher.MatchCompound(node.Item.Value2);
                            else mrItem = MatchResult.Fail;
                        }
                        else mrItem = MatchResult.Fail;
                        if (!mrItem.Success) return mrItem;
                        result = result.Combine(mrItem);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Yields each state from the chosen alternative, starting at currBs; a wrong node
                /// type or a Kind mismatch gives an empty sequence.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    if (compound is OraLobPartitioningStorageOrVarrayColProperties)
                    {
                        OraLobPartitioningStorageOrVarrayColProperties node = (OraLobPartitioningStorageOrVarrayColProperties)compound;
                        if (node.Item.Kind == ItemPropMatcher.Kind)
                        {
                            IEnumerable<IMatchResult> mrsItem;
                            // An unknown Kind ends the sequence with no results.
                            if (node.Item.Kind == 1)
                                mrsItem = ItemPropMatcher.Matcher.MultiMatchCompound(node.Item.Value1, bs, ctxt);
                            else if (node.Item.Kind == 2)
                                mrsItem = ItemPropMatcher.Matcher.MultiMatchCompound(node.Item.Value2, bs, ctxt);
                            else yield break;

                            foreach (IMatchResult mr in mrsItem)
                            {
                                bs = mr;
                                yield return bs;
                            }
                        }
                    }
                }
                /// <summary>
                /// Output for a sub-pattern P is (OraLobPartitioningStorageOrVarrayColProperties _:
                /// ((@`_.Item` :P))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraLobPartitioningStorageOrVarrayColProperties _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Item` :");
                    ItemPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            


            public partial class OraLobPartitioningStoragePartMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Each of the four properties here is optional, and each option matcher holds
                /// whether the pattern expects that property and what to match it against.
                /// </summary>
                private OptionMatcher LobSegnamePropMatcher;

                private OptionMatcher LparPropMatcher;

                private OptionMatcher TablespacePropMatcher;

                private OptionMatcher RparPropMatcher;

                /// <summary>
                /// Stores the four option matchers in the order LobSegname, Lpar, Tablespace, Rpar;
                /// each one is kept as given, with no check.
                /// </summary>
                public OraLobPartitioningStoragePartMatcher(OptionMatcher LobSegnamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher TablespacePropMatcher, OptionMatcher RparPropMatcher)
                {
                    this.LobSegnamePropMatcher = LobSegnamePropMatcher;
                    this.LparPropMatcher = LparPropMatcher;
                    this.TablespacePropMatcher = TablespacePropMatcher;
                    this.RparPropMatcher = RparPropMatcher;
                }
            }
        }

}
