/*
 * Provides the Db2 dialect's overridable per-node hooks for one span of syntax tree node kinds,
 * from sequence generator elements to check constraint definitions, as one part of the partial
 * delegate provider class. Each node kind gets a group of protected virtual methods, one per
 * visitor request such as Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each method
 * carries a DelegateRequest attribute that pairs a kind number with that request. Every body does
 * one thing: it passes the same node and the generic context object to the matching hook of a more
 * general node kind, most often the compound hooks. A subclass overrides a single hook to change
 * the handling of one node kind for one request, and the context travels through each forward
 * unchanged.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    [DelegateProviderRoot]
    public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

        #region Ast/SequenceGeneratorElement

        /// <summary>
        /// Every hook here forwards by default to the hook of the node's more general ANSI SQL
        /// kind, so an override only changes behavior for this node kind. Call the base forward
        /// inside an override to keep the general handling as well. The [DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] attribute
        /// marks each hook as one the delegate provider picks up, so the signature must stay as
        /// written.
        /// </summary>
        [DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceGeneratorElement(Db2SequenceGeneratorElement node, TContext ctx)
        {
            // Hands the sequence generator element to the compound after-children hook, so by
            // default this kind gets only the handling that compounds in general get.
            AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Entry hook for sequence generator elements. It carries the same kind number, 134, as the
        /// other hooks in this region, and only the request value tells them apart.
        /// </summary>
        [DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceGeneratorElement(Db2SequenceGeneratorElement node, TContext ctx)
        {
            // Routes the node to the compound entry hook. Whatever that hook does for compounds
            // also happens for this node kind until a subclass overrides this method.
            EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit hook for the same kind number. Only the request argument in the attribute differs
        /// from the two hooks above it.
        /// </summary>
        [DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceGeneratorElement(Db2SequenceGeneratorElement node, TContext ctx)
        {
            // Hands the node and context to the compound exit hook unchanged. This method adds no
            // work before or after that call.
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/SequenceKeySpec

        /// <summary>
        /// Visit hook for sequence key specs, tagged with kind number 135. All five hooks in this
        /// region share that number and differ only in the request they answer.
        /// </summary>
        [DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSequenceKeySpec(Db2SequenceKeySpec node, TContext ctx)
        {
            // Passes the node on as a compound. The context is not read or replaced here, so the
            // compound visit hook receives exactly what the caller supplied.
            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Before-children hook for sequence key specs. Like every hook in this file, it takes the
        /// Db2 node plus the context of type TContext.
        /// </summary>
        [DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceKeySpec(Db2SequenceKeySpec node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// After-children hook for sequence key specs. It forwards to the matching compound
        /// request, not to a different request kind.
        /// </summary>
        [DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceKeySpec(Db2SequenceKeySpec node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Entry hook for kind number 135. Overriding it changes entry handling for sequence key
        /// specs alone, because the other node kinds have their own entry hooks.
        /// </summary>
        [DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceKeySpec(Db2SequenceKeySpec node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        /// <summary>
        /// Exit hook for sequence key specs. It forwards to the compound exit hook, mirroring the
        /// entry hook above.
        /// </summary>
        [DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceKeySpec(Db2SequenceKeySpec node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/SequenceKeySpecElement

        /// <summary>
        /// Hooks for sequence key spec elements use kind number 136 and follow the same
        /// five-request pattern as the region before.
        /// </summary>
        [DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSequenceKeySpecElement(Db2SequenceKeySpecElement node, TContext ctx)
        {
            // Forwards the element to the compound visit hook. No Db2-specific work is done for
            // this kind by default.
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequenceKeySpecElement(Db2SequenceKeySpecElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequenceKeySpecElement(Db2SequenceKeySpecElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequenceKeySpecElement(Db2SequenceKeySpecElement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequenceKeySpecElement(Db2SequenceKeySpecElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/StartingClause

        /// <summary>
        /// Starting clauses use kind number 137. Their hooks forward to the compound hooks rather
        /// than to any clause-specific general hook.
        /// </summary>
        [DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStartingClause(Db2StartingClause node, TContext ctx)
        {
            // The starting clause is passed on to the compound visit hook with the same context.
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartingClause(Db2StartingClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartingClause(Db2StartingClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartingClause(Db2StartingClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartingClause(Db2StartingClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/StartingEndingClauseElement

        /// <summary>
        /// Hooks for starting/ending clause elements carry kind number 138, one above the starting
        /// clause region.
        /// </summary>
        [DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStartingEndingClauseElement(Db2StartingEndingClauseElement node, TContext ctx)
        {
            // Forwards to the compound visit hook, so by default these elements are handled like
            // any other compound.
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartingEndingClauseElement(Db2StartingEndingClauseElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartingEndingClauseElement(Db2StartingEndingClauseElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartingEndingClauseElement(Db2StartingEndingClauseElement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartingEndingClauseElement(Db2StartingEndingClauseElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/StartingEndingOptions

        /// <summary>
        /// Starting/ending option nodes use kind number 139 for all five of their hooks.
        /// </summary>
        [DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStartingEndingOptions(Db2StartingEndingOptions node, TContext ctx)
        {
            // Sends the options node to the compound visit hook with the unchanged context.
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartingEndingOptions(Db2StartingEndingOptions node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartingEndingOptions(Db2StartingEndingOptions node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartingEndingOptions(Db2StartingEndingOptions node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartingEndingOptions(Db2StartingEndingOptions node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/TablespaceClause

        /// <summary>
        /// Tablespace clauses use kind number 140. Unlike most regions here, their forwards name
        /// the ANSI compound type explicitly.
        /// </summary>
        [DelegateRequest(1, 140, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTablespaceClause(Db2TablespaceClause node, TContext ctx)
        {
            // The explicit cast to the ANSI compound type fixes, at compile time, that the
            // VisitCompound overload taking SqlCompound is the one bound, whatever other overloads
            // the Db2 tablespace clause type could also match.
            VisitCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }


        [DelegateRequest(1, 140, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablespaceClause(Db2TablespaceClause node, TContext ctx)
        {
            // Same cast as in the visit hook, binding the SqlCompound overload of the
            // before-children compound hook.
            BeforeChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }


        [DelegateRequest(1, 140, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablespaceClause(Db2TablespaceClause node, TContext ctx)
        {
            // The cast again selects the SqlCompound overload, here for the after-children
            // request.
            AfterChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }


        [DelegateRequest(1, 140, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablespaceClause(Db2TablespaceClause node, TContext ctx)
        {
            // Entry handling for tablespace clauses goes through the SqlCompound overload, chosen
            // by the cast.
            EnterNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }


        [DelegateRequest(1, 140, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablespaceClause(Db2TablespaceClause node, TContext ctx)
        {
            // Exit handling uses the same cast, so all five tablespace clause hooks reach the same
            // compound overloads consistently.
            ExitNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }


        #endregion

        #region Ast/TablespaceDatabaseOption

        /// <summary>
        /// Tablespace database options use kind number 141 and forward to the compound hooks
        /// without a cast.
        /// </summary>
        [DelegateRequest(1, 141, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTablespaceDatabaseOption(Db2TablespaceDatabaseOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 141, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablespaceDatabaseOption(Db2TablespaceDatabaseOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 141, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablespaceDatabaseOption(Db2TablespaceDatabaseOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 141, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablespaceDatabaseOption(Db2TablespaceDatabaseOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 141, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablespaceDatabaseOption(Db2TablespaceDatabaseOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/TablespaceDefinition

        /// <summary>
        /// Tablespace definitions use kind number 142. Each hook passes the node to the compound
        /// hook of the same request.
        /// </summary>
        [DelegateRequest(1, 142, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTablespaceDefinition(Db2TablespaceDefinition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 142, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTablespaceDefinition(Db2TablespaceDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 142, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTablespaceDefinition(Db2TablespaceDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 142, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTablespaceDefinition(Db2TablespaceDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 142, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTablespaceDefinition(Db2TablespaceDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/ValueCompression

        /// <summary>
        /// Value compression nodes use kind number 143 and follow the plain compound forwarding
        /// pattern.
        /// </summary>
        [DelegateRequest(1, 143, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitValueCompression(Db2ValueCompression node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 143, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValueCompression(Db2ValueCompression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 143, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValueCompression(Db2ValueCompression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 143, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValueCompression(Db2ValueCompression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 143, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValueCompression(Db2ValueCompression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/Values

        /// <summary>
        /// Values nodes use kind number 144. Unlike their neighbours, their hooks forward to the
        /// ending clause hooks instead of the compound ones.
        /// </summary>
        [DelegateRequest(1, 144, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitValues(Db2Values node, TContext ctx)
        {
            // By default a Values node is visited as an ending clause, so whatever the ending
            // clause visit hook does also happens here. Overriding that hook therefore affects
            // Values nodes too unless this method is overridden as well.
            VisitEndingClause(node, ctx);
        }


        /// <summary>
        /// Before-children handling for Values is likewise delegated to the ending clause hook.
        /// </summary>
        [DelegateRequest(1, 144, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValues(Db2Values node, TContext ctx)
        {
            // Forwards to the ending clause before-children hook, keeping Values consistent with
            // the visit hook above.
            BeforeChildrenEndingClause(node, ctx);
        }


        [DelegateRequest(1, 144, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValues(Db2Values node, TContext ctx)
        {
            // After-children for Values goes to the ending clause hook, not the compound hook.
            AfterChildrenEndingClause(node, ctx);
        }


        [DelegateRequest(1, 144, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValues(Db2Values node, TContext ctx)
        {
            // Entry for Values is routed to the ending clause entry hook.
            EnterNodeEndingClause(node, ctx);
        }


        [DelegateRequest(1, 144, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValues(Db2Values node, TContext ctx)
        {
            // Exit for Values is routed to the ending clause exit hook, completing the same
            // forwarding target for all five requests.
            ExitNodeEndingClause(node, ctx);
        }


        #endregion

        #region Ast/VolatileOption

        /// <summary>
        /// Volatile options use kind number 145 and forward to the compound hooks.
        /// </summary>
        [DelegateRequest(1, 145, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitVolatileOption(Db2VolatileOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 145, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVolatileOption(Db2VolatileOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 145, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVolatileOption(Db2VolatileOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 145, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVolatileOption(Db2VolatileOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 145, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVolatileOption(Db2VolatileOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/WithRestrictOnDrop

        /// <summary>
        /// Restrict-on-drop nodes use kind number 146. Each of their hooks forwards to the matching
        /// compound hook.
        /// </summary>
        [DelegateRequest(1, 146, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWithRestrictOnDrop(Db2WithRestrictOnDrop node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 146, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithRestrictOnDrop(Db2WithRestrictOnDrop node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 146, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithRestrictOnDrop(Db2WithRestrictOnDrop node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 146, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithRestrictOnDrop(Db2WithRestrictOnDrop node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 146, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithRestrictOnDrop(Db2WithRestrictOnDrop node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/AsResultTable

        /// <summary>
        /// As-result-table nodes use kind number 147. Their hooks forward to the subquery table
        /// definition hooks.
        /// </summary>
        [DelegateRequest(1, 147, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAsResultTable(Db2AsResultTable node, TContext ctx)
        {
            // By default an as-result-table node is visited exactly as a subquery table
            // definition, with the same node and context.
            VisitSubqueryTableDefinition(node, ctx);
        }


        [DelegateRequest(1, 147, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsResultTable(Db2AsResultTable node, TContext ctx)
        {
            // Before-children handling is delegated to the subquery table definition hook.
            BeforeChildrenSubqueryTableDefinition(node, ctx);
        }


        [DelegateRequest(1, 147, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsResultTable(Db2AsResultTable node, TContext ctx)
        {
            // After-children handling is delegated to the subquery table definition hook.
            AfterChildrenSubqueryTableDefinition(node, ctx);
        }


        [DelegateRequest(1, 147, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsResultTable(Db2AsResultTable node, TContext ctx)
        {
            // Entry is routed to the subquery table definition entry hook.
            EnterNodeSubqueryTableDefinition(node, ctx);
        }


        [DelegateRequest(1, 147, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsResultTable(Db2AsResultTable node, TContext ctx)
        {
            // Exit is routed to the subquery table definition exit hook, so all five requests
            // share one general target.
            ExitNodeSubqueryTableDefinition(node, ctx);
        }


        #endregion

        #region Ast/BusinessTimeWithoutOverlaps

        /// <summary>
        /// Business-time without-overlaps nodes use kind number 148 and forward to the ANSI
        /// without-overlap specification hooks.
        /// </summary>
        [DelegateRequest(1, 148, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBusinessTimeWithoutOverlaps(Db2BusinessTimeWithoutOverlaps node, TContext ctx)
        {
            // Casting to the ANSI without-overlap specification type binds the overload that takes
            // that type, so this node is handled as the general specification unless the hook is
            // overridden.
            VisitWithoutOverlapSpecification((Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification)node, ctx);
        }


        [DelegateRequest(1, 148, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBusinessTimeWithoutOverlaps(Db2BusinessTimeWithoutOverlaps node, TContext ctx)
        {
            // The same cast picks the before-children overload that takes the ANSI specification
            // type.
            BeforeChildrenWithoutOverlapSpecification((Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification)node, ctx);
        }


        [DelegateRequest(1, 148, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBusinessTimeWithoutOverlaps(Db2BusinessTimeWithoutOverlaps node, TContext ctx)
        {
            // The cast selects the ANSI specification overload for the after-children request.
            AfterChildrenWithoutOverlapSpecification((Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification)node, ctx);
        }


        [DelegateRequest(1, 148, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBusinessTimeWithoutOverlaps(Db2BusinessTimeWithoutOverlaps node, TContext ctx)
        {
            // Entry goes to the without-overlap specification entry hook through the cast.
            EnterNodeWithoutOverlapSpecification((Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification)node, ctx);
        }


        [DelegateRequest(1, 148, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBusinessTimeWithoutOverlaps(Db2BusinessTimeWithoutOverlaps node, TContext ctx)
        {
            // Exit uses the same cast and target as the other four hooks in this region.
            ExitNodeWithoutOverlapSpecification((Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification)node, ctx);
        }


        #endregion

        #region Ast/CcsiClause

        /// <summary>
        /// CCSI clause nodes use kind number 149 and forward to the compound hooks without a cast.
        /// </summary>
        [DelegateRequest(1, 149, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCcsiClause(Db2CcsiClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 149, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCcsiClause(Db2CcsiClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 149, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCcsiClause(Db2CcsiClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 149, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCcsiClause(Db2CcsiClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 149, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCcsiClause(Db2CcsiClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        #endregion

        #region Ast/CheckConstraintDefinition

        /// <summary>
        /// Check constraint definitions use kind number 150. Their hooks share their names with the
        /// general check constraint hooks and differ only in parameter type.
        /// </summary>
        [DelegateRequest(1, 150, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCheckConstraintDefinition(Db2CheckConstraintDefinition node, TContext ctx)
        {
            // The cast to the ANSI check constraint type is required. Both overloads have this
            // method's name, and without the cast overload resolution would pick the more specific
            // Db2 overload, which is this method itself. The call would then recurse until the
            // stack overflows.
            VisitCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        }


        /// <summary>
        /// Before-children for check constraints uses the same name for both overloads, so the cast
        /// is the only thing selecting the ANSI one.
        /// </summary>
        [DelegateRequest(1, 150, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckConstraintDefinition(Db2CheckConstraintDefinition node, TContext ctx)
        {
            // Without this cast the call would bind back to this method and recurse endlessly.
            BeforeChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        }


        /// <summary>
        /// After-children hook for Db2 check constraints, with kind number 150 like the two hooks
        /// above.
        /// </summary>
        [DelegateRequest(1, 150, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckConstraintDefinition(Db2CheckConstraintDefinition node, TContext ctx)
        {
            // The cast to the ANSI type routes the call to the general overload rather than back
            // into this method.
            AfterChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        }


        #endregion


    }
}
