/*
 * Matches Python pattern-matching syntax nodes (match statements, mapping, sequence, or, as- and
 * value patterns, match subjects) against per-property sub-matchers, and renders each matcher as
 * pattern text. Each matcher first checks the node's runtime type, then visits the node's
 * properties in a fixed order. Match stops at the first failing property and otherwise folds every
 * property result into one with Combine. MultiMatchCompound instead threads a binding state
 * through nested loops, so each alternative produced for one property seeds the matching of the
 * next. Optional properties go through an OptionMatcher, whose Specified flag must agree with
 * whether the node actually has a value, and GenerateMatchinePattern writes the properties in the
 * same order as an &-joined clause list.
 */
using System.CodeDom;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;



namespace Snowflake.SnowConvert.Python.AST.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		
		public partial class PyMappingPatternMatcher: BaseTypeMatcher
		{

			/// <summary>
			/// Enumerates every way the four properties can match, in the order ItemsPattern,
			/// Comma, DoubleStarPattern, Comma2, feeding each result of one stage into the next as
			/// its starting state. Results therefore multiply: if ItemsPattern yields 2 results,
			/// both commas pass through once and DoubleStarPattern yields 3 for each, up to 6
			/// results come out. A node of any other type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// bs carries the binding state forward; each loop overwrites it with the current
				// alternative before handing it to the next property's matcher.
				IMatchResult bs = currBs;
				
				if(compound is PyMappingPattern)
				{
					PyMappingPattern __origCompound = (PyMappingPattern) compound;
					
					IEnumerable<IMatchResult >aux2;
					// An optional property matches only when presence on the node and Specified on
					// the matcher agree: both set delegates to the sub-matcher, both unset passes
					// the current state through unchanged.
					if(__origCompound.ItemsPattern.HasValue && ItemsPatternPropMatcher.Specified == true)
					{
						aux2 = ItemsPatternPropMatcher.Matcher.MultiMatchCompound(__origCompound.ItemsPattern.Value, bs, ctxt);
					}
					else
					{
						// Exactly one side set is a mismatch, so the sequence ends before any
						// result is produced.
						if(__origCompound.ItemsPattern.HasValue || ItemsPatternPropMatcher.Specified == true)
						{
							yield break;
						}
						// Wrapping the current state in a one-element sequence lets the absent
						// case run through the same foreach as a real sub-match.
						aux2 = MatchResult.SingleElementSequence(bs);
					}
					foreach(IMatchResult value in aux2)
					{
						IEnumerable<IMatchResult >aux4;
						bs = value;

						// Comma holds an atom rather than a compound, so its sub-matcher is
						// reached through MultiMatchAtom instead of MultiMatchCompound.
						if(__origCompound.Comma.HasValue && CommaPropMatcher.Specified == true)
						{
							aux4 = CommaPropMatcher.Matcher.MultiMatchAtom(__origCompound.Comma.Value, bs, ctxt);
						}
						else if(!__origCompound.Comma.HasValue && CommaPropMatcher.Specified == false)
						{
							aux4 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// This leaves the outer loop, and since nothing follows that loop the
							// enumeration ends just as a yield break would; the condition does not
							// depend on the loop value, so every later ItemsPattern alternative
							// would hit the same mismatch anyway.
							break;
						}
						foreach(IMatchResult value3 in aux4)
						{
							IEnumerable<IMatchResult>aux6;
							bs = value3;
							// DoubleStarPattern is a compound and follows the same
							// presence/Specified agreement rule as ItemsPattern.
							if(__origCompound.DoubleStarPattern.HasValue && DoubleStarPatternPropMatcher.Specified == true)
							{
								aux6 = DoubleStarPatternPropMatcher.Matcher.MultiMatchCompound(__origCompound.DoubleStarPattern.Value, bs, ctxt);
							}
							else if(!__origCompound.DoubleStarPattern.HasValue && DoubleStarPatternPropMatcher.Specified == false)
							{
								aux6 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}
							foreach(IMatchResult value5 in aux6)
							{
								IEnumerable<IMatchResult>aux8;
								bs = value5;
								if(__origCompound.Comma2.HasValue && Comma2PropMatcher.Specified == true)
								{
									aux8 = Comma2PropMatcher.Matcher.MultiMatchAtom(__origCompound.Comma2.Value, bs, ctxt);
								}
								else if(!__origCompound.Comma2.HasValue && Comma2PropMatcher.Specified == false)
								{
									aux8 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									yield break;
								}


								// Only states that survived all four stages reach this loop; each
								// is yielded as a finished binding state.
								foreach(IMatchResult value6 in aux8)
								{

									
									bs = value6;
									yield return bs;
								}
								
							}
						}
					}
					
				}
			}

			/// <summary>
			/// Appends the text form "(PyMappingPattern _: ((@`_.ItemsPattern` :A)&amp;(@`_.Comma`
			/// :B)&amp;(@`_.DoubleStarPattern` :C)&amp;(@`_.Comma2` :D)))", where A to D are
			/// whatever the four sub-matchers write. Each clause is wrapped in its own parentheses
			/// so that sub-matcher output can nest.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyMappingPattern _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.ItemsPattern` :");
				this.ItemsPatternPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DoubleStarPattern` :");
				this.DoubleStarPatternPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma2` :");
				this.Comma2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// These two closing parentheses balance the "(" and ": (" opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a match-statement node by its subject expression and its list of case blocks;
		/// both properties are required, so neither goes through an OptionMatcher.
		/// </summary>
		public  class PyMatchMatcher: BaseTypeMatcher
		{
			
			/// <summary>
			/// Sub-matcher for the single SubjectExpr compound; the sequence matcher below is
			/// applied to the whole CaseBlocks list.
			/// </summary>
			private IMatcher SubjectExprPropMatcher;
			private ISeqMatcher<PyCaseBlock> CaseBlocksPropMatcher;

			public PyMatchMatcher(IMatcher SubjectExprPropMatcher, ISeqMatcher<PyCaseBlock> CaseBlocksPropMatcher)
			{
				this.SubjectExprPropMatcher = SubjectExprPropMatcher;
				this.CaseBlocksPropMatcher = CaseBlocksPropMatcher;
			}
			/// <summary>
			/// Single-result matching: SubjectExpr is checked before CaseBlocks, and the failing
			/// property's own result is returned unchanged instead of MatchResult.Fail; when both
			/// succeed, their results are combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyMatch)
				{
					PyMatch __origCompound = (PyMatch) compound;
					// Starting from a success lets each property's result be folded in with
					// Combine, however many properties there are.
					result = new MatchResult(true);
					IMatchResult bs2 = SubjectExprPropMatcher.MatchCompound(__origCompound.SubjectExpr);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
					// Index 0 makes the sequence matcher cover the CaseBlocks list from its first
					// element.
					bs2 = CaseBlocksPropMatcher.Match(0, __origCompound.CaseBlocks);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Each subject binding is passed into the case-block sequence matcher, so the output
			/// is a cross product. Two subject alternatives with one case-block alternative each
			/// give two results, while a subject for which the case blocks produce no alternative
			/// contributes nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyMatch)
				{
					PyMatch __origCompound = (PyMatch) compound;
					
					foreach(IMatchResult value7 in SubjectExprPropMatcher.MultiMatchCompound(__origCompound.SubjectExpr, bs, ctxt))
					{
						bs = value7;
						
						foreach(IMatchResult value9 in CaseBlocksPropMatcher.MultiMatch(0, __origCompound.CaseBlocks, bs, ctxt))
						{
							
							bs = value9;
							yield return bs;
						}
					}
					
				}
			}

			/// <summary>
			/// Writes "(PyMatch _: ((@`_.SubjectExpr` :S)&amp;(@`_.CaseBlocks` :C)))", where S and
			/// C are the text written by the two sub-matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyMatch _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.SubjectExpr` :");
				this.SubjectExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CaseBlocks` :");
				this.CaseBlocksPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a sequence-pattern node made of a list of possibly starred patterns followed by
		/// an optional Comma atom.
		/// </summary>
		public  class PyMaybeSequencePatternMatcher: BaseTypeMatcher
		{
			
			private ISeqMatcher<PyMaybeStarPattern> MaybeStarPatternSequencePropMatcher;
			private OptionMatcher CommaPropMatcher;

			public PyMaybeSequencePatternMatcher(ISeqMatcher<PyMaybeStarPattern> MaybeStarPatternSequencePropMatcher, OptionMatcher CommaPropMatcher)
			{
				this.MaybeStarPatternSequencePropMatcher = MaybeStarPatternSequencePropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
			}
			/// <summary>
			/// The list is matched first, starting at index 0. The Comma step then succeeds with a
			/// fresh success result when the node has no Comma and the option is unspecified, and
			/// fails when only one of the two is set.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyMaybeSequencePattern)
				{
					PyMaybeSequencePattern __origCompound = (PyMaybeSequencePattern) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = MaybeStarPatternSequencePropMatcher.Match(0, __origCompound.MaybeStarPatternSequence);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);

					if(__origCompound.Comma.HasValue && CommaPropMatcher.Specified == true)
					{
						bs2 = CommaPropMatcher.Matcher.MatchAtom(__origCompound.Comma.Value);
					}
					else if(!__origCompound.Comma.HasValue && CommaPropMatcher.Specified == false)
					{
						bs2 = new MatchResult(true);
					}
					else
					{
						// Node presence and Specified disagree; for example, the node has a
						// trailing Comma but the matcher was built without one. The failure is
						// returned just below.
						bs2 = MatchResult.Fail;
					}
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// For every alternative of the list match, checks Comma against that binding state and
			/// yields whatever survives. A presence mismatch yields nothing, because the condition
			/// is identical for every alternative.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyMaybeSequencePattern)
				{
					PyMaybeSequencePattern __origCompound = (PyMaybeSequencePattern) compound;
					
					foreach(IMatchResult value14 in MaybeStarPatternSequencePropMatcher.MultiMatch(0, __origCompound.MaybeStarPatternSequence, bs, ctxt))
					{
						IEnumerable<IMatchResult >aux29;
						bs = value14;

						if(__origCompound.Comma.HasValue && CommaPropMatcher.Specified == true)
						{
							aux29 = CommaPropMatcher.Matcher.MultiMatchAtom(__origCompound.Comma.Value, bs, ctxt);
						}
						else if(!__origCompound.Comma.HasValue && CommaPropMatcher.Specified == false)
						{
							aux29 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Leaving the loop ends the enumeration; later list alternatives would
							// hit the same mismatch.
							break;
						}
						foreach(IMatchResult value16 in aux29)
						{
							bs = value16;
							yield return bs;
						}
						
					}
					
				}
			}

			/// <summary>
			/// Clauses are written in the order MaybeStarPatternSequence, then Comma, matching the
			/// order the two match methods visit them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyMaybeSequencePattern _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.MaybeStarPatternSequence` :");
				this.MaybeStarPatternSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an open sequence pattern: one required starred-or-plain pattern followed by an
		/// optional MaybeSequencePattern compound.
		/// </summary>
		public  class PyOpenSequencePatternMatcher: BaseTypeMatcher
		{
			
			private IMatcher MaybeStarPatternPropMatcher;
			private OptionMatcher MaybeSequencePatternPropMatcher;

			public PyOpenSequencePatternMatcher(IMatcher MaybeStarPatternPropMatcher, OptionMatcher MaybeSequencePatternPropMatcher)
			{
				this.MaybeStarPatternPropMatcher = MaybeStarPatternPropMatcher;
				this.MaybeSequencePatternPropMatcher = MaybeSequencePatternPropMatcher;
			}
			/// <summary>
			/// MaybeStarPattern must match first. The optional part then succeeds only when node
			/// presence and Specified agree, delegating to the inner matcher when both are set.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyOpenSequencePattern)
				{
					PyOpenSequencePattern __origCompound = (PyOpenSequencePattern) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = MaybeStarPatternPropMatcher.MatchCompound(__origCompound.MaybeStarPattern);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);

					if(__origCompound.MaybeSequencePattern.HasValue && MaybeSequencePatternPropMatcher.Specified == true)
					{
						bs2 = MaybeSequencePatternPropMatcher.Matcher.MatchCompound(__origCompound.MaybeSequencePattern.Value);
					}
					else if(!__origCompound.MaybeSequencePattern.HasValue && MaybeSequencePatternPropMatcher.Specified == false)
					{
						bs2 = new MatchResult(true);
					}
					else
					{
						bs2 = MatchResult.Fail;
					}
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Alternatives of MaybeStarPattern feed the MaybeSequencePattern stage. When the
			/// option is absent and unspecified, each first-stage result is yielded once,
			/// unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyOpenSequencePattern)
				{
					PyOpenSequencePattern __origCompound = (PyOpenSequencePattern) compound;
					
					foreach(IMatchResult value19 in MaybeStarPatternPropMatcher.MultiMatchCompound(__origCompound.MaybeStarPattern, bs, ctxt))
					{
						IEnumerable<IMatchResult >aux35;
						bs = value19;

						if(__origCompound.MaybeSequencePattern.HasValue && MaybeSequencePatternPropMatcher.Specified == true)
						{
							aux35 = MaybeSequencePatternPropMatcher.Matcher.MultiMatchCompound(__origCompound.MaybeSequencePattern.Value, bs, ctxt);
						}
						else if(!__origCompound.MaybeSequencePattern.HasValue && MaybeSequencePatternPropMatcher.Specified == false)
						{
							aux35 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// The mismatch does not depend on value19, so stopping here loses no
							// results.
							break;
						}
						foreach(IMatchResult value21 in aux35)
						{
							bs = value21;
							yield return bs;
						}
						
					}
					
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyOpenSequencePattern _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.MaybeStarPattern` :");
				this.MaybeStarPatternPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MaybeSequencePattern` :");
				this.MaybeSequencePatternPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an or-pattern by running a sequence matcher over its ClosedPatterns list; there
		/// are no optional properties.
		/// </summary>
		public  class PyOrPatternMatcher: BaseTypeMatcher
		{
			
			private ISeqMatcher<PyClosedPattern> ClosedPatternsPropMatcher;

			public PyOrPatternMatcher(ISeqMatcher<PyClosedPattern> ClosedPatternsPropMatcher)
			{
				this.ClosedPatternsPropMatcher = ClosedPatternsPropMatcher;
			}
			/// <summary>
			/// Any other node type gives MatchResult.Fail. Otherwise the list match is returned
			/// directly when it fails, or combined onto an initial success when it succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyOrPattern)
				{
					PyOrPattern __origCompound = (PyOrPattern) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = ClosedPatternsPropMatcher.Match(0, __origCompound.ClosedPatterns);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Passes the incoming binding state to the list matcher and yields each of its
			/// results, so this produces exactly as many results as the sequence matcher does.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyOrPattern)
				{
					PyOrPattern __origCompound = (PyOrPattern) compound;
					
					foreach(IMatchResult value24 in ClosedPatternsPropMatcher.MultiMatch(0, __origCompound.ClosedPatterns, bs, ctxt))
					{
						
						bs = value24;
						yield return bs;
					}
					
				}
			}

			/// <summary>
			/// Writes a single ClosedPatterns clause inside the usual "(PyOrPattern _: (" ... "))"
			/// wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyOrPattern _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.ClosedPatterns` :");
				this.ClosedPatternsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a pattern node made of a required OrPattern and an optional
		/// AsPatternCaptureTarget compound.
		/// </summary>
		public  class PyPatternMatcher: BaseTypeMatcher
		{
			
			private IMatcher OrPatternPropMatcher;
			private OptionMatcher AsPatternCaptureTargetPropMatcher;

			public PyPatternMatcher(IMatcher OrPatternPropMatcher, OptionMatcher AsPatternCaptureTargetPropMatcher)
			{
				this.OrPatternPropMatcher = OrPatternPropMatcher;
				this.AsPatternCaptureTargetPropMatcher = AsPatternCaptureTargetPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyPattern)
				{
					PyPattern __origCompound = (PyPattern) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = OrPatternPropMatcher.MatchCompound(__origCompound.OrPattern);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);

					// The capture target is checked only after OrPattern succeeds. If the node has
					// a target but the matcher leaves it unspecified, the match fails rather than
					// ignoring the target.
					if(__origCompound.AsPatternCaptureTarget.HasValue && AsPatternCaptureTargetPropMatcher.Specified == true)
					{
						bs2 = AsPatternCaptureTargetPropMatcher.Matcher.MatchCompound(__origCompound.AsPatternCaptureTarget.Value);
					}
					else if(!__origCompound.AsPatternCaptureTarget.HasValue && AsPatternCaptureTargetPropMatcher.Specified == false)
					{
						bs2 = new MatchResult(true);
					}
					else
					{
						bs2 = MatchResult.Fail;
					}
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Each OrPattern alternative becomes the starting state for the capture-target match.
			/// Results come out depth-first: all results built on the first OrPattern alternative
			/// precede any built on the second.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyPattern)
				{
					PyPattern __origCompound = (PyPattern) compound;
					
					foreach(IMatchResult value29 in OrPatternPropMatcher.MultiMatchCompound(__origCompound.OrPattern, bs, ctxt))
					{
						IEnumerable<IMatchResult >aux42;
						bs = value29;

						if(__origCompound.AsPatternCaptureTarget.HasValue && AsPatternCaptureTargetPropMatcher.Specified == true)
						{
							aux42 = AsPatternCaptureTargetPropMatcher.Matcher.MultiMatchCompound(__origCompound.AsPatternCaptureTarget.Value, bs, ctxt);
						}
						else if(!__origCompound.AsPatternCaptureTarget.HasValue && AsPatternCaptureTargetPropMatcher.Specified == false)
						{
							aux42 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// The mismatch would repeat for every OrPattern alternative, so
							// leaving the loop ends the whole enumeration.
							break;
						}
						foreach(IMatchResult value31 in aux42)
						{
							bs = value31;
							yield return bs;
						}
						
					}
					
				}
			}

			/// <summary>
			/// Writes the OrPattern clause and then the AsPatternCaptureTarget clause, joined by
			/// &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyPattern _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.OrPattern` :");
				this.OrPatternPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsPatternCaptureTarget` :");
				this.AsPatternCaptureTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a positional-patterns node by running a sequence matcher over its Patterns list
		/// from index 0.
		/// </summary>
		public  class PyPositionalPatternsMatcher: BaseTypeMatcher
		{
			
			private ISeqMatcher<PyPattern> PatternsPropMatcher;

			public PyPositionalPatternsMatcher(ISeqMatcher<PyPattern> PatternsPropMatcher)
			{
				this.PatternsPropMatcher = PatternsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyPositionalPatterns)
				{
					PyPositionalPatterns __origCompound = (PyPositionalPatterns) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = PatternsPropMatcher.Match(0, __origCompound.Patterns);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields each result of the list matcher, seeded with the incoming state; a node of
			/// another type yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PyPositionalPatterns)
				{
					PyPositionalPatterns __origCompound = (PyPositionalPatterns) compound;
					
					foreach(IMatchResult value34 in PatternsPropMatcher.MultiMatch(0, __origCompound.Patterns, bs, ctxt))
					{
						
						bs = value34;
						yield return bs;
					}
					
				}
			}

			/// <summary>
			/// Writes a single Patterns clause inside the usual type-and-placeholder wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyPositionalPatterns _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.Patterns` :");
				this.PatternsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a match-statement subject made of a required StarNamedExpr compound and an
		/// optional StarNamedExprs compound.
		/// </summary>
		public  class PySubjectStarNamedExprMatcher: BaseTypeMatcher
		{
			
			private IMatcher StarNamedExprPropMatcher;
			private OptionMatcher StarNamedExprsPropMatcher;

			public PySubjectStarNamedExprMatcher(IMatcher StarNamedExprPropMatcher, OptionMatcher StarNamedExprsPropMatcher)
			{
				this.StarNamedExprPropMatcher = StarNamedExprPropMatcher;
				this.StarNamedExprsPropMatcher = StarNamedExprsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PySubjectStarNamedExpr)
				{
					PySubjectStarNamedExpr __origCompound = (PySubjectStarNamedExpr) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = StarNamedExprPropMatcher.MatchCompound(__origCompound.StarNamedExpr);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);

					// StarNamedExprs is checked only after StarNamedExpr succeeds. Both set
					// delegates, both unset succeeds, and exactly one set fails.
					if(__origCompound.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified == true)
					{
						bs2 = StarNamedExprsPropMatcher.Matcher.MatchCompound(__origCompound.StarNamedExprs.Value);
					}
					else if(!__origCompound.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified == false)
					{
						bs2 = new MatchResult(true);
					}
					else
					{
						bs2 = MatchResult.Fail;
					}
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// StarNamedExpr alternatives seed the optional StarNamedExprs stage. If that stage
			/// yields no results for a given state, that state is dropped.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				
				if(compound is PySubjectStarNamedExpr)
				{
					PySubjectStarNamedExpr __origCompound = (PySubjectStarNamedExpr) compound;
					
					foreach(IMatchResult value39 in StarNamedExprPropMatcher.MultiMatchCompound(__origCompound.StarNamedExpr, bs, ctxt))
					{
						IEnumerable<IMatchResult >aux55;
						bs = value39;

						if(__origCompound.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified == true)
						{
							aux55 = StarNamedExprsPropMatcher.Matcher.MultiMatchCompound(__origCompound.StarNamedExprs.Value, bs, ctxt);
						}
						else if(!__origCompound.StarNamedExprs.HasValue && StarNamedExprsPropMatcher.Specified == false)
						{
							aux55 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							break;
						}
						foreach(IMatchResult value41 in aux55)
						{
							bs = value41;
							yield return bs;
						}
						
					}
					
				}
			}

			/// <summary>
			/// The clause order, StarNamedExpr then StarNamedExprs, follows the order used by Match
			/// and MultiMatchCompound.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySubjectStarNamedExpr _");
				builder.Append(": (");

				
				builder.Append("(");
				builder.Append("@`_.StarNamedExpr` :");
				this.StarNamedExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StarNamedExprs` :");
				this.StarNamedExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class PyValuePatternMatcher: BaseTypeMatcher
		{
			
			/// <summary>
			/// Sub-matcher for the Attr compound, the only property this matcher checks.
			/// </summary>
			private IMatcher AttrPropMatcher;

			public PyValuePatternMatcher(IMatcher AttrPropMatcher)
			{
				this.AttrPropMatcher = AttrPropMatcher;
			}
			/// <summary>
			/// Any node that is not a PyValuePattern gives MatchResult.Fail. Otherwise a failing
			/// Attr result is passed back directly, and a successful one is combined onto an
			/// initial success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyValuePattern)
				{
					PyValuePattern __origCompound = (PyValuePattern) compound;
					result = new MatchResult(true);
					IMatchResult bs2 = AttrPropMatcher.MatchCompound(__origCompound.Attr);
					if(!bs2.Success)
					{
						return bs2;
					}
					result = result.Combine(bs2);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
