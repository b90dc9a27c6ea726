using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents 'RoleListPrivilege: Roles: {RSObjectPrivilege ","}+' from grammar.
    /// </summary>
    public class RSRoleListPrivilege : RSCompound, ISqlPrivilegesBody
    {
        /// <summary>
        /// Represents 'Roles' member from grammar.
        /// </summary>
        public readonly Sequence<RSObjectPrivilege, SqlComma> Roles;

        /// <summary>
        /// Initializes a new instance of the <see cref="RSRoleListPrivilege"/> class.
        /// </summary>
        /// <param name="roles">The <see cref="Sequence<RSObjectPrivilege, SqlComma>"/> for Roles member of the object being constructed.</param>
        [ExcludeFromCodeCoverage]
        internal RSRoleListPrivilege(Sequence<RSObjectPrivilege, SqlComma> roles)
            : this(
                  MemberValidation(roles) ? roles : null,
                  0) { }

        /// <summary>
        /// Validates null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<RSObjectPrivilege, SqlComma> roles)
        {
            // Only a null sequence is rejected; this check does not reject an empty sequence, even
            // though the grammar asks for at least one role.
            var paramName = roles == null ? nameof(Roles) : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(RSRoleListPrivilege)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The filler parameter picks the constructor that skips validation, used when
        /// deserializing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRoleListPrivilege(Sequence<RSObjectPrivilege, SqlComma> roles, int __filler)
            : base(0)
        {
            Roles = roles;
        }

        [ExcludeFromCodeCoverage]
        internal RSRoleListPrivilege(Sequence<RSObjectPrivilege, SqlComma> roles, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(roles) ? roles : null)
        { }

        [ExcludeFromCodeCoverage]
        protected RSRoleListPrivilege(ref LocationInfo locationInfo, Sequence<RSObjectPrivilege, SqlComma> roles)
            : base(ref locationInfo, false)
        {
            Roles = roles;
        }

        [ExcludeFromCodeCoverage]
        protected RSRoleListPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal RSRoleListPrivilege(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal RSRoleListPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSRoleListPrivilege(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.RoleListPrivilege; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The whole comma-separated sequence fills slot 0, elements and separators
                    // together.
                    return this.Roles.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// The factory for <see cref="RSRoleListPrivilege"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSRoleListPrivilege, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSRoleListPrivilege, Builder>
        {
            /// <summary>
            /// Creates a representation of an error.
            /// </summary>
            protected override RSRoleListPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSRoleListPrivilege(ref location);
            }

            /// <summary>
            /// Creates a representation of a token or trivia.
            /// </summary>
            protected override RSRoleListPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSRoleListPrivilege(text);
            }

            /// <summary>
            /// Creates a builder given a specific origin.
            /// </summary>
            /// <param name="node">The origin for the new builder.</param>
            public override Builder CreateBuilder(RSRoleListPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Represents the builder for <see cref="RSRoleListPrivilege"/>.
        /// </summary>
        /// <remarks>
        /// This class is similar to the node class but members are node
        /// builders and allow modifyng the data structure.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSRoleListPrivilege>
        {
            private Sequence<RSObjectPrivilege, SqlComma> roles;
            /// <summary>
            /// Created lazily from roles; while it exists, its build result takes precedence over
            /// the roles field.
            /// </summary>
            private SequenceBuilder<RSObjectPrivilege, SqlComma> rolesBuilder;

            /// <summary>
            /// Initializes the builder using an existing node as origin.
            /// </summary>
            public Builder(RSRoleListPrivilege origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.roles = origin.Roles;
                }
            }

            /// <summary>
            /// Returns an unique identificator for <see cref="RSRoleListPrivilege"/>.
            /// </summary>
            public override int TypeId { get { return RSConstants.RoleListPrivilege; } }

            public SequenceBuilder<RSObjectPrivilege, SqlComma> RolesBuilder
            {
                get
                {
                    // Created on first access from the current roles, so later edits go through
                    // this builder.
                    return rolesBuilder ?? (rolesBuilder = CreateSequenceBuilder(roles));
                }
            }

            /// <summary>
            /// Gets or sets the value for <see cref="RSRoleListPrivilege.Roles"/> member.
            /// </summary>
            public Sequence<RSObjectPrivilege, SqlComma> Roles
            {
                get { return roles; }
                set
                {
                    roles = value;
                    SetModified();
                    // Drops any pending sequence builder, so a value assigned here is not
                    // overwritten by older builder edits at build time.
                    rolesBuilder = null;
                }
            }

            protected override RSRoleListPrivilege BuildImpl()
            {
                if (Origin != null)
                {
                    // A live sequence builder wins over the roles field; when both are null, Copy
                    // falls back to the origin's Roles.
                    return Origin.Copy(rolesBuilder?.Build() ?? roles
                                       , CopyTrackerToken
                                      );
                }
                try { return RSEmit.Instance.RoleListPrivilege(rolesBuilder?.Build() ?? roles); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        public new const string NodeName = "RoleListPrivilege";

        /// <summary>
        /// Serialization key for this node type; it must stay stable across versions of stored
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723832914255L;

        private static NodeFactory factory;

        /// <summary>
        /// Returns a copy of the specified node replacing some properties.
        /// </summary>
        /// <param name="roles">Optional substitute for this.Roles.</param>
        /// <param name="trackerTokenSource">Optional.</param>
        [ExcludeFromCodeCoverage]
        public RSRoleListPrivilege Copy(
              Sequence<RSObjectPrivilege, SqlComma> roles = null
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current Roles, so Copy cannot clear the list.
            var result =
                RSEmit.Instance.CreateRoleListPrivilege(roles ?? Roles);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateRoleListPrivilege(
                ctx.Apply<RSObjectPrivilege, SqlComma>(Roles)
            );
        }

        /// <summary>
        /// The serializer class for <see cref="RSRoleListPrivilege"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSRoleListPrivilege>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSRoleListPrivilege node, SerializerContext ctx)
            {
                // The sequence writes its elements and separators itself; Sequence.Read in
                // CreateObject must read the same layout.
                SequenceExt.Serialize(node.Roles, ctx);
            }

            protected override RSRoleListPrivilege CreateObject(SerializerContext ctx)
            {
                return new RSRoleListPrivilege(
                    Sequence<RSObjectPrivilege, SqlComma>.Read(ctx),
                    0);
            }
        }
    }
}
