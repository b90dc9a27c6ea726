/*
 * Routes T-SQL syntax-tree nodes to the handlers of broader node kinds while a visitor walks a
 * tree. Each node type has a block of protected virtual methods sharing one number in their
 * DelegateRequest attribute, one method per VisitorRequest stage (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode). Every method passes the same node and context, unchanged,
 * to the handler for the same stage of a wider category: unique column constraints, the constraint
 * WITH options, compound nodes, table elements or history-table options. A subclass changes one
 * node type at one stage by overriding that single method, and it can call the base version to
 * keep the default forwarding. The context type TContext is never inspected here; it is only
 * handed on.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Stage handlers for TSqlUniqueColumnConstraint, grouped under number 212. All five go to the
    /// same-stage method of SqlDelegateProvider through base. This call is bound at compile time to
    /// the base implementation, so it does not dispatch back into an override declared in a
    /// subclass.
    /// </summary>
    [DelegateRequest(212, VisitorRequest.Visit)]
    protected virtual void VisitUniqueColumnConstraint(TSqlUniqueColumnConstraint node, TContext ctx)
    {
        // The T-SQL node is passed where the base method expects its more general
        // unique-constraint type, so TSqlUniqueColumnConstraint must convert to that parameter
        // type.
        base.VisitUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(212, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniqueColumnConstraint(TSqlUniqueColumnConstraint node, TContext ctx)
    {
        base.BeforeChildrenUniqueColumnConstraint(node, ctx);
    }

    /// <summary>
    /// AfterChildren is paired with BeforeChildren of the same number, so logic split across the
    /// two should keep them symmetric. For example, an override that pushes a scope onto ctx in
    /// BeforeChildren should pop it here.
    /// </summary>
    [DelegateRequest(212, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniqueColumnConstraint(TSqlUniqueColumnConstraint node, TContext ctx)
    {
        base.AfterChildrenUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(212, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniqueColumnConstraint(TSqlUniqueColumnConstraint node, TContext ctx)
    {
        base.EnterNodeUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(212, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniqueColumnConstraint(TSqlUniqueColumnConstraint node, TContext ctx)
    {
        base.ExitNodeUniqueColumnConstraint(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlUniqueIndexColumnConstraint, grouped under number 213. They reuse the
    /// unique-column-constraint stage methods of the base class, not this class's group-212
    /// methods. An override of VisitUniqueColumnConstraint(TSqlUniqueColumnConstraint, TContext) in
    /// a subclass therefore does not run for index constraints, and behaviour meant for both node
    /// types has to be overridden in both groups.
    /// </summary>
    [DelegateRequest(213, VisitorRequest.Visit)]
    protected virtual void VisitUniqueIndexColumnConstraint(TSqlUniqueIndexColumnConstraint node, TContext ctx)
    {
        // Resolves to the base class member because of base., so any subclass logic for group 212
        // is skipped here.
        base.VisitUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(213, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniqueIndexColumnConstraint(TSqlUniqueIndexColumnConstraint node, TContext ctx)
    {
        base.BeforeChildrenUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(213, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniqueIndexColumnConstraint(TSqlUniqueIndexColumnConstraint node, TContext ctx)
    {
        base.AfterChildrenUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(213, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniqueIndexColumnConstraint(TSqlUniqueIndexColumnConstraint node, TContext ctx)
    {
        base.EnterNodeUniqueColumnConstraint(node, ctx);
    }

    [DelegateRequest(213, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniqueIndexColumnConstraint(TSqlUniqueIndexColumnConstraint node, TContext ctx)
    {
        base.ExitNodeUniqueColumnConstraint(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlWithFillFactor, grouped under number 214. Each calls the unqualified
    /// UniqueColumnConstraintWith handler for its stage.
    /// </summary>
    [DelegateRequest(214, VisitorRequest.Visit)]
    protected virtual void VisitWithFillFactor(TSqlWithFillFactor node, TContext ctx)
    {
        // The unqualified call resolves like any member call, so it reaches the most-derived
        // override of VisitUniqueColumnConstraintWith if that member is virtual and overridden.
        // This differs from the base.-qualified calls in groups 212 and 213.
        VisitUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(214, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithFillFactor(TSqlWithFillFactor node, TContext ctx)
    {
        BeforeChildrenUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(214, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithFillFactor(TSqlWithFillFactor node, TContext ctx)
    {
        AfterChildrenUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(214, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithFillFactor(TSqlWithFillFactor node, TContext ctx)
    {
        EnterNodeUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(214, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithFillFactor(TSqlWithFillFactor node, TContext ctx)
    {
        ExitNodeUniqueColumnConstraintWith(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlWithIndexOption, grouped under number 215. They share the
    /// UniqueColumnConstraintWith handlers with the fill-factor group, so an override of a shared
    /// handler changes both node types at once. To affect only index options, override the methods
    /// in this group.
    /// </summary>
    [DelegateRequest(215, VisitorRequest.Visit)]
    protected virtual void VisitWithIndexOption(TSqlWithIndexOption node, TContext ctx)
    {
        VisitUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(215, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithIndexOption(TSqlWithIndexOption node, TContext ctx)
    {
        BeforeChildrenUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(215, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithIndexOption(TSqlWithIndexOption node, TContext ctx)
    {
        AfterChildrenUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(215, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithIndexOption(TSqlWithIndexOption node, TContext ctx)
    {
        EnterNodeUniqueColumnConstraintWith(node, ctx);
    }

    [DelegateRequest(215, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithIndexOption(TSqlWithIndexOption node, TContext ctx)
    {
        ExitNodeUniqueColumnConstraintWith(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlXMLCompression, grouped under number 216. The node has no handler
    /// specific to its kind and is treated as a generic compound node at every stage.
    /// </summary>
    [DelegateRequest(216, VisitorRequest.Visit)]
    protected virtual void VisitXMLCompression(TSqlXMLCompression node, TContext ctx)
    {
        // The call is unqualified, so a subclass override of VisitCompound also sees
        // XML-compression nodes. The base.-qualified groups 218 to 220 do not reach such an
        // override.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(216, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXMLCompression(TSqlXMLCompression node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(216, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXMLCompression(TSqlXMLCompression node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(216, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXMLCompression(TSqlXMLCompression node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(216, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXMLCompression(TSqlXMLCompression node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlColumnSetDefinition, grouped under number 217. A column set is
    /// handled like any other table element, so logic written for TableElement also runs for it.
    /// </summary>
    [DelegateRequest(217, VisitorRequest.Visit)]
    protected virtual void VisitColumnSetDefinition(TSqlColumnSetDefinition node, TContext ctx)
    {
        VisitTableElement(node, ctx);
    }

    [DelegateRequest(217, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnSetDefinition(TSqlColumnSetDefinition node, TContext ctx)
    {
        BeforeChildrenTableElement(node, ctx);
    }

    [DelegateRequest(217, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnSetDefinition(TSqlColumnSetDefinition node, TContext ctx)
    {
        AfterChildrenTableElement(node, ctx);
    }

    [DelegateRequest(217, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnSetDefinition(TSqlColumnSetDefinition node, TContext ctx)
    {
        EnterNodeTableElement(node, ctx);
    }

    [DelegateRequest(217, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnSetDefinition(TSqlColumnSetDefinition node, TContext ctx)
    {
        ExitNodeTableElement(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlFileStreamOnOption, grouped under number 218. They forward to the
    /// compound handlers through base., so they run the SqlDelegateProvider implementation even
    /// when a subclass overrides VisitCompound or its siblings.
    /// </summary>
    [DelegateRequest(218, VisitorRequest.Visit)]
    protected virtual void VisitFileStreamOnOption(TSqlFileStreamOnOption node, TContext ctx)
    {
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(218, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileStreamOnOption(TSqlFileStreamOnOption node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(218, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileStreamOnOption(TSqlFileStreamOnOption node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(218, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileStreamOnOption(TSqlFileStreamOnOption node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(218, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileStreamOnOption(TSqlFileStreamOnOption node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlTextImageOn, grouped under number 219. Like group 218 they use
    /// base.-qualified compound calls, so compound-level overrides in subclasses are not applied to
    /// this node.
    /// </summary>
    [DelegateRequest(219, VisitorRequest.Visit)]
    protected virtual void VisitTextImageOn(TSqlTextImageOn node, TContext ctx)
    {
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(219, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTextImageOn(TSqlTextImageOn node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(219, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTextImageOn(TSqlTextImageOn node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(219, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTextImageOn(TSqlTextImageOn node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(219, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTextImageOn(TSqlTextImageOn node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlWithTableOption, grouped under number 220. They also use
    /// base.-qualified compound calls. A subclass that wants custom handling must override these
    /// methods directly rather than the compound ones.
    /// </summary>
    [DelegateRequest(220, VisitorRequest.Visit)]
    protected virtual void VisitWithTableOption(TSqlWithTableOption node, TContext ctx)
    {
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(220, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithTableOption(TSqlWithTableOption node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(220, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithTableOption(TSqlWithTableOption node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(220, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithTableOption(TSqlWithTableOption node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(220, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithTableOption(TSqlWithTableOption node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlTableIndex, grouped under number 221. An inline index is routed like
    /// a column set (group 217) through the unqualified TableElement handlers, so both reach the
    /// same table-element logic.
    /// </summary>
    [DelegateRequest(221, VisitorRequest.Visit)]
    protected virtual void VisitTableIndex(TSqlTableIndex node, TContext ctx)
    {
        VisitTableElement(node, ctx);
    }

    [DelegateRequest(221, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableIndex(TSqlTableIndex node, TContext ctx)
    {
        BeforeChildrenTableElement(node, ctx);
    }

    [DelegateRequest(221, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableIndex(TSqlTableIndex node, TContext ctx)
    {
        AfterChildrenTableElement(node, ctx);
    }

    [DelegateRequest(221, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableIndex(TSqlTableIndex node, TContext ctx)
    {
        EnterNodeTableElement(node, ctx);
    }

    [DelegateRequest(221, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableIndex(TSqlTableIndex node, TContext ctx)
    {
        ExitNodeTableElement(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlTableIndexColumnItem, grouped under number 222. Each column entry of
    /// an index is treated as a compound node, not as a table element like its parent index in
    /// group 221.
    /// </summary>
    [DelegateRequest(222, VisitorRequest.Visit)]
    protected virtual void VisitTableIndexColumnItem(TSqlTableIndexColumnItem node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(222, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableIndexColumnItem(TSqlTableIndexColumnItem node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(222, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableIndexColumnItem(TSqlTableIndexColumnItem node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(222, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableIndexColumnItem(TSqlTableIndexColumnItem node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(222, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableIndexColumnItem(TSqlTableIndexColumnItem node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlDataConsistencyCheck, grouped under number 223. It shares the
    /// HistoryTableOption handlers with TSqlHistoryTable in group 224, so both options look the
    /// same to code that overrides only the shared handlers.
    /// </summary>
    [DelegateRequest(223, VisitorRequest.Visit)]
    protected virtual void VisitDataConsistencyCheck(TSqlDataConsistencyCheck node, TContext ctx)
    {
        // The node must convert to the parameter type of VisitHistoryTableOption for this call to
        // compile.
        VisitHistoryTableOption(node, ctx);
    }

    [DelegateRequest(223, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataConsistencyCheck(TSqlDataConsistencyCheck node, TContext ctx)
    {
        BeforeChildrenHistoryTableOption(node, ctx);
    }

    [DelegateRequest(223, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataConsistencyCheck(TSqlDataConsistencyCheck node, TContext ctx)
    {
        AfterChildrenHistoryTableOption(node, ctx);
    }

    [DelegateRequest(223, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataConsistencyCheck(TSqlDataConsistencyCheck node, TContext ctx)
    {
        EnterNodeHistoryTableOption(node, ctx);
    }

    [DelegateRequest(223, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataConsistencyCheck(TSqlDataConsistencyCheck node, TContext ctx)
    {
        ExitNodeHistoryTableOption(node, ctx);
    }


    /// <summary>
    /// Stage handlers for TSqlHistoryTable, grouped under number 224. They forward to the same
    /// HistoryTableOption methods as group 223. To tell the two options apart, override this group
    /// or group 223 instead of the shared handlers.
    /// </summary>
    [DelegateRequest(224, VisitorRequest.Visit)]
    protected virtual void VisitHistoryTable(TSqlHistoryTable node, TContext ctx)
    {
        VisitHistoryTableOption(node, ctx);
    }

    [DelegateRequest(224, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHistoryTable(TSqlHistoryTable node, TContext ctx)
    {
        BeforeChildrenHistoryTableOption(node, ctx);
    }

    [DelegateRequest(224, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHistoryTable(TSqlHistoryTable node, TContext ctx)
    {
        AfterChildrenHistoryTableOption(node, ctx);
    }

    [DelegateRequest(224, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHistoryTable(TSqlHistoryTable node, TContext ctx)
    {
        EnterNodeHistoryTableOption(node, ctx);
    }

    [DelegateRequest(224, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHistoryTable(TSqlHistoryTable node, TContext ctx)
    {
        ExitNodeHistoryTableOption(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlOffMigrationState, grouped under number 225. It is handled as a plain
    /// compound node through unqualified calls.
    /// </summary>
    [DelegateRequest(225, VisitorRequest.Visit)]
    protected virtual void VisitOffMigrationState(TSqlOffMigrationState node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(225, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOffMigrationState(TSqlOffMigrationState node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(225, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOffMigrationState(TSqlOffMigrationState node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(225, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOffMigrationState(TSqlOffMigrationState node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(225, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOffMigrationState(TSqlOffMigrationState node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlOnTableStretchOptions, grouped under number 226. Each stage forwards
    /// to the matching compound handler and passes ctx on unchanged.
    /// </summary>
    [DelegateRequest(226, VisitorRequest.Visit)]
    protected virtual void VisitOnTableStretchOptions(TSqlOnTableStretchOptions node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(226, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOnTableStretchOptions(TSqlOnTableStretchOptions node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(226, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOnTableStretchOptions(TSqlOnTableStretchOptions node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(226, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOnTableStretchOptions(TSqlOnTableStretchOptions node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(226, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOnTableStretchOptions(TSqlOnTableStretchOptions node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Stage handlers for TSqlRetentionValue, grouped under number 227. Visit, BeforeChildren,
    /// AfterChildren and EnterNode each forward to the compound handler of the same stage.
    /// </summary>
    [DelegateRequest(227, VisitorRequest.Visit)]
    protected virtual void VisitRetentionValue(TSqlRetentionValue node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(227, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRetentionValue(TSqlRetentionValue node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(227, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRetentionValue(TSqlRetentionValue node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// EnterNode goes to EnterNodeCompound, like the earlier compound-routed groups. An override of
    /// EnterNodeCompound therefore sees retention values alongside XML compression, index column
    /// items, migration states and stretch options.
    /// </summary>
    [DelegateRequest(227, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRetentionValue(TSqlRetentionValue node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

}
