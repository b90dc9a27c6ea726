/*
 * Routes traversal callbacks for a range of Db2 syntax-tree node types back to the enclosing
 * provider. Each nested delegate derives from AstDelegate for one node type and overrides five
 * hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook passes the node
 * and the caller's context straight to the provider method named after that hook and node type, so
 * the delegates add no logic and any behaviour lives in the provider's methods. TContext is
 * carried through every call unchanged. Most delegates pass the node as its own Db2 type, but the
 * insert and delete statement delegates first cast it to the matching ANSI SQL statement type, so
 * those calls bind to the provider methods that take the ANSI types.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class ConditionInformationDelegate : AstDelegate<Db2ConditionInformation, TContext>
        {
            /// <summary>
            /// Passes the node and context unchanged to the provider's VisitConditionInformation,
            /// as the four hooks below do for their own provider methods, so a change to how this
            /// node is handled belongs in the provider method and not in this delegate.
            /// </summary>
            protected override void Visit(Db2ConditionInformation node, TContext ctx) { owner.VisitConditionInformation(node, ctx); }
            protected override void BeforeChildren(Db2ConditionInformation node, TContext ctx) { owner.BeforeChildrenConditionInformation(node, ctx); }
            protected override void AfterChildren(Db2ConditionInformation node, TContext ctx) { owner.AfterChildrenConditionInformation(node, ctx); }
            protected override void EnterNode(Db2ConditionInformation node, TContext ctx) { owner.EnterNodeConditionInformation(node, ctx); }
            protected override void ExitNode(Db2ConditionInformation node, TContext ctx) { owner.ExitNodeConditionInformation(node, ctx); }
        }
        /// <summary>
        /// Binds Db2ConditionInformationItem nodes to the provider. The pattern here repeats for
        /// every later delegate in this class: one readonly provider reference taken by the
        /// constructor, and five overrides that each forward to exactly one provider method.
        /// </summary>
        private class ConditionInformationItemDelegate : AstDelegate<Db2ConditionInformationItem, TContext>
        {
            /// <summary>
            /// Set once by the constructor and never reassigned, so the delegate forwards to the
            /// same provider for its whole lifetime. The hooks dereference it without a check, so
            /// constructing with a null owner shows up as a NullReferenceException on the first
            /// hook call rather than at construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// Hands the VisitorRequest to the AstDelegate base constructor and keeps only the
            /// provider; this class itself does not store or read the request.
            /// </summary>
            public ConditionInformationItemDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// A nested class can reach private members of its enclosing class, so the provider's
            /// ConditionInformationItem handlers need not be public for this call to compile.
            /// </summary>
            protected override void Visit(Db2ConditionInformationItem node, TContext ctx) { owner.VisitConditionInformationItem(node, ctx); }
            protected override void BeforeChildren(Db2ConditionInformationItem node, TContext ctx) { owner.BeforeChildrenConditionInformationItem(node, ctx); }
            protected override void AfterChildren(Db2ConditionInformationItem node, TContext ctx) { owner.AfterChildrenConditionInformationItem(node, ctx); }
            protected override void EnterNode(Db2ConditionInformationItem node, TContext ctx) { owner.EnterNodeConditionInformationItem(node, ctx); }
            protected override void ExitNode(Db2ConditionInformationItem node, TContext ctx) { owner.ExitNodeConditionInformationItem(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ContainerOption nodes. The node keeps its Db2 static type, so
        /// the provider overloads that take Db2ContainerOption are the ones chosen at compile time.
        /// </summary>
        private class ContainerOptionDelegate : AstDelegate<Db2ContainerOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            /// <summary>
            /// Like every constructor here it performs no validation; the provider and request are
            /// accepted as given.
            /// </summary>
            public ContainerOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ContainerOption node, TContext ctx) { owner.VisitContainerOption(node, ctx); }
            protected override void BeforeChildren(Db2ContainerOption node, TContext ctx) { owner.BeforeChildrenContainerOption(node, ctx); }
            protected override void AfterChildren(Db2ContainerOption node, TContext ctx) { owner.AfterChildrenContainerOption(node, ctx); }
            protected override void EnterNode(Db2ContainerOption node, TContext ctx) { owner.EnterNodeContainerOption(node, ctx); }
            protected override void ExitNode(Db2ContainerOption node, TContext ctx) { owner.ExitNodeContainerOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ContinueHandler nodes to the provider's ContinueHandler
        /// methods. Because the class is private, only code inside the provider can create one.
        /// </summary>
        private class ContinueHandlerDelegate : AstDelegate<Db2ContinueHandler, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ContinueHandlerDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ContinueHandler node, TContext ctx) { owner.VisitContinueHandler(node, ctx); }
            protected override void BeforeChildren(Db2ContinueHandler node, TContext ctx) { owner.BeforeChildrenContinueHandler(node, ctx); }
            protected override void AfterChildren(Db2ContinueHandler node, TContext ctx) { owner.AfterChildrenContinueHandler(node, ctx); }
            protected override void EnterNode(Db2ContinueHandler node, TContext ctx) { owner.EnterNodeContinueHandler(node, ctx); }
            protected override void ExitNode(Db2ContinueHandler node, TContext ctx) { owner.ExitNodeContinueHandler(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2CrInStringOption nodes; the context object passed in is the
        /// one handed to the provider, so any state the provider keeps in TContext is shared across
        /// all hooks of one traversal.
        /// </summary>
        private class CrInStringOptionDelegate : AstDelegate<Db2CrInStringOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CrInStringOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2CrInStringOption node, TContext ctx) { owner.VisitCrInStringOption(node, ctx); }
            protected override void BeforeChildren(Db2CrInStringOption node, TContext ctx) { owner.BeforeChildrenCrInStringOption(node, ctx); }
            protected override void AfterChildren(Db2CrInStringOption node, TContext ctx) { owner.AfterChildrenCrInStringOption(node, ctx); }
            protected override void EnterNode(Db2CrInStringOption node, TContext ctx) { owner.EnterNodeCrInStringOption(node, ctx); }
            protected override void ExitNode(Db2CrInStringOption node, TContext ctx) { owner.ExitNodeCrInStringOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2CtrlCharsOption nodes without inspecting or changing the node.
        /// </summary>
        private class CtrlCharsOptionDelegate : AstDelegate<Db2CtrlCharsOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public CtrlCharsOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2CtrlCharsOption node, TContext ctx) { owner.VisitCtrlCharsOption(node, ctx); }
            protected override void BeforeChildren(Db2CtrlCharsOption node, TContext ctx) { owner.BeforeChildrenCtrlCharsOption(node, ctx); }
            protected override void AfterChildren(Db2CtrlCharsOption node, TContext ctx) { owner.AfterChildrenCtrlCharsOption(node, ctx); }
            protected override void EnterNode(Db2CtrlCharsOption node, TContext ctx) { owner.EnterNodeCtrlCharsOption(node, ctx); }
            protected override void ExitNode(Db2CtrlCharsOption node, TContext ctx) { owner.ExitNodeCtrlCharsOption(node, ctx); }
        }
        /// <summary>
        /// Binds Db2DataInsertStatement nodes to the provider, but unlike most delegates here it
        /// does not pass the node as its Db2 type.
        /// </summary>
        private class DataInsertStatementDelegate : AstDelegate<Db2DataInsertStatement, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DataInsertStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The explicit cast makes this call bind at compile time to the provider's
            /// VisitDataInsertStatement overload that takes
            /// Miberia.AnsiSql.AST.SqlDataInsertStatement. Removing the cast would change which
            /// overload is chosen, so the cast must be kept or changed consistently across all five
            /// hooks of this delegate.
            /// </summary>
            protected override void Visit(Db2DataInsertStatement node, TContext ctx) { owner.VisitDataInsertStatement((Miberia.AnsiSql.AST.SqlDataInsertStatement)node, ctx); }
            /// <summary>
            /// The same cast is repeated in every hook so that all five calls for an insert node
            /// reach the provider's SqlDataInsertStatement-typed handlers; changing it in one hook
            /// only would split the node's callbacks across different overloads.
            /// </summary>
            protected override void BeforeChildren(Db2DataInsertStatement node, TContext ctx) { owner.BeforeChildrenDataInsertStatement((Miberia.AnsiSql.AST.SqlDataInsertStatement)node, ctx); }
            protected override void AfterChildren(Db2DataInsertStatement node, TContext ctx) { owner.AfterChildrenDataInsertStatement((Miberia.AnsiSql.AST.SqlDataInsertStatement)node, ctx); }
            protected override void EnterNode(Db2DataInsertStatement node, TContext ctx) { owner.EnterNodeDataInsertStatement((Miberia.AnsiSql.AST.SqlDataInsertStatement)node, ctx); }
            protected override void ExitNode(Db2DataInsertStatement node, TContext ctx) { owner.ExitNodeDataInsertStatement((Miberia.AnsiSql.AST.SqlDataInsertStatement)node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DataObjectOption nodes to the provider's DataObjectOption
        /// methods.
        /// </summary>
        private class DataObjectOptionDelegate : AstDelegate<Db2DataObjectOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DataObjectOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DataObjectOption node, TContext ctx) { owner.VisitDataObjectOption(node, ctx); }
            protected override void BeforeChildren(Db2DataObjectOption node, TContext ctx) { owner.BeforeChildrenDataObjectOption(node, ctx); }
            protected override void AfterChildren(Db2DataObjectOption node, TContext ctx) { owner.AfterChildrenDataObjectOption(node, ctx); }
            protected override void EnterNode(Db2DataObjectOption node, TContext ctx) { owner.EnterNodeDataObjectOption(node, ctx); }
            protected override void ExitNode(Db2DataObjectOption node, TContext ctx) { owner.ExitNodeDataObjectOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DateDelimOption nodes; it holds no per-node state, so one
        /// instance can serve any number of nodes of this type.
        /// </summary>
        private class DateDelimOptionDelegate : AstDelegate<Db2DateDelimOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateDelimOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DateDelimOption node, TContext ctx) { owner.VisitDateDelimOption(node, ctx); }
            protected override void BeforeChildren(Db2DateDelimOption node, TContext ctx) { owner.BeforeChildrenDateDelimOption(node, ctx); }
            protected override void AfterChildren(Db2DateDelimOption node, TContext ctx) { owner.AfterChildrenDateDelimOption(node, ctx); }
            protected override void EnterNode(Db2DateDelimOption node, TContext ctx) { owner.EnterNodeDateDelimOption(node, ctx); }
            protected override void ExitNode(Db2DateDelimOption node, TContext ctx) { owner.ExitNodeDateDelimOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DateFormatOption nodes to the matching provider methods.
        /// </summary>
        private class DateFormatOptionDelegate : AstDelegate<Db2DateFormatOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateFormatOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DateFormatOption node, TContext ctx) { owner.VisitDateFormatOption(node, ctx); }
            protected override void BeforeChildren(Db2DateFormatOption node, TContext ctx) { owner.BeforeChildrenDateFormatOption(node, ctx); }
            protected override void AfterChildren(Db2DateFormatOption node, TContext ctx) { owner.AfterChildrenDateFormatOption(node, ctx); }
            protected override void EnterNode(Db2DateFormatOption node, TContext ctx) { owner.EnterNodeDateFormatOption(node, ctx); }
            protected override void ExitNode(Db2DateFormatOption node, TContext ctx) { owner.ExitNodeDateFormatOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DateStyleOption nodes to the matching provider methods.
        /// </summary>
        private class DateStyleOptionDelegate : AstDelegate<Db2DateStyleOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateStyleOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DateStyleOption node, TContext ctx) { owner.VisitDateStyleOption(node, ctx); }
            protected override void BeforeChildren(Db2DateStyleOption node, TContext ctx) { owner.BeforeChildrenDateStyleOption(node, ctx); }
            protected override void AfterChildren(Db2DateStyleOption node, TContext ctx) { owner.AfterChildrenDateStyleOption(node, ctx); }
            protected override void EnterNode(Db2DateStyleOption node, TContext ctx) { owner.EnterNodeDateStyleOption(node, ctx); }
            protected override void ExitNode(Db2DateStyleOption node, TContext ctx) { owner.ExitNodeDateStyleOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DateTimeDelimOption nodes; the node reaches the provider with
        /// its Db2 static type, with no cast.
        /// </summary>
        private class DateTimeDelimOptionDelegate : AstDelegate<Db2DateTimeDelimOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateTimeDelimOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DateTimeDelimOption node, TContext ctx) { owner.VisitDateTimeDelimOption(node, ctx); }
            protected override void BeforeChildren(Db2DateTimeDelimOption node, TContext ctx) { owner.BeforeChildrenDateTimeDelimOption(node, ctx); }
            protected override void AfterChildren(Db2DateTimeDelimOption node, TContext ctx) { owner.AfterChildrenDateTimeDelimOption(node, ctx); }
            protected override void EnterNode(Db2DateTimeDelimOption node, TContext ctx) { owner.EnterNodeDateTimeDelimOption(node, ctx); }
            protected override void ExitNode(Db2DateTimeDelimOption node, TContext ctx) { owner.ExitNodeDateTimeDelimOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DateTimeExpression nodes. Unlike the insert and delete
        /// delegates, it passes the node with no cast to an ANSI base type.
        /// </summary>
        private class DateTimeExpressionDelegate : AstDelegate<Db2DateTimeExpression, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DateTimeExpressionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DateTimeExpression node, TContext ctx) { owner.VisitDateTimeExpression(node, ctx); }
            protected override void BeforeChildren(Db2DateTimeExpression node, TContext ctx) { owner.BeforeChildrenDateTimeExpression(node, ctx); }
            protected override void AfterChildren(Db2DateTimeExpression node, TContext ctx) { owner.AfterChildrenDateTimeExpression(node, ctx); }
            protected override void EnterNode(Db2DateTimeExpression node, TContext ctx) { owner.EnterNodeDateTimeExpression(node, ctx); }
            protected override void ExitNode(Db2DateTimeExpression node, TContext ctx) { owner.ExitNodeDateTimeExpression(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DecimalCharacterOption nodes to the provider's
        /// DecimalCharacterOption methods.
        /// </summary>
        private class DecimalCharacterOptionDelegate : AstDelegate<Db2DecimalCharacterOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DecimalCharacterOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DecimalCharacterOption node, TContext ctx) { owner.VisitDecimalCharacterOption(node, ctx); }
            protected override void BeforeChildren(Db2DecimalCharacterOption node, TContext ctx) { owner.BeforeChildrenDecimalCharacterOption(node, ctx); }
            protected override void AfterChildren(Db2DecimalCharacterOption node, TContext ctx) { owner.AfterChildrenDecimalCharacterOption(node, ctx); }
            protected override void EnterNode(Db2DecimalCharacterOption node, TContext ctx) { owner.EnterNodeDecimalCharacterOption(node, ctx); }
            protected override void ExitNode(Db2DecimalCharacterOption node, TContext ctx) { owner.ExitNodeDecimalCharacterOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DecimalDelimOption nodes to the provider's DecimalDelimOption
        /// methods.
        /// </summary>
        private class DecimalDelimOptionDelegate : AstDelegate<Db2DecimalDelimOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DecimalDelimOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DecimalDelimOption node, TContext ctx) { owner.VisitDecimalDelimOption(node, ctx); }
            protected override void BeforeChildren(Db2DecimalDelimOption node, TContext ctx) { owner.BeforeChildrenDecimalDelimOption(node, ctx); }
            protected override void AfterChildren(Db2DecimalDelimOption node, TContext ctx) { owner.AfterChildrenDecimalDelimOption(node, ctx); }
            protected override void EnterNode(Db2DecimalDelimOption node, TContext ctx) { owner.EnterNodeDecimalDelimOption(node, ctx); }
            protected override void ExitNode(Db2DecimalDelimOption node, TContext ctx) { owner.ExitNodeDecimalDelimOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DecPlusBlankOption nodes to the provider's DecPlusBlankOption
        /// methods.
        /// </summary>
        private class DecPlusBlankOptionDelegate : AstDelegate<Db2DecPlusBlankOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DecPlusBlankOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DecPlusBlankOption node, TContext ctx) { owner.VisitDecPlusBlankOption(node, ctx); }
            protected override void BeforeChildren(Db2DecPlusBlankOption node, TContext ctx) { owner.BeforeChildrenDecPlusBlankOption(node, ctx); }
            protected override void AfterChildren(Db2DecPlusBlankOption node, TContext ctx) { owner.AfterChildrenDecPlusBlankOption(node, ctx); }
            protected override void EnterNode(Db2DecPlusBlankOption node, TContext ctx) { owner.EnterNodeDecPlusBlankOption(node, ctx); }
            protected override void ExitNode(Db2DecPlusBlankOption node, TContext ctx) { owner.ExitNodeDecPlusBlankOption(node, ctx); }
        }
        /// <summary>
        /// Binds Db2DeleteStatement nodes to the provider using the same cast-before-forward
        /// approach as the insert statement delegate.
        /// </summary>
        private class DeleteStatementDelegate : AstDelegate<Db2DeleteStatement, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DeleteStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The cast to Miberia.AnsiSql.AST.SqlDeleteStatement selects the provider's
            /// VisitDeleteStatement overload for that ANSI type at compile time. The same cast
            /// appears in all five hooks of this delegate, so every callback for a delete node
            /// lands on the ANSI-typed handlers.
            /// </summary>
            protected override void Visit(Db2DeleteStatement node, TContext ctx) { owner.VisitDeleteStatement((Miberia.AnsiSql.AST.SqlDeleteStatement)node, ctx); }
            protected override void BeforeChildren(Db2DeleteStatement node, TContext ctx) { owner.BeforeChildrenDeleteStatement((Miberia.AnsiSql.AST.SqlDeleteStatement)node, ctx); }
            protected override void AfterChildren(Db2DeleteStatement node, TContext ctx) { owner.AfterChildrenDeleteStatement((Miberia.AnsiSql.AST.SqlDeleteStatement)node, ctx); }
            protected override void EnterNode(Db2DeleteStatement node, TContext ctx) { owner.EnterNodeDeleteStatement((Miberia.AnsiSql.AST.SqlDeleteStatement)node, ctx); }
            protected override void ExitNode(Db2DeleteStatement node, TContext ctx) { owner.ExitNodeDeleteStatement((Miberia.AnsiSql.AST.SqlDeleteStatement)node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2DelimiterOption nodes to the provider's DelimiterOption
        /// methods.
        /// </summary>
        private class DelimiterOptionDelegate : AstDelegate<Db2DelimiterOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public DelimiterOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2DelimiterOption node, TContext ctx) { owner.VisitDelimiterOption(node, ctx); }
            protected override void BeforeChildren(Db2DelimiterOption node, TContext ctx) { owner.BeforeChildrenDelimiterOption(node, ctx); }
            protected override void AfterChildren(Db2DelimiterOption node, TContext ctx) { owner.AfterChildrenDelimiterOption(node, ctx); }
            protected override void EnterNode(Db2DelimiterOption node, TContext ctx) { owner.EnterNodeDelimiterOption(node, ctx); }
            protected override void ExitNode(Db2DelimiterOption node, TContext ctx) { owner.ExitNodeDelimiterOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ElementOf nodes to the provider's ElementOf methods.
        /// </summary>
        private class ElementOfDelegate : AstDelegate<Db2ElementOf, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ElementOfDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ElementOf node, TContext ctx) { owner.VisitElementOf(node, ctx); }
            protected override void BeforeChildren(Db2ElementOf node, TContext ctx) { owner.BeforeChildrenElementOf(node, ctx); }
            protected override void AfterChildren(Db2ElementOf node, TContext ctx) { owner.AfterChildrenElementOf(node, ctx); }
            protected override void EnterNode(Db2ElementOf node, TContext ctx) { owner.EnterNodeElementOf(node, ctx); }
            protected override void ExitNode(Db2ElementOf node, TContext ctx) { owner.ExitNodeElementOf(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ElseIgnore nodes; every hook body is a single call, so an
        /// exception thrown by a provider method propagates out of the hook unchanged.
        /// </summary>
        private class ElseIgnoreDelegate : AstDelegate<Db2ElseIgnore, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ElseIgnoreDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ElseIgnore node, TContext ctx) { owner.VisitElseIgnore(node, ctx); }
            protected override void BeforeChildren(Db2ElseIgnore node, TContext ctx) { owner.BeforeChildrenElseIgnore(node, ctx); }
            protected override void AfterChildren(Db2ElseIgnore node, TContext ctx) { owner.AfterChildrenElseIgnore(node, ctx); }
            protected override void EnterNode(Db2ElseIgnore node, TContext ctx) { owner.EnterNodeElseIgnore(node, ctx); }
            protected override void ExitNode(Db2ElseIgnore node, TContext ctx) { owner.ExitNodeElseIgnore(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2EncodingOption nodes to the provider's EncodingOption methods.
        /// </summary>
        private class EncodingOptionDelegate : AstDelegate<Db2EncodingOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public EncodingOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2EncodingOption node, TContext ctx) { owner.VisitEncodingOption(node, ctx); }
            protected override void BeforeChildren(Db2EncodingOption node, TContext ctx) { owner.BeforeChildrenEncodingOption(node, ctx); }
            protected override void AfterChildren(Db2EncodingOption node, TContext ctx) { owner.AfterChildrenEncodingOption(node, ctx); }
            protected override void EnterNode(Db2EncodingOption node, TContext ctx) { owner.EnterNodeEncodingOption(node, ctx); }
            protected override void ExitNode(Db2EncodingOption node, TContext ctx) { owner.ExitNodeEncodingOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ExecuteBodyForClause nodes to the provider's
        /// ExecuteBodyForClause methods.
        /// </summary>
        private class ExecuteBodyForClauseDelegate : AstDelegate<Db2ExecuteBodyForClause, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ExecuteBodyForClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ExecuteBodyForClause node, TContext ctx) { owner.VisitExecuteBodyForClause(node, ctx); }
            protected override void BeforeChildren(Db2ExecuteBodyForClause node, TContext ctx) { owner.BeforeChildrenExecuteBodyForClause(node, ctx); }
            protected override void AfterChildren(Db2ExecuteBodyForClause node, TContext ctx) { owner.AfterChildrenExecuteBodyForClause(node, ctx); }
            protected override void EnterNode(Db2ExecuteBodyForClause node, TContext ctx) { owner.EnterNodeExecuteBodyForClause(node, ctx); }
            protected override void ExitNode(Db2ExecuteBodyForClause node, TContext ctx) { owner.ExitNodeExecuteBodyForClause(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ExternalTableReference nodes to the provider's
        /// ExternalTableReference methods.
        /// </summary>
        private class ExternalTableReferenceDelegate : AstDelegate<Db2ExternalTableReference, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public ExternalTableReferenceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2ExternalTableReference node, TContext ctx) { owner.VisitExternalTableReference(node, ctx); }
            protected override void BeforeChildren(Db2ExternalTableReference node, TContext ctx) { owner.BeforeChildrenExternalTableReference(node, ctx); }
            protected override void AfterChildren(Db2ExternalTableReference node, TContext ctx) { owner.AfterChildrenExternalTableReference(node, ctx); }
            protected override void EnterNode(Db2ExternalTableReference node, TContext ctx) { owner.EnterNodeExternalTableReference(node, ctx); }
            protected override void ExitNode(Db2ExternalTableReference node, TContext ctx) { owner.ExitNodeExternalTableReference(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2FileNameOption nodes to the provider's FileNameOption methods.
        /// </summary>
        private class FileNameOptionDelegate : AstDelegate<Db2FileNameOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public FileNameOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2FileNameOption node, TContext ctx) { owner.VisitFileNameOption(node, ctx); }
            protected override void BeforeChildren(Db2FileNameOption node, TContext ctx) { owner.BeforeChildrenFileNameOption(node, ctx); }
            protected override void AfterChildren(Db2FileNameOption node, TContext ctx) { owner.AfterChildrenFileNameOption(node, ctx); }
            protected override void EnterNode(Db2FileNameOption node, TContext ctx) { owner.EnterNodeFileNameOption(node, ctx); }
            protected override void ExitNode(Db2FileNameOption node, TContext ctx) { owner.ExitNodeFileNameOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2FillRecordOption nodes to the provider's FillRecordOption
        /// methods.
        /// </summary>
        private class FillRecordOptionDelegate : AstDelegate<Db2FillRecordOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public FillRecordOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2FillRecordOption node, TContext ctx) { owner.VisitFillRecordOption(node, ctx); }
            protected override void BeforeChildren(Db2FillRecordOption node, TContext ctx) { owner.BeforeChildrenFillRecordOption(node, ctx); }
            protected override void AfterChildren(Db2FillRecordOption node, TContext ctx) { owner.AfterChildrenFillRecordOption(node, ctx); }
            protected override void EnterNode(Db2FillRecordOption node, TContext ctx) { owner.EnterNodeFillRecordOption(node, ctx); }
            protected override void ExitNode(Db2FillRecordOption node, TContext ctx) { owner.ExitNodeFillRecordOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2FormatFileFormatOption nodes to the provider's
        /// FormatFileFormatOption methods.
        /// </summary>
        private class FormatFileFormatOptionDelegate : AstDelegate<Db2FormatFileFormatOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
            public FormatFileFormatOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(Db2FormatFileFormatOption node, TContext ctx) { owner.VisitFormatFileFormatOption(node, ctx); }
            protected override void BeforeChildren(Db2FormatFileFormatOption node, TContext ctx) { owner.BeforeChildrenFormatFileFormatOption(node, ctx); }
            protected override void AfterChildren(Db2FormatFileFormatOption node, TContext ctx) { owner.AfterChildrenFormatFileFormatOption(node, ctx); }
            protected override void EnterNode(Db2FormatFileFormatOption node, TContext ctx) { owner.EnterNodeFormatFileFormatOption(node, ctx); }
            protected override void ExitNode(Db2FormatFileFormatOption node, TContext ctx) { owner.ExitNodeFormatFileFormatOption(node, ctx); }
        }
        /// <summary>
        /// Forwards the hooks for Db2ForPeriodClause nodes. As with the other delegates here,
        /// adding a node type means adding a class of this shape and the five matching provider
        /// methods, because each override calls a provider method by a fixed name.
        /// </summary>
        private class ForPeriodClauseDelegate : AstDelegate<Db2ForPeriodClause, TContext>
        {
            /// <summary>
            /// The same single provider reference as in the other delegates; the hooks below read
            /// it, and it is never written after construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            public ForPeriodClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to the provider's VisitForPeriodClause with the node's Db2 static type and
            /// the context unchanged.
            /// </summary>
            protected override void Visit(Db2ForPeriodClause node, TContext ctx) { owner.VisitForPeriodClause(node, ctx); }
            protected override void BeforeChildren(Db2ForPeriodClause node, TContext ctx) { owner.BeforeChildrenForPeriodClause(node, ctx); }
            protected override void AfterChildren(Db2ForPeriodClause node, TContext ctx) { owner.AfterChildrenForPeriodClause(node, ctx); }
            protected override void EnterNode(Db2ForPeriodClause node, TContext ctx) { owner.EnterNodeForPeriodClause(node, ctx); }
            /// <summary>
            /// ExitNode is the last override in this delegate and, like the rest, returns nothing,
            /// so the provider method can affect the traversal only through the node or the context
            /// it receives.
            /// </summary>
            protected override void ExitNode(Db2ForPeriodClause node, TContext ctx) { owner.ExitNodeForPeriodClause(node, ctx); }
        }
    }
}
