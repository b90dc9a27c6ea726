/*
 * Represents the opening of a package-creation statement as an immutable syntax node with seven
 * members in a fixed order: the Create keyword, optional OrReplace, optional EditionableKeyword,
 * the Package keyword, optional IfNotExists, the Name and an optional SharingClause. Generic
 * traversal reads the members by position through GetSlot and SlotCount. Copy and Replace build
 * new nodes through OraEmit.Instance rather than changing this one. The nested Serializer writes
 * and reads the members in that same order. The nested Builder either edits a copy of an existing
 * node or assembles a new one from its pieces.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
    public class OraCreatePackageStart : OraCompound, IOraCreatePackageStart
    {
        /// <summary>
        /// Create, Package and Name are required and are checked for null by the constructors that
        /// validate; the Option-wrapped members may be empty.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly Option<SqlOrReplace> OrReplace;
        public readonly Option<OraNonEditionableKeyword> EditionableKeyword;
        public readonly OraKeyword Package;
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlName Name;
        public readonly Option<OraPlSharingClause> SharingClause;
        /// <summary>
        /// Hides the base constant so this node type reports its own name.
        /// </summary>
        public new const string NodeName = "CreatePackageStart";

        /// <summary>
        /// Stays null until the Factory property is first read, which creates it and then reuses
        /// it.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// An unique key associated with the serialization of this node. It must never change
        /// for the lifetime of this node type, as it identifies the serialized objects.
        /// </summary>
        private const long uniqueKey = 639276723778485088;

        /// <summary>
        /// Returns Name typed as ISqlName. Nodes made by the error-node constructors never assign
        /// Name, so there it is null.
        /// </summary>
        public ISqlName GetPackageName() {
            return this.Name;
        }

        /// <summary>
        /// Each null argument means "keep the current member", so passing an explicitly empty
        /// Option is the way to clear an optional member. For example, Copy(name: n) changes only
        /// the name. Create and Package cannot be replaced through this method and are always
        /// carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreatePackageStart Copy(Option<SqlOrReplace>? orReplace = null, Option<OraNonEditionableKeyword>? editionableKeyword = null, Option<SqlIfNotExists>? ifNotExists = null, SqlName? name = null, Option<OraPlSharingClause>? sharingClause = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
            return this.CopyCreatePackageStart(orReplace, editionableKeyword, ifNotExists, name, sharingClause, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual OraCreatePackageStart CopyCreatePackageStart(Option<SqlOrReplace>? orReplace, Option<OraNonEditionableKeyword>? editionableKeyword, Option<SqlIfNotExists>? ifNotExists, SqlName? name, Option<OraPlSharingClause>? sharingClause, ICopyTrackerTokenSource? trackerTokenSource) {
            // The ?? operators pick the caller's value when one was given and the original member
            // otherwise. The seven values are passed to the factory in slot order.
            var clone = OraEmit.Instance.CreateCreatePackageStart(
                this.Create,
                orReplace ?? this.OrReplace,
                editionableKeyword ?? this.EditionableKeyword,
                this.Package,
                ifNotExists ?? this.IfNotExists,
                name ?? this.Name,
                sharingClause ?? this.SharingClause
            );
            // Called only after the clone is fully constructed, so the token source is handed a
            // finished node.
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor arguments, so it runs before any
        /// base constructor work. It either throws or returns true, so the conditional always
        /// passes create through. The trailing 0 selects the protected non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePackageStart(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<OraNonEditionableKeyword> editionableKeyword,
            OraKeyword package,
            Option<SqlIfNotExists> ifNotExists,
            SqlName name,
            Option<OraPlSharingClause> sharingClause)
            : this(MemberValidation(create, package, name) ? create : null, orReplace, editionableKeyword, package, ifNotExists, name, sharingClause, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword package, SqlName name)
        {
            // Checks run in the order Create, Package, Name, and only the first null found is
            // reported. For example, if both create and name are null, the exception names
            // "Create".
            string? failedCheck =
            (
                create is null ? "Create" : 
                package is null ? "Package" :
                name is null ? "Name" :
                null);
            if (failedCheck is not null) {
                throw new System.ArgumentNullException(failedCheck, "OraCreatePackageStart must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this overload a different signature from the
        /// internal validating one. It performs no null checks, which is why the serializer's
        /// CreateObject can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePackageStart(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<OraNonEditionableKeyword> editionableKeyword,
            OraKeyword package,
            Option<SqlIfNotExists> ifNotExists,
            SqlName name,
            Option<OraPlSharingClause> sharingClause,
            int __filler) : base(0) {
            this.Create = create;
            this.OrReplace = orReplace;
            this.EditionableKeyword = editionableKeyword;
            this.Package = package;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.SharingClause = sharingClause;
        }

        /// <summary>
        /// Validates in the same way as the overload above, but also passes the source location on
        /// to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreatePackageStart(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<OraNonEditionableKeyword> editionableKeyword,
            OraKeyword package,
            Option<SqlIfNotExists> ifNotExists,
            SqlName name,
            Option<OraPlSharingClause> sharingClause,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, package, name) ? create : null, orReplace, editionableKeyword, package, ifNotExists, name, sharingClause) {
        }

        /// <summary>
        /// Passes false as the second base argument, while the error-node constructor below passes
        /// true for the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePackageStart(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<OraNonEditionableKeyword> editionableKeyword,
            OraKeyword package,
            Option<SqlIfNotExists> ifNotExists,
            SqlName name,
            Option<OraPlSharingClause> sharingClause) : base(ref locationInfo, false) {
            this.Create = create;
            this.OrReplace = orReplace;
            this.EditionableKeyword = editionableKeyword;
            this.Package = package;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.SharingClause = sharingClause;
        }

        /// <summary>
        /// Assigns no members, so all seven fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreatePackageStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Builds an error node from raw text; the member fields stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreatePackageStart(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreatePackageStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraCreatePackageStart(PlainAtom node) : base(node) { }

        /// <summary>
        /// Returns the same constant that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CreatePackageStart; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indices 0 to 6 follow the declaration order, which the Serializer and Replace also
            // use. Optional members fill the slot through their Option, and required members fill
            // it directly. Any other index, such as 7 or -1, throws.
            switch (index) {
                case 0: return slot.Fill(this.Create);
                case 1: return this.OrReplace.Fill(ref slot);
                case 2: return this.EditionableKeyword.Fill(ref slot);
                case 3: return slot.Fill(this.Package);
                case 4: return this.IfNotExists.Fill(ref slot);
                case 5: return slot.Fill(this.Name);
                case 6: return this.SharingClause.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<OraCreatePackageStart, OraCreatePackageStart.Builder> Factory {
            get { return OraCreatePackageStart.factory ?? (OraCreatePackageStart.factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the context to every member in slot order and builds a fresh node from the
            // results. Unlike Copy, it does not call TrackCopy.
            return OraEmit.Instance.CreateCreatePackageStart(
            ctx.Apply(this.Create),
            ctx.Apply(this.OrReplace),
            ctx.Apply(this.EditionableKeyword),
            ctx.Apply(this.Package),
            ctx.Apply(this.IfNotExists),
            ctx.Apply(this.Name),
            ctx.Apply(this.SharingClause)
            );
        }

        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreatePackageStart, OraCreatePackageStart.Builder>
        {
            protected override OraCreatePackageStart CreateErrorNode(ref LocationInfo location) {
                return new OraCreatePackageStart(ref location);
            }

            protected override OraCreatePackageStart CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraCreatePackageStart(text);
            }

            public override Builder CreateBuilder(OraCreatePackageStart node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCreatePackageStart>
        {
            /// <summary>
            /// Links serialized data back to this serializer through the fixed uniqueKey.
            /// </summary>
            public override long Key { get { return OraCreatePackageStart.uniqueKey; } }

            protected override void WriteChildren(OraCreatePackageStart node, SerializerContext ctx) {
            // The write order here must match the read order in CreateObject exactly. Otherwise
            // values are read into the wrong members or cast to the wrong types.
            ctx.Write(node.Create);
            node.OrReplace.Serialize(ctx);
            node.EditionableKeyword.Serialize(ctx);
            ctx.Write(node.Package);
            node.IfNotExists.Serialize(ctx);
            ctx.Write(node.Name);
            node.SharingClause.Serialize(ctx);
            }

            protected override OraCreatePackageStart CreateObject(SerializerContext ctx) {
                // Calls the filler constructor, so MemberValidation is skipped and null required
                // members in the stream are not rejected at this point.
                return new OraCreatePackageStart(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    Option<OraNonEditionableKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Option<OraPlSharingClause>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCreatePackageStart>
        {
            /// <summary>
            /// There are no fields for Create or Package. They come from Origin when a node is
            /// copied, or from OraEmit.CreatePackageStart when a new node is built.
            /// editionableKeyword is a plain field rather than a Member, so it has no sub-builder.
            /// </summary>
            Member<SqlOrReplace> orReplace;
            OraNonEditionableKeyword editionableKeyword;
            Member<SqlIfNotExists> ifNotExists;
            Member<SqlName> name;
            Member<OraPlSharingClause> sharingClause;

            /// <summary>
            /// With a null origin the builder starts empty. Name is copied unconditionally because
            /// it is required, while the optional members are copied only when present.
            /// </summary>
            public Builder(OraCreatePackageStart origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.OrReplace.HasValue) this.orReplace.Value = origin.OrReplace.Value;
                    if (origin.EditionableKeyword.HasValue) this.editionableKeyword = origin.EditionableKeyword.Value;
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                    this.name.Value = origin.Name;
                    if (origin.SharingClause.HasValue) this.sharingClause.Value = origin.SharingClause.Value;
                }
            }

            public override int TypeId { 
                get { return OraConstants.CreatePackageStart; }
            }

            public SqlOrReplace OrReplace {
                get { return this.orReplace.Value; }
                set { this.orReplace.SetValue(value, this); } 
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace {
                this.orReplace.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot() {
                return BaseBuilder.CreateMemberProxy(this, ((Builder m) => ref m.orReplace));
            }

            public OraNonEditionableKeyword EditionableKeyword {
                get { return this.editionableKeyword; }
                // Calls SetModified explicitly because a plain field has no SetValue to record the
                // change.
                set { this.editionableKeyword = value; SetModified(); } 
            }

            public SqlIfNotExists IfNotExists {
                get { return this.ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); } 
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() {
                return BaseBuilder.CreateMemberProxy(this, ((Builder m) => ref m.ifNotExists));
            }

            public SqlName Name {
                get { return this.name.Value; }
                // Rejects null as soon as it is set, rather than leaving the failure until Build.
                set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Name value can't be null."), this); } 
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() {
                return BaseBuilder.CreateMemberProxy(this, ((Builder m) => ref m.name));
            }

            public OraPlSharingClause SharingClause {
                get { return this.sharingClause.Value; }
                set { this.sharingClause.SetValue(value, this); } 
            }

            public TBuilder GetSharingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlSharingClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.sharingClause);
            }

            public void SetSharingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlSharingClause {
                this.sharingClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlSharingClause> GetSharingClauseSlot() {
                return BaseBuilder.CreateMemberProxy(this, ((Builder m) => ref m.sharingClause));
            }
            /// <summary>
            /// A pending sub-builder takes precedence over a stored value: when one exists, its
            /// Build result is used instead of Value.
            /// </summary>
            protected override OraCreatePackageStart BuildImpl() {
                // When the builder was seeded from a node, it copies that node, which keeps Create
                // and Package, and passes CopyTrackerToken so the copy is tracked.
                if (this.Origin != null) {
                    return this.Origin.Copy(
                    Option.New(this.orReplace.Builder?.Build() ?? this.orReplace.Value),
                    this.editionableKeyword,
                    Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value),
                    this.name.GetValue(),
                    Option.New(this.sharingClause.Builder?.Build() ?? this.sharingClause.Value),
                    CopyTrackerToken
                    );
                }
                // Without an origin, the factory receives the name first and the builder's
                // Comments last, in a different order from the node's slots.
                try {
                    return OraEmit.Instance.CreatePackageStart(
                    this.name.GetValue(),
                    this.orReplace.Builder?.Build() ?? this.orReplace.Value,
                    this.editionableKeyword,
                    this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value,
                    this.sharingClause.Builder?.Build() ?? this.sharingClause.Value,
                    Comments);
                } catch (System.ArgumentNullException ex) {
                    // Turns the null-argument failure, for example a Name that was never set, into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                } 
            }
        }
    }
}
