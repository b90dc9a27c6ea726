/*
 * Matchers for Python statement and expression AST nodes, each testing a node's runtime type and
 * then handing its properties to child matchers passed in through the constructor. Match gives one
 * result: it starts from a successful MatchResult, combines in each property's result in order,
 * and returns the first failing child result as soon as one appears. MultiMatchCompound is lazy
 * and threads the caller's current result through the property matchers one after another,
 * yielding one result per surviving combination; an empty sequence means no match. Optional
 * properties go through an OptionMatcher and succeed only when node presence and pattern
 * specification agree. GenerateMatchinePattern writes the matcher tree back out as pattern text,
 * one parenthesised clause per property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;


using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
		
		public partial class PyBreakMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Yields the incoming result once, unchanged, when the node is a PyBreak; for any
			/// other node, including null, the enumerator yields nothing, which is how this
			/// multi-match form reports no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyBreak) 
				{
					var currAstNode = (PyBreak)compound;
					yield return currentResult;
				}
			}
			
			/// <summary>
			/// The node has no constrained properties, so the pattern is just the type name and the
			/// underscore placeholder, giving "(PyBreak _)"; property-bearing matchers below refer
			/// to that placeholder as `_.Prop`.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyBreak _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher with no child matchers: the node type alone decides the outcome.
		/// </summary>
		public class PyContinueMatcher : BaseTypeMatcher
		{public PyContinueMatcher()
			{}
			
			/// <summary>
			/// Success is a fresh MatchResult(true) with nothing combined into it, because there
			/// are no properties to check.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyContinue) 
				{
					var currAstNode = (PyContinue)compound;
					return new MatchResult(true);
				}
				// Reached for any other node type and for null, since the type test is false for
				// null.
				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes currBs through unchanged rather than building a new result, so whatever
			/// earlier matchers put into the running result is kept.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyContinue) 
				{
					var currAstNode = (PyContinue)compound;
					yield return currentResult;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyContinue _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PyDelStat by delegating its Targets property to a single child matcher.
		/// </summary>
		public class PyDelStatMatcher : BaseTypeMatcher
		{
			private IMatcher TargetsPropMatcher;
			public PyDelStatMatcher(IMatcher	TargetsPropMatcher)
			
			{
				this.TargetsPropMatcher = TargetsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyDelStat) 
				{
					var currAstNode = (PyDelStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Targets is matched as a compound subtree through the child's MatchCompound
					// entry point.
					propResult = TargetsPropMatcher.MatchCompound(currAstNode.Targets);
					// Returns the child's failing result itself rather than MatchResult.Fail, so
					// the caller sees the child's own failure value.
					if ( ! propResult.Success)
						return propResult;
					
					// Combining onto the initial MatchResult(true) means the returned result
					// carries what the Targets match contributed.
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Produces one result for every alternative the Targets matcher yields from
			/// currentResult; zero alternatives means no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyDelStat) 
				{
					var currAstNode = (PyDelStat)compound;
					// The running result is passed into the child so the child extends existing
					// state instead of starting fresh.
					foreach(IMatchResult TargetsMatchResult in TargetsPropMatcher.MultiMatchCompound(currAstNode.Targets, currentResult, ctxt))
					{
						currentResult = TargetsMatchResult;
						yield return currentResult;
					}
				}
			}
			
			/// <summary>
			/// With a child that writes X, the output is "(PyDelStat _: ((@`_.Targets` :X)))", the
			/// type clause followed by one property clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyDelStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.Targets` :");
				TargetsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher: succeeds on a PyEmptyStat node and checks nothing else.
		/// </summary>
		public class PyEmptyStatMatcher : BaseTypeMatcher
		{public PyEmptyStatMatcher()
			{}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyEmptyStat) 
				{
					var currAstNode = (PyEmptyStat)compound;
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyEmptyStat) 
				{
					var currAstNode = (PyEmptyStat)compound;
					yield return currentResult;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyEmptyStat _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PyGlobalStat by running a sequence matcher over its list of PyName entries.
		/// </summary>
		public class PyGlobalStatMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyName> NamesPropMatcher;
			public PyGlobalStatMatcher(ISeqMatcher<PyName>	NamesPropMatcher)
			
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyGlobalStat) 
				{
					var currAstNode = (PyGlobalStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// The sequence matcher is started at index 0, so matching begins with the
					// first name in the list.
					propResult = NamesPropMatcher.Match(0, currAstNode.Names);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyGlobalStat) 
				{
					var currAstNode = (PyGlobalStat)compound;
					// The sequence form of MultiMatch may yield several alternatives for one name
					// list; each is returned in the order produced.
					foreach(IMatchResult NamesMatchResult in NamesPropMatcher.MultiMatch(0, currAstNode.Names, currentResult, ctxt))
					{
						currentResult = NamesMatchResult;
						yield return currentResult;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyGlobalStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.Names` :");
				// The sequence matcher writes its own pattern text inside the `_.Names` clause.
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher: succeeds on a PyMigrationNote node, with no property checks.
		/// </summary>
		public class PyMigrationNoteMatcher : BaseTypeMatcher
		{public PyMigrationNoteMatcher()
			{}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyMigrationNote) 
				{
					var currAstNode = (PyMigrationNote)compound;
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyMigrationNote) 
				{
					var currAstNode = (PyMigrationNote)compound;
					yield return currentResult;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyMigrationNote _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same shape as the global-statement matcher, applied to the Names list of a
		/// PyNonLocalStat.
		/// </summary>
		public class PyNonLocalStatMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyName> NamesPropMatcher;
			public PyNonLocalStatMatcher(ISeqMatcher<PyName>	NamesPropMatcher)
			
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyNonLocalStat) 
				{
					var currAstNode = (PyNonLocalStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Starts the name sequence at index 0, as the global matcher does.
					propResult = NamesPropMatcher.Match(0, currAstNode.Names);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyNonLocalStat) 
				{
					var currAstNode = (PyNonLocalStat)compound;
					// Each alternative from the name sequence matcher becomes one result, threaded
					// from currentResult.
					foreach(IMatchResult NamesMatchResult in NamesPropMatcher.MultiMatch(0, currAstNode.Names, currentResult, ctxt))
					{
						currentResult = NamesMatchResult;
						yield return currentResult;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyNonLocalStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher: succeeds on a PyPass node, with no property checks.
		/// </summary>
		public class PyPassMatcher : BaseTypeMatcher
		{public PyPassMatcher()
			{}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyPass) 
				{
					var currAstNode = (PyPass)compound;
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyPass) 
				{
					var currAstNode = (PyPass)compound;
					yield return currentResult;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyPass _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PyReturn whose Value is optional, so matching depends on both the node and the
		/// OptionMatcher.
		/// </summary>
		public class PyReturnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The OptionMatcher carries a Specified flag and, when specified, the Matcher used for
			/// the value.
			/// </summary>
			private OptionMatcher ValuePropMatcher;
			public PyReturnMatcher(OptionMatcher	ValuePropMatcher)
			
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyReturn) 
				{
					var currAstNode = (PyReturn)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Four cases. A value that is present and specified is delegated to the inner
					// matcher. A value that is absent and unspecified succeeds. A present but
					// unspecified value, or an absent but specified one, fails. For example, a
					// bare return checked against a pattern that specifies a value takes the Fail
					// branch.
					if(currAstNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						propResult = ValuePropMatcher.Matcher.MatchCompound(currAstNode.Value.Value);
					}
					else if(!currAstNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						// A mismatch in presence returns Fail directly, before anything is
						// combined.
						return MatchResult.Fail;
					}
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyReturn) 
				{
					var currAstNode = (PyReturn)compound;
					IEnumerable<IMatchResult> ValuepropMatchResult;
					// Multi-match mirrors the same presence table, choosing which sequence of
					// alternatives to walk.
					if(currAstNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						ValuepropMatchResult = ValuePropMatcher.Matcher.MultiMatchCompound(currAstNode.Value.Value, currentResult, ctxt);
					}else if(!currAstNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						// A one-element sequence holding the current result acts as a trivially
						// matched child, so the loop below yields the incoming result exactly
						// once.
						ValuepropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}else
					{
						// A presence mismatch ends the enumerator with no results, which is the
						// multi-match form of failure.
						yield break;
					}
					foreach(IMatchResult ValueMatchResult in ValuepropMatchResult)
					{
						currentResult = ValueMatchResult;
						yield return currentResult;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyReturn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.Value` :");
				// The OptionMatcher writes its own pattern for the Value clause, covering both the
				// specified and unspecified forms.
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PySimpleStat on two properties in order: the SmallStats sequence, then the
		/// optional SemiColon.
		/// </summary>
		public class PySimpleStatMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PySmallStat> SmallStatsPropMatcher;
			private OptionMatcher SemiColonPropMatcher;
			public PySimpleStatMatcher(ISeqMatcher<PySmallStat>	SmallStatsPropMatcher, OptionMatcher SemiColonPropMatcher)
			
			{
				this.SmallStatsPropMatcher = SmallStatsPropMatcher;this.SemiColonPropMatcher = SemiColonPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PySimpleStat) 
				{
					var currAstNode = (PySimpleStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// SmallStats is checked first; if it fails, the SemiColon is never examined.
					propResult = SmallStatsPropMatcher.Match(0, currAstNode.SmallStats);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					// The SemiColon value goes to MatchAtom rather than MatchCompound, so it is
					// matched as an atom, not as a subtree.
					if(currAstNode.SemiColon.HasValue && SemiColonPropMatcher.Specified)
					{
						propResult = SemiColonPropMatcher.Matcher.MatchAtom(currAstNode.SemiColon.Value);
					}
					else if(!currAstNode.SemiColon.HasValue && !SemiColonPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						// Presence disagreement between node and pattern fails the whole statement
						// even if SmallStats matched.
						return MatchResult.Fail;
					}
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PySimpleStat) 
				{
					var currAstNode = (PySimpleStat)compound;
					// Nested enumeration: every SmallStats alternative is extended by the
					// SemiColon matching that starts from it. For example, two SmallStats
					// alternatives that each allow one SemiColon result yield two results in
					// total.
					foreach(IMatchResult SmallStatsMatchResult in SmallStatsPropMatcher.MultiMatch(0, currAstNode.SmallStats, currentResult, ctxt))
					{
						currentResult = SmallStatsMatchResult;
						IEnumerable<IMatchResult> SemiColonpropMatchResult;
						if(currAstNode.SemiColon.HasValue && SemiColonPropMatcher.Specified)
						{
							SemiColonpropMatchResult = SemiColonPropMatcher.Matcher.MultiMatchAtom(currAstNode.SemiColon.Value, currentResult, ctxt);
						}else if(!currAstNode.SemiColon.HasValue && !SemiColonPropMatcher.Specified)
						{
							SemiColonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}else
						{
							// The presence test depends only on the node and the matcher, not on
							// the alternative, so when it fails it does so on the first iteration,
							// before anything is yielded.
							yield break;
						}
						foreach(IMatchResult SemiColonMatchResult in SemiColonpropMatchResult)
						{
							currentResult = SemiColonMatchResult;
							yield return currentResult;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PySimpleStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.SmallStats` :");
				SmallStatsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Property clauses are joined with "&", giving "(PySimpleStat _: ((@`_.SmallStats`
				// :A)&(@`_.SemiColon` :B)))" for child patterns A and B.
				builder.Append("&");
				builder.Append("(");
				builder.Append(@"@`_.SemiColon` :");
				SemiColonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same two-step structure as the simple-statement matcher: a sequence of PyStarExpr
		/// followed by an optional Comma atom.
		/// </summary>
		public class PyStarExprsMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyStarExpr> StarExprsPropMatcher;
			private OptionMatcher CommaPropMatcher;
			public PyStarExprsMatcher(ISeqMatcher<PyStarExpr>	StarExprsPropMatcher, OptionMatcher CommaPropMatcher)
			
			{
				this.StarExprsPropMatcher = StarExprsPropMatcher;this.CommaPropMatcher = CommaPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyStarExprs) 
				{
					var currAstNode = (PyStarExprs)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// The star-expression list is matched from index 0 before the Comma is
					// considered.
					propResult = StarExprsPropMatcher.Match(0, currAstNode.StarExprs);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					// The Comma follows the same present/specified agreement rule as the other
					// optional properties, and is matched as an atom.
					if(currAstNode.Comma.HasValue && CommaPropMatcher.Specified)
					{
						propResult = CommaPropMatcher.Matcher.MatchAtom(currAstNode.Comma.Value);
					}
					else if(!currAstNode.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyStarExprs) 
				{
					var currAstNode = (PyStarExprs)compound;
					// For each StarExprs alternative, the Comma is matched from that alternative's
					// result, so results come out grouped by StarExprs alternative.
					foreach(IMatchResult StarExprsMatchResult in StarExprsPropMatcher.MultiMatch(0, currAstNode.StarExprs, currentResult, ctxt))
					{
						currentResult = StarExprsMatchResult;
						IEnumerable<IMatchResult> CommapropMatchResult;
						if(currAstNode.Comma.HasValue && CommaPropMatcher.Specified)
						{
							CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(currAstNode.Comma.Value, currentResult, ctxt);
						}else if(!currAstNode.Comma.HasValue && !CommaPropMatcher.Specified)
						{
							CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}else
						{
							// Ends the whole enumeration; since the condition does not vary
							// between alternatives, it fires before any result is produced.
							yield break;
						}
						foreach(IMatchResult CommaMatchResult in CommapropMatchResult)
						{
							currentResult = CommaMatchResult;
							yield return currentResult;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyStarExprs _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.StarExprs` :");
				StarExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Joins the StarExprs and Comma property clauses with "&", in the same order they
				// are matched.
				builder.Append("&");
				builder.Append("(");
				builder.Append(@"@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher: succeeds on a PyUnsupportedStat node, with no property checks.
		/// </summary>
		public class PyUnsupportedStatMatcher : BaseTypeMatcher
		{public PyUnsupportedStatMatcher()
			{}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyUnsupportedStat) 
				{
					var currAstNode = (PyUnsupportedStat)compound;
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyUnsupportedStat) 
				{
					var currAstNode = (PyUnsupportedStat)compound;
					yield return currentResult;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyUnsupportedStat _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a PyYieldStat by delegating its YieldExpr property to one child matcher.
		/// </summary>
		public class PyYieldStatMatcher : BaseTypeMatcher
		{
			private IMatcher YieldExprPropMatcher;
			public PyYieldStatMatcher(IMatcher	YieldExprPropMatcher)
			
			{
				this.YieldExprPropMatcher = YieldExprPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyYieldStat) 
				{
					var currAstNode = (PyYieldStat)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// YieldExpr is matched as a compound subtree; the child's failing result is
					// returned unchanged.
					propResult = YieldExprPropMatcher.MatchCompound(currAstNode.YieldExpr);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyYieldStat) 
				{
					var currAstNode = (PyYieldStat)compound;
					// Each alternative from the YieldExpr matcher, started from currentResult, is
					// yielded in turn.
					foreach(IMatchResult YieldExprMatchResult in YieldExprPropMatcher.MultiMatchCompound(currAstNode.YieldExpr, currentResult, ctxt))
					{
						currentResult = YieldExprMatchResult;
						yield return currentResult;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("("); 
				builder.Append(@"PyYieldStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append(@"@`_.YieldExpr` :");
				YieldExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class PyFromExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Single child matcher applied to the Expr property of a PyFromExpr node.
			/// </summary>
			private IMatcher ExprPropMatcher;
			public PyFromExprMatcher(IMatcher	ExprPropMatcher)
			
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if ( compound is PyFromExpr) 
				{
					var currAstNode = (PyFromExpr)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Matches Expr as a compound subtree and returns the child's own result on
					// failure.
					propResult = ExprPropMatcher.MatchCompound(currAstNode.Expr);
					if ( ! propResult.Success)
						return propResult;
					
					result = result.Combine(propResult);
					
					return result;
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if ( compound is PyFromExpr) 
				{
					var currAstNode = (PyFromExpr)compound;
					// Threads currentResult into the Expr matcher and yields every alternative it
					// produces.
					foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(currAstNode.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						yield return currentResult;
					}
				}
			}
		}
	}
}
