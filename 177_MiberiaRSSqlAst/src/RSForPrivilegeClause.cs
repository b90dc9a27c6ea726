using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents a language element of type "ForPrivilegeClause" in the grammar.
    /// </summary>
    public class RSForPrivilegeClause : RSCompound, ISqlDataControlStatementOption
    {
        /// <summary>
        /// Provides read-only access to the node <see cref="Miberia.AnsiSql.AST.SqlKeyword"/>.
        /// This slot is mandatory.
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// Provides read-only access to the node <see cref="Zenletia.Common.AST.Sequence{Miberia.RS.Sql.Ast.IRSForPrivilege,Miberia.AnsiSql.AST.SqlComma}"/>.
        /// This slot supports empty sequences.
        /// </summary>
        public readonly Sequence<IRSForPrivilege, SqlComma> Privileges;

        /// <summary>
        /// The <see cref="System.String"/> corresponding to this node name, i.e., "ForPrivilegeClause".
        /// </summary>
        public const string NodeName = "ForPrivilegeClause";

        /// <summary>
        /// Created lazily on first access to Factory; a race only builds an extra stateless
        /// instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized streams; changing it breaks reading data written
        /// earlier.
        /// </summary>
        private const long uniqueKey = 639276723832856320L;

        /// <summary>
        /// Represents a language element of type "ForPrivilegeClause" in the grammar.
        /// </summary>
        /// <param name="for">
        /// A node of type <see cref="Miberia.AnsiSql.AST.SqlKeyword"/>.
        /// Must not be null.
        /// </param>
        /// <param name="privileges">
        /// A node of type <see cref="Zenletia.Common.AST.Sequence{Miberia.RS.Sql.Ast.IRSForPrivilege,Miberia.AnsiSql.AST.SqlComma}"/>.
        /// Must not be null. Might be empty.
        /// </param>
        /// <exception cref="System.ArgumentNullException">If any of the arguments, <paramref name="for"/> or <paramref name="privileges"/>, is null.</exception>
        [ExcludeFromCodeCoverage]
        internal RSForPrivilegeClause(SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges)
            : this(MemberValidation(@for, privileges) ? @for : null, privileges ,0)
        {
        }

        /// <summary>
        /// Checks For first, so when both are null the exception names "For". Runs before the base
        /// constructor, so no partial node exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges)
        {
            // An empty Privileges sequence passes; only null is rejected.
            string arg = @for == null ? "For" : privileges == null ? "Privileges" : null;
            if (arg != null)
                throw new ArgumentNullException(arg, $"{nameof(RSForPrivilegeClause)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor for callers, such as the serializer, that supply members
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSForPrivilegeClause(SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges, int __filler)
            : base(0)
        {
            For = @for;
            Privileges = privileges;
        }

        [ExcludeFromCodeCoverage]
        internal RSForPrivilegeClause(SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, privileges) ? @for : null, privileges)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSForPrivilegeClause(ref LocationInfo locationInfo, SqlKeyword @for, Sequence<IRSForPrivilege, SqlComma> privileges)
            : base(ref locationInfo, false)
        {
            For = @for;
            Privileges = privileges;
        }

        [ExcludeFromCodeCoverage]
        protected RSForPrivilegeClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; both For and Privileges stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSForPrivilegeClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSForPrivilegeClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSForPrivilegeClause(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
            => RSConstants.ForPrivilegeClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(For);
            // The sequence fills the slot itself, so elements and separators are exposed through
            // one slot.
            if (index == 1)
                return Privileges.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static new Factory<RSForPrivilegeClause, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a node that is an exact copy of the current one.
        /// </summary>
        /// <param name="privileges">
        /// An optional replacement for the already existing node <see cref="Privileges"/>. Since node trees are immutable, this allows obtaining a new node representing the wished configuration. The already existing node is not modified in any way in this process. 
        /// </param>
        /// <param name="trackerTokenSource">
        /// Optional argument indicating a sequence of changes this node (and its descendants) have been through. You can use this to keep track of the copy origin.
        /// </param>
        /// <returns>
        /// A copy of the node described by the current node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public new RSForPrivilegeClause Copy(Sequence<IRSForPrivilege, SqlComma> privileges = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy can replace only Privileges; For is always carried over unchanged. A null
            // argument keeps the current sequence, while an empty one clears it.
            RSForPrivilegeClause compound = RSEmit.Instance.CreateForPrivilegeClause(For, privileges ?? Privileges);
            TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => RSEmit.Instance.CreateForPrivilegeClause(ctx.Apply(For), ctx.Apply(Privileges));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSForPrivilegeClause, Builder>
        {
            protected override RSForPrivilegeClause CreateErrorNode(ref LocationInfo location)
                => new RSForPrivilegeClause(ref location);

            protected override RSForPrivilegeClause CreateErrorNode(Sequence<PlainAtom> text)
                => new RSForPrivilegeClause(text);

            public override Builder CreateBuilder(RSForPrivilegeClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSForPrivilegeClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSForPrivilegeClause node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                // The sequence writes itself after For; CreateObject reads in the same order.
                node.Privileges.Serialize(ctx);
            }

            protected override RSForPrivilegeClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so For is read before the sequence,
                // matching the write order.
                return new RSForPrivilegeClause((SqlKeyword) ctx.Read(), Sequence<IRSForPrivilege, SqlComma>.Read(ctx),0);
            }
        }


        /// <summary>
        /// The purpose of this type is to support the construction of <see cref="Miberia.RS.Sql.Ast.RSForPrivilegeClause"/> nodes by allowing all its
        /// children to be changed freely. Use this class through the scope of a C# <code>using</code> directive.
        /// </summary>
        /// <note type="caution">
        /// The user is reponsible for the disposal of this class instance once used.
        /// </note>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSForPrivilegeClause>
        {
            private Sequence<IRSForPrivilege, SqlComma> privileges;
            private SequenceBuilder<IRSForPrivilege, SqlComma> privilegesBuilder;

            public Builder(RSForPrivilegeClause origin = null)
                : base(origin)
            {
                // Only Privileges is taken from the origin; For is not held by the builder and
                // comes from the origin through Copy.
                if (origin != null)
                {
                    privileges = origin.Privileges;
                }

            }

            /// <inheritdoc />
            public override int TypeId => RSConstants.ForPrivilegeClause;

            /// <summary>
            /// A builder for the <see cref="Miberia.RS.Sql.Ast.RSForPrivilegeClause.Privileges"/> sequence. 
            /// </summary>
            public SequenceBuilder<IRSForPrivilege, SqlComma> PrivilegesBuilder => privilegesBuilder ?? (privilegesBuilder = CreateSequenceBuilder(privileges));

            /// <summary>
            /// Gets or sets the <see cref="Zenletia.Common.AST.Sequence{Miberia.RS.Sql.Ast.IRSForPrivilege,Miberia.AnsiSql.AST.SqlComma}"/> node on this builder.
            /// Setting the slot to an empty sequence amounts to clearing all elements in the sequence. <b>The already created sequential builder will be discarded.</b>
            /// </summary>
            public Sequence<IRSForPrivilege, SqlComma> Privileges
            {
                get => privileges;
                set
                {
                    privileges = value;
                    SetModified();
                    // Dropping the builder makes the assigned value win in BuildImpl; otherwise
                    // earlier edits in the builder would override it.
                    privilegesBuilder = null;
                }
            }

            protected override RSForPrivilegeClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Edits made through PrivilegesBuilder take priority over the Privileges
                    // property; with neither set, null makes Copy keep the origin's sequence.
                    return Origin.Copy(privilegesBuilder?.Build() ?? privileges, CopyTrackerToken);
                }

                try
                {
                    // The For keyword comes from the emitter, and Comments is passed along; a null
                    // sequence raises ArgumentNullException, which is reported as a missing
                    // member.
                    return RSEmit.Instance.ForPrivilegeClause(privilegesBuilder?.Build() ?? privileges, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
