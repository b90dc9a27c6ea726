#pragma warning disable CS1591
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	private partial class ExtraDataDelegate : AstDelegate<OraExtraData, TContext>
	{
		/// <summary>
		/// For OraExtraData, the overrides here cover BeforeChildren, AfterChildren, EnterNode and
		/// ExitNode, each going to the provider's ExtraData method of the same hook name. Because
		/// this is a nested type, the owner's methods are reachable whatever their accessibility.
		/// </summary>
		protected override void BeforeChildren(OraExtraData node, TContext ctx) => owner.BeforeChildrenExtraData(node, ctx);
		protected override void AfterChildren (OraExtraData node, TContext ctx) => owner.AfterChildrenExtraData(node, ctx);
		protected override void EnterNode     (OraExtraData node, TContext ctx) => owner.EnterNodeExtraData(node, ctx);
		protected override void ExitNode      (OraExtraData node, TContext ctx) => owner.ExitNodeExtraData(node, ctx);
	}

	/// <summary>
	/// Binds OraJsonValueFunction nodes to the provider's JsonValueFunction methods. The class only
	/// relays calls and holds nothing but the owner, so behaviour for this node kind is changed on
	/// the provider, not here.
	/// </summary>
	private class JsonValueFunctionDelegate : AstDelegate<OraJsonValueFunction, TContext>
	{
		/// <summary>
		/// Assigned once in the constructor and never changed, so the delegate stays tied to the
		/// provider that built it. Every override calls through it, so a null owner would make each
		/// hook throw a NullReferenceException.
		/// </summary>
		readonly OraDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to the AstDelegate base unchanged, and this class never reads it
		/// itself.
		/// </summary>
		public JsonValueFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		/// <summary>
		/// Each override is an expression body that forwards node and ctx as received and returns
		/// nothing. The provider method alone decides what the hook does, and whoever calls these
		/// protected overrides decides when and in what order they run.
		/// </summary>
		protected override void Visit      (OraJsonValueFunction node, TContext ctx)        => owner.VisitJsonValueFunction(node, ctx);
		protected override void BeforeChildren(OraJsonValueFunction node, TContext ctx) => owner.BeforeChildrenJsonValueFunction(node, ctx);
		protected override void AfterChildren (OraJsonValueFunction node, TContext ctx) => owner.AfterChildrenJsonValueFunction(node, ctx);
		protected override void EnterNode      (OraJsonValueFunction node, TContext ctx) => owner.EnterNodeJsonValueFunction(node, ctx);
		protected override void ExitNode       (OraJsonValueFunction node, TContext ctx) => owner.ExitNodeJsonValueFunction(node, ctx);
	}

	/// <summary>
	/// Relays every hook for OraJsonValueOnErrorEmptyClause nodes to the provider's
	/// JsonValueOnErrorEmptyClause methods, with the same field, constructor and pass-through
	/// pattern as the delegate above.
	/// </summary>
	private class JsonValueOnErrorEmptyClauseDelegate : AstDelegate<OraJsonValueOnErrorEmptyClause, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		/// <summary>
		/// Like every constructor in this file, it stores the owner and passes the request to the
		/// base.
		/// </summary>
		public JsonValueOnErrorEmptyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueOnErrorEmptyClause node, TContext ctx)        => owner.VisitJsonValueOnErrorEmptyClause(node, ctx);
		protected override void BeforeChildren(OraJsonValueOnErrorEmptyClause node, TContext ctx) => owner.BeforeChildrenJsonValueOnErrorEmptyClause(node, ctx);
		protected override void AfterChildren (OraJsonValueOnErrorEmptyClause node, TContext ctx) => owner.AfterChildrenJsonValueOnErrorEmptyClause(node, ctx);
		protected override void EnterNode      (OraJsonValueOnErrorEmptyClause node, TContext ctx) => owner.EnterNodeJsonValueOnErrorEmptyClause(node, ctx);
		protected override void ExitNode       (OraJsonValueOnErrorEmptyClause node, TContext ctx) => owner.ExitNodeJsonValueOnErrorEmptyClause(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueOnMismatchClause to the provider's
	/// JsonValueOnMismatchClause methods. This node kind is separate from
	/// OraJsonValueOnMismatchValues below, which has its own delegate and its own set of provider
	/// methods.
	/// </summary>
	private class JsonValueOnMismatchClauseDelegate : AstDelegate<OraJsonValueOnMismatchClause, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueOnMismatchClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueOnMismatchClause node, TContext ctx)        => owner.VisitJsonValueOnMismatchClause(node, ctx);
		protected override void BeforeChildren(OraJsonValueOnMismatchClause node, TContext ctx) => owner.BeforeChildrenJsonValueOnMismatchClause(node, ctx);
		protected override void AfterChildren (OraJsonValueOnMismatchClause node, TContext ctx) => owner.AfterChildrenJsonValueOnMismatchClause(node, ctx);
		protected override void EnterNode      (OraJsonValueOnMismatchClause node, TContext ctx) => owner.EnterNodeJsonValueOnMismatchClause(node, ctx);
		protected override void ExitNode       (OraJsonValueOnMismatchClause node, TContext ctx) => owner.ExitNodeJsonValueOnMismatchClause(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueOnMismatchValues to the provider's
	/// JsonValueOnMismatchValues methods. The node and context are passed without any conversion.
	/// </summary>
	private class JsonValueOnMismatchValuesDelegate : AstDelegate<OraJsonValueOnMismatchValues, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueOnMismatchValuesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueOnMismatchValues node, TContext ctx)        => owner.VisitJsonValueOnMismatchValues(node, ctx);
		protected override void BeforeChildren(OraJsonValueOnMismatchValues node, TContext ctx) => owner.BeforeChildrenJsonValueOnMismatchValues(node, ctx);
		protected override void AfterChildren (OraJsonValueOnMismatchValues node, TContext ctx) => owner.AfterChildrenJsonValueOnMismatchValues(node, ctx);
		protected override void EnterNode      (OraJsonValueOnMismatchValues node, TContext ctx) => owner.EnterNodeJsonValueOnMismatchValues(node, ctx);
		protected override void ExitNode       (OraJsonValueOnMismatchValues node, TContext ctx) => owner.ExitNodeJsonValueOnMismatchValues(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueReturningClause to the provider's JsonValueReturningClause
	/// methods. The return-type nodes that follow are each handled by their own delegate.
	/// </summary>
	private class JsonValueReturningClauseDelegate : AstDelegate<OraJsonValueReturningClause, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueReturningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueReturningClause node, TContext ctx)        => owner.VisitJsonValueReturningClause(node, ctx);
		protected override void BeforeChildren(OraJsonValueReturningClause node, TContext ctx) => owner.BeforeChildrenJsonValueReturningClause(node, ctx);
		protected override void AfterChildren (OraJsonValueReturningClause node, TContext ctx) => owner.AfterChildrenJsonValueReturningClause(node, ctx);
		protected override void EnterNode      (OraJsonValueReturningClause node, TContext ctx) => owner.EnterNodeJsonValueReturningClause(node, ctx);
		protected override void ExitNode       (OraJsonValueReturningClause node, TContext ctx) => owner.ExitNodeJsonValueReturningClause(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueReturnType to the provider's JsonValueReturnType methods.
	/// The user-defined and varchar return nodes are distinct node types with distinct delegates,
	/// so a handler here is not reached for them through this class.
	/// </summary>
	private class JsonValueReturnTypeDelegate : AstDelegate<OraJsonValueReturnType, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueReturnTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueReturnType node, TContext ctx)        => owner.VisitJsonValueReturnType(node, ctx);
		protected override void BeforeChildren(OraJsonValueReturnType node, TContext ctx) => owner.BeforeChildrenJsonValueReturnType(node, ctx);
		protected override void AfterChildren (OraJsonValueReturnType node, TContext ctx) => owner.AfterChildrenJsonValueReturnType(node, ctx);
		protected override void EnterNode      (OraJsonValueReturnType node, TContext ctx) => owner.EnterNodeJsonValueReturnType(node, ctx);
		protected override void ExitNode       (OraJsonValueReturnType node, TContext ctx) => owner.ExitNodeJsonValueReturnType(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueReturnUserDefinedType to the provider's
	/// JsonValueReturnUserDefinedType methods, keeping the hook name as the method prefix.
	/// </summary>
	private class JsonValueReturnUserDefinedTypeDelegate : AstDelegate<OraJsonValueReturnUserDefinedType, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueReturnUserDefinedTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueReturnUserDefinedType node, TContext ctx)        => owner.VisitJsonValueReturnUserDefinedType(node, ctx);
		protected override void BeforeChildren(OraJsonValueReturnUserDefinedType node, TContext ctx) => owner.BeforeChildrenJsonValueReturnUserDefinedType(node, ctx);
		protected override void AfterChildren (OraJsonValueReturnUserDefinedType node, TContext ctx) => owner.AfterChildrenJsonValueReturnUserDefinedType(node, ctx);
		protected override void EnterNode      (OraJsonValueReturnUserDefinedType node, TContext ctx) => owner.EnterNodeJsonValueReturnUserDefinedType(node, ctx);
		protected override void ExitNode       (OraJsonValueReturnUserDefinedType node, TContext ctx) => owner.ExitNodeJsonValueReturnUserDefinedType(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonValueReturnVarchar to the provider's JsonValueReturnVarchar
	/// methods.
	/// </summary>
	private class JsonValueReturnVarcharDelegate : AstDelegate<OraJsonValueReturnVarchar, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonValueReturnVarcharDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonValueReturnVarchar node, TContext ctx)        => owner.VisitJsonValueReturnVarchar(node, ctx);
		protected override void BeforeChildren(OraJsonValueReturnVarchar node, TContext ctx) => owner.BeforeChildrenJsonValueReturnVarchar(node, ctx);
		protected override void AfterChildren (OraJsonValueReturnVarchar node, TContext ctx) => owner.AfterChildrenJsonValueReturnVarchar(node, ctx);
		protected override void EnterNode      (OraJsonValueReturnVarchar node, TContext ctx) => owner.EnterNodeJsonValueReturnVarchar(node, ctx);
		protected override void ExitNode       (OraJsonValueReturnVarchar node, TContext ctx) => owner.ExitNodeJsonValueReturnVarchar(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraMissingData to the provider's MissingData methods. Nothing is
	/// checked or filtered before the call.
	/// </summary>
	private class MissingDataDelegate : AstDelegate<OraMissingData, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public MissingDataDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraMissingData node, TContext ctx)        => owner.VisitMissingData(node, ctx);
		protected override void BeforeChildren(OraMissingData node, TContext ctx) => owner.BeforeChildrenMissingData(node, ctx);
		protected override void AfterChildren (OraMissingData node, TContext ctx) => owner.AfterChildrenMissingData(node, ctx);
		protected override void EnterNode      (OraMissingData node, TContext ctx) => owner.EnterNodeMissingData(node, ctx);
		protected override void ExitNode       (OraMissingData node, TContext ctx) => owner.ExitNodeMissingData(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraTypeError to the provider's TypeError methods. The delegate's own
	/// name and the provider's method names drop the Ora prefix of the node type.
	/// </summary>
	private class TypeErrorDelegate : AstDelegate<OraTypeError, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public TypeErrorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraTypeError node, TContext ctx)        => owner.VisitTypeError(node, ctx);
		protected override void BeforeChildren(OraTypeError node, TContext ctx) => owner.BeforeChildrenTypeError(node, ctx);
		protected override void AfterChildren (OraTypeError node, TContext ctx) => owner.AfterChildrenTypeError(node, ctx);
		protected override void EnterNode      (OraTypeError node, TContext ctx) => owner.EnterNodeTypeError(node, ctx);
		protected override void ExitNode       (OraTypeError node, TContext ctx) => owner.ExitNodeTypeError(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonArrayAggFunction to the provider's JsonArrayAggFunction methods.
	/// The object aggregate below is a different node type with a matching delegate.
	/// </summary>
	private class JsonArrayAggFunctionDelegate : AstDelegate<OraJsonArrayAggFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonArrayAggFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonArrayAggFunction node, TContext ctx)        => owner.VisitJsonArrayAggFunction(node, ctx);
		protected override void BeforeChildren(OraJsonArrayAggFunction node, TContext ctx) => owner.BeforeChildrenJsonArrayAggFunction(node, ctx);
		protected override void AfterChildren (OraJsonArrayAggFunction node, TContext ctx) => owner.AfterChildrenJsonArrayAggFunction(node, ctx);
		protected override void EnterNode      (OraJsonArrayAggFunction node, TContext ctx) => owner.EnterNodeJsonArrayAggFunction(node, ctx);
		protected override void ExitNode       (OraJsonArrayAggFunction node, TContext ctx) => owner.ExitNodeJsonArrayAggFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonObjectAggFunction to the provider's JsonObjectAggFunction
	/// methods.
	/// </summary>
	private class JsonObjectAggFunctionDelegate : AstDelegate<OraJsonObjectAggFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonObjectAggFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonObjectAggFunction node, TContext ctx)        => owner.VisitJsonObjectAggFunction(node, ctx);
		protected override void BeforeChildren(OraJsonObjectAggFunction node, TContext ctx) => owner.BeforeChildrenJsonObjectAggFunction(node, ctx);
		protected override void AfterChildren (OraJsonObjectAggFunction node, TContext ctx) => owner.AfterChildrenJsonObjectAggFunction(node, ctx);
		protected override void EnterNode      (OraJsonObjectAggFunction node, TContext ctx) => owner.EnterNodeJsonObjectAggFunction(node, ctx);
		protected override void ExitNode       (OraJsonObjectAggFunction node, TContext ctx) => owner.ExitNodeJsonObjectAggFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraJsonPrettyClause to the provider's JsonPrettyClause methods.
	/// </summary>
	private class JsonPrettyClauseDelegate : AstDelegate<OraJsonPrettyClause, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public JsonPrettyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraJsonPrettyClause node, TContext ctx)        => owner.VisitJsonPrettyClause(node, ctx);
		protected override void BeforeChildren(OraJsonPrettyClause node, TContext ctx) => owner.BeforeChildrenJsonPrettyClause(node, ctx);
		protected override void AfterChildren (OraJsonPrettyClause node, TContext ctx) => owner.AfterChildrenJsonPrettyClause(node, ctx);
		protected override void EnterNode      (OraJsonPrettyClause node, TContext ctx) => owner.EnterNodeJsonPrettyClause(node, ctx);
		protected override void ExitNode       (OraJsonPrettyClause node, TContext ctx) => owner.ExitNodeJsonPrettyClause(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraCastFunction to the provider's CastFunction methods. OraCastMultiset
	/// nodes go through the next delegate, not this one.
	/// </summary>
	private class CastFunctionDelegate : AstDelegate<OraCastFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public CastFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraCastFunction node, TContext ctx)        => owner.VisitCastFunction(node, ctx);
		protected override void BeforeChildren(OraCastFunction node, TContext ctx) => owner.BeforeChildrenCastFunction(node, ctx);
		protected override void AfterChildren (OraCastFunction node, TContext ctx) => owner.AfterChildrenCastFunction(node, ctx);
		protected override void EnterNode      (OraCastFunction node, TContext ctx) => owner.EnterNodeCastFunction(node, ctx);
		protected override void ExitNode       (OraCastFunction node, TContext ctx) => owner.ExitNodeCastFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraCastMultiset to the provider's CastMultiset methods, passing the
	/// node with its declared type.
	/// </summary>
	private class CastMultisetDelegate : AstDelegate<OraCastMultiset, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public CastMultisetDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraCastMultiset node, TContext ctx)        => owner.VisitCastMultiset(node, ctx);
		protected override void BeforeChildren(OraCastMultiset node, TContext ctx) => owner.BeforeChildrenCastMultiset(node, ctx);
		protected override void AfterChildren (OraCastMultiset node, TContext ctx) => owner.AfterChildrenCastMultiset(node, ctx);
		protected override void EnterNode      (OraCastMultiset node, TContext ctx) => owner.EnterNodeCastMultiset(node, ctx);
		protected override void ExitNode       (OraCastMultiset node, TContext ctx) => owner.ExitNodeCastMultiset(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraExtractAbbrRegionFieldKeyword to the provider's
	/// ExtractAbbrRegionFieldKeyword methods.
	/// </summary>
	private class ExtractAbbrRegionFieldKeywordDelegate : AstDelegate<OraExtractAbbrRegionFieldKeyword, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public ExtractAbbrRegionFieldKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraExtractAbbrRegionFieldKeyword node, TContext ctx)        => owner.VisitExtractAbbrRegionFieldKeyword(node, ctx);
		protected override void BeforeChildren(OraExtractAbbrRegionFieldKeyword node, TContext ctx) => owner.BeforeChildrenExtractAbbrRegionFieldKeyword(node, ctx);
		protected override void AfterChildren (OraExtractAbbrRegionFieldKeyword node, TContext ctx) => owner.AfterChildrenExtractAbbrRegionFieldKeyword(node, ctx);
		protected override void EnterNode      (OraExtractAbbrRegionFieldKeyword node, TContext ctx) => owner.EnterNodeExtractAbbrRegionFieldKeyword(node, ctx);
		protected override void ExitNode       (OraExtractAbbrRegionFieldKeyword node, TContext ctx) => owner.ExitNodeExtractAbbrRegionFieldKeyword(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraFirstOrLastFunction to the provider's FirstOrLastFunction methods.
	/// </summary>
	private class FirstOrLastFunctionDelegate : AstDelegate<OraFirstOrLastFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public FirstOrLastFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraFirstOrLastFunction node, TContext ctx)        => owner.VisitFirstOrLastFunction(node, ctx);
		protected override void BeforeChildren(OraFirstOrLastFunction node, TContext ctx) => owner.BeforeChildrenFirstOrLastFunction(node, ctx);
		protected override void AfterChildren (OraFirstOrLastFunction node, TContext ctx) => owner.AfterChildrenFirstOrLastFunction(node, ctx);
		protected override void EnterNode      (OraFirstOrLastFunction node, TContext ctx) => owner.EnterNodeFirstOrLastFunction(node, ctx);
		protected override void ExitNode       (OraFirstOrLastFunction node, TContext ctx) => owner.ExitNodeFirstOrLastFunction(node, ctx);
	}

	/// <summary>
	/// This delegate alone converts the node before forwarding it. Each hook casts the
	/// OraGeneralSetFunction to SqlGeneralSetFunction, the type the provider's GeneralSetFunction
	/// methods take. These nodes therefore reach the same owner handlers that accept that
	/// SqlGeneralSetFunction parameter.
	/// </summary>
	private class GeneralSetFunctionDelegate : AstDelegate<OraGeneralSetFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public GeneralSetFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		/// <summary>
		/// If the target methods' parameter type changes, every one of these casts must change with
		/// it. Otherwise the calls bind to different overloads or stop compiling.
		/// </summary>
		protected override void Visit      (OraGeneralSetFunction node, TContext ctx)        => owner.VisitGeneralSetFunction((SqlGeneralSetFunction)node, ctx);
		protected override void BeforeChildren(OraGeneralSetFunction node, TContext ctx) => owner.BeforeChildrenGeneralSetFunction((SqlGeneralSetFunction)node, ctx);
		protected override void AfterChildren (OraGeneralSetFunction node, TContext ctx) => owner.AfterChildrenGeneralSetFunction((SqlGeneralSetFunction)node, ctx);
		protected override void EnterNode      (OraGeneralSetFunction node, TContext ctx) => owner.EnterNodeGeneralSetFunction((SqlGeneralSetFunction)node, ctx);
		protected override void ExitNode       (OraGeneralSetFunction node, TContext ctx) => owner.ExitNodeGeneralSetFunction((SqlGeneralSetFunction)node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraKeepDenseRank to the provider's KeepDenseRank methods.
	/// </summary>
	private class KeepDenseRankDelegate : AstDelegate<OraKeepDenseRank, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public KeepDenseRankDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraKeepDenseRank node, TContext ctx)        => owner.VisitKeepDenseRank(node, ctx);
		protected override void BeforeChildren(OraKeepDenseRank node, TContext ctx) => owner.BeforeChildrenKeepDenseRank(node, ctx);
		protected override void AfterChildren (OraKeepDenseRank node, TContext ctx) => owner.AfterChildrenKeepDenseRank(node, ctx);
		protected override void EnterNode      (OraKeepDenseRank node, TContext ctx) => owner.EnterNodeKeepDenseRank(node, ctx);
		protected override void ExitNode       (OraKeepDenseRank node, TContext ctx) => owner.ExitNodeKeepDenseRank(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraOverAvWindowClause to the provider's OverAvWindowClause methods.
	/// </summary>
	private class OverAvWindowClauseDelegate : AstDelegate<OraOverAvWindowClause, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public OverAvWindowClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraOverAvWindowClause node, TContext ctx)        => owner.VisitOverAvWindowClause(node, ctx);
		protected override void BeforeChildren(OraOverAvWindowClause node, TContext ctx) => owner.BeforeChildrenOverAvWindowClause(node, ctx);
		protected override void AfterChildren (OraOverAvWindowClause node, TContext ctx) => owner.AfterChildrenOverAvWindowClause(node, ctx);
		protected override void EnterNode      (OraOverAvWindowClause node, TContext ctx) => owner.EnterNodeOverAvWindowClause(node, ctx);
		protected override void ExitNode       (OraOverAvWindowClause node, TContext ctx) => owner.ExitNodeOverAvWindowClause(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraRatioToReportFunction to the provider's RatioToReportFunction
	/// methods.
	/// </summary>
	private class RatioToReportFunctionDelegate : AstDelegate<OraRatioToReportFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public RatioToReportFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraRatioToReportFunction node, TContext ctx)        => owner.VisitRatioToReportFunction(node, ctx);
		protected override void BeforeChildren(OraRatioToReportFunction node, TContext ctx) => owner.BeforeChildrenRatioToReportFunction(node, ctx);
		protected override void AfterChildren (OraRatioToReportFunction node, TContext ctx) => owner.AfterChildrenRatioToReportFunction(node, ctx);
		protected override void EnterNode      (OraRatioToReportFunction node, TContext ctx) => owner.EnterNodeRatioToReportFunction(node, ctx);
		protected override void ExitNode       (OraRatioToReportFunction node, TContext ctx) => owner.ExitNodeRatioToReportFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraSysdateFunction to the provider's SysdateFunction methods. The
	/// pass-through is the same whether or not the node has children.
	/// </summary>
	private class SysdateFunctionDelegate : AstDelegate<OraSysdateFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public SysdateFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraSysdateFunction node, TContext ctx)        => owner.VisitSysdateFunction(node, ctx);
		protected override void BeforeChildren(OraSysdateFunction node, TContext ctx) => owner.BeforeChildrenSysdateFunction(node, ctx);
		protected override void AfterChildren (OraSysdateFunction node, TContext ctx) => owner.AfterChildrenSysdateFunction(node, ctx);
		protected override void EnterNode      (OraSysdateFunction node, TContext ctx) => owner.EnterNodeSysdateFunction(node, ctx);
		protected override void ExitNode       (OraSysdateFunction node, TContext ctx) => owner.ExitNodeSysdateFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraToDateFunction to the provider's ToDateFunction methods.
	/// </summary>
	private class ToDateFunctionDelegate : AstDelegate<OraToDateFunction, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public ToDateFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraToDateFunction node, TContext ctx)        => owner.VisitToDateFunction(node, ctx);
		protected override void BeforeChildren(OraToDateFunction node, TContext ctx) => owner.BeforeChildrenToDateFunction(node, ctx);
		protected override void AfterChildren (OraToDateFunction node, TContext ctx) => owner.AfterChildrenToDateFunction(node, ctx);
		protected override void EnterNode      (OraToDateFunction node, TContext ctx) => owner.EnterNodeToDateFunction(node, ctx);
		protected override void ExitNode       (OraToDateFunction node, TContext ctx) => owner.ExitNodeToDateFunction(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraToFunctionDefault to the provider's ToFunctionDefault methods.
	/// </summary>
	private class ToFunctionDefaultDelegate : AstDelegate<OraToFunctionDefault, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public ToFunctionDefaultDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraToFunctionDefault node, TContext ctx)        => owner.VisitToFunctionDefault(node, ctx);
		protected override void BeforeChildren(OraToFunctionDefault node, TContext ctx) => owner.BeforeChildrenToFunctionDefault(node, ctx);
		protected override void AfterChildren (OraToFunctionDefault node, TContext ctx) => owner.AfterChildrenToFunctionDefault(node, ctx);
		protected override void EnterNode      (OraToFunctionDefault node, TContext ctx) => owner.EnterNodeToFunctionDefault(node, ctx);
		protected override void ExitNode       (OraToFunctionDefault node, TContext ctx) => owner.ExitNodeToFunctionDefault(node, ctx);
	}

	/// <summary>
	/// Relays the hooks for OraToFunctionFormatNLSParam to the provider's ToFunctionFormatNLSParam
	/// methods. The NLSParam part of the name is kept unchanged in every target method.
	/// </summary>
	private class ToFunctionFormatNLSParamDelegate : AstDelegate<OraToFunctionFormatNLSParam, TContext>
	{
		readonly OraDelegateProvider<TContext> owner;
		public ToFunctionFormatNLSParamDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraToFunctionFormatNLSParam node, TContext ctx)        => owner.VisitToFunctionFormatNLSParam(node, ctx);
		protected override void BeforeChildren(OraToFunctionFormatNLSParam node, TContext ctx) => owner.BeforeChildrenToFunctionFormatNLSParam(node, ctx);
		protected override void AfterChildren (OraToFunctionFormatNLSParam node, TContext ctx) => owner.AfterChildrenToFunctionFormatNLSParam(node, ctx);
		protected override void EnterNode      (OraToFunctionFormatNLSParam node, TContext ctx) => owner.EnterNodeToFunctionFormatNLSParam(node, ctx);
		protected override void ExitNode       (OraToFunctionFormatNLSParam node, TContext ctx) => owner.ExitNodeToFunctionFormatNLSParam(node, ctx);
	}

	private partial class ToNumberFunctionDelegate : AstDelegate<OraToNumberFunction, TContext>
	{
		/// <summary>
		/// For OraToNumberFunction, this declaration forwards Visit, BeforeChildren, AfterChildren
		/// and EnterNode to the provider's ToNumberFunction methods through this owner reference.
		/// </summary>
		readonly OraDelegateProvider<TContext> owner;
		/// <summary>
		/// The owner is stored before any hook can run, since base(request) completes and then the
		/// expression body assigns the field.
		/// </summary>
		public ToNumberFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
		protected override void Visit      (OraToNumberFunction node, TContext ctx)        => owner.VisitToNumberFunction(node, ctx);
		protected override void BeforeChildren(OraToNumberFunction node, TContext ctx) => owner.BeforeChildrenToNumberFunction(node, ctx);
		protected override void AfterChildren (OraToNumberFunction node, TContext ctx) => owner.AfterChildrenToNumberFunction(node, ctx);
		protected override void EnterNode      (OraToNumberFunction node, TContext ctx) => owner.EnterNodeToNumberFunction(node, ctx);
	}
}
