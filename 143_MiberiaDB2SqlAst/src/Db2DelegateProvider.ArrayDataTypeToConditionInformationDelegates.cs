/*
 * Connects DB2 syntax-tree nodes to the provider's handlers for each node type. Each nested class
 * derives from AstDelegate for one DB2 node type and keeps a reference to the Db2DelegateProvider
 * that built it. It forwards its hooks (Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode) to the owner method named after that hook and that node type. The node and context
 * pass through unchanged. Apart from the owner reference and what the base keeps from the
 * VisitorRequest, the delegates hold no state, so all behavior and any state shared during a
 * traversal live in the owner and in the TContext value. Correlation-name and compound-statement
 * nodes are passed on as their ANSI SQL types, so those DB2 nodes reach the owner's handlers for
 * the ANSI types.
 */
namespace Miberia.DB2.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Routes Db2ArrayDataType nodes to the owner's ArrayDataType methods. The class adds nothing
    /// but forwarding, so changing how array types are handled means editing those owner methods,
    /// not this class.
    /// </summary>
    private class ArrayDataTypeDelegate : AstDelegate<Db2ArrayDataType, TContext>
    {
        /// <summary>
        /// Assigned only in the constructor and read by every hook. There is no null check, so a
        /// null owner surfaces as a NullReferenceException on the first hook call, not at
        /// construction.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the owner explicitly because the hooks call ArrayDataType methods declared on
        /// Db2DelegateProvider. The request goes to the base constructor, which runs before the
        /// owner is stored.
        /// </summary>
        public ArrayDataTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Passes the node and ctx on exactly as received. Nothing is returned, so any result must
        /// be recorded in ctx or in the owner.
        /// </summary>
        protected override void Visit(Db2ArrayDataType node, TContext ctx)
        {
            this.owner.VisitArrayDataType(node, ctx);
        }

        /// <summary>
        /// Forwards to the owner's before-children handler for array types. This delegate does not
        /// choose when it is called; the AstDelegate base does.
        /// </summary>
        protected override void BeforeChildren(Db2ArrayDataType node, TContext ctx)
        {
            this.owner.BeforeChildrenArrayDataType(node, ctx);
        }

        /// <summary>
        /// Counterpart of BeforeChildren, forwarded the same way. Pairing work between the two
        /// hooks is the owner's responsibility, since this class keeps nothing between calls.
        /// </summary>
        protected override void AfterChildren(Db2ArrayDataType node, TContext ctx)
        {
            this.owner.AfterChildrenArrayDataType(node, ctx);
        }

        /// <summary>
        /// Forwards node entry for array types to the owner without any filtering, so every call
        /// the base makes reaches EnterNodeArrayDataType.
        /// </summary>
        protected override void EnterNode(Db2ArrayDataType node, TContext ctx)
        {
            this.owner.EnterNodeArrayDataType(node, ctx);
        }

        /// <summary>
        /// Forwards node exit for array types. Like the other hooks, it adds no state of its own
        /// and has no result.
        /// </summary>
        protected override void ExitNode(Db2ArrayDataType node, TContext ctx)
        {
            this.owner.ExitNodeArrayDataType(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding pattern as the array delegate, for Db2DistinctDataType. Each of the five
    /// hooks calls the owner method whose name ends in DistinctDataType, passing node and ctx
    /// through unchanged.
    /// </summary>
    private class DistinctDataTypeDelegate : AstDelegate<Db2DistinctDataType, TContext>
    {
        /// <summary>
        /// Fixed at construction. A null owner is only detected when a hook runs.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public DistinctDataTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2DistinctDataType node, TContext ctx)
        {
            this.owner.VisitDistinctDataType(node, ctx);
        }

        protected override void BeforeChildren(Db2DistinctDataType node, TContext ctx)
        {
            this.owner.BeforeChildrenDistinctDataType(node, ctx);
        }

        protected override void AfterChildren(Db2DistinctDataType node, TContext ctx)
        {
            this.owner.AfterChildrenDistinctDataType(node, ctx);
        }

        protected override void EnterNode(Db2DistinctDataType node, TContext ctx)
        {
            this.owner.EnterNodeDistinctDataType(node, ctx);
        }

        protected override void ExitNode(Db2DistinctDataType node, TContext ctx)
        {
            this.owner.ExitNodeDistinctDataType(node, ctx);
        }
    }

    /// <summary>
    /// Forwards every hook for Db2GraphicType nodes to the owner's GraphicType methods. The
    /// delegate keeps no state beyond the owner, so it can serve any number of nodes.
    /// </summary>
    private class GraphicTypeDelegate : AstDelegate<Db2GraphicType, TContext>
    {
        /// <summary>
        /// Read by all five hooks and never reassigned after the constructor.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public GraphicTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2GraphicType node, TContext ctx)
        {
            this.owner.VisitGraphicType(node, ctx);
        }

        protected override void BeforeChildren(Db2GraphicType node, TContext ctx)
        {
            this.owner.BeforeChildrenGraphicType(node, ctx);
        }

        protected override void AfterChildren(Db2GraphicType node, TContext ctx)
        {
            this.owner.AfterChildrenGraphicType(node, ctx);
        }

        protected override void EnterNode(Db2GraphicType node, TContext ctx)
        {
            this.owner.EnterNodeGraphicType(node, ctx);
        }

        protected override void ExitNode(Db2GraphicType node, TContext ctx)
        {
            this.owner.ExitNodeGraphicType(node, ctx);
        }
    }

    /// <summary>
    /// Connects Db2LengthUnit nodes to the owner's LengthUnit handlers. The node is passed as its
    /// DB2 type, with no conversion.
    /// </summary>
    private class LengthUnitDelegate : AstDelegate<Db2LengthUnit, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public LengthUnitDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2LengthUnit node, TContext ctx)
        {
            this.owner.VisitLengthUnit(node, ctx);
        }

        protected override void BeforeChildren(Db2LengthUnit node, TContext ctx)
        {
            this.owner.BeforeChildrenLengthUnit(node, ctx);
        }

        protected override void AfterChildren(Db2LengthUnit node, TContext ctx)
        {
            this.owner.AfterChildrenLengthUnit(node, ctx);
        }

        protected override void EnterNode(Db2LengthUnit node, TContext ctx)
        {
            this.owner.EnterNodeLengthUnit(node, ctx);
        }

        protected override void ExitNode(Db2LengthUnit node, TContext ctx)
        {
            this.owner.ExitNodeLengthUnit(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2LongDataType hooks to the owner's LongDataType methods. Renaming one of those
    /// owner methods requires updating the matching call here, because each hook names its target
    /// directly.
    /// </summary>
    private class LongDataTypeDelegate : AstDelegate<Db2LongDataType, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public LongDataTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2LongDataType node, TContext ctx)
        {
            this.owner.VisitLongDataType(node, ctx);
        }

        protected override void BeforeChildren(Db2LongDataType node, TContext ctx)
        {
            this.owner.BeforeChildrenLongDataType(node, ctx);
        }

        protected override void AfterChildren(Db2LongDataType node, TContext ctx)
        {
            this.owner.AfterChildrenLongDataType(node, ctx);
        }

        protected override void EnterNode(Db2LongDataType node, TContext ctx)
        {
            this.owner.EnterNodeLongDataType(node, ctx);
        }

        protected override void ExitNode(Db2LongDataType node, TContext ctx)
        {
            this.owner.ExitNodeLongDataType(node, ctx);
        }
    }

    /// <summary>
    /// Handles Db2ParenthesizedTypedColumnList nodes by forwarding each hook to the owner's
    /// ParenthesizedTypedColumnList methods. Processing of the child columns is left to the owner
    /// and the base traversal.
    /// </summary>
    private class ParenthesizedTypedColumnListDelegate : AstDelegate<Db2ParenthesizedTypedColumnList, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public ParenthesizedTypedColumnListDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            this.owner.VisitParenthesizedTypedColumnList(node, ctx);
        }

        protected override void BeforeChildren(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            this.owner.BeforeChildrenParenthesizedTypedColumnList(node, ctx);
        }

        protected override void AfterChildren(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            this.owner.AfterChildrenParenthesizedTypedColumnList(node, ctx);
        }

        protected override void EnterNode(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            this.owner.EnterNodeParenthesizedTypedColumnList(node, ctx);
        }

        protected override void ExitNode(Db2ParenthesizedTypedColumnList node, TContext ctx)
        {
            this.owner.ExitNodeParenthesizedTypedColumnList(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2RefType nodes to the owner's RefType handlers, passing node and context
    /// unchanged.
    /// </summary>
    private class RefTypeDelegate : AstDelegate<Db2RefType, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public RefTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2RefType node, TContext ctx)
        {
            this.owner.VisitRefType(node, ctx);
        }

        protected override void BeforeChildren(Db2RefType node, TContext ctx)
        {
            this.owner.BeforeChildrenRefType(node, ctx);
        }

        protected override void AfterChildren(Db2RefType node, TContext ctx)
        {
            this.owner.AfterChildrenRefType(node, ctx);
        }

        protected override void EnterNode(Db2RefType node, TContext ctx)
        {
            this.owner.EnterNodeRefType(node, ctx);
        }

        protected override void ExitNode(Db2RefType node, TContext ctx)
        {
            this.owner.ExitNodeRefType(node, ctx);
        }
    }

    /// <summary>
    /// Routes Db2RowDataType nodes to the owner's RowDataType methods. Like its siblings, it
    /// returns nothing and stores nothing per node.
    /// </summary>
    private class RowDataTypeDelegate : AstDelegate<Db2RowDataType, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public RowDataTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2RowDataType node, TContext ctx)
        {
            this.owner.VisitRowDataType(node, ctx);
        }

        protected override void BeforeChildren(Db2RowDataType node, TContext ctx)
        {
            this.owner.BeforeChildrenRowDataType(node, ctx);
        }

        protected override void AfterChildren(Db2RowDataType node, TContext ctx)
        {
            this.owner.AfterChildrenRowDataType(node, ctx);
        }

        protected override void EnterNode(Db2RowDataType node, TContext ctx)
        {
            this.owner.EnterNodeRowDataType(node, ctx);
        }

        protected override void ExitNode(Db2RowDataType node, TContext ctx)
        {
            this.owner.ExitNodeRowDataType(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2SecurityLabelType hooks to the owner's SecurityLabelType methods without
    /// inspecting the node.
    /// </summary>
    private class SecurityLabelTypeDelegate : AstDelegate<Db2SecurityLabelType, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public SecurityLabelTypeDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2SecurityLabelType node, TContext ctx)
        {
            this.owner.VisitSecurityLabelType(node, ctx);
        }

        protected override void BeforeChildren(Db2SecurityLabelType node, TContext ctx)
        {
            this.owner.BeforeChildrenSecurityLabelType(node, ctx);
        }

        protected override void AfterChildren(Db2SecurityLabelType node, TContext ctx)
        {
            this.owner.AfterChildrenSecurityLabelType(node, ctx);
        }

        protected override void EnterNode(Db2SecurityLabelType node, TContext ctx)
        {
            this.owner.EnterNodeSecurityLabelType(node, ctx);
        }

        protected override void ExitNode(Db2SecurityLabelType node, TContext ctx)
        {
            this.owner.ExitNodeSecurityLabelType(node, ctx);
        }
    }

    /// <summary>
    /// Connects Db2TableTypeAnchored nodes to the owner's TableTypeAnchored handlers. It is one of
    /// three table-type delegates here, next to ElementOf and Name, and each one forwards only its
    /// own node type.
    /// </summary>
    private class TableTypeAnchoredDelegate : AstDelegate<Db2TableTypeAnchored, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public TableTypeAnchoredDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2TableTypeAnchored node, TContext ctx)
        {
            this.owner.VisitTableTypeAnchored(node, ctx);
        }

        protected override void BeforeChildren(Db2TableTypeAnchored node, TContext ctx)
        {
            this.owner.BeforeChildrenTableTypeAnchored(node, ctx);
        }

        protected override void AfterChildren(Db2TableTypeAnchored node, TContext ctx)
        {
            this.owner.AfterChildrenTableTypeAnchored(node, ctx);
        }

        protected override void EnterNode(Db2TableTypeAnchored node, TContext ctx)
        {
            this.owner.EnterNodeTableTypeAnchored(node, ctx);
        }

        protected override void ExitNode(Db2TableTypeAnchored node, TContext ctx)
        {
            this.owner.ExitNodeTableTypeAnchored(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2TableTypeElementOf hooks to the owner's TableTypeElementOf methods. The node
    /// type alone decides which handler runs, with no shared path to the other table-type
    /// delegates.
    /// </summary>
    private class TableTypeElementOfDelegate : AstDelegate<Db2TableTypeElementOf, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public TableTypeElementOfDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2TableTypeElementOf node, TContext ctx)
        {
            this.owner.VisitTableTypeElementOf(node, ctx);
        }

        protected override void BeforeChildren(Db2TableTypeElementOf node, TContext ctx)
        {
            this.owner.BeforeChildrenTableTypeElementOf(node, ctx);
        }

        protected override void AfterChildren(Db2TableTypeElementOf node, TContext ctx)
        {
            this.owner.AfterChildrenTableTypeElementOf(node, ctx);
        }

        protected override void EnterNode(Db2TableTypeElementOf node, TContext ctx)
        {
            this.owner.EnterNodeTableTypeElementOf(node, ctx);
        }

        protected override void ExitNode(Db2TableTypeElementOf node, TContext ctx)
        {
            this.owner.ExitNodeTableTypeElementOf(node, ctx);
        }
    }

    /// <summary>
    /// Routes Db2TableTypeName nodes to the owner's TableTypeName methods, unchanged.
    /// </summary>
    private class TableTypeNameDelegate : AstDelegate<Db2TableTypeName, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public TableTypeNameDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2TableTypeName node, TContext ctx)
        {
            this.owner.VisitTableTypeName(node, ctx);
        }

        protected override void BeforeChildren(Db2TableTypeName node, TContext ctx)
        {
            this.owner.BeforeChildrenTableTypeName(node, ctx);
        }

        protected override void AfterChildren(Db2TableTypeName node, TContext ctx)
        {
            this.owner.AfterChildrenTableTypeName(node, ctx);
        }

        protected override void EnterNode(Db2TableTypeName node, TContext ctx)
        {
            this.owner.EnterNodeTableTypeName(node, ctx);
        }

        protected override void ExitNode(Db2TableTypeName node, TContext ctx)
        {
            this.owner.ExitNodeTableTypeName(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2TypeDeclaration hooks to the owner's TypeDeclaration handlers. Nested data-type
    /// nodes inside a declaration are reached through their own delegates, not through this one.
    /// </summary>
    private class TypeDeclarationDelegate : AstDelegate<Db2TypeDeclaration, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public TypeDeclarationDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2TypeDeclaration node, TContext ctx)
        {
            this.owner.VisitTypeDeclaration(node, ctx);
        }

        protected override void BeforeChildren(Db2TypeDeclaration node, TContext ctx)
        {
            this.owner.BeforeChildrenTypeDeclaration(node, ctx);
        }

        protected override void AfterChildren(Db2TypeDeclaration node, TContext ctx)
        {
            this.owner.AfterChildrenTypeDeclaration(node, ctx);
        }

        protected override void EnterNode(Db2TypeDeclaration node, TContext ctx)
        {
            this.owner.EnterNodeTypeDeclaration(node, ctx);
        }

        protected override void ExitNode(Db2TypeDeclaration node, TContext ctx)
        {
            this.owner.ExitNodeTypeDeclaration(node, ctx);
        }
    }

    /// <summary>
    /// Connects Db2AllArgument nodes to the owner's AllArgument methods, with node and ctx passed
    /// through directly.
    /// </summary>
    private class AllArgumentDelegate : AstDelegate<Db2AllArgument, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public AllArgumentDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2AllArgument node, TContext ctx)
        {
            this.owner.VisitAllArgument(node, ctx);
        }

        protected override void BeforeChildren(Db2AllArgument node, TContext ctx)
        {
            this.owner.BeforeChildrenAllArgument(node, ctx);
        }

        protected override void AfterChildren(Db2AllArgument node, TContext ctx)
        {
            this.owner.AfterChildrenAllArgument(node, ctx);
        }

        protected override void EnterNode(Db2AllArgument node, TContext ctx)
        {
            this.owner.EnterNodeAllArgument(node, ctx);
        }

        protected override void ExitNode(Db2AllArgument node, TContext ctx)
        {
            this.owner.ExitNodeAllArgument(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2AnalyzeTableFactor hooks to the owner's AnalyzeTableFactor handlers. The
    /// delegate adds no checks on the node.
    /// </summary>
    private class AnalyzeTableFactorDelegate : AstDelegate<Db2AnalyzeTableFactor, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public AnalyzeTableFactorDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2AnalyzeTableFactor node, TContext ctx)
        {
            this.owner.VisitAnalyzeTableFactor(node, ctx);
        }

        protected override void BeforeChildren(Db2AnalyzeTableFactor node, TContext ctx)
        {
            this.owner.BeforeChildrenAnalyzeTableFactor(node, ctx);
        }

        protected override void AfterChildren(Db2AnalyzeTableFactor node, TContext ctx)
        {
            this.owner.AfterChildrenAnalyzeTableFactor(node, ctx);
        }

        protected override void EnterNode(Db2AnalyzeTableFactor node, TContext ctx)
        {
            this.owner.EnterNodeAnalyzeTableFactor(node, ctx);
        }

        protected override void ExitNode(Db2AnalyzeTableFactor node, TContext ctx)
        {
            this.owner.ExitNodeAnalyzeTableFactor(node, ctx);
        }
    }

    /// <summary>
    /// Unlike most delegates here, this one hands the node to the owner as SqlAsCorrelationName.
    /// The DB2 correlation-name node is therefore handled by the owner's AsCorrelationName methods
    /// that take the ANSI type, and there are no DB2-specific AsCorrelationName handlers to
    /// override.
    /// </summary>
    private class AsCorrelationNameDelegate : AstDelegate<Db2AsCorrelationName, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public AsCorrelationNameDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The explicit cast selects the owner method whose parameter is SqlAsCorrelationName.
        /// Removing the cast would require an overload taking Db2AsCorrelationName.
        /// </summary>
        protected override void Visit(Db2AsCorrelationName node, TContext ctx)
        {
            this.owner.VisitAsCorrelationName((SqlAsCorrelationName)node, ctx);
        }

        /// <summary>
        /// Cast before forwarding, as in Visit, so the before-children handling is shared with ANSI
        /// correlation names.
        /// </summary>
        protected override void BeforeChildren(Db2AsCorrelationName node, TContext ctx)
        {
            this.owner.BeforeChildrenAsCorrelationName((SqlAsCorrelationName)node, ctx);
        }

        /// <summary>
        /// Same cast and forwarding as the other hooks of this class. Every one of its five hooks
        /// passes the ANSI type.
        /// </summary>
        protected override void AfterChildren(Db2AsCorrelationName node, TContext ctx)
        {
            this.owner.AfterChildrenAsCorrelationName((SqlAsCorrelationName)node, ctx);
        }

        /// <summary>
        /// Node entry is forwarded as SqlAsCorrelationName, so the owner sees DB2 and ANSI
        /// correlation names through the same entry handler.
        /// </summary>
        protected override void EnterNode(Db2AsCorrelationName node, TContext ctx)
        {
            this.owner.EnterNodeAsCorrelationName((SqlAsCorrelationName)node, ctx);
        }

        /// <summary>
        /// Node exit uses the same cast, which keeps the entry and exit calls consistent for the
        /// owner.
        /// </summary>
        protected override void ExitNode(Db2AsCorrelationName node, TContext ctx)
        {
            this.owner.ExitNodeAsCorrelationName((SqlAsCorrelationName)node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2AtomicOption hooks to the owner's AtomicOption methods. Unlike the
    /// correlation-name case, the node is passed as its DB2 type.
    /// </summary>
    private class AtomicOptionDelegate : AstDelegate<Db2AtomicOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public AtomicOptionDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2AtomicOption node, TContext ctx)
        {
            this.owner.VisitAtomicOption(node, ctx);
        }

        protected override void BeforeChildren(Db2AtomicOption node, TContext ctx)
        {
            this.owner.BeforeChildrenAtomicOption(node, ctx);
        }

        protected override void AfterChildren(Db2AtomicOption node, TContext ctx)
        {
            this.owner.AfterChildrenAtomicOption(node, ctx);
        }

        protected override void EnterNode(Db2AtomicOption node, TContext ctx)
        {
            this.owner.EnterNodeAtomicOption(node, ctx);
        }

        protected override void ExitNode(Db2AtomicOption node, TContext ctx)
        {
            this.owner.ExitNodeAtomicOption(node, ctx);
        }
    }

    /// <summary>
    /// Routes Db2BoolStyleOption nodes to the owner's BoolStyleOption handlers, passing node and
    /// context unchanged.
    /// </summary>
    private class BoolStyleOptionDelegate : AstDelegate<Db2BoolStyleOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public BoolStyleOptionDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2BoolStyleOption node, TContext ctx)
        {
            this.owner.VisitBoolStyleOption(node, ctx);
        }

        protected override void BeforeChildren(Db2BoolStyleOption node, TContext ctx)
        {
            this.owner.BeforeChildrenBoolStyleOption(node, ctx);
        }

        protected override void AfterChildren(Db2BoolStyleOption node, TContext ctx)
        {
            this.owner.AfterChildrenBoolStyleOption(node, ctx);
        }

        protected override void EnterNode(Db2BoolStyleOption node, TContext ctx)
        {
            this.owner.EnterNodeBoolStyleOption(node, ctx);
        }

        protected override void ExitNode(Db2BoolStyleOption node, TContext ctx)
        {
            this.owner.ExitNodeBoolStyleOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2BuildMissingIndexes hooks to the owner's BuildMissingIndexes methods, with no
    /// state kept between calls.
    /// </summary>
    private class BuildMissingIndexesDelegate : AstDelegate<Db2BuildMissingIndexes, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public BuildMissingIndexesDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2BuildMissingIndexes node, TContext ctx)
        {
            this.owner.VisitBuildMissingIndexes(node, ctx);
        }

        protected override void BeforeChildren(Db2BuildMissingIndexes node, TContext ctx)
        {
            this.owner.BeforeChildrenBuildMissingIndexes(node, ctx);
        }

        protected override void AfterChildren(Db2BuildMissingIndexes node, TContext ctx)
        {
            this.owner.AfterChildrenBuildMissingIndexes(node, ctx);
        }

        protected override void EnterNode(Db2BuildMissingIndexes node, TContext ctx)
        {
            this.owner.EnterNodeBuildMissingIndexes(node, ctx);
        }

        protected override void ExitNode(Db2BuildMissingIndexes node, TContext ctx)
        {
            this.owner.ExitNodeBuildMissingIndexes(node, ctx);
        }
    }

    /// <summary>
    /// Connects Db2ByRef nodes to the owner's ByRef handlers. The node is passed as received.
    /// </summary>
    private class ByRefDelegate : AstDelegate<Db2ByRef, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public ByRefDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2ByRef node, TContext ctx)
        {
            this.owner.VisitByRef(node, ctx);
        }

        protected override void BeforeChildren(Db2ByRef node, TContext ctx)
        {
            this.owner.BeforeChildrenByRef(node, ctx);
        }

        protected override void AfterChildren(Db2ByRef node, TContext ctx)
        {
            this.owner.AfterChildrenByRef(node, ctx);
        }

        protected override void EnterNode(Db2ByRef node, TContext ctx)
        {
            this.owner.EnterNodeByRef(node, ctx);
        }

        protected override void ExitNode(Db2ByRef node, TContext ctx)
        {
            this.owner.ExitNodeByRef(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2CardinalityClause hooks to the owner's CardinalityClause methods. A cardinality
    /// option inside the clause goes to CardinalityOptionDelegate instead, because each delegate is
    /// bound to exactly one node type.
    /// </summary>
    private class CardinalityClauseDelegate : AstDelegate<Db2CardinalityClause, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public CardinalityClauseDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2CardinalityClause node, TContext ctx)
        {
            this.owner.VisitCardinalityClause(node, ctx);
        }

        protected override void BeforeChildren(Db2CardinalityClause node, TContext ctx)
        {
            this.owner.BeforeChildrenCardinalityClause(node, ctx);
        }

        protected override void AfterChildren(Db2CardinalityClause node, TContext ctx)
        {
            this.owner.AfterChildrenCardinalityClause(node, ctx);
        }

        protected override void EnterNode(Db2CardinalityClause node, TContext ctx)
        {
            this.owner.EnterNodeCardinalityClause(node, ctx);
        }

        protected override void ExitNode(Db2CardinalityClause node, TContext ctx)
        {
            this.owner.ExitNodeCardinalityClause(node, ctx);
        }
    }

    /// <summary>
    /// Routes Db2CardinalityOption nodes to the owner's CardinalityOption handlers. This is
    /// separate from the clause delegate, so the two can be handled independently.
    /// </summary>
    private class CardinalityOptionDelegate : AstDelegate<Db2CardinalityOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public CardinalityOptionDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2CardinalityOption node, TContext ctx)
        {
            this.owner.VisitCardinalityOption(node, ctx);
        }

        protected override void BeforeChildren(Db2CardinalityOption node, TContext ctx)
        {
            this.owner.BeforeChildrenCardinalityOption(node, ctx);
        }

        protected override void AfterChildren(Db2CardinalityOption node, TContext ctx)
        {
            this.owner.AfterChildrenCardinalityOption(node, ctx);
        }

        protected override void EnterNode(Db2CardinalityOption node, TContext ctx)
        {
            this.owner.EnterNodeCardinalityOption(node, ctx);
        }

        protected override void ExitNode(Db2CardinalityOption node, TContext ctx)
        {
            this.owner.ExitNodeCardinalityOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2Column hooks to the owner's Column methods. Column lists, delimiters and
    /// parenthesized typed column lists each have their own delegate in this class.
    /// </summary>
    private class ColumnDelegate : AstDelegate<Db2Column, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public ColumnDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2Column node, TContext ctx)
        {
            this.owner.VisitColumn(node, ctx);
        }

        protected override void BeforeChildren(Db2Column node, TContext ctx)
        {
            this.owner.BeforeChildrenColumn(node, ctx);
        }

        protected override void AfterChildren(Db2Column node, TContext ctx)
        {
            this.owner.AfterChildrenColumn(node, ctx);
        }

        protected override void EnterNode(Db2Column node, TContext ctx)
        {
            this.owner.EnterNodeColumn(node, ctx);
        }

        protected override void ExitNode(Db2Column node, TContext ctx)
        {
            this.owner.ExitNodeColumn(node, ctx);
        }
    }

    /// <summary>
    /// Connects Db2ColumnDelimiterOption nodes to the owner's ColumnDelimiterOption handlers
    /// without any conversion.
    /// </summary>
    private class ColumnDelimiterOptionDelegate : AstDelegate<Db2ColumnDelimiterOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public ColumnDelimiterOptionDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2ColumnDelimiterOption node, TContext ctx)
        {
            this.owner.VisitColumnDelimiterOption(node, ctx);
        }

        protected override void BeforeChildren(Db2ColumnDelimiterOption node, TContext ctx)
        {
            this.owner.BeforeChildrenColumnDelimiterOption(node, ctx);
        }

        protected override void AfterChildren(Db2ColumnDelimiterOption node, TContext ctx)
        {
            this.owner.AfterChildrenColumnDelimiterOption(node, ctx);
        }

        protected override void EnterNode(Db2ColumnDelimiterOption node, TContext ctx)
        {
            this.owner.EnterNodeColumnDelimiterOption(node, ctx);
        }

        protected override void ExitNode(Db2ColumnDelimiterOption node, TContext ctx)
        {
            this.owner.ExitNodeColumnDelimiterOption(node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2ColumnList hooks to the owner's ColumnList methods. The individual columns are
    /// handled by ColumnDelegate when the traversal reaches them.
    /// </summary>
    private class ColumnListDelegate : AstDelegate<Db2ColumnList, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public ColumnListDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2ColumnList node, TContext ctx)
        {
            this.owner.VisitColumnList(node, ctx);
        }

        protected override void BeforeChildren(Db2ColumnList node, TContext ctx)
        {
            this.owner.BeforeChildrenColumnList(node, ctx);
        }

        protected override void AfterChildren(Db2ColumnList node, TContext ctx)
        {
            this.owner.AfterChildrenColumnList(node, ctx);
        }

        protected override void EnterNode(Db2ColumnList node, TContext ctx)
        {
            this.owner.EnterNodeColumnList(node, ctx);
        }

        protected override void ExitNode(Db2ColumnList node, TContext ctx)
        {
            this.owner.ExitNodeColumnList(node, ctx);
        }
    }

    /// <summary>
    /// Like the correlation-name delegate, this one passes its node as the ANSI type. Each hook
    /// casts Db2CompoundStat to SqlCompoundStat, so DB2 compound statements use the owner's
    /// CompoundStat handlers for ANSI compound statements.
    /// </summary>
    private class CompoundStatDelegate : AstDelegate<Db2CompoundStat, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public CompoundStatDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The cast makes the call bind to the VisitCompoundStat overload taking SqlCompoundStat.
        /// Dropping it would change which owner method receives the node.
        /// </summary>
        protected override void Visit(Db2CompoundStat node, TContext ctx)
        {
            this.owner.VisitCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Cast and forward, as in Visit, so before-children work for DB2 compound statements is
        /// the same as for ANSI ones.
        /// </summary>
        protected override void BeforeChildren(Db2CompoundStat node, TContext ctx)
        {
            this.owner.BeforeChildrenCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Same cast for after-children, keeping the pair of children hooks on the ANSI handlers.
        /// </summary>
        protected override void AfterChildren(Db2CompoundStat node, TContext ctx)
        {
            this.owner.AfterChildrenCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Node entry is forwarded as SqlCompoundStat, matching the other four hooks of this class.
        /// </summary>
        protected override void EnterNode(Db2CompoundStat node, TContext ctx)
        {
            this.owner.EnterNodeCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Node exit is also cast, so entry and exit always reach the same family of owner
        /// handlers.
        /// </summary>
        protected override void ExitNode(Db2CompoundStat node, TContext ctx)
        {
            this.owner.ExitNodeCompoundStat((SqlCompoundStat)node, ctx);
        }
    }

    /// <summary>
    /// Forwards Db2CompressOption hooks to the owner's CompressOption methods, with the node passed
    /// as its DB2 type.
    /// </summary>
    private class CompressOptionDelegate : AstDelegate<Db2CompressOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;

        public CompressOptionDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(Db2CompressOption node, TContext ctx)
        {
            this.owner.VisitCompressOption(node, ctx);
        }

        protected override void BeforeChildren(Db2CompressOption node, TContext ctx)
        {
            this.owner.BeforeChildrenCompressOption(node, ctx);
        }

        protected override void AfterChildren(Db2CompressOption node, TContext ctx)
        {
            this.owner.AfterChildrenCompressOption(node, ctx);
        }

        protected override void EnterNode(Db2CompressOption node, TContext ctx)
        {
            this.owner.EnterNodeCompressOption(node, ctx);
        }

        protected override void ExitNode(Db2CompressOption node, TContext ctx)
        {
            this.owner.ExitNodeCompressOption(node, ctx);
        }
    }

    private partial class ConditionInformationDelegate : AstDelegate<Db2ConditionInformation, TContext>
    {
        /// <summary>
        /// Holds the provider that created this delegate for Db2ConditionInformation nodes. It is
        /// set only by the constructor and is readonly after that.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the owning provider and the visitor request. The request goes to the AstDelegate
        /// base constructor before the owner is stored, in the same order as every other delegate
        /// here.
        /// </summary>
        public ConditionInformationDelegate(
            Db2DelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            // No null check is made here, so a null owner is only noticed when a member
            // dereferences it.
            this.owner = owner;
        }
    }
}
