/*
 * Represents a single role name, a SqlName, as an ISqlDataControlRole node that can appear in data
 * control role lists such as the one in a REVOKE statement. It follows the same pattern as the
 * other nodes: internal constructors validate the member and chain to protected constructors that
 * only assign it, and error constructors serve the NodeFactory. The node has one child slot, and
 * the Serializer writes and reads that one child. Copy, Replace and the Builder all produce new
 * nodes through SqlEmit.Instance rather than changing this one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlRoleName SqlAST
    /// </summary>
    /// <remarks>
    /// <see cref="ISqlDataControlRole"/> 
    /// </remarks>
    public class SqlRoleName : SqlCompound, ISqlDataControlRole
    {
        /// <summary>
        /// Node name string
        /// </summary>
        /// <remarks>
        /// Used for node name check in <see cref="AstExtensionMethods"/>. </remarks>
        public new const string NodeName = "RoleName";

        /// <summary>
        /// AstType implementation for construct <see cref="Zenletia.Common.AST.Model"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RoleName;

        /// <summary>
        /// GetSlot implementation for construct <see cref="Zenletia.Common.AST.Model"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching SlotCount 1; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(RoleName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// SlotCount implementation for construct <see cref="Zenletia.Common.AST.Model"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// MemberValidation throws on null or returns true, so the default branch is never reached.
        /// The check runs before the base constructor, and the trailing 0 selects the assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoleName(SqlName roleName)
                : this(MemberValidation(roleName)
                  ? roleName
                  : default(SqlName), 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName roleName)
        {
            // There is a single member, so the only possible name reported is RoleName.
            string nullMemberName = roleName == null ? nameof(RoleName) : null;

            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(SqlRoleName)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler parameter separates this overload from the validating one. It assigns
        /// without a null check, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoleName(SqlName roleName, int __filler)
                : base(0)
        {
            RoleName = roleName;
        }

        /// <summary>
        /// Same validation as the location-free constructor, with the source location kept as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoleName(SqlName roleName, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(roleName)
                  ? roleName
                  : default(SqlName))
        { }

        /// <summary>
        /// Passes false, so a node built with a location and a name is never flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoleName(ref LocationInfo locationInfo, SqlName roleName)
                : base(ref locationInfo, false)
        {
            RoleName = roleName;
        }

        /// <summary>
        /// Lets a subclass choose the error flag for a located node without a name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoleName(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRoleName(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Always flagged as an error; NodeFactory uses it for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRoleName(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlRoleName(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Gets the instance of the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoleName, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and cached in this static field afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data; Serializer.Key returns it.
        /// </summary>
        private const long uniqueKey = 639276723485540947L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoleName, Builder>
        {
            protected override SqlRoleName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoleName(ref location);
            }

            protected override SqlRoleName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoleName(text);
            }

            public override Builder CreateBuilder(SqlRoleName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copies the node.
        /// </summary>
        /// <returns>
        /// Copied node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public SqlRoleName Copy(SqlName roleName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null keeps the current RoleName, so a copy cannot drop the name.
            SqlRoleName copy = SqlEmit.Instance.CreateRoleName(roleName ?? RoleName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        ///  Rolename
        /// </summary>
        /// <remarks>
        /// RoleName
        /// ::= SqlName
        /// </remarks>
        public readonly SqlName RoleName;

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Construct.Replace(ReplacerContext)"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the context's result for the single child.
            return SqlEmit.Instance.CreateRoleName
                (
                ctx.Apply<SqlName>(RoleName)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRoleName>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlRoleName node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back in the same position.
                ctx.Write(node.RoleName);
            }

            protected override SqlRoleName CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node skips the null
                // check.
                return new SqlRoleName(
                (SqlName)ctx.Read(), 
                0);
            }
        }

        /// <summary>
        /// SqlRoleName node builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRoleName>
        {
            public Builder(SqlRoleName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the Member wrapper from the origin; the wrapper can later hold either
                    // a plain value or a nested builder.
                    roleName.Value = origin.RoleName;
                }
            }

            /// <summary>
            /// Gets the type identifier.
            /// </summary>
            /// <value>
            /// SqlAST.SqlConstants.RoleName
            /// </value>
            public override int TypeId => SqlConstants.RoleName;

            Member<SqlName> roleName;

            public SqlName RoleName
            {
                get { return roleName.Value; }
                // Null is rejected immediately, so a missing name can only occur if RoleName was
                // never set.
                set { roleName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RoleName value can't be null."), this); }
            }

            public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref roleName);

            public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName => roleName.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the roleName field by reference, letting callers read or replace
            /// the slot.
            /// </summary>
            public MemberProxy<SqlName> GetRoleNameSlot() => CreateMemberProxy(this, b => ref b.roleName);

            /// <summary>
            /// With an origin, the name is copied via Copy, which keeps tracking. Otherwise SqlEmit
            /// creates a new node, and a missing name turns the ArgumentNullException into the
            /// missing-member exception.
            /// </summary>
            protected override SqlRoleName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(roleName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.RoleName(roleName.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
