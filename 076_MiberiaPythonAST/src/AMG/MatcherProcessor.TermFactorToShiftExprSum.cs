/*
 * Matches Python expression nodes of the term, shift and bitwise kinds against per-property
 * sub-matchers, and prints each matcher back as pattern text. Each matcher first checks the
 * runtime type of the compound, then hands each child property to the IMatcher it was built with,
 * in a fixed order. Match returns a single result and stops at the first failing property.
 * MultiMatchCompound threads one running result through nested enumerations and so yields every
 * combination of child alternatives. GenerateMatchinePattern writes a parenthesised type header
 * and then appends each child matcher's own pattern under an "@`_.Property` :" label.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		public partial class PyTermFactorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Single-answer check: a compound of any other type gives MatchResult.Fail, while a
			/// failing Factor gives back the Factor matcher's own failed result, so the caller sees
			/// the failure of the sub-match itself.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTermFactor)
				{
					var PyTermFactorInstance = (PyTermFactor)compound;
					var result = new MatchResult(true);
					// Factor is the only property checked, so the combined result is the fresh
					// success result merged with whatever the Factor matcher reports.
					var FactorResult = FactorPropMatcher.MatchCompound(PyTermFactorInstance.Factor);
					if (!FactorResult.Success)
						return FactorResult;
					result = result.Combine(FactorResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Backtracking form: every alternative the Factor matcher yields for the child, given
			/// the incoming bindings in currBs, is passed straight on; a compound of the wrong type
			/// yields an empty sequence rather than a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyTermFactor)
				{
					var PyTermFactorInstance = (PyTermFactor)compound;
					// The iterator is lazy, so no Factor alternative is computed until the caller
					// pulls the next result.
					foreach(var FactorMatchResult in FactorPropMatcher.MultiMatchCompound(PyTermFactorInstance.Factor, currentResult, ctxt))
					{
						currentResult = FactorMatchResult;
						yield return currentResult;
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// For a Factor sub-pattern X this writes "(PyTermFactor _: ((@`_.Factor` :X)))", with
			/// three opening and three closing parentheses around the sub-pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTermFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Factor` :");
				FactorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for binary term nodes with Factor, Operator and Term children, each tested by
		/// its own sub-matcher.
		/// </summary>
		public class PyTermOpFactorMatcher : BaseTypeMatcher
		{
			private IMatcher FactorPropMatcher;
			private IMatcher OperatorPropMatcher;
			private IMatcher TermPropMatcher;
			/// <summary>
			/// The three sub-matchers are stored as given; the constructor does no checks, and the
			/// order of its parameters is the order in which the children are tested.
			/// </summary>
			public PyTermOpFactorMatcher(IMatcher FactorPropMatcher, IMatcher OperatorPropMatcher, IMatcher TermPropMatcher)
			{
				this.FactorPropMatcher = FactorPropMatcher;
				this.OperatorPropMatcher = OperatorPropMatcher;
				this.TermPropMatcher = TermPropMatcher;
			}
			/// <summary>
			/// Tests Factor, then Operator, then Term, and returns as soon as one fails, so with a
			/// failing Factor the Operator and Term matchers are never called.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTermOpFactor)
				{
					var PyTermOpFactorInstance = (PyTermOpFactor)compound;
					var result = new MatchResult(true);
					var FactorResult = FactorPropMatcher.MatchCompound(PyTermOpFactorInstance.Factor);
					if (!FactorResult.Success)
						return FactorResult;
					result = result.Combine(FactorResult);
					// The operator is matched through MatchAtom, unlike the two children on either
					// side, which go through MatchCompound.
					var OperatorResult = OperatorPropMatcher.MatchAtom(PyTermOpFactorInstance.Operator);
					if (!OperatorResult.Success)
						return OperatorResult;
					result = result.Combine(OperatorResult);
					var TermResult = TermPropMatcher.MatchCompound(PyTermOpFactorInstance.Term);
					if (!TermResult.Success)
						return TermResult;
					result = result.Combine(TermResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Enumerates the cross product of alternatives: with 2 Factor results, 1 Operator
			/// result and 3 Term results per path, up to 2 × 1 × 3 = 6 results are yielded, each
			/// carrying the bindings built up along its path.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyTermOpFactor)
				{
					var PyTermOpFactorInstance = (PyTermOpFactor)compound;
					foreach(var FactorMatchResult in FactorPropMatcher.MultiMatchCompound(PyTermOpFactorInstance.Factor, currentResult, ctxt))
					{
						currentResult = FactorMatchResult;
						// The inner enumeration is created with the current value of
						// currentResult, so later reassignments inside the loops do not change the
						// bindings this enumeration already started from.
						foreach(var OperatorMatchResult in OperatorPropMatcher.MultiMatchAtom(PyTermOpFactorInstance.Operator, currentResult, ctxt))
						{
							currentResult = OperatorMatchResult;
							// Only complete paths are yielded; if any level yields nothing for
							// some alternative, that branch adds nothing to the output.
							foreach(var TermMatchResult in TermPropMatcher.MultiMatchCompound(PyTermOpFactorInstance.Term, currentResult, ctxt))
							{
								currentResult = TermMatchResult;
								yield return currentResult;
							}
						}
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Produces "(PyTermOpFactor _: ((@`_.Factor` :F)&amp;(@`_.Operator` :O)&amp;(@`_.Term`
			/// :T)))" for sub-patterns F, O and T, with "&amp;" joining the property clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTermOpFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Factor` :");
				FactorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The separator goes only between clauses, never after the last one.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Term` :");
				TermPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for nodes that join a ShiftExpr child and a BitwiseAnd child; both children are
		/// compounds.
		/// </summary>
		public class PyBitwiseAndOpShiftMatcher : BaseTypeMatcher
		{
			private IMatcher ShiftExprPropMatcher;
			private IMatcher BitwiseAndPropMatcher;
			public PyBitwiseAndOpShiftMatcher(IMatcher ShiftExprPropMatcher, IMatcher BitwiseAndPropMatcher)
			{
				this.ShiftExprPropMatcher = ShiftExprPropMatcher;
				this.BitwiseAndPropMatcher = BitwiseAndPropMatcher;
			}
			/// <summary>
			/// ShiftExpr is tested before BitwiseAnd, so a failing ShiftExpr returns its own result
			/// and the BitwiseAnd matcher is skipped.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseAndOpShift)
				{
					var PyBitwiseAndOpShiftInstance = (PyBitwiseAndOpShift)compound;
					var result = new MatchResult(true);
					var ShiftExprResult = ShiftExprPropMatcher.MatchCompound(PyBitwiseAndOpShiftInstance.ShiftExpr);
					if (!ShiftExprResult.Success)
						return ShiftExprResult;
					result = result.Combine(ShiftExprResult);
					var BitwiseAndResult = BitwiseAndPropMatcher.MatchCompound(PyBitwiseAndOpShiftInstance.BitwiseAnd);
					if (!BitwiseAndResult.Success)
						return BitwiseAndResult;
					result = result.Combine(BitwiseAndResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Each ShiftExpr alternative becomes the starting bindings for the BitwiseAnd matcher,
			/// so for example 2 × 2 alternatives yield up to four results.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseAndOpShift)
				{
					var PyBitwiseAndOpShiftInstance = (PyBitwiseAndOpShift)compound;
					foreach(var ShiftExprMatchResult in ShiftExprPropMatcher.MultiMatchCompound(PyBitwiseAndOpShiftInstance.ShiftExpr, currentResult, ctxt))
					{
						currentResult = ShiftExprMatchResult;
						foreach(var BitwiseAndMatchResult in BitwiseAndPropMatcher.MultiMatchCompound(PyBitwiseAndOpShiftInstance.BitwiseAnd, currentResult, ctxt))
						{
							currentResult = BitwiseAndMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// The property clauses are written in the same order as the checks in Match, ShiftExpr
			/// first.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseAndOpShift _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ShiftExpr` :");
				ShiftExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BitwiseAnd` :");
				BitwiseAndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-child form of the bitwise-and node: only its ShiftExpr property is tested.
		/// </summary>
		public class PyBitwiseAndShiftMatcher : BaseTypeMatcher
		{
			private IMatcher ShiftExprPropMatcher;
			public PyBitwiseAndShiftMatcher(IMatcher ShiftExprPropMatcher)
			{
				this.ShiftExprPropMatcher = ShiftExprPropMatcher;
			}
			/// <summary>
			/// A non-matching type returns MatchResult.Fail; otherwise the outcome depends only on
			/// the ShiftExpr sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseAndShift)
				{
					var PyBitwiseAndShiftInstance = (PyBitwiseAndShift)compound;
					var result = new MatchResult(true);
					var ShiftExprResult = ShiftExprPropMatcher.MatchCompound(PyBitwiseAndShiftInstance.ShiftExpr);
					if (!ShiftExprResult.Success)
						return ShiftExprResult;
					result = result.Combine(ShiftExprResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Passes on each ShiftExpr alternative in the order the sub-matcher yields them, and
			/// yields nothing when the node is of another type.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseAndShift)
				{
					var PyBitwiseAndShiftInstance = (PyBitwiseAndShift)compound;
					foreach(var ShiftExprMatchResult in ShiftExprPropMatcher.MultiMatchCompound(PyBitwiseAndShiftInstance.ShiftExpr, currentResult, ctxt))
					{
						currentResult = ShiftExprMatchResult;
						yield return currentResult;
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Writes "(PyBitwiseAndShift _: ((@`_.ShiftExpr` :S)))" around the ShiftExpr
			/// sub-pattern S.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseAndShift _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ShiftExpr` :");
				ShiftExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for nodes holding a BitwiseXor child and a BitwiseOr child.
		/// </summary>
		public class PyBitwiseOrOpXorMatcher : BaseTypeMatcher
		{
			private IMatcher BitwiseXorPropMatcher;
			private IMatcher BitwiseOrPropMatcher;
			public PyBitwiseOrOpXorMatcher(IMatcher BitwiseXorPropMatcher, IMatcher BitwiseOrPropMatcher)
			{
				this.BitwiseXorPropMatcher = BitwiseXorPropMatcher;
				this.BitwiseOrPropMatcher = BitwiseOrPropMatcher;
			}
			/// <summary>
			/// BitwiseXor is checked first and BitwiseOr second; the first failure ends the method
			/// and its result is returned unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseOrOpXor)
				{
					var PyBitwiseOrOpXorInstance = (PyBitwiseOrOpXor)compound;
					var result = new MatchResult(true);
					var BitwiseXorResult = BitwiseXorPropMatcher.MatchCompound(PyBitwiseOrOpXorInstance.BitwiseXor);
					if (!BitwiseXorResult.Success)
						return BitwiseXorResult;
					result = result.Combine(BitwiseXorResult);
					// Reached only after BitwiseXor succeeded, so its bindings are already merged
					// into result before BitwiseOr is combined in.
					var BitwiseOrResult = BitwiseOrPropMatcher.MatchCompound(PyBitwiseOrOpXorInstance.BitwiseOr);
					if (!BitwiseOrResult.Success)
						return BitwiseOrResult;
					result = result.Combine(BitwiseOrResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Nested enumeration: the BitwiseOr matcher runs once for every BitwiseXor
			/// alternative, starting each time from that alternative's bindings.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseOrOpXor)
				{
					var PyBitwiseOrOpXorInstance = (PyBitwiseOrOpXor)compound;
					foreach(var BitwiseXorMatchResult in BitwiseXorPropMatcher.MultiMatchCompound(PyBitwiseOrOpXorInstance.BitwiseXor, currentResult, ctxt))
					{
						currentResult = BitwiseXorMatchResult;
						// If the BitwiseOr matcher yields nothing for a given BitwiseXor
						// alternative, the outer loop goes on to the next alternative without
						// yielding.
						foreach(var BitwiseOrMatchResult in BitwiseOrPropMatcher.MultiMatchCompound(PyBitwiseOrOpXorInstance.BitwiseOr, currentResult, ctxt))
						{
							currentResult = BitwiseOrMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Clause order here is BitwiseXor then BitwiseOr, matching the test order in Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseOrOpXor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BitwiseXor` :");
				BitwiseXorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BitwiseOr` :");
				BitwiseOrPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-child form of the bitwise-or node: only the BitwiseXor property is tested.
		/// </summary>
		public class PyBitwiseOrXorMatcher : BaseTypeMatcher
		{
			private IMatcher BitwiseXorPropMatcher;
			public PyBitwiseOrXorMatcher(IMatcher BitwiseXorPropMatcher)
			{
				this.BitwiseXorPropMatcher = BitwiseXorPropMatcher;
			}
			/// <summary>
			/// Gives MatchResult.Fail for other node types, and otherwise the BitwiseXor result
			/// merged into a fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseOrXor)
				{
					var PyBitwiseOrXorInstance = (PyBitwiseOrXor)compound;
					var result = new MatchResult(true);
					var BitwiseXorResult = BitwiseXorPropMatcher.MatchCompound(PyBitwiseOrXorInstance.BitwiseXor);
					if (!BitwiseXorResult.Success)
						return BitwiseXorResult;
					result = result.Combine(BitwiseXorResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result for each BitwiseXor alternative; a node of another type gives an
			/// empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseOrXor)
				{
					var PyBitwiseOrXorInstance = (PyBitwiseOrXor)compound;
					foreach(var BitwiseXorMatchResult in BitwiseXorPropMatcher.MultiMatchCompound(PyBitwiseOrXorInstance.BitwiseXor, currentResult, ctxt))
					{
						currentResult = BitwiseXorMatchResult;
						yield return currentResult;
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// For sub-pattern X this writes "(PyBitwiseOrXor _: ((@`_.BitwiseXor` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseOrXor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BitwiseXor` :");
				BitwiseXorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-child form of the bitwise-xor node: only the BitwiseAnd property is tested.
		/// </summary>
		public class PyBitwiseXorAndMatcher : BaseTypeMatcher
		{
			private IMatcher BitwiseAndPropMatcher;
			public PyBitwiseXorAndMatcher(IMatcher BitwiseAndPropMatcher)
			{
				this.BitwiseAndPropMatcher = BitwiseAndPropMatcher;
			}
			/// <summary>
			/// The outcome depends only on the node type and the BitwiseAnd sub-matcher; no other
			/// property of the node is read.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseXorAnd)
				{
					var PyBitwiseXorAndInstance = (PyBitwiseXorAnd)compound;
					var result = new MatchResult(true);
					var BitwiseAndResult = BitwiseAndPropMatcher.MatchCompound(PyBitwiseXorAndInstance.BitwiseAnd);
					if (!BitwiseAndResult.Success)
						return BitwiseAndResult;
					result = result.Combine(BitwiseAndResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Every BitwiseAnd alternative is passed on unchanged as it arrives.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseXorAnd)
				{
					var PyBitwiseXorAndInstance = (PyBitwiseXorAnd)compound;
					foreach(var BitwiseAndMatchResult in BitwiseAndPropMatcher.MultiMatchCompound(PyBitwiseXorAndInstance.BitwiseAnd, currentResult, ctxt))
					{
						currentResult = BitwiseAndMatchResult;
						yield return currentResult;
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Produces "(PyBitwiseXorAnd _: ((@`_.BitwiseAnd` :A)))" for the BitwiseAnd
			/// sub-pattern A.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseXorAnd _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BitwiseAnd` :");
				BitwiseAndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for nodes joining a BitwiseAnd child and a BitwiseXor child, each tested by its
		/// own sub-matcher.
		/// </summary>
		public class PyBitwiseXorOpAndMatcher : BaseTypeMatcher
		{
			private IMatcher BitwiseAndPropMatcher;
			private IMatcher BitwiseXorPropMatcher;
			public PyBitwiseXorOpAndMatcher(IMatcher BitwiseAndPropMatcher, IMatcher BitwiseXorPropMatcher)
			{
				this.BitwiseAndPropMatcher = BitwiseAndPropMatcher;
				this.BitwiseXorPropMatcher = BitwiseXorPropMatcher;
			}
			/// <summary>
			/// BitwiseAnd is tested before BitwiseXor, the reverse of the order in which those two
			/// properties appear in PyBitwiseOrOpXorMatcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyBitwiseXorOpAnd)
				{
					var PyBitwiseXorOpAndInstance = (PyBitwiseXorOpAnd)compound;
					var result = new MatchResult(true);
					var BitwiseAndResult = BitwiseAndPropMatcher.MatchCompound(PyBitwiseXorOpAndInstance.BitwiseAnd);
					if (!BitwiseAndResult.Success)
						return BitwiseAndResult;
					result = result.Combine(BitwiseAndResult);
					var BitwiseXorResult = BitwiseXorPropMatcher.MatchCompound(PyBitwiseXorOpAndInstance.BitwiseXor);
					if (!BitwiseXorResult.Success)
						return BitwiseXorResult;
					result = result.Combine(BitwiseXorResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Each BitwiseAnd alternative seeds a fresh BitwiseXor enumeration, so the number of
			/// results is the sum over BitwiseAnd alternatives of their BitwiseXor alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyBitwiseXorOpAnd)
				{
					var PyBitwiseXorOpAndInstance = (PyBitwiseXorOpAnd)compound;
					foreach(var BitwiseAndMatchResult in BitwiseAndPropMatcher.MultiMatchCompound(PyBitwiseXorOpAndInstance.BitwiseAnd, currentResult, ctxt))
					{
						currentResult = BitwiseAndMatchResult;
						foreach(var BitwiseXorMatchResult in BitwiseXorPropMatcher.MultiMatchCompound(PyBitwiseXorOpAndInstance.BitwiseXor, currentResult, ctxt))
						{
							currentResult = BitwiseXorMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Writes the BitwiseAnd clause, then "&amp;", then the BitwiseXor clause, all inside
			/// the "(PyBitwiseXorOpAnd _: (...))" header.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyBitwiseXorOpAnd _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BitwiseAnd` :");
				BitwiseAndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BitwiseXor` :");
				BitwiseXorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher for binary shift nodes with Sum, Operator and ShiftExpr children; the operator
		/// is matched as an atom.
		/// </summary>
		public class PyShiftExprOpSumMatcher : BaseTypeMatcher
		{
			private IMatcher SumPropMatcher;
			private IMatcher OperatorPropMatcher;
			private IMatcher ShiftExprPropMatcher;
			public PyShiftExprOpSumMatcher(IMatcher SumPropMatcher, IMatcher OperatorPropMatcher, IMatcher ShiftExprPropMatcher)
			{
				this.SumPropMatcher = SumPropMatcher;
				this.OperatorPropMatcher = OperatorPropMatcher;
				this.ShiftExprPropMatcher = ShiftExprPropMatcher;
			}
			/// <summary>
			/// Checks Sum, then Operator, then ShiftExpr, returning the first failed sub-result;
			/// only when all three succeed is the merged result returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyShiftExprOpSum)
				{
					var PyShiftExprOpSumInstance = (PyShiftExprOpSum)compound;
					var result = new MatchResult(true);
					var SumResult = SumPropMatcher.MatchCompound(PyShiftExprOpSumInstance.Sum);
					if (!SumResult.Success)
						return SumResult;
					result = result.Combine(SumResult);
					// The operator goes through MatchAtom while Sum and ShiftExpr go through
					// MatchCompound.
					var OperatorResult = OperatorPropMatcher.MatchAtom(PyShiftExprOpSumInstance.Operator);
					if (!OperatorResult.Success)
						return OperatorResult;
					result = result.Combine(OperatorResult);
					var ShiftExprResult = ShiftExprPropMatcher.MatchCompound(PyShiftExprOpSumInstance.ShiftExpr);
					if (!ShiftExprResult.Success)
						return ShiftExprResult;
					result = result.Combine(ShiftExprResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Three nested enumerations: the bindings from a Sum alternative feed the Operator
			/// matcher, and each Operator alternative then feeds the ShiftExpr matcher.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyShiftExprOpSum)
				{
					var PyShiftExprOpSumInstance = (PyShiftExprOpSum)compound;
					foreach(var SumMatchResult in SumPropMatcher.MultiMatchCompound(PyShiftExprOpSumInstance.Sum, currentResult, ctxt))
					{
						currentResult = SumMatchResult;
						foreach(var OperatorMatchResult in OperatorPropMatcher.MultiMatchAtom(PyShiftExprOpSumInstance.Operator, currentResult, ctxt))
						{
							currentResult = OperatorMatchResult;
							// A result is yielded only at this innermost level, so each output has
							// passed all three sub-matchers along one path.
							foreach(var ShiftExprMatchResult in ShiftExprPropMatcher.MultiMatchCompound(PyShiftExprOpSumInstance.ShiftExpr, currentResult, ctxt))
							{
								currentResult = ShiftExprMatchResult;
								yield return currentResult;
							}
						}
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// Produces "(PyShiftExprOpSum _: ((@`_.Sum` :S)&amp;(@`_.Operator`
			/// :O)&amp;(@`_.ShiftExpr` :E)))" with the clauses in the same order as the checks.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyShiftExprOpSum _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sum` :");
				SumPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ShiftExpr` :");
				ShiftExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-child form of the shift node: only the Sum property is tested.
		/// </summary>
		public class PyShiftExprSumMatcher : BaseTypeMatcher
		{
			private IMatcher SumPropMatcher;
			public PyShiftExprSumMatcher(IMatcher SumPropMatcher)
			{
				this.SumPropMatcher = SumPropMatcher;
			}
			/// <summary>
			/// MatchResult.Fail for other node types; otherwise success depends only on the Sum
			/// sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyShiftExprSum)
				{
					var PyShiftExprSumInstance = (PyShiftExprSum)compound;
					var result = new MatchResult(true);
					var SumResult = SumPropMatcher.MatchCompound(PyShiftExprSumInstance.Sum);
					if (!SumResult.Success)
						return SumResult;
					result = result.Combine(SumResult);
					return result;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each Sum alternative in turn, starting from the bindings in currBs; for a
			/// node of another type nothing is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult>
					MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is PyShiftExprSum)
				{
					var PyShiftExprSumInstance = (PyShiftExprSum)compound;
					foreach(var SumMatchResult in SumPropMatcher.MultiMatchCompound(PyShiftExprSumInstance.Sum, currentResult, ctxt))
					{
						currentResult = SumMatchResult;
						yield return currentResult;
					}
				}
				else
				{
				}
				yield break;
			}


			/// <summary>
			/// For sub-pattern S this writes "(PyShiftExprSum _: ((@`_.Sum` :S)))", closing the
			/// three parentheses opened before the clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyShiftExprSum _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sum` :");
				SumPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
