/*
 * Matchers for Python slice, annotation, class, inheritance and arrow-expression nodes, each
 * checking a node's runtime type and then handing each of its properties, in declaration order, to
 * a sub-matcher held in a field. Match gives a single result: it starts from a successful
 * MatchResult, stops at the first property that fails and returns that failure, and otherwise
 * merges each property's result through Combine. MultiMatchCompound instead enumerates every way
 * the properties can match, threading each partial result into the next property's matcher through
 * nested loops so that alternatives are explored lazily, depth first. GenerateMatchinePattern
 * writes a textual pattern built from the same sub-matchers in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class PySliceColonMatcher : BaseTypeMatcher
		{
			#region IMatcher Members
			/// <summary>
			/// Yields one result for each combination of matches of Expr1, Expr2 and ColonExpr,
			/// tried in that order, with each property starting from the result of the one before;
			/// a node of another type yields nothing. For each optional property the node's value
			/// and the option matcher must agree: both present delegates to the matcher, both
			/// absent passes the current result through as a one-element sequence, and any other
			/// pairing ends the enumeration. Example: if Expr1 gives two results and Expr2 and
			/// ColonExpr give one each, two results come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// currentResult begins as currBs so the first property extends whatever the caller
				// has already accumulated.
				IMatchResult currentResult = currBs;
				if(compound is PySliceColon)
				{
					//Compound class: PySliceColon
					PySliceColon c = (PySliceColon)compound;

					//Prop: Expr1

					IEnumerable<IMatchResult> Expr1propMatchResult;
					if(c.Expr1.HasValue && Expr1PropMatcher.Specified)
						Expr1propMatchResult = Expr1PropMatcher.Matcher.MultiMatchCompound(c.Expr1.Value, currentResult,ctxt);
					else if(!c.Expr1.HasValue && !Expr1PropMatcher.Specified)
						Expr1propMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
					else
						yield break;
					// Each Expr1 alternative is pursued fully through Expr2 and ColonExpr before
					// the next one is requested, which gives depth-first backtracking.
					foreach(IMatchResult Expr1MatchResult in Expr1propMatchResult)
					{
						// Resetting currentResult from the loop variable on every pass discards
						// what the inner loops stored, so each Expr2 attempt starts from this
						// Expr1 result alone.
						currentResult = Expr1MatchResult;

						//Prop: Expr2

						IEnumerable<IMatchResult> Expr2propMatchResult;
						// The mismatch test depends only on the node and the option matcher, not
						// on currentResult, so it fails on the first pass if at all; yield break
						// then ends the sequence before anything has been yielded, which gives the
						// same outcome as rejecting every branch.
						if(c.Expr2.HasValue && Expr2PropMatcher.Specified)
							Expr2propMatchResult = Expr2PropMatcher.Matcher.MultiMatchCompound(c.Expr2.Value, currentResult,ctxt);
						else if(!c.Expr2.HasValue && !Expr2PropMatcher.Specified)
							Expr2propMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
						else
							yield break;
						foreach(IMatchResult Expr2MatchResult in Expr2propMatchResult)
						{
							currentResult = Expr2MatchResult;

							//Prop: ColonExpr

							IEnumerable<IMatchResult> ColonExprpropMatchResult;
							if(c.ColonExpr.HasValue && ColonExprPropMatcher.Specified)
								ColonExprpropMatchResult = ColonExprPropMatcher.Matcher.MultiMatchCompound(c.ColonExpr.Value, currentResult,ctxt);
							else if(!c.ColonExpr.HasValue && !ColonExprPropMatcher.Specified)
								ColonExprpropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
							else
								yield break;
							foreach(IMatchResult ColonExprMatchResult in ColonExprpropMatchResult)
							{
								// Every property has matched on this path; the accumulated result
								// is yielded and the loops then resume to look for further
								// combinations.
								currentResult = ColonExprMatchResult;

								//Property: OK
								yield return currentResult;
							}//foreach(IMatchResult ColonExprMatchResult in ColonExprpropMatchResult)
						}//foreach(IMatchResult Expr2MatchResult in Expr2propMatchResult)
					}//foreach(IMatchResult Expr1MatchResult in Expr1propMatchResult)
				}

			}

			/// <summary>
			/// Writes (PySliceColon _: ((@`_.Expr1` :A)&amp;(@`_.Expr2` :B)&amp;(@`_.ColonExpr`
			/// :C))), where A, B and C are whatever the three sub-matchers append; &amp; joins the
			/// per-property clauses and the last two parentheses close the clause list and the
			/// whole pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySliceColon _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Expr1` :");
					Expr1PropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Expr2` :");
					Expr2PropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.ColonExpr` :");
					ColonExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Holds one sub-matcher for the node's Expr property; Match, MultiMatchCompound and
		/// GenerateMatchinePattern all consult only that sub-matcher.
		/// </summary>
		public class PySliceExprMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;

			public PySliceExprMatcher(IMatcher ExprPropMatcher)
			{

				this.ExprPropMatcher = ExprPropMatcher;
			}

			#region IMatcher Members
			/// <summary>
			/// When the Expr sub-matcher fails, its own result object is returned, so callers see
			/// that failure rather than a generic Fail; a node of another type returns
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PySliceExpr)
				{
					//Compound class: PySliceExpr
					IMatchResult ret;
					PySliceExpr c = (PySliceExpr)compound;
					// Seeding with a success means a node whose properties all match returns this
					// result merged with theirs.
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					recResult = ExprPropMatcher.MatchCompound(c.Expr);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Passes currBs to the Expr sub-matcher and re-yields each of its results unchanged,
			/// so this yields exactly as many results as the sub-matcher does; a node of another
			/// type yields an empty sequence. Nothing is matched until the caller iterates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PySliceExpr)
				{
					//Compound class: PySliceExpr
					PySliceExpr c = (PySliceExpr)compound;

					//Prop: Expr
					foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult,ctxt))
					{
						currentResult = ExprMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult ExprMatchResult in ExprpropMatchResult)
				}

			}

			/// <summary>
			/// Example: if the Expr sub-matcher appends X, the builder receives (PySliceExpr _:
			/// ((@`_.Expr` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySliceExpr _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Expr` :");
					ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PySliceMultiple by three properties in order: the first slice through a
		/// compound matcher, the remaining slices through a sequence matcher, and the optional
		/// trailing Comma atom through an option matcher.
		/// </summary>
		public class PySliceMultipleMatcher : BaseTypeMatcher
		{
			private IMatcher SlicePropMatcher;
			private ISeqMatcher<PySlice> SliceSequencePropMatcher;
			/// <summary>
			/// Specified tells whether the pattern expects a comma; its Matcher is consulted only
			/// when both the pattern and the node have one.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

			public PySliceMultipleMatcher(IMatcher SlicePropMatcher, ISeqMatcher<PySlice> SliceSequencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
			{
				this.SlicePropMatcher = SlicePropMatcher;
				this.SliceSequencePropMatcher = SliceSequencePropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
			}

			#region IMatcher Members
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PySliceMultiple)
				{
					//Compound class: PySliceMultiple
					IMatchResult ret;
					PySliceMultiple c = (PySliceMultiple)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					// Properties are checked in order and the first failure returns at once, so a
					// failing Slice means SliceSequence and Comma are never examined.
					recResult = SlicePropMatcher.MatchCompound(c.Slice);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					// The sequence matcher is started at index 0 of SliceSequence, so the whole
					// list is offered to it; what counts as a match of the list is decided by that
					// matcher.
					recResult = SliceSequencePropMatcher.Match(0, c.SliceSequence);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);

					// A comma present on only one side, node or pattern, fails the match; absent
					// on both is a plain success, so an unspecified option matches only nodes
					// without a comma.
					if(c.Comma.HasValue && CommaPropMatcher.Specified)
						recResult = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
					else if(!c.Comma.HasValue && !CommaPropMatcher.Specified)
						recResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
						recResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Nests three loops, Slice outermost, then SliceSequence from index 0, then Comma,
			/// each fed the result the enclosing loop produced. Example: two Slice results, three
			/// sequence results and one Comma result yield six results, in Slice-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PySliceMultiple)
				{
					//Compound class: PySliceMultiple
					PySliceMultiple c = (PySliceMultiple)compound;

					//Prop: Slice
					foreach(IMatchResult SliceMatchResult in SlicePropMatcher.MultiMatchCompound(c.Slice, currentResult,ctxt))
					{
						currentResult = SliceMatchResult;

						//Prop: SliceSequence
						foreach(IMatchResult SliceSequenceMatchResult in SliceSequencePropMatcher.MultiMatch(0,c.SliceSequence, currentResult, ctxt))
						{
							currentResult = SliceSequenceMatchResult;

							//Prop: Comma

							IEnumerable<IMatchResult> CommapropMatchResult;
							// Comma is an atom, so the option's matcher is reached through
							// MultiMatchAtom; the node/pattern mismatch case does not vary between
							// passes, so yield break here ends the sequence before anything has
							// been yielded.
							if(c.Comma.HasValue && CommaPropMatcher.Specified)
								CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult,ctxt);
							else if(!c.Comma.HasValue && !CommaPropMatcher.Specified)
								CommapropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
							else
								yield break;
							foreach(IMatchResult CommaMatchResult in CommapropMatchResult)
							{
								currentResult = CommaMatchResult;

								//Property: OK
								yield return currentResult;
							}//foreach(IMatchResult CommaMatchResult in CommapropMatchResult)
						}//foreach(IMatchResult SliceSequenceMatchResult in SliceSequencepropMatchResult)
					}//foreach(IMatchResult SliceMatchResult in SlicepropMatchResult)
				}

			}

			/// <summary>
			/// Emits the Slice, SliceSequence and Comma clauses joined by &amp;, in the same order
			/// the matching methods visit them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySliceMultiple _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Slice` :");
					SlicePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.SliceSequence` :");
					SliceSequencePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Comma` :");
					CommaPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PySliceSingle through its one Slice property.
		/// </summary>
		public class PySliceSingleMatcher : BaseTypeMatcher
		{
			private IMatcher SlicePropMatcher;

			public PySliceSingleMatcher(IMatcher SlicePropMatcher)
			{

				this.SlicePropMatcher = SlicePropMatcher;
			}

			#region IMatcher Members
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PySliceSingle)
				{
					//Compound class: PySliceSingle
					IMatchResult ret;
					PySliceSingle c = (PySliceSingle)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					// The Slice result is returned as is when it fails; otherwise it is merged
					// into the seeded success.
					recResult = SlicePropMatcher.MatchCompound(c.Slice);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Re-yields each Slice result in the order the sub-matcher produces them; other node
			/// types yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PySliceSingle)
				{
					//Compound class: PySliceSingle
					PySliceSingle c = (PySliceSingle)compound;

					//Prop: Slice
					foreach(IMatchResult SliceMatchResult in SlicePropMatcher.MultiMatchCompound(c.Slice, currentResult,ctxt))
					{
						currentResult = SliceMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult SliceMatchResult in SlicepropMatchResult)
				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PySliceSingle _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Slice` :");
					SlicePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PyAnnotatedStars node through its StarExprs property alone.
		/// </summary>
		public class PyAnnotatedStarsMatcher : BaseTypeMatcher
		{
			private IMatcher StarExprsPropMatcher;

			public PyAnnotatedStarsMatcher(IMatcher StarExprsPropMatcher)
			{

				this.StarExprsPropMatcher = StarExprsPropMatcher;
			}

			#region IMatcher Members
			/// <summary>
			/// Succeeds only when the node is a PyAnnotatedStars and the StarExprs sub-matcher
			/// succeeds; that sub-matcher's failure is returned unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAnnotatedStars)
				{
					//Compound class: PyAnnotatedStars
					IMatchResult ret;
					PyAnnotatedStars c = (PyAnnotatedStars)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					recResult = StarExprsPropMatcher.MatchCompound(c.StarExprs);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Yields nothing for other node types; otherwise each StarExprs result, each extending
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyAnnotatedStars)
				{
					//Compound class: PyAnnotatedStars
					PyAnnotatedStars c = (PyAnnotatedStars)compound;

					//Prop: StarExprs
					foreach(IMatchResult StarExprsMatchResult in StarExprsPropMatcher.MultiMatchCompound(c.StarExprs, currentResult,ctxt))
					{
						currentResult = StarExprsMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult StarExprsMatchResult in StarExprspropMatchResult)
				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAnnotatedStars _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.StarExprs` :");
					StarExprsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PyAnnotatedYield node through its YieldExpr property alone.
		/// </summary>
		public class PyAnnotatedYieldMatcher : BaseTypeMatcher
		{
			private IMatcher YieldExprPropMatcher;

			public PyAnnotatedYieldMatcher(IMatcher YieldExprPropMatcher)
			{

				this.YieldExprPropMatcher = YieldExprPropMatcher;
			}

			#region IMatcher Members
			/// <summary>
			/// Same shape as the other single-property matchers: type check, one sub-match, early
			/// return of its failure, merge of its success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAnnotatedYield)
				{
					//Compound class: PyAnnotatedYield
					IMatchResult ret;
					PyAnnotatedYield c = (PyAnnotatedYield)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					recResult = YieldExprPropMatcher.MatchCompound(c.YieldExpr);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyAnnotatedYield)
				{
					//Compound class: PyAnnotatedYield
					PyAnnotatedYield c = (PyAnnotatedYield)compound;

					//Prop: YieldExpr
					foreach(IMatchResult YieldExprMatchResult in YieldExprPropMatcher.MultiMatchCompound(c.YieldExpr, currentResult,ctxt))
					{
						currentResult = YieldExprMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult YieldExprMatchResult in YieldExprpropMatchResult)
				}

			}

			/// <summary>
			/// Example: with a YieldExpr sub-matcher that appends Y, this writes (PyAnnotatedYield
			/// _: ((@`_.YieldExpr` :Y))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAnnotatedYield _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.YieldExpr` :");
					YieldExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PyClass through ClassName as an atom, an optional Inheritance compound and the
		/// Body compound, in that order.
		/// </summary>
		public class PyClassMatcher : BaseTypeMatcher
		{
			private IMatcher ClassNamePropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher InheritancePropMatcher;
			private IMatcher BodyPropMatcher;

			public PyClassMatcher(IMatcher ClassNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher InheritancePropMatcher, IMatcher BodyPropMatcher)
			{
				this.ClassNamePropMatcher = ClassNamePropMatcher;
				this.InheritancePropMatcher = InheritancePropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}

			#region IMatcher Members
			/// <summary>
			/// Short-circuits: a failing ClassName means Inheritance and Body are never matched,
			/// and the first failing property's result is what the caller receives.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyClass)
				{
					//Compound class: PyClass
					IMatchResult ret;
					PyClass c = (PyClass)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					// ClassName goes through MatchAtom rather than MatchCompound, so its
					// sub-matcher must accept atom values.
					recResult = ClassNamePropMatcher.MatchAtom(c.ClassName);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);

					// An Inheritance clause on the node with no Inheritance pattern, or the
					// reverse, fails; both absent is a success.
					if(c.Inheritance.HasValue && InheritancePropMatcher.Specified)
						recResult = InheritancePropMatcher.Matcher.MatchCompound(c.Inheritance.Value);
					else if(!c.Inheritance.HasValue && !InheritancePropMatcher.Specified)
						recResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
						recResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					recResult = BodyPropMatcher.MatchCompound(c.Body);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Example: a ClassName matcher with one result, Inheritance absent on both sides and a
			/// Body matcher with two results yields two results, each extending the single
			/// ClassName result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyClass)
				{
					//Compound class: PyClass
					PyClass c = (PyClass)compound;

					//Prop: ClassName
					foreach(IMatchResult ClassNameMatchResult in ClassNamePropMatcher.MultiMatchAtom(c.ClassName, currentResult,ctxt))
					{
						currentResult = ClassNameMatchResult;

						//Prop: Inheritance

						IEnumerable<IMatchResult> InheritancepropMatchResult;
						// As for the other optional properties, a node/pattern mismatch ends the
						// sequence with no results, whatever ClassName produced.
						if(c.Inheritance.HasValue && InheritancePropMatcher.Specified)
							InheritancepropMatchResult = InheritancePropMatcher.Matcher.MultiMatchCompound(c.Inheritance.Value, currentResult,ctxt);
						else if(!c.Inheritance.HasValue && !InheritancePropMatcher.Specified)
							InheritancepropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
						else
							yield break;
						foreach(IMatchResult InheritanceMatchResult in InheritancepropMatchResult)
						{
							currentResult = InheritanceMatchResult;

							//Prop: Body
							foreach(IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult,ctxt))
							{
								currentResult = BodyMatchResult;

								//Property: OK
								yield return currentResult;
							}//foreach(IMatchResult BodyMatchResult in BodypropMatchResult)
						}//foreach(IMatchResult InheritanceMatchResult in InheritancepropMatchResult)
					}//foreach(IMatchResult ClassNameMatchResult in ClassNamepropMatchResult)
				}

			}

			/// <summary>
			/// Emits the ClassName, Inheritance and Body clauses joined by &amp;, matching the
			/// order used by Match and MultiMatchCompound.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyClass _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.ClassName` :");
					ClassNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Inheritance` :");
					InheritancePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Body` :");
					BodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a class body by handing its Statements list to a sequence matcher of PyStat
		/// elements.
		/// </summary>
		public class PyClassBodyMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyStat> StatementsPropMatcher;

			public PyClassBodyMatcher(ISeqMatcher<PyStat> StatementsPropMatcher)
			{

				this.StatementsPropMatcher = StatementsPropMatcher;
			}

			#region IMatcher Members
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyClassBody)
				{
					//Compound class: PyClassBody
					IMatchResult ret;
					PyClassBody c = (PyClassBody)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					// Index 0 makes the sequence matcher start at the first statement.
					recResult = StatementsPropMatcher.Match(0, c.Statements);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Yields each result of the sequence matcher's MultiMatch from index 0; if that
			/// matcher yields nothing, the body does not match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyClassBody)
				{
					//Compound class: PyClassBody
					PyClassBody c = (PyClassBody)compound;

					//Prop: Statements
					foreach(IMatchResult StatementsMatchResult in StatementsPropMatcher.MultiMatch(0, c.Statements, currentResult, ctxt))
					{
						currentResult = StatementsMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult StatementsMatchResult in StatementspropMatchResult)
				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyClassBody _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Statements` :");
					StatementsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches the superclass list of a class header through a sequence matcher of
		/// PyExprAtomExpr elements.
		/// </summary>
		public class PyInheritanceMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyExprAtomExpr> SuperClassesPropMatcher;

			public PyInheritanceMatcher(ISeqMatcher<PyExprAtomExpr> SuperClassesPropMatcher)
			{

				this.SuperClassesPropMatcher = SuperClassesPropMatcher;
			}

			#region IMatcher Members
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyInheritance)
				{
					//Compound class: PyInheritance
					IMatchResult ret;
					PyInheritance c = (PyInheritance)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					// The superclass list is offered to the sequence matcher from its first
					// element; its failure is returned unchanged.
					recResult = SuperClassesPropMatcher.Match(0, c.SuperClasses);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			/// <summary>
			/// Re-yields every way the sequence matcher can match SuperClasses from index 0, each
			/// extending currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyInheritance)
				{
					//Compound class: PyInheritance
					PyInheritance c = (PyInheritance)compound;

					//Prop: SuperClasses
					foreach(IMatchResult SuperClassesMatchResult in SuperClassesPropMatcher.MultiMatch(0, c.SuperClasses, currentResult, ctxt))
					{
						currentResult = SuperClassesMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult SuperClassesMatchResult in SuperClassespropMatchResult)
				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyInheritance _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.SuperClasses` :");
					SuperClassesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}

		/// <summary>
		/// Matches a PyArrowExpr by its Expr property; it mirrors PySliceExprMatcher apart from the
		/// node type checked and the type name written to the pattern.
		/// </summary>
		public class PyArrowExprMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;

			public PyArrowExprMatcher(IMatcher ExprPropMatcher)
			{

				this.ExprPropMatcher = ExprPropMatcher;
			}

			#region IMatcher Members
			/// <summary>
			/// A node of another type fails with MatchResult.Fail before the Expr sub-matcher is
			/// consulted.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyArrowExpr)
				{
					//Compound class: PyArrowExpr
					IMatchResult ret;
					PyArrowExpr c = (PyArrowExpr)compound;
					ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
					IMatchResult recResult;

					recResult = ExprPropMatcher.MatchCompound(c.Expr);
					if(!recResult.Success)
						return recResult;
					ret = ret.Combine(recResult);
					return ret;
				}
				else
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is PyArrowExpr)
				{
					//Compound class: PyArrowExpr
					PyArrowExpr c = (PyArrowExpr)compound;

					//Prop: Expr
					foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult,ctxt))
					{
						currentResult = ExprMatchResult;

						//Property: OK
						yield return currentResult;
					}//foreach(IMatchResult ExprMatchResult in ExprpropMatchResult)
				}

			}

			/// <summary>
			/// Example: with an Expr sub-matcher that appends E, this writes (PyArrowExpr _:
			/// ((@`_.Expr` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyArrowExpr _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Expr` :");
					ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
			#endregion
		}
	}
}
