/*
 * Matchers for Oracle table-partitioning AST nodes, each testing one node type against a pattern
 * built from per-property sub-matchers. Match checks the runtime type, then checks each property
 * in declared order, returns the first failing sub-result as is, and merges successes with
 * Combine. MultiMatchCompound does the same lazily by nesting loops: each result from one property
 * becomes the current result passed into the next property's matcher, so every combination of
 * alternatives is yielded. Optional properties match only when value presence agrees with the
 * matcher's Specified flag, and choice properties only when their Kind agrees.
 * GenerateMatchinePattern writes the pattern as text, joining property parts with "&".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;

        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
	    public partial class OraTablePartitionDescriptionMatcher : BaseTypeMatcher
	    {
                /// <summary>
                /// Writes "(OraTablePartitionDescription _:
                /// ((@`_.TablePartitionDescriptionSequence` : " followed by the sub-matcher's own
                /// text and the closing brackets. The sequence sub-matcher writes its text straight
                /// into the same builder, so the output nests.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraTablePartitionDescription _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"TablePartitionDescriptionSequence"+"` :");this.TablePartitionDescriptionSequencePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                    builder.Append(")");
                }
	    }

	    /// <summary>
	    /// Matches an OraPartitioningStorageClause node whose Items list satisfies one sequence
	    /// matcher, which is the node's only property.
	    /// </summary>
	    public class OraPartitioningStorageClauseMatcher : BaseTypeMatcher
	    {
	        public OraPartitioningStorageClauseMatcher(
	            ISeqMatcher<SqlClause> ItemsPropMatcher)
	        {
	            this.ItemsPropMatcher = ItemsPropMatcher;
	        }
	        

	        /// <summary>
	        /// Sequence matcher applied to the node's Items list. It is set once in the constructor
	        /// and never reassigned.
	        /// </summary>
	        ISeqMatcher<SqlClause> ItemsPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for any node that is not an OraPartitioningStorageClause.
	        /// For the right type the result depends only on how Items matches.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraPartitioningStorageClause)
	            {
	                var by = (OraPartitioningStorageClause)compound;
	                // Starts from a successful empty result so that Combine can add the bindings
	                // from the property match to it.
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    // Index 0 makes the sequence matcher start at the first element of Items.
                    ar = this.ItemsPropMatcher.Match(0, by.Items);
                    // The failed sub-result is returned unchanged rather than replaced with
                    // MatchResult.Fail, so the caller sees what the sequence matcher produced.
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Lazy form of Match that takes the bindings gathered so far in currBs. A node of
            /// another type yields an empty sequence, which is how this method reports no match.
            /// Otherwise it yields every alternative the Items sequence matcher produces from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bv = currBs;
                if (compound is OraPartitioningStorageClause)
                {
                    var by = (OraPartitioningStorageClause)compound;
                    foreach (var ct0 in this.ItemsPropMatcher.MultiMatch(0, by.Items, bv, ctxt))
                    {
                        // Each alternative already contains currBs, so it is yielded directly
                        // without another Combine.
                        bv=ct0;
                        yield return bv;
                    }
                }
            }

	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPartitioningStorageClause _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"Items"+"` :");this.ItemsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }
	    /// <summary>
	    /// Matches an OraPartitioningStorageOverFlow node by its single optional Tablespace
	    /// property.
	    /// </summary>
	    public class OraPartitioningStorageOverFlowMatcher : BaseTypeMatcher
	    {
	        public OraPartitioningStorageOverFlowMatcher(
	            OptionMatcher TablespacePropMatcher)
	        {
	            this.TablespacePropMatcher = TablespacePropMatcher;
	        }
	        

	        /// <summary>
	        /// Specified says whether the pattern requires a Tablespace value. Matcher is used only
	        /// when both the pattern and the node have one.
	        /// </summary>
	        OptionMatcher TablespacePropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. For this type the outcome depends on
	        /// the Tablespace rules checked below.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraPartitioningStorageOverFlow)
	            {
	                var by = (OraPartitioningStorageOverFlow)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    // There are three cases. If both the node and the pattern have a Tablespace,
                    // the inner matcher decides. If neither has one, the result is a success with
                    // no bindings. If only one has one, the match fails. For example, a node with
                    // a Tablespace against a pattern where Specified is false fails without
                    // looking at the value.
                    if (by.Tablespace.HasValue && TablespacePropMatcher.Specified)
                    {
                        ar = TablespacePropMatcher.Matcher.MatchCompound(by.Tablespace.Value);
                    }
                    else if (!by.Tablespace.HasValue && !TablespacePropMatcher.Specified)
                    {
                        ar = new MatchResult(true);
                    } else
                    {
                        ar = MatchResult.Fail;
                    }
                    // A failed sub-result is returned as is, so the partly built success in bs is
                    // discarded.
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Lazy form of the Tablespace rule. It yields the inner matcher's alternatives, or
            /// currBs once when both sides lack a value, or nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bw = currBs;
                if (compound is OraPartitioningStorageOverFlow)
                {
                    var by = (OraPartitioningStorageOverFlow)compound;
                    IEnumerable<IMatchResult> tobv;
                    // The inner matcher receives the current bindings bw, so its alternatives
                    // build on what earlier properties bound.
                    if (by.Tablespace.HasValue &&TablespacePropMatcher.Specified)
                    {
                        tobv = TablespacePropMatcher.Matcher.MultiMatchCompound(by.Tablespace.Value, bw, ctxt);
                    }
                    else
                    {
                        // At this point the node and the pattern disagree about whether a
                        // Tablespace is present. Ending the iterator produces an empty sequence,
                        // which means no match.
                        if(by.Tablespace.HasValue || TablespacePropMatcher.Specified)
                        {
                            yield break;
                        }
                        else
                        {
                            // Neither side has a Tablespace, so the current result passes through
                            // unchanged as a one-element sequence. The loop below can then treat
                            // every case alike.
                            tobv = MatchResult.SingleElementSequence(bw);
                        }
                    }
                    // Yields each alternative in the order the source produces it. If the source
                    // is empty, nothing is yielded.
                    foreach (var tobx in tobv)
                    {
                        bw=tobx;
                        yield return bw;
                    }
                }
            }

	        /// <summary>
	        /// Writes the type name, then the Tablespace part using the option matcher's own
	        /// pattern text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPartitioningStorageOverFlow _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"Tablespace"+"` :");this.TablespacePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches an OraLiteralOrMaxValue node through its two-way MaxvalueOrLiteral choice.
	    /// </summary>
	    public class OraLiteralOrMaxValueMatcher : BaseTypeMatcher
	    {
	        public OraLiteralOrMaxValueMatcher(
	            ChoiceMatcher MaxvalueOrLiteralPropMatcher)
	        {
	            this.MaxvalueOrLiteralPropMatcher = MaxvalueOrLiteralPropMatcher;
	        }
	        

	        /// <summary>
	        /// Kind names the branch the pattern expects. Its Matcher is called as an atom matcher
	        /// for Kind 1 and as a compound matcher for Kind 2.
	        /// </summary>
	        ChoiceMatcher MaxvalueOrLiteralPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. For this type a match first needs the
	        /// node's choice Kind to equal the pattern's Kind.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraLiteralOrMaxValue)
	            {
	                var by = (OraLiteralOrMaxValue)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    // Kinds must be equal before any value is inspected. Kind 1 holds an atom in
                    // Value1, checked with MatchAtom. Kind 2 holds a compound in Value2, checked
                    // with MatchCompound. Any other Kind fails even if both sides agree on it. For
                    // example, a node of Kind 2 against a pattern of Kind 1 goes straight to the
                    // failure branch below.
                    if (by.MaxvalueOrLiteral.Kind==this.MaxvalueOrLiteralPropMatcher.Kind)
                    {
                        if(by.MaxvalueOrLiteral.Kind==1)
                        {
                            ar = MaxvalueOrLiteralPropMatcher.Matcher.MatchAtom(by.MaxvalueOrLiteral.Value1);
                        }
                        else if(by.MaxvalueOrLiteral.Kind==2)
                        {
                            ar = MaxvalueOrLiteralPropMatcher.Matcher.MatchCompound(by.MaxvalueOrLiteral.Value2);
                        }
                        
                        else
                        {
                            ar = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // The node's Kind differs from the pattern's, so the match fails here.
                        ar = MatchResult.Fail;
                    }
                    // A failure from either branch or from the Kind check is returned directly.
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Lazy form of the Kind check. It yields the chosen branch's alternatives built on
            /// currBs. A Kind mismatch or an unknown Kind yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bw = currBs;
                if (compound is OraLiteralOrMaxValue)
                {
                    var by = (OraLiteralOrMaxValue)compound;
                    // When the Kinds differ, no branch runs and the iterator ends without
                    // yielding, which means no match.
                    if (by.MaxvalueOrLiteral.Kind==this.MaxvalueOrLiteralPropMatcher.Kind)
                    {
                        if(by.MaxvalueOrLiteral.Kind==1)
                        {
                            // Atom branch. Each alternative from MultiMatchAtom is passed on as
                            // the new current result.
                            foreach(var tobx in MaxvalueOrLiteralPropMatcher.Matcher.MultiMatchAtom(by.MaxvalueOrLiteral.Value1, bw, ctxt))
                            {
                                bw=tobx;
                                yield return bw;
                            }
                        }
                        else if(by.MaxvalueOrLiteral.Kind==2)
                        {
                            // Compound branch. Same as the atom branch but works on Value2.
                            foreach(var tobx in MaxvalueOrLiteralPropMatcher.Matcher.MultiMatchCompound(by.MaxvalueOrLiteral.Value2, bw, ctxt))
                            {
                                bw=tobx;
                                yield return bw;
                            }
                        }
                        
                        else
                        {
                            // Both sides agree on a Kind other than 1 or 2. Nothing is yielded, so
                            // the match fails.
                            yield break;
                        }
                    }
                }
            }

	        /// <summary>
	        /// Writes the type name and the MaxvalueOrLiteral part using the choice matcher's
	        /// pattern text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLiteralOrMaxValue _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"MaxvalueOrLiteral"+"` :");this.MaxvalueOrLiteralPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches an OraRangePartitions node by two required properties in order: the
	    /// PartitionByRange compound, then the Items sequence.
	    /// </summary>
	    public class OraRangePartitionsMatcher : BaseTypeMatcher
	    {
	        public OraRangePartitionsMatcher(
	            IMatcher PartitionByRangePropMatcher,
	            ISeqMatcher<OraRangePartitionsItemFromSequence> ItemsPropMatcher)
	        {
	            this.PartitionByRangePropMatcher = PartitionByRangePropMatcher;
	            this.ItemsPropMatcher = ItemsPropMatcher;
	        }
	        

	        /// <summary>
	        /// Compound matcher for the PartitionByRange property. Because the property is
	        /// required, no Specified check is made.
	        /// </summary>
	        IMatcher PartitionByRangePropMatcher;
	       

	        /// <summary>
	        /// Sequence matcher over the node's list of OraRangePartitionsItemFromSequence
	        /// elements.
	        /// </summary>
	        ISeqMatcher<OraRangePartitionsItemFromSequence> ItemsPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. For this type both properties must
	        /// match.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraRangePartitions)
	            {
	                var by = (OraRangePartitions)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    // PartitionByRange is checked first. If it fails, Items is never examined and
                    // that failure is returned.
                    ar = this.PartitionByRangePropMatcher.MatchCompound(by.PartitionByRange);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                    // Items is matched from index 0 only after PartitionByRange has matched. Its
                    // bindings are added to those already combined.
                    ar = this.ItemsPropMatcher.Match(0, by.Items);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Lazy form of Match that yields every pairing of PartitionByRange and Items
            /// alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bv = currBs;
                if (compound is OraRangePartitions)
                {
                    var by = (OraRangePartitions)compound;
                    // The loops are nested so that Items is matched against each PartitionByRange
                    // binding in turn. For example, 2 PartitionByRange alternatives that allow 3
                    // and 1 Items alternatives give 4 results. If the outer matcher yields
                    // nothing, Items is never tried.
                    foreach (var bwv in this.PartitionByRangePropMatcher.MultiMatchCompound(by.PartitionByRange, bv, ctxt))
                    {
                    // Resetting bv from the outer alternative on each pass discards the inner
                    // result left over from the previous pass.
                    bv=bwv;
                    foreach (var bwx in this.ItemsPropMatcher.MultiMatch(0, by.Items, bv, ctxt))
                    {
                        bv=bwx;
                        yield return bv;
                    }
                    }
                }
            }

	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // Writes both property parts inside one pair of brackets, joined by "&" because
                // both must hold.
                builder.Append("OraRangePartitions _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"PartitionByRange"+"` :");this.PartitionByRangePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_."+"Items"+"` :");this.ItemsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches one range partition item. It checks four properties in order: the optional
	    /// PartitionName, the required RangeValuesClause, the optional TablePartitionDescription
	    /// and the optional ExternalParSubpartDataProps.
	    /// </summary>
	    public class OraRangePartitionsItemFromSequenceMatcher : BaseTypeMatcher
	    {
	        public OraRangePartitionsItemFromSequenceMatcher(
	            OptionMatcher PartitionNamePropMatcher,
	            IMatcher RangeValuesClausePropMatcher,
	            OptionMatcher TablePartitionDescriptionPropMatcher,
	            OptionMatcher ExternalParSubpartDataPropsPropMatcher)
	        {
	            this.PartitionNamePropMatcher = PartitionNamePropMatcher;
	            this.RangeValuesClausePropMatcher = RangeValuesClausePropMatcher;
	            this.TablePartitionDescriptionPropMatcher = TablePartitionDescriptionPropMatcher;
	            this.ExternalParSubpartDataPropsPropMatcher = ExternalParSubpartDataPropsPropMatcher;
	        }
	        

	        /// <summary>
	        /// Option matcher for the partition name. A match requires a name on the node exactly
	        /// when Specified is true.
	        /// </summary>
	        OptionMatcher PartitionNamePropMatcher;
	       

	        /// <summary>
	        /// Compound matcher for the required RangeValuesClause property. It is always applied.
	        /// </summary>
	        IMatcher RangeValuesClausePropMatcher;
	       

	        /// <summary>
	        /// Option matcher for the partition's table description. It follows the same presence
	        /// rule as PartitionNamePropMatcher.
	        /// </summary>
	        OptionMatcher TablePartitionDescriptionPropMatcher;
	       

	        /// <summary>
	        /// Option matcher for ExternalParSubpartDataProps. It follows the same presence rule as
	        /// the other option matchers.
	        /// </summary>
	        OptionMatcher ExternalParSubpartDataPropsPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. Otherwise it checks the four
	        /// properties in order and stops at the first failure.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraRangePartitionsItemFromSequence)
	            {
	                var by = (OraRangePartitionsItemFromSequence)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    // PartitionName uses the three-case option rule. Both present means the inner
                    // matcher decides, both absent means success, and a mismatch means failure.
                    if (by.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        ar = PartitionNamePropMatcher.Matcher.MatchCompound(by.PartitionName.Value);
                    }
                    else if (!by.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        ar = new MatchResult(true);
                    } else
                    {
                        ar = MatchResult.Fail;
                    }
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                    // The required property is matched only after PartitionName succeeds. Its
                    // bindings are added to those from PartitionName.
                    ar = this.RangeValuesClausePropMatcher.MatchCompound(by.RangeValuesClause);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                    // Same option rule for TablePartitionDescription. For example, a node with a
                    // description against a pattern where Specified is false fails here, even
                    // though the first two properties matched.
                    if (by.TablePartitionDescription.HasValue && TablePartitionDescriptionPropMatcher.Specified)
                    {
                        ar = TablePartitionDescriptionPropMatcher.Matcher.MatchCompound(by.TablePartitionDescription.Value);
                    }
                    else if (!by.TablePartitionDescription.HasValue && !TablePartitionDescriptionPropMatcher.Specified)
                    {
                        ar = new MatchResult(true);
                    } else
                    {
                        ar = MatchResult.Fail;
                    }
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                    // The last option check. Only if it succeeds does bs hold the combination of
                    // all four property results.
                    if (by.ExternalParSubpartDataProps.HasValue && ExternalParSubpartDataPropsPropMatcher.Specified)
                    {
                        ar = ExternalParSubpartDataPropsPropMatcher.Matcher.MatchCompound(by.ExternalParSubpartDataProps.Value);
                    }
                    else if (!by.ExternalParSubpartDataProps.HasValue && !ExternalParSubpartDataPropsPropMatcher.Specified)
                    {
                        ar = new MatchResult(true);
                    } else
                    {
                        ar = MatchResult.Fail;
                    }
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Lazy form of Match. There are four nested levels, one per property in Match's order,
            /// and the current result is threaded inward so each yielded result contains the
            /// bindings of all four properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bw = currBs;
                if (compound is OraRangePartitionsItemFromSequence)
                {
                    var by = (OraRangePartitionsItemFromSequence)compound;
                    IEnumerable<IMatchResult> tobx;
                    if (by.PartitionName.HasValue &&PartitionNamePropMatcher.Specified)
                    {
                        // The name matcher starts from currBs, so bindings made before this node
                        // was reached are kept.
                        tobx = PartitionNamePropMatcher.Matcher.MultiMatchCompound(by.PartitionName.Value, bw, ctxt);
                    }
                    else
                    {
                        // Presence of the name disagrees with the pattern. The iterator ends with
                        // no results before any deeper property is tried.
                        if(by.PartitionName.HasValue || PartitionNamePropMatcher.Specified)
                        {
                            yield break;
                        }
                        else
                        {
                            tobx = MatchResult.SingleElementSequence(bw);
                        }
                    }
                    foreach (var tobv in tobx)
                    {
                    bw=tobv;
                    // The required clause is matched against each PartitionName alternative in
                    // turn.
                    foreach (var bxx in this.RangeValuesClausePropMatcher.MultiMatchCompound(by.RangeValuesClause, bw, ctxt))
                    {
                        bw=bxx;
                        IEnumerable<IMatchResult> tobw;
                        if (by.TablePartitionDescription.HasValue &&TablePartitionDescriptionPropMatcher.Specified)
                        {
                            tobw = TablePartitionDescriptionPropMatcher.Matcher.MultiMatchCompound(by.TablePartitionDescription.Value, bw, ctxt);
                        }
                        else
                        {
                            // The test depends only on the node and the pattern, not on bindings,
                            // so it gives the same answer on every pass. It therefore fires on the
                            // first pass, before anything is yielded, and the whole enumeration is
                            // empty.
                            if(by.TablePartitionDescription.HasValue || TablePartitionDescriptionPropMatcher.Specified)
                            {
                                yield break;
                            }
                            else
                            {
                                // Neither side has a description, so the current binding passes
                                // through as a single alternative.
                                tobw = MatchResult.SingleElementSequence(bw);
                            }
                        }
                        // For each description alternative, the last property is matched starting
                        // from that binding.
                        foreach (var tocb in tobw)
                        {
                        bw=tocb;
                        IEnumerable<IMatchResult> tocj;
                        if (by.ExternalParSubpartDataProps.HasValue &&ExternalParSubpartDataPropsPropMatcher.Specified)
                        {
                            tocj = ExternalParSubpartDataPropsPropMatcher.Matcher.MultiMatchCompound(by.ExternalParSubpartDataProps.Value, bw, ctxt);
                        }
                        else
                        {
                            // As with the description check, this condition is the same on every
                            // pass, so ending here leaves the whole sequence empty.
                            if(by.ExternalParSubpartDataProps.HasValue || ExternalParSubpartDataPropsPropMatcher.Specified)
                            {
                                yield break;
                            }
                            else
                            {
                                tocj = MatchResult.SingleElementSequence(bw);
                            }
                        }
                        // Innermost loop. Each yielded value is one complete combination of
                        // alternatives for all four properties.
                        foreach (var tocp in tocj)
                        {
                            bw=tocp;
                        yield return bw;
                        }
                        }
                    }
                    }
                }
            }

	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // Writes the four property parts in matching order, joined by "&". Each option
                // matcher writes its own text, including whatever it writes for an absent value.
                builder.Append("OraRangePartitionsItemFromSequence _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"PartitionName"+"` :");this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_."+"RangeValuesClause"+"` :");this.RangeValuesClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_."+"TablePartitionDescription"+"` :");this.TablePartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_."+"ExternalParSubpartDataProps"+"` :");this.ExternalParSubpartDataPropsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches an OraRangeValuesClause node whose Items list of OraLiteralOrMaxValue values
	    /// satisfies one sequence matcher.
	    /// </summary>
	    public class OraRangeValuesClauseMatcher : BaseTypeMatcher
	    {
	        public OraRangeValuesClauseMatcher(
	            ISeqMatcher<OraLiteralOrMaxValue> ItemsPropMatcher)
	        {
	            this.ItemsPropMatcher = ItemsPropMatcher;
	        }
	        

	        /// <summary>
	        /// Sequence matcher for the clause's values. Each element is an OraLiteralOrMaxValue,
	        /// which the choice-based matcher above can check.
	        /// </summary>
	        ISeqMatcher<OraLiteralOrMaxValue> ItemsPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. Otherwise the outcome is the Items
	        /// match from index 0 combined into a fresh success.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraRangeValuesClause)
	            {
	                var by = (OraRangeValuesClause)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    ar = this.ItemsPropMatcher.Match(0, by.Items);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Yields each Items alternative built on currBs. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bv = currBs;
                if (compound is OraRangeValuesClause)
                {
                    var by = (OraRangeValuesClause)compound;
                    foreach (var bwv in this.ItemsPropMatcher.MultiMatch(0, by.Items, bv, ctxt))
                    {
                        bv=bwv;
                        yield return bv;
                    }
                }
            }

	        /// <summary>
	        /// Writes the type name and the Items part using the sequence matcher's pattern text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRangeValuesClause _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"Items"+"` :");this.ItemsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches an OraTablePartitionDescriptionLobStorage node by its single required
	    /// LobStorageClause property.
	    /// </summary>
	    public class OraTablePartitionDescriptionLobStorageMatcher : BaseTypeMatcher
	    {
	        public OraTablePartitionDescriptionLobStorageMatcher(
	            IMatcher LobStorageClausePropMatcher)
	        {
	            this.LobStorageClausePropMatcher = LobStorageClausePropMatcher;
	        }
	        

	        /// <summary>
	        /// Compound matcher applied to the node's LobStorageClause. It is set once in the
	        /// constructor.
	        /// </summary>
	        IMatcher LobStorageClausePropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. Otherwise it returns the inner match
	        /// combined into a fresh success, or the inner failure unchanged.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraTablePartitionDescriptionLobStorage)
	            {
	                var by = (OraTablePartitionDescriptionLobStorage)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    ar = this.LobStorageClausePropMatcher.MatchCompound(by.LobStorageClause);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Passes currBs to the inner matcher and yields each alternative it produces. The
            /// wrong node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bv = currBs;
                if (compound is OraTablePartitionDescriptionLobStorage)
                {
                    var by = (OraTablePartitionDescriptionLobStorage)compound;
                    foreach (var bwv in this.LobStorageClausePropMatcher.MultiMatchCompound(by.LobStorageClause, bv, ctxt))
                    {
                        bv=bwv;
                        yield return bv;
                    }
                }
            }

	        /// <summary>
	        /// Writes the type name and the LobStorageClause part using the inner matcher's pattern
	        /// text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTablePartitionDescriptionLobStorage _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"LobStorageClause"+"` :");this.LobStorageClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    /// <summary>
	    /// Matches an OraTablePartitionDescriptionNestedTable node by its single required
	    /// NestedTableColProperties property.
	    /// </summary>
	    public class OraTablePartitionDescriptionNestedTableMatcher : BaseTypeMatcher
	    {
	        public OraTablePartitionDescriptionNestedTableMatcher(
	            IMatcher NestedTableColPropertiesPropMatcher)
	        {
	            this.NestedTableColPropertiesPropMatcher = NestedTableColPropertiesPropMatcher;
	        }
	        

	        /// <summary>
	        /// Compound matcher for NestedTableColProperties. It is set once in the constructor.
	        /// </summary>
	        IMatcher NestedTableColPropertiesPropMatcher;
	       

	        /// <summary>
	        /// Returns MatchResult.Fail for other node types. A failed inner match is returned as
	        /// is rather than replaced.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult bs;
	            if (compound is OraTablePartitionDescriptionNestedTable)
	            {
	                var by = (OraTablePartitionDescriptionNestedTable)compound;
	                bs=new MatchResult(true);
                    IMatchResult ar = null;
                    ar = this.NestedTableColPropertiesPropMatcher.MatchCompound(by.NestedTableColProperties);
                    if (!ar.Success) { return ar; }
                    bs = bs.Combine(ar);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }
	        
            /// <summary>
            /// Yields every alternative of the inner matcher, each built on currBs. The wrong node
            /// type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bv = currBs;
                if (compound is OraTablePartitionDescriptionNestedTable)
                {
                    var by = (OraTablePartitionDescriptionNestedTable)compound;
                    foreach (var bwv in this.NestedTableColPropertiesPropMatcher.MultiMatchCompound(by.NestedTableColProperties, bv, ctxt))
                    {
                        bv=bwv;
                        yield return bv;
                    }
                }
            }

	        /// <summary>
	        /// Writes the type name and the NestedTableColProperties part using the inner matcher's
	        /// pattern text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTablePartitionDescriptionNestedTable _");builder.Append(": (");builder.Append("(");builder.Append("@`_."+"NestedTableColProperties"+"` :");this.NestedTableColPropertiesPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
	    }

	    public partial class OraTablePartitionDescriptionVarrayColPropertiesMatcher : BaseTypeMatcher
	    {
	        /// <summary>
	        /// Stores the compound matcher that is applied to the VarrayColProperties property.
	        /// </summary>
	        public OraTablePartitionDescriptionVarrayColPropertiesMatcher(
	            IMatcher VarrayColPropertiesPropMatcher)
	        {
	            this.VarrayColPropertiesPropMatcher = VarrayColPropertiesPropMatcher;
	        }
	        

	        /// <summary>
	        /// Matcher for VarrayColProperties, kept for the life of this matcher instance.
	        /// </summary>
	        IMatcher VarrayColPropertiesPropMatcher;
	       
	    }
	}
}
