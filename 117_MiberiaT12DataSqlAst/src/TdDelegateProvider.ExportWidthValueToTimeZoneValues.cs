/*
 * Routes visitor callbacks for five kinds of T12Data syntax nodes to the handlers of the broader
 * node category each one belongs to. Every method has a DelegateRequest attribute that pairs a
 * numeric key with a visitor phase. Each method body only forwards the node and context to the
 * same-phase handler for Compound, Option or DataDefinitionLanguage. The methods keep no state of
 * their own, so whatever the context carries passes through unchanged. Because each method is
 * virtual, a derived provider can override one phase for one node type, and every other phase and
 * type keeps its category behaviour.
 */
#pragma warning disable
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Key 968 is shared by the three ExportWidthValue handlers below, which differ only in
        /// their phase. At the AfterChildren step an export-width node is handled exactly like any
        /// compound node.
        /// </summary>
        [DelegateRequest(968, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportWidthValue(TdExportWidthValue node, [NotNull] TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// On entry an export-width node also takes the compound path. An override here replaces
        /// only this phase for this node type and leaves the other 968 handlers alone.
        /// </summary>
        [DelegateRequest(968, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportWidthValue(TdExportWidthValue node, [NotNull] TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(968, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportWidthValue(TdExportWidthValue node, [NotNull] TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Key 969 groups the ProfileValue handlers. All five phases forward to the Compound
        /// handler for the same phase, so a profile value behaves like a plain compound node unless
        /// a subclass overrides one of them.
        /// </summary>
        [DelegateRequest(969, VisitorRequest.Visit)]
        protected virtual void VisitProfileValue(TdProfileValue node, [NotNull] TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(969, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProfileValue(TdProfileValue node, [NotNull] TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(969, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProfileValue(TdProfileValue node, [NotNull] TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(969, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProfileValue(TdProfileValue node, [NotNull] TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(969, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProfileValue(TdProfileValue node, [NotNull] TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// QueryBandBase is the only type in this group routed to the Option handlers instead of
        /// Compound. Any change to the Option handlers therefore also reaches query-band nodes.
        /// </summary>
        [DelegateRequest(970, VisitorRequest.Visit)]
        protected virtual void VisitQueryBandBase(TdQueryBandBase node, [NotNull] TContext ctx)
        {
            this.VisitOption(node, ctx);
        }

        /// <summary>
        /// This uses the same phase mapping as the Visit handler above, so BeforeChildren goes to
        /// BeforeChildrenOption.
        /// </summary>
        [DelegateRequest(970, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryBandBase(TdQueryBandBase node, [NotNull] TContext ctx)
        {
            this.BeforeChildrenOption(node, ctx);
        }

        [DelegateRequest(970, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryBandBase(TdQueryBandBase node, [NotNull] TContext ctx)
        {
            this.AfterChildrenOption(node, ctx);
        }

        [DelegateRequest(970, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryBandBase(TdQueryBandBase node, [NotNull] TContext ctx)
        {
            this.EnterNodeOption(node, ctx);
        }

        [DelegateRequest(970, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryBandBase(TdQueryBandBase node, [NotNull] TContext ctx)
        {
            this.ExitNodeOption(node, ctx);
        }

        /// <summary>
        /// RoleBase nodes, under key 971, follow the DataDefinitionLanguage handlers in every
        /// phase. They share whatever that category does with the other definition-language nodes.
        /// </summary>
        [DelegateRequest(971, VisitorRequest.Visit)]
        protected virtual void VisitRoleBase(TdRoleBase node, [NotNull] TContext ctx)
        {
            this.VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(971, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoleBase(TdRoleBase node, [NotNull] TContext ctx)
        {
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(971, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoleBase(TdRoleBase node, [NotNull] TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(971, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoleBase(TdRoleBase node, [NotNull] TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(971, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoleBase(TdRoleBase node, [NotNull] TContext ctx)
        {
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Under key 972, set-role options are treated as plain compound nodes. This differs from
        /// RoleBase above, which takes the definition-language path.
        /// </summary>
        [DelegateRequest(972, VisitorRequest.Visit)]
        protected virtual void VisitSetRoleOption(TdSetRoleOption node, [NotNull] TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(972, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetRoleOption(TdSetRoleOption node, [NotNull] TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(972, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetRoleOption(TdSetRoleOption node, [NotNull] TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(972, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetRoleOption(TdSetRoleOption node, [NotNull] TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(972, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetRoleOption(TdSetRoleOption node, [NotNull] TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Key 973 is the last key in this group. Time-zone value nodes forward each phase to the
        /// matching Compound handler.
        /// </summary>
        [DelegateRequest(973, VisitorRequest.Visit)]
        protected virtual void VisitTimeZoneValues(TdTimeZoneValues node, [NotNull] TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(973, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZoneValues(TdTimeZoneValues node, [NotNull] TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(973, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZoneValues(TdTimeZoneValues node, [NotNull] TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(973, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZoneValues(TdTimeZoneValues node, [NotNull] TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// None of these handlers checks node or ctx before passing them on, so null handling, if
        /// any, is left to the category handler that receives them.
        /// </summary>
        [DelegateRequest(973, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZoneValues(TdTimeZoneValues node, [NotNull] TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
    }
}
