/*
 * An immutable syntax-tree node for a schema definition statement, holding a define keyword, an
 * optional transient keyword, a schema keyword, a schema name clause and a sequence of DDL
 * options. The internal constructors check for null members and then chain to protected
 * constructors that only assign fields; the error-node constructors leave the fields unset.
 * Children are exposed in a fixed slot order that the nested Serializer writes and reads in the
 * same order. Copy, Replace and the nested Builder never mutate a node: each produces a new one
 * through SfEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDefineSchema: SqlDataDefinitionLanguage
    {
        public readonly SfKeyword Define;
        /// <summary>
        /// Empty when the transient keyword is absent; the null checks in MemberValidation do not
        /// cover it.
        /// </summary>
        public readonly Option<SfKeyword> Transient;
        public readonly SqlKeyword Schema;
        public readonly SqlSchemaNameClause Name;
        public readonly Sequence<ISqlDdlOption> Options;
        /// <summary>
        /// Validation has to run inside the chained-constructor argument, because an initializer
        /// cannot run statements first. The null branch of the ternary is never taken, since
        /// MemberValidation either throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfDefineSchema(SfKeyword define, Option<SfKeyword> transient, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options) : this(
            // the following line protects against constructor misuse that would otherwise introduce null pointer exceptions
            MemberValidation(define, schema, name, options) ? define : /*silly statement*/ null, transient, schema, name, options, 0)
        {
            // DO NOTHING else here
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword define, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options)
        {
            // Reports only the first null member, checked in the order Define, Schema, Name,
            // Options; if both Schema and Options are null, the exception's parameter name is
            // "Schema".
            string report = define == null ? "Define" : schema == null ? "Schema" : name == null ? "Name" : options == null ? "Options" : null;
            if (report != null)
            {
                throw new ArgumentNullException(report, "SfDefineSchema must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this assigning overload from the validating
        /// internal one with the same member list. Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDefineSchema(SfKeyword define, Option<SfKeyword> transient, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options, int __filler) : base(0)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;

            Define = define;
            Transient = transient;
            Schema = schema;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it forwards the location by ref
        /// to a base call that marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfDefineSchema(SfKeyword define, Option<SfKeyword> transient, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            // the following line protects against constructor misuse that would otherwise introduce null pointer exceptions
            MemberValidation(define, schema, name, options) ? define : /*silly statement*/ null, transient, schema, name, options)
        {
            // DO NOTHING else here
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDefineSchema(ref LocationInfo locationInfo, SfKeyword define, Option<SfKeyword> transient, SqlKeyword schema, SqlSchemaNameClause name, Sequence<ISqlDdlOption> options) : base(ref locationInfo, false)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;

            Define = define;
            Transient = transient;
            Schema = schema;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Error-node constructor: the member fields keep their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDefineSchema(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw atoms; NodeFactory uses it when it can only supply text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfDefineSchema(Sequence<PlainAtom> text) : base(text)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node at a location, passing isError as true to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfDefineSchema(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDefineSchema(PlainAtom node) : base(node)
        {
            // this mess triggers a static init on these fields that removes compilation warnings for unused private readonly members
            // in reality they will always have a valid value
            _ = InitToken;
        }

        /// <summary>
        /// Copying SfLanguageServices.InitToken here makes that type's static initialization run
        /// before any instance of this node exists.
        /// </summary>
        static SfDefineSchema()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DefineSchema;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Define);
                case 1:
                    return Transient.Fill(ref slot);
                case 2:
                    return slot.Fill(Schema);
                case 3:
                    return slot.Fill(Name);
                case 4:
                    return Options.Fill(ref slot);
                default:
                    // Any index outside 0 to 4 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// NodeFactory creates error nodes through the location and text constructors, and builders
        /// that wrap an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDefineSchema, SfDefineSchema.Builder>
        {
            protected override SfDefineSchema CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefineSchema(ref location);
            }

            protected override SfDefineSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefineSchema(text);
            }

            public override Builder CreateBuilder(SfDefineSchema node)
            {
                return new SfDefineSchema.Builder(node);
            }
        }
        public const string NodeName = "DefineSchema";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfDefineSchema, SfDefineSchema.Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null or default argument keeps the current member. Define and Schema are always
        /// carried over unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfDefineSchema Copy(
            bool? transient = default(System.Nullable<bool>),
            SqlSchemaNameClause name = default(SqlSchemaNameClause),
            Sequence<ISqlDdlOption> options = default(Sequence<ISqlDdlOption>),
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // For transient, true creates a new transient keyword, false clears it to empty, and
            // null keeps the existing option; for example Copy(transient: false) on a transient
            // schema yields a non-transient one with the same name and options.
            var result = SfEmit.Instance.CreateDefineSchema(Define, transient.HasValue ? transient.Value ? (Option<SfKeyword>)(SfKeyword)Keyword.Transient : Option.Empty : Transient, Schema, name ?? Name, options ?? Options);
            // The new node and the optional token source are handed to TrackCopy before the node
            // is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this applies the replacer context to every child, including Define and
            // Schema.
            return SfEmit.Instance.CreateDefineSchema(ctx.Apply(Define), ctx.Apply(Transient), ctx.Apply(Schema), ctx.Apply(Name), ctx.Apply(Options));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDefineSchema>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfDefineSchema node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, since each value is
                // read back positionally.
                ctx.Write(node.Define);
                node.Transient.Serialize(ctx);
                ctx.Write(node.Schema);
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
            }

            protected override SfDefineSchema CreateObject(SerializerContext ctx)
            {
                // Calls the assigning constructor that takes the filler argument, so no null check
                // runs during deserialization.
                return new SfDefineSchema((SfKeyword)ctx.Read(), Option<SfKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlSchemaNameClause)ctx.Read(), Sequence<ISqlDdlOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639314067891463491L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefineSchema>
        {
            private System.Nullable<bool> transient;
            private BaseBuilder.Member<SqlSchemaNameClause> name;
            private Sequence<ISqlDdlOption> options;
            private SequenceBuilder<ISqlDdlOption> optionsBuilder;
            public Builder(SfDefineSchema origin = default) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Transient.HasValue)
                    {
                        // Stores true only when the origin has the keyword; otherwise the field
                        // stays null, which Copy treats as "keep", giving the same empty option.
                        transient = origin.Transient.HasValue;
                    }

                    name.Value = origin.Name;
                    options = origin.Options;
                }
            }

            public override int TypeId => SfConstants.DefineSchema;

            /// <summary>
            /// Null here means "unspecified": with an origin the existing Transient is kept, and
            /// without one the null is passed to SfEmit.DefineSchema.
            /// </summary>
            public bool? Transient { get => transient; set { transient = value; SetModified(); } }

            public SqlSchemaNameClause Name
            {
                get => name.Value;
                // Rejects null immediately, so a missing name can only surface at build time when
                // it was never set.
                set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlSchemaNameClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the name slot; when present, BuildImpl prefers its
                // result over name.Value.
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSchemaNameClause
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSchemaNameClause> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlSchemaNameClause>(this, builder => ref builder.name);
            }

            /// <summary>
            /// Created lazily from the current options. Once it exists, BuildImpl uses its built
            /// result instead of the options field.
            /// </summary>
            public SequenceBuilder<ISqlDdlOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<ISqlDdlOption> Options
            {
                get => options;
                set
                {
                    // Clearing the cached builder lets the newly assigned sequence win in
                    // BuildImpl; otherwise a stale builder would override it.
                    options = value;
                    SetModified();
                    // Any slot assignment invalidates the builder referential equality
                    optionsBuilder = null;
                }
            }

            protected override SfDefineSchema BuildImpl()
            {
                if (Origin != null)
                {
                    // An existing origin is rebuilt through Copy, so its Define and Schema
                    // keywords survive.
                    return Origin.Copy(transient, name.Builder?.Build() ?? name.Value, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted and the builder's Comments are
                    // passed along.
                    return SfEmit.Instance.DefineSchema(transient, name.Builder?.Build() ?? name.Value, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member reported by SfEmit, such as a name that was never set, is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
