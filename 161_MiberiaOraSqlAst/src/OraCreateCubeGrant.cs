/*
 * Represents the grant clauses CREATE [ANY] CUBE and CREATE [ANY] CUBE DIMENSION as one immutable
 * syntax-tree node; Create and Cube are required, and Any and Dimension are optional keywords. The
 * validating constructors call MemberValidation before chaining, while the filler constructor used
 * by the Serializer and the error-node constructors skip it. Tree walkers see the four children
 * through GetSlot. Copy and Replace rebuild the node through OraEmit, and the nested Serializer
 * writes and reads the children in one fixed order. The nested Builder keeps two nullable flags,
 * one for ANY and one for DIMENSION, and applies them to an origin or to a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    /// <remarks>
    /// from sqlgrant: CREATE [ANY] CUBE TO
    /// from sqlgrant: CREATE [ANY] CUBE DIMENSION TO
    /// </remarks>
    public class OraCreateCubeGrant : OraCompound, ISqlGrant
    {

        #region Node

        public readonly SqlKeyword Create;
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Cube;
        /// <summary>
        /// Optional DIMENSION keyword; when present, the node is the CUBE DIMENSION form rather
        /// than the plain CUBE form.
        /// </summary>
        public readonly Option<OraKeyword> Dimension;

        public const string NodeName = "CreateCubeGrant";

        /// <summary>
        /// MemberValidation runs in the initializer and throws before any field is set; on success
        /// create passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateCubeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, Option<OraKeyword> dimension)
          : this(MemberValidation(create, cube) ? create : default, any, cube, dimension, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword cube)
        {
            // Reports Create before Cube when both are null; the optional Any and Dimension are
            // not checked.
            var memberName = create == null ? "Create" : cube == null ? "Cube" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, $"{nameof(OraCreateCubeGrant)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Uses the int parameter only to select this overload; it skips validation and location
        /// info and is the overload CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, Option<OraKeyword> dimension, int __filler)
          : base(0)
        {
            Create = create;
            Any = any;
            Cube = cube;
            Dimension = dimension;
        }

        // Constructor with all child members, for normal construction and factories
        [ExcludeFromCodeCoverage]
        internal OraCreateCubeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(create, cube) ? create : default, any, cube, dimension)
        {
        }

        // constructor with location info
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cube, Option<OraKeyword> dimension)
          : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Cube = cube;
            Dimension = dimension;
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected OraCreateCubeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected internal OraCreateCubeGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        // plain constructor, for error nodes
        [ExcludeFromCodeCoverage]
        protected internal OraCreateCubeGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateCubeGrant(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateCubeGrant;

        /// <summary>
        /// Slots 0 to 3 follow source order; the optional Any and Dimension at 1 and 3 fill through
        /// their own Fill, so an empty Option is handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Cube);
                case 3: return Dimension.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The four slots must match the cases in GetSlot, whose default case throws for any other
        /// index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        /// <summary>
        /// Holds the factory once it is created on the first read of Factory, and reuses it after
        /// that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateCubeGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateCubeGrant, Builder>
        {
            protected override OraCreateCubeGrant CreateErrorNode(ref LocationInfo location) => new OraCreateCubeGrant(ref location);

            protected override OraCreateCubeGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraCreateCubeGrant(text);

            public override Builder CreateBuilder(OraCreateCubeGrant node) => new Builder(node);
        }

        /// <summary>
        /// Makes a copy of the node, optionaly replacing any properties in the process.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateCubeGrant Copy(bool? any = default, bool? dimension = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Each flag is resolved on its own: null keeps the current Option, true inserts the
            // shared keyword and false clears it; e.g. Copy(dimension: false) on CREATE ANY CUBE
            // DIMENSION gives CREATE ANY CUBE.
            var result = OraEmit.Instance.CreateCreateCubeGrant(Create, any.HasValue ? (any.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any : Option.Empty) : Any, Cube, dimension.HasValue ? (dimension.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Dimension : Option.Empty) : Dimension);

            // Links the copy to this node through the given tracker token source.
            base.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to all four children in slot order and builds a new node from
            // the results.
            return OraEmit.Instance.CreateCreateCubeGrant(
            ctx.Apply(Create),
            ctx.Apply(Any),
            ctx.Apply(Cube),
            ctx.Apply(Dimension));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the serializer Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779226701L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateCubeGrant>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraCreateCubeGrant node, SerializerContext ctx)
            {
                // The write order Create, Any, Cube, Dimension must match the read order in
                // CreateObject, with the Options written by their own Serialize.
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Cube);
                node.Dimension.Serialize(ctx);
            }

            protected override OraCreateCubeGrant CreateObject(SerializerContext ctx)
            {
                // Reads in the same order and builds through the filler constructor, so no null
                // check runs on deserialized children.
                return new OraCreateCubeGrant(
            (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), Option<OraKeyword>.Read(ctx), (int)0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateCubeGrant>
        {
            public override int TypeId => OraConstants.CreateCubeGrant;

            /// <summary>
            /// Null means keep the origin's Any; true or false adds or removes ANY.
            /// </summary>
            private bool? any;
            public bool? Any { get { return any; } set { any = value; SetModified(); } }

            /// <summary>
            /// Null means keep the origin's Dimension; true or false adds or removes DIMENSION.
            /// </summary>
            private bool? dimension;
            public bool? Dimension { get { return dimension; } set { dimension = value; SetModified(); } }

            public Builder(OraCreateCubeGrant origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Any.HasValue)
                    {
                        this.any = origin.Any.HasValue;
                    }
                    // Each flag is taken from the origin on its own and is only ever set to true;
                    // an absent keyword leaves its flag null.
                    if (origin.Dimension.HasValue)
                    {
                        this.dimension = origin.Dimension.HasValue;
                    }
                }
            }

            protected override OraCreateCubeGrant BuildImpl()
            {
                // With an origin, both flags and the copy-tracker token are handed to Copy, and
                // the origin's other children are reused.
                if (Origin != null)
                {
                    return Origin.Copy(any, dimension, CopyTrackerToken);
                }

                try
                {
                    // With no origin, a new node is made from both flags and the comments; an
                    // ArgumentNullException becomes the builder's missing-member exception.
                    return OraEmit.Instance.CreateCubeGrant(any, dimension, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
