/*
 * Routes visitor callbacks for a run of Oracle syntax-tree node types to the more general handlers
 * they inherit from the base provider. Each method carries a DelegateRequest attribute that pairs
 * a number with one visitor request kind: Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode. Its body makes a single call, passing the same node and context to the matching
 * general handler: Compound, Clause, Stat, PlPropertyClause, CreateMvRefresh or ColumnProperty. No
 * state is kept here; whatever the traversal carries lives in TContext. Overriding one general
 * handler therefore changes every node type below that forwards to it, unless a subclass also
 * overrides the node-specific method.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Number 138 appears only with ExitNode in this file. It sends the XML type column
        /// properties node to the column-property exit handler, not the Compound one, so a
        /// column-property override also runs for this node. For that call to compile, the node
        /// type must convert implicitly to that handler's parameter type.
        /// </summary>
        [DelegateRequest(138, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLTypeColumnProperties(OraXMLTypeColumnProperties node, TContext ctx)
        {
            // The context is passed on untouched. Anything the general handler records in ctx is
            // exactly what later callbacks for the same node will see.
            ExitNodeColumnProperty(node, ctx);
        }
        /// <summary>
        /// The five XML type storage methods all use number 139 and differ only by request kind.
        /// Each sends the node to the Compound handler of the same kind, so XML storage is handled
        /// like any compound node.
        /// </summary>
        [DelegateRequest(139, VisitorRequest.Visit)]
        protected virtual void VisitXMLTypeStorage(OraXMLTypeStorage node, TContext ctx)
        {
            // Each method here is protected virtual. An override that leaves out the base call
            // stops the node reaching VisitCompound, along with whatever a Compound override does.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(139, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLTypeStorage(OraXMLTypeStorage node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(139, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLTypeStorage(OraXMLTypeStorage node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(139, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLTypeStorage(OraXMLTypeStorage node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit is the last callback of the 139 group and forwards to ExitNodeCompound, like the
        /// other four.
        /// </summary>
        [DelegateRequest(139, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLTypeStorage(OraXMLTypeStorage node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 140 covers the AS subquery node. All five request kinds go to the Compound
        /// family, so this node gets no handling of its own unless a subclass overrides these
        /// methods.
        /// </summary>
        [DelegateRequest(140, VisitorRequest.Visit)]
        protected virtual void VisitAsSubquery(OraAsSubquery node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(140, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSubquery(OraAsSubquery node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(140, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSubquery(OraAsSubquery node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(140, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSubquery(OraAsSubquery node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(140, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSubquery(OraAsSubquery node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The flashback archive clause, number 141, is the first node in this file sent to the
        /// Clause family rather than Compound. Overrides of VisitClause and its siblings therefore
        /// reach it, while Compound overrides do not.
        /// </summary>
        [DelegateRequest(141, VisitorRequest.Visit)]
        protected virtual void VisitFlashbackArchiveClause(OraFlashbackArchiveClause node, TContext ctx)
        {
            VisitClause(node, ctx);
        }
        [DelegateRequest(141, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFlashbackArchiveClause(OraFlashbackArchiveClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }
        [DelegateRequest(141, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFlashbackArchiveClause(OraFlashbackArchiveClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(141, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFlashbackArchiveClause(OraFlashbackArchiveClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }
        [DelegateRequest(141, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFlashbackArchiveClause(OraFlashbackArchiveClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// Number 142, the exchange-or-subquery node, goes back to the Compound family for all five
        /// request kinds.
        /// </summary>
        [DelegateRequest(142, VisitorRequest.Visit)]
        protected virtual void VisitForExchangeOrSubquery(OraForExchangeOrSubquery node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(142, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForExchangeOrSubquery(OraForExchangeOrSubquery node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(142, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForExchangeOrSubquery(OraForExchangeOrSubquery node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(142, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForExchangeOrSubquery(OraForExchangeOrSubquery node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(142, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForExchangeOrSubquery(OraForExchangeOrSubquery node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 143, combined physical and table properties, is also handled as a compound. It
        /// shares behaviour with 139, 140 and 142 through the same five Compound handlers.
        /// </summary>
        [DelegateRequest(143, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalAndTableProperties(OraPhysicalAndTableProperties node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(143, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalAndTableProperties(OraPhysicalAndTableProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(143, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalAndTableProperties(OraPhysicalAndTableProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(143, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalAndTableProperties(OraPhysicalAndTableProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(143, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalAndTableProperties(OraPhysicalAndTableProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Row archival, number 144, forwards to the Clause family. Clause overrides therefore
        /// affect it and the flashback archive clause (141) alike.
        /// </summary>
        [DelegateRequest(144, VisitorRequest.Visit)]
        protected virtual void VisitRowArchival(OraRowArchival node, TContext ctx)
        {
            VisitClause(node, ctx);
        }
        [DelegateRequest(144, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowArchival(OraRowArchival node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }
        [DelegateRequest(144, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowArchival(OraRowArchival node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(144, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowArchival(OraRowArchival node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }
        [DelegateRequest(144, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowArchival(OraRowArchival node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// The row movement clause, number 145, is the third node in this file routed to the Clause
        /// handlers. Changing BeforeChildrenClause, for example, changes 141, 144 and 145 together.
        /// </summary>
        [DelegateRequest(145, VisitorRequest.Visit)]
        protected virtual void VisitRowMovementClause(OraRowMovementClause node, TContext ctx)
        {
            VisitClause(node, ctx);
        }
        [DelegateRequest(145, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowMovementClause(OraRowMovementClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }
        [DelegateRequest(145, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowMovementClause(OraRowMovementClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(145, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowMovementClause(OraRowMovementClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }
        [DelegateRequest(145, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowMovementClause(OraRowMovementClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// Number 146 starts a run of conditional-compilation-style nodes named with Dollar. The
        /// ELSE branch here is treated as a plain compound for all five request kinds.
        /// </summary>
        [DelegateRequest(146, VisitorRequest.Visit)]
        protected virtual void VisitDollarElse(OraDollarElse node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(146, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarElse(OraDollarElse node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(146, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarElse(OraDollarElse node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(146, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarElse(OraDollarElse node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(146, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarElse(OraDollarElse node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The ELSIF branch, number 147, also forwards to the Compound handlers. Its branches are
        /// visited by whatever traversal the Compound family drives.
        /// </summary>
        [DelegateRequest(147, VisitorRequest.Visit)]
        protected virtual void VisitDollarElsif(OraDollarElsif node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(147, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarElsif(OraDollarElsif node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(147, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarElsif(OraDollarElsif node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(147, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarElsif(OraDollarElsif node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(147, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarElsif(OraDollarElsif node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Numbers 148 to 150 cover the package-item form of these nodes: the item itself, its ELSE
        /// and its ELSIF. All three forward every request kind to the Compound family.
        /// </summary>
        [DelegateRequest(148, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfPackageItem(OraDollarIfPackageItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(148, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfPackageItem(OraDollarIfPackageItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(148, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfPackageItem(OraDollarIfPackageItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(148, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfPackageItem(OraDollarIfPackageItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(148, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfPackageItem(OraDollarIfPackageItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 149 is the package-item ELSE branch and uses the same five Compound forwards as
        /// 148.
        /// </summary>
        [DelegateRequest(149, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfPackageItemElse(OraDollarIfPackageItemElse node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(149, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfPackageItemElse(OraDollarIfPackageItemElse node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(149, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfPackageItemElse(OraDollarIfPackageItemElse node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(149, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfPackageItemElse(OraDollarIfPackageItemElse node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(149, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfPackageItemElse(OraDollarIfPackageItemElse node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Number 150 is the package-item ELSIF branch, again sent to Compound for every request
        /// kind.
        /// </summary>
        [DelegateRequest(150, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfPackageItemElsif(OraDollarIfPackageItemElsif node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(150, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfPackageItemElsif(OraDollarIfPackageItemElsif node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(150, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfPackageItemElsif(OraDollarIfPackageItemElsif node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(150, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfPackageItemElsif(OraDollarIfPackageItemElsif node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(150, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfPackageItemElsif(OraDollarIfPackageItemElsif node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Unlike the ELSE branch that follows at 152, the property-clause node, number 151,
        /// forwards to the PlPropertyClause family. An override of the PL property-clause handlers
        /// therefore reaches this node but not its ELSE branch.
        /// </summary>
        [DelegateRequest(151, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfPropertyClause(OraDollarIfPropertyClause node, TContext ctx)
        {
            // The node is passed where a PlPropertyClause handler expects its own parameter type.
            // That compiles only if the node type converts implicitly to that type.
            VisitPlPropertyClause(node, ctx);
        }
        [DelegateRequest(151, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfPropertyClause(OraDollarIfPropertyClause node, TContext ctx)
        {
            BeforeChildrenPlPropertyClause(node, ctx);
        }
        [DelegateRequest(151, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfPropertyClause(OraDollarIfPropertyClause node, TContext ctx)
        {
            AfterChildrenPlPropertyClause(node, ctx);
        }
        [DelegateRequest(151, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfPropertyClause(OraDollarIfPropertyClause node, TContext ctx)
        {
            EnterNodePlPropertyClause(node, ctx);
        }
        [DelegateRequest(151, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfPropertyClause(OraDollarIfPropertyClause node, TContext ctx)
        {
            ExitNodePlPropertyClause(node, ctx);
        }
        /// <summary>
        /// Number 152, the property ELSE branch, is handled as a generic compound in all five
        /// request kinds.
        /// </summary>
        [DelegateRequest(152, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfPropertyElse(OraDollarIfPropertyElse node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(152, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfPropertyElse(OraDollarIfPropertyElse node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(152, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfPropertyElse(OraDollarIfPropertyElse node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(152, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfPropertyElse(OraDollarIfPropertyElse node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(152, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfPropertyElse(OraDollarIfPropertyElse node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The dollar-IF statement, number 153, forwards to the Stat family. This is the only node
        /// in this file that statement-level overrides reach.
        /// </summary>
        [DelegateRequest(153, VisitorRequest.Visit)]
        protected virtual void VisitDollarIfStatement(OraDollarIfStatement node, TContext ctx)
        {
            // Any per-statement work a subclass adds in VisitStat runs here too, because this
            // method calls it directly with the same node and context.
            VisitStat(node, ctx);
        }
        [DelegateRequest(153, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDollarIfStatement(OraDollarIfStatement node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(153, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDollarIfStatement(OraDollarIfStatement node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(153, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDollarIfStatement(OraDollarIfStatement node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequest(153, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDollarIfStatement(OraDollarIfStatement node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Number 154, the materialized view refresh node, forwards to the CreateMvRefresh handlers
        /// for all five request kinds. It therefore shares refresh handling with the never-refresh
        /// node below.
        /// </summary>
        [DelegateRequest(154, VisitorRequest.Visit)]
        protected virtual void VisitMaterializedViewRefresh(OraMaterializedViewRefresh node, TContext ctx)
        {
            // Overriding VisitCreateMvRefresh changes both 154 and 155, since both methods call it
            // with their own node.
            VisitCreateMvRefresh(node, ctx);
        }
        [DelegateRequest(154, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaterializedViewRefresh(OraMaterializedViewRefresh node, TContext ctx)
        {
            BeforeChildrenCreateMvRefresh(node, ctx);
        }
        [DelegateRequest(154, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaterializedViewRefresh(OraMaterializedViewRefresh node, TContext ctx)
        {
            AfterChildrenCreateMvRefresh(node, ctx);
        }
        [DelegateRequest(154, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaterializedViewRefresh(OraMaterializedViewRefresh node, TContext ctx)
        {
            EnterNodeCreateMvRefresh(node, ctx);
        }
        [DelegateRequest(154, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaterializedViewRefresh(OraMaterializedViewRefresh node, TContext ctx)
        {
            ExitNodeCreateMvRefresh(node, ctx);
        }
        /// <summary>
        /// Number 155, the never-refresh node, also forwards to the CreateMvRefresh family. This
        /// file declares only its Visit, BeforeChildren and AfterChildren methods.
        /// </summary>
        [DelegateRequest(155, VisitorRequest.Visit)]
        protected virtual void VisitNeverRefresh(OraNeverRefresh node, TContext ctx)
        {
            VisitCreateMvRefresh(node, ctx);
        }
        /// <summary>
        /// Before the children are walked, the never-refresh node gets the same BeforeChildren
        /// handling as the general refresh node. Any child-setup logic in that handler applies to
        /// both.
        /// </summary>
        [DelegateRequest(155, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNeverRefresh(OraNeverRefresh node, TContext ctx)
        {
            BeforeChildrenCreateMvRefresh(node, ctx);
        }
        /// <summary>
        /// Closing the children pass mirrors the BeforeChildren call above. Both go to the
        /// CreateMvRefresh family, so a subclass that pairs setup and teardown there keeps them
        /// balanced for this node as well.
        /// </summary>
        [DelegateRequest(155, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNeverRefresh(OraNeverRefresh node, TContext ctx)
        {
            // The context passed here is the same ctx that BeforeChildrenNeverRefresh received. So
            // state the refresh handler placed in it before the children were visited is still
            // present when the children pass ends.
            AfterChildrenCreateMvRefresh(node, ctx);
        }
    }
}
