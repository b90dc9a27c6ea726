/*
 * Maps the visitor phases of a group of GP SQL AST node types onto more general handlers, so each
 * of these nodes is processed by the code for its broader category unless a derived provider
 * overrides the specific method. Every method carries a DelegateRequest attribute: its second
 * argument is shared by all phase methods of one node type, and its VisitorRequest names the
 * phase. Each body passes the same node and ctx to one general handler. Format option nodes go to
 * the ExternalTableFormatOption handlers, GPFormatNames to the FormatNamesOrAsterisk handlers,
 * list, clause and external-table nodes to the Compound handlers, and GPCreateExternalTableStart
 * to the inherited handlers of the same name. No state is kept in this part of the class.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using static Zenletia.Common.Tools.DelegateProviderBase;
using static Miberia.AnsiSql.AST.SqlDelegateProvider<System.Object>;
using static Miberia.GP.Sql.Ast.GPDelegateProvider<System.Object>;
using static Miberia.Pg.Sql.Ast.PgDelegateProvider<System.Object>;
#pragma warning disable IDE0008
namespace Miberia.GP.Sql.Ast
{
    public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        #region FormatForceQuote
        /// <summary>
        /// The before-children phase of GPFormatForceQuote passes the node unchanged to the shared
        /// external-table format option handler, so whatever that handler does for every option
        /// also happens here. A derived provider can override this method to treat force-quote
        /// differently without affecting the other options.
        /// </summary>
        [DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatForceQuote(GPFormatForceQuote node, TContext ctx)
        {
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }
        /// <summary>
        /// The after-children phase uses the same shared handler family as the before-children
        /// phase, so the paired work around this node's children stays symmetric.
        /// </summary>
        [DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatForceQuote(GPFormatForceQuote node, TContext ctx)
        {
            AfterChildrenExternalTableFormatOption(node, ctx);
        }
        /// <summary>
        /// Each VisitorRequest value has its own attributed method, so the enter and exit phases
        /// are forwarded separately from the children phases. Overriding one phase leaves the
        /// others on the shared handler.
        /// </summary>
        [DelegateRequest(2, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatForceQuote(GPFormatForceQuote node, TContext ctx)
        {
            EnterNodeExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatForceQuote(GPFormatForceQuote node, TContext ctx)
        {
            ExitNodeExternalTableFormatOption(node, ctx);
        }
        #endregion

        #region FormatFormatter
        /// <summary>
        /// All five phase methods of GPFormatFormatter use 36 as the second attribute argument. A
        /// new phase method for this node keeps that value and pairs it with its own
        /// VisitorRequest.
        /// </summary>
        [DelegateRequest(2, 36, VisitorRequest.Visit)]
        protected virtual void VisitFormatFormatter(GPFormatFormatter node, TContext ctx)
        {
            VisitExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatFormatter(GPFormatFormatter node, TContext ctx)
        {
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatFormatter(GPFormatFormatter node, TContext ctx)
        {
            AfterChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatFormatter(GPFormatFormatter node, TContext ctx)
        {
            EnterNodeExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatFormatter(GPFormatFormatter node, TContext ctx)
        {
            ExitNodeExternalTableFormatOption(node, ctx);
        }
        #endregion

        #region FormatHeader
        /// <summary>
        /// GPFormatHeader follows the same five-phase pattern under 37, and every phase forwards to
        /// the matching ExternalTableFormatOption handler.
        /// </summary>
        [DelegateRequest(2, 37, VisitorRequest.Visit)]
        protected virtual void VisitFormatHeader(GPFormatHeader node, TContext ctx)
        {
            VisitExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatHeader(GPFormatHeader node, TContext ctx)
        {
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatHeader(GPFormatHeader node, TContext ctx)
        {
            AfterChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatHeader(GPFormatHeader node, TContext ctx)
        {
            EnterNodeExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatHeader(GPFormatHeader node, TContext ctx)
        {
            ExitNodeExternalTableFormatOption(node, ctx);
        }
        #endregion

        #region FormatNames
        /// <summary>
        /// GPFormatNames goes to the FormatNamesOrAsterisk handlers, not to the format option ones.
        /// It therefore shares behavior with the other nodes those handlers accept, not with the
        /// other format options in this file, and a change to those handlers changes how it is
        /// processed.
        /// </summary>
        [DelegateRequest(2, 38, VisitorRequest.Visit)]
        protected virtual void VisitFormatNames(GPFormatNames node, TContext ctx)
        {
            VisitFormatNamesOrAsterisk(node, ctx);
        }
        [DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatNames(GPFormatNames node, TContext ctx)
        {
            BeforeChildrenFormatNamesOrAsterisk(node, ctx);
        }
        [DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatNames(GPFormatNames node, TContext ctx)
        {
            AfterChildrenFormatNamesOrAsterisk(node, ctx);
        }
        [DelegateRequest(2, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatNames(GPFormatNames node, TContext ctx)
        {
            EnterNodeFormatNamesOrAsterisk(node, ctx);
        }
        [DelegateRequest(2, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatNames(GPFormatNames node, TContext ctx)
        {
            ExitNodeFormatNamesOrAsterisk(node, ctx);
        }
        #endregion

        #region FormatOptionsList
        /// <summary>
        /// GPFormatOptionsList is handled as a generic compound node. The Compound handlers receive
        /// the list, so no list-specific behavior is added here, and its children are reached
        /// through their own node-specific methods.
        /// </summary>
        [DelegateRequest(2, 39, VisitorRequest.Visit)]
        protected virtual void VisitFormatOptionsList(GPFormatOptionsList node, TContext ctx)
        {
            // This call is unqualified, so if VisitCompound is virtual, an override in this
            // provider or a derived one runs here. The base.VisitCompound calls in the
            // external-table regions further down do not use such an override.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatOptionsList(GPFormatOptionsList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatOptionsList(GPFormatOptionsList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatOptionsList(GPFormatOptionsList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatOptionsList(GPFormatOptionsList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region FormatOptionsWithLiteral
        [DelegateRequest(2, 40, VisitorRequest.Visit)]
        protected virtual void VisitFormatOptionsWithLiteral(GPFormatOptionsWithLiteral node, TContext ctx)
        {
            VisitExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFormatOptionsWithLiteral(GPFormatOptionsWithLiteral node, TContext ctx)
        {
            BeforeChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFormatOptionsWithLiteral(GPFormatOptionsWithLiteral node, TContext ctx)
        {
            AfterChildrenExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatOptionsWithLiteral(GPFormatOptionsWithLiteral node, TContext ctx)
        {
            EnterNodeExternalTableFormatOption(node, ctx);
        }
        [DelegateRequest(2, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatOptionsWithLiteral(GPFormatOptionsWithLiteral node, TContext ctx)
        {
            ExitNodeExternalTableFormatOption(node, ctx);
        }
        #endregion

        #region CreateExternalTableStart
        /// <summary>
        /// GPCreateExternalTableStart reuses the inherited handlers that have the same names, so it
        /// is processed like the node those handlers were written for.
        /// </summary>
        [DelegateRequest(2, 41, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalTableStart(GPCreateExternalTableStart node, TContext ctx)
        {
            // The base qualifier is required. An unqualified call with a
            // GPCreateExternalTableStart argument would bind to this method itself and recurse
            // without end, because C# prefers applicable methods declared in the more derived
            // class. With base, the lookup starts in PgDelegateProvider.
            base
                .VisitCreateExternalTableStart(node, ctx);
        }
        [DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalTableStart(GPCreateExternalTableStart node, TContext ctx)
        {
            // The base qualifier is needed for the same reason as in the Visit method: without it
            // the call would resolve back to this method.
            base
                .BeforeChildrenCreateExternalTableStart(node, ctx);
        }
        [DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalTableStart(GPCreateExternalTableStart node, TContext ctx)
        {
            base
                .AfterChildrenCreateExternalTableStart(node, ctx);
        }
        [DelegateRequest(2, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalTableStart(GPCreateExternalTableStart node, TContext ctx)
        {
            base
                .EnterNodeCreateExternalTableStart(node, ctx);
        }
        [DelegateRequest(2, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalTableStart(GPCreateExternalTableStart node, TContext ctx)
        {
            base
                .ExitNodeCreateExternalTableStart(node, ctx);
        }
        #endregion

        #region ExternalTableEncoding
        /// <summary>
        /// From here on, several regions call base.XCompound. Such a call runs the implementation
        /// as seen from PgDelegateProvider and ignores any override of the Compound handlers in
        /// this class or in a derived provider. The list and clause regions call the same handlers
        /// unqualified, so they do pick up overrides. Choose the qualifier deliberately when adding
        /// a node.
        /// </summary>
        [DelegateRequest(2, 42, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableEncoding(GPExternalTableEncoding node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableEncoding(GPExternalTableEncoding node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableEncoding(GPExternalTableEncoding node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableEncoding(GPExternalTableEncoding node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableEncoding(GPExternalTableEncoding node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableExecute
        /// <summary>
        /// GPExternalTableExecute uses the same base-bound forwarding as the encoding region. A
        /// derived provider can change how this node is processed only by overriding these methods,
        /// not by overriding the Compound handlers.
        /// </summary>
        [DelegateRequest(2, 43, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableExecute(GPExternalTableExecute node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableExecute(GPExternalTableExecute node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableExecute(GPExternalTableExecute node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableExecute(GPExternalTableExecute node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableExecute(GPExternalTableExecute node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableFormat
        /// <summary>
        /// The format clause container goes through the base-bound Compound handlers. The format
        /// option node types earlier in this file have separate handlers and route to the
        /// ExternalTableFormatOption family instead.
        /// </summary>
        [DelegateRequest(2, 44, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableFormat(GPExternalTableFormat node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableFormat(GPExternalTableFormat node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableFormat(GPExternalTableFormat node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableFormat(GPExternalTableFormat node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableFormat(GPExternalTableFormat node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableFormatOptionList
        /// <summary>
        /// This list node calls the Compound handlers unqualified, like GPFormatOptionsList, so it
        /// follows any override of those handlers.
        /// </summary>
        [DelegateRequest(2, 45, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableFormatOptionList(GPExternalTableFormatOptionList node, TContext ctx)
        {
            // Swapping this call for base.VisitCompound would stop a derived override of
            // VisitCompound from applying to this node.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableFormatOptionList(GPExternalTableFormatOptionList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableFormatOptionList(GPExternalTableFormatOptionList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableFormatOptionList(GPExternalTableFormatOptionList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableFormatOptionList(GPExternalTableFormatOptionList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableKeyValueOption
        /// <summary>
        /// The key-value option node is bound to the base Compound handlers, so it is not processed
        /// as a format option even though it belongs to external-table options.
        /// </summary>
        [DelegateRequest(2, 46, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableKeyValueOption(GPExternalTableKeyValueOption node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableKeyValueOption(GPExternalTableKeyValueOption node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableKeyValueOption(GPExternalTableKeyValueOption node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableKeyValueOption(GPExternalTableKeyValueOption node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableKeyValueOption(GPExternalTableKeyValueOption node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableLocation
        /// <summary>
        /// The location node uses the base-bound Compound forwarding, the same as encoding and
        /// execute.
        /// </summary>
        [DelegateRequest(2, 47, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableLocation(GPExternalTableLocation node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableLocation(GPExternalTableLocation node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableLocation(GPExternalTableLocation node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableLocation(GPExternalTableLocation node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableLocation(GPExternalTableLocation node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region ExternalTableSegmentReject
        /// <summary>
        /// The segment reject node is also bound to the base Compound handlers, so overrides of
        /// those handlers do not reach it.
        /// </summary>
        [DelegateRequest(2, 48, VisitorRequest.Visit)]
        protected virtual void VisitExternalTableSegmentReject(GPExternalTableSegmentReject node, TContext ctx)
        {
            base.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableSegmentReject(GPExternalTableSegmentReject node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableSegmentReject(GPExternalTableSegmentReject node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableSegmentReject(GPExternalTableSegmentReject node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableSegmentReject(GPExternalTableSegmentReject node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region LiteralExprList
        /// <summary>
        /// The literal expression list calls the Compound handlers unqualified, so it shares list
        /// behavior with the other unqualified list nodes in this file.
        /// </summary>
        [DelegateRequest(2, 49, VisitorRequest.Visit)]
        protected virtual void VisitLiteralExprList(GPLiteralExprList node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExprList(GPLiteralExprList node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExprList(GPLiteralExprList node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExprList(GPLiteralExprList node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExprList(GPLiteralExprList node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region LogErrorsClause
        /// <summary>
        /// GPLogErrorsClause has only Visit and children-phase methods here. Each forwards
        /// unqualified to the Compound handlers, so the clause is processed like any other compound
        /// node.
        /// </summary>
        [DelegateRequest(2, 50, VisitorRequest.Visit)]
        protected virtual void VisitLogErrorsClause(GPLogErrorsClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLogErrorsClause(GPLogErrorsClause node, TContext ctx)
        {
            // Before-children and after-children are forwarded separately so that a derived
            // provider can wrap the clause's children by overriding just one of them.
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLogErrorsClause(GPLogErrorsClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
    }
}
