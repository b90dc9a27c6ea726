/*
 * Matches Oracle SQL syntax-tree nodes for partitioned-table clauses against patterns built from
 * child matchers, with one nested matcher class per node type inside the shared MatcherProcessor
 * partial class. Match checks the node's runtime type, then tests each property in declaration
 * order, returning the first failing part and folding successes together with Combine.
 * MultiMatchCompound is the lazy, backtracking form: each property's results seed the next
 * property's matcher through the currBs bindings, and every complete combination is yielded.
 * GenerateMatchinePattern writes the same structure as text, with the node type as a header and
 * one clause per property, filled in by the same child matchers.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
	using Zenletia.Common.Tools.Matching;
	
	
	#region Matcher Processors
	
	
	#region Matches for type 'OraNameWithAlias'
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region Matcher for compound 'OraNameWithAlias'
		public partial class OraNameWithAliasMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Writes the pattern for a node with a table name and an alias: a type header, then
			/// two property clauses joined by '&amp;'. If the child matchers write P and Q, the
			/// output is (OraNameWithAlias _: ((@`_.TableName` :P)&amp;(@`_.Alias` :Q))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// This opening parenthesis is closed by the last Append, so the whole pattern
				// forms one balanced unit inside whatever the builder already holds.
				builder.Append("(");
				builder.Append("OraNameWithAlias _");
				// The header names the node '_', and each property clause below refers to a member
				// through that name, as in `_.TableName`.
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				// The child matcher appends straight into the same builder and returns nothing, so
				// the order of these calls fixes the order of the text.
				this.TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// '&' separates property clauses; a single-property pattern, such as the one for
				// OraOnHashPartitionedTable below, has none.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Alias` :");
				this.AliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closers balance the ': (' and the outer '(' opened above; removing
				// either one leaves the pattern text unbalanced.
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
	}
	#endregion
		#region Matches for type 'OraOnCompPartitionedTable'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnCompPartitionedTable'
			/// <summary>
			/// Matches an OraOnCompPartitionedTable node whose optional StoreIn part and required
			/// PartitionSequence part both satisfy the child matchers given to the constructor.
			/// </summary>
			public class OraOnCompPartitionedTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// The Specified flag says whether the pattern expects a StoreIn value; Matcher is
				/// only used when both the flag and the node's value are present.
				/// </summary>
				private OptionMatcher StoreInPropMatcher;

				/// <summary>
				/// Applied to PartitionSequence on every match that gets past the StoreIn step.
				/// </summary>
				private Zenletia.Common.Tools.Matching.IMatcher PartitionSequencePropMatcher;
				
				/// <summary>
				/// Keeps both child matchers as given; the same instances are used by Match,
				/// MultiMatchCompound and GenerateMatchinePattern.
				/// </summary>
				public OraOnCompPartitionedTableMatcher(OptionMatcher StoreInPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PartitionSequencePropMatcher)
				{
					this.StoreInPropMatcher = StoreInPropMatcher;
					this.PartitionSequencePropMatcher = PartitionSequencePropMatcher;
				}
				
				/// <summary>
				/// Tests StoreIn, then PartitionSequence, and stops at the first failure. On
				/// success the result is an initial success combined with both parts in that order.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					// A node of any other type gets MatchResult.Fail rather than an exception.
					if (compound is OraOnCompPartitionedTable)
					{
						OraOnCompPartitionedTable castedCompound = ((OraOnCompPartitionedTable)(compound));
                                        // A success to fold the parts into with Combine; every
                                        // part must itself succeed to reach the final return.
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        // Presence rule for the optional StoreIn: the node has a
                                        // value and the pattern specifies a matcher, so the value
                                        // goes to that matcher.
                                        if (castedCompound.StoreIn.HasValue && this.StoreInPropMatcher.Specified)
                                        {
                                            partRes = this.StoreInPropMatcher.Matcher.MatchCompound(castedCompound.StoreIn.Value);
                                        }
                                        else if (!castedCompound.StoreIn.HasValue && !this.StoreInPropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            // Presence disagrees (a value with no specified
                                            // matcher, or a specified matcher with no value), so
                                            // the node fails before PartitionSequence is looked
                                            // at.
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        // The failing part is returned as it is, not replaced by
                                        // MatchResult.Fail, so whatever the child put into its
                                        // failure reaches the caller.
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        // Folding here, before the next property, keeps the
                                        // combined contributions in property order.
                                        result = result.Combine(partRes);
                                        // PartitionSequence is not optional, so it goes straight
                                        // to its matcher with no presence check.
                                        partRes = this.PartitionSequencePropMatcher.MatchCompound(castedCompound.PartitionSequence);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        return result;
                                    }
					else
					{
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				
				/// <summary>
				/// Lazily yields every way the node can match, starting from the bindings in
				/// currBs. A node of the wrong type yields an empty sequence, where Match would
				/// return Fail. Each StoreIn result seeds a PartitionSequence search, so 2 StoreIn
				/// results with 3 PartitionSequence results each give 6 yields, grouped by StoreIn
				/// result.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
                                    // npartres holds the bindings passed to the next property's
                                    // matcher; it starts as the caller's currBs.
                                    Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
                                    if (compound is OraOnCompPartitionedTable)
                                    {
                                        OraOnCompPartitionedTable castedCompound = ((OraOnCompPartitionedTable)(compound));
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> storeInMatches;
                                        // Same presence rule as in Match, applied before any
                                        // enumeration starts.
                                        if (castedCompound.StoreIn.HasValue && this.StoreInPropMatcher.Specified)
                                        {
                                            storeInMatches = this.StoreInPropMatcher.Matcher.MultiMatchCompound(castedCompound.StoreIn.Value, npartres, ctxt);
                                        }
                                        else if (!castedCompound.StoreIn.HasValue && !this.StoreInPropMatcher.Specified)
                                        {
                                            // With both sides absent the incoming result passes
                                            // through unchanged as a one-item sequence, so the
                                            // loop below runs exactly once.
                                            storeInMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(npartres);
                                        }
                                        else
                                        {
                                            // A presence mismatch ends the enumeration without
                                            // yielding anything.
                                            yield break;
                                        }
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult partres in storeInMatches)
                                        {
                                            // Resetting from the outer loop variable undoes the
                                            // inner loop's overwrite from the previous pass, so
                                            // each PartitionSequence search starts from its own
                                            // StoreIn result.
                                            npartres = partres;
                                            // The inner enumerable is created once per outer pass
                                            // with the npartres of that moment; the reassignments
                                            // inside the loop do not change what it was started
                                            // from.
                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult partitionSequencepropmatches in this.PartitionSequencePropMatcher.MultiMatchCompound(castedCompound.PartitionSequence, npartres, ctxt))
                                            {
                                                npartres = partitionSequencepropmatches;
                                                // Each yielded value is a full match covering both
                                                // properties, built on top of currBs.
                                                yield return npartres;
                                            }
                                        }
                                    }
                                }
				
                                /// <summary>
                                /// Same layout as the OraNameWithAlias pattern, with a StoreIn
                                /// clause and a PartitionSequence clause joined by '&amp;'.
                                /// </summary>
                                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnCompPartitionedTable _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.StoreIn` :");
					// Called on the OptionMatcher itself, not on its inner Matcher, so the StoreIn
					// slot gets whatever text the option wrapper writes.
					this.StoreInPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.PartitionSequence` :");
					this.PartitionSequencePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			#endregion
		}
		#endregion
		
		#region Matches for type 'OraOnHashPartitionedTable'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnHashPartitionedTable'
			/// <summary>
			/// Matches an OraOnHashPartitionedTable node through its one two-way choice property,
			/// ListOrRangePartitionSequence.
			/// </summary>
			public class OraOnHashPartitionedTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Holds a Kind and a single Matcher; the node's choice must have the same Kind
				/// before that Matcher is applied to the value the Kind selects.
				/// </summary>
				private Zenletia.Common.Tools.Matching.ChoiceMatcher ListOrRangePartitionSequencePropMatcher;
				public OraOnHashPartitionedTableMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ListOrRangePartitionSequencePropMatcher)
				{
					this.ListOrRangePartitionSequencePropMatcher = ListOrRangePartitionSequencePropMatcher;
				}
				
				/// <summary>
				/// Succeeds only when the node type fits, the Kinds agree, the Kind is 1 or 2 and
				/// the selected value matches; otherwise returns Fail or the failing part.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraOnHashPartitionedTable)
					{
						OraOnHashPartitionedTable castedCompound = ((OraOnHashPartitionedTable)(compound));
						IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult partRes;
						// The Kinds are compared first: a node holding Kind 2 against a matcher
						// with Kind 1 fails at once, without either value being looked at.
						if ((castedCompound.ListOrRangePartitionSequence.Kind == this.ListOrRangePartitionSequencePropMatcher.Kind))
						{
							// Kind 1 selects Value1 and Kind 2 selects Value2; the same Matcher
							// serves either, because the equal-Kind test has already fixed which
							// one applies.
							if ((castedCompound.ListOrRangePartitionSequence.Kind == 1))
							{
								partRes = this.ListOrRangePartitionSequencePropMatcher.Matcher.MatchCompound(castedCompound.ListOrRangePartitionSequence.Value1);
							}
							else if ((castedCompound.ListOrRangePartitionSequence.Kind == 2))
							{
								partRes = this.ListOrRangePartitionSequencePropMatcher.Matcher.MatchCompound(castedCompound.ListOrRangePartitionSequence.Value2);
							}
							else
							{
								// Equal Kinds outside 1 and 2 have no value to test here, so the
								// node fails.
								return Zenletia.Common.Tools.Matching.MatchResult.Fail;
							}
						}
						else
						{
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						// A failing value match is returned as it is, so its content reaches the
						// caller.
						if (!partRes.Success)
						{
							return partRes;
						}
						// With a single property the result is just the initial success combined
						// with that one part.
						result = result.Combine(partRes);
						return result;
					}
					else
					{
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				
				/// <summary>
				/// Lazily yields every match of the selected value, each begun from currBs. A wrong
				/// node type, differing Kinds, or a Kind other than 1 or 2 yields nothing.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
					if (compound is OraOnHashPartitionedTable)
					{
						OraOnHashPartitionedTable castedCompound = ((OraOnHashPartitionedTable)(compound));
						// Differing Kinds skip the whole block, which ends the enumeration empty.
						if ((castedCompound.ListOrRangePartitionSequence.Kind == this.ListOrRangePartitionSequencePropMatcher.Kind))
						{
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> listOrRangePartitionSequenceMatches;
							if ((castedCompound.ListOrRangePartitionSequence.Kind == 1))
							{
								listOrRangePartitionSequenceMatches = this.ListOrRangePartitionSequencePropMatcher.Matcher.MultiMatchCompound(castedCompound.ListOrRangePartitionSequence.Value1, npartres, ctxt);
							}
							else
							{
								// Any Kind other than 1 or 2 ends the enumeration empty, the
								// counterpart of the Fail in Match.
								if ((castedCompound.ListOrRangePartitionSequence.Kind != 2))
								{
									yield break;
								}
								listOrRangePartitionSequenceMatches = this.ListOrRangePartitionSequencePropMatcher.Matcher.MultiMatchCompound(castedCompound.ListOrRangePartitionSequence.Value2, npartres, ctxt);
							}
							// The selected value's results pass straight through, since no later
							// property needs them as seeds.
							foreach (Zenletia.Common.Tools.Matching.IMatchResult listOrRangePartitionSequenceres in listOrRangePartitionSequenceMatches)
							{
								npartres = listOrRangePartitionSequenceres;
								yield return npartres;
							}
						}
					}
				}
				
				/// <summary>
				/// Produces (OraOnHashPartitionedTable _: ((@`_.ListOrRangePartitionSequence`
				/// :P))), where P is written by the choice matcher; with one clause there is no
				/// '&amp;'.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnHashPartitionedTable _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.ListOrRangePartitionSequence` :");
					this.ListOrRangePartitionSequencePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			#endregion
		}
		#endregion
		#region Matches for type 'OraOnPartitionedTableItem'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnPartitionedTableItem'
			/// <summary>
			/// Matches an OraOnPartitionedTableItem node with an optional Ident and a required
			/// PartitionDescription, using the same two-step scheme as the
			/// OraOnCompPartitionedTable matcher.
			/// </summary>
			public class OraOnPartitionedTableItemMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Used for Ident under the presence rule: the node's value and the Specified flag
				/// must both be present or both absent.
				/// </summary>
				private OptionMatcher IdentPropMatcher;
				
				private Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher;
				
				/// <summary>
				/// Stores the two child matchers that all three methods of this class read.
				/// </summary>
				public OraOnPartitionedTableItemMatcher(OptionMatcher IdentPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher)
				{
					this.IdentPropMatcher = IdentPropMatcher;
					this.PartitionDescriptionPropMatcher = PartitionDescriptionPropMatcher;
				}
				
				/// <summary>
				/// Tests Ident, then PartitionDescription, returning the first failing part itself;
				/// a node of another type gets MatchResult.Fail.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraOnPartitionedTableItem)
					{
						OraOnPartitionedTableItem castedCompound = ((OraOnPartitionedTableItem)(compound));
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        // For example, Ident present with Specified true goes to
                                        // the Ident matcher; absent with Specified false passes
                                        // untested; present with Specified false, or absent with
                                        // Specified true, fails before PartitionDescription is
                                        // reached.
                                        if (castedCompound.Ident.HasValue && this.IdentPropMatcher.Specified)
                                        {
                                            partRes = this.IdentPropMatcher.Matcher.MatchCompound(castedCompound.Ident.Value);
                                        }
                                        else if (!castedCompound.Ident.HasValue && !this.IdentPropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        // Stops here on an Ident failure, so PartitionDescription
                                        // is only matched after Ident has agreed.
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // PartitionDescription is required, so it is matched
                                        // directly as a compound.
                                        partRes = this.PartitionDescriptionPropMatcher.MatchCompound(castedCompound.PartitionDescription);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        return result;
                                    }
					else
					{
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				
				/// <summary>
				/// Nested lazy enumeration: each Ident result seeds a PartitionDescription search
				/// and every result of that search is yielded. With no Ident on either side, currBs
				/// alone seeds it; a wrong node type yields nothing.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
                                    Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
                                    if (compound is OraOnPartitionedTableItem)
                                    {
                                        OraOnPartitionedTableItem castedCompound = ((OraOnPartitionedTableItem)(compound));
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> identMatches;
                                        if (castedCompound.Ident.HasValue && this.IdentPropMatcher.Specified)
                                        {
                                            identMatches = this.IdentPropMatcher.Matcher.MultiMatchCompound(castedCompound.Ident.Value, npartres, ctxt);
                                        }
                                        else if (!castedCompound.Ident.HasValue && !this.IdentPropMatcher.Specified)
                                        {
                                            // Wraps the incoming bindings so the loop below runs
                                            // once and passes them on unchanged.
                                            identMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(npartres);
                                        }
                                        else
                                        {
                                            // A presence mismatch yields no results at all.
                                            yield break;
                                        }
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult partres in identMatches)
                                        {
                                            // Resets to this Ident result, discarding the value
                                            // the inner loop left on the previous pass.
                                            npartres = partres;
                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult partitionDescriptionpropmatches in this.PartitionDescriptionPropMatcher.MultiMatchCompound(castedCompound.PartitionDescription, npartres, ctxt))
                                            {
                                                npartres = partitionDescriptionpropmatches;
                                                // Each yielded value covers both Ident and
                                                // PartitionDescription.
                                                yield return npartres;
                                            }
                                        }
                                    }
                                }
				
                                /// <summary>
                                /// Writes an Ident clause and a PartitionDescription clause joined
                                /// by '&amp;', in the same order that Match tests them.
                                /// </summary>
                                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnPartitionedTableItem _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Ident` :");
					this.IdentPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.PartitionDescription` :");
					this.PartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			#endregion
		}
		#endregion
		
		#region Matches for type 'OraOnPartitionedTableItemDescription'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnPartitionedTableItemDescription'
			/// <summary>
			/// Matches an OraOnPartitionedTableItemDescription node by four properties in a fixed
			/// order: a leading sequence, the optional UsableOrUnsable atom, a trailing sequence
			/// and the optional IndexSubpartitionClause.
			/// </summary>
			public class OraOnPartitionedTableItemDescriptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// The leading and trailing lists share an element type but get separate matchers,
				/// so each list can be constrained on its own.
				/// </summary>
				private Zenletia.Common.Tools.Matching.ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequencePropMatcher;
				
				/// <summary>
				/// An option around an atom matcher: UsableOrUnsable is tested with MatchAtom and
				/// MultiMatchAtom, not the compound forms.
				/// </summary>
				private OptionMatcher UsableOrUnsablePropMatcher;
				
				private Zenletia.Common.Tools.Matching.ISeqMatcher<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequencePropMatcher;
				
				/// <summary>
				/// An option around a compound matcher for IndexSubpartitionClause, under the same
				/// presence rule as the other optional parts.
				/// </summary>
				private OptionMatcher IndexSubpartitionClausePropMatcher;
				
				/// <summary>
				/// Stores the four child matchers in the same order the properties are matched.
				/// </summary>
				public OraOnPartitionedTableItemDescriptionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequencePropMatcher, OptionMatcher UsableOrUnsablePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequencePropMatcher, OptionMatcher IndexSubpartitionClausePropMatcher)
				{
					this.SegmentAttrOrIndexCompressionSequencePropMatcher = SegmentAttrOrIndexCompressionSequencePropMatcher;
					this.UsableOrUnsablePropMatcher = UsableOrUnsablePropMatcher;
					this.TrailingSegmentAttrOrIndexCompressionSequencePropMatcher = TrailingSegmentAttrOrIndexCompressionSequencePropMatcher;
					this.IndexSubpartitionClausePropMatcher = IndexSubpartitionClausePropMatcher;
				}

					/// <summary>
					/// Walks the four properties in order, returning the first failing part itself;
					/// on success the result combines all four parts in that order.
					/// </summary>
					public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
					{
						if (compound is OraOnPartitionedTableItemDescription)
						{
							OraOnPartitionedTableItemDescription castedCompound = ((OraOnPartitionedTableItemDescription)(compound));
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        // The sequence matcher is called with start index 0 and
                                        // the whole leading list.
                                        partRes = this.SegmentAttrOrIndexCompressionSequencePropMatcher.Match(0, castedCompound.SegmentAttrOrIndexCompressionSequence);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // Presence rule for UsableOrUnsable: both present means
                                        // the atom matcher decides; both absent passes; any
                                        // mismatch fails before the trailing list is matched.
                                        if (castedCompound.UsableOrUnsable.HasValue && this.UsableOrUnsablePropMatcher.Specified)
                                        {
                                            partRes = this.UsableOrUnsablePropMatcher.Matcher.MatchAtom(castedCompound.UsableOrUnsable.Value);
                                        }
                                        else if (!castedCompound.UsableOrUnsable.HasValue && !this.UsableOrUnsablePropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // The trailing list is only matched after the leading list
                                        // and UsableOrUnsable have both succeeded.
                                        partRes = this.TrailingSegmentAttrOrIndexCompressionSequencePropMatcher.Match(0, castedCompound.TrailingSegmentAttrOrIndexCompressionSequence);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // The same presence rule for IndexSubpartitionClause,
                                        // whose value is matched as a compound.
                                        if (castedCompound.IndexSubpartitionClause.HasValue && this.IndexSubpartitionClausePropMatcher.Specified)
                                        {
                                            partRes = this.IndexSubpartitionClausePropMatcher.Matcher.MatchCompound(castedCompound.IndexSubpartitionClause.Value);
                                        }
                                        else if (!castedCompound.IndexSubpartitionClause.HasValue && !this.IndexSubpartitionClausePropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // Reached only when all four parts succeeded and were
                                        // combined.
                                        return result;
                                    }
						else
						{
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					
					/// <summary>
					/// Four nested lazy enumerations, one per property, in the same order as Match.
					/// Each level starts from a result of the level above, so bindings from the
					/// leading list are visible to later properties. With 2 leading results, one
					/// atom result each, 3 trailing results per atom result and one clause result
					/// each, 6 values are yielded.
					/// </summary>
					public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
					{
                                    Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
                                    if (compound is OraOnPartitionedTableItemDescription)
                                    {
                                        OraOnPartitionedTableItemDescription castedCompound = ((OraOnPartitionedTableItemDescription)(compound));
                                        // A sequence matcher can fit one list in several ways, and
                                        // each way is tried in turn as the seed for the rest.
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult segmentAttrOrIndexCompressionSequencepropmatches in this.SegmentAttrOrIndexCompressionSequencePropMatcher.MultiMatch(0, castedCompound.SegmentAttrOrIndexCompressionSequence, npartres, ctxt))
                                        {
                                            npartres = segmentAttrOrIndexCompressionSequencepropmatches;
                                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> usableOrUnsableMatches;
                                            // The presence test depends only on the node and the
                                            // option, so it gives the same answer on every pass of
                                            // this loop.
                                            if (castedCompound.UsableOrUnsable.HasValue && this.UsableOrUnsablePropMatcher.Specified)
                                            {
                                                usableOrUnsableMatches = this.UsableOrUnsablePropMatcher.Matcher.MultiMatchAtom(castedCompound.UsableOrUnsable.Value, npartres, ctxt);
                                            }
                                            else if (!castedCompound.UsableOrUnsable.HasValue && !this.UsableOrUnsablePropMatcher.Specified)
                                            {
                                                // Both absent: the leading-list result passes
                                                // through as the single seed for the trailing list.
                                                usableOrUnsableMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(npartres);
                                            }
                                            else
                                            {
                                                // break leaves the leading-list loop, and nothing
                                                // follows it, so the enumeration ends; as no yield
                                                // happens above the innermost loop, this yields
                                                // nothing.
                                                break;
                                            }
                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult partres in usableOrUnsableMatches)
                                            {
                                                // Each UsableOrUnsable result becomes the seed for a
                                                // fresh trailing-list search.
                                                npartres = partres;
                                                foreach (Zenletia.Common.Tools.Matching.IMatchResult trailingSegmentAttrOrIndexCompressionSequencepropmatches in this.TrailingSegmentAttrOrIndexCompressionSequencePropMatcher.MultiMatch(0, castedCompound.TrailingSegmentAttrOrIndexCompressionSequence, npartres, ctxt))
                                                {
                                                    // The trailing result seeds the
                                                    // IndexSubpartitionClause step that follows.
                                                    npartres = trailingSegmentAttrOrIndexCompressionSequencepropmatches;
                                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> indexSubpartitionClauseMatches;
                                                    if (castedCompound.IndexSubpartitionClause.HasValue && this.IndexSubpartitionClausePropMatcher.Specified)
                                                    {
                                                        indexSubpartitionClauseMatches = this.IndexSubpartitionClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.IndexSubpartitionClause.Value, npartres, ctxt);
                                                    }
                                                    else if (!castedCompound.IndexSubpartitionClause.HasValue && !this.IndexSubpartitionClausePropMatcher.Specified)
                                                    {
                                                        indexSubpartitionClauseMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(npartres);
                                                    }
                                                    else
                                                    {
                                                        // yield break ends the whole enumeration. Since this
                                                        // test has the same outcome on every pass, it is hit
                                                        // before the first yield, so the result is empty.
                                                        yield break;
                                                    }
                                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult indexSubpartitionClauseres in indexSubpartitionClauseMatches)
                                                    {
                                                        npartres = indexSubpartitionClauseres;
                                                        // Each yield has passed all four property levels.
                                                        yield return npartres;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
				
                                /// <summary>
                                /// Writes four property clauses joined by three '&amp;' separators,
                                /// in the same order Match tests them; each option or sequence
                                /// matcher writes its own slot.
                                /// </summary>
                                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnPartitionedTableItemDescription _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SegmentAttrOrIndexCompressionSequence` :");
					this.SegmentAttrOrIndexCompressionSequencePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.UsableOrUnsable` :");
					this.UsableOrUnsablePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.TrailingSegmentAttrOrIndexCompressionSequence` :");
					this.TrailingSegmentAttrOrIndexCompressionSequencePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IndexSubpartitionClause` :");
					this.IndexSubpartitionClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
		#endregion
		}
		#endregion
		
		#region Matches for type 'OraOnPartitionedTablePartitionItem'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnPartitionedTablePartitionItem'
			/// <summary>
			/// Matches an OraOnPartitionedTablePartitionItem node: an optional Ident under the
			/// presence rule, then a required PartitionDescription.
			/// </summary>
			public class OraOnPartitionedTablePartitionItemMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Specified must agree with whether the node has an Ident, or the node fails.
				/// </summary>
				private OptionMatcher IdentPropMatcher;

				private Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher;
				
				/// <summary>
				/// Stores the two child matchers used by Match, MultiMatchCompound and
				/// GenerateMatchinePattern.
				/// </summary>
				public OraOnPartitionedTablePartitionItemMatcher(OptionMatcher IdentPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher)
				{
					this.IdentPropMatcher = IdentPropMatcher;
					this.PartitionDescriptionPropMatcher = PartitionDescriptionPropMatcher;
				}
				
				/// <summary>
				/// Tests Ident, then PartitionDescription, returning the first failing part; a node
				/// of another type gets MatchResult.Fail.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraOnPartitionedTablePartitionItem)
					{
						OraOnPartitionedTablePartitionItem castedCompound = ((OraOnPartitionedTablePartitionItem)(compound));
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        // Both present sends the Ident to its matcher; both absent
                                        // passes untested; a mismatch fails without looking at
                                        // PartitionDescription.
                                        if (castedCompound.Ident.HasValue && this.IdentPropMatcher.Specified)
                                        {
                                            partRes = this.IdentPropMatcher.Matcher.MatchCompound(castedCompound.Ident.Value);
                                        }
                                        else if (!castedCompound.Ident.HasValue && !this.IdentPropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // Only reached after Ident has agreed;
                                        // PartitionDescription is required and matched as a
                                        // compound.
                                        partRes = this.PartitionDescriptionPropMatcher.MatchCompound(castedCompound.PartitionDescription);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        return result;
                                    }
					else
					{
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				
				/// <summary>
				/// Lazily yields every combination of an Ident result and a PartitionDescription
				/// result seeded by it; a wrong node type or presence mismatch yields nothing.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
                                    Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
                                    if (compound is OraOnPartitionedTablePartitionItem)
                                    {
                                        OraOnPartitionedTablePartitionItem castedCompound = ((OraOnPartitionedTablePartitionItem)(compound));
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> identMatches;
                                        if (castedCompound.Ident.HasValue && this.IdentPropMatcher.Specified)
                                        {
                                            identMatches = this.IdentPropMatcher.Matcher.MultiMatchCompound(castedCompound.Ident.Value, npartres, ctxt);
                                        }
                                        else if (!castedCompound.Ident.HasValue && !this.IdentPropMatcher.Specified)
                                        {
                                            // With no Ident on either side, currBs is the single
                                            // seed for PartitionDescription.
                                            identMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(npartres);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult partres in identMatches)
                                        {
                                            // Resetting here gives every PartitionDescription
                                            // search its own Ident result as a starting point.
                                            npartres = partres;
                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult partitionDescriptionpropmatches in this.PartitionDescriptionPropMatcher.MultiMatchCompound(castedCompound.PartitionDescription, npartres, ctxt))
                                            {
                                                npartres = partitionDescriptionpropmatches;
                                                yield return npartres;
                                            }
                                        }
                                    }
                                }
				
                                /// <summary>
                                /// Writes the Ident and PartitionDescription clauses joined by
                                /// '&amp;', in the order Match tests them.
                                /// </summary>
                                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnPartitionedTablePartitionItem _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Ident` :");
					this.IdentPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.PartitionDescription` :");
					this.PartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			#endregion
		}
		#endregion
		
		#region Matches for type 'OraOnPartitionedTableSequence'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnPartitionedTableSequence'
			/// <summary>
			/// Matches an OraOnPartitionedTableSequence node by handing its Items list to one
			/// sequence matcher.
			/// </summary>
			public class OraOnPartitionedTableSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Applied to the whole Items list in a single call, starting at index 0.
				/// </summary>
				private Zenletia.Common.Tools.Matching.ISeqMatcher<OraOnPartitionedTableItem> ItemsPropMatcher;
				
				public OraOnPartitionedTableSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OraOnPartitionedTableItem> ItemsPropMatcher)
				{
					this.ItemsPropMatcher = ItemsPropMatcher;
				}
				
				/// <summary>
				/// Returns the sequence matcher's failure unchanged, or an initial success combined
				/// with its result; a node of another type gets MatchResult.Fail.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraOnPartitionedTableSequence)
					{
						OraOnPartitionedTableSequence castedCompound = ((OraOnPartitionedTableSequence)(compound));
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        partRes = this.ItemsPropMatcher.Match(0, castedCompound.Items);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        return result;
                                    }
					else
					{
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				
				/// <summary>
				/// Yields each result of the sequence matcher on Items, each begun from currBs; a
				/// node of another type yields nothing.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult npartres = currBs;
					if (compound is OraOnPartitionedTableSequence)
					{
						OraOnPartitionedTableSequence castedCompound = ((OraOnPartitionedTableSequence)(compound));
						// Several results mean the sequence matcher found several ways to fit
						// Items, and each is passed on as it comes.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult itemspropmatches in this.ItemsPropMatcher.MultiMatch(0, castedCompound.Items, npartres, ctxt))
						{
							npartres = itemspropmatches;
							yield return npartres;
						}
					}
				}
				
				/// <summary>
				/// Produces one clause for Items, so the pattern has no '&amp;' separator.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraOnPartitionedTableSequence _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Items` :");
					this.ItemsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
		#endregion
		}
		#endregion
		
		#region Matches for type 'OraOnPartitionedTableSubpartitionItem'
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			#region Matcher for compound 'OraOnPartitionedTableSubpartitionItem'
			public partial class OraOnPartitionedTableSubpartitionItemMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Applies the presence rule to Ident: Specified must agree with whether the node
				/// has one.
				/// </summary>
				private OptionMatcher IdentPropMatcher;

				private Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher;

				/// <summary>
				/// Stores the two child matchers that Match reads.
				/// </summary>
				public OraOnPartitionedTableSubpartitionItemMatcher(OptionMatcher IdentPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PartitionDescriptionPropMatcher)
				{
					this.IdentPropMatcher = IdentPropMatcher;
					this.PartitionDescriptionPropMatcher = PartitionDescriptionPropMatcher;
				}

					/// <summary>
					/// Tests Ident, then PartitionDescription, returning the first failing part; a
					/// node of another type gets MatchResult.Fail.
					/// </summary>
					public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
					{
						if (compound is OraOnPartitionedTableSubpartitionItem)
						{
							OraOnPartitionedTableSubpartitionItem castedCompound = ((OraOnPartitionedTableSubpartitionItem)(compound));
                                        IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        Zenletia.Common.Tools.Matching.IMatchResult partRes;
                                        // Both present means the Ident matcher decides; both
                                        // absent passes; a mismatch fails before
                                        // PartitionDescription.
                                        if (castedCompound.Ident.HasValue && this.IdentPropMatcher.Specified)
                                        {
                                            partRes = this.IdentPropMatcher.Matcher.MatchCompound(castedCompound.Ident.Value);
                                        }
                                        else if (!castedCompound.Ident.HasValue && !this.IdentPropMatcher.Specified)
                                        {
                                            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                                        }
                                        else
                                        {
                                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                                        }
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // Only reached after Ident has agreed;
                                        // PartitionDescription is required and matched as a
                                        // compound.
                                        partRes = this.PartitionDescriptionPropMatcher.MatchCompound(castedCompound.PartitionDescription);
                                        if (!partRes.Success)
                                        {
                                            return partRes;
                                        }
                                        result = result.Combine(partRes);
                                        // The initial success combined with both parts in property
                                        // order.
                                        return result;
                                    }
						else
						{
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
				}
			#endregion
		}
		#endregion
	#endregion
}
