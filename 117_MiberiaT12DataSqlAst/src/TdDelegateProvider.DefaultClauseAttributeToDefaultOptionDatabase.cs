/*
 * Routes each traversal callback for a group of Td node types to the handler of a broader node
 * kind, so a subclass can react to one specific node type or let it fall through to general
 * handling. Each handler is a protected virtual method tagged with DelegateRequest. The tag pairs
 * a number, shared by the handlers of one node type, with a VisitorRequest phase: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. Forwarding never changes the phase: an
 * EnterNode handler only calls the broader EnterNode handler, and likewise for the other phases.
 * Calls go through this, so a subclass override of a broader handler also runs for every node type
 * that forwards to it.
 */
namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Entry into a TdDefaultClauseAttribute node falls through to the DataTypeAttribute entry
    /// handler. A subclass can override this method to treat default clauses apart from other data
    /// type attributes, and call base to keep the shared behaviour.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(108, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultClauseAttribute(TdDefaultClauseAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Shares the number 108 with the entry handler above, tying both to the same node type. If a
    /// subclass overrides the entry handler to change something held in ctx, this exit handler is
    /// where that change can be undone for the same node.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(108, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultClauseAttribute(TdDefaultClauseAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 109 groups all five handlers for TdFormatDataTypeAttribute. The node is passed on
    /// without a cast, so the general VisitDataTypeAttribute receives it through whatever parameter
    /// type that method declares.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFormatDataTypeAttribute(TdFormatDataTypeAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// BeforeChildren and AfterChildren are separate phases from EnterNode and ExitNode. Each of
    /// them forwards only to the broader handler of the same phase, so work added here does not
    /// also run on entry or exit.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFormatDataTypeAttribute(TdFormatDataTypeAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Pairs with the BeforeChildren handler above. Anything a subclass sets up there for this node
    /// type can be closed here, once the node's children have been handled by the traversal.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFormatDataTypeAttribute(TdFormatDataTypeAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Entry and exit for format attributes reach the same DataTypeAttribute handlers as every
    /// other attribute type in this group. Only an override at this level separates format
    /// attributes from those other types.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFormatDataTypeAttribute(TdFormatDataTypeAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(109, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFormatDataTypeAttribute(TdFormatDataTypeAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 110 groups the TdNamedAttribute handlers. Like the other attribute types, every phase
    /// here ends in the DataTypeAttribute handler for that same phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitNamedAttribute(TdNamedAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// A subclass that overrides only BeforeChildrenDataTypeAttribute still reaches named
    /// attributes through this call. It does not if this method is overridden without calling base.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedAttribute(TdNamedAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedAttribute(TdNamedAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Override both this handler and the matching exit handler together when state must be
    /// balanced per node. Overriding one of them alone leaves the other phase running the general
    /// DataTypeAttribute behaviour.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedAttribute(TdNamedAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(110, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedAttribute(TdNamedAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 111 groups the TdNoCompressAttribute handlers, which keep the same forwarding pattern
    /// as the other attribute types in this group.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitNoCompressAttribute(TdNoCompressAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoCompressAttribute(TdNoCompressAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoCompressAttribute(TdNoCompressAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Entry for a no-compress attribute lands in EnterNodeDataTypeAttribute, the same target that
    /// the default clause, format, named and other attribute handlers in this group use.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoCompressAttribute(TdNoCompressAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(111, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoCompressAttribute(TdNoCompressAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 112 groups the TdNotNullAttribute handlers. When the handler tagged 112 with Visit is
    /// invoked, the call goes straight to VisitDataTypeAttribute; no node-specific work happens at
    /// this level.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitNotNullAttribute(TdNotNullAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotNullAttribute(TdNotNullAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotNullAttribute(TdNotNullAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Worked trace: the handler tagged 112 with EnterNode is invoked with a TdNotNullAttribute. It
    /// calls EnterNodeDataTypeAttribute through this, so a subclass override of that general method
    /// runs here, one level deep.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotNullAttribute(TdNotNullAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(112, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotNullAttribute(TdNotNullAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 113 groups the TdTitleDataTypeAttribute handlers, which forward to the
    /// DataTypeAttribute handlers of the same phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTitleDataTypeAttribute(TdTitleDataTypeAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTitleDataTypeAttribute(TdTitleDataTypeAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTitleDataTypeAttribute(TdTitleDataTypeAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Title attributes are entered and exited through the general attribute handlers, so any
    /// override that tracks attribute nesting in ctx also sees them.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTitleDataTypeAttribute(TdTitleDataTypeAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(113, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTitleDataTypeAttribute(TdTitleDataTypeAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 114 groups the TdUpperCaseAttribute handlers, following the same one-step forwarding
    /// to the DataTypeAttribute handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(114, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUpperCaseAttribute(TdUpperCaseAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(114, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpperCaseAttribute(TdUpperCaseAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(114, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpperCaseAttribute(TdUpperCaseAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(114, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpperCaseAttribute(TdUpperCaseAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(114, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpperCaseAttribute(TdUpperCaseAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 115 groups the TdWithDefaultAttribute handlers. These are kept apart from the default
    /// clause attribute handlers tagged 108, although both end in the same general handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(115, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithDefaultAttribute(TdWithDefaultAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(115, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithDefaultAttribute(TdWithDefaultAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(115, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithDefaultAttribute(TdWithDefaultAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(115, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithDefaultAttribute(TdWithDefaultAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(115, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithDefaultAttribute(TdWithDefaultAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 116 groups the TdWithSchemaAttribute handlers, the last of the attribute types in
    /// this group that forward to the DataTypeAttribute handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(116, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithSchemaAttribute(TdWithSchemaAttribute node, TContext ctx ) 
    {
       this.VisitDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(116, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithSchemaAttribute(TdWithSchemaAttribute node, TContext ctx ) 
    {
       this.BeforeChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(116, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithSchemaAttribute(TdWithSchemaAttribute node, TContext ctx ) 
    {
       this.AfterChildrenDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(116, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithSchemaAttribute(TdWithSchemaAttribute node, TContext ctx ) 
    {
       this.EnterNodeDataTypeAttribute(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(116, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithSchemaAttribute(TdWithSchemaAttribute node, TContext ctx ) 
    {
       this.ExitNodeDataTypeAttribute(node, ctx);
    }
    
    /// <summary>
    /// Number 117 groups the TdMonitorExcludePrivileges handlers. These forward to the
    /// MonitorPrivilegesList handlers, not straight to Compound, so there are two forwarding steps
    /// before the Compound handler is reached.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(117, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitMonitorExcludePrivileges(TdMonitorExcludePrivileges node, TContext ctx ) 
    {
       this.VisitMonitorPrivilegesList(node, ctx);
    }
    
    /// <summary>
    /// Worked trace: the BeforeChildren handler for 117 calls BeforeChildrenMonitorPrivilegesList,
    /// which calls BeforeChildrenCompound. An override at any of these three levels intercepts the
    /// exclude-privileges node, and the levels below it run only if that override calls base.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(117, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMonitorExcludePrivileges(TdMonitorExcludePrivileges node, TContext ctx ) 
    {
       this.BeforeChildrenMonitorPrivilegesList(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(117, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMonitorExcludePrivileges(TdMonitorExcludePrivileges node, TContext ctx ) 
    {
       this.AfterChildrenMonitorPrivilegesList(node, ctx);
    }
    
    /// <summary>
    /// The entry for an exclude-privileges node goes through the privileges-list entry handler
    /// first. Code that needs to tell the two node types apart has to override this method, not the
    /// list handler.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(117, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMonitorExcludePrivileges(TdMonitorExcludePrivileges node, TContext ctx ) 
    {
       this.EnterNodeMonitorPrivilegesList(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(117, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMonitorExcludePrivileges(TdMonitorExcludePrivileges node, TContext ctx ) 
    {
       this.ExitNodeMonitorPrivilegesList(node, ctx);
    }
    
    /// <summary>
    /// Number 118 groups the TdMonitorPrivilege handlers, which forward directly to the Compound
    /// handlers of the same phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(118, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitMonitorPrivilege(TdMonitorPrivilege node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(118, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMonitorPrivilege(TdMonitorPrivilege node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(118, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMonitorPrivilege(TdMonitorPrivilege node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    /// <summary>
    /// Entry for a single monitor privilege reaches EnterNodeCompound directly; it does not pass
    /// through the privileges-list handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(118, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMonitorPrivilege(TdMonitorPrivilege node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(118, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMonitorPrivilege(TdMonitorPrivilege node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 119 groups the TdMonitorPrivilegesList handlers. Besides list nodes, these handlers
    /// are also reached by TdMonitorExcludePrivileges through its own forwarding, so a change here
    /// affects both node types.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(119, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitMonitorPrivilegesList(TdMonitorPrivilegesList node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    /// <summary>
    /// An override of this method without a call to base stops both list nodes and
    /// exclude-privileges nodes from reaching BeforeChildrenCompound.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(119, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMonitorPrivilegesList(TdMonitorPrivilegesList node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(119, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMonitorPrivilegesList(TdMonitorPrivilegesList node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    /// <summary>
    /// Entry here runs for list nodes directly, and also for exclude-privileges nodes when their
    /// own entry handler keeps its default body.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(119, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMonitorPrivilegesList(TdMonitorPrivilegesList node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(119, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMonitorPrivilegesList(TdMonitorPrivilegesList node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 120 groups the TdPermanentUsers handlers, which forward to the Compound handlers like
    /// the other non-attribute node types here.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(120, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPermanentUsers(TdPermanentUsers node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(120, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPermanentUsers(TdPermanentUsers node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(120, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPermanentUsers(TdPermanentUsers node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(120, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePermanentUsers(TdPermanentUsers node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(120, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePermanentUsers(TdPermanentUsers node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 121 groups the TdPrivilegeAction handlers, each forwarding to the Compound handler of
    /// the same phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(121, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPrivilegeAction(TdPrivilegeAction node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(121, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivilegeAction(TdPrivilegeAction node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(121, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivilegeAction(TdPrivilegeAction node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(121, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivilegeAction(TdPrivilegeAction node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(121, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivilegeAction(TdPrivilegeAction node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 122 groups the TdPrivilegeOption handlers. They keep the same one-step forwarding to
    /// Compound as the privilege action handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(122, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitPrivilegeOption(TdPrivilegeOption node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(122, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivilegeOption(TdPrivilegeOption node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(122, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivilegeOption(TdPrivilegeOption node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(122, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivilegeOption(TdPrivilegeOption node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(122, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivilegeOption(TdPrivilegeOption node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 123 groups the TdRoleName handlers. These do not go to Compound: each one calls the
    /// overload of the same name that takes Miberia.AnsiSql.AST.SqlRoleName.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(123, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitRoleName(TdRoleName node, TContext ctx ) 
    {
       // The cast selects the SqlRoleName overload. Without it, overload resolution would pick
       // this TdRoleName method as the exact match, and the call would recurse without end.
       this.VisitRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(123, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoleName(TdRoleName node, TContext ctx ) 
    {
       // Same cast as in the Visit handler. Dropping it turns this handler into endless
       // self-recursion, because its own TdRoleName signature is the best match.
       this.BeforeChildrenRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(123, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoleName(TdRoleName node, TContext ctx ) 
    {
       this.AfterChildrenRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(123, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoleName(TdRoleName node, TContext ctx ) 
    {
       // Entry for a Td role name runs the SqlRoleName entry handler, so any handling of role
       // names at that level also applies to these nodes.
       this.EnterNodeRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(123, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoleName(TdRoleName node, TContext ctx ) 
    {
       this.ExitNodeRoleName((Miberia.AnsiSql.AST.SqlRoleName)node, ctx);
    }
    
    /// <summary>
    /// Number 124 groups the TdWithProfile handlers, which forward to the Compound handlers of the
    /// same phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(124, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithProfile(TdWithProfile node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(124, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithProfile(TdWithProfile node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(124, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithProfile(TdWithProfile node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(124, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithProfile(TdWithProfile node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(124, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithProfile(TdWithProfile node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 125 groups the TdWithRoleNames handlers. They forward to Compound, not to the role
    /// name handlers above, so overrides of the role name handlers do not affect these nodes.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(125, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithRoleNames(TdWithRoleNames node, TContext ctx ) 
    {
       this.VisitCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(125, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithRoleNames(TdWithRoleNames node, TContext ctx ) 
    {
       this.BeforeChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(125, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithRoleNames(TdWithRoleNames node, TContext ctx ) 
    {
       this.AfterChildrenCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(125, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithRoleNames(TdWithRoleNames node, TContext ctx ) 
    {
       this.EnterNodeCompound(node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(125, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithRoleNames(TdWithRoleNames node, TContext ctx ) 
    {
       this.ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// Number 126 groups the TdDefaultOptionDatabase handlers. These reach the overloads of the
    /// same name that take Miberia.AnsiSql.AST.SqlDefaultOption.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(126, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDefaultOptionDatabase(TdDefaultOptionDatabase node, TContext ctx ) 
    {
       // The cast is what makes this call reach the SqlDefaultOption overload. Without it, this
       // TdDefaultOptionDatabase method would be chosen again as the exact match and would call
       // itself without end.
       this.VisitDefaultOption((Miberia.AnsiSql.AST.SqlDefaultOption)node, ctx);
    }
    
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(126, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultOptionDatabase(TdDefaultOptionDatabase node, TContext ctx ) 
    {
       // Keep the cast here as well. It is what stops this handler from resolving back to itself,
       // by routing the call to the SqlDefaultOption overload.
       this.BeforeChildrenDefaultOption((Miberia.AnsiSql.AST.SqlDefaultOption)node, ctx);
    }
}
