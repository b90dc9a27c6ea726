/*
 * Routes sixteen Oracle syntax-tree node types into the provider's generic visitor hooks. Each
 * type gets five protected virtual handlers, one per VisitorRequest kind, and each handler carries
 * a DelegateRequest attribute whose second number is shared by that type's five handlers and runs
 * from 736 to 751. No handler does work of its own: each passes the node and ctx unchanged to the
 * handler of the same kind for a broader category, which is Expr, Compound,
 * XmlTableFunctionOptions or IndexDefinition. By default, then, each node is treated exactly like
 * its category. A subclass can override one handler to single out a node type, or override a
 * category handler to change every node type here that falls back to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        // OraTruncFunction requests
        [DelegateRequest(1, 736, VisitorRequest.Visit)]
        protected virtual void VisitTruncFunction(OraTruncFunction node, TContext ctx)
        {
            // Forwarding to VisitExpr gives OraTruncFunction the plain expression treatment. An
            // override of this method that does not call base also skips whatever VisitExpr would
            // do for this node.
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// The pair (1, 736) is repeated on all five OraTruncFunction handlers, and only the
        /// VisitorRequest value tells them apart.
        /// </summary>
        [DelegateRequest(1, 736, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncFunction(OraTruncFunction node, TContext ctx)
        {
            // Each kind is forwarded to the Expr hook of the same kind, BeforeChildren to
            // BeforeChildren. That way the Expr handlers see this node through the same set of
            // hooks as any other node routed to them.
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 736, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncFunction(OraTruncFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode forward as a pair. Overriding one without calling base leaves the
        /// Expr handlers seeing only half of the pair for this node, which matters if they keep
        /// paired state in ctx.
        /// </summary>
        [DelegateRequest(1, 736, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncFunction(OraTruncFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 736, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncFunction(OraTruncFunction node, TContext ctx)
        {
            // The handlers return void, so anything the Expr handler produces has to travel
            // through ctx or the node itself.
            ExitNodeExpr(node, ctx);
        }

        // OraUidFunction requests
        [DelegateRequest(1, 737, VisitorRequest.Visit)]
        protected virtual void VisitUidFunction(OraUidFunction node, TContext ctx)
        {
            // Example: a subclass that overrides only VisitExpr also changes the Visit step for
            // OraUidFunction. This method calls the virtual VisitExpr, so dispatch reaches the
            // override.
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// The numbers 736 through 751 each appear on exactly one node type in this file. These
        /// five handlers share 737.
        /// </summary>
        [DelegateRequest(1, 737, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUidFunction(OraUidFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 737, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUidFunction(OraUidFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 737, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUidFunction(OraUidFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// An override that adds behaviour for OraUidFunction should call base.ExitNodeUidFunction
        /// to keep the default ExitNodeExpr handling.
        /// </summary>
        [DelegateRequest(1, 737, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUidFunction(OraUidFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        // OraExprAsIdentifier requests
        [DelegateRequest(1, 738, VisitorRequest.Visit)]
        protected virtual void VisitExprAsIdentifier(OraExprAsIdentifier node, TContext ctx)
        {
            // OraExprAsIdentifier falls back to the Compound handlers, not the Expr ones.
            // Overrides of the Expr handlers therefore do not reach it, so override this method or
            // VisitCompound instead.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 738, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprAsIdentifier(OraExprAsIdentifier node, TContext ctx)
        {
            // Eight of the sixteen node types in this file reach the Compound handlers. A change
            // to BeforeChildrenCompound alters this node and seven others here.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 738, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprAsIdentifier(OraExprAsIdentifier node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 738, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAsIdentifier(OraExprAsIdentifier node, TContext ctx)
        {
            // Because EnterNodeCompound is virtual, a subclass override of it runs here for
            // OraExprAsIdentifier as well.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 738, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAsIdentifier(OraExprAsIdentifier node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // OraReturningSequenceByRef requests
        [DelegateRequest(1, 739, VisitorRequest.Visit)]
        protected virtual void VisitReturningSequenceByRef(OraReturningSequenceByRef node, TContext ctx)
        {
            // OraReturningSequenceByRef is the only node in this file that forwards to the
            // XmlTableFunctionOptions handlers. Changes there reach it through all five of these
            // methods.
            VisitXmlTableFunctionOptions(node, ctx);
        }

        [DelegateRequest(1, 739, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturningSequenceByRef(OraReturningSequenceByRef node, TContext ctx)
        {
            // The pair (1, 739) is repeated on all five OraReturningSequenceByRef handlers, and
            // the VisitorRequest value picks which forwarding call runs.
            BeforeChildrenXmlTableFunctionOptions(node, ctx);
        }

        [DelegateRequest(1, 739, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturningSequenceByRef(OraReturningSequenceByRef node, TContext ctx)
        {
            AfterChildrenXmlTableFunctionOptions(node, ctx);
        }

        [DelegateRequest(1, 739, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturningSequenceByRef(OraReturningSequenceByRef node, TContext ctx)
        {
            // The node is passed on unchanged as the argument to the broader handler. No copy or
            // wrapper is made here.
            EnterNodeXmlTableFunctionOptions(node, ctx);
        }

        [DelegateRequest(1, 739, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturningSequenceByRef(OraReturningSequenceByRef node, TContext ctx)
        {
            ExitNodeXmlTableFunctionOptions(node, ctx);
        }

        // OraXmlElement requests
        [DelegateRequest(1, 740, VisitorRequest.Visit)]
        protected virtual void VisitXmlElement(OraXmlElement node, TContext ctx)
        {
            // OraXmlElement, OraXmlPi and OraXmlSerialize forward to the Expr handlers. The
            // namespaces, passing and serialize option nodes forward to Compound, so the two
            // groups respond to different category overrides.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 740, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlElement(OraXmlElement node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 740, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlElement(OraXmlElement node, TContext ctx)
        {
            // As in the other Expr-routed types, the hook kind is kept: AfterChildren maps to
            // AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 740, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlElement(OraXmlElement node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 740, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlElement(OraXmlElement node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        // OraXMLNamespacesClause requests
        [DelegateRequest(1, 741, VisitorRequest.Visit)]
        protected virtual void VisitXMLNamespacesClause(OraXMLNamespacesClause node, TContext ctx)
        {
            // OraXMLNamespacesClause takes the Compound path, so overriding the Expr handlers does
            // not change how it is visited.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 741, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLNamespacesClause(OraXMLNamespacesClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 741, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLNamespacesClause(OraXMLNamespacesClause node, TContext ctx)
        {
            // Overriding this method replaces AfterChildrenCompound for namespaces clauses only.
            // Other Compound-routed nodes keep the default.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 741, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLNamespacesClause(OraXMLNamespacesClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 741, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLNamespacesClause(OraXMLNamespacesClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // OraXMLPassingClause requests
        [DelegateRequest(1, 742, VisitorRequest.Visit)]
        protected virtual void VisitXMLPassingClause(OraXMLPassingClause node, TContext ctx)
        {
            // OraXMLPassingClause also takes the Compound path, the same category as
            // OraXMLNamespacesClause above.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 742, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLPassingClause(OraXMLPassingClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 742, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLPassingClause(OraXMLPassingClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 742, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLPassingClause(OraXMLPassingClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 742, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLPassingClause(OraXMLPassingClause node, TContext ctx)
        {
            // ExitNode mirrors EnterNode. Both forward to the Compound hooks, so the Compound
            // handlers see this node through both.
            ExitNodeCompound(node, ctx);
        }

        // OraXmlPi requests
        [DelegateRequest(1, 743, VisitorRequest.Visit)]
        protected virtual void VisitXmlPi(OraXmlPi node, TContext ctx)
        {
            // OraXmlPi forwards to the Expr handlers, matching OraXmlElement rather than the XML
            // clause nodes.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 743, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlPi(OraXmlPi node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 743, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlPi(OraXmlPi node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 743, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlPi(OraXmlPi node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 743, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlPi(OraXmlPi node, TContext ctx)
        {
            // With no override, this call is the only effect of the ExitNode request for OraXmlPi.
            ExitNodeExpr(node, ctx);
        }

        // OraXmlSerialize requests
        [DelegateRequest(1, 744, VisitorRequest.Visit)]
        protected virtual void VisitXmlSerialize(OraXmlSerialize node, TContext ctx)
        {
            // OraXmlSerialize goes to the Expr handlers, while OraXmlSerializeAsType,
            // OraXmlSerializeIndent and OraXmlSerializeSizeAssign below go to Compound. Overriding
            // VisitExpr changes the first node but not those three.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 744, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSerialize(OraXmlSerialize node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 744, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSerialize(OraXmlSerialize node, TContext ctx)
        {
            // Request pair (1, 744) with AfterChildren selects this method. It adds nothing to
            // AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 744, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSerialize(OraXmlSerialize node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 744, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSerialize(OraXmlSerialize node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        // OraXmlSerializeAsType requests
        [DelegateRequest(1, 745, VisitorRequest.Visit)]
        protected virtual void VisitXmlSerializeAsType(OraXmlSerializeAsType node, TContext ctx)
        {
            // OraXmlSerializeAsType is routed to Compound, not to the Expr category used by
            // OraXmlSerialize.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 745, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSerializeAsType(OraXmlSerializeAsType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 745, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSerializeAsType(OraXmlSerializeAsType node, TContext ctx)
        {
            // Example: overriding AfterChildrenCompound to record visited nodes in ctx would also
            // record this node, since the call here reaches the override.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 745, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSerializeAsType(OraXmlSerializeAsType node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 745, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSerializeAsType(OraXmlSerializeAsType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // OraXmlSerializeIndent requests
        [DelegateRequest(1, 746, VisitorRequest.Visit)]
        protected virtual void VisitXmlSerializeIndent(OraXmlSerializeIndent node, TContext ctx)
        {
            // OraXmlSerializeIndent uses the Compound handlers in the same way as
            // OraXmlSerializeAsType.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 746, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSerializeIndent(OraXmlSerializeIndent node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 746, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSerializeIndent(OraXmlSerializeIndent node, TContext ctx)
        {
            // Handlers of different kinds do not share state here. Each one only forwards node and
            // ctx.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 746, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSerializeIndent(OraXmlSerializeIndent node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 746, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSerializeIndent(OraXmlSerializeIndent node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        // OraXmlSerializeSizeAssign requests
        [DelegateRequest(1, 747, VisitorRequest.Visit)]
        protected virtual void VisitXmlSerializeSizeAssign(OraXmlSerializeSizeAssign node, TContext ctx)
        {
            // OraXmlSerializeSizeAssign is the last of the serialize-related nodes routed to
            // Compound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 747, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSerializeSizeAssign(OraXmlSerializeSizeAssign node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 747, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSerializeSizeAssign(OraXmlSerializeSizeAssign node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 747, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSerializeSizeAssign(OraXmlSerializeSizeAssign node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 747, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSerializeSizeAssign(OraXmlSerializeSizeAssign node, TContext ctx)
        {
            // Overriding this method without calling base drops ExitNodeCompound for this node
            // type only.
            ExitNodeCompound(node, ctx);
        }

        // OraAddPolicyClause requests
        [DelegateRequest(1, 748, VisitorRequest.Visit)]
        protected virtual void VisitAddPolicyClause(OraAddPolicyClause node, TContext ctx)
        {
            // OraAddPolicyClause forwards to the Compound handlers. The pair (1, 748) tags its
            // five methods.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 748, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddPolicyClause(OraAddPolicyClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 748, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddPolicyClause(OraAddPolicyClause node, TContext ctx)
        {
            // Because AfterChildrenCompound is virtual, an override of it runs here too.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 748, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddPolicyClause(OraAddPolicyClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 748, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddPolicyClause(OraAddPolicyClause node, TContext ctx)
        {
            // Overriding this method without calling base drops ExitNodeCompound for this node
            // type only.
            ExitNodeCompound(node, ctx);
        }

        // OraAdvancedIndexCompression requests
        [DelegateRequest(1, 749, VisitorRequest.Visit)]
        protected virtual void VisitAdvancedIndexCompression(OraAdvancedIndexCompression node, TContext ctx)
        {
            // OraAdvancedIndexCompression takes the Compound path, not IndexDefinition. Overrides
            // of the index-definition handlers used by the two clauses below do not affect it.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 749, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdvancedIndexCompression(OraAdvancedIndexCompression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 749, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdvancedIndexCompression(OraAdvancedIndexCompression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 749, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdvancedIndexCompression(OraAdvancedIndexCompression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 749, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdvancedIndexCompression(OraAdvancedIndexCompression node, TContext ctx)
        {
            // OraAdvancedIndexCompression is the last Compound-routed type in this file. The
            // remaining two use IndexDefinition.
            ExitNodeCompound(node, ctx);
        }

        // OraBitmapJoinIndexClause requests
        [DelegateRequest(1, 750, VisitorRequest.Visit)]
        protected virtual void VisitBitmapJoinIndexClause(OraBitmapJoinIndexClause node, TContext ctx)
        {
            // OraBitmapJoinIndexClause and OraClusterIndexClause forward to the IndexDefinition
            // handlers. Both are treated as a general index definition unless one of their own
            // methods is overridden.
            VisitIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 750, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitmapJoinIndexClause(OraBitmapJoinIndexClause node, TContext ctx)
        {
            BeforeChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 750, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitmapJoinIndexClause(OraBitmapJoinIndexClause node, TContext ctx)
        {
            // Example: overriding AfterChildrenIndexDefinition changes this step for both index
            // clause types here. Overriding this method instead changes it for bitmap join clauses
            // alone.
            AfterChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 750, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitmapJoinIndexClause(OraBitmapJoinIndexClause node, TContext ctx)
        {
            EnterNodeIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 750, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitmapJoinIndexClause(OraBitmapJoinIndexClause node, TContext ctx)
        {
            ExitNodeIndexDefinition(node, ctx);
        }

        // OraClusterIndexClause requests
        [DelegateRequest(1, 751, VisitorRequest.Visit)]
        protected virtual void VisitClusterIndexClause(OraClusterIndexClause node, TContext ctx)
        {
            // Request number 751 tags OraClusterIndexClause. Its forwarding matches
            // OraBitmapJoinIndexClause exactly, kind for kind.
            VisitIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 751, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClusterIndexClause(OraClusterIndexClause node, TContext ctx)
        {
            BeforeChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 751, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClusterIndexClause(OraClusterIndexClause node, TContext ctx)
        {
            // Calling base from an override keeps AfterChildrenIndexDefinition running for cluster
            // index clauses.
            AfterChildrenIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 751, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClusterIndexClause(OraClusterIndexClause node, TContext ctx)
        {
            EnterNodeIndexDefinition(node, ctx);
        }

        [DelegateRequest(1, 751, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClusterIndexClause(OraClusterIndexClause node, TContext ctx)
        {
            // ExitNode for OraClusterIndexClause ends in ExitNodeIndexDefinition, the same target
            // as for the bitmap join clause.
            ExitNodeIndexDefinition(node, ctx);
        }
    }
}
