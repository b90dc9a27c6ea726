/*
 * Each method turns one SQL AST compound node into a matcher. It casts the node to its concrete
 * type, builds a child matcher for each field, and passes those child matchers to the matching
 * Factory create method in field order. Single child nodes go through PrepareTypeMatcher, atom
 * values through PrepareAtomValueMatcher, and lists through PrepareCompoundSequenceTypeMatcher.
 * Optional fields go through PrepareOptionTypeMatcher, which gets a null inner matcher when
 * HasValue is false. The same ctxt is passed into every child call, so the recursion builds a
 * matcher tree that mirrors the node tree. Every method is virtual, so a subclass can replace the
 * handling of one node type.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG;

abstract public partial class MatcherProcessor: BaseMatcherProcessor
{



	/// <summary>
	/// Builds the matcher from a required Source matcher, then optional Comma and Character
	/// matchers. Comma is an atom value, so its option wrapper gets false. Character is a typed
	/// node, so its wrapper gets true. The factory takes these arguments by position, so their
	/// order must match its parameters.
	/// </summary>
	public virtual IMatcher PrepareRtrimMatcher(ICompound xP, IPrepareContext ctxt)
	{
		// The cast throws InvalidCastException if a node of another type arrives here. If xP is
		// null, the cast yields null and the next line throws when it reads n.Source.
		var n= (SfRtrim)xP;
		return Factory.CreateSfRtrimMatcher(PrepareTypeMatcher(n.Source, ctxt),
PrepareOptionTypeMatcher( false, n.Comma.HasValue? PrepareAtomValueMatcher(n.Comma.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.Character.HasValue? PrepareTypeMatcher(n.Character.Value, ctxt): null)
);
	}


	/// <summary>
	/// Five optional atom values come before the required SampleValue and the optional typed Seed.
	/// For example, with no sampling method and no seed, the first and last wrappers hold null,
	/// while SampleValue is still prepared.
	/// </summary>
	public virtual IMatcher PrepareSampleClauseMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfSampleClause)xP;
		return Factory.CreateSfSampleClauseMatcher(PrepareOptionTypeMatcher( false, n.SamplingMethod.HasValue? PrepareAtomValueMatcher(n.SamplingMethod.Value, ctxt): null),
PrepareOptionTypeMatcher( false, n.With.HasValue? PrepareAtomValueMatcher(n.With.Value, ctxt): null),
PrepareOptionTypeMatcher( false, n.Replacement.HasValue? PrepareAtomValueMatcher(n.Replacement.Value, ctxt): null),
PrepareOptionTypeMatcher( false, n.Randomized.HasValue? PrepareAtomValueMatcher(n.Randomized.Value, ctxt): null),
PrepareOptionTypeMatcher( false, n.Allocation.HasValue? PrepareAtomValueMatcher(n.Allocation.Value, ctxt): null),
PrepareTypeMatcher(n.SampleValue, ctxt),
PrepareOptionTypeMatcher(true, n.Seed.HasValue? PrepareTypeMatcher(n.Seed.Value, ctxt): null)
);
	}


	/// <summary>
	/// Value is required, so its matcher is built directly with no option wrapper.
	/// </summary>
	public virtual IMatcher PrepareSampleSeedMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfSampleSeed)xP;
		return Factory.CreateSfSampleSeedMatcher(PrepareTypeMatcher(n.Value, ctxt)
);
	}


	/// <summary>
	/// Expr is a list, so it goes through the sequence preparer rather than PrepareTypeMatcher.
	/// Rows is an optional atom value, so its wrapper gets false.
	/// </summary>
	public virtual IMatcher PrepareSampleSequenceMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfSampleSequence)xP;
		return Factory.CreateSfSampleSequenceMatcher(PrepareCompoundSequenceTypeMatcher(n.Expr, ctxt),
PrepareOptionTypeMatcher( false, n.Rows.HasValue? PrepareAtomValueMatcher(n.Rows.Value, ctxt): null)
);
	}


	/// <summary>
	/// Has the same shape as PrepareRtrimMatcher, except that the required first child is Operands
	/// instead of Source.
	/// </summary>
	public virtual IMatcher PrepareTrimMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfTrim)xP;
		return Factory.CreateSfTrimMatcher(PrepareTypeMatcher(n.Operands, ctxt),
PrepareOptionTypeMatcher( false, n.Comma.HasValue? PrepareAtomValueMatcher(n.Comma.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.Character.HasValue? PrepareTypeMatcher(n.Character.Value, ctxt): null)
);
	}


	/// <summary>
	/// The only child is the Stats list, which is prepared as a sequence.
	/// </summary>
	public virtual IMatcher PrepareNestedProcedureBodyMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfNestedProcedureBody)xP;
		return Factory.CreateSfNestedProcedureBodyMatcher(PrepareCompoundSequenceTypeMatcher(n.Stats, ctxt)
);
	}


	/// <summary>
	/// Heading, ReturnsClause and RoutineBody are each prepared as required child nodes, with no
	/// option wrapper.
	/// </summary>
	public virtual IMatcher PrepareNestedProcedureDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfNestedProcedureDefinition)xP;
		return Factory.CreateSfNestedProcedureDefinitionMatcher(PrepareTypeMatcher(n.Heading, ctxt),
PrepareTypeMatcher(n.ReturnsClause, ctxt),
PrepareTypeMatcher(n.RoutineBody, ctxt)
);
	}


	public virtual IMatcher PrepareNestedProcedureHeadingMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfNestedProcedureHeading)xP;
		return Factory.CreateSfNestedProcedureHeadingMatcher(PrepareTypeMatcher(n.Name, ctxt),
PrepareTypeMatcher(n.ParametersList, ctxt)
);
	}


	/// <summary>
	/// The only child, OrderBy, is optional. A node without it still yields a matcher, built around
	/// an option wrapper that holds null.
	/// </summary>
	public virtual IMatcher PreparePivotAnyOrderByMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfPivotAnyOrderBy)xP;
		return Factory.CreateSfPivotAnyOrderByMatcher(PrepareOptionTypeMatcher(true, n.OrderBy.HasValue? PrepareTypeMatcher(n.OrderBy.Value, ctxt): null)
);
	}


	public virtual IMatcher PreparePivotDefaultOnNullMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfPivotDefaultOnNull)xP;
		return Factory.CreateSfPivotDefaultOnNullMatcher(PrepareTypeMatcher(n.Value, ctxt)
);
	}


	/// <summary>
	/// ColumnNameLiteral is matched as an atom value, not as a child node.
	/// </summary>
	public virtual IMatcher PreparePivotInItemMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfPivotInItem)xP;
		return Factory.CreateSfPivotInItemMatcher(PrepareAtomValueMatcher(n.ColumnNameLiteral, ctxt)
);
	}


	/// <summary>
	/// PivotUnpivot is a single atom value, AggregateFunctionList is a list, and For is a required
	/// node. The four trailing clauses are optional typed nodes, and each is wrapped with true.
	/// </summary>
	public virtual IMatcher PreparePivotOperationMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfPivotOperation)xP;
		return Factory.CreateSfPivotOperationMatcher(PrepareAtomValueMatcher(n.PivotUnpivot, ctxt),
PrepareCompoundSequenceTypeMatcher(n.AggregateFunctionList, ctxt),
PrepareTypeMatcher(n.For, ctxt),
PrepareOptionTypeMatcher(true, n.WithAggregateFunctionList.HasValue? PrepareTypeMatcher(n.WithAggregateFunctionList.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.DefaultOnNull.HasValue? PrepareTypeMatcher(n.DefaultOnNull.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.AsDerivedTableName.HasValue? PrepareTypeMatcher(n.AsDerivedTableName.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.DerivedColumnList.HasValue? PrepareTypeMatcher(n.DerivedColumnList.Value, ctxt): null)
);
	}


	/// <summary>
	/// BaseExpr and StartExpr are required. CommaLengthExpr is optional and is prepared as a whole
	/// typed node when present.
	/// </summary>
	public virtual IMatcher PrepareCharacterSubstringFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCharacterSubstringFunctionExpr)xP;
		return Factory.CreateSfCharacterSubstringFunctionExprMatcher(PrepareTypeMatcher(n.BaseExpr, ctxt),
PrepareTypeMatcher(n.StartExpr, ctxt),
PrepareOptionTypeMatcher(true, n.CommaLengthExpr.HasValue? PrepareTypeMatcher(n.CommaLengthExpr.Value, ctxt): null)
);
	}


	public virtual IMatcher PrepareCommaLengthExprMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCommaLengthExpr)xP;
		return Factory.CreateSfCommaLengthExprMatcher(PrepareTypeMatcher(n.LengthExpr, ctxt)
);
	}


	public virtual IMatcher PrepareTryCastFunctionMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfTryCastFunction)xP;
		return Factory.CreateSfTryCastFunctionMatcher(PrepareTypeMatcher(n.Instring, ctxt),
PrepareTypeMatcher(n.Type, ctxt)
);
	}


	/// <summary>
	/// The node has no children, so the factory is called with no arguments. The cast still rejects
	/// a node of any other type.
	/// </summary>
	public virtual IMatcher PrepareEmptyQueryMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfEmptyQuery)xP;
		return Factory.CreateSfEmptyQueryMatcher(
);
	}


	/// <summary>
	/// ResultOffset is optional and Fetch is required. The factory takes the optional wrapper
	/// first, ahead of the required matcher.
	/// </summary>
	public virtual IMatcher PrepareFetchMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfFetch)xP;
		return Factory.CreateSfFetchMatcher(PrepareOptionTypeMatcher(true, n.ResultOffset.HasValue? PrepareTypeMatcher(n.ResultOffset.Value, ctxt): null),
PrepareTypeMatcher(n.Fetch, ctxt)
);
	}


	/// <summary>
	/// Count is required and Offset is optional, so a node with no offset passes a wrapper that
	/// holds null as the second argument.
	/// </summary>
	public virtual IMatcher PrepareLimitMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfLimit)xP;
		return Factory.CreateSfLimitMatcher(PrepareTypeMatcher(n.Count, ctxt),
PrepareOptionTypeMatcher(true, n.Offset.HasValue? PrepareTypeMatcher(n.Offset.Value, ctxt): null)
);
	}


	public virtual IMatcher PrepareNestedQuerySyntaxMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfNestedQuerySyntax)xP;
		return Factory.CreateSfNestedQuerySyntaxMatcher(PrepareTypeMatcher(n.QuerySyntax, ctxt)
);
	}


	public virtual IMatcher PrepareOffsetMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfOffset)xP;
		return Factory.CreateSfOffsetMatcher(PrepareTypeMatcher(n.RowCount, ctxt)
);
	}


	/// <summary>
	/// Query is required and is followed by five optional clauses, each with its own wrapper. For
	/// example, a node with only OrderBy set produces one wrapper around a prepared matcher and
	/// four wrappers that hold null.
	/// </summary>
	public virtual IMatcher PrepareQuerySyntaxMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfQuerySyntax)xP;
		return Factory.CreateSfQuerySyntaxMatcher(PrepareTypeMatcher(n.Query, ctxt),
PrepareOptionTypeMatcher(true, n.Qualify.HasValue? PrepareTypeMatcher(n.Qualify.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.OrderBy.HasValue? PrepareTypeMatcher(n.OrderBy.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.ResultOffset.HasValue? PrepareTypeMatcher(n.ResultOffset.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.FetchFirstClause.HasValue? PrepareTypeMatcher(n.FetchFirstClause.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.FetchLimit.HasValue? PrepareTypeMatcher(n.FetchLimit.Value, ctxt): null)
);
	}


	/// <summary>
	/// All three parts are lists, so each one goes through the sequence preparer in the order
	/// StartOptions, Columns, SelectBodyClauses.
	/// </summary>
	public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfSelectBody)xP;
		return Factory.CreateSfSelectBodyMatcher(PrepareCompoundSequenceTypeMatcher(n.StartOptions, ctxt),
PrepareCompoundSequenceTypeMatcher(n.Columns, ctxt),
PrepareCompoundSequenceTypeMatcher(n.SelectBodyClauses, ctxt)
);
	}


	public virtual IMatcher PrepareTopMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfTop)xP;
		return Factory.CreateSfTopMatcher(PrepareTypeMatcher(n.N, ctxt)
);
	}


	public virtual IMatcher PrepareViewQuerySyntaxMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfViewQuerySyntax)xP;
		return Factory.CreateSfViewQuerySyntaxMatcher(PrepareTypeMatcher(n.QuerySyntax, ctxt)
);
	}


	/// <summary>
	/// This node carries no fields, so the factory call has no arguments.
	/// </summary>
	public virtual IMatcher PrepareWithManagedAccessMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfWithManagedAccess)xP;
		return Factory.CreateSfWithManagedAccessMatcher();
	}


	public virtual IMatcher PrepareScriptingBlockMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfScriptingBlock)xP;
		return Factory.CreateSfScriptingBlockMatcher(PrepareCompoundSequenceTypeMatcher(n.Stats, ctxt)
);
	}


	/// <summary>
	/// Name and Expr are both required child nodes and are passed in that order.
	/// </summary>
	public virtual IMatcher PrepareAssignStatMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfAssignStat)xP;
		return Factory.CreateSfAssignStatMatcher(PrepareTypeMatcher(n.Name, ctxt),
PrepareTypeMatcher(n.Expr, ctxt)
);
	}


	/// <summary>
	/// Body is matched as a single atom value.
	/// </summary>
	public virtual IMatcher PrepareAsStringBodyMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfAsStringBody)xP;
		return Factory.CreateSfAsStringBodyMatcher(PrepareAtomValueMatcher(n.Body, ctxt)
);
	}


	public virtual IMatcher PrepareAtNameMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfAtName)xP;
		return Factory.CreateSfAtNameMatcher(PrepareAtomValueMatcher(n.Name, ctxt)
);
	}


	public virtual IMatcher PrepareBeginMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfBegin)xP;
		return Factory.CreateSfBeginMatcher();
	}


	public virtual IMatcher PrepareCallerMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCaller)xP;
		return Factory.CreateSfCallerMatcher();
	}


	public virtual IMatcher PrepareOwnerMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfOwner)xP;
		return Factory.CreateSfOwnerMatcher();
	}


	/// <summary>
	/// SourceName is required. AtBeforeTimeTravel is an optional typed node, so its wrapper gets
	/// true.
	/// </summary>
	public virtual IMatcher PrepareCloneStatementMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCloneStatement)xP;
		return Factory.CreateSfCloneStatementMatcher(PrepareTypeMatcher(n.SourceName, ctxt),
PrepareOptionTypeMatcher(true, n.AtBeforeTimeTravel.HasValue? PrepareTypeMatcher(n.AtBeforeTimeTravel.Value, ctxt): null)
);
	}


	public virtual IMatcher PrepareColonAssignMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfColonAssign)xP;
		return Factory.CreateSfColonAssignMatcher();
	}


	/// <summary>
	/// Every part is optional. IfExists, CommentedObjectType and AsIsComment are typed nodes
	/// wrapped with true, while On is an atom value wrapped with false.
	/// </summary>
	public virtual IMatcher PrepareCommentOnMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCommentOn)xP;
		return Factory.CreateSfCommentOnMatcher(PrepareOptionTypeMatcher(true, n.IfExists.HasValue? PrepareTypeMatcher(n.IfExists.Value, ctxt): null),
PrepareOptionTypeMatcher(false, n.On.HasValue? PrepareAtomValueMatcher(n.On.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.CommentedObjectType.HasValue? PrepareTypeMatcher(n.CommentedObjectType.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.AsIsComment.HasValue? PrepareTypeMatcher(n.AsIsComment.Value, ctxt): null)
);
	}


	public virtual IMatcher PrepareCommentOnDynamicTableMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCommentOnDynamicTable)xP;
		return Factory.CreateSfCommentOnDynamicTableMatcher(PrepareTypeMatcher(n.ObjectName, ctxt)
);
	}


	public virtual IMatcher PrepareCommitMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCommit)xP;
		return Factory.CreateSfCommitMatcher();
	}


	/// <summary>
	/// Statements is the only required part, and it is a list. DeclareSection, Exception and
	/// EndLabelName are optional typed nodes, and Atomic is an optional atom value. When all the
	/// optional parts are absent, only Statements produces a real matcher, and the other four
	/// wrappers hold null.
	/// </summary>
	public virtual IMatcher PrepareCompoundStatMatcher(ICompound xP, IPrepareContext ctxt)
	{
		var n= (SfCompoundStat)xP;
		return Factory.CreateSfCompoundStatMatcher(PrepareOptionTypeMatcher(true, n.DeclareSection.HasValue? PrepareTypeMatcher(n.DeclareSection.Value, ctxt): null),
PrepareOptionTypeMatcher(false, n.Atomic.HasValue? PrepareAtomValueMatcher(n.Atomic.Value, ctxt): null),
PrepareCompoundSequenceTypeMatcher(n.Statements, ctxt),
PrepareOptionTypeMatcher(true, n.Exception.HasValue? PrepareTypeMatcher(n.Exception.Value, ctxt): null),
PrepareOptionTypeMatcher(true, n.EndLabelName.HasValue? PrepareTypeMatcher(n.EndLabelName.Value, ctxt): null)
);
	}
}
