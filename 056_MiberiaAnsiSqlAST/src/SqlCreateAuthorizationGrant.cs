/*
 * Represents a grant clause of the keywords Create and Authorization as a syntax tree node whose
 * two children are fixed once constructed. The internal constructors refuse a null keyword,
 * whereas the protected constructors used by deserialization and error recovery store nulls
 * without complaint. GetSlot, Copy, Replace and the Serializer all walk the children as Create
 * then Authorization. Copy, Replace and the Builder create their nodes through SqlEmit.Instance,
 * not through these constructors directly.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.Contracts;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateAuthorizationGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Authorization;

        public const string NodeName = "CreateAuthorizationGrant";
        /// <summary>
        /// The ternary lets MemberValidation run inside the initializer and therefore ahead of the
        /// base constructor. It returns true or throws, so create is always what gets forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateAuthorizationGrant(SqlKeyword create, SqlKeyword authorization) : this(MemberValidation(create, authorization) ? create : null, authorization, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword authorization)
        {
            // Create is tested first. If create is present and authorization is null, the
            // exception names Authorization; if both are null, it names Create.
            var nullMember = create is null ? "Create" :
                             authorization is null ? "Authorization" :
                             default;
            if (nullMember is not default(string))
            {
                throw new System.ArgumentNullException(nullMember, "SqlCreateAuthorizationGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No validation here. The int argument only distinguishes this overload from the internal
        /// constructor with the same two keyword parameters, and the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateAuthorizationGrant(SqlKeyword create, SqlKeyword authorization, int __filler) : base(0)
        {
            this.Create = create;
            this.Authorization = authorization;
        }

        /// <summary>
        /// Validates first, then keeps the location through the protected constructor, which passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateAuthorizationGrant(SqlKeyword create, SqlKeyword authorization, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, authorization) ? create : null, authorization)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateAuthorizationGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword authorization) : base(ref locationInfo, false)
        {
            this.Create = create;
            this.Authorization = authorization;
        }

        /// <summary>
        /// Leaves both keywords null while passing through the caller's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateAuthorizationGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory's text-based error node; both keywords remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateAuthorizationGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory's location-based error node: the base receives true and both keywords stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateAuthorizationGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateAuthorizationGrant(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CreateAuthorizationGrant;
            }
        }

        /// <summary>
        /// Create is slot 0 and Authorization is slot 1. Any other index throws, and on error nodes
        /// the filled values are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return slot.Fill(this.Authorization);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Builds the NodeFactory the first time it is read and reuses that cached instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateAuthorizationGrant, Builder> Factory
        {
            get
            {
                return SqlCreateAuthorizationGrant.factory ?? (SqlCreateAuthorizationGrant.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates the copy through SqlEmit from the current keyword references, then registers it
        /// with TrackCopy using the optional token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateAuthorizationGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCreateAuthorizationGrant copy = SqlEmit.Instance.CreateCreateAuthorizationGrant(this.Create, this.Authorization);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is run through ctx.Apply in slot order, and the results build a new node; the
        /// original is not touched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateAuthorizationGrant(ctx.Apply<SqlKeyword>(this.Create), ctx.Apply<SqlKeyword>(this.Authorization));
        }

        /// <summary>
        /// Gives the shared Factory base its error-node constructors and a Builder bound to an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateAuthorizationGrant, Builder>
        {
            protected override SqlCreateAuthorizationGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateAuthorizationGrant(ref location);
            }

            protected override SqlCreateAuthorizationGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateAuthorizationGrant(text);
            }

            public override Builder CreateBuilder(SqlCreateAuthorizationGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export lets MEF composition find this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateAuthorizationGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlCreateAuthorizationGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                ctx.Write<SqlKeyword>(node.Authorization);
            }

            /// <summary>
            /// Arguments evaluate left to right, so the first Read is Create and the second
            /// Authorization, mirroring WriteChildren. The filler constructor lets null children
            /// through.
            /// </summary>
            protected override SqlCreateAuthorizationGrant CreateObject(SerializerContext ctx)
            {
                return new SqlCreateAuthorizationGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateAuthorizationGrant>
        {
            public Builder(SqlCreateAuthorizationGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.CreateAuthorizationGrant;
                }
            }

            /// <summary>
            /// When built from an origin node, the builder returns a copy of it carrying the
            /// tracker token. Otherwise SqlEmit produces the node from the gathered comments, and
            /// an ArgumentNullException is rethrown as the GetMissingMemberException result.
            /// </summary>
            protected override SqlCreateAuthorizationGrant BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateAuthorizationGrant(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Serializer.Key returns this constant, which differs from the other grant nodes' keys.
        /// </summary>
        private const long uniqueKey = 639276723485884383L;
        /// <summary>
        /// Holds the NodeFactory after the first read of Factory; null before that.
        /// </summary>
        static NodeFactory factory;
    }
}
