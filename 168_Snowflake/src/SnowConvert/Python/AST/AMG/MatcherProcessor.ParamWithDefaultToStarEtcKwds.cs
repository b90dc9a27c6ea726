/*
 * Matchers compare Python parameter-list syntax nodes against patterns made of sub-matchers, with
 * one class for each node type: parameters with defaults, slash markers, star annotations and
 * keyword-star entries. Each class offers three operations. Match makes a single pass: it checks
 * the node type, runs each property's sub-matcher in declaration order, stops at the first failure
 * and merges the successful results. MultiMatchCompound lazily lists every combination of
 * alternative results, passing the binding state from one property to the next, and
 * GenerateMatchinePattern writes the pattern as text. Every optional property follows the same
 * rule: a present value needs a specified option matcher, an absent value needs an unspecified
 * one, and any other pairing fails.
 */
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class PyParamsWithDefaultMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the parameter sequence first, then the optional StarEtc. A node of any other
			/// type yields MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PyParamsWithDefault cast)
				{
					IMatchResult partialResult;
					// Starts from an empty success so that each Combine below adds its
					// sub-result's bindings to one accumulated result.
					result = new MatchResult(true);
					// The sequence matcher is run from index 0, so the pattern is applied to the
					// whole parameter list rather than to a suffix.
					partialResult = ParamsWithDefaultPropMatcher.Match(0, cast.ParamsWithDefault);
					// The failing sub-result itself is returned instead of a fresh Fail, so
					// whatever the sub-matcher reported reaches the caller unchanged.
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);

					// This is a three-way rule, not a wildcard. With StarEtc present and a
					// specified matcher, the inner matcher decides. With both absent, the step
					// succeeds. A present StarEtc against an unspecified matcher, or the reverse,
					// fails.
					if (cast.StarEtc.HasValue && StarEtcPropMatcher.Specified)
					{
						partialResult = StarEtcPropMatcher.Matcher.MatchCompound(cast.StarEtc.Value);
					}
					else if (!cast.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						// A pairing of presence and specification that disagrees ends the match
						// here through the check just below.
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			/// <summary>
			/// A lazy enumeration in which each yielded result is currBs extended with the bindings
			/// of one consistent way to match all properties. An empty sequence means there is no
			/// match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PyParamsWithDefault cast)
				{
					// Each alternative the sequence matcher finds becomes the starting bindings
					// for the StarEtc step, so the results form the product of both steps'
					// alternatives.
					foreach (var elem in ParamsWithDefaultPropMatcher.MultiMatch(0, cast.ParamsWithDefault, localBs, ctxt))
					{
						localBs = elem;
						IEnumerable<IMatchResult> MatcherEnum;

						// This test does not depend on the current alternative, so its outcome is
						// the same on every pass of the outer loop.
						if (cast.StarEtc.HasValue && StarEtcPropMatcher.Specified)
						{
							MatcherEnum = StarEtcPropMatcher.Matcher.MultiMatchCompound(cast.StarEtc.Value, localBs, ctxt);
						}
						else if (!cast.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
						{
							// Wraps the unchanged bindings in a one-element sequence so the yield
							// loop below handles the absent-and-unspecified case just like a real
							// sub-match.
							MatcherEnum = MatchResult.SingleElementSequence(localBs);
						}
						else
						{
							// Leaves the outer loop and so ends the method. Because the test is
							// the same on every pass, a mismatch means nothing is yielded at all.
							break;
						}

						foreach (var element in MatcherEnum)
						{
							// Each StarEtc alternative is yielded as it arrives; earlier yields
							// are not revised when later alternatives appear.
							localBs = element;
							yield return localBs;
						}
					}
				}
			}
		
			/// <summary>
			/// Writes "(PyParamsWithDefault _: ((@`_.ParamsWithDefault` :A)&amp;(@`_.StarEtc`
			/// :B)))", where A and B are the text the sub-matchers append into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyParamsWithDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParamsWithDefault` :");
				ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the property clauses; there is one clause per property, in the same
				// order Match checks them.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StarEtc` :");
				StarEtcPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a single parameter that has a default value: Param and Default must both match,
		/// and TypeComment follows the optional-property rule.
		/// </summary>
		public class PyParamWithDefaultMatcher : BaseTypeMatcher
		{
			private IMatcher ParamPropMatcher;
			private IMatcher DefaultPropMatcher;
			/// <summary>
			/// Unlike the two plain matchers, this holds a Specified flag as well as an inner
			/// Matcher, and the flag alone decides whether an absent TypeComment is acceptable.
			/// </summary>
			private OptionMatcher TypeCommentPropMatcher;
		
			public PyParamWithDefaultMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
			{
				this.ParamPropMatcher = ParamPropMatcher;
				this.DefaultPropMatcher = DefaultPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PyParamWithDefault cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					// Param is checked before Default, so when both fail the result returned is
					// the one from Param.
					partialResult = ParamPropMatcher.MatchCompound(cast.Param);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = DefaultPropMatcher.MatchCompound(cast.Default);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);

					// An unspecified TypeComment matcher accepts only nodes without a type
					// comment, and a specified one rejects nodes that lack it.
					if (cast.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
					{
						partialResult = TypeCommentPropMatcher.Matcher.MatchCompound(cast.TypeComment.Value);
					}
					else if (!cast.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			/// <summary>
			/// Three nested stages: each Param alternative seeds the Default matcher, and each
			/// Default alternative seeds the TypeComment step. For example, 2 Param alternatives
			/// and 3 Default alternatives give up to 6 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PyParamWithDefault cast)
				{
					foreach (var elem in ParamPropMatcher.MultiMatchCompound(cast.Param, localBs, ctxt))
					{
						localBs = elem;
						// The Default matcher receives the bindings from the current Param
						// alternative, so it can see or constrain names bound while matching
						// Param.
						foreach (var innerElem in DefaultPropMatcher.MultiMatchCompound(cast.Default, localBs, ctxt))
						{
							localBs = innerElem;
							IEnumerable<IMatchResult> MatcherEnum;

							if (cast.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
							{
								MatcherEnum = TypeCommentPropMatcher.Matcher.MultiMatchCompound(cast.TypeComment.Value, localBs, ctxt);
							}
							else if (!cast.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
							{
								MatcherEnum = MatchResult.SingleElementSequence(localBs);
							}
							else
							{
								// Ends the whole enumeration, including the outer loops, the first
								// time the optional-property rule fails.
								yield break;
							}

							foreach (var element in MatcherEnum)
							{
								localBs = element;
								yield return localBs;
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Produces three "&amp;"-joined clauses for Param, Default and TypeComment inside the
			/// "PyParamWithDefault _: (...)" wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyParamWithDefault _");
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
			}
		}
		/// <summary>
		/// Matches the comma-terminated form of a parameter with a default; it adds an optional
		/// BackSlash property to the checks of the plain form.
		/// </summary>
		public class PyParamWithDefaultCommaMatcher : BaseTypeMatcher
		{
			private IMatcher ParamPropMatcher;
			private IMatcher DefaultPropMatcher;
			/// <summary>
			/// BackSlash is matched as an atom (MatchAtom and MultiMatchAtom) rather than as a
			/// compound node like the other properties.
			/// </summary>
			private OptionMatcher BackSlashPropMatcher;
			private OptionMatcher TypeCommentPropMatcher;
		
			public PyParamWithDefaultCommaMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher TypeCommentPropMatcher)
			{
				this.ParamPropMatcher = ParamPropMatcher;
				this.DefaultPropMatcher = DefaultPropMatcher;
				this.BackSlashPropMatcher = BackSlashPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PyParamWithDefaultComma cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					partialResult = ParamPropMatcher.MatchCompound(cast.Param);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = DefaultPropMatcher.MatchCompound(cast.Default);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);

					// BackSlash and TypeComment each apply the present/specified rule on their
					// own, so both must agree for the match to succeed.
					if (cast.BackSlash.HasValue && BackSlashPropMatcher.Specified)
					{
						partialResult = BackSlashPropMatcher.Matcher.MatchAtom(cast.BackSlash.Value);
					}
					else if (!cast.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);

					// This runs only after BackSlash has passed, so a BackSlash failure takes
					// precedence over a TypeComment failure.
					if (cast.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
					{
						partialResult = TypeCommentPropMatcher.Matcher.MatchCompound(cast.TypeComment.Value);
					}
					else if (!cast.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			/// <summary>
			/// Four nested stages in the order Param, Default, BackSlash, TypeComment. Each stage
			/// starts from the bindings of the alternative above it, and a result is yielded only
			/// at the innermost level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PyParamWithDefaultComma cast)
				{
					foreach (var elem in ParamPropMatcher.MultiMatchCompound(cast.Param, localBs, ctxt))
					{
						localBs = elem;
						foreach (var innerElem in DefaultPropMatcher.MultiMatchCompound(cast.Default, localBs, ctxt))
						{
							localBs = innerElem;
							IEnumerable<IMatchResult> MatcherEnum;

							if (cast.BackSlash.HasValue && BackSlashPropMatcher.Specified)
							{
								MatcherEnum = BackSlashPropMatcher.Matcher.MultiMatchAtom(cast.BackSlash.Value, localBs, ctxt);
							}
							else if (!cast.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
							{
								MatcherEnum = MatchResult.SingleElementSequence(localBs);
							}
							else
							{
								// A BackSlash presence mismatch stops every enumeration, not just
								// the current Default alternative.
								yield break;
							}

							foreach (var element in MatcherEnum)
							{
								localBs = element;
								IEnumerable<IMatchResult> innerMatcherEnum;

								// This check is repeated for each BackSlash alternative, but its
								// outcome stays the same, so a mismatch ends the enumeration on
								// the first alternative that reaches it.
								if (cast.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
								{
									innerMatcherEnum = TypeCommentPropMatcher.Matcher.MultiMatchCompound(cast.TypeComment.Value, localBs, ctxt);
								}
								else if (!cast.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
								{
									innerMatcherEnum = MatchResult.SingleElementSequence(localBs);
								}
								else
								{
									// Ends the enumeration when the TypeComment presence and
									// specification disagree, even though earlier stages matched.
									yield break;
								}

								foreach (var innerElement in innerMatcherEnum)
								{
									localBs = innerElement;
									yield return localBs;
								}
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Emits clauses for all four properties, BackSlash included, in the same order used by
			/// Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyParamWithDefaultComma _");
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
				builder.Append("@`_.BackSlash` :");
				BackSlashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeComment` :");
				TypeCommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has no properties, so it matches on node type alone.
		/// </summary>
		public class PySlashCommaMatcher : BaseTypeMatcher
		{
			public PySlashCommaMatcher()
			{
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PySlashComma cast)
				{
					result = new MatchResult(true);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				// Yields the incoming bindings exactly once when the type matches and nothing
				// otherwise, so it adds no bindings of its own.
				if (compound is PySlashComma cast) yield return localBs;
			}
		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySlashComma _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has no properties, so it matches on node type alone, like the slash-comma matcher above.
		/// </summary>
		public class PySlashLARParMatcher : BaseTypeMatcher
		{
			public PySlashLARParMatcher()
			{
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PySlashLARPar cast)
				{
					result = new MatchResult(true);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				// Passes currBs through unchanged once for a matching node and gives an empty
				// sequence for any other type.
				if (compound is PySlashLARPar cast) yield return localBs;
			}
		
			/// <summary>
			/// The pattern holds only the type name, with no property clauses: "(PySlashLARPar _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySlashLARPar _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a slash marker preceded by parameters without defaults. Both properties are
		/// required, so neither uses an option matcher.
		/// </summary>
		public class PySlashNoDefaultMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
			private IMatcher SlashCommaOrSlashPropMatcher;
		
			public PySlashNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
			{
				this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
				this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PySlashNoDefault cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					// The parameter list is matched as a sequence from index 0 before the slash
					// marker is checked.
					partialResult = ParamsNoDefaultPropMatcher.Match(0, cast.ParamsNoDefault);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// SlashCommaOrSlash is matched as a compound node, so sub-matchers such as the
					// slash-comma matcher can be plugged in here.
					partialResult = SlashCommaOrSlashPropMatcher.MatchCompound(cast.SlashCommaOrSlash);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PySlashNoDefault cast)
				{
					// Each alternative for the parameter sequence seeds the slash-marker matcher,
					// so the results are their product.
					foreach (var elem in ParamsNoDefaultPropMatcher.MultiMatch(0, cast.ParamsNoDefault, localBs, ctxt))
					{
						localBs = elem;
						foreach (var innerElem in SlashCommaOrSlashPropMatcher.MultiMatchCompound(cast.SlashCommaOrSlash, localBs, ctxt))
						{
							localBs = innerElem;
							yield return localBs;
						}
					}
				}
			}
		
			/// <summary>
			/// Writes "(PySlashNoDefault _: ((@`_.ParamsNoDefault` :A)&amp;(@`_.SlashCommaOrSlash`
			/// :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySlashNoDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParamsNoDefault` :");
				ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SlashCommaOrSlash` :");
				SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a slash marker preceded by two parameter lists, one without defaults and one
		/// with defaults, checked in that order.
		/// </summary>
		public class PySlashWithDefaultMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
			private ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
			private IMatcher SlashCommaOrSlashPropMatcher;
		
			public PySlashWithDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
			{
				this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
				this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
				this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PySlashWithDefault cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					partialResult = ParamsNoDefaultPropMatcher.Match(0, cast.ParamsNoDefault);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// The with-default list is matched only after the no-default list succeeds,
					// and it is also matched from index 0 of its own sequence.
					partialResult = ParamsWithDefaultPropMatcher.Match(0, cast.ParamsWithDefault);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = SlashCommaOrSlashPropMatcher.MatchCompound(cast.SlashCommaOrSlash);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PySlashWithDefault cast)
				{
					// Three nested levels; the number of results is at most the product of each
					// stage's alternatives. For example, 1 × 2 × 1 gives 2.
					foreach (var elem in ParamsNoDefaultPropMatcher.MultiMatch(0, cast.ParamsNoDefault, localBs, ctxt))
					{
						localBs = elem;
						foreach (var innerElem in ParamsWithDefaultPropMatcher.MultiMatch(0, cast.ParamsWithDefault, localBs, ctxt))
						{
							localBs = innerElem;
							foreach (var innerInnerElem in SlashCommaOrSlashPropMatcher.MultiMatchCompound(cast.SlashCommaOrSlash, localBs, ctxt))
							{
								localBs = innerInnerElem;
								yield return localBs;
							}
						}
					}
				}
			}
		
			/// <summary>
			/// Writes three "&amp;"-joined clauses in the order no-default list, with-default list,
			/// slash marker.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySlashWithDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParamsNoDefault` :");
				ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParamsWithDefault` :");
				ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SlashCommaOrSlash` :");
				SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a star annotation node by delegating its single StarExpr property.
		/// </summary>
		public class PyStarAnnotationMatcher : BaseTypeMatcher
		{
			private IMatcher StarExprPropMatcher;
		
			public PyStarAnnotationMatcher(IMatcher StarExprPropMatcher)
			{
				this.StarExprPropMatcher = StarExprPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PyStarAnnotation cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					partialResult = StarExprPropMatcher.MatchCompound(cast.StarExpr);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PyStarAnnotation cast)
				{
					// Each StarExpr alternative is passed on as it arrives, so this matcher adds
					// no bindings beyond what the sub-matcher adds.
					foreach (var elem in StarExprPropMatcher.MultiMatchCompound(cast.StarExpr, localBs, ctxt))
					{
						localBs = elem;
						yield return localBs;
					}
				}
			}
		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyStarAnnotation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StarExpr` :");
				StarExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a keyword-star entry through its single Kwds property. The result equals the
		/// Kwds sub-match whenever the node type fits.
		/// </summary>
		public class PyStarEtcKwdsMatcher : BaseTypeMatcher
		{
			private IMatcher KwdsPropMatcher;
		
			public PyStarEtcKwdsMatcher(IMatcher KwdsPropMatcher)
			{
				this.KwdsPropMatcher = KwdsPropMatcher;
			}
		
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is PyStarEtcKwds cast)
				{
					IMatchResult partialResult;
					result = new MatchResult(true);
					partialResult = KwdsPropMatcher.MatchCompound(cast.Kwds);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var localBs = currBs;
				if (compound is PyStarEtcKwds cast)
				{
					foreach (var elem in KwdsPropMatcher.MultiMatchCompound(cast.Kwds, localBs, ctxt))
					{
						localBs = elem;
						yield return localBs;
					}
				}
			}
		
			/// <summary>
			/// For a sub-matcher that appends X, the output is "(PyStarEtcKwds _: ((@`_.Kwds`
			/// :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyStarEtcKwds _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Kwds` :");
				KwdsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
