/*
 * Supplies overridable per-node hooks for a visitor walk over script AST nodes, one method per
 * node type and per VisitorRequest kind (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode), each tagged with a DelegateRequest attribute holding the pair (2, n) and that kind.
 * Each method only hands the node and the unchanged context to a handler for a broader node
 * category: StatWithSet, StatWithPoint, StatWithOnOrOFF or Compound. A subclass can change
 * behaviour at two levels: override one of these methods to affect a single node type, or override
 * a category handler to affect every node type that forwards to it. Nothing here keeps state or
 * returns a value; whatever a walk accumulates travels through ctx.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {

        /// <summary>
        /// TdsRTitle uses number 87 and forwards its EnterNode and ExitNode hooks to the
        /// StatWithSet handlers, so an override of EnterNodeStatWithSet also changes how a
        /// TdsRTitle is entered, unless this method is itself overridden.
        /// </summary>
        [DelegateRequest(2, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRTitle(TdsRTitle node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// An override of this method that does not call base stops ExitNodeStatWithSet from
        /// running for TdsRTitle nodes, so whatever the category handler does on exit is then
        /// skipped for this node type only.
        /// </summary>
        [DelegateRequest(2, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRTitle(TdsRTitle node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsRun, number 88, forwards all five hooks to the StatWithPoint family rather than
        /// StatWithSet; these calls compile only while TdsRun stays convertible to the parameter
        /// type of those handlers.
        /// </summary>
        [DelegateRequest(2, 88, VisitorRequest.Visit)]
        protected virtual void VisitRun(TdsRun node, TContext ctx) { VisitStatWithPoint(node, ctx); }
        
        /// <summary>
        /// BeforeChildren and AfterChildren are hooks distinct from EnterNode and ExitNode, and
        /// each forwards to its own matching category method; calling, for example,
        /// AfterChildrenStatWithPoint from here would run the category logic at the other point of
        /// the walk.
        /// </summary>
        [DelegateRequest(2, 88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRun(TdsRun node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }
        
        /// <summary>
        /// The context is passed on exactly as received, so a category handler sees the same ctx
        /// instance the visitor supplied for this TdsRun node.
        /// </summary>
        [DelegateRequest(2, 88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRun(TdsRun node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRun(TdsRun node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRun(TdsRun node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }
        
        /// <summary>
        /// TdsSeparator, number 89, opens a run of node types whose five hooks all go to the
        /// StatWithSet family; overriding VisitStatWithSet alone changes the Visit step for
        /// TdsSeparator, for the session nodes from TdsSessionCharset to TdsSessionTransaction, and
        /// for TdsSetVariable at once.
        /// </summary>
        [DelegateRequest(2, 89, VisitorRequest.Visit)]
        protected virtual void VisitSeparator(TdsSeparator node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSeparator(TdsSeparator node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSeparator(TdsSeparator node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSeparator(TdsSeparator node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// As with every ExitNode hook here, an override that calls base after its own work lets
        /// the category handler run last for this node type.
        /// </summary>
        [DelegateRequest(2, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSeparator(TdsSeparator node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessionCharset, number 90, shares the StatWithSet category with its session
        /// neighbours; since the first attribute argument is 2 throughout, the second one is what
        /// tells these blocks apart, so a copied block needs its own number rather than a
        /// neighbour's.
        /// </summary>
        [DelegateRequest(2, 90, VisitorRequest.Visit)]
        protected virtual void VisitSessionCharset(TdsSessionCharset node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionCharset(TdsSessionCharset node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionCharset(TdsSessionCharset node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionCharset(TdsSessionCharset node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionCharset(TdsSessionCharset node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessionRespbuflen, number 91, forwards like TdsSessionCharset. Example: if a subclass
        /// overrides only VisitSessionRespbuflen, visiting a TdsSessionRespbuflen runs that
        /// override, while visiting a TdsSessionCharset still reaches VisitStatWithSet.
        /// </summary>
        [DelegateRequest(2, 91, VisitorRequest.Visit)]
        protected virtual void VisitSessionRespbuflen(TdsSessionRespbuflen node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionRespbuflen(TdsSessionRespbuflen node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionRespbuflen(TdsSessionRespbuflen node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionRespbuflen(TdsSessionRespbuflen node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionRespbuflen(TdsSessionRespbuflen node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessions, number 92, also forwards to StatWithSet; the forward chosen here, not the
        /// node name, decides which category logic applies.
        /// </summary>
        [DelegateRequest(2, 92, VisitorRequest.Visit)]
        protected virtual void VisitSessions(TdsSessions node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 92, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessions(TdsSessions node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 92, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessions(TdsSessions node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 92, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessions(TdsSessions node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 92, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessions(TdsSessions node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessionSqlflag, number 93, follows the same StatWithSet forwarding on all five hooks.
        /// </summary>
        [DelegateRequest(2, 93, VisitorRequest.Visit)]
        protected virtual void VisitSessionSqlflag(TdsSessionSqlflag node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 93, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionSqlflag(TdsSessionSqlflag node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 93, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionSqlflag(TdsSessionSqlflag node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 93, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionSqlflag(TdsSessionSqlflag node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 93, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionSqlflag(TdsSessionSqlflag node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessionTransaction, number 94, ends the unbroken StatWithSet run that started at 89;
        /// the next number, 95, is routed differently.
        /// </summary>
        [DelegateRequest(2, 94, VisitorRequest.Visit)]
        protected virtual void VisitSessionTransaction(TdsSessionTransaction node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 94, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionTransaction(TdsSessionTransaction node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 94, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionTransaction(TdsSessionTransaction node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 94, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionTransaction(TdsSessionTransaction node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 94, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionTransaction(TdsSessionTransaction node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSessionTworespbufs, number 95, departs from its session neighbours and forwards to
        /// the StatWithOnOrOFF family, so an override of a StatWithSet handler never reaches it;
        /// only an override of a StatWithOnOrOFF handler or of these five methods does.
        /// </summary>
        [DelegateRequest(2, 95, VisitorRequest.Visit)]
        protected virtual void VisitSessionTworespbufs(TdsSessionTworespbufs node, TContext ctx) { VisitStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 95, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionTworespbufs(TdsSessionTworespbufs node, TContext ctx) { BeforeChildrenStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 95, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionTworespbufs(TdsSessionTworespbufs node, TContext ctx) { AfterChildrenStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 95, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionTworespbufs(TdsSessionTworespbufs node, TContext ctx) { EnterNodeStatWithOnOrOFF(node, ctx); }
        
        /// <summary>
        /// Overriding only this ExitNode hook leaves the other four TdsSessionTworespbufs hooks on
        /// the StatWithOnOrOFF defaults.
        /// </summary>
        [DelegateRequest(2, 95, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionTworespbufs(TdsSessionTworespbufs node, TContext ctx) { ExitNodeStatWithOnOrOFF(node, ctx); }
        
        /// <summary>
        /// TdsSetVariable, number 96, goes back to StatWithSet; with seven node types on all five
        /// hooks plus the two TdsRTitle hooks, StatWithSet receives 37 of the forwards in this
        /// file, more than any other category.
        /// </summary>
        [DelegateRequest(2, 96, VisitorRequest.Visit)]
        protected virtual void VisitSetVariable(TdsSetVariable node, TContext ctx) { VisitStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 96, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetVariable(TdsSetVariable node, TContext ctx) { BeforeChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 96, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetVariable(TdsSetVariable node, TContext ctx) { AfterChildrenStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 96, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetVariable(TdsSetVariable node, TContext ctx) { EnterNodeStatWithSet(node, ctx); }
        
        [DelegateRequest(2, 96, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetVariable(TdsSetVariable node, TContext ctx) { ExitNodeStatWithSet(node, ctx); }
        
        /// <summary>
        /// TdsSeverity, number 97, begins three consecutive node types, 97 to 99, that forward to
        /// the Compound family; overriding VisitCompound covers TdsSeverity, TdsSeverityParameter
        /// and TdsSeveritySequence together, as well as TdsSideTitlesParameters and TdsSkip further
        /// down.
        /// </summary>
        [DelegateRequest(2, 97, VisitorRequest.Visit)]
        protected virtual void VisitSeverity(TdsSeverity node, TContext ctx) { VisitCompound(node, ctx); }
        
        [DelegateRequest(2, 97, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSeverity(TdsSeverity node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 97, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSeverity(TdsSeverity node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 97, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSeverity(TdsSeverity node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        [DelegateRequest(2, 97, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSeverity(TdsSeverity node, TContext ctx) { ExitNodeCompound(node, ctx); }
        
        /// <summary>
        /// TdsSeverityParameter, number 98, uses the same Compound forwarding, so by default it is
        /// handled exactly like TdsSeverity.
        /// </summary>
        [DelegateRequest(2, 98, VisitorRequest.Visit)]
        protected virtual void VisitSeverityParameter(TdsSeverityParameter node, TContext ctx) { VisitCompound(node, ctx); }
        
        [DelegateRequest(2, 98, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSeverityParameter(TdsSeverityParameter node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 98, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSeverityParameter(TdsSeverityParameter node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 98, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSeverityParameter(TdsSeverityParameter node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        /// <summary>
        /// An override here that omits base removes the Compound exit step for TdsSeverityParameter
        /// while TdsSeverity and TdsSeveritySequence keep it.
        /// </summary>
        [DelegateRequest(2, 98, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSeverityParameter(TdsSeverityParameter node, TContext ctx) { ExitNodeCompound(node, ctx); }
        
        /// <summary>
        /// TdsSeveritySequence, number 99, is the last of the three Severity node types on the
        /// Compound family.
        /// </summary>
        [DelegateRequest(2, 99, VisitorRequest.Visit)]
        protected virtual void VisitSeveritySequence(TdsSeveritySequence node, TContext ctx) { VisitCompound(node, ctx); }
        
        [DelegateRequest(2, 99, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSeveritySequence(TdsSeveritySequence node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 99, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSeveritySequence(TdsSeveritySequence node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 99, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSeveritySequence(TdsSeveritySequence node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        [DelegateRequest(2, 99, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSeveritySequence(TdsSeveritySequence node, TContext ctx) { ExitNodeCompound(node, ctx); }
        
        /// <summary>
        /// TdsShow, number 100, starts four node types up to 103 that forward to StatWithPoint, the
        /// same category as TdsRun at 88; an override of a StatWithPoint handler therefore reaches
        /// these five node types together.
        /// </summary>
        [DelegateRequest(2, 100, VisitorRequest.Visit)]
        protected virtual void VisitShow(TdsShow node, TContext ctx) { VisitStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShow(TdsShow node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShow(TdsShow node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShow(TdsShow node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShow(TdsShow node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }
        
        /// <summary>
        /// TdsShowControls, number 101, forwards to StatWithPoint on every hook, like TdsShow.
        /// </summary>
        [DelegateRequest(2, 101, VisitorRequest.Visit)]
        protected virtual void VisitShowControls(TdsShowControls node, TContext ctx) { VisitStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowControls(TdsShowControls node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowControls(TdsShowControls node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowControls(TdsShowControls node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowControls(TdsShowControls node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }
        
        /// <summary>
        /// TdsShowErrorMap, number 102, follows the same StatWithPoint forwarding.
        /// </summary>
        [DelegateRequest(2, 102, VisitorRequest.Visit)]
        protected virtual void VisitShowErrorMap(TdsShowErrorMap node, TContext ctx) { VisitStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowErrorMap(TdsShowErrorMap node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowErrorMap(TdsShowErrorMap node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowErrorMap(TdsShowErrorMap node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowErrorMap(TdsShowErrorMap node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }
        
        /// <summary>
        /// TdsShowVersions, number 103, is the last of the StatWithPoint node types in this file.
        /// </summary>
        [DelegateRequest(2, 103, VisitorRequest.Visit)]
        protected virtual void VisitShowVersions(TdsShowVersions node, TContext ctx) { VisitStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShowVersions(TdsShowVersions node, TContext ctx) { BeforeChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShowVersions(TdsShowVersions node, TContext ctx) { AfterChildrenStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShowVersions(TdsShowVersions node, TContext ctx) { EnterNodeStatWithPoint(node, ctx); }
        
        [DelegateRequest(2, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShowVersions(TdsShowVersions node, TContext ctx) { ExitNodeStatWithPoint(node, ctx); }
        
        /// <summary>
        /// TdsSideTitles, number 104, uses StatWithOnOrOFF like TdsSessionTworespbufs; these two
        /// are the only node types here routed there, so an override of VisitStatWithOnOrOFF
        /// reaches exactly these two through this file's methods.
        /// </summary>
        [DelegateRequest(2, 104, VisitorRequest.Visit)]
        protected virtual void VisitSideTitles(TdsSideTitles node, TContext ctx) { VisitStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSideTitles(TdsSideTitles node, TContext ctx) { BeforeChildrenStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSideTitles(TdsSideTitles node, TContext ctx) { AfterChildrenStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSideTitles(TdsSideTitles node, TContext ctx) { EnterNodeStatWithOnOrOFF(node, ctx); }
        
        [DelegateRequest(2, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSideTitles(TdsSideTitles node, TContext ctx) { ExitNodeStatWithOnOrOFF(node, ctx); }
        
        /// <summary>
        /// TdsSideTitlesParameters, number 105, forwards to Compound rather than to StatWithOnOrOFF
        /// like TdsSideTitles, so the parameters node and the statement node above it fall under
        /// different category logic by default.
        /// </summary>
        [DelegateRequest(2, 105, VisitorRequest.Visit)]
        protected virtual void VisitSideTitlesParameters(TdsSideTitlesParameters node, TContext ctx) { VisitCompound(node, ctx); }
        
        [DelegateRequest(2, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSideTitlesParameters(TdsSideTitlesParameters node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSideTitlesParameters(TdsSideTitlesParameters node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        
        [DelegateRequest(2, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSideTitlesParameters(TdsSideTitlesParameters node, TContext ctx) { EnterNodeCompound(node, ctx); }
        
        [DelegateRequest(2, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSideTitlesParameters(TdsSideTitlesParameters node, TContext ctx) { ExitNodeCompound(node, ctx); }
        
        /// <summary>
        /// TdsSkip, number 106, the highest number in this file, has Visit, BeforeChildren and
        /// AfterChildren hooks here, each forwarding to the Compound family.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.Visit)]
        protected virtual void VisitSkip(TdsSkip node, TContext ctx) { VisitCompound(node, ctx); }
        
        [DelegateRequest(2, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkip(TdsSkip node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        
        /// <summary>
        /// The node and ctx go to AfterChildrenCompound unchanged, so a subclass that overrides
        /// Compound handling sees TdsSkip nodes there unless this method is overridden first.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkip(TdsSkip node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    }
}
