/*
 * Builds a lookup from grammar group names to the OrasConstants codes filed under each group, for
 * the script-level node kinds. Setup creates a new Dictionary on every call and returns it;
 * OraTemplateReader decides how the result is used. Groups are written out flat. Atom repeats
 * every Keyword code and also lists Keyword itself, and Stat repeats all twenty
 * ScriptTopLevelCommand codes after four codes of its own. Editing one group therefore updates no
 * other.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
	/// <summary>
	/// ExcludeFromCodeCoverage comes from System.Diagnostics.CodeAnalysis and keeps this class out
	/// of coverage figures.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class OrasTemplateReader : Miberia.Ora.Sql.Ast.OraTemplateReader
	{
		/// <summary>
		/// Each call allocates a fresh dictionary and fresh arrays, so a caller that mutates the
		/// result changes only its own copy.
		/// </summary>
		protected override Dictionary<string, int[]> Setup()
		{
			// Keys must be unique, because Dictionary.Add throws ArgumentException if a group name
			// is added twice. A new group needs a name not already used below.
			Dictionary<string, int[]> setupResult = new Dictionary<string, int[]>();
			// Atom holds 23 codes: Keyword itself, the 17 codes also listed under Keyword, and
			// Ident, Punctuator, StatementTermination, TextArgument and WrappedLine.
			setupResult.Add("Atom", new int[] { OrasConstants.Keyword, OrasConstants.AcceptDataTypeOption, OrasConstants.BreakKeyword, OrasConstants.ClearOption, OrasConstants.CommitRollbackNone, OrasConstants.ErrorObject, OrasConstants.ExitQuitKeyword, OrasConstants.FunctionKeyword, OrasConstants.Ident, OrasConstants.OnOffKeyword, OrasConstants.ParameterKind, OrasConstants.PositionKeyword, OrasConstants.PrintKeyword, OrasConstants.PrintSpecKeyword, OrasConstants.Punctuator, OrasConstants.ShowOptionKeyword, OrasConstants.SpoolKeyword, OrasConstants.StatementTermination, OrasConstants.SuccessFailureWarning, OrasConstants.TextArgument, OrasConstants.WheneverErrorKind, OrasConstants.WrappedLine, OrasConstants.WrappedTruncatedKeyword });
			// A code added here must also be added to Atom by hand, or Atom stops containing every
			// Keyword code.
			setupResult.Add("Keyword", new int[] { OrasConstants.AcceptDataTypeOption, OrasConstants.BreakKeyword, OrasConstants.ClearOption, OrasConstants.CommitRollbackNone, OrasConstants.ErrorObject, OrasConstants.ExitQuitKeyword, OrasConstants.FunctionKeyword, OrasConstants.OnOffKeyword, OrasConstants.ParameterKind, OrasConstants.PositionKeyword, OrasConstants.PrintKeyword, OrasConstants.PrintSpecKeyword, OrasConstants.ShowOptionKeyword, OrasConstants.SpoolKeyword, OrasConstants.SuccessFailureWarning, OrasConstants.WheneverErrorKind, OrasConstants.WrappedTruncatedKeyword });
			// Compound holds every code from Stat, AcceptOption, AttributeOption,
			// BreakReportElementAction, ColumnOption, ShowOption and ShowErrorOptionArgument. It
			// adds codes no other group lists, such as Unit, WrappedBody and the compute clauses.
			// It contains no Atom code.
			setupResult.Add("Compound", new int[] { OrasConstants.DeclarationItemStat, OrasConstants.CreateWrappedElement, OrasConstants.EmptyStat, OrasConstants.StatWithTermination, OrasConstants.Unit, OrasConstants.WrappedBody, OrasConstants.WrappedLineCompound, OrasConstants.AcceptFormatOption, OrasConstants.AcceptPromptClause, OrasConstants.DataTypeOption, OrasConstants.DefaultClause, OrasConstants.HideClause, OrasConstants.PromptOption, OrasConstants.AttributeAliasOption, OrasConstants.AttributeClearOption, OrasConstants.AttributeFormatOption, OrasConstants.AttributeLikeOption, OrasConstants.AttributeOnOffOption, OrasConstants.DuplicatesAction, OrasConstants.SkipAction, OrasConstants.ColumnAliasOption, OrasConstants.ColumnClearOption, OrasConstants.ColumnFormatOption, OrasConstants.ColumnLikeOption, OrasConstants.ColumnOnOffOption, OrasConstants.EntmapClause, OrasConstants.FoldAfterClause, OrasConstants.FoldBeforeClause, OrasConstants.HeadingClause, OrasConstants.JustifyClause, OrasConstants.NewLineClause, OrasConstants.NewValueClause, OrasConstants.NullClause, OrasConstants.OldValueClause, OrasConstants.PrintOptionClause, OrasConstants.WrappedTruncatedClause, OrasConstants.ComputeFunctionOption, OrasConstants.ComputeLabelClause, OrasConstants.ComputeOfOption, OrasConstants.ComputeOnOption, OrasConstants.ComputeOption, OrasConstants.ComputeReportClause, OrasConstants.Accept, OrasConstants.AliasClause, OrasConstants.Append, OrasConstants.ArchiveLog, OrasConstants.AssignmentStatement, OrasConstants.Attribute, OrasConstants.Break, OrasConstants.BreakAction, OrasConstants.Btitle, OrasConstants.Change, OrasConstants.Clear, OrasConstants.ClearClause, OrasConstants.Column, OrasConstants.Compute, OrasConstants.ContinueClause, OrasConstants.Define, OrasConstants.ExitClause, OrasConstants.ExitClauseArgument, OrasConstants.FormatClause, OrasConstants.Host, OrasConstants.LikeClause, OrasConstants.LiteralExpr, OrasConstants.OnOffClause, OrasConstants.PrintSpecFormatOption, OrasConstants.Prompt, OrasConstants.Remark, OrasConstants.Set, OrasConstants.SetArgument, OrasConstants.Show, OrasConstants.Spool, OrasConstants.Start, OrasConstants.TitleOption, OrasConstants.WheneverError, OrasConstants.AnalyticViewOption, OrasConstants.AttributeDimensionOption, OrasConstants.JavaClassOption, OrasConstants.PackageBodyOption, OrasConstants.ShowErrorOption, OrasConstants.ShowParameterOption, OrasConstants.ShowRecyclebinOption, OrasConstants.ShowSingleOption, OrasConstants.SingleNameErrorArgument, OrasConstants.TypeBodyOption });
			// Stat lists 24 codes: DeclarationItemStat, CreateWrappedElement, EmptyStat and
			// StatWithTermination, followed by the same 20 codes as ScriptTopLevelCommand in the
			// same order.
			setupResult.Add("Stat", new int[] { OrasConstants.DeclarationItemStat, OrasConstants.CreateWrappedElement, OrasConstants.EmptyStat, OrasConstants.StatWithTermination, OrasConstants.Accept, OrasConstants.Append, OrasConstants.ArchiveLog, OrasConstants.Attribute, OrasConstants.Break, OrasConstants.Btitle, OrasConstants.Change, OrasConstants.Clear, OrasConstants.Column, OrasConstants.Compute, OrasConstants.Define, OrasConstants.ExitClause, OrasConstants.Host, OrasConstants.Prompt, OrasConstants.Remark, OrasConstants.Set, OrasConstants.Show, OrasConstants.Spool, OrasConstants.Start, OrasConstants.WheneverError });
			setupResult.Add("AcceptOption", new int[] { OrasConstants.AcceptFormatOption, OrasConstants.AcceptPromptClause, OrasConstants.DataTypeOption, OrasConstants.DefaultClause, OrasConstants.HideClause, OrasConstants.PromptOption });
			setupResult.Add("AttributeOption", new int[] { OrasConstants.AttributeAliasOption, OrasConstants.AttributeClearOption, OrasConstants.AttributeFormatOption, OrasConstants.AttributeLikeOption, OrasConstants.AttributeOnOffOption });
			// Smallest group: a lookup of BreakReportElementAction yields just two codes.
			setupResult.Add("BreakReportElementAction", new int[] { OrasConstants.DuplicatesAction, OrasConstants.SkipAction });
			setupResult.Add("ColumnOption", new int[] { OrasConstants.ColumnAliasOption, OrasConstants.ColumnClearOption, OrasConstants.ColumnFormatOption, OrasConstants.ColumnLikeOption, OrasConstants.ColumnOnOffOption, OrasConstants.EntmapClause, OrasConstants.FoldAfterClause, OrasConstants.FoldBeforeClause, OrasConstants.HeadingClause, OrasConstants.JustifyClause, OrasConstants.NewLineClause, OrasConstants.NewValueClause, OrasConstants.NullClause, OrasConstants.OldValueClause, OrasConstants.PrintOptionClause, OrasConstants.WrappedTruncatedClause });
			// Adding a top-level command means adding its code here, in Stat and in Compound.
			setupResult.Add("ScriptTopLevelCommand", new int[] { OrasConstants.Accept, OrasConstants.Append, OrasConstants.ArchiveLog, OrasConstants.Attribute, OrasConstants.Break, OrasConstants.Btitle, OrasConstants.Change, OrasConstants.Clear, OrasConstants.Column, OrasConstants.Compute, OrasConstants.Define, OrasConstants.ExitClause, OrasConstants.Host, OrasConstants.Prompt, OrasConstants.Remark, OrasConstants.Set, OrasConstants.Show, OrasConstants.Spool, OrasConstants.Start, OrasConstants.WheneverError });
			// Example: ShowOption maps to four codes, and each of them also appears in Compound.
			setupResult.Add("ShowOption", new int[] { OrasConstants.ShowErrorOption, OrasConstants.ShowParameterOption, OrasConstants.ShowRecyclebinOption, OrasConstants.ShowSingleOption });
			// These six codes share the tail of Compound with the ShowOption codes and with
			// TitleOption and WheneverError.
			setupResult.Add("ShowErrorOptionArgument", new int[] { OrasConstants.AnalyticViewOption, OrasConstants.AttributeDimensionOption, OrasConstants.JavaClassOption, OrasConstants.PackageBodyOption, OrasConstants.SingleNameErrorArgument, OrasConstants.TypeBodyOption });
			// The returned dictionary holds 11 groups.
			return setupResult;
		}
	}
}
