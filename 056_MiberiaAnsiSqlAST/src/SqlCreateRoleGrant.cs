///////////////////////////////////////////////////////////////////////////////////////////////////
// This AST uses the Artinsoft.Common.AST library
// This node is equivalent to: 
//  <create role grant>  ::=
//      CREATE ROLE grant
///////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateRoleGrant : SqlCompound, ISqlGrant
    {
        public const string NodeName = "CreateRoleGrant";
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Role;
        /// <summary>
        /// Internal entry point for a complete node. MemberValidation runs inside the constructor
        /// initializer, before any field is set, so a null keyword throws ArgumentNullException and
        /// no node with a missing child is built. The conditional exists only so the call can sit
        /// in the initializer, because the method returns true whenever it does not throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateRoleGrant(
            SqlKeyword create,
            SqlKeyword role)
             :
                this(MemberValidation(create, role) ? create : null, role, 0)
        {
        }

        /// <summary>
        /// Checks Create before Role, so when both are null the exception names "Create". Returning
        /// true lets the check be used as an expression in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword create,
            SqlKeyword role)
        {
            var nullMember =  create == null ? "Create" : role == null ? "Role" : null;
            if (nullMember != null) { throw new System.ArgumentNullException(nullMember, "SqlCreateRoleGrant must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Stores the keywords without any null check. The int argument is ignored and only tells
        /// this overload apart from the two-keyword one. The serializer calls this overload, so
        /// keywords read back from a stream are kept exactly as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateRoleGrant(SqlKeyword create, SqlKeyword role, int __filler) : base(0)
        {
            Create = create;
            Role = role;
        }
        /// <summary>
        /// Applies the same null check as the plain constructor, then records the source location
        /// through the base with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateRoleGrant(
            SqlKeyword create,
            SqlKeyword role,
            ref LocationInfo locationInfo)
            : 
                this(
                    ref locationInfo,
                    MemberValidation(create, role) ? create : null,
                    role)
        {
        }

        /// <summary>
        /// Reached only after validation in the overload above; it just assigns both keywords in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateRoleGrant(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            SqlKeyword role) : base(ref locationInfo, false)
        {
            Create = create;
            Role = role;
        }
        /// <summary>
        /// Passes the error flag straight to the base and leaves Create and Role null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateRoleGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateRoleGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives isError true, and no keyword is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateRoleGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateRoleGrant(PlainAtom node):base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateRoleGrant;
        /// <summary>
        /// Maps a child index to its keyword: 0 gives Create and 1 gives Role. Any other index,
        /// such as 2, throws ArgumentException, so this switch and SlotCount must be changed
        /// together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Role);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Exported through MEF under ISerializerDelegate and identified by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateRoleGrant>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Create before Role. CreateObject reads in the same order, because C#
            /// evaluates the two Read calls left to right, so swapping either side would swap the
            /// keywords.
            /// </summary>
            protected override void WriteChildren(SqlCreateRoleGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Role);
            }

            protected override SqlCreateRoleGrant CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated filler constructor, so a null read from the stream
                // is not rejected here.
                return new SqlCreateRoleGrant(
                                (SqlKeyword) ctx.Read(),
                                (SqlKeyword) ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned as the serializer's Key, so changing it changes how this node kind is keyed in
        /// serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485889902L;
        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and the same instance is reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateRoleGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds error nodes, either from a location or from raw text, and builders that start
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateRoleGrant, Builder>
        {
            protected override SqlCreateRoleGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateRoleGrant(ref location);
            }

            protected override SqlCreateRoleGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateRoleGrant(text);
            }


            public override Builder CreateBuilder(SqlCreateRoleGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateRoleGrant>
        {
            public Builder(SqlCreateRoleGrant origin = default) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.CreateRoleGrant;
            

            protected override SqlCreateRoleGrant BuildImpl()
            {
                // A builder created from an existing node returns a copy of that node, tagged with
                // the builder's tracker token; otherwise a new node is emitted from Comments.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try 
                {
                    return SqlEmit.Instance.CreateRoleGrant(Comments);
                }
                catch(ArgumentNullException missingFields)
                {
                    // An ArgumentNullException during emission means a required member was
                    // missing; it is rethrown as the exception that GetMissingMemberException
                    // builds.
                    throw GetMissingMemberException(missingFields);
                }
            }
        }

        /// <summary>
        /// Emits a new node holding the same Create and Role references and registers it through
        /// TrackCopy. When no token source is given, null is passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateRoleGrant Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var copy = SqlEmit.Instance.CreateCreateRoleGrant(Create, Role);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs each child through ctx.Apply in slot order and emits a new node from the results;
        /// this node's readonly fields are left as they were.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateRoleGrant(
                ctx.Apply(Create),
                ctx.Apply(Role)
                ); 
        }
    }
}
