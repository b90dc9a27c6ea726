/*
 * Models the INSERT ANY CUBE grant as a syntax-tree node whose INSERT, ANY and CUBE keywords are
 * required and whose trailing DIMENSION keyword is optional, held in an Option. The internal
 * constructors reject null required keywords before protected constructors assign the fields; the
 * Option is never checked. GetSlot exposes four slots, with the optional one filling itself. The
 * Serializer writes and reads them in that order. Copy takes a nullable flag that keeps, adds or
 * drops DIMENSION, and the nested Builder carries that flag from an origin node into Copy when it
 * builds.
 */
using Zenletia.Common.AST;
#pragma warning disable 0169 // Disable warning about private field not accessed
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a <c>OraInsertCubeGrant</c> node
    /// </summary>
    public class OraInsertCubeGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Node <c>Insert</c> representing the token 'INSERT'
        /// </summary>
        public readonly SqlKeyword Insert;
        /// <summary>
        /// Node <c>Any</c> representing the token 'ANY'
        /// </summary>
        public readonly SqlKeyword Any;
        /// <summary>
        /// Node <c>Cube</c> representing the token 'CUBE'
        /// </summary>
        public readonly SqlKeyword Cube;
        /// <summary>
        /// Node <c>Dimension</c> representing the token 'DIMENSION'
        /// </summary>
        public readonly Option<OraKeyword> Dimension;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "InsertCubeGrant";

        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes this instance of <c>OraInsertCubeGrant</c> 
        /// with the given arguments.
        /// </summary>
        /// <param name="insert">The <c>Insert</c> node.</param>
        /// <param name="any">The <c>Any</c> node.</param>
        /// <param name="cube">The <c>Cube</c> node.</param>
        /// <param name="dimension">The <c>Dimension</c> optional node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertCubeGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
            : this(MemberValidation(insert, any, cube) ? insert : null, any, cube, dimension, 0)
        {
        }

        /// <summary>
        /// Covers only the three required keywords; Dimension is an Option and may legitimately be
        /// empty, so it is not passed here. The first null found in the order Insert, Any, Cube
        /// becomes the exception's parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword insert, SqlKeyword any, SqlKeyword cube)
        {
            string exceptionMessage = insert == null ? "Insert"
                                    : any == null ? "Any"
                                    : cube == null ? "Cube"
                                    : null;

            if (exceptionMessage != null)
            {
                throw new ArgumentNullException(exceptionMessage,
                    "OraInsertCubeGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating constructor.
        /// Serializer.CreateObject uses it to assign all four members without MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertCubeGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, int __filler)
            :
            base(0)
        {
            this.Insert = insert;
            this.Any = any;
            this.Cube = cube;
            this.Dimension = dimension;
        }

        /// <summary>
        /// Validates the required keywords, then forwards them with the Dimension option and the
        /// LocationInfo to the protected constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertCubeGrant(SqlKeyword insert, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert, any, cube) ? insert : null, any, cube, dimension)
        { }

        /// <summary>
        /// Assigns all four members and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertCubeGrant(ref LocationInfo locationInfo, SqlKeyword insert, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
            :
            base(ref locationInfo, false)
        {
            this.Insert = insert;
            this.Any = any;
            this.Cube = cube;
            this.Dimension = dimension;
        }

        /// <summary>
        /// Lets a derived type set the error flag; every member stays at its default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertCubeGrant(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text for NodeFactory; the keyword fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertCubeGrant(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError true and no members assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertCubeGrant(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node wrapping a single PlainAtom; no keyword field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertCubeGrant(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same constant as Builder.TypeId.
                return OraConstants.InsertCubeGrant;
            }
        }

        /// <summary>
        /// Slots 0 to 2 hold the required keywords. Slot 3 is delegated to the Option, which fills
        /// the slot with its own contents, covering the case where DIMENSION is absent. Any other
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                case 1:
                    return slot.Fill(this.Any);
                case 2:
                    return slot.Fill(this.Cube);
                case 3:
                    return this.Dimension.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                // Counts all four slots, including the optional Dimension even when it is empty.
                return 4;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraInsertCubeGrant, OraInsertCubeGrant.Builder> Factory
        {
            get
            {
                // Lazily creates the NodeFactory once and reuses the cached instance afterwards.
                return (OraInsertCubeGrant.factory ?? (OraInsertCubeGrant.factory = new NodeFactory()));
            }
        }

        #region Serialization
        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779614697L;

        /// <summary>
        /// Discovered through MEF as an ISerializerDelegate; new hides an inherited Serializer
        /// member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraInsertCubeGrant>
        {

            public override Int64 Key
            {
                get { return OraInsertCubeGrant.uniqueKey; }
            }

            /// <summary>
            /// Writes the three keywords, then lets the Option serialize itself, so an absent
            /// Dimension is written in the Option's own form.
            /// </summary>
            protected override void WriteChildren(OraInsertCubeGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Insert);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<SqlKeyword>(node.Cube);
                node.Dimension.Serialize(ctx);
            }

            /// <summary>
            /// Reads in write order, because arguments are evaluated left to right, with
            /// Option&lt;OraKeyword&gt;.Read mirroring Dimension.Serialize. The filler overload
            /// bypasses the null check.
            /// </summary>
            protected override OraInsertCubeGrant CreateObject(SerializerContext ctx)
            {
                return new OraInsertCubeGrant(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , Option<OraKeyword>.Read(ctx)
                    , 0);
            }
        }
        #endregion Serialization

        /// <summary>
        /// A null dimension keeps this node's Dimension as it is. A true value yields an Option
        /// holding Ast.Keyword.Dimension cast to OraKeyword, and false yields an empty Option. For
        /// example, Copy(false) on a node parsed with DIMENSION returns one without it. The new
        /// node is then registered with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInsertCubeGrant Copy(Boolean? dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraInsertCubeGrant node = OraEmit.Instance.CreateInsertCubeGrant
                (this.Insert, this.Any, this.Cube, dimension.HasValue ? dimension.Value ? (Option<OraKeyword>)(OraKeyword)Ast.Keyword.Dimension : (Option<OraKeyword>)Option.Empty : this.Dimension);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds with every child, the Option included, passed through ctx.Apply in slot
            // order.
            return OraEmit.Instance.CreateInsertCubeGrant(
                    ctx.Apply(this.Insert), ctx.Apply(this.Any), ctx.Apply(this.Cube), ctx.Apply(this.Dimension));
        }

        /// <summary>
        /// Builder class for <c>OraInsertCubeGrant</c>.
        /// </summary>		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInsertCubeGrant>
        {
            /// <summary>
            /// Builder constructor.
            /// </summary>
            public Builder(OraInsertCubeGrant origin = null)
                :
                base(origin)
            {
                // When the origin has DIMENSION the flag starts as true; otherwise it stays null,
                // and BuildImpl's Copy keeps the origin's empty Option unless Dimension is set.
                if (origin != null)
                {
                    if (origin.Dimension.HasValue)
                    {
                        // Inside this check the value assigned is always true.
                        this.dimension = origin.Dimension.HasValue;
                    }
                }
            }
            /// <summary>
            /// Returns the builder type id.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.InsertCubeGrant;
                }
            }

            /// <summary>
            /// Three states: null means no choice was made, true requests DIMENSION and false
            /// requests it absent.
            /// </summary>
            private Boolean? dimension;

            public Boolean? Dimension
            {
                get
                {
                    return this.dimension;
                }
                // SetModified records that the builder differs from its origin after each
                // assignment, even when the same value is written again.
                set
                {
                    this.dimension = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is a Copy that applies the dimension flag and the tracker
            /// token. Without one, OraEmit.Instance.InsertCubeGrant gets the flag and the collected
            /// Comments. An ArgumentNullException from it is rethrown as a missing-member error.
            /// </summary>
            protected override OraInsertCubeGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.dimension, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.InsertCubeGrant(
                        this.dimension, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Node factory

        /// <summary>
        /// Factory implementation that creates error nodes and builders by calling the matching
        /// constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInsertCubeGrant, OraInsertCubeGrant.Builder>
        {
            protected override OraInsertCubeGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraInsertCubeGrant(ref location);
            }
            protected override OraInsertCubeGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInsertCubeGrant(text);
            }
            public override OraInsertCubeGrant.Builder CreateBuilder(OraInsertCubeGrant node)
            {
                return new OraInsertCubeGrant.Builder(node);
            }
        }
        #endregion Node factory
    }
}
