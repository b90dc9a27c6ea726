/*
 * Matchers for seven Oracle SQL AST node types, each built from one sub-matcher per node property
 * and passed in through its constructor. Match checks the node's type, then checks each property
 * in a fixed order, returns the first failing result as soon as one fails, and combines the
 * successes into one result. MultiMatchCompound enumerates every combined result lazily by nesting
 * one loop per property, passing each level's result into the next property's matcher. Optional
 * properties go through OptionMatcher, and GenerateMatchinePattern writes each matcher's pattern
 * as text using the same property order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;


namespace Miberia.Ora.Sql.Ast.AMG{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region Differents strategies
		#region Strategy for class 'OraTruncFunction'
		/// <summary>
		/// Matches an OraTruncFunction node whose Arguments property is accepted by the sub-matcher
		/// given to the constructor.
		/// </summary>
		public class OraTruncFunctionMatcher : BaseTypeMatcher{
			/// <summary>
			/// Sub-matcher for Arguments; it is used as a compound matcher in every method, never
			/// as an atom matcher.
			/// </summary>
			private IMatcher ArgumentsPropMatcher;
			public OraTruncFunctionMatcher(IMatcher ArgumentsPropMatcher)
		    {
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
		    }

			/// <summary>
			/// Returns MatchResult.Fail for any other node type; otherwise it returns the Arguments
			/// result combined onto a fresh successful MatchResult.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraTruncFunction)
				{
					OraTruncFunction self = (OraTruncFunction)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					// A failed result from the sub-matcher is returned unchanged, so the caller
					// sees that failure rather than a generic Fail.
					curr = ArgumentsPropMatcher.MatchCompound(self.Arguments);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			/// <summary>
			/// Lazily yields one result for each result the Arguments matcher yields when given
			/// currBs, and yields nothing when the node is not an OraTruncFunction.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraTruncFunction)
				{
					OraTruncFunction self = (OraTruncFunction)compound;
					var currBs1 = currBs;
		
					// ctxt is handed down unchanged so that nested matchers share the same match
					// context.
					foreach(var itBs1 in ArgumentsPropMatcher.MultiMatchCompound(self.Arguments, currBs1, ctxt))
					{
						currBs1 = itBs1;
						yield return currBs1;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern X, this writes "(OraTruncFunction _: ((@`_.Arguments` :X)))", and
			/// the sub-matcher appends X into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTruncFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraToDateFunction'
		/// <summary>
		/// Matches an OraToDateFunction by its required ExprToConvert and its two optional
		/// properties, DefaultDate and FormatNlsparam.
		/// </summary>
		public class OraToDateFunctionMatcher : BaseTypeMatcher{
			private IMatcher ExprToConvertPropMatcher;
			/// <summary>
			/// An OptionMatcher states whether the property is expected (Specified) and, if it is,
			/// which Matcher checks the value.
			/// </summary>
			private OptionMatcher DefaultDatePropMatcher;
			private OptionMatcher FormatNlsparamPropMatcher;
			public OraToDateFunctionMatcher(IMatcher ExprToConvertPropMatcher, OptionMatcher DefaultDatePropMatcher, OptionMatcher FormatNlsparamPropMatcher)
		    {
				this.ExprToConvertPropMatcher = ExprToConvertPropMatcher;
				this.DefaultDatePropMatcher = DefaultDatePropMatcher;
				this.FormatNlsparamPropMatcher = FormatNlsparamPropMatcher;
		    }

			/// <summary>
			/// Properties are checked in the order ExprToConvert, DefaultDate, FormatNlsparam, and
			/// the first failure ends the method.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraToDateFunction)
				{
					OraToDateFunction self = (OraToDateFunction)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					curr = ExprToConvertPropMatcher.MatchCompound(self.ExprToConvert);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					// An optional property succeeds when it is present on the node and Specified
					// on the matcher, and its value then decides the result. It also succeeds when
					// it is absent on both. For example, a node with a DefaultDate and a matcher
					// that is not Specified gives Fail here, even after ExprToConvert has matched.
					if (self.DefaultDate.HasValue && DefaultDatePropMatcher.Specified)
					{curr = DefaultDatePropMatcher.Matcher.MatchCompound(self.DefaultDate.Value);}
					else if(!self.DefaultDate.HasValue && !DefaultDatePropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
					{curr = FormatNlsparamPropMatcher.Matcher.MatchCompound(self.FormatNlsparam.Value);}
					else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			/// <summary>
			/// Yields the cross product of property results. For example, two ExprToConvert
			/// results, no DefaultDate on either side, and a FormatNlsparam matcher that yields
			/// three results per input give six results in total.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraToDateFunction)
				{
					OraToDateFunction self = (OraToDateFunction)compound;
					var currBs1 = currBs;
		
					// currBs1 is reassigned at each level, but each inner MultiMatchCompound call
					// receives its value at the time of the call. Later reassignments therefore do
					// not change a sequence that is already being enumerated.
					foreach(var itBs1 in ExprToConvertPropMatcher.MultiMatchCompound(self.ExprToConvert, currBs1, ctxt))
					{
						currBs1 = itBs1;
					
						// Every presence check here depends only on the node and the matchers, not
						// on the loop variable. A mismatch therefore shows up on the first outer
						// result, and yield break ends the sequence before anything is yielded.
						if (self.DefaultDate.HasValue && DefaultDatePropMatcher.Specified)
						{foreach (var itBs2 in DefaultDatePropMatcher.Matcher.MultiMatchCompound(self.DefaultDate.Value, currBs1, ctxt))
						{
							currBs1 = itBs2;
		
							// When FormatNlsparam is absent on both sides, the result from the
							// DefaultDate level is yielded as it is.
							if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
							{foreach (var itBs3 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs3;
								yield return currBs1;
							}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}}
						else if(!self.DefaultDate.HasValue && !DefaultDatePropMatcher.Specified){
							if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
							{foreach (var itBs4 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs4;
								yield return currBs1;
							}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}
						else {yield break;}
					}
				}
			}

			/// <summary>
			/// Writes the property patterns joined by "&amp;", giving "(OraToDateFunction _:
			/// ((@`_.ExprToConvert` :A)&amp;(@`_.DefaultDate` :B)&amp;(@`_.FormatNlsparam` :C)))",
			/// where the OptionMatchers write B and C.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraToDateFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExprToConvert` :");
				ExprToConvertPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultDate` :");
				DefaultDatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FormatNlsparam` :");
				FormatNlsparamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraToFunctionDefault'
		/// <summary>
		/// Matches an OraToFunctionDefault node by its single ReturnValue property.
		/// </summary>
		public class OraToFunctionDefaultMatcher : BaseTypeMatcher{
			private IMatcher ReturnValuePropMatcher;
			public OraToFunctionDefaultMatcher(IMatcher ReturnValuePropMatcher)
		    {
				this.ReturnValuePropMatcher = ReturnValuePropMatcher;
		    }

			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraToFunctionDefault)
				{
					OraToFunctionDefault self = (OraToFunctionDefault)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					// ReturnValue goes through MatchAtom rather than MatchCompound, and
					// MultiMatchCompound below uses the matching MultiMatchAtom.
					curr = ReturnValuePropMatcher.MatchAtom(self.ReturnValue);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraToFunctionDefault)
				{
					OraToFunctionDefault self = (OraToFunctionDefault)compound;
					var currBs1 = currBs;
		
					// Each atom result is yielded as soon as it is produced; no further property
					// follows it.
					foreach(var itBs1 in ReturnValuePropMatcher.MultiMatchAtom(self.ReturnValue, currBs1, ctxt))
					{
						currBs1 = itBs1;
						yield return currBs1;
					}
				}
			}

			/// <summary>
			/// Gives "(OraToFunctionDefault _: ((@`_.ReturnValue` :X)))" for a sub-pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraToFunctionDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ReturnValue` :");
				ReturnValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraToFunctionFormatNLSParam'
		/// <summary>
		/// Matches an OraToFunctionFormatNLSParam by a required Format and two optional properties,
		/// Comma2 and Nlsparam, checked in that order.
		/// </summary>
		public class OraToFunctionFormatNLSParamMatcher : BaseTypeMatcher{
			private IMatcher FormatPropMatcher;
			private OptionMatcher Comma2PropMatcher;
			private OptionMatcher NlsparamPropMatcher;
			public OraToFunctionFormatNLSParamMatcher(IMatcher FormatPropMatcher, OptionMatcher Comma2PropMatcher, OptionMatcher NlsparamPropMatcher)
		    {
				this.FormatPropMatcher = FormatPropMatcher;
				this.Comma2PropMatcher = Comma2PropMatcher;
				this.NlsparamPropMatcher = NlsparamPropMatcher;
		    }

			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraToFunctionFormatNLSParam)
				{
					OraToFunctionFormatNLSParam self = (OraToFunctionFormatNLSParam)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					curr = FormatPropMatcher.MatchCompound(self.Format);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					// Comma2 is the only optional property in this file that is matched as an
					// atom; Nlsparam below is matched as a compound.
					if (self.Comma2.HasValue && Comma2PropMatcher.Specified)
					{curr = Comma2PropMatcher.Matcher.MatchAtom(self.Comma2.Value);}
					else if(!self.Comma2.HasValue && !Comma2PropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					// Whether it fails through a presence mismatch or through the inner matcher,
					// the result is returned before Nlsparam is looked at.
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					if (self.Nlsparam.HasValue && NlsparamPropMatcher.Specified)
					{curr = NlsparamPropMatcher.Matcher.MatchCompound(self.Nlsparam.Value);}
					else if(!self.Nlsparam.HasValue && !NlsparamPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraToFunctionFormatNLSParam)
				{
					OraToFunctionFormatNLSParam self = (OraToFunctionFormatNLSParam)compound;
					var currBs1 = currBs;
		
					foreach(var itBs1 in FormatPropMatcher.MultiMatchCompound(self.Format, currBs1, ctxt))
					{
						currBs1 = itBs1;
					
						// This has the same nesting as the OraToDateFunction matcher, with
						// MultiMatchAtom used at the Comma2 level instead of MultiMatchCompound.
						if (self.Comma2.HasValue && Comma2PropMatcher.Specified)
						{foreach (var itBs2 in Comma2PropMatcher.Matcher.MultiMatchAtom(self.Comma2.Value, currBs1, ctxt))
						{
							currBs1 = itBs2;
		
							if (self.Nlsparam.HasValue && NlsparamPropMatcher.Specified)
							{foreach (var itBs3 in NlsparamPropMatcher.Matcher.MultiMatchCompound(self.Nlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs3;
								yield return currBs1;
							}}else if(!self.Nlsparam.HasValue && !NlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}}
						else if(!self.Comma2.HasValue && !Comma2PropMatcher.Specified){
							// When Comma2 is absent on both sides, each Format result goes
							// directly to the Nlsparam check.
							if (self.Nlsparam.HasValue && NlsparamPropMatcher.Specified)
							{foreach (var itBs4 in NlsparamPropMatcher.Matcher.MultiMatchCompound(self.Nlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs4;
								yield return currBs1;
							}}else if(!self.Nlsparam.HasValue && !NlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}
						else {yield break;}
					}
				}
			}

			/// <summary>
			/// Writes the Format, Comma2 and Nlsparam sub-patterns joined by "&amp;" inside
			/// "(OraToFunctionFormatNLSParam _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraToFunctionFormatNLSParam _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Format` :");
				FormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma2` :");
				Comma2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Nlsparam` :");
				NlsparamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraToNumberFunction'
		/// <summary>
		/// Matches an OraToNumberFunction by a required ExprToConvert and the optional properties
		/// DefaultNumber and FormatNlsparam.
		/// </summary>
		public class OraToNumberFunctionMatcher : BaseTypeMatcher{
			private IMatcher ExprToConvertPropMatcher;
			private OptionMatcher DefaultNumberPropMatcher;
			private OptionMatcher FormatNlsparamPropMatcher;
			public OraToNumberFunctionMatcher(IMatcher ExprToConvertPropMatcher, OptionMatcher DefaultNumberPropMatcher, OptionMatcher FormatNlsparamPropMatcher)
		    {
				this.ExprToConvertPropMatcher = ExprToConvertPropMatcher;
				this.DefaultNumberPropMatcher = DefaultNumberPropMatcher;
				this.FormatNlsparamPropMatcher = FormatNlsparamPropMatcher;
		    }

			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraToNumberFunction)
				{
					OraToNumberFunction self = (OraToNumberFunction)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					curr = ExprToConvertPropMatcher.MatchCompound(self.ExprToConvert);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					// DefaultNumber uses the same rule as the other options: matched when present
					// and Specified, successful when absent on both sides, and failed otherwise.
					if (self.DefaultNumber.HasValue && DefaultNumberPropMatcher.Specified)
					{curr = DefaultNumberPropMatcher.Matcher.MatchCompound(self.DefaultNumber.Value);}
					else if(!self.DefaultNumber.HasValue && !DefaultNumberPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
					{curr = FormatNlsparamPropMatcher.Matcher.MatchCompound(self.FormatNlsparam.Value);}
					else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraToNumberFunction)
				{
					OraToNumberFunction self = (OraToNumberFunction)compound;
					var currBs1 = currBs;
		
					// Results for ExprToConvert, DefaultNumber and FormatNlsparam are nested in
					// that order. Any presence mismatch ends the sequence with yield break.
					foreach(var itBs1 in ExprToConvertPropMatcher.MultiMatchCompound(self.ExprToConvert, currBs1, ctxt))
					{
						currBs1 = itBs1;
					
						if (self.DefaultNumber.HasValue && DefaultNumberPropMatcher.Specified)
						{foreach (var itBs2 in DefaultNumberPropMatcher.Matcher.MultiMatchCompound(self.DefaultNumber.Value, currBs1, ctxt))
						{
							currBs1 = itBs2;
		
							if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
							{foreach (var itBs3 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs3;
								yield return currBs1;
							}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}}
						else if(!self.DefaultNumber.HasValue && !DefaultNumberPropMatcher.Specified){
							if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
							{foreach (var itBs4 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
							{
								currBs1 = itBs4;
								yield return currBs1;
							}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
						}
						else {yield break;}
					}
				}
			}

			/// <summary>
			/// Gives "(OraToNumberFunction _: ((@`_.ExprToConvert` :A)&amp;(@`_.DefaultNumber`
			/// :B)&amp;(@`_.FormatNlsparam` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraToNumberFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExprToConvert` :");
				ExprToConvertPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultNumber` :");
				DefaultNumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FormatNlsparam` :");
				FormatNlsparamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraToTimestampFunction'
		/// <summary>
		/// Matches an OraToTimestampFunction by an atom Keyword, a compound ExprToConvert, and the
		/// optional properties DefaultTimestamp and FormatNlsparam.
		/// </summary>
		public class OraToTimestampFunctionMatcher : BaseTypeMatcher{
			private IMatcher KeywordPropMatcher;
			private IMatcher ExprToConvertPropMatcher;
			private OptionMatcher DefaultTimestampPropMatcher;
			private OptionMatcher FormatNlsparamPropMatcher;
			public OraToTimestampFunctionMatcher(IMatcher KeywordPropMatcher, IMatcher ExprToConvertPropMatcher, OptionMatcher DefaultTimestampPropMatcher, OptionMatcher FormatNlsparamPropMatcher)
		    {
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ExprToConvertPropMatcher = ExprToConvertPropMatcher;
				this.DefaultTimestampPropMatcher = DefaultTimestampPropMatcher;
				this.FormatNlsparamPropMatcher = FormatNlsparamPropMatcher;
		    }

			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraToTimestampFunction)
				{
					OraToTimestampFunction self = (OraToTimestampFunction)compound;
					IMatchResult rslt = new MatchResult(true), curr;
		
					// Keyword is checked first, so a Keyword mismatch returns before ExprToConvert
					// is matched at all.
					curr = KeywordPropMatcher.MatchAtom(self.Keyword);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					curr = ExprToConvertPropMatcher.MatchCompound(self.ExprToConvert);
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					if (self.DefaultTimestamp.HasValue && DefaultTimestampPropMatcher.Specified)
					{curr = DefaultTimestampPropMatcher.Matcher.MatchCompound(self.DefaultTimestamp.Value);}
					else if(!self.DefaultTimestamp.HasValue && !DefaultTimestampPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);
		
					if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
					{curr = FormatNlsparamPropMatcher.Matcher.MatchCompound(self.FormatNlsparam.Value);}
					else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){curr = new MatchResult(true);}else{curr = MatchResult.Fail;}
					if(!curr.Success) { return curr; }
					rslt = rslt.Combine(curr);

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraToTimestampFunction)
				{
					OraToTimestampFunction self = (OraToTimestampFunction)compound;
					var currBs1 = currBs;
		
					// This has four nesting levels, one more than the other matchers with options,
					// because Keyword adds an outer MultiMatchAtom loop around the ExprToConvert
					// loop.
					foreach(var itBs1 in KeywordPropMatcher.MultiMatchAtom(self.Keyword, currBs1, ctxt))
					{
						currBs1 = itBs1;
					
						foreach(var itBs2 in ExprToConvertPropMatcher.MultiMatchCompound(self.ExprToConvert, currBs1, ctxt))
						{
							currBs1 = itBs2;
					
							// Every Keyword and ExprToConvert result pair goes through the same
							// option checks, and a presence mismatch stops the whole sequence.
							if (self.DefaultTimestamp.HasValue && DefaultTimestampPropMatcher.Specified)
							{foreach (var itBs3 in DefaultTimestampPropMatcher.Matcher.MultiMatchCompound(self.DefaultTimestamp.Value, currBs1, ctxt))
							{
								currBs1 = itBs3;
		
								if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
								{foreach (var itBs4 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
								{
									currBs1 = itBs4;
									yield return currBs1;
								}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
							}}
							else if(!self.DefaultTimestamp.HasValue && !DefaultTimestampPropMatcher.Specified){
								// When DefaultTimestamp is absent on both sides, the ExprToConvert
								// result is passed straight to FormatNlsparam.
								if (self.FormatNlsparam.HasValue && FormatNlsparamPropMatcher.Specified)
								{foreach (var itBs5 in FormatNlsparamPropMatcher.Matcher.MultiMatchCompound(self.FormatNlsparam.Value, currBs1, ctxt))
								{
									currBs1 = itBs5;
									yield return currBs1;
								}}else if(!self.FormatNlsparam.HasValue && !FormatNlsparamPropMatcher.Specified){yield return currBs1;}else{yield break;}
							}
							else {yield break;}
						}
					}
				}
			}

			/// <summary>
			/// Writes four "&amp;"-joined sub-patterns, in the same order that Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraToTimestampFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExprToConvert` :");
				ExprToConvertPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultTimestamp` :");
				DefaultTimestampPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FormatNlsparam` :");
				FormatNlsparamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
		#region Strategy for class 'OraUidFunction'
		/// <summary>
		/// Matches an OraUidFunction, which has no properties to check, so the constructor takes no
		/// sub-matchers.
		/// </summary>
		public class OraUidFunctionMatcher : BaseTypeMatcher{
			public OraUidFunctionMatcher()
		    {
		    }

			/// <summary>
			/// Any OraUidFunction succeeds with a fresh successful MatchResult, and any other node
			/// returns Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
		    {
		        if (compound is OraUidFunction)
				{
					OraUidFunction self = (OraUidFunction)compound;
					IMatchResult rslt = new MatchResult(true), curr;

					return rslt;
				}
				return MatchResult.Fail;
		    }
		
			/// <summary>
			/// Yields currBs unchanged exactly once for an OraUidFunction, so the bindings
			/// collected so far pass through this node as they are.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is OraUidFunction)
				{
					OraUidFunction self = (OraUidFunction)compound;
					var currBs1 = currBs;
		
					yield return currBs1; 
				}
			}

			/// <summary>
			/// Writes only "(OraUidFunction _)", because there are no property sub-patterns.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraUidFunction _");
				builder.Append(")");
			}
		}
		#endregion
		
		#endregion
	}
}
