/*
 * Builds matchers for node types of a Teradata-style SQL syntax tree, one virtual method per node
 * type, as one part of the partial MatcherProcessor class. Each method casts the incoming
 * ICompound to its concrete node type and reads that node's children in a fixed order. It turns
 * each child into a matcher through one of the base helpers: PrepareAtomValueMatcher for leaf
 * values, PrepareTypeMatcher for nested nodes, PrepareCompoundSequenceTypeMatcher for lists,
 * PrepareOptionTypeMatcher for optional parts and PrepareChoiceTypeMatcher for two-way
 * alternatives. It then passes the child matchers to the matching Factory method. Nested nodes go
 * back through PrepareTypeMatcher with the same ctxt, so one call prepares the whole subtree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	/// <summary>
	/// Provides primitives to define matching definitions in a compact way.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// The explicit cast throws InvalidCastException if xP is not a
		/// TdCharacterSubstrFunctionExpr, so callers must route each node to its own method.
		/// Keyword, StringExpression, FirstSeparator and N1 are always prepared. SecondSeparator
		/// and N2 are checked independently of each other, and each absent one becomes a null inner
		/// matcher. For example, a node with both present yields six non-null arguments, while a
		/// node with neither yields the same four plus two option matchers wrapping null. The
		/// argument order must follow the factory signature, because all six arguments are IMatcher
		/// and a swap would still compile.
		/// </summary>
		public virtual IMatcher PrepareCharacterSubstrFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCharacterSubstrFunctionExpr typePrepared = (TdCharacterSubstrFunctionExpr)xP;
			return Factory.CreateTdCharacterSubstrFunctionExprMatcher(PrepareAtomValueMatcher(typePrepared.Keyword, ctxt), PrepareTypeMatcher(typePrepared.StringExpression, ctxt), PrepareTypeMatcher(typePrepared.FirstSeparator, ctxt), PrepareTypeMatcher(typePrepared.N1, ctxt), PrepareOptionTypeMatcher(true, typePrepared.SecondSeparator.HasValue ? PrepareTypeMatcher(typePrepared.SecondSeparator.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.N2.HasValue ? PrepareTypeMatcher(typePrepared.N2.Value, ctxt) : null));
		}

		/// <summary>
		/// The separator is a two-way choice. Kind is forwarded unchanged, and only the chosen
		/// branch is prepared: Kind 1 reads Value1, and any other Kind, such as 2, reads Value2.
		/// Both branches are atoms here, so they go through PrepareAtomValueMatcher rather than
		/// PrepareTypeMatcher.
		/// </summary>
		public virtual IMatcher PrepareSubstrFunctionSeparatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdSubstrFunctionSeparator typePrepared = (TdSubstrFunctionSeparator)xP;
			return Factory.CreateTdSubstrFunctionSeparatorMatcher(PrepareChoiceTypeMatcher(typePrepared.Separator.Kind, typePrepared.Separator.Kind == 1 ? PrepareAtomValueMatcher(typePrepared.Separator.Value1, ctxt) : PrepareAtomValueMatcher(typePrepared.Separator.Value2, ctxt)));
		}

		/// <summary>
		/// The node has no children to match, so the factory takes no arguments. The cast is still
		/// evaluated, so passing a node of another type throws InvalidCastException before any
		/// matcher is created.
		/// </summary>
		public virtual IMatcher PrepareUserValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdUserValueFunction typePrepared = (TdUserValueFunction)xP;
			return Factory.CreateTdUserValueFunctionMatcher();
		}

		/// <summary>
		/// The whole ExprSeq list becomes one matcher through PrepareCompoundSequenceTypeMatcher,
		/// with no per-element work here. The same pattern appears wherever a node holds a list,
		/// such as Columns, SortExpression or Arguments.
		/// </summary>
		public virtual IMatcher PrepareByExpressionSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdByExpressionSequence typePrepared = (TdByExpressionSequence)xP;
			return Factory.CreateTdByExpressionSequenceMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.ExprSeq, ctxt));
		}

		/// <summary>
		/// The node's single child, MapOption, is required, so it is prepared directly and not
		/// wrapped in an option matcher.
		/// </summary>
		public virtual IMatcher PrepareExecuteMapMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdExecuteMap typePrepared = (TdExecuteMap)xP;
			return Factory.CreateTdExecuteMapMatcher(PrepareTypeMatcher(typePrepared.MapOption, ctxt));
		}

		/// <summary>
		/// This combines the two optional-part patterns. The keyword is an atom choice in which
		/// Kind 1 selects Value1 and any other Kind selects Value2. The trailing BY expression
		/// sequence is optional and passes null when absent. The option matcher produced here is
		/// the same kind that PrepareTableOperatorOnClauseMatcher wraps around its
		/// HashOrPartitionOrDimension child.
		/// </summary>
		public virtual IMatcher PrepareHashOrPartitionOrDimensionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdHashOrPartitionOrDimension typePrepared = (TdHashOrPartitionOrDimension)xP;
			return Factory.CreateTdHashOrPartitionOrDimensionMatcher(PrepareChoiceTypeMatcher(typePrepared.Keyword.Kind, typePrepared.Keyword.Kind == 1 ? PrepareAtomValueMatcher(typePrepared.Keyword.Value1, ctxt) : PrepareAtomValueMatcher(typePrepared.Keyword.Value2, ctxt)), PrepareOptionTypeMatcher(true, typePrepared.ByExpressionSequence.HasValue ? PrepareTypeMatcher(typePrepared.ByExpressionSequence.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareOutTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOutTable typePrepared = (TdOutTable)xP;
			return Factory.CreateTdOutTableMatcher(PrepareTypeMatcher(typePrepared.Name, ctxt), PrepareTypeMatcher(typePrepared.OutputTable, ctxt));
		}

		/// <summary>
		/// The list of output-table entries becomes one sequence matcher. Its elements are
		/// presumably TdOutTable nodes, each prepared by PrepareOutTableMatcher when the sequence
		/// helper descends.
		/// </summary>
		public virtual IMatcher PrepareOutTableSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOutTableSequence typePrepared = (TdOutTableSequence)xP;
			return Factory.CreateTdOutTableSequenceMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.TableSequence, ctxt));
		}

		/// <summary>
		/// The factory takes seven arguments. Name, the ON-clause sequence and AsCorrelationName
		/// are required. ExecuteMap, OutTableSequence, UsingNameValues and ColumnNamesSequence are
		/// optional, and each is tested on its own HasValue. Because the optional and required
		/// arguments alternate, keeping this exact order is what keeps each matcher aligned with
		/// its factory parameter.
		/// </summary>
		public virtual IMatcher PrepareTableOperatorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdTableOperator typePrepared = (TdTableOperator)xP;
			return Factory.CreateTdTableOperatorMatcher(PrepareTypeMatcher(typePrepared.Name, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.TableOperatorOnClauseSequence, ctxt), PrepareOptionTypeMatcher(true, typePrepared.ExecuteMap.HasValue ? PrepareTypeMatcher(typePrepared.ExecuteMap.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.OutTableSequence.HasValue ? PrepareTypeMatcher(typePrepared.OutTableSequence.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.UsingNameValues.HasValue ? PrepareTypeMatcher(typePrepared.UsingNameValues.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.AsCorrelationName, ctxt), PrepareOptionTypeMatcher(true, typePrepared.ColumnNamesSequence.HasValue ? PrepareTypeMatcher(typePrepared.ColumnNamesSequence.Value, ctxt) : null));
		}

		/// <summary>
		/// Only OnExpression is required. AsClause, HashOrPartitionOrDimension and OrderBy may each
		/// be absent, and an absent one still fills its slot with an option matcher around null, so
		/// the factory always receives four arguments.
		/// </summary>
		public virtual IMatcher PrepareTableOperatorOnClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdTableOperatorOnClause typePrepared = (TdTableOperatorOnClause)xP;
			return Factory.CreateTdTableOperatorOnClauseMatcher(PrepareTypeMatcher(typePrepared.OnExpression, ctxt), PrepareOptionTypeMatcher(true, typePrepared.AsClause.HasValue ? PrepareTypeMatcher(typePrepared.AsClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.HashOrPartitionOrDimension.HasValue ? PrepareTypeMatcher(typePrepared.HashOrPartitionOrDimension.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.OrderBy.HasValue ? PrepareTypeMatcher(typePrepared.OrderBy.Value, ctxt) : null));
		}

		/// <summary>
		/// The factory takes nine arguments. Only OnOption and UsingPhase are required. The other
		/// seven are optional and each becomes an option matcher whose inner matcher is null when
		/// missing. For example, a node with only HashBy and Output present passes non-null inner
		/// matchers in the third and seventh slots and nulls in the other optional slots.
		/// </summary>
		public virtual IMatcher PrepareCalcMatrixMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCalcMatrix typePrepared = (TdCalcMatrix)xP;
			return Factory.CreateTdCalcMatrixMatcher(PrepareOptionTypeMatcher(true, typePrepared.SysfnlibDot.HasValue ? PrepareTypeMatcher(typePrepared.SysfnlibDot.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.OnOption, ctxt), PrepareOptionTypeMatcher(true, typePrepared.HashBy.HasValue ? PrepareTypeMatcher(typePrepared.HashBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.LocalOrder.HasValue ? PrepareTypeMatcher(typePrepared.LocalOrder.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.UsingPhase, ctxt), PrepareOptionTypeMatcher(true, typePrepared.CalcType.HasValue ? PrepareTypeMatcher(typePrepared.CalcType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.Output.HasValue ? PrepareTypeMatcher(typePrepared.Output.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.NullHandling.HasValue ? PrepareTypeMatcher(typePrepared.NullHandling.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.AsClause.HasValue ? PrepareTypeMatcher(typePrepared.AsClause.Value, ctxt) : null));
		}

		/// <summary>
		/// The quoted-string child is a leaf value, so it uses the atom helper.
		/// PrepareNullHandlingMatcher and PrepareOutputMatcher below follow the same single-atom
		/// shape.
		/// </summary>
		public virtual IMatcher PrepareCalcTypeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCalcType typePrepared = (TdCalcType)xP;
			return Factory.CreateTdCalcTypeMatcher(PrepareAtomValueMatcher(typePrepared.QuotedString, ctxt));
		}

		public virtual IMatcher PrepareCharacterFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCharacterFunction typePrepared = (TdCharacterFunction)xP;
			return Factory.CreateTdCharacterFunctionMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.Arguments, ctxt));
		}

		public virtual IMatcher PrepareColumnNameDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdColumnNameDataType typePrepared = (TdColumnNameDataType)xP;
			return Factory.CreateTdColumnNameDataTypeMatcher(PrepareTypeMatcher(typePrepared.ColumnName, ctxt), PrepareOptionTypeMatcher(true, typePrepared.DataType.HasValue ? PrepareTypeMatcher(typePrepared.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.CharacterSet.HasValue ? PrepareTypeMatcher(typePrepared.CharacterSet.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareColumnNameDataTypeListMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdColumnNameDataTypeList typePrepared = (TdColumnNameDataTypeList)xP;
			return Factory.CreateTdColumnNameDataTypeListMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.Columns, ctxt));
		}

		public virtual IMatcher PrepareCSumFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdCSumFunction typePrepared = (TdCSumFunction)xP;
			return Factory.CreateTdCSumFunctionMatcher(PrepareTypeMatcher(typePrepared.Value, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.SortExpression, ctxt));
		}

		public virtual IMatcher PrepareFirstLastValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdFirstLastValueFunction typePrepared = (TdFirstLastValueFunction)xP;
			return Factory.CreateTdFirstLastValueFunctionMatcher(PrepareTypeMatcher(typePrepared.Name, ctxt), PrepareTypeMatcher(typePrepared.Expression, ctxt), PrepareOptionTypeMatcher(true, typePrepared.NullTreatment.HasValue ? PrepareTypeMatcher(typePrepared.NullTreatment.Value, ctxt) : null));
		}

		/// <summary>
		/// ComputationalOperation is an atom, while ValueExpression is a nested node. The optional
		/// SetQuantifier sits between them in the factory's argument order.
		/// </summary>
		public virtual IMatcher PrepareGeneralSetFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdGeneralSetFunction typePrepared = (TdGeneralSetFunction)xP;
			return Factory.CreateTdGeneralSetFunctionMatcher(PrepareAtomValueMatcher(typePrepared.ComputationalOperation, ctxt), PrepareOptionTypeMatcher(true, typePrepared.SetQuantifier.HasValue ? PrepareTypeMatcher(typePrepared.SetQuantifier.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.ValueExpression, ctxt));
		}

		/// <summary>
		/// AsClause is required. OnExpression, UsingNameValues and ColumnNameList are optional.
		/// PrepareJsonPublishMatcher uses the same four-slot layout with the same requiredness.
		/// </summary>
		public virtual IMatcher PrepareGeometryToRowsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdGeometryToRows typePrepared = (TdGeometryToRows)xP;
			return Factory.CreateTdGeometryToRowsMatcher(PrepareOptionTypeMatcher(true, typePrepared.OnExpression.HasValue ? PrepareTypeMatcher(typePrepared.OnExpression.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.UsingNameValues.HasValue ? PrepareTypeMatcher(typePrepared.UsingNameValues.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.AsClause, ctxt), PrepareOptionTypeMatcher(true, typePrepared.ColumnNameList.HasValue ? PrepareTypeMatcher(typePrepared.ColumnNameList.Value, ctxt) : null));
		}

		/// <summary>
		/// Both children are optional, so a node with neither yields two option matchers around
		/// null. PrepareHashbakampFunctionMatcher repeats this shape for its own node type.
		/// </summary>
		public virtual IMatcher PrepareHashampFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdHashampFunction typePrepared = (TdHashampFunction)xP;
			return Factory.CreateTdHashampFunctionMatcher(PrepareOptionTypeMatcher(true, typePrepared.Value.HasValue ? PrepareTypeMatcher(typePrepared.Value.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.MapOption.HasValue ? PrepareTypeMatcher(typePrepared.MapOption.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareHashbakampFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdHashbakampFunction typePrepared = (TdHashbakampFunction)xP;
			return Factory.CreateTdHashbakampFunctionMatcher(PrepareOptionTypeMatcher(true, typePrepared.Value.HasValue ? PrepareTypeMatcher(typePrepared.Value.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.MapOption.HasValue ? PrepareTypeMatcher(typePrepared.MapOption.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareHashByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdHashBy typePrepared = (TdHashBy)xP;
			return Factory.CreateTdHashByMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.Columns, ctxt));
		}

		/// <summary>
		/// Alias is a leaf atom and ParamList is a sequence. Only ReturnsClause may be missing.
		/// </summary>
		public virtual IMatcher PrepareJsonAggOrComposeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdJsonAggOrCompose typePrepared = (TdJsonAggOrCompose)xP;
			return Factory.CreateTdJsonAggOrComposeMatcher(PrepareAtomValueMatcher(typePrepared.Alias, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.ParamList, ctxt), PrepareOptionTypeMatcher(true, typePrepared.ReturnsClause.HasValue ? PrepareTypeMatcher(typePrepared.ReturnsClause.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareJsonGetValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdJsonGetValueFunction typePrepared = (TdJsonGetValueFunction)xP;
			return Factory.CreateTdJsonGetValueFunctionMatcher(PrepareTypeMatcher(typePrepared.JsonObject, ctxt), PrepareTypeMatcher(typePrepared.JsonPath, ctxt), PrepareTypeMatcher(typePrepared.AsDataType, ctxt));
		}

		public virtual IMatcher PrepareJsonPublishMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdJsonPublish typePrepared = (TdJsonPublish)xP;
			return Factory.CreateTdJsonPublishMatcher(PrepareOptionTypeMatcher(true, typePrepared.OnExpression.HasValue ? PrepareTypeMatcher(typePrepared.OnExpression.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.UsingNameValues.HasValue ? PrepareTypeMatcher(typePrepared.UsingNameValues.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.AsClause, ctxt), PrepareOptionTypeMatcher(true, typePrepared.ColumnNameList.HasValue ? PrepareTypeMatcher(typePrepared.ColumnNameList.Value, ctxt) : null));
		}

		/// <summary>
		/// Four children are required; JsonShredBatchAlias among them is an atom. Only the leading
		/// TdSyslibDot prefix is optional.
		/// </summary>
		public virtual IMatcher PrepareJsonShredBatchFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdJsonShredBatchFunction typePrepared = (TdJsonShredBatchFunction)xP;
			return Factory.CreateTdJsonShredBatchFunctionMatcher(PrepareOptionTypeMatcher(true, typePrepared.TdSyslibDot.HasValue ? PrepareTypeMatcher(typePrepared.TdSyslibDot.Value, ctxt) : null), PrepareAtomValueMatcher(typePrepared.JsonShredBatchAlias, ctxt), PrepareTypeMatcher(typePrepared.InputQuery, ctxt), PrepareTypeMatcher(typePrepared.ShredStatement, ctxt), PrepareTypeMatcher(typePrepared.ResultCode, ctxt));
		}

		/// <summary>
		/// This is the one call in this part that passes false as the first argument of
		/// PrepareOptionTypeMatcher. It is also the one that wraps an atom matcher, for the
		/// optional Local token, instead of a nested-node matcher.
		/// </summary>
		public virtual IMatcher PrepareLocalOrderByMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdLocalOrderBy typePrepared = (TdLocalOrderBy)xP;
			return Factory.CreateTdLocalOrderByMatcher(PrepareOptionTypeMatcher(false, typePrepared.Local.HasValue ? PrepareAtomValueMatcher(typePrepared.Local.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(typePrepared.Columns, ctxt));
		}

		public virtual IMatcher PrepareNullHandlingMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdNullHandling typePrepared = (TdNullHandling)xP;
			return Factory.CreateTdNullHandlingMatcher(PrepareAtomValueMatcher(typePrepared.QuotedString, ctxt));
		}

		public virtual IMatcher PrepareOutputMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdOutput typePrepared = (TdOutput)xP;
			return Factory.CreateTdOutputMatcher(PrepareAtomValueMatcher(typePrepared.QuotedString, ctxt));
		}

		public virtual IMatcher PrepareQuantileFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdQuantileFunction typePrepared = (TdQuantileFunction)xP;
			return Factory.CreateTdQuantileFunctionMatcher(PrepareTypeMatcher(typePrepared.QuantileLiteral, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.SortExpression, ctxt));
		}

		public virtual IMatcher PrepareRankFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdRankFunction typePrepared = (TdRankFunction)xP;
			return Factory.CreateTdRankFunctionMatcher(PrepareCompoundSequenceTypeMatcher(typePrepared.SortExpression, ctxt));
		}

		public virtual IMatcher PrepareReturnsElementsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdReturnsElements typePrepared = (TdReturnsElements)xP;
			return Factory.CreateTdReturnsElementsMatcher(PrepareTypeMatcher(typePrepared.ReturnsKeyword, ctxt), PrepareTypeMatcher(typePrepared.DataType, ctxt), PrepareOptionTypeMatcher(true, typePrepared.DataTypeAttribute.HasValue ? PrepareTypeMatcher(typePrepared.DataTypeAttribute.Value, ctxt) : null));
		}

		/// <summary>
		/// Unlike the separator and keyword choices above, both branches here are nested nodes, so
		/// they go through PrepareTypeMatcher. Kind 1 picks Value1 and every other Kind picks
		/// Value2.
		/// </summary>
		public virtual IMatcher PrepareReturnsNameOrListMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdReturnsNameOrList typePrepared = (TdReturnsNameOrList)xP;
			return Factory.CreateTdReturnsNameOrListMatcher(PrepareChoiceTypeMatcher(typePrepared.ReturnsValue.Kind, typePrepared.ReturnsValue.Kind == 1 ? PrepareTypeMatcher(typePrepared.ReturnsValue.Value1, ctxt) : PrepareTypeMatcher(typePrepared.ReturnsValue.Value2, ctxt)));
		}

		/// <summary>
		/// Values is required, ReturnsElements is a list, and the leading Sysfnlib prefix is
		/// optional.
		/// </summary>
		public virtual IMatcher PrepareSplitToTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdSplitToTable typePrepared = (TdSplitToTable)xP;
			return Factory.CreateTdSplitToTableMatcher(PrepareOptionTypeMatcher(true, typePrepared.Sysfnlib.HasValue ? PrepareTypeMatcher(typePrepared.Sysfnlib.Value, ctxt) : null), PrepareTypeMatcher(typePrepared.Values, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.ReturnsElements, ctxt));
		}

		/// <summary>
		/// This node and the two dotted-prefix nodes below carry no children, so their factories
		/// take no arguments. Each method still casts, which rejects a node of the wrong type.
		/// </summary>
		public virtual IMatcher PrepareSysfnlibMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdSysfnlib typePrepared = (TdSysfnlib)xP;
			return Factory.CreateTdSysfnlibMatcher();
		}

		public virtual IMatcher PrepareSysFnLibDotMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdSysFnLibDot typePrepared = (TdSysFnLibDot)xP;
			return Factory.CreateTdSysFnLibDotMatcher();
		}

		public virtual IMatcher PrepareSysLibDotMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdSysLibDot typePrepared = (TdSysLibDot)xP;
			return Factory.CreateTdSysLibDotMatcher();
		}

		/// <summary>
		/// Function and the Options list are required. AsClause and ColumnNamesSequence are
		/// optional, with null used when one is absent.
		/// </summary>
		public virtual IMatcher PrepareTableFunctionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdTableFunction typePrepared = (TdTableFunction)xP;
			return Factory.CreateTdTableFunctionMatcher(PrepareTypeMatcher(typePrepared.Function, ctxt), PrepareCompoundSequenceTypeMatcher(typePrepared.Options, ctxt), PrepareOptionTypeMatcher(true, typePrepared.AsClause.HasValue ? PrepareTypeMatcher(typePrepared.AsClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, typePrepared.ColumnNamesSequence.HasValue ? PrepareTypeMatcher(typePrepared.ColumnNamesSequence.Value, ctxt) : null));
		}

		/// <summary>
		/// Both children are required nested nodes, prepared in the order Instring and then Type.
		/// </summary>
		public virtual IMatcher PrepareTryCastMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdTryCast typePrepared = (TdTryCast)xP;
			return Factory.CreateTdTryCastMatcher(PrepareTypeMatcher(typePrepared.Instring, ctxt), PrepareTypeMatcher(typePrepared.Type, ctxt));
		}

		/// <summary>
		/// Function is required. Returns is a choice between two nested node kinds, decided the
		/// same way as above: Kind 1 prepares Value1, and any other Kind prepares Value2.
		/// </summary>
		public virtual IMatcher PrepareUDFMatcher(ICompound xP, IPrepareContext ctxt)
		{
			TdUDF typePrepared = (TdUDF)xP;
			return Factory.CreateTdUDFMatcher(PrepareTypeMatcher(typePrepared.Function, ctxt), PrepareChoiceTypeMatcher(typePrepared.Returns.Kind, typePrepared.Returns.Kind == 1 ? PrepareTypeMatcher(typePrepared.Returns.Value1, ctxt) : PrepareTypeMatcher(typePrepared.Returns.Value2, ctxt)));
		}
	}
}
