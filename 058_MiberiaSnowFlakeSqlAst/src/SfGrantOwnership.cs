/*
 * Represents a parsed GRANT OWNERSHIP ON object-kind name TO ROLE role-name statement as an
 * immutable syntax node with eight child tokens or names. The node is built through SfEmit, a
 * Builder or the Serializer, and the nested NodeFactory makes error nodes. GetSlot exposes the
 * children by index, and Copy and Replace both rebuild a node through
 * SfEmit.Instance.CreateGrantOwnership. The slot order, the serializer's write order and its read
 * order all follow the same field order.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    // Type methods: class SfGrantOwnership
    public partial class SfGrantOwnership : SqlDataControlLanguage
    {
        /// <summary>
        /// The eight children are held in statement order, and GetSlot, WriteChildren and
        /// CreateObject all rely on this exact sequence.
        /// </summary>
        public readonly SqlKeyword Grant;
        public readonly SqlIdent Ownership;
        public readonly SqlKeyword On;
        public readonly SqlIdent ObjectKind;
        public readonly SqlName Name;
        public readonly SqlKeyword To;
        public readonly SqlKeyword Role;
        public readonly SqlName RoleName;

        /// <summary>
        /// The unique Ast node type interface name
        /// </summary>
        public const string NodeName = "GrantOwnership";

        /// <summary>
        /// Each constructor reads this field, so creating a node also runs the static constructor
        /// that pulls SfLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639300328274351980;

        /// <summary>
        /// Copies the shared language-services token into this type.
        /// </summary>
        static SfGrantOwnership()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        // Call SfEmit.CreateGrantOwnership() to create a new node. See also Builder class in the end of this file.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfGrantOwnership(SqlKeyword grant, SqlIdent ownership, SqlKeyword on, SqlIdent objectKind, SqlName name, SqlKeyword to, SqlKeyword role, SqlName roleName)
            : this(MemberValidation(grant, ownership, on, objectKind, name, to, role, roleName) ? grant : null, ownership, on, objectKind, name, to, role, roleName, 0) { }

        /// <summary>
        /// Either throws or returns true, which lets the internal constructors run it inside their
        /// chained constructor call; the ternary there always passes grant through, because a false
        /// result is never returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword grant, SqlIdent ownership, SqlKeyword on, SqlIdent objectKind, SqlName name, SqlKeyword to, SqlKeyword role, SqlName roleName)
        {
            // Reports the first null member in declaration order. For example, if both on and
            // roleName are null, the exception names On.
            string invalidName =
                grant == null ? nameof(Grant) :
                ownership == null ? nameof(Ownership) :
                on == null ? nameof(On) :
                objectKind == null ? nameof(ObjectKind) :
                name == null ? nameof(Name) :
                to == null ? nameof(To) :
                role == null ? nameof(Role) :
                roleName == null ? nameof(RoleName) :
                null;
            // Every member is required, so a null in any position stops construction here.
            if (invalidName != null) throw new ArgumentNullException(invalidName, $"{nameof(SfGrantOwnership)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the members without validation; the int parameter only separates this overload
        /// from the validating internal constructor with the same member list. The Serializer calls
        /// this one directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfGrantOwnership(SqlKeyword grant, SqlIdent ownership, SqlKeyword on, SqlIdent objectKind, SqlName name, SqlKeyword to, SqlKeyword role, SqlName roleName, int __filler)
            : base(0)
        {
            // Touching InitToken here, as in the other constructors, ensures the type's static
            // setup has run.
            _ = InitToken;
            this.Grant       = grant;
            this.Ownership   = ownership;
            this.On          = on;
            this.ObjectKind  = objectKind;
            this.Name        = name;
            this.To          = to;
            this.Role        = role;
            this.RoleName    = roleName;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also records the node's source
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfGrantOwnership(SqlKeyword grant, SqlIdent ownership, SqlKeyword on, SqlIdent objectKind, SqlName name, SqlKeyword to, SqlKeyword role, SqlName roleName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(grant, ownership, on, objectKind, name, to, role, roleName) ?   grant: null, ownership, on, objectKind, name, to, role, roleName) {}

        /// <summary>
        /// Unvalidated, location-aware counterpart that the validating overload above forwards to.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfGrantOwnership(ref LocationInfo locationInfo, SqlKeyword grant, SqlIdent ownership, SqlKeyword on, SqlIdent objectKind, SqlName name, SqlKeyword to, SqlKeyword role, SqlName roleName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Grant       = grant;
            this.Ownership   = ownership;
            this.On          = on;
            this.ObjectKind  = objectKind;
            this.Name        = name;
            this.To          = to;
            this.Role        = role;
            this.RoleName    = roleName;
        }

        /// <summary>
        /// Shell for derived or error construction that sets no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfGrantOwnership(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Create this type of node for an error node. To be called only by SfEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfGrantOwnership(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Create this type of node for an error node. To be called only by SfEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfGrantOwnership(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        /// <summary>
        /// Create this type of node for an atom. To be called only by SfEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfGrantOwnership(PlainAtom node): base(node) { _ = InitToken; }

        /// <summary>
        /// Type id shared with Builder.TypeId, which identifies this node kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.GrantOwnership; } }

        /// <summary>
        /// Maps slot index to child in statement order: index 0 is Grant, 4 is Name and 7 is
        /// RoleName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Grant);
                case 1: return slot.Fill(this.Ownership);
                case 2: return slot.Fill(this.On);
                case 3: return slot.Fill(this.ObjectKind);
                case 4: return slot.Fill(this.Name);
                case 5: return slot.Fill(this.To);
                case 6: return slot.Fill(this.Role);
                case 7: return slot.Fill(this.RoleName);
            }
            // Any index outside 0 to 7 is rejected, matching SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfGrantOwnership, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the four content members can be replaced; the keywords are always reused from this
        /// node. A null argument means the original value is kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfGrantOwnership Copy(SqlIdent ownership = null, SqlIdent objectKind = null, SqlName name = null, SqlName roleName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through CreateGrantOwnership, so the copy passes the same null checks as a new
            // node.
            var o_ = SfEmit.Instance.CreateGrantOwnership(this.Grant, ownership == null ? this.Ownership : ownership, this.On, objectKind == null ? this.ObjectKind : objectKind, name ?? this.Name, this.To, this.Role, roleName ?? this.RoleName);
            // Links the copy to this node for the given tracker token source, if one is supplied.
            this.TrackCopy(o_, trackerTokenSource);
            return o_;
        }

        /// <summary>
        /// Passes every child, keywords included, through the replacer context and builds a fresh
        /// node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateGrantOwnership(ctx.Apply(this.Grant), ctx.Apply(this.Ownership), ctx.Apply(this.On), ctx.Apply(this.ObjectKind), ctx.Apply(this.Name), ctx.Apply(this.To), ctx.Apply(this.Role), ctx.Apply(this.RoleName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
    }

    // SfGrantOwnership: Class BasicFactories
    partial class SfGrantOwnership
    {
        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfGrantOwnership, Builder>
        {
            protected override SfGrantOwnership CreateErrorNode(ref LocationInfo location) { return new SfGrantOwnership(ref location); }
            protected override SfGrantOwnership CreateErrorNode(Sequence<PlainAtom> text) { return new SfGrantOwnership(text); }
            public override Builder CreateBuilder(SfGrantOwnership node) { return new Builder(node); }
        }
    }

    // SfGrantOwnership: Class Serializer
    partial class SfGrantOwnership
    {
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization context can find it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfGrantOwnership>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order must mirror the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfGrantOwnership node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Grant);
                ctx.Write<SqlIdent>(node.Ownership);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlIdent>(node.ObjectKind);
                ctx.Write<SqlName>(node.Name);
                ctx.Write<SqlKeyword>(node.To);
                ctx.Write<SqlKeyword>(node.Role);
                ctx.Write<SqlName>(node.RoleName);
            }
            /// <summary>
            /// Reads the eight children back in write order and uses the filler constructor, so no
            /// null checks run on deserialized data.
            /// </summary>
            protected override SfGrantOwnership CreateObject(SerializerContext ctx) { return new SfGrantOwnership((SqlKeyword) ctx.Read(), (SqlIdent) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlIdent) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0); }
        }
    }

    // SfGrantOwnership: Class Builder
    partial class SfGrantOwnership
    {
        /// <summary>
        /// Mutable form of the node that exposes only Ownership, ObjectKind, Name and RoleName; the
        /// keywords are never set here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfGrantOwnership>
        {
            private SqlIdent ownership;
            private SqlIdent objectKind;
            /// <summary>
            /// Member wrappers let Name and RoleName hold either a finished node or a nested
            /// builder, resolved by GetValue at build time.
            /// </summary>
            private Member<SqlName> name;
            private Member<SqlName> roleName;

            /// <summary>
            /// When an origin is given, its content members are preloaded so that unset values fall
            /// back to the origin.
            /// </summary>
            public Builder(SfGrantOwnership origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.ownership = origin.Ownership;
                    this.objectKind = origin.ObjectKind;
                    this.name.Value = origin.Name;
                    this.roleName.Value = origin.RoleName;
                }
            }
            public override int TypeId { get { return SfConstants.GrantOwnership; } }
            public SqlIdent Ownership
            {
                get { return this.ownership; }
                // A null value is rejected only for a fresh builder; with an origin, null is
                // allowed and makes Copy keep the origin's value.
                set { if (this.Origin == null && value == null) { throw new ArgumentNullException("value", "Ownership value can't be null."); } this.ownership = value; SetModified(); }
            }
            public SqlIdent ObjectKind
            {
                get { return this.objectKind; }
                set { if (this.Origin == null && value == null) { throw new ArgumentNullException("value", "ObjectKind value can't be null."); } this.objectKind = value; SetModified(); }
            }
            public SqlName Name
            {
                get { return this.name.Value; }
                // Unlike Ownership and ObjectKind, Name refuses null even when an origin exists.
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
            /// <summary>
            /// Hands back a nested builder that is stored in the name slot, so the name can be
            /// edited in place before Build.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> { return base.GetBuilder(factory, ref this.name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { this.name.SetBuilder(builder, this); }
            /// <summary>
            /// Offers by-reference access to the name member for generic builder tooling.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, b => ref b.name); }
            public SqlName RoleName
            {
                get { return this.roleName.Value; }
                set { this.roleName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoleName value can't be null."), this); }
            }
            public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> { return base.GetBuilder(factory, ref this.roleName); }
            public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { this.roleName.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetRoleNameSlot() { return CreateMemberProxy<Builder, SqlName>(this, b => ref b.roleName); }
            /// <summary>
            /// Builds in one of two ways: by copying from an origin, or by creating a new node
            /// through SfEmit.
            /// </summary>
            protected override SfGrantOwnership BuildImpl()
            {
                // The origin path reuses the origin's keywords and lets Copy fill in any null
                // members.
                if (this.Origin != null) { return this.Origin.Copy(this.ownership, this.objectKind, this.name.GetValue(), this.roleName.GetValue(), this.CopyTrackerToken); }
                // A missing member shows up as ArgumentNullException from SfEmit and is rethrown
                // as the builder's missing-member exception; Comments are passed on to the new
                // node.
                try { return SfEmit.Instance.GrantOwnership(this.ownership, this.objectKind, this.name.GetValue(), this.roleName.GetValue(), this.Comments); } catch (ArgumentNullException x) { throw this.GetMissingMemberException(x); }
            }
        }
    }
}
