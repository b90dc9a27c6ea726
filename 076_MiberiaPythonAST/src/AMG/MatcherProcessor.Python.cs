/*
 * Matchers for Python syntax nodes (for, while, if/else, class definition, finally, try/except)
 * first check that a compound is the expected node type, then test each of its properties against
 * a per-property matcher given to the constructor. Match checks the properties in a fixed order,
 * stops at the first failure and merges successes with Combine. MultiMatchCompound nests one loop
 * per property and passes the running result from each property into the next, so it yields every
 * combination of alternative results. GenerateMatchinePattern writes a text pattern with one
 * labelled, "&"-joined clause per property. An optional property matches only when the node value
 * and its OptionMatcher are both present or both absent.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches PyFor nodes on six properties: Async, StarTargets, StarExprs, TypeComment, Body
		/// and Else. Async is matched as an atom and the rest as compounds.
		/// </summary>
		public class PyForMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Set once by the constructor. Async, TypeComment and Else use OptionMatcher because
			/// the node may or may not have those properties; the other fields must always match
			/// their property.
			/// </summary>
			private OptionMatcher AsyncPropMatcher;
			private IMatcher StarTargetsPropMatcher;
			private IMatcher StarExprsPropMatcher;
			private OptionMatcher TypeCommentPropMatcher;
			private IMatcher BodyPropMatcher;
			private OptionMatcher ElsePropMatcher;

			public PyForMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, IMatcher StarExprsPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
			{
				this.AsyncPropMatcher = AsyncPropMatcher;
				this.StarTargetsPropMatcher = StarTargetsPropMatcher;
				this.StarExprsPropMatcher = StarExprsPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}

			/// <summary>
			/// Single-result match. It starts from a successful result and combines each property
			/// result into it in declaration order. The first failing property is returned as it
			/// is, so results already combined are discarded. A non-PyFor compound gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is PyFor)
				{
					IMatchResult tmpResult;
					PyFor c = (PyFor)compound;
					ret = new MatchResult(true);
					// Presence rule for an optional property. If both the node's Async and the
					// matcher are present, the inner matcher decides. If both are absent, it
					// succeeds with an empty success. If only one side is present, it fails: a
					// node with no Async checked against a Specified matcher fails here before any
					// other property is looked at.
					if (c.Async.HasValue && AsyncPropMatcher.Specified)
					{
						tmpResult = AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value);
					}
					else if (!c.Async.HasValue && !AsyncPropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					// Returning tmpResult instead of ret means the caller sees the failure that
					// stopped the match.
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					tmpResult = StarTargetsPropMatcher.MatchCompound(c.StarTargets);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					tmpResult = StarExprsPropMatcher.MatchCompound(c.StarExprs);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					if (c.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
					{
						tmpResult = TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value);
					}
					else if (!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					tmpResult = BodyPropMatcher.MatchCompound(c.Body);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					if (c.Else.HasValue && ElsePropMatcher.Specified)
					{
						tmpResult = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}

			/// <summary>
			/// Lazy, backtracking match. Each loop level starts its property's enumeration from the
			/// result produced by the level above. The innermost level yields once per complete
			/// combination. For instance, two StarTargets results that each lead to three Body
			/// results (all other levels single) yield six results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyFor)
				{
					PyFor c = (PyFor)compound;
					IEnumerable<IMatchResult> AsyncpropMatchResult;
					// The presence test depends only on the node and the matcher, never on the
					// loop state. A mismatch therefore ends the sequence before anything has been
					// yielded. The same holds for the nested presence tests below.
					if (c.Async.HasValue && AsyncPropMatcher.Specified)
						AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, currentResult, ctxt);
					else if (!c.Async.HasValue && !AsyncPropMatcher.Specified)
						AsyncpropMatchResult = new[] { currentResult };
					else
						yield break;
					foreach (IMatchResult AsyncMatchResult in AsyncpropMatchResult)
					{
						// currentResult is reassigned before each inner enumeration starts. This
						// makes every property see the bindings gathered by the properties before
						// it in this particular combination.
						currentResult = AsyncMatchResult;
						foreach (IMatchResult StarTargetsMatchResult in StarTargetsPropMatcher.MultiMatchCompound(c.StarTargets, currentResult, ctxt))
						{
							currentResult = StarTargetsMatchResult;
							foreach (IMatchResult StarExprsMatchResult in StarExprsPropMatcher.MultiMatchCompound(c.StarExprs, currentResult, ctxt))
							{
								currentResult = StarExprsMatchResult;
								IEnumerable<IMatchResult> TypeCommentpropMatchResult;
								// This check runs inside three loops but still ends the whole
								// enumeration. As with Async, it can only fail before the first
								// yield.
								if (c.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
									TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, currentResult, ctxt);
								else if (!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
									TypeCommentpropMatchResult = new[] { currentResult };
								else
									yield break;
								foreach (IMatchResult TypeCommentMatchResult in TypeCommentpropMatchResult)
								{
									currentResult = TypeCommentMatchResult;
									foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
									{
										currentResult = BodyMatchResult;
										IEnumerable<IMatchResult> ElsepropMatchResult;
										if (c.Else.HasValue && ElsePropMatcher.Specified)
											ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
										else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
											ElsepropMatchResult = new[] { currentResult };
										else
											yield break;
										foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
										{
											currentResult = ElseMatchResult;
											// Only complete combinations reach this point. Each
											// one carries the accumulated result from all six
											// properties.
											yield return currentResult;
										};
									};
								};
							};
						};
					};
				}
				else
					yield break;
			}

			/// <summary>
			/// Writes "(PyFor _: ((@`_.Async` :…)&amp;(@`_.StarTargets` :…)&amp;…&amp;(@`_.Else`
			/// :…)))". Each property matcher appends its own sub-pattern after the label, and
			/// option matchers are asked for a pattern whether or not they are Specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyFor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Async` :");
				AsyncPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StarTargets` :");
				StarTargetsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StarExprs` :");
				StarExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeComment` :");
				TypeCommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches PyWhile nodes on a required Condition, a required Body and an optional Else.
		/// </summary>
		public class PyWhileMatcher : BaseTypeMatcher
		{
			private IMatcher ConditionPropMatcher;
			private IMatcher BodyPropMatcher;
			private OptionMatcher ElsePropMatcher;

			public PyWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher)
			{
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}

			/// <summary>
			/// Checks Condition, then Body, then Else. It returns the first failing result, or the
			/// combination of all three results when none fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is PyWhile)
				{
					IMatchResult tmpResult;
					PyWhile c = (PyWhile)compound;
					ret = new MatchResult(true);
					tmpResult = ConditionPropMatcher.MatchCompound(c.Condition);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					tmpResult = BodyPropMatcher.MatchCompound(c.Body);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					// Else follows the both-present or both-absent rule. A while loop with an else
					// clause fails against an unspecified Else matcher.
					if (c.Else.HasValue && ElsePropMatcher.Specified)
					{
						tmpResult = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}

			/// <summary>
			/// Nested enumeration in the order Condition, Body, Else. Each Body enumeration starts
			/// from one Condition result, and each Else enumeration from one Body result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyWhile)
				{
					PyWhile c = (PyWhile)compound;
					foreach (IMatchResult ConditionMatchResult in ConditionPropMatcher.MultiMatchCompound(c.Condition, currentResult, ctxt))
					{
						currentResult = ConditionMatchResult;
						foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
						{
							currentResult = BodyMatchResult;
							IEnumerable<IMatchResult> ElsepropMatchResult;
							// A presence mismatch is found on first reach, before any yield, so
							// the sequence is empty.
							if (c.Else.HasValue && ElsePropMatcher.Specified)
								ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
							else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
								ElsepropMatchResult = new[] { currentResult };
							else
								yield break;
							foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
							{
								currentResult = ElseMatchResult;
								yield return currentResult;
							};
						};
					};
				}
				else
					yield break;
			}

			/// <summary>
			/// Same pattern layout as the other matchers, with three clauses: Condition, Body and
			/// Else.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyWhile _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class PyIfElseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates NamedExpr, then Block, then the optional Else. The matchers it uses are
			/// fields of this partial class.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyIfElse)
				{
					PyIfElse c = (PyIfElse)compound;
					foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, currentResult, ctxt))
					{
						currentResult = NamedExprMatchResult;
						foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
						{
							currentResult = BlockMatchResult;
							IEnumerable<IMatchResult> ElsepropMatchResult;
							// Both sides present lets the inner matcher enumerate, both absent
							// passes the result through, and a mixed case ends the sequence empty.
							if (c.Else.HasValue && ElsePropMatcher.Specified)
								ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
							else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
								ElsepropMatchResult = new[] { currentResult };
							else
								yield break;
							foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
							{
								currentResult = ElseMatchResult;
								yield return currentResult;
							};
						};
					};
				}
				else
					yield break;
			}

			/// <summary>
			/// Emits "(PyIfElse _: ((@`_.NamedExpr` :…)&amp;(@`_.Block` :…)&amp;(@`_.Else` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyIfElse _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NamedExpr` :");
				NamedExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Block` :");
				BlockPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches PyClassDef nodes on optional Decorators, the Name atom, optional TailArguments
		/// and a required Block.
		/// </summary>
		public class PyClassDefMatcher : BaseTypeMatcher
		{
			private OptionMatcher DecoratorsPropMatcher;
			private IMatcher NamePropMatcher;
			private OptionMatcher TailArgumentsPropMatcher;
			private IMatcher BlockPropMatcher;

			public PyClassDefMatcher(OptionMatcher DecoratorsPropMatcher, IMatcher NamePropMatcher, OptionMatcher TailArgumentsPropMatcher, IMatcher BlockPropMatcher)
			{
				this.DecoratorsPropMatcher = DecoratorsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.TailArgumentsPropMatcher = TailArgumentsPropMatcher;
				this.BlockPropMatcher = BlockPropMatcher;
			}

			/// <summary>
			/// Order of checks: Decorators, Name, TailArguments, Block. A presence mismatch on
			/// Decorators fails before Name is examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is PyClassDef)
				{
					IMatchResult tmpResult;
					PyClassDef c = (PyClassDef)compound;
					ret = new MatchResult(true);
					if (c.Decorators.HasValue && DecoratorsPropMatcher.Specified)
					{
						tmpResult = DecoratorsPropMatcher.Matcher.MatchCompound(c.Decorators.Value);
					}
					else if (!c.Decorators.HasValue && !DecoratorsPropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					// Name is compared as an atom, unlike the compound properties around it.
					tmpResult = NamePropMatcher.MatchAtom(c.Name);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					// A class written without tail arguments matches only when
					// TailArgumentsPropMatcher is not Specified.
					if (c.TailArguments.HasValue && TailArgumentsPropMatcher.Specified)
					{
						tmpResult = TailArgumentsPropMatcher.Matcher.MatchCompound(c.TailArguments.Value);
					}
					else if (!c.TailArguments.HasValue && !TailArgumentsPropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					tmpResult = BlockPropMatcher.MatchCompound(c.Block);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}

			/// <summary>
			/// Four nested levels, with Name enumerated through MultiMatchAtom. Each Block result
			/// becomes one yielded combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyClassDef)
				{
					PyClassDef c = (PyClassDef)compound;
					IEnumerable<IMatchResult> DecoratorspropMatchResult;
					// This test comes before any loop, so a Decorators mismatch returns an empty
					// sequence right away.
					if (c.Decorators.HasValue && DecoratorsPropMatcher.Specified)
						DecoratorspropMatchResult = DecoratorsPropMatcher.Matcher.MultiMatchCompound(c.Decorators.Value, currentResult, ctxt);
					else if (!c.Decorators.HasValue && !DecoratorsPropMatcher.Specified)
						DecoratorspropMatchResult = new[] { currentResult };
					else
						yield break;
					foreach (IMatchResult DecoratorsMatchResult in DecoratorspropMatchResult)
					{
						currentResult = DecoratorsMatchResult;
						foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
						{
							currentResult = NameMatchResult;
							IEnumerable<IMatchResult> TailArgumentspropMatchResult;
							// The condition does not depend on the loop variables, so a mismatch
							// ends the sequence before the first yield.
							if (c.TailArguments.HasValue && TailArgumentsPropMatcher.Specified)
								TailArgumentspropMatchResult = TailArgumentsPropMatcher.Matcher.MultiMatchCompound(c.TailArguments.Value, currentResult, ctxt);
							else if (!c.TailArguments.HasValue && !TailArgumentsPropMatcher.Specified)
								TailArgumentspropMatchResult = new[] { currentResult };
							else
								yield break;
							foreach (IMatchResult TailArgumentsMatchResult in TailArgumentspropMatchResult)
							{
								currentResult = TailArgumentsMatchResult;
								foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
								{
									currentResult = BlockMatchResult;
									yield return currentResult;
								};
							};
						};
					};
				}
				else
					yield break;
			}

			/// <summary>
			/// Four "&amp;"-joined clauses in the same order as the matching: Decorators, Name,
			/// TailArguments, Block.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyClassDef _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Decorators` :");
				DecoratorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TailArguments` :");
				TailArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Block` :");
				BlockPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches PyFinally nodes by their single Block property.
		/// </summary>
		public class PyFinallyMatcher : BaseTypeMatcher
		{
			private IMatcher BlockPropMatcher;

			public PyFinallyMatcher(IMatcher BlockPropMatcher)
			{
				this.BlockPropMatcher = BlockPropMatcher;
			}

			/// <summary>
			/// With a single property, the result is either the Block failure or an empty success
			/// combined with the Block result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is PyFinally)
				{
					IMatchResult tmpResult;
					PyFinally c = (PyFinally)compound;
					ret = new MatchResult(true);
					tmpResult = BlockPropMatcher.MatchCompound(c.Block);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}

			/// <summary>
			/// Yields each Block result in turn, starting from the incoming result, or nothing for
			/// a non-PyFinally compound.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyFinally)
				{
					PyFinally c = (PyFinally)compound;
					foreach (IMatchResult BlockMatchResult in BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
					{
						currentResult = BlockMatchResult;
						yield return currentResult;
					};
				}
				else
					yield break;
			}

			/// <summary>
			/// Emits "(PyFinally _: ((@`_.Block` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyFinally _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Block` :");
				BlockPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class PyTryExceptsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Excepts holds a sequence of PyExcept nodes, so it uses a sequence matcher rather
			/// than a plain IMatcher. Else and Finally are optional and follow the presence rule.
			/// </summary>
			private IMatcher BodyPropMatcher;
			private ISeqMatcher<PyExcept> ExceptsPropMatcher;
			private OptionMatcher ElsePropMatcher;
			private OptionMatcher FinallyPropMatcher;

			public PyTryExceptsMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher)
			{
				this.BodyPropMatcher = BodyPropMatcher;
				this.ExceptsPropMatcher = ExceptsPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
				this.FinallyPropMatcher = FinallyPropMatcher;
			}

			/// <summary>
			/// Checks Body, then the except list, then Else, then Finally. It stops at the first
			/// failure and otherwise returns all four results combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is PyTryExcepts)
				{
					IMatchResult tmpResult;
					PyTryExcepts c = (PyTryExcepts)compound;
					ret = new MatchResult(true);
					tmpResult = BodyPropMatcher.MatchCompound(c.Body);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					// Passes 0 and the whole Excepts collection to the sequence matcher, which
					// decides the result for the list of except clauses.
					tmpResult = ExceptsPropMatcher.Match(0, c.Excepts);
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					if (c.Else.HasValue && ElsePropMatcher.Specified)
					{
						tmpResult = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
					// A try statement with a finally block fails here unless FinallyPropMatcher is
					// Specified, and the reverse case fails too.
					if (c.Finally.HasValue && FinallyPropMatcher.Specified)
					{
						tmpResult = FinallyPropMatcher.Matcher.MatchCompound(c.Finally.Value);
					}
					else if (!c.Finally.HasValue && !FinallyPropMatcher.Specified)
					{
						tmpResult = new MatchResult(true);
					}
					else
						tmpResult = MatchResult.Fail;
					if (!tmpResult.Success)
						return tmpResult;
					ret = ret.Combine(tmpResult);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
		}
	}
}
