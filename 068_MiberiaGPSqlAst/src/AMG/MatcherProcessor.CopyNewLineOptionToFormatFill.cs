/*
 * Matches AST nodes of several GP SQL option and clause types against per-property sub-matchers,
 * and writes each matcher back out as a textual pattern. Each matcher class has the same shape.
 * Match tests one node and returns a single result. MultiMatchCompound lazily lists every way the
 * node can match, passing an incoming result through the property matchers in declaration order.
 * GenerateMatchinePattern appends a parenthesised pattern naming the node type and its property
 * clauses. Optional properties are paired with an OptionMatcher whose Specified flag must agree
 * with whether the node's property has a value, and matchers without properties succeed on the
 * node type alone.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace  Miberia.GP.Sql.Ast.AMG{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
	public partial class GPCopyNewLineOptionMatcher : BaseTypeMatcher {
				
				/// <summary>
				/// Checks the node type, then Aas, then Value, and stops at the first property
				/// whose result is unsuccessful. Each optional property has three cases. If the
				/// node has a value and the option matcher is Specified, the inner matcher decides.
				/// If the node has no value and the matcher is not Specified, that counts as
				/// success. If exactly one side is present, the result is a Fail.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPCopyNewLineOption ) {
				GPCopyNewLineOption c = (GPCopyNewLineOption)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				// Seed success result that each property result is folded into; if both properties
				// pass, this is what gets returned.
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// Aas goes to the inner matcher as an atom, while Value below goes through
				// MatchCompound, so the call used depends on the property's kind.
				if ( c.Aas.HasValue && this.AasPropMatcher.Specified ) {
					r = this.AasPropMatcher.Matcher.MatchAtom( c.Aas.Value ); 
				} else if ( !c.Aas.HasValue && !this.AasPropMatcher.Specified ) {
					r = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				} else {
					r = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
				}
				// Returns the failing property's own result rather than the accumulated one, and
				// Value is never examined once Aas has failed.
				if ( !r.Success ) {
					return r; 
				}
				// Folds the Aas result in before Value is checked, so the final result carries
				// both property results in order.
				result = result.Combine( r ); 
				if ( c.Value.HasValue && this.ValuePropMatcher.Specified ) {
					r = this.ValuePropMatcher.Matcher.MatchCompound( c.Value.Value ); 
				} else if ( !c.Value.HasValue && !this.ValuePropMatcher.Specified ) {
					r = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				} else {
					r = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
				}
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				// Any other node type fails without consulting the property matchers.
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Lazily yields every result that extends currBs by matching Aas and then Value,
				/// using two nested loops. For each result produced for Aas, every Value result
				/// built on it is yielded. For example, two Aas results with three Value results
				/// each give six yields, grouped by Aas result. A node of another type, or a
				/// presence mismatch, produces an empty sequence rather than a Fail result.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPCopyNewLineOption ) {
				GPCopyNewLineOption c = (GPCopyNewLineOption)compound;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> enumerator0;
				if ( c.Aas.HasValue && this.AasPropMatcher.Specified) {
					enumerator0 = this.AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, result, ctxt);
				} else if ( !c.Aas.HasValue && !this.AasPropMatcher.Specified) {
					// When neither the node nor the matcher has Aas, the current result passes
					// through unchanged as a one-element sequence, so the nested Value loop still
					// runs exactly once.
					enumerator0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
				} else {
					// Ends the iterator with no results, which is how MultiMatchCompound reports a
					// presence mismatch.
					yield break; 
				}
				// The same ctxt is handed unchanged to every nested call; only the result object
				// is threaded forward.
				foreach (var item0 in enumerator0) {
					result = item0; 
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> enumerator1;
					if ( c.Value.HasValue && this.ValuePropMatcher.Specified) {
						enumerator1 = this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, result, ctxt);
					} else if ( !c.Value.HasValue && !this.ValuePropMatcher.Specified) {
						enumerator1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					} else {
						// The Value presence test depends only on the node and the matcher, never
						// on item0, so it fails the same way for every Aas result. Leaving the
						// outer loop on the first one therefore gives the same empty sequence.
						break; 
					}
					foreach (var item1 in enumerator1) {
						// result is overwritten here, but the next outer iteration resets it from
						// item0, so each Value match starts from its own Aas result and not from
						// the last yield.
						result = item1; 
						yield return result;
					}
				}
			}
		}
				
				/// <summary>
				/// Appends "(GPCopyNewLineOption _: ((@`_.Aas` :" then the Aas pattern, then
				/// ")&amp;(@`_.Value` :", the Value pattern and ")))". The &amp; joins the two
				/// property clauses. Three parentheses open before the Aas clause, so the three
				/// closing ones after Value keep the output balanced, provided the sub-patterns are
				/// balanced.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPCopyNewLineOption _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.Aas` :" ); 
			this. AasPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( "&" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.Value` :" ); 
			this. ValuePropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with no property matchers: a node matches if and only if it is a
	/// GPCopyOnSegmentOption.
	/// </summary>
	public class GPCopyOnSegmentOptionMatcher : BaseTypeMatcher {
						
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPCopyOnSegmentOption ) {
				GPCopyOnSegmentOption c = (GPCopyOnSegmentOption)compound;
				// A fresh success result with nothing combined into it, because there are no
				// properties to check.
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Yields currBs once, unchanged, for a matching node, and yields nothing for any
				/// other type.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPCopyOnSegmentOption ) {
				GPCopyOnSegmentOption c = (GPCopyOnSegmentOption)compound;
				yield return result; 
			}
		}
				
				/// <summary>
				/// Writes "(GPCopyOnSegmentOption _)" with no ": (...)" section, since there are no
				/// property clauses.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPCopyOnSegmentOption _" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with one required property, DescribeFunctionName, whose sub-matcher is supplied
	/// through the constructor and used for both single and multiple matching.
	/// </summary>
	public class GPDescribeFunctionMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher	DescribeFunctionNamePropMatcher;
				public GPDescribeFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher DescribeFunctionNamePropMatcher)  {
			this.DescribeFunctionNamePropMatcher = DescribeFunctionNamePropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPDescribeFunction ) {
				GPDescribeFunction c = (GPDescribeFunction)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// No presence test here: the property is not optional, so its value goes straight
				// to the sub-matcher as a compound.
				r = this.DescribeFunctionNamePropMatcher.MatchCompound( c.DescribeFunctionName ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPDescribeFunction ) {
				GPDescribeFunction c = (GPDescribeFunction)compound;
				// Each sub-matcher result is yielded as it comes; if the sub-matcher yields
				// nothing, this matcher yields nothing.
				foreach (var item0 in this.DescribeFunctionNamePropMatcher.MultiMatchCompound(c.DescribeFunctionName, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// Produces "(GPDescribeFunction _: ((@`_.DescribeFunctionName` :" followed by the
				/// sub-pattern and ")))", a single clause with no &amp; separator.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPDescribeFunction _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.DescribeFunctionName` :" ); 
			this. DescribeFunctionNamePropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Property-less matcher that accepts any GPExecuteOnAllSegments node and rejects every other
	/// type.
	/// </summary>
	public class GPExecuteOnAllSegmentsMatcher : BaseTypeMatcher {
						
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteOnAllSegments ) {
				GPExecuteOnAllSegments c = (GPExecuteOnAllSegments)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Passes currBs through once for a matching node; other types give an empty
				/// sequence.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteOnAllSegments ) {
				GPExecuteOnAllSegments c = (GPExecuteOnAllSegments)compound;
				yield return result; 
			}
		}
				
				/// <summary>
				/// Writes just "(GPExecuteOnAllSegments _)".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteOnAllSegments _" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with one required property, ExecuteOptions, which is matched as an atom rather than
	/// a compound.
	/// </summary>
	public class GPExecuteOnOptionsMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher	ExecuteOptionsPropMatcher;
				public GPExecuteOnOptionsMatcher(Zenletia.Common.Tools.Matching.IMatcher ExecuteOptionsPropMatcher)  {
			this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteOnOptions ) {
				GPExecuteOnOptions c = (GPExecuteOnOptions)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// MatchAtom is used because ExecuteOptions is handed over as an atomic value; a
				// failure returns the sub-matcher's result directly.
				r = this.ExecuteOptionsPropMatcher.MatchAtom( c.ExecuteOptions ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteOnOptions ) {
				GPExecuteOnOptions c = (GPExecuteOnOptions)compound;
				// MultiMatchAtom mirrors the MatchAtom call in Match, so single and multiple
				// matching treat ExecuteOptions the same way.
				foreach (var item0 in this.ExecuteOptionsPropMatcher.MultiMatchAtom(c.ExecuteOptions, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// Produces a one-clause pattern, "(GPExecuteOnOptions _: ((@`_.ExecuteOptions` :"
				/// plus the sub-pattern and ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteOnOptions _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.ExecuteOptions` :" ); 
			this. ExecuteOptionsPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher whose property DescribeFunction is handed whole to a sequence matcher typed over
	/// GPDescribeFunction, instead of being matched element by element here.
	/// </summary>
	public class GPWithDescribeFunctionClauseMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.ISeqMatcher<GPDescribeFunction>	DescribeFunctionPropMatcher;
				public GPWithDescribeFunctionClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<GPDescribeFunction> DescribeFunctionPropMatcher)  {
			this.DescribeFunctionPropMatcher = DescribeFunctionPropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPWithDescribeFunctionClause ) {
				GPWithDescribeFunctionClause c = (GPWithDescribeFunctionClause)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// The sequence matcher receives 0 and the whole DescribeFunction collection;
				// MultiMatch below passes the same 0, so both paths start the sequence matcher
				// from the same first argument.
				r = this.DescribeFunctionPropMatcher.Match(0, c.DescribeFunction ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPWithDescribeFunctionClause ) {
				GPWithDescribeFunctionClause c = (GPWithDescribeFunctionClause)compound;
				// Every result the sequence matcher yields for the collection is passed on
				// unchanged; an empty sequence means no match.
				foreach (var item0 in this.DescribeFunctionPropMatcher.MultiMatch(0, c.DescribeFunction, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// The clause text after "@`_.DescribeFunction` :" comes from the sequence
				/// matcher's own GenerateMatchinePattern.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPWithDescribeFunctionClause _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.DescribeFunction` :" ); 
			this. DescribeFunctionPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Property-less matcher: success depends only on the node being a GPExecuteLocationAll.
	/// </summary>
	public class GPExecuteLocationAllMatcher : BaseTypeMatcher {
						
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteLocationAll ) {
				GPExecuteLocationAll c = (GPExecuteLocationAll)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Yields currBs exactly once for a GPExecuteLocationAll and nothing otherwise.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteLocationAll ) {
				GPExecuteLocationAll c = (GPExecuteLocationAll)compound;
				yield return result; 
			}
		}
				
				/// <summary>
				/// Writes "(GPExecuteLocationAll _)".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteLocationAll _" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher for a node whose SegmentHostName is optional. It is paired with an OptionMatcher and
	/// follows the same three-way presence rule as Aas and Value.
	/// </summary>
	public class GPExecuteLocationHostMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.OptionMatcher	SegmentHostNamePropMatcher;
				public GPExecuteLocationHostMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SegmentHostNamePropMatcher)  {
			this.SegmentHostNamePropMatcher = SegmentHostNamePropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteLocationHost ) {
				GPExecuteLocationHost c = (GPExecuteLocationHost)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// The inner matcher runs only when the node has a SegmentHostName and the option
				// matcher is Specified.
				if ( c.SegmentHostName.HasValue && this.SegmentHostNamePropMatcher.Specified ) {
					r = this.SegmentHostNamePropMatcher.Matcher.MatchCompound( c.SegmentHostName.Value ); 
				} else if ( !c.SegmentHostName.HasValue && !this.SegmentHostNamePropMatcher.Specified ) {
					r = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				} else {
					r = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
				}
				// On failure the presence or sub-matcher result is returned as is, so a mismatch
				// returns the Fail result from the else branch.
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Yields the inner matcher's results when both sides are present, currBs once when
				/// both are absent, and nothing on a mismatch or a different node type.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteLocationHost ) {
				GPExecuteLocationHost c = (GPExecuteLocationHost)compound;
				System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> enumerator0;
				if ( c.SegmentHostName.HasValue && this.SegmentHostNamePropMatcher.Specified) {
					enumerator0 = this.SegmentHostNamePropMatcher.Matcher.MultiMatchCompound(c.SegmentHostName.Value, result, ctxt);
				} else if ( !c.SegmentHostName.HasValue && !this.SegmentHostNamePropMatcher.Specified) {
					enumerator0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
				} else {
					// A presence mismatch ends the sequence before any result is produced.
					yield break; 
				}
				foreach (var item0 in enumerator0) {
					result = item0; 
					yield return result;
				}
			}
		}
				
				/// <summary>
				/// Delegates the clause body to the OptionMatcher's own GenerateMatchinePattern,
				/// giving "(GPExecuteLocationHost _: ((@`_.SegmentHostName` :" plus its text and
				/// ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteLocationHost _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.SegmentHostName` :" ); 
			this. SegmentHostNamePropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Property-less matcher that accepts a GPExecuteLocationMaster by type alone.
	/// </summary>
	public class GPExecuteLocationMasterMatcher : BaseTypeMatcher {
						
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteLocationMaster ) {
				GPExecuteLocationMaster c = (GPExecuteLocationMaster)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Passes currBs through unchanged once for a matching node.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteLocationMaster ) {
				GPExecuteLocationMaster c = (GPExecuteLocationMaster)compound;
				yield return result; 
			}
		}
				
				/// <summary>
				/// Writes "(GPExecuteLocationMaster _)".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteLocationMaster _" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with one required property, NumberSegments, matched as an atom through the
	/// sub-matcher given to the constructor.
	/// </summary>
	public class GPExecuteLocationNumberSegmentsMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher	NumberSegmentsPropMatcher;
				public GPExecuteLocationNumberSegmentsMatcher(Zenletia.Common.Tools.Matching.IMatcher NumberSegmentsPropMatcher)  {
			this.NumberSegmentsPropMatcher = NumberSegmentsPropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteLocationNumberSegments ) {
				GPExecuteLocationNumberSegments c = (GPExecuteLocationNumberSegments)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// The atom's value is handed over directly; success depends only on what the
				// sub-matcher returns.
				r = this.NumberSegmentsPropMatcher.MatchAtom( c.NumberSegments ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteLocationNumberSegments ) {
				GPExecuteLocationNumberSegments c = (GPExecuteLocationNumberSegments)compound;
				// Results come from MultiMatchAtom, consistent with the MatchAtom call in Match.
				foreach (var item0 in this.NumberSegmentsPropMatcher.MultiMatchAtom(c.NumberSegments, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// Produces "(GPExecuteLocationNumberSegments _: ((@`_.NumberSegments` :" plus the
				/// sub-pattern and ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteLocationNumberSegments _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.NumberSegments` :" ); 
			this. NumberSegmentsPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with one required property, SegmentId, matched as an atom by the
	/// constructor-supplied sub-matcher.
	/// </summary>
	public class GPExecuteLocationSegmentMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher	SegmentIdPropMatcher;
				public GPExecuteLocationSegmentMatcher(Zenletia.Common.Tools.Matching.IMatcher SegmentIdPropMatcher)  {
			this.SegmentIdPropMatcher = SegmentIdPropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExecuteLocationSegment ) {
				GPExecuteLocationSegment c = (GPExecuteLocationSegment)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// SegmentId goes to MatchAtom without any presence check.
				r = this.SegmentIdPropMatcher.MatchAtom( c.SegmentId ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExecuteLocationSegment ) {
				GPExecuteLocationSegment c = (GPExecuteLocationSegment)compound;
				// Every atom-level result for SegmentId is yielded in the order the sub-matcher
				// produces it.
				foreach (var item0 in this.SegmentIdPropMatcher.MultiMatchAtom(c.SegmentId, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// Produces "(GPExecuteLocationSegment _: ((@`_.SegmentId` :" plus the sub-pattern
				/// and ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExecuteLocationSegment _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.SegmentId` :" ); 
			this. SegmentIdPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Matcher with one required property, ExecuteOnOption, matched as a compound so the
	/// sub-matcher can inspect its nested structure.
	/// </summary>
	public class GPExternalTableOnOptionMatcher : BaseTypeMatcher {
		Zenletia.Common.Tools.Matching.IMatcher	ExecuteOnOptionPropMatcher;
				public GPExternalTableOnOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExecuteOnOptionPropMatcher)  {
			this.ExecuteOnOptionPropMatcher = ExecuteOnOptionPropMatcher;
		}
				
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPExternalTableOnOption ) {
				GPExternalTableOnOption c = (GPExternalTableOnOption)compound;
				Zenletia.Common.Tools.Matching.IMatchResult r = null;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
				// MatchCompound is used here, unlike the atom properties elsewhere, because
				// ExecuteOnOption is passed as a compound.
				r = this.ExecuteOnOptionPropMatcher.MatchCompound( c.ExecuteOnOption ); 
				if ( !r.Success ) {
					return r; 
				}
				result = result.Combine( r ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPExternalTableOnOption ) {
				GPExternalTableOnOption c = (GPExternalTableOnOption)compound;
				// The sub-matcher's results are passed on directly, starting from currBs.
				foreach (var item0 in this.ExecuteOnOptionPropMatcher.MultiMatchCompound(c.ExecuteOnOption, result, ctxt)) {
				result = item0; 
				yield return result;
				}
			}
		}
				
				/// <summary>
				/// Produces "(GPExternalTableOnOption _: ((@`_.ExecuteOnOption` :" plus the
				/// sub-pattern and ")))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPExternalTableOnOption _" ); 
			builder.Append( ": (" ); 
			builder.Append( "(" ); 
			builder.Append( "@`_.ExecuteOnOption` :" ); 
			this. ExecuteOnOptionPropMatcher.GenerateMatchinePattern( builder); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	/// <summary>
	/// Property-less matcher whose outcome depends only on the node being a GPFormatAsterisk.
	/// </summary>
	public class GPFormatAsteriskMatcher : BaseTypeMatcher {
						
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPFormatAsterisk ) {
				GPFormatAsterisk c = (GPFormatAsterisk)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
				/// <summary>
				/// Yields currBs once for a GPFormatAsterisk; any other type yields nothing.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
			Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
			if (compound is GPFormatAsterisk ) {
				GPFormatAsterisk c = (GPFormatAsterisk)compound;
				yield return result; 
			}
		}
				
				/// <summary>
				/// Writes "(GPFormatAsterisk _)".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append( "(" ); 
			builder.Append( "GPFormatAsterisk _" ); 
			builder.Append( ")" ); 
		} 
		
	} 
	public partial class GPFormatFillMatcher : BaseTypeMatcher {
						
				/// <summary>
				/// Succeeds for a GPFormatFill node with no property checks and returns Fail for
				/// any other node type.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) { 
			Zenletia.Common.Tools.Matching.IMatchResult result;
			if (compound is GPFormatFill ) {
				GPFormatFill c = (GPFormatFill)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult( true ); 
			} else {
				result = Zenletia.Common.Tools.Matching.MatchResult.Fail; 
			}
			return result; 
		}
				
	} 
}
}
