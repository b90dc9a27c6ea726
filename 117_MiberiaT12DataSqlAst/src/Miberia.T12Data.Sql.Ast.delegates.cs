/*
 * Routes visitor callbacks for a set of Td syntax node types to generic handlers for broader node
 * categories: compound nodes, statements, expressions, column constraints and data definition
 * nodes. Unless a subclass overrides them, these nodes are handled like those categories. Each
 * method carries a DelegateRequest attribute whose VisitorRequest value names the callback kind,
 * while all methods of one node type share the same numeric arguments. Every method is protected
 * virtual, keeps no state and passes the node and the caller's ctx through unchanged, so any state
 * lives in ctx. Some forwards use base., which binds straight to the SqlDelegateProvider
 * implementation. Others call the handler by plain name, which goes through virtual dispatch and
 * can reach an override in a derived class.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
  /// <summary>
  /// Every TdAlterPartitioning callback in this file reaches the compound handlers through base.
  /// This means an override of BeforeChildrenCompound, AfterChildrenCompound, EnterNodeCompound or
  /// ExitNodeCompound in this class or a subclass is skipped for this node type. To change how it
  /// is handled, override these methods themselves.
  /// </summary>
  [DelegateRequest( 1, 872, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterPartitioning(TdAlterPartitioning node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 872, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterPartitioning(TdAlterPartitioning node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 872, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterPartitioning(TdAlterPartitioning node, TContext ctx) => base.EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 872, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterPartitioning(TdAlterPartitioning node, TContext ctx) => base.ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdAlterTableAlterOptions follows the same pattern with shared number 873. Every callback is
  /// bound with base. to the SqlDelegateProvider compound handlers, so an override of a compound
  /// handler further down the hierarchy never runs for it. Overriding VisitAlterTableAlterOptions
  /// or its siblings is the way to change it.
  /// </summary>
  [DelegateRequest( 1, 873, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitAlterTableAlterOptions(TdAlterTableAlterOptions node, TContext ctx) => base.VisitCompound(node, ctx);
  [DelegateRequest( 1, 873, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAlterTableAlterOptions(TdAlterTableAlterOptions node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 873, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAlterTableAlterOptions(TdAlterTableAlterOptions node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 873, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAlterTableAlterOptions(TdAlterTableAlterOptions node, TContext ctx) => base.EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 873, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAlterTableAlterOptions(TdAlterTableAlterOptions node, TContext ctx) => base.ExitNodeCompound(node, ctx);
  /// <summary>
  /// Unlike the groups above, TdAtTimeZoneValue forwards by plain call. Suppose a derived class
  /// overrides VisitCompound to record every node it sees. A TdAtTimeZoneValue visit would then be
  /// recorded, while a TdAlterTableAlterOptions visit, bound with base., would reach the
  /// SqlDelegateProvider version and not be recorded.
  /// </summary>
  [DelegateRequest(1, 874, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitAtTimeZoneValue(TdAtTimeZoneValue node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 874, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAtTimeZoneValue(TdAtTimeZoneValue node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 874, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAtTimeZoneValue(TdAtTimeZoneValue node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 874, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAtTimeZoneValue(TdAtTimeZoneValue node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 874, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAtTimeZoneValue(TdAtTimeZoneValue node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdCastArgumentValue is bound to the compound handlers with base., like number 872 and 873.
  /// Replacing base. with a plain call would change behaviour whenever a subclass overrides a
  /// compound handler, because that override would then start running for this node type too.
  /// </summary>
  [DelegateRequest(1, 875, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCastArgumentValue(TdCastArgumentValue node, TContext ctx) => base.VisitCompound(node, ctx);
  [DelegateRequest( 1, 875, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCastArgumentValue(TdCastArgumentValue node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 875, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCastArgumentValue(TdCastArgumentValue node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 875, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCastArgumentValue(TdCastArgumentValue node, TContext ctx) => base.EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 875, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCastArgumentValue(TdCastArgumentValue node, TContext ctx) => base.ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdCaseSpecificColumnConstraintBase is routed to the column constraint handlers rather than the
  /// compound ones. This compiles only while the node type converts to the parameter type those
  /// handlers take. If that class hierarchy changes, these five forwards break at compile time. The
  /// calls are plain, so overrides of the ColumnConstraint handlers apply here.
  /// </summary>
  [DelegateRequest( 1, 876, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCaseSpecificColumnConstraintBase(TdCaseSpecificColumnConstraintBase node, TContext ctx) => VisitColumnConstraint(node, ctx);
  [DelegateRequest( 1, 876, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCaseSpecificColumnConstraintBase(TdCaseSpecificColumnConstraintBase node, TContext ctx) => BeforeChildrenColumnConstraint(node, ctx);
  [DelegateRequest(1, 876, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCaseSpecificColumnConstraintBase(TdCaseSpecificColumnConstraintBase node, TContext ctx) => AfterChildrenColumnConstraint(node, ctx);
  [DelegateRequest(1, 876, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCaseSpecificColumnConstraintBase(TdCaseSpecificColumnConstraintBase node, TContext ctx) => EnterNodeColumnConstraint(node, ctx);
  [DelegateRequest(1, 876, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCaseSpecificColumnConstraintBase(TdCaseSpecificColumnConstraintBase node, TContext ctx) => ExitNodeColumnConstraint(node, ctx);
  /// <summary>
  /// TdCompressBody forwards each callback by plain call to the compound handlers, with shared
  /// number 877. Any override of VisitCompound, BeforeChildrenCompound, AfterChildrenCompound,
  /// EnterNodeCompound or ExitNodeCompound therefore also governs this node type unless these
  /// methods are overridden too.
  /// </summary>
  [DelegateRequest( 1, 877, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCompressBody(TdCompressBody node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 877, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCompressBody(TdCompressBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 877, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCompressBody(TdCompressBody node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 877, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCompressBody(TdCompressBody node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 877, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCompressBody(TdCompressBody node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdConditionHandlerStatement goes to the compound handlers, not the statement handlers used for
  /// TdCreateTableAttributes. A subclass that treats statements specially through the Stat handlers
  /// will not see this node there unless it overrides these methods.
  /// </summary>
  [DelegateRequest( 1, 878, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitConditionHandlerStatement(TdConditionHandlerStatement node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 878, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenConditionHandlerStatement(TdConditionHandlerStatement node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 878, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenConditionHandlerStatement(TdConditionHandlerStatement node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 878, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeConditionHandlerStatement(TdConditionHandlerStatement node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 878, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeConditionHandlerStatement(TdConditionHandlerStatement node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdCreateSetOption uses plain calls into the compound handlers. An override of
  /// VisitCreateSetOption replaces only the Visit callback for this node type. The other four
  /// callbacks keep forwarding to the compound handlers until they are overridden separately.
  /// </summary>
  [DelegateRequest( 1, 879, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCreateSetOption(TdCreateSetOption node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 879, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCreateSetOption(TdCreateSetOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 879, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCreateSetOption(TdCreateSetOption node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 879, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCreateSetOption(TdCreateSetOption node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 879, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCreateSetOption(TdCreateSetOption node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdCreateTableAttributes is the only node type in this file sent to the statement handlers. It
  /// is bound with base., so the SqlDelegateProvider versions of VisitStat, BeforeChildrenStat,
  /// AfterChildrenStat, EnterNodeStat and ExitNodeStat run even when a subclass overrides them.
  /// </summary>
  [DelegateRequest( 1, 880, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCreateTableAttributes(TdCreateTableAttributes node, TContext ctx) => base.VisitStat(node, ctx);
  [DelegateRequest( 1, 880, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCreateTableAttributes(TdCreateTableAttributes node, TContext ctx) => base.BeforeChildrenStat(node, ctx);
  [DelegateRequest(1, 880, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCreateTableAttributes(TdCreateTableAttributes node, TContext ctx) => base.AfterChildrenStat(node, ctx);
  [DelegateRequest(1, 880, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCreateTableAttributes(TdCreateTableAttributes node, TContext ctx) => base.EnterNodeStat(node, ctx);
  [DelegateRequest(1, 880, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCreateTableAttributes(TdCreateTableAttributes node, TContext ctx) => base.ExitNodeStat(node, ctx);
  /// <summary>
  /// TdAfterJournalValues forwards each callback by plain call to the compound handlers, with
  /// shared number 881. Because dispatch is virtual, the handler that actually runs depends on the
  /// most derived override of the compound method, not on SqlDelegateProvider alone.
  /// </summary>
  [DelegateRequest( 1, 881, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitAfterJournalValues(TdAfterJournalValues node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 881, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAfterJournalValues(TdAfterJournalValues node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 881, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAfterJournalValues(TdAfterJournalValues node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 881, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAfterJournalValues(TdAfterJournalValues node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 881, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAfterJournalValues(TdAfterJournalValues node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdCreateDatabaseKeywordAbstract forwards by plain call to the compound handlers. The node
  /// arrives typed as the abstract Td class but is passed on unchanged. A compound handler
  /// therefore receives the concrete instance and can inspect its runtime type if it needs to.
  /// </summary>
  [DelegateRequest( 1, 882, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitCreateDatabaseKeywordAbstract(TdCreateDatabaseKeywordAbstract node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 882, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCreateDatabaseKeywordAbstract(TdCreateDatabaseKeywordAbstract node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 882, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCreateDatabaseKeywordAbstract(TdCreateDatabaseKeywordAbstract node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 882, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCreateDatabaseKeywordAbstract(TdCreateDatabaseKeywordAbstract node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 882, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCreateDatabaseKeywordAbstract(TdCreateDatabaseKeywordAbstract node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdDataBaseNameBase is routed to the data definition handlers instead of the compound ones, by
  /// plain call. Overrides of VisitDataDefinitionLanguage and its siblings apply to it. Its
  /// parameter type must keep converting to what those handlers accept for these forwards to
  /// compile.
  /// </summary>
  [DelegateRequest( 1, 883, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitDataBaseNameBase(TdDataBaseNameBase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);
  [DelegateRequest( 1, 883, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDataBaseNameBase(TdDataBaseNameBase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);
  [DelegateRequest(1, 883, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDataBaseNameBase(TdDataBaseNameBase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);
  [DelegateRequest(1, 883, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDataBaseNameBase(TdDataBaseNameBase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);
  [DelegateRequest(1, 883, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDataBaseNameBase(TdDataBaseNameBase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
  /// <summary>
  /// TdDataTypeAttribute follows the plain compound pattern with shared number 884. Like the other
  /// plain-call groups, overriding one compound handler in a subclass changes how this node is
  /// handled for that callback kind only.
  /// </summary>
  [DelegateRequest( 1, 884, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitDataTypeAttribute(TdDataTypeAttribute node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 884, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDataTypeAttribute(TdDataTypeAttribute node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 884, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDataTypeAttribute(TdDataTypeAttribute node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 884, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDataTypeAttribute(TdDataTypeAttribute node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 884, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDataTypeAttribute(TdDataTypeAttribute node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdBaseHashFunction is the only node type here sent to the expression handlers. It is bound
  /// with base., so the SqlDelegateProvider expression handling always runs for it, even where a
  /// subclass overrides VisitExpr or the other Expr handlers for ordinary expressions.
  /// </summary>
  [DelegateRequest( 1, 885, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitBaseHashFunction(TdBaseHashFunction node, TContext ctx) => base.VisitExpr(node, ctx);
  [DelegateRequest( 1, 885, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenBaseHashFunction(TdBaseHashFunction node, TContext ctx) => base.BeforeChildrenExpr(node, ctx);
  [DelegateRequest(1, 885, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenBaseHashFunction(TdBaseHashFunction node, TContext ctx) => base.AfterChildrenExpr(node, ctx);
  [DelegateRequest(1, 885, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeBaseHashFunction(TdBaseHashFunction node, TContext ctx) => base.EnterNodeExpr(node, ctx);
  [DelegateRequest(1, 885, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeBaseHashFunction(TdBaseHashFunction node, TContext ctx) => base.ExitNodeExpr(node, ctx);
  /// <summary>
  /// TdOnOption uses plain calls into the compound handlers, with shared number 886. Overriding
  /// VisitOnOption or a sibling changes only this node type, while overriding a compound handler
  /// changes this node and every other plain-call compound group in this file.
  /// </summary>
  [DelegateRequest(1, 886, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitOnOption(TdOnOption node, TContext ctx) => VisitCompound(node, ctx);
  [DelegateRequest( 1, 886, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOnOption(TdOnOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 886, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOnOption(TdOnOption node, TContext ctx) => AfterChildrenCompound(node, ctx);
  [DelegateRequest(1, 886, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOnOption(TdOnOption node, TContext ctx) => EnterNodeCompound(node, ctx);
  [DelegateRequest(1, 886, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
  protected virtual void ExitNodeOnOption(TdOnOption node, TContext ctx) => ExitNodeCompound(node, ctx);
  /// <summary>
  /// TdPreserveOrStrip is bound to the compound handlers with base., so compound overrides further
  /// down the hierarchy are bypassed for it. As in every group here, its methods share one pair of
  /// numeric arguments, 1 and 887, and differ only in the VisitorRequest value.
  /// </summary>
  [DelegateRequest( 1, 887, Zenletia.Common.Visitor.VisitorRequest.Visit)]
  protected virtual void VisitPreserveOrStrip(TdPreserveOrStrip node, TContext ctx) => base.VisitCompound(node, ctx);
  [DelegateRequest( 1, 887, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPreserveOrStrip(TdPreserveOrStrip node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
  [DelegateRequest(1, 887, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPreserveOrStrip(TdPreserveOrStrip node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
  /// <summary>
  /// EnterNodePreserveOrStrip is the last forward in this file. Like the three methods above it, it
  /// reaches the SqlDelegateProvider compound handler directly through base.
  /// </summary>
  [DelegateRequest(1, 887, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
  protected virtual void EnterNodePreserveOrStrip(TdPreserveOrStrip node, TContext ctx) => base.EnterNodeCompound(node, ctx);
}
