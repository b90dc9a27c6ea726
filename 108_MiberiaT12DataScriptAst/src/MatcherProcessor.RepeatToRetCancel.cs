/*
 * Matchers that test whether a script AST node is a TdsRepeat, TdsRepeatPrevious, TdsRepeatStop,
 * TdsReportAlign or TdsRetCancel and whether each of its properties satisfies a sub-matcher given
 * to the constructor. Match checks the properties in a fixed order, returns the first failing
 * result unchanged, and otherwise folds every success into one result with Combine. For the first
 * four node kinds, MultiMatchCompound does the same work lazily: a running result is threaded
 * through nested loops, so one combined result is yielded for every mix of alternatives the
 * property matchers return. Their GenerateMatchinePattern writes a textual pattern that lists each
 * property beside its sub-matcher's own pattern, joined by "&".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	namespace AMG
	{
		public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
		{
			public partial class TdsRepeatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Keeps one sub-matcher per TdsRepeat property. Point, PackConfiguration and
				/// ReqBufLenConfiguration are optional values, LoopArg is a two-way choice, and
				/// StatementRequest is a sequence of top-level script elements.
				/// </summary>
				public TdsRepeatMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher LoopArgPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PackConfigurationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReqBufLenConfigurationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptTopLevelElement> StatementRequestPropMatcher) {
					this.PointPropMatcher = PointPropMatcher;
					this.LoopArgPropMatcher = LoopArgPropMatcher;
					this.PackConfigurationPropMatcher = PackConfigurationPropMatcher;
					this.ReqBufLenConfigurationPropMatcher = ReqBufLenConfigurationPropMatcher;
					this.StatementRequestPropMatcher = StatementRequestPropMatcher;
				}
				/// <summary>
				/// Returns Fail for any node that is not a TdsRepeat. Otherwise it checks Point,
				/// LoopArg, PackConfiguration, ReqBufLenConfiguration and StatementRequest in that
				/// order and stops at the first failure. Only a node on which every check succeeds
				/// gets the combined result.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeat) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeat)compound);
						// Starts from an empty success, so each property's result can be merged
						// into it with Combine.
						Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult b;
						// The optional rule has three cases. If the node has a value and the
						// matcher is Specified, the sub-matcher decides. If both are absent, the
						// check succeeds and binds nothing. If only one is present, it fails: a
						// node with no Point fails against a Specified Point matcher, and so does
						// a node with a Point against an unspecified one.
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							b = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						// Returns the failing result itself rather than the result gathered so
						// far, so the properties after this one are never examined.
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// The choice kinds must agree before any value is compared. A node whose
						// LoopArg is kind 2 fails against a matcher of kind 1 without looking at
						// Value2.
						if (_.LoopArg.Kind == LoopArgPropMatcher.Kind) {
							// Kind 1 means Value1 holds the data and kind 2 means Value2 does. Any
							// other kind fails even when both sides report the same kind.
							if (_.LoopArg.Kind == 1) {
								b = LoopArgPropMatcher.Matcher.MatchAtom(_.LoopArg.Value1);
							} else if (_.LoopArg.Kind == 2) {
								b = LoopArgPropMatcher.Matcher.MatchAtom(_.LoopArg.Value2);
							} else {
								b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
							}
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// PackConfiguration and ReqBufLenConfiguration go through MatchCompound,
						// not MatchAtom, so their values are matched as nested nodes by a type
						// matcher of their own.
						if (_.PackConfiguration.HasValue && PackConfigurationPropMatcher.Specified) {
							b = PackConfigurationPropMatcher.Matcher.MatchCompound(_.PackConfiguration.Value);
						} else if (!_.PackConfiguration.HasValue && !PackConfigurationPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						if (_.ReqBufLenConfiguration.HasValue && ReqBufLenConfigurationPropMatcher.Specified) {
							b = ReqBufLenConfigurationPropMatcher.Matcher.MatchCompound(_.ReqBufLenConfiguration.Value);
						} else if (!_.ReqBufLenConfiguration.HasValue && !ReqBufLenConfigurationPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// The sequence matcher starts at index 0 of StatementRequest. Any rule
						// about consuming the whole list belongs to that matcher, not to this
						// method.
						b = StatementRequestPropMatcher.Match(0, _.StatementRequest);
						if (!b.Success) return b;
						bs = bs.Combine(b);
						return bs;
					} else {
						// Any other node type fails here before any property is read.
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				/// <summary>
				/// An iterator: nothing runs until the caller enumerates it, and each yielded
				/// result already carries the bindings from currBs together with those from every
				/// property. The ctxt argument is passed unchanged to each sub-matcher.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
					// The variable bs is overwritten at the top of each loop level with that
					// level's current alternative. Each deeper property therefore extends only the
					// branch it belongs to, and bindings from one alternative do not leak into its
					// siblings.
					var bs = currBs;
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeat) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeat)compound);
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointResults;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							pointResults = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							// When both sides are absent there is nothing to test, so the incoming
							// result passes through as the only alternative and the nesting keeps
							// the same shape as in the matched case.
							pointResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
						} else {
							pointResults = null;
						}
						// A null sequence marks the failing optional case. The caller receives an
						// empty sequence, and no results were yielded before this point.
						if (pointResults == null) {
							yield break;
						}
						// Each Point alternative starts a separate search over the properties that
						// follow.
						foreach (var b in pointResults) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> loopArgResults;
							bs = b;
							if (_.LoopArg.Kind == LoopArgPropMatcher.Kind) {
								if (_.LoopArg.Kind == 1) {
									loopArgResults = LoopArgPropMatcher.Matcher.MultiMatchAtom(_.LoopArg.Value1, bs, ctxt);
								} else if (_.LoopArg.Kind == 2) {
									loopArgResults = LoopArgPropMatcher.Matcher.MultiMatchAtom(_.LoopArg.Value2, bs, ctxt);
								} else {
									loopArgResults = null;
								}
							} else {
								loopArgResults = null;
							}
							// Whether this is null depends only on the node and the matcher, never
							// on the branch, so it is null on the first pass or not at all.
							// Breaking here ends the whole enumeration before any result has been
							// yielded.
							if (loopArgResults == null) {
								yield break;
							}
							foreach (var b1 in loopArgResults) {
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> packConfigurationResults;
								bs = b1;
								if (_.PackConfiguration.HasValue && PackConfigurationPropMatcher.Specified) {
									packConfigurationResults = PackConfigurationPropMatcher.Matcher.MultiMatchCompound(_.PackConfiguration.Value, bs, ctxt);
								} else if (!_.PackConfiguration.HasValue && !PackConfigurationPropMatcher.Specified) {
									packConfigurationResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
								} else {
									packConfigurationResults = null;
								}
								// As with LoopArg, this null check depends only on the node's
								// PackConfiguration and the matcher's Specified flag, so the break
								// can only happen before the first result.
								if (packConfigurationResults == null) {
									yield break;
								}
								foreach (var b2 in packConfigurationResults) {
									System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> reqBufLenConfigurationResults;
									bs = b2;
									if (_.ReqBufLenConfiguration.HasValue && ReqBufLenConfigurationPropMatcher.Specified) {
										reqBufLenConfigurationResults = ReqBufLenConfigurationPropMatcher.Matcher.MultiMatchCompound(_.ReqBufLenConfiguration.Value, bs, ctxt);
									} else if (!_.ReqBufLenConfiguration.HasValue && !ReqBufLenConfigurationPropMatcher.Specified) {
										reqBufLenConfigurationResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
									} else {
										reqBufLenConfigurationResults = null;
									}
									if (reqBufLenConfigurationResults == null) {
										yield break;
									}
									// Each ReqBufLenConfiguration alternative is handed on to the
									// statement sequence matcher as its starting result.
									foreach (var b3 in reqBufLenConfigurationResults) {
										bs = b3;
										// Only the innermost loop yields. If Point gives 2
										// alternatives and every later matcher gives 1, the caller
										// receives 2 results, and a later matcher that yields
										// nothing drops that branch.
										foreach (var b4 in StatementRequestPropMatcher.MultiMatch(0, _.StatementRequest, bs, ctxt)) {
											bs = b4;
											yield return bs;
										}
									}
								}
							}
						}
					}
				}
				/// <summary>
				/// Appends a pattern shaped like "(TdsRepeat _: ((@`_.Point` :P)&amp;(@`_.LoopArg`
				/// :L)&amp;...&amp;(@`_.StatementRequest` :S)))". Each letter stands for the text
				/// its sub-matcher appends, and the properties appear in the order Match tests
				/// them.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
					builder.Append("(");
					builder.Append("TdsRepeat _");
					// Opens the group of property clauses. It is closed by the second-to-last ")",
					// and the outermost "(" is closed by the last one.
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.LoopArg` :");
					this.LoopArgPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.PackConfiguration` :");
					this.PackConfigurationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ReqBufLenConfiguration` :");
					this.ReqBufLenConfigurationPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.StatementRequest` :");
					this.StatementRequestPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					// Closes the property group first and then the outer parenthesis. Dropping
					// either leaves the pattern unbalanced.
					builder.Append(")");
					builder.Append(")");
				}
			}
			/// <summary>
			/// Matches TdsRepeatPrevious nodes on Point, Equals and Times. Equals is not optional,
			/// so its matcher is always consulted whenever the node type matches.
			/// </summary>
			public class TdsRepeatPreviousMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
				/// <summary>
				/// A plain matcher rather than an OptionMatcher, because the node's Equals value is
				/// read directly with no HasValue test.
				/// </summary>
				private Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher;
				/// <summary>
				/// Times follows the same three-case optional rule as Point.
				/// </summary>
				private Zenletia.Common.Tools.Matching.OptionMatcher TimesPropMatcher;
				public TdsRepeatPreviousMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TimesPropMatcher) {
					this.PointPropMatcher = PointPropMatcher;
					this.EqualsPropMatcher = EqualsPropMatcher;
					this.TimesPropMatcher = TimesPropMatcher;
				}
				/// <summary>
				/// Checks Point, then Equals, then Times. Like the other Match methods, it returns
				/// the first failing result and otherwise the combination of all three.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeatPrevious) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeatPrevious)compound);
						Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult b;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							b = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// Equals is passed straight to MatchAtom. Whatever value the node holds
						// there, including an empty one, is for the sub-matcher to judge.
						b = EqualsPropMatcher.MatchAtom(_.Equals);
						if (!b.Success) return b;
						bs = bs.Combine(b);
						if (_.Times.HasValue && TimesPropMatcher.Specified) {
							b = TimesPropMatcher.Matcher.MatchAtom(_.Times.Value);
						} else if (!_.Times.HasValue && !TimesPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						return bs;
					} else {
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				/// <summary>
				/// Nests the Times check inside each Equals alternative, which is itself inside
				/// each Point alternative. Every yielded result combines one choice from each of
				/// the three.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
					var bs = currBs;
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeatPrevious) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeatPrevious)compound);
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointResults;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							pointResults = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							pointResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
						} else {
							pointResults = null;
						}
						if (pointResults == null) {
							yield break;
						}
						foreach (var b in pointResults) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> timesResults;
							bs = b;
							// Equals has no absent case, so its alternatives are iterated directly
							// without a null check.
							foreach (var b1 in EqualsPropMatcher.MultiMatchAtom(_.Equals, bs, ctxt)) {
								bs = b1;
								if (_.Times.HasValue && TimesPropMatcher.Specified) {
									timesResults = TimesPropMatcher.Matcher.MultiMatchAtom(_.Times.Value, bs, ctxt);
								} else if (!_.Times.HasValue && !TimesPropMatcher.Specified) {
									timesResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
								} else {
									timesResults = null;
								}
								// The Times decision does not depend on the branch, so when it is
								// null the first Equals alternative already stops the enumeration
								// and nothing has been yielded.
								if (timesResults == null) {
									yield break;
								}
								foreach (var b2 in timesResults) {
									bs = b2;
									yield return bs;
								}
							}
						}
					}
				}
				/// <summary>
				/// Produces "(TdsRepeatPrevious _: ((@`_.Point` :P)&amp;(@`_.Equals`
				/// :E)&amp;(@`_.Times` :T)))", with each letter replaced by the text of the
				/// matching sub-matcher.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
					builder.Append("(");
					builder.Append("TdsRepeatPrevious _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Equals` :");
					this.EqualsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Times` :");
					this.TimesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			/// <summary>
			/// Matches TdsRepeatStop nodes on three optional properties, Point, Set and OnOrOff.
			/// Each one follows the rule that present-and-Specified delegates,
			/// absent-and-unspecified succeeds, and any other pairing fails.
			/// </summary>
			public class TdsRepeatStopMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
				public TdsRepeatStopMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher) {
					this.PointPropMatcher = PointPropMatcher;
					this.SetPropMatcher = SetPropMatcher;
					this.OnOrOffPropMatcher = OnOrOffPropMatcher;
				}
				/// <summary>
				/// Tests Point, Set and OnOrOff in order and returns at the first failure. A
				/// TdsRepeatStop whose three properties are all absent matches unspecified matchers
				/// and returns a plain success with no bindings.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeatStop) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeatStop)compound);
						Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult b;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							b = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// Set is checked only after Point succeeded. A failure here returns Set's
						// own result, not the combined one.
						if (_.Set.HasValue && SetPropMatcher.Specified) {
							b = SetPropMatcher.Matcher.MatchAtom(_.Set.Value);
						} else if (!_.Set.HasValue && !SetPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// OnOrOff is the last check, so its success produces the full combined
						// result.
						if (_.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) {
							b = OnOrOffPropMatcher.Matcher.MatchAtom(_.OnOrOff.Value);
						} else if (!_.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						return bs;
					} else {
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				/// <summary>
				/// Three nested levels, one for each optional property. The incoming currBs flows
				/// through every level and comes out as the final yielded binding.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
					var bs = currBs;
					if (compound is Miberia.T12Data.Script.Ast.TdsRepeatStop) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRepeatStop)compound);
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointResults;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							pointResults = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							pointResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
						} else {
							pointResults = null;
						}
						if (pointResults == null) {
							yield break;
						}
						foreach (var b in pointResults) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setResults;
							bs = b;
							if (_.Set.HasValue && SetPropMatcher.Specified) {
								setResults = SetPropMatcher.Matcher.MultiMatchAtom(_.Set.Value, bs, ctxt);
							} else if (!_.Set.HasValue && !SetPropMatcher.Specified) {
								setResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
							} else {
								setResults = null;
							}
							// When this is null, the Set check fails on the first Point
							// alternative and the sequence ends empty.
							if (setResults == null) {
								yield break;
							}
							foreach (var b1 in setResults) {
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> onOrOffResults;
								bs = b1;
								if (_.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) {
									onOrOffResults = OnOrOffPropMatcher.Matcher.MultiMatchAtom(_.OnOrOff.Value, bs, ctxt);
								} else if (!_.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) {
									onOrOffResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
								} else {
									onOrOffResults = null;
								}
								if (onOrOffResults == null) {
									yield break;
								}
								// Each OnOrOff alternative becomes one yielded result, already
								// combined with its Point and Set choices.
								foreach (var b2 in onOrOffResults) {
									bs = b2;
									yield return bs;
								}
							}
						}
					}
				}
				/// <summary>
				/// Produces "(TdsRepeatStop _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff`
				/// :O)))".
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
					builder.Append("(");
					builder.Append("TdsRepeatStop _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.OnOrOff` :");
					this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			/// <summary>
			/// Matches TdsReportAlign nodes. It has the same shape as the repeat-stop matcher, with
			/// ReportAlignParameter in the third position instead of OnOrOff.
			/// </summary>
			public class TdsReportAlignMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
				/// <summary>
				/// ReportAlignParameter is optional on the node and is matched as an atom, not as a
				/// nested node.
				/// </summary>
				private Zenletia.Common.Tools.Matching.OptionMatcher ReportAlignParameterPropMatcher;
				public TdsReportAlignMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReportAlignParameterPropMatcher) {
					this.PointPropMatcher = PointPropMatcher;
					this.SetPropMatcher = SetPropMatcher;
					this.ReportAlignParameterPropMatcher = ReportAlignParameterPropMatcher;
				}
				/// <summary>
				/// Returns Fail for any node that is not a TdsReportAlign. Otherwise it checks
				/// Point, Set and ReportAlignParameter in that order and combines the three
				/// results.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
					if (compound is Miberia.T12Data.Script.Ast.TdsReportAlign) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsReportAlign)compound);
						Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult b;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							b = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						if (_.Set.HasValue && SetPropMatcher.Specified) {
							b = SetPropMatcher.Matcher.MatchAtom(_.Set.Value);
						} else if (!_.Set.HasValue && !SetPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// Present-and-Specified delegates to the sub-matcher,
						// absent-and-unspecified succeeds, and any other pairing fails.
						if (_.ReportAlignParameter.HasValue && ReportAlignParameterPropMatcher.Specified) {
							b = ReportAlignParameterPropMatcher.Matcher.MatchAtom(_.ReportAlignParameter.Value);
						} else if (!_.ReportAlignParameter.HasValue && !ReportAlignParameterPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						return bs;
					} else {
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				/// <summary>
				/// Yields one result for each combination of Point, Set and ReportAlignParameter
				/// alternatives. It yields nothing if any optional check hits the one-sided case.
				/// </summary>
				public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
					var bs = currBs;
					if (compound is Miberia.T12Data.Script.Ast.TdsReportAlign) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsReportAlign)compound);
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointResults;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							pointResults = PointPropMatcher.Matcher.MultiMatchAtom(_.Point.Value, bs, ctxt);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							pointResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
						} else {
							pointResults = null;
						}
						if (pointResults == null) {
							yield break;
						}
						foreach (var b in pointResults) {
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setResults;
							bs = b;
							if (_.Set.HasValue && SetPropMatcher.Specified) {
								setResults = SetPropMatcher.Matcher.MultiMatchAtom(_.Set.Value, bs, ctxt);
							} else if (!_.Set.HasValue && !SetPropMatcher.Specified) {
								setResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
							} else {
								setResults = null;
							}
							if (setResults == null) {
								yield break;
							}
							foreach (var b1 in setResults) {
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> reportAlignParameterResults;
								bs = b1;
								// Compares the node's ReportAlignParameter value against the
								// alternative for the current Point and Set branch.
								if (_.ReportAlignParameter.HasValue && ReportAlignParameterPropMatcher.Specified) {
									reportAlignParameterResults = ReportAlignParameterPropMatcher.Matcher.MultiMatchAtom(_.ReportAlignParameter.Value, bs, ctxt);
								} else if (!_.ReportAlignParameter.HasValue && !ReportAlignParameterPropMatcher.Specified) {
									reportAlignParameterResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
								} else {
									reportAlignParameterResults = null;
								}
								if (reportAlignParameterResults == null) {
									yield break;
								}
								foreach (var b2 in reportAlignParameterResults) {
									bs = b2;
									yield return bs;
								}
							}
						}
					}
				}
				/// <summary>
				/// Produces "(TdsReportAlign _: ((@`_.Point` :P)&amp;(@`_.Set`
				/// :S)&amp;(@`_.ReportAlignParameter` :R)))".
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
					builder.Append("(");
					builder.Append("TdsReportAlign _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Point` :");
					this.PointPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Set` :");
					this.SetPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					// The property labels in these strings are written out by hand. Renaming a
					// property on the node therefore also requires changing the label here.
					builder.Append("@`_.ReportAlignParameter` :");
					this.ReportAlignParameterPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			public partial class TdsRetCancelMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
				/// <summary>
				/// Holds the optional matchers for TdsRetCancel's Point, Set and OnOrOff, in the
				/// same order as the repeat-stop matcher.
				/// </summary>
				public TdsRetCancelMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher) {
					this.PointPropMatcher = PointPropMatcher;
					this.SetPropMatcher = SetPropMatcher;
					this.OnOrOffPropMatcher = OnOrOffPropMatcher;
				}
				/// <summary>
				/// Uses the same fixed-order, first-failure-returns check as the repeat-stop
				/// matcher, but only for TdsRetCancel nodes.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
					if (compound is Miberia.T12Data.Script.Ast.TdsRetCancel) {
						var _ = ((Miberia.T12Data.Script.Ast.TdsRetCancel)compound);
						Zenletia.Common.Tools.Matching.IMatchResult bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult b;
						if (_.Point.HasValue && PointPropMatcher.Specified) {
							b = PointPropMatcher.Matcher.MatchAtom(_.Point.Value);
						} else if (!_.Point.HasValue && !PointPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// Set is tested only after Point passed, so a node that fails both reports
						// the Point failure.
						if (_.Set.HasValue && SetPropMatcher.Specified) {
							b = SetPropMatcher.Matcher.MatchAtom(_.Set.Value);
						} else if (!_.Set.HasValue && !SetPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						// Succeeds without binding when the node has no OnOrOff and the matcher is
						// unspecified. It fails when only one side has it.
						if (_.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) {
							b = OnOrOffPropMatcher.Matcher.MatchAtom(_.OnOrOff.Value);
						} else if (!_.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) {
							b = new Zenletia.Common.Tools.Matching.MatchResult(true);
						} else {
							b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						if (!b.Success) return b;
						bs = bs.Combine(b);
						return bs;
					} else {
						// A TdsRepeatStop has the same three properties but still fails here,
						// because the node's type is tested first.
						return Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
			}
		}
	}
}
