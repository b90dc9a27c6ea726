/*
 * Sends visitor callbacks for ten Oracle SQL syntax-tree node types on to shared handlers for
 * broader node categories. It is one part of the partial OraDelegateProvider class. Each node type
 * gets handlers for up to five visitor stages: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each handler carries a DelegateRequest attribute that holds the node type's number and
 * the stage. By default every handler passes its node and context unchanged to the Compound
 * handler for the same stage, except the wrapped-element handlers, which use the
 * DataDefinitionLanguage ones. A subclass can override one handler to change one node type, or a
 * category handler to change every type that falls back on it.
 */
namespace Miberia.Ora.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    using Miberia.AnsiSql.AST;
    
    
    public abstract partial class OraDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        
        #region ExitNodePlTypeDefinition
        /// <summary>
        /// Only the exit stage of the type-definition node appears here. The attribute pairs node
        /// number 1398 with VisitorRequest.ExitNode, and the leading 1 is the same on every handler
        /// shown.
        /// </summary>
        [DelegateRequest(1, 1398, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlTypeDefinition(global::Miberia.Ora.Sql.Ast.OraPlTypeDefinition node, TContext ctx)
        {
            // Because this falls back on the Compound exit handler, a subclass that overrides
            // ExitNodeCompound also changes what happens when a type-definition node is left,
            // unless it overrides this method too.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitPlPragma
        [DelegateRequest(1, 1399, VisitorRequest.Visit)]
        protected virtual void VisitPlPragma(global::Miberia.Ora.Sql.Ast.OraPlPragma node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenPlPragma
        [DelegateRequest(1, 1399, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlPragma(global::Miberia.Ora.Sql.Ast.OraPlPragma node, TContext ctx)
        {
            // The context is passed on exactly as received, so the compound handler sees the same
            // state this handler was given.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenPlPragma
        /// <summary>
        /// This handler mirrors the BeforeChildren one above. Overriding one of the two does not
        /// change the other.
        /// </summary>
        [DelegateRequest(1, 1399, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlPragma(global::Miberia.Ora.Sql.Ast.OraPlPragma node, TContext ctx)
        {
            // By default this is indistinguishable from the AfterChildren stage of any compound
            // node.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodePlPragma
        /// <summary>
        /// Enter and exit handlers for a node type are separate virtual methods, so a subclass can
        /// hook into one without touching the other.
        /// </summary>
        [DelegateRequest(1, 1399, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlPragma(global::Miberia.Ora.Sql.Ast.OraPlPragma node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodePlPragma
        [DelegateRequest(1, 1399, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlPragma(global::Miberia.Ora.Sql.Ast.OraPlPragma node, TContext ctx)
        {
            // Like the type-definition exit handler above, this falls back on ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitAutomaticSequentialOrder
        [DelegateRequest(1, 1400, VisitorRequest.Visit)]
        protected virtual void VisitAutomaticSequentialOrder(global::Miberia.Ora.Sql.Ast.OraAutomaticSequentialOrder node, TContext ctx)
        {
            // With no override, this node type adds nothing to the compound visit.
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenAutomaticSequentialOrder
        /// <summary>
        /// Because the parameter is the specific node type, an override can read that type's
        /// members without a cast, which the compound handler cannot do.
        /// </summary>
        [DelegateRequest(1, 1400, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutomaticSequentialOrder(global::Miberia.Ora.Sql.Ast.OraAutomaticSequentialOrder node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenAutomaticSequentialOrder
        [DelegateRequest(1, 1400, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutomaticSequentialOrder(global::Miberia.Ora.Sql.Ast.OraAutomaticSequentialOrder node, TContext ctx)
        {
            // The node goes on to the compound handler as the same object, not a copy, so anything
            // that handler changes on the node is changed here too.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeAutomaticSequentialOrder
        [DelegateRequest(1, 1400, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutomaticSequentialOrder(global::Miberia.Ora.Sql.Ast.OraAutomaticSequentialOrder node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeAutomaticSequentialOrder
        /// <summary>
        /// This is the last stage handler for number 1400.
        /// </summary>
        [DelegateRequest(1, 1400, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutomaticSequentialOrder(global::Miberia.Ora.Sql.Ast.OraAutomaticSequentialOrder node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitUpdateUpsertAll
        /// <summary>
        /// Number 1401 groups the upsert-all update handlers. They follow the same forwarding
        /// pattern as the groups above.
        /// </summary>
        [DelegateRequest(1, 1401, VisitorRequest.Visit)]
        protected virtual void VisitUpdateUpsertAll(global::Miberia.Ora.Sql.Ast.OraUpdateUpsertAll node, TContext ctx)
        {
            // The compound visit handles this node by default.
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenUpdateUpsertAll
        [DelegateRequest(1, 1401, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateUpsertAll(global::Miberia.Ora.Sql.Ast.OraUpdateUpsertAll node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenUpdateUpsertAll
        [DelegateRequest(1, 1401, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateUpsertAll(global::Miberia.Ora.Sql.Ast.OraUpdateUpsertAll node, TContext ctx)
        {
            // The AfterChildren stage for 1401 falls back on the Compound category as well, so all
            // five stages of this node stay consistent unless some are overridden.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeUpdateUpsertAll
        [DelegateRequest(1, 1401, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateUpsertAll(global::Miberia.Ora.Sql.Ast.OraUpdateUpsertAll node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeUpdateUpsertAll
        [DelegateRequest(1, 1401, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateUpsertAll(global::Miberia.Ora.Sql.Ast.OraUpdateUpsertAll node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitArrayStepElement
        /// <summary>
        /// Number 1402 groups the array-step element handlers.
        /// </summary>
        [DelegateRequest(1, 1402, VisitorRequest.Visit)]
        protected virtual void VisitArrayStepElement(global::Miberia.Ora.Sql.Ast.OraArrayStepElement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenArrayStepElement
        [DelegateRequest(1, 1402, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayStepElement(global::Miberia.Ora.Sql.Ast.OraArrayStepElement node, TContext ctx)
        {
            // An override here can run its own work before or after calling
            // BeforeChildrenCompound. The order it picks decides whether its work sees the state
            // before or after the compound handling.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenArrayStepElement
        [DelegateRequest(1, 1402, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayStepElement(global::Miberia.Ora.Sql.Ast.OraArrayStepElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeArrayStepElement
        [DelegateRequest(1, 1402, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayStepElement(global::Miberia.Ora.Sql.Ast.OraArrayStepElement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeArrayStepElement
        [DelegateRequest(1, 1402, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayStepElement(global::Miberia.Ora.Sql.Ast.OraArrayStepElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitNestedIdentifierExt
        /// <summary>
        /// Number 1403 groups the nested-identifier handlers.
        /// </summary>
        [DelegateRequest(1, 1403, VisitorRequest.Visit)]
        protected virtual void VisitNestedIdentifierExt(global::Miberia.Ora.Sql.Ast.OraNestedIdentifierExt node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenNestedIdentifierExt
        [DelegateRequest(1, 1403, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedIdentifierExt(global::Miberia.Ora.Sql.Ast.OraNestedIdentifierExt node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenNestedIdentifierExt
        [DelegateRequest(1, 1403, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedIdentifierExt(global::Miberia.Ora.Sql.Ast.OraNestedIdentifierExt node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeNestedIdentifierExt
        [DelegateRequest(1, 1403, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedIdentifierExt(global::Miberia.Ora.Sql.Ast.OraNestedIdentifierExt node, TContext ctx)
        {
            // Overriding EnterNodeCompound instead of this method changes enter handling for this
            // node type and for every other type here that falls back on it.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeNestedIdentifierExt
        [DelegateRequest(1, 1403, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedIdentifierExt(global::Miberia.Ora.Sql.Ast.OraNestedIdentifierExt node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitFlashbackQueryClause
        /// <summary>
        /// Number 1404 groups the flashback-query-clause handlers.
        /// </summary>
        [DelegateRequest(1, 1404, VisitorRequest.Visit)]
        protected virtual void VisitFlashbackQueryClause(global::Miberia.Ora.Sql.Ast.OraFlashbackQueryClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenFlashbackQueryClause
        [DelegateRequest(1, 1404, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFlashbackQueryClause(global::Miberia.Ora.Sql.Ast.OraFlashbackQueryClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenFlashbackQueryClause
        [DelegateRequest(1, 1404, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFlashbackQueryClause(global::Miberia.Ora.Sql.Ast.OraFlashbackQueryClause node, TContext ctx)
        {
            // The AfterChildren default for 1404 is the compound one.
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeFlashbackQueryClause
        [DelegateRequest(1, 1404, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFlashbackQueryClause(global::Miberia.Ora.Sql.Ast.OraFlashbackQueryClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeFlashbackQueryClause
        [DelegateRequest(1, 1404, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFlashbackQueryClause(global::Miberia.Ora.Sql.Ast.OraFlashbackQueryClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitNameObjectOptionalField
        /// <summary>
        /// Number 1405 groups the optional-field name-object handlers.
        /// </summary>
        [DelegateRequest(1, 1405, VisitorRequest.Visit)]
        protected virtual void VisitNameObjectOptionalField(global::Miberia.Ora.Sql.Ast.OraNameObjectOptionalField node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenNameObjectOptionalField
        [DelegateRequest(1, 1405, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameObjectOptionalField(global::Miberia.Ora.Sql.Ast.OraNameObjectOptionalField node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenNameObjectOptionalField
        [DelegateRequest(1, 1405, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameObjectOptionalField(global::Miberia.Ora.Sql.Ast.OraNameObjectOptionalField node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeNameObjectOptionalField
        [DelegateRequest(1, 1405, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameObjectOptionalField(global::Miberia.Ora.Sql.Ast.OraNameObjectOptionalField node, TContext ctx)
        {
            // Without an override this node enters exactly like any compound node.
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeNameObjectOptionalField
        [DelegateRequest(1, 1405, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameObjectOptionalField(global::Miberia.Ora.Sql.Ast.OraNameObjectOptionalField node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitFilterClause
        /// <summary>
        /// Number 1406 groups the filter-clause handlers, which are the last ones that fall back on
        /// the Compound category.
        /// </summary>
        [DelegateRequest(1, 1406, VisitorRequest.Visit)]
        protected virtual void VisitFilterClause(global::Miberia.Ora.Sql.Ast.OraFilterClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion
        #region BeforeChildrenFilterClause
        [DelegateRequest(1, 1406, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFilterClause(global::Miberia.Ora.Sql.Ast.OraFilterClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region AfterChildrenFilterClause
        [DelegateRequest(1, 1406, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFilterClause(global::Miberia.Ora.Sql.Ast.OraFilterClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        #endregion
        #region EnterNodeFilterClause
        [DelegateRequest(1, 1406, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFilterClause(global::Miberia.Ora.Sql.Ast.OraFilterClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region ExitNodeFilterClause
        [DelegateRequest(1, 1406, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFilterClause(global::Miberia.Ora.Sql.Ast.OraFilterClause node, TContext ctx)
        {
            // The last filter-clause stage again uses the compound exit handler.
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #region VisitCreateWrappedElement
        /// <summary>
        /// Number 1407 groups the wrapped-element handlers. These are the only handlers here that
        /// fall back on the DataDefinitionLanguage category instead of Compound.
        /// </summary>
        [DelegateRequest(1, 1407, VisitorRequest.Visit)]
        protected virtual void VisitCreateWrappedElement(global::Miberia.Ora.Sql.Ast.OraCreateWrappedElement node, TContext ctx)
        {
            // Since this uses VisitDataDefinitionLanguage, overriding VisitCompound has no effect
            // on wrapped elements. Changing their default behaviour means overriding this method
            // or the DataDefinitionLanguage handler.
            VisitDataDefinitionLanguage(node, ctx);
        }
        #endregion
        #region BeforeChildrenCreateWrappedElement
        [DelegateRequest(1, 1407, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateWrappedElement(global::Miberia.Ora.Sql.Ast.OraCreateWrappedElement node, TContext ctx)
        {
            // For wrapped elements, the BeforeChildren stage falls back on the
            // DataDefinitionLanguage category.
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }
        #endregion
        #region AfterChildrenCreateWrappedElement
        [DelegateRequest(1, 1407, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateWrappedElement(global::Miberia.Ora.Sql.Ast.OraCreateWrappedElement node, TContext ctx)
        {
            // This mirrors the BeforeChildren handler above and uses the same category.
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }
        #endregion
        #region EnterNodeCreateWrappedElement
        [DelegateRequest(1, 1407, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateWrappedElement(global::Miberia.Ora.Sql.Ast.OraCreateWrappedElement node, TContext ctx)
        {
            // Entering a wrapped element runs the DataDefinitionLanguage enter handler, so any
            // state that handler keeps in the context applies here too.
            EnterNodeDataDefinitionLanguage(node, ctx);
        }
        #endregion
        #region ExitNodeCreateWrappedElement
        [DelegateRequest(1, 1407, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateWrappedElement(global::Miberia.Ora.Sql.Ast.OraCreateWrappedElement node, TContext ctx)
        {
            // All five wrapped-element stages use the DataDefinitionLanguage category, so they
            // stay in step with each other unless one of them is overridden.
            ExitNodeDataDefinitionLanguage(node, ctx);
        }
        #endregion
    }
}
