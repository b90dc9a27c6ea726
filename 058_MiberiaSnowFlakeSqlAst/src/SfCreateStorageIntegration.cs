/*
 * Represents a Snowflake CREATE STORAGE INTEGRATION statement as an immutable syntax-tree node
 * holding three keywords, an optional IF NOT EXISTS clause, a name and a sequence of
 * name/expression options. The internal constructors run MemberValidation inside their
 * chained-constructor arguments and then delegate to protected constructors that only assign
 * fields. Separate constructors build error nodes from a location or raw text, and the NodeFactory
 * uses these. GetSlot and the Serializer walk the six members in the same fixed order. Copy,
 * Replace and Builder.BuildImpl all create new nodes through SfEmit rather than changing this one.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.JavaScript.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class SfCreateStorageIntegration
        : SqlDataDefinitionLanguage,
        ISfAst
    {
        public const string NodeName = "CreateStorageIntegration";

        /// <summary>
        /// Copied from SfLanguageServices.InitToken in the static constructor, so reading it in
        /// every instance constructor makes sure SfLanguageServices' type initialization has run
        /// before any node exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        public readonly SqlKeyword              Create;
        public readonly SfKeyword               Storage;
        public readonly SfKeyword               Integration;
        /// <summary>
        /// The only member MemberValidation does not check; an empty Option means the statement has
        /// no IF NOT EXISTS clause.
        /// </summary>
        public readonly Option<SqlIfNotExists>  IfNotExist;
        public readonly SqlName                 Name;
        /// <summary>
        /// MemberValidation rejects null here, but an empty sequence passes, so a statement with no
        /// options is valid.
        /// </summary>
        public readonly Sequence<SqlNameExprValue>  Options;

        static SfCreateStorageIntegration()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// A chained constructor call can only take expressions, so validation is placed in the
        /// argument list. It returns true, which passes create through unchanged, and it throws
        /// before any field is assigned. The trailing 0 picks the protected overload that takes
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateStorageIntegration(
            SqlKeyword              create,
            SfKeyword               storage,
            SfKeyword               integration,
            Option<SqlIfNotExists>  ifNotExist,
            SqlName                 name,
            Sequence<SqlNameExprValue>  options)
            : this(
            MemberValidation(create, storage, integration, name, options) ? create : null,
            storage,
            integration,
            ifNotExist,
            name,
            options,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword              create,
            SfKeyword               storage,
            SfKeyword               integration,
            SqlName                 name,
            Sequence<SqlNameExprValue>  options)
        {
            // The first null in declaration order is the one reported. For example, with both
            // storage and name null, paramName becomes "Storage".
            string paramName =
                create         is null ? "Create"     :
                storage        is null ? "Storage"    :
                integration    is null ? "Integration":
                name           is null ? "Name"       :
                options        is null ? "Options"    : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, "SfCreateStorageIntegration must not contain null members.");
            return true; //to allow call in an expression
        }

        /// <summary>
        /// Assigns without validating; Serializer.CreateObject calls this overload. The __filler
        /// argument only gives it a signature distinct from the internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStorageIntegration(
            SqlKeyword              create,
            SfKeyword               storage,
            SfKeyword               integration,
            Option<SqlIfNotExists>  ifNotExist,
            SqlName                 name,
            Sequence<SqlNameExprValue>  options,
            int                     __filler)
            : base(0)
        {
            _ = InitToken;
            Create = create;
            Storage = storage;
            Integration = integration;
            IfNotExist = ifNotExist;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Does the same as the validating constructor above but carries source location. The
        /// location is passed by ref, so it goes to the base without a copy of the struct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateStorageIntegration(
            SqlKeyword              create,
            SfKeyword               storage,
            SfKeyword               integration,
            Option<SqlIfNotExists>  ifNotExist,
            SqlName                 name,
            Sequence<SqlNameExprValue>  options,
            ref LocationInfo        locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(create, storage, integration, name, options) ? create : null, //check parameters and use them as appropriate.
            storage,
            integration,
            ifNotExist,
            name,
            options
            )
        {

        }

        /// <summary>
        /// The false passed to the base is the isError flag that the error constructor below
        /// forwards, so nodes built here are not error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStorageIntegration(
            ref LocationInfo        locationInfo,
            SqlKeyword              create,
            SfKeyword               storage,
            SfKeyword               integration,
            Option<SqlIfNotExists>  ifNotExist,
            SqlName                 name,
            Sequence<SqlNameExprValue>  options)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            Storage = storage;
            Integration = integration;
            IfNotExist = ifNotExist;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Leaves every member null, so only the location and the error flag describe the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateStorageIntegration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        #region [Common Functionality]
        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it, and all six members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateStorageIntegration(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base; NodeFactory uses it for location-based error nodes,
        /// with all members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateStorageIntegration(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfCreateStorageIntegration(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, which ties the builder to this node kind.
            get { return SfConstants.CreateStorageIntegration; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Storage);
                case 2: return slot.Fill(Integration);
                case 3: return IfNotExist.Fill(ref slot);
                case 4: return slot.Fill(Name);
                case 5: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        /// <summary>
        /// Gives generic code a way to make error nodes and builders for this type without calling
        /// its non-public constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCreateStorageIntegration, Builder>
        {
            protected override SfCreateStorageIntegration CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateStorageIntegration(ref location);
            }

            protected override SfCreateStorageIntegration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateStorageIntegration(text);
            }

            public override Builder CreateBuilder(SfCreateStorageIntegration node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfCreateStorageIntegration, Builder> Factory
        {
            // Created on first access and reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfCreateStorageIntegration>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfCreateStorageIntegration node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject, because children are
                // read back by position.
                ctx.Write(node.Create);
                ctx.Write(node.Storage);
                ctx.Write(node.Integration);
                node.IfNotExist.Serialize(ctx);
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
            }

            protected override SfCreateStorageIntegration CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unvalidated __filler constructor, so null children read from
                // the stream are not rejected here.
                return new SfCreateStorageIntegration(
                    (SqlKeyword)ctx.Read(),
                    (SfKeyword)ctx.Read(),
                    (SfKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Sequence<SqlNameExprValue>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276724022741973L;

        [ExcludeFromCodeCoverage]
        public SfCreateStorageIntegration Copy(
            Option<SqlIfNotExists>? ifNotExist = default,
            SqlName                 name = null,
            Sequence<SqlNameExprValue>  options = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Create, Storage and Integration are always reused. A null argument keeps the current
            // value. ifNotExist is a nullable wrapper, so passing a value that holds an empty
            // Option removes the IF NOT EXISTS clause, while leaving it unset keeps the existing
            // one.
            SfCreateStorageIntegration result = SfEmit.Instance.CreateCreateStorageIntegration(
                Create,
                Storage,
                Integration,
                ifNotExist.HasValue ? ifNotExist.Value : IfNotExist,
                name ?? Name,
                options ?? Options);

            // Records the new node as a copy of this one through the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs ctx.Apply on each of the six members, including the keywords, and builds a new
            // node from the results through SfEmit.
            return SfEmit.Instance.CreateCreateStorageIntegration(
                ctx.Apply(Create),
                ctx.Apply(Storage),
                ctx.Apply(Integration),
                ctx.Apply(IfNotExist),
                ctx.Apply(Name),
                ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }
        #endregion

        #region [Builder]

        /// <summary>
        /// Only IfNotExist, Name and Options are editable. The keywords come from Origin when there
        /// is one, and otherwise from SfEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateStorageIntegration>
        {
            private Member<SqlIfNotExists>  ifNotExist;
            private Member<SqlName>                 name;
            private Sequence<SqlNameExprValue>  options;
            private SequenceBuilder<SqlNameExprValue>   optionsBuilder;

            public Builder(SfCreateStorageIntegration origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // IfNotExist is copied only when present, so an origin without the clause
                    // leaves the member unset.
                    if (origin.IfNotExist.HasValue) ifNotExist.Value = origin.IfNotExist.Value;
                    name.Value = origin.Name;
                    // Only the sequence is kept at first; OptionsBuilder is created later when it
                    // is first used.
                    options = origin.Options;
                }
            }

            #region Properties
            public override int TypeId
            {
                get { return SfConstants.CreateStorageIntegration; }
            }

            public SqlIfNotExists IfNotExist
            {
                get { return ifNotExist.Value; }
                set { ifNotExist.SetValue(value, this); }
            }

            public TBuilder GetIfNotExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref ifNotExist);
            }

            public void SetIfNotExistBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifNotExist.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistSlot()
            {
                return CreateMemberProxy(this,
                    (builder) => ref builder.ifNotExist);
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here. Setting a sub-builder through SetNameBuilder or
                // GetNameBuilder is the other way to supply a name.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this,
                    (builder) => ref builder.name);
            }

            public SequenceBuilder<SqlNameExprValue> OptionsBuilder
            {
                // Created from the current options on first access. Once it exists, BuildImpl uses
                // its output instead of the options field.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Sequence<SqlNameExprValue> Options
            {
                get { return options; }
                // Throws away any existing options builder, so edits made through OptionsBuilder
                // before this assignment are lost.
                set { options = value; SetModified(); optionsBuilder = null; }
            }
            #endregion

            /// <summary>
            /// Sub-builder output always takes precedence over stored values. With an Origin, the
            /// result is a Copy that keeps the original keywords and tracks the copy. Without one,
            /// SfEmit builds the node from the name, clause, options and Comments.
            /// </summary>
            protected override SfCreateStorageIntegration BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        ifNotExist: Option.New(ifNotExist.Builder?.Build() ?? ifNotExist.Value),
                        name: name.GetValue(),
                        options: optionsBuilder?.Build() ?? options,
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.CreateStorageIntegration(
                            name.GetValue(),
                            ifNotExist: ifNotExist.Builder?.Build() ?? ifNotExist.Value,
                            options: optionsBuilder?.Build() ?? options,
                            comments: Comments);
                    }
                    catch (ArgumentNullException x)
                    {
                        // A required member such as Name that was never set shows up as an
                        // ArgumentNullException from SfEmit. It is rethrown as the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }

        #endregion
    }
}
