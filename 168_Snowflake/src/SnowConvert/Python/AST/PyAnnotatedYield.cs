/*
 * Wraps one yield expression as an annotated right-hand side and provides the node machinery the
 * AST library relies on: null-checked internal constructors, a single child slot, copy and replace
 * through PyEmit, a keyed serializer and a builder. Builders seeded from an existing node finish
 * through Copy so the result stays linked to that node, while fresh builders create the node
 * through PyEmit directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

#pragma warning disable
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAnnotatedYield : PyAnnotatedRhs
    {
        /// <summary>
        /// Sole child; assigned by the non-error constructors and left unassigned by the error-node
        /// ones.
        /// </summary>
        public readonly PyYieldExpr YieldExpr;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638309936253295470L;

        /// <summary>
        /// Name comes from the yield expression child.
        /// </summary>
        public override string GetName() => YieldExpr.GetName();

        [ExcludeFromCodeCoverage]
        internal PyAnnotatedYield(PyYieldExpr yieldExpr) : this(MemberValidation(yieldExpr) ? yieldExpr : default, default) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyYieldExpr yieldExpr)
        {
            string? missingMember = null;
            if (yieldExpr is null)
                missingMember = "YieldExpr";
            if (missingMember is not null)
                throw new ArgumentNullException(missingMember, "PyAnnotatedYield must not contain null members.");
            return true;
        }
        public const string NodeName = "AnnotatedYield";
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(PyYieldExpr yieldExpr, int __filler) : base(0) {
            YieldExpr = yieldExpr;
        }
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedYield(PyYieldExpr yieldExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(yieldExpr) ? yieldExpr : default) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(ref LocationInfo locationInfo, PyYieldExpr yieldExpr) : base(ref locationInfo, false) {
            YieldExpr = yieldExpr;
        }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedYield(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedYield(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Built on the first read of Factory and cached here.
        /// </summary>
        private static Factory428 factory;
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedYield(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AnnotatedYield;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the only slot, in step with SlotCount 1; other indices throw.
                case 0: return slot.Fill((ICompound)YieldExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PyAnnotatedYield, PyAnnotatedYield.Builder> Factory => factory ?? (factory = new Factory428());
        [ExcludeFromCodeCoverage]
        public PyAnnotatedYield Copy(PyYieldExpr yieldExpr = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current child: Copy() yields a new node sharing the same
            // yield expression, while Copy(other) swaps in other.
            var copyNode = PyEmit.Instance.CreateAnnotatedYield(yieldExpr ?? this.YieldExpr);
            // Records the copy against this node via TrackCopy using the caller's token source.
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateAnnotatedYield(ctx.Apply(YieldExpr));

        [ExcludeFromCodeCoverage]
        private class Factory428 : Zenletia.Common.AST.Factory<PyAnnotatedYield, PyAnnotatedYield.Builder>
        {
            protected override PyAnnotatedYield CreateErrorNode(ref LocationInfo location) => new PyAnnotatedYield(ref location);

            protected override PyAnnotatedYield CreateErrorNode(Sequence<PlainAtom> text) => new PyAnnotatedYield(text);

            public override PyAnnotatedYield.Builder CreateBuilder(PyAnnotatedYield node) => new PyAnnotatedYield.Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAnnotatedYield>
        {
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(PyAnnotatedYield node, SerializerContext ctx)
            {
                // Only the child is written; CreateObject reads that one child back.
                ctx.Write(node.YieldExpr);
            }

            [ExcludeFromCodeCoverage]
            protected override PyAnnotatedYield CreateObject(SerializerContext ctx) => new PyAnnotatedYield((PyYieldExpr)ctx.Read(), default);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAnnotatedYield>
        {
            /// <summary>
            /// Holds either a plain child value or a nested builder for it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyYieldExpr> yieldExpr;

            public Builder(PyAnnotatedYield origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the member so the builder starts from the origin's yield expression.
                    this.yieldExpr.Value = origin.YieldExpr;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => PyConstants.AnnotatedYield;

            public PyYieldExpr YieldExpr
            {
                [ExcludeFromCodeCoverage]
                get => this.yieldExpr.Value;
                [ExcludeFromCodeCoverage]
                set => this.yieldExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "YieldExpr value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyYieldExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyYieldExpr, TNode, TBuilder>(factory, ref this.yieldExpr);
            [ExcludeFromCodeCoverage]
            public void SetYieldExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyYieldExpr
                => this.yieldExpr.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<PyYieldExpr> GetYieldExprSlot()
                => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.yieldExpr);
            [ExcludeFromCodeCoverage]
            protected override PyAnnotatedYield BuildImpl()
            {
                // With an origin, the result is a copy of it carrying the member's current value
                // and the builder's CopyTrackerToken, keeping the copy linked to the node being
                // edited.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(yieldExpr: this.yieldExpr.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Fresh builders create the node directly; a missing member makes PyEmit throw
                    // ArgumentNullException.
                    return PyEmit.Instance.AnnotatedYield(this.yieldExpr.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // That exception is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
