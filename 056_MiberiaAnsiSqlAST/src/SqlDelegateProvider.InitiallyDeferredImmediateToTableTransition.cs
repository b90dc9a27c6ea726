/*
 * Supplies the default visitor hooks for a set of SQL syntax-tree node types: table and unique
 * constraints, trigger action times, trigger definitions and their clauses, transition variables
 * and tables, and an OR punctuator. Each hook is a protected virtual method tagged with a
 * DelegateRequest attribute. The attribute carries a visitor request kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode) and a number shared by the hooks of one node type. By
 * default a hook hands its node and context on unchanged to the hook of the same kind for a
 * broader node family, such as Compound, ActionTime or TriggeredStatement. A subclass can change
 * one node type by overriding its specific hook, or a whole family by overriding the broader hook,
 * because the specific defaults reach it through virtual dispatch.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Abstract class for SQL delegate providers. This class serves as a base for specific SQL-related delegate implementations.
  /// Excluded from code coverage metrics to avoid impacting test coverage calculations.
  /// </summary>
  [DelegateProviderRoot]
  public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
  {
    #region SqlInitiallyDeferredImmediate
    /// <summary>
    /// SqlInitiallyDeferredImmediate is handled as a compound node by default, because its hooks
    /// call the Compound ones. An override of BeforeChildrenCompound in a subclass therefore also
    /// runs for this node, unless this hook is overridden as well.
    /// </summary>
    [DelegateRequest(0, 804, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInitiallyDeferredImmediate(SqlInitiallyDeferredImmediate node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Overriding only one of BeforeChildren and AfterChildren leaves the other on the Compound
    /// default. State that a subclass sets in one and clears in the other must therefore be handled
    /// by overriding both as a pair.
    /// </summary>
    [DelegateRequest(0, 804, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInitiallyDeferredImmediate(SqlInitiallyDeferredImmediate node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// The value 804 appears on every hook in this region and in no other region. A hook added for
    /// this node type should repeat 804 so it stays grouped with the rest of the type's hooks.
    /// </summary>
    [DelegateRequest(0, 804, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInitiallyDeferredImmediate(SqlInitiallyDeferredImmediate node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode mirrors EnterNode: both fall through to the Compound family. With no overrides,
    /// this node is entered and left the same way as any node whose hooks call the Compound ones.
    /// </summary>
    [DelegateRequest(0, 804, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInitiallyDeferredImmediate(SqlInitiallyDeferredImmediate node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlTableConstraintDefinition
    /// <summary>
    /// Table constraint definitions fall back to the TableElement family. Override this hook to
    /// give constraint definitions their own handling while leaving VisitTableElement unchanged for
    /// its other callers.
    /// </summary>
    [DelegateRequest(0, 805, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTableConstraintDefinition(SqlTableConstraintDefinition node, TContext ctx) => VisitTableElement(node, ctx);

    /// <summary>
    /// The node arrives typed as SqlTableConstraintDefinition and is passed to a method for a
    /// broader family. The call compiles only while that method's parameter accepts this node type,
    /// so the forwarding target must stay compatible if the node hierarchy changes.
    /// </summary>
    [DelegateRequest(0, 805, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableConstraintDefinition(SqlTableConstraintDefinition node, TContext ctx) => BeforeChildrenTableElement(node, ctx);

    /// <summary>
    /// ctx is passed through untouched. Any state a subclass wants to carry from one hook to
    /// another lives in the TContext instance the caller supplies, not in these defaults.
    /// </summary>
    [DelegateRequest(0, 805, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableConstraintDefinition(SqlTableConstraintDefinition node, TContext ctx) => AfterChildrenTableElement(node, ctx);

    /// <summary>
    /// These defaults neither inspect nor check node or ctx. They simply hand both arguments to the
    /// TableElement hook of the same kind.
    /// </summary>
    [DelegateRequest(0, 805, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableConstraintDefinition(SqlTableConstraintDefinition node, TContext ctx) => EnterNodeTableElement(node, ctx);

    /// <summary>
    /// All five hooks of this type target TableElement methods of the matching kind. Routing one
    /// kind to a different family would split a single node's handling across two families.
    /// </summary>
    [DelegateRequest(0, 805, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableConstraintDefinition(SqlTableConstraintDefinition node, TContext ctx) => ExitNodeTableElement(node, ctx);
    #endregion

    #region SqlUniqueConstraintDefinition - unique
    /// <summary>
    /// Unique constraints forward to the TableConstraint family, not to the
    /// TableConstraintDefinition hooks just above. An override of VisitTableConstraintDefinition is
    /// therefore not reached by unique constraints through these defaults, while an override of
    /// VisitTableConstraint is.
    /// </summary>
    [DelegateRequest(0, 806, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUniqueConstraintDefinition(SqlUniqueConstraintDefinition node, TContext ctx) => VisitTableConstraint(node, ctx);

    [DelegateRequest(0, 806, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniqueConstraintDefinition(SqlUniqueConstraintDefinition node, TContext ctx) => BeforeChildrenTableConstraint(node, ctx);

    /// <summary>
    /// An override that calls base.AfterChildrenUniqueConstraintDefinition(node, ctx) keeps the
    /// TableConstraint behaviour and adds to it. Leaving that call out replaces the behaviour for
    /// unique constraints only.
    /// </summary>
    [DelegateRequest(0, 806, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniqueConstraintDefinition(SqlUniqueConstraintDefinition node, TContext ctx) => AfterChildrenTableConstraint(node, ctx);

    [DelegateRequest(0, 806, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniqueConstraintDefinition(SqlUniqueConstraintDefinition node, TContext ctx) => EnterNodeTableConstraint(node, ctx);

    [DelegateRequest(0, 806, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniqueConstraintDefinition(SqlUniqueConstraintDefinition node, TContext ctx) => ExitNodeTableConstraint(node, ctx);
    #endregion

    #region SqlAfterActionTime
    /// <summary>
    /// Three action-time types share the ActionTime family. Example: visiting an
    /// SqlBeforeActionTime runs VisitBeforeActionTime, which calls VisitActionTime. A subclass that
    /// overrides only VisitActionTime thus sees After, Before and InsteadOf nodes alike, and tells
    /// them apart only by the node's runtime type or by overriding these specific hooks.
    /// </summary>
    [DelegateRequest(0, 807, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAfterActionTime(SqlAfterActionTime node, TContext ctx) => VisitActionTime(node, ctx);

    [DelegateRequest(0, 807, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAfterActionTime(SqlAfterActionTime node, TContext ctx) => BeforeChildrenActionTime(node, ctx);

    /// <summary>
    /// AfterChildren for this type lands in AfterChildrenActionTime. Work done there after the
    /// children of an After node also happens for the other two action-time types unless they are
    /// overridden separately.
    /// </summary>
    [DelegateRequest(0, 807, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAfterActionTime(SqlAfterActionTime node, TContext ctx) => AfterChildrenActionTime(node, ctx);

    [DelegateRequest(0, 807, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAfterActionTime(SqlAfterActionTime node, TContext ctx) => EnterNodeActionTime(node, ctx);

    [DelegateRequest(0, 807, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAfterActionTime(SqlAfterActionTime node, TContext ctx) => ExitNodeActionTime(node, ctx);
    #endregion

    #region SqlBeforeActionTime
    /// <summary>
    /// This region mirrors the one above, with 808 in place of 807. The forwarding targets are
    /// identical, so with no overrides the two node types behave the same.
    /// </summary>
    [DelegateRequest(0, 808, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBeforeActionTime(SqlBeforeActionTime node, TContext ctx) => VisitActionTime(node, ctx);

    [DelegateRequest(0, 808, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeforeActionTime(SqlBeforeActionTime node, TContext ctx) => BeforeChildrenActionTime(node, ctx);

    [DelegateRequest(0, 808, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeforeActionTime(SqlBeforeActionTime node, TContext ctx) => AfterChildrenActionTime(node, ctx);

    [DelegateRequest(0, 808, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeforeActionTime(SqlBeforeActionTime node, TContext ctx) => EnterNodeActionTime(node, ctx);

    [DelegateRequest(0, 808, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeforeActionTime(SqlBeforeActionTime node, TContext ctx) => ExitNodeActionTime(node, ctx);
    #endregion

    #region SqlInsteadOfActionTime
    /// <summary>
    /// InsteadOf nodes complete the three types routed to ActionTime. Their hooks carry 809 and
    /// otherwise match the two regions above line for line.
    /// </summary>
    [DelegateRequest(0, 809, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitInsteadOfActionTime(SqlInsteadOfActionTime node, TContext ctx) => VisitActionTime(node, ctx);

    [DelegateRequest(0, 809, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsteadOfActionTime(SqlInsteadOfActionTime node, TContext ctx) => BeforeChildrenActionTime(node, ctx);

    [DelegateRequest(0, 809, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsteadOfActionTime(SqlInsteadOfActionTime node, TContext ctx) => AfterChildrenActionTime(node, ctx);

    [DelegateRequest(0, 809, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsteadOfActionTime(SqlInsteadOfActionTime node, TContext ctx) => EnterNodeActionTime(node, ctx);

    [DelegateRequest(0, 809, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsteadOfActionTime(SqlInsteadOfActionTime node, TContext ctx) => ExitNodeActionTime(node, ctx);
    #endregion

    #region SqlBeginAtomicTriggeredStatement
    /// <summary>
    /// Both the BeginAtomic and Procedure triggered statements fall to the TriggeredStatement
    /// family. Overriding VisitTriggeredStatement covers both, while overriding this hook narrows a
    /// change to the BeginAtomic form alone.
    /// </summary>
    [DelegateRequest(0, 810, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBeginAtomicTriggeredStatement(SqlBeginAtomicTriggeredStatement node, TContext ctx) => VisitTriggeredStatement(node,ctx);

    [DelegateRequest(0, 810, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginAtomicTriggeredStatement(SqlBeginAtomicTriggeredStatement node, TContext ctx) => BeforeChildrenTriggeredStatement(node, ctx);

    /// <summary>
    /// AfterChildrenTriggeredStatement receives this node typed only as its family. An override
    /// there that needs BeginAtomic details has to test the runtime type or be moved to this hook.
    /// </summary>
    [DelegateRequest(0, 810, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginAtomicTriggeredStatement(SqlBeginAtomicTriggeredStatement node, TContext ctx) => AfterChildrenTriggeredStatement(node, ctx);

    [DelegateRequest(0, 810, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginAtomicTriggeredStatement(SqlBeginAtomicTriggeredStatement node, TContext ctx) => EnterNodeTriggeredStatement(node, ctx);

    [DelegateRequest(0, 810, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginAtomicTriggeredStatement(SqlBeginAtomicTriggeredStatement node, TContext ctx) => ExitNodeTriggeredStatement(node, ctx);
    #endregion

    #region SqlCreateTrigger
    /// <summary>
    /// Trigger creation is routed to the DataDefinitionLanguage family. Any handling a subclass
    /// gives that family also runs for SqlCreateTrigger nodes; override these hooks to exclude them
    /// or to add trigger-specific work.
    /// </summary>
    [DelegateRequest(0, 811, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateTrigger(SqlCreateTrigger node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(0, 811, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTrigger(SqlCreateTrigger node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(0, 811, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTrigger(SqlCreateTrigger node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode here pass to the DataDefinitionLanguage pair. Keeping both overridden
    /// together avoids entering through one family and leaving through another.
    /// </summary>
    [DelegateRequest(0, 811, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTrigger(SqlCreateTrigger node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(0, 811, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTrigger(SqlCreateTrigger node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
    #endregion

    #region SqlCreateTriggerStart
    /// <summary>
    /// The trigger start node goes to the TriggerStart family rather than to the CreateTrigger
    /// hooks above. The two node types are handled independently, so changing one set of hooks does
    /// not alter the other.
    /// </summary>
    [DelegateRequest(0, 812, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateTriggerStart(SqlCreateTriggerStart node, TContext ctx) => VisitTriggerStart(node, ctx);

    [DelegateRequest(0, 812, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTriggerStart(SqlCreateTriggerStart node, TContext ctx) => BeforeChildrenTriggerStart(node, ctx);

    [DelegateRequest(0, 812, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTriggerStart(SqlCreateTriggerStart node, TContext ctx) => AfterChildrenTriggerStart(node, ctx);

    /// <summary>
    /// EnterNodeTriggerStart is the only family hook these defaults reach for this node. Overriding
    /// that family hook changes every node type whose hooks call it.
    /// </summary>
    [DelegateRequest(0, 812, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTriggerStart(SqlCreateTriggerStart node, TContext ctx) => EnterNodeTriggerStart(node, ctx);

    [DelegateRequest(0, 812, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTriggerStart(SqlCreateTriggerStart node, TContext ctx) => ExitNodeTriggerStart(node, ctx);
    #endregion

    #region SqlForEachTriggeredAction
    /// <summary>
    /// ForEachTriggeredAction, like TriggeredAction, TriggeredWhen, TriggerEventsList and
    /// TriggerReferencing below, falls to the Compound family. A change to a Compound hook reaches
    /// each of them through the hooks that call it.
    /// </summary>
    [DelegateRequest(0, 813, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForEachTriggeredAction(SqlForEachTriggeredAction node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 813, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForEachTriggeredAction(SqlForEachTriggeredAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 813, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForEachTriggeredAction(SqlForEachTriggeredAction node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 813, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForEachTriggeredAction(SqlForEachTriggeredAction node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNodeCompound is shared with many node types. For a ForEach-specific step on exit,
    /// override this hook rather than the Compound one.
    /// </summary>
    [DelegateRequest(0, 813, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForEachTriggeredAction(SqlForEachTriggeredAction node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlOrPunctuator
    /// <summary>
    /// OrPunctuator carries 989, outside the 804 to 821 run of the other regions, and sits between
    /// 813 and 814. If this region moves, keep 989 on all five of its hooks.
    /// </summary>
    [DelegateRequest(0, 989, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitOrPunctuator(SqlOrPunctuator node, TContext ctx) => VisitPunctuator(node, ctx);

    [DelegateRequest(0, 989, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrPunctuator(SqlOrPunctuator node, TContext ctx) => BeforeChildrenPunctuator(node, ctx);

    [DelegateRequest(0, 989, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrPunctuator(SqlOrPunctuator node, TContext ctx) => AfterChildrenPunctuator(node, ctx);

    /// <summary>
    /// Punctuator defaults apply here. Overriding EnterNodePunctuator affects this node together
    /// with any other node whose hooks call it.
    /// </summary>
    [DelegateRequest(0, 989, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrPunctuator(SqlOrPunctuator node, TContext ctx) => EnterNodePunctuator(node, ctx);

    [DelegateRequest(0, 989, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrPunctuator(SqlOrPunctuator node, TContext ctx) => ExitNodePunctuator(node, ctx);
    #endregion

    #region SqlProcedureTriggeredStatement
    /// <summary>
    /// Procedure triggered statements share the TriggeredStatement family with the BeginAtomic form
    /// above, under their own number 814.
    /// </summary>
    [DelegateRequest(0, 814, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitProcedureTriggeredStatement(SqlProcedureTriggeredStatement node, TContext ctx) => VisitTriggeredStatement(node, ctx);

    [DelegateRequest(0, 814, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProcedureTriggeredStatement(SqlProcedureTriggeredStatement node, TContext ctx) => BeforeChildrenTriggeredStatement(node, ctx);

    [DelegateRequest(0, 814, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProcedureTriggeredStatement(SqlProcedureTriggeredStatement node, TContext ctx) => AfterChildrenTriggeredStatement(node, ctx);

    [DelegateRequest(0, 814, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeProcedureTriggeredStatement(SqlProcedureTriggeredStatement node, TContext ctx) => EnterNodeTriggeredStatement(node, ctx);

    /// <summary>
    /// Without an override, exiting this node runs exactly the same code as exiting a BeginAtomic
    /// triggered statement, because both hooks call ExitNodeTriggeredStatement.
    /// </summary>
    [DelegateRequest(0, 814, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeProcedureTriggeredStatement(SqlProcedureTriggeredStatement node, TContext ctx) => ExitNodeTriggeredStatement(node, ctx);
    #endregion

    #region SqlTriggeredAction
    /// <summary>
    /// TriggeredAction and ForEachTriggeredAction are both compound by default but carry separate
    /// numbers, 815 and 813. An override on one type's hooks leaves the other unchanged.
    /// </summary>
    [DelegateRequest(0, 815, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTriggeredAction(SqlTriggeredAction node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 815, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggeredAction(SqlTriggeredAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 815, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggeredAction(SqlTriggeredAction node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 815, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggeredAction(SqlTriggeredAction node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 815, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggeredAction(SqlTriggeredAction node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlTriggeredWhen
    /// <summary>
    /// TriggeredWhen falls to the Compound family. Give it its own handling by overriding these
    /// hooks, not the Compound ones, which many node types share.
    /// </summary>
    [DelegateRequest(0, 816, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTriggeredWhen(SqlTriggeredWhen node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 816, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggeredWhen(SqlTriggeredWhen node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 816, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggeredWhen(SqlTriggeredWhen node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 816, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggeredWhen(SqlTriggeredWhen node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 816, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggeredWhen(SqlTriggeredWhen node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlTriggerEventsList
    /// <summary>
    /// Each TriggerEventsList hook calls the Compound hook of the same kind under 817, so without
    /// overrides the list behaves like any compound node.
    /// </summary>
    [DelegateRequest(0, 817, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTriggerEventsList(SqlTriggerEventsList node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 817, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggerEventsList(SqlTriggerEventsList node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 817, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggerEventsList(SqlTriggerEventsList node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 817, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggerEventsList(SqlTriggerEventsList node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 817, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggerEventsList(SqlTriggerEventsList node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlTriggerOnNameClause
    /// <summary>
    /// TriggerOnNameClause is the only node type here routed to the BaseTriggerOnClause family.
    /// Overriding that family changes this node through all five of these hooks.
    /// </summary>
    [DelegateRequest(0, 818, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTriggerOnNameClause(SqlTriggerOnNameClause node, TContext ctx) => VisitBaseTriggerOnClause(node, ctx);

    [DelegateRequest(0, 818, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggerOnNameClause(SqlTriggerOnNameClause node, TContext ctx) => BeforeChildrenBaseTriggerOnClause(node, ctx);

    [DelegateRequest(0, 818, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggerOnNameClause(SqlTriggerOnNameClause node, TContext ctx) => AfterChildrenBaseTriggerOnClause(node, ctx);

    [DelegateRequest(0, 818, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggerOnNameClause(SqlTriggerOnNameClause node, TContext ctx) => EnterNodeBaseTriggerOnClause(node, ctx);

    [DelegateRequest(0, 818, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggerOnNameClause(SqlTriggerOnNameClause node, TContext ctx) => ExitNodeBaseTriggerOnClause(node, ctx);
    #endregion

    #region SqlTriggerReferencing
    /// <summary>
    /// TriggerReferencing falls to the Compound family under 819. Overriding a Compound hook
    /// changes this node unless the matching hook here is overridden too.
    /// </summary>
    [DelegateRequest(0, 819, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTriggerReferencing(SqlTriggerReferencing node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 819, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggerReferencing(SqlTriggerReferencing node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 819, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggerReferencing(SqlTriggerReferencing node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 819, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggerReferencing(SqlTriggerReferencing node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 819, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggerReferencing(SqlTriggerReferencing node, TContext ctx) => ExitNodeCompound(node, ctx);
    #endregion

    #region SqlRowTransitionVariable
    /// <summary>
    /// Row transition variables and table transitions share the TransitionTableOrVariable family.
    /// Override that family to change both, or override these hooks to treat row variables apart.
    /// </summary>
    [DelegateRequest(0, 820, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitRowTransitionVariable(SqlRowTransitionVariable node, TContext ctx) => VisitTransitionTableOrVariable(node, ctx);

    [DelegateRequest(0, 820, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowTransitionVariable(SqlRowTransitionVariable node, TContext ctx) => BeforeChildrenTransitionTableOrVariable(node, ctx);

    [DelegateRequest(0, 820, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowTransitionVariable(SqlRowTransitionVariable node, TContext ctx) => AfterChildrenTransitionTableOrVariable(node, ctx);

    [DelegateRequest(0, 820, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowTransitionVariable(SqlRowTransitionVariable node, TContext ctx) => EnterNodeTransitionTableOrVariable(node, ctx);

    /// <summary>
    /// ExitNodeTransitionTableOrVariable is reached here with a row transition variable. Code in
    /// that family hook cannot assume which of the two transition types it was given.
    /// </summary>
    [DelegateRequest(0, 820, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowTransitionVariable(SqlRowTransitionVariable node, TContext ctx) => ExitNodeTransitionTableOrVariable(node, ctx);
    #endregion

    #region SqlTableTransition
    /// <summary>
    /// Visit and BeforeChildren for table transitions reach the TransitionTableOrVariable family
    /// with 821. An override here affects table transitions and leaves row transition variables on
    /// the family default.
    /// </summary>
    [DelegateRequest(0, 821, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitTableTransition(SqlTableTransition node, TContext ctx) => VisitTransitionTableOrVariable(node, ctx);

    /// <summary>
    /// BeforeChildrenTableTransition calls the family hook directly, so an override that still
    /// wants the family behaviour must call base.BeforeChildrenTableTransition(node, ctx).
    /// </summary>
    [DelegateRequest(0, 821, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableTransition(SqlTableTransition node, TContext ctx) => BeforeChildrenTransitionTableOrVariable(node, ctx);
    #endregion

  }
}
