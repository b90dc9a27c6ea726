/*
 * Matchers for Python function-definition and parameter nodes, each checking that a node has the
 * right type and then matching its properties in a fixed order with child matchers. Match gives
 * one combined result and returns at the first property that fails. MultiMatchCompound enumerates
 * every way the node can match: nested loops pass each result from one property matcher on as the
 * starting result of the next. Optional properties go through an OptionMatcher, and the node's
 * value and the matcher must agree on whether it is present. GenerateMatchinePattern writes the
 * matcher back out as pattern text, nesting the child matchers' text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor	
	{
		/* matcher generator for PyFuncDef2 */
		public partial class PyFuncDef2Matcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches Name, Params, ReturnType and Body in that order, each step starting from the
			/// result the previous step produced, so the output is every combination. For example,
			/// 2 Name results, each giving 1 Params, 1 ReturnType and 3 Body results, yields 6
			/// results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				// A compound of any other type yields an empty sequence rather than a failing
				// result.
				if(compound is PyFuncDef2)
				{
					var c = ((PyFuncDef2)compound);
					// Name is an atom, so it uses MultiMatchAtom; the other properties are
					// compounds.
					foreach (var NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
					{
						// Reassigning currentResult makes the Params step build on this Name
						// alternative instead of on the incoming currBs.
						currentResult = NameMatchResult;
						IEnumerable<IMatchResult> ParamspropMatchResult;
						// Presence rule for an optional property: a value with a specified matcher
						// delegates to the inner matcher, and no value with no specified matcher
						// passes the current result through. Any other combination ends the whole
						// enumeration. That outcome depends only on the node and this matcher, so
						// no other Name alternative could get past it either.
						if(c.Params.HasValue && ParamsPropMatcher.Specified) ParamspropMatchResult = ParamsPropMatcher.Matcher.MultiMatchCompound(c.Params.Value, currentResult, ctxt);
						else if(!c.Params.HasValue && !ParamsPropMatcher.Specified)
						{
							// A one-element sequence holding the unchanged result makes the loop
							// below run exactly once for an absent Params.
							ParamspropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else yield break;
						foreach (var ParamsMatchResult in ParamspropMatchResult)
						{
							currentResult = ParamsMatchResult;
							IEnumerable<IMatchResult> ReturnTypepropMatchResult;
							// Same presence rule as Params, applied to ReturnType on top of each
							// Params result.
							if(c.ReturnType.HasValue && ReturnTypePropMatcher.Specified) ReturnTypepropMatchResult = ReturnTypePropMatcher.Matcher.MultiMatchCompound(c.ReturnType.Value, currentResult, ctxt);
							else if(!c.ReturnType.HasValue && !ReturnTypePropMatcher.Specified)
							{
								ReturnTypepropMatchResult = MatchResult.SingleElementSequence(currentResult);
							}
							else yield break;
							foreach (var ReturnTypeMatchResult in ReturnTypepropMatchResult)
							{
								currentResult = ReturnTypeMatchResult;
								// Body has no presence check; it always goes to the body matcher.
								foreach (var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
								{
									currentResult = BodyMatchResult;
									// Yields only after all four properties have matched along
									// this path.
									yield return currentResult;	
								} // end foreach
							} // end foreach
						} // end foreach
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyFuncDef2 _: (" followed by one "(@`_.Prop` :…)" clause per property
			/// joined with "&amp;", then closes both parentheses. Each "…" is filled by that
			/// property's own matcher, in the same order MultiMatchCompound matches them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				// The two opening parentheses here and in ": (" are closed by the two final
				// appends; each property clause opens and closes its own pair.
				builder.Append("(");
				builder.Append("PyFuncDef2 _");
				builder.Append(": (");
				builder.Append("(");
				// Each clause labels its sub-pattern with the property path relative to "_", the
				// matched node.
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Params` :");
				ParamsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReturnType` :");
				ReturnTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyAnnotation */
		public class PyAnnotationMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher applied to the node's Expr property; set once in the constructor.
			/// </summary>
			private IMatcher ExprPropMatcher;
			
			public PyAnnotationMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Starts from a success, combines in the Expr result and returns it; a node of another
			/// type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyAnnotation)
				{
					PyAnnotation c = ((PyAnnotation)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					// Expr is a compound property, so MatchCompound is used.
					propMatchResult = ExprPropMatcher.MatchCompound(c.Expr);
					if(!propMatchResult.Success)
					{
						// The child's own failing result is returned unchanged rather than
						// replaced by MatchResult.Fail.
						return propMatchResult;
					}
					// Combine merges the child's result into the running success result.
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Each result of the Expr matcher, built on currBs, is yielded as is; a node of
			/// another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyAnnotation)
				{
					var c = ((PyAnnotation)compound);
					foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						yield return currentResult;	
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyAnnotation _: ((@`_.Expr` :…)))" with the Expr matcher's pattern in place
			/// of "…".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyAnnotation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyDefault */
		public class PyDefaultMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the default value's Expr property.
			/// </summary>
			private IMatcher ExprPropMatcher;
			
			public PyDefaultMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Same single-property shape as PyAnnotationMatcher.Match, but for PyDefault nodes.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyDefault)
				{
					PyDefault c = ((PyDefault)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					propMatchResult = ExprPropMatcher.MatchCompound(c.Expr);
					if(!propMatchResult.Success)
					{
						// The failing child result goes back to the caller as is.
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Yields each Expr result in turn; a node of another type produces an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyDefault)
				{
					var c = ((PyDefault)compound);
					foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						yield return currentResult;	
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyDefault _: ((@`_.Expr` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyKwds */
		public class PyKwdsMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the node's required ParamNoDefault property.
			/// </summary>
			private IMatcher ParamNoDefaultPropMatcher;
			
			public PyKwdsMatcher(IMatcher ParamNoDefaultPropMatcher)
			{
				this.ParamNoDefaultPropMatcher = ParamNoDefaultPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Succeeds only for a PyKwds node whose ParamNoDefault property also matches.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyKwds)
				{
					PyKwds c = ((PyKwds)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					// Returns at once if ParamNoDefault fails; otherwise its result is combined
					// in.
					propMatchResult = ParamNoDefaultPropMatcher.MatchCompound(c.ParamNoDefault);
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Passes each ParamNoDefault result through; there are no other properties to chain.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyKwds)
				{
					var c = ((PyKwds)compound);
					foreach (var ParamNoDefaultMatchResult in ParamNoDefaultPropMatcher.MultiMatchCompound(c.ParamNoDefault, currentResult, ctxt))
					{
						currentResult = ParamNoDefaultMatchResult;
						yield return currentResult;	
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyKwds _: ((@`_.ParamNoDefault` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyKwds _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParamNoDefault` :");
				ParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyParam */
		public class PyParamMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Name is matched as an atom with MatchAtom and MultiMatchAtom.
			/// </summary>
			private IMatcher NamePropMatcher;
			/// <summary>
			/// Optional-property matcher; Specified says whether the pattern expects an annotation,
			/// and Matcher is used only when it does.
			/// </summary>
			private OptionMatcher AnnotationPropMatcher;
			
			public PyParamMatcher(IMatcher NamePropMatcher, OptionMatcher AnnotationPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.AnnotationPropMatcher = AnnotationPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Checks Name first, then Annotation, returning the first failing result; when both
			/// succeed their results are combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyParam)
				{
					PyParam c = ((PyParam)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					propMatchResult = NamePropMatcher.MatchAtom(c.Name);
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// A parameter "x: int" against a matcher whose annotation is unspecified fails
					// here. So does "x" against a specified one. Only matching presence reaches
					// the inner matcher or the plain success.
					if(c.Annotation.HasValue && AnnotationPropMatcher.Specified) propMatchResult = AnnotationPropMatcher.Matcher.MatchCompound(c.Annotation.Value);
					else if(!c.Annotation.HasValue && !AnnotationPropMatcher.Specified)
					{
						// No annotation expected and none present counts as a success with nothing
						// to combine.
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// For each Name result, matches Annotation under the same presence rule and yields
			/// each combined path.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyParam)
				{
					var c = ((PyParam)compound);
					foreach (var NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
					{
						currentResult = NameMatchResult;
						IEnumerable<IMatchResult> AnnotationpropMatchResult;
						// When presence disagrees, the yield break below ends every remaining Name
						// alternative, since none of them could pass this check.
						if(c.Annotation.HasValue && AnnotationPropMatcher.Specified) AnnotationpropMatchResult = AnnotationPropMatcher.Matcher.MultiMatchCompound(c.Annotation.Value, currentResult, ctxt);
						else if(!c.Annotation.HasValue && !AnnotationPropMatcher.Specified)
						{
							// An absent, unexpected annotation lets the current Name result
							// through unchanged.
							AnnotationpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else yield break;
						foreach (var AnnotationMatchResult in AnnotationpropMatchResult)
						{
							currentResult = AnnotationMatchResult;
							yield return currentResult;	
						} // end foreach
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyParam _: ((@`_.Name` :…)&amp;(@`_.Annotation` :…)))"; the OptionMatcher
			/// writes the Annotation part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyParam _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Annotation` :");
				AnnotationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyParamMaybeDefault */
		public class PyParamMaybeDefaultMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Required Param matcher plus two optional-property matchers for Default and
			/// TypeComment.
			/// </summary>
			private IMatcher ParamPropMatcher;
			private OptionMatcher DefaultPropMatcher;
			private OptionMatcher TypeCommentPropMatcher;
			
			public PyParamMaybeDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
			{
				this.ParamPropMatcher = ParamPropMatcher;
				this.DefaultPropMatcher = DefaultPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Checks Param, then Default, then TypeComment, combining each success and returning
			/// the first failing result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyParamMaybeDefault)
				{
					PyParamMaybeDefault c = ((PyParamMaybeDefault)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					propMatchResult = ParamPropMatcher.MatchCompound(c.Param);
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// A parameter with a default only matches a matcher whose Default is
					// specified; one without a default needs it unspecified.
					if(c.Default.HasValue && DefaultPropMatcher.Specified) propMatchResult = DefaultPropMatcher.Matcher.MatchCompound(c.Default.Value);
					else if(!c.Default.HasValue && !DefaultPropMatcher.Specified)
					{
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// TypeComment follows the same presence rule, checked only after Param and
					// Default have succeeded.
					if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) propMatchResult = TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value);
					else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Three nested stages, Param, Default and TypeComment, each starting from the result
			/// of the stage before.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyParamMaybeDefault)
				{
					var c = ((PyParamMaybeDefault)compound);
					foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(c.Param, currentResult, ctxt))
					{
						currentResult = ParamMatchResult;
						IEnumerable<IMatchResult> DefaultpropMatchResult;
						// A presence mismatch on Default stops the enumeration before TypeComment
						// is looked at.
						if(c.Default.HasValue && DefaultPropMatcher.Specified) DefaultpropMatchResult = DefaultPropMatcher.Matcher.MultiMatchCompound(c.Default.Value, currentResult, ctxt);
						else if(!c.Default.HasValue && !DefaultPropMatcher.Specified)
						{
							DefaultpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else yield break;
						foreach (var DefaultMatchResult in DefaultpropMatchResult)
						{
							currentResult = DefaultMatchResult;
							IEnumerable<IMatchResult> TypeCommentpropMatchResult;
							// TypeComment is checked for each Default result, but its presence
							// test uses only the node and matcher, so it gives the same outcome
							// every time.
							if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, currentResult, ctxt);
							else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
							{
								TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
							}
							else yield break;
							foreach (var TypeCommentMatchResult in TypeCommentpropMatchResult)
							{
								currentResult = TypeCommentMatchResult;
								yield return currentResult;	
							} // end foreach
						} // end foreach
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes "(PyParamMaybeDefault _: (" with three "&amp;"-joined clauses for Param,
			/// Default and TypeComment, then closes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyParamMaybeDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Param` :");
				ParamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Default` :");
				DefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeComment` :");
				TypeCommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyParamMaybeDefaultComma */
		public class PyParamMaybeDefaultCommaMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Same three properties as PyParamMaybeDefaultMatcher, for PyParamMaybeDefaultComma
			/// nodes.
			/// </summary>
			private IMatcher ParamPropMatcher;
			private OptionMatcher DefaultPropMatcher;
			private OptionMatcher TypeCommentPropMatcher;
			
			public PyParamMaybeDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
			{
				this.ParamPropMatcher = ParamPropMatcher;
				this.DefaultPropMatcher = DefaultPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Same Param, Default, TypeComment sequence and early-return rules as
			/// PyParamMaybeDefaultMatcher.Match; only the accepted node type differs.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyParamMaybeDefaultComma)
				{
					PyParamMaybeDefaultComma c = ((PyParamMaybeDefaultComma)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					propMatchResult = ParamPropMatcher.MatchCompound(c.Param);
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// Default must be present on the node exactly when DefaultPropMatcher is
					// specified.
					if(c.Default.HasValue && DefaultPropMatcher.Specified) propMatchResult = DefaultPropMatcher.Matcher.MatchCompound(c.Default.Value);
					else if(!c.Default.HasValue && !DefaultPropMatcher.Specified)
					{
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// TypeComment follows the same presence rule.
					if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) propMatchResult = TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value);
					else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Enumerates Param, Default and TypeComment combinations in that order, as the
			/// PyParamMaybeDefault version does.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyParamMaybeDefaultComma)
				{
					var c = ((PyParamMaybeDefaultComma)compound);
					foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(c.Param, currentResult, ctxt))
					{
						currentResult = ParamMatchResult;
						IEnumerable<IMatchResult> DefaultpropMatchResult;
						// A mismatch here ends the iterator for all Param alternatives.
						if(c.Default.HasValue && DefaultPropMatcher.Specified) DefaultpropMatchResult = DefaultPropMatcher.Matcher.MultiMatchCompound(c.Default.Value, currentResult, ctxt);
						else if(!c.Default.HasValue && !DefaultPropMatcher.Specified)
						{
							DefaultpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else yield break;
						foreach (var DefaultMatchResult in DefaultpropMatchResult)
						{
							currentResult = DefaultMatchResult;
							IEnumerable<IMatchResult> TypeCommentpropMatchResult;
							// When TypeComment is absent and unspecified, each Default result
							// passes through once.
							if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, currentResult, ctxt);
							else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
							{
								TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
							}
							else yield break;
							foreach (var TypeCommentMatchResult in TypeCommentpropMatchResult)
							{
								currentResult = TypeCommentMatchResult;
								yield return currentResult;	
							} // end foreach
						} // end foreach
					} // end foreach
				} // end if
			} // end method
			
			/// <summary>
			/// Writes the same pattern shape under the name "PyParamMaybeDefaultComma".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) 
			{
				builder.Append("(");
				builder.Append("PyParamMaybeDefaultComma _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Param` :");
				ParamPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Default` :");
				DefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeComment` :");
				TypeCommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			} // end method
		} // end inner class
		
		/* matcher generator for PyParamNoDefault */
		public partial class PyParamNoDefaultMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Required Param matcher, used with MatchCompound and MultiMatchCompound.
			/// </summary>
			private IMatcher ParamPropMatcher;
			/// <summary>
			/// Optional-property matcher for TypeComment; this node type has no Default property.
			/// </summary>
			private OptionMatcher TypeCommentPropMatcher;
			
			public PyParamNoDefaultMatcher(IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher)
			{
				this.ParamPropMatcher = ParamPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			} // end constructor
			
			/// <summary>
			/// Checks Param and then TypeComment, returning the first failing result or the
			/// combination of both successes.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is PyParamNoDefault)
				{
					PyParamNoDefault c = ((PyParamNoDefault)compound);
					result = new MatchResult(true);
					IMatchResult propMatchResult;
					propMatchResult = ParamPropMatcher.MatchCompound(c.Param);
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
					// A present TypeComment needs a specified matcher, and an absent one needs an
					// unspecified matcher; otherwise the match fails.
					if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) propMatchResult = TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value);
					else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						propMatchResult = new MatchResult(true);
					}
					else propMatchResult = MatchResult.Fail;
					if(!propMatchResult.Success)
					{
						return propMatchResult;
					}
					result = result.Combine(propMatchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			} // end method
			
			/// <summary>
			/// Each Param result is extended by the TypeComment stage; when presence disagrees, no
			/// results are produced at all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyParamNoDefault)
				{
					var c = ((PyParamNoDefault)compound);
					foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(c.Param, currentResult, ctxt))
					{
						currentResult = ParamMatchResult;
						IEnumerable<IMatchResult> TypeCommentpropMatchResult;
						if(c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, currentResult, ctxt);
						else if(!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
						{
							// An absent, unexpected TypeComment lets each Param result through as
							// a single element.
							TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else yield break;
						foreach (var TypeCommentMatchResult in TypeCommentpropMatchResult)
						{
							currentResult = TypeCommentMatchResult;
							yield return currentResult;	
						} // end foreach
					} // end foreach
				} // end if
			} // end method
		} // end inner class
	} // end class
} // end namespace
