/*
 * Supplies overridable traversal hooks for a group of RS AST node types, with one method per
 * visitor event (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) as tagged by the
 * DelegateRequest attribute. No hook does work of its own. Each passes the node and context
 * unchanged to the hook for the same event on a broader node kind: the ALTER nodes go to the
 * AlterTableAction hooks, RSConjunctionType and RSForDataShares go to the Compound hooks, and the
 * keyword nodes go to the Keyword hooks. A subclass can change one broad kind by overriding the
 * general hook, or a single node type by overriding its specific hook. TContext is never read here
 * and is only carried along.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Define los métodos y propiedades básicos para visitar un AST generado a partir de un código fuente y abstraer los manejos de código y las decisiones necesarias al proceso de traducción.
    /// </summary>      
    public abstract partial class RSDelegateProvider<TContext> : Miberia.Pg.Sql.Ast.PgDelegateProvider<TContext>
    {

        /// <summary>
        /// Entry hook for RSAlterRowLevelSecurity nodes. Because it only forwards, an override of
        /// EnterNodeAlterTableAction also takes effect here unless this method is overridden as
        /// well.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterRowLevelSecurity(Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity node, TContext ctx)
        {
            // An override that does not call base skips EnterNodeAlterTableAction for this node
            // type, so any shared entry handling placed there will not run for it.
            EnterNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Exit counterpart of the entry hook above. Keeping both forwarding, or overriding both
        /// together, keeps entry and exit handling for this node type symmetric.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterRowLevelSecurity(Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAlterSetFileFormat. The attribute values 2 and 14 are the same on all
        /// five hooks of this node type, and only the VisitorRequest value tells them apart. A new
        /// hook for this node should follow that pattern.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.Visit)]
        protected virtual void VisitAlterSetFileFormat(Miberia.RS.Sql.Ast.RSAlterSetFileFormat node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Runs before the children of an RSAlterSetFileFormat node are handled, by delegating to
        /// BeforeChildrenAlterTableAction with the same node and context.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSetFileFormat(Miberia.RS.Sql.Ast.RSAlterSetFileFormat node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Runs after the children of an RSAlterSetFileFormat node. An override that still calls
        /// base keeps the shared AlterTableAction after-children handling. One that does not call
        /// base replaces it for this node type only.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSetFileFormat(Miberia.RS.Sql.Ast.RSAlterSetFileFormat node, TContext ctx)
        {

            AfterChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSAlterSetFileFormat. It shares EnterNodeAlterTableAction with the other
        /// ALTER node types in this file.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSetFileFormat(Miberia.RS.Sql.Ast.RSAlterSetFileFormat node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSAlterSetFileFormat. It forwards to ExitNodeAlterTableAction, which pairs
        /// with the entry hook above.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSetFileFormat(Miberia.RS.Sql.Ast.RSAlterSetFileFormat node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAlterSetLocation. It takes the same route as RSAlterSetFileFormat, so
        /// with no override both node types get identical visit handling.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.Visit)]
        protected virtual void VisitAlterSetLocation(Miberia.RS.Sql.Ast.RSAlterSetLocation node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSAlterSetLocation. It delegates to the AlterTableAction
        /// version.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSetLocation(Miberia.RS.Sql.Ast.RSAlterSetLocation node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSAlterSetLocation. Overriding BeforeChildren alone leaves this
        /// method on the shared path, so the two can diverge if only one is changed.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSetLocation(Miberia.RS.Sql.Ast.RSAlterSetLocation node, TContext ctx)
        {

            AfterChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSAlterSetLocation. It forwards to EnterNodeAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSetLocation(Miberia.RS.Sql.Ast.RSAlterSetLocation node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSAlterSetLocation. It forwards to ExitNodeAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSetLocation(Miberia.RS.Sql.Ast.RSAlterSetLocation node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAlterSetTableProperties. Its five hooks share the attribute values 2
        /// and 16 and all route to the AlterTableAction hooks.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.Visit)]
        protected virtual void VisitAlterSetTableProperties(Miberia.RS.Sql.Ast.RSAlterSetTableProperties node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSAlterSetTableProperties. It delegates to
        /// BeforeChildrenAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSetTableProperties(Miberia.RS.Sql.Ast.RSAlterSetTableProperties node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSAlterSetTableProperties. It delegates to
        /// AfterChildrenAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSetTableProperties(Miberia.RS.Sql.Ast.RSAlterSetTableProperties node, TContext ctx)
        {

            AfterChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSAlterSetTableProperties. It forwards to the shared entry hook.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSetTableProperties(Miberia.RS.Sql.Ast.RSAlterSetTableProperties node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSAlterSetTableProperties. It forwards to the shared exit hook.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSetTableProperties(Miberia.RS.Sql.Ast.RSAlterSetTableProperties node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAlterSortkey. It is the last ALTER node type in this file that falls
        /// through to the AlterTableAction hooks.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.Visit)]
        protected virtual void VisitAlterSortkey(Miberia.RS.Sql.Ast.RSAlterSortkey node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSAlterSortkey. It delegates to BeforeChildrenAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSortkey(Miberia.RS.Sql.Ast.RSAlterSortkey node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSAlterSortkey. It delegates to AfterChildrenAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSortkey(Miberia.RS.Sql.Ast.RSAlterSortkey node, TContext ctx)
        {

            AfterChildrenAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSAlterSortkey. It forwards to EnterNodeAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSortkey(Miberia.RS.Sql.Ast.RSAlterSortkey node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSAlterSortkey. It forwards to ExitNodeAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSortkey(Miberia.RS.Sql.Ast.RSAlterSortkey node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// RSConjunctionType hooks target a different family: they forward to the Compound hooks,
        /// not the AlterTableAction ones. An override of VisitAlterTableAction therefore has no
        /// effect on this node type.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.Visit)]
        protected virtual void VisitConjunctionType(Miberia.RS.Sql.Ast.RSConjunctionType node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSConjunctionType. It delegates to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConjunctionType(Miberia.RS.Sql.Ast.RSConjunctionType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSConjunctionType. It delegates to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConjunctionType(Miberia.RS.Sql.Ast.RSConjunctionType node, TContext ctx)
        {

            AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSConjunctionType. It forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConjunctionType(Miberia.RS.Sql.Ast.RSConjunctionType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSConjunctionType. It forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConjunctionType(Miberia.RS.Sql.Ast.RSConjunctionType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// RSForDataShares also falls through to the Compound hooks. With no override, it is
        /// handled the same way as RSConjunctionType at every event.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.Visit)]
        protected virtual void VisitForDataShares(Miberia.RS.Sql.Ast.RSForDataShares node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSForDataShares. It delegates to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForDataShares(Miberia.RS.Sql.Ast.RSForDataShares node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSForDataShares. It delegates to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForDataShares(Miberia.RS.Sql.Ast.RSForDataShares node, TContext ctx)
        {

            AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSForDataShares. It forwards to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForDataShares(Miberia.RS.Sql.Ast.RSForDataShares node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSForDataShares. It forwards to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForDataShares(Miberia.RS.Sql.Ast.RSForDataShares node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// From here on, every keyword node type forwards to the Keyword hook for the same event. A
        /// single override of VisitKeyword changes the visit step for RSActionKeyword and for every
        /// later keyword type in this file that has not overridden its own hook.
        /// </summary>
        [DelegateRequest(2, 146, VisitorRequest.Visit)]
        protected virtual void VisitActionKeyword(Miberia.RS.Sql.Ast.RSActionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSActionKeyword. It delegates to BeforeChildrenKeyword.
        /// </summary>
        [DelegateRequest(2, 146, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionKeyword(Miberia.RS.Sql.Ast.RSActionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSActionKeyword. It delegates to AfterChildrenKeyword.
        /// </summary>
        [DelegateRequest(2, 146, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionKeyword(Miberia.RS.Sql.Ast.RSActionKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSActionKeyword. It forwards to EnterNodeKeyword.
        /// </summary>
        [DelegateRequest(2, 146, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionKeyword(Miberia.RS.Sql.Ast.RSActionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Exit hook for RSActionKeyword. It forwards to ExitNodeKeyword.
        /// </summary>
        [DelegateRequest(2, 146, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionKeyword(Miberia.RS.Sql.Ast.RSActionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAddOrRemoveKeyword. Its five hooks share the attribute values 2 and 147
        /// and all route to the Keyword hooks.
        /// </summary>
        [DelegateRequest(2, 147, VisitorRequest.Visit)]
        protected virtual void VisitAddOrRemoveKeyword(Miberia.RS.Sql.Ast.RSAddOrRemoveKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 147, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddOrRemoveKeyword(Miberia.RS.Sql.Ast.RSAddOrRemoveKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        /// <summary>
        /// After-children hook for RSAddOrRemoveKeyword. It delegates to AfterChildrenKeyword.
        /// </summary>
        [DelegateRequest(2, 147, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddOrRemoveKeyword(Miberia.RS.Sql.Ast.RSAddOrRemoveKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 147, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddOrRemoveKeyword(Miberia.RS.Sql.Ast.RSAddOrRemoveKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 147, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddOrRemoveKeyword(Miberia.RS.Sql.Ast.RSAddOrRemoveKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAllOrDefaultKeyword. It forwards to VisitKeyword, like the other
        /// keyword types.
        /// </summary>
        [DelegateRequest(2, 148, VisitorRequest.Visit)]
        protected virtual void VisitAllOrDefaultKeyword(Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 148, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllOrDefaultKeyword(Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 148, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllOrDefaultKeyword(Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        /// <summary>
        /// Entry hook for RSAllOrDefaultKeyword. It forwards to EnterNodeKeyword.
        /// </summary>
        [DelegateRequest(2, 148, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllOrDefaultKeyword(Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 148, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllOrDefaultKeyword(Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAllOrPredicateKeyword. It delegates to VisitKeyword.
        /// </summary>
        [DelegateRequest(2, 149, VisitorRequest.Visit)]
        protected virtual void VisitAllOrPredicateKeyword(Miberia.RS.Sql.Ast.RSAllOrPredicateKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 149, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllOrPredicateKeyword(Miberia.RS.Sql.Ast.RSAllOrPredicateKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 149, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllOrPredicateKeyword(Miberia.RS.Sql.Ast.RSAllOrPredicateKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 149, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllOrPredicateKeyword(Miberia.RS.Sql.Ast.RSAllOrPredicateKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 149, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllOrPredicateKeyword(Miberia.RS.Sql.Ast.RSAllOrPredicateKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSAutoNoneKeyword. It delegates to VisitKeyword.
        /// </summary>
        [DelegateRequest(2, 150, VisitorRequest.Visit)]
        protected virtual void VisitAutoNoneKeyword(Miberia.RS.Sql.Ast.RSAutoNoneKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 150, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutoNoneKeyword(Miberia.RS.Sql.Ast.RSAutoNoneKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 150, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutoNoneKeyword(Miberia.RS.Sql.Ast.RSAutoNoneKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 150, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutoNoneKeyword(Miberia.RS.Sql.Ast.RSAutoNoneKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 150, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutoNoneKeyword(Miberia.RS.Sql.Ast.RSAutoNoneKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSCompoundInterleavedKeyword. Despite the name, it routes to the Keyword
        /// hooks and not to the Compound hooks used by RSConjunctionType.
        /// </summary>
        [DelegateRequest(2, 151, VisitorRequest.Visit)]
        protected virtual void VisitCompoundInterleavedKeyword(Miberia.RS.Sql.Ast.RSCompoundInterleavedKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 151, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundInterleavedKeyword(Miberia.RS.Sql.Ast.RSCompoundInterleavedKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 151, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundInterleavedKeyword(Miberia.RS.Sql.Ast.RSCompoundInterleavedKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 151, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundInterleavedKeyword(Miberia.RS.Sql.Ast.RSCompoundInterleavedKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 151, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundInterleavedKeyword(Miberia.RS.Sql.Ast.RSCompoundInterleavedKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSContinueExitHandlerKeyword. It delegates to VisitKeyword.
        /// </summary>
        [DelegateRequest(2, 152, VisitorRequest.Visit)]
        protected virtual void VisitContinueExitHandlerKeyword(Miberia.RS.Sql.Ast.RSContinueExitHandlerKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 152, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinueExitHandlerKeyword(Miberia.RS.Sql.Ast.RSContinueExitHandlerKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 152, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinueExitHandlerKeyword(Miberia.RS.Sql.Ast.RSContinueExitHandlerKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 152, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinueExitHandlerKeyword(Miberia.RS.Sql.Ast.RSContinueExitHandlerKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 152, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinueExitHandlerKeyword(Miberia.RS.Sql.Ast.RSContinueExitHandlerKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSDataFileFormatKeyword. It goes to VisitKeyword, unlike
        /// RSAlterSetFileFormat above, which goes to VisitAlterTableAction.
        /// </summary>
        [DelegateRequest(2, 153, VisitorRequest.Visit)]
        protected virtual void VisitDataFileFormatKeyword(Miberia.RS.Sql.Ast.RSDataFileFormatKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 153, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataFileFormatKeyword(Miberia.RS.Sql.Ast.RSDataFileFormatKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 153, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataFileFormatKeyword(Miberia.RS.Sql.Ast.RSDataFileFormatKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 153, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataFileFormatKeyword(Miberia.RS.Sql.Ast.RSDataFileFormatKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 153, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataFileFormatKeyword(Miberia.RS.Sql.Ast.RSDataFileFormatKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSDataUnitKeyword. It delegates to VisitKeyword.
        /// </summary>
        [DelegateRequest(2, 154, VisitorRequest.Visit)]
        protected virtual void VisitDataUnitKeyword(Miberia.RS.Sql.Ast.RSDataUnitKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [DelegateRequest(2, 154, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataUnitKeyword(Miberia.RS.Sql.Ast.RSDataUnitKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 154, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataUnitKeyword(Miberia.RS.Sql.Ast.RSDataUnitKeyword node, TContext ctx)
        {

            AfterChildrenKeyword(node, ctx);
        }


        [DelegateRequest(2, 154, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataUnitKeyword(Miberia.RS.Sql.Ast.RSDataUnitKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [DelegateRequest(2, 154, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataUnitKeyword(Miberia.RS.Sql.Ast.RSDataUnitKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Visit hook for RSDistStyleOptionKeyword. It carries the attribute values 2 and 155 and
        /// forwards to VisitKeyword.
        /// </summary>
        [DelegateRequest(2, 155, VisitorRequest.Visit)]
        protected virtual void VisitDistStyleOptionKeyword(Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        /// <summary>
        /// Before-children hook for RSDistStyleOptionKeyword. It delegates to BeforeChildrenKeyword
        /// with the same node and context.
        /// </summary>
        [DelegateRequest(2, 155, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistStyleOptionKeyword(Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }
    }
}
