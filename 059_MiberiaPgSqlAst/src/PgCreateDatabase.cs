/*
 * Models a Postgres CREATE DATABASE statement as an immutable syntax-tree node. It adds an
 * optional WITH keyword token to the create, database, if-not-exists, name and options children it
 * inherits. The public constructors check the required children through MemberValidation and then
 * chain to protected constructors that skip that check; the serializer and the error-node factory
 * call those protected constructors directly. GetSlot exposes the six children in source order for
 * generic tree walking. Copy, Replace and the nested Builder never change this node; they build
 * new ones through PgEmit. The nested Serializer writes and reads the children in one fixed order,
 * so its two methods must change together.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a Postgres CREATE DATABASE statement: extends the ANSI base with an
    /// optional 'WITH' keyword that precedes the options chain when it appears in the source.
    /// The assessment category is DDL.
    /// </summary>
    [Category("DDL", true, false)]
    public class PgCreateDatabase : Miberia.AnsiSql.AST.SqlCreateDatabase
    {
        /// <summary>
        /// Token node for 'WITH' when present, otherwise absent. Placed after the name so
        /// that the statement reads 'CREATE DATABASE [IF NOT EXISTS] name WITH options'
        /// in source order.
        /// </summary>
        [After(nameof(Name))]
        public readonly Option<SqlKeyword> With;

        /// <summary>
        /// Serialization tag for this compound node.
        /// </summary>
        public const string NodeName = "CreateDatabase";

        /// <summary>
        /// No-arg token ensuring the grammar module is loaded.
        /// </summary>
        static readonly Nil InitToken = PgLanguageServices.InitToken;

        /// <summary>
        /// Validates first, then chains. The conditional is evaluated as an argument, so
        /// MemberValidation runs before any base constructor. Because it either returns true or
        /// throws, create is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateDatabase(SqlKeyword create, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlKeyword> with, Sequence<ISqlDdlOption> options

            )
            : this(MemberValidation(create, database, name, options) == true ? create : null,
                  database, ifNotExists, name, with, options, 0)
        {
        }

        /// <summary>
        /// Checks the required children in the order create, database, name, options and reports
        /// only the first null one. ifNotExists and with are Option values and are not checked
        /// here. It returns true only so that it can sit inside a constructor initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword database, SqlName name, Sequence<ISqlDdlOption> options

            )
        {
            string errMsg = null;
            if (create == null)
            {
                errMsg = "Create";
            }
            else if (database == null)
            {
                errMsg = "Database";
            }
            else if (name == null)
            {
                errMsg = "Name";
            }
            else if (options == null)
            {
                errMsg = "Options";
            }
            if (errMsg != null)
            {
                // The first argument is the parameter name. For example, a null name with a
                // non-null create and database gives an exception whose ParamName is "Name".
                throw new ArgumentNullException(errMsg, "PgCreateDatabase must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the validating
        /// one, which takes the same child list. The serializer passes 0 to reach it with the
        /// children it has just read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateDatabase(SqlKeyword create, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlKeyword> with, Sequence<ISqlDdlOption> options

            , int __filler)
            : base(create, database, ifNotExists, name, options, 0)
        {
            // Reading the static field ensures its initializer has run before the node is used.
            _ = InitToken;

            this.With = with;
        }

        /// <summary>
        /// Follows the same validate-then-chain pattern as the first internal constructor, and also
        /// carries the source location, passed by reference, to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateDatabase(SqlKeyword create, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlKeyword> with, Sequence<ISqlDdlOption> options

            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(create, database, name, options) == true ? create : null,
                  database, ifNotExists, name, with, options

                  )
        {
        }

        /// <summary>
        /// Unvalidated counterpart that forwards the source location to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateDatabase(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword database, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlKeyword> with, Sequence<ISqlDdlOption> options

            )
            : base(ref locationInfo, create, database, ifNotExists, name, options)
        {
            _ = InitToken;
            this.With = with;
        }

        /// <summary>
        /// Builds an error node at a location by passing the isError flag to the base. No children
        /// are assigned here, so With keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateDatabase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; the factory's text-based CreateErrorNode reaches
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateDatabase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node; it always passes true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateDatabase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgCreateDatabase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// For Compound: This node's AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CreateDatabase; } }

        /// <summary>
        /// For Compound: A slot for each child.
        /// </summary>
        /// <param name="index">Index [0, SlotCount).</param>
        /// <param name="slot">Slot structure.</param>
        /// <returns>Returns either one or two (for correct source tracking).</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow source order: CREATE, DATABASE, IF NOT EXISTS, name, WITH, options.
            // SlotCount must stay at 6 to match, and any index outside 0 to 5 throws.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Database);
                case 2:
                    {
                        Option<SqlIfNotExists> __tmp_rw0 = IfNotExists;
                        return __tmp_rw0.Fill(ref slot);
                    }
                case 3: return slot.Fill(Name);
                // Optional and sequence children fill the slot through their own Fill method,
                // which takes the slot by reference. Required single children go through slot.Fill
                // instead.
                case 4: return With.Fill(ref slot);
                case 5: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// For Compound: Number of slots; one for each child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        #region Node creation

        /// <summary>
        /// Supplies error nodes and builders of this node type to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCreateDatabase, PgCreateDatabase.Builder>
        {
            protected override PgCreateDatabase CreateErrorNode(ref LocationInfo location)
            {
                // Uses the location-only constructor, so the resulting node is flagged as an
                // error.
                return new PgCreateDatabase(ref location);
            }

            protected override PgCreateDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCreateDatabase(text);
            }

            [ExcludeFromCodeCoverage]
            public override PgCreateDatabase.Builder CreateBuilder(PgCreateDatabase node)
            {
                return new PgCreateDatabase.Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgCreateDatabase, PgCreateDatabase.Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused on later ones.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion Node creation

        #region Set method
        /// <summary>
        /// Creates a copy of this CreateDatabase AST.
        /// </summary>
        /// <param name="ifNotExists">If present, the 'IF NOT EXISTS' modifier; absent otherwise.</param>
        /// <param name="name">Name of the database to create.</param>
        /// <param name="with">If present, the 'WITH' keyword token; absent otherwise.</param>
        /// <param name="options">Database options/clauses.</param>
        /// <param name="trackerTokenSource">Source used to create a copy-tracker token.</param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public PgCreateDatabase Copy(
            Option<SqlIfNotExists>? ifNotExists = null,
            SqlName name = null,
            bool? with = null,
            Sequence<ISqlDdlOption> options = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Keeps this node's CREATE and DATABASE tokens and takes each other child from its
            // argument when one is given. The bool with maps three ways: null keeps this.With,
            // true builds a fresh WITH keyword, and false gives an empty Option. For example,
            // Copy(with: false) on a statement that has WITH yields a node whose WITH slot is
            // absent while its options stay the same.
            var result = PgEmit.Instance.CreateCreateDatabase(
                this.Create,
                this.Database,
                ifNotExists ?? this.IfNotExists,
                name ?? this.Name,
                with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.With : Option.Empty) : this.With,
                options ?? this.Options

            );
            // Records the copy relation, using the optional token source, before returning the new
            // node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including the CREATE and DATABASE tokens and the optional ones,
            // through the replacer context. It then builds a new node from the results through the
            // same emitter that Copy uses.
            return PgEmit.Instance.CreateCreateDatabase(
                ctx.Apply(this.Create),
                ctx.Apply(this.Database),
                ctx.Apply(this.IfNotExists),
                ctx.Apply(this.Name),
                ctx.Apply(this.With),
                ctx.Apply(this.Options)

            );
        }

        /// <summary>
        /// <see cref="IStatement.Services"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
        #endregion

        #region Serialization methods
        /// <summary>
        /// Registers the serializer for the 'CreateDatabase' node.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgCreateDatabase>
        {
            /// <summary>
            /// Fixed value returned by Key to identify this serializer.
            /// </summary>
            const long uniqueKey = 639276723732033540;

            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PgCreateDatabase node, SerializerContext ctx)
            {
                // This write order is the read order in CreateObject. Reordering one without the
                // other would hand children to the wrong constructor parameters.
                ctx.Write(node.Create);
                ctx.Write(node.Database);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.With.Serialize(ctx);
                node.Options.Serialize(ctx);
            }
            protected override PgCreateDatabase CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated constructor, so the children read back
                // here are not null-checked.
                return new PgCreateDatabase(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<ISqlDdlOption>.Read(ctx), 0

                );
            }
        }
        #endregion serialization methods

        #region Builder class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCreateDatabase>
        {
            /// <summary>
            /// Seeds the builder from an existing node. IfNotExists is copied only when present.
            /// For WITH the builder stores only the fact that it is present, as true, and not the
            /// original token. Options are kept as the existing sequence, with no options builder
            /// created yet.
            /// </summary>
            public Builder(PgCreateDatabase origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }
                    this.name.Value = origin.Name;
                    if (origin.With.HasValue)
                    {
                        this.with = origin.With.HasValue;
                    }
                    this.options = origin.Options;
                }
            }

            public override int TypeId { get { return PgConstants.CreateDatabase; } }

            #region IfNotExists
            /// <summary>
            /// The 'IF NOT EXISTS' modifier, optional. </summary>
            private Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists
            {
                get
                {
                    return ifNotExists.Value;
                }
                set
                {
                    this.ifNotExists.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the IF NOT EXISTS child, made by the given factory.
            /// When BuildImpl runs, a builder stored in the member takes precedence over the
            /// member's plain value.
            /// </summary>
            public TBuilder GetIfNotExistsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a delegate that returns it by reference, so
            /// reads and writes through the proxy act on this builder's own field.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<PgCreateDatabase.Builder, SqlIfNotExists>(this, delegate (PgCreateDatabase.Builder builder) { return ref builder.ifNotExists; });
            }

            #endregion IfNotExists

            #region Name
            /// <summary>
            /// Database name. </summary>
            private Member<SqlName> name;
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Unlike IfNotExists, a null name is rejected at once, since the name is a
                    // required child.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<PgCreateDatabase.Builder, SqlName>(this, delegate (PgCreateDatabase.Builder builder) { return ref builder.name; });
            }

            #endregion Name

            #region With
            /// <summary>
            /// The 'WITH' keyword token, optional. </summary>
            private bool? with;
            /// <summary>
            /// Held as a three-state flag rather than a token, matching the bool? parameter of
            /// Copy. Null means leave as is, true means WITH is present, and false means absent.
            /// </summary>
            public bool? With
            {
                get
                {
                    return with;
                }
                set
                {
                    with = value;
                    // Assigning marks the builder modified even when the value does not change.
                    SetModified();
                }
            }
            #endregion With

            #region Options
            /// <summary>
            /// <see cref="Options"/>
            /// </summary>
            private Sequence<ISqlDdlOption> options;

            private SequenceBuilder<ISqlDdlOption> optionsBuilder;
            public SequenceBuilder<ISqlDdlOption> OptionsBuilder
            {
                get
                {
                    // Created lazily from whatever options holds at first access; later edits to
                    // the options go through this builder.
                    return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
                }
            }

            /// <summary>
            /// Database options/clauses (e.g. ENCODING). </summary>
            public Sequence<ISqlDdlOption> Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the cached options builder lets the newly assigned sequence take
                    // effect. BuildImpl prefers a built options builder over the options field, so
                    // without this a stale builder would override the new value.
                    optionsBuilder = null;
                }
            }
            #endregion Options

            /// <summary>
            /// With an origin node, builds by copying that node, so untouched children and copy
            /// tracking carry over. Without an origin, it creates a new statement through the
            /// emitter.
            /// </summary>
            protected override PgCreateDatabase BuildImpl()
            {
                if (Origin != null)
                {
                    // The with argument collapses to null when it is true and the origin already
                    // has WITH, so Copy keeps the original token instead of making a new one. For
                    // example, with left true from the constructor gives null and the source token
                    // survives. Setting with to false passes false, and the keyword is dropped.
                    return Origin.Copy(

                                Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value),
                                name.GetValue(),
                                (with == true && Origin.With.HasValue) ? null : with,
                                optionsBuilder?.Build() ?? options,
                                CopyTrackerToken);
                }
                // Without an origin, a missing required member surfaces as an
                // ArgumentNullException from the emitter. That exception is turned into the
                // builder's missing-member exception.
                try
                {
                    // The argument order differs from the node's slot order, with the name first.
                    // The builder's collected Comments are passed along as well.
                    return PgEmit.Instance.CreateDatabase(
                            name.GetValue(),

                            ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                            with,
                            optionsBuilder?.Build() ?? options,
                            Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
