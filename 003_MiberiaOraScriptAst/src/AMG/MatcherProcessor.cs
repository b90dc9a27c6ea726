/*
 * Turns Oras syntax nodes into matcher trees for the generic matching tools. Each
 * Prepare...Matcher method takes a node typed as ICompound and casts it to its concrete node
 * class. It then prepares one child matcher per field and passes them, in field order, to the
 * matching Factory.Create...Matcher call. The base-class helper used for a child depends on the
 * field's shape: PrepareTypeMatcher for nested nodes, PrepareAtomValueMatcher for atom values, the
 * sequence helpers for lists, PrepareOptionTypeMatcher for optional fields and
 * PrepareChoiceTypeMatcher for two-way choices. The same IPrepareContext is handed to every helper
 * call, so one context serves the whole tree being prepared.
 */
#pragma warning disable 1591
#pragma warning disable 1573 // Disable warnings for undocumented stuff
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{

		#region Methods
		/// <summary>
		/// Every method below follows the same pattern. The explicit cast throws
		/// InvalidCastException when xP is not the expected node class, so each node must be
		/// dispatched to the method for its own type. Because the methods are virtual, a derived
		/// processor can change the matcher for one node kind by overriding only that method.
		/// </summary>
		public virtual IMatcher PrepareDeclarationItemStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasDeclarationItemStat ast = ((OrasDeclarationItemStat)xP);
			// ItemDeclaration is a nested node, so it is prepared recursively through
			// PrepareTypeMatcher instead of being compared as an atom.
			return this.Factory.CreateOrasDeclarationItemStatMatcher(this.PrepareTypeMatcher(ast.ItemDeclaration, ctxt));
		}

		public virtual IMatcher PrepareCreateWrappedElementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasCreateWrappedElement ast = ((OrasCreateWrappedElement)xP);
			// C# evaluates arguments left to right, so the Declaration matcher is prepared before
			// the WrappedBody matcher. The factory receives them in that same order, which follows
			// the node's field order.
			return this.Factory.CreateOrasCreateWrappedElementMatcher(this.PrepareTypeMatcher(ast.Declaration, ctxt), this.PrepareTypeMatcher(ast.WrappedBody, ctxt));
		}

		public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasEmptyStat ast = ((OrasEmptyStat)xP);
			// Termination is an atom value, so it is matched by value with PrepareAtomValueMatcher
			// and not recursed into.
			return this.Factory.CreateOrasEmptyStatMatcher(this.PrepareAtomValueMatcher(ast.Termination, ctxt));
		}

		public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasStatWithTermination ast = ((OrasStatWithTermination)xP);
			// StatTermination is optional. When HasValue is false, null is passed as the inner
			// matcher so the option matcher stands for an absent value; when it is set, its Value
			// is prepared as an atom. The first argument is false here, as it is for every
			// optional atom in this file; it is true only where the present value goes through
			// PrepareTypeMatcher.
			return this.Factory.CreateOrasStatWithTerminationMatcher(this.PrepareTypeMatcher(ast.Stat, ctxt), this.PrepareOptionTypeMatcher(false, ((!ast.StatTermination.HasValue) ? null : this.PrepareAtomValueMatcher(ast.StatTermination.Value, ctxt))));
		}

		public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasUnit ast = ((OrasUnit)xP);
			// Stats is a list of nodes, so PrepareCompoundSequenceTypeMatcher builds one matcher
			// over the whole sequence, and that matcher is the unit matcher's only child.
			return this.Factory.CreateOrasUnitMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Stats, ctxt));
		}

		public virtual IMatcher PrepareWrappedBodyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasWrappedBody ast = ((OrasWrappedBody)xP);
			// Has the same shape as PrepareUnitMatcher: WrappedLines is a sequence of compound
			// nodes matched as one list.
			return this.Factory.CreateOrasWrappedBodyMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.WrappedLines, ctxt));
		}

		public virtual IMatcher PrepareWrappedLineCompoundMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasWrappedLineCompound ast = ((OrasWrappedLineCompound)xP);
			return this.Factory.CreateOrasWrappedLineCompoundMatcher(this.PrepareAtomValueMatcher(ast.Wrapped, ctxt));
		}

		public virtual IMatcher PrepareAcceptFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAcceptFormatOption ast = ((OrasAcceptFormatOption)xP);
			return this.Factory.CreateOrasAcceptFormatOptionMatcher(this.PrepareTypeMatcher(ast.Format, ctxt));
		}

		public virtual IMatcher PrepareAcceptPromptClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAcceptPromptClause ast = ((OrasAcceptPromptClause)xP);
			return this.Factory.CreateOrasAcceptPromptClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareDataTypeOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasDataTypeOption ast = ((OrasDataTypeOption)xP);
			return this.Factory.CreateOrasDataTypeOptionMatcher(this.PrepareAtomValueMatcher(ast.DataType, ctxt));
		}

		public virtual IMatcher PrepareDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasDefaultClause ast = ((OrasDefaultClause)xP);
			return this.Factory.CreateOrasDefaultClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareHideClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasHideClause ast = ((OrasHideClause)xP);
			// A hide clause has no fields to compare, so the factory call takes no child matchers.
			// The cast above still throws for a node of any other type.
			return this.Factory.CreateOrasHideClauseMatcher();
		}

		public virtual IMatcher PreparePromptOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasPromptOption ast = ((OrasPromptOption)xP);
			// Noprompt is a two-way choice. Its Kind, cast to int, tells PrepareChoiceTypeMatcher
			// which alternative is present, and only that alternative is prepared. Kind Value1
			// sends Value1 through PrepareTypeMatcher; any other kind sends Value2 through
			// PrepareAtomValueMatcher. For example, with Kind equal to ChoiceKind.Value2 the
			// Value1 field is never read.
			return this.Factory.CreateOrasPromptOptionMatcher(this.PrepareChoiceTypeMatcher((int)ast.Noprompt.Kind, ((ast.Noprompt.Kind == ChoiceKind.Value1) ? this.PrepareTypeMatcher(ast.Noprompt.Value1, ctxt) : this.PrepareAtomValueMatcher(ast.Noprompt.Value2, ctxt))));
		}

		public virtual IMatcher PrepareAttributeAliasOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttributeAliasOption ast = ((OrasAttributeAliasOption)xP);
			return this.Factory.CreateOrasAttributeAliasOptionMatcher(this.PrepareTypeMatcher(ast.Alias, ctxt));
		}

		public virtual IMatcher PrepareAttributeClearOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttributeClearOption ast = ((OrasAttributeClearOption)xP);
			return this.Factory.CreateOrasAttributeClearOptionMatcher(this.PrepareTypeMatcher(ast.Clear, ctxt));
		}

		public virtual IMatcher PrepareAttributeFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttributeFormatOption ast = ((OrasAttributeFormatOption)xP);
			return this.Factory.CreateOrasAttributeFormatOptionMatcher(this.PrepareTypeMatcher(ast.Format, ctxt));
		}

		public virtual IMatcher PrepareAttributeLikeOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttributeLikeOption ast = ((OrasAttributeLikeOption)xP);
			return this.Factory.CreateOrasAttributeLikeOptionMatcher(this.PrepareTypeMatcher(ast.Like, ctxt));
		}

		public virtual IMatcher PrepareAttributeOnOffOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttributeOnOffOption ast = ((OrasAttributeOnOffOption)xP);
			// OnOff is prepared here as a nested node. PrepareEntmapClauseMatcher, by contrast,
			// prepares its OnOff field as an atom.
			return this.Factory.CreateOrasAttributeOnOffOptionMatcher(this.PrepareTypeMatcher(ast.OnOff, ctxt));
		}

		public virtual IMatcher PrepareDuplicatesActionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasDuplicatesAction ast = ((OrasDuplicatesAction)xP);
			// Value is an atom, so duplicates actions are compared by the token value itself.
			return this.Factory.CreateOrasDuplicatesActionMatcher(this.PrepareAtomValueMatcher(ast.Value, ctxt));
		}

		public virtual IMatcher PrepareSkipActionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasSkipAction ast = ((OrasSkipAction)xP);
			// Builds two child matchers in order. The first is the optional Skip atom, with flag
			// false and a null inner matcher when Skip is absent. The second is the SkipValue
			// choice, where Value1 is a nested node and Value2 an atom, resolved as in
			// PreparePromptOptionMatcher.
			return this.Factory.CreateOrasSkipActionMatcher(this.PrepareOptionTypeMatcher(false, ((!ast.Skip.HasValue) ? null : this.PrepareAtomValueMatcher(ast.Skip.Value, ctxt))), this.PrepareChoiceTypeMatcher((int)ast.SkipValue.Kind, ((ast.SkipValue.Kind == ChoiceKind.Value1) ? this.PrepareTypeMatcher(ast.SkipValue.Value1, ctxt) : this.PrepareAtomValueMatcher(ast.SkipValue.Value2, ctxt))));
		}

		public virtual IMatcher PrepareColumnAliasOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumnAliasOption ast = ((OrasColumnAliasOption)xP);
			return this.Factory.CreateOrasColumnAliasOptionMatcher(this.PrepareTypeMatcher(ast.Alias, ctxt));
		}

		public virtual IMatcher PrepareColumnClearOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumnClearOption ast = ((OrasColumnClearOption)xP);
			return this.Factory.CreateOrasColumnClearOptionMatcher(this.PrepareTypeMatcher(ast.Clear, ctxt));
		}

		public virtual IMatcher PrepareColumnFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumnFormatOption ast = ((OrasColumnFormatOption)xP);
			return this.Factory.CreateOrasColumnFormatOptionMatcher(this.PrepareTypeMatcher(ast.Format, ctxt));
		}

		public virtual IMatcher PrepareColumnLikeOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumnLikeOption ast = ((OrasColumnLikeOption)xP);
			return this.Factory.CreateOrasColumnLikeOptionMatcher(this.PrepareTypeMatcher(ast.Like, ctxt));
		}

		public virtual IMatcher PrepareColumnOnOffOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumnOnOffOption ast = ((OrasColumnOnOffOption)xP);
			return this.Factory.CreateOrasColumnOnOffOptionMatcher(this.PrepareTypeMatcher(ast.OnOff, ctxt));
		}

		public virtual IMatcher PrepareEntmapClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasEntmapClause ast = ((OrasEntmapClause)xP);
			// OnOff is an atom here, whereas the attribute and column on/off options prepare their
			// OnOff field through PrepareTypeMatcher.
			return this.Factory.CreateOrasEntmapClauseMatcher(this.PrepareAtomValueMatcher(ast.OnOff, ctxt));
		}

		public virtual IMatcher PrepareFoldAfterClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasFoldAfterClause ast = ((OrasFoldAfterClause)xP);
			// Like PrepareHideClauseMatcher, this makes a parameterless factory call. The
			// fold-before, new-line, archive-log and clear-clause methods below do the same.
			return this.Factory.CreateOrasFoldAfterClauseMatcher();
		}

		public virtual IMatcher PrepareFoldBeforeClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasFoldBeforeClause ast = ((OrasFoldBeforeClause)xP);
			return this.Factory.CreateOrasFoldBeforeClauseMatcher();
		}

		public virtual IMatcher PrepareHeadingClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasHeadingClause ast = ((OrasHeadingClause)xP);
			return this.Factory.CreateOrasHeadingClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareJustifyClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasJustifyClause ast = ((OrasJustifyClause)xP);
			return this.Factory.CreateOrasJustifyClauseMatcher(this.PrepareAtomValueMatcher(ast.Position, ctxt));
		}

		public virtual IMatcher PrepareNewLineClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasNewLineClause ast = ((OrasNewLineClause)xP);
			return this.Factory.CreateOrasNewLineClauseMatcher();
		}

		public virtual IMatcher PrepareNewValueClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasNewValueClause ast = ((OrasNewValueClause)xP);
			return this.Factory.CreateOrasNewValueClauseMatcher(this.PrepareTypeMatcher(ast.Variable, ctxt));
		}

		public virtual IMatcher PrepareNullClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasNullClause ast = ((OrasNullClause)xP);
			return this.Factory.CreateOrasNullClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareOldValueClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasOldValueClause ast = ((OrasOldValueClause)xP);
			return this.Factory.CreateOrasOldValueClauseMatcher(this.PrepareTypeMatcher(ast.Variable, ctxt));
		}

		public virtual IMatcher PreparePrintOptionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasPrintOptionClause ast = ((OrasPrintOptionClause)xP);
			return this.Factory.CreateOrasPrintOptionClauseMatcher(this.PrepareAtomValueMatcher(ast.PrintOrNoPrint, ctxt));
		}

		public virtual IMatcher PrepareWrappedTruncatedClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasWrappedTruncatedClause ast = ((OrasWrappedTruncatedClause)xP);
			return this.Factory.CreateOrasWrappedTruncatedClauseMatcher(this.PrepareAtomValueMatcher(ast.WrappedOrTruncated, ctxt));
		}

		public virtual IMatcher PrepareComputeFunctionOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeFunctionOption ast = ((OrasComputeFunctionOption)xP);
			// Function is an atom and Label is an optional nested node. Because Label goes through
			// PrepareTypeMatcher, the option flag is true; a missing Label gives a null inner
			// matcher.
			return this.Factory.CreateOrasComputeFunctionOptionMatcher(this.PrepareAtomValueMatcher(ast.Function, ctxt), this.PrepareOptionTypeMatcher(true, ((!ast.Label.HasValue) ? null : this.PrepareTypeMatcher(ast.Label.Value, ctxt))));
		}

		public virtual IMatcher PrepareComputeLabelClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeLabelClause ast = ((OrasComputeLabelClause)xP);
			return this.Factory.CreateOrasComputeLabelClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareComputeOfOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeOfOption ast = ((OrasComputeOfOption)xP);
			// Expr is a node list rather than a single node, so the matcher compares whole
			// expression sequences.
			return this.Factory.CreateOrasComputeOfOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Expr, ctxt));
		}

		public virtual IMatcher PrepareComputeOnOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeOnOption ast = ((OrasComputeOnOption)xP);
			return this.Factory.CreateOrasComputeOnOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Report, ctxt));
		}

		public virtual IMatcher PrepareComputeOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeOption ast = ((OrasComputeOption)xP);
			// Builds three children in field order. Function is a node sequence, while Of and On
			// are single nested nodes prepared recursively.
			return this.Factory.CreateOrasComputeOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Function, ctxt), this.PrepareTypeMatcher(ast.Of, ctxt), this.PrepareTypeMatcher(ast.On, ctxt));
		}

		public virtual IMatcher PrepareComputeReportClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasComputeReportClause ast = ((OrasComputeReportClause)xP);
			// Report is resolved exactly like the choice in PreparePromptOptionMatcher: a nested
			// node when Kind is Value1, otherwise an atom.
			return this.Factory.CreateOrasComputeReportClauseMatcher(this.PrepareChoiceTypeMatcher((int)ast.Report.Kind, ((ast.Report.Kind == ChoiceKind.Value1) ? this.PrepareTypeMatcher(ast.Report.Value1, ctxt) : this.PrepareAtomValueMatcher(ast.Report.Value2, ctxt))));
		}

		public virtual IMatcher PrepareAcceptMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAccept ast = ((OrasAccept)xP);
			// Variable is a single nested node and Options is a node list; the accept matcher
			// receives them in that order.
			return this.Factory.CreateOrasAcceptMatcher(this.PrepareTypeMatcher(ast.Variable, ctxt), this.PrepareCompoundSequenceTypeMatcher(ast.Options, ctxt));
		}

		public virtual IMatcher PrepareAliasClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAliasClause ast = ((OrasAliasClause)xP);
			return this.Factory.CreateOrasAliasClauseMatcher(this.PrepareTypeMatcher(ast.Text, ctxt));
		}

		public virtual IMatcher PrepareAppendMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAppend ast = ((OrasAppend)xP);
			// Arguments is matched as one atom value, not as a list of nodes.
			return this.Factory.CreateOrasAppendMatcher(this.PrepareAtomValueMatcher(ast.Arguments, ctxt));
		}

		public virtual IMatcher PrepareArchiveLogMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasArchiveLog ast = ((OrasArchiveLog)xP);
			return this.Factory.CreateOrasArchiveLogMatcher();
		}

		public virtual IMatcher PrepareAssignmentStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAssignmentStatement ast = ((OrasAssignmentStatement)xP);
			// Builds three children in order. The first is the target node. The second is the
			// optional Assign atom, with flag false and null when absent. The third is the
			// Expression node sequence.
			return this.Factory.CreateOrasAssignmentStatementMatcher(this.PrepareTypeMatcher(ast.AssigmentTarget, ctxt), this.PrepareOptionTypeMatcher(false, ((!ast.Assign.HasValue) ? null : this.PrepareAtomValueMatcher(ast.Assign.Value, ctxt))), this.PrepareCompoundSequenceTypeMatcher(ast.Expression, ctxt));
		}

		public virtual IMatcher PrepareAttributeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasAttribute ast = ((OrasAttribute)xP);
			// AttributeName is optional, unlike ColumnName in PrepareColumnMatcher. Its absence is
			// passed as a null inner matcher, with the flag true because the name is a nested
			// node.
			return this.Factory.CreateOrasAttributeMatcher(this.PrepareOptionTypeMatcher(true, ((!ast.AttributeName.HasValue) ? null : this.PrepareTypeMatcher(ast.AttributeName.Value, ctxt))), this.PrepareCompoundSequenceTypeMatcher(ast.Options, ctxt));
		}

		public virtual IMatcher PrepareBreakMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasBreak ast = ((OrasBreak)xP);
			return this.Factory.CreateOrasBreakMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Actions, ctxt));
		}

		public virtual IMatcher PrepareBreakActionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasBreakAction ast = ((OrasBreakAction)xP);
			// Builds three children in order. The On atom comes first. Next is the ReportElement
			// choice, a nested node for Value1 and an atom otherwise. Last is the
			// ReportElementAction node sequence.
			return this.Factory.CreateOrasBreakActionMatcher(this.PrepareAtomValueMatcher(ast.On, ctxt), this.PrepareChoiceTypeMatcher((int)ast.ReportElement.Kind, ((ast.ReportElement.Kind == ChoiceKind.Value1) ? this.PrepareTypeMatcher(ast.ReportElement.Value1, ctxt) : this.PrepareAtomValueMatcher(ast.ReportElement.Value2, ctxt))), this.PrepareCompoundSequenceTypeMatcher(ast.ReportElementAction, ctxt));
		}

		public virtual IMatcher PrepareBtitleMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasBtitle ast = ((OrasBtitle)xP);
			// Text and BtitleOption are both node sequences, and each is matched as its own list.
			return this.Factory.CreateOrasBtitleMatcher(this.PrepareCompoundSequenceTypeMatcher(ast.Text, ctxt), this.PrepareCompoundSequenceTypeMatcher(ast.BtitleOption, ctxt));
		}

		public virtual IMatcher PrepareChangeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasChange ast = ((OrasChange)xP);
			return this.Factory.CreateOrasChangeMatcher(this.PrepareAtomValueMatcher(ast.Expr, ctxt));
		}

		public virtual IMatcher PrepareClearMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasClear ast = ((OrasClear)xP);
			// Options here goes through PrepareSequenceTypeMatcher. The other Options lists in
			// this file use PrepareCompoundSequenceTypeMatcher, so a change to one of these
			// helpers does not carry over to the other kind of statement.
			return this.Factory.CreateOrasClearMatcher(this.PrepareSequenceTypeMatcher(ast.Options, ctxt));
		}

		public virtual IMatcher PrepareClearClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasClearClause ast = ((OrasClearClause)xP);
			return this.Factory.CreateOrasClearClauseMatcher();
		}

		public virtual IMatcher PrepareColumnMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasColumn ast = ((OrasColumn)xP);
			// ColumnName is always prepared as a nested node with no optional wrapper; the Options
			// node sequence follows it.
			return this.Factory.CreateOrasColumnMatcher(this.PrepareTypeMatcher(ast.ColumnName, ctxt), this.PrepareCompoundSequenceTypeMatcher(ast.Options, ctxt));
		}

		public virtual IMatcher PrepareComputeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasCompute ast = ((OrasCompute)xP);
			// The whole compute option is optional. Without a ComputeOption, the single child is
			// an option matcher around null.
			return this.Factory.CreateOrasComputeMatcher(this.PrepareOptionTypeMatcher(true, ((!ast.ComputeOption.HasValue) ? null : this.PrepareTypeMatcher(ast.ComputeOption.Value, ctxt))));
		}

		public virtual IMatcher PrepareContinueClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasContinueClause ast = ((OrasContinueClause)xP);
			// ContinueArgument is an optional atom, so the option flag is false.
			return this.Factory.CreateOrasContinueClauseMatcher(this.PrepareOptionTypeMatcher(false, ((!ast.ContinueArgument.HasValue) ? null : this.PrepareAtomValueMatcher(ast.ContinueArgument.Value, ctxt))));
		}

		public virtual IMatcher PrepareDefineMatcher(ICompound xP, IPrepareContext ctxt)
		{
			OrasDefine ast = ((OrasDefine)xP);
			// Satement is a single nested node prepared recursively, and it is the define
			// matcher's only child.
			return this.Factory.CreateOrasDefineMatcher(this.PrepareTypeMatcher(ast.Satement, ctxt));
		}
		#endregion
	}
}
