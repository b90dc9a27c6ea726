using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportFrom.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 142, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportFrom(TdsCommonImportFrom node, TContext ctx)
        {
            // An override of this hook that does not call the base method cuts off
            // ExitNodeCommonImportPart for import-from nodes. Any logic a derived visitor keeps in
            // the general import-part hook then silently stops running for this kind.
            this.ExitNodeCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportHoldFree.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportHoldFree(TdsCommonImportHoldFree node, TContext ctx)
        {
            // Hold-free and in-mod nodes both forward to the shared InModOrHoldFree hooks.
            // Overriding that shared hook changes both kinds at once. To treat only hold-free
            // differently, override this method instead.
            this.VisitCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportHoldFree.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportHoldFree(TdsCommonImportHoldFree node, TContext ctx)
        {
            // Keep the forwarding target matched across all five hooks of a kind. If
            // BeforeChildren went to a different general kind than Visit, a derived visitor's
            // paired setup and teardown in the general hooks would no longer line up.
            this.BeforeChildrenCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportHoldFree.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportHoldFree(TdsCommonImportHoldFree node, TContext ctx)
        {
            // This must forward to the same general kind as BeforeChildrenCommonImportHoldFree.
            // Otherwise state opened before the children is never closed after them.
            this.AfterChildrenCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportHoldFree.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportHoldFree(TdsCommonImportHoldFree node, TContext ctx)
        {
            // EnterNode and ExitNode for this kind both go to InModOrHoldFree. Keep them paired so
            // that enter/exit bookkeeping in the general hook stays balanced.
            this.EnterNodeCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportHoldFree.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 143, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportHoldFree(TdsCommonImportHoldFree node, TContext ctx)
        {
            // This closes what EnterNodeCommonImportHoldFree opened through the shared
            // InModOrHoldFree hook.
            this.ExitNodeCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInFile.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportInFile(TdsCommonImportInFile node, TContext ctx)
        {
            // Import-in-file nodes go straight to the Compound hooks, not to an import-specific
            // general hook. Logic placed in the import-part or InModOrHoldFree hooks therefore
            // never sees this kind.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInFile.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportInFile(TdsCommonImportInFile node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonImportInFile. Both reach the Compound hooks.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInFile.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportInFile(TdsCommonImportInFile node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonImportInFile opened through
            // BeforeChildrenCompound.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInFile.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportInFile(TdsCommonImportInFile node, TContext ctx)
        {
            // This is paired with ExitNodeCommonImportInFile. Keep both on the Compound hooks.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInFile.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 144, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportInFile(TdsCommonImportInFile node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonImportInFile.
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInMod.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportInMod(TdsCommonImportInMod node, TContext ctx)
        {
            // This shares the InModOrHoldFree hooks with the hold-free kind, so a change made
            // there affects both import kinds.
            this.VisitCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInMod.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportInMod(TdsCommonImportInMod node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonImportInMod. Both must keep the same general
            // target.
            this.BeforeChildrenCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInMod.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportInMod(TdsCommonImportInMod node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonImportInMod opened in the shared hook.
            this.AfterChildrenCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInMod.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportInMod(TdsCommonImportInMod node, TContext ctx)
        {
            // This is paired with ExitNodeCommonImportInMod through InModOrHoldFree.
            this.EnterNodeCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportInMod.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 145, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportInMod(TdsCommonImportInMod node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonImportInMod.
            this.ExitNodeCommonImportInModOrHoldFree(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportLayoutName.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 146, VisitorRequest.Visit)]
        protected virtual void VisitCommonImportLayoutName(TdsCommonImportLayoutName node, TContext ctx)
        {
            // The layout-name node forwards to the import-part hooks, the same ones import-from
            // uses for its exit. Overriding VisitCommonImportPart reaches both kinds.
            this.VisitCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportLayoutName.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 146, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonImportLayoutName(TdsCommonImportLayoutName node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonImportLayoutName. Keep both on the
            // import-part hooks.
            this.BeforeChildrenCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportLayoutName.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 146, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonImportLayoutName(TdsCommonImportLayoutName node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonImportLayoutName opened.
            this.AfterChildrenCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportLayoutName.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 146, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonImportLayoutName(TdsCommonImportLayoutName node, TContext ctx)
        {
            // This is paired with ExitNodeCommonImportLayoutName.
            this.EnterNodeCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonImportLayoutName.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 146, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonImportLayoutName(TdsCommonImportLayoutName node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonImportLayoutName.
            this.ExitNodeCommonImportPart(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOff.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 147, VisitorRequest.Visit)]
        protected virtual void VisitCommonLogOff(TdsCommonLogOff node, TContext ctx)
        {
            // Log-off, log-on and log-table all forward to the StatWithPoint hooks, whereas sleep,
            // tenacity and field-drop forward to the plainer Stat hooks. Code written for
            // StatWithPoint therefore reaches the three log kinds but not those three.
            this.VisitStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOff.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 147, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonLogOff(TdsCommonLogOff node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonLogOff on StatWithPoint.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOff.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 147, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonLogOff(TdsCommonLogOff node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonLogOff opened.
            this.AfterChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOff.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 147, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonLogOff(TdsCommonLogOff node, TContext ctx)
        {
            // This is paired with ExitNodeCommonLogOff.
            this.EnterNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOff.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 147, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonLogOff(TdsCommonLogOff node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonLogOff.
            this.ExitNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOn.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 148, VisitorRequest.Visit)]
        protected virtual void VisitCommonLogOn(TdsCommonLogOn node, TContext ctx)
        {
            // This uses the same StatWithPoint target as the log-off hooks. A derived visitor that
            // needs to tell log-on from log-off must override here, or test the node type in the
            // shared hook.
            this.VisitStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOn.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 148, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonLogOn(TdsCommonLogOn node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonLogOn.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOn.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 148, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonLogOn(TdsCommonLogOn node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonLogOn opened.
            this.AfterChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOn.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 148, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonLogOn(TdsCommonLogOn node, TContext ctx)
        {
            // This is paired with ExitNodeCommonLogOn.
            this.EnterNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogOn.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 148, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonLogOn(TdsCommonLogOn node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonLogOn.
            this.ExitNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogTable.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 149, VisitorRequest.Visit)]
        protected virtual void VisitCommonLogTable(TdsCommonLogTable node, TContext ctx)
        {
            // Log-table also lands on StatWithPoint, along with log-on and log-off.
            this.VisitStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogTable.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 149, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonLogTable(TdsCommonLogTable node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonLogTable.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogTable.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 149, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonLogTable(TdsCommonLogTable node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonLogTable opened.
            this.AfterChildrenStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogTable.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 149, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonLogTable(TdsCommonLogTable node, TContext ctx)
        {
            // This is paired with ExitNodeCommonLogTable.
            this.EnterNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonLogTable.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 149, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonLogTable(TdsCommonLogTable node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonLogTable.
            this.ExitNodeStatWithPoint(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonMacrocharset.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 150, VisitorRequest.Visit)]
        protected virtual void VisitCommonMacrocharset(TdsCommonMacrocharset node, TContext ctx)
        {
            // Macrocharset nodes reach only the Compound hooks. No script-specific general hook
            // sits in between.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonMacrocharset.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 150, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonMacrocharset(TdsCommonMacrocharset node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonMacrocharset.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonMacrocharset.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 150, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonMacrocharset(TdsCommonMacrocharset node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonMacrocharset opened.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonMacrocharset.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 150, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonMacrocharset(TdsCommonMacrocharset node, TContext ctx)
        {
            // This is paired with ExitNodeCommonMacrocharset.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonMacrocharset.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 150, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonMacrocharset(TdsCommonMacrocharset node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonMacrocharset.
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteNo.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 151, VisitorRequest.Visit)]
        protected virtual void VisitCommonQuoteNo(TdsCommonQuoteNo node, TContext ctx)
        {
            // The quote-no and quote-optional-yes kinds share the QuoteOption hooks. Handling
            // placed there must check the node type if the two kinds need to differ.
            this.VisitCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteNo.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 151, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonQuoteNo(TdsCommonQuoteNo node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonQuoteNo.
            this.BeforeChildrenCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteNo.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 151, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonQuoteNo(TdsCommonQuoteNo node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonQuoteNo opened.
            this.AfterChildrenCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteNo.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 151, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonQuoteNo(TdsCommonQuoteNo node, TContext ctx)
        {
            // This is paired with ExitNodeCommonQuoteNo.
            this.EnterNodeCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteNo.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 151, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonQuoteNo(TdsCommonQuoteNo node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonQuoteNo.
            this.ExitNodeCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteOptionalYes.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 152, VisitorRequest.Visit)]
        protected virtual void VisitCommonQuoteOptionalYes(TdsCommonQuoteOptionalYes node, TContext ctx)
        {
            // This reaches the same QuoteOption hook as quote-no.
            this.VisitCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteOptionalYes.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 152, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonQuoteOptionalYes(TdsCommonQuoteOptionalYes node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonQuoteOptionalYes.
            this.BeforeChildrenCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteOptionalYes.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 152, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonQuoteOptionalYes(TdsCommonQuoteOptionalYes node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonQuoteOptionalYes opened.
            this.AfterChildrenCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteOptionalYes.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 152, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonQuoteOptionalYes(TdsCommonQuoteOptionalYes node, TContext ctx)
        {
            // This is paired with ExitNodeCommonQuoteOptionalYes.
            this.EnterNodeCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonQuoteOptionalYes.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 152, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonQuoteOptionalYes(TdsCommonQuoteOptionalYes node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonQuoteOptionalYes.
            this.ExitNodeCommonQuoteOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonSleep.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 153, VisitorRequest.Visit)]
        protected virtual void VisitCommonSleep(TdsCommonSleep node, TContext ctx)
        {
            // Sleep forwards to Stat, not StatWithPoint, so handling written only for
            // StatWithPoint never runs for sleep nodes.
            this.VisitStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonSleep.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 153, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonSleep(TdsCommonSleep node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonSleep.
            this.BeforeChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonSleep.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 153, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonSleep(TdsCommonSleep node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonSleep opened.
            this.AfterChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonSleep.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 153, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonSleep(TdsCommonSleep node, TContext ctx)
        {
            // This is paired with ExitNodeCommonSleep.
            this.EnterNodeStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonSleep.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 153, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonSleep(TdsCommonSleep node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonSleep.
            this.ExitNodeStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTenacity.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 154, VisitorRequest.Visit)]
        protected virtual void VisitCommonTenacity(TdsCommonTenacity node, TContext ctx)
        {
            // Tenacity, like sleep and field-drop, forwards to the plain Stat hooks.
            this.VisitStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTenacity.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 154, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonTenacity(TdsCommonTenacity node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonTenacity.
            this.BeforeChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTenacity.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 154, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonTenacity(TdsCommonTenacity node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonTenacity opened.
            this.AfterChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTenacity.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 154, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonTenacity(TdsCommonTenacity node, TContext ctx)
        {
            // This is paired with ExitNodeCommonTenacity.
            this.EnterNodeStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTenacity.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 154, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonTenacity(TdsCommonTenacity node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonTenacity.
            this.ExitNodeStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimLeadingTrailingBoth.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 155, VisitorRequest.Visit)]
        protected virtual void VisitCommonTrimLeadingTrailingBoth(TdsCommonTrimLeadingTrailingBoth node, TContext ctx)
        {
            // The leading/trailing/both trim kind and the trim-none kind share the TrimOption
            // hooks.
            this.VisitCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimLeadingTrailingBoth.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 155, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonTrimLeadingTrailingBoth(TdsCommonTrimLeadingTrailingBoth node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonTrimLeadingTrailingBoth.
            this.BeforeChildrenCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimLeadingTrailingBoth.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 155, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonTrimLeadingTrailingBoth(TdsCommonTrimLeadingTrailingBoth node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonTrimLeadingTrailingBoth opened.
            this.AfterChildrenCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimLeadingTrailingBoth.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 155, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonTrimLeadingTrailingBoth(TdsCommonTrimLeadingTrailingBoth node, TContext ctx)
        {
            // This is paired with ExitNodeCommonTrimLeadingTrailingBoth.
            this.EnterNodeCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimLeadingTrailingBoth.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 155, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonTrimLeadingTrailingBoth(TdsCommonTrimLeadingTrailingBoth node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonTrimLeadingTrailingBoth.
            this.ExitNodeCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimNone.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 156, VisitorRequest.Visit)]
        protected virtual void VisitCommonTrimNone(TdsCommonTrimNone node, TContext ctx)
        {
            // Trim-none reaches the same TrimOption hook as the other trim kind. Overriding this
            // method is the way to single it out.
            this.VisitCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimNone.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 156, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonTrimNone(TdsCommonTrimNone node, TContext ctx)
        {
            // This is paired with AfterChildrenCommonTrimNone.
            this.BeforeChildrenCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimNone.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 156, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonTrimNone(TdsCommonTrimNone node, TContext ctx)
        {
            // This closes what BeforeChildrenCommonTrimNone opened.
            this.AfterChildrenCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimNone.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 156, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonTrimNone(TdsCommonTrimNone node, TContext ctx)
        {
            // This is paired with ExitNodeCommonTrimNone.
            this.EnterNodeCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsCommonTrimNone.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 156, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonTrimNone(TdsCommonTrimNone node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeCommonTrimNone.
            this.ExitNodeCommonTrimOption(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIf.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 157, VisitorRequest.Visit)]
        protected virtual void VisitContinueIf(TdsContinueIf node, TContext ctx)
        {
            // ContinueIf and ContinueIfOrIndicators are separate kinds, each with its own
            // attribute pair, but both end in the Compound hooks.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIf.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 157, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinueIf(TdsContinueIf node, TContext ctx)
        {
            // This is paired with AfterChildrenContinueIf.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIf.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 157, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinueIf(TdsContinueIf node, TContext ctx)
        {
            // This closes what BeforeChildrenContinueIf opened.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIf.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 157, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinueIf(TdsContinueIf node, TContext ctx)
        {
            // This is paired with ExitNodeContinueIf.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIf.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 157, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinueIf(TdsContinueIf node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeContinueIf.
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIfOrIndicators.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 158, VisitorRequest.Visit)]
        protected virtual void VisitContinueIfOrIndicators(TdsContinueIfOrIndicators node, TContext ctx)
        {
            // This forwards to Compound, the same target as ContinueIf.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIfOrIndicators.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 158, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinueIfOrIndicators(TdsContinueIfOrIndicators node, TContext ctx)
        {
            // This is paired with AfterChildrenContinueIfOrIndicators.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIfOrIndicators.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 158, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinueIfOrIndicators(TdsContinueIfOrIndicators node, TContext ctx)
        {
            // This closes what BeforeChildrenContinueIfOrIndicators opened.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIfOrIndicators.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 158, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinueIfOrIndicators(TdsContinueIfOrIndicators node, TContext ctx)
        {
            // This is paired with ExitNodeContinueIfOrIndicators.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsContinueIfOrIndicators.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 158, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinueIfOrIndicators(TdsContinueIfOrIndicators node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeContinueIfOrIndicators.
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsDmlDuplicate.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 159, VisitorRequest.Visit)]
        protected virtual void VisitDmlDuplicate(TdsDmlDuplicate node, TContext ctx)
        {
            // Duplicate-handling nodes go to the Compound hooks, not to Stat.
            this.VisitCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsDmlDuplicate.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 159, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDmlDuplicate(TdsDmlDuplicate node, TContext ctx)
        {
            // This is paired with AfterChildrenDmlDuplicate.
            this.BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsDmlDuplicate.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 159, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDmlDuplicate(TdsDmlDuplicate node, TContext ctx)
        {
            // This closes what BeforeChildrenDmlDuplicate opened.
            this.AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsDmlDuplicate.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 159, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDmlDuplicate(TdsDmlDuplicate node, TContext ctx)
        {
            // This is paired with ExitNodeDmlDuplicate.
            this.EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsDmlDuplicate.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 159, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDmlDuplicate(TdsDmlDuplicate node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeDmlDuplicate.
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsFieldDrop.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 160, VisitorRequest.Visit)]
        protected virtual void VisitFieldDrop(TdsFieldDrop node, TContext ctx)
        {
            // Field-drop forwards to the plain Stat hooks.
            this.VisitStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsFieldDrop.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 160, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFieldDrop(TdsFieldDrop node, TContext ctx)
        {
            // This is paired with AfterChildrenFieldDrop.
            this.BeforeChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsFieldDrop.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 160, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFieldDrop(TdsFieldDrop node, TContext ctx)
        {
            // This closes what BeforeChildrenFieldDrop opened.
            this.AfterChildrenStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsFieldDrop.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 160, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFieldDrop(TdsFieldDrop node, TContext ctx)
        {
            // This is paired with ExitNodeFieldDrop.
            this.EnterNodeStat(node, ctx);
        }


        /// <summary>
        /// Method DelegateRequestTwinTag.
        /// </summary>
        /// <param name="node">Type: TdsFieldDrop.</param>
        /// <param name="ctx">Type: TContext.</param>
        [DelegateRequestAttribute(2, 160, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFieldDrop(TdsFieldDrop node, TContext ctx)
        {
            // This ends the enter/exit pair started in EnterNodeFieldDrop.
            this.ExitNodeStat(node, ctx);
        }
    }
}
