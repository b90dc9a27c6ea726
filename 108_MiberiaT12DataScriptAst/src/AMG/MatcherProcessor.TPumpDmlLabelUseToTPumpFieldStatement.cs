/*
 * Type-specific matchers for several TPump script AST node kinds. Each one tests a node's type and
 * then compares its properties, in a fixed order, against matchers supplied for those properties.
 * Match gives one result: it starts from a success, combines each property's result in turn and
 * returns the first failing result unchanged. MultiMatchCompound is a lazy iterator with one
 * nested loop per property; each result becomes the starting result of the next property's match,
 * and every result that reaches the innermost loop is yielded. Optional properties go through
 * OptionMatcher, where the node's value and a specified matcher must both be present or both
 * absent, and GenerateMatchinePattern writes the same properties, in the same order, as text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.T12Data.Script.Ast.AMG;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsTPumpDmlLabelUseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Succeeds only for a TdsTPumpDmlLabelUse whose UseField the UseFieldPropMatcher
			/// accepts; any other compound, including null (for which the is test is false), gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpDmlLabelUse)
				{
					TdsTPumpDmlLabelUse typedCompound =
						(TdsTPumpDmlLabelUse)compound;
					IMatchResult currBs;
					// The accumulator starts as a success so that Combine has something to fold
					// the first property result into.
					currBs = new MatchResult(true);
					IMatchResult fBs;
					fBs = UseFieldPropMatcher.Match(
						0, typedCompound.UseField);
					// A failing property result is returned as it is, not combined, so the caller
					// sees that matcher's own failure.
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					return currBs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Unlike Match, a compound of another type yields an empty sequence rather than a
			/// failure, and nothing runs until the caller enumerates the sequence.
			/// </summary>
			public override IEnumerable<IMatchResult>
				MultiMatchCompound(ICompound compound,
					IMatchResult currBs, IMatchContext ctxt)
			{
				// Only this local copy is reassigned as results are yielded; the currBs parameter
				// keeps the original starting result.
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpDmlLabelUse)
				{
					TdsTPumpDmlLabelUse typedCompound =
						(TdsTPumpDmlLabelUse)compound;
					// Each UseField result is built from currBs, because currBs is passed in as
					// its starting result, so it is yielded directly with no further combining.
					foreach (IMatchResult mr
						in UseFieldPropMatcher.MultiMatch(0,
							typedCompound.UseField, val_currBs, ctxt))
					{
						val_currBs = mr; yield return val_currBs;
					} /*foreach*/
				} /*then*/
			} /*MultiMatchCompound************************/
			/// <summary>
			/// For this type the output is "(TdsTPumpDmlLabelUse _: ((@`_.UseField` :", then the
			/// UseField matcher's own pattern, then ")))"; the three closing parentheses balance
			/// the three that were opened.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpDmlLabelUse _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UseField` :");
				UseFieldPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdsTPumpEndLoad nodes on their optional Point value alone.
		/// </summary>
		public class TdsTPumpEndLoadMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Point is nullable on the node, so its matcher carries whether a value is expected
			/// (Specified) as well as the inner matcher to apply.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			public TdsTPumpEndLoadMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpEndLoad)
				{
					TdsTPumpEndLoad typedCompound =
						(TdsTPumpEndLoad)compound;
					IMatchResult currBs;
					currBs = new MatchResult(true);
					IMatchResult fBs;
					// Presence must agree. A value with a specified matcher delegates to
					// MatchAtom, and no value with no specified matcher is an automatic success. A
					// value with an unspecified matcher, or a specified matcher with no value,
					// fails. For example, a node with Point absent checked against a specified
					// Point matcher falls to the else branch and returns MatchResult.Fail.
					if (typedCompound.Point.HasValue
						&& PointPropMatcher.Specified)
					{
						fBs = PointPropMatcher.Matcher.MatchAtom(
							typedCompound.Point.Value);
					}
					else if (!typedCompound.Point.HasValue
						&& !PointPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult>
				MultiMatchCompound(ICompound compound,
					IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpEndLoad)
				{
					TdsTPumpEndLoad typedCompound =
						(TdsTPumpEndLoad)compound;
					IEnumerable<IMatchResult> matches;
					// Same presence rule as in Match, but a mismatch ends the sequence with no
					// results. An absent Point with an unspecified matcher passes the incoming
					// result through as a one-element sequence.
					if (typedCompound.Point.HasValue
						&& PointPropMatcher.Specified)
					{
						matches = PointPropMatcher.Matcher.MultiMatchAtom(
							typedCompound.Point.Value, val_currBs, ctxt);
					}
					else if (!typedCompound.Point.HasValue
						&& !PointPropMatcher.Specified)
					{
						matches =
							MatchResult.SingleElementSequence(val_currBs);
					}
					else { yield break; }
					// If MultiMatchAtom returns an empty sequence, nothing is yielded and the node
					// contributes no match.
					foreach (IMatchResult mr in matches)
					{
						val_currBs = mr; yield return val_currBs;
					}
				} /*then*/
			} /*MultiMatchCompound************************/
			/// <summary>
			/// The Point clause is written whether or not Point is expected; how the option's
			/// specified or unspecified state shows up is left to the OptionMatcher's own pattern
			/// output.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpEndLoad _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdsTPumpErrorTable nodes on a required table-name compound plus three optional
		/// atoms, checked in the order TableName, Append, NoDrop, QueueTable.
		/// </summary>
		public class TdsTPumpErrorTableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// TableName is not nullable here, so a plain IMatcher is used, and Match consults it
			/// for every node of this type.
			/// </summary>
			private IMatcher TableNamePropMatcher;
			private OptionMatcher AppendPropMatcher;
			private OptionMatcher NoDropPropMatcher;
			private OptionMatcher QueueTablePropMatcher;
			public TdsTPumpErrorTableMatcher(IMatcher TableNamePropMatcher,
				OptionMatcher AppendPropMatcher,
				OptionMatcher NoDropPropMatcher,
				OptionMatcher QueueTablePropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.AppendPropMatcher = AppendPropMatcher;
				this.NoDropPropMatcher = NoDropPropMatcher;
				this.QueueTablePropMatcher = QueueTablePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpErrorTable)
				{
					TdsTPumpErrorTable typedCompound =
						(TdsTPumpErrorTable)compound;
					IMatchResult currBs;
					currBs = new MatchResult(true);
					IMatchResult fBs;
					// TableName is matched first; if it fails, none of the option checks run.
					fBs = TableNamePropMatcher.MatchCompound(
						typedCompound.TableName);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					// Each optional property repeats the presence rule: both present delegates to
					// MatchAtom, both absent succeeds, and one without the other fails. With
					// Append, NoDrop and QueueTable all absent and all unspecified, the result is
					// the TableName result combined with three plain successes.
					if (typedCompound.Append.HasValue
						&& AppendPropMatcher.Specified)
					{
						fBs = AppendPropMatcher.Matcher.MatchAtom(
							typedCompound.Append.Value);
					}
					else if (!typedCompound.Append.HasValue
						&& !AppendPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					if (typedCompound.NoDrop.HasValue
						&& NoDropPropMatcher.Specified)
					{
						fBs = NoDropPropMatcher.Matcher.MatchAtom(
							typedCompound.NoDrop.Value);
					}
					else if (!typedCompound.NoDrop.HasValue
						&& !NoDropPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					if (typedCompound.QueueTable.HasValue
						&& QueueTablePropMatcher.Specified)
					{
						fBs = QueueTablePropMatcher.Matcher.MatchAtom(
							typedCompound.QueueTable.Value);
					}
					else if (!typedCompound.QueueTable.HasValue
						&& !QueueTablePropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					// Only reached when all four property results succeeded.
					currBs = currBs.Combine(fBs);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult>
				MultiMatchCompound(ICompound compound,
					IMatchResult currBs, IMatchContext ctxt)
			{
				// The nesting order TableName, Append, NoDrop, QueueTable mirrors Match. Each
				// inner sequence is fetched inside the outer loop because it needs the current
				// outer result as its start.
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpErrorTable)
				{
					TdsTPumpErrorTable typedCompound =
						(TdsTPumpErrorTable)compound;
					foreach (IMatchResult mr
						in TableNamePropMatcher.MultiMatchCompound(
							typedCompound.TableName, val_currBs, ctxt))
					{
						IEnumerable<IMatchResult> matches;
						// Reset to this TableName result before the Append step, so a deeper
						// result from a previous iteration does not leak into this branch.
						val_currBs = mr;
						// On an Append presence mismatch, break leaves the loop over TableName
						// results. Nothing follows that loop, so the sequence ends, the same
						// outcome that yield break gives for the later options.
						if (typedCompound.Append.HasValue
							&& AppendPropMatcher.Specified)
						{
							matches = AppendPropMatcher.Matcher.MultiMatchAtom(
								typedCompound.Append.Value,
								val_currBs, ctxt);
						}
						else if (!typedCompound.Append.HasValue
							&& !AppendPropMatcher.Specified)
						{
							matches =
							MatchResult.SingleElementSequence(val_currBs);
						}
						else { break; }
						// Results from Append become starting points for NoDrop, and those for
						// QueueTable, so a yielded result has passed all four properties. For
						// example, two TableName results, one Append result each, and NoDrop and
						// QueueTable absent and unspecified give two yielded results.
						foreach (IMatchResult mr1 in matches)
						{
							IEnumerable<IMatchResult> matches1;
							val_currBs = mr1;
							// Presence of an option does not depend on earlier results, so a
							// mismatch ends the whole sequence the first time this point is
							// reached, not just this branch.
							if (typedCompound.NoDrop.HasValue
								&& NoDropPropMatcher.Specified)
							{
								matches1 =
								NoDropPropMatcher.Matcher.MultiMatchAtom(
								typedCompound.NoDrop.Value, val_currBs, ctxt);
							}
							else if (!typedCompound.NoDrop.HasValue
								&& !NoDropPropMatcher.Specified)
							{
								matches1 =
								MatchResult.SingleElementSequence(val_currBs);
							}
							else { yield break; }
							foreach (IMatchResult mr2 in matches1)
							{
								IEnumerable<IMatchResult> matches2;
								val_currBs = mr2;
								if (typedCompound.QueueTable.HasValue
									&& QueueTablePropMatcher.Specified)
								{
									matches2 =
									QueueTablePropMatcher.Matcher.MultiMatchAtom(
									typedCompound.QueueTable.Value,
									val_currBs, ctxt);
								}
								else if (!typedCompound.QueueTable.HasValue
									&& !QueueTablePropMatcher.Specified)
								{
									matches2 =
									MatchResult.SingleElementSequence(
										val_currBs);
								}
								else { yield break; }
								foreach (IMatchResult mr3 in matches2)
								{
									val_currBs = mr3; yield return val_currBs;
								}
							}
						}
					}
				} /*then*/
			} /*MultiMatchCompound************************/
			/// <summary>
			/// Property clauses are joined with "&amp;" in the same order as matching: four
			/// parenthesized clauses, each a "@`_.Name` :" prefix followed by that property
			/// matcher's output, inside the outer "(TdsTPumpErrorTable _: (" and the closing "))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpErrorTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Append` :");
				AppendPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NoDrop` :");
				NoDropPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.QueueTable` :");
				QueueTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdsTPumpErrorTableErrCount nodes on a required ErrCount atom and an optional
		/// Empercent atom.
		/// </summary>
		public class TdsTPumpErrorTableErrCountMatcher : BaseTypeMatcher
		{
			private IMatcher ErrCountPropMatcher;
			private OptionMatcher EmpercentPropMatcher;
			public TdsTPumpErrorTableErrCountMatcher(
				IMatcher ErrCountPropMatcher,
				OptionMatcher EmpercentPropMatcher)
			{
				this.ErrCountPropMatcher = ErrCountPropMatcher;
				this.EmpercentPropMatcher = EmpercentPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpErrorTableErrCount)
				{
					TdsTPumpErrorTableErrCount typedCompound =
						(TdsTPumpErrorTableErrCount)compound;
					IMatchResult currBs;
					currBs = new MatchResult(true);
					IMatchResult fBs;
					// ErrCount is a required atom, matched with MatchAtom rather than
					// MatchCompound; a failure here skips the Empercent check.
					fBs = ErrCountPropMatcher.MatchAtom(
						typedCompound.ErrCount);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					// Example: ErrCount accepted, with Empercent absent and EmpercentPropMatcher
					// unspecified, gives the ErrCount result combined with a success. Empercent
					// present but unspecified gives MatchResult.Fail.
					if (typedCompound.Empercent.HasValue
						&& EmpercentPropMatcher.Specified)
					{
						fBs = EmpercentPropMatcher.Matcher.MatchAtom(
							typedCompound.Empercent.Value);
					}
					else if (!typedCompound.Empercent.HasValue
						&& !EmpercentPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs,
				IMatchContext ctxt)
			{
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpErrorTableErrCount)
				{
					TdsTPumpErrorTableErrCount typedCompound =
						(TdsTPumpErrorTableErrCount)compound;
					// For each ErrCount result, the Empercent sequence is built from that result,
					// so each yielded result is produced on top of an ErrCount result.
					foreach (IMatchResult mr in
						ErrCountPropMatcher.MultiMatchAtom(
							typedCompound.ErrCount, val_currBs, ctxt))
					{
						IEnumerable<IMatchResult> matches;
						val_currBs = mr;
						// On a presence mismatch, break exits the ErrCount loop on its first pass,
						// before anything is yielded, and nothing runs after the loop, so the
						// sequence is empty.
						if (typedCompound.Empercent.HasValue
							&& EmpercentPropMatcher.Specified)
						{
							matches = EmpercentPropMatcher.Matcher.MultiMatchAtom(
								typedCompound.Empercent.Value,
								val_currBs, ctxt);
						}
						else if (!typedCompound.Empercent.HasValue
							&& !EmpercentPropMatcher.Specified)
						{
							matches =
							MatchResult.SingleElementSequence(val_currBs);
						}
						else { break; }
						foreach (IMatchResult mr1 in matches)
						{
							val_currBs = mr1; yield return val_currBs;
						}
					}
				} /*then*/
			} /*MultiMatchCompound************************/
			/// <summary>
			/// Two clauses joined by "&amp;", ErrCount then Empercent, in matching order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpErrorTableErrCount _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ErrCount` :");
				ErrCountPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Empercent` :");
				EmpercentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TdsTPumpField nodes on seven properties in the order Point, FieldName,
		/// FieldStatement, Servername, NullIfExpr, DropStatement, Key. FieldName and FieldStatement
		/// are required; the rest are optional.
		/// </summary>
		public class TdsTPumpFieldMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Point and Key are matched as atoms, while Servername, NullIfExpr and DropStatement
			/// are matched as compounds, which is why the inner matchers of these option matchers
			/// are called through different methods.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private IMatcher FieldNamePropMatcher;
			private IMatcher FieldStatementPropMatcher;
			private OptionMatcher ServernamePropMatcher;
			private OptionMatcher NullIfExprPropMatcher;
			private OptionMatcher DropStatementPropMatcher;
			private OptionMatcher KeyPropMatcher;
			public TdsTPumpFieldMatcher(OptionMatcher PointPropMatcher,
				IMatcher FieldNamePropMatcher,
				IMatcher FieldStatementPropMatcher,
				OptionMatcher ServernamePropMatcher,
				OptionMatcher NullIfExprPropMatcher,
				OptionMatcher DropStatementPropMatcher,
				OptionMatcher KeyPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.FieldNamePropMatcher = FieldNamePropMatcher;
				this.FieldStatementPropMatcher = FieldStatementPropMatcher;
				this.ServernamePropMatcher = ServernamePropMatcher;
				this.NullIfExprPropMatcher = NullIfExprPropMatcher;
				this.DropStatementPropMatcher = DropStatementPropMatcher;
				this.KeyPropMatcher = KeyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpField)
				{
					TdsTPumpField typedCompound =
						(TdsTPumpField)compound;
					IMatchResult currBs;
					currBs = new MatchResult(true);
					IMatchResult fBs;
					// Point comes first, so a presence mismatch on Point fails before FieldName or
					// FieldStatement is examined.
					if (typedCompound.Point.HasValue
						&& PointPropMatcher.Specified)
					{
						fBs = PointPropMatcher.Matcher.MatchAtom(
							typedCompound.Point.Value);
					}
					else if (!typedCompound.Point.HasValue
						&& !PointPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					// FieldName is an atom and FieldStatement a compound; both are required, so
					// neither has a presence check.
					fBs = FieldNamePropMatcher.MatchAtom(
						typedCompound.FieldName);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					fBs = FieldStatementPropMatcher.MatchCompound(
						typedCompound.FieldStatement);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					// The remaining options follow the same presence rule, with compound values
					// passed to MatchCompound. Example: a field with Servername present but
					// ServernamePropMatcher unspecified reaches the else branch and returns
					// MatchResult.Fail, even if every later property would match.
					if (typedCompound.Servername.HasValue
						&& ServernamePropMatcher.Specified)
					{
						fBs = ServernamePropMatcher.Matcher.MatchCompound(
							typedCompound.Servername.Value);
					}
					else if (!typedCompound.Servername.HasValue
						&& !ServernamePropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					if (typedCompound.NullIfExpr.HasValue
						&& NullIfExprPropMatcher.Specified)
					{
						fBs = NullIfExprPropMatcher.Matcher.MatchCompound(
							typedCompound.NullIfExpr.Value);
					}
					else if (!typedCompound.NullIfExpr.HasValue
						&& !NullIfExprPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					if (typedCompound.DropStatement.HasValue
						&& DropStatementPropMatcher.Specified)
					{
						fBs = DropStatementPropMatcher.Matcher.MatchCompound(
							typedCompound.DropStatement.Value);
					}
					else if (!typedCompound.DropStatement.HasValue
						&& !DropStatementPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					if (typedCompound.Key.HasValue
						&& KeyPropMatcher.Specified)
					{
						fBs = KeyPropMatcher.Matcher.MatchAtom(
							typedCompound.Key.Value);
					}
					else if (!typedCompound.Key.HasValue
						&& !KeyPropMatcher.Specified)
					{
						fBs = new MatchResult(true);
					}
					else { fBs = MatchResult.Fail; }
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					// Only reached when all seven results succeeded and were combined in order.
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult>
				MultiMatchCompound(ICompound compound,
					IMatchResult currBs, IMatchContext ctxt)
			{
				// Seven nested loops follow, one per property in Match order. val_currBs is reset
				// at the top of each loop body so that each deeper matcher starts from its
				// enclosing result.
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpField)
				{
					TdsTPumpField typedCompound =
						(TdsTPumpField)compound;
					IEnumerable<IMatchResult> matches;
					// A Point mismatch ends the sequence before any other property's matcher runs.
					if (typedCompound.Point.HasValue
						&& PointPropMatcher.Specified)
					{
						matches = PointPropMatcher.Matcher.MultiMatchAtom(
							typedCompound.Point.Value, val_currBs, ctxt);
					}
					else if (!typedCompound.Point.HasValue
						&& !PointPropMatcher.Specified)
					{
						matches =
							MatchResult.SingleElementSequence(val_currBs);
					}
					else { yield break; }
					foreach (IMatchResult mr in matches)
					{
						val_currBs = mr;
						// Required properties have no presence test and are looped over directly
						// from their matchers' sequences.
						foreach (IMatchResult mr1
							in FieldNamePropMatcher.MultiMatchAtom(
								typedCompound.FieldName, val_currBs, ctxt))
						{
							val_currBs = mr1;
							foreach (IMatchResult mr2
								in FieldStatementPropMatcher.
								MultiMatchCompound(
									typedCompound.FieldStatement,
									val_currBs, ctxt))
							{
								IEnumerable<IMatchResult> matches1;
								val_currBs = mr2;
								// Presence of each option is fixed for the node, so a mismatch at
								// any depth ends the entire sequence the first time it is reached,
								// which is always before anything has been yielded.
								if (typedCompound.Servername.HasValue
									&& ServernamePropMatcher.Specified)
								{
									matches1 =
									ServernamePropMatcher.Matcher.
									MultiMatchCompound(
									typedCompound.Servername.Value,
									val_currBs, ctxt);
								}
								else if (!typedCompound.Servername.HasValue
									&& !ServernamePropMatcher.Specified)
								{
									matches1 =
									MatchResult.SingleElementSequence(
										val_currBs);
								}
								else { yield break; }
								foreach (IMatchResult mr3 in matches1)
								{
									IEnumerable<IMatchResult> matches2;
									val_currBs = mr3;
									if (typedCompound.NullIfExpr.HasValue
										&& NullIfExprPropMatcher.Specified)
									{
										matches2 =
										NullIfExprPropMatcher.Matcher.
										MultiMatchCompound(
										typedCompound.NullIfExpr.Value,
										val_currBs, ctxt);
									}
									else if (!typedCompound.
										NullIfExpr.HasValue
										&& !NullIfExprPropMatcher.Specified)
									{
										matches2 =
										MatchResult.
										SingleElementSequence(val_currBs);
									}
									else { yield break; }
									foreach (IMatchResult mr4 in matches2)
									{
										IEnumerable<IMatchResult> matches3;
										val_currBs = mr4;
										if (typedCompound.
											DropStatement.HasValue
											&& DropStatementPropMatcher.
											Specified)
										{
											matches3 =
											DropStatementPropMatcher.Matcher.
											MultiMatchCompound(
											typedCompound.DropStatement.Value,
											val_currBs, ctxt);
										}
										else if (!typedCompound.
											DropStatement.HasValue
											&& !DropStatementPropMatcher.
											Specified)
										{
											matches3 =
											MatchResult.
											SingleElementSequence(val_currBs);
										}
										else { yield break; }
										foreach (IMatchResult mr5
											in matches3)
										{
											val_currBs = mr5;
											// The Key step reuses the matches variable from the
											// Point step. The outer foreach already holds its own
											// enumerator, so reassigning the variable does not
											// change which Point results remain to be visited.
											if (typedCompound.Key.HasValue
												&& KeyPropMatcher.Specified)
											{
												matches =
												KeyPropMatcher.Matcher.
												MultiMatchAtom(
												typedCompound.Key.Value,
												val_currBs, ctxt);
											}
											else if (!typedCompound.Key.HasValue
												&& !KeyPropMatcher.Specified)
											{
												matches =
												MatchResult.
												SingleElementSequence(
													val_currBs);
											}
											else { yield break; }
											// A result is yielded only after all seven property
											// steps. For example, two FieldName results and
											// exactly one result from every other step give two
											// yielded results.
											foreach (IMatchResult mr6
												in matches)
											{
												val_currBs = mr6;
												yield return val_currBs;
											}
										}
									}
								}
							}
						}
					}
				} /*then*/
			} /*MultiMatchCompound************************/
			/// <summary>
			/// Writes seven "&amp;"-joined clauses in matching order, each opened with "@`_.Name`
			/// :" and filled in by that property's matcher, including the optional ones whatever
			/// their state.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTPumpField _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FieldName` :");
				FieldNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FieldStatement` :");
				FieldStatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Servername` :");
				ServernamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NullIfExpr` :");
				NullIfExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DropStatement` :");
				DropStatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Key` :");
				KeyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TdsTPumpFieldStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Both properties are required compounds, so plain IMatcher fields are enough and no
			/// presence check exists.
			/// </summary>
			private IMatcher StartPositionPropMatcher;
			private IMatcher DataTypePropMatcher;
			public TdsTPumpFieldStatementMatcher(
				IMatcher StartPositionPropMatcher,
				IMatcher DataTypePropMatcher)
			{
				this.StartPositionPropMatcher = StartPositionPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
			}
			/// <summary>
			/// StartPosition is checked before DataType; a StartPosition failure is returned
			/// without consulting the DataType matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTPumpFieldStatement)
				{
					TdsTPumpFieldStatement typedCompound =
						(TdsTPumpFieldStatement)compound;
					IMatchResult currBs;
					currBs = new MatchResult(true);
					IMatchResult fBs;
					fBs = StartPositionPropMatcher.MatchCompound(
						typedCompound.StartPosition);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					fBs = DataTypePropMatcher.MatchCompound(
						typedCompound.DataType);
					if (!fBs.Success)
					{
						return fBs;
					}
					currBs = currBs.Combine(fBs);
					return currBs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Enumerates each StartPosition result and, under each, each DataType result started
			/// from it, yielding the final result of every such pair.
			/// </summary>
			public override IEnumerable<IMatchResult>
				MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult val_currBs = currBs;
				if (compound is TdsTPumpFieldStatement)
				{
					TdsTPumpFieldStatement typedCompound =
						(TdsTPumpFieldStatement)compound;
					foreach (IMatchResult mr
						in StartPositionPropMatcher.MultiMatchCompound(
							typedCompound.StartPosition, val_currBs, ctxt))
					{
						// Resetting before the inner loop keeps each DataType match anchored to
						// the current StartPosition result rather than to the last DataType result
						// of the previous iteration.
						val_currBs = mr;
						foreach (IMatchResult mr1
							in DataTypePropMatcher.MultiMatchCompound(
								typedCompound.DataType, val_currBs, ctxt))
						{
							val_currBs = mr1; yield return val_currBs;
						}
					}
				} /*then*/
			} /*MultiMatchCompound************************/
		}
	}
}
