/*
 * Pattern matchers for several script AST node types, each nested in MatcherProcessor, test a
 * compound node against one sub-matcher per property. Match gives a single result: it checks the
 * node's runtime type, runs each property's matcher in declaration order, stops at the first
 * failure and otherwise folds the successes together with Combine. MultiMatchCompound instead
 * enumerates every way the node can match, passing the bindings from one property's matcher into
 * the next so that each yielded result carries the bindings of all properties.
 * GenerateMatchinePattern writes a textual pattern for the same structure by recursing into the
 * property matchers. The constructors shown store their sub-matchers in fields once.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script;
namespace Miberia.T12Data.Script.Ast.AMG {
	using Miberia.T12Data.Script.Ast;
	using Miberia.T12Data.Sql.Ast;
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public partial class TdsTptStandardOperatorTypesMatcher: BaseTypeMatcher {
			/// <summary>
			/// Returns MatchResult.Fail for any compound that is not a TdsTptStandardOperatorTypes.
			/// Otherwise the outcome rests only on the Type property, which is compared through
			/// MatchAtom as a value, not walked as a nested compound.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStandardOperatorTypes) {
	                IMatchResult result;
					TdsTptStandardOperatorTypes c_ = ((TdsTptStandardOperatorTypes)(compound));
					// Seeding with a successful result lets each property's result be folded in
					// with Combine, so a node whose property matchers all succeed returns their
					// combined result.
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = TypePropMatcher.MatchAtom(c_.Type);
					  if(!tmpResult.Success) {
					    // The failing sub-result is returned as it is rather than replaced by
					    // MatchResult.Fail, so the caller gets exactly what the property matcher
					    // reported.
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			/// <summary>
			/// Yields nothing when the compound has another type. Otherwise it yields one result
			/// for each way the Type matcher accepts the atom, each built on the caller's bindings
			/// in currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStandardOperatorTypes) {
					TdsTptStandardOperatorTypes c_ = ((TdsTptStandardOperatorTypes)(compound));
					foreach(var newBs_4 in TypePropMatcher.MultiMatchAtom(c_.Type, friendBs,ctxt)) {
						friendBs = newBs_4;
						yield return friendBs;
					}
				}
			}
			/// <summary>
			/// With a Type matcher that writes P, the output is (TdsTptStandardOperatorTypes _:
			/// ((@`_.Type` :P))). The three closing parentheses at the end balance the opening "(",
			/// the ": (" and the property group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStandardOperatorTypes _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Type` :"); TypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Matches a TdsTptStep through its StepName and ApplyStatement compounds, and both must
		/// match for success.
		/// </summary>
		public class TdsTptStepMatcher: BaseTypeMatcher {
			private IMatcher StepNamePropMatcher;
			private IMatcher ApplyStatementPropMatcher;
			public TdsTptStepMatcher(IMatcher StepNamePropMatcher, IMatcher ApplyStatementPropMatcher) {
				this.StepNamePropMatcher = StepNamePropMatcher;
			    this.ApplyStatementPropMatcher = ApplyStatementPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStep) {
	                IMatchResult result;
					TdsTptStep c_ = ((TdsTptStep)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  // StepName is checked before ApplyStatement. If StepName fails, the
					  // ApplyStatement matcher is never run and StepName's failure is what gets
					  // returned.
					  tmpResult = StepNamePropMatcher.MatchCompound(c_.StepName);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					  tmpResult = ApplyStatementPropMatcher.MatchCompound(c_.ApplyStatement);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStep) {
					TdsTptStep c_ = ((TdsTptStep)(compound));
					// The nested loops form a backtracking search: for each binding set StepName
					// accepts, ApplyStatement is tried from that set, and every surviving pair is
					// yielded. Example: if StepName yields two sets and ApplyStatement accepts
					// each once, two results come out; if either matcher yields none, nothing is
					// yielded.
					foreach(var newBs_5 in StepNamePropMatcher.MultiMatchCompound(c_.StepName, friendBs,ctxt)) {
						// friendBs is overwritten with the outer result so the inner matcher
						// extends StepName's bindings instead of the original currBs.
						friendBs = newBs_5;
						foreach(var newBs_6 in ApplyStatementPropMatcher.MultiMatchCompound(c_.ApplyStatement, friendBs,ctxt)) {
							friendBs = newBs_6;
							yield return friendBs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStep _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.StepName` :"); StepNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				// "&" joins the property groups, so with sub-matchers writing A and B the output
				// is (TdsTptStep _: ((@`_.StepName` :A)&(@`_.ApplyStatement` :B))).
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.ApplyStatement` :"); ApplyStatementPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public class TdsTptStepSequenceMatcher: BaseTypeMatcher {
			/// <summary>
			/// A sequence matcher typed on TdsTptStep, used against the whole Steps list, where the
			/// other matchers use a single IMatcher per property.
			/// </summary>
			private ISeqMatcher<TdsTptStep> StepsPropMatcher;
			public TdsTptStepSequenceMatcher(ISeqMatcher<TdsTptStep> StepsPropMatcher) {
				this.StepsPropMatcher = StepsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStepSequence) {
	                IMatchResult result;
					TdsTptStepSequence c_ = ((TdsTptStepSequence)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  // 0 is passed as the start position, so the sequence matcher works over
					  // Steps from its first element. Its result decides the whole match, because
					  // Steps is the only property checked.
					  tmpResult = StepsPropMatcher.Match(0, c_.Steps);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStepSequence) {
					TdsTptStepSequence c_ = ((TdsTptStepSequence)(compound));
					// Every result the sequence matcher produces for Steps from position 0 is
					// yielded directly, each one built on the caller's bindings.
					foreach(var newBs_7 in StepsPropMatcher.MultiMatch(0, c_.Steps, friendBs,ctxt)) {
						friendBs = newBs_7;
						yield return friendBs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStepSequence _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Steps` :"); StepsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public class TdsTptStringConcatenationMatcher: BaseTypeMatcher {
			private IMatcher ConcatenationPropMatcher;
			private IMatcher StringExpressionPropMatcher;
			public TdsTptStringConcatenationMatcher(IMatcher ConcatenationPropMatcher, IMatcher StringExpressionPropMatcher) {
				this.ConcatenationPropMatcher = ConcatenationPropMatcher;
			    this.StringExpressionPropMatcher = StringExpressionPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStringConcatenation) {
	                IMatchResult result;
					TdsTptStringConcatenation c_ = ((TdsTptStringConcatenation)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  // Concatenation is compared as an atom before StringExpression is matched as
					  // a compound. A mismatch on Concatenation returns at once and skips the
					  // StringExpression matcher.
					  tmpResult = ConcatenationPropMatcher.MatchAtom(c_.Concatenation);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					  tmpResult = StringExpressionPropMatcher.MatchCompound(c_.StringExpression);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStringConcatenation) {
					TdsTptStringConcatenation c_ = ((TdsTptStringConcatenation)(compound));
					// For every binding set from the Concatenation atom, the StringExpression
					// matcher is run from that set. Only pairs where both succeed are yielded.
					foreach(var newBs_8 in ConcatenationPropMatcher.MultiMatchAtom(c_.Concatenation, friendBs,ctxt)) {
						friendBs = newBs_8;
						foreach(var newBs_9 in StringExpressionPropMatcher.MultiMatchCompound(c_.StringExpression, friendBs,ctxt)) {
							friendBs = newBs_9;
							yield return friendBs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStringConcatenation _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Concatenation` :"); ConcatenationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.StringExpression` :"); StringExpressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public class TdsTptStringExpressionMatcher: BaseTypeMatcher {
			private IMatcher StringExpressionPropMatcher;
			/// <summary>
			/// The optional StringConcatenation property uses an OptionMatcher: Specified says
			/// whether the pattern expects a value, and its Matcher is consulted only when both the
			/// pattern and the node have one.
			/// </summary>
			private OptionMatcher StringConcatenationPropMatcher;
			public TdsTptStringExpressionMatcher(IMatcher StringExpressionPropMatcher, OptionMatcher StringConcatenationPropMatcher) {
				this.StringExpressionPropMatcher = StringExpressionPropMatcher;
			    this.StringConcatenationPropMatcher = StringConcatenationPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStringExpression) {
	                IMatchResult result;
					TdsTptStringExpression c_ = ((TdsTptStringExpression)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = StringExpressionPropMatcher.MatchCompound(c_.StringExpression);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					    // The optional property matches in two cases only. If the node has a value
					    // and the pattern specifies one, the inner matcher decides; if both are
					    // absent, it is a plain success. A value where none is specified, or none
					    // where one is specified, gives MatchResult.Fail.
					    if (c_.StringConcatenation.HasValue && StringConcatenationPropMatcher.Specified) {
					      tmpResult = StringConcatenationPropMatcher.Matcher.MatchCompound(c_.StringConcatenation.Value);
					    }
					    else if (!c_.StringConcatenation.HasValue && !StringConcatenationPropMatcher.Specified) {
					      tmpResult = new MatchResult(true);
					    }
					    else {
					      tmpResult = MatchResult.Fail;
					    }
					      // All three branches feed this single check, so a failure from the inner
					      // matcher and a presence mismatch both return immediately.
					      if(!tmpResult.Success) {
					        return tmpResult;
					      }
					      result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStringExpression) {
					TdsTptStringExpression c_ = ((TdsTptStringExpression)(compound));
					foreach(var newBs_10 in StringExpressionPropMatcher.MultiMatchCompound(c_.StringExpression, friendBs,ctxt)) {
						friendBs = newBs_10;
					    IEnumerable<IMatchResult> tmpMTchResults;
					      // The same cases as in Match, except that when both are absent, the
					      // current bindings are passed on unchanged as a one-element sequence
					      // instead of a fresh success.
					      if (c_.StringConcatenation.HasValue && StringConcatenationPropMatcher.Specified) {
					        tmpMTchResults = StringConcatenationPropMatcher.Matcher.MultiMatchCompound(c_.StringConcatenation.Value, friendBs, ctxt);
					      }
					      else if (!c_.StringConcatenation.HasValue && !StringConcatenationPropMatcher.Specified) {
					        tmpMTchResults = MatchResult.SingleElementSequence(friendBs);
					      }
					      else {
					        // break leaves the outer foreach, so on a presence mismatch nothing is
					        // yielded. The test does not depend on friendBs, so the mismatch is
					        // found on the first outer result and ends the enumeration there.
					        break;
					      }
					      // Each result of the optional part, already built on StringExpression's
					      // bindings, is yielded as a full match of the node.
					      foreach(var newBs_11 in tmpMTchResults) {
					        friendBs = newBs_11;
							yield return friendBs;
					      }
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStringExpression _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.StringExpression` :"); StringExpressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.StringConcatenation` :"); StringConcatenationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Same shape as TdsTptStringConcatenationMatcher: the Concatenation atom first, then a
		/// required compound, here ValueExpression.
		/// </summary>
		public class TdsTptStringValueExprConcatenationMatcher: BaseTypeMatcher {
			private IMatcher ConcatenationPropMatcher;
			private IMatcher ValueExpressionPropMatcher;
			public TdsTptStringValueExprConcatenationMatcher(IMatcher ConcatenationPropMatcher, IMatcher ValueExpressionPropMatcher) {
				this.ConcatenationPropMatcher = ConcatenationPropMatcher;
			    this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStringValueExprConcatenation) {
	                IMatchResult result;
					TdsTptStringValueExprConcatenation c_ = ((TdsTptStringValueExprConcatenation)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = ConcatenationPropMatcher.MatchAtom(c_.Concatenation);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					  tmpResult = ValueExpressionPropMatcher.MatchCompound(c_.ValueExpression);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStringValueExprConcatenation) {
					TdsTptStringValueExprConcatenation c_ = ((TdsTptStringValueExprConcatenation)(compound));
					// Backtracks over the Concatenation atom's results and feeds each one into the
					// ValueExpression matcher, yielding every combination that survives.
					foreach(var newBs_12 in ConcatenationPropMatcher.MultiMatchAtom(c_.Concatenation, friendBs,ctxt)) {
						friendBs = newBs_12;
						foreach(var newBs_13 in ValueExpressionPropMatcher.MultiMatchCompound(c_.ValueExpression, friendBs,ctxt)) {
							friendBs = newBs_13;
							yield return friendBs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStringValueExprConcatenation _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Concatenation` :"); ConcatenationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.ValueExpression` :"); ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Applies the same optional-property rules as TdsTptStringExpressionMatcher to a required
		/// Expr and an optional Concatenation.
		/// </summary>
		public class TdsTptStringValueExpressionMatcher: BaseTypeMatcher {
			private IMatcher ExprPropMatcher;
			private OptionMatcher ConcatenationPropMatcher;
			public TdsTptStringValueExpressionMatcher(IMatcher ExprPropMatcher, OptionMatcher ConcatenationPropMatcher) {
				this.ExprPropMatcher = ExprPropMatcher;
			    this.ConcatenationPropMatcher = ConcatenationPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStringValueExpression) {
	                IMatchResult result;
					TdsTptStringValueExpression c_ = ((TdsTptStringValueExpression)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = ExprPropMatcher.MatchCompound(c_.Expr);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					    // Concatenation is checked only after Expr has succeeded, so a node whose
					    // Expr fails returns Expr's failure even when the Concatenation presence
					    // would also mismatch.
					    if (c_.Concatenation.HasValue && ConcatenationPropMatcher.Specified) {
					      tmpResult = ConcatenationPropMatcher.Matcher.MatchCompound(c_.Concatenation.Value);
					    }
					    else if (!c_.Concatenation.HasValue && !ConcatenationPropMatcher.Specified) {
					      tmpResult = new MatchResult(true);
					    }
					    else {
					      tmpResult = MatchResult.Fail;
					    }
					      if(!tmpResult.Success) {
					        return tmpResult;
					      }
					      result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStringValueExpression) {
					TdsTptStringValueExpression c_ = ((TdsTptStringValueExpression)(compound));
					foreach(var newBs_14 in ExprPropMatcher.MultiMatchCompound(c_.Expr, friendBs,ctxt)) {
						friendBs = newBs_14;
					    IEnumerable<IMatchResult> tmpMTchResults;
					      if (c_.Concatenation.HasValue && ConcatenationPropMatcher.Specified) {
					        tmpMTchResults = ConcatenationPropMatcher.Matcher.MultiMatchCompound(c_.Concatenation.Value, friendBs, ctxt);
					      }
					      else if (!c_.Concatenation.HasValue && !ConcatenationPropMatcher.Specified) {
					        tmpMTchResults = MatchResult.SingleElementSequence(friendBs);
					      }
					      else {
					        // As in TdsTptStringExpressionMatcher, this break ends the whole
					        // enumeration, so a presence mismatch on Concatenation yields no
					        // results.
					        break;
					      }
					      foreach(var newBs_15 in tmpMTchResults) {
					        friendBs = newBs_15;
							yield return friendBs;
					      }
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStringValueExpression _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Expr` :"); ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Concatenation` :"); ConcatenationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Here the compound StringValueExpr is checked first and the Operator atom second, the
		/// reverse of the concatenation matchers. The order decides which failure Match reports and
		/// which matcher drives the outer loop in MultiMatchCompound.
		/// </summary>
		public class TdsTptStringValueExprWithSignMatcher: BaseTypeMatcher {
			private IMatcher StringValueExprPropMatcher;
			private IMatcher OperatorPropMatcher;
			public TdsTptStringValueExprWithSignMatcher(IMatcher StringValueExprPropMatcher, IMatcher OperatorPropMatcher) {
				this.StringValueExprPropMatcher = StringValueExprPropMatcher;
			    this.OperatorPropMatcher = OperatorPropMatcher;
            }
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptStringValueExprWithSign) {
	                IMatchResult result;
					TdsTptStringValueExprWithSign c_ = ((TdsTptStringValueExprWithSign)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = StringValueExprPropMatcher.MatchCompound(c_.StringValueExpr);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					  // Operator is compared through MatchAtom, so it is matched as a value rather
					  // than walked as a compound.
					  tmpResult = OperatorPropMatcher.MatchAtom(c_.Operator);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptStringValueExprWithSign) {
					TdsTptStringValueExprWithSign c_ = ((TdsTptStringValueExprWithSign)(compound));
					foreach(var newBs_16 in StringValueExprPropMatcher.MultiMatchCompound(c_.StringValueExpr, friendBs,ctxt)) {
						friendBs = newBs_16;
						// For each binding set from StringValueExpr, every way the Operator atom
						// matches from that set is yielded.
						foreach(var newBs_17 in OperatorPropMatcher.MultiMatchAtom(c_.Operator, friendBs,ctxt)) {
							friendBs = newBs_17;
							yield return friendBs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptStringValueExprWithSign _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.StringValueExpr` :"); StringValueExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Operator` :"); OperatorPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Matches a TdsTptUnionAll through its single Applyqueryspec compound. Success and the
		/// bindings come entirely from that one sub-matcher.
		/// </summary>
		public class TdsTptUnionAllMatcher: BaseTypeMatcher {
			private IMatcher ApplyqueryspecPropMatcher;
			public TdsTptUnionAllMatcher(IMatcher ApplyqueryspecPropMatcher) {
				this.ApplyqueryspecPropMatcher = ApplyqueryspecPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptUnionAll) {
	                IMatchResult result;
					TdsTptUnionAll c_ = ((TdsTptUnionAll)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  tmpResult = ApplyqueryspecPropMatcher.MatchCompound(c_.Applyqueryspec);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptUnionAll) {
					TdsTptUnionAll c_ = ((TdsTptUnionAll)(compound));
					// Passes through every result of the Applyqueryspec matcher, each built on the
					// caller's bindings. A node of another type yields nothing.
					foreach(var newBs_18 in ApplyqueryspecPropMatcher.MultiMatchCompound(c_.Applyqueryspec, friendBs,ctxt)) {
						friendBs = newBs_18;
						yield return friendBs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptUnionAll _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Applyqueryspec` :"); ApplyqueryspecPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
            }
		}
	}
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public partial class TdsTptUnitMatcher: BaseTypeMatcher {
			/// <summary>
			/// Sequence matcher over the unit's Stats list of IScriptStat items, used in the same
			/// way as the Steps matcher of TdsTptStepSequenceMatcher.
			/// </summary>
			private ISeqMatcher<IScriptStat> StatsPropMatcher;
			public TdsTptUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher) {
				this.StatsPropMatcher = StatsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is TdsTptUnit) {
	                IMatchResult result;
					TdsTptUnit c_ = ((TdsTptUnit)(compound));
					result = new MatchResult(true);
					IMatchResult tmpResult;
					  // Stats is matched as a whole sequence from position 0, and the unit matches
					  // exactly when that sequence match succeeds.
					  tmpResult = StatsPropMatcher.Match(0, c_.Stats);
					  if(!tmpResult.Success) {
					    return tmpResult;
					  }
					  result = result.Combine(tmpResult);
					return result;
				}
				else {
					return MatchResult.Fail;
				}
            }
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var friendBs = currBs;
				if (compound is TdsTptUnit) {
					TdsTptUnit c_ = ((TdsTptUnit)(compound));
					// Yields each result the sequence matcher produces for Stats from position 0,
					// built on the caller's bindings. A compound that is not a TdsTptUnit yields
					// nothing.
					foreach(var newBs_19 in StatsPropMatcher.MultiMatch(0, c_.Stats, friendBs,ctxt)) {
						friendBs = newBs_19;
						yield return friendBs;
					}
				}
			}
		}
	}
}
