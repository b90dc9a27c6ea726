/*
 * Supplies default handlers, by visit phase, for a group of script syntax node types, as one part
 * of an abstract partial class. Every handler here is a protected virtual method that takes the
 * node and a context and is tagged with a DelegateRequest attribute naming one VisitorRequest
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Most handlers hand the node
 * and context unchanged to the same phase's handler for a broader node kind: Compound,
 * StatWithSet, StatWithPoint, CommonImportPart or CommonImportFormatValues. Node types that
 * forward this way get the broader kind's behaviour until a subclass overrides their own method.
 * The whitespace handlers do nothing, and none of these defaults keep state of their own.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    ///<summary>
    ///Provides a framework of delegate for visitors, collectors and others objects that are based on
    ///pattern.
    ///</summary>
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> {

        #region UNDERLINEPARAMETERS
        /// <summary>
        /// Within a region every handler carries the same two numbers in its DelegateRequest
        /// attribute, and only the VisitorRequest phase differs. A new phase handler for this node
        /// type should copy 2 and 125 from its neighbours. AfterChildren hands the node to
        /// AfterChildrenCompound, so underline-parameter nodes are handled like any other compound
        /// node once their children are done.
        /// </summary>
        [DelegateRequest(2, 125, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnderLineParameters(TdsUnderLineParameters node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// A subclass override that does not call base drops the compound entry handling for
        /// underline-parameter nodes only. Other node types that forward to EnterNodeCompound keep
        /// it, because each of them reaches the shared method through its own forwarding method.
        /// </summary>
        [DelegateRequest(2, 125, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnderLineParameters(TdsUnderLineParameters node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        /// <summary>
        /// Forwards to ExitNodeCompound, the exit counterpart of the entry handler above. An
        /// override that changes one of the pair should usually be matched in the other, so that
        /// whatever entry sets up in the context is undone on exit.
        /// </summary>
        [DelegateRequest(2, 125, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnderLineParameters(TdsUnderLineParameters node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region WIDTH
        /// <summary>
        /// Width nodes take their defaults from the StatWithSet handlers rather than Compound.
        /// While these five methods are left as they are, any change made to the StatWithSet
        /// handlers also applies to width nodes.
        /// </summary>
        [DelegateRequest(2, 126, VisitorRequest.Visit)]
        protected virtual void VisitWidth(TdsWidth node, TContext ctx) { this.VisitStatWithSet(node, ctx); }
        /// <summary>
        /// BeforeChildren is a separate phase with its own attribute value. Overriding Visit does
        /// not change this forwarding, and overriding this method does not change Visit.
        /// </summary>
        [DelegateRequest(2, 126, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWidth(TdsWidth node, TContext ctx) { this.BeforeChildrenStatWithSet(node, ctx); }
        /// <summary>
        /// The node and context reach AfterChildrenStatWithSet exactly as they arrived. No check or
        /// change happens here, so a null node goes on to the shared handler.
        /// </summary>
        [DelegateRequest(2, 126, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWidth(TdsWidth node, TContext ctx) { this.AfterChildrenStatWithSet(node, ctx); }
        /// <summary>
        /// Entry for width nodes goes to EnterNodeStatWithSet, which keeps them in step with the
        /// other phases of this region.
        /// </summary>
        [DelegateRequest(2, 126, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWidth(TdsWidth node, TContext ctx) { this.EnterNodeStatWithSet(node, ctx); }
        /// <summary>
        /// Closes the StatWithSet chain for width nodes. An override here alone changes only exit
        /// handling for this node type.
        /// </summary>
        [DelegateRequest(2, 126, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWidth(TdsWidth node, TContext ctx) { this.ExitNodeStatWithSet(node, ctx); }
        #endregion

        #region WITHPARAMETER
        /// <summary>
        /// With-parameter nodes fall back to the plain Compound handlers in all five phases, the
        /// same as underline parameters and data encryption in this part.
        /// </summary>
        [DelegateRequest(2, 127, VisitorRequest.Visit)]
        protected virtual void VisitWithParameter(TdsWithParameter node, TContext ctx) { this.VisitCompound(node, ctx); }
        /// <summary>
        /// Forwards before-children handling to BeforeChildrenCompound. Override this method,
        /// rather than the shared one, to treat with-parameter nodes differently from other
        /// compound nodes.
        /// </summary>
        [DelegateRequest(2, 127, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithParameter(TdsWithParameter node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 127, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithParameter(TdsWithParameter node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 127, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithParameter(TdsWithParameter node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        /// <summary>
        /// Exit for with-parameter nodes goes to ExitNodeCompound, pairing with EnterNodeCompound
        /// just above.
        /// </summary>
        [DelegateRequest(2, 127, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithParameter(TdsWithParameter node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region WHITESPACE
        /// <summary>
        /// Whitespace nodes get empty handlers in every phase instead of forwarding to a shared
        /// handler. A visit therefore passes over them without effect by default, and changes made
        /// to a shared handler such as VisitCompound do not reach them. A subclass that needs to
        /// act on whitespace must override these methods directly.
        /// </summary>
        [DelegateRequest(2, 476, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(TdsWhitespace node, TContext ctx)
        {
        }
        /// <summary>
        /// Left empty, so an override has no base behaviour to chain to and may skip calling base
        /// without losing anything.
        /// </summary>
        [DelegateRequest(2, 476, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(TdsWhitespace node, TContext ctx)
        {
        }
        /// <summary>
        /// No after-children work is done for whitespace by default. Like the other empty handlers
        /// here, it ignores both the node and the context.
        /// </summary>
        [DelegateRequest(2, 476, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(TdsWhitespace node, TContext ctx)
        {
        }
        /// <summary>
        /// Entry into a whitespace node does nothing unless a subclass overrides this method.
        /// </summary>
        [DelegateRequest(2, 476, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(TdsWhitespace node, TContext ctx)
        {
        }
        /// <summary>
        /// Exit is empty as well. A subclass that adds entry handling for whitespace can use this
        /// override to undo it.
        /// </summary>
        [DelegateRequest(2, 476, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(TdsWhitespace node, TContext ctx)
        {
        }
        #endregion

        #region COMMONDATAENCRYPTION
        /// <summary>
        /// Data-encryption nodes are handled as plain compound nodes in all five phases. Nothing
        /// here marks them out from other compound types.
        /// </summary>
        [DelegateRequest(2, 128, VisitorRequest.Visit)]
        protected virtual void VisitCommonDataEncryption(TdsCommonDataEncryption node, TContext ctx) { this.VisitCompound(node, ctx); }
        /// <summary>
        /// Forwards to BeforeChildrenCompound with the same node and context.
        /// </summary>
        [DelegateRequest(2, 128, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonDataEncryption(TdsCommonDataEncryption node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 128, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonDataEncryption(TdsCommonDataEncryption node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 128, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonDataEncryption(TdsCommonDataEncryption node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 128, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonDataEncryption(TdsCommonDataEncryption node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region COMMONFILLER
        /// <summary>
        /// Filler nodes forward to the StatWithPoint handlers, the same ones import nodes use just
        /// below. By default the two behave alike, and telling them apart means overriding these
        /// per-type methods rather than the shared ones.
        /// </summary>
        [DelegateRequest(2, 129, VisitorRequest.Visit)]
        protected virtual void VisitCommonFiller(TdsCommonFiller node, TContext ctx) { this.VisitStatWithPoint(node, ctx); }
        /// <summary>
        /// Before-children handling for filler nodes is whatever BeforeChildrenStatWithPoint does.
        /// </summary>
        [DelegateRequest(2, 129, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonFiller(TdsCommonFiller node, TContext ctx) { this.BeforeChildrenStatWithPoint(node, ctx); }
        [DelegateRequest(2, 129, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonFiller(TdsCommonFiller node, TContext ctx) { this.AfterChildrenStatWithPoint(node, ctx); }
        [DelegateRequest(2, 129, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonFiller(TdsCommonFiller node, TContext ctx) { this.EnterNodeStatWithPoint(node, ctx); }
        /// <summary>
        /// Exit for filler nodes goes to ExitNodeStatWithPoint, matching its EnterNode forwarding.
        /// </summary>
        [DelegateRequest(2, 129, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonFiller(TdsCommonFiller node, TContext ctx) { this.ExitNodeStatWithPoint(node, ctx); }
        #endregion

        #region COMMONIMPORT
        /// <summary>
        /// Import nodes share the StatWithPoint handlers with filler nodes. Any change to those
        /// shared handlers applies to both types while these methods stay as they are.
        /// </summary>
        [DelegateRequest(2, 130, VisitorRequest.Visit)]
        protected virtual void VisitCommonImport(TdsCommonImport node, TContext ctx) { this.VisitStatWithPoint(node, ctx); }
        [DelegateRequest(2, 130, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImport(TdsCommonImport node, TContext ctx) { this.BeforeChildrenStatWithPoint(node, ctx); }
        [DelegateRequest(2, 130, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImport(TdsCommonImport node, TContext ctx) { this.AfterChildrenStatWithPoint(node, ctx); }
        /// <summary>
        /// Overriding only this entry handler changes import-node entry while leaving the other
        /// four phases on StatWithPoint.
        /// </summary>
        [DelegateRequest(2, 130, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImport(TdsCommonImport node, TContext ctx) { this.EnterNodeStatWithPoint(node, ctx); }
        [DelegateRequest(2, 130, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImport(TdsCommonImport node, TContext ctx) { this.ExitNodeStatWithPoint(node, ctx); }
        #endregion

        #region COMMONIMPORTAPPLY
        /// <summary>
        /// The apply part of an import falls back to plain Compound handling, not to the
        /// CommonImportPart handlers used by the format, for-thru and from parts.
        /// </summary>
        [DelegateRequest(2, 131, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportApply(TdsCommonImportApply node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(2, 131, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportApply(TdsCommonImportApply node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 131, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportApply(TdsCommonImportApply node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 131, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportApply(TdsCommonImportApply node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 131, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportApply(TdsCommonImportApply node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMAT
        /// <summary>
        /// The format part forwards to the CommonImportPart handlers, as the for-thru and from
        /// parts do further down. Those three types share one default path per phase.
        /// </summary>
        [DelegateRequest(2, 132, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormat(TdsCommonImportFormat node, TContext ctx) { this.VisitCommonImportPart(node, ctx); }
        /// <summary>
        /// Before-children handling for the format part goes to BeforeChildrenCommonImportPart, the
        /// same handler its for-thru and from siblings use.
        /// </summary>
        [DelegateRequest(2, 132, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormat(TdsCommonImportFormat node, TContext ctx) { this.BeforeChildrenCommonImportPart(node, ctx); }
        [DelegateRequest(2, 132, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormat(TdsCommonImportFormat node, TContext ctx) { this.AfterChildrenCommonImportPart(node, ctx); }
        [DelegateRequest(2, 132, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormat(TdsCommonImportFormat node, TContext ctx) { this.EnterNodeCommonImportPart(node, ctx); }
        [DelegateRequest(2, 132, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormat(TdsCommonImportFormat node, TContext ctx) { this.ExitNodeCommonImportPart(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATDISPLAY
        /// <summary>
        /// Display forwards to the CommonImportFormatValues handlers, which it shares with Expr,
        /// NoStop, Quote and Trim. A change to those shared handlers reaches all five format-value
        /// types at once.
        /// </summary>
        [DelegateRequest(2, 133, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatDisplay(TdsCommonImportFormatDisplay node, TContext ctx) { this.VisitCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 133, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatDisplay(TdsCommonImportFormatDisplay node, TContext ctx) { this.BeforeChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 133, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatDisplay(TdsCommonImportFormatDisplay node, TContext ctx) { this.AfterChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 133, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatDisplay(TdsCommonImportFormatDisplay node, TContext ctx) { this.EnterNodeCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 133, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatDisplay(TdsCommonImportFormatDisplay node, TContext ctx) { this.ExitNodeCommonImportFormatValues(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATEXPR
        /// <summary>
        /// Expr nodes are handled as format values. Any special treatment for expressions belongs
        /// in an override of these methods.
        /// </summary>
        [DelegateRequest(2, 134, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatExpr(TdsCommonImportFormatExpr node, TContext ctx) { this.VisitCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 134, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatExpr(TdsCommonImportFormatExpr node, TContext ctx) { this.BeforeChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 134, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatExpr(TdsCommonImportFormatExpr node, TContext ctx) { this.AfterChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 134, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatExpr(TdsCommonImportFormatExpr node, TContext ctx) { this.EnterNodeCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 134, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatExpr(TdsCommonImportFormatExpr node, TContext ctx) { this.ExitNodeCommonImportFormatValues(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATNONVARTEXT
        /// <summary>
        /// Unlike the format-value types around it, NonVartext falls back to plain Compound
        /// handling rather than CommonImportFormatValues.
        /// </summary>
        [DelegateRequest(2, 135, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatNonVartext(TdsCommonImportFormatNonVartext node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(2, 135, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatNonVartext(TdsCommonImportFormatNonVartext node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 135, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatNonVartext(TdsCommonImportFormatNonVartext node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 135, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatNonVartext(TdsCommonImportFormatNonVartext node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 135, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatNonVartext(TdsCommonImportFormatNonVartext node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATNOSTOP
        /// <summary>
        /// NoStop is another format-value type and forwards every phase to the
        /// CommonImportFormatValues handlers.
        /// </summary>
        [DelegateRequest(2, 136, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatNoStop(TdsCommonImportFormatNoStop node, TContext ctx) { this.VisitCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 136, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatNoStop(TdsCommonImportFormatNoStop node, TContext ctx) { this.BeforeChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 136, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatNoStop(TdsCommonImportFormatNoStop node, TContext ctx) { this.AfterChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 136, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatNoStop(TdsCommonImportFormatNoStop node, TContext ctx) { this.EnterNodeCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 136, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatNoStop(TdsCommonImportFormatNoStop node, TContext ctx) { this.ExitNodeCommonImportFormatValues(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATQUOTE
        [DelegateRequest(2, 137, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatQuote(TdsCommonImportFormatQuote node, TContext ctx) { this.VisitCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 137, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatQuote(TdsCommonImportFormatQuote node, TContext ctx) { this.BeforeChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 137, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatQuote(TdsCommonImportFormatQuote node, TContext ctx) { this.AfterChildrenCommonImportFormatValues(node, ctx); }
        /// <summary>
        /// Example: when EnterNodeCommonImportFormatQuote runs for a quote node, it calls
        /// EnterNodeCommonImportFormatValues with that node and the same context. Whatever
        /// behaviour EnterNodeCommonImportFormatValues is given therefore also applies to quote
        /// nodes, unless this method is overridden.
        /// </summary>
        [DelegateRequest(2, 137, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatQuote(TdsCommonImportFormatQuote node, TContext ctx) { this.EnterNodeCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 137, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatQuote(TdsCommonImportFormatQuote node, TContext ctx) { this.ExitNodeCommonImportFormatValues(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATTEXT
        /// <summary>
        /// Text, like NonVartext and Vartext, uses the Compound handlers instead of the
        /// format-value ones.
        /// </summary>
        [DelegateRequest(2, 138, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatText(TdsCommonImportFormatText node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(2, 138, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatText(TdsCommonImportFormatText node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 138, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatText(TdsCommonImportFormatText node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 138, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatText(TdsCommonImportFormatText node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 138, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatText(TdsCommonImportFormatText node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATTRIM
        /// <summary>
        /// Trim completes the set of format-value types that forward to CommonImportFormatValues in
        /// this part.
        /// </summary>
        [DelegateRequest(2, 139, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatTrim(TdsCommonImportFormatTrim node, TContext ctx) { this.VisitCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 139, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatTrim(TdsCommonImportFormatTrim node, TContext ctx) { this.BeforeChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 139, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatTrim(TdsCommonImportFormatTrim node, TContext ctx) { this.AfterChildrenCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 139, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatTrim(TdsCommonImportFormatTrim node, TContext ctx) { this.EnterNodeCommonImportFormatValues(node, ctx); }
        [DelegateRequest(2, 139, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatTrim(TdsCommonImportFormatTrim node, TContext ctx) { this.ExitNodeCommonImportFormatValues(node, ctx); }
        #endregion

        #region COMMONIMPORTFORMATVARTEXT
        /// <summary>
        /// Vartext forwards to the Compound handlers in every phase, the same way NonVartext does.
        /// </summary>
        [DelegateRequest(2, 140, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFormatVartext(TdsCommonImportFormatVartext node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(2, 140, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFormatVartext(TdsCommonImportFormatVartext node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 140, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFormatVartext(TdsCommonImportFormatVartext node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 140, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFormatVartext(TdsCommonImportFormatVartext node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 140, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFormatVartext(TdsCommonImportFormatVartext node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        #endregion

        #region COMMONIMPORTFORTHRU
        /// <summary>
        /// The for-thru part shares the CommonImportPart handlers with the format and from parts.
        /// </summary>
        [DelegateRequest(2, 141, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportForThru(TdsCommonImportForThru node, TContext ctx) { this.VisitCommonImportPart(node, ctx); }
        [DelegateRequest(2, 141, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportForThru(TdsCommonImportForThru node, TContext ctx) { this.BeforeChildrenCommonImportPart(node, ctx); }
        [DelegateRequest(2, 141, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportForThru(TdsCommonImportForThru node, TContext ctx) { this.AfterChildrenCommonImportPart(node, ctx); }
        /// <summary>
        /// Entry for the for-thru part goes to EnterNodeCommonImportPart, so changes there also
        /// affect the format and from parts.
        /// </summary>
        [DelegateRequest(2, 141, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportForThru(TdsCommonImportForThru node, TContext ctx) { this.EnterNodeCommonImportPart(node, ctx); }
        [DelegateRequest(2, 141, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportForThru(TdsCommonImportForThru node, TContext ctx) { this.ExitNodeCommonImportPart(node, ctx); }
        #endregion

        #region COMMONIMPORTFROM
        /// <summary>
        /// The from part forwards to the CommonImportPart handlers, joining the format and for-thru
        /// parts on the same default path.
        /// </summary>
        [DelegateRequest(2, 142, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportFrom(TdsCommonImportFrom node, TContext ctx) { this.VisitCommonImportPart(node, ctx); }
        /// <summary>
        /// Before-children handling for the from part goes to BeforeChildrenCommonImportPart with
        /// the node and context unchanged.
        /// </summary>
        [DelegateRequest(2, 142, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportFrom(TdsCommonImportFrom node, TContext ctx) { this.BeforeChildrenCommonImportPart(node, ctx); }
        /// <summary>
        /// After-children handling for the from part is the shared CommonImportPart handling.
        /// Override this method to treat the from part differently from its siblings.
        /// </summary>
        [DelegateRequest(2, 142, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportFrom(TdsCommonImportFrom node, TContext ctx) { this.AfterChildrenCommonImportPart(node, ctx); }
        /// <summary>
        /// Entry into a from node goes to EnterNodeCommonImportPart, like the entry handlers of the
        /// format and for-thru parts above.
        /// </summary>
        [DelegateRequest(2, 142, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportFrom(TdsCommonImportFrom node, TContext ctx) { this.EnterNodeCommonImportPart(node, ctx); }
        #endregion

    }
}
