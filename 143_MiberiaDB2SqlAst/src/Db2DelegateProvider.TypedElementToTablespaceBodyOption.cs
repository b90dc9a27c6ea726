/*
 * Supplies one virtual hook per visitor stage (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode) for a set of DB2 syntax-tree node kinds, each tagged with a DelegateRequest attribute
 * carrying a group number shared by that kind's hooks and the stage it serves. Every hook forwards
 * the same node and context unchanged to the same-stage hook of another node kind, forming chains
 * such as CalculationOperation to BinaryOperation to Expr, or ManagedBy to TablespaceBodyOption to
 * Compound. Most chains end in the Db2Compound hooks, which hand over to the base provider's
 * Compound hooks. A subclass overrides one hook to change one kind and stage, or a shared hook to
 * change every kind routed through it. No state is kept here.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

[DelegateProviderRoot] public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// ExitNode hook for TypedElement nodes in group 529; it defers to the Compound exit hook, so
    /// Compound-level exit handling runs for these nodes unless this method is overridden.
    /// </summary>
    [DelegateRequest(1, 529, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypedElement(Db2TypedElement node,TContext ctx)
    {
        // Without a base prefix, overload resolution prefers the Db2Compound overload declared in
        // this class whenever the node converts to Db2Compound, so a subclass override of
        // ExitNodeCompound also sees these nodes.
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// TypedTableHierarchy hooks, group 530: each of the five stages defers to the matching
    /// Compound hook, so overriding only EnterNodeCompound, for example, also changes how these
    /// nodes are entered.
    /// </summary>
    [DelegateRequest(1, 530, VisitorRequest.Visit)]
    protected virtual void VisitTypedTableHierarchy(Db2TypedTableHierarchy node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 530, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypedTableHierarchy(Db2TypedTableHierarchy node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 530, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypedTableHierarchy(Db2TypedTableHierarchy node,TContext ctx)
    {
        // The stage is kept intact: the after-children hook maps to the after-children Compound
        // hook, never to another stage.
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 530, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypedTableHierarchy(Db2TypedTableHierarchy node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 530, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypedTableHierarchy(Db2TypedTableHierarchy node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// ViewDefinition hooks, group 531, follow the same pattern and reach the Compound hooks one
    /// step down.
    /// </summary>
    [DelegateRequest(1, 531, VisitorRequest.Visit)]
    protected virtual void VisitViewDefinition(Db2ViewDefinition node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 531, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenViewDefinition(Db2ViewDefinition node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 531, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenViewDefinition(Db2ViewDefinition node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 531, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeViewDefinition(Db2ViewDefinition node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 531, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeViewDefinition(Db2ViewDefinition node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// Db2Compound hooks, group 532, are the common middle of most chains here. Each forwards to
    /// the inherited Compound hook. For example, EnterNodeImportingOption calls EnterNodeCompound
    /// here, which then calls base.EnterNodeCompound.
    /// </summary>
    [DelegateRequest(1, 532, VisitorRequest.Visit)]
    protected virtual void VisitCompound(Db2Compound node, TContext ctx)
    {
        // The base prefix is required: an unqualified VisitCompound call with a Db2Compound
        // argument would bind back to this same overload and recurse without end.
        base.VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 532, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(Db2Compound node, TContext ctx)
    {
        base.BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 532, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(Db2Compound node, TContext ctx)
    {
        base.AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 532, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(Db2Compound node, TContext ctx)
    {
        // A base call is not dispatched virtually, so it always reaches the inherited
        // implementation even if a subclass overrides that inherited method.
        base.EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 532, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(Db2Compound node, TContext ctx)
    {
        base.ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// ImportingOption hooks, group 533, route each stage to the Db2Compound hooks above.
    /// </summary>
    [DelegateRequest(1, 533, VisitorRequest.Visit)]
    protected virtual void VisitImportingOption(Db2ImportingOption node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 533, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportingOption(Db2ImportingOption node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 533, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportingOption(Db2ImportingOption node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 533, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportingOption(Db2ImportingOption node,TContext ctx)
    {
        // An override here affects only ImportingOption nodes, while an override of
        // EnterNodeCompound affects these nodes and every other kind routed to it.
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 533, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportingOption(Db2ImportingOption node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// PartitionArgument hooks, group 534, likewise route each stage to the Compound hooks.
    /// </summary>
    [DelegateRequest(1, 534, VisitorRequest.Visit)]
    protected virtual void VisitPartitionArgument(Db2PartitionArgument node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 534, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionArgument(Db2PartitionArgument node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 534, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionArgument(Db2PartitionArgument node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 534, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionArgument(Db2PartitionArgument node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 534, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionArgument(Db2PartitionArgument node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// SubqueryTableDefinition hooks, group 535, forward to the TableContentsSource hooks instead
    /// of Compound, so their behaviour follows whatever those hooks do.
    /// </summary>
    [DelegateRequest(1, 535, VisitorRequest.Visit)]
    protected virtual void VisitSubqueryTableDefinition(Db2SubqueryTableDefinition node,TContext ctx)
    {
        // The node is passed as-is, so the TableContentsSource hook receives the subquery table
        // definition itself.
        VisitTableContentsSource(node,ctx);
    }
    [DelegateRequest(1, 535, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubqueryTableDefinition(Db2SubqueryTableDefinition node,TContext ctx)
    {
        BeforeChildrenTableContentsSource(node,ctx);
    }
    [DelegateRequest(1, 535, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubqueryTableDefinition(Db2SubqueryTableDefinition node,TContext ctx)
    {
        AfterChildrenTableContentsSource(node,ctx);
    }
    [DelegateRequest(1, 535, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubqueryTableDefinition(Db2SubqueryTableDefinition node,TContext ctx)
    {
        EnterNodeTableContentsSource(node,ctx);
    }
    [DelegateRequest(1, 535, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubqueryTableDefinition(Db2SubqueryTableDefinition node,TContext ctx)
    {
        ExitNodeTableContentsSource(node,ctx);
    }
    /// <summary>
    /// XmlSchemaElement hooks, group 536, route each stage to the Compound hooks.
    /// </summary>
    [DelegateRequest(1, 536, VisitorRequest.Visit)]
    protected virtual void VisitXmlSchemaElement(Db2XmlSchemaElement node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 536, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlSchemaElement(Db2XmlSchemaElement node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 536, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlSchemaElement(Db2XmlSchemaElement node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 536, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlSchemaElement(Db2XmlSchemaElement node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 536, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlSchemaElement(Db2XmlSchemaElement node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// BinaryOperation hooks, group 537, defer to the Expr hooks. They are the shared step for
    /// CalculationOperation and EvaluationOperation, so an override here covers both of those
    /// kinds.
    /// </summary>
    [DelegateRequest(1, 537, VisitorRequest.Visit)]
    protected virtual void VisitBinaryOperation(Db2BinaryOperation node,TContext ctx)
    {
        VisitExpr(node,ctx);
    }
    [DelegateRequest(1, 537, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBinaryOperation(Db2BinaryOperation node,TContext ctx)
    {
        BeforeChildrenExpr(node,ctx);
    }
    [DelegateRequest(1, 537, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBinaryOperation(Db2BinaryOperation node,TContext ctx)
    {
        AfterChildrenExpr(node,ctx);
    }
    [DelegateRequest(1, 537, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBinaryOperation(Db2BinaryOperation node,TContext ctx)
    {
        EnterNodeExpr(node,ctx);
    }
    [DelegateRequest(1, 537, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBinaryOperation(Db2BinaryOperation node,TContext ctx)
    {
        ExitNodeExpr(node,ctx);
    }
    /// <summary>
    /// CalculationOperation hooks, group 538, go two levels deep: VisitCalculationOperation calls
    /// VisitBinaryOperation, which calls VisitExpr.
    /// </summary>
    [DelegateRequest(1, 538, VisitorRequest.Visit)]
    protected virtual void VisitCalculationOperation(Db2CalculationOperation node,TContext ctx)
    {
        // Routing through VisitBinaryOperation rather than straight to VisitExpr lets a
        // BinaryOperation override take effect for calculation nodes.
        VisitBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 538, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalculationOperation(Db2CalculationOperation node,TContext ctx)
    {
        BeforeChildrenBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 538, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalculationOperation(Db2CalculationOperation node,TContext ctx)
    {
        AfterChildrenBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 538, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalculationOperation(Db2CalculationOperation node,TContext ctx)
    {
        EnterNodeBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 538, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalculationOperation(Db2CalculationOperation node,TContext ctx)
    {
        ExitNodeBinaryOperation(node,ctx);
    }
    /// <summary>
    /// EvaluationOperation hooks, group 539, use the same two-level chain through the
    /// BinaryOperation hooks to the Expr hooks.
    /// </summary>
    [DelegateRequest(1, 539, VisitorRequest.Visit)]
    protected virtual void VisitEvaluationOperation(Db2EvaluationOperation node,TContext ctx)
    {
        VisitBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 539, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEvaluationOperation(Db2EvaluationOperation node,TContext ctx)
    {
        BeforeChildrenBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 539, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEvaluationOperation(Db2EvaluationOperation node,TContext ctx)
    {
        AfterChildrenBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 539, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEvaluationOperation(Db2EvaluationOperation node,TContext ctx)
    {
        EnterNodeBinaryOperation(node,ctx);
    }
    [DelegateRequest(1, 539, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEvaluationOperation(Db2EvaluationOperation node,TContext ctx)
    {
        ExitNodeBinaryOperation(node,ctx);
    }
    /// <summary>
    /// DataFilterOptions hooks, group 540, call the base provider's Compound hooks directly and
    /// skip the Db2Compound hooks of this class. A subclass override of, say,
    /// VisitCompound(Db2Compound, TContext) therefore does not run for these nodes, while the other
    /// Compound-routed kinds here do reach it.
    /// </summary>
    [DelegateRequest(1, 540, VisitorRequest.Visit)]
    protected virtual void VisitDataFilterOptions(Db2DataFilterOptions node, TContext ctx)
    {
        // Because this is a base call, the inherited VisitCompound runs even if a subclass
        // overrides that inherited method.
        base.VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 540, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataFilterOptions(Db2DataFilterOptions node, TContext ctx)
    {
        base.BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 540, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataFilterOptions(Db2DataFilterOptions node, TContext ctx)
    {
        base.AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 540, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataFilterOptions(Db2DataFilterOptions node, TContext ctx)
    {
        base.EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 540, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataFilterOptions(Db2DataFilterOptions node, TContext ctx)
    {
        base.ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// CreateTablespaceMode hooks, group 541, route each stage to the Db2Compound hooks.
    /// </summary>
    [DelegateRequest(1, 541, VisitorRequest.Visit)]
    protected virtual void VisitCreateTablespaceMode(Db2CreateTablespaceMode node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 541, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTablespaceMode(Db2CreateTablespaceMode node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 541, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTablespaceMode(Db2CreateTablespaceMode node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 541, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTablespaceMode(Db2CreateTablespaceMode node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 541, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTablespaceMode(Db2CreateTablespaceMode node,TContext ctx)
    {
        ExitNodeCompound(node,ctx);
    }
    /// <summary>
    /// ManagedBy hooks, group 542, forward to the TablespaceBodyOption hooks, giving a three-step
    /// chain. For example, ExitNodeManagedBy calls ExitNodeTablespaceBodyOption, which calls
    /// ExitNodeCompound, which calls base.ExitNodeCompound.
    /// </summary>
    [DelegateRequest(1, 542, VisitorRequest.Visit)]
    protected virtual void VisitManagedBy(Db2ManagedBy node,TContext ctx)
    {
        VisitTablespaceBodyOption(node,ctx);
    }
    [DelegateRequest(1, 542, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenManagedBy(Db2ManagedBy node,TContext ctx)
    {
        BeforeChildrenTablespaceBodyOption(node,ctx);
    }
    [DelegateRequest(1, 542, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenManagedBy(Db2ManagedBy node,TContext ctx)
    {
        AfterChildrenTablespaceBodyOption(node,ctx);
    }
    [DelegateRequest(1, 542, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeManagedBy(Db2ManagedBy node,TContext ctx)
    {
        // Overriding EnterNodeTablespaceBodyOption changes entry for ManagedBy nodes too, because
        // this call passes through it first.
        EnterNodeTablespaceBodyOption(node,ctx);
    }
    [DelegateRequest(1, 542, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeManagedBy(Db2ManagedBy node,TContext ctx)
    {
        ExitNodeTablespaceBodyOption(node,ctx);
    }
    /// <summary>
    /// TablespaceBodyOption hooks, group 543, are the shared step between ManagedBy and Compound.
    /// Each stage defers to the matching Db2Compound hook, so Compound overrides still apply to
    /// both kinds unless a hook here is overridden without calling on.
    /// </summary>
    [DelegateRequest(1, 543, VisitorRequest.Visit)]
    protected virtual void VisitTablespaceBodyOption(Db2TablespaceBodyOption node,TContext ctx)
    {
        VisitCompound(node,ctx);
    }
    [DelegateRequest(1, 543, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablespaceBodyOption(Db2TablespaceBodyOption node,TContext ctx)
    {
        BeforeChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 543, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablespaceBodyOption(Db2TablespaceBodyOption node,TContext ctx)
    {
        AfterChildrenCompound(node,ctx);
    }
    [DelegateRequest(1, 543, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablespaceBodyOption(Db2TablespaceBodyOption node,TContext ctx)
    {
        EnterNodeCompound(node,ctx);
    }
    [DelegateRequest(1, 543, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablespaceBodyOption(Db2TablespaceBodyOption node,TContext ctx)
    {
        // The last step of the tablespace chain before the inherited Compound exit logic.
        ExitNodeCompound(node,ctx);
    }
}
