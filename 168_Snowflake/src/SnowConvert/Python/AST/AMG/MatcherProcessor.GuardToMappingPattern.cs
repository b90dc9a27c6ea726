/*
 * Matchers for the Python pattern-matching syntax tree nodes (grouped, guard, items,
 * key-attribute, key-value, keyword, literal-or-string and mapping patterns), each built with one
 * sub-matcher per child property of its node type. A single-result Match checks the node's runtime
 * type, then runs each child's sub-matcher in declaration order, returning the first failing
 * partial result unchanged and otherwise combining every success into one result.
 * MultiMatchCompound is a lazy iterator that threads the incoming binding state through nested
 * loops over the child matchers, so every yielded state reflects one consistent choice for all
 * children. GenerateMatchinePattern writes a textual form of the same pattern by wrapping each
 * child matcher's own text in a property selector.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		#region Class ChoiceMatchers
				

public partial class PyGroupPatternMatcher : BaseTypeMatcher
{

/// <summary>
/// Yields nothing when the compound is not a PyGroupPattern; otherwise each binding state produced
/// for the Pattern child is passed straight through, so this matcher adds no constraint beyond the
/// node type.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			// cBs starts as the caller's state and is overwritten with each child state before it
			// is yielded, so the caller sees the child's bindings.
			var cBs = currBs; 
			if(compound is PyGroupPattern)
			{
				var typedTarget = (PyGroupPattern)compound;
				foreach (var cBs1 in PatternPropMatcher.MultiMatchCompound(typedTarget.Pattern, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
			}
}

/// <summary>
/// Writes "(PyGroupPattern _: ((@`_.Pattern` :" followed by the child matcher's text and then
/// ")))". The opening "(" pairs with the final ")" and ": (" pairs with the one before it, so the
/// parentheses stay balanced as long as the child's own text is balanced.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyGroupPattern _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.Pattern` :");
							
							PatternPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyGuard node only through its NamedExpr child.
/// </summary>
public class PyGuardMatcher : BaseTypeMatcher
{
	public PyGuardMatcher(IMatcher NamedExprPropMatcher)
	{
		this.NamedExprPropMatcher = NamedExprPropMatcher;
	}
    
	private IMatcher NamedExprPropMatcher;

		/// <summary>
		/// Any other node type gives MatchResult.Fail. When the NamedExpr sub-matcher fails, its
		/// own result is returned rather than MatchResult.Fail.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyGuard)
			{
				IMatchResult partialResult;
				var typedTarget = (PyGuard) compound;
				// Starts from a successful empty result so that Combine can add each child's
				// result in turn.
				var result = new MatchResult(true);
				
					
					partialResult = NamedExprPropMatcher.MatchCompound(typedTarget.NamedExpr);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
/// <summary>
/// The single child makes this a plain pass-through of the NamedExpr matcher's states; a
/// non-PyGuard node yields an empty sequence.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyGuard)
			{
				var typedTarget = (PyGuard)compound;
				foreach (var cBs1 in NamedExprPropMatcher.MultiMatchCompound(typedTarget.NamedExpr, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
			}
}

/// <summary>
/// Same wrapper shape as the other single-property matchers, with the property selector naming
/// NamedExpr.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyGuard _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.NamedExpr` :");
							
							NamedExprPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyItemsPattern by running a sequence matcher over its whole KeyValuePatterns list.
/// </summary>
public class PyItemsPatternMatcher : BaseTypeMatcher
{
	public PyItemsPatternMatcher(ISeqMatcher<PyKeyValuePattern> KeyValuePatternsPropMatcher)
	{
		this.KeyValuePatternsPropMatcher = KeyValuePatternsPropMatcher;
	}
    
	private ISeqMatcher<PyKeyValuePattern> KeyValuePatternsPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyItemsPattern)
			{
				IMatchResult partialResult;
				var typedTarget = (PyItemsPattern) compound;
				var result = new MatchResult(true);
				
					
					// Index 0 makes the sequence matcher start at the first key-value pattern, so
					// the list is matched from its beginning.
					partialResult = KeyValuePatternsPropMatcher.Match(0, typedTarget.KeyValuePatterns);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyItemsPattern)
			{
				var typedTarget = (PyItemsPattern)compound;
				// The sequence matcher receives the current binding state and may yield several
				// states, one for each way the list can be matched, and each is yielded in turn.
				foreach (var cBs1 in KeyValuePatternsPropMatcher.MultiMatch(0, typedTarget.KeyValuePatterns, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyItemsPattern _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.KeyValuePatterns` :");
							
							// The sequence matcher writes its own text for the list inside the
							// KeyValuePatterns selector.
							KeyValuePatternsPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyKeyAttrPattern by its Attr child only.
/// </summary>
public class PyKeyAttrPatternMatcher : BaseTypeMatcher
{
	public PyKeyAttrPatternMatcher(IMatcher AttrPropMatcher)
	{
		this.AttrPropMatcher = AttrPropMatcher;
	}
    
	private IMatcher AttrPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyKeyAttrPattern)
			{
				IMatchResult partialResult;
				var typedTarget = (PyKeyAttrPattern) compound;
				var result = new MatchResult(true);
				
					
					// Attr is a compound child, so it goes through MatchCompound rather than
					// MatchAtom.
					partialResult = AttrPropMatcher.MatchCompound(typedTarget.Attr);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyKeyAttrPattern)
			{
				var typedTarget = (PyKeyAttrPattern)compound;
				foreach (var cBs1 in AttrPropMatcher.MultiMatchCompound(typedTarget.Attr, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyKeyAttrPattern _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.Attr` :");
							
							AttrPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyKeyValuePattern on two children, KeyPattern first and then Pattern. Match stops at
/// the first failure, so Pattern is never tried when the key fails.
/// </summary>
public class PyKeyValuePatternMatcher : BaseTypeMatcher
{
	public PyKeyValuePatternMatcher(IMatcher KeyPatternPropMatcher, IMatcher PatternPropMatcher)
	{
		this.KeyPatternPropMatcher = KeyPatternPropMatcher;
		this.PatternPropMatcher = PatternPropMatcher;
	}
    
	private IMatcher KeyPatternPropMatcher;
	private IMatcher PatternPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyKeyValuePattern)
			{
				IMatchResult partialResult;
				var typedTarget = (PyKeyValuePattern) compound;
				var result = new MatchResult(true);
				
					
					partialResult = KeyPatternPropMatcher.MatchCompound(typedTarget.KeyPattern);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
					
					// Both results are combined into one, so the bindings from the key and from
					// the pattern end up together.
					partialResult = PatternPropMatcher.MatchCompound(typedTarget.Pattern);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyKeyValuePattern)
			{
				var typedTarget = (PyKeyValuePattern)compound;
				// The nested loops give a backtracking search: each state from the KeyPattern
				// matcher seeds a fresh run of the Pattern matcher. For example, 2 key states with
				// 3 pattern states each give 6 yielded states, and a key state for which the
				// pattern matcher yields nothing contributes none.
				foreach (var cBs1 in KeyPatternPropMatcher.MultiMatchCompound(typedTarget.KeyPattern, cBs, ctxt))
				{
					cBs = cBs1;
				// Passing cBs here, not currBs, makes the Pattern match see the bindings already
				// made for the key.
				foreach (var cBs2 in PatternPropMatcher.MultiMatchCompound(typedTarget.Pattern, cBs, ctxt))
				{
					cBs = cBs2;
					yield return cBs;
				}
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyKeyValuePattern _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.KeyPattern` :");
							
							KeyPatternPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						// "&" joins the two property sub-patterns, so the generated text requires
						// both parts of the node to match.
						builder.Append("&");
						
						builder.Append("(");
						builder.Append("@`_.Pattern` :");
							
							PatternPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyKeywordPattern by its Name and Pattern children; Name is an atom, so it uses the
/// atom entry points.
/// </summary>
public class PyKeywordPatternMatcher : BaseTypeMatcher
{
	public PyKeywordPatternMatcher(IMatcher NamePropMatcher, IMatcher PatternPropMatcher)
	{
		this.NamePropMatcher = NamePropMatcher;
		this.PatternPropMatcher = PatternPropMatcher;
	}
    
	private IMatcher NamePropMatcher;
	private IMatcher PatternPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyKeywordPattern)
			{
				IMatchResult partialResult;
				var typedTarget = (PyKeywordPattern) compound;
				var result = new MatchResult(true);
				
					
					// An atom such as a name token goes through MatchAtom; the compound Pattern
					// child goes through MatchCompound after it.
					partialResult = NamePropMatcher.MatchAtom(typedTarget.Name);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
					
					partialResult = PatternPropMatcher.MatchCompound(typedTarget.Pattern);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyKeywordPattern)
			{
				var typedTarget = (PyKeywordPattern)compound;
				// The Name states come from MultiMatchAtom and each one seeds a run of the
				// compound Pattern matcher, following the same nesting as the key-value matcher.
				foreach (var cBs1 in NamePropMatcher.MultiMatchAtom(typedTarget.Name, cBs, ctxt))
				{
					cBs = cBs1;
				foreach (var cBs2 in PatternPropMatcher.MultiMatchCompound(typedTarget.Pattern, cBs, ctxt))
				{
					cBs = cBs2;
					yield return cBs;
				}
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyKeywordPattern _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.Name` :");
							
							NamePropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append("&");
						
						builder.Append("(");
						builder.Append("@`_.Pattern` :");
							
							PatternPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyKeywordPatterns node: a leading Pattern child, then a list of following keyword
/// patterns checked by a sequence matcher.
/// </summary>
public class PyKeywordPatternsMatcher : BaseTypeMatcher
{
	public PyKeywordPatternsMatcher(IMatcher PatternPropMatcher, ISeqMatcher<PyKeywordPattern> CommaKeywordPatternsPropMatcher)
	{
		this.PatternPropMatcher = PatternPropMatcher;
		this.CommaKeywordPatternsPropMatcher = CommaKeywordPatternsPropMatcher;
	}
    
	private IMatcher PatternPropMatcher;
	private ISeqMatcher<PyKeywordPattern> CommaKeywordPatternsPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyKeywordPatterns)
			{
				IMatchResult partialResult;
				var typedTarget = (PyKeywordPatterns) compound;
				var result = new MatchResult(true);
				
					
					partialResult = PatternPropMatcher.MatchCompound(typedTarget.Pattern);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
					
					// The sequence is checked only after the leading Pattern succeeds, and it
					// starts from its first element.
					partialResult = CommaKeywordPatternsPropMatcher.Match(0, typedTarget.CommaKeywordPatterns);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyKeywordPatterns)
			{
				var typedTarget = (PyKeywordPatterns)compound;
				foreach (var cBs1 in PatternPropMatcher.MultiMatchCompound(typedTarget.Pattern, cBs, ctxt))
				{
					cBs = cBs1;
				// Each state from the leading Pattern is extended by every way the keyword-pattern
				// list can match from index 0.
				foreach (var cBs2 in CommaKeywordPatternsPropMatcher.MultiMatch(0, typedTarget.CommaKeywordPatterns, cBs, ctxt))
				{
					cBs = cBs2;
					yield return cBs;
				}
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyKeywordPatterns _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.Pattern` :");
							
							PatternPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append("&");
						
						builder.Append("(");
						builder.Append("@`_.CommaKeywordPatterns` :");
							
							CommaKeywordPatternsPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Matches a PyKPLiteralPatternOrStr by passing its single LiteralPatternOrStr child to one
/// sub-matcher.
/// </summary>
public class PyKPLiteralPatternOrStrMatcher : BaseTypeMatcher
{
	public PyKPLiteralPatternOrStrMatcher(IMatcher LiteralPatternOrStrPropMatcher)
	{
		this.LiteralPatternOrStrPropMatcher = LiteralPatternOrStrPropMatcher;
	}
    
	private IMatcher LiteralPatternOrStrPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyKPLiteralPatternOrStr)
			{
				IMatchResult partialResult;
				var typedTarget = (PyKPLiteralPatternOrStr) compound;
				var result = new MatchResult(true);
				
					
					partialResult = LiteralPatternOrStrPropMatcher.MatchCompound(typedTarget.LiteralPatternOrStr);
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyKPLiteralPatternOrStr)
			{
				var typedTarget = (PyKPLiteralPatternOrStr)compound;
				foreach (var cBs1 in LiteralPatternOrStrPropMatcher.MultiMatchCompound(typedTarget.LiteralPatternOrStr, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyKPLiteralPatternOrStr _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.LiteralPatternOrStr` :");
							
							LiteralPatternOrStrPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

/// <summary>
/// Literal holds one of two alternatives, marked by its Kind. The ChoiceMatcher carries the Kind it
/// expects and one matcher for that alternative.
/// </summary>
public class PyLiteralPatternOrStrMatcher : BaseTypeMatcher
{
	public PyLiteralPatternOrStrMatcher(ChoiceMatcher LiteralPropMatcher)
	{
		this.LiteralPropMatcher = LiteralPropMatcher;
	}
    
	private ChoiceMatcher LiteralPropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyLiteralPatternOrStr)
			{
				IMatchResult partialResult;
				var typedTarget = (PyLiteralPatternOrStr) compound;
				var result = new MatchResult(true);
					// A node whose alternative differs from the matcher's Kind fails at once,
					// before any sub-matcher runs.
					if(typedTarget.Literal.Kind == LiteralPropMatcher.Kind)
					{
					// Value1 is handled as an atom and Value2 as a compound, so the same Matcher
					// is called through whichever entry point fits the stored alternative.
					if(typedTarget.Literal.Kind == ChoiceKind.Value1)
					{
						partialResult = LiteralPropMatcher.Matcher.MatchAtom(typedTarget.Literal.Value1);
					}
					else if(typedTarget.Literal.Kind == ChoiceKind.Value2)
					{
						partialResult = LiteralPropMatcher.Matcher.MatchCompound(typedTarget.Literal.Value2);
					}
					else
					{
						// A Kind that agrees with the matcher but is neither Value1 nor Value2 has
						// no value to test and fails.
						partialResult= MatchResult.Fail;
					}
					}
					else
					{
						partialResult=MatchResult.Fail;
					}
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				return result;
			}
			return MatchResult.Fail;
		}
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
			var cBs = currBs; 
			if(compound is PyLiteralPatternOrStr)
			{
				var typedTarget = (PyLiteralPatternOrStr)compound;
				// In the multi-match form a Kind mismatch yields no states instead of a failure
				// result; only the branch for the stored alternative runs.
				if(typedTarget.Literal.Kind == LiteralPropMatcher.Kind)
				{
				if(typedTarget.Literal.Kind == ChoiceKind.Value1)
				{
				foreach (var cBs1 in LiteralPropMatcher.Matcher.MultiMatchAtom(typedTarget.Literal.Value1, cBs, ctxt))
				{
					cBs = cBs1;
					yield return cBs;
				}
				}
				else if(typedTarget.Literal.Kind == ChoiceKind.Value2)
				{
				foreach (var cBs2 in LiteralPropMatcher.Matcher.MultiMatchCompound(typedTarget.Literal.Value2, cBs, ctxt))
				{
					cBs = cBs2;
					yield return cBs;
				}
				}
				}
			}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
			
						builder.Append("(");
						builder.Append("PyLiteralPatternOrStr _");
						builder.Append(": (");
						
						builder.Append("(");
						builder.Append("@`_.Literal` :");
							
							// The ChoiceMatcher writes its own text for the chosen alternative
							// inside the Literal selector.
							LiteralPropMatcher.GenerateMatchinePattern(builder);
						
						builder.Append(")");
						
						builder.Append(")");
						builder.Append(")");
}
}
		

public partial class PyMappingPatternMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Each of the four parts of a PyMappingPattern is optional on the node and is matched through
	/// an OptionMatcher whose Specified flag tells whether the pattern expects that part.
	/// </summary>
	public PyMappingPatternMatcher(OptionMatcher ItemsPatternPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher DoubleStarPatternPropMatcher, OptionMatcher Comma2PropMatcher)
	{
		this.ItemsPatternPropMatcher = ItemsPatternPropMatcher;
		this.CommaPropMatcher = CommaPropMatcher;
		this.DoubleStarPatternPropMatcher = DoubleStarPatternPropMatcher;
		this.Comma2PropMatcher = Comma2PropMatcher;
	}
    
	private OptionMatcher ItemsPatternPropMatcher;
	private OptionMatcher CommaPropMatcher;
	private OptionMatcher DoubleStarPatternPropMatcher;
	private OptionMatcher Comma2PropMatcher;

		public override IMatchResult Match(ICompound compound)
		{
			
			if(compound is PyMappingPattern)
			{
				IMatchResult partialResult;
				var typedTarget = (PyMappingPattern) compound;
				var result = new MatchResult(true);
				
					// Presence must agree on both sides: a present part with a specified matcher
					// is delegated, an absent part with an unspecified matcher succeeds, and a
					// mismatch fails. For example, a node that has an ItemsPattern checked against
					// a matcher with Specified false returns MatchResult.Fail before the Comma is
					// looked at.
					if(typedTarget.ItemsPattern.HasValue && ItemsPatternPropMatcher.Specified)
					{
						partialResult = ItemsPatternPropMatcher.Matcher.MatchCompound(typedTarget.ItemsPattern.Value);
					}
					else if(!typedTarget.ItemsPattern.HasValue && ! ItemsPatternPropMatcher.Specified)
					{
						partialResult = new MatchResult(true) ; 
					}
					else
					{
						partialResult= MatchResult.Fail;
					}
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
					// Comma is an atom, so a present comma is checked through MatchAtom; the same
					// presence rule applies.
					if(typedTarget.Comma.HasValue && CommaPropMatcher.Specified)
					{
						partialResult = CommaPropMatcher.Matcher.MatchAtom(typedTarget.Comma.Value);
					}
					else if(!typedTarget.Comma.HasValue && ! CommaPropMatcher.Specified)
					{
						partialResult = new MatchResult(true) ; 
					}
					else
					{
						partialResult= MatchResult.Fail;
					}
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
					// DoubleStarPattern is a compound child and follows the same presence rule,
					// checked only after ItemsPattern and Comma have succeeded.
					if(typedTarget.DoubleStarPattern.HasValue && DoubleStarPatternPropMatcher.Specified)
					{
						partialResult = DoubleStarPatternPropMatcher.Matcher.MatchCompound(typedTarget.DoubleStarPattern.Value);
					}
					else if(!typedTarget.DoubleStarPattern.HasValue && ! DoubleStarPatternPropMatcher.Specified)
					{
						partialResult = new MatchResult(true) ; 
					}
					else
					{
						partialResult= MatchResult.Fail;
					}
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
					// Comma2 is the last optional atom, and a presence mismatch here still fails
					// the whole match even when every earlier part succeeded.
					if(typedTarget.Comma2.HasValue && Comma2PropMatcher.Specified)
					{
						partialResult = Comma2PropMatcher.Matcher.MatchAtom(typedTarget.Comma2.Value);
					}
					else if(!typedTarget.Comma2.HasValue && ! Comma2PropMatcher.Specified)
					{
						partialResult = new MatchResult(true) ; 
					}
					else
					{
						partialResult= MatchResult.Fail;
					}
					if(!partialResult.Success) {
						return partialResult;
					}
					result = result.Combine(partialResult);
				
				
				// Reached only when all four parts passed, so the result combines the partial
				// results of every present and specified part.
				return result;
			}
			return MatchResult.Fail;
		}
}
			#endregion
	}
}
