/*
 * Passes visitor callbacks for a group of Snowflake syntax node types on to the handlers of
 * broader node kinds, so each specific type is handled like its parent kind unless a subclass
 * overrides its method. Every method carries a DelegateRequest attribute that pairs a number with
 * a VisitorRequest kind. All methods for one node type share that number, and the numbers here run
 * from 38 to 56. Each type forwards to one of five handler families: Compound, DcmClause,
 * DcmSignature, DataControlLanguage or Set. Every method passes the node and ctx on unchanged and
 * returns nothing, so any effect comes from the shared handler it calls.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The SfDcmSelect handlers are all tagged 38 and forward to the Compound family. Overriding
    /// one of them in a subclass changes only how SfDcmSelect nodes are handled for that request
    /// kind. A change to BeforeChildrenCompound itself reaches every type in this file that
    /// forwards to it.
    /// </summary>
    [DelegateRequest(38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSelect(SfDcmSelect node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// Uses the same number, 38, as the BeforeChildren handler above, with the AfterChildren
    /// request kind. The node and the same ctx argument go to AfterChildrenCompound without any
    /// change or check, so a null node is passed along as it is.
    /// </summary>
    [DelegateRequest(38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSelect(SfDcmSelect node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    /// <summary>
    /// EnterNode maps to EnterNodeCompound. The request kind always picks the shared handler with
    /// the matching prefix, and the same rule holds for every type in this file.
    /// </summary>
    [DelegateRequest(38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSelect(SfDcmSelect node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    /// <summary>
    /// ExitNode for 38 closes the set of SfDcmSelect handlers declared here. Like the others, it
    /// adds no behaviour of its own beyond the forward.
    /// </summary>
    [DelegateRequest(38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSelect(SfDcmSelect node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Number 39 covers SfDcmSelectList, with all five request kinds, Visit included, each sent to
    /// the Compound handler of the same kind. These calls compile only because SfDcmSelectList is
    /// accepted where the Compound handlers take their node.
    /// </summary>
    [DelegateRequest(39, VisitorRequest.Visit)]
    protected virtual void VisitDcmSelectList(SfDcmSelectList node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSelectList(SfDcmSelectList node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSelectList(SfDcmSelectList node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSelectList(SfDcmSelectList node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    /// <summary>
    /// If a subclass overrides only some of the 39 handlers, the rest keep forwarding to Compound,
    /// so a single list node can be handled by mixed code across request kinds.
    /// </summary>
    [DelegateRequest(39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSelectList(SfDcmSelectList node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmSemanticDimension (40) forwards to Compound, while SfDcmSemanticDimensions (41)
    /// forwards to DcmClause. A change meant for both must be made in both places.
    /// </summary>
    [DelegateRequest(40, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticDimension(SfDcmSemanticDimension node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticDimension(SfDcmSemanticDimension node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticDimension(SfDcmSemanticDimension node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticDimension(SfDcmSemanticDimension node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    /// <summary>
    /// Overriding ExitNodeCompound also affects this exit step, along with every other type tagged
    /// with a Compound forward, such as 38 through 40.
    /// </summary>
    [DelegateRequest(40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticDimension(SfDcmSemanticDimension node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// For 41, each request kind goes to the DcmClause handler of the same name. Types 43, 45, 47,
    /// 50 and 54 forward the same way, so overriding VisitDcmClause changes all six together.
    /// </summary>
    [DelegateRequest(41, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticDimensions(SfDcmSemanticDimensions node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticDimensions(SfDcmSemanticDimensions node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticDimensions(SfDcmSemanticDimensions node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticDimensions(SfDcmSemanticDimensions node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    /// <summary>
    /// Exit for 41 uses ExitNodeDcmClause rather than a Compound handler. Callers should not expect
    /// Compound handling for this type.
    /// </summary>
    [DelegateRequest(41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticDimensions(SfDcmSemanticDimensions node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfDcmSemanticMetric (42) follows the same pattern as 40: it goes to the Compound handlers,
    /// unlike the plural-named type at 43.
    /// </summary>
    [DelegateRequest(42, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticMetric(SfDcmSemanticMetric node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticMetric(SfDcmSemanticMetric node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticMetric(SfDcmSemanticMetric node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticMetric(SfDcmSemanticMetric node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticMetric(SfDcmSemanticMetric node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmSemanticMetrics (43) forwards to the DcmClause family, matching the plural-named types
    /// at 41 and 45.
    /// </summary>
    [DelegateRequest(43, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticMetrics(SfDcmSemanticMetrics node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticMetrics(SfDcmSemanticMetrics node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticMetrics(SfDcmSemanticMetrics node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticMetrics(SfDcmSemanticMetrics node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    [DelegateRequest(43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticMetrics(SfDcmSemanticMetrics node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfDcmSemanticRelationship (44) forwards to Compound. Overriding one method here affects only
    /// this node type and only that request kind.
    /// </summary>
    [DelegateRequest(44, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticRelationship(SfDcmSemanticRelationship node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticRelationship(SfDcmSemanticRelationship node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticRelationship(SfDcmSemanticRelationship node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticRelationship(SfDcmSemanticRelationship node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticRelationship(SfDcmSemanticRelationship node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmSemanticRelationships (45) forwards to DcmClause. All five of its request kinds are
    /// declared, so each one can be overridden on its own.
    /// </summary>
    [DelegateRequest(45, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticRelationships(SfDcmSemanticRelationships node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticRelationships(SfDcmSemanticRelationships node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticRelationships(SfDcmSemanticRelationships node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticRelationships(SfDcmSemanticRelationships node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    [DelegateRequest(45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticRelationships(SfDcmSemanticRelationships node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfDcmSemanticTable (46) forwards to Compound, in the same way as the other single-named
    /// semantic types at 40, 42 and 44.
    /// </summary>
    [DelegateRequest(46, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticTable(SfDcmSemanticTable node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticTable(SfDcmSemanticTable node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticTable(SfDcmSemanticTable node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticTable(SfDcmSemanticTable node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticTable(SfDcmSemanticTable node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmSemanticTables (47) forwards to DcmClause, so a DcmClause override also reaches this
    /// node.
    /// </summary>
    [DelegateRequest(47, VisitorRequest.Visit)]
    protected virtual void VisitDcmSemanticTables(SfDcmSemanticTables node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSemanticTables(SfDcmSemanticTables node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSemanticTables(SfDcmSemanticTables node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSemanticTables(SfDcmSemanticTables node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    [DelegateRequest(47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSemanticTables(SfDcmSemanticTables node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfDcmTableColumn (48) forwards to Compound. Its plural-named type at 49 uses DcmSignature
    /// instead, so the two are handled by different shared code.
    /// </summary>
    [DelegateRequest(48, VisitorRequest.Visit)]
    protected virtual void VisitDcmTableColumn(SfDcmTableColumn node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmTableColumn(SfDcmTableColumn node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmTableColumn(SfDcmTableColumn node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmTableColumn(SfDcmTableColumn node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmTableColumn(SfDcmTableColumn node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Number 49 sends SfDcmTableColumns to the DcmSignature family. Only 49 and 52 use that family
    /// in this file, so overriding VisitDcmSignature changes both column-list types and nothing
    /// else here.
    /// </summary>
    [DelegateRequest(49, VisitorRequest.Visit)]
    protected virtual void VisitDcmTableColumns(SfDcmTableColumns node, TContext ctx)
    { this.VisitDcmSignature(node, ctx); }

    [DelegateRequest(49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmTableColumns(SfDcmTableColumns node, TContext ctx)
    { this.BeforeChildrenDcmSignature(node, ctx); }

    [DelegateRequest(49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmTableColumns(SfDcmTableColumns node, TContext ctx)
    { this.AfterChildrenDcmSignature(node, ctx); }

    [DelegateRequest(49, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmTableColumns(SfDcmTableColumns node, TContext ctx)
    { this.EnterNodeDcmSignature(node, ctx); }

    /// <summary>
    /// ExitNodeDcmSignature receives SfDcmTableColumns unchanged, so the type must be accepted by
    /// that handler's node parameter.
    /// </summary>
    [DelegateRequest(49, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmTableColumns(SfDcmTableColumns node, TContext ctx)
    { this.ExitNodeDcmSignature(node, ctx); }

    /// <summary>
    /// SfDcmTaskDefaults (50) forwards to DcmClause, even though its name follows no singular and
    /// plural pattern.
    /// </summary>
    [DelegateRequest(50, VisitorRequest.Visit)]
    protected virtual void VisitDcmTaskDefaults(SfDcmTaskDefaults node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(50, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmTaskDefaults(SfDcmTaskDefaults node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(50, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmTaskDefaults(SfDcmTaskDefaults node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(50, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmTaskDefaults(SfDcmTaskDefaults node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    [DelegateRequest(50, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmTaskDefaults(SfDcmTaskDefaults node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfDcmViewColumn (51) forwards to Compound, like the table column at 48.
    /// </summary>
    [DelegateRequest(51, VisitorRequest.Visit)]
    protected virtual void VisitDcmViewColumn(SfDcmViewColumn node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(51, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmViewColumn(SfDcmViewColumn node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(51, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmViewColumn(SfDcmViewColumn node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(51, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmViewColumn(SfDcmViewColumn node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(51, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmViewColumn(SfDcmViewColumn node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmViewColumns (52) forwards to DcmSignature, matching the table columns at 49. Keep the
    /// two in step if a signature handler changes.
    /// </summary>
    [DelegateRequest(52, VisitorRequest.Visit)]
    protected virtual void VisitDcmViewColumns(SfDcmViewColumns node, TContext ctx)
    { this.VisitDcmSignature(node, ctx); }

    [DelegateRequest(52, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmViewColumns(SfDcmViewColumns node, TContext ctx)
    { this.BeforeChildrenDcmSignature(node, ctx); }

    [DelegateRequest(52, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmViewColumns(SfDcmViewColumns node, TContext ctx)
    { this.AfterChildrenDcmSignature(node, ctx); }

    [DelegateRequest(52, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmViewColumns(SfDcmViewColumns node, TContext ctx)
    { this.EnterNodeDcmSignature(node, ctx); }

    [DelegateRequest(52, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmViewColumns(SfDcmViewColumns node, TContext ctx)
    { this.ExitNodeDcmSignature(node, ctx); }

    /// <summary>
    /// SfDcmWhere (53) forwards to Compound for all five request kinds.
    /// </summary>
    [DelegateRequest(53, VisitorRequest.Visit)]
    protected virtual void VisitDcmWhere(SfDcmWhere node, TContext ctx)
    { this.VisitCompound(node, ctx); }

    [DelegateRequest(53, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmWhere(SfDcmWhere node, TContext ctx)
    { this.BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(53, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmWhere(SfDcmWhere node, TContext ctx)
    { this.AfterChildrenCompound(node, ctx); }

    [DelegateRequest(53, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmWhere(SfDcmWhere node, TContext ctx)
    { this.EnterNodeCompound(node, ctx); }

    [DelegateRequest(53, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmWhere(SfDcmWhere node, TContext ctx)
    { this.ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfDcmWord (54) forwards to DcmClause, not to Compound. Handlers written for clause types
    /// therefore also see this node.
    /// </summary>
    [DelegateRequest(54, VisitorRequest.Visit)]
    protected virtual void VisitDcmWord(SfDcmWord node, TContext ctx)
    { this.VisitDcmClause(node, ctx); }

    [DelegateRequest(54, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmWord(SfDcmWord node, TContext ctx)
    { this.BeforeChildrenDcmClause(node, ctx); }

    [DelegateRequest(54, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmWord(SfDcmWord node, TContext ctx)
    { this.AfterChildrenDcmClause(node, ctx); }

    [DelegateRequest(54, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmWord(SfDcmWord node, TContext ctx)
    { this.EnterNodeDcmClause(node, ctx); }

    [DelegateRequest(54, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmWord(SfDcmWord node, TContext ctx)
    { this.ExitNodeDcmClause(node, ctx); }

    /// <summary>
    /// SfGrantOwnership (55) is the only type here that forwards to the DataControlLanguage family.
    /// An override of those shared handlers reaches it, while the Dcm families do not.
    /// </summary>
    [DelegateRequest(55, VisitorRequest.Visit)]
    protected virtual void VisitGrantOwnership(SfGrantOwnership node, TContext ctx)
    { this.VisitDataControlLanguage(node, ctx); }

    [DelegateRequest(55, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGrantOwnership(SfGrantOwnership node, TContext ctx)
    { this.BeforeChildrenDataControlLanguage(node, ctx); }

    [DelegateRequest(55, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGrantOwnership(SfGrantOwnership node, TContext ctx)
    { this.AfterChildrenDataControlLanguage(node, ctx); }

    [DelegateRequest(55, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGrantOwnership(SfGrantOwnership node, TContext ctx)
    { this.EnterNodeDataControlLanguage(node, ctx); }

    [DelegateRequest(55, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGrantOwnership(SfGrantOwnership node, TContext ctx)
    { this.ExitNodeDataControlLanguage(node, ctx); }

    /// <summary>
    /// SfSetMultipleVariables (56) forwards to the Set family, and Visit goes to VisitSet with the
    /// node and ctx unchanged.
    /// </summary>
    [DelegateRequest(56, VisitorRequest.Visit)]
    protected virtual void VisitSetMultipleVariables(SfSetMultipleVariables node, TContext ctx)
    { this.VisitSet(node, ctx); }

    /// <summary>
    /// BeforeChildren for 56 goes to BeforeChildrenSet. Overriding it here leaves other Set-derived
    /// nodes untouched.
    /// </summary>
    [DelegateRequest(56, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetMultipleVariables(SfSetMultipleVariables node, TContext ctx)
    { this.BeforeChildrenSet(node, ctx); }

    /// <summary>
    /// AfterChildren for 56 goes to AfterChildrenSet, the same shared handler any other type routed
    /// to the Set family would use.
    /// </summary>
    [DelegateRequest(56, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetMultipleVariables(SfSetMultipleVariables node, TContext ctx)
    { this.AfterChildrenSet(node, ctx); }

}
