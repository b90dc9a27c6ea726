/*
 * Supplies the default hooks a visitor calls for SQL syntax tree nodes. Each hook is a protected
 * virtual method tagged with a DelegateRequest attribute that pairs a numeric key with one visitor
 * request: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Every default body only
 * passes the node and context on to a more general hook for the same request, so a subclass can
 * override one node kind and one request and leave the rest on the shared path. Most kinds go
 * straight to the matching Compound hook, while the two transaction kinds go through the Stat
 * hooks first. No state is kept here, and all per-traversal data travels in the TContext argument.
 */
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// Hooks that share the attribute's second argument belong to one node type: 1143 groups
		/// the SqlRoutineBodyOptions hooks, and each later type takes the next value, up to 1162.
		/// The third argument picks which visitor request the method answers. A new hook must
		/// repeat the same key as its siblings and name the right request, or it lands in another
		/// type's group.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1143, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyOptions(SqlRoutineBodyOptions node, TContext ctx) => AfterChildrenCompound(node, ctx);
		/// <summary>
		/// The body only passes the node and context to EnterNodeCompound. An override that
		/// replaces this body drops that call, so compound-level enter behaviour is skipped for
		/// SqlRoutineBodyOptions unless the override calls base.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1143, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyOptions(SqlRoutineBodyOptions node, TContext ctx) => EnterNodeCompound(node, ctx);
		/// <summary>
		/// Mirrors the enter hook above, reaching ExitNodeCompound by default. If an override of
		/// one of the pair puts data into ctx, overriding only that one leaves the other on the
		/// compound path, so the two sides can fall out of step.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1143, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyOptions(SqlRoutineBodyOptions node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// The five SqlRoutineBodyStart hooks under key 1144 each call their Compound counterpart
		/// for the same request. With nothing overridden, a routine body start node is therefore
		/// handled exactly like any other compound node.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1144, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitRoutineBodyStart(SqlRoutineBodyStart node, TContext ctx) => VisitCompound(node, ctx);
		/// <summary>
		/// Passing node to BeforeChildrenCompound compiles only because SqlRoutineBodyStart
		/// converts to that hook's parameter type. Changing the node class hierarchy can break this
		/// line at compile time.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1144, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRoutineBodyStart(SqlRoutineBodyStart node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1144, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyStart(SqlRoutineBodyStart node, TContext ctx) => AfterChildrenCompound(node, ctx);
		/// <summary>
		/// Because EnterNodeCompound is virtual, this call reaches the most-derived override of it.
		/// One override of EnterNodeCompound therefore changes every forwarding hook in this file
		/// that ends there.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1144, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyStart(SqlRoutineBodyStart node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1144, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyStart(SqlRoutineBodyStart node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1145 groups the SqlSchemaCharacterSetOrPath hooks. Each one calls its Compound
		/// counterpart and adds nothing of its own, so any behaviour specific to this node kind has
		/// to come from an override in a subclass.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1145, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSchemaCharacterSetOrPath(SqlSchemaCharacterSetOrPath node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1145, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSchemaCharacterSetOrPath(SqlSchemaCharacterSetOrPath node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		/// <summary>
		/// The after-children hook calls AfterChildrenCompound. Overriding this method alone
		/// changes only this node kind's after-children step and leaves its other four hooks on the
		/// default path.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1145, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSchemaCharacterSetOrPath(SqlSchemaCharacterSetOrPath node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1145, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSchemaCharacterSetOrPath(SqlSchemaCharacterSetOrPath node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1145, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSchemaCharacterSetOrPath(SqlSchemaCharacterSetOrPath node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1146 groups the SqlSetOperator hooks. A subclass that needs set-operator handling
		/// overrides only the requests it cares about, and the rest keep calling the Compound
		/// hooks.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1146, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSetOperator(SqlSetOperator node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1146, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetOperator(SqlSetOperator node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1146, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetOperator(SqlSetOperator node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1146, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetOperator(SqlSetOperator node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1146, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetOperator(SqlSetOperator node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1147 groups the SqlSimpleValueSpecification hooks. Like the groups around it, each
		/// request calls the Compound hook with the same request name, so the five hooks stay
		/// independent of each other.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1147, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSimpleValueSpecification(SqlSimpleValueSpecification node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1147, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSimpleValueSpecification(SqlSimpleValueSpecification node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1147, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSimpleValueSpecification(SqlSimpleValueSpecification node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1147, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSimpleValueSpecification(SqlSimpleValueSpecification node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1147, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSimpleValueSpecification(SqlSimpleValueSpecification node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1148 groups the SqlSQLDataAccessIndication hooks. The method names keep the node
		/// class name with its prefix removed, and the capitals are kept as they stand.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1148, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSQLDataAccessIndication(SqlSQLDataAccessIndication node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1148, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSQLDataAccessIndication(SqlSQLDataAccessIndication node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1148, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSQLDataAccessIndication(SqlSQLDataAccessIndication node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1148, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSQLDataAccessIndication(SqlSQLDataAccessIndication node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1148, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSQLDataAccessIndication(SqlSQLDataAccessIndication node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1149 groups the SqlStat hooks. These hooks are also the default target of the
		/// SqlTransaction and SqlTransactionControlLanguage hooks further down. Overriding
		/// VisitStat therefore changes how those two kinds are visited as well, unless their own
		/// Visit hooks are overridden too.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1149, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStat(SqlStat node, TContext ctx) => VisitCompound(node, ctx);
		/// <summary>
		/// Example: overriding only BeforeChildrenStat means a SqlTransaction node runs
		/// BeforeChildrenTransaction, then the overridden BeforeChildrenStat, and
		/// BeforeChildrenCompound is reached only if that override calls base.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1149, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat(SqlStat node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1149, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat(SqlStat node, TContext ctx) => AfterChildrenCompound(node, ctx);
		/// <summary>
		/// EnterNodeStat sits in the middle of a two-step chain for the transaction kinds. Removing
		/// its call to EnterNodeCompound would also cut the compound enter step from SqlTransaction
		/// and SqlTransactionControlLanguage nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1149, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat(SqlStat node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1149, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat(SqlStat node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1150 groups the SqlStyleKeyword hooks. Each of the five calls its Compound
		/// counterpart directly, without passing through the Stat level.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1150, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStyleKeyword(SqlStyleKeyword node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1150, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStyleKeyword(SqlStyleKeyword node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1150, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStyleKeyword(SqlStyleKeyword node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1150, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStyleKeyword(SqlStyleKeyword node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1150, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStyleKeyword(SqlStyleKeyword node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1151 groups the SqlTransaction hooks. Unlike most groups, these call the Stat hooks,
		/// which is possible because SqlTransaction converts to SqlStat. The default path is
		/// VisitTransaction to VisitStat to VisitCompound, with the most-derived override taking
		/// part at each virtual step.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1151, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTransaction(SqlTransaction node, TContext ctx) => VisitStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1151, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTransaction(SqlTransaction node, TContext ctx) => BeforeChildrenStat(node, ctx);
		/// <summary>
		/// AfterChildrenTransaction calls AfterChildrenStat. An override here that does not call
		/// base skips both the Stat and the Compound after-children handling for transaction nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1151, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTransaction(SqlTransaction node, TContext ctx) => AfterChildrenStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1151, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTransaction(SqlTransaction node, TContext ctx) => EnterNodeStat(node, ctx);
		/// <summary>
		/// The exit hook follows the same two-step chain, ExitNodeTransaction to ExitNodeStat to
		/// ExitNodeCompound. Its order matches the enter hook two methods above, so state that an
		/// override puts in ctx on enter can be read back here on exit.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1151, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTransaction(SqlTransaction node, TContext ctx) => ExitNodeStat(node, ctx);
		/// <summary>
		/// Key 1152 groups the SqlTransactionControlLanguage hooks, which also go through the Stat
		/// hooks. A subclass that overrides the Stat level affects both transaction kinds at once.
		/// To treat them differently, override these hooks or the SqlTransaction ones directly.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1152, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTransactionControlLanguage(SqlTransactionControlLanguage node, TContext ctx) => VisitStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1152, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTransactionControlLanguage(SqlTransactionControlLanguage node, TContext ctx) => BeforeChildrenStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1152, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTransactionControlLanguage(SqlTransactionControlLanguage node, TContext ctx) => AfterChildrenStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1152, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTransactionControlLanguage(SqlTransactionControlLanguage node, TContext ctx) => EnterNodeStat(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1152, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTransactionControlLanguage(SqlTransactionControlLanguage node, TContext ctx) => ExitNodeStat(node, ctx);
		/// <summary>
		/// Key 1153 groups the SqlTypeAttribute hooks, which go straight back to the Compound level
		/// for every request.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1153, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTypeAttribute(SqlTypeAttribute node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1153, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTypeAttribute(SqlTypeAttribute node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1153, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTypeAttribute(SqlTypeAttribute node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1153, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTypeAttribute(SqlTypeAttribute node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1153, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeAttribute(SqlTypeAttribute node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1154 groups the SqlUniqueSpecification hooks. The default bodies add no checks on
		/// node or ctx and pass both on as they are, so handling of a null argument is left to
		/// whichever Compound hook ends up running.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1154, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitUniqueSpecification(SqlUniqueSpecification node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1154, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUniqueSpecification(SqlUniqueSpecification node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1154, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUniqueSpecification(SqlUniqueSpecification node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1154, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUniqueSpecification(SqlUniqueSpecification node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1154, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUniqueSpecification(SqlUniqueSpecification node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1155 groups the SqlViewSpecification hooks. Each call to its Compound counterpart
		/// keeps the node and context arguments in the same order.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1155, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitViewSpecification(SqlViewSpecification node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1155, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewSpecification(SqlViewSpecification node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1155, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewSpecification(SqlViewSpecification node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1155, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewSpecification(SqlViewSpecification node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1155, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewSpecification(SqlViewSpecification node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1156 groups the SqlWithElement hooks. A subclass can, for example, override only
		/// EnterNodeWithElement and ExitNodeWithElement to bracket a with element, while Visit and
		/// the child hooks keep the compound defaults.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1156, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitWithElement(SqlWithElement node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1156, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithElement(SqlWithElement node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1156, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithElement(SqlWithElement node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1156, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithElement(SqlWithElement node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1156, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithElement(SqlWithElement node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1157 groups the SqlXmlNamespacesValue hooks. Each request calls the Compound hook
		/// with the same name, so overriding the Compound hooks is enough to cover this kind.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1157, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitXmlNamespacesValue(SqlXmlNamespacesValue node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1157, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlNamespacesValue(SqlXmlNamespacesValue node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1157, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlNamespacesValue(SqlXmlNamespacesValue node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1157, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlNamespacesValue(SqlXmlNamespacesValue node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1157, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlNamespacesValue(SqlXmlNamespacesValue node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1158 groups the SqlBaseForBody hooks. These call the Compound hooks directly, so an
		/// override at the Stat level does not reach them.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1158, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitBaseForBody(SqlBaseForBody node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1158, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBaseForBody(SqlBaseForBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1158, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBaseForBody(SqlBaseForBody node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1158, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBaseForBody(SqlBaseForBody node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1158, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBaseForBody(SqlBaseForBody node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1159 groups the SqlBaseLoopBody hooks. They follow the same direct pattern as the
		/// for-body group above, one Compound call per request.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1159, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitBaseLoopBody(SqlBaseLoopBody node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1159, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBaseLoopBody(SqlBaseLoopBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1159, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBaseLoopBody(SqlBaseLoopBody node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1159, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBaseLoopBody(SqlBaseLoopBody node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1159, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBaseLoopBody(SqlBaseLoopBody node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1160 groups the SqlReferentialAction hooks. Each of the five forwards directly to
		/// the Compound hook for its request.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1160, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitReferentialAction(SqlReferentialAction node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1160, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReferentialAction(SqlReferentialAction node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1160, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReferentialAction(SqlReferentialAction node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1160, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReferentialAction(SqlReferentialAction node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1160, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReferentialAction(SqlReferentialAction node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1161 groups the SqlTableConstraint hooks. The key goes up by one for each node type
		/// in this file, so a type added to the sequence would take the next free value rather than
		/// reuse one.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1161, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitTableConstraint(SqlTableConstraint node, TContext ctx) => VisitCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1161, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableConstraint(SqlTableConstraint node, TContext ctx) => BeforeChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1161, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableConstraint(SqlTableConstraint node, TContext ctx) => AfterChildrenCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1161, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableConstraint(SqlTableConstraint node, TContext ctx) => EnterNodeCompound(node, ctx);
		[DelegateProviderBase.DelegateRequest(0, 1161, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableConstraint(SqlTableConstraint node, TContext ctx) => ExitNodeCompound(node, ctx);
		/// <summary>
		/// Key 1162 tags VisitActionTime, which calls VisitCompound like the other direct hooks. It
		/// is the only SqlActionTime hook in this class part, and it ends the run of keys that
		/// starts at 1143.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1162, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitActionTime(SqlActionTime node, TContext ctx) => VisitCompound(node, ctx);
	}
}
