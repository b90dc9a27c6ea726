/*
 * Models a syntax-tree node that holds two keywords and a literal, and GetCommentType joins the
 * text of the two keywords. The internal constructors reject any null member before the protected
 * constructors store the fields, and error nodes leave all members null. The three members appear
 * as slots 0 to 2, and the nested Serializer writes and reads them in that same order; Replace and
 * Copy rebuild the node through PgEmit. The nested Builder either copies an origin node with a new
 * literal or asks PgEmit for a new node.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class PgCommentOnLargeObject : PgCompound, ISqlCommentType
    {
        public readonly SqlKeyword Large;
        public readonly SqlKeyword Object;
        public readonly SqlLiteral LargeObjectOID;
        public new const string NodeName = "CommentOnLargeObject";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731576838L;

        /// <summary>
        /// Joins the two keyword texts with one space: keywords whose Text is "LARGE" and "OBJECT"
        /// give "LARGE OBJECT". Both keywords must be non-null here.
        /// </summary>
        public string GetCommentType()
        {
            return $"{Large.Text} {Object.Text}";
        }

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes large
        /// through. The expression only makes the check run before the chained constructor stores
        /// anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnLargeObject(
            SqlKeyword large, 
            SqlKeyword @object, 
            SqlLiteral largeObjectOID)
            : 
            this(
                MemberValidation(large, @object, largeObjectOID) 
                    ? large 
                    : null,
                @object,
                largeObjectOID,
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword large, 
            SqlKeyword @object, 
            SqlLiteral largeObjectOID)
        {
            string key =
                large is null 
                    ? "Large" 
                    : @object is null 
                    ? "Object" 
                    : largeObjectOID is null 
                    ? "LargeObjectOID" 
                    : null;

            if (key != null)
            {
                throw new ArgumentNullException(key, "PgCommentOnLargeObject must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without checks. The unused int parameter only gives this overload a
        /// different signature from the validating internal one, and the Serializer uses it to
        /// rebuild nodes without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnLargeObject(
            SqlKeyword large, 
            SqlKeyword @object, 
            SqlLiteral largeObjectOID,
            int __filler)
            : base(0)
        {
            this.Large = large;
            this.Object = @object;
            this.LargeObjectOID = largeObjectOID;
        }

        #endregion Constructors

        #region Constructors with Location

        /// <summary>
        /// Uses the same validate-then-chain pattern as the location-free constructor, then records
        /// the source location through the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnLargeObject(
            SqlKeyword large, 
            SqlKeyword @object, 
            SqlLiteral largeObjectOID, 
            ref LocationInfo locationInfo)
            : 
            this(
                ref locationInfo,
                MemberValidation(large, @object, largeObjectOID) 
                    ? large 
                    : null,
                @object,
                largeObjectOID)
        {
        }

        /// <summary>
        /// Builds a non-error node at a location. The single-argument location constructor instead
        /// passes true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnLargeObject(
            ref LocationInfo locationInfo,
            SqlKeyword large, 
            SqlKeyword @object, 
            SqlLiteral largeObjectOID)
            : base(ref locationInfo, isError: false)
        {
            this.Large = large;
            this.Object = @object;
            this.LargeObjectOID = largeObjectOID;
        }

        /// <summary>
        /// Lets derived types choose the error flag while leaving all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnLargeObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion Constructors with Location

        #region BaseNode Constructors

        /// <summary>
        /// NodeFactory uses these error-node constructors for raw text or a bare location, and they
        /// leave every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnLargeObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnLargeObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnLargeObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.CommentOnLargeObject; }

        /// <summary>
        /// The slot order 0 Large, 1 Object, 2 LargeObjectOID must stay in step with SlotCount and
        /// with the serializer's write order. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Large);
                case 1: return slot.Fill(Object);
                case 2: return slot.Fill(LargeObjectOID);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        #endregion BaseNode Constructors
        #region Node Factory

        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgCommentOnLargeObject, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommentOnLargeObject, Builder>
        {
            protected override PgCommentOnLargeObject CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnLargeObject(ref location);
            }
            protected override PgCommentOnLargeObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommentOnLargeObject(text);
            }

            public override Builder CreateBuilder(PgCommentOnLargeObject node)
            {
                return new Builder(node);
            }
        }

        #endregion Node Factory

        #region Copy&Replace Methods

        /// <summary>
        /// Only the literal can be swapped. A null argument keeps the current literal, so Copy
        /// cannot clear it, and both keywords are reused as they are. TrackCopy then links the new
        /// node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnLargeObject Copy(
            SqlLiteral largeObjectOID = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCommentOnLargeObject(
                this.Large,
                this.Object,
                (largeObjectOID != null ? largeObjectOID : this.LargeObjectOID));

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each member in slot order and emits a new node from
            // the results.
            return PgEmit.Instance.CreateCommentOnLargeObject(ctx.Apply(this.Large), ctx.Apply(this.Object), ctx.Apply(this.LargeObjectOID));
        }
        #endregion Copy&Replace Methods

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key selects this delegate for the node
        /// type, so it must differ from every other delegate's key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : PgCommentOnLargeObject.CompoundSerializer<PgCommentOnLargeObject>
        {
            public override long Key
            {
                get
                {
                    return PgCommentOnLargeObject.uniqueKey;
                }
            }

            protected override void WriteChildren(PgCommentOnLargeObject node, SerializerContext ctx)
            {
                ctx.Write(node.Large);
                ctx.Write(node.Object);
                ctx.Write(node.LargeObjectOID);
            }

            /// <summary>
            /// Reads the three children in the order WriteChildren wrote them. It uses the filler
            /// constructor, so no null check runs on deserialized members.
            /// </summary>
            protected override PgCommentOnLargeObject CreateObject(SerializerContext ctx)
            {
                return
                    new PgCommentOnLargeObject(
                        (SqlKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        (SqlLiteral)ctx.Read(),
                        0);
            }
        }

        #endregion Serializer

        #region Builder

        /// <summary>
        /// Tracks only the literal; the keywords come either from the origin node or from PgEmit
        /// when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgCommentOnLargeObject>
        {
            private SqlLiteral largeObjectOID;

            public Builder(PgCommentOnLargeObject origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.largeObjectOID = origin.LargeObjectOID;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CommentOnLargeObject; }
            }

            public SqlLiteral LargeObjectOID
            {
                get { return this.largeObjectOID; }
                // Null is refused only on a builder without an origin. With an origin, null is
                // accepted, and because Copy treats null as "keep", the origin's literal survives
                // the build.
                set
                {
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "LargeObjectOID value can't be null.");
                    }
                    this.largeObjectOID = value; this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, building copies it with the current literal and this builder's
            /// tracker token. Otherwise PgEmit creates the node from the literal and the builder's
            /// comments, and an ArgumentNullException from that call becomes the framework's
            /// missing-member exception.
            /// </summary>
            protected override PgCommentOnLargeObject BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(largeObjectOID, this.CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.CommentOnLargeObject(
                        this.largeObjectOID
                        , comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
