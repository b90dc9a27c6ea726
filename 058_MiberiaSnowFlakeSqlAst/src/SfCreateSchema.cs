/*
 * Defines the SnowFlake form of a CREATE SCHEMA syntax node. It extends the ANSI node with an
 * optional OR REPLACE clause and an optional TRANSIENT keyword, both stored in readonly fields.
 * The public-facing constructors check the required members, then chain to the base constructor.
 * GetSlot, Replace and the Serializer all walk the seven children in one fixed order: Create,
 * OrReplace, Transient, Schema, IfNotExists, Name, Options. Changes are never made in place: Copy
 * and the nested Builder both produce a new node through SfEmit. BuildImpl resolves any nested
 * builders first, then copies from Origin when the builder has one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfCreateSchema : SqlCreateSchema
    {
        /// <summary>
        /// Optional OR REPLACE clause. The After attribute ties it to the position right after
        /// Create, which matches slot 1 in GetSlot.
        /// </summary>
        [After("Create")]
        public readonly Option<SqlOrReplace> OrReplace;

        /// <summary>
        /// Optional TRANSIENT keyword in slot 2. Copy and Builder treat it only as present or
        /// absent; when they set it, they rebuild it from Keyword.Transient.
        /// </summary>
        [After("OrReplace")]
        public readonly Option<SfKeyword> Transient;

        public const string NodeName = "CreateSchema";

        /// <summary>
        /// The static constructor fills this from SfLanguageServices.InitToken, which forces that
        /// class to initialize before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The key that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276724022678661L;

        static SfCreateSchema()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member is rejected before
        /// any base constructor runs. The ternary always yields create, because MemberValidation
        /// either returns true or throws. The trailing 0 selects the unchecked overload.
        /// </summary>
        internal SfCreateSchema(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword schema, Option<SqlIfNotExists> ifNotExists, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options)
            : this(MemberValidation(create, schema, name, options) ? create : null, orReplace, transient, schema, ifNotExists, name, options, 0)
        {
        }

        /// <summary>
        /// Checks the four required members in declaration order and reports only the first null.
        /// For example, if create is set but schema is null, the exception names "Schema". The
        /// Option members are not checked because an empty Option is a valid value.
        /// </summary>
        private static bool MemberValidation(SqlKeyword create, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options)
        {
            string n = create is null ? "Create"
                : schema is null ? "Schema"
                : name is null ? "Name"
                : options is null ? "Options"
                : null;
            if (n != null)
            {
                throw new ArgumentNullException(n, "SfCreateSchema must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only tells this overload apart from the internal one with
        /// the same members. It performs no validation; Serializer.CreateObject relies on this
        /// path.
        /// </summary>
        protected SfCreateSchema(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword schema, Option<SqlIfNotExists> ifNotExists, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options, int __filler)
            : base(create, schema, ifNotExists, name, options, 0)
        {
            // Reading the static field here makes sure type initialization, and with it
            // SfLanguageServices initialization, has happened before the base constructor's result
            // is used.
            _ = InitToken;
            OrReplace = orReplace;
            Transient = transient;
        }

        /// <summary>
        /// Same as the first internal constructor, but also records source location; validation
        /// again happens before chaining.
        /// </summary>
        internal SfCreateSchema(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword schema, Option<SqlIfNotExists> ifNotExists, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, schema, name, options) ? create : null, orReplace, transient, schema, ifNotExists, name, options)
        {
        }

        /// <summary>
        /// Unchecked location-carrying overload; the caller is responsible for the members being
        /// non-null.
        /// </summary>
        protected SfCreateSchema(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SfKeyword> transient, SqlKeyword schema, Option<SqlIfNotExists> ifNotExists, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options)
            : base(ref locationInfo, create, schema, ifNotExists, name, options)
        {
            _ = InitToken;
            OrReplace = orReplace;
            Transient = transient;
        }

        /// <summary>
        /// Error-node constructor; OrReplace and Transient keep their default empty values.
        /// </summary>
        protected SfCreateSchema(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses this for text-based errors.
        /// </summary>
        protected internal SfCreateSchema(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as isError, so this produces a location-only error node for
        /// NodeFactory.
        /// </summary>
        protected internal SfCreateSchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected SfCreateSchema(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => SfConstants.CreateSchema;

        /// <summary>
        /// Must equal the number of cases GetSlot handles (0 through 6).
        /// </summary>
        protected override int SlotCount => 7;

        public static Factory<SfCreateSchema, Builder> Factory => factory ?? (factory = new NodeFactory());

        public override LanguageServices Services => SfLanguageServices.Instance;

        /// <summary>
        /// Maps a slot index to its child in source order. Empty Options fill the slot through
        /// their own Fill method. Any index outside 0 to 6, for example 7, throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Create);
                case 1:
                    return OrReplace.Fill(ref slot);
                case 2:
                    return Transient.Fill(ref slot);
                case 3:
                    return slot.Fill((Atom)Schema);
                case 4:
                    {
                        Option<SqlIfNotExists> ifNotExists = IfNotExists;
                        return ifNotExists.Fill(ref slot);
                    }
                case 5:
                    return slot.Fill((ICompound)Name);
                case 6:
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// A null argument keeps the current value, while Create and Schema are always carried
        /// over. transient is three-valued: null keeps the current keyword, true inserts
        /// Keyword.Transient, and false clears it. For example, Copy(transient: false) on a
        /// TRANSIENT schema yields a node without the keyword. Passing Option.Empty explicitly
        /// clears OrReplace or IfNotExists, because only a null Option? means "keep".
        /// </summary>
        public SfCreateSchema Copy(Option<SqlOrReplace>? orReplace = default, bool? transient = default, Option<SqlIfNotExists>? ifNotExists = default, SqlSchemaNameClause name = null, Sequence<ISqlDdlOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SfKeyword> transientValue = transient.HasValue
                ? (transient.Value ? (Option<SfKeyword>)(SfKeyword)Keyword.Transient : (Option<SfKeyword>)Option.Empty)
                : Transient;
            SfCreateSchema n = SfEmit.Instance.CreateCreateSchema(
                Create,
                orReplace ?? OrReplace,
                transientValue,
                Schema,
                ifNotExists ?? IfNotExists,
                name ?? Name,
                options ?? Options);
            // Links the new node to this one using the optional token source, before it is
            // returned.
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// Passes every child through the replacer context in slot order and builds a fresh node
        /// from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCreateSchema(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlOrReplace>(OrReplace),
                ctx.Apply<SfKeyword>(Transient),
                ctx.Apply<SqlKeyword>(Schema),
                ctx.Apply<SqlIfNotExists>(IfNotExists),
                ctx.Apply<SqlSchemaNameClause>(Name),
                ctx.Apply<ISqlDdlOption>(Options));
        }

        /// <summary>
        /// Supplies error nodes from either a location or raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCreateSchema, Builder>
        {
            protected override SfCreateSchema CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateSchema(ref location);
            }

            protected override SfCreateSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateSchema(text);
            }

            public override Builder CreateBuilder(SfCreateSchema node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF discover this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCreateSchema>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. If two writes
            /// were swapped, CreateObject would cast the wrong child to each type.
            /// </summary>
            protected override void WriteChildren(SfCreateSchema node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                node.OrReplace.Serialize(ctx);
                node.Transient.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.Schema);
                Option<SqlIfNotExists> ifNotExists = node.IfNotExists;
                ifNotExists.Serialize(ctx);
                ctx.Write<SqlSchemaNameClause>(node.Name);
                SequenceExt.Serialize<ISqlDdlOption>(node.Options, ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, then uses the filler
            /// constructor, so no null check is made on deserialized members.
            /// </summary>
            protected override SfCreateSchema CreateObject(SerializerContext ctx)
            {
                return new SfCreateSchema(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlOrReplace>.Read(ctx),
                    Option<SfKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlSchemaNameClause)ctx.Read(),
                    Sequence<ISqlDdlOption>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateSchema>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder; BuildImpl prefers the
            /// builder's output.
            /// </summary>
            private BaseBuilder.Member<SqlOrReplace> orReplace;
            /// <summary>
            /// null means "not set", which leaves an origin's keyword unchanged when building.
            /// </summary>
            private bool? transient;
            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            private BaseBuilder.Member<SqlSchemaNameClause> name;
            private Sequence<ISqlDdlOption> options;
            private SequenceBuilder<ISqlDdlOption> optionsBuilder;

            /// <summary>
            /// Seeds state from origin when given. Create and Schema are not stored here, because
            /// Copy and SfEmit supply them.
            /// </summary>
            public Builder(SfCreateSchema origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.OrReplace.HasValue)
                    {
                        orReplace.Value = origin.OrReplace.Value;
                    }
                    if (origin.Transient.HasValue)
                    {
                        // Only presence is recorded; the keyword node itself is not kept.
                        transient = true;
                    }
                    Option<SqlIfNotExists> originIfNotExists = origin.IfNotExists;
                    if (originIfNotExists.HasValue)
                    {
                        ifNotExists.Value = originIfNotExists.Value;
                    }
                    name.Value = origin.Name;
                    options = origin.Options;
                }
            }

            public override int TypeId => SfConstants.CreateSchema;

            public SqlOrReplace OrReplace
            {
                get { return orReplace.Value; }
                set { orReplace.SetValue(value, this); }
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrReplace
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrReplace
            {
                orReplace.SetBuilder((IAstBuilder<SqlOrReplace>)builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlOrReplace>(this, builder => ref builder.orReplace);
            }

            public bool? Transient
            {
                get { return transient; }
                set
                {
                    transient = value;
                    SetModified();
                }
            }

            public SqlIfNotExists IfNotExists
            {
                get { return ifNotExists.Value; }
                set { ifNotExists.SetValue(value, this); }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifNotExists);
            }

            public SqlSchemaNameClause Name
            {
                get { return name.Value; }
                // Name is required on the node, so null is rejected here, unlike OrReplace and
                // IfNotExists.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSchemaNameClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSchemaNameClause, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSchemaNameClause
            {
                name.SetBuilder((IAstBuilder<SqlSchemaNameClause>)builder, this);
            }

            public MemberProxy<SqlSchemaNameClause> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlSchemaNameClause>(this, builder => ref builder.name);
            }

            /// <summary>
            /// Created lazily from the current options; edits made through it take precedence in
            /// BuildImpl.
            /// </summary>
            public SequenceBuilder<ISqlDdlOption> OptionsBuilder =>
                optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlDdlOption>(options));

            public Sequence<ISqlDdlOption> Options
            {
                get { return options; }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the old sequence builder stops BuildImpl from using its stale
                    // content instead of the value just assigned.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// Each member resolves to its nested builder's result when one exists, otherwise to
            /// the stored value.
            /// </summary>
            protected override SfCreateSchema BuildImpl()
            {
                SqlOrReplace builtOrReplace = orReplace.Builder?.Build() ?? orReplace.Value;
                SqlIfNotExists builtIfNotExists = ifNotExists.Builder?.Build() ?? ifNotExists.Value;
                SqlSchemaNameClause builtName = name.Builder?.Build() ?? name.Value;
                Sequence<ISqlDdlOption> builtOptions = ((BaseBuilder<Sequence<ISqlDdlOption>>)optionsBuilder)?.Build() ?? options;

                if (Origin is not null)
                {
                    // With an origin, Copy keeps the origin's Create and Schema and applies the
                    // builder's values over it.
                    return Origin.Copy(
                        Option.New<SqlOrReplace>(builtOrReplace),
                        transient,
                        Option.New<SqlIfNotExists>(builtIfNotExists),
                        builtName,
                        builtOptions,
                        CopyTrackerToken);
                }
                // Without an origin, a required member that was never set, such as Name, makes
                // SfEmit throw ArgumentNullException. That exception is turned into the builder's
                // missing-member exception.
                try
                {
                    return SfEmit.Instance.CreateSchema(builtOrReplace, transient, builtIfNotExists, builtName, builtOptions, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
