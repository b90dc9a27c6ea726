/*
 * Matches syntax-tree nodes of several script statement types against structural patterns, with
 * one matcher class per node type that holds a sub-matcher for each property of that node. Match
 * checks the node's runtime type, then tests the properties in a fixed order. It stops at the
 * first failure and otherwise folds each property's result into a running success result with
 * Combine. MultiMatchCompound does the same lazily and yields every way the properties can match,
 * passing the binding state from one property's results into the next property's matcher.
 * GenerateMatchinePattern writes the matching textual pattern, recursing into the sub-matchers in
 * the same property order.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
	using Miberia.T12Data.Script.Ast;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsMLSessionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields every combined match of Max and then Min as a lazy nested search, where each
			/// result from Max becomes the starting state for Min. With 2 Max results and 3 Min
			/// results for each, 6 results come out, all Min results of the first Max result before
			/// any of the second. A node of another type, or a Max whose Kind differs from the
			/// choice matcher's Kind, yields nothing. Because of yield, none of this runs until the
			/// caller enumerates the sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // mr holds the binding state handed from one property's matcher to the next; it
                // starts as the caller's currBs.
                IMatchResult mr = currBs;
                if (compound is TdsMLSessions lclCompound)
                {
                    // Max is a two-way choice, so the node's Kind must equal the Kind the choice
                    // matcher was built for before either alternative is tried.
                    if (lclCompound.Max.Kind == this.MaxPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> dmlrs = null;
                        // Kind 1 holds a compound node in Value1 and Kind 2 an atom in Value2; any
                        // other Kind ends the sequence empty.
                        if (lclCompound.Max.Kind == 1)
                            dmlrs = this.MaxPropMatcher.Matcher.MultiMatchCompound(lclCompound.Max.Value1, mr, ctxt);
                        else if (lclCompound.Max.Kind == 2)
                            dmlrs = this.MaxPropMatcher.Matcher.MultiMatchAtom(lclCompound.Max.Value2, mr, ctxt);
                        else
                            yield break;
                        foreach (IMatchResult dmlr in dmlrs)
                        {
                            IEnumerable<IMatchResult> unlrs = null;
                            // Resetting mr from the current Max result keeps each Max branch
                            // independent of bindings that Min made in the previous branch.
                            mr = dmlr;
                            // Min is optional and is matched only when the node has a value and
                            // the pattern specifies one; when both lack it, the state passes
                            // through unchanged as a one-element sequence. A mismatch breaks out
                            // of the Max loop, and since this test does not depend on the Max
                            // result, the whole sequence ends there with nothing yielded.
                            if (lclCompound.Min.HasValue && this.MinPropMatcher.Specified)
                                unlrs = this.MinPropMatcher.Matcher.MultiMatchCompound(lclCompound.Min.Value, mr, ctxt);
																
                            else if (!lclCompound.Min.HasValue && !this.MinPropMatcher.Specified)
                                unlrs = MatchResult.SingleElementSequence(mr);
																
                            else break;
                            foreach (IMatchResult unlr in unlrs)
                            {
                                mr = unlr;
                                yield return mr;
                            }
                        }
                    }
                }
            }
			
			/// <summary>
			/// Writes the pattern text with both property sub-patterns joined by &amp;: for
			/// sub-patterns A and B the output is (TdsMLSessions _: ((@`_.Max` :A)&amp;(@`_.Min`
			/// :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLSessions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Max` :");
				this.MaxPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Min` :");
				this.MinPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLSessionsMin node by its single Min property, which is a two-way choice
		/// between a compound and an atom.
		/// </summary>
		public class TdsMLSessionsMinMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Choice matcher for Min; its Kind selects which alternative a node must hold to
			/// match.
			/// </summary>
			private ChoiceMatcher MinPropMatcher;  
			
			public TdsMLSessionsMinMatcher(ChoiceMatcher MinPropMatcher)
			{
				this.MinPropMatcher = MinPropMatcher;
			}
			
			/// <summary>
			/// Returns a single result: Fail when the node is another type, when its Min Kind
			/// differs from the matcher's Kind, or when that Kind is neither 1 nor 2; otherwise the
			/// sub-matcher's result combined into a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLSessionsMin)
				{
					IMatchResult localResult;
					TdsMLSessionsMin mycompound = (TdsMLSessionsMin) compound;
					result = new MatchResult(true);
					if (mycompound.Min.Kind == this.MinPropMatcher.Kind)
					{
						if (mycompound.Min.Kind == 1)
						{
							localResult = this.MinPropMatcher.Matcher.MatchCompound(mycompound.Min.Value1);
						}
						else if (mycompound.Min.Kind == 2)
						{
							localResult = this.MinPropMatcher.Matcher.MatchAtom(mycompound.Min.Value2);
						}
						else
						{
							localResult = MatchResult.Fail;
						}
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					// A failing property result is returned as it is, not combined, so the caller
					// sees the sub-matcher's own failure.
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}

			/// <summary>
			/// Lazy counterpart of Match that passes currBs to the chosen alternative's matcher and
			/// re-yields each of its results; a wrong node type or Kind gives an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLSessionsMin)
				{
				TdsMLSessionsMin mycompound = (TdsMLSessionsMin)compound;
				if (mycompound.Min.Kind == this.MinPropMatcher.Kind)
				{
				IEnumerable<IMatchResult> mrs = null;
				if(mycompound.Min.Kind == 1)
				mrs = this.MinPropMatcher.Matcher.MultiMatchCompound(mycompound.Min.Value1 , mr , ctxt);
				else if(mycompound.Min.Kind == 2)
				mrs = this.MinPropMatcher.Matcher.MultiMatchAtom(mycompound.Min.Value2 , mr , ctxt);
				else
				 yield break;
				foreach(IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				
				
				}
				
				}
				
				}
			/// <summary>
			/// Output for sub-pattern A is (TdsMLSessionsMin _: ((@`_.Min` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLSessionsMin _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Min` :");
				this.MinPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLSetVariableConcatenation node by an atom property followed by a sequence
		/// property.
		/// </summary>
		public class TdsMLSetVariableConcatenationMatcher : BaseTypeMatcher
		{
			private IMatcher InitialVariablePropMatcher;  
			
			/// <summary>
			/// Matches the VariableConcatenations list as a sequence; both Match and MultiMatch
			/// call it starting at position 0.
			/// </summary>
			private ISeqMatcher<TdsMLVariableConcatenation> VariableConcatenationsPropMatcher;  
			
			public TdsMLSetVariableConcatenationMatcher(IMatcher InitialVariablePropMatcher, ISeqMatcher<TdsMLVariableConcatenation> VariableConcatenationsPropMatcher)
			{
				this.InitialVariablePropMatcher = InitialVariablePropMatcher;
				this.VariableConcatenationsPropMatcher = VariableConcatenationsPropMatcher;
			}
			
			/// <summary>
			/// Checks InitialVariable first and returns at its failure, so the sequence matcher
			/// runs only when the atom already matched; two successes are folded into one result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLSetVariableConcatenation)
				{
					IMatchResult localResult;
					TdsMLSetVariableConcatenation mycompound = (TdsMLSetVariableConcatenation) compound;
					// Starting from a fresh success lets Combine fold in each property's result in
					// order.
					result = new MatchResult(true);
					localResult = InitialVariablePropMatcher.MatchAtom(mycompound.InitialVariable);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					localResult = VariableConcatenationsPropMatcher.Match(0, mycompound.VariableConcatenations);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}
			
			/// <summary>
			/// Enumerates every pairing of an InitialVariable result with the
			/// VariableConcatenations results that continue from it; if the first matcher yields
			/// nothing, the sequence matcher is never called.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is TdsMLSetVariableConcatenation lclCompound)
                {
																
	                IEnumerable<IMatchResult> InitialVariablePropMatcherRs = this.InitialVariablePropMatcher.MultiMatchAtom(lclCompound.InitialVariable, mr, ctxt);
					foreach (IMatchResult InitialVariablePropMatcherCurr in InitialVariablePropMatcherRs)
                    {
					// Each InitialVariable branch restarts the sequence match from its own state,
					// not from the last state a prior branch produced.
					mr = InitialVariablePropMatcherCurr ;
									
	                IEnumerable<IMatchResult> VariableConcatenationsPropMatcherRs = this.VariableConcatenationsPropMatcher.MultiMatch(0, lclCompound.VariableConcatenations, mr, ctxt);
					foreach (IMatchResult VariableConcatenationsPropMatcherCurr in VariableConcatenationsPropMatcherRs)
                    {
					mr = VariableConcatenationsPropMatcherCurr;
					yield return mr;
					}
					}
					
                }
            }
			
			/// <summary>
			/// Output for sub-patterns A and B is (TdsMLSetVariableConcatenation _:
			/// ((@`_.InitialVariable` :A)&amp;(@`_.VariableConcatenations` :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLSetVariableConcatenation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InitialVariable` :");
				this.InitialVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.VariableConcatenations` :");
				this.VariableConcatenationsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLSleep node by its single compound property Sleep.
		/// </summary>
		public class TdsMLSleepMatcher : BaseTypeMatcher
		{
			private IMatcher SleepPropMatcher;  
			
			public TdsMLSleepMatcher(IMatcher SleepPropMatcher)
			{
				this.SleepPropMatcher = SleepPropMatcher;
			}
			
			/// <summary>
			/// Returns Fail for any other node type; otherwise returns the Sleep sub-matcher's
			/// failure as it is, or its success combined into a fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLSleep)
				{
					IMatchResult localResult;
					TdsMLSleep mycompound = (TdsMLSleep) compound;
					result = new MatchResult(true);
					localResult = SleepPropMatcher.MatchCompound(mycompound.Sleep);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}

			/// <summary>
			/// Forwards currBs and the context to the Sleep sub-matcher and re-yields its results
			/// unchanged; the sequence is empty when the type differs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLSleep)
				{
				TdsMLSleep mycompound = (TdsMLSleep)compound;
				IEnumerable<IMatchResult> mrs = this.SleepPropMatcher.MultiMatchCompound(mycompound.Sleep, mr,ctxt);
				foreach (IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				
				}
				
				}
			/// <summary>
			/// Output for sub-pattern A is (TdsMLSleep _: ((@`_.Sleep` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLSleep _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sleep` :");
				this.SleepPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLSystem node whose only property, Point, is optional.
		/// </summary>
		public class TdsMLSystemMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher: Specified tells whether the pattern expects Point to be present, and
			/// Matcher tests its value.
			/// </summary>
			private OptionMatcher PointPropMatcher;  
			
			public TdsMLSystemMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLSystem)
				{
					IMatchResult localResult;
					TdsMLSystem mycompound = (TdsMLSystem) compound;
					result = new MatchResult(true);
					// The pattern and the node must agree on presence: both present means the
					// value is matched as an atom, both absent is a success that binds nothing,
					// and present on one side only fails.
					if (mycompound.Point.HasValue && this.PointPropMatcher.Specified)
					{
						localResult = this.PointPropMatcher.Matcher.MatchAtom(mycompound.Point.Value);
					}
					else if (!mycompound.Point.HasValue && !this.PointPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}
						
			/// <summary>
			/// Applies the same presence rule as Match, but lazily: both absent yields currBs once,
			/// and a presence mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLSystem)
				{
				TdsMLSystem mycompound = (TdsMLSystem)compound;
				IEnumerable<IMatchResult> mrs = null;
				if (mycompound.Point.HasValue && this.PointPropMatcher.Specified)
				mrs = this.PointPropMatcher.Matcher.MultiMatchAtom(mycompound.Point.Value , mr , ctxt);
				else if (!mycompound.Point.HasValue && !this.PointPropMatcher.Specified)
				mrs = MatchResult.SingleElementSequence(mr);
				else yield break;
				foreach(IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				}
				
				}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLSystem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLTable node by its optional atom Point, then its compound TableRef.
		/// </summary>
		public class TdsMLTableMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;  
			
			private IMatcher TableRefPropMatcher;  
			
			public TdsMLTableMatcher(OptionMatcher PointPropMatcher, IMatcher TableRefPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.TableRefPropMatcher = TableRefPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLTable)
				{
					IMatchResult localResult;
					TdsMLTable mycompound = (TdsMLTable) compound;
					result = new MatchResult(true);
					if (mycompound.Point.HasValue && this.PointPropMatcher.Specified)
					{
						localResult = this.PointPropMatcher.Matcher.MatchAtom(mycompound.Point.Value);
					}
					else if (!mycompound.Point.HasValue && !this.PointPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					// TableRef is checked only after Point has matched or is absent on both sides.
					localResult = TableRefPropMatcher.MatchCompound(mycompound.TableRef);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}
			
			/// <summary>
			/// For each state left by Point, which is currBs alone when Point is absent in both,
			/// yields every TableRef result built on it; a Point presence mismatch ends the
			/// sequence before TableRef is tried.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult mr = currBs;
                if (compound is TdsMLTable lclCompound)
                {
                    IEnumerable<IMatchResult> PointPropMatcherRs = null;
                    if (lclCompound.Point.HasValue && this.PointPropMatcher.Specified)
                        PointPropMatcherRs = this.PointPropMatcher.Matcher.MultiMatchAtom(lclCompound.Point.Value, mr, ctxt);
					
                    else if (!lclCompound.Point.HasValue && !this.PointPropMatcher.Specified)
                        PointPropMatcherRs = MatchResult.SingleElementSequence(mr);
					
                    else
                        yield break;
                    foreach (IMatchResult PointPropMatcherCurr in PointPropMatcherRs)
                    {
                        // Each Point branch hands its own state to TableRef, so bindings from an
                        // earlier branch do not carry over.
                        mr = PointPropMatcherCurr;
					IEnumerable<IMatchResult> TableRefPropMatcherRs = null;
					TableRefPropMatcherRs = this.TableRefPropMatcher.MultiMatchCompound(lclCompound.TableRef, mr, ctxt);
					foreach(IMatchResult TableRefPropMatcherCurr in TableRefPropMatcherRs)
                    {
					mr = TableRefPropMatcherCurr;
					yield return mr;
					}
					}
                    
                }
            }
			
			/// <summary>
			/// Output for sub-patterns A and B is (TdsMLTable _: ((@`_.Point`
			/// :A)&amp;(@`_.TableRef` :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.TableRef` :");
				this.TableRefPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLTableWait node by its single compound property Hours.
		/// </summary>
		public class TdsMLTableWaitMatcher : BaseTypeMatcher
		{
			private IMatcher HoursPropMatcher;  
			
			public TdsMLTableWaitMatcher(IMatcher HoursPropMatcher)
			{
				this.HoursPropMatcher = HoursPropMatcher;
			}
			
			/// <summary>
			/// Returns Fail for another node type; otherwise returns the Hours result, a failure as
			/// it is or a success combined into a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLTableWait)
				{
					IMatchResult localResult;
					TdsMLTableWait mycompound = (TdsMLTableWait) compound;
					result = new MatchResult(true);
					localResult = HoursPropMatcher.MatchCompound(mycompound.Hours);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}

			/// <summary>
			/// Re-yields each result of the Hours sub-matcher, which receives currBs and the
			/// context unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLTableWait)
				{
				TdsMLTableWait mycompound = (TdsMLTableWait)compound;
				IEnumerable<IMatchResult> mrs = this.HoursPropMatcher.MultiMatchCompound(mycompound.Hours, mr,ctxt);
				foreach (IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				
				}
				
				}
			/// <summary>
			/// Output for sub-pattern A is (TdsMLTableWait _: ((@`_.Hours` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLTableWait _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Hours` :");
				this.HoursPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLTenacity node by its single compound property Tenacity, in the same
		/// single-property shape as the Sleep and Hours matchers.
		/// </summary>
		public class TdsMLTenacityMatcher : BaseTypeMatcher
		{
			private IMatcher TenacityPropMatcher;  
			
			public TdsMLTenacityMatcher(IMatcher TenacityPropMatcher)
			{
				this.TenacityPropMatcher = TenacityPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLTenacity)
				{
					IMatchResult localResult;
					TdsMLTenacity mycompound = (TdsMLTenacity) compound;
					result = new MatchResult(true);
					localResult = TenacityPropMatcher.MatchCompound(mycompound.Tenacity);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}

			/// <summary>
			/// Re-yields the Tenacity sub-matcher's results, and nothing for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLTenacity)
				{
				TdsMLTenacity mycompound = (TdsMLTenacity)compound;
				IEnumerable<IMatchResult> mrs = this.TenacityPropMatcher.MultiMatchCompound(mycompound.Tenacity, mr,ctxt);
				foreach (IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				
				}
				
				}
			/// <summary>
			/// Output for sub-pattern A is (TdsMLTenacity _: ((@`_.Tenacity` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLTenacity _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Tenacity` :");
				this.TenacityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLText node by its Value property, which, unlike the Sleep-style matchers,
		/// is an atom and so goes through MatchAtom.
		/// </summary>
		public class TdsMLTextMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;  
			
			public TdsMLTextMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLText)
				{
					IMatchResult localResult;
					TdsMLText mycompound = (TdsMLText) compound;
					result = new MatchResult(true);
					localResult = ValuePropMatcher.MatchAtom(mycompound.Value);
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}

			/// <summary>
			/// Uses MultiMatchAtom because Value is an atom, and yields each of its results in
			/// turn.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLText)
				{
				TdsMLText mycompound = (TdsMLText)compound;
				IEnumerable<IMatchResult> mrs = this.ValuePropMatcher.MultiMatchAtom(mycompound.Value, mr,ctxt);
				foreach (IMatchResult currMr in mrs)
				{
				mr = currMr;
				yield return mr;
				}
				
				}
				
				}
			/// <summary>
			/// Output for sub-pattern A is (TdsMLText _: ((@`_.Value` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLText _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsMLToFile node by an optional atom To, then a two-way choice FileId.
		/// </summary>
		public class TdsMLToFileMatcher : BaseTypeMatcher
		{
			private OptionMatcher ToPropMatcher;  
			
			private ChoiceMatcher FileIdPropMatcher;  
			
			public TdsMLToFileMatcher(OptionMatcher ToPropMatcher, ChoiceMatcher FileIdPropMatcher)
			{
				this.ToPropMatcher = ToPropMatcher;
				this.FileIdPropMatcher = FileIdPropMatcher;
			}
			
			/// <summary>
			/// To follows the option rule (both present matches the value, both absent succeeds,
			/// otherwise Fail), and FileId follows the choice rule (Kinds must agree, Kind 1 is a
			/// compound and Kind 2 an atom); the first failing property result is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsMLToFile)
				{
					IMatchResult localResult;
					TdsMLToFile mycompound = (TdsMLToFile) compound;
					result = new MatchResult(true);
					if (mycompound.To.HasValue && this.ToPropMatcher.Specified)
					{
						localResult = this.ToPropMatcher.Matcher.MatchAtom(mycompound.To.Value);
					}
					else if (!mycompound.To.HasValue && !this.ToPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					if (mycompound.FileId.Kind == this.FileIdPropMatcher.Kind)
					{
						if (mycompound.FileId.Kind == 1)
						{
							localResult = this.FileIdPropMatcher.Matcher.MatchCompound(mycompound.FileId.Value1);
						}
						else if (mycompound.FileId.Kind == 2)
						{
							localResult = this.FileIdPropMatcher.Matcher.MatchAtom(mycompound.FileId.Value2);
						}
						else
						{
							localResult = MatchResult.Fail;
						}
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					result = result.Combine(localResult);
					
					
				}
				else
				{
					result = MatchResult.Fail;
				}
				
				return result;
			
			}
						
			/// <summary>
			/// For each state produced by To, yields every FileId result that continues from it; a
			/// To presence mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult mr = currBs;
				if (compound is TdsMLToFile)
				{
				TdsMLToFile mycompound = (TdsMLToFile)compound;
				IEnumerable<IMatchResult> mrs = null;
				if (mycompound.To.HasValue && this.ToPropMatcher.Specified)
				mrs = this.ToPropMatcher.Matcher.MultiMatchAtom(mycompound.To.Value , mr , ctxt);
				else if (!mycompound.To.HasValue && !this.ToPropMatcher.Specified)
				mrs = MatchResult.SingleElementSequence(mr);
				else yield break;
				foreach(IMatchResult currMr in mrs)
				{
				mr = currMr;
									
				
				// A FileId Kind mismatch, or a Kind other than 1 or 2, breaks out of the To loop;
				// since neither test uses the To result, this happens on the first pass and the
				// sequence ends with nothing yielded.
				if(mycompound.FileId.Kind == this.FileIdPropMatcher.Kind)
	                {
	                    IEnumerable<IMatchResult> fileIdMrs = null;
	                    if (mycompound.FileId.Kind == 1)
	                        fileIdMrs = this.FileIdPropMatcher.Matcher.MultiMatchCompound(mycompound.FileId.Value1, mr, ctxt);
											
	                    else if (mycompound.FileId.Kind == 2)
	                        fileIdMrs = this.FileIdPropMatcher.Matcher.MultiMatchAtom(mycompound.FileId.Value2, mr, ctxt);
	                    else
	                        break;
	                    foreach (IMatchResult fileIdMr in fileIdMrs)
	                    {
	                        mr = fileIdMr ;
	                        yield return mr;
	                    }
					}
					else
					break;
					
				}
				}
				
				}
			/// <summary>
			/// Output for sub-patterns A and B is (TdsMLToFile _: ((@`_.To` :A)&amp;(@`_.FileId`
			/// :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsMLToFile _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.To` :");
				this.ToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.FileId` :");
				this.FileIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class TdsMLToFileEchoOptionsMatcher : BaseTypeMatcher
		{
			private IMatcher ToFilePropMatcher;  
			
			/// <summary>
			/// Held as an OptionMatcher, the type used in this file for properties that may be
			/// absent, like Point and To.
			/// </summary>
			private OptionMatcher EchoOptionsPropMatcher;  
		}
	}
}
