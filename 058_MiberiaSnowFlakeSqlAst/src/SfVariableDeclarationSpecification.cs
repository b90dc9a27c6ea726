/*
 * Represents a variable declaration specification as an immutable syntax node that pairs a
 * declaration mode with an expression, both of them required. The validating constructors reject a
 * null mode or expression, while the serializer and error constructors skip that check. GetSlot
 * exposes mode then expr, and the nested Serializer writes and reads them in that order. Copy,
 * Replace and the Builder all produce new nodes through SfEmit, and the Builder can either set
 * each member directly or nest a builder for it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfVariableDeclarationSpecification : SfCompound
    {
        public readonly SfVariableDeclarationMode Mode;
        public readonly SqlExpr Expr;
        public const string NodeName = "VariableDeclarationSpecification";
        /// <summary>
        /// Created on the first read of Factory and kept here for later reads.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized records to this node type.
        /// </summary>
        const long uniqueKey = 639276724023086965L;
        /// <param name="mode">Must not be null</param>
        /// <param name="expr">Must not be null</param>
        [ExcludeFromCodeCoverage]
        internal SfVariableDeclarationSpecification(SfVariableDeclarationMode mode, SqlExpr expr) : this(MemberValidation(mode, expr) ? mode : null, expr, 0) { }
        /// <summary>
        /// Checks mode before expr and names only the first null one, so when both are null the
        /// exception names Mode. It returns true or throws, which means the ternary in the
        /// constructor initializers always yields mode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfVariableDeclarationMode mode, SqlExpr expr)
        {
            string parameterName =
            mode == null ? "Mode"
            : expr == null ? "Expr"
            : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "SfVariableDeclarationSpecification must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// This constructor exists only to inform the compiler to initialize this field
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationSpecification(SfVariableDeclarationMode mode, SqlExpr expr, int __filler) : base(0) { Mode = mode; Expr = expr; }
        /// <summary>
        /// Validates first, then chains to the location-aware constructor, which passes false for
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfVariableDeclarationSpecification(SfVariableDeclarationMode mode, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(mode, expr) ? mode : null, expr)
        { }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationSpecification(ref LocationInfo locationInfo, SfVariableDeclarationMode mode, SqlExpr expr) : base(ref locationInfo, false)
        { Mode = mode; Expr = expr; }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SfVariableDeclarationSpecification(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Every node built this way is flagged as an error. NodeFactory uses this overload and the
        /// text overload, and neither sets Mode or Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfVariableDeclarationSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationSpecification(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.VariableDeclarationSpecification;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) { return slot.Fill(Mode); }
            if (index == 1) { return slot.Fill(Expr); }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        public static Factory<SfVariableDeclarationSpecification, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public SfVariableDeclarationSpecification Copy(SfVariableDeclarationMode mode = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfVariableDeclarationSpecification copy = SfEmit.Instance.CreateVariableDeclarationSpecification(
                mode!=null? mode : Mode, expr!=null? expr : Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateVariableDeclarationSpecification(ctx.Apply(Mode), ctx.Apply(Expr));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfVariableDeclarationSpecification, Builder>
        {
            protected override SfVariableDeclarationSpecification CreateErrorNode(ref LocationInfo location) { return new SfVariableDeclarationSpecification(ref location); }
            protected override SfVariableDeclarationSpecification CreateErrorNode(Sequence<PlainAtom> text) { return new SfVariableDeclarationSpecification(text); }
            public override Builder CreateBuilder(SfVariableDeclarationSpecification node) { return new Builder(node); }
        }
        /// <summary>
        /// The Export attribute lets a MEF container discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfVariableDeclarationSpecification>
        {
            public override long Key => SfVariableDeclarationSpecification.uniqueKey;
            protected override void WriteChildren(SfVariableDeclarationSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.Mode);
                ctx.Write(node.Expr);
            }
            /// <summary>
            /// The reads must follow the order used in WriteChildren. This uses the filler
            /// constructor, so a deserialized node is not null-checked.
            /// </summary>
            protected override SfVariableDeclarationSpecification CreateObject(SerializerContext ctx)
            {
                return new SfVariableDeclarationSpecification((SfVariableDeclarationMode)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfVariableDeclarationSpecification>
        {
            Member<SfVariableDeclarationMode> mode;
            Member<SqlExpr> expr;
            /// <summary>
            /// Seeds both members from an existing node, so building without changes reproduces its
            /// mode and expression.
            /// </summary>
            public Builder(SfVariableDeclarationSpecification origin = null) : base(origin) { 
                if(origin != null) {
                    this.mode.Value = origin.Mode;
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId => SfConstants.VariableDeclarationSpecification;
            /// <summary>
            /// A null mode throws as soon as it is set, rather than at build time.
            /// </summary>
            public SfVariableDeclarationMode Mode { get => mode.Value; set => mode.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Mode value can't be null."), this); }
            public TBuilder GetModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfVariableDeclarationMode where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref mode);
            public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfVariableDeclarationMode => mode.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the builder's field, so the proxy works on
            /// the slot without capturing state.
            /// </summary>
            public MemberProxy<SfVariableDeclarationMode> GetModeSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.mode);
            /// <summary>
            /// A null expression throws as soon as it is set, just like Mode.
            /// </summary>
            public SqlExpr Expr { get => expr.Value; set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Expr value can't be null."), this); }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => expr.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.expr);
            /// <summary>
            /// With an origin, the node is copied and either member may differ. Without one, the
            /// emitter receives the mode and expression, and unlike the USING TEMPLATE builder, no
            /// comments are passed. An ArgumentNullException from that emitter call is rethrown
            /// through GetMissingMemberException.
            /// </summary>
            protected override SfVariableDeclarationSpecification BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(mode.GetValue(), expr.GetValue(), CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.VariableDeclarationSpecification(mode.GetValue(), expr.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }

}
