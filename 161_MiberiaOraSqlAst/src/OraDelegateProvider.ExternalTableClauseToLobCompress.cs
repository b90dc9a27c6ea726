/*
 * Routes visitor callbacks for one block of Oracle SQL syntax tree node types (external table,
 * Hadoop trailer, hexadecimal string, job, logfile, format, version, worker id, XML tag and LOB
 * option nodes) to shared handlers for broader node categories. Each node type gets protected
 * virtual hooks, one per visitor request kind. Each hook is tagged with a DelegateRequest
 * attribute that carries a number shared by that type's hooks, plus the request kind. Every hook
 * body only passes the same node and context to the category hook of the same kind: Compound for
 * most types, Expr for OraHexadecimalString, and LobParametersItem for four LOB option types.
 * Nothing is stored here and ctx passes through unchanged, so any per-traversal state lives in
 * TContext or in the category hooks.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    [DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
        
    {
        
        /// <summary>
        /// The three hooks below for OraExternalDataProps all carry 245, the number that ties them
        /// to that node type; the request kind in the attribute selects which callback each one
        /// serves.
        /// </summary>
        [DelegateRequest(245,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalDataProps(OraExternalDataProps node, TContext ctx)
        {
            // Because this only forwards, a subclass that overrides AfterChildrenCompound also
            // handles OraExternalDataProps here, unless it overrides this hook as well and does
            // not call base.
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Same number 245 as the hook above, only with a different request kind; the number is
        /// shared by one node type's hooks and differs between types.
        /// </summary>
        [DelegateRequest(245,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalDataProps(OraExternalDataProps node, TContext ctx)
        {
            // Only node and ctx reach EnterNodeCompound; nothing specific to OraExternalDataProps
            // happens on entry.
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Exit goes to the same Compound category as entry, so a subclass that pairs
        /// EnterNodeCompound with ExitNodeCompound sees this type on both sides.
        /// </summary>
        [DelegateRequest(245,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalDataProps(OraExternalDataProps node, TContext ctx)
        {
            // The node is passed as is, so ExitNodeCompound gets the OraExternalDataProps instance
            // typed as whatever its parameter accepts.
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraExternalTableClause uses number 246 and has all five request kinds: Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode.
        /// </summary>
        [DelegateRequest(246,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExternalTableClause(OraExternalTableClause node, TContext ctx)
        {
            // To change only external table clauses, override this method; calling base keeps the
            // Compound handling, and leaving it out drops that handling for this type alone.
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren and AfterChildren are separate hooks from EnterNode and ExitNode, and
        /// each pair forwards to its own Compound counterpart.
        /// </summary>
        [DelegateRequest(246,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalTableClause(OraExternalTableClause node, TContext ctx)
        {
            // The call compiles only because OraExternalTableClause converts to the parameter type
            // of BeforeChildrenCompound.
            this.BeforeChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// Number 246 again; every hook for a type keeps its number while the request kind changes.
        /// </summary>
        [DelegateRequest(246,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalTableClause(OraExternalTableClause node, TContext ctx)
        {
            // No result is returned, so any outcome of AfterChildrenCompound can reach the caller
            // only through ctx or the node.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(246,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalTableClause(OraExternalTableClause node, TContext ctx)
        {
            // Forwarding keeps entry handling uniform: overriding EnterNodeCompound once covers
            // this type and every other Compound-routed type in this file.
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(246,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalTableClause(OraExternalTableClause node, TContext ctx)
        {
            // ExitNodeCompound is the last Compound hook this type reaches here; no type-specific
            // cleanup is done.
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraHadoopTrailersClause is number 247 and is routed to Compound like most types in this
        /// block.
        /// </summary>
        [DelegateRequest(247,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitHadoopTrailersClause(OraHadoopTrailersClause node, TContext ctx)
        {
            // For example, a subclass that overrides only VisitCompound receives
            // OraHadoopTrailersClause nodes through this method with node and ctx unchanged.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(247,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHadoopTrailersClause(OraHadoopTrailersClause node, TContext ctx)
        {
            // Same forwarding as the other BeforeChildren hooks; the TContext value is handed on,
            // not copied or replaced here.
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(247,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHadoopTrailersClause(OraHadoopTrailersClause node, TContext ctx)
        {
            // A subclass can replace this hook on its own without affecting AfterChildrenCompound
            // for other node types.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(247,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHadoopTrailersClause(OraHadoopTrailersClause node, TContext ctx)
        {
            // Entry for Hadoop trailer nodes is the generic compound entry.
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(247,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHadoopTrailersClause(OraHadoopTrailersClause node, TContext ctx)
        {
            // Exit is likewise generic; overriding ExitNodeCompound changes it for this type and
            // for every other Compound-routed type here.
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Number 248 is the only type in this block handled as an expression: all five hooks of
        /// OraHexadecimalString go to the Expr category, not to Compound.
        /// </summary>
        [DelegateRequest(248,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitHexadecimalString(OraHexadecimalString node, TContext ctx)
        {
            // Overriding VisitExpr in a subclass therefore changes how OraHexadecimalString nodes
            // are visited, while overriding VisitCompound has no effect on them.
            this.VisitExpr(node, ctx);
        }
        
        [DelegateRequest(248,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHexadecimalString(OraHexadecimalString node, TContext ctx)
        {
            // Forwards to BeforeChildrenExpr, the expression counterpart of BeforeChildrenCompound
            // used by the other types.
            this.BeforeChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(248,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHexadecimalString(OraHexadecimalString node, TContext ctx)
        {
            // AfterChildrenExpr receives the hex string node unchanged, along with the same ctx.
            this.AfterChildrenExpr(node, ctx);
        }
        
        [DelegateRequest(248,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHexadecimalString(OraHexadecimalString node, TContext ctx)
        {
            // Entry goes through EnterNodeExpr, so code that counts or tracks expressions on entry
            // includes OraHexadecimalString.
            this.EnterNodeExpr(node, ctx);
        }
        
        [DelegateRequest(248,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHexadecimalString(OraHexadecimalString node, TContext ctx)
        {
            // Exit through ExitNodeExpr keeps entry and exit in the same category for this type.
            this.ExitNodeExpr(node, ctx);
        }
        
        /// <summary>
        /// OraJobClause is number 249 and goes back to the Compound category.
        /// </summary>
        [DelegateRequest(249,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitJobClause(OraJobClause node, TContext ctx)
        {
            // Visiting a job clause does nothing beyond VisitCompound unless a subclass overrides
            // this hook.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(249,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJobClause(OraJobClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(249,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJobClause(OraJobClause node, TContext ctx)
        {
            // Same pattern as the earlier types: the request kind in the name matches the Compound
            // method called.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(249,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJobClause(OraJobClause node, TContext ctx)
        {
            // Entry is generic compound entry, so no job-clause check happens here.
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(249,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJobClause(OraJobClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraLogfileNologfileClause is number 250 and routes to Compound, so one Compound override
        /// covers this clause as well.
        /// </summary>
        [DelegateRequest(250,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLogfileNologfileClause(OraLogfileNologfileClause node, TContext ctx)
        {
            // Node and ctx are passed straight through; this hook adds no behavior of its own.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(250,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLogfileNologfileClause(OraLogfileNologfileClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(250,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLogfileNologfileClause(OraLogfileNologfileClause node, TContext ctx)
        {
            // AfterChildren forwards without looking at the node's children; any child-dependent
            // logic belongs in an override.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(250,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLogfileNologfileClause(OraLogfileNologfileClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(250,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLogfileNologfileClause(OraLogfileNologfileClause node, TContext ctx)
        {
            // Exit mirrors entry and goes to ExitNodeCompound.
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraOpaqueFormatSpec is number 251 and all five of its hooks route to Compound.
        /// </summary>
        [DelegateRequest(251,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOpaqueFormatSpec(OraOpaqueFormatSpec node, TContext ctx)
        {
            // A subclass that only needs to react to this type overrides this one method and can
            // leave the Compound handlers untouched.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(251,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOpaqueFormatSpec(OraOpaqueFormatSpec node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(251,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOpaqueFormatSpec(OraOpaqueFormatSpec node, TContext ctx)
        {
            // Same forwarding shape as the other AfterChildren hooks in this block.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(251,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOpaqueFormatSpec(OraOpaqueFormatSpec node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(251,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOpaqueFormatSpec(OraOpaqueFormatSpec node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraRecordFormatInfo is number 252; its hooks differ from the neighboring types only in
        /// name, node type and number.
        /// </summary>
        [DelegateRequest(252,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRecordFormatInfo(OraRecordFormatInfo node, TContext ctx)
        {
            // Visiting record format info is compound visiting unless a subclass overrides this
            // hook.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(252,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecordFormatInfo(OraRecordFormatInfo node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(252,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecordFormatInfo(OraRecordFormatInfo node, TContext ctx)
        {
            // After the children have been handled, control passes to AfterChildrenCompound with
            // the same node.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(252,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecordFormatInfo(OraRecordFormatInfo node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(252,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecordFormatInfo(OraRecordFormatInfo node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraTerminatedBy is number 253 and is treated as a compound node rather than an
        /// expression.
        /// </summary>
        [DelegateRequest(253,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTerminatedBy(OraTerminatedBy node, TContext ctx)
        {
            // For example, a subclass overriding VisitExpr does not see OraTerminatedBy here; one
            // overriding VisitCompound does.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(253,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTerminatedBy(OraTerminatedBy node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(253,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTerminatedBy(OraTerminatedBy node, TContext ctx)
        {
            // Forwarding only; override this hook to act on a terminator clause after its
            // children.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(253,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTerminatedBy(OraTerminatedBy node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(253,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTerminatedBy(OraTerminatedBy node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraVersionClause (254) and OraVersionString (255) are separate node types with separate
        /// numbers, and both route to Compound.
        /// </summary>
        [DelegateRequest(254,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitVersionClause(OraVersionClause node, TContext ctx)
        {
            // Overriding this hook affects version clauses only and leaves version strings on the
            // plain Compound path.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(254,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVersionClause(OraVersionClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(254,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVersionClause(OraVersionClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(254,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVersionClause(OraVersionClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(254,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVersionClause(OraVersionClause node, TContext ctx)
        {
            // Exit of a version clause ends in ExitNodeCompound like the other Compound types.
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraVersionString gets its own hooks under number 255 even though its handling matches
        /// that of OraVersionClause.
        /// </summary>
        [DelegateRequest(255,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitVersionString(OraVersionString node, TContext ctx)
        {
            // OraVersionString goes to VisitCompound, not VisitExpr, unlike OraHexadecimalString.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(255,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVersionString(OraVersionString node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(255,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVersionString(OraVersionString node, TContext ctx)
        {
            // As with the other types, AfterChildren is a single call with node and ctx unchanged.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(255,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVersionString(OraVersionString node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(255,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVersionString(OraVersionString node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraWorkeridClause is number 256 and routes to Compound.
        /// </summary>
        [DelegateRequest(256,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWorkeridClause(OraWorkeridClause node, TContext ctx)
        {
            // Visiting a worker id clause adds nothing beyond compound visiting here.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(256,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkeridClause(OraWorkeridClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(256,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkeridClause(OraWorkeridClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(256,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkeridClause(OraWorkeridClause node, TContext ctx)
        {
            // Entry is forwarded to EnterNodeCompound, the same target used by every
            // Compound-routed type in this file.
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(256,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkeridClause(OraWorkeridClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraXmlTag is number 257 and is handled as a compound node.
        /// </summary>
        [DelegateRequest(257,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlTag(OraXmlTag node, TContext ctx)
        {
            // A subclass that needs the XML tag contents must override this hook or VisitCompound;
            // this method does not read the node.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(257,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlTag(OraXmlTag node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(257,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlTag(OraXmlTag node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(257,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlTag(OraXmlTag node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(257,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlTag(OraXmlTag node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Number 258 starts the LOB option types; OraCacheNoCacheCacheReads routes to
        /// LobParametersItem, not to Compound.
        /// </summary>
        [DelegateRequest(258,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCacheNoCacheCacheReads(OraCacheNoCacheCacheReads node, TContext ctx)
        {
            // For example, a subclass overriding VisitLobParametersItem receives
            // OraCacheNoCacheCacheReads nodes through this method, while OraCacheReads (259) goes
            // to VisitCompound instead.
            this.VisitLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(258,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCacheNoCacheCacheReads(OraCacheNoCacheCacheReads node, TContext ctx)
        {
            // The LobParametersItem hooks follow the same five request kinds as the Compound and
            // Expr ones.
            this.BeforeChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(258,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCacheNoCacheCacheReads(OraCacheNoCacheCacheReads node, TContext ctx)
        {
            this.AfterChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(258,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCacheNoCacheCacheReads(OraCacheNoCacheCacheReads node, TContext ctx)
        {
            // Entry goes to EnterNodeLobParametersItem, so code that tracks LOB option entries
            // covers this type.
            this.EnterNodeLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(258,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCacheNoCacheCacheReads(OraCacheNoCacheCacheReads node, TContext ctx)
        {
            this.ExitNodeLobParametersItem(node, ctx);
        }
        
        /// <summary>
        /// OraCacheReads uses number 259 and the Compound category, unlike the similarly named type
        /// at 258.
        /// </summary>
        [DelegateRequest(259,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCacheReads(OraCacheReads node, TContext ctx)
        {
            // Code that treats both cache-reads types the same must handle both VisitCompound and
            // VisitLobParametersItem.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(259,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCacheReads(OraCacheReads node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(259,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCacheReads(OraCacheReads node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(259,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCacheReads(OraCacheReads node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(259,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCacheReads(OraCacheReads node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// OraEnableDisableStorageInRow is number 260 and another LOB option type routed to
        /// LobParametersItem.
        /// </summary>
        [DelegateRequest(260,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEnableDisableStorageInRow(OraEnableDisableStorageInRow node, TContext ctx)
        {
            // Overriding VisitLobParametersItem changes this type together with 258, 261 and 262.
            this.VisitLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(260,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnableDisableStorageInRow(OraEnableDisableStorageInRow node, TContext ctx)
        {
            this.BeforeChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(260,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnableDisableStorageInRow(OraEnableDisableStorageInRow node, TContext ctx)
        {
            // After-children handling goes to the LOB category with the same node and ctx.
            this.AfterChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(260,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnableDisableStorageInRow(OraEnableDisableStorageInRow node, TContext ctx)
        {
            this.EnterNodeLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(260,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnableDisableStorageInRow(OraEnableDisableStorageInRow node, TContext ctx)
        {
            this.ExitNodeLobParametersItem(node, ctx);
        }
        
        /// <summary>
        /// OraEncryptDecrypt is number 261 and also routes to LobParametersItem.
        /// </summary>
        [DelegateRequest(261,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEncryptDecrypt(OraEncryptDecrypt node, TContext ctx)
        {
            // No encryption-specific logic runs here; only the shared LOB parameter visit is
            // called.
            this.VisitLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(261,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncryptDecrypt(OraEncryptDecrypt node, TContext ctx)
        {
            this.BeforeChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(261,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncryptDecrypt(OraEncryptDecrypt node, TContext ctx)
        {
            this.AfterChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(261,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncryptDecrypt(OraEncryptDecrypt node, TContext ctx)
        {
            this.EnterNodeLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(261,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncryptDecrypt(OraEncryptDecrypt node, TContext ctx)
        {
            // Exit for this type ends in ExitNodeLobParametersItem, matching its entry category.
            this.ExitNodeLobParametersItem(node, ctx);
        }
        
        /// <summary>
        /// OraLobChunkPctversionFreepools is number 262, the last LOB option type in this block
        /// routed to LobParametersItem.
        /// </summary>
        [DelegateRequest(262,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLobChunkPctversionFreepools(OraLobChunkPctversionFreepools node, TContext ctx)
        {
            // A subclass can handle this type alone by overriding this hook, or all four LOB
            // option types at once through VisitLobParametersItem.
            this.VisitLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(262,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobChunkPctversionFreepools(OraLobChunkPctversionFreepools node, TContext ctx)
        {
            this.BeforeChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(262,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobChunkPctversionFreepools(OraLobChunkPctversionFreepools node, TContext ctx)
        {
            this.AfterChildrenLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(262,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobChunkPctversionFreepools(OraLobChunkPctversionFreepools node, TContext ctx)
        {
            // Entry forwards to the LOB category, like the other three LOB option types.
            this.EnterNodeLobParametersItem(node, ctx);
        }
        
        [DelegateRequest(262,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobChunkPctversionFreepools(OraLobChunkPctversionFreepools node, TContext ctx)
        {
            this.ExitNodeLobParametersItem(node, ctx);
        }
        
        /// <summary>
        /// OraLobCompress (263) routes to Compound even though it comes right after the LOB option
        /// types at 258 and 260 to 262.
        /// </summary>
        [DelegateRequest(263,Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLobCompress(OraLobCompress node, TContext ctx)
        {
            // For example, a subclass overriding only VisitLobParametersItem does not receive
            // OraLobCompress nodes; they arrive through VisitCompound.
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(263,Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLobCompress(OraLobCompress node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(263,Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLobCompress(OraLobCompress node, TContext ctx)
        {
            // After-children handling for LOB compress nodes is the generic compound handling.
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(263,Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLobCompress(OraLobCompress node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(263,Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLobCompress(OraLobCompress node, TContext ctx)
        {
            // Exit ends in ExitNodeCompound, the same category as this type's entry.
            this.ExitNodeCompound(node, ctx);
        }
    }
}
