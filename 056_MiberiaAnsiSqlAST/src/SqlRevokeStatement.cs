/*
 * Represents a REVOKE statement as an immutable syntax-tree node. It adds a Revoke keyword and a
 * RevokeOption sequence to the privileges, from/to keyword, role list and options that it passes
 * to the SqlDataControlPrivileges base. Internal constructors validate every member for null and
 * then chain to protected constructors that only assign fields, while the error constructors let
 * the NodeFactory build placeholder nodes. Children are exposed in a fixed six-slot order, and the
 * Serializer writes and reads them in that same order. Copy, Replace and the Builder never mutate
 * a node: each produces a new one through SqlEmit.Instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlRevokeStatement SqlAST
    /// </summary>
    /// <remarks>
    /// REVOKE statement
    /// </remarks>
    [CategoryAttribute("DCL", true, false)]
    [GrammarElementAttribute("REVOKE", true, false)]
    public class SqlRevokeStatement : SqlDataControlPrivileges, ISqlOutOfScopeTopLevelCodeUnit
    {
        /// <summary>
        /// Node name string
        /// </summary>
        /// <remarks>
        /// Used for node name check in <see cref="AstExtensionMethods"/>. </remarks>
        public new const string NodeName = "RevokeStatement";

        /// <summary>
        /// Returns Drop for every instance, whatever the statement contains.
        /// </summary>
        public RelationKind RelationKind
        {
            get
            {
                return RelationKind.Drop;
            }
        }

        /// <summary>
        /// Fixed category string, identical for every instance.
        /// </summary>
        public string CodeUnitCategory
            => "OUT OF SCOPE";

        /// <summary>
        /// Always reports Revoke, independent of the node's members.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.Revoke;
        }

        /// <summary>
        /// AstType implementation for construct <see cref="Zenletia.Common.AST.Construct"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.RevokeStatement;

        /// <summary>
        /// GetSlot implementation for construct <see cref="Zenletia.Common.AST.Construct"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow the grammar order: keyword, revoke options, privileges, from/to, roles,
            // then statement options. Sequences fill the slot through their own Fill, and single
            // nodes go through slot.Fill. SlotCount is 6, so indices 0 to 5 are valid and any
            // other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Revoke);
                case 1:
                    return RevokeOption.Fill(ref slot);
                case 2:
                    return slot.Fill(Privileges);
                case 3:
                    return slot.Fill(FromTo);
                case 4:
                    return Role.Fill(ref slot);
                case 5:
                    return Options.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// SlotCount implementation for construct <see cref="Zenletia.Common.AST.Construct"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// MemberValidation either throws or returns true, so the default branch is never taken.
        /// The ternary only forces the null check to run before any base constructor executes. The
        /// trailing 0 selects the protected assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRevokeStatement(SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
            : this(MemberValidation(revoke, revokeOption, privileges, fromTo, role, options)
                  ? revoke
                  : default(SqlKeyword), revokeOption, privileges, fromTo, role, options, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, if both privileges and role are null, the exception names Privileges.
            string nullMemberName = revoke == null ? nameof(Revoke) : revokeOption == null ? nameof(RevokeOption) : privileges == null ? nameof(Privileges) : fromTo == null ? nameof(FromTo) : role == null ? nameof(Role) : options == null ? nameof(Options) : null;

            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(SqlRevokeStatement)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter distinguishes this overload from the validating one with
        /// the same member list. This constructor assigns without any null check, and the
        /// Serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRevokeStatement(SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options, int __filler)
            : base(privileges, fromTo, role, options, 0)
        {
            Revoke = revoke;
            RevokeOption = revokeOption;
        }

        /// <summary>
        /// Same validation trick as the location-free constructor, but the source location is
        /// recorded as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRevokeStatement(SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(revoke, revokeOption, privileges, fromTo, role, options)
                  ? revoke
                  : default(SqlKeyword), revokeOption, privileges, fromTo, role, options)
        { }

        /// <summary>
        /// Passes the location and shared members to the base, then assigns the two REVOKE-specific
        /// fields without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRevokeStatement(ref LocationInfo locationInfo, SqlKeyword revoke, Sequence<ISqlRevokeOption> revokeOption, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
            : base(ref locationInfo, privileges, fromTo, role, options)
        {
            Revoke = revoke;
            RevokeOption = revokeOption;
        }

        /// <summary>
        /// Lets a subclass choose whether the located node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRevokeStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it for text that could not be
        /// parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRevokeStatement(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Always flags the node as an error; NodeFactory uses it for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRevokeStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlRevokeStatement(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Gets the instance of the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRevokeStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and cached in this static field afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data; Serializer.Key returns it.
        /// </summary>
        private const long uniqueKey = 639276723485538975L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRevokeStatement, Builder>
        {
            protected override SqlRevokeStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRevokeStatement(ref location);
            }

            protected override SqlRevokeStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRevokeStatement(text);
            }

            public override Builder CreateBuilder(SqlRevokeStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Hook the base class calls to copy its shared members. Passing null for revokeOption
        /// makes Copy keep this node's current RevokeOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlDataControlPrivileges CopyDataControlPrivileges
        (ISqlPrivilegesBody privileges, FromToKeyword? fromTo, 
        Sequence<ISqlDataControlRole, SqlComma> role, 
        Sequence<ISqlDataControlStatementOption> options, 
        ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, privileges, fromTo, role, options, trackerTokenSource);
        }

        /// <summary>
        /// Copies the node.
        /// </summary>
        /// <returns>
        /// Copied node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public SqlRevokeStatement Copy(Sequence<ISqlRevokeOption> revokeOption = null, ISqlPrivilegesBody privileges = null, FromToKeyword? fromTo = default, Sequence<ISqlDataControlRole, SqlComma> role = null, Sequence<ISqlDataControlStatementOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument falls back to the current member, so Copy cannot clear a member.
            // The Revoke keyword is always reused. fromTo is a kind value and becomes a new
            // keyword node via SqlEmit only when one is supplied; otherwise the existing FromTo
            // node is kept.
            SqlRevokeStatement copy = SqlEmit.Instance.CreateRevokeStatement(this.Revoke, revokeOption ?? RevokeOption, privileges ?? Privileges, fromTo == null ? this.FromTo : SqlEmit.Instance.FromToKeyword(fromTo.Value), role ?? Role, options ?? Options);
            // Records the link between this node and its copy, using the optional tracker token
            // source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// A construct representing REVOKE statement
        /// </summary>
        /// <remarks>
        /// RevokeStatement
        /// ::= (:sym:Revoke)
        /// (~ RevokeOption)
        /// Privileges
        /// (FromTo)
        /// Role
        /// CommaSeparatedOption
        /// (econsume :nocheck :next `; '(`~' Topology-statements)) 
        /// </remarks>
        [FirstAttribute]
        public readonly SqlKeyword Revoke;

        /// <remarks>
        /// RevokeOption:
        /// GRANT OPTION FOR
        /// | ADMIN OPTION FOR 
        /// </remarks>
        [AfterAttribute("Revoke")]
        public readonly Sequence<ISqlRevokeOption> RevokeOption;

        /// <summary>
        /// <see cref="Zenletia.Common.AST.Construct.Replace(ReplacerContext)"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every child in slot order and builds a new statement from the
            // results through SqlEmit.
            return SqlEmit.Instance.CreateRevokeStatement
                (
                ctx.Apply<SqlKeyword>(Revoke),
                ctx.Apply<ISqlRevokeOption>(RevokeOption),
                ctx.Apply<ISqlPrivilegesBody>(Privileges),
                ctx.Apply<SqlFromToKeyword>(FromTo),
                ctx.Apply<ISqlDataControlRole, SqlComma>(Role),
                ctx.Apply<ISqlDataControlStatementOption>(Options)
                );
        }

        /// <summary>
        /// The MEF Export lets composition discover this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRevokeStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlRevokeStatement node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly: keyword,
                // option sequence, privileges, from/to, role sequence, options sequence. Changing
                // one side without the other corrupts reads.
                ctx.Write(node.Revoke);
                SequenceExt.Serialize(node.RevokeOption, ctx);
                ctx.Write(node.Privileges);
                ctx.Write(node.FromTo);
                SequenceExt.Serialize(node.Role, ctx);
                SequenceExt.Serialize(node.Options, ctx);
            }

            protected override SqlRevokeStatement CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor (trailing 0), so a deserialized node skips the null
                // validation that the internal constructors perform.
                return new SqlRevokeStatement(
                (SqlKeyword)ctx.Read(),
                Sequence<ISqlRevokeOption>.Read(ctx), 
                (ISqlPrivilegesBody)ctx.Read(), 
                (SqlFromToKeyword)ctx.Read(), 
                Sequence<ISqlDataControlRole, SqlComma>.Read(ctx), 
                Sequence<ISqlDataControlStatementOption>.Read(ctx), 
                0);
            }
        }

        /// <summary>
        /// SqlRevokeStatement node builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRevokeStatement>
        {
            /// <summary>
            /// When an origin is given, the builder starts from its members. FromTo is kept only as
            /// its kind value, cast from the origin's keyword Kind, and is turned back into a node
            /// when built.
            /// </summary>
            public Builder(SqlRevokeStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    revokeOption = origin.RevokeOption;
                    // Privileges sits in a Member wrapper, which can hold either a value or a
                    // nested builder (see GetPrivilegesBuilder and SetPrivilegesBuilder).
                    privileges.Value = origin.Privileges;
                    fromTo = (FromToKeyword)origin.FromTo.Kind;
                    role = origin.Role;
                    options = origin.Options;
                }
            }

            /// <summary>
            /// Gets the type identifier.
            /// </summary>
            /// <value>
            /// SqlAST.SqlConstants.RevokeStatement
            /// </value>
            public override int TypeId => SqlConstants.RevokeStatement;

            /// <summary>
            /// Holds the last assigned sequence; the matching builder below is created only on
            /// demand.
            /// </summary>
            Sequence<ISqlRevokeOption> revokeOption;
            SequenceBuilder<ISqlRevokeOption> revokeOptionBuilder;

            /// <summary>
            /// The first access creates a sequence builder seeded from the current revokeOption.
            /// BuildImpl prefers that builder's result whenever it exists.
            /// </summary>
            public SequenceBuilder<ISqlRevokeOption> RevokeOptionBuilder => revokeOptionBuilder ?? (revokeOptionBuilder = CreateSequenceBuilder(revokeOption));

            public Sequence<ISqlRevokeOption> RevokeOption
            {
                get { return revokeOption; }
                set
                {
                    revokeOption = value;
                    SetModified();
                    // Dropping the sequence builder makes the new value take effect; otherwise
                    // BuildImpl would build from the stale builder and ignore the assignment.
                    revokeOptionBuilder = null;
                }
            }

            Member<ISqlPrivilegesBody> privileges;

            public ISqlPrivilegesBody Privileges
            {
                get { return privileges.Value; }
                // Null is rejected here, so a missing Privileges only surfaces at build time if it
                // was never set.
                set { privileges.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Privileges value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the privileges member through the given factory, so the
            /// member can be edited in place.
            /// </summary>
            public TBuilder GetPrivilegesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlPrivilegesBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref privileges);

            public void SetPrivilegesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlPrivilegesBody => privileges.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the privileges field by reference, letting callers read or replace
            /// that slot on this builder.
            /// </summary>
            public MemberProxy<ISqlPrivilegesBody> GetPrivilegesSlot() => CreateMemberProxy(this, b => ref b.privileges);

            FromToKeyword fromTo;

            public FromToKeyword FromTo
            {
                get { return fromTo; }
                // Only the kind is stored; it is converted to a keyword node when the builder is
                // built.
                set { var origin = Origin; fromTo = value; SetModified(); }
            }

            Sequence<ISqlDataControlRole, SqlComma> role;
            SequenceBuilder<ISqlDataControlRole, SqlComma> roleBuilder;

            /// <summary>
            /// Lazily seeded from role, exactly like RevokeOptionBuilder.
            /// </summary>
            public SequenceBuilder<ISqlDataControlRole, SqlComma> RoleBuilder => roleBuilder ?? (roleBuilder = CreateSequenceBuilder(role));

            public Sequence<ISqlDataControlRole, SqlComma> Role
            {
                get { return role; }
                set
                {
                    role = value;
                    SetModified();
                    // Discards pending builder edits so the newly assigned role list wins.
                    roleBuilder = null;
                }
            }

            Sequence<ISqlDataControlStatementOption> options;
            SequenceBuilder<ISqlDataControlStatementOption> optionsBuilder;

            /// <summary>
            /// Lazily seeded from options, exactly like RevokeOptionBuilder.
            /// </summary>
            public SequenceBuilder<ISqlDataControlStatementOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlDataControlStatementOption> Options
            {
                get { return options; }
                set
                {
                    options = value;
                    SetModified();
                    // Discards pending builder edits so the newly assigned options win.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// Each sequence comes from its builder if one was created, otherwise from the stored
            /// value. With an origin, Copy keeps the origin's keyword and falls back to its members
            /// for any null sequence. Without an origin, SqlEmit builds a fresh statement with
            /// Comments attached; note that its argument order differs from Copy. A null member
            /// raises ArgumentNullException, which is rethrown as the missing-member exception.
            /// </summary>
            protected override SqlRevokeStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(revokeOptionBuilder?.Build() ?? revokeOption, privileges.GetValue(),
                        fromTo, roleBuilder?.Build() ?? role, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.RevokeStatement(privileges.GetValue(),
                        fromTo, revokeOptionBuilder?.Build() ?? revokeOption, roleBuilder?.Build() ?? role, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
