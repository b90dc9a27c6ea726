/*
 * Adds to the generic RSDelegateProvider, which extends PgDelegateProvider, a set of overridable
 * hooks for RS privilege node types such as data-share, table, user, function, schema and view
 * privileges. Each hook carries a DelegateRequest attribute. Its second argument identifies the
 * node type, running from 66 to 84 with one value per region. Its third names the visitor phase:
 * Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each hook body forwards the typed
 * node and the untouched context to the Compound handler for the same phase, so by default these
 * nodes are handled like any other compound node.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.RS.Sql.Ast;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> :
        PgDelegateProvider<TContext>
    {
        #region  Visit Methods
        #region RSAllOrDefaultPrivilege
        /// <summary>
        /// RSAllOrDefaultPrivilege is tagged 66, and the hooks declared for it cover the EnterNode
        /// and ExitNode phases, each deferring to the compound handler of the same phase.
        /// </summary>
        [DelegateRequest(2, 66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllOrDefaultPrivilege(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            // A subclass that overrides this without calling base drops the compound enter
            // behaviour for RSAllOrDefaultPrivilege only; every other node type here keeps it.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllOrDefaultPrivilege(RSAllOrDefaultPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSExternalObjectPrivilege
        /// <summary>
        /// RSExternalObjectPrivilege is tagged 67 and has all five phases. In every hook here, the
        /// phase named in the attribute and the Compound method called in the body share the same
        /// word, and that pairing should be kept when a hook is edited.
        /// </summary>
        [DelegateRequest(2, 67, VisitorRequest.Visit)]
        protected virtual void VisitExternalObjectPrivilege(RSExternalObjectPrivilege node, TContext ctx)
        {
            // The node is handed on without conversion code, so RSExternalObjectPrivilege must
            // convert implicitly to the parameter type of VisitCompound. Changing that type's base
            // would make this call fail to compile.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalObjectPrivilege(RSExternalObjectPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalObjectPrivilege(RSExternalObjectPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalObjectPrivilege(RSExternalObjectPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalObjectPrivilege(RSExternalObjectPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSLiteralExprPrivilege
        /// <summary>
        /// RSLiteralExprPrivilege is tagged 68. An override can return early to skip compound
        /// handling for this type alone, or call base first and then add its own work.
        /// </summary>
        [DelegateRequest(2, 68, VisitorRequest.Visit)]
        protected virtual void VisitLiteralExprPrivilege(RSLiteralExprPrivilege node, TContext ctx)
        {
            // Neither node nor ctx is checked or altered here; both reach VisitCompound exactly as
            // this hook received them.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExprPrivilege(RSLiteralExprPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExprPrivilege(RSLiteralExprPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExprPrivilege(RSLiteralExprPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExprPrivilege(RSLiteralExprPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSAlterDataSharePrivilege
        /// <summary>
        /// RSAlterDataSharePrivilege is tagged 69. The tags rise by one per region in declaration
        /// order, so no two node types in this class share a second argument.
        /// </summary>
        [DelegateRequest(2, 69, VisitorRequest.Visit)]
        protected virtual void VisitAlterDataSharePrivilege(RSAlterDataSharePrivilege node, TContext ctx)
        {
            // Any state a traversal builds has to live in ctx, because the provider keeps no
            // fields of its own here.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDataSharePrivilege(RSAlterDataSharePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDataSharePrivilege(RSAlterDataSharePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDataSharePrivilege(RSAlterDataSharePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDataSharePrivilege(RSAlterDataSharePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSAlterDefaultPrivilege
        /// <summary>
        /// RSAlterDefaultPrivilege, tagged 70, is a different type from RSAllOrDefaultPrivilege,
        /// tagged 66. Their hooks are separate overrides and do not affect each other.
        /// </summary>
        [DelegateRequest(2, 70, VisitorRequest.Visit)]
        protected virtual void VisitAlterDefaultPrivilege(RSAlterDefaultPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDefaultPrivilege(RSAlterDefaultPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDefaultPrivilege(RSAlterDefaultPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDefaultPrivilege(RSAlterDefaultPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDefaultPrivilege(RSAlterDefaultPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSAlterTablePrivilege
        /// <summary>
        /// RSAlterTablePrivilege is tagged 71. Because each parameter is typed to the specific node
        /// class, an override gets that class's members without a cast.
        /// </summary>
        [DelegateRequest(2, 71, VisitorRequest.Visit)]
        protected virtual void VisitAlterTablePrivilege(RSAlterTablePrivilege node, TContext ctx)
        {
            // Replacing this body changes only how RSAlterTablePrivilege is visited; the shared
            // VisitCompound still serves every other type.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTablePrivilege(RSAlterTablePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTablePrivilege(RSAlterTablePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTablePrivilege(RSAlterTablePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTablePrivilege(RSAlterTablePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSAlterUserPrivilege
        /// <summary>
        /// RSAlterUserPrivilege is tagged 72. These hooks are protected virtual, so only derived
        /// providers can call or override them, and outside code cannot call them directly.
        /// </summary>
        [DelegateRequest(2, 72, VisitorRequest.Visit)]
        protected virtual void VisitAlterUserPrivilege(RSAlterUserPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterUserPrivilege(RSAlterUserPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterUserPrivilege(RSAlterUserPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterUserPrivilege(RSAlterUserPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterUserPrivilege(RSAlterUserPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSAnalyzePrivilege
        /// <summary>
        /// RSAnalyzePrivilege is tagged 73. As a worked case, the hook tagged (2, 73, EnterNode) is
        /// EnterNodeAnalyzePrivilege, and its only action is EnterNodeCompound(node, ctx).
        /// </summary>
        [DelegateRequest(2, 73, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzePrivilege(RSAnalyzePrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzePrivilege(RSAnalyzePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzePrivilege(RSAnalyzePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzePrivilege(RSAnalyzePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzePrivilege(RSAnalyzePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCancelPrivilege
        /// <summary>
        /// RSCancelPrivilege is tagged 74. Subclasses override these methods by exact signature.
        /// Renaming a hook or changing its parameter types would break those overrides at compile
        /// time.
        /// </summary>
        [DelegateRequest(2, 74, VisitorRequest.Visit)]
        protected virtual void VisitCancelPrivilege(RSCancelPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCancelPrivilege(RSCancelPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCancelPrivilege(RSCancelPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCancelPrivilege(RSCancelPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCancelPrivilege(RSCancelPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSColumnPrivileges
        /// <summary>
        /// RSColumnPrivileges, tagged 75, is the one type here with a plural name, and its hook
        /// names keep that plural. Overrides must use the plural form too.
        /// </summary>
        [DelegateRequest(2, 75, VisitorRequest.Visit)]
        protected virtual void VisitColumnPrivileges(RSColumnPrivileges node, TContext ctx)
        {
            // As with every hook here, the default result is whatever VisitCompound does with a
            // compound node; nothing specific to column privileges is applied.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnPrivileges(RSColumnPrivileges node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnPrivileges(RSColumnPrivileges node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnPrivileges(RSColumnPrivileges node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnPrivileges(RSColumnPrivileges node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateDataSharePrivilege
        /// <summary>
        /// RSCreateDataSharePrivilege is tagged 76. It sits apart from the alter and drop
        /// data-share types, which have their own tags, 69 and 84, and their own hooks.
        /// </summary>
        [DelegateRequest(2, 76, VisitorRequest.Visit)]
        protected virtual void VisitCreateDataSharePrivilege(RSCreateDataSharePrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDataSharePrivilege(RSCreateDataSharePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDataSharePrivilege(RSCreateDataSharePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDataSharePrivilege(RSCreateDataSharePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDataSharePrivilege(RSCreateDataSharePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateExternalFunctionPrivilege
        /// <summary>
        /// RSCreateExternalFunctionPrivilege is tagged 77, which is separate from
        /// RSCreateFunctionPrivilege at 78. An override for one does not cover the other.
        /// </summary>
        [DelegateRequest(2, 77, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalFunctionPrivilege(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalFunctionPrivilege(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalFunctionPrivilege(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalFunctionPrivilege(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalFunctionPrivilege(RSCreateExternalFunctionPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateFunctionPrivilege
        /// <summary>
        /// RSCreateFunctionPrivilege is tagged 78. Calling base from an override keeps the compound
        /// behaviour and lets extra per-type work run around it.
        /// </summary>
        [DelegateRequest(2, 78, VisitorRequest.Visit)]
        protected virtual void VisitCreateFunctionPrivilege(RSCreateFunctionPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateFunctionPrivilege(RSCreateFunctionPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateFunctionPrivilege(RSCreateFunctionPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateFunctionPrivilege(RSCreateFunctionPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateFunctionPrivilege(RSCreateFunctionPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateLibraryPrivilege
        /// <summary>
        /// RSCreateLibraryPrivilege is tagged 79. All five phases forward directly, with no
        /// branching and no use of node members.
        /// </summary>
        [DelegateRequest(2, 79, VisitorRequest.Visit)]
        protected virtual void VisitCreateLibraryPrivilege(RSCreateLibraryPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateLibraryPrivilege(RSCreateLibraryPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateLibraryPrivilege(RSCreateLibraryPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateLibraryPrivilege(RSCreateLibraryPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateLibraryPrivilege(RSCreateLibraryPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateModelPrivilege
        /// <summary>
        /// RSCreateModelPrivilege is tagged 80. Each hook has a void return, so any result a
        /// traversal produces for this node must be recorded through ctx.
        /// </summary>
        [DelegateRequest(2, 80, VisitorRequest.Visit)]
        protected virtual void VisitCreateModelPrivilege(RSCreateModelPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateModelPrivilege(RSCreateModelPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateModelPrivilege(RSCreateModelPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateModelPrivilege(RSCreateModelPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateModelPrivilege(RSCreateModelPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateProcedurePrivilege
        /// <summary>
        /// RSCreateProcedurePrivilege is tagged 81. Its five hooks mirror the pattern above one for
        /// one.
        /// </summary>
        [DelegateRequest(2, 81, VisitorRequest.Visit)]
        protected virtual void VisitCreateProcedurePrivilege(RSCreateProcedurePrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateProcedurePrivilege(RSCreateProcedurePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateProcedurePrivilege(RSCreateProcedurePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateProcedurePrivilege(RSCreateProcedurePrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateProcedurePrivilege(RSCreateProcedurePrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateSchemaPrivilege
        /// <summary>
        /// RSCreateSchemaPrivilege is tagged 82. An override that writes to ctx in BeforeChildren
        /// can use AfterChildren of the same type for the matching step after the children.
        /// </summary>
        [DelegateRequest(2, 82, VisitorRequest.Visit)]
        protected virtual void VisitCreateSchemaPrivilege(RSCreateSchemaPrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateSchemaPrivilege(RSCreateSchemaPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateSchemaPrivilege(RSCreateSchemaPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateSchemaPrivilege(RSCreateSchemaPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateSchemaPrivilege(RSCreateSchemaPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSCreateViewPrivilege
        /// <summary>
        /// RSCreateViewPrivilege is tagged 83, the last value before the drop data-share type.
        /// </summary>
        [DelegateRequest(2, 83, VisitorRequest.Visit)]
        protected virtual void VisitCreateViewPrivilege(RSCreateViewPrivilege node, TContext ctx)
        {
            // This forwards to the same VisitCompound used by every Visit hook in this class, so a
            // change there affects all of these node types at once.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateViewPrivilege(RSCreateViewPrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateViewPrivilege(RSCreateViewPrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateViewPrivilege(RSCreateViewPrivilege node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateViewPrivilege(RSCreateViewPrivilege node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region RSDropDataSharePrivilege
        /// <summary>
        /// RSDropDataSharePrivilege carries the highest tag here, 84. The hooks declared for it
        /// cover Visit, BeforeChildren, AfterChildren and EnterNode.
        /// </summary>
        [DelegateRequest(2, 84, VisitorRequest.Visit)]
        protected virtual void VisitDropDataSharePrivilege(RSDropDataSharePrivilege node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropDataSharePrivilege(RSDropDataSharePrivilege node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropDataSharePrivilege(RSDropDataSharePrivilege node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropDataSharePrivilege(RSDropDataSharePrivilege node, TContext ctx)
        {
            // Like the other enter hooks, this passes the node and ctx unchanged to
            // EnterNodeCompound and returns nothing.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #endregion
    }
}
