/*
 * Routes the visitor's hook calls for many node types of a script syntax tree back to the
 * enclosing TdsDelegateProvider. Each nested class derives from AstDelegate for exactly one node
 * type and overrides its hooks, passing the same node and context to a provider method named after
 * the hook and the node type. Apart from a readonly owner reference, the delegates hold no state,
 * so anything shared during a walk lives in the owner or in the TContext value. The VisitorRequest
 * given to each constructor goes straight to the AstDelegate base. Warnings stay disabled from
 * here to the matching restore at the end.
 */
#pragma warning disable
namespace Miberia.T12Data.Script.Ast {
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode;
	using Miberia.T12Data.Sql.Ast;
	using SnowFlake.Common.Script.Ast;

  public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>  {

  	private partial class CommonImportLayoutNameDelegate : AstDelegate<TdsCommonImportLayoutName, TContext>
  	{
    /// <summary>
    /// ExitNode passes the typed node and ctx unchanged to ExitNodeCommonImportLayoutName on the
    /// owning provider. Its return type is void, so nothing comes back to the caller except through
    /// ctx or the owner's own state.
    /// </summary>
    protected override void ExitNode(TdsCommonImportLayoutName node, TContext ctx) => owner.ExitNodeCommonImportLayoutName(node, ctx);
  	}

  	/// <summary>
  	/// Overrides five hooks for TdsCommonLogOff and sends each to the owner method named by the
  	/// hook plus CommonLogOff, for example BeforeChildren to BeforeChildrenCommonLogOff. The
  	/// classes below repeat this shape for other node types, so renaming an owner method means
  	/// changing the delegate that calls it.
  	/// </summary>
  	private class CommonLogOffDelegate : AstDelegate<TdsCommonLogOff, TContext>
  	{
		/// <summary>
		/// The provider that receives every forwarded call. Because it is readonly, it is bound
		/// once in the constructor and cannot be swapped during a walk. Each hook dereferences it,
		/// so it must be non-null before any hook runs.
		/// </summary>
		private readonly TdsDelegateProvider<TContext> owner;

		/// <summary>
		/// The request goes to the AstDelegate base first, and owner is assigned only after that
		/// base constructor returns. Owner is therefore still null for anything the base
		/// constructor itself runs.
		/// </summary>
		public CommonLogOffDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    /// <summary>
    /// Each hook passes node and ctx through untouched and returns nothing, so any result has to be
    /// recorded in ctx or in the owner. Nothing here catches exceptions, so one thrown by an owner
    /// method propagates out of the hook.
    /// </summary>
    protected override void Visit(TdsCommonLogOff node, TContext ctx) => owner.VisitCommonLogOff(node, ctx);
    protected override void BeforeChildren(TdsCommonLogOff node, TContext ctx) => owner.BeforeChildrenCommonLogOff(node, ctx);
    protected override void AfterChildren(TdsCommonLogOff node, TContext ctx) => owner.AfterChildrenCommonLogOff(node, ctx);
    protected override void EnterNode(TdsCommonLogOff node, TContext ctx) => owner.EnterNodeCommonLogOff(node, ctx);
    protected override void ExitNode(TdsCommonLogOff node, TContext ctx) => owner.ExitNodeCommonLogOff(node, ctx);
  	}

  	/// <summary>
  	/// Uses the same routing for TdsCommonLogOn, ending in the owner methods with the CommonLogOn
  	/// suffix. The delegate never inspects the node, so how this node is handled depends wholly on
  	/// those methods.
  	/// </summary>
  	private class CommonLogOnDelegate : AstDelegate<TdsCommonLogOn, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		/// <summary>
		/// Binds this delegate to one provider for its lifetime. Passing a different provider gives
		/// a second, independent delegate rather than changing this one.
		/// </summary>
		public CommonLogOnDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonLogOn node, TContext ctx) => owner.VisitCommonLogOn(node, ctx);
    protected override void BeforeChildren(TdsCommonLogOn node, TContext ctx) => owner.BeforeChildrenCommonLogOn(node, ctx);
    protected override void AfterChildren(TdsCommonLogOn node, TContext ctx) => owner.AfterChildrenCommonLogOn(node, ctx);
    protected override void EnterNode(TdsCommonLogOn node, TContext ctx) => owner.EnterNodeCommonLogOn(node, ctx);
    protected override void ExitNode(TdsCommonLogOn node, TContext ctx) => owner.ExitNodeCommonLogOn(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonLogTable. The AstDelegate type argument fixes the node type, so
  	/// each override already receives a TdsCommonLogTable and needs no cast before calling the
  	/// owner.
  	/// </summary>
  	private class CommonLogTableDelegate : AstDelegate<TdsCommonLogTable, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonLogTableDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonLogTable node, TContext ctx) => owner.VisitCommonLogTable(node, ctx);
    protected override void BeforeChildren(TdsCommonLogTable node, TContext ctx) => owner.BeforeChildrenCommonLogTable(node, ctx);
    protected override void AfterChildren(TdsCommonLogTable node, TContext ctx) => owner.AfterChildrenCommonLogTable(node, ctx);
    protected override void EnterNode(TdsCommonLogTable node, TContext ctx) => owner.EnterNodeCommonLogTable(node, ctx);
    protected override void ExitNode(TdsCommonLogTable node, TContext ctx) => owner.ExitNodeCommonLogTable(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonMacrocharset to the owner methods ending in CommonMacrocharset.
  	/// The provider arrives as a constructor parameter rather than from a shared instance, so two
  	/// providers can each hold their own delegates.
  	/// </summary>
  	private class CommonMacrocharsetDelegate : AstDelegate<TdsCommonMacrocharset, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonMacrocharsetDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonMacrocharset node, TContext ctx) => owner.VisitCommonMacrocharset(node, ctx);
    protected override void BeforeChildren(TdsCommonMacrocharset node, TContext ctx) => owner.BeforeChildrenCommonMacrocharset(node, ctx);
    protected override void AfterChildren(TdsCommonMacrocharset node, TContext ctx) => owner.AfterChildrenCommonMacrocharset(node, ctx);
    protected override void EnterNode(TdsCommonMacrocharset node, TContext ctx) => owner.EnterNodeCommonMacrocharset(node, ctx);
    protected override void ExitNode(TdsCommonMacrocharset node, TContext ctx) => owner.ExitNodeCommonMacrocharset(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonQuoteNo. The class is nested in the generic provider, so
  	/// TContext here is the provider's own type argument, and ctx matches the owner method
  	/// signatures without conversion.
  	/// </summary>
  	private class CommonQuoteNoDelegate : AstDelegate<TdsCommonQuoteNo, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonQuoteNoDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonQuoteNo node, TContext ctx) => owner.VisitCommonQuoteNo(node, ctx);
    protected override void BeforeChildren(TdsCommonQuoteNo node, TContext ctx) => owner.BeforeChildrenCommonQuoteNo(node, ctx);
    protected override void AfterChildren(TdsCommonQuoteNo node, TContext ctx) => owner.AfterChildrenCommonQuoteNo(node, ctx);
    protected override void EnterNode(TdsCommonQuoteNo node, TContext ctx) => owner.EnterNodeCommonQuoteNo(node, ctx);
    protected override void ExitNode(TdsCommonQuoteNo node, TContext ctx) => owner.ExitNodeCommonQuoteNo(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonQuoteOptionalYes. A nested class may call the containing type's
  	/// private and protected members, so the owner methods ending in CommonQuoteOptionalYes need
  	/// not be public for these calls to compile.
  	/// </summary>
  	private class CommonQuoteOptionalYesDelegate : AstDelegate<TdsCommonQuoteOptionalYes, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonQuoteOptionalYesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonQuoteOptionalYes node, TContext ctx) => owner.VisitCommonQuoteOptionalYes(node, ctx);
    protected override void BeforeChildren(TdsCommonQuoteOptionalYes node, TContext ctx) => owner.BeforeChildrenCommonQuoteOptionalYes(node, ctx);
    protected override void AfterChildren(TdsCommonQuoteOptionalYes node, TContext ctx) => owner.AfterChildrenCommonQuoteOptionalYes(node, ctx);
    protected override void EnterNode(TdsCommonQuoteOptionalYes node, TContext ctx) => owner.EnterNodeCommonQuoteOptionalYes(node, ctx);
    protected override void ExitNode(TdsCommonQuoteOptionalYes node, TContext ctx) => owner.ExitNodeCommonQuoteOptionalYes(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonSleep. The class is private to TdsDelegateProvider, so only code
  	/// inside that type can construct it and hand it a VisitorRequest.
  	/// </summary>
  	private class CommonSleepDelegate : AstDelegate<TdsCommonSleep, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonSleepDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonSleep node, TContext ctx) => owner.VisitCommonSleep(node, ctx);
    protected override void BeforeChildren(TdsCommonSleep node, TContext ctx) => owner.BeforeChildrenCommonSleep(node, ctx);
    protected override void AfterChildren(TdsCommonSleep node, TContext ctx) => owner.AfterChildrenCommonSleep(node, ctx);
    protected override void EnterNode(TdsCommonSleep node, TContext ctx) => owner.EnterNodeCommonSleep(node, ctx);
    protected override void ExitNode(TdsCommonSleep node, TContext ctx) => owner.ExitNodeCommonSleep(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonTenacity. One instance holds exactly one owner, so each provider
  	/// needs its own TdsCommonTenacity delegate instead of sharing one.
  	/// </summary>
  	private class CommonTenacityDelegate : AstDelegate<TdsCommonTenacity, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonTenacityDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonTenacity node, TContext ctx) => owner.VisitCommonTenacity(node, ctx);
    protected override void BeforeChildren(TdsCommonTenacity node, TContext ctx) => owner.BeforeChildrenCommonTenacity(node, ctx);
    protected override void AfterChildren(TdsCommonTenacity node, TContext ctx) => owner.AfterChildrenCommonTenacity(node, ctx);
    protected override void EnterNode(TdsCommonTenacity node, TContext ctx) => owner.EnterNodeCommonTenacity(node, ctx);
    protected override void ExitNode(TdsCommonTenacity node, TContext ctx) => owner.ExitNodeCommonTenacity(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsCommonTrimLeadingTrailingBoth to the owner methods with that suffix.
  	/// The hook bodies are single expressions, so per-node work belongs in the owner method or
  	/// requires turning a body into a block.
  	/// </summary>
  	private class CommonTrimLeadingTrailingBothDelegate : AstDelegate<TdsCommonTrimLeadingTrailingBoth, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonTrimLeadingTrailingBothDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonTrimLeadingTrailingBoth node, TContext ctx) => owner.VisitCommonTrimLeadingTrailingBoth(node, ctx);
    protected override void BeforeChildren(TdsCommonTrimLeadingTrailingBoth node, TContext ctx) => owner.BeforeChildrenCommonTrimLeadingTrailingBoth(node, ctx);
    protected override void AfterChildren(TdsCommonTrimLeadingTrailingBoth node, TContext ctx) => owner.AfterChildrenCommonTrimLeadingTrailingBoth(node, ctx);
    protected override void EnterNode(TdsCommonTrimLeadingTrailingBoth node, TContext ctx) => owner.EnterNodeCommonTrimLeadingTrailingBoth(node, ctx);
    protected override void ExitNode(TdsCommonTrimLeadingTrailingBoth node, TContext ctx) => owner.ExitNodeCommonTrimLeadingTrailingBoth(node, ctx);
  	}

  	/// <summary>
  	/// Kept separate from the class above because each AstDelegate subclass is bound to a single
  	/// node type. TdsCommonTrimNone therefore has its own subclass and its own set of five owner
  	/// methods.
  	/// </summary>
  	private class CommonTrimNoneDelegate : AstDelegate<TdsCommonTrimNone, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public CommonTrimNoneDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsCommonTrimNone node, TContext ctx) => owner.VisitCommonTrimNone(node, ctx);
    protected override void BeforeChildren(TdsCommonTrimNone node, TContext ctx) => owner.BeforeChildrenCommonTrimNone(node, ctx);
    protected override void AfterChildren(TdsCommonTrimNone node, TContext ctx) => owner.AfterChildrenCommonTrimNone(node, ctx);
    protected override void EnterNode(TdsCommonTrimNone node, TContext ctx) => owner.EnterNodeCommonTrimNone(node, ctx);
    protected override void ExitNode(TdsCommonTrimNone node, TContext ctx) => owner.ExitNodeCommonTrimNone(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsContinueIf to the owner methods ending in ContinueIf. There is no
  	/// guard on node or ctx, so a null node reaches the owner method unchanged.
  	/// </summary>
  	private class ContinueIfDelegate : AstDelegate<TdsContinueIf, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ContinueIfDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsContinueIf node, TContext ctx) => owner.VisitContinueIf(node, ctx);
    protected override void BeforeChildren(TdsContinueIf node, TContext ctx) => owner.BeforeChildrenContinueIf(node, ctx);
    protected override void AfterChildren(TdsContinueIf node, TContext ctx) => owner.AfterChildrenContinueIf(node, ctx);
    protected override void EnterNode(TdsContinueIf node, TContext ctx) => owner.EnterNodeContinueIf(node, ctx);
    protected override void ExitNode(TdsContinueIf node, TContext ctx) => owner.ExitNodeContinueIf(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsContinueIfOrIndicators. Its owner methods carry the full
  	/// ContinueIfOrIndicators suffix, distinct from the ContinueIf ones above, so this class never
  	/// routes the two node types to the same handler.
  	/// </summary>
  	private class ContinueIfOrIndicatorsDelegate : AstDelegate<TdsContinueIfOrIndicators, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ContinueIfOrIndicatorsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsContinueIfOrIndicators node, TContext ctx) => owner.VisitContinueIfOrIndicators(node, ctx);
    protected override void BeforeChildren(TdsContinueIfOrIndicators node, TContext ctx) => owner.BeforeChildrenContinueIfOrIndicators(node, ctx);
    protected override void AfterChildren(TdsContinueIfOrIndicators node, TContext ctx) => owner.AfterChildrenContinueIfOrIndicators(node, ctx);
    protected override void EnterNode(TdsContinueIfOrIndicators node, TContext ctx) => owner.EnterNodeContinueIfOrIndicators(node, ctx);
    protected override void ExitNode(TdsContinueIfOrIndicators node, TContext ctx) => owner.ExitNodeContinueIfOrIndicators(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsDmlDuplicate. Each override targets the owner method with the same
  	/// hook prefix, keeping the mapping from hook to method one to one.
  	/// </summary>
  	private class DmlDuplicateDelegate : AstDelegate<TdsDmlDuplicate, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public DmlDuplicateDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsDmlDuplicate node, TContext ctx) => owner.VisitDmlDuplicate(node, ctx);
    protected override void BeforeChildren(TdsDmlDuplicate node, TContext ctx) => owner.BeforeChildrenDmlDuplicate(node, ctx);
    protected override void AfterChildren(TdsDmlDuplicate node, TContext ctx) => owner.AfterChildrenDmlDuplicate(node, ctx);
    protected override void EnterNode(TdsDmlDuplicate node, TContext ctx) => owner.EnterNodeDmlDuplicate(node, ctx);
    protected override void ExitNode(TdsDmlDuplicate node, TContext ctx) => owner.ExitNodeDmlDuplicate(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsFieldDrop. Adding a sixth owner method for this node type would have
  	/// no effect until a matching override is added here.
  	/// </summary>
  	private class FieldDropDelegate : AstDelegate<TdsFieldDrop, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public FieldDropDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsFieldDrop node, TContext ctx) => owner.VisitFieldDrop(node, ctx);
    protected override void BeforeChildren(TdsFieldDrop node, TContext ctx) => owner.BeforeChildrenFieldDrop(node, ctx);
    protected override void AfterChildren(TdsFieldDrop node, TContext ctx) => owner.AfterChildrenFieldDrop(node, ctx);
    protected override void EnterNode(TdsFieldDrop node, TContext ctx) => owner.EnterNodeFieldDrop(node, ctx);
    protected override void ExitNode(TdsFieldDrop node, TContext ctx) => owner.ExitNodeFieldDrop(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsUsingPipeParameter to the owner methods ending in UsingPipeParameter.
  	/// The constructor does no validation, so a wrong owner shows up only when the first hook
  	/// fires.
  	/// </summary>
  	private class UsingPipeParameterDelegate : AstDelegate<TdsUsingPipeParameter, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public UsingPipeParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsUsingPipeParameter node, TContext ctx) => owner.VisitUsingPipeParameter(node, ctx);
    protected override void BeforeChildren(TdsUsingPipeParameter node, TContext ctx) => owner.BeforeChildrenUsingPipeParameter(node, ctx);
    protected override void AfterChildren(TdsUsingPipeParameter node, TContext ctx) => owner.AfterChildrenUsingPipeParameter(node, ctx);
    protected override void EnterNode(TdsUsingPipeParameter node, TContext ctx) => owner.EnterNodeUsingPipeParameter(node, ctx);
    protected override void ExitNode(TdsUsingPipeParameter node, TContext ctx) => owner.ExitNodeUsingPipeParameter(node, ctx);
  	}

  	/// <summary>
  	/// This is the first of five delegates whose node types end in StatusCode: ActivityCount,
  	/// ErrorCode, ErrorLevel, SystemReturn and Warning. Each still maps to its own owner methods,
  	/// so handling shared by all five must be reached from each owner method separately.
  	/// </summary>
  	private class ActivityCountStatusCodeDelegate : AstDelegate<TdsActivityCountStatusCode, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ActivityCountStatusCodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsActivityCountStatusCode node, TContext ctx) => owner.VisitActivityCountStatusCode(node, ctx);
    protected override void BeforeChildren(TdsActivityCountStatusCode node, TContext ctx) => owner.BeforeChildrenActivityCountStatusCode(node, ctx);
    protected override void AfterChildren(TdsActivityCountStatusCode node, TContext ctx) => owner.AfterChildrenActivityCountStatusCode(node, ctx);
    protected override void EnterNode(TdsActivityCountStatusCode node, TContext ctx) => owner.EnterNodeActivityCountStatusCode(node, ctx);
    protected override void ExitNode(TdsActivityCountStatusCode node, TContext ctx) => owner.ExitNodeActivityCountStatusCode(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsErrorCodeStatusCode to the owner methods such as
  	/// VisitErrorCodeStatusCode. It shares no instance or field with the sibling StatusCode
  	/// delegates.
  	/// </summary>
  	private class ErrorCodeStatusCodeDelegate : AstDelegate<TdsErrorCodeStatusCode, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ErrorCodeStatusCodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsErrorCodeStatusCode node, TContext ctx) => owner.VisitErrorCodeStatusCode(node, ctx);
    protected override void BeforeChildren(TdsErrorCodeStatusCode node, TContext ctx) => owner.BeforeChildrenErrorCodeStatusCode(node, ctx);
    protected override void AfterChildren(TdsErrorCodeStatusCode node, TContext ctx) => owner.AfterChildrenErrorCodeStatusCode(node, ctx);
    protected override void EnterNode(TdsErrorCodeStatusCode node, TContext ctx) => owner.EnterNodeErrorCodeStatusCode(node, ctx);
    protected override void ExitNode(TdsErrorCodeStatusCode node, TContext ctx) => owner.ExitNodeErrorCodeStatusCode(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsErrorLevelStatusCode. Like the others, it keeps only the owner
  	/// reference, so creating several instances for one provider is harmless apart from their own
  	/// allocation.
  	/// </summary>
  	private class ErrorLevelStatusCodeDelegate : AstDelegate<TdsErrorLevelStatusCode, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ErrorLevelStatusCodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsErrorLevelStatusCode node, TContext ctx) => owner.VisitErrorLevelStatusCode(node, ctx);
    protected override void BeforeChildren(TdsErrorLevelStatusCode node, TContext ctx) => owner.BeforeChildrenErrorLevelStatusCode(node, ctx);
    protected override void AfterChildren(TdsErrorLevelStatusCode node, TContext ctx) => owner.AfterChildrenErrorLevelStatusCode(node, ctx);
    protected override void EnterNode(TdsErrorLevelStatusCode node, TContext ctx) => owner.EnterNodeErrorLevelStatusCode(node, ctx);
    protected override void ExitNode(TdsErrorLevelStatusCode node, TContext ctx) => owner.ExitNodeErrorLevelStatusCode(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsSystemReturnStatusCode. Any state shared with the other status-code
  	/// nodes has to travel in ctx or live on the owner.
  	/// </summary>
  	private class SystemReturnStatusCodeDelegate : AstDelegate<TdsSystemReturnStatusCode, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public SystemReturnStatusCodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsSystemReturnStatusCode node, TContext ctx) => owner.VisitSystemReturnStatusCode(node, ctx);
    protected override void BeforeChildren(TdsSystemReturnStatusCode node, TContext ctx) => owner.BeforeChildrenSystemReturnStatusCode(node, ctx);
    protected override void AfterChildren(TdsSystemReturnStatusCode node, TContext ctx) => owner.AfterChildrenSystemReturnStatusCode(node, ctx);
    protected override void EnterNode(TdsSystemReturnStatusCode node, TContext ctx) => owner.EnterNodeSystemReturnStatusCode(node, ctx);
    protected override void ExitNode(TdsSystemReturnStatusCode node, TContext ctx) => owner.ExitNodeSystemReturnStatusCode(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsWarningStatusCode, the last of the five StatusCode delegates, to the
  	/// owner methods ending in WarningStatusCode.
  	/// </summary>
  	private class WarningStatusCodeDelegate : AstDelegate<TdsWarningStatusCode, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public WarningStatusCodeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsWarningStatusCode node, TContext ctx) => owner.VisitWarningStatusCode(node, ctx);
    protected override void BeforeChildren(TdsWarningStatusCode node, TContext ctx) => owner.BeforeChildrenWarningStatusCode(node, ctx);
    protected override void AfterChildren(TdsWarningStatusCode node, TContext ctx) => owner.AfterChildrenWarningStatusCode(node, ctx);
    protected override void EnterNode(TdsWarningStatusCode node, TContext ctx) => owner.EnterNodeWarningStatusCode(node, ctx);
    protected override void ExitNode(TdsWarningStatusCode node, TContext ctx) => owner.ExitNodeWarningStatusCode(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsBinaryOperation. This delegate adds no logic before or after its child
  	/// nodes; whatever BeforeChildren and AfterChildren do is entirely up to the owner methods.
  	/// </summary>
  	private class BinaryOperationDelegate : AstDelegate<TdsBinaryOperation, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public BinaryOperationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsBinaryOperation node, TContext ctx) => owner.VisitBinaryOperation(node, ctx);
    protected override void BeforeChildren(TdsBinaryOperation node, TContext ctx) => owner.BeforeChildrenBinaryOperation(node, ctx);
    protected override void AfterChildren(TdsBinaryOperation node, TContext ctx) => owner.AfterChildrenBinaryOperation(node, ctx);
    protected override void EnterNode(TdsBinaryOperation node, TContext ctx) => owner.EnterNodeBinaryOperation(node, ctx);
    protected override void ExitNode(TdsBinaryOperation node, TContext ctx) => owner.ExitNodeBinaryOperation(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsExpressionValues to the owner methods ending in ExpressionValues, with
  	/// node and ctx passed by the same parameter order as every other delegate.
  	/// </summary>
  	private class ExpressionValuesDelegate : AstDelegate<TdsExpressionValues, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ExpressionValuesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsExpressionValues node, TContext ctx) => owner.VisitExpressionValues(node, ctx);
    protected override void BeforeChildren(TdsExpressionValues node, TContext ctx) => owner.BeforeChildrenExpressionValues(node, ctx);
    protected override void AfterChildren(TdsExpressionValues node, TContext ctx) => owner.AfterChildrenExpressionValues(node, ctx);
    protected override void EnterNode(TdsExpressionValues node, TContext ctx) => owner.EnterNodeExpressionValues(node, ctx);
    protected override void ExitNode(TdsExpressionValues node, TContext ctx) => owner.ExitNodeExpressionValues(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsLiteralExpr. This delegate does not read the node's value, so the
  	/// owner methods are where a literal's content is examined.
  	/// </summary>
  	private class LiteralExprDelegate : AstDelegate<TdsLiteralExpr, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public LiteralExprDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsLiteralExpr node, TContext ctx) => owner.VisitLiteralExpr(node, ctx);
    protected override void BeforeChildren(TdsLiteralExpr node, TContext ctx) => owner.BeforeChildrenLiteralExpr(node, ctx);
    protected override void AfterChildren(TdsLiteralExpr node, TContext ctx) => owner.AfterChildrenLiteralExpr(node, ctx);
    protected override void EnterNode(TdsLiteralExpr node, TContext ctx) => owner.EnterNodeLiteralExpr(node, ctx);
    protected override void ExitNode(TdsLiteralExpr node, TContext ctx) => owner.ExitNodeLiteralExpr(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsLogicalOperation. Its parts are separate TdsLogicalOperationPart
  	/// nodes, handled by the delegate below.
  	/// </summary>
  	private class LogicalOperationDelegate : AstDelegate<TdsLogicalOperation, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public LogicalOperationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsLogicalOperation node, TContext ctx) => owner.VisitLogicalOperation(node, ctx);
    protected override void BeforeChildren(TdsLogicalOperation node, TContext ctx) => owner.BeforeChildrenLogicalOperation(node, ctx);
    protected override void AfterChildren(TdsLogicalOperation node, TContext ctx) => owner.AfterChildrenLogicalOperation(node, ctx);
    protected override void EnterNode(TdsLogicalOperation node, TContext ctx) => owner.EnterNodeLogicalOperation(node, ctx);
    protected override void ExitNode(TdsLogicalOperation node, TContext ctx) => owner.ExitNodeLogicalOperation(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsLogicalOperationPart to owner methods distinct from those for
  	/// TdsLogicalOperation. Logic common to both must be reached from both sets of owner methods.
  	/// </summary>
  	private class LogicalOperationPartDelegate : AstDelegate<TdsLogicalOperationPart, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public LogicalOperationPartDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsLogicalOperationPart node, TContext ctx) => owner.VisitLogicalOperationPart(node, ctx);
    protected override void BeforeChildren(TdsLogicalOperationPart node, TContext ctx) => owner.BeforeChildrenLogicalOperationPart(node, ctx);
    protected override void AfterChildren(TdsLogicalOperationPart node, TContext ctx) => owner.AfterChildrenLogicalOperationPart(node, ctx);
    protected override void EnterNode(TdsLogicalOperationPart node, TContext ctx) => owner.EnterNodeLogicalOperationPart(node, ctx);
    protected override void ExitNode(TdsLogicalOperationPart node, TContext ctx) => owner.ExitNodeLogicalOperationPart(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsParentizedOperation to the owner methods ending in
  	/// ParentizedOperation, spelled exactly as the node type is.
  	/// </summary>
  	private class ParentizedOperationDelegate : AstDelegate<TdsParentizedOperation, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public ParentizedOperationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsParentizedOperation node, TContext ctx) => owner.VisitParentizedOperation(node, ctx);
    protected override void BeforeChildren(TdsParentizedOperation node, TContext ctx) => owner.BeforeChildrenParentizedOperation(node, ctx);
    protected override void AfterChildren(TdsParentizedOperation node, TContext ctx) => owner.AfterChildrenParentizedOperation(node, ctx);
    protected override void EnterNode(TdsParentizedOperation node, TContext ctx) => owner.EnterNodeParentizedOperation(node, ctx);
    protected override void ExitNode(TdsParentizedOperation node, TContext ctx) => owner.ExitNodeParentizedOperation(node, ctx);
  	}

  	/// <summary>
  	/// Forwards hooks for TdsSingleAccess. Like every delegate here, it forwards without
  	/// transformation, so ctx in the owner method is the same ctx passed in.
  	/// </summary>
  	private class SingleAccessDelegate : AstDelegate<TdsSingleAccess, TContext>
  	{
		private readonly TdsDelegateProvider<TContext> owner;

		public SingleAccessDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

    protected override void Visit(TdsSingleAccess node, TContext ctx) => owner.VisitSingleAccess(node, ctx);
    protected override void BeforeChildren(TdsSingleAccess node, TContext ctx) => owner.BeforeChildrenSingleAccess(node, ctx);
    protected override void AfterChildren(TdsSingleAccess node, TContext ctx) => owner.AfterChildrenSingleAccess(node, ctx);
    protected override void EnterNode(TdsSingleAccess node, TContext ctx) => owner.EnterNodeSingleAccess(node, ctx);
    protected override void ExitNode(TdsSingleAccess node, TContext ctx) => owner.ExitNodeSingleAccess(node, ctx);
  	}

  	private partial class FEExportFormatOptionDelegate : AstDelegate<TdsFEExportFormatOption, TContext>
  	{
		/// <summary>
		/// The provider this delegate reports to. Being readonly, it can only be assigned by a
		/// constructor or initializer of FEExportFormatOptionDelegate, and it keeps that value for
		/// the delegate's lifetime.
		/// </summary>
		private readonly TdsDelegateProvider<TContext> owner;
  	}

  } // class TdsDelegateProvider
} // namespace
#pragma warning restore
