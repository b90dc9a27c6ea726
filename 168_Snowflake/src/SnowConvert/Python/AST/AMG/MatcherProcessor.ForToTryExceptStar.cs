/*
 * Checks Python syntax-tree nodes against patterns, one matcher class per node kind: class
 * definitions, for loops, while loops, finally blocks, try/except statements and try/except-star
 * statements. Each matcher holds one sub-matcher per property of its node and always visits those
 * properties in the same fixed order. Match gives one yes/no result built by combining each
 * property's result. MultiMatchCompound instead carries a binding result from property to property
 * and yields every combination the sub-matchers allow. GenerateMatchinePattern writes the same
 * structure out as text, and optional properties go through an OptionMatcher that must agree with
 * the node on whether the value is present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;


namespace Snowflake.SnowConvert.Python.AST.AMG {
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{

		#region Nested types: PyClassDefMatcher
		public partial class PyClassDefMatcher: BaseTypeMatcher {

			/// <summary>
			/// Visits Decorators, Name, TailArguments and Block in that order, nesting one loop per
			/// property so each candidate from one property is extended by every candidate of the
			/// next, depth first. A node that is not a PyClassDef yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult __prevMbs__ = currBs;
				if (compound is PyClassDef) {
					PyClassDef cast_ = (PyClassDef)compound;

					IEnumerable<IMatchResult> iterator_266 ;
					// Optional-property rule: if the node has a value and the matcher is
					// specified, the inner matcher decides; if both are absent, the current result
					// passes through as the only candidate; if only one side is present, the
					// enumeration ends with no results.
					if (cast_.Decorators.HasValue && DecoratorsPropMatcher.Specified) { iterator_266 = DecoratorsPropMatcher.Matcher.MultiMatchCompound(cast_.Decorators.Value, __prevMbs__, ctxt); }
					else if (!cast_.Decorators.HasValue && !DecoratorsPropMatcher.Specified) { iterator_266 = MatchResult.SingleElementSequence(__prevMbs__); }
					else { yield break; }

					// __prevMbs__ is reassigned at the top of every loop, so each inner step
					// starts from the result its own enclosing loop produced, not from a value
					// left by an earlier branch.
					foreach (var __mbs__ in iterator_266) {
						__prevMbs__ = __mbs__;

						foreach (var __mbs2__ in NamePropMatcher.MultiMatchAtom(cast_.Name, __prevMbs__, ctxt)) {
							__prevMbs__ = __mbs2__;

							IEnumerable<IMatchResult> iterator_267 ;
							if (cast_.TailArguments.HasValue && TailArgumentsPropMatcher.Specified) { iterator_267 = TailArgumentsPropMatcher.Matcher.MultiMatchCompound(cast_.TailArguments.Value, __prevMbs__, ctxt); }
							else if (!cast_.TailArguments.HasValue && !TailArgumentsPropMatcher.Specified) { iterator_267 = MatchResult.SingleElementSequence(__prevMbs__); }
							else { yield break; }

							foreach (var __mbs3__ in iterator_267) {
								__prevMbs__ = __mbs3__;

							// This loop is nested inside the TailArguments loop, so Block is
							// matched once for every TailArguments candidate.
							foreach (var __mbs4__ in BlockPropMatcher.MultiMatchCompound(cast_.Block, __prevMbs__, ctxt)) {
								__prevMbs__ = __mbs4__;

								// Only results that got through all four properties reach this
								// point, so each yielded value holds the bindings of a full match.
								yield return __prevMbs__;
							}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PyClassDef _: (" and then one "(@`_.Prop` :…)" group per property, joined
			/// by "&amp;", where each group's body comes from that property's own matcher, and
			/// closes with "))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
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
		#endregion
		#region Nested types: PyForMatcher
		/// <summary>
		/// Matches PyFor nodes through seven property matchers; Async, BackSlash, TypeComment and
		/// Else are optional and use OptionMatcher, while StarTargets, StarExprs and Body are
		/// always matched.
		/// </summary>
		public class PyForMatcher: BaseTypeMatcher {

			/// <summary>
			/// The OptionMatcher fields pair with the node's optional properties; the IMatcher
			/// fields pair with properties that are matched directly, with no presence check.
			/// </summary>
			OptionMatcher AsyncPropMatcher; 	IMatcher StarTargetsPropMatcher; 	OptionMatcher BackSlashPropMatcher; 	IMatcher StarExprsPropMatcher; 	OptionMatcher TypeCommentPropMatcher; 	IMatcher BodyPropMatcher; 	OptionMatcher ElsePropMatcher; 
			/// <summary>
			/// Stores the matchers as given, with no null checks; a null matcher would only fail
			/// later, when Match or pattern generation uses it.
			/// </summary>
			public PyForMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, OptionMatcher BackSlashPropMatcher, IMatcher StarExprsPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher) {
				this.AsyncPropMatcher = AsyncPropMatcher;
				this.StarTargetsPropMatcher = StarTargetsPropMatcher;
				this.BackSlashPropMatcher = BackSlashPropMatcher;
				this.StarExprsPropMatcher = StarExprsPropMatcher;
				this.TypeCommentPropMatcher = TypeCommentPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			/// <summary>
			/// Checks the seven properties in declaration order and stops at the first failure, so
			/// later properties are never examined once an earlier one fails. A node of another
			/// type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult __mbs__;
				if (compound is PyFor) {
					PyFor cast_ = (PyFor)compound;

					// Starts from a successful empty result so each passing property can be folded
					// in with Combine.
					__mbs__ = new MatchResult(true);


					{
						IMatchResult __cmp__;


						// Async is matched as an atom and not as a compound, unlike TypeComment
						// and Else further down.
						if (cast_.Async.HasValue && AsyncPropMatcher.Specified) { __cmp__ = AsyncPropMatcher.Matcher.MatchAtom(cast_.Async.Value); }
						else if (!cast_.Async.HasValue && !AsyncPropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						// The failing property's own result is returned rather than
						// MatchResult.Fail, so the caller gets exactly what the sub-matcher
						// produced.
						if (!__cmp__.Success) { return __cmp__; }
						// Combine folds this property's bindings into the running result; for
						// example, if StarTargets and Body both succeed, the final result carries
						// the contributions of both.
						__mbs__ = __mbs__.Combine(__cmp__);

					}
					{
						IMatchResult __cmp__;
						__cmp__ = StarTargetsPropMatcher.MatchCompound(cast_.StarTargets);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;

						if (cast_.BackSlash.HasValue && BackSlashPropMatcher.Specified) { __cmp__ = BackSlashPropMatcher.Matcher.MatchAtom(cast_.BackSlash.Value); }
						else if (!cast_.BackSlash.HasValue && !BackSlashPropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
					{
						IMatchResult __cmp__;
						__cmp__ = StarExprsPropMatcher.MatchCompound(cast_.StarExprs);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;


						if (cast_.TypeComment.HasValue && TypeCommentPropMatcher.Specified) { __cmp__ = TypeCommentPropMatcher.Matcher.MatchCompound(cast_.TypeComment.Value); }
						else if (!cast_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
					{
						IMatchResult __cmp__;
						__cmp__ = BodyPropMatcher.MatchCompound(cast_.Body);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;

						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { __cmp__ = ElsePropMatcher.Matcher.MatchCompound(cast_.Else.Value); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
				} else { __mbs__ = MatchResult.Fail; }

				// Reached either with the combined result of all seven properties or with Fail for
				// a node of the wrong type.
				return __mbs__;
			}

			/// <summary>
			/// Goes through the same seven properties as Match, but each one may yield several
			/// candidates; for example, two StarTargets candidates that each allow three Body
			/// candidates give up to six results, in depth-first order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult __prevMbs__ = currBs;
				if (compound is PyFor) {
					PyFor cast_ = (PyFor)compound;

					IEnumerable<IMatchResult> iterator_268 ;
					// A presence mismatch hits yield break, which ends the whole enumeration and
					// not just this branch. Because the check depends only on the node and the
					// matcher, never on earlier bindings, it fails the first time it is reached,
					// before anything has been yielded.
					if (cast_.Async.HasValue && AsyncPropMatcher.Specified) { iterator_268 = AsyncPropMatcher.Matcher.MultiMatchAtom(cast_.Async.Value, __prevMbs__, ctxt); }
					else if (!cast_.Async.HasValue && !AsyncPropMatcher.Specified) { iterator_268 = MatchResult.SingleElementSequence(__prevMbs__); }
					else { yield break; }

					// Each level rebinds __prevMbs__ and passes it on to the next property's
					// matcher, so every property's bindings are built on top of the bindings of
					// the ones before it.
					foreach (var __mbs__ in iterator_268) {
						__prevMbs__ = __mbs__;

						foreach (var __mbs2__ in StarTargetsPropMatcher.MultiMatchCompound(cast_.StarTargets, __prevMbs__, ctxt)) {
							__prevMbs__ = __mbs2__;

							IEnumerable<IMatchResult> iterator_269 ;
							if (cast_.BackSlash.HasValue && BackSlashPropMatcher.Specified) { iterator_269 = BackSlashPropMatcher.Matcher.MultiMatchAtom(cast_.BackSlash.Value, __prevMbs__, ctxt); }
							else if (!cast_.BackSlash.HasValue && !BackSlashPropMatcher.Specified) { iterator_269 = MatchResult.SingleElementSequence(__prevMbs__); }
							else { yield break; }

							foreach (var __mbs3__ in iterator_269) {
								__prevMbs__ = __mbs3__;

								foreach (var __mbs4__ in StarExprsPropMatcher.MultiMatchCompound(cast_.StarExprs, __prevMbs__, ctxt)) {
									__prevMbs__ = __mbs4__;

									IEnumerable<IMatchResult> iterator_270 ;
									if (cast_.TypeComment.HasValue && TypeCommentPropMatcher.Specified) { iterator_270 = TypeCommentPropMatcher.Matcher.MultiMatchCompound(cast_.TypeComment.Value, __prevMbs__, ctxt); }
									else if (!cast_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) { iterator_270 = MatchResult.SingleElementSequence(__prevMbs__); }
									else { yield break; }

									foreach (var __mbs5__ in iterator_270) {
										__prevMbs__ = __mbs5__;

									foreach (var __mbs6__ in BodyPropMatcher.MultiMatchCompound(cast_.Body, __prevMbs__, ctxt)) {
										__prevMbs__ = __mbs6__;

										IEnumerable<IMatchResult> iterator_271 ;
										if (cast_.Else.HasValue && ElsePropMatcher.Specified) { iterator_271 = ElsePropMatcher.Matcher.MultiMatchCompound(cast_.Else.Value, __prevMbs__, ctxt); }
										else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { iterator_271 = MatchResult.SingleElementSequence(__prevMbs__); }
										else { yield break; }

										foreach (var __mbs7__ in iterator_271) {
											__prevMbs__ = __mbs7__;

											// Yields one result for each path that got through all
											// seven properties, Else included.
											yield return __prevMbs__;
										}
									}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// For example, with every sub-pattern written as X, the output is "(PyFor _:
			/// ((@`_.Async` :X)&amp;(@`_.StarTargets` :X)&amp;…&amp;(@`_.Else` :X)))", with the
			/// seven groups in the same order as in Match.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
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
				builder.Append("@`_.BackSlash` :");
				BackSlashPropMatcher.GenerateMatchinePattern(builder);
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
		#endregion
		#region Nested types: PyWhileMatcher
		/// <summary>
		/// Matches PyWhile nodes using Condition and Body, which are always checked, and Else,
		/// which is optional.
		/// </summary>
		public class PyWhileMatcher: BaseTypeMatcher {

			/// <summary>
			/// Else is the only optional property here, so it is the only one held as an
			/// OptionMatcher.
			/// </summary>
			IMatcher ConditionPropMatcher; 	IMatcher BodyPropMatcher; 	OptionMatcher ElsePropMatcher; 
			public PyWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher, OptionMatcher ElsePropMatcher) {
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			/// <summary>
			/// Checks Condition, then Body, then Else, and returns the first failing sub-result
			/// unchanged; a node that is not a PyWhile gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult __mbs__;
				if (compound is PyWhile) {
					PyWhile cast_ = (PyWhile)compound;

					__mbs__ = new MatchResult(true);


					{
						IMatchResult __cmp__;
						__cmp__ = ConditionPropMatcher.MatchCompound(cast_.Condition);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;
						__cmp__ = BodyPropMatcher.MatchCompound(cast_.Body);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;

						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { __cmp__ = ElsePropMatcher.Matcher.MatchCompound(cast_.Else.Value); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
				} else { __mbs__ = MatchResult.Fail; }

				return __mbs__;
			}

			/// <summary>
			/// The Condition and Body loops have no presence check, so every candidate they produce
			/// goes on to the Else step.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult __prevMbs__ = currBs;
				if (compound is PyWhile) {
					PyWhile cast_ = (PyWhile)compound;

					// The Body loop below sits inside this loop, so Body is re-matched from each
					// Condition candidate.
					foreach (var __mbs__ in ConditionPropMatcher.MultiMatchCompound(cast_.Condition, __prevMbs__, ctxt)) {
						__prevMbs__ = __mbs__;

					foreach (var __mbs2__ in BodyPropMatcher.MultiMatchCompound(cast_.Body, __prevMbs__, ctxt)) {
						__prevMbs__ = __mbs2__;

						IEnumerable<IMatchResult> iterator_272 ;
						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { iterator_272 = ElsePropMatcher.Matcher.MultiMatchCompound(cast_.Else.Value, __prevMbs__, ctxt); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { iterator_272 = MatchResult.SingleElementSequence(__prevMbs__); }
						else { yield break; }

						foreach (var __mbs3__ in iterator_272) {
							__prevMbs__ = __mbs3__;

							yield return __prevMbs__;
						}
					}
					}
				}
			}

			/// <summary>
			/// With sub-patterns C, B and E, the output is "(PyWhile _: ((@`_.Condition`
			/// :C)&amp;(@`_.Body` :B)&amp;(@`_.Else` :E)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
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
		#endregion
		#region Nested types: PyFinallyMatcher
		/// <summary>
		/// Matches PyFinally nodes by their single Block property.
		/// </summary>
		public class PyFinallyMatcher: BaseTypeMatcher {

			IMatcher BlockPropMatcher; 
			public PyFinallyMatcher(IMatcher BlockPropMatcher) {
				this.BlockPropMatcher = BlockPropMatcher;
			}
			/// <summary>
			/// The result is just the Block matcher's result combined into an empty successful
			/// result; a node of any other type gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult __mbs__;
				if (compound is PyFinally) {
					PyFinally cast_ = (PyFinally)compound;

					__mbs__ = new MatchResult(true);


					{
						IMatchResult __cmp__;
						__cmp__ = BlockPropMatcher.MatchCompound(cast_.Block);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
				} else { __mbs__ = MatchResult.Fail; }

				return __mbs__;
			}

			/// <summary>
			/// Yields exactly the Block matcher's candidates, each one built from the incoming
			/// binding result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult __prevMbs__ = currBs;
				if (compound is PyFinally) {
					PyFinally cast_ = (PyFinally)compound;

					foreach (var __mbs__ in BlockPropMatcher.MultiMatchCompound(cast_.Block, __prevMbs__, ctxt)) {
						__prevMbs__ = __mbs__;

						yield return __prevMbs__;
					}
				}
			}

			/// <summary>
			/// For a block pattern B the output is "(PyFinally _: ((@`_.Block` :B)))"; the outer
			/// pair of parentheses is written even though there is only one group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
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
		#endregion
		#region Nested types: PyTryExceptsMatcher
		/// <summary>
		/// Matches PyTryExcepts nodes by Body, a sequence of PyExcept clauses, and the optional
		/// Else and Finally blocks.
		/// </summary>
		public class PyTryExceptsMatcher: BaseTypeMatcher {

			/// <summary>
			/// Excepts uses a sequence matcher typed to PyExcept because that property holds a list
			/// of clauses rather than a single node.
			/// </summary>
			IMatcher BodyPropMatcher; 	ISeqMatcher<PyExcept> ExceptsPropMatcher; 	OptionMatcher ElsePropMatcher; 	OptionMatcher FinallyPropMatcher; 
			public PyTryExceptsMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExcept> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher) {
				this.BodyPropMatcher = BodyPropMatcher;
				this.ExceptsPropMatcher = ExceptsPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
				this.FinallyPropMatcher = FinallyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult __mbs__;
				if (compound is PyTryExcepts) {
					PyTryExcepts cast_ = (PyTryExcepts)compound;

					__mbs__ = new MatchResult(true);


					{
						IMatchResult __cmp__;
						__cmp__ = BodyPropMatcher.MatchCompound(cast_.Body);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;
						// The sequence matcher gets the whole Excepts list with 0 as its starting
						// argument, and its result is folded in just like a single property's
						// result.
						__cmp__ = ExceptsPropMatcher.Match(0, cast_.Excepts);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;

						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { __cmp__ = ElsePropMatcher.Matcher.MatchCompound(cast_.Else.Value); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
					{
						IMatchResult __cmp__;

						if (cast_.Finally.HasValue && FinallyPropMatcher.Specified) { __cmp__ = FinallyPropMatcher.Matcher.MatchCompound(cast_.Finally.Value); }
						else if (!cast_.Finally.HasValue && !FinallyPropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
				} else { __mbs__ = MatchResult.Fail; }

				return __mbs__;
			}

			/// <summary>
			/// Order of the nested loops: Body, then Excepts, then Else, then Finally; each yielded
			/// result has gone through all four.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult __prevMbs__ = currBs;
				if (compound is PyTryExcepts) {
					PyTryExcepts cast_ = (PyTryExcepts)compound;

					foreach (var __mbs__ in BodyPropMatcher.MultiMatchCompound(cast_.Body, __prevMbs__, ctxt)) {
						__prevMbs__ = __mbs__;

					// MultiMatch on the sequence may give several ways to match the clause list,
					// and each one is carried on through Else and Finally.
					foreach (var __mbs2__ in ExceptsPropMatcher.MultiMatch(0, cast_.Excepts, __prevMbs__, ctxt)) {
						__prevMbs__ = __mbs2__;

						IEnumerable<IMatchResult> iterator_273 ;
						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { iterator_273 = ElsePropMatcher.Matcher.MultiMatchCompound(cast_.Else.Value, __prevMbs__, ctxt); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { iterator_273 = MatchResult.SingleElementSequence(__prevMbs__); }
						else { yield break; }

						foreach (var __mbs3__ in iterator_273) {
							__prevMbs__ = __mbs3__;

							IEnumerable<IMatchResult> iterator_274 ;
							if (cast_.Finally.HasValue && FinallyPropMatcher.Specified) { iterator_274 = FinallyPropMatcher.Matcher.MultiMatchCompound(cast_.Finally.Value, __prevMbs__, ctxt); }
							else if (!cast_.Finally.HasValue && !FinallyPropMatcher.Specified) { iterator_274 = MatchResult.SingleElementSequence(__prevMbs__); }
							else { yield break; }

							foreach (var __mbs4__ in iterator_274) {
								__prevMbs__ = __mbs4__;

								yield return __prevMbs__;
							}
						}
					}
					}
				}
			}

			/// <summary>
			/// Writes the four groups in the same order the matchers run, so the textual pattern
			/// and the matching order agree.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PyTryExcepts _");
				 builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Excepts` :");
				ExceptsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Finally` :");
				FinallyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region Nested types: PyTryExceptStarMatcher
		public partial class PyTryExceptStarMatcher: BaseTypeMatcher {

			/// <summary>
			/// Same layout as PyTryExceptsMatcher, except that the clause sequence matcher is typed
			/// to PyExceptStarBlock to fit the except-star node.
			/// </summary>
			IMatcher BodyPropMatcher; 	ISeqMatcher<PyExceptStarBlock> ExceptsPropMatcher; 	OptionMatcher ElsePropMatcher; 	OptionMatcher FinallyPropMatcher; 
			public PyTryExceptStarMatcher(IMatcher BodyPropMatcher, ISeqMatcher<PyExceptStarBlock> ExceptsPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher FinallyPropMatcher) {
				this.BodyPropMatcher = BodyPropMatcher;
				this.ExceptsPropMatcher = ExceptsPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
				this.FinallyPropMatcher = FinallyPropMatcher;
			}
			/// <summary>
			/// Checks Body, Excepts, Else and Finally in order, applying the same presence rule to
			/// the optional blocks and returning the first failing sub-result.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult __mbs__;
				if (compound is PyTryExceptStar) {
					PyTryExceptStar cast_ = (PyTryExceptStar)compound;

					__mbs__ = new MatchResult(true);


					{
						IMatchResult __cmp__;
						__cmp__ = BodyPropMatcher.MatchCompound(cast_.Body);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;
						// As for plain try/except, the whole Excepts list goes to the sequence
						// matcher with a starting argument of 0.
						__cmp__ = ExceptsPropMatcher.Match(0, cast_.Excepts);


						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);


					}
					{
						IMatchResult __cmp__;

						if (cast_.Else.HasValue && ElsePropMatcher.Specified) { __cmp__ = ElsePropMatcher.Matcher.MatchCompound(cast_.Else.Value); }
						else if (!cast_.Else.HasValue && !ElsePropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
					{
						IMatchResult __cmp__;

						if (cast_.Finally.HasValue && FinallyPropMatcher.Specified) { __cmp__ = FinallyPropMatcher.Matcher.MatchCompound(cast_.Finally.Value); }
						else if (!cast_.Finally.HasValue && !FinallyPropMatcher.Specified) { __cmp__ = new MatchResult(true); }
						else { __cmp__ = MatchResult.Fail; }

						if (!__cmp__.Success) { return __cmp__; }
						__mbs__ = __mbs__.Combine(__cmp__);

					}
				} else { __mbs__ = MatchResult.Fail; }

				// Holds either the combination of all four property results or Fail when the node
				// is not a PyTryExceptStar.
				return __mbs__;
			}
		}
		#endregion

	}
}
