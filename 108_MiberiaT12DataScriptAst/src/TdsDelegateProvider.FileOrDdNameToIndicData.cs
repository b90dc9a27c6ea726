/*
 * Routes visitor callbacks for twenty script node types, TdsFileOrDdName through TdsIndicData, to
 * shared handlers named after five node shapes: Compound, StatWithOnOrOFF, StatWithSet,
 * StatWithPoint and Import. Each method carries a DelegateRequest attribute with the value 2, a
 * number shared by all methods of one node type (30 to 49), and a VisitorRequest phase. It then
 * passes its node and context unchanged to the handler for that phase and shape. Nothing is stored
 * here, so the only effects are what those handlers do with the node and ctx. Because every method
 * is protected virtual, a subclass can override one phase of one node type without changing the
 * others that share the handler.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using static Zenletia.Common.Visitor.VisitorRequest;

#pragma warning disable CA1822
namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
{
    /// <summary>
    /// TdsFileOrDdName, request number 30, is routed as a plain compound node.
    /// TdsFoldLineParameters at number 32 uses the same Compound handlers, so a change to a
    /// Compound handler reaches both.
    /// </summary>
    [DelegateRequest(2, 30, VisitorRequest.Visit)]
    protected virtual void VisitFileOrDdName(TdsFileOrDdName node, TContext ctx)
    {
        // The node and context go on without any check, so a null node or null ctx reaches
        // VisitCompound exactly as it arrived.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// In every method here, the phase in the attribute matches the method's name prefix and the
    /// handler it calls. Keep all three paired when adding a method.
    /// </summary>
    [DelegateRequest(2, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileOrDdName(TdsFileOrDdName node, TContext ctx)
    {
        // Calls only the handler for the same phase; no method in this class calls a handler for a
        // different phase.
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileOrDdName(TdsFileOrDdName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode are separate requests from BeforeChildren and AfterChildren, each
    /// with its own attribute and its own Compound handler.
    /// </summary>
    [DelegateRequest(2, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileOrDdName(TdsFileOrDdName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(2, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileOrDdName(TdsFileOrDdName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdsFoldLine, number 31, shares the StatWithOnOrOFF handlers with TdsFormat (34), TdsFullyear
    /// (36), TdsIndicatorMode (48) and TdsIndicData (49).
    /// </summary>
    [DelegateRequest(2, 31, VisitorRequest.Visit)]
    protected virtual void VisitFoldLine(TdsFoldLine node, TContext ctx)
    {
        // Overriding this method changes only the Visit phase for TdsFoldLine. The other
        // StatWithOnOrOFF types still call VisitStatWithOnOrOFF directly from their own methods.
        VisitStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFoldLine(TdsFoldLine node, TContext ctx)
    {
        BeforeChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFoldLine(TdsFoldLine node, TContext ctx)
    {
        AfterChildrenStatWithOnOrOFF(node, ctx);
    }

    /// <summary>
    /// Both forwarded arguments are the ones received, so any state carried in ctx is shared with
    /// the handler rather than replaced.
    /// </summary>
    [DelegateRequest(2, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFoldLine(TdsFoldLine node, TContext ctx)
    {
        EnterNodeStatWithOnOrOFF(node, ctx);
    }
    
    [DelegateRequest(2, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFoldLine(TdsFoldLine node, TContext ctx)
    {
        ExitNodeStatWithOnOrOFF(node, ctx);
    }
    
    /// <summary>
    /// TdsFoldLineParameters, number 32, is routed as a compound node like number 30. Numbers 31
    /// and 33 use other shapes, so the request number does not group node types by handler.
    /// </summary>
    [DelegateRequest(2, 32, VisitorRequest.Visit)]
    protected virtual void VisitFoldLineParameters(TdsFoldLineParameters node, TContext ctx)
    {
        // Has the same body as VisitFileOrDdName, but the DelegateRequest number differs, so each
        // node type keeps its own entry.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFoldLineParameters(TdsFoldLineParameters node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFoldLineParameters(TdsFoldLineParameters node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFoldLineParameters(TdsFoldLineParameters node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    
    [DelegateRequest(2, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFoldLineParameters(TdsFoldLineParameters node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    
    /// <summary>
    /// TdsFooting, number 33, is routed through the StatWithSet handlers, as are TdsFormchar (35)
    /// and TdsHeading (39).
    /// </summary>
    [DelegateRequest(2, 33, VisitorRequest.Visit)]
    protected virtual void VisitFooting(TdsFooting node, TContext ctx)
    {
        // A subclass can override VisitFooting alone to treat footings differently from the other
        // StatWithSet node types.
        VisitStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFooting(TdsFooting node, TContext ctx)
    {
        BeforeChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFooting(TdsFooting node, TContext ctx)
    {
        AfterChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFooting(TdsFooting node, TContext ctx)
    {
        EnterNodeStatWithSet(node, ctx);
    }
    
    [DelegateRequest(2, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFooting(TdsFooting node, TContext ctx)
    {
        ExitNodeStatWithSet(node, ctx);
    }
    
    /// <summary>
    /// TdsFormat, number 34, is the second StatWithOnOrOFF node type here. Its five phases call the
    /// same handlers as TdsFoldLine's.
    /// </summary>
    [DelegateRequest(2, 34, VisitorRequest.Visit)]
    protected virtual void VisitFormat(TdsFormat node, TContext ctx)
    {
        VisitStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFormat(TdsFormat node, TContext ctx)
    {
        // The node is passed as TdsFormat; the handler sees it only through the parameter type it
        // declares.
        BeforeChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFormat(TdsFormat node, TContext ctx)
    {
        AfterChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFormat(TdsFormat node, TContext ctx)
    {
        EnterNodeStatWithOnOrOFF(node, ctx);
    }
    
    [DelegateRequest(2, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFormat(TdsFormat node, TContext ctx)
    {
        ExitNodeStatWithOnOrOFF(node, ctx);
    }
    
    /// <summary>
    /// TdsFormchar, number 35, is routed through StatWithSet like TdsFooting. All five of its
    /// phases map one-to-one to the StatWithSet handlers.
    /// </summary>
    [DelegateRequest(2, 35, VisitorRequest.Visit)]
    protected virtual void VisitFormchar(TdsFormchar node, TContext ctx)
    {
        VisitStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFormchar(TdsFormchar node, TContext ctx)
    {
        BeforeChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFormchar(TdsFormchar node, TContext ctx)
    {
        AfterChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFormchar(TdsFormchar node, TContext ctx)
    {
        EnterNodeStatWithSet(node, ctx);
    }
    
    [DelegateRequest(2, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFormchar(TdsFormchar node, TContext ctx)
    {
        ExitNodeStatWithSet(node, ctx);
    }
    
    /// <summary>
    /// TdsFullyear, number 36, is another StatWithOnOrOFF node type. Its routing differs from
    /// TdsFormat only in the request number and node type.
    /// </summary>
    [DelegateRequest(2, 36, VisitorRequest.Visit)]
    protected virtual void VisitFullyear(TdsFullyear node, TContext ctx)
    {
        VisitStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFullyear(TdsFullyear node, TContext ctx)
    {
        BeforeChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFullyear(TdsFullyear node, TContext ctx)
    {
        AfterChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFullyear(TdsFullyear node, TContext ctx)
    {
        EnterNodeStatWithOnOrOFF(node, ctx);
    }
    
    [DelegateRequest(2, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFullyear(TdsFullyear node, TContext ctx)
    {
        ExitNodeStatWithOnOrOFF(node, ctx);
    }
    
    /// <summary>
    /// TdsGoto, number 37, starts the StatWithPoint group, which also covers TdsHang (38), TdsHelp
    /// (40) and TdsIf (41).
    /// </summary>
    [DelegateRequest(2, 37, VisitorRequest.Visit)]
    protected virtual void VisitGoto(TdsGoto node, TContext ctx)
    {
        // Forwards straight to VisitStatWithPoint; nothing specific to TdsGoto happens at this
        // level.
        VisitStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGoto(TdsGoto node, TContext ctx)
    {
        BeforeChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGoto(TdsGoto node, TContext ctx)
    {
        AfterChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGoto(TdsGoto node, TContext ctx)
    {
        EnterNodeStatWithPoint(node, ctx);
    }
    
    [DelegateRequest(2, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGoto(TdsGoto node, TContext ctx)
    {
        ExitNodeStatWithPoint(node, ctx);
    }
    
    /// <summary>
    /// TdsHang, number 38, is routed exactly like TdsGoto through the StatWithPoint handlers.
    /// </summary>
    [DelegateRequest(2, 38, VisitorRequest.Visit)]
    protected virtual void VisitHang(TdsHang node, TContext ctx)
    {
        VisitStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHang(TdsHang node, TContext ctx)
    {
        BeforeChildrenStatWithPoint(node, ctx);
    }

    /// <summary>
    /// Leaves ctx untouched and returns nothing itself, so any result of the AfterChildren phase
    /// comes from AfterChildrenStatWithPoint.
    /// </summary>
    [DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHang(TdsHang node, TContext ctx)
    {
        AfterChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHang(TdsHang node, TContext ctx)
    {
        EnterNodeStatWithPoint(node, ctx);
    }
    
    [DelegateRequest(2, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHang(TdsHang node, TContext ctx)
    {
        ExitNodeStatWithPoint(node, ctx);
    }
    
    /// <summary>
    /// TdsHeading, number 39, uses the StatWithSet handlers even though its neighbours at 38 and 40
    /// use StatWithPoint. Number order does not imply a shared shape.
    /// </summary>
    [DelegateRequest(2, 39, VisitorRequest.Visit)]
    protected virtual void VisitHeading(TdsHeading node, TContext ctx)
    {
        // Same forwarding as VisitFooting and VisitFormchar; overriding VisitStatWithSet would
        // change all three unless they are overridden here.
        VisitStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHeading(TdsHeading node, TContext ctx)
    {
        BeforeChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHeading(TdsHeading node, TContext ctx)
    {
        AfterChildrenStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHeading(TdsHeading node, TContext ctx)
    {
        EnterNodeStatWithSet(node, ctx);
    }
    
    [DelegateRequest(2, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHeading(TdsHeading node, TContext ctx)
    {
        ExitNodeStatWithSet(node, ctx);
    }
    
    /// <summary>
    /// TdsHelp, number 40, returns to the StatWithPoint handlers used by numbers 37, 38 and 41.
    /// </summary>
    [DelegateRequest(2, 40, VisitorRequest.Visit)]
    protected virtual void VisitHelp(TdsHelp node, TContext ctx)
    {
        VisitStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHelp(TdsHelp node, TContext ctx)
    {
        BeforeChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHelp(TdsHelp node, TContext ctx)
    {
        AfterChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHelp(TdsHelp node, TContext ctx)
    {
        EnterNodeStatWithPoint(node, ctx);
    }
    
    [DelegateRequest(2, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHelp(TdsHelp node, TContext ctx)
    {
        ExitNodeStatWithPoint(node, ctx);
    }
    
    /// <summary>
    /// TdsIf, number 41, is the last StatWithPoint node type. Its name does not change its routing,
    /// which is the same as TdsGoto's.
    /// </summary>
    [DelegateRequest(2, 41, VisitorRequest.Visit)]
    protected virtual void VisitIf(TdsIf node, TContext ctx)
    {
        // A conditional node gets no special branching here; any handling of its parts is left to
        // VisitStatWithPoint or to an override.
        VisitStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIf(TdsIf node, TContext ctx)
    {
        BeforeChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIf(TdsIf node, TContext ctx)
    {
        AfterChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIf(TdsIf node, TContext ctx)
    {
        EnterNodeStatWithPoint(node, ctx);
    }
    
    [DelegateRequest(2, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIf(TdsIf node, TContext ctx)
    {
        ExitNodeStatWithPoint(node, ctx);
    }
    
    /// <summary>
    /// Numbers 42 to 47 form one unbroken run of six Tds*Import node types. Each calls the same
    /// five Import handlers.
    /// </summary>
    [DelegateRequest(2, 42, VisitorRequest.Visit)]
    protected virtual void VisitImportData(TdsImportData node, TContext ctx)
    {
        // Every Import-shaped Visit method in this class calls VisitImport with no change to its
        // arguments.
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportData(TdsImportData node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportData(TdsImportData node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportData(TdsImportData node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportData(TdsImportData node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsImportFile, number 43, is routed like TdsImportData. The two differ here only in their
    /// node type and request number.
    /// </summary>
    [DelegateRequest(2, 43, VisitorRequest.Visit)]
    protected virtual void VisitImportFile(TdsImportFile node, TContext ctx)
    {
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportFile(TdsImportFile node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportFile(TdsImportFile node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportFile(TdsImportFile node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportFile(TdsImportFile node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsImportIndicData, number 44, is handled as an Import node; the StatWithOnOrOFF handlers
    /// used by TdsIndicData are not involved.
    /// </summary>
    [DelegateRequest(2, 44, VisitorRequest.Visit)]
    protected virtual void VisitImportIndicData(TdsImportIndicData node, TContext ctx)
    {
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportIndicData(TdsImportIndicData node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportIndicData(TdsImportIndicData node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportIndicData(TdsImportIndicData node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportIndicData(TdsImportIndicData node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsImportReport, number 45, calls the Import handlers for all five phases.
    /// </summary>
    [DelegateRequest(2, 45, VisitorRequest.Visit)]
    protected virtual void VisitImportReport(TdsImportReport node, TContext ctx)
    {
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportReport(TdsImportReport node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportReport(TdsImportReport node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportReport(TdsImportReport node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportReport(TdsImportReport node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsImportReset, number 46, calls the Import handlers; nothing at this level clears or resets
    /// any state.
    /// </summary>
    [DelegateRequest(2, 46, VisitorRequest.Visit)]
    protected virtual void VisitImportReset(TdsImportReset node, TContext ctx)
    {
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportReset(TdsImportReset node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportReset(TdsImportReset node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportReset(TdsImportReset node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportReset(TdsImportReset node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsImportVartext, number 47, is the last of the Import run. Number 48 switches back to
    /// StatWithOnOrOFF.
    /// </summary>
    [DelegateRequest(2, 47, VisitorRequest.Visit)]
    protected virtual void VisitImportVartext(TdsImportVartext node, TContext ctx)
    {
        VisitImport(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenImportVartext(TdsImportVartext node, TContext ctx)
    {
        BeforeChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenImportVartext(TdsImportVartext node, TContext ctx)
    {
        AfterChildrenImport(node, ctx);
    }

    [DelegateRequest(2, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeImportVartext(TdsImportVartext node, TContext ctx)
    {
        EnterNodeImport(node, ctx);
    }
    
    [DelegateRequest(2, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeImportVartext(TdsImportVartext node, TContext ctx)
    {
        ExitNodeImport(node, ctx);
    }
    
    /// <summary>
    /// TdsIndicatorMode, number 48, uses the StatWithOnOrOFF handlers, like TdsFoldLine and
    /// TdsFormat.
    /// </summary>
    [DelegateRequest(2, 48, VisitorRequest.Visit)]
    protected virtual void VisitIndicatorMode(TdsIndicatorMode node, TContext ctx)
    {
        VisitStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndicatorMode(TdsIndicatorMode node, TContext ctx)
    {
        BeforeChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndicatorMode(TdsIndicatorMode node, TContext ctx)
    {
        AfterChildrenStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndicatorMode(TdsIndicatorMode node, TContext ctx)
    {
        EnterNodeStatWithOnOrOFF(node, ctx);
    }
    
    [DelegateRequest(2, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndicatorMode(TdsIndicatorMode node, TContext ctx)
    {
        ExitNodeStatWithOnOrOFF(node, ctx);
    }
    
    /// <summary>
    /// TdsIndicData, number 49, is the fifth StatWithOnOrOFF node type and the highest request
    /// number in this class.
    /// </summary>
    [DelegateRequest(2, 49, VisitorRequest.Visit)]
    protected virtual void VisitIndicData(TdsIndicData node, TContext ctx)
    {
        VisitStatWithOnOrOFF(node, ctx);
    }

    [DelegateRequest(2, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndicData(TdsIndicData node, TContext ctx)
    {
        // Forwards to BeforeChildrenStatWithOnOrOFF, the same handler the other StatWithOnOrOFF
        // node types use for this phase.
        BeforeChildrenStatWithOnOrOFF(node, ctx);
    }
}
