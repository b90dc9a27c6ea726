/*
 * Models a storage clause item with a keyword child and a size clause child, exposed as two
 * ordered slots. Construction checks both children for null before assigning them, and Copy and
 * Replace produce new nodes through OraEmit. The serializer writes keyword then size and reads
 * them back in that order. The builder handles only the size, holding it in a member that can take
 * either a finished size clause or a nested builder. Building then either copies an origin node or
 * calls OraEmit.Initial with the size and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Builder = Miberia.Ora.Sql.Ast.OraInitial.Builder;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The keyword and size clause are readonly, so the node does not change after construction.
    /// </summary>
    public class OraInitial : OraStorageClauseItem
    {
        public readonly OraKeyword Initial;
        public readonly OraSizeClause Size;

        #region Ast

        #region Construction

        /// <summary>
        /// Validation runs in the chained initializer; it throws on a null child or returns true so
        /// initial passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInitial(OraKeyword initial, OraSizeClause size) :
            this(MemberValidation(initial, size) ? initial : null, size, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword initial, OraSizeClause size)
        {
            // Initial is tested first, so with both children null the exception names Initial.
            var paramName = initial == null ? nameof(Initial) : size == null ? nameof(Size) : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"OraInitial must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked assignment used by the serializer. The int parameter exists only to keep this
        /// overload separate from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInitial(OraKeyword initial, OraSizeClause size, int __filler) :
            base(0)
        {
            Initial = initial;
            Size = size;
        }

        /// <summary>
        /// Validates as above, keeps the source location and passes false so the node is not
        /// flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInitial(OraKeyword initial, OraSizeClause size, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(initial, size) ? initial : null, size)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraInitial(ref LocationInfo locationInfo, OraKeyword initial, OraSizeClause size) :
            base(ref locationInfo, false)
        {
            Initial = initial;
            Size = size;
        }

        /// <summary>
        /// No children are set, and the error flag comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInitial(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraInitial(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-only error node with null children, used by the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInitial(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraInitial(PlainAtom node) : base(node) { }

        #endregion

        #region Children

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.Initial;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the size, matching SlotCount and the serialization
            // order. Other indexes throw.
            if (index == 0) return slot.Fill(Initial);
            if (index == 1) return slot.Fill(Size);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        public new const string NodeName = "Initial";

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraInitial, Builder>
        {
            protected override OraInitial CreateErrorNode(ref LocationInfo location) => new OraInitial(ref location);

            protected override OraInitial CreateErrorNode(Sequence<PlainAtom> text) => new OraInitial(text);

            public override Builder CreateBuilder(OraInitial node) => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created lazily and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraInitial, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public OraInitial Copy(OraSizeClause size = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateInitial(this.Initial, size ?? this.Size);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Rebuilds through OraEmit after passing each child through ctx.Apply in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateInitial(ctx.Apply(Initial), ctx.Apply(Size));

        #endregion

        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInitial>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order here must match the two Read calls in CreateObject, or the casts there
            /// would get the wrong child.
            /// </summary>
            protected override void WriteChildren(OraInitial node, SerializerContext ctx)
            {
                ctx.Write(node.Initial);
                ctx.Write(node.Size);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so no null validation happens on read.
            /// </summary>
            protected override OraInitial CreateObject(SerializerContext ctx) => new OraInitial((OraKeyword)ctx.Read(), (OraSizeClause)ctx.Read(), 0);
        }

        #endregion 

        /// <summary>
        /// Supplied as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723778400106L;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraInitial>
        {
            /// <summary>
            /// Holds the size either as a value or through a nested builder set by SetSizeBuilder
            /// or GetSizeBuilder.
            /// </summary>
            private Member<OraSizeClause> size;
                
            public Builder(OraInitial origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Assigned through Value directly rather than through the Size setter, so
                    // seeding from the origin does not go through SetValue with this builder.
                    size.Value = origin.Size;
                }
            }

            public override int TypeId => OraConstants.Initial;

            public OraSizeClause Size
            {
                get => this.size.Value;
                // Unlike the literal builders, null is refused even when there is an origin, so
                // the size cannot be cleared through this setter.
                set => this.size.SetValue(value ?? throw new ArgumentNullException("value", "Size value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder for the size slot created by the given factory, working on the
            /// size member by reference.
            /// </summary>
            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraSizeClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>
                ((IBaseBuilder)this).GetBuilder(factory, ref size);

            /// <summary>
            /// Attaches an external builder as the source of the size.
            /// </summary>
            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraSizeClause => size.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the size member by reference, so a proxy can read or set it in place.
            /// </summary>
            public MemberProxy<OraSizeClause> GetSizeSlot() =>
                CreateMemberProxy(this, b => ref b.size);

            /// <summary>
            /// With an origin, Copy receives size.GetValue(), and a null result keeps the origin's
            /// size. Without one, an ArgumentNullException from OraEmit.Initial becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraInitial BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.size.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.Initial(size.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
