/*
 * Routes seventeen DB2-specific AST node types to traversal handlers. Each node type has one
 * protected virtual method for each VisitorRequest phase listed in its region, and each method is
 * tagged with DelegateRequestAttribute so the tree walker can bind it to that node type and phase.
 * Every handler only forwards the node and the shared TContext to the handler of the same phase
 * for a broader category. Expression-like nodes go to the Expr handlers, clause and argument nodes
 * go to the Compound handlers, and the four XML schema nodes go to the XmlSchemaElement handlers.
 * The context instance is the only state passed along, and it reaches the category handler
 * unchanged. A subclass changes one node type and phase by overriding the matching method, and it
 * keeps the category behaviour only if it calls base.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Provider for delegates that are executed in a tree walker visiting the DB2 SQL specific AST nodes.
    /// </summary>
    /// <typeparam name="TContext">Context object storing the traversal state across the
    /// higher-order functions.
    /// </typeparam>
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region IndicatorParameter
        /// <summary>
        /// All four IndicatorParameter handlers carry the attribute arguments 1 and 301. Only the
        /// VisitorRequest value differs between them, so the phase argument alone tells the walker
        /// which of the four methods to bind.
        /// </summary>
        [DelegateRequestAttribute(1, 301, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndicatorParameter(Db2IndicatorParameter node, TContext ctx)
        {
            // Db2IndicatorParameter is treated as a compound node. Any work done for it before its
            // children are walked is whatever BeforeChildrenCompound does for compound nodes in
            // general.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Pairs with the BeforeChildren handler above. Both forward to their Compound
        /// counterparts, so an indicator parameter gets the same before-and-after treatment as any
        /// other compound node.
        /// </summary>
        [DelegateRequestAttribute(1, 301, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndicatorParameter(Db2IndicatorParameter node, TContext ctx)
        {
            // The method is virtual. A subclass that overrides it without calling base skips
            // AfterChildrenCompound for indicator parameters only, and other compound nodes are
            // unaffected.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are a separate pair of phases from BeforeChildren and
        /// AfterChildren. In this region, each member of both pairs maps to the Compound method of
        /// the same phase name.
        /// </summary>
        [DelegateRequestAttribute(1, 301, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndicatorParameter(Db2IndicatorParameter node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The ExitNode handler is tagged like its siblings: the same 1 and 301, and a different
        /// phase.
        /// </summary>
        [DelegateRequestAttribute(1, 301, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndicatorParameter(Db2IndicatorParameter node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region IsValidatedPredicate
        /// <summary>
        /// IsValidatedPredicate uses tag 302 for all five phases, Visit included. Its handlers go
        /// to the Expr category rather than Compound, so the walker treats this predicate like any
        /// other expression node.
        /// </summary>
        [DelegateRequestAttribute(1, 302, VisitorRequest.Visit)]
        protected virtual void VisitIsValidatedPredicate(Db2IsValidatedPredicate node, TContext ctx)
        {
            // Forwarding the node itself, with the same context, keeps node identity and traversal
            // state intact for VisitExpr. Overriding this method is where predicate-specific
            // visiting would replace or extend the generic expression step.
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 302, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsValidatedPredicate(Db2IsValidatedPredicate node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// The AfterChildren phase maps one-to-one onto AfterChildrenExpr. The category handler
        /// therefore runs at the same point in the walk it would for a plain expression.
        /// </summary>
        [DelegateRequestAttribute(1, 302, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsValidatedPredicate(Db2IsValidatedPredicate node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 302, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsValidatedPredicate(Db2IsValidatedPredicate node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 302, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsValidatedPredicate(Db2IsValidatedPredicate node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region JsonExistsFunction
        /// <summary>
        /// JsonExistsFunction handlers share tag 303 and go to the expression handlers, like the
        /// predicate above.
        /// </summary>
        [DelegateRequestAttribute(1, 303, VisitorRequest.Visit)]
        protected virtual void VisitJsonExistsFunction(Db2JsonExistsFunction node, TContext ctx)
        {
            // The forwarding to VisitExpr exists only in this method. Overriding it without
            // calling base drops the generic expression visit for JSON existence nodes alone.
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 303, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonExistsFunction(Db2JsonExistsFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 303, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonExistsFunction(Db2JsonExistsFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// EnterNode for this node type maps to EnterNodeExpr. The phase name is preserved, so the
        /// Expr handler sees the same phase the walker requested.
        /// </summary>
        [DelegateRequestAttribute(1, 303, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonExistsFunction(Db2JsonExistsFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 303, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonExistsFunction(Db2JsonExistsFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region OfDynamicType
        /// <summary>
        /// OfDynamicType is another expression node. Its five handlers share tag 304, and each
        /// forwards to the Expr method with the matching phase name.
        /// </summary>
        [DelegateRequestAttribute(1, 304, VisitorRequest.Visit)]
        protected virtual void VisitOfDynamicType(Db2OfDynamicType node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 304, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOfDynamicType(Db2OfDynamicType node, TContext ctx)
        {
            // Phases never cross in the forward: BeforeChildren goes only to BeforeChildrenExpr.
            // The order in which the walker fires phases is the order the category handlers
            // observe.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 304, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOfDynamicType(Db2OfDynamicType node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 304, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOfDynamicType(Db2OfDynamicType node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// ExitNodeOfDynamicType closes the set for tag 304. Removing any of these methods would
        /// leave the walker with no handler tagged for that phase of this node type.
        /// </summary>
        [DelegateRequestAttribute(1, 304, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOfDynamicType(Db2OfDynamicType node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region OnErrorClause
        /// <summary>
        /// OnErrorClause is a clause rather than an expression. Its tag 305 handlers use the
        /// Compound family, the same family used by IndicatorParameter, XmlExistsPassing and
        /// XQueryArgument.
        /// </summary>
        [DelegateRequestAttribute(1, 305, VisitorRequest.Visit)]
        protected virtual void VisitOnErrorClause(Db2OnErrorClause node, TContext ctx)
        {
            // VisitCompound receives the Db2OnErrorClause unchanged. Overriding this method is the
            // single point that changes how error clauses are visited without touching other
            // compound nodes.
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 305, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnErrorClause(Db2OnErrorClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 305, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnErrorClause(Db2OnErrorClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode for the error clause follow the same Compound routing as its
        /// BeforeChildren and AfterChildren handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 305, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnErrorClause(Db2OnErrorClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 305, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnErrorClause(Db2OnErrorClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region PreviousValueExpr
        /// <summary>
        /// PreviousValueExpr uses tag 306. All five phases are routed to the Expr handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 306, VisitorRequest.Visit)]
        protected virtual void VisitPreviousValueExpr(Db2PreviousValueExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 306, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPreviousValueExpr(Db2PreviousValueExpr node, TContext ctx)
        {
            // As in the other expression regions, BeforeChildren work for this node is delegated
            // entirely to the generic expression handler.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 306, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPreviousValueExpr(Db2PreviousValueExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 306, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePreviousValueExpr(Db2PreviousValueExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 306, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePreviousValueExpr(Db2PreviousValueExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region RowChangeExpression
        /// <summary>
        /// RowChangeExpression uses tag 307 and follows the expression routing. Behaviour specific
        /// to it has to be added by overriding these methods in a subclass.
        /// </summary>
        [DelegateRequestAttribute(1, 307, VisitorRequest.Visit)]
        protected virtual void VisitRowChangeExpression(Db2RowChangeExpression node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 307, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowChangeExpression(Db2RowChangeExpression node, TContext ctx)
        {
            // The node and context are passed straight through. No state is read or changed here
            // before or after the forward.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 307, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowChangeExpression(Db2RowChangeExpression node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 307, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowChangeExpression(Db2RowChangeExpression node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 307, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowChangeExpression(Db2RowChangeExpression node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region Selectivity
        /// <summary>
        /// Selectivity uses tag 308 and is an expression node for traversal purposes. It gets
        /// exactly the Expr handling of each phase.
        /// </summary>
        [DelegateRequestAttribute(1, 308, VisitorRequest.Visit)]
        protected virtual void VisitSelectivity(Db2Selectivity node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 308, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectivity(Db2Selectivity node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 308, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectivity(Db2Selectivity node, TContext ctx)
        {
            // AfterChildrenSelectivity maps to AfterChildrenExpr with the same node and context.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 308, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectivity(Db2Selectivity node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 308, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectivity(Db2Selectivity node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region TypeStringConstantExpr
        /// <summary>
        /// TypeStringConstantExpr uses tag 309. Although it models a constant, its handlers still
        /// forward every phase to the expression category, so it needs no separate leaf handling
        /// here.
        /// </summary>
        [DelegateRequestAttribute(1, 309, VisitorRequest.Visit)]
        protected virtual void VisitTypeStringConstantExpr(Db2TypeStringConstantExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 309, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeStringConstantExpr(Db2TypeStringConstantExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 309, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeStringConstantExpr(Db2TypeStringConstantExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// The EnterNode handler keeps the expression routing used by the other four phases of tag
        /// 309.
        /// </summary>
        [DelegateRequestAttribute(1, 309, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeStringConstantExpr(Db2TypeStringConstantExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 309, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeStringConstantExpr(Db2TypeStringConstantExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region VariableAttribute
        /// <summary>
        /// VariableAttribute uses tag 310, and all five of its phases go to the Expr handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 310, VisitorRequest.Visit)]
        protected virtual void VisitVariableAttribute(Db2VariableAttribute node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 310, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVariableAttribute(Db2VariableAttribute node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 310, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVariableAttribute(Db2VariableAttribute node, TContext ctx)
        {
            // The AfterChildren forward for tag 310 is the same as in every other expression
            // region.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 310, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVariableAttribute(Db2VariableAttribute node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 310, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVariableAttribute(Db2VariableAttribute node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region XmlExistsFunction
        /// <summary>
        /// XmlExistsFunction (tag 311) goes to the Expr family, while Db2XmlExistsPassing (tag 312,
        /// below) goes to the Compound family. These two related node types are handled by
        /// different categories.
        /// </summary>
        [DelegateRequestAttribute(1, 311, VisitorRequest.Visit)]
        protected virtual void VisitXmlExistsFunction(Db2XmlExistsFunction node, TContext ctx)
        {
            // The generic expression visit for XmlExistsFunction runs only through this call. An
            // override that omits base.VisitXmlExistsFunction also omits VisitExpr for this node.
            VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 311, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlExistsFunction(Db2XmlExistsFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 311, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlExistsFunction(Db2XmlExistsFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 311, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlExistsFunction(Db2XmlExistsFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(1, 311, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlExistsFunction(Db2XmlExistsFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        #endregion

        #region XmlExistsPassing
        /// <summary>
        /// XmlExistsPassing uses tag 312 and is routed like the other compound nodes in this file.
        /// </summary>
        [DelegateRequestAttribute(1, 312, VisitorRequest.Visit)]
        protected virtual void VisitXmlExistsPassing(Db2XmlExistsPassing node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 312, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlExistsPassing(Db2XmlExistsPassing node, TContext ctx)
        {
            // BeforeChildren for the passing node maps to BeforeChildrenCompound, with the node
            // and context unchanged.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 312, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlExistsPassing(Db2XmlExistsPassing node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 312, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlExistsPassing(Db2XmlExistsPassing node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 312, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlExistsPassing(Db2XmlExistsPassing node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region XmlSchemaIdName
        /// <summary>
        /// XmlSchemaIdName (tag 313) begins the third routing family. Every phase goes to the
        /// XmlSchemaElement handler of the same name, not to Expr or Compound.
        /// </summary>
        [DelegateRequestAttribute(1, 313, VisitorRequest.Visit)]
        protected virtual void VisitXmlSchemaIdName(Db2XmlSchemaIdName node, TContext ctx)
        {
            // VisitXmlSchemaElement is the shared entry for all four schema node types in this
            // file, tags 313 to 316. Changing its behaviour affects all of them, while overriding
            // this method affects only schema id names.
            VisitXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 313, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchemaIdName(Db2XmlSchemaIdName node, TContext ctx)
        {
            BeforeChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 313, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchemaIdName(Db2XmlSchemaIdName node, TContext ctx)
        {
            AfterChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 313, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchemaIdName(Db2XmlSchemaIdName node, TContext ctx)
        {
            EnterNodeXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 313, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchemaIdName(Db2XmlSchemaIdName node, TContext ctx)
        {
            ExitNodeXmlSchemaElement(node, ctx);
        }
        #endregion

        #region XmlSchemaNoNamespace
        /// <summary>
        /// XmlSchemaNoNamespace uses tag 314 and follows the same XmlSchemaElement routing as the
        /// id name above.
        /// </summary>
        [DelegateRequestAttribute(1, 314, VisitorRequest.Visit)]
        protected virtual void VisitXmlSchemaNoNamespace(Db2XmlSchemaNoNamespace node, TContext ctx)
        {
            VisitXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 314, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchemaNoNamespace(Db2XmlSchemaNoNamespace node, TContext ctx)
        {
            BeforeChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 314, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchemaNoNamespace(Db2XmlSchemaNoNamespace node, TContext ctx)
        {
            // The AfterChildren forward keeps schema nodes inside their own family for every
            // phase, so no schema node reaches the Compound or Expr handlers through this class.
            AfterChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 314, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchemaNoNamespace(Db2XmlSchemaNoNamespace node, TContext ctx)
        {
            EnterNodeXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 314, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchemaNoNamespace(Db2XmlSchemaNoNamespace node, TContext ctx)
        {
            ExitNodeXmlSchemaElement(node, ctx);
        }
        #endregion

        #region XmlSchemaUriLocationValue
        /// <summary>
        /// XmlSchemaUriLocationValue uses tag 315 and is routed to the XmlSchemaElement handlers.
        /// </summary>
        [DelegateRequestAttribute(1, 315, VisitorRequest.Visit)]
        protected virtual void VisitXmlSchemaUriLocationValue(Db2XmlSchemaUriLocationValue node, TContext ctx)
        {
            VisitXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 315, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchemaUriLocationValue(Db2XmlSchemaUriLocationValue node, TContext ctx)
        {
            BeforeChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 315, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchemaUriLocationValue(Db2XmlSchemaUriLocationValue node, TContext ctx)
        {
            AfterChildrenXmlSchemaElement(node, ctx);
        }

        /// <summary>
        /// EnterNode for this node type maps to EnterNodeXmlSchemaElement with the same arguments.
        /// </summary>
        [DelegateRequestAttribute(1, 315, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchemaUriLocationValue(Db2XmlSchemaUriLocationValue node, TContext ctx)
        {
            EnterNodeXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 315, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchemaUriLocationValue(Db2XmlSchemaUriLocationValue node, TContext ctx)
        {
            ExitNodeXmlSchemaElement(node, ctx);
        }
        #endregion

        #region XmlSchemaUriNoNamespaceLocation
        /// <summary>
        /// XmlSchemaUriNoNamespaceLocation uses tag 316, the last of the four schema element node
        /// types routed to the XmlSchemaElement family.
        /// </summary>
        [DelegateRequestAttribute(1, 316, VisitorRequest.Visit)]
        protected virtual void VisitXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx)
        {
            VisitXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 316, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx)
        {
            BeforeChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 316, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx)
        {
            // AfterChildren maps to the schema element family, matching the other phases of tag
            // 316.
            AfterChildrenXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 316, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx)
        {
            EnterNodeXmlSchemaElement(node, ctx);
        }

        [DelegateRequestAttribute(1, 316, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx)
        {
            ExitNodeXmlSchemaElement(node, ctx);
        }
        #endregion

        #region XQueryArgument
        /// <summary>
        /// XQueryArgument uses tag 317 and returns to the Compound family. In this file the tags
        /// run from 301 to 317, one per node type, in the same order as the regions.
        /// </summary>
        [DelegateRequestAttribute(1, 317, VisitorRequest.Visit)]
        protected virtual void VisitXQueryArgument(Db2XQueryArgument node, TContext ctx)
        {
            // VisitCompound gets the Db2XQueryArgument and the shared context unchanged.
            // Overriding this method changes how XQuery arguments are visited without affecting
            // the other compound nodes.
            VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 317, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXQueryArgument(Db2XQueryArgument node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 317, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXQueryArgument(Db2XQueryArgument node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(1, 317, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXQueryArgument(Db2XQueryArgument node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The ExitNode handler for tag 317 closes the last region and forwards to
        /// ExitNodeCompound, like every other compound node here.
        /// </summary>
        [DelegateRequestAttribute(1, 317, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXQueryArgument(Db2XQueryArgument node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
    }
}
