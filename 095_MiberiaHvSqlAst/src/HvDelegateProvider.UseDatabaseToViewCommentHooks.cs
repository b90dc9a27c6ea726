/*
 * Routes traversal callbacks for the HiveQL-specific syntax nodes to the handlers of the general
 * node category each one belongs to, such as statements, data types, names, expressions or
 * compound nodes. Each method carries a DelegateRequest attribute that pairs a node type with one
 * visitor request kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and its body
 * makes a single forwarding call with the same node and context. All hooks are protected virtual,
 * so a derived provider can take over one node type and one request kind while every other pairing
 * keeps the category behaviour. Within a region the second attribute argument is the same for all
 * hooks, and it rises by one from region to region, from 81 up to 97 here.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast;

public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region HvTableProperties

    /// <summary>
    /// Only the exit request for table properties is declared here, and it treats the node as a
    /// generic compound node. An override that does not call the base skips the compound exit
    /// handling for this node type.
    /// </summary>
    [DelegateRequest(1, 81, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableProperties(HvTableProperties node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    #endregion

    #region HvUseDatabase
    /// <summary>
    /// A USE DATABASE node is handled as a plain statement, so any statement-level bookkeeping in
    /// the Stat handlers also applies to it. The five hooks below all use request code 82, and only
    /// the VisitorRequest value tells them apart.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.Visit)]
    protected virtual void VisitUseDatabase(HvUseDatabase node, TContext ctx)
    { VisitStat(node, ctx); }

    /// <summary>
    /// Forwards the before-children request to the statement handler, with the same node and
    /// context and no extra work.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUseDatabase(HvUseDatabase node, TContext ctx)
    { BeforeChildrenStat(node, ctx); }

    /// <summary>
    /// The after-children counterpart, which also goes unchanged to the statement handler.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUseDatabase(HvUseDatabase node, TContext ctx)
    { AfterChildrenStat(node, ctx); }

    /// <summary>
    /// Enter and exit are separate requests from before- and after-children, so each one gets its
    /// own forwarding method.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUseDatabase(HvUseDatabase node, TContext ctx)
    { EnterNodeStat(node, ctx); }

    /// <summary>
    /// Overriding only this hook changes the exit behaviour for USE DATABASE and leaves the exit of
    /// every other statement type untouched.
    /// </summary>
    [DelegateRequest(1, 82, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUseDatabase(HvUseDatabase node, TContext ctx)
    { ExitNodeStat(node, ctx); }
    #endregion

    #region HvInsertFromClause
    /// <summary>
    /// The insert-from clause is classed as data manipulation language rather than a plain
    /// statement, so it reaches the DataManipulationLanguage handlers.
    /// </summary>
    [DelegateRequest(1, 83, VisitorRequest.Visit)]
    protected virtual void VisitInsertFromClause(HvInsertFromClause node, TContext ctx)
    { VisitDataManipulationLanguage(node, ctx); }

    [DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertFromClause(HvInsertFromClause node, TContext ctx)
    { BeforeChildrenDataManipulationLanguage(node, ctx); }

    /// <summary>
    /// Keeps the DML grouping for the after-children request, so both sides of the child traversal
    /// see the node as data manipulation.
    /// </summary>
    [DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertFromClause(HvInsertFromClause node, TContext ctx)
    { AfterChildrenDataManipulationLanguage(node, ctx); }

    [DelegateRequest(1, 83, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertFromClause(HvInsertFromClause node, TContext ctx)
    { EnterNodeDataManipulationLanguage(node, ctx); }

    [DelegateRequest(1, 83, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertFromClause(HvInsertFromClause node, TContext ctx)
    { ExitNodeDataManipulationLanguage(node, ctx); }
    #endregion

    #region HvInsertIntoBody
    /// <summary>
    /// The cast is required. The base handler has the same name, and without the cast, overload
    /// resolution would pick this more specific HvInsertIntoBody overload again and recurse until
    /// the stack overflows. The cast binds the call to the SqlInsertIntoBody overload of the ANSI
    /// SQL provider.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.Visit)]
    protected virtual void VisitInsertIntoBody(HvInsertIntoBody node, TContext ctx)
    { VisitInsertIntoBody((SqlInsertIntoBody)node, ctx); }

    /// <summary>
    /// The same cast is used here so that the call reaches the ANSI SQL before-children handler
    /// rather than this method.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertIntoBody(HvInsertIntoBody node, TContext ctx)
    { BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx); }

    /// <summary>
    /// Again the cast sends the after-children request to the SqlInsertIntoBody overload and stops
    /// the method from calling itself.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertIntoBody(HvInsertIntoBody node, TContext ctx)
    { AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx); }

    /// <summary>
    /// Removing this cast would turn the hook into infinite self-recursion, because the argument's
    /// static type would still match this method best.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertIntoBody(HvInsertIntoBody node, TContext ctx)
    { EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx); }

    /// <summary>
    /// The exit request follows the same cast pattern as the other four insert-body hooks.
    /// </summary>
    [DelegateRequest(1, 84, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertIntoBody(HvInsertIntoBody node, TContext ctx)
    { ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx); }
    #endregion

    #region HvJvmBooleanFlag
    /// <summary>
    /// The boolean JVM flag has no special category, so it falls back to the generic compound-node
    /// handlers.
    /// </summary>
    [DelegateRequest(1, 85, VisitorRequest.Visit)]
    protected virtual void VisitJvmBooleanFlag(HvJvmBooleanFlag node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJvmBooleanFlag(HvJvmBooleanFlag node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJvmBooleanFlag(HvJvmBooleanFlag node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 85, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJvmBooleanFlag(HvJvmBooleanFlag node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 85, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJvmBooleanFlag(HvJvmBooleanFlag node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    #endregion

    #region HvJvmCustomFlag
    /// <summary>
    /// The custom JVM flag is handled exactly like the boolean flag above, through the compound
    /// handlers, and differs from it only in its request code, 86.
    /// </summary>
    [DelegateRequest(1, 86, VisitorRequest.Visit)]
    protected virtual void VisitJvmCustomFlag(HvJvmCustomFlag node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJvmCustomFlag(HvJvmCustomFlag node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJvmCustomFlag(HvJvmCustomFlag node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJvmCustomFlag(HvJvmCustomFlag node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJvmCustomFlag(HvJvmCustomFlag node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    #endregion

    #region HvJvmFlagListExpr
    /// <summary>
    /// Unlike the single flag nodes, the flag list is handled as an expression, so it reaches the
    /// Expr handlers instead of the compound ones.
    /// </summary>
    [DelegateRequest(1, 87, VisitorRequest.Visit)]
    protected virtual void VisitJvmFlagListExpr(HvJvmFlagListExpr node, TContext ctx)
    { VisitExpr(node, ctx); }

    [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJvmFlagListExpr(HvJvmFlagListExpr node, TContext ctx)
    { BeforeChildrenExpr(node, ctx); }

    [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJvmFlagListExpr(HvJvmFlagListExpr node, TContext ctx)
    { AfterChildrenExpr(node, ctx); }

    [DelegateRequest(1, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJvmFlagListExpr(HvJvmFlagListExpr node, TContext ctx)
    { EnterNodeExpr(node, ctx); }

    [DelegateRequest(1, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJvmFlagListExpr(HvJvmFlagListExpr node, TContext ctx)
    { ExitNodeExpr(node, ctx); }
    #endregion

    #region HvAlterProcedureStart
    /// <summary>
    /// The alter, create and replace procedure headers all forward to the shared ProcedureStart
    /// handlers. Common procedure-start logic therefore needs to change only there, while each
    /// variant can still be overridden on its own.
    /// </summary>
    [DelegateRequest(1, 88, VisitorRequest.Visit)]
    protected virtual void VisitAlterProcedureStart(HvAlterProcedureStart node, TContext ctx)
    { VisitProcedureStart(node, ctx); }

    [DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterProcedureStart(HvAlterProcedureStart node, TContext ctx)
    { BeforeChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterProcedureStart(HvAlterProcedureStart node, TContext ctx)
    { AfterChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterProcedureStart(HvAlterProcedureStart node, TContext ctx)
    { EnterNodeProcedureStart(node, ctx); }

    [DelegateRequest(1, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterProcedureStart(HvAlterProcedureStart node, TContext ctx)
    { ExitNodeProcedureStart(node, ctx); }
    #endregion

    #region HvCreateProcedureStart
    /// <summary>
    /// Same forwarding as the alter variant, but registered under request code 89 for the create
    /// form.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.Visit)]
    protected virtual void VisitCreateProcedureStart(HvCreateProcedureStart node, TContext ctx)
    { VisitProcedureStart(node, ctx); }

    [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProcedureStart(HvCreateProcedureStart node, TContext ctx)
    { BeforeChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateProcedureStart(HvCreateProcedureStart node, TContext ctx)
    { AfterChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateProcedureStart(HvCreateProcedureStart node, TContext ctx)
    { EnterNodeProcedureStart(node, ctx); }

    [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateProcedureStart(HvCreateProcedureStart node, TContext ctx)
    { ExitNodeProcedureStart(node, ctx); }
    #endregion

    #region HvReplaceProcedureStart
    /// <summary>
    /// The replace variant uses request code 90 and otherwise matches the other two procedure-start
    /// regions.
    /// </summary>
    [DelegateRequest(1, 90, VisitorRequest.Visit)]
    protected virtual void VisitReplaceProcedureStart(HvReplaceProcedureStart node, TContext ctx)
    { VisitProcedureStart(node, ctx); }

    [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReplaceProcedureStart(HvReplaceProcedureStart node, TContext ctx)
    { BeforeChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReplaceProcedureStart(HvReplaceProcedureStart node, TContext ctx)
    { AfterChildrenProcedureStart(node, ctx); }

    [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReplaceProcedureStart(HvReplaceProcedureStart node, TContext ctx)
    { EnterNodeProcedureStart(node, ctx); }

    [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReplaceProcedureStart(HvReplaceProcedureStart node, TContext ctx)
    { ExitNodeProcedureStart(node, ctx); }
    #endregion

    #region HvArrayType
    /// <summary>
    /// The array type is handled as a data type, so the DataType handlers run for it.
    /// </summary>
    [DelegateRequest(1, 91, VisitorRequest.Visit)]
    protected virtual void VisitArrayType(HvArrayType node, TContext ctx)
    { VisitDataType(node, ctx); }

    [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayType(HvArrayType node, TContext ctx)
    { BeforeChildrenDataType(node, ctx); }

    [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayType(HvArrayType node, TContext ctx)
    { AfterChildrenDataType(node, ctx); }

    [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayType(HvArrayType node, TContext ctx)
    { EnterNodeDataType(node, ctx); }

    [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayType(HvArrayType node, TContext ctx)
    { ExitNodeDataType(node, ctx); }
    #endregion

    #region HvDataTypeArray
    /// <summary>
    /// The data-type array node is treated as a generic compound node rather than as a data type,
    /// unlike the array type above, so DataType overrides do not affect it.
    /// </summary>
    [DelegateRequest(1, 92, VisitorRequest.Visit)]
    protected virtual void VisitDataTypeArray(HvDataTypeArray node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataTypeArray(HvDataTypeArray node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataTypeArray(HvDataTypeArray node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataTypeArray(HvDataTypeArray node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataTypeArray(HvDataTypeArray node, TContext ctx)
    { ExitNodeCompound(node, ctx); }
    #endregion

    #region HvMapType

    /// <summary>
    /// The map type uses the DataType handlers, just as the array and union types do.
    /// </summary>
    [DelegateRequest(1, 93, VisitorRequest.Visit)]
    protected virtual void VisitMapType(HvMapType node, TContext ctx)
    { VisitDataType(node, ctx); }

    [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMapType(HvMapType node, TContext ctx)
    { BeforeChildrenDataType(node, ctx); }

    [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMapType(HvMapType node, TContext ctx)
    { AfterChildrenDataType(node, ctx); }

    [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMapType(HvMapType node, TContext ctx)
    { EnterNodeDataType(node, ctx); }

    [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMapType(HvMapType node, TContext ctx)
    { ExitNodeDataType(node, ctx); }
    #endregion

    #region HvUniontypeType

    /// <summary>
    /// The union type forwards to the DataType handlers as well, under request code 94.
    /// </summary>
    [DelegateRequest(1, 94, VisitorRequest.Visit)]
    protected virtual void VisitUniontypeType(HvUniontypeType node, TContext ctx)
    { VisitDataType(node, ctx); }

    [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniontypeType(HvUniontypeType node, TContext ctx)
    { BeforeChildrenDataType(node, ctx); }

    [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniontypeType(HvUniontypeType node, TContext ctx)
    { AfterChildrenDataType(node, ctx); }

    [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniontypeType(HvUniontypeType node, TContext ctx)
    { EnterNodeDataType(node, ctx); }

    [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniontypeType(HvUniontypeType node, TContext ctx)
    { ExitNodeDataType(node, ctx); }
    #endregion

    #region HvColumnName

    /// <summary>
    /// The column name is handled as a general name, so the Name handlers apply to it.
    /// </summary>
    [DelegateRequest(1, 95, VisitorRequest.Visit)]
    protected virtual void VisitColumnName(HvColumnName node, TContext ctx)
    { VisitName(node, ctx); }

    [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnName(HvColumnName node, TContext ctx)
    { BeforeChildrenName(node, ctx); }

    [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnName(HvColumnName node, TContext ctx)
    { AfterChildrenName(node, ctx); }

    [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnName(HvColumnName node, TContext ctx)
    { EnterNodeName(node, ctx); }

    [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnName(HvColumnName node, TContext ctx)
    { ExitNodeName(node, ctx); }
    #endregion

    #region HvGlobalStartOption

    /// <summary>
    /// The global start option falls under the StartOption handlers, which keeps it grouped with
    /// the other start options.
    /// </summary>
    [DelegateRequest(1, 96, VisitorRequest.Visit)]
    protected virtual void VisitGlobalStartOption(HvGlobalStartOption node, TContext ctx)
    { VisitStartOption(node, ctx); }

    [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGlobalStartOption(HvGlobalStartOption node, TContext ctx)
    { BeforeChildrenStartOption(node, ctx); }

    [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGlobalStartOption(HvGlobalStartOption node, TContext ctx)
    { AfterChildrenStartOption(node, ctx); }

    [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGlobalStartOption(HvGlobalStartOption node, TContext ctx)
    { EnterNodeStartOption(node, ctx); }

    [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGlobalStartOption(HvGlobalStartOption node, TContext ctx)
    { ExitNodeStartOption(node, ctx); }
    #endregion

    #region HvViewComment
    /// <summary>
    /// The view comment is handled as a view specification. These hooks use expression bodies, but
    /// they behave the same as the brace-bodied forwarding methods above.
    /// </summary>
    [DelegateRequest(1, 97, VisitorRequest.Visit)]
    protected virtual void VisitViewComment(HvViewComment node, TContext ctx) => VisitViewSpecification(node, ctx);

    [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenViewComment(HvViewComment node, TContext ctx) => BeforeChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenViewComment(HvViewComment node, TContext ctx) => AfterChildrenViewSpecification(node, ctx);

    [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeViewComment(HvViewComment node, TContext ctx) => EnterNodeViewSpecification(node, ctx);

    /// <summary>
    /// This is the final hook here, and it completes the five request kinds for request code 97 by
    /// forwarding the exit to the view-specification handler.
    /// </summary>
    [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeViewComment(HvViewComment node, TContext ctx) => ExitNodeViewSpecification(node, ctx);
    #endregion
}
