///////////////////////////////////////////////////////////////////////////////////////////////////
// This AST uses the Artinsoft.Common.AST library
// This node is equivalent to: 
//  <create user grant>  ::=
//      CREATE USER grant
///////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateUserGrant : SqlCompound, ISqlGrant
    {
        public const string NodeName = "CreateUserGrant";
        /// <summary>
        /// Slot 0 holds the CREATE keyword and slot 1 holds the USER keyword. Slot access,
        /// serialization and Replace follow this order.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword User;
        /// <summary>
        /// Internal constructor for a complete node. Calling MemberValidation inside the
        /// initializer rejects a null keyword with ArgumentNullException before anything is
        /// assigned. The conditional always yields create, because validation returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateUserGrant(
            SqlKeyword create,
            SqlKeyword user)
             :
                this(MemberValidation(create, user) ? create : null, user, 0)
        {
        }

        /// <summary>
        /// Checks Create and then User, so the exception names the first null member, and "Create"
        /// when both are missing. Returning true makes the check usable as an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword create,
            SqlKeyword user)
        {
            var nullMember =  create == null ? "Create" : user == null ? "User" : null;
            if (nullMember != null) { throw new System.ArgumentNullException(nullMember, "SqlCreateUserGrant must not contain null members."); }
            return true;
        }
        /// <summary>
        /// No check here. The int argument is ignored apart from telling this overload apart from
        /// the two-keyword one. Deserialized keywords come through this constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateUserGrant(SqlKeyword create, SqlKeyword user, int __filler) : base(0)
        {
            Create = create;
            User = user;
        }
        /// <summary>
        /// Performs the null check, then gives the location to the base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateUserGrant(
            SqlKeyword create,
            SqlKeyword user,
            ref LocationInfo locationInfo)
            : 
                this(
                    ref locationInfo,
                    MemberValidation(create, user) ? create : null,
                    user)
        {
        }

        /// <summary>
        /// Sets the keywords after the calling overload has validated them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateUserGrant(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            SqlKeyword user) : base(ref locationInfo, false)
        {
            Create = create;
            User = user;
        }
        /// <summary>
        /// The error flag passes through unchanged, and Create and User stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateUserGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node created from raw text, with no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateUserGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and neither keyword is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateUserGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateUserGrant(PlainAtom node):base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateUserGrant;
        /// <summary>
        /// Index 0 yields Create and index 1 yields User; other values, for example 2, throw
        /// ArgumentException. SlotCount has to match these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(User);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Exported for MEF composition as an ISerializerDelegate and keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateUserGrant>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Create, then User. CreateObject's two Read calls run left to right and
            /// recover them in that order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlCreateUserGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.User);
            }

            protected override SqlCreateUserGrant CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so null members coming from the stream are
                // not checked.
                return new SqlCreateUserGrant(
                                (SqlKeyword) ctx.Read(),
                                (SqlKeyword) ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serves as the serializer's Key; a different value changes how this node kind is keyed in
        /// serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485893649L;
        private static NodeFactory factory;
        /// <summary>
        /// The factory is built lazily on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateUserGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns error nodes, for a location or raw text, and builders wrapping an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateUserGrant, Builder>
        {
            protected override SqlCreateUserGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateUserGrant(ref location);
            }

            protected override SqlCreateUserGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateUserGrant(text);
            }


            public override Builder CreateBuilder(SqlCreateUserGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateUserGrant>
        {
            public Builder(SqlCreateUserGrant origin = default) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.CreateUserGrant;
            

            protected override SqlCreateUserGrant BuildImpl()
            {
                // When the builder wraps an origin node, that node is copied with the builder's
                // tracker token; otherwise a node is emitted from Comments.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try 
                {
                    return SqlEmit.Instance.CreateUserGrant(Comments);
                }
                catch(ArgumentNullException missingFields)
                {
                    // A missing required member arrives as ArgumentNullException from emission and
                    // is replaced by the exception GetMissingMemberException returns.
                    throw GetMissingMemberException(missingFields);
                }
            }
        }

        /// <summary>
        /// Emits a new node with the same Create and User references, then passes it to TrackCopy
        /// along with the optional token source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateUserGrant Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var copy = SqlEmit.Instance.CreateCreateUserGrant(Create, User);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Sends Create and then User through ctx.Apply and emits a new node from the returned
        /// values, leaving this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateUserGrant(
                ctx.Apply(Create),
                ctx.Apply(User)
                ); 
        }
    }
}
