/*
 * Matchers that test whether a node of the T-SQL syntax tree has one concrete type and whether its
 * properties satisfy sub-matchers held in fields, most of them set by the constructor. Match gives
 * a single result: it checks each property in a fixed order, folds every success into the result
 * with Combine and returns the first failing sub-result as soon as it appears. MultiMatchCompound
 * lazily lists every way the node can match. It nests one loop per property and passes the binding
 * produced by each property on to the next, so later properties extend what earlier ones bound.
 * GenerateMatchinePattern appends a text form of the type and its property patterns to a
 * StringBuilder. Optional properties go through an OptionMatcher and match only when the node has
 * a value exactly when the option is specified.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast.AMG{	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor{		
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlSetOptionSpecWithTermination class.
		/// </summary>
		public partial class TSqlSetOptionSpecWithTerminationMatcher : BaseTypeMatcher
		{				
			/// <summary>
			/// Checks OptionSpecs first and WithTermination second, so the termination is only
			/// examined once the option specs have matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				// `is` is false for null as well as for any other node type, so both fall through
				// to MatchResult.Fail.
				if (compound is TSqlSetOptionSpecWithTermination)
				{
					IMatchResult subres;
					var typedComp = (TSqlSetOptionSpecWithTermination) compound;												
					// Starts from an empty success so that Combine can gather the bindings of each
					// property in turn.
					result = new MatchResult(true);					
					// The 0 is passed unchanged to the OptionSpecs matcher; nothing in this method
					// reads it.
					subres = this.OptionSpecsPropMatcher.Match(0, typedComp.OptionSpecs);
					// Returns the failing sub-result itself, which discards whatever result had
					// gathered so far.
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					// Presence must agree. A value with a specified matcher is delegated, no value
					// with no matcher is a plain success, and either mismatch fails. For example,
					// a node without WithTermination against a pattern that specifies one gets
					// MatchResult.Fail.
					if(typedComp.WithTermination.HasValue && this.WithTerminationPropMatcher.Specified)
					{
						// WithTermination is nullable, so .Value unwraps it before the inner
						// matcher sees it.
						subres = this.WithTerminationPropMatcher.Matcher.MatchCompound(typedComp.WithTermination.Value);
					}
					else if(!typedComp.WithTermination.HasValue && !this.WithTerminationPropMatcher.Specified)
					{
						subres = new MatchResult(true);
					}
					else
					{
						subres = MatchResult.Fail;
					}
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Runs as an iterator, so nothing is evaluated until the caller enumerates it. A node
			/// of the wrong type yields an empty sequence rather than a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlSetOptionSpecWithTermination)
				{
					var typedComp = (TSqlSetOptionSpecWithTermination) compound;
					// Each binding that OptionSpecs can produce becomes the starting point for
					// matching WithTermination.
					foreach (var subres0 in this.OptionSpecsPropMatcher.MultiMatch(0, typedComp.OptionSpecs, currSearch, ctxt)) {
						// currSearch is overwritten with the current OptionSpecs binding so the
						// termination step extends it rather than the original currBs.
						currSearch = subres0; IEnumerable<IMatchResult> subres1;
						if(typedComp.WithTermination.HasValue && this.WithTerminationPropMatcher.Specified)
						{
							subres1 = this.WithTerminationPropMatcher.Matcher.MultiMatchCompound(typedComp.WithTermination.Value, currSearch, ctxt);
						}
						else if(!typedComp.WithTermination.HasValue && !this.WithTerminationPropMatcher.Specified)
						{
							// With no value and no matcher, the binding passes through unchanged
							// as a one-element sequence.
							subres1 = MatchResult.SingleElementSequence(currSearch);
						}
						else
						{
							// The presence mismatch depends only on the node and this matcher, not
							// on subres0, so every later OptionSpecs alternative would fail the
							// same way. break therefore ends the whole enumeration with nothing
							// more yielded.
							break;
						}
						// Yields every WithTermination extension of the current OptionSpecs
						// binding before the outer loop moves to its next alternative.
						foreach (var subres2 in subres1) {
							currSearch = subres2;								
							yield return currSearch;
						}
					}
				}
			}
			
			/// <summary>
			/// Writes "(TSqlSetOptionSpecWithTermination _: ((@`_.OptionSpecs`
			/// :A)&amp;(@`_.WithTermination` :B)))", where A and B are whatever the two property
			/// matchers append at their positions.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlSetOptionSpecWithTermination _");builder.Append(": (");builder.Append("(");builder.Append("@`_.OptionSpecs` :");OptionSpecsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.WithTermination` :");WithTerminationPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlWithTermination class.
		/// </summary>
		public class TSqlWithTerminationMatcher : BaseTypeMatcher
		{				
		/// <summary>
		/// The sub-matcher that Match and MultiMatchCompound apply to the Termination property.
		/// </summary>
		private IMatcher TerminationPropMatcher;				
			public TSqlWithTerminationMatcher(IMatcher TerminationPropMatcher)
			{
				this.TerminationPropMatcher = TerminationPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlWithTermination)
				{
					IMatchResult subres;
					var typedComp = (TSqlWithTermination) compound;												
					result = new MatchResult(true);					
					// Termination is the only property, so the outcome of this single sub-match
					// decides the whole match.
					subres = this.TerminationPropMatcher.MatchCompound(typedComp.Termination);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlWithTermination)
				{
					var typedComp = (TSqlWithTermination) compound;
					// Yields one result for each binding the Termination matcher produces, each
					// built on currBs.
					foreach (var subres0 in this.TerminationPropMatcher.MultiMatchCompound(typedComp.Termination, currSearch, ctxt)) {
						currSearch = subres0; 
						yield return currSearch;
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlWithTermination _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Termination` :");TerminationPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlAddDropCredential class.
		/// </summary>
		public class TSqlAddDropCredentialMatcher : BaseTypeMatcher
		{				
		/// <summary>
		/// Applied with MatchAtom and MultiMatchAtom because Keyword is matched as an atom, not as
		/// a compound.
		/// </summary>
		private IMatcher KeywordPropMatcher;
		private IMatcher CredentialNamePropMatcher;				
			public TSqlAddDropCredentialMatcher(IMatcher KeywordPropMatcher,IMatcher CredentialNamePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.CredentialNamePropMatcher = CredentialNamePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlAddDropCredential)
				{
					IMatchResult subres;
					var typedComp = (TSqlAddDropCredential) compound;												
					result = new MatchResult(true);					
					// Keyword goes through the atom path and CredentialName through the compound
					// path. A Keyword failure returns before CredentialName is looked at.
					subres = this.KeywordPropMatcher.MatchAtom(typedComp.Keyword);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					subres = this.CredentialNamePropMatcher.MatchCompound(typedComp.CredentialName);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlAddDropCredential)
				{
					var typedComp = (TSqlAddDropCredential) compound;
					// The loops form a cross product in Keyword-major order. For example, if
					// Keyword gives 2 bindings and CredentialName gives 3 for each, six results
					// are yielded: all three for the first keyword binding, then all three for the
					// second.
					foreach (var subres0 in this.KeywordPropMatcher.MultiMatchAtom(typedComp.Keyword, currSearch, ctxt)) {
						currSearch = subres0; 
						foreach (var subres1 in this.CredentialNamePropMatcher.MultiMatchCompound(typedComp.CredentialName, currSearch, ctxt)) {
							currSearch = subres1; 
							yield return currSearch;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Joins the two property patterns with "&" inside the type header, following the
				// same layout as the other two-property matchers.
				builder.Append("(");builder.Append("TSqlAddDropCredential _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.CredentialName` :");CredentialNamePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlAlterLoginStatement class.
		/// </summary>
		public class TSqlAlterLoginStatementMatcher : BaseTypeMatcher
		{				
		private IMatcher LoginNamePropMatcher;
		private IMatcher BodyPropMatcher;				
			public TSqlAlterLoginStatementMatcher(IMatcher LoginNamePropMatcher,IMatcher BodyPropMatcher)
			{
				this.LoginNamePropMatcher = LoginNamePropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlAlterLoginStatement)
				{
					IMatchResult subres;
					var typedComp = (TSqlAlterLoginStatement) compound;												
					result = new MatchResult(true);					
					// LoginName is checked before Body, so Body is never matched when LoginName
					// fails.
					subres = this.LoginNamePropMatcher.MatchCompound(typedComp.LoginName);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					subres = this.BodyPropMatcher.MatchCompound(typedComp.Body);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlAlterLoginStatement)
				{
					var typedComp = (TSqlAlterLoginStatement) compound;
					// Each Body binding is built on the LoginName binding held in currSearch, so
					// names bound in LoginName stay visible when Body is matched.
					foreach (var subres0 in this.LoginNamePropMatcher.MultiMatchCompound(typedComp.LoginName, currSearch, ctxt)) {
						currSearch = subres0; 
						foreach (var subres1 in this.BodyPropMatcher.MultiMatchCompound(typedComp.Body, currSearch, ctxt)) {
							currSearch = subres1; 
							yield return currSearch;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlAlterLoginStatement _");builder.Append(": (");builder.Append("(");builder.Append("@`_.LoginName` :");LoginNamePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Body` :");BodyPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlCheckOnOff class.
		/// </summary>
		public class TSqlCheckOnOffMatcher : BaseTypeMatcher
		{				
		private IMatcher KeywordPropMatcher;
		private IMatcher OnOffKeywordPropMatcher;				
			public TSqlCheckOnOffMatcher(IMatcher KeywordPropMatcher,IMatcher OnOffKeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.OnOffKeywordPropMatcher = OnOffKeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlCheckOnOff)
				{
					IMatchResult subres;
					var typedComp = (TSqlCheckOnOff) compound;												
					result = new MatchResult(true);					
					// Both properties of TSqlCheckOnOff are atoms, so both go through MatchAtom.
					subres = this.KeywordPropMatcher.MatchAtom(typedComp.Keyword);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					subres = this.OnOffKeywordPropMatcher.MatchAtom(typedComp.OnOffKeyword);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlCheckOnOff)
				{
					var typedComp = (TSqlCheckOnOff) compound;
					// Same nesting as the other two-property matchers, but with MultiMatchAtom on
					// both levels.
					foreach (var subres0 in this.KeywordPropMatcher.MultiMatchAtom(typedComp.Keyword, currSearch, ctxt)) {
						currSearch = subres0; 
						foreach (var subres1 in this.OnOffKeywordPropMatcher.MultiMatchAtom(typedComp.OnOffKeyword, currSearch, ctxt)) {
							currSearch = subres1; 
							yield return currSearch;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlCheckOnOff _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.OnOffKeyword` :");OnOffKeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlNoCredential class.
		/// </summary>
		public class TSqlNoCredentialMatcher : BaseTypeMatcher
		{							
			/// <summary>
			/// Takes no sub-matchers, so a match depends on the node type alone.
			/// </summary>
			public TSqlNoCredentialMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				// Only the type test can fail here. typedComp is cast but no property of it is
				// read.
				if (compound is TSqlNoCredential)
				{					
					var typedComp = (TSqlNoCredential) compound;												
					result = new MatchResult(true);					
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlNoCredential)
				{
					var typedComp = (TSqlNoCredential) compound;
					// On a type hit, yields exactly one result, the incoming binding unchanged. On
					// a miss, yields an empty sequence.
					yield return currSearch;
				}
				else
				{
					yield break;
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// With no properties, the pattern is just "(TSqlNoCredential _)" and has no ":
				// (...)" part.
				builder.Append("(");builder.Append("TSqlNoCredential _");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlOldPassword class.
		/// </summary>
		public class TSqlOldPasswordMatcher : BaseTypeMatcher
		{				
		private IMatcher ValuePropMatcher;				
			public TSqlOldPasswordMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlOldPassword)
				{
					IMatchResult subres;
					var typedComp = (TSqlOldPassword) compound;												
					result = new MatchResult(true);					
					// The Value compound is the only property, so its result, success or failure,
					// decides the match.
					subres = this.ValuePropMatcher.MatchCompound(typedComp.Value);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlOldPassword)
				{
					var typedComp = (TSqlOldPassword) compound;
					// Passes each Value binding straight through as a result of this matcher.
					foreach (var subres0 in this.ValuePropMatcher.MultiMatchCompound(typedComp.Value, currSearch, ctxt)) {
						currSearch = subres0; 
						yield return currSearch;
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlOldPassword _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Value` :");ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlPasswordOption class.
		/// </summary>
		public class TSqlPasswordOptionMatcher : BaseTypeMatcher
		{				
		/// <summary>
		/// Applied to FirstOption as an atom. It is a plain IMatcher because FirstOption is not
		/// nullable in the way SecondOption is.
		/// </summary>
		private IMatcher FirstOptionPropMatcher;
		/// <summary>
		/// An OptionMatcher because SecondOption is nullable. Specified says whether the pattern
		/// expects a value, and Matcher is used only when it does.
		/// </summary>
		private OptionMatcher SecondOptionPropMatcher;				
			public TSqlPasswordOptionMatcher(IMatcher FirstOptionPropMatcher,OptionMatcher SecondOptionPropMatcher)
			{
				this.FirstOptionPropMatcher = FirstOptionPropMatcher;
				this.SecondOptionPropMatcher = SecondOptionPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlPasswordOption)
				{
					IMatchResult subres;
					var typedComp = (TSqlPasswordOption) compound;												
					result = new MatchResult(true);					
					// A FirstOption failure returns before the optional SecondOption is
					// considered.
					subres = this.FirstOptionPropMatcher.MatchAtom(typedComp.FirstOption);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					// Same presence table as WithTermination above, but the inner match uses
					// MatchAtom because SecondOption is an atom.
					if(typedComp.SecondOption.HasValue && this.SecondOptionPropMatcher.Specified)
					{
						subres = this.SecondOptionPropMatcher.Matcher.MatchAtom(typedComp.SecondOption.Value);
					}
					else if(!typedComp.SecondOption.HasValue && !this.SecondOptionPropMatcher.Specified)
					{
						subres = new MatchResult(true);
					}
					else
					{
						subres = MatchResult.Fail;
					}
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlPasswordOption)
				{
					var typedComp = (TSqlPasswordOption) compound;
					// Each FirstOption binding seeds the SecondOption step, mirroring the
					// option-spec and termination nesting above.
					foreach (var subres0 in this.FirstOptionPropMatcher.MultiMatchAtom(typedComp.FirstOption, currSearch, ctxt)) {
						currSearch = subres0; IEnumerable<IMatchResult> subres1;
						if(typedComp.SecondOption.HasValue && this.SecondOptionPropMatcher.Specified)
						{
							subres1 = this.SecondOptionPropMatcher.Matcher.MultiMatchAtom(typedComp.SecondOption.Value, currSearch, ctxt);
						}
						else if(!typedComp.SecondOption.HasValue && !this.SecondOptionPropMatcher.Specified)
						{
							subres1 = MatchResult.SingleElementSequence(currSearch);
						}
						else
						{
							// The mismatch holds for every FirstOption binding, so leaving the
							// outer loop gives an empty sequence without trying the other
							// alternatives.
							break;
						}
						foreach (var subres2 in subres1) {
							currSearch = subres2;								
							yield return currSearch;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// SecondOptionPropMatcher, an OptionMatcher, writes its own pattern text at the
				// position of the SecondOption property.
				builder.Append("(");builder.Append("TSqlPasswordOption _");builder.Append(": (");builder.Append("(");builder.Append("@`_.FirstOption` :");FirstOptionPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.SecondOption` :");SecondOptionPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlSetOptionAssign class.
		/// </summary>
		public class TSqlSetOptionAssignMatcher : BaseTypeMatcher
		{				
		private IMatcher KeywordPropMatcher;
		private IMatcher ValuePropMatcher;				
			public TSqlSetOptionAssignMatcher(IMatcher KeywordPropMatcher,IMatcher ValuePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlSetOptionAssign)
				{
					IMatchResult subres;
					var typedComp = (TSqlSetOptionAssign) compound;												
					result = new MatchResult(true);					
					// Keyword is matched as an atom and Value as a compound, in that order, with
					// an early return on the first failure.
					subres = this.KeywordPropMatcher.MatchAtom(typedComp.Keyword);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					subres = this.ValuePropMatcher.MatchCompound(typedComp.Value);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currSearch = currBs;
				if (compound is TSqlSetOptionAssign)
				{
					var typedComp = (TSqlSetOptionAssign) compound;
					// Value bindings extend each Keyword binding, so the number of results is the
					// sum, over the Keyword bindings, of the Value bindings each one allows.
					foreach (var subres0 in this.KeywordPropMatcher.MultiMatchAtom(typedComp.Keyword, currSearch, ctxt)) {
						currSearch = subres0; 
						foreach (var subres1 in this.ValuePropMatcher.MultiMatchCompound(typedComp.Value, currSearch, ctxt)) {
							currSearch = subres1; 
							yield return currSearch;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");builder.Append("TSqlSetOptionAssign _");builder.Append(": (");builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Value` :");ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append(")");builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// The matcher for the Miberia.Transact.Sql.Ast.TSqlSetPassword class.
		/// </summary>
		public partial class TSqlSetPasswordMatcher : BaseTypeMatcher
		{				
		/// <summary>
		/// Required sub-matcher for Value, always applied first.
		/// </summary>
		private IMatcher ValuePropMatcher;
		/// <summary>
		/// Optional atom property. Presence of Hashed must agree with Specified for the match to
		/// succeed.
		/// </summary>
		private OptionMatcher HashedPropMatcher;
		/// <summary>
		/// Optional compound property, checked last and under the same presence rule as Hashed.
		/// </summary>
		private OptionMatcher PasswordOptionPropMatcher;				
			public TSqlSetPasswordMatcher(IMatcher ValuePropMatcher,OptionMatcher HashedPropMatcher,OptionMatcher PasswordOptionPropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
				this.HashedPropMatcher = HashedPropMatcher;
				this.PasswordOptionPropMatcher = PasswordOptionPropMatcher;
			}
			
			/// <summary>
			/// Checks Value, then Hashed, then PasswordOption. Each step either returns its failure
			/// at once or folds its success into result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{			
				IMatchResult result;
				if (compound is TSqlSetPassword)
				{
					IMatchResult subres;
					var typedComp = (TSqlSetPassword) compound;												
					result = new MatchResult(true);					
					subres = this.ValuePropMatcher.MatchCompound(typedComp.Value);
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					// Hashed is an atom, so the specified inner matcher uses MatchAtom on the
					// unwrapped value.
					if(typedComp.Hashed.HasValue && this.HashedPropMatcher.Specified)
					{
						subres = this.HashedPropMatcher.Matcher.MatchAtom(typedComp.Hashed.Value);
					}
					else if(!typedComp.Hashed.HasValue && !this.HashedPropMatcher.Specified)
					{
						subres = new MatchResult(true);
					}
					else
					{
						// Fails when exactly one side is present. For example, a node with Hashed
						// set against a matcher whose Hashed option is unspecified ends here.
						subres = MatchResult.Fail;
					}
					if(!subres.Success) return subres;
					result = result.Combine(subres);
					// PasswordOption is a compound, so unlike Hashed it goes through MatchCompound
					// once the presence check passes.
					if(typedComp.PasswordOption.HasValue && this.PasswordOptionPropMatcher.Specified)
					{
						subres = this.PasswordOptionPropMatcher.Matcher.MatchCompound(typedComp.PasswordOption.Value);
					}
					else if(!typedComp.PasswordOption.HasValue && !this.PasswordOptionPropMatcher.Specified)
					{
						subres = new MatchResult(true);
					}
					else
					{
						subres = MatchResult.Fail;
					}
					if(!subres.Success) return subres;
					// Reaching this point means all three properties succeeded, so result now
					// holds the combined bindings of Value, Hashed and PasswordOption.
					result = result.Combine(subres);
				}
				else
				{
					// The property checks are skipped entirely when the node is not a
					// TSqlSetPassword.
					result = MatchResult.Fail;
				}
				return result;
			}
			
		}
		
	}
	
}
