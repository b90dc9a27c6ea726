/*
 * Represents an annotated right-hand side made of one star-expression list, and supplies the
 * construction, slot, copy, rewrite, serialization and builder machinery the AST library drives on
 * every node. Public creation goes through the internal constructors, which null-check the child
 * and then chain to a protected constructor that stores it, while the error-node constructors
 * never set it. The child is exposed as slot 0, written by Serializer, and rebuilt by Copy,
 * Replace and Builder.BuildImpl, each of which asks PyEmit for a new node instead of changing this
 * one.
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
    public class PyAnnotatedStars : PyAnnotatedRhs
    {
        /// <summary>
        /// Sole child; set by the non-error constructors and left unassigned by the error-node
        /// constructors.
        /// </summary>
        public readonly PyStarExprs StarExprs;
        /// <summary>
        /// Returned as Serializer.Key so serialized data can be matched back to this node type when
        /// read.
        /// </summary>
        private const long uniqueKey = 638309936253294560L;

        /// <summary>
        /// The node's name is taken straight from its star-expression child.
        /// </summary>
        public override string GetName() => StarExprs.GetName();

        [ExcludeFromCodeCoverage]
        internal PyAnnotatedStars(PyStarExprs starExprs) : this(MemberValidation(starExprs) ? starExprs : default, default) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarExprs starExprs)
        {
            string? missingMember = null;
            if (starExprs is null)
                missingMember = "StarExprs";
            if (missingMember is not null)
                throw new ArgumentNullException(missingMember, "PyAnnotatedStars must not contain null members.");
            return true;
        }
        public const string NodeName = "AnnotatedStars";
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(PyStarExprs starExprs, int __filler) : base(0) {
            StarExprs = starExprs;
        }
        [ExcludeFromCodeCoverage]
        internal PyAnnotatedStars(PyStarExprs starExprs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starExprs) ? starExprs : default) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(ref LocationInfo locationInfo, PyStarExprs starExprs) : base(ref locationInfo, false) {
            StarExprs = starExprs;
        }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedStars(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotatedStars(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory427 factory;
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedStars(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AnnotatedStars;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill((ICompound)StarExprs);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PyAnnotatedStars, PyAnnotatedStars.Builder> Factory => factory ?? (factory = new Factory427());
        [ExcludeFromCodeCoverage]
        public PyAnnotatedStars Copy(Sequence<PyStarExpr, PyComma> starExprs = default, bool? comma = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Passes the sequence and comma overrides on to StarExprs.Copy and wraps the returned
            // child in a fresh node, leaving this node untouched.
            var copyNode = PyEmit.Instance.CreateAnnotatedStars(StarExprs.Copy(starExprs: starExprs, comma: comma, trackerTokenSource: trackerTokenSource));
            // Links the copy to this node through TrackCopy with the caller's token source.
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateAnnotatedStars(ctx.Apply(StarExprs));

        [ExcludeFromCodeCoverage]
        private class Factory427 : Zenletia.Common.AST.Factory<PyAnnotatedStars, PyAnnotatedStars.Builder>
        {
            protected override PyAnnotatedStars CreateErrorNode(ref LocationInfo location) => new PyAnnotatedStars(ref location);

            protected override PyAnnotatedStars CreateErrorNode(Sequence<PlainAtom> text) => new PyAnnotatedStars(text);

            public override PyAnnotatedStars.Builder CreateBuilder(PyAnnotatedStars node) => new PyAnnotatedStars.Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyAnnotatedStars>
        {
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(PyAnnotatedStars node, SerializerContext ctx)
            {
                // Writes only the child; CreateObject reads that single child back in the same
                // order.
                ctx.Write(node.StarExprs);
            }

            [ExcludeFromCodeCoverage]
            protected override PyAnnotatedStars CreateObject(SerializerContext ctx) => new PyAnnotatedStars((PyStarExprs)ctx.Read(), default);
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAnnotatedStars>
        {
            /// <summary>
            /// Holds either a plain child value or a nested child builder; BuildImpl prefers the
            /// builder when one is attached.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyStarExprs> starExprs;

            public Builder(PyAnnotatedStars origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeding from the origin lets the builder start as an edit of an existing
                    // node.
                    this.starExprs.Value = origin.StarExprs;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => PyConstants.AnnotatedStars;

            public PyStarExprs StarExprs
            {
                [ExcludeFromCodeCoverage]
                get => this.starExprs.Value;
                [ExcludeFromCodeCoverage]
                set => this.starExprs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarExprs value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarExprs
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarExprs, TNode, TBuilder>(factory, ref this.starExprs);
            [ExcludeFromCodeCoverage]
            public PyStarExprs.Builder GetStarExprsBuilder() => this.GetStarExprsBuilder<PyStarExprs, PyStarExprs.Builder>(AST.PyStarExprs.Factory);
            [ExcludeFromCodeCoverage]
            public void SetStarExprsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyStarExprs
                => this.starExprs.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<PyStarExprs> GetStarExprsSlot()
                => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.starExprs);
            [ExcludeFromCodeCoverage]
            protected override PyAnnotatedStars BuildImpl()
            {
                try
                {
                    // A nested child builder is built first if present, otherwise the stored value
                    // is used; no Origin shortcut is taken, so an edited node is recreated through
                    // PyEmit rather than Copy.
                    return PyEmit.Instance.AnnotatedStars(this.starExprs.Builder?.Build() ?? this.starExprs.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // A null child reaching PyEmit is rethrown as the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
