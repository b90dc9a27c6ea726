/*
 * Models a storage clause item with one keyword child and one integer literal child, exposed as
 * two ordered slots. Internal constructors reject null children before any field is set. Copy and
 * Replace build new nodes through OraEmit, and the nested factory makes error nodes that carry
 * only a location or raw text. The serializer writes keyword then literal and reads them back in
 * the same order. The builder edits only the literal and takes the keyword from an origin node, or
 * leaves it to OraEmit.FreeLists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Builder = Miberia.Ora.Sql.Ast.OraFreeLists.Builder;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Both children are readonly, so changes always produce a new node.
    /// </summary>
    public class OraFreeLists : OraStorageClauseItem
    {
        public readonly OraKeyword Freelists;
        public readonly SqlLiteral Integer;

        #region Ast

        #region Construction

        /// <summary>
        /// The validation call sits in the chained initializer because the body would run too late.
        /// A true result lets freelists pass through unchanged, and a null child throws before the
        /// protected constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFreeLists(OraKeyword freelists, SqlLiteral integer) :
            this(MemberValidation(freelists, integer) ? freelists : null, integer, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword freelists, SqlLiteral integer)
        {
            // Freelists is checked before Integer, so if both are null the exception names
            // Freelists.
            var paramName = freelists == null ? nameof(Freelists) : integer == null ? nameof(Integer) : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"OraFreeLists must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without checks. The trailing int only makes this overload distinct,
        /// and the serializer relies on it when rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFreeLists(OraKeyword freelists, SqlLiteral integer, int __filler) :
            base(0)
        {
            Freelists = freelists;
            Integer = integer;
        }

        /// <summary>
        /// Validates like the other internal constructor, then keeps the location and passes false
        /// so the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFreeLists(OraKeyword freelists, SqlLiteral integer, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(freelists, integer) ? freelists : null, integer)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraFreeLists(ref LocationInfo locationInfo, OraKeyword freelists, SqlLiteral integer) :
            base(ref locationInfo, false)
        {
            Freelists = freelists;
            Integer = integer;
        }

        /// <summary>
        /// Children stay null and the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFreeLists(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraFreeLists(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Creates a location-only error node with both children null; the factory calls this for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFreeLists(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraFreeLists(PlainAtom node) : base(node) { }

        #endregion

        #region Children

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FreeLists;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and 1 is the literal, matching SlotCount and the serializer's
            // order. Any other index, including negative ones, throws.
            if (index == 0) return slot.Fill(Freelists);
            if (index == 1) return slot.Fill(Integer);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        public new const string NodeName = "FreeLists";

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraFreeLists, Builder>
        {
            protected override OraFreeLists CreateErrorNode(ref LocationInfo location) => new OraFreeLists(ref location);

            protected override OraFreeLists CreateErrorNode(Sequence<PlainAtom> text) => new OraFreeLists(text);

            public override Builder CreateBuilder(OraFreeLists node) => new Builder(node);
        }

        private static NodeFactory factory;

        /// <summary>
        /// Built once on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFreeLists, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public OraFreeLists Copy(SqlLiteral integer = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFreeLists(this.Freelists, integer ?? this.Integer);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace

        /// <summary>
        /// Each child goes through ctx.Apply in slot order before OraEmit builds the replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateFreeLists(ctx.Apply(Freelists), ctx.Apply(Integer));

        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute makes this serializer discoverable through composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFreeLists>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Keep this order in step with the two Read calls in CreateObject, or the casts there
            /// would receive the wrong child.
            /// </summary>
            protected override void WriteChildren(OraFreeLists node, SerializerContext ctx)
            {
                ctx.Write(node.Freelists);
                ctx.Write(node.Integer);
            }

            /// <summary>
            /// The filler constructor skips validation, so deserialized nodes are not null-checked.
            /// </summary>
            protected override OraFreeLists CreateObject(SerializerContext ctx) => new OraFreeLists((OraKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
        }

        #endregion 

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723778398944L;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraFreeLists>
        {
            /// <summary>
            /// Starts null unless an origin supplies its Integer.
            /// </summary>
            private SqlLiteral integer;

            public Builder(OraFreeLists origin = null) : base(origin)
            {
                if (origin != null)
                {
                    integer = origin.Integer;
                }
            }

            public override int TypeId => OraConstants.FreeLists;

            public SqlLiteral Integer
            {
                get => this.integer;
                set
                {
                    // Null is rejected only without an origin. With an origin, a null literal
                    // means "keep the origin's" when Copy runs.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Integer value can't be null.");
                    }

                    this.integer = value;
                    // Records that the builder was modified.
                    SetModified();
                }
            }

            protected override OraFreeLists BuildImpl()
            {
                if (Origin != null)
                {
                    // Copying from the origin keeps its keyword and falls back to its literal when
                    // this one is null.
                    return Origin.Copy(this.integer, CopyTrackerToken);
                }
                try
                {
                    // Builds from the literal and comments alone; an ArgumentNullException raised
                    // here is rethrown as the builder's missing-member exception.
                    return OraEmit.Instance.FreeLists(integer, Comments);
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
