namespace Miberia.Transact.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// Provides specification for .
	/// </summary>
	public abstract partial class TSqlDelegateProvider<TContext>: SqlDelegateProvider<TContext>
	{

		

		/// <summary>
		/// Trigger for reference node CreateTypeFromBody.
		///
		/// Type hierarchy: SqlCreateTypeBaseBody -> CreateTypeFromBody
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 244, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCreateTypeFromBody(TSqlCreateTypeFromBody node, TContext ctx)
		{
			// Forwarding to the body-level hook lets one override of VisitCreateTypeBaseBody
			// handle this node as well. An override here that does not call base skips that
			// general handler for this node type only.
			this.VisitCreateTypeBaseBody(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateTypeFromBody.
		///
		/// Type hierarchy: SqlCreateTypeBaseBody -> CreateTypeFromBody
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 244, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTypeFromBody(TSqlCreateTypeFromBody node, TContext ctx)
		{
			// Without this call, before-children logic written once for CreateTypeBaseBody would
			// not run for this node.
			this.BeforeChildrenCreateTypeBaseBody(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateTypeFromBody.
		///
		/// Type hierarchy: SqlCreateTypeBaseBody -> CreateTypeFromBody
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 244, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTypeFromBody(TSqlCreateTypeFromBody node, TContext ctx)
		{
			// Keeps after-children handling shared with CreateTypeBaseBody. This compiles only
			// because TSqlCreateTypeFromBody converts to the parameter type of the general hook.
			this.AfterChildrenCreateTypeBaseBody(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateTypeFromBody.
		///
		/// Type hierarchy: SqlCreateTypeBaseBody -> CreateTypeFromBody
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 244, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTypeFromBody(TSqlCreateTypeFromBody node, TContext ctx)
		{
			// The enter chain climbs one level per call, so an override at any level sees every
			// more specific node unless a lower override cuts the chain.
			this.EnterNodeCreateTypeBaseBody(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateTypeFromBody.
		///
		/// Type hierarchy: SqlCreateTypeBaseBody -> CreateTypeFromBody
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 244, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTypeFromBody(TSqlCreateTypeFromBody node, TContext ctx)
		{
			// Exit mirrors Enter. If an override drops the base call here but keeps it in Enter,
			// the general handler sees an enter with no matching exit.
			this.ExitNodeCreateTypeBaseBody(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node AllowEncryptedValue.
		///
		/// Type hierarchy: AllowEncryptedValue -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 245, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAllowEncryptedValue(TSqlAllowEncryptedValue node, TContext ctx)
		{
			// Option nodes go to LimitedOptionsList rather than straight to Compound, so handlers
			// shared by limited options run first. Any further climb to Compound happens inside
			// that hook.
			this.VisitLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node AllowEncryptedValue.
		///
		/// Type hierarchy: AllowEncryptedValue -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 245, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllowEncryptedValue(TSqlAllowEncryptedValue node, TContext ctx)
		{
			// An override that wants the shared behaviour as well as its own must call base; where
			// it calls base decides whether the shared code runs before or after its own.
			this.BeforeChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node AllowEncryptedValue.
		///
		/// Type hierarchy: AllowEncryptedValue -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 245, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllowEncryptedValue(TSqlAllowEncryptedValue node, TContext ctx)
		{
			// Shares after-children handling with every other LimitedOptionsList option in this
			// class.
			this.AfterChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node AllowEncryptedValue.
		///
		/// Type hierarchy: AllowEncryptedValue -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 245, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllowEncryptedValue(TSqlAllowEncryptedValue node, TContext ctx)
		{
			// Entering this option counts as entering a LimitedOptionsList, the same path
			// DefaultLanguage and DefaultSchemaName use.
			this.EnterNodeLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node AllowEncryptedValue.
		///
		/// Type hierarchy: AllowEncryptedValue -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 245, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllowEncryptedValue(TSqlAllowEncryptedValue node, TContext ctx)
		{
			// Keep this in step with Enter so paired state kept at the LimitedOptionsList level
			// stays balanced.
			this.ExitNodeLimitedOptionsList(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CreateUser.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateUser
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 246, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCreateUser(TSqlCreateUser node, TContext ctx)
		{
			// CREATE USER is handled as generic data definition unless this hook is overridden, so
			// a handler for all DDL statements also sees it.
			this.VisitDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateUser.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateUser
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 246, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateUser(TSqlCreateUser node, TContext ctx)
		{
			// Dropping this call hides CREATE USER from before-children handlers written for data
			// definition statements.
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateUser.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateUser
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 246, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateUser(TSqlCreateUser node, TContext ctx)
		{
			// The general DDL after-children hook runs for CREATE USER through this single
			// forwarding call.
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateUser.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateUser
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 246, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateUser(TSqlCreateUser node, TContext ctx)
		{
			// Enter for CREATE USER reaches the shared DataDefinitionLanguage enter hook, which
			// CreateXmlSchemaCollection also reaches.
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateUser.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateUser
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 246, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateUser(TSqlCreateUser node, TContext ctx)
		{
			// Exit must keep forwarding if Enter does, or DDL-level bookkeeping stays open for
			// this statement.
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node DefaultLanguage.
		///
		/// Type hierarchy: DefaultLanguage -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 247, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDefaultLanguage(TSqlDefaultLanguage node, TContext ctx)
		{
			// Shares the LimitedOptionsList path with AllowEncryptedValue and DefaultSchemaName,
			// so one override there covers all three.
			this.VisitLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultLanguage.
		///
		/// Type hierarchy: DefaultLanguage -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 247, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultLanguage(TSqlDefaultLanguage node, TContext ctx)
		{
			// Removing the base call stops the shared LimitedOptionsList handling for this option
			// only.
			this.BeforeChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultLanguage.
		///
		/// Type hierarchy: DefaultLanguage -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 247, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefaultLanguage(TSqlDefaultLanguage node, TContext ctx)
		{
			// After-children handling falls through to the LimitedOptionsList hook.
			this.AfterChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultLanguage.
		///
		/// Type hierarchy: DefaultLanguage -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 247, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefaultLanguage(TSqlDefaultLanguage node, TContext ctx)
		{
			// Enter chain: DefaultLanguage, then LimitedOptionsList, then anything that hook
			// forwards to.
			this.EnterNodeLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultLanguage.
		///
		/// Type hierarchy: DefaultLanguage -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 247, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefaultLanguage(TSqlDefaultLanguage node, TContext ctx)
		{
			// Keep this forwarding paired with the Enter call.
			this.ExitNodeLimitedOptionsList(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node DefaultSchemaName.
		///
		/// Type hierarchy: DefaultSchemaName -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 248, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDefaultSchemaName(TSqlDefaultSchemaName node, TContext ctx)
		{
			// Routed through LimitedOptionsList like the other limited options, not straight to
			// Compound.
			this.VisitLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultSchemaName.
		///
		/// Type hierarchy: DefaultSchemaName -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 248, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultSchemaName(TSqlDefaultSchemaName node, TContext ctx)
		{
			// Before-children logic written for LimitedOptionsList also covers this option through
			// this call.
			this.BeforeChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultSchemaName.
		///
		/// Type hierarchy: DefaultSchemaName -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 248, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefaultSchemaName(TSqlDefaultSchemaName node, TContext ctx)
		{
			// After-children logic is shared through the LimitedOptionsList hook.
			this.AfterChildrenLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultSchemaName.
		///
		/// Type hierarchy: DefaultSchemaName -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 248, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefaultSchemaName(TSqlDefaultSchemaName node, TContext ctx)
		{
			// Enter reaches the LimitedOptionsList handler unless an override stops the chain.
			this.EnterNodeLimitedOptionsList(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node DefaultSchemaName.
		///
		/// Type hierarchy: DefaultSchemaName -> LimitedOptionsList -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 248, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefaultSchemaName(TSqlDefaultSchemaName node, TContext ctx)
		{
			// Balanced with Enter; dropping only one side unbalances paired handling at the
			// general level.
			this.ExitNodeLimitedOptionsList(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node ExternalProvider.
		///
		/// Type hierarchy: ExternalProvider -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 249, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitExternalProvider(TSqlExternalProvider node, TContext ctx)
		{
			// With no intermediate type, this forwards straight to the Compound hook shared by
			// every compound node.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ExternalProvider.
		///
		/// Type hierarchy: ExternalProvider -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 249, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExternalProvider(TSqlExternalProvider node, TContext ctx)
		{
			// An override of BeforeChildrenCompound also sees this node through this call.
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ExternalProvider.
		///
		/// Type hierarchy: ExternalProvider -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 249, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExternalProvider(TSqlExternalProvider node, TContext ctx)
		{
			// Goes straight to the shared Compound after-children hook.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ExternalProvider.
		///
		/// Type hierarchy: ExternalProvider -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 249, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExternalProvider(TSqlExternalProvider node, TContext ctx)
		{
			// Enter climbs directly to Compound.
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ExternalProvider.
		///
		/// Type hierarchy: ExternalProvider -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 249, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExternalProvider(TSqlExternalProvider node, TContext ctx)
		{
			// Must stay paired with the Compound Enter call above.
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node ForOrFromLogin.
		///
		/// Type hierarchy: ForOrFromLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 250, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitForOrFromLogin(TSqlForOrFromLogin node, TContext ctx)
		{
			// No intermediate type, so this goes straight to Compound.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ForOrFromLogin.
		///
		/// Type hierarchy: ForOrFromLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 250, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForOrFromLogin(TSqlForOrFromLogin node, TContext ctx)
		{
			// Before-children handling is shared with all Compound nodes.
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ForOrFromLogin.
		///
		/// Type hierarchy: ForOrFromLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 250, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForOrFromLogin(TSqlForOrFromLogin node, TContext ctx)
		{
			// After-children handling is shared with all Compound nodes.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ForOrFromLogin.
		///
		/// Type hierarchy: ForOrFromLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 250, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForOrFromLogin(TSqlForOrFromLogin node, TContext ctx)
		{
			// Enter forwards to the Compound hook.
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ForOrFromLogin.
		///
		/// Type hierarchy: ForOrFromLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 250, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForOrFromLogin(TSqlForOrFromLogin node, TContext ctx)
		{
			// Kept paired with the Enter forwarding.
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node WithLimitedOptions.
		///
		/// Type hierarchy: WithLimitedOptions -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 251, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithLimitedOptions(TSqlWithLimitedOptions node, TContext ctx)
		{
			// Unlike the LimitedOptionsList options, this wrapper goes straight to Compound, so
			// LimitedOptionsList handlers do not see it.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithLimitedOptions.
		///
		/// Type hierarchy: WithLimitedOptions -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 251, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithLimitedOptions(TSqlWithLimitedOptions node, TContext ctx)
		{
			// Shares before-children handling with the other Compound nodes.
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithLimitedOptions.
		///
		/// Type hierarchy: WithLimitedOptions -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 251, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithLimitedOptions(TSqlWithLimitedOptions node, TContext ctx)
		{
			// Shares after-children handling with the other Compound nodes.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithLimitedOptions.
		///
		/// Type hierarchy: WithLimitedOptions -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 251, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithLimitedOptions(TSqlWithLimitedOptions node, TContext ctx)
		{
			// Enter forwards directly to Compound.
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithLimitedOptions.
		///
		/// Type hierarchy: WithLimitedOptions -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 251, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithLimitedOptions(TSqlWithLimitedOptions node, TContext ctx)
		{
			// Paired with the Enter forwarding above.
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node WithoutLogin.
		///
		/// Type hierarchy: WithoutLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 252, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithoutLogin(TSqlWithoutLogin node, TContext ctx)
		{
			// Straight to Compound; no intermediate hook runs.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithoutLogin.
		///
		/// Type hierarchy: WithoutLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 252, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithoutLogin(TSqlWithoutLogin node, TContext ctx)
		{
			// Before-children handling is shared through Compound.
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithoutLogin.
		///
		/// Type hierarchy: WithoutLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 252, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithoutLogin(TSqlWithoutLogin node, TContext ctx)
		{
			// After-children handling is shared through Compound.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithoutLogin.
		///
		/// Type hierarchy: WithoutLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 252, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithoutLogin(TSqlWithoutLogin node, TContext ctx)
		{
			// Enter forwards directly to Compound.
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node WithoutLogin.
		///
		/// Type hierarchy: WithoutLogin -> Compound
		///
		/// Use Description: item is IsList
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 252, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithoutLogin(TSqlWithoutLogin node, TContext ctx)
		{
			// Kept paired with the Enter forwarding.
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node OrAlter.
		///
		/// Type hierarchy: OrAlter -> StartOption -> IsNodeList
		///
		///  OR ALTER syntax for TDML objects) 
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 253, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOrAlter(TSqlOrAlter node, TContext ctx)
		{
			// OR ALTER is treated as a StartOption, so handlers for all start options see it
			// unless this is overridden without calling base.
			this.VisitStartOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node OrAlter.
		///
		/// Type hierarchy: OrAlter -> StartOption -> IsNodeList
		///
		///  OR ALTER syntax for TDML objects) 
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 253, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOrAlter(TSqlOrAlter node, TContext ctx)
		{
			// Forwards to the StartOption before-children hook.
			this.BeforeChildrenStartOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node OrAlter.
		///
		/// Type hierarchy: OrAlter -> StartOption -> IsNodeList
		///
		///  OR ALTER syntax for TDML objects) 
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 253, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOrAlter(TSqlOrAlter node, TContext ctx)
		{
			// Forwards to the StartOption after-children hook.
			this.AfterChildrenStartOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node OrAlter.
		///
		/// Type hierarchy: OrAlter -> StartOption -> IsNodeList
		///
		///  OR ALTER syntax for TDML objects) 
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 253, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOrAlter(TSqlOrAlter node, TContext ctx)
		{
			// Enter climbs to StartOption.
			this.EnterNodeStartOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node OrAlter.
		///
		/// Type hierarchy: OrAlter -> StartOption -> IsNodeList
		///
		///  OR ALTER syntax for TDML objects) 
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 253, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOrAlter(TSqlOrAlter node, TContext ctx)
		{
			// Paired with the StartOption Enter call.
			this.ExitNodeStartOption(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node ViewAttributeItem.
		///
		/// Type hierarchy: ViewAttributeItem -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 254, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewAttributeItem(TSqlViewAttributeItem node, TContext ctx)
		{
			// Each view attribute goes straight to Compound.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewAttributeItem.
		///
		/// Type hierarchy: ViewAttributeItem -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 254, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewAttributeItem(TSqlViewAttributeItem node, TContext ctx)
		{
			// Before-children handling is shared through Compound.
			this.BeforeChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewAttributeItem.
		///
		/// Type hierarchy: ViewAttributeItem -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 254, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewAttributeItem(TSqlViewAttributeItem node, TContext ctx)
		{
			// After-children handling is shared through Compound.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewAttributeItem.
		///
		/// Type hierarchy: ViewAttributeItem -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 254, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewAttributeItem(TSqlViewAttributeItem node, TContext ctx)
		{
			// Enter forwards directly to Compound.
			this.EnterNodeCompound(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewAttributeItem.
		///
		/// Type hierarchy: ViewAttributeItem -> Compound
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 254, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewAttributeItem(TSqlViewAttributeItem node, TContext ctx)
		{
			// Kept paired with the Enter forwarding.
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node ViewWithClause.
		///
		/// Type hierarchy: ViewWithClause -> ViewSpecification -> ViewOption -> IsNodeList
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 255, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewWithClause(TSqlViewWithClause node, TContext ctx)
		{
			// Forwards one level, to ViewSpecification. Any further climb happens inside that
			// hook, so an override there decides whether more general view-option handlers run.
			this.VisitViewSpecification(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewWithClause.
		///
		/// Type hierarchy: ViewWithClause -> ViewSpecification -> ViewOption -> IsNodeList
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 255, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewWithClause(TSqlViewWithClause node, TContext ctx)
		{
			// Before-children handling goes through ViewSpecification.
			this.BeforeChildrenViewSpecification(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewWithClause.
		///
		/// Type hierarchy: ViewWithClause -> ViewSpecification -> ViewOption -> IsNodeList
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 255, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewWithClause(TSqlViewWithClause node, TContext ctx)
		{
			// After-children handling goes through ViewSpecification.
			this.AfterChildrenViewSpecification(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewWithClause.
		///
		/// Type hierarchy: ViewWithClause -> ViewSpecification -> ViewOption -> IsNodeList
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 255, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewWithClause(TSqlViewWithClause node, TContext ctx)
		{
			// Enter climbs to ViewSpecification.
			this.EnterNodeViewSpecification(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node ViewWithClause.
		///
		/// Type hierarchy: ViewWithClause -> ViewSpecification -> ViewOption -> IsNodeList
		///
		/// Use Description: item is Collection
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 255, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewWithClause(TSqlViewWithClause node, TContext ctx)
		{
			// Paired with the ViewSpecification Enter call.
			this.ExitNodeViewSpecification(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CreateXmlSchemaCollection.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateXmlSchemaCollection -> SchemaCollectionDDL
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 256, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCreateXmlSchemaCollection(TSqlCreateXmlSchemaCollection node, TContext ctx)
		{
			// Forwards to the DataDefinitionLanguage hook, the same target CREATE USER uses, so
			// one DDL override covers both.
			this.VisitDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateXmlSchemaCollection.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateXmlSchemaCollection -> SchemaCollectionDDL
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 256, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateXmlSchemaCollection(TSqlCreateXmlSchemaCollection node, TContext ctx)
		{
			// Before-children handling is shared with other DDL statements.
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateXmlSchemaCollection.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateXmlSchemaCollection -> SchemaCollectionDDL
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 256, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateXmlSchemaCollection(TSqlCreateXmlSchemaCollection node, TContext ctx)
		{
			// After-children handling is shared with other DDL statements.
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateXmlSchemaCollection.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateXmlSchemaCollection -> SchemaCollectionDDL
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 256, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateXmlSchemaCollection(TSqlCreateXmlSchemaCollection node, TContext ctx)
		{
			// Enter forwards to the DataDefinitionLanguage hook.
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CreateXmlSchemaCollection.
		///
		/// Type hierarchy: SqlDataDefinitionLanguage -> CreateXmlSchemaCollection -> SchemaCollectionDDL
		///
		/// Use Description: item is TSqlNameOnly
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 256, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateXmlSchemaCollection(TSqlCreateXmlSchemaCollection node, TContext ctx)
		{
			// Paired with the DDL Enter call.
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CursorDynamism.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 257, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCursorDynamism(TSqlCursorDynamism node, TContext ctx)
		{
			// Cursor options with no intermediate type forward straight to CursorOption.
			this.VisitCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorDynamism.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 257, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorDynamism(TSqlCursorDynamism node, TContext ctx)
		{
			// Before-children handling is shared with all cursor options.
			this.BeforeChildrenCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorDynamism.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 257, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorDynamism(TSqlCursorDynamism node, TContext ctx)
		{
			// After-children handling is shared with all cursor options.
			this.AfterChildrenCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorDynamism.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 257, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorDynamism(TSqlCursorDynamism node, TContext ctx)
		{
			// Enter forwards to CursorOption.
			this.EnterNodeCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorDynamism.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 257, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorDynamism(TSqlCursorDynamism node, TContext ctx)
		{
			// Paired with the CursorOption Enter call.
			this.ExitNodeCursorOption(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CursorForwardScroll.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 258, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCursorForwardScroll(TSqlCursorForwardScroll node, TContext ctx)
		{
			// Forwards straight to CursorOption, like CursorDynamism.
			this.VisitCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorForwardScroll.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 258, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorForwardScroll(TSqlCursorForwardScroll node, TContext ctx)
		{
			// Before-children handling is shared through CursorOption.
			this.BeforeChildrenCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorForwardScroll.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 258, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorForwardScroll(TSqlCursorForwardScroll node, TContext ctx)
		{
			// After-children handling is shared through CursorOption.
			this.AfterChildrenCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorForwardScroll.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 258, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorForwardScroll(TSqlCursorForwardScroll node, TContext ctx)
		{
			// Enter forwards to CursorOption.
			this.EnterNodeCursorOption(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorForwardScroll.
		///
		/// Type hierarchy: CursorOption -> IsNode
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 258, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorForwardScroll(TSqlCursorForwardScroll node, TContext ctx)
		{
			// Paired with the Enter forwarding above.
			this.ExitNodeCursorOption(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CursorGlobal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 259, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCursorGlobal(TSqlCursorGlobal node, TContext ctx)
		{
			// GLOBAL and LOCAL both go through CursorLocalGlobal, so scope handling can be written
			// once there before anything CursorOption-wide runs.
			this.VisitCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorGlobal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 259, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorGlobal(TSqlCursorGlobal node, TContext ctx)
		{
			// Before-children handling is shared with CursorLocal through CursorLocalGlobal.
			this.BeforeChildrenCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorGlobal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 259, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorGlobal(TSqlCursorGlobal node, TContext ctx)
		{
			// After-children handling is shared with CursorLocal through CursorLocalGlobal.
			this.AfterChildrenCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorGlobal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 259, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorGlobal(TSqlCursorGlobal node, TContext ctx)
		{
			// Enter forwards to CursorLocalGlobal.
			this.EnterNodeCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorGlobal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal after node children visits.
		/// </summary>
		[DelegateRequest(1, 259, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorGlobal(TSqlCursorGlobal node, TContext ctx)
		{
			// Paired with the CursorLocalGlobal Enter call.
			this.ExitNodeCursorLocalGlobal(node, ctx);
		}

		/// <summary>
		/// Trigger for reference node CursorLocal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 260, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCursorLocal(TSqlCursorLocal node, TContext ctx)
		{
			// Same target as CursorGlobal, so an override of VisitCursorLocalGlobal sees both
			// scopes.
			this.VisitCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorLocal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 260, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorLocal(TSqlCursorLocal node, TContext ctx)
		{
			// Before-children handling is shared with CursorGlobal.
			this.BeforeChildrenCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorLocal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal to override general purpose operation.
		/// </summary>
		[DelegateRequest(1, 260, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorLocal(TSqlCursorLocal node, TContext ctx)
		{
			// After-children handling is shared with CursorGlobal.
			this.AfterChildrenCursorLocalGlobal(node, ctx);
		}
		/// <summary>
		/// Trigger for reference node CursorLocal.
		///
		/// Type hierarchy: CursorLocalGlobal -> CursorOption -> IsNode
		///
		/// Called in traversal before node children visits.
		/// </summary>
		[DelegateRequest(1, 260, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorLocal(TSqlCursorLocal node, TContext ctx)
		{
			// Enter forwards to CursorLocalGlobal, as for CursorGlobal.
			this.EnterNodeCursorLocalGlobal(node, ctx);
		}
	}
}
