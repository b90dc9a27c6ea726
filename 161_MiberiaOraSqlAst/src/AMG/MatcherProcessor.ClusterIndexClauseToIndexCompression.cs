/*
 * Matchers that compare Oracle index-related syntax-tree nodes against a pattern built from one
 * sub-matcher per node property. Most classes here offer three operations over the same
 * properties, always visited in the same fixed order. Match tests the node type, runs each
 * property matcher once, stops at the first failure and otherwise folds the successes into one
 * result. MultiMatchCompound instead nests one lazy foreach per property, passing the running
 * result CurrBs inward so that every combination of property matches is yielded.
 * GenerateMatchinePattern writes the textual pattern form, with a property slot for each
 * sub-matcher, joined by '&'.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraBitmapJoinIndexClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the textual pattern for an OraBitmapJoinIndexClause node. It emits six
            /// property slots in the order TableName, BitmapJoinIndexClauseSeq,
            /// NameWithAliaSequence, WhereCondition, LocalPartitionedIndex, IndexAttributes. Each
            /// slot's body is written by that property's matcher, which appends its own pattern
            /// text to the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraBitmapJoinIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' separates two property slots, so the pattern requires both to hold. One goes
                // between each pair of slots, so six slots give five separators.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BitmapJoinIndexClauseSeq` :");
                BitmapJoinIndexClauseSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NameWithAliaSequence` :");
                NameWithAliaSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhereCondition` :");
                WhereConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocalPartitionedIndex` :");
                LocalPartitionedIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexAttributes` :");
                IndexAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ": (" opened after the type name and the "(" that
                // opened the whole pattern. Dropping either one leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraClusterIndexClause on its two properties, ClusterName and then
        /// IndexAttributes. Both sub-matchers are supplied at construction, and each operation
        /// below visits them in that same order.
        /// </summary>
        public class OraClusterIndexClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Used with MatchCompound and MultiMatchCompound, so it is always applied to the
            /// ClusterName node as a compound.
            /// </summary>
            IMatcher ClusterNamePropMatcher;
            /// <summary>
            /// Sequence matcher for the IndexAttributes list of SqlClause items. Both Match and
            /// MultiMatch start it at index 0, so it sees the whole list.
            /// </summary>
            ISeqMatcher<SqlClause> IndexAttributesPropMatcher;

            public OraClusterIndexClauseMatcher(IMatcher ClusterNamePropMatcher, ISeqMatcher<SqlClause> IndexAttributesPropMatcher)
            {
                this.ClusterNamePropMatcher = ClusterNamePropMatcher;
                this.IndexAttributesPropMatcher = IndexAttributesPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node of any other type. For an OraClusterIndexClause,
            /// returns the first failing property result, or the success seed combined with both
            /// property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                // Only the concrete type is checked here. Everything inside the node, including
                // its property values, is left to the property matchers.
                if (compound is OraClusterIndexClause)
                {
                    {
                        OraClusterIndexClause ClusterIndexClauseCompound;
                        ClusterIndexClauseCompound = (OraClusterIndexClause)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            // A successful seed for Combine, so a result exists even before any
                            // property has been matched. Each successful property match is then
                            // combined into it in turn.
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult ClusterNamePropMatch;
                            ClusterNamePropMatch = this.ClusterNamePropMatcher.MatchCompound(ClusterIndexClauseCompound.ClusterName);

                            // Short-circuits on the first failure and returns that property's own
                            // result rather than MatchResult.Fail. IndexAttributes is never tried
                            // if ClusterName fails.
                            if (!ClusterNamePropMatch.Success)
                                return ClusterNamePropMatch;

                            BitSeq = BitSeq.Combine(ClusterNamePropMatch);

                            // Applying property matcher:
                            IMatchResult IndexAttributesPropMatch;
                            // Index 0 asks the sequence matcher to start at the first element of
                            // the IndexAttributes list.
                            IndexAttributesPropMatch = this.IndexAttributesPropMatcher.Match(0, ClusterIndexClauseCompound.IndexAttributes);

                            if (!IndexAttributesPropMatch.Success)
                                return IndexAttributesPropMatch;

                            BitSeq = BitSeq.Combine(IndexAttributesPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                // Holds either MatchResult.Fail for a wrong type, or the combined result of both
                // properties.
                return BitSeq;
            }

            /// <summary>
            /// Lazily yields every way the node can match, extending the incoming result currBs.
            /// Example: if ClusterName yields 2 results and IndexAttributes yields 3 for each of
            /// them, 6 results come out. Each one builds on its own ClusterName result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The running result threaded through the nested loops. Each loop level overwrites
                // it with its current match before entering the next level.
                IMatchResult CurrBs = currBs;

                // This check has no else branch, so a node of another type yields an empty
                // sequence rather than a Fail result.
                if (compound is OraClusterIndexClause)
                {
                    {
                        OraClusterIndexClause ClusterIndexClauseCompound;
                        ClusterIndexClauseCompound = (OraClusterIndexClause)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                foreach (IMatchResult ClusterNamePropMatch in this.ClusterNamePropMatcher.MultiMatchCompound(ClusterIndexClauseCompound.ClusterName, CurrBs, ctxt))
                                {
                                    // Sets the result that the IndexAttributes matcher extends.
                                    // Because the argument is passed by value when MultiMatch is
                                    // called, a later reassignment inside the inner loop does not
                                    // change that call's starting point.
                                    CurrBs = ClusterNamePropMatch;

                                    {
                                        // Applying property matcher:
                                        foreach (IMatchResult IndexAttributesPropMatch in this.IndexAttributesPropMatcher.MultiMatch(0, ClusterIndexClauseCompound.IndexAttributes, CurrBs, ctxt))
                                        {
                                            CurrBs = IndexAttributesPropMatch;
                                            // A result is yielded only from the innermost loop, so
                                            // each yielded result has matched both properties.
                                            yield return CurrBs;
                                        }

                                    }

                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraClusterIndexClause _: ((@`_.ClusterName` :A)&amp;(@`_.IndexAttributes`
            /// :B)))", where A and B are the texts written by the two property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraClusterIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClusterName` :");
                this.ClusterNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexAttributes` :");
                this.IndexAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraCompressAdvanced node on its single HighOrLow property.
        /// </summary>
        public class OraCompressAdvancedMatcher : BaseTypeMatcher
        {
            IMatcher HighOrLowPropMatcher;

            public OraCompressAdvancedMatcher(IMatcher HighOrLowPropMatcher)
            {
                this.HighOrLowPropMatcher = HighOrLowPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraCompressAdvanced)
                {
                    {
                        OraCompressAdvanced CompressAdvancedCompound;
                        CompressAdvancedCompound = (OraCompressAdvanced)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult HighOrLowPropMatch;
                            // HighOrLow is passed to the atom entry points, MatchAtom here and
                            // MultiMatchAtom below, rather than the compound ones.
                            HighOrLowPropMatch = this.HighOrLowPropMatcher.MatchAtom(CompressAdvancedCompound.HighOrLow);

                            if (!HighOrLowPropMatch.Success)
                                return HighOrLowPropMatch;

                            BitSeq = BitSeq.Combine(HighOrLowPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            /// <summary>
            /// Yields one result for each atom match of HighOrLow, each built on the incoming
            /// currBs. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraCompressAdvanced)
                {
                    {
                        OraCompressAdvanced CompressAdvancedCompound;
                        CompressAdvancedCompound = (OraCompressAdvanced)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                foreach (IMatchResult HighOrLowPropMatch in this.HighOrLowPropMatcher.MultiMatchAtom(CompressAdvancedCompound.HighOrLow, CurrBs, ctxt))
                                {
                                    CurrBs = HighOrLowPropMatch;
                                    yield return CurrBs;
                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraCompressAdvanced _: ((@`_.HighOrLow` :X)))", where X is written by the
            /// HighOrLow matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCompressAdvanced _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HighOrLow` :");
                this.HighOrLowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraConditionClause whose ConditionClauseChoice property holds one of two
        /// alternatives, either Value1 or Value2, selected by its Kind.
        /// </summary>
        public class OraConditionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Pairs a Kind with one inner Matcher. The node matches only when it holds the
            /// alternative of that same Kind.
            /// </summary>
            ChoiceMatcher ConditionClauseChoicePropMatcher;

            public OraConditionClauseMatcher(ChoiceMatcher ConditionClauseChoicePropMatcher)
            {
                this.ConditionClauseChoicePropMatcher = ConditionClauseChoicePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraConditionClause)
                {
                    {
                        OraConditionClause ConditionClauseCompound;
                        ConditionClauseCompound = (OraConditionClause)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult ConditionClauseChoicePropMatch;

                            // The alternative must agree before anything is matched. Example: a
                            // node with Kind 2 against a matcher with Kind 1 fails at once, and
                            // its Value2 is never examined.
                            if (ConditionClauseCompound.ConditionClauseChoice.Kind == this.ConditionClauseChoicePropMatcher.Kind)
                            {
                                // Once the kinds agree, Kind picks which value is handed to the
                                // single inner matcher: 1 selects Value1 and 2 selects Value2. Any
                                // other Kind fails, even when both kinds are equal.
                                if (ConditionClauseCompound.ConditionClauseChoice.Kind == 1)
                                {
                                    ConditionClauseChoicePropMatch = ConditionClauseChoicePropMatcher.Matcher.MatchCompound (ConditionClauseCompound.ConditionClauseChoice.Value1);
                                }
                                else if (ConditionClauseCompound.ConditionClauseChoice.Kind == 2)
                                {
                                    ConditionClauseChoicePropMatch = ConditionClauseChoicePropMatcher.Matcher.MatchCompound (ConditionClauseCompound.ConditionClauseChoice.Value2);
                                }
                                else
                                    ConditionClauseChoicePropMatch = MatchResult.Fail;
                            }
                            else
                                ConditionClauseChoicePropMatch = MatchResult.Fail;

                            // A failed choice returns its own result. This may be MatchResult.Fail
                            // from the kind checks above, or the inner matcher's failure.
                            if (!ConditionClauseChoicePropMatch.Success)
                                return ConditionClauseChoicePropMatch;

                            BitSeq = BitSeq.Combine(ConditionClauseChoicePropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraConditionClause)
                {
                    {
                        OraConditionClause ConditionClauseCompound;
                        ConditionClauseCompound = (OraConditionClause)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            // Applying property matcher:
                            if (ConditionClauseCompound.ConditionClauseChoice.Kind == this.ConditionClauseChoicePropMatcher.Kind)
                            {
                                // Mirrors Match: Kind 1 enumerates matches of Value1 and Kind 2
                                // enumerates matches of Value2. A kind mismatch with the matcher,
                                // or any other Kind, yields nothing.
                                if (ConditionClauseCompound.ConditionClauseChoice.Kind == 1)
                                {
                                    foreach (IMatchResult ConditionClauseChoicePropMatch in this.ConditionClauseChoicePropMatcher.Matcher.MultiMatchCompound(ConditionClauseCompound.ConditionClauseChoice.Value1, CurrBs, ctxt))
                                    {
                                        CurrBs = ConditionClauseChoicePropMatch;
                                        yield return CurrBs;
                                    }
                                }
                                else
                                {
                                    // Only reached when Kind is not 1. The yield break in its else
                                    // ends the sequence with no results.
                                    if (ConditionClauseCompound.ConditionClauseChoice.Kind == 2)
                                    {
                                        foreach (IMatchResult ConditionClauseChoicePropMatch in this.ConditionClauseChoicePropMatcher.Matcher.MultiMatchCompound(ConditionClauseCompound.ConditionClauseChoice.Value2, CurrBs, ctxt))
                                        {
                                            CurrBs = ConditionClauseChoicePropMatch;
                                            yield return CurrBs;
                                        }
                                    }
                                    else
                                        yield break;
                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraConditionClause _: ((@`_.ConditionClauseChoice` :C)))", where C is the
            /// text the ChoiceMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraConditionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionClauseChoice` :");
                this.ConditionClauseChoicePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraCreateIndexProperties node on its single Keyw property, which is matched
        /// as an atom.
        /// </summary>
        public class OraCreateIndexPropertiesMatcher : BaseTypeMatcher
        {
            IMatcher KeywPropMatcher;

            public OraCreateIndexPropertiesMatcher(IMatcher KeywPropMatcher)
            {
                this.KeywPropMatcher = KeywPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraCreateIndexProperties)
                {
                    {
                        OraCreateIndexProperties CreateIndexPropertiesCompound;
                        CreateIndexPropertiesCompound = (OraCreateIndexProperties)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult KeywPropMatch;
                            // Keyw goes through MatchAtom. A failure here is returned as the whole
                            // match result.
                            KeywPropMatch = this.KeywPropMatcher.MatchAtom(CreateIndexPropertiesCompound.Keyw);

                            if (!KeywPropMatch.Success)
                                return KeywPropMatch;

                            BitSeq = BitSeq.Combine(KeywPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            /// <summary>
            /// Yields each atom match of Keyw built on currBs. A node of another type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraCreateIndexProperties)
                {
                    {
                        OraCreateIndexProperties CreateIndexPropertiesCompound;
                        CreateIndexPropertiesCompound = (OraCreateIndexProperties)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                foreach (IMatchResult KeywPropMatch in this.KeywPropMatcher.MultiMatchAtom(CreateIndexPropertiesCompound.Keyw, CurrBs, ctxt))
                                {
                                    CurrBs = KeywPropMatch;
                                    yield return CurrBs;
                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraCreateIndexProperties _: ((@`_.Keyw` :K)))", where K is written by the
            /// Keyw matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateIndexProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyw` :");
                this.KeywPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraCreateIndexStatement on five properties, in the order Properties,
        /// IndexName, Ilm, IndexDefinition, IndexOption. The first three are optional values on the
        /// node, the fourth is a single compound and the last is a list.
        /// </summary>
        public class OraCreateIndexStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher is paired with a node property that may be absent, tested through
            /// HasValue. Specified says whether the pattern expects a value, and Matcher matches
            /// that value when one is present.
            /// </summary>
            OptionMatcher PropertiesPropMatcher;
            OptionMatcher IndexNamePropMatcher;
            OptionMatcher IlmPropMatcher;
            /// <summary>
            /// Required property, always matched as a compound.
            /// </summary>
            IMatcher IndexDefinitionPropMatcher;
            /// <summary>
            /// Sequence matcher over the IndexOption list of ISqlCreateIndexOption items, always
            /// started at index 0.
            /// </summary>
            ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher;

            public OraCreateIndexStatementMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher IndexNamePropMatcher, OptionMatcher IlmPropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
            {
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.IlmPropMatcher = IlmPropMatcher;
                this.IndexDefinitionPropMatcher = IndexDefinitionPropMatcher;
                this.IndexOptionPropMatcher = IndexOptionPropMatcher;
            }

            /// <summary>
            /// Checks the five properties in a fixed order and returns the first failing result. If
            /// all five succeed, it returns the seed combined with each of their results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraCreateIndexStatement)
                {
                    {
                        OraCreateIndexStatement CreateIndexStatementCompound;
                        CreateIndexStatementCompound = (OraCreateIndexStatement)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult PropertiesPropMatch;

                            // The presence of the value and the pattern's Specified flag must
                            // agree. Present and specified runs the inner matcher, absent and
                            // unspecified succeeds without matching anything, and any other mix
                            // fails. Example: a node with no Properties value against a specified
                            // matcher gives Fail.
                            if (CreateIndexStatementCompound.Properties.HasValue && this.PropertiesPropMatcher.Specified)
                                PropertiesPropMatch = this.PropertiesPropMatcher.Matcher.MatchCompound(CreateIndexStatementCompound.Properties.Value);
                            else if (!CreateIndexStatementCompound.Properties.HasValue && !this.PropertiesPropMatcher.Specified)
                                PropertiesPropMatch = new MatchResult(true);
                            else
                                PropertiesPropMatch = MatchResult.Fail;

                            // A failure here stops the match before IndexName, Ilm,
                            // IndexDefinition or IndexOption are tried.
                            if (!PropertiesPropMatch.Success)
                                return PropertiesPropMatch;

                            BitSeq = BitSeq.Combine(PropertiesPropMatch);

                            // Applying property matcher:
                            IMatchResult IndexNamePropMatch;

                            if (CreateIndexStatementCompound.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                                IndexNamePropMatch = this.IndexNamePropMatcher.Matcher.MatchCompound(CreateIndexStatementCompound.IndexName.Value);
                            else if (!CreateIndexStatementCompound.IndexName.HasValue && !this.IndexNamePropMatcher.Specified)
                                IndexNamePropMatch = new MatchResult(true);
                            else
                                IndexNamePropMatch = MatchResult.Fail;

                            if (!IndexNamePropMatch.Success)
                                return IndexNamePropMatch;

                            BitSeq = BitSeq.Combine(IndexNamePropMatch);

                            // Applying property matcher:
                            IMatchResult IlmPropMatch;

                            if (CreateIndexStatementCompound.Ilm.HasValue && this.IlmPropMatcher.Specified)
                                IlmPropMatch = this.IlmPropMatcher.Matcher.MatchCompound(CreateIndexStatementCompound.Ilm.Value);
                            else if (!CreateIndexStatementCompound.Ilm.HasValue && !this.IlmPropMatcher.Specified)
                                IlmPropMatch = new MatchResult(true);
                            else
                                IlmPropMatch = MatchResult.Fail;

                            if (!IlmPropMatch.Success)
                                return IlmPropMatch;

                            BitSeq = BitSeq.Combine(IlmPropMatch);

                            // Applying property matcher:
                            IMatchResult IndexDefinitionPropMatch;
                            // IndexDefinition is not optional, so it goes straight to
                            // MatchCompound with no HasValue check.
                            IndexDefinitionPropMatch = this.IndexDefinitionPropMatcher.MatchCompound(CreateIndexStatementCompound.IndexDefinition);

                            if (!IndexDefinitionPropMatch.Success)
                                return IndexDefinitionPropMatch;

                            BitSeq = BitSeq.Combine(IndexDefinitionPropMatch);

                            // Applying property matcher:
                            IMatchResult IndexOptionPropMatch;
                            // Matches the IndexOption list from its first element. Whether an
                            // empty list succeeds depends on the sequence matcher passed in.
                            IndexOptionPropMatch = this.IndexOptionPropMatcher.Match(0, CreateIndexStatementCompound.IndexOption);

                            if (!IndexOptionPropMatch.Success)
                                return IndexOptionPropMatch;

                            BitSeq = BitSeq.Combine(IndexOptionPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            /// <summary>
            /// Nests one loop per property in declaration order and yields only from the innermost
            /// loop. Each yielded result therefore carries one match of every property. The count
            /// is the product of the alternatives found at each level, for example 1·1·1·2·3 gives
            /// 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraCreateIndexStatement)
                {
                    {
                        OraCreateIndexStatement CreateIndexStatementCompound;
                        CreateIndexStatementCompound = (OraCreateIndexStatement)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                IEnumerable<IMatchResult> PropertiesPropMatchOptionSeq;

                                // Uses the same presence rule as Match. When no value is present
                                // and none is expected, the step contributes CurrBs unchanged as a
                                // one-element sequence, so the nesting below still runs exactly
                                // once.
                                if (CreateIndexStatementCompound.Properties.HasValue && this.PropertiesPropMatcher.Specified)
                                    PropertiesPropMatchOptionSeq = this.PropertiesPropMatcher.Matcher.MultiMatchCompound(CreateIndexStatementCompound.Properties.Value, CurrBs, ctxt);
                                else if (!CreateIndexStatementCompound.Properties.HasValue && !this.PropertiesPropMatcher.Specified)
                                    PropertiesPropMatchOptionSeq = MatchResult.SingleElementSequence(CurrBs);
                                else
                                    yield break;

                                // Each alternative found for Properties becomes the starting
                                // result for every deeper property.
                                foreach (IMatchResult PropertiesPropMatch in PropertiesPropMatchOptionSeq)
                                {
                                    CurrBs = PropertiesPropMatch;

                                    {
                                        // Applying property matcher:
                                        IEnumerable<IMatchResult> IndexNamePropMatchOptionSeq;

                                        // On a presence mismatch, break leaves the Properties
                                        // loop. Nothing follows that loop, so the sequence ends
                                        // there, as a yield break would.
                                        if (CreateIndexStatementCompound.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                                            IndexNamePropMatchOptionSeq = this.IndexNamePropMatcher.Matcher.MultiMatchCompound(CreateIndexStatementCompound.IndexName.Value, CurrBs, ctxt);
                                        else if (!CreateIndexStatementCompound.IndexName.HasValue && !this.IndexNamePropMatcher.Specified)
                                            IndexNamePropMatchOptionSeq = MatchResult.SingleElementSequence(CurrBs);
                                        else
                                            break;

                                        // The IndexName option rule is checked again on every pass
                                        // of the outer loop. Only the CurrBs handed to the inner
                                        // matcher changes between passes.
                                        foreach (IMatchResult IndexNamePropMatch in IndexNamePropMatchOptionSeq)
                                        {
                                            CurrBs = IndexNamePropMatch;

                                            {
                                                // Applying property matcher:
                                                IEnumerable<IMatchResult> IlmPropMatchOptionSeq;

                                                // On an Ilm presence mismatch, yield break ends the
                                                // whole enumeration. No further results come from
                                                // any outer alternative.
                                                if (CreateIndexStatementCompound.Ilm.HasValue && this.IlmPropMatcher.Specified)
                                                    IlmPropMatchOptionSeq = this.IlmPropMatcher.Matcher.MultiMatchCompound(CreateIndexStatementCompound.Ilm.Value, CurrBs, ctxt);
                                                else if (!CreateIndexStatementCompound.Ilm.HasValue && !this.IlmPropMatcher.Specified)
                                                    IlmPropMatchOptionSeq = MatchResult.SingleElementSequence(CurrBs);
                                                else
                                                    yield break;

                                                // Each Ilm alternative feeds the required
                                                // IndexDefinition match, which feeds the IndexOption
                                                // list match.
                                                foreach (IMatchResult IlmPropMatch in IlmPropMatchOptionSeq)
                                                {
                                                    CurrBs = IlmPropMatch;

                                                    {
                                                        // Applying property matcher:
                                                        foreach (IMatchResult IndexDefinitionPropMatch in this.IndexDefinitionPropMatcher.MultiMatchCompound(CreateIndexStatementCompound.IndexDefinition, CurrBs, ctxt))
                                                        {
                                                            // This becomes the result that the IndexOption
                                                            // sequence matcher extends for this IndexDefinition
                                                            // alternative.
                                                            CurrBs = IndexDefinitionPropMatch;

                                                            {
                                                                // Applying property matcher:
                                                                foreach (IMatchResult IndexOptionPropMatch in this.IndexOptionPropMatcher.MultiMatch(0, CreateIndexStatementCompound.IndexOption, CurrBs, ctxt))
                                                                {
                                                                    CurrBs = IndexOptionPropMatch;
                                                                    // Reached once for every full combination of the
                                                                    // five property matches.
                                                                    yield return CurrBs;
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                            }

                                        }
                                    }

                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits five '&amp;'-joined slots in the same order that Match visits them. The option
            /// slots are written by the OptionMatcher itself, so the text reflects whether each one
            /// is specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateIndexStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ilm` :");
                this.IlmPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexDefinition` :");
                this.IndexDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexOption` :");
                this.IndexOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraDeferredImmediateInvalidation node on its single ImmediateOrDeferred
        /// property, which is matched as an atom.
        /// </summary>
        public class OraDeferredImmediateInvalidationMatcher : BaseTypeMatcher
        {
            IMatcher ImmediateOrDeferredPropMatcher;

            public OraDeferredImmediateInvalidationMatcher(IMatcher ImmediateOrDeferredPropMatcher)
            {
                this.ImmediateOrDeferredPropMatcher = ImmediateOrDeferredPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraDeferredImmediateInvalidation)
                {
                    {
                        OraDeferredImmediateInvalidation DeferredImmediateInvalidationCompound;
                        DeferredImmediateInvalidationCompound = (OraDeferredImmediateInvalidation)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult ImmediateOrDeferredPropMatch;
                            // The property's own result is returned if it fails, otherwise it is
                            // combined into the seed.
                            ImmediateOrDeferredPropMatch = this.ImmediateOrDeferredPropMatcher.MatchAtom(DeferredImmediateInvalidationCompound.ImmediateOrDeferred);

                            if (!ImmediateOrDeferredPropMatch.Success)
                                return ImmediateOrDeferredPropMatch;

                            BitSeq = BitSeq.Combine(ImmediateOrDeferredPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            /// <summary>
            /// Yields each atom match of ImmediateOrDeferred built on currBs. A node of another
            /// type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraDeferredImmediateInvalidation)
                {
                    {
                        OraDeferredImmediateInvalidation DeferredImmediateInvalidationCompound;
                        DeferredImmediateInvalidationCompound = (OraDeferredImmediateInvalidation)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                foreach (IMatchResult ImmediateOrDeferredPropMatch in this.ImmediateOrDeferredPropMatcher.MultiMatchAtom(DeferredImmediateInvalidationCompound.ImmediateOrDeferred, CurrBs, ctxt))
                                {
                                    CurrBs = ImmediateOrDeferredPropMatch;
                                    yield return CurrBs;
                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraDeferredImmediateInvalidation _: ((@`_.ImmediateOrDeferred` :V)))", where
            /// V is written by the property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDeferredImmediateInvalidation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImmediateOrDeferred` :");
                this.ImmediateOrDeferredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraDeleteOrEnableOrDisablePolicy node on its Keyw atom and then its
        /// PolicyName compound.
        /// </summary>
        public class OraDeleteOrEnableOrDisablePolicyMatcher : BaseTypeMatcher
        {
            IMatcher KeywPropMatcher;
            IMatcher PolicyNamePropMatcher;

            public OraDeleteOrEnableOrDisablePolicyMatcher(IMatcher KeywPropMatcher, IMatcher PolicyNamePropMatcher)
            {
                this.KeywPropMatcher = KeywPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraDeleteOrEnableOrDisablePolicy)
                {
                    {
                        OraDeleteOrEnableOrDisablePolicy DeleteOrEnableOrDisablePolicyCompound;
                        DeleteOrEnableOrDisablePolicyCompound = (OraDeleteOrEnableOrDisablePolicy)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult KeywPropMatch;
                            // Keyw is checked first. On failure, PolicyName is never examined.
                            KeywPropMatch = this.KeywPropMatcher.MatchAtom(DeleteOrEnableOrDisablePolicyCompound.Keyw);

                            if (!KeywPropMatch.Success)
                                return KeywPropMatch;

                            BitSeq = BitSeq.Combine(KeywPropMatch);

                            // Applying property matcher:
                            IMatchResult PolicyNamePropMatch;
                            // PolicyName is a compound value, so it goes through MatchCompound,
                            // unlike the atom Keyw above.
                            PolicyNamePropMatch = this.PolicyNamePropMatcher.MatchCompound(DeleteOrEnableOrDisablePolicyCompound.PolicyName);

                            if (!PolicyNamePropMatch.Success)
                                return PolicyNamePropMatch;

                            BitSeq = BitSeq.Combine(PolicyNamePropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                return BitSeq;
            }

            /// <summary>
            /// Outer loop over Keyw atom matches, inner loop over PolicyName matches. Every yielded
            /// result has matched both, and each Keyw alternative is paired with every PolicyName
            /// alternative it allows.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;

                if (compound is OraDeleteOrEnableOrDisablePolicy)
                {
                    {
                        OraDeleteOrEnableOrDisablePolicy DeleteOrEnableOrDisablePolicyCompound;
                        DeleteOrEnableOrDisablePolicyCompound = (OraDeleteOrEnableOrDisablePolicy)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            {
                                // Applying property matcher:
                                foreach (IMatchResult KeywPropMatch in this.KeywPropMatcher.MultiMatchAtom(DeleteOrEnableOrDisablePolicyCompound.Keyw, CurrBs, ctxt))
                                {
                                    // The chosen Keyw result is the base that the PolicyName
                                    // matcher extends.
                                    CurrBs = KeywPropMatch;

                                    {
                                        // Applying property matcher:
                                        foreach (IMatchResult PolicyNamePropMatch in this.PolicyNamePropMatcher.MultiMatchCompound(DeleteOrEnableOrDisablePolicyCompound.PolicyName, CurrBs, ctxt))
                                        {
                                            CurrBs = PolicyNamePropMatch;
                                            yield return CurrBs;
                                        }

                                    }

                                }
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Emits "(OraDeleteOrEnableOrDisablePolicy _: ((@`_.Keyw` :K)&amp;(@`_.PolicyName`
            /// :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDeleteOrEnableOrDisablePolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyw` :");
                this.KeywPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                this.PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class OraIndexCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ChoiceMatcher for the two-way Compression property: its Kind selects the alternative
            /// and its Matcher matches the selected value.
            /// </summary>
            ChoiceMatcher CompressionPropMatcher;

            /// <summary>
            /// Stores the choice matcher that Match applies to the node's Compression property.
            /// </summary>
            public OraIndexCompressionMatcher(ChoiceMatcher CompressionPropMatcher)
            {
                this.CompressionPropMatcher = CompressionPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node that is not an OraIndexCompression. Otherwise it
            /// returns the result of matching its Compression choice, combined into the success
            /// seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult BitSeq;

                if (compound is OraIndexCompression)
                {
                    {
                        OraIndexCompression IndexCompressionCompound;
                        IndexCompressionCompound = (OraIndexCompression)compound;

                        // AbstractNodeMatcher code: 
                        // Will match a node with a specific type and will try to match all the children       

                        {
                            BitSeq = new MatchResult(true);

                            // Applying property matcher:
                            IMatchResult CompressionPropMatch;

                            // Kinds must agree first. Example: a node with Kind 1 matched against
                            // a ChoiceMatcher of Kind 1 hands Value1 to the inner matcher, while a
                            // ChoiceMatcher of Kind 2 fails without matching.
                            if (IndexCompressionCompound.Compression.Kind == this.CompressionPropMatcher.Kind)
                            {
                                // With the kinds agreeing, 1 selects Value1 and 2 selects Value2.
                                // Any other Kind value ends in MatchResult.Fail.
                                if (IndexCompressionCompound.Compression.Kind == 1)
                                {
                                    CompressionPropMatch = CompressionPropMatcher.Matcher.MatchCompound (IndexCompressionCompound.Compression.Value1);
                                }
                                else if (IndexCompressionCompound.Compression.Kind == 2)
                                {
                                    CompressionPropMatch = CompressionPropMatcher.Matcher.MatchCompound (IndexCompressionCompound.Compression.Value2);
                                }
                                else
                                    CompressionPropMatch = MatchResult.Fail;
                            }
                            else
                                CompressionPropMatch = MatchResult.Fail;

                            // A failed choice, whether a kind mismatch or an inner mismatch, is
                            // returned as the whole result.
                            if (!CompressionPropMatch.Success)
                                return CompressionPropMatch;

                            BitSeq = BitSeq.Combine(CompressionPropMatch);
                        }

                    }
                }
                else
                    BitSeq = MatchResult.Fail;

                // Either MatchResult.Fail for a wrong node type, or the seed combined with the
                // Compression result.
                return BitSeq;
            }

        }
    }
}
