/*
 * Holds an immutable syntax-tree node made of a SqlKeyword and an OraPlBoundsClauseLowerUpper
 * child, and supplies the ways to create, walk, copy, serialize and build it. The internal
 * constructors check that both children are non-null before storing them. The protected filler and
 * location constructors store the children without checks. The remaining constructors hand a
 * location, error flag, plain text or atom to the base class, and the factory uses some of them
 * for error nodes. GetSlot exposes the children in a fixed order, Range then
 * BoundsClauseLowerUpper, and the serializer writes and reads them in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlRangeBoundsClauseLowerUpper : OraCompound
    {
        /// <summary>
        /// Assigned only in constructors; it is non-null on the validated paths but stays null in
        /// nodes made by the constructors that store no children.
        /// </summary>
        public readonly SqlKeyword Range;
        public readonly OraPlBoundsClauseLowerUpper BoundsClauseLowerUpper;

        public const string NodeName = "PlRangeBoundsClauseLowerUpper";
        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; each node type in this document has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723780456863L;

        [ExcludeFromCodeCoverage]
        internal OraPlRangeBoundsClauseLowerUpper(SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper)
            : this(MemberValidation(range, boundsClauseLowerUpper) ? range : null, boundsClauseLowerUpper, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking Range before
        /// BoundsClauseLowerUpper, so with both null the parameter name is "Range"; otherwise it
        /// returns true. Returning bool lets it run inside a this(...) chain, where the ternary
        /// then always passes range through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper)
        {
            string stemp = null;
            if (range == null) stemp = "Range";
            else if (boundsClauseLowerUpper == null) stemp = "BoundsClauseLowerUpper";
            if (stemp != null) throw new ArgumentNullException(stemp, "OraPlRangeBoundsClauseLowerUpper must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without validation; the unused int only gives this overload a
        /// signature distinct from the internal one. The serializer calls it, so deserialized nodes
        /// skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRangeBoundsClauseLowerUpper(SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper, int __filler)
            : base(0)
        {
            Range = range;
            BoundsClauseLowerUpper = boundsClauseLowerUpper;
        }

        /// <summary>
        /// Runs the same validation as the first constructor but also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRangeBoundsClauseLowerUpper(SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(range, boundsClauseLowerUpper) ? range : null, boundsClauseLowerUpper)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRangeBoundsClauseLowerUpper(ref LocationInfo locationInfo, SqlKeyword range, OraPlBoundsClauseLowerUpper boundsClauseLowerUpper)
            : base(ref locationInfo, false)
        {
            Range = range;
            BoundsClauseLowerUpper = boundsClauseLowerUpper;
        }

        /// <summary>
        /// Stores no children, so with isError true both fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRangeBoundsClauseLowerUpper(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The factory's text-based error node; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRangeBoundsClauseLowerUpper(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The factory's location-based error node; it always passes isError true and leaves both
        /// children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRangeBoundsClauseLowerUpper(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRangeBoundsClauseLowerUpper(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => OraConstants.PlRangeBoundsClauseLowerUpper;

        /// <summary>
        /// Index 0 yields Range and index 1 yields BoundsClauseLowerUpper, matching SlotCount of 2,
        /// and any other index throws. Adding a child means changing this switch, SlotCount, the
        /// serializer and the builder together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Range);
                case 1: return slot.Fill(BoundsClauseLowerUpper);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlRangeBoundsClauseLowerUpper, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a new node and leaves this one unchanged. Range always comes from this node, and
        /// a null argument keeps the current child because of the ?? operator, so Copy cannot clear
        /// a child. TrackCopy then receives the new node and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlRangeBoundsClauseLowerUpper Copy(OraPlBoundsClauseLowerUpper boundsClauseLowerUpper = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newnode = OraEmit.Instance.CreatePlRangeBoundsClauseLowerUpper(this.Range, boundsClauseLowerUpper ?? this.BoundsClauseLowerUpper);
            TrackCopy(newnode, trackerTokenSource);
            return newnode;
        }

        /// <summary>
        /// Unlike Copy, this passes both children through ctx.Apply, so Range can be replaced too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreatePlRangeBoundsClauseLowerUpper(ctx.Apply(Range), ctx.Apply(BoundsClauseLowerUpper));

        /// <summary>
        /// Error nodes come from the location and text constructors, and CreateBuilder makes an
        /// existing node the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlRangeBoundsClauseLowerUpper, Builder>
        {
            protected override OraPlRangeBoundsClauseLowerUpper CreateErrorNode(ref LocationInfo location)
                => new OraPlRangeBoundsClauseLowerUpper(ref location);

            protected override OraPlRangeBoundsClauseLowerUpper CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlRangeBoundsClauseLowerUpper(text);

            public override Builder CreateBuilder(OraPlRangeBoundsClauseLowerUpper node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlRangeBoundsClauseLowerUpper>
        {
            public override long Key => OraPlRangeBoundsClauseLowerUpper.uniqueKey;

            /// <summary>
            /// Writes Range first, then BoundsClauseLowerUpper. CreateObject reads them in that
            /// same order, and because C# evaluates arguments left to right, the first Read becomes
            /// Range. Swapping either order would cast the wrong child.
            /// </summary>
            protected override void WriteChildren(OraPlRangeBoundsClauseLowerUpper node, SerializerContext ctx)
            {
                ctx.Write(node.Range);
                ctx.Write(node.BoundsClauseLowerUpper);
            }

            protected override OraPlRangeBoundsClauseLowerUpper CreateObject(SerializerContext ctx)
                => new OraPlRangeBoundsClauseLowerUpper((SqlKeyword)ctx.Read(), (OraPlBoundsClauseLowerUpper)ctx.Read(), 0);
        }

        /// <summary>
        /// Tracks only BoundsClauseLowerUpper as a member. Range is not held by the builder, so it
        /// is taken from the origin node when there is one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlRangeBoundsClauseLowerUpper>
        {
            private BaseBuilder.Member<OraPlBoundsClauseLowerUpper> boundsClauseLowerUpper;
            public Builder(OraPlRangeBoundsClauseLowerUpper origin = null)
                : base(origin)
            {
                // Seeds the member from the origin so a build with no changes reuses the origin's
                // child.
                if (origin != null)
                {
                    this.boundsClauseLowerUpper.Value = origin.BoundsClauseLowerUpper;
                }
            }

            public override int TypeId
                => OraConstants.PlRangeBoundsClauseLowerUpper;

            public OraPlBoundsClauseLowerUpper BoundsClauseLowerUpper
            {
                get
                {
                    return this.boundsClauseLowerUpper.Value;
                }
                set
                {
                    // Null is rejected, so a builder member set this way is never null.
                    this.boundsClauseLowerUpper.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BoundsClauseLowerUpper value can't be null."), this);
                }
            }

            public TBuilder GetBoundsClauseLowerUpperBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlBoundsClauseLowerUpper
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.boundsClauseLowerUpper);
            }

            public void SetBoundsClauseLowerUpperBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlBoundsClauseLowerUpper
            {
                boundsClauseLowerUpper.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlBoundsClauseLowerUpper> GetBoundsClauseLowerUpperSlot()
            {
                // The static lambda returns a ref to this builder's own field, so the proxy reads
                // and writes the member in place without capturing any state.
                return CreateMemberProxy(this, static builder => ref builder.boundsClauseLowerUpper);
            }

            /// <summary>
            /// With an origin, this delegates to Copy, where a null member value keeps the origin's
            /// child. Without an origin, it calls OraEmit with the member and the builder's
            /// Comments, and turns an ArgumentNullException into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraPlRangeBoundsClauseLowerUpper BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(boundsClauseLowerUpper.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.PlRangeBoundsClauseLowerUpper(boundsClauseLowerUpper.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
