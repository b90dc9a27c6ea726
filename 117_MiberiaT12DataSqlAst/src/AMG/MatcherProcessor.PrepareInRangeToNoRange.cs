/*
 * Builds a matcher tree from parsed SQL syntax nodes. Each method receives a node typed only as
 * ICompound and casts it to one concrete node type. It then prepares one child matcher for each
 * part of that node and passes them positionally to the matching Factory create method. Child
 * parts go back through the shared helpers PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher, PrepareChoiceTypeMatcher and PrepareCompoundSequenceTypeMatcher, so
 * the matcher tree has the same shape as the node tree. The same context object is passed
 * unchanged into every recursive call, and every method is virtual so a derived processor can
 * replace the handling of a single node kind.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;

public abstract partial class MatcherProcessor: BaseMatcherProcessor
{
	/// <summary>
	/// The cast on the first line is where a node of the wrong kind is rejected: it throws
	/// InvalidCastException before any child is prepared.
	/// </summary>
	public virtual IMatcher PrepareInRangeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdInRange)xP;
		// Five slots are filled: the operand before the range, two optional keyword atoms, then
		// range start and end. A missing optional part becomes default(IMatcher), which is null
		// for an interface, and that null is still handed to PrepareOptionTypeMatcher, so every
		// slot is passed whether or not the part exists. Across this file the flag given to
		// PrepareOptionTypeMatcher is false wherever the optional part is an Atom and true
		// wherever it is a compound prepared by PrepareTypeMatcher; keep that pairing when adding
		// parts.
		return Factory.CreateTdInRangeMatcher(PrepareTypeMatcher((ICompound)self.PreviousExpr,ctxt),PrepareOptionTypeMatcher(false,self.Is.HasValue?PrepareAtomValueMatcher((Atom)self.Is.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(false,self.Not.HasValue?PrepareAtomValueMatcher((Atom)self.Not.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.RangeStart,ctxt),PrepareTypeMatcher((ICompound)self.RangeEnd,ctxt));
	}

	public virtual IMatcher PrepareInsStartKeywordMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdInsStartKeyword)xP;
		// The node carries no parts that are handed on, so the factory receives no child matchers;
		// only the cast above depends on the input.
		return Factory.CreateTdInsStartKeywordMatcher();
	}

	public virtual IMatcher PrepareIntoOrAutoCompressMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdIntoOrAutoCompress)xP;
		// The node holds one of two alternatives. Kind is passed as an int alongside the matcher
		// for the chosen alternative, and because the conditional evaluates one branch only the
		// chosen side is prepared. Only Kind 1 selects Value1; any other Kind, for example 2,
		// reads Value2.
		return Factory.CreateTdIntoOrAutoCompressMatcher(PrepareChoiceTypeMatcher((int)self.NodeValue.Kind,self.NodeValue.Kind==1?PrepareTypeMatcher((ICompound)self.NodeValue.Value1,ctxt):PrepareTypeMatcher((ICompound)self.NodeValue.Value2,ctxt)));
	}

	public virtual IMatcher PrepareInXmlOptionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdInXmlOption)xP;
		return Factory.CreateTdInXmlOptionMatcher();
	}

	public virtual IMatcher PrepareLikeQuantifiedMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLikeQuantified)xP;
		// Not is an optional compound here rather than an atom, so it goes through
		// PrepareTypeMatcher with the flag true, while Alias is a required atom prepared directly
		// with no option wrapper.
		return Factory.CreateTdLikeQuantifiedMatcher(PrepareTypeMatcher((ICompound)self.Left,ctxt),PrepareOptionTypeMatcher(true,self.Not.HasValue?PrepareTypeMatcher((ICompound)self.Not.Value,ctxt):default(IMatcher)),PrepareAtomValueMatcher((Atom)self.Alias,ctxt),PrepareTypeMatcher((ICompound)self.Right,ctxt),PrepareOptionTypeMatcher(true,self.EscapeSpecifier.HasValue?PrepareTypeMatcher((ICompound)self.EscapeSpecifier.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareLimitOfErrorMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLimitOfError)xP;
		// The optional offset slot comes before the required limit value; the factory takes
		// arguments by position, so swapping them would pair each matcher with the wrong part.
		return Factory.CreateTdLimitOfErrorMatcher(PrepareOptionTypeMatcher(true,self.OffsetWithin.HasValue?PrepareTypeMatcher((ICompound)self.OffsetWithin.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.LimitValue,ctxt));
	}

	public virtual IMatcher PrepareLoadingMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLoading)xP;
		return Factory.CreateTdLoadingMatcher(PrepareOptionTypeMatcher(false,self.No.HasValue?PrepareAtomValueMatcher((Atom)self.No.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareLockingMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLocking)xP;
		// Seven slots in node order: required Keyword and Config, optional place, required
		// LockingType, then three optional atoms. Each of those three is tested on its own, so any
		// subset of them may arrive as null options.
		return Factory.CreateTdLockingMatcher(PrepareTypeMatcher((ICompound)self.Keyword,ctxt),PrepareTypeMatcher((ICompound)self.Config,ctxt),PrepareOptionTypeMatcher(true,self.LockingPlace.HasValue?PrepareTypeMatcher((ICompound)self.LockingPlace.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.LockingType,ctxt),PrepareOptionTypeMatcher(false,self.Comma.HasValue?PrepareAtomValueMatcher((Atom)self.Comma.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(false,self.Mode.HasValue?PrepareAtomValueMatcher((Atom)self.Mode.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(false,self.NoWait.HasValue?PrepareAtomValueMatcher((Atom)self.NoWait.Value,ctxt):default(IMatcher)));
	}

	/// <summary>
	/// This and the table, view and database variants below each wrap a single identifier part; the
	/// row variant carries none.
	/// </summary>
	public virtual IMatcher PrepareLockingSimpleConfigMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingSimpleConfig)xP;
		return Factory.CreateTdLockingSimpleConfigMatcher(PrepareTypeMatcher((ICompound)self.ObjectIdentifier,ctxt));
	}

	public virtual IMatcher PrepareLockingRowConfigMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingRowConfig)xP;
		return Factory.CreateTdLockingRowConfigMatcher();
	}

	public virtual IMatcher PrepareLockingTableConfigMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingTableConfig)xP;
		return Factory.CreateTdLockingTableConfigMatcher(PrepareTypeMatcher((ICompound)self.TableIdentifier,ctxt));
	}

	public virtual IMatcher PrepareLockingViewConfigMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingViewConfig)xP;
		return Factory.CreateTdLockingViewConfigMatcher(PrepareTypeMatcher((ICompound)self.ViewIdentifier,ctxt));
	}

	public virtual IMatcher PrepareLockingDbConfigMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingDbConfig)xP;
		return Factory.CreateTdLockingDbConfigMatcher(PrepareTypeMatcher((ICompound)self.DbName,ctxt));
	}

	public virtual IMatcher PrepareLockingForPrepositionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingForPreposition)xP;
		return Factory.CreateTdLockingForPrepositionMatcher();
	}

	public virtual IMatcher PrepareLockingInPrepositionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingInPreposition)xP;
		return Factory.CreateTdLockingInPrepositionMatcher();
	}

	public virtual IMatcher PrepareLockingQueryMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingQuery)xP;
		// Locking is prepared as a whole sequence of compound nodes. The parentheses and the query
		// are each checked separately, so nothing here requires Lpar and Rpar to be both present
		// or both absent.
		return Factory.CreateTdLockingQueryMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.Locking,ctxt),PrepareOptionTypeMatcher(false,self.Lpar.HasValue?PrepareAtomValueMatcher((Atom)self.Lpar.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(true,self.Query.HasValue?PrepareTypeMatcher((ICompound)self.Query.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(false,self.Rpar.HasValue?PrepareAtomValueMatcher((Atom)self.Rpar.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareLockingTransactionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingTransaction)xP;
		// Same Locking sequence as the query form, followed by a required statement instead of an
		// optional query.
		return Factory.CreateTdLockingTransactionMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.Locking,ctxt),PrepareTypeMatcher((ICompound)self.Stat,ctxt));
	}

	public virtual IMatcher PrepareLockingAccessTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingAccessType)xP;
		return Factory.CreateTdLockingAccessTypeMatcher();
	}

	public virtual IMatcher PrepareLockingReadTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingReadType)xP;
		// Override is the only part among the lock type nodes in this file that is prepared; the
		// write, exclusive, share and committed forms pass nothing to their factories.
		return Factory.CreateTdLockingReadTypeMatcher(PrepareOptionTypeMatcher(false,self.Override.HasValue?PrepareAtomValueMatcher((Atom)self.Override.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareLockingWriteTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingWriteType)xP;
		return Factory.CreateTdLockingWriteTypeMatcher();
	}

	public virtual IMatcher PrepareLockingExclusiveTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingExclusiveType)xP;
		return Factory.CreateTdLockingExclusiveTypeMatcher();
	}

	public virtual IMatcher PrepareLockingExclTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingExclType)xP;
		return Factory.CreateTdLockingExclTypeMatcher();
	}

	public virtual IMatcher PrepareLockingShareTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingShareType)xP;
		return Factory.CreateTdLockingShareTypeMatcher();
	}

	public virtual IMatcher PrepareLockingLoadCommittedTypeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingLoadCommittedType)xP;
		return Factory.CreateTdLockingLoadCommittedTypeMatcher();
	}

	public virtual IMatcher PrepareLockKeywordMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockKeyword)xP;
		return Factory.CreateTdLockKeywordMatcher();
	}

	public virtual IMatcher PrepareLockingKeywordMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLockingKeyword)xP;
		return Factory.CreateTdLockingKeywordMatcher();
	}

	public virtual IMatcher PrepareLoggingErrorsMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLoggingErrors)xP;
		// Both parts are optional: All is an atom and so uses the false flag, WithNode is a
		// compound and uses true.
		return Factory.CreateTdLoggingErrorsMatcher(PrepareOptionTypeMatcher(false,self.All.HasValue?PrepareAtomValueMatcher((Atom)self.All.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(true,self.WithNode.HasValue?PrepareTypeMatcher((ICompound)self.WithNode.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareLoggingWithMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdLoggingWith)xP;
		// Kind 1 casts Value1 to ICompound as in the other choice nodes, but Value2 is handed to
		// PrepareTypeMatcher without a cast, so its declared type must already be accepted by that
		// helper.
		return Factory.CreateTdLoggingWithMatcher(PrepareChoiceTypeMatcher((int)self.Limit.Kind,self.Limit.Kind==1?PrepareTypeMatcher((ICompound)self.Limit.Value1,ctxt):PrepareTypeMatcher(self.Limit.Value2,ctxt)));
	}

	public virtual IMatcher PrepareMacroArgumentMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMacroArgument)xP;
		// Five slots: column name, optional opening parenthesis, column type, attribute sequence
		// and optional closing parenthesis. The attribute sequence is always passed to
		// PrepareCompoundSequenceTypeMatcher, even when it holds no items.
		return Factory.CreateTdMacroArgumentMatcher(PrepareTypeMatcher((ICompound)self.ColumnName,ctxt),PrepareOptionTypeMatcher(false,self.Lpar.HasValue?PrepareAtomValueMatcher((Atom)self.Lpar.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.ColumnType,ctxt),PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.ArgumentAttributes,ctxt),PrepareOptionTypeMatcher(false,self.Rpar.HasValue?PrepareAtomValueMatcher((Atom)self.Rpar.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareMacroArgumentAttributesMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMacroArgumentAttributes)xP;
		// Comma is optional so that each entry of an attribute list can be matched with or without
		// its separator.
		return Factory.CreateTdMacroArgumentAttributesMatcher(PrepareOptionTypeMatcher(false,self.Comma.HasValue?PrepareAtomValueMatcher((Atom)self.Comma.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.Attribute,ctxt));
	}

	public virtual IMatcher PrepareMacroColumnsMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMacroColumns)xP;
		return Factory.CreateTdMacroColumnsMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.ColumnSequence,ctxt));
	}

	public virtual IMatcher PrepareMeetsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMeetsExpression)xP;
		return Factory.CreateTdMeetsExpressionMatcher(PrepareTypeMatcher((ICompound)self.Left,ctxt),PrepareOptionTypeMatcher(true,self.Not.HasValue?PrepareTypeMatcher((ICompound)self.Not.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.Right,ctxt));
	}

	public virtual IMatcher PrepareMergeInsertStatementMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMergeInsertStatement)xP;
		// Keyword is a required atom and is prepared directly, unlike the optional atoms elsewhere
		// that pass through PrepareOptionTypeMatcher.
		return Factory.CreateTdMergeInsertStatementMatcher(PrepareAtomValueMatcher((Atom)self.Keyword,ctxt),PrepareOptionTypeMatcher(true,self.Columns.HasValue?PrepareTypeMatcher((ICompound)self.Columns.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.Body,ctxt));
	}

	public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMergeStatement)xP;
		// Eight slots. C# evaluates arguments left to right, so the children are prepared in the
		// listed order, from WithIsolatedLoading through Target, MergeUsing and SearchCondition to
		// the MergeOperation sequence and the optional logging part.
		return Factory.CreateTdMergeStatementMatcher(PrepareOptionTypeMatcher(true,self.WithIsolatedLoading.HasValue?PrepareTypeMatcher((ICompound)self.WithIsolatedLoading.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(false,self.Into.HasValue?PrepareAtomValueMatcher((Atom)self.Into.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.Target,ctxt),PrepareOptionTypeMatcher(true,self.AsCorrelationName.HasValue?PrepareTypeMatcher((ICompound)self.AsCorrelationName.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.MergeUsing,ctxt),PrepareTypeMatcher((ICompound)self.SearchCondition,ctxt),PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.MergeOperation,ctxt),PrepareOptionTypeMatcher(true,self.MergeLogging.HasValue?PrepareTypeMatcher((ICompound)self.MergeLogging.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareMergeUpdStatementMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMergeUpdStatement)xP;
		return Factory.CreateTdMergeUpdStatementMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.SetClauseList,ctxt));
	}

	public virtual IMatcher PrepareMergeUsingValuesExpressionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMergeUsingValuesExpression)xP;
		// Values is an optional atom while AsName and ColumNames are optional compounds, so the
		// flags here read false, true, true.
		return Factory.CreateTdMergeUsingValuesExpressionMatcher(PrepareOptionTypeMatcher(false,self.Values.HasValue?PrepareAtomValueMatcher((Atom)self.Values.Value,ctxt):default(IMatcher)),PrepareTypeMatcher((ICompound)self.Expression,ctxt),PrepareOptionTypeMatcher(true,self.AsName.HasValue?PrepareTypeMatcher((ICompound)self.AsName.Value,ctxt):default(IMatcher)),PrepareOptionTypeMatcher(true,self.ColumNames.HasValue?PrepareTypeMatcher((ICompound)self.ColumNames.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareModMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMod)xP;
		// Left and Right are prepared in that order and occupy fixed slots; swapping them would
		// match the operands reversed.
		return Factory.CreateTdModMatcher(PrepareTypeMatcher((ICompound)self.Left,ctxt),PrepareTypeMatcher((ICompound)self.Right,ctxt));
	}

	public virtual IMatcher PrepareMovingFunctionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMovingFunction)xP;
		// Name, Value and Width are all required compounds; only Sort is a sequence, prepared as
		// one unit.
		return Factory.CreateTdMovingFunctionMatcher(PrepareTypeMatcher((ICompound)self.Name,ctxt),PrepareTypeMatcher((ICompound)self.Value,ctxt),PrepareTypeMatcher((ICompound)self.Width,ctxt),PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.Sort,ctxt));
	}

	public virtual IMatcher PrepareMultipleColumnsMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMultipleColumns)xP;
		return Factory.CreateTdMultipleColumnsMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)self.ColumnNames,ctxt));
	}

	public virtual IMatcher PrepareMultipleColumnsPartitioningMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdMultipleColumnsPartitioning)xP;
		return Factory.CreateTdMultipleColumnsPartitioningMatcher(PrepareTypeMatcher((ICompound)self.MultipleColumns,ctxt));
	}

	public virtual IMatcher PrepareNamedParameterMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNamedParameter)xP;
		return Factory.CreateTdNamedParameterMatcher(PrepareTypeMatcher((ICompound)self.Name,ctxt));
	}

	public virtual IMatcher PrepareNamespaceXMLMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNamespaceXML)xP;
		return Factory.CreateTdNamespaceXMLMatcher(PrepareTypeMatcher((ICompound)self.XmlUrl,ctxt));
	}

	public virtual IMatcher PrepareNoCaseMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNoCase)xP;
		return Factory.CreateTdNoCaseMatcher(PrepareOptionTypeMatcher(true,self.OrUnknown.HasValue?PrepareTypeMatcher((ICompound)self.OrUnknown.Value,ctxt):default(IMatcher)));
	}

	public virtual IMatcher PrepareNoCaseUnknownMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNoCaseUnknown)xP;
		// Kind 1 prepares Value1 as a compound via PrepareTypeMatcher; any other Kind, for example
		// 2, prepares Value2 as an atom via PrepareAtomValueMatcher, so the two alternatives reach
		// the choice matcher through different helpers.
		return Factory.CreateTdNoCaseUnknownMatcher(PrepareChoiceTypeMatcher((int)self.NoCaseOrUnknow.Kind,self.NoCaseOrUnknow.Kind==1?PrepareTypeMatcher((ICompound)self.NoCaseOrUnknow.Value1,ctxt):PrepareAtomValueMatcher((Atom)self.NoCaseOrUnknow.Value2,ctxt)));
	}

	public virtual IMatcher PrepareNoLimitMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNoLimit)xP;
		return Factory.CreateTdNoLimitMatcher();
	}

	public virtual IMatcher PrepareNoNamespaceMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNoNamespace)xP;
		return Factory.CreateTdNoNamespaceMatcher();
	}

	public virtual IMatcher PrepareNoRangeMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var self=(TdNoRange)xP;
		// Same shape as the case-related node above: one optional compound prepared with the flag
		// true, so an absent OrUnknown reaches the factory as a null option.
		return Factory.CreateTdNoRangeMatcher(PrepareOptionTypeMatcher(true,self.OrUnknown.HasValue?PrepareTypeMatcher((ICompound)self.OrUnknown.Value,ctxt):default(IMatcher)));
	}
}
