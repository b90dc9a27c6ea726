/*
 * Matches Snowflake SQL syntax-tree nodes against patterns, one node type per matcher, by checking
 * each of the node's properties with a sub-matcher. Every matcher first tests the node's runtime
 * type and fails on any other type. Match runs the sub-matchers in a fixed order, returns the
 * first failing result unchanged and otherwise folds each success into a running result with
 * Combine. MultiMatchCompound nests one loop per property, so each result from one property seeds
 * the next and every full combination is yielded. GenerateMatchinePattern writes the same
 * structure as text, with one "@`_.Prop` :" clause per property, joined by "&".
 */
using System.Text;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.Collections;
using Miberia.AnsiSql.AST;

using System.Diagnostics.CodeAnalysis;

#pragma warning disable
#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		#region SfMergeUsingMatcher

		public partial class SfMergeUsingMatcher : BaseTypeMatcher {

			/// <summary>
			/// Yields nothing unless the node is an SfMergeUsing; otherwise each Expression result
			/// is passed on to the AsName check, and every result that survives both is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfMergeUsing) {
					SfMergeUsing cpnd = (SfMergeUsing)compound;
					foreach (var x in ExpressionPropMatcher.MultiMatchCompound(cpnd.Expression, newBs, ctxt)) {
						newBs = x;
						IEnumerable<IMatchResult> asNameResults;
						// Optional AsName rule: if the node has a value and the pattern specifies
						// a matcher, run it; if both are absent, pass the current result through
						// as a one-element sequence; any other mix fails. The mix does not depend
						// on x, so a mismatch shows on the first pass before anything is yielded,
						// and ending the whole enumeration loses no result.
						if (cpnd.AsName.HasValue && AsNamePropMatcher.Specified) {
							asNameResults = AsNamePropMatcher.Matcher.MultiMatchCompound(cpnd.AsName.Value, newBs, ctxt);
						} else if (!cpnd.AsName.HasValue && !AsNamePropMatcher.Specified) {
							asNameResults = MatchResult.SingleElementSequence(newBs);
						} else {
							yield break;
						}
						foreach (var x2 in asNameResults) {
							newBs = x2;
							yield return newBs;
						}
					}
				}
			}

			/// <summary>
			/// Appends "(SfMergeUsing _: ((@`_.Expression` :" then the expression pattern, then
			/// ")&amp;(@`_.AsName` :", the AsName pattern and ")))". The three closing parentheses
			/// pair with the outer "(", the ": (" group and the last clause, in that order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfMergeUsing _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsName` :");
				AsNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfMultiTableInsertMatcher

		/// <summary>
		/// Matcher for SfMultiTableInsert with four required properties; FirstAllKeyword is matched
		/// as an atom and the other three as compounds.
		/// </summary>
		public class SfMultiTableInsertMatcher : BaseTypeMatcher {
			/// <summary>
			/// Sub-matchers come only through the constructor and are kept for the matcher's
			/// lifetime.
			/// </summary>
			private IMatcher InsertStartPropMatcher;
			private IMatcher FirstAllKeywordPropMatcher;
			private IMatcher BodyPropMatcher;
			private IMatcher SubqueryPropMatcher;

			public SfMultiTableInsertMatcher(IMatcher InsertStartPropMatcher, IMatcher FirstAllKeywordPropMatcher, IMatcher BodyPropMatcher, IMatcher SubqueryPropMatcher) {
				this.InsertStartPropMatcher = InsertStartPropMatcher;
				this.FirstAllKeywordPropMatcher = FirstAllKeywordPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.SubqueryPropMatcher = SubqueryPropMatcher;
			}
			/// <summary>
			/// Checks InsertStart, FirstAllKeyword, Body and Subquery in that order. A failing step
			/// returns its own result, not the partly combined one, and later sub-matchers never
			/// run. For example, a failing Body leaves Subquery untested.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfMultiTableInsert) {
					SfMultiTableInsert cpnd = (SfMultiTableInsert)compound;
					// Seed result; on success it carries whatever the four Combine calls add.
					newBs = new MatchResult(true);
					IMatchResult bs;
					bs = InsertStartPropMatcher.MatchCompound(cpnd.InsertStart);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = FirstAllKeywordPropMatcher.MatchAtom(cpnd.FirstAllKeyword);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = BodyPropMatcher.MatchCompound(cpnd.Body);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = SubqueryPropMatcher.MatchCompound(cpnd.Subquery);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}				return newBs;
			}
			/// <summary>
			/// Four nested loops: each InsertStart result seeds FirstAllKeyword, each of those
			/// seeds Body, and so on. The number of yields is the sum over all branches. For
			/// example, 2 InsertStart results that each lead to exactly one result at the other
			/// three levels give 2 yields, and any level that yields nothing cuts its branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfMultiTableInsert) {
					SfMultiTableInsert cpnd = (SfMultiTableInsert)compound;
					foreach (var x in InsertStartPropMatcher.MultiMatchCompound(cpnd.InsertStart, newBs, ctxt)) {
						// newBs is overwritten at each level before the inner call uses it, so
						// every inner call sees the result of the branch that led to it.
						newBs = x;
						foreach (var x2 in FirstAllKeywordPropMatcher.MultiMatchAtom(cpnd.FirstAllKeyword, newBs, ctxt)) {
							newBs = x2;
							foreach (var x3 in BodyPropMatcher.MultiMatchCompound(cpnd.Body, newBs, ctxt)) {
								newBs = x3;
								foreach (var x4 in SubqueryPropMatcher.MultiMatchCompound(cpnd.Subquery, newBs, ctxt)) {
									newBs = x4;
									yield return newBs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// The four property clauses are joined by "&amp;" inside a ": (" group, in the same
			/// order that Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfMultiTableInsert _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InsertStart` :");
				InsertStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FirstAllKeyword` :");
				FirstAllKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Subquery` :");
				SubqueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfRemoveStageMatcher

		/// <summary>
		/// Matcher for SfRemoveStage, whose only checked property is Path, matched as a compound.
		/// </summary>
		public class SfRemoveStageMatcher : BaseTypeMatcher {
			private IMatcher PathPropMatcher;

			public SfRemoveStageMatcher(IMatcher PathPropMatcher) {
				this.PathPropMatcher = PathPropMatcher;
			}
			/// <summary>
			/// A node of another type gives MatchResult.Fail; otherwise the result is the Path
			/// result, either returned as the failure or combined onto a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfRemoveStage) {
					SfRemoveStage cpnd = (SfRemoveStage)compound;
					newBs = new MatchResult(true);
					IMatchResult bs;
					bs = PathPropMatcher.MatchCompound(cpnd.Path);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}				return newBs;
			}
			/// <summary>
			/// Yields one result per Path result, each starting from currBs, and nothing for a node
			/// of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfRemoveStage) {
					SfRemoveStage cpnd = (SfRemoveStage)compound;
					foreach (var x in PathPropMatcher.MultiMatchCompound(cpnd.Path, newBs, ctxt)) {
						newBs = x;
						yield return newBs;
					}
				}
			}

			/// <summary>
			/// Produces "(SfRemoveStage _: ((@`_.Path` :" plus the Path pattern and ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfRemoveStage _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfStageTableFactorMatcher

		/// <summary>
		/// Matcher for SfStageTableFactor: four optional atom properties held as OptionMatcher, a
		/// required Stage compound, and a sequence of table factor options.
		/// </summary>
		public class SfStageTableFactorMatcher : BaseTypeMatcher {
			private OptionMatcher ExtensionPropMatcher;
			private OptionMatcher DotPropMatcher;
			private OptionMatcher FilePropMatcher;
			private OptionMatcher DividePropMatcher;
			private IMatcher StagePropMatcher;
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			/// <summary>
			/// Argument order matches the order in which the properties are checked and written
			/// into the pattern.
			/// </summary>
			public SfStageTableFactorMatcher(OptionMatcher ExtensionPropMatcher, OptionMatcher DotPropMatcher, OptionMatcher FilePropMatcher, OptionMatcher DividePropMatcher, IMatcher StagePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
				this.ExtensionPropMatcher = ExtensionPropMatcher;
				this.DotPropMatcher = DotPropMatcher;
				this.FilePropMatcher = FilePropMatcher;
				this.DividePropMatcher = DividePropMatcher;
				this.StagePropMatcher = StagePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Checks Extension, Dot, File, Divide, Stage and Options in that order, stopping at
			/// the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfStageTableFactor) {
					SfStageTableFactor cpnd = (SfStageTableFactor)compound;
					newBs = new MatchResult(true);
					IMatchResult bs;
					// Nested ternary for an optional property. With a value and a specified
					// matcher, it matches the atom; with no value and no matcher, it passes;
					// otherwise it fails. For example, an Extension value against a pattern that
					// leaves Extension unspecified gives MatchResult.Fail.
					bs = (cpnd.Extension.HasValue && ExtensionPropMatcher.Specified) ? ExtensionPropMatcher.Matcher.MatchAtom(cpnd.Extension.Value) : (!cpnd.Extension.HasValue && !ExtensionPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = (cpnd.Dot.HasValue && DotPropMatcher.Specified) ? DotPropMatcher.Matcher.MatchAtom(cpnd.Dot.Value) : (!cpnd.Dot.HasValue && !DotPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = (cpnd.File.HasValue && FilePropMatcher.Specified) ? FilePropMatcher.Matcher.MatchAtom(cpnd.File.Value) : (!cpnd.File.HasValue && !FilePropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = (cpnd.Divide.HasValue && DividePropMatcher.Specified) ? DividePropMatcher.Matcher.MatchAtom(cpnd.Divide.Value) : (!cpnd.Divide.HasValue && !DividePropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = StagePropMatcher.MatchCompound(cpnd.Stage);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					// Options is read through a cast to SqlTableFactor, and the sequence matcher
					// gets 0 and that list, as every sequence property here does.
					bs = OptionsPropMatcher.Match(0, ((SqlTableFactor)cpnd).Options);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}				return newBs;
			}
			/// <summary>
			/// Unfolds the same order as Match into nested loops, yielding every combination of the
			/// six properties' results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfStageTableFactor) {
					SfStageTableFactor cpnd = (SfStageTableFactor)compound;
					IEnumerable<IMatchResult> extensionResults;
					if (cpnd.Extension.HasValue && ExtensionPropMatcher.Specified) {
						extensionResults = ExtensionPropMatcher.Matcher.MultiMatchAtom(cpnd.Extension.Value, newBs, ctxt);
					} else if (!cpnd.Extension.HasValue && !ExtensionPropMatcher.Specified) {
						extensionResults = MatchResult.SingleElementSequence(newBs);
					} else {
						// This check comes before any loop, so an Extension mismatch ends the
						// enumeration with no results.
						yield break;
					}
					foreach (var x in extensionResults) {
						newBs = x;
						IEnumerable<IMatchResult> dotResults;
						if (cpnd.Dot.HasValue && DotPropMatcher.Specified) {
							dotResults = DotPropMatcher.Matcher.MultiMatchAtom(cpnd.Dot.Value, newBs, ctxt);
						} else if (!cpnd.Dot.HasValue && !DotPropMatcher.Specified) {
							dotResults = MatchResult.SingleElementSequence(newBs);
						} else {
							// The Dot check does not depend on the Extension result, so a mismatch
							// here shows on the first pass before any yield, and yield break drops
							// no earlier output; the same holds for the File and Divide checks.
							yield break;
						}
						foreach (var x2 in dotResults) {
							newBs = x2;
							IEnumerable<IMatchResult> fileResults;
							if (cpnd.File.HasValue && FilePropMatcher.Specified) {
								fileResults = FilePropMatcher.Matcher.MultiMatchAtom(cpnd.File.Value, newBs, ctxt);
							} else if (!cpnd.File.HasValue && !FilePropMatcher.Specified) {
								// When File is absent on both sides, the current result goes on
								// unchanged as a single element, so that level neither multiplies
								// nor cuts the branches.
								fileResults = MatchResult.SingleElementSequence(newBs);
							} else {
								yield break;
							}
							foreach (var x3 in fileResults) {
								newBs = x3;
								IEnumerable<IMatchResult> divideResults;
								if (cpnd.Divide.HasValue && DividePropMatcher.Specified) {
									divideResults = DividePropMatcher.Matcher.MultiMatchAtom(cpnd.Divide.Value, newBs, ctxt);
								} else if (!cpnd.Divide.HasValue && !DividePropMatcher.Specified) {
									divideResults = MatchResult.SingleElementSequence(newBs);
								} else {
									yield break;
								}
								foreach (var x4 in divideResults) {
									newBs = x4;
									foreach (var x5 in StagePropMatcher.MultiMatchCompound(cpnd.Stage, newBs, ctxt)) {
										newBs = x5;
										// Innermost level: each Options result is a complete match
										// of all six properties and is yielded as it is produced.
										foreach (var x6 in OptionsPropMatcher.MultiMatch(0, ((SqlTableFactor)cpnd).Options, newBs, ctxt)) {
											newBs = x6;
											yield return newBs;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes six "&amp;"-joined clauses: Extension, Dot, File, Divide, Stage and Options.
			/// OptionMatcher and the sequence matcher write their own parts.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfStageTableFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Extension` :");
				ExtensionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Dot` :");
				DotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.File` :");
				FilePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Divide` :");
				DividePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Stage` :");
				StagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfTruncateTableStatementMatcher

		/// <summary>
		/// Matcher for SfTruncateTableStatement. Table is an optional atom, IfExists is an optional
		/// compound, and Names and Options are sequences.
		/// </summary>
		public class SfTruncateTableStatementMatcher : BaseTypeMatcher {
			private OptionMatcher TablePropMatcher;
			private OptionMatcher IfExistsPropMatcher;
			private ISeqMatcher<SqlName> NamesPropMatcher;
			private ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher;

			public SfTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher) {
				this.TablePropMatcher = TablePropMatcher;
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamesPropMatcher = NamesPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Same early-return order as the other Match methods: Table, IfExists, Names, Options.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfTruncateTableStatement) {
					SfTruncateTableStatement cpnd = (SfTruncateTableStatement)compound;
					newBs = new MatchResult(true);
					IMatchResult bs;
					// Table is optional: a value with a specified matcher matches the atom;
					// absence on both sides passes; any mismatch fails.
					bs = (cpnd.Table.HasValue && TablePropMatcher.Specified) ? TablePropMatcher.Matcher.MatchAtom(cpnd.Table.Value) : (!cpnd.Table.HasValue && !TablePropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					// Unlike Table, IfExists holds a compound, so the specified matcher is called
					// with MatchCompound.
					bs = (cpnd.IfExists.HasValue && IfExistsPropMatcher.Specified) ? IfExistsPropMatcher.Matcher.MatchCompound(cpnd.IfExists.Value) : (!cpnd.IfExists.HasValue && !IfExistsPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail;
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					// Both sequence matchers are called with 0 and the node's whole list, Names
					// before Options.
					bs = NamesPropMatcher.Match(0, cpnd.Names);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
					bs = OptionsPropMatcher.Match(0, cpnd.Options);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}
				return newBs;
			}
			/// <summary>
			/// Optional Table and IfExists are resolved by the present-or-absent rule, then Names
			/// and Options results nest beneath them, yielding each full combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfTruncateTableStatement) {
					SfTruncateTableStatement cpnd = (SfTruncateTableStatement)compound;
					IEnumerable<IMatchResult> tableResults;
					if (cpnd.Table.HasValue && TablePropMatcher.Specified) {
						tableResults = TablePropMatcher.Matcher.MultiMatchAtom(cpnd.Table.Value, newBs, ctxt);
					} else if (!cpnd.Table.HasValue && !TablePropMatcher.Specified) {
						tableResults = MatchResult.SingleElementSequence(newBs);
					} else {
						// A Table mismatch leaves the sequence empty, since nothing has been
						// yielded yet.
						yield break;
					}
					foreach (var x in tableResults) {
						newBs = x;
						IEnumerable<IMatchResult> ifExistsResults;
						if (cpnd.IfExists.HasValue && IfExistsPropMatcher.Specified) {
							ifExistsResults = IfExistsPropMatcher.Matcher.MultiMatchCompound(cpnd.IfExists.Value, newBs, ctxt);
						} else if (!cpnd.IfExists.HasValue && !IfExistsPropMatcher.Specified) {
							ifExistsResults = MatchResult.SingleElementSequence(newBs);
						} else {
							// The IfExists check depends only on the node and the pattern, not on
							// the Table result, so stopping here discards nothing already
							// produced.
							yield break;
						}
						foreach (var x2 in ifExistsResults) {
							newBs = x2;
							foreach (var x3 in NamesPropMatcher.MultiMatch(0, cpnd.Names, newBs, ctxt)) {
								newBs = x3;
								foreach (var x4 in OptionsPropMatcher.MultiMatch(0, cpnd.Options, newBs, ctxt)) {
									newBs = x4;
									yield return newBs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Four clauses in checking order: Table, IfExists, Names, Options.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfTruncateTableStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Table` :");
				TablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfExists` :");
				IfExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfUnconditionalMultiTableInsertValuesMatcher

		/// <summary>
		/// Matcher for SfUnconditionalMultiTableInsertValues, whose single property is a sequence
		/// of SqlInsertIntoBody items.
		/// </summary>
		public class SfUnconditionalMultiTableInsertValuesMatcher : BaseTypeMatcher {
			private ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher;

			public SfUnconditionalMultiTableInsertValuesMatcher(ISeqMatcher<SqlInsertIntoBody> InsertIntoValuesPropMatcher) {
				this.InsertIntoValuesPropMatcher = InsertIntoValuesPropMatcher;
			}
			/// <summary>
			/// Gives the sequence matcher's result for InsertIntoValues, combined onto a fresh
			/// success, or MatchResult.Fail for another node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfUnconditionalMultiTableInsertValues) {
					SfUnconditionalMultiTableInsertValues cpnd = (SfUnconditionalMultiTableInsertValues)compound;
					newBs = new MatchResult(true);
					IMatchResult bs;
					bs = InsertIntoValuesPropMatcher.Match(0, cpnd.InsertIntoValues);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}				return newBs;
			}
			/// <summary>
			/// Each result of the sequence match, seeded with currBs, is yielded directly.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is SfUnconditionalMultiTableInsertValues) {
					SfUnconditionalMultiTableInsertValues cpnd = (SfUnconditionalMultiTableInsertValues)compound;
					foreach (var x in InsertIntoValuesPropMatcher.MultiMatch(0, cpnd.InsertIntoValues, newBs, ctxt)) {
						newBs = x;
						yield return newBs;
					}
				}
			}

			/// <summary>
			/// Produces "(SfUnconditionalMultiTableInsertValues _: ((@`_.InsertIntoValues` :" plus
			/// the sequence pattern and ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SfUnconditionalMultiTableInsertValues _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InsertIntoValues` :");
				InsertIntoValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region SfCliVariableNameExprMatcher

		public partial class SfCliVariableNameExprMatcher : BaseTypeMatcher {
			/// <summary>
			/// Matcher for the Name property, given to the constructor.
			/// </summary>
			private IMatcher NamePropMatcher;

			public SfCliVariableNameExprMatcher(IMatcher NamePropMatcher) {
				this.NamePropMatcher = NamePropMatcher;
			}
			/// <summary>
			/// Name is matched as an atom; a failure is returned as-is and a success is combined
			/// onto a fresh success result, while any other node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult newBs;
				if (compound is SfCliVariableNameExpr) {
					SfCliVariableNameExpr cpnd = (SfCliVariableNameExpr)compound;
					newBs = new MatchResult(true);
					IMatchResult bs;
					bs = NamePropMatcher.MatchAtom(cpnd.Name);
					if (!bs.Success) {
						return bs;
					}
					newBs = newBs.Combine(bs);
				} else {
					newBs = MatchResult.Fail;
				}				return newBs;
			}
		}
		#endregion
	}
}
