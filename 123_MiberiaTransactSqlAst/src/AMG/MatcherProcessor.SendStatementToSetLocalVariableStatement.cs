/*
 * Pattern matchers for several T-SQL statement node types check that a syntax-tree node has the
 * expected runtime type, then test each of its properties with a sub-matcher given at
 * construction. Match returns one combined result and stops at the first failing property.
 * MultiMatchCompound lazily enumerates every way the properties can match, passing an accumulated
 * result down through nested loops. GenerateMatchinePattern writes the pattern as text, with
 * properties in the same order that matching visits them. Optional properties match only when the
 * node's value and the option matcher are both present or both absent, and choice properties first
 * compare the node's variant kind with the matcher's kind.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Atom = Zenletia.Common.AST.Atom;

namespace Miberia.Transact.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
		public partial class TSqlSendStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Yields every combined result under which a send-statement node matches, visiting
			/// Lpar, Arguments, Rpar, Message, Type, Name and Expression in that order. Each
			/// nesting level starts from the result yielded by the level above, so a yielded value
			/// carries the contributions of all seven properties. A node of any other type yields
			/// nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				// acc holds the result built so far and is overwritten at each level before the
				// next sub-matcher is called. Call arguments are evaluated at the call, so each
				// inner sequence starts from its own outer branch's value, not from a later
				// overwrite.
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSendStatement)) {
					// The cast cannot fail because the type test above already passed.
					TSqlSendStatement t_TSqlSendStatement = ((TSqlSendStatement)(compound));
					
					IEnumerable<IMatchResult> matchedve_1;
					// Optional-property rule: a present value with a specified matcher delegates
					// to that matcher, and an absent value with an unspecified matcher passes acc
					// through as a one-element sequence. Any mix of the two ends the whole
					// enumeration; for example, a node that has Lpar, checked against a matcher
					// with no Lpar option, yields no results.
					if (t_TSqlSendStatement.Lpar.HasValue && LparPropMatcher.Specified) {
						matchedve_1 = LparPropMatcher.Matcher.MultiMatchAtom(t_TSqlSendStatement.Lpar.Value, acc, ctxt);
					} else if ((t_TSqlSendStatement.Lpar.HasValue || LparPropMatcher.Specified)) {
						// The presence check depends only on the node and the matcher, not on acc,
						// so ending the iterator here drops nothing: every other outer branch
						// would reach the same mismatch.
						yield break;
					} else {
						matchedve_1 = MatchResult.SingleElementSequence(acc);
					}
					// Each way Lpar can match is carried separately through all later properties.
					foreach (var match2 in matchedve_1) {
						acc = match2;
						// Arguments is a list, so the sequence matcher is given 0 and the whole
						// list and may yield several alternatives; each one is tried against the
						// remaining properties in turn.
						foreach (var match3 in ArgumentsPropMatcher.MultiMatch(0, t_TSqlSendStatement.Arguments, acc, ctxt)) {
							acc = match3;
							
							IEnumerable<IMatchResult> matchedve_4;
							if (t_TSqlSendStatement.Rpar.HasValue && RparPropMatcher.Specified) {
								matchedve_4 = RparPropMatcher.Matcher.MultiMatchAtom(t_TSqlSendStatement.Rpar.Value, acc, ctxt);
							} else if (!t_TSqlSendStatement.Rpar.HasValue && !RparPropMatcher.Specified) {
								matchedve_4 = MatchResult.SingleElementSequence(acc);
							} else {
								yield break;
							}
							foreach (var match5 in matchedve_4) {
								
								IEnumerable<IMatchResult> matchedve_7;
								acc = match5;
								// Message follows the same presence rule as Lpar and Rpar,
								// starting from the acc of the current Rpar branch.
								if (t_TSqlSendStatement.Message.HasValue && MessagePropMatcher.Specified) {
									matchedve_7 = MessagePropMatcher.Matcher.MultiMatchAtom(t_TSqlSendStatement.Message.Value, acc, ctxt);
								} else if (!t_TSqlSendStatement.Message.HasValue && !MessagePropMatcher.Specified) {
									matchedve_7 = MatchResult.SingleElementSequence(acc);
								} else {
									yield break;
								}
								foreach (var match8 in matchedve_7) {
									
									IEnumerable<IMatchResult> matchedve_10;
									IEnumerable<IMatchResult> matchedve_11;
									acc = match8;
									// Type is matched as an atom, like Lpar, Rpar and Message.
									if (t_TSqlSendStatement.Type.HasValue && TypePropMatcher.Specified) {
										matchedve_10 = TypePropMatcher.Matcher.MultiMatchAtom(t_TSqlSendStatement.Type.Value, acc, ctxt);
									} else if (!t_TSqlSendStatement.Type.HasValue && !TypePropMatcher.Specified) {
										matchedve_10 = MatchResult.SingleElementSequence(acc);
									} else {
										yield break;
									}
									foreach (var match12 in matchedve_10) {
										acc = match12;
										if (t_TSqlSendStatement.Name.HasValue && NamePropMatcher.Specified) {
											// Name and Expression hold compound values, so their
											// matchers are called through MultiMatchCompound
											// rather than MultiMatchAtom.
											matchedve_11 = NamePropMatcher.Matcher.MultiMatchCompound(t_TSqlSendStatement.Name.Value, acc, ctxt);
										} else if (!t_TSqlSendStatement.Name.HasValue && !NamePropMatcher.Specified) {
											matchedve_11 = MatchResult.SingleElementSequence(acc);
										} else {
											yield break;
										}
										foreach (var match13 in matchedve_11) {
											
											IEnumerable<IMatchResult> matchedve_14;
											acc = match13;
											// Expression is the last property, so each alternative
											// it yields is a complete match of the node.
											if (t_TSqlSendStatement.Expression.HasValue && ExpressionPropMatcher.Specified) {
												matchedve_14 = ExpressionPropMatcher.Matcher.MultiMatchCompound(t_TSqlSendStatement.Expression.Value, acc, ctxt);
											} else if (!t_TSqlSendStatement.Expression.HasValue && !ExpressionPropMatcher.Specified) {
												matchedve_14 = MatchResult.SingleElementSequence(acc);
											} else {
												yield break;
											}
											foreach (var match15 in matchedve_14) {
												acc = match15;
												// Reached only after all seven properties matched on
												// this branch; acc is the combined result of every
												// choice made on the way down.
												yield return acc;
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
			/// Writes the type name bound to _ and then one parenthesised clause per property,
			/// joined with &amp;, in the same order MultiMatchCompound visits them. Each clause is
			/// @`_.Prop` : followed by that property matcher's own pattern text, so the output
			/// nests as deeply as the sub-matchers do.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSendStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Message` :");
				MessagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The first closes the group opened by ": (" and the second closes the one opened
				// at the very start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a session-settings node whose only property is a list of arguments, which is
		/// handed whole to a sequence matcher.
		/// </summary>
		public class TSqlSessionSettingsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			/// <summary>
			/// Sequence matcher for the argument list; both Match and MultiMatchCompound pass it 0
			/// and the full list.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument> SessionSettingsPropMatcher;
			public TSqlSessionSettingsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument> SessionSettingsPropMatcher) {
				this.SessionSettingsPropMatcher = SessionSettingsPropMatcher;
			}
			/// <summary>
			/// Returns one of three results: a fresh success combined with the list match, the list
			/// matcher's own result when that result failed, or MatchResult.Fail when the node is
			/// of another type. On failure the sub-result is returned unchanged, so callers see
			/// what the property matcher reported.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSessionSettings;
				if (compound is TSqlSessionSettings) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSessionSettings t_TSqlSessionSettings = ((TSqlSessionSettings)(compound));
					// Matching starts from success so that Combine has a neutral first operand;
					// when nothing fails, the result is this seed combined with each property
					// result in order.
					matchResult_TSqlSessionSettings = new MatchResult(true);
					matchResult = SessionSettingsPropMatcher.Match(0, t_TSqlSessionSettings.SessionSettings);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSessionSettings = matchResult_TSqlSessionSettings.Combine(matchResult);
					}
				} else {
					// A node of another type fails before any property matcher runs.
					matchResult_TSqlSessionSettings = MatchResult.Fail;
				}
				return matchResult_TSqlSessionSettings;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSessionSettings)) {
					TSqlSessionSettings t_TSqlSessionSettings = ((TSqlSessionSettings)(compound));
					
					// Each alternative from the sequence matcher is yielded as is, because no
					// other property follows it.
					foreach (var match1 in SessionSettingsPropMatcher.MultiMatch(0, t_TSqlSessionSettings.SessionSettings, acc, ctxt)) {
						acc = match1;
						yield return acc;
					}
				}
			}
			/// <summary>
			/// Produces (TSqlSessionSettings _: ((@`_.SessionSettings` :P))), where P is the text
			/// written by the sequence matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSessionSettings _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SessionSettings` :");
				SessionSettingsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a session-settings argument by its RequiredSetting and its Expression, each
		/// checked with a plain matcher.
		/// </summary>
		public class TSqlSessionSettingsArgumentMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher RequiredSettingPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;
			public TSqlSessionSettingsArgumentMatcher(Zenletia.Common.Tools.Matching.IMatcher RequiredSettingPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher) {
				this.RequiredSettingPropMatcher = RequiredSettingPropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
			/// <summary>
			/// RequiredSetting is checked first and a failure returns at once, so the Expression
			/// matcher never runs for that node. When both succeed, both results are folded into
			/// the seed by Combine.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSessionSettingsArgument;
				if (compound is TSqlSessionSettingsArgument) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSessionSettingsArgument t_TSqlSessionSettingsArgument = ((TSqlSessionSettingsArgument)(compound));
					matchResult_TSqlSessionSettingsArgument = new MatchResult(true);
					matchResult = RequiredSettingPropMatcher.MatchCompound(t_TSqlSessionSettingsArgument.RequiredSetting);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSessionSettingsArgument = matchResult_TSqlSessionSettingsArgument.Combine(matchResult);
					}
					matchResult = ExpressionPropMatcher.MatchCompound(t_TSqlSessionSettingsArgument.Expression);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSessionSettingsArgument = matchResult_TSqlSessionSettingsArgument.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSessionSettingsArgument = MatchResult.Fail;
				}
				return matchResult_TSqlSessionSettingsArgument;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSessionSettingsArgument)) {
					TSqlSessionSettingsArgument t_TSqlSessionSettingsArgument = ((TSqlSessionSettingsArgument)(compound));
					
					// The nested loops form the cross product of alternatives. If RequiredSetting
					// matches in two ways and Expression in three ways for each, six results are
					// yielded, each pairing one choice for each property.
					foreach (var match1 in RequiredSettingPropMatcher.MultiMatchCompound(t_TSqlSessionSettingsArgument.RequiredSetting, acc, ctxt)) {
						acc = match1;
						// Expression is matched from the acc just set for the current
						// RequiredSetting branch, so that branch's result is carried into it.
						foreach (var match2 in ExpressionPropMatcher.MultiMatchCompound(t_TSqlSessionSettingsArgument.Expression, acc, ctxt)) {
							acc = match2;
							yield return acc;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSessionSettingsArgument _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RequiredSetting` :");
				RequiredSettingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a set-dateformat node through its single DateformatValue property.
		/// </summary>
		public class TSqlSetDateformatStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher DateformatValuePropMatcher;
			public TSqlSetDateformatStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher DateformatValuePropMatcher) {
				this.DateformatValuePropMatcher = DateformatValuePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSetDateformatStatement;
				if (compound is TSqlSetDateformatStatement) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSetDateformatStatement t_TSqlSetDateformatStatement = ((TSqlSetDateformatStatement)(compound));
					matchResult_TSqlSetDateformatStatement = new MatchResult(true);
					// The only property check; its result decides the whole match for a node of
					// the right type.
					matchResult = DateformatValuePropMatcher.MatchCompound(t_TSqlSetDateformatStatement.DateformatValue);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetDateformatStatement = matchResult_TSqlSetDateformatStatement.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSetDateformatStatement = MatchResult.Fail;
				}
				return matchResult_TSqlSetDateformatStatement;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSetDateformatStatement)) {
					TSqlSetDateformatStatement t_TSqlSetDateformatStatement = ((TSqlSetDateformatStatement)(compound));
					
					// Each DateformatValue alternative is a complete match and is yielded
					// directly.
					foreach (var match1 in DateformatValuePropMatcher.MultiMatchCompound(t_TSqlSetDateformatStatement.DateformatValue, acc, ctxt)) {
						acc = match1;
						yield return acc;
					}
				}
			}
			/// <summary>
			/// Produces (TSqlSetDateformatStatement _: ((@`_.DateformatValue` :X))), where X is the
			/// text from DateformatValuePropMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSetDateformatStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DateformatValue` :");
				DateformatValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Priority is a two-way choice: Kind 1 carries a compound in Value1 and Kind 2 an atom in
		/// Value2, and the ChoiceMatcher holds the kind it expects.
		/// </summary>
		public class TSqlSetDeadlockPriorityMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.ChoiceMatcher PriorityPropMatcher;
			public TSqlSetDeadlockPriorityMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher PriorityPropMatcher) {
				this.PriorityPropMatcher = PriorityPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSetDeadlockPriority;
				if (compound is TSqlSetDeadlockPriority) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSetDeadlockPriority t_TSqlSetDeadlockPriority = ((TSqlSetDeadlockPriority)(compound));
					matchResult_TSqlSetDeadlockPriority = new MatchResult(true);
					// The node's Kind must equal the matcher's Kind before any value is looked at;
					// a node of Kind 2 checked against a matcher of Kind 1 fails without calling
					// the inner matcher.
					if (t_TSqlSetDeadlockPriority.Priority.Kind == PriorityPropMatcher.Kind) {
						
						if (t_TSqlSetDeadlockPriority.Priority.Kind == 1) {
							
							// Kind 1 holds a compound, so MatchCompound is used.
							matchResult = PriorityPropMatcher.Matcher.MatchCompound(t_TSqlSetDeadlockPriority.Priority.Value1);
						} else if (t_TSqlSetDeadlockPriority.Priority.Kind == 2) {
							
							// Kind 2 holds an atom, so MatchAtom is used.
							matchResult = PriorityPropMatcher.Matcher.MatchAtom(t_TSqlSetDeadlockPriority.Priority.Value2);
						} else {
						 	// A Kind other than 1 or 2 fails even when node and matcher agree on
						 	// it.
						 	matchResult = MatchResult.Fail;
						}
					} else {
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetDeadlockPriority = matchResult_TSqlSetDeadlockPriority.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSetDeadlockPriority = MatchResult.Fail;
				}
				return matchResult_TSqlSetDeadlockPriority;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSetDeadlockPriority)) {
					TSqlSetDeadlockPriority t_TSqlSetDeadlockPriority = ((TSqlSetDeadlockPriority)(compound));
					
					// Same kind check as Match; a kind mismatch, or a kind other than 1 or 2,
					// yields nothing.
					if (t_TSqlSetDeadlockPriority.Priority.Kind == PriorityPropMatcher.Kind) {
						
						if (t_TSqlSetDeadlockPriority.Priority.Kind == 1) {
							// Each alternative for the Value1 compound is a full match of the
							// node.
							foreach (var matchedRes in PriorityPropMatcher.Matcher.MultiMatchCompound(t_TSqlSetDeadlockPriority.Priority.Value1, acc, ctxt)) {
								acc = matchedRes;
								yield return acc;
							}
						} else if (t_TSqlSetDeadlockPriority.Priority.Kind == 2) {
							// Each alternative for the Value2 atom is a full match of the node.
							foreach (var matchedRes in PriorityPropMatcher.Matcher.MultiMatchAtom(t_TSqlSetDeadlockPriority.Priority.Value2, acc, ctxt)) {
								acc = matchedRes;
								yield return acc;
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSetDeadlockPriority _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Priority` :");
				PriorityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an identity-insert node by TableName and then Argument, both compound properties
		/// with plain matchers.
		/// </summary>
		public class TSqlSetIdentityInsertStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;
			public TSqlSetIdentityInsertStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher) {
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.ArgumentPropMatcher = ArgumentPropMatcher;
			}
			/// <summary>
			/// TableName is checked first; if it fails, its own result is returned and Argument is
			/// never matched.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSetIdentityInsertStatement;
				if (compound is TSqlSetIdentityInsertStatement) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSetIdentityInsertStatement t_TSqlSetIdentityInsertStatement = ((TSqlSetIdentityInsertStatement)(compound));
					matchResult_TSqlSetIdentityInsertStatement = new MatchResult(true);
					matchResult = TableNamePropMatcher.MatchCompound(t_TSqlSetIdentityInsertStatement.TableName);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetIdentityInsertStatement = matchResult_TSqlSetIdentityInsertStatement.Combine(matchResult);
					}
					// Reached only after TableName succeeded; the result of a second success is
					// combined with the first.
					matchResult = ArgumentPropMatcher.MatchCompound(t_TSqlSetIdentityInsertStatement.Argument);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetIdentityInsertStatement = matchResult_TSqlSetIdentityInsertStatement.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSetIdentityInsertStatement = MatchResult.Fail;
				}
				return matchResult_TSqlSetIdentityInsertStatement;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSetIdentityInsertStatement)) {
					TSqlSetIdentityInsertStatement t_TSqlSetIdentityInsertStatement = ((TSqlSetIdentityInsertStatement)(compound));
					
					// Each TableName alternative is extended by every Argument alternative that
					// starts from it.
					foreach (var match1 in TableNamePropMatcher.MultiMatchCompound(t_TSqlSetIdentityInsertStatement.TableName, acc, ctxt)) {
						acc = match1;
						foreach (var match2 in ArgumentPropMatcher.MultiMatchCompound(t_TSqlSetIdentityInsertStatement.Argument, acc, ctxt)) {
							acc = match2;
							yield return acc;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSetIdentityInsertStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Transaction is an atom and TransactionIsolationLevel a compound, so the first uses the
		/// atom forms of its matcher and the second the compound forms.
		/// </summary>
		public class TSqlSetIsolationLevelStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher TransactionPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher TransactionIsolationLevelPropMatcher;
			public TSqlSetIsolationLevelStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher TransactionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TransactionIsolationLevelPropMatcher) {
				this.TransactionPropMatcher = TransactionPropMatcher;
				this.TransactionIsolationLevelPropMatcher = TransactionIsolationLevelPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSetIsolationLevelStatement;
				if (compound is TSqlSetIsolationLevelStatement) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSetIsolationLevelStatement t_TSqlSetIsolationLevelStatement = ((TSqlSetIsolationLevelStatement)(compound));
					matchResult_TSqlSetIsolationLevelStatement = new MatchResult(true);
					// Matched with MatchAtom because Transaction holds an atom rather than a
					// compound.
					matchResult = TransactionPropMatcher.MatchAtom(t_TSqlSetIsolationLevelStatement.Transaction);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetIsolationLevelStatement = matchResult_TSqlSetIsolationLevelStatement.Combine(matchResult);
					}
					matchResult = TransactionIsolationLevelPropMatcher.MatchCompound(t_TSqlSetIsolationLevelStatement.TransactionIsolationLevel);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetIsolationLevelStatement = matchResult_TSqlSetIsolationLevelStatement.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSetIsolationLevelStatement = MatchResult.Fail;
				}
				return matchResult_TSqlSetIsolationLevelStatement;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSetIsolationLevelStatement)) {
					TSqlSetIsolationLevelStatement t_TSqlSetIsolationLevelStatement = ((TSqlSetIsolationLevelStatement)(compound));
					
					// Transaction alternatives come first; TransactionIsolationLevel is then
					// matched from each of them.
					foreach (var match1 in TransactionPropMatcher.MultiMatchAtom(t_TSqlSetIsolationLevelStatement.Transaction, acc, ctxt)) {
						acc = match1;
						foreach (var match2 in TransactionIsolationLevelPropMatcher.MultiMatchCompound(t_TSqlSetIsolationLevelStatement.TransactionIsolationLevel, acc, ctxt)) {
							acc = match2;
							yield return acc;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSetIsolationLevelStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Transaction` :");
				TransactionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TransactionIsolationLevel` :");
				TransactionIsolationLevelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// VariableName is required, while Operator (an atom) and Expr (a compound) are optional,
		/// each checked through an OptionMatcher whose Specified flag must agree with whether the
		/// node has a value.
		/// </summary>
		public class TSqlSetLocalVariableStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
			private Zenletia.Common.Tools.Matching.IMatcher VariableNamePropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher;
			public TSqlSetLocalVariableStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher VariableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher) {
				this.VariableNamePropMatcher = VariableNamePropMatcher;
				this.OperatorPropMatcher = OperatorPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// Checks VariableName, Operator and Expr in turn, returning the first failing result
			/// and otherwise combining all three into the seed.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				
				Zenletia.Common.Tools.Matching.IMatchResult matchResult_TSqlSetLocalVariableStatement;
				if (compound is TSqlSetLocalVariableStatement) {
					Zenletia.Common.Tools.Matching.IMatchResult matchResult;
					TSqlSetLocalVariableStatement t_TSqlSetLocalVariableStatement = ((TSqlSetLocalVariableStatement)(compound));
					matchResult_TSqlSetLocalVariableStatement = new MatchResult(true);
					matchResult = VariableNamePropMatcher.MatchCompound(t_TSqlSetLocalVariableStatement.VariableName);
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetLocalVariableStatement = matchResult_TSqlSetLocalVariableStatement.Combine(matchResult);
					}
					// Both present delegates to the option's matcher, both absent succeeds, and
					// exactly one present fails. For example, a node with an Operator checked
					// against a matcher that leaves Operator unspecified returns MatchResult.Fail
					// here, before Expr is examined.
					if (t_TSqlSetLocalVariableStatement.Operator.HasValue && OperatorPropMatcher.Specified) {
						matchResult = OperatorPropMatcher.Matcher.MatchAtom(t_TSqlSetLocalVariableStatement.Operator.Value);
					} else if (!t_TSqlSetLocalVariableStatement.Operator.HasValue && !OperatorPropMatcher.Specified) {
						// When the property is absent on both sides it counts as a success, so the
						// same Combine step follows either way.
						matchResult = new MatchResult(true);
					} else {
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetLocalVariableStatement = matchResult_TSqlSetLocalVariableStatement.Combine(matchResult);
					}
					// Expr uses the same presence rule as Operator but is matched as a compound.
					if (t_TSqlSetLocalVariableStatement.Expr.HasValue && ExprPropMatcher.Specified) {
						matchResult = ExprPropMatcher.Matcher.MatchCompound(t_TSqlSetLocalVariableStatement.Expr.Value);
					} else if (!t_TSqlSetLocalVariableStatement.Expr.HasValue && !ExprPropMatcher.Specified) {
						matchResult = new MatchResult(true);
					} else {
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success) {
						return matchResult;
					} else {
						matchResult_TSqlSetLocalVariableStatement = matchResult_TSqlSetLocalVariableStatement.Combine(matchResult);
					}
				} else {
					matchResult_TSqlSetLocalVariableStatement = MatchResult.Fail;
				}
				return matchResult_TSqlSetLocalVariableStatement;
			}
			/// <summary>
			/// Visits VariableName, Operator and Expr in the same order as Match; each VariableName
			/// alternative continues into the two optional checks.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				Zenletia.Common.Tools.Matching.IMatchResult acc = currBs;
				if ((compound is TSqlSetLocalVariableStatement)) {
					TSqlSetLocalVariableStatement t_TSqlSetLocalVariableStatement = ((TSqlSetLocalVariableStatement)(compound));
					
					foreach (var match1 in VariableNamePropMatcher.MultiMatchCompound(t_TSqlSetLocalVariableStatement.VariableName, acc, ctxt)) {
						
						IEnumerable<IMatchResult> matchedve_2;
						acc = match1;
						if (t_TSqlSetLocalVariableStatement.Operator.HasValue && OperatorPropMatcher.Specified) {
							matchedve_2 = OperatorPropMatcher.Matcher.MultiMatchAtom(t_TSqlSetLocalVariableStatement.Operator.Value, acc, ctxt);
						} else if (!t_TSqlSetLocalVariableStatement.Operator.HasValue && !OperatorPropMatcher.Specified) {
							// Absent on both sides: the current acc passes through unchanged as a
							// single alternative.
							matchedve_2 = MatchResult.SingleElementSequence(acc);
						} else {
							break;
						}
						foreach (var match3 in matchedve_2) {
							
							IEnumerable<IMatchResult> matchedve_4;
							acc = match3;
							if (t_TSqlSetLocalVariableStatement.Expr.HasValue && ExprPropMatcher.Specified) {
								// Starts from the acc of the current Operator branch, so each
								// yielded result combines one choice for each of the three
								// properties.
								matchedve_4 = ExprPropMatcher.Matcher.MultiMatchCompound(t_TSqlSetLocalVariableStatement.Expr.Value, acc, ctxt);
							} else if (!t_TSqlSetLocalVariableStatement.Expr.HasValue && !ExprPropMatcher.Specified) {
								matchedve_4 = MatchResult.SingleElementSequence(acc);
							} else {
								yield break;
							}
							foreach (var match5 in matchedve_4) {
								acc = match5;
								// A complete match for this combination of VariableName, Operator
								// and Expr alternatives.
								yield return acc;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes a clause for each optional property whether or not it is specified; the text
			/// after the colon is whatever the OptionMatcher writes for itself.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlSetLocalVariableStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VariableName` :");
				VariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
