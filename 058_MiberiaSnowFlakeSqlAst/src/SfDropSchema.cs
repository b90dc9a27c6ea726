/*
 * Represents a DROP SCHEMA statement as an immutable node with two required keywords, a required
 * schema name and two optional parts: the IF EXISTS clause and a CASCADE or RESTRICT keyword. The
 * internal constructors validate only the required members, so either optional part may be absent.
 * GetSlot, the nested Serializer and Replace walk the five members in one fixed order, and the
 * optional members handle their own slot filling and serialization. Builder lets callers edit the
 * schema name and both optional parts, including by attaching child builders; BuildImpl then
 * either copies the origin node or asks SfEmit for a new statement.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents the DROP statement.
    /// 
    /// Example A: DROP SCHEMA IF EXISTS MY_DB.MY_SCHEMA RESTRICT;
    /// Example B: DROP SCHEMA IF EXISTS MY_DB.MY_SCHEMA CASCADE;
    /// Example C: DROP SCHEMA IF EXISTS MY_DB.MY_SCHEMA;
    /// </summary>
    public class SfDropSchema : SqlDataDefinitionLanguage, ISfAst
    {
        /// <summary>
        /// Field order, Drop, Schema, IfExists, SchemaName, CascadeRestrictKeyword, is the slot
        /// order 0 through 4 and the serialization order.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Schema;
        /// <summary>
        /// Optional; an Option without a value means the clause is absent. Validation never checks
        /// it.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly SqlName SchemaName;
        public readonly Option<SfCascadeRestrictKeyword> CascadeRestrictKeyword;
        public const string NodeName = "DropSchema";
        /// <summary>
        /// Every constructor reads this field and discards the value. The read makes this type's
        /// static initializer, and with it SfLanguageServices.InitToken, run before a node is
        /// built.
        /// </summary>
        static readonly Nil InitToken = SfLanguageServices.InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key; it is a different constant from the one in
        /// SfDataRetentionTime.
        /// </summary>
        const Int64 uniqueKey = 639276724022681224L;

        /// <summary>
        /// MemberValidation runs in the chained call before any field is stored. It throws on a
        /// missing required member, otherwise returns true, so drop is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName schemaName, Option<SfCascadeRestrictKeyword> cascadeRestrictKeyword)
            : this(MemberValidation(drop, schema, schemaName) ? drop : null, schema, ifExists, schemaName, cascadeRestrictKeyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword drop, SqlKeyword schema, SqlName schemaName)
        {
            string paramName =
                        drop == null ? nameof(Drop) :
                        schema == null ? nameof(Schema) :
                        schemaName == null ? nameof(SchemaName) : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "SfDropSchema must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Used by deserialization. It stores members without validation, and the int parameter
        /// only sets this overload apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName schemaName, Option<SfCascadeRestrictKeyword> cascadeRestrictKeyword, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Schema = schema;
            this.IfExists = ifExists;
            this.SchemaName = schemaName;
            this.CascadeRestrictKeyword = cascadeRestrictKeyword;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it keeps the source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName schemaName, Option<SfCascadeRestrictKeyword> cascadeRestrictKeyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, schema, schemaName) ? drop : null, schema, ifExists, schemaName, cascadeRestrictKeyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDropSchema(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName schemaName, Option<SfCascadeRestrictKeyword> cascadeRestrictKeyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Schema = schema;
            this.IfExists = ifExists;
            this.SchemaName = schemaName;
            this.CascadeRestrictKeyword = cascadeRestrictKeyword;
        }

        /// <summary>
        /// Member-less node whose error flag is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDropSchema(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDropSchema(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node (isError true); NodeFactory uses it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDropSchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfDropSchema(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.DropSchema; } }

        /// <summary>
        /// The optional members fill the slot themselves, so an absent clause is handled by the
        /// Option rather than here. SchemaName is cast to ICompound to pick that Fill overload.
        /// Indexes outside 0 to 4 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Schema);
                case 2: return IfExists.Fill(ref slot);
                case 3: return slot.Fill((ICompound)SchemaName);
                case 4: return CascadeRestrictKeyword.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created lazily on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDropSchema, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }

        /// <summary>
        /// Returns the copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDropSchema Copy(Option<SqlIfNotExists>? ifExists = null, SqlName schemaName = null, Option<SfCascadeRestrictKeyword>? cascadeRestrictKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Drop and Schema are always reused. For the Option parameters, a null nullable means
            // keep the current member, while any Option value passed in, even one without content,
            // replaces it. For example, Copy(schemaName: n) keeps IfExists and
            // CascadeRestrictKeyword and swaps only the name. A null schemaName keeps the current
            // name.
            var r = SfEmit.Instance.CreateDropSchema(Drop, Schema, ifExists.HasValue ? ifExists.Value : IfExists, schemaName ?? SchemaName, cascadeRestrictKeyword.HasValue ? cascadeRestrictKeyword.Value : CascadeRestrictKeyword);
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// INTERNAL USE ONLY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All five members, including the optional ones, pass through the context before the
            // replacement node is created.
            return SfEmit.Instance.CreateDropSchema(ctx.Apply(Drop), ctx.Apply(Schema), ctx.Apply(IfExists), ctx.Apply(SchemaName), ctx.Apply(CascadeRestrictKeyword));
        }

        /// <summary>
        /// Language services instance for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// Routes the generic factory to the error constructors and to Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDropSchema, Builder>
        {
            protected override SfDropSchema CreateErrorNode(ref LocationInfo location)
            {
                return new SfDropSchema(ref location);
            }

            protected override SfDropSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDropSchema(text);
            }

            public override Builder CreateBuilder(SfDropSchema node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDropSchema>
        {
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// The optional members write themselves, so the reader must call Option.Read at the
            /// same positions. Changing the order here without changing CreateObject would misread
            /// the stream.
            /// </summary>
            protected override void WriteChildren(SfDropSchema node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Drop);
                ctx.Write<SqlKeyword>(node.Schema);
                node.IfExists.Serialize(ctx);
                ctx.Write<SqlName>(node.SchemaName);
                node.CascadeRestrictKeyword.Serialize(ctx);
            }

            protected override SfDropSchema CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, so the reads happen in exactly the
                // order WriteChildren wrote them. Validation is bypassed through the filler
                // overload.
                return new SfDropSchema((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Option<SfCascadeRestrictKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// API for creating a SfDropSchema.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDropSchema>
        {
            /// <summary>
            /// IfExists and SchemaName are held as Member values, which carry either a node or an
            /// attached child builder. The CASCADE or RESTRICT keyword is a plain field.
            /// </summary>
            private Member<SqlIfNotExists> ifExists;
            private Member<SqlName> schemaName;
            private SfCascadeRestrictKeyword cascadeRestrictKeyword;

            [ExcludeFromCodeCoverage]
            public Builder(SfDropSchema origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // An optional member is copied only when the origin has it, so an absent
                    // clause stays unset in the builder.
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }
                    // The required name is always copied from the origin.
                    this.schemaName.Value = origin.SchemaName;
                    if (origin.CascadeRestrictKeyword.HasValue)
                    {
                        this.cascadeRestrictKeyword = origin.CascadeRestrictKeyword.Value;
                    }
                }
            }

            public override Int32 TypeId { [ExcludeFromCodeCoverage]get { return SfConstants.DropSchema; } }

            /// <summary>
            /// Use for modifying the IfExists member.
            /// </summary>
            public SqlIfNotExists IfExists
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.ifExists.Value;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    // Storage and change tracking are left to Member.SetValue, which receives this
                    // builder.
                    this.ifExists.SetValue(value, this);
                }
            }

            /// <summary>
            /// Obtains a SqlIfNotExists builder that is attached to this DropSchema builder and whose rules are defined by
            /// the actual type of a given node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a child builder from the factory and attaches it to the ifExists member
                // by reference, so BuildImpl later builds it in place of a stored value.
                return this.GetBuilder(factory, ref this.ifExists);
            }

            /// <summary>
            /// The member IfExists will be set to the result of building the given builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                // Attaches an external builder; its result is used for IfExists when this builder
                // is built.
                this.ifExists.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy for the member IfExists.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's own member storage rather than a copy.
                return CreateMemberProxy<SfDropSchema.Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }

            /// <summary>
            /// Use for modifying the SchemaName member.
            /// </summary>
            public SqlName SchemaName
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.schemaName.Value;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    // Unlike IfExists, a null name is always rejected, with or without an origin.
                    this.schemaName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaName value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a SqlName builder that is attached to this DropSchema builder and whose rules are defined by
            /// the actual type of a given node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Attaches a child builder for the name through the field reference;
                // schemaName.GetValue() in BuildImpl resolves it.
                return this.GetBuilder(factory, ref this.schemaName);
            }

            /// <summary>
            /// The member SchemaName will be set to the result of building the given builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.schemaName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy for the member SchemaName.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetSchemaNameSlot()
            {
                // Proxy bound by reference to the schemaName member of this builder.
                return CreateMemberProxy<SfDropSchema.Builder, SqlName>(this, builder => ref builder.schemaName);
            }

            /// <summary>
            /// Use for modifying the CascadeRestrictKeyword member.
            /// </summary>
            public SfCascadeRestrictKeyword CascadeRestrictKeyword
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return this.cascadeRestrictKeyword;
                }
                [ExcludeFromCodeCoverage]
                set
                {
                    // Unlike the Member-backed properties, this stores the value directly and then
                    // marks the builder as changed itself.
                    this.cascadeRestrictKeyword = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            protected override SfDropSchema BuildImpl()
            {
                if (Origin != null)
                {
                    // An attached IfExists builder wins; otherwise the stored value is used, and
                    // the result is wrapped with Option.New. The other values also come from the
                    // builder, which was seeded from the origin, so unedited members carry over
                    // and edited ones replace them.
                    return Origin.Copy(Option.New(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value), schemaName.GetValue(), cascadeRestrictKeyword, CopyTrackerToken);
                }
                try
                {
                    // Fresh path: SfEmit receives the name, the resolved IfExists, the keyword and
                    // the comments. This argument order differs from the field order, and the
                    // builder supplies no DROP or SCHEMA keyword.
                    return SfEmit.Instance.DropSchema(this.schemaName.GetValue(), ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value, cascadeRestrictKeyword, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, for example from a schema name that was never set,
                    // is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
