/*
 * Connects the generic AST visitor machinery to the provider for one group of Sf node types: alter
 * statements and actions, keyword, literal, operator and punctuator nodes, and the after and
 * arguments clauses. Each private nested class derives from AstDelegate for exactly one node type.
 * It holds a reference to the provider that created it and forwards each hook it overrides to the
 * provider method named after that hook and node type. The node and context go through unchanged.
 * These classes do no work of their own, so behaviour for a node type is changed in the provider's
 * methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
    #region SfAlterColumn

    /// <summary>
    /// Forwards the hooks for SfAlterColumn nodes to the owner. The primary constructor parameter
    /// owner is used in member bodies, so the compiler stores it in a hidden field; request is used
    /// only in the base initializer and goes straight to AstDelegate. The constructor does not
    /// check owner, so a null owner fails with NullReferenceException only on the first hook call,
    /// not at construction.
    /// </summary>
    private class AlterColumnDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterColumn, TContext>(request) {
        /// <summary>
        /// The delegate adds nothing to the call, so any change to what visiting an SfAlterColumn
        /// does belongs in the owner's VisitAlterColumn.
        /// </summary>
        protected override void Visit(SfAlterColumn node, TContext ctx) => owner.VisitAlterColumn(node, ctx);

        /// <summary>
        /// BeforeChildren and AfterChildren go to two separate owner methods, so setup done in
        /// BeforeChildrenAlterColumn is undone or finished in AfterChildrenAlterColumn, never here.
        /// </summary>
        protected override void BeforeChildren(SfAlterColumn node, TContext ctx) =>
            owner.BeforeChildrenAlterColumn(node, ctx);

        protected override void AfterChildren(SfAlterColumn node, TContext ctx) =>
            owner.AfterChildrenAlterColumn(node, ctx);

        /// <summary>
        /// EnterNode and ExitNode each map to their own owner method, so overriding one of them in
        /// a derived provider leaves Visit and the children hooks as they were.
        /// </summary>
        protected override void EnterNode(SfAlterColumn node, TContext ctx) => owner.EnterNodeAlterColumn(node, ctx);
        protected override void ExitNode(SfAlterColumn node, TContext ctx) => owner.ExitNodeAlterColumn(node, ctx);
    }

    #endregion

    #region SfAlterDatabase

    /// <summary>
    /// Forwards the hooks for SfAlterDatabase nodes. As a nested class it can call the owner's
    /// members whatever their accessibility, so the provider can keep its per-node hook methods out
    /// of its public surface and still have them reached through AstDelegate.
    /// </summary>
    private class AlterDatabaseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterDatabase, TContext>(request) {
        /// <summary>
        /// No try or catch surrounds the call, so an exception thrown by VisitAlterDatabase
        /// propagates out of this override unchanged.
        /// </summary>
        protected override void Visit(SfAlterDatabase node, TContext ctx) => owner.VisitAlterDatabase(node, ctx);

        protected override void BeforeChildren(SfAlterDatabase node, TContext ctx) =>
            owner.BeforeChildrenAlterDatabase(node, ctx);

        protected override void AfterChildren(SfAlterDatabase node, TContext ctx) =>
            owner.AfterChildrenAlterDatabase(node, ctx);

        protected override void EnterNode(SfAlterDatabase node, TContext ctx) => owner.EnterNodeAlterDatabase(node, ctx);
        protected override void ExitNode(SfAlterDatabase node, TContext ctx) => owner.ExitNodeAlterDatabase(node, ctx);
    }

    #endregion

    #region SfAlterDynamicTable

    /// <summary>
    /// Forwards the hooks for SfAlterDynamicTable nodes. The generic argument SfAlterDynamicTable
    /// fixes the parameter type of every override below, so pairing this delegate with another node
    /// type means changing that argument and all five signatures together, or compilation fails.
    /// </summary>
    private class AlterDynamicTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterDynamicTable, TContext>(request) {
        protected override void Visit(SfAlterDynamicTable node, TContext ctx) => owner.VisitAlterDynamicTable(node, ctx);

        protected override void BeforeChildren(SfAlterDynamicTable node, TContext ctx) =>
            owner.BeforeChildrenAlterDynamicTable(node, ctx);

        protected override void AfterChildren(SfAlterDynamicTable node, TContext ctx) =>
            owner.AfterChildrenAlterDynamicTable(node, ctx);

        /// <summary>
        /// Both calls reuse the node and ctx the base passes in, so the owner sees the same
        /// arguments on entry and on exit.
        /// </summary>
        protected override void EnterNode(SfAlterDynamicTable node, TContext ctx) => owner.EnterNodeAlterDynamicTable(node, ctx);
        protected override void ExitNode(SfAlterDynamicTable node, TContext ctx) => owner.ExitNodeAlterDynamicTable(node, ctx);
    }

    #endregion

    #region SfAlterDynamicTableRefresh

    /// <summary>
    /// Forwards the hooks for SfAlterDynamicTableRefresh nodes. This is a distinct node type from
    /// SfAlterDynamicTable, with its own delegate and its own set of owner methods, so a change to
    /// one delegate's forwarding does not reach the other.
    /// </summary>
    private class AlterDynamicTableRefreshDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterDynamicTableRefresh, TContext>(request) {
        /// <summary>
        /// The owner method name is built as the hook name plus the node type name without its Sf
        /// prefix, here Visit plus AlterDynamicTableRefresh. Renaming either the owner method or
        /// the node type requires updating this call.
        /// </summary>
        protected override void Visit(SfAlterDynamicTableRefresh node, TContext ctx) =>
            owner.VisitAlterDynamicTableRefresh(node, ctx);

        protected override void BeforeChildren(SfAlterDynamicTableRefresh node, TContext ctx) =>
            owner.BeforeChildrenAlterDynamicTableRefresh(node, ctx);

        protected override void AfterChildren(SfAlterDynamicTableRefresh node, TContext ctx) =>
            owner.AfterChildrenAlterDynamicTableRefresh(node, ctx);

        protected override void EnterNode(SfAlterDynamicTableRefresh node, TContext ctx) => owner.EnterNodeAlterDynamicTableRefresh(node, ctx);
        protected override void ExitNode(SfAlterDynamicTableRefresh node, TContext ctx) => owner.ExitNodeAlterDynamicTableRefresh(node, ctx);
    }

    #endregion

    #region SfAlterSchema

    /// <summary>
    /// Forwards the hooks for SfAlterSchema nodes. A single SfAlterSchema node passing through all
    /// five overrides produces five owner calls: VisitAlterSchema, BeforeChildrenAlterSchema,
    /// AfterChildrenAlterSchema, EnterNodeAlterSchema and ExitNodeAlterSchema, each with the
    /// arguments given to that override.
    /// </summary>
    private class AlterSchemaDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterSchema, TContext>(request) {
        protected override void Visit(SfAlterSchema node, TContext ctx) => owner.VisitAlterSchema(node, ctx);

        protected override void BeforeChildren(SfAlterSchema node, TContext ctx) =>
            owner.BeforeChildrenAlterSchema(node, ctx);

        protected override void AfterChildren(SfAlterSchema node, TContext ctx) =>
            owner.AfterChildrenAlterSchema(node, ctx);

        protected override void EnterNode(SfAlterSchema node, TContext ctx) => owner.EnterNodeAlterSchema(node, ctx);
        protected override void ExitNode(SfAlterSchema node, TContext ctx) => owner.ExitNodeAlterSchema(node, ctx);
    }

    #endregion

    #region SfAlterSetObjectProperties

    /// <summary>
    /// Forwards the hooks for SfAlterSetObjectProperties nodes. TContext here is the outer class's
    /// type parameter. Each closed SfDelegateProvider&lt;TContext&gt; therefore has its own nested
    /// delegate type, and delegates built for one context type cannot be handed nodes with another.
    /// </summary>
    private class AlterSetObjectPropertiesDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterSetObjectProperties, TContext>(request) {
        protected override void Visit(SfAlterSetObjectProperties node, TContext ctx) =>
            owner.VisitAlterSetObjectProperties(node, ctx);

        /// <summary>
        /// Kept as a separate override even though the body is one call, so that AstDelegate's own
        /// BeforeChildren behaviour is replaced by the owner's method for this node type.
        /// </summary>
        protected override void BeforeChildren(SfAlterSetObjectProperties node, TContext ctx) =>
            owner.BeforeChildrenAlterSetObjectProperties(node, ctx);

        protected override void AfterChildren(SfAlterSetObjectProperties node, TContext ctx) =>
            owner.AfterChildrenAlterSetObjectProperties(node, ctx);

        protected override void EnterNode(SfAlterSetObjectProperties node, TContext ctx) => owner.EnterNodeAlterSetObjectProperties(node, ctx);
        protected override void ExitNode(SfAlterSetObjectProperties node, TContext ctx) => owner.ExitNodeAlterSetObjectProperties(node, ctx);
    }

    #endregion

    #region SfAlterTable

    /// <summary>
    /// Forwards the hooks for SfAlterTable nodes. The delegate keeps no per-node state; the only
    /// things it holds are the owner reference and whatever AstDelegate keeps from the request. One
    /// instance can therefore serve any number of SfAlterTable nodes.
    /// </summary>
    private class AlterTableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterTable, TContext>(request) {
        /// <summary>
        /// A derived provider changes how alter-table nodes are visited by overriding
        /// VisitAlterTable in the owner; the delegate picks that up through the captured owner
        /// reference without any change here.
        /// </summary>
        protected override void Visit(SfAlterTable node, TContext ctx) => owner.VisitAlterTable(node, ctx);

        protected override void BeforeChildren(SfAlterTable node, TContext ctx) =>
            owner.BeforeChildrenAlterTable(node, ctx);

        protected override void AfterChildren(SfAlterTable node, TContext ctx) =>
            owner.AfterChildrenAlterTable(node, ctx);

        protected override void EnterNode(SfAlterTable node, TContext ctx) => owner.EnterNodeAlterTable(node, ctx);
        protected override void ExitNode(SfAlterTable node, TContext ctx) => owner.ExitNodeAlterTable(node, ctx);
    }

    #endregion

    #region SfAlterTask

    /// <summary>
    /// Forwards the hooks for SfAlterTask nodes to the owner's AlterTask methods, with the same
    /// one-call-per-hook mapping as the other delegates in this class.
    /// </summary>
    private class AlterTaskDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAlterTask, TContext>(request) {
        protected override void Visit(SfAlterTask node, TContext ctx) => owner.VisitAlterTask(node, ctx);

        protected override void BeforeChildren(SfAlterTask node, TContext ctx) =>
            owner.BeforeChildrenAlterTask(node, ctx);

        protected override void AfterChildren(SfAlterTask node, TContext ctx) =>
            owner.AfterChildrenAlterTask(node, ctx);

        /// <summary>
        /// EnterNode and ExitNode here are separated by a blank line, unlike the other delegates;
        /// the layout has no effect and the mapping is the same.
        /// </summary>
        protected override void EnterNode(SfAlterTask node, TContext ctx) => owner.EnterNodeAlterTask(node, ctx);

        protected override void ExitNode(SfAlterTask node, TContext ctx) => owner.ExitNodeAlterTask(node, ctx);
    }

    #endregion

    #region SfRefreshAlterAction

    /// <summary>
    /// Forwards the hooks for SfRefreshAlterAction nodes. The name reads RefreshAlterAction, not
    /// AlterDynamicTableRefresh, and the owner methods follow that same order of words. A search
    /// for one spelling does not find the other.
    /// </summary>
    private class RefreshAlterActionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfRefreshAlterAction, TContext>(request) {
        protected override void Visit(SfRefreshAlterAction node, TContext ctx) => owner.VisitRefreshAlterAction(node, ctx);

        /// <summary>
        /// Each children hook receives the parent node itself, not its children, so the owner's
        /// BeforeChildrenRefreshAlterAction and AfterChildrenRefreshAlterAction work on the
        /// SfRefreshAlterAction instance.
        /// </summary>
        protected override void BeforeChildren(SfRefreshAlterAction node, TContext ctx) =>
            owner.BeforeChildrenRefreshAlterAction(node, ctx);

        protected override void AfterChildren(SfRefreshAlterAction node, TContext ctx) =>
            owner.AfterChildrenRefreshAlterAction(node, ctx);

        protected override void EnterNode(SfRefreshAlterAction node, TContext ctx) => owner.EnterNodeRefreshAlterAction(node, ctx);
        protected override void ExitNode(SfRefreshAlterAction node, TContext ctx) => owner.ExitNodeRefreshAlterAction(node, ctx);
    }

    #endregion

    #region SfResumeAlterAction

    /// <summary>
    /// Forwards the hooks for SfResumeAlterAction nodes. This is a sibling action type of
    /// SfRefreshAlterAction, with its own owner methods, so handling one action does not invoke the
    /// other's hooks.
    /// </summary>
    private class ResumeAlterActionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfResumeAlterAction, TContext>(request) {
        protected override void Visit(SfResumeAlterAction node, TContext ctx) => owner.VisitResumeAlterAction(node, ctx);

        protected override void BeforeChildren(SfResumeAlterAction node, TContext ctx) =>
            owner.BeforeChildrenResumeAlterAction(node, ctx);

        protected override void AfterChildren(SfResumeAlterAction node, TContext ctx) =>
            owner.AfterChildrenResumeAlterAction(node, ctx);

        protected override void EnterNode(SfResumeAlterAction node, TContext ctx) => owner.EnterNodeResumeAlterAction(node, ctx);
        protected override void ExitNode(SfResumeAlterAction node, TContext ctx) => owner.ExitNodeResumeAlterAction(node, ctx);
    }

    #endregion

    #region SfAtBeforeKeyword

    /// <summary>
    /// Forwards the hooks for SfAtBeforeKeyword nodes. Keyword nodes get full delegates like
    /// statements do, so the owner can act on entering, visiting and leaving a keyword just as for
    /// larger nodes.
    /// </summary>
    private class AtBeforeKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAtBeforeKeyword, TContext>(request) {
        protected override void Visit(SfAtBeforeKeyword node, TContext ctx) => owner.VisitAtBeforeKeyword(node, ctx);

        protected override void BeforeChildren(SfAtBeforeKeyword node, TContext ctx) =>
            owner.BeforeChildrenAtBeforeKeyword(node, ctx);

        protected override void AfterChildren(SfAtBeforeKeyword node, TContext ctx) =>
            owner.AfterChildrenAtBeforeKeyword(node, ctx);

        /// <summary>
        /// Exceptions from EnterNodeAtBeforeKeyword propagate unchanged, and no matching
        /// ExitNodeAtBeforeKeyword call is made from this class in that case.
        /// </summary>
        protected override void EnterNode(SfAtBeforeKeyword node, TContext ctx) => owner.EnterNodeAtBeforeKeyword(node, ctx);
        protected override void ExitNode(SfAtBeforeKeyword node, TContext ctx) => owner.ExitNodeAtBeforeKeyword(node, ctx);
    }

    #endregion

    #region SfCascadeRestrictKeyword

    /// <summary>
    /// Forwards the hooks for SfCascadeRestrictKeyword nodes to the owner's CascadeRestrictKeyword
    /// methods.
    /// </summary>
    private class CascadeRestrictKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfCascadeRestrictKeyword, TContext>(request) {
        /// <summary>
        /// The body wraps onto a second line only for length; it is still a single forwarding call
        /// with no extra logic.
        /// </summary>
        protected override void Visit(SfCascadeRestrictKeyword node, TContext ctx) =>
            owner.VisitCascadeRestrictKeyword(node, ctx);

        protected override void BeforeChildren(SfCascadeRestrictKeyword node, TContext ctx) =>
            owner.BeforeChildrenCascadeRestrictKeyword(node, ctx);

        protected override void AfterChildren(SfCascadeRestrictKeyword node, TContext ctx) =>
            owner.AfterChildrenCascadeRestrictKeyword(node, ctx);

        protected override void EnterNode(SfCascadeRestrictKeyword node, TContext ctx) => owner.EnterNodeCascadeRestrictKeyword(node, ctx);
        protected override void ExitNode(SfCascadeRestrictKeyword node, TContext ctx) => owner.ExitNodeCascadeRestrictKeyword(node, ctx);
    }

    #endregion

    #region SfDdlConfigurationKeyword

    /// <summary>
    /// Forwards the hooks for SfDdlConfigurationKeyword nodes. Like every delegate here, it is
    /// private to the provider, so code outside SfDelegateProvider cannot create one directly and
    /// must go through the provider's own members.
    /// </summary>
    private class DdlConfigurationKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfDdlConfigurationKeyword, TContext>(request) {
        protected override void Visit(SfDdlConfigurationKeyword node, TContext ctx) =>
            owner.VisitDdlConfigurationKeyword(node, ctx);

        protected override void BeforeChildren(SfDdlConfigurationKeyword node, TContext ctx) =>
            owner.BeforeChildrenDdlConfigurationKeyword(node, ctx);

        protected override void AfterChildren(SfDdlConfigurationKeyword node, TContext ctx) =>
            owner.AfterChildrenDdlConfigurationKeyword(node, ctx);

        protected override void EnterNode(SfDdlConfigurationKeyword node, TContext ctx) => owner.EnterNodeDdlConfigurationKeyword(node, ctx);
        protected override void ExitNode(SfDdlConfigurationKeyword node, TContext ctx) => owner.ExitNodeDdlConfigurationKeyword(node, ctx);
    }

    #endregion

    #region SfDollarQuotedString

    /// <summary>
    /// Forwards the hooks for SfDollarQuotedString nodes. The delegate passes the node on as it is,
    /// so any reading or unquoting of the string's contents is the owner's job in
    /// VisitDollarQuotedString.
    /// </summary>
    private class DollarQuotedStringDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfDollarQuotedString, TContext>(request) {
        protected override void Visit(SfDollarQuotedString node, TContext ctx) => owner.VisitDollarQuotedString(node, ctx);

        protected override void BeforeChildren(SfDollarQuotedString node, TContext ctx) =>
            owner.BeforeChildrenDollarQuotedString(node, ctx);

        protected override void AfterChildren(SfDollarQuotedString node, TContext ctx) =>
            owner.AfterChildrenDollarQuotedString(node, ctx);

        protected override void EnterNode(SfDollarQuotedString node, TContext ctx) => owner.EnterNodeDollarQuotedString(node, ctx);
        protected override void ExitNode(SfDollarQuotedString node, TContext ctx) => owner.ExitNodeDollarQuotedString(node, ctx);
    }

    #endregion

    #region SfFileTypeKeyword

    /// <summary>
    /// Forwards the hooks for SfFileTypeKeyword nodes to the owner's FileTypeKeyword methods.
    /// </summary>
    private class FileTypeKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfFileTypeKeyword, TContext>(request) {
        protected override void Visit(SfFileTypeKeyword node, TContext ctx) => owner.VisitFileTypeKeyword(node, ctx);

        protected override void BeforeChildren(SfFileTypeKeyword node, TContext ctx) =>
            owner.BeforeChildrenFileTypeKeyword(node, ctx);

        protected override void AfterChildren(SfFileTypeKeyword node, TContext ctx) =>
            owner.AfterChildrenFileTypeKeyword(node, ctx);

        protected override void EnterNode(SfFileTypeKeyword node, TContext ctx) => owner.EnterNodeFileTypeKeyword(node, ctx);
        protected override void ExitNode(SfFileTypeKeyword node, TContext ctx) => owner.ExitNodeFileTypeKeyword(node, ctx);
    }

    #endregion

    #region SfFirstAllKeyword

    /// <summary>
    /// Forwards the hooks for SfFirstAllKeyword nodes to the owner's FirstAllKeyword methods, one
    /// owner call per overridden hook.
    /// </summary>
    private class FirstAllKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfFirstAllKeyword, TContext>(request) {
        protected override void Visit(SfFirstAllKeyword node, TContext ctx) => owner.VisitFirstAllKeyword(node, ctx);

        protected override void BeforeChildren(SfFirstAllKeyword node, TContext ctx) =>
            owner.BeforeChildrenFirstAllKeyword(node, ctx);

        protected override void AfterChildren(SfFirstAllKeyword node, TContext ctx) =>
            owner.AfterChildrenFirstAllKeyword(node, ctx);

        protected override void EnterNode(SfFirstAllKeyword node, TContext ctx) => owner.EnterNodeFirstAllKeyword(node, ctx);
        protected override void ExitNode(SfFirstAllKeyword node, TContext ctx) => owner.ExitNodeFirstAllKeyword(node, ctx);
    }

    #endregion

    #region SfKeyword

    /// <summary>
    /// Forwards the hooks for SfKeyword nodes. Its generic argument is SfKeyword itself, so these
    /// overrides take an SfKeyword parameter, while the more specific keyword delegates above take
    /// their own node types.
    /// </summary>
    private class KeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfKeyword, TContext>(request) {
        protected override void Visit(SfKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);

        /// <summary>
        /// The short node name lets this and the next override stay on one line; the behaviour is
        /// the same single forwarding call as in the wrapped forms.
        /// </summary>
        protected override void BeforeChildren(SfKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);

        protected override void AfterChildren(SfKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);

        protected override void EnterNode(SfKeyword node, TContext ctx) => owner.EnterNodeKeyword(node, ctx);
        protected override void ExitNode(SfKeyword node, TContext ctx) => owner.ExitNodeKeyword(node, ctx);
    }

    #endregion

    #region SfLanguagueNameKeyword

    /// <summary>
    /// Forwards the hooks for SfLanguagueNameKeyword nodes. The spelling Languague is the same in
    /// the node type and in every owner method name, and the calls below depend on that match.
    /// </summary>
    private class LanguagueNameKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfLanguagueNameKeyword, TContext>(request) {
        protected override void Visit(SfLanguagueNameKeyword node, TContext ctx) => owner.VisitLanguagueNameKeyword(node, ctx);

        protected override void BeforeChildren(SfLanguagueNameKeyword node, TContext ctx) =>
            owner.BeforeChildrenLanguagueNameKeyword(node, ctx);

        protected override void AfterChildren(SfLanguagueNameKeyword node, TContext ctx) =>
            owner.AfterChildrenLanguagueNameKeyword(node, ctx);

        protected override void EnterNode(SfLanguagueNameKeyword node, TContext ctx) => owner.EnterNodeLanguagueNameKeyword(node, ctx);
        protected override void ExitNode(SfLanguagueNameKeyword node, TContext ctx) => owner.ExitNodeLanguagueNameKeyword(node, ctx);
    }

    #endregion

    #region SfMultiLineLiteral

    /// <summary>
    /// Forwards the hooks for SfMultiLineLiteral nodes. Literal text is not changed by the
    /// delegate; only the owner's MultiLineLiteral methods see and act on it.
    /// </summary>
    private class MultiLineLiteralDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfMultiLineLiteral, TContext>(request) {
        protected override void Visit(SfMultiLineLiteral node, TContext ctx) => owner.VisitMultiLineLiteral(node, ctx);

        protected override void BeforeChildren(SfMultiLineLiteral node, TContext ctx) =>
            owner.BeforeChildrenMultiLineLiteral(node, ctx);

        protected override void AfterChildren(SfMultiLineLiteral node, TContext ctx) =>
            owner.AfterChildrenMultiLineLiteral(node, ctx);

        protected override void EnterNode(SfMultiLineLiteral node, TContext ctx) => owner.EnterNodeMultiLineLiteral(node, ctx);
        protected override void ExitNode(SfMultiLineLiteral node, TContext ctx) => owner.ExitNodeMultiLineLiteral(node, ctx);
    }

    #endregion

    #region SfObjectConstructKeyword

    /// <summary>
    /// Forwards the hooks for SfObjectConstructKeyword nodes to the owner's ObjectConstructKeyword
    /// methods.
    /// </summary>
    private class ObjectConstructKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfObjectConstructKeyword, TContext>(request) {
        protected override void Visit(SfObjectConstructKeyword node, TContext ctx) =>
            owner.VisitObjectConstructKeyword(node, ctx);

        protected override void BeforeChildren(SfObjectConstructKeyword node, TContext ctx) =>
            owner.BeforeChildrenObjectConstructKeyword(node, ctx);

        protected override void AfterChildren(SfObjectConstructKeyword node, TContext ctx) =>
            owner.AfterChildrenObjectConstructKeyword(node, ctx);

        protected override void EnterNode(SfObjectConstructKeyword node, TContext ctx) => owner.EnterNodeObjectConstructKeyword(node, ctx);
        protected override void ExitNode(SfObjectConstructKeyword node, TContext ctx) => owner.ExitNodeObjectConstructKeyword(node, ctx);
    }

    #endregion

    #region SfOperator

    /// <summary>
    /// Forwards the hooks for SfOperator nodes. The node is passed as SfOperator, so the owner's
    /// Operator methods need no cast to read operator-specific members.
    /// </summary>
    private class OperatorDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfOperator, TContext>(request) {
        protected override void Visit(SfOperator node, TContext ctx) => owner.VisitOperator(node, ctx);

        protected override void BeforeChildren(SfOperator node, TContext ctx) => owner.BeforeChildrenOperator(node, ctx);

        protected override void AfterChildren(SfOperator node, TContext ctx) => owner.AfterChildrenOperator(node, ctx);

        protected override void EnterNode(SfOperator node, TContext ctx) => owner.EnterNodeOperator(node, ctx);
        protected override void ExitNode(SfOperator node, TContext ctx) => owner.ExitNodeOperator(node, ctx);
    }

    #endregion

    #region SfProcedureBodyString

    /// <summary>
    /// Forwards the hooks for SfProcedureBodyString nodes. The body string arrives as one node, and
    /// any handling of its text is done by the owner's ProcedureBodyString methods.
    /// </summary>
    private class ProcedureBodyStringDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfProcedureBodyString, TContext>(request) {
        protected override void Visit(SfProcedureBodyString node, TContext ctx) => owner.VisitProcedureBodyString(node, ctx);

        protected override void BeforeChildren(SfProcedureBodyString node, TContext ctx) =>
            owner.BeforeChildrenProcedureBodyString(node, ctx);

        protected override void AfterChildren(SfProcedureBodyString node, TContext ctx) =>
            owner.AfterChildrenProcedureBodyString(node, ctx);

        protected override void EnterNode(SfProcedureBodyString node, TContext ctx) => owner.EnterNodeProcedureBodyString(node, ctx);
        protected override void ExitNode(SfProcedureBodyString node, TContext ctx) => owner.ExitNodeProcedureBodyString(node, ctx);
    }

    #endregion

    #region SfPunctuator

    /// <summary>
    /// Forwards the hooks for SfPunctuator nodes to the owner's Punctuator methods, with each
    /// override on a single line.
    /// </summary>
    private class PunctuatorDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfPunctuator, TContext>(request) {
        protected override void Visit(SfPunctuator node, TContext ctx) => owner.VisitPunctuator(node, ctx);

        protected override void BeforeChildren(SfPunctuator node, TContext ctx) => owner.BeforeChildrenPunctuator(node, ctx);

        protected override void AfterChildren(SfPunctuator node, TContext ctx) => owner.AfterChildrenPunctuator(node, ctx);

        protected override void EnterNode(SfPunctuator node, TContext ctx) => owner.EnterNodePunctuator(node, ctx);
        protected override void ExitNode(SfPunctuator node, TContext ctx) => owner.ExitNodePunctuator(node, ctx);
    }

    #endregion

    #region SfRefreshModeTypeKeyword

    /// <summary>
    /// Forwards the hooks for SfRefreshModeTypeKeyword nodes to the owner's RefreshModeTypeKeyword
    /// methods.
    /// </summary>
    private class RefreshModeTypeKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfRefreshModeTypeKeyword, TContext>(request) {
        protected override void Visit(SfRefreshModeTypeKeyword node, TContext ctx) =>
            owner.VisitRefreshModeTypeKeyword(node, ctx);

        protected override void BeforeChildren(SfRefreshModeTypeKeyword node, TContext ctx) =>
            owner.BeforeChildrenRefreshModeTypeKeyword(node, ctx);

        protected override void AfterChildren(SfRefreshModeTypeKeyword node, TContext ctx) =>
            owner.AfterChildrenRefreshModeTypeKeyword(node, ctx);

        protected override void EnterNode(SfRefreshModeTypeKeyword node, TContext ctx) => owner.EnterNodeRefreshModeTypeKeyword(node, ctx);
        protected override void ExitNode(SfRefreshModeTypeKeyword node, TContext ctx) => owner.ExitNodeRefreshModeTypeKeyword(node, ctx);
    }

    #endregion

    #region SfSystemFunctionNameKeyword

    /// <summary>
    /// Forwards the hooks for SfSystemFunctionNameKeyword nodes to the owner's
    /// SystemFunctionNameKeyword methods. The node type and the ctx flow through unchanged, as in
    /// every delegate in this class.
    /// </summary>
    private class SystemFunctionNameKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfSystemFunctionNameKeyword, TContext>(request) {
        protected override void Visit(SfSystemFunctionNameKeyword node, TContext ctx) =>
            owner.VisitSystemFunctionNameKeyword(node, ctx);

        protected override void BeforeChildren(SfSystemFunctionNameKeyword node, TContext ctx) =>
            owner.BeforeChildrenSystemFunctionNameKeyword(node, ctx);

        protected override void AfterChildren(SfSystemFunctionNameKeyword node, TContext ctx) =>
            owner.AfterChildrenSystemFunctionNameKeyword(node, ctx);

        protected override void EnterNode(SfSystemFunctionNameKeyword node, TContext ctx) => owner.EnterNodeSystemFunctionNameKeyword(node, ctx);
        protected override void ExitNode(SfSystemFunctionNameKeyword node, TContext ctx) => owner.ExitNodeSystemFunctionNameKeyword(node, ctx);
    }

    #endregion

    #region SfTimestampOffsetStatementKeyword

    /// <summary>
    /// Forwards the hooks for SfTimestampOffsetStatementKeyword nodes to the owner's
    /// TimestampOffsetStatementKeyword methods.
    /// </summary>
    private class TimestampOffsetStatementKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfTimestampOffsetStatementKeyword, TContext>(request) {
        /// <summary>
        /// Kept on one line despite its length; it is still only the forwarding call to
        /// VisitTimestampOffsetStatementKeyword.
        /// </summary>
        protected override void Visit(SfTimestampOffsetStatementKeyword node, TContext ctx) => owner.VisitTimestampOffsetStatementKeyword(node, ctx);

        protected override void BeforeChildren(SfTimestampOffsetStatementKeyword node, TContext ctx) =>
            owner.BeforeChildrenTimestampOffsetStatementKeyword(node, ctx);

        protected override void AfterChildren(SfTimestampOffsetStatementKeyword node, TContext ctx) =>
            owner.AfterChildrenTimestampOffsetStatementKeyword(node, ctx);

        protected override void EnterNode(SfTimestampOffsetStatementKeyword node, TContext ctx) => owner.EnterNodeTimestampOffsetStatementKeyword(node, ctx);
        protected override void ExitNode(SfTimestampOffsetStatementKeyword node, TContext ctx) => owner.ExitNodeTimestampOffsetStatementKeyword(node, ctx);
    }

    #endregion

    #region SfAfterClause

    /// <summary>
    /// Forwards the hooks for SfAfterClause nodes. Clause nodes use the same five-hook mapping as
    /// the statement and keyword delegates above.
    /// </summary>
    private class AfterClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfAfterClause, TContext>(request) {
        protected override void Visit(SfAfterClause node, TContext ctx) => owner.VisitAfterClause(node, ctx);

        protected override void BeforeChildren(SfAfterClause node, TContext ctx) =>
            owner.BeforeChildrenAfterClause(node, ctx);

        protected override void AfterChildren(SfAfterClause node, TContext ctx) =>
            owner.AfterChildrenAfterClause(node, ctx);

        protected override void EnterNode(SfAfterClause node, TContext ctx) => owner.EnterNodeAfterClause(node, ctx);
        protected override void ExitNode(SfAfterClause node, TContext ctx) => owner.ExitNodeAfterClause(node, ctx);
    }

    #endregion

    #region SfArgumentsClause

    private partial class ArgumentsClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<SfArgumentsClause, TContext>(request) {
        /// <summary>
        /// Unlike its siblings, ArgumentsClauseDelegate is declared partial and overrides only
        /// Visit, BeforeChildren and AfterChildren in this declaration. Any EnterNode or ExitNode
        /// handling for SfArgumentsClause is therefore not supplied by the overrides shown here.
        /// </summary>
        protected override void Visit(SfArgumentsClause node, TContext ctx) => owner.VisitArgumentsClause(node, ctx);

        /// <summary>
        /// Forwards to BeforeChildrenArgumentsClause with the clause node itself, so the owner can
        /// act before the clause's arguments are handled.
        /// </summary>
        protected override void BeforeChildren(SfArgumentsClause node, TContext ctx) =>
            owner.BeforeChildrenArgumentsClause(node, ctx);

        /// <summary>
        /// Forwards to AfterChildrenArgumentsClause with the same clause node and ctx. This pairs
        /// with the BeforeChildren override above for any per-clause work the owner starts there.
        /// </summary>
        protected override void AfterChildren(SfArgumentsClause node, TContext ctx) =>
            owner.AfterChildrenArgumentsClause(node, ctx);
    }

    #endregion
}
