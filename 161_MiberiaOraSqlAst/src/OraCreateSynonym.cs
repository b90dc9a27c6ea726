/*
 * Represents an Oracle CREATE SYNONYM statement as a syntax-tree node whose members are fixed at
 * construction. It extends the generic synonym node with optional OR REPLACE, NONEDITIONABLE,
 * PUBLIC and sharing clauses. GetSlot, Replace and the serializer all visit the nine members in
 * the same order: Create, OrReplace, NonEditionableKeyword, Public, Synonym, SynonymName, Sharing,
 * For, ObjectName. Changed versions come from Copy or the nested Builder, both of which produce a
 * new node through OraEmit. The serializer's write and read sequences must stay in step with each
 * other.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Creates a synonym.
    /// </summary>
    [CategoryAttribute("DDL", true, false)]
    [GrammarElement("CREATE SYNONYM", true, false)]
    public class OraCreateSynonym : SqlCreateSynonym, IOraAst
    {
        /// <summary>
        /// Hides the base class constant, so code reading NodeName through this type gets this
        /// node's name instead of the generic one.
        /// </summary>
        public new const string NodeName = "CreateSynonym";
        /// <summary>
        /// OR REPLACE.
        /// </summary>
        [After(nameof(Create))]
        public readonly Option<SqlOrReplace> OrReplace;

        /// <summary>
        /// NONEDITIONABLE.
        /// </summary>
        [After(nameof(OrReplace))]
        public readonly Option<OraNonEditionableKeyword> NonEditionableKeyword;

        /// <summary>
        /// PUBLIC.
        /// </summary>
        [After(nameof(NonEditionableKeyword))]
        public readonly Option<SqlKeyword> Public;

        /// <summary>
        /// externalization_clause.
        /// </summary>
        [After(nameof(SynonymName))]
        public readonly Option<OraTableSharing> Sharing;

        /// <summary>
        /// Holds the token taken from OraLanguageServices; the constructors only read it and never
        /// use its value.
        /// </summary>
        private static readonly Nil InitToken;

        static OraCreateSynonym()
        {
            // Reading OraLanguageServices.InitToken here means the first use of this type also
            // triggers OraLanguageServices' static initialization.
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null required member throws before
        /// the base constructor sees anything. It either throws or returns true, so the conditional
        /// always passes create on. The trailing 0 selects the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateSynonym(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> nonEditionableKeyword, Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Option<OraTableSharing> sharing, SqlKeyword @for, SqlSynonymObjectName objectName)
            : this(MemberValidation(create, synonym, synonymName, @for, objectName) ? create : null, orReplace, nonEditionableKeyword, @public, synonym, synonymName, sharing, @for, objectName, 0)
        {
        }

        /// <summary>
        /// Checks only the five required members, in this order, and names the first null one in
        /// the exception; the optional clauses are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword synonym, SqlName synonymName, SqlKeyword @for, SqlSynonymObjectName objectName)
        {
            string n = null;
            if (create is null) n = nameof(Create);
            else if (synonym is null) n = nameof(Synonym);
            else if (synonymName is null) n = nameof(SynonymName);
            else if (@for is null) n = nameof(For);
            else if (objectName is null) n = nameof(ObjectName);
            if (n != null)
                throw new System.ArgumentNullException(n, "OraCreateSynonym must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter exists only to tell this overload apart from the internal
        /// one with the same member list. Callers that pass 0, such as the serializer, skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonym(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> nonEditionableKeyword, Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Option<OraTableSharing> sharing, SqlKeyword @for, SqlSynonymObjectName objectName, int __filler)
            : base(create, synonym, synonymName, @for, objectName, 0)
        {
            // The value is discarded; the read just references the static token set from
            // OraLanguageServices.
            _ = InitToken;
            this.OrReplace = orReplace;
            this.NonEditionableKeyword = nonEditionableKeyword;
            this.Public = @public;
            this.Sharing = sharing;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it also carries source location
        /// and forwards to the overload that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateSynonym(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> nonEditionableKeyword, Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Option<OraTableSharing> sharing, SqlKeyword @for, SqlSynonymObjectName objectName, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(create, synonym, synonymName, @for, objectName) ? create : null,
                  orReplace,
                  nonEditionableKeyword,
                  @public,
                  synonym,
                  synonymName,
                  sharing,
                  @for,
                  objectName
              )
        {

        }

        [ExcludeFromCodeCoverage]
        protected OraCreateSynonym(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> nonEditionableKeyword, Option<SqlKeyword> @public,
            SqlKeyword synonym, SqlName synonymName, Option<OraTableSharing> sharing, SqlKeyword @for, SqlSynonymObjectName objectName) : base(ref locationInfo, create, synonym, synonymName, @for, objectName)
        {
            _ = InitToken;
            this.OrReplace = orReplace;
            this.NonEditionableKeyword = nonEditionableKeyword;
            this.Public = @public;
            this.Sharing = sharing;
        }

        /// <summary>
        /// Error-node constructor; the optional clauses keep their default values because nothing
        /// assigns them here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonym(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw atom text; NodeFactory uses it when only the text of a
        /// failed parse is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateSynonym(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only constructor that always marks the node as an error; NodeFactory calls it
        /// for error nodes that have a position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateSynonym(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateSynonym(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Must equal Builder.TypeId so that a node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateSynonym;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order matches source order. Optional members fill the slot through their
            // Option, and required ones go through slot.Fill. Any index outside 0 to 8 throws, so
            // SlotCount must stay 9 to match.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.OrReplace.Fill(ref slot);
                case 2: return this.NonEditionableKeyword.Fill(ref slot);
                case 3: return this.Public.Fill(ref slot);
                case 4: return slot.Fill(this.Synonym);
                case 5: return slot.Fill(this.SynonymName);
                case 6: return this.Sharing.Fill(ref slot);
                case 7: return slot.Fill(this.For);
                case 8: return slot.Fill(this.ObjectName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// Supplies error nodes and builders for this type to generic code that works through
        /// Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateSynonym, Builder>
        {
            protected override OraCreateSynonym CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateSynonym(ref location);
            }

            protected override OraCreateSynonym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateSynonym(text);
            }

            public override Builder CreateBuilder(OraCreateSynonym node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateSynonym, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraCreateSynonym Copy(Option<SqlOrReplace>? orReplace = default, Option<OraNonEditionableKeyword>? nonEditionableKeyword = default, bool? @public = default, SqlName synonymName = null, Option<OraTableSharing>? sharing = default, SqlSynonymObjectName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraCreateSynonym copy = OraEmit.Instance.CreateCreateSynonym(
                this.Create,
                orReplace ?? this.OrReplace,
                nonEditionableKeyword ?? this.NonEditionableKeyword,
                @public.HasValue ? (@public.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Public : Option.Empty) : this.Public,
                this.Synonym,
                synonymName ?? this.SynonymName,
                sharing ?? this.Sharing,
                this.For,
                objectName ?? this.ObjectName);
            // Records the link between this node and the copy, using the caller's tracker token
            // source if one is given.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every member, required or optional, through ctx.Apply in slot order and
            // rebuilds the node from the results.
            return OraEmit.Instance.CreateCreateSynonym(
                ctx.Apply<SqlKeyword>(this.Create),
                ctx.Apply<SqlOrReplace>(this.OrReplace),
                ctx.Apply<OraNonEditionableKeyword>(this.NonEditionableKeyword),
                ctx.Apply<SqlKeyword>(this.Public),
                ctx.Apply<SqlKeyword>(this.Synonym),
                ctx.Apply<SqlName>(this.SynonymName),
                ctx.Apply<OraTableSharing>(this.Sharing),
                ctx.Apply<SqlKeyword>(this.For),
                ctx.Apply<SqlSynonymObjectName>(this.ObjectName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Identifies this node type's serialized form through Serializer.Key; changing it would
        /// stop existing serialized data from matching this serializer.
        /// </summary>
        private const long uniqueKey = 639276723780002414L;

        /// <summary>
        /// Exported as an ISerializerDelegate so the serialization layer can find it through
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateSynonym>
        {
            public override long Key => OraCreateSynonym.uniqueKey;

            protected override void WriteChildren(OraCreateSynonym node, SerializerContext ctx)
            {
                // Required members are written directly and optional ones through their own
                // Serialize, so both presence and value are stored; CreateObject reads them back
                // in exactly this order.
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                node.NonEditionableKeyword.Serialize(ctx);
                node.Public.Serialize(ctx);
                ctx.Write(node.Synonym);
                ctx.Write(node.SynonymName);
                node.Sharing.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.ObjectName);
            }

            protected override OraCreateSynonym CreateObject(SerializerContext ctx)
            {
                // Passing 0 selects the protected overload, so a deserialized node is rebuilt
                // without MemberValidation's null checks.
                return new OraCreateSynonym(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
            Option<OraNonEditionableKeyword>.Read(ctx),
            Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
            Option<OraTableSharing>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlSynonymObjectName)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each member can hold either a direct value or a child
        /// builder, and Build turns the result into a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateSynonym>
        {
            private BaseBuilder.Member<SqlOrReplace> orReplace;

            /// <summary>
            /// Stored as a plain field rather than a Member, so it has no child-builder or
            /// slot-proxy support.
            /// </summary>
            private OraNonEditionableKeyword nonEditionableKeyword;

            private bool? @public;

            private BaseBuilder.Member<SqlName> synonymName;

            private BaseBuilder.Member<OraTableSharing> sharing;

            private BaseBuilder.Member<SqlSynonymObjectName> objectName;

            public Builder(OraCreateSynonym origin = null)
                : base(origin)
            {
                // Optional members are copied only when present, so an absent clause leaves the
                // builder field at its default.
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue) this.orReplace.Value = origin.OrReplace.Value;
                    if (origin.NonEditionableKeyword.HasValue) this.nonEditionableKeyword = origin.NonEditionableKeyword.Value;
                    // Stores HasValue rather than the keyword, so a PUBLIC origin becomes true;
                    // without PUBLIC the field stays null, which means "keep" when building.
                    if (origin.Public.HasValue) this.@public = origin.Public.HasValue;
                    this.synonymName.Value = origin.SynonymName;
                    if (origin.Sharing.HasValue) this.sharing.Value = origin.Sharing.Value;
                    this.objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId => OraConstants.CreateSynonym;

            public SqlOrReplace OrReplace
            {
                get => this.orReplace.Value;
                set => this.orReplace.SetValue(value, this);
            }

            /// <summary>
            /// Obtains a child builder from the factory and stores it in the orReplace member, so
            /// at build time the built child takes the place of any stored value.
            /// </summary>
            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrReplace
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrReplace
            {
                this.orReplace.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // orReplace field rather than to a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlOrReplace>(this, (ref BaseBuilder.Member<SqlOrReplace> (Builder builder) => ref builder.orReplace));
            }

            public OraNonEditionableKeyword NonEditionableKeyword
            {
                get => this.nonEditionableKeyword;
                set
                {
                    this.nonEditionableKeyword = value;
                    // Plain fields bypass Member bookkeeping, so the builder is marked as modified
                    // by hand.
                    this.SetModified();
                }
            }

            public bool? Public
            {
                get => this.@public;
                set
                {
                    this.@public = value;
                    this.SetModified();
                }
            }

            public SqlName SynonymName
            {
                get => this.synonymName.Value;
                // Required member, so null is rejected at once instead of failing later in Build.
                set => this.synonymName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SynonymName value can't be null."), this);
            }

            public TBuilder GetSynonymNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.synonymName);
            }

            public void SetSynonymNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.synonymName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSynonymNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (ref BaseBuilder.Member<SqlName> (Builder builder) => ref builder.synonymName));
            }

            public OraTableSharing Sharing
            {
                get => this.sharing.Value;
                set => this.sharing.SetValue(value, this);
            }

            public TBuilder GetSharingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableSharing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.sharing);
            }

            public void SetSharingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraTableSharing
            {
                this.sharing.SetBuilder(builder, this);
            }

            public MemberProxy<OraTableSharing> GetSharingSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraTableSharing>(this, (ref BaseBuilder.Member<OraTableSharing> (Builder builder) => ref builder.sharing));
            }

            public SqlSynonymObjectName ObjectName
            {
                get => this.objectName.Value;
                // Required member, like SynonymName, so null throws here.
                set => this.objectName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ObjectName value can't be null."), this);
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSynonymObjectName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSynonymObjectName
            {
                this.objectName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSynonymObjectName> GetObjectNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlSynonymObjectName>(this, (ref BaseBuilder.Member<SqlSynonymObjectName> (Builder builder) => ref builder.objectName));
            }

            protected override OraCreateSynonym BuildImpl()
            {
                // Without an origin, a fresh node is emitted with the builder's comments. With an
                // origin, Copy keeps the origin's Create, Synonym and For. Each child builder,
                // when set, is built and takes priority over the stored value.
                return (this.Origin == null) ? OraEmit.Instance.CreateSynonym(
                    synonymName: this.synonymName.GetValue(),
                    objectName: this.objectName.GetValue(),
                    orReplace: this.orReplace.Builder?.Build() ?? this.orReplace.Value,
                    nonEditionableKeyword: this.nonEditionableKeyword,
                    @public: this.@public,
                    sharing: this.sharing.Builder?.Build() ?? this.sharing.Value,
                    comments: this.Comments
                ) : this.Origin.Copy(
                    orReplace: Option.New(this.orReplace.Builder?.Build() ?? this.orReplace.Value),
                    nonEditionableKeyword: this.nonEditionableKeyword,
                    @public: this.@public,
                    synonymName: this.synonymName.GetValue(),
                    sharing: Option.New(this.sharing.Builder?.Build() ?? this.sharing.Value),
                    objectName: this.objectName.GetValue(),
                    trackerTokenSource: CopyTrackerToken
                );

            }
        }
    }
}
