/*
 * Routes a run of T-SQL syntax node types to the handlers of broader node kinds, so a traversal
 * treats each of these nodes like its general counterpart unless a subclass says otherwise. Each
 * method carries a DelegateRequest attribute giving a request kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode) and a pair of numbers. Its body only passes the node and
 * context on to the hook of the same kind for a broader type: the compound, CREATE INDEX, index
 * properties, data definition or procedure start handler. Every method is protected virtual, so a
 * derived provider can replace one hook for one node type and leave the rest alone. Overriding a
 * broader handler instead changes every node type here that forwards to it. No state is kept, and
 * the context object is passed through unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast{
public abstract partial class TSqlDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>{
    /// <summary>
    /// Only the ExitNode hook of the AS DEFAULT catalog node appears here, and it forwards to the
    /// compound ExitNode handler. Its second attribute argument, 163, sets it apart from the
    /// filegroup node below, whose hooks all use 164.
    /// </summary>
    [DelegateRequest(1, 163, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFulltextCatalogAsDefault(TSqlFulltextCatalogAsDefault node, TContext ctx){
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The five hooks tagged 164 pass the filegroup node straight to the matching compound hook.
    /// The node is handed over with no cast, as it converts implicitly to the parameter type. A
    /// subclass that overrides VisitCompound also changes how this node is visited, unless it
    /// overrides this method as well.
    /// </summary>
    [DelegateRequest(1, 164, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFulltextCatalogFilegroup(TSqlFulltextCatalogFilegroup node, TContext ctx){
        VisitCompound(node, ctx);
    }
    /// <summary>
    /// BeforeChildren and AfterChildren are separate requests from EnterNode and ExitNode. Each one
    /// forwards to its own compound counterpart, so overriding one pair of hooks leaves the other
    /// pair on the default path.
    /// </summary>
    [DelegateRequest(1, 164, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFulltextCatalogFilegroup(TSqlFulltextCatalogFilegroup node, TContext ctx){
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 164, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFulltextCatalogFilegroup(TSqlFulltextCatalogFilegroup node, TContext ctx){
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 164, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFulltextCatalogFilegroup(TSqlFulltextCatalogFilegroup node, TContext ctx){
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 164, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFulltextCatalogFilegroup(TSqlFulltextCatalogFilegroup node, TContext ctx){
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The path node follows the same pattern as the filegroup node under number 165. Its five
    /// hooks each forward to the compound hook of the same kind.
    /// </summary>
    [DelegateRequest(1, 165, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitFulltextCatalogPath(TSqlFulltextCatalogPath node, TContext ctx){
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 165, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFulltextCatalogPath(TSqlFulltextCatalogPath node, TContext ctx){
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 165, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFulltextCatalogPath(TSqlFulltextCatalogPath node, TContext ctx){
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 165, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFulltextCatalogPath(TSqlFulltextCatalogPath node, TContext ctx){
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 165, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFulltextCatalogPath(TSqlFulltextCatalogPath node, TContext ctx){
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Unlike the filegroup and path hooks, these calls cast to SqlCompound. The cast binds each
    /// call to the overload whose parameter is SqlCompound, whatever other overload might fit
    /// TSqlInlineOption more closely. All five hooks for number 166 use the same cast.
    /// </summary>
    [DelegateRequest(1, 166, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitInlineOption(TSqlInlineOption node, TContext ctx){
        VisitCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 166, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInlineOption(TSqlInlineOption node, TContext ctx){
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 166, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInlineOption(TSqlInlineOption node, TContext ctx){
        AfterChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 166, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInlineOption(TSqlInlineOption node, TContext ctx){
        EnterNodeCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 166, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInlineOption(TSqlInlineOption node, TContext ctx){
        ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The cast to SqlCreateIndex is what makes this a forward rather than a self-call. Without it,
    /// overload resolution would pick this very method, whose parameter matches TSqlCreateIndex
    /// exactly, and the call would recurse until the stack overflows. With the cast, this method no
    /// longer applies and the overload taking SqlCreateIndex runs.
    /// </summary>
    [DelegateRequest(1, 167, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateIndex(TSqlCreateIndex node, TContext ctx){
        VisitCreateIndex((SqlCreateIndex)node, ctx);
    }
    [DelegateRequest(1, 167, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateIndex(TSqlCreateIndex node, TContext ctx){
        // As in the Visit hook above, removing the cast would make this method call itself instead
        // of the SqlCreateIndex overload; the same holds for the three hooks that follow.
        BeforeChildrenCreateIndex((SqlCreateIndex)node, ctx);
    }
    [DelegateRequest(1, 167, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateIndex(TSqlCreateIndex node, TContext ctx){
        AfterChildrenCreateIndex((SqlCreateIndex)node, ctx);
    }
    [DelegateRequest(1, 167, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateIndex(TSqlCreateIndex node, TContext ctx){
        EnterNodeCreateIndex((SqlCreateIndex)node, ctx);
    }
    [DelegateRequest(1, 167, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateIndex(TSqlCreateIndex node, TContext ctx){
        ExitNodeCreateIndex((SqlCreateIndex)node, ctx);
    }
    /// <summary>
    /// The index kind node is forwarded to the CreateIndexProperties hooks rather than the
    /// CreateIndex ones. Overriding the CREATE INDEX handlers therefore does not reach this node.
    /// The method names differ from their targets, so no cast is needed to avoid a self-call.
    /// </summary>
    [DelegateRequest(1, 168, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateIndexKind(TSqlCreateIndexKind node, TContext ctx){
        VisitCreateIndexProperties(node, ctx);
    }
    [DelegateRequest(1, 168, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateIndexKind(TSqlCreateIndexKind node, TContext ctx){
        BeforeChildrenCreateIndexProperties(node, ctx);
    }
    [DelegateRequest(1, 168, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateIndexKind(TSqlCreateIndexKind node, TContext ctx){
        AfterChildrenCreateIndexProperties(node, ctx);
    }
    [DelegateRequest(1, 168, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateIndexKind(TSqlCreateIndexKind node, TContext ctx){
        // EnterNode and ExitNode for number 168 go to the properties hooks as well, so all five
        // requests for the kind node end up in the same family of handlers.
        EnterNodeCreateIndexProperties(node, ctx);
    }
    [DelegateRequest(1, 168, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateIndexKind(TSqlCreateIndexKind node, TContext ctx){
        ExitNodeCreateIndexProperties(node, ctx);
    }
    /// <summary>
    /// The INCLUDE column list node, number 169, is handled as a plain compound, with no cast, like
    /// the filegroup and path nodes.
    /// </summary>
    [DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitIncludeColumns(TSqlIncludeColumns node, TContext ctx){
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIncludeColumns(TSqlIncludeColumns node, TContext ctx){
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIncludeColumns(TSqlIncludeColumns node, TContext ctx){
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIncludeColumns(TSqlIncludeColumns node, TContext ctx){
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 169, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIncludeColumns(TSqlIncludeColumns node, TContext ctx){
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The index USING clause, number 170, also falls through to the compound hooks. A subclass
    /// that needs to tell it apart from other compounds must override these methods, because the
    /// compound hook receives it only as a compound.
    /// </summary>
    [DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitIndexUsingClause(TSqlIndexUsingClause node, TContext ctx){
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexUsingClause(TSqlIndexUsingClause node, TContext ctx){
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexUsingClause(TSqlIndexUsingClause node, TContext ctx){
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexUsingClause(TSqlIndexUsingClause node, TContext ctx){
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 170, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexUsingClause(TSqlIndexUsingClause node, TContext ctx){
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Numbers 171 to 173 all forward to the data definition hooks. Overriding, for example,
    /// VisitDataDefinitionLanguage therefore changes login, partition function and partition scheme
    /// statements together. An override here affects only the login statement.
    /// </summary>
    [DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateLoginStatement(TSqlCreateLoginStatement node, TContext ctx){
        VisitDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateLoginStatement(TSqlCreateLoginStatement node, TContext ctx){
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateLoginStatement(TSqlCreateLoginStatement node, TContext ctx){
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateLoginStatement(TSqlCreateLoginStatement node, TContext ctx){
        EnterNodeDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 171, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateLoginStatement(TSqlCreateLoginStatement node, TContext ctx){
        ExitNodeDataDefinitionLanguage(node, ctx);
    }
    /// <summary>
    /// The partition function statement, number 172, uses the same data definition hooks as the
    /// login statement above.
    /// </summary>
    [DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreatePartitionFunction(TSqlCreatePartitionFunction node, TContext ctx){
        VisitDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreatePartitionFunction(TSqlCreatePartitionFunction node, TContext ctx){
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreatePartitionFunction(TSqlCreatePartitionFunction node, TContext ctx){
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreatePartitionFunction(TSqlCreatePartitionFunction node, TContext ctx){
        EnterNodeDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 172, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreatePartitionFunction(TSqlCreatePartitionFunction node, TContext ctx){
        ExitNodeDataDefinitionLanguage(node, ctx);
    }
    /// <summary>
    /// The partition scheme statement, number 173, completes the group of three statement types
    /// that share the data definition handlers.
    /// </summary>
    [DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreatePartitionScheme(TSqlCreatePartitionScheme node, TContext ctx){
        VisitDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreatePartitionScheme(TSqlCreatePartitionScheme node, TContext ctx){
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreatePartitionScheme(TSqlCreatePartitionScheme node, TContext ctx){
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreatePartitionScheme(TSqlCreatePartitionScheme node, TContext ctx){
        EnterNodeDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(1, 173, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreatePartitionScheme(TSqlCreatePartitionScheme node, TContext ctx){
        ExitNodeDataDefinitionLanguage(node, ctx);
    }
    /// <summary>
    /// The start of a CREATE PROCEDURE is passed to the ProcedureStart hooks under number 174. Code
    /// that overrides those hooks sees this node through that broader handler unless these methods
    /// are overridden too.
    /// </summary>
    [DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateProcedureStart(TSqlCreateProcedureStart node, TContext ctx){
        VisitProcedureStart(node, ctx);
    }
    [DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProcedureStart(TSqlCreateProcedureStart node, TContext ctx){
        BeforeChildrenProcedureStart(node, ctx);
    }
    [DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateProcedureStart(TSqlCreateProcedureStart node, TContext ctx){
        AfterChildrenProcedureStart(node, ctx);
    }
    [DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateProcedureStart(TSqlCreateProcedureStart node, TContext ctx){
        EnterNodeProcedureStart(node, ctx);
    }
    [DelegateRequest(1, 174, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateProcedureStart(TSqlCreateProcedureStart node, TContext ctx){
        ExitNodeProcedureStart(node, ctx);
    }
    /// <summary>
    /// The encryption option, number 175, goes back to the compound hooks and uses the explicit
    /// SqlCompound cast, just as the inline option does. The call therefore binds to the overload
    /// taking SqlCompound.
    /// </summary>
    [DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitEncryptionOption(TSqlEncryptionOption node, TContext ctx){
        VisitCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncryptionOption(TSqlEncryptionOption node, TContext ctx){
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncryptionOption(TSqlEncryptionOption node, TContext ctx){
        AfterChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncryptionOption(TSqlEncryptionOption node, TContext ctx){
        EnterNodeCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 175, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncryptionOption(TSqlEncryptionOption node, TContext ctx){
        ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The execute option, number 176, repeats the pattern of casting to SqlCompound before
    /// forwarding, in all five of its hooks.
    /// </summary>
    [DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExecuteOption(TSqlExecuteOption node, TContext ctx){
        VisitCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExecuteOption(TSqlExecuteOption node, TContext ctx){
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExecuteOption(TSqlExecuteOption node, TContext ctx){
        AfterChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExecuteOption(TSqlExecuteOption node, TContext ctx){
        EnterNodeCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 176, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExecuteOption(TSqlExecuteOption node, TContext ctx){
        ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The external name option, number 177, is also cast to SqlCompound. Its hooks forward exactly
    /// as the encryption and execute options do, so by default these three option nodes are handled
    /// alike.
    /// </summary>
    [DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExternalNameOption(TSqlExternalNameOption node, TContext ctx){
        VisitCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalNameOption(TSqlExternalNameOption node, TContext ctx){
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalNameOption(TSqlExternalNameOption node, TContext ctx){
        AfterChildrenCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalNameOption(TSqlExternalNameOption node, TContext ctx){
        EnterNodeCompound((SqlCompound)node, ctx);
    }
    [DelegateRequest(1, 177, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalNameOption(TSqlExternalNameOption node, TContext ctx){
        ExitNodeCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The FOR REPLICATION clause, number 178, is cast to SqlCompound before the Visit call. A
    /// subclass overriding VisitCompound sees it only as a compound.
    /// </summary>
    [DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForReplicationClause(TSqlForReplicationClause node, TContext ctx){
        VisitCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The same cast binds this call to the SqlCompound overload of the before-children hook.
    /// </summary>
    [DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForReplicationClause(TSqlForReplicationClause node, TContext ctx){
        BeforeChildrenCompound((SqlCompound)node, ctx);
    }
    /// <summary>
    /// The after-children hook for number 178 forwards the same way, still casting to SqlCompound.
    /// </summary>
    [DelegateRequest(1, 178, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForReplicationClause(TSqlForReplicationClause node, TContext ctx){
        AfterChildrenCompound((SqlCompound)node, ctx);
    }
}
}
