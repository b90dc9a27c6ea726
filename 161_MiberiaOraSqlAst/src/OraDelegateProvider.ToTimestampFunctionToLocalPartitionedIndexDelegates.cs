/*
 * Connects Oracle SQL syntax-tree node types to a provider that handles them, by defining one
 * small adapter class per node type inside OraDelegateProvider<TContext>. Each adapter derives
 * from AstDelegate<TNode, TContext> for its node type and overrides the Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode hooks. Each hook passes the node and context unchanged to
 * the owner method named after the hook plus the node's suffix, for example VisitXmlElement. The
 * only state an adapter keeps is its readonly owner reference, set once in its constructor, while
 * the VisitorRequest goes to the base class. When and in what order the hooks fire is decided by
 * the AstDelegate base, not here.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        

        #region delegate declarations

         partial class ToNumberFunctionDelegate : AstDelegate<OraToNumberFunction, TContext>
        {
            /// <summary>
            /// ExitNode for OraToNumberFunction nodes is sent to the owner's
            /// ExitNodeToNumberFunction with the same node and context, so exit-time handling for
            /// this node type belongs on the provider rather than in this adapter.
            /// </summary>
            protected override void ExitNode(OraToNumberFunction node, TContext ctx)
            {
                owner.ExitNodeToNumberFunction(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraToTimestampFunction nodes. The base receives nodes of this type, and
         /// each of the five overrides hands the node and ctx unchanged to the provider method
         /// named after the hook with the ToTimestampFunction suffix.
         /// </summary>
         class ToTimestampFunctionDelegate : AstDelegate<OraToTimestampFunction, TContext>
        {
            /// <summary>
            /// This is a back-reference to the provider that handles the hooks. It is assigned once
            /// in the constructor and never replaced, so a given delegate instance always calls the
            /// same provider.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the base constructor. The owner is stored without a
            /// null check, so a null owner is only noticed when the first hook runs and throws
            /// NullReferenceException.
            /// </summary>
            public ToTimestampFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit adds no behavior of its own. Whatever visiting this node produces comes
            /// entirely from the owner's VisitToTimestampFunction.
            /// </summary>
            protected override void Visit(OraToTimestampFunction node, TContext ctx)
            {
                owner.VisitToTimestampFunction(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren go to separate owner methods, so the owner can act
            /// on either side of the child walk. When each one runs is set by the AstDelegate base.
            /// </summary>
            protected override void BeforeChildren(OraToTimestampFunction node, TContext ctx)
            {
                owner.BeforeChildrenToTimestampFunction(node, ctx);
            }

            protected override void AfterChildren(OraToTimestampFunction node, TContext ctx)
            {
                owner.AfterChildrenToTimestampFunction(node, ctx);
            }

            protected override void EnterNode(OraToTimestampFunction node, TContext ctx)
            {
                owner.EnterNodeToTimestampFunction(node, ctx);
            }

            protected override void ExitNode(OraToTimestampFunction node, TContext ctx)
            {
                owner.ExitNodeToTimestampFunction(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraTruncFunction nodes. Each override calls owner.&lt;Hook&gt;TruncFunction
         /// by name, so renaming one of those provider methods stops this class from compiling
         /// until the matching call here is renamed as well.
         /// </summary>
         class TruncFunctionDelegate : AstDelegate<OraTruncFunction, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The only work done at construction is forwarding the request to the base and keeping
            /// the owner. Creating the delegate therefore has no effect on the provider until a
            /// hook fires.
            /// </summary>
            public TruncFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraTruncFunction node, TContext ctx)
            {
                owner.VisitTruncFunction(node, ctx);
            }

            /// <summary>
            /// The call reaches BeforeChildrenTruncFunction with the concrete OraTruncFunction
            /// type, so the owner receives the node without needing a cast.
            /// </summary>
            protected override void BeforeChildren(OraTruncFunction node, TContext ctx)
            {
                owner.BeforeChildrenTruncFunction(node, ctx);
            }

            protected override void AfterChildren(OraTruncFunction node, TContext ctx)
            {
                owner.AfterChildrenTruncFunction(node, ctx);
            }

            protected override void EnterNode(OraTruncFunction node, TContext ctx)
            {
                owner.EnterNodeTruncFunction(node, ctx);
            }

            protected override void ExitNode(OraTruncFunction node, TContext ctx)
            {
                owner.ExitNodeTruncFunction(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraUidFunction nodes. It applies no filtering, so every node of this type
         /// that the base hands to a hook reaches the matching UidFunction method on the owner.
         /// </summary>
         class UidFunctionDelegate : AstDelegate<OraUidFunction, TContext>
        {
            /// <summary>
            /// All five overrides read this provider reference. Because it is readonly, the
            /// delegate cannot be pointed at another provider after construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public UidFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraUidFunction node, TContext ctx)
            {
                owner.VisitUidFunction(node, ctx);
            }

            protected override void BeforeChildren(OraUidFunction node, TContext ctx)
            {
                owner.BeforeChildrenUidFunction(node, ctx);
            }

            protected override void AfterChildren(OraUidFunction node, TContext ctx)
            {
                owner.AfterChildrenUidFunction(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to EnterNodeUidFunction. Whether EnterNode comes before or after
            /// Visit for a node depends on the AstDelegate base's traversal, and this class does
            /// not reorder anything.
            /// </summary>
            protected override void EnterNode(OraUidFunction node, TContext ctx)
            {
                owner.EnterNodeUidFunction(node, ctx);
            }

            protected override void ExitNode(OraUidFunction node, TContext ctx)
            {
                owner.ExitNodeUidFunction(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraExprAsIdentifier nodes. It keeps no per-node fields, so one instance can
         /// handle any number of such nodes, and all changing state must live in the owner or in
         /// ctx.
         /// </summary>
         class ExprAsIdentifierDelegate : AstDelegate<OraExprAsIdentifier, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner passed here is the provider whose ExprAsIdentifier methods will run for
            /// every hook. The request is used only by the base constructor.
            /// </summary>
            public ExprAsIdentifierDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraExprAsIdentifier node, TContext ctx)
            {
                owner.VisitExprAsIdentifier(node, ctx);
            }

            protected override void BeforeChildren(OraExprAsIdentifier node, TContext ctx)
            {
                owner.BeforeChildrenExprAsIdentifier(node, ctx);
            }

            protected override void AfterChildren(OraExprAsIdentifier node, TContext ctx)
            {
                owner.AfterChildrenExprAsIdentifier(node, ctx);
            }

            protected override void EnterNode(OraExprAsIdentifier node, TContext ctx)
            {
                owner.EnterNodeExprAsIdentifier(node, ctx);
            }

            /// <summary>
            /// ctx is passed by value without ref. If TContext is a struct, changes the owner makes
            /// to its parameter are not carried back through this call.
            /// </summary>
            protected override void ExitNode(OraExprAsIdentifier node, TContext ctx)
            {
                owner.ExitNodeExprAsIdentifier(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraReturningSequenceByRef nodes. There is one override per hook and no
         /// condition, so the owner's five ReturningSequenceByRef methods together see every hook
         /// the base raises for this type.
         /// </summary>
         class ReturningSequenceByRefDelegate : AstDelegate<OraReturningSequenceByRef, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ReturningSequenceByRefDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit delegates wholly to VisitReturningSequenceByRef. An exception thrown there
            /// leaves this override unhandled and reaches whatever invoked the hook.
            /// </summary>
            protected override void Visit(OraReturningSequenceByRef node, TContext ctx)
            {
                owner.VisitReturningSequenceByRef(node, ctx);
            }

            protected override void BeforeChildren(OraReturningSequenceByRef node, TContext ctx)
            {
                owner.BeforeChildrenReturningSequenceByRef(node, ctx);
            }

            protected override void AfterChildren(OraReturningSequenceByRef node, TContext ctx)
            {
                owner.AfterChildrenReturningSequenceByRef(node, ctx);
            }

            protected override void EnterNode(OraReturningSequenceByRef node, TContext ctx)
            {
                owner.EnterNodeReturningSequenceByRef(node, ctx);
            }

            protected override void ExitNode(OraReturningSequenceByRef node, TContext ctx)
            {
                owner.ExitNodeReturningSequenceByRef(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlElement nodes. Like every other adapter here, it pairs one node type
         /// with one suffix on the owner's method names, in this case XmlElement.
         /// </summary>
         class XmlElementDelegate : AstDelegate<OraXmlElement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor only stores the provider for later hook calls. It does not call the
            /// owner, so building a set of delegates triggers no handling by itself.
            /// </summary>
            public XmlElementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraXmlElement node, TContext ctx)
            {
                owner.VisitXmlElement(node, ctx);
            }

            /// <summary>
            /// Before-children and after-children work goes to two distinct owner methods, so logic
            /// placed in BeforeChildrenXmlElement does not run at the AfterChildren point.
            /// </summary>
            protected override void BeforeChildren(OraXmlElement node, TContext ctx)
            {
                owner.BeforeChildrenXmlElement(node, ctx);
            }

            protected override void AfterChildren(OraXmlElement node, TContext ctx)
            {
                owner.AfterChildrenXmlElement(node, ctx);
            }

            protected override void EnterNode(OraXmlElement node, TContext ctx)
            {
                owner.EnterNodeXmlElement(node, ctx);
            }

            protected override void ExitNode(OraXmlElement node, TContext ctx)
            {
                owner.ExitNodeXmlElement(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXMLNamespacesClause nodes. The upper-case XML in the type and method
         /// names must match the owner's method names exactly, because each call is bound by name
         /// at compile time.
         /// </summary>
         class XMLNamespacesClauseDelegate : AstDelegate<OraXMLNamespacesClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XMLNamespacesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// VisitXMLNamespacesClause receives the node as OraXMLNamespacesClause, the exact type
            /// this delegate is parameterized with.
            /// </summary>
            protected override void Visit(OraXMLNamespacesClause node, TContext ctx)
            {
                owner.VisitXMLNamespacesClause(node, ctx);
            }

            protected override void BeforeChildren(OraXMLNamespacesClause node, TContext ctx)
            {
                owner.BeforeChildrenXMLNamespacesClause(node, ctx);
            }

            /// <summary>
            /// AfterChildren is forwarded as-is. Any result the owner builds from the node's
            /// children has to be kept in the owner or in ctx, because these overrides return
            /// nothing.
            /// </summary>
            protected override void AfterChildren(OraXMLNamespacesClause node, TContext ctx)
            {
                owner.AfterChildrenXMLNamespacesClause(node, ctx);
            }

            protected override void EnterNode(OraXMLNamespacesClause node, TContext ctx)
            {
                owner.EnterNodeXMLNamespacesClause(node, ctx);
            }

            protected override void ExitNode(OraXMLNamespacesClause node, TContext ctx)
            {
                owner.ExitNodeXMLNamespacesClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXMLPassingClause nodes. It is kept separate from the namespaces clause
         /// adapter, so handlers for the two clause types live in different owner methods.
         /// </summary>
         class XMLPassingClauseDelegate : AstDelegate<OraXMLPassingClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner and request are taken in the same order as in every other adapter here, so
            /// whatever creates these delegates can build all of them the same way.
            /// </summary>
            public XMLPassingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit is a direct pass-through to VisitXMLPassingClause with no pre- or
            /// post-processing.
            /// </summary>
            protected override void Visit(OraXMLPassingClause node, TContext ctx)
            {
                owner.VisitXMLPassingClause(node, ctx);
            }

            protected override void BeforeChildren(OraXMLPassingClause node, TContext ctx)
            {
                owner.BeforeChildrenXMLPassingClause(node, ctx);
            }

            protected override void AfterChildren(OraXMLPassingClause node, TContext ctx)
            {
                owner.AfterChildrenXMLPassingClause(node, ctx);
            }

            protected override void EnterNode(OraXMLPassingClause node, TContext ctx)
            {
                owner.EnterNodeXMLPassingClause(node, ctx);
            }

            protected override void ExitNode(OraXMLPassingClause node, TContext ctx)
            {
                owner.ExitNodeXMLPassingClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlPi nodes. The owner methods it calls use the XmlPi suffix exactly as
         /// it appears in the node type name.
         /// </summary>
         class XmlPiDelegate : AstDelegate<OraXmlPi, TContext>
        {
            /// <summary>
            /// Provider reference used by all five hooks below. It is never reassigned after the
            /// constructor.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public XmlPiDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraXmlPi node, TContext ctx)
            {
                owner.VisitXmlPi(node, ctx);
            }

            protected override void BeforeChildren(OraXmlPi node, TContext ctx)
            {
                owner.BeforeChildrenXmlPi(node, ctx);
            }

            protected override void AfterChildren(OraXmlPi node, TContext ctx)
            {
                owner.AfterChildrenXmlPi(node, ctx);
            }

            /// <summary>
            /// EnterNodeXmlPi gets the same ctx instance the base passed in. This delegate neither
            /// wraps nor replaces it.
            /// </summary>
            protected override void EnterNode(OraXmlPi node, TContext ctx)
            {
                owner.EnterNodeXmlPi(node, ctx);
            }

            protected override void ExitNode(OraXmlPi node, TContext ctx)
            {
                owner.ExitNodeXmlPi(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlSerialize nodes. The related serialize node types each have their own
         /// adapter and owner methods, so a handler in the XmlSerialize methods does not run for
         /// the AsType, Indent or SizeAssign nodes.
         /// </summary>
         class XmlSerializeDelegate : AstDelegate<OraXmlSerialize, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// This constructor has the same shape as the others: the request goes to the base and
            /// the owner is kept for forwarding.
            /// </summary>
            public XmlSerializeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraXmlSerialize node, TContext ctx)
            {
                owner.VisitXmlSerialize(node, ctx);
            }

            protected override void BeforeChildren(OraXmlSerialize node, TContext ctx)
            {
                owner.BeforeChildrenXmlSerialize(node, ctx);
            }

            /// <summary>
            /// The after-children call goes to AfterChildrenXmlSerialize and runs at whatever point
            /// the base reaches that hook for this node.
            /// </summary>
            protected override void AfterChildren(OraXmlSerialize node, TContext ctx)
            {
                owner.AfterChildrenXmlSerialize(node, ctx);
            }

            protected override void EnterNode(OraXmlSerialize node, TContext ctx)
            {
                owner.EnterNodeXmlSerialize(node, ctx);
            }

            protected override void ExitNode(OraXmlSerialize node, TContext ctx)
            {
                owner.ExitNodeXmlSerialize(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlSerializeAsType nodes. It forwards to the XmlSerializeAsType methods,
         /// which are separate from the XmlSerialize ones, even though the names share a prefix.
         /// </summary>
         class XmlSerializeAsTypeDelegate : AstDelegate<OraXmlSerializeAsType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlSerializeAsTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// The owner's VisitXmlSerializeAsType is the only place where visiting this node does
            /// anything.
            /// </summary>
            protected override void Visit(OraXmlSerializeAsType node, TContext ctx)
            {
                owner.VisitXmlSerializeAsType(node, ctx);
            }

            protected override void BeforeChildren(OraXmlSerializeAsType node, TContext ctx)
            {
                owner.BeforeChildrenXmlSerializeAsType(node, ctx);
            }

            protected override void AfterChildren(OraXmlSerializeAsType node, TContext ctx)
            {
                owner.AfterChildrenXmlSerializeAsType(node, ctx);
            }

            protected override void EnterNode(OraXmlSerializeAsType node, TContext ctx)
            {
                owner.EnterNodeXmlSerializeAsType(node, ctx);
            }

            protected override void ExitNode(OraXmlSerializeAsType node, TContext ctx)
            {
                owner.ExitNodeXmlSerializeAsType(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlSerializeIndent nodes. Each of its five hooks maps one-to-one onto an
         /// owner method with the XmlSerializeIndent suffix.
         /// </summary>
         class XmlSerializeIndentDelegate : AstDelegate<OraXmlSerializeIndent, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlSerializeIndentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraXmlSerializeIndent node, TContext ctx)
            {
                owner.VisitXmlSerializeIndent(node, ctx);
            }

            /// <summary>
            /// The node is passed unchanged, so the owner reads the node's own data through the
            /// OraXmlSerializeIndent type.
            /// </summary>
            protected override void BeforeChildren(OraXmlSerializeIndent node, TContext ctx)
            {
                owner.BeforeChildrenXmlSerializeIndent(node, ctx);
            }

            protected override void AfterChildren(OraXmlSerializeIndent node, TContext ctx)
            {
                owner.AfterChildrenXmlSerializeIndent(node, ctx);
            }

            protected override void EnterNode(OraXmlSerializeIndent node, TContext ctx)
            {
                owner.EnterNodeXmlSerializeIndent(node, ctx);
            }

            protected override void ExitNode(OraXmlSerializeIndent node, TContext ctx)
            {
                owner.ExitNodeXmlSerializeIndent(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraXmlSerializeSizeAssign nodes. Like the others, it contributes only the
         /// routing from hook to owner method and no handling of its own.
         /// </summary>
         class XmlSerializeSizeAssignDelegate : AstDelegate<OraXmlSerializeSizeAssign, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is stored as given, and the delegate's behavior depends entirely on which
            /// provider instance is supplied here.
            /// </summary>
            public XmlSerializeSizeAssignDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraXmlSerializeSizeAssign node, TContext ctx)
            {
                owner.VisitXmlSerializeSizeAssign(node, ctx);
            }

            protected override void BeforeChildren(OraXmlSerializeSizeAssign node, TContext ctx)
            {
                owner.BeforeChildrenXmlSerializeSizeAssign(node, ctx);
            }

            protected override void AfterChildren(OraXmlSerializeSizeAssign node, TContext ctx)
            {
                owner.AfterChildrenXmlSerializeSizeAssign(node, ctx);
            }

            protected override void EnterNode(OraXmlSerializeSizeAssign node, TContext ctx)
            {
                owner.EnterNodeXmlSerializeSizeAssign(node, ctx);
            }

            /// <summary>
            /// ExitNodeXmlSerializeSizeAssign receives the node and context exactly as the base
            /// supplied them.
            /// </summary>
            protected override void ExitNode(OraXmlSerializeSizeAssign node, TContext ctx)
            {
                owner.ExitNodeXmlSerializeSizeAssign(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraAddPolicyClause nodes. It follows the same five-hook forwarding pattern,
         /// with the AddPolicyClause suffix on each owner method.
         /// </summary>
         class AddPolicyClauseDelegate : AstDelegate<OraAddPolicyClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public AddPolicyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit forwards to VisitAddPolicyClause, and nothing in this class decides whether
            /// the node's children are visited.
            /// </summary>
            protected override void Visit(OraAddPolicyClause node, TContext ctx)
            {
                owner.VisitAddPolicyClause(node, ctx);
            }

            protected override void BeforeChildren(OraAddPolicyClause node, TContext ctx)
            {
                owner.BeforeChildrenAddPolicyClause(node, ctx);
            }

            protected override void AfterChildren(OraAddPolicyClause node, TContext ctx)
            {
                owner.AfterChildrenAddPolicyClause(node, ctx);
            }

            protected override void EnterNode(OraAddPolicyClause node, TContext ctx)
            {
                owner.EnterNodeAddPolicyClause(node, ctx);
            }

            protected override void ExitNode(OraAddPolicyClause node, TContext ctx)
            {
                owner.ExitNodeAddPolicyClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraAdvancedIndexCompression nodes. Its hooks are separate from those for
         /// OraIndexCompression and OraCompressAdvanced, so handling meant for all three must be
         /// placed in each set of owner methods.
         /// </summary>
         class AdvancedIndexCompressionDelegate : AstDelegate<OraAdvancedIndexCompression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Only the owner and request are needed to build this delegate, and no node is
            /// involved until the base invokes a hook.
            /// </summary>
            public AdvancedIndexCompressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraAdvancedIndexCompression node, TContext ctx)
            {
                owner.VisitAdvancedIndexCompression(node, ctx);
            }

            protected override void BeforeChildren(OraAdvancedIndexCompression node, TContext ctx)
            {
                owner.BeforeChildrenAdvancedIndexCompression(node, ctx);
            }

            protected override void AfterChildren(OraAdvancedIndexCompression node, TContext ctx)
            {
                owner.AfterChildrenAdvancedIndexCompression(node, ctx);
            }

            protected override void EnterNode(OraAdvancedIndexCompression node, TContext ctx)
            {
                owner.EnterNodeAdvancedIndexCompression(node, ctx);
            }

            /// <summary>
            /// The exit hook passes the node and ctx straight through to
            /// ExitNodeAdvancedIndexCompression.
            /// </summary>
            protected override void ExitNode(OraAdvancedIndexCompression node, TContext ctx)
            {
                owner.ExitNodeAdvancedIndexCompression(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraBitmapJoinIndexClause nodes, routing each hook to the owner's
         /// BitmapJoinIndexClause methods.
         /// </summary>
         class BitmapJoinIndexClauseDelegate : AstDelegate<OraBitmapJoinIndexClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public BitmapJoinIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit has no guard or fallback. If the owner's VisitBitmapJoinIndexClause does
            /// nothing, visiting this node has no effect here.
            /// </summary>
            protected override void Visit(OraBitmapJoinIndexClause node, TContext ctx)
            {
                owner.VisitBitmapJoinIndexClause(node, ctx);
            }

            protected override void BeforeChildren(OraBitmapJoinIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenBitmapJoinIndexClause(node, ctx);
            }

            protected override void AfterChildren(OraBitmapJoinIndexClause node, TContext ctx)
            {
                owner.AfterChildrenBitmapJoinIndexClause(node, ctx);
            }

            protected override void EnterNode(OraBitmapJoinIndexClause node, TContext ctx)
            {
                owner.EnterNodeBitmapJoinIndexClause(node, ctx);
            }

            protected override void ExitNode(OraBitmapJoinIndexClause node, TContext ctx)
            {
                owner.ExitNodeBitmapJoinIndexClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraClusterIndexClause nodes. Its overrides forward one-to-one to the
         /// owner's ClusterIndexClause methods.
         /// </summary>
         class ClusterIndexClauseDelegate : AstDelegate<OraClusterIndexClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ClusterIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraClusterIndexClause node, TContext ctx)
            {
                owner.VisitClusterIndexClause(node, ctx);
            }

            /// <summary>
            /// The before-children point is forwarded to BeforeChildrenClusterIndexClause. This
            /// delegate itself does not touch the node's children.
            /// </summary>
            protected override void BeforeChildren(OraClusterIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenClusterIndexClause(node, ctx);
            }

            protected override void AfterChildren(OraClusterIndexClause node, TContext ctx)
            {
                owner.AfterChildrenClusterIndexClause(node, ctx);
            }

            protected override void EnterNode(OraClusterIndexClause node, TContext ctx)
            {
                owner.EnterNodeClusterIndexClause(node, ctx);
            }

            protected override void ExitNode(OraClusterIndexClause node, TContext ctx)
            {
                owner.ExitNodeClusterIndexClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraCompressAdvanced nodes. Despite the similar name, it calls the
         /// CompressAdvanced methods, not the AdvancedIndexCompression ones.
         /// </summary>
         class CompressAdvancedDelegate : AstDelegate<OraCompressAdvanced, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CompressAdvancedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// VisitCompressAdvanced receives the node typed as OraCompressAdvanced.
            /// </summary>
            protected override void Visit(OraCompressAdvanced node, TContext ctx)
            {
                owner.VisitCompressAdvanced(node, ctx);
            }

            protected override void BeforeChildren(OraCompressAdvanced node, TContext ctx)
            {
                owner.BeforeChildrenCompressAdvanced(node, ctx);
            }

            protected override void AfterChildren(OraCompressAdvanced node, TContext ctx)
            {
                owner.AfterChildrenCompressAdvanced(node, ctx);
            }

            protected override void EnterNode(OraCompressAdvanced node, TContext ctx)
            {
                owner.EnterNodeCompressAdvanced(node, ctx);
            }

            protected override void ExitNode(OraCompressAdvanced node, TContext ctx)
            {
                owner.ExitNodeCompressAdvanced(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraConditionClause nodes. The owner's ConditionClause methods receive every
         /// hook the base raises for this node type.
         /// </summary>
         class ConditionClauseDelegate : AstDelegate<OraConditionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ConditionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit is forwarded unchanged. Whatever the owner does with the clause, this override
            /// neither inspects nor alters it.
            /// </summary>
            protected override void Visit(OraConditionClause node, TContext ctx)
            {
                owner.VisitConditionClause(node, ctx);
            }

            protected override void BeforeChildren(OraConditionClause node, TContext ctx)
            {
                owner.BeforeChildrenConditionClause(node, ctx);
            }

            protected override void AfterChildren(OraConditionClause node, TContext ctx)
            {
                owner.AfterChildrenConditionClause(node, ctx);
            }

            protected override void EnterNode(OraConditionClause node, TContext ctx)
            {
                owner.EnterNodeConditionClause(node, ctx);
            }

            protected override void ExitNode(OraConditionClause node, TContext ctx)
            {
                owner.ExitNodeConditionClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraCreateIndexProperties nodes. Unlike the other adapters, it casts each
         /// node to SqlCreateIndexProperties before calling the owner, so the CreateIndexProperties
         /// methods it reaches are those accepting the SqlCreateIndexProperties type.
         /// </summary>
         class CreateIndexPropertiesDelegate : AstDelegate<OraCreateIndexProperties, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CreateIndexPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// The explicit cast to SqlCreateIndexProperties selects the owner overload for that
            /// type. Every hook in this class applies the same cast, so all five reach methods with
            /// a matching parameter type.
            /// </summary>
            protected override void Visit(OraCreateIndexProperties node, TContext ctx)
            {
                owner.VisitCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
            }

            protected override void BeforeChildren(OraCreateIndexProperties node, TContext ctx)
            {
                owner.BeforeChildrenCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
            }

            protected override void AfterChildren(OraCreateIndexProperties node, TContext ctx)
            {
                owner.AfterChildrenCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
            }

            /// <summary>
            /// This hook applies the same cast as Visit, which keeps EnterNode consistent with the
            /// other four hooks.
            /// </summary>
            protected override void EnterNode(OraCreateIndexProperties node, TContext ctx)
            {
                owner.EnterNodeCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
            }

            protected override void ExitNode(OraCreateIndexProperties node, TContext ctx)
            {
                owner.ExitNodeCreateIndexProperties((SqlCreateIndexProperties)node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraCreateIndexStatement nodes. It passes the Oracle node type without a
         /// cast, unlike the properties adapter above.
         /// </summary>
         class CreateIndexStatementDelegate : AstDelegate<OraCreateIndexStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CreateIndexStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// VisitCreateIndexStatement gets the node and ctx exactly as received.
            /// </summary>
            protected override void Visit(OraCreateIndexStatement node, TContext ctx)
            {
                owner.VisitCreateIndexStatement(node, ctx);
            }

            protected override void BeforeChildren(OraCreateIndexStatement node, TContext ctx)
            {
                owner.BeforeChildrenCreateIndexStatement(node, ctx);
            }

            protected override void AfterChildren(OraCreateIndexStatement node, TContext ctx)
            {
                owner.AfterChildrenCreateIndexStatement(node, ctx);
            }

            protected override void EnterNode(OraCreateIndexStatement node, TContext ctx)
            {
                owner.EnterNodeCreateIndexStatement(node, ctx);
            }

            protected override void ExitNode(OraCreateIndexStatement node, TContext ctx)
            {
                owner.ExitNodeCreateIndexStatement(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraDeferredImmediateInvalidation nodes, forwarding each hook to the
         /// matching DeferredImmediateInvalidation method on the owner.
         /// </summary>
         class DeferredImmediateInvalidationDelegate : AstDelegate<OraDeferredImmediateInvalidation, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public DeferredImmediateInvalidationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit holds no logic. Behavior for this node type is defined only in the owner's
            /// VisitDeferredImmediateInvalidation.
            /// </summary>
            protected override void Visit(OraDeferredImmediateInvalidation node, TContext ctx)
            {
                owner.VisitDeferredImmediateInvalidation(node, ctx);
            }

            protected override void BeforeChildren(OraDeferredImmediateInvalidation node, TContext ctx)
            {
                owner.BeforeChildrenDeferredImmediateInvalidation(node, ctx);
            }

            protected override void AfterChildren(OraDeferredImmediateInvalidation node, TContext ctx)
            {
                owner.AfterChildrenDeferredImmediateInvalidation(node, ctx);
            }

            protected override void EnterNode(OraDeferredImmediateInvalidation node, TContext ctx)
            {
                owner.EnterNodeDeferredImmediateInvalidation(node, ctx);
            }

            protected override void ExitNode(OraDeferredImmediateInvalidation node, TContext ctx)
            {
                owner.ExitNodeDeferredImmediateInvalidation(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraDeleteOrEnableOrDisablePolicy nodes. A single node type covers all three
         /// policy actions here, so any distinction between them has to be made inside the owner's
         /// methods.
         /// </summary>
         class DeleteOrEnableOrDisablePolicyDelegate : AstDelegate<OraDeleteOrEnableOrDisablePolicy, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public DeleteOrEnableOrDisablePolicyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            {
                owner.VisitDeleteOrEnableOrDisablePolicy(node, ctx);
            }

            protected override void BeforeChildren(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            {
                owner.BeforeChildrenDeleteOrEnableOrDisablePolicy(node, ctx);
            }

            protected override void AfterChildren(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            {
                owner.AfterChildrenDeleteOrEnableOrDisablePolicy(node, ctx);
            }

            protected override void EnterNode(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            {
                owner.EnterNodeDeleteOrEnableOrDisablePolicy(node, ctx);
            }

            /// <summary>
            /// ExitNodeDeleteOrEnableOrDisablePolicy is called with the node unchanged, so the
            /// owner can read which action the node holds.
            /// </summary>
            protected override void ExitNode(OraDeleteOrEnableOrDisablePolicy node, TContext ctx)
            {
                owner.ExitNodeDeleteOrEnableOrDisablePolicy(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraIndexCompression nodes. It is kept distinct from the advanced variants,
         /// so these owner methods see only plain index compression nodes routed through this
         /// delegate.
         /// </summary>
         class IndexCompressionDelegate : AstDelegate<OraIndexCompression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IndexCompressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit forwards directly to VisitIndexCompression.
            /// </summary>
            protected override void Visit(OraIndexCompression node, TContext ctx)
            {
                owner.VisitIndexCompression(node, ctx);
            }

            protected override void BeforeChildren(OraIndexCompression node, TContext ctx)
            {
                owner.BeforeChildrenIndexCompression(node, ctx);
            }

            protected override void AfterChildren(OraIndexCompression node, TContext ctx)
            {
                owner.AfterChildrenIndexCompression(node, ctx);
            }

            protected override void EnterNode(OraIndexCompression node, TContext ctx)
            {
                owner.EnterNodeIndexCompression(node, ctx);
            }

            protected override void ExitNode(OraIndexCompression node, TContext ctx)
            {
                owner.ExitNodeIndexCompression(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraIndexSubpartitionClause nodes, mapping each hook onto the owner's
         /// IndexSubpartitionClause methods.
         /// </summary>
         class IndexSubpartitionClauseDelegate : AstDelegate<OraIndexSubpartitionClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IndexSubpartitionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            protected override void Visit(OraIndexSubpartitionClause node, TContext ctx)
            {
                owner.VisitIndexSubpartitionClause(node, ctx);
            }

            protected override void BeforeChildren(OraIndexSubpartitionClause node, TContext ctx)
            {
                owner.BeforeChildrenIndexSubpartitionClause(node, ctx);
            }

            /// <summary>
            /// The after-children hook is forwarded, so the owner can finish work on the
            /// subpartition clause once the base has handled its children.
            /// </summary>
            protected override void AfterChildren(OraIndexSubpartitionClause node, TContext ctx)
            {
                owner.AfterChildrenIndexSubpartitionClause(node, ctx);
            }

            protected override void EnterNode(OraIndexSubpartitionClause node, TContext ctx)
            {
                owner.EnterNodeIndexSubpartitionClause(node, ctx);
            }

            protected override void ExitNode(OraIndexSubpartitionClause node, TContext ctx)
            {
                owner.ExitNodeIndexSubpartitionClause(node, ctx);
            }
        }

         /// <summary>
         /// Adapter for OraLocalDomainIndexClause nodes. Its five overrides forward to the
         /// LocalDomainIndexClause methods on the owner.
         /// </summary>
         class LocalDomainIndexClauseDelegate : AstDelegate<OraLocalDomainIndexClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LocalDomainIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit passes the node to VisitLocalDomainIndexClause without checks.
            /// </summary>
            protected override void Visit(OraLocalDomainIndexClause node, TContext ctx)
            {
                owner.VisitLocalDomainIndexClause(node, ctx);
            }

            protected override void BeforeChildren(OraLocalDomainIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenLocalDomainIndexClause(node, ctx);
            }

            protected override void AfterChildren(OraLocalDomainIndexClause node, TContext ctx)
            {
                owner.AfterChildrenLocalDomainIndexClause(node, ctx);
            }

            protected override void EnterNode(OraLocalDomainIndexClause node, TContext ctx)
            {
                owner.EnterNodeLocalDomainIndexClause(node, ctx);
            }

            protected override void ExitNode(OraLocalDomainIndexClause node, TContext ctx)
            {
                owner.ExitNodeLocalDomainIndexClause(node, ctx);
            }
        }

         partial class LocalPartitionedIndexDelegate : AstDelegate<OraLocalPartitionedIndex, TContext>
        {
            /// <summary>
            /// Provider that receives this delegate's calls for OraLocalPartitionedIndex nodes. It
            /// is readonly and set only by the constructor below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base, and the owner is kept without validation, so a null
            /// owner surfaces as NullReferenceException on the first hook call.
            /// </summary>
            public LocalPartitionedIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
                
            }

            /// <summary>
            /// Visit for OraLocalPartitionedIndex nodes is handled entirely by the owner's
            /// VisitLocalPartitionedIndex, with the node and context passed unchanged.
            /// </summary>
            protected override void Visit(OraLocalPartitionedIndex node, TContext ctx)
            {
                owner.VisitLocalPartitionedIndex(node, ctx);
            }
        }


        #endregion
    }
}
