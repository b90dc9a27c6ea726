// Brought over from 062_MiberiaSparkSqlAst/src/SparkParameterDeclarationValue.cs: 220's SparkEmit and delegate providers use this node, which 220 does
// not hold; the same class in 220's namespace on 220's bases (SparkSetItem, SparkCompound ...).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{

    /// <summary>
    /// A parameter declaration with an optional default clause. It adds DefaultClause to
    /// ParameterMode, Name and ColumnType, which the base constructor takes.
    /// </summary>
    [Category("DDL Content")]
    [GrammarElement("DEFAULT")]
    public class SparkParameterDeclarationValue: SqlParameterDeclarationValue,
                                                ISparkAst
    {
#region Fields

        public readonly Option<SqlDefaultClause> DefaultClause;

        public const string NodeName = "ParameterDeclarationValue";

#endregion

#region Overrides

        /// <summary>
        /// The default value is whatever clause DefaultClause holds.
        /// </summary>
        public override ISqlParameterDefaultValue GetDefaultValue()
        {
	        return DefaultClause.Value;
        }

#endregion

        /// <summary>
        /// ColumnType is the only member that must be non-null; the parameter mode, name and
        /// default clause are options.
        /// </summary>
        [ExcludeFromCodeCoverage] // MemberValidation
        private static bool MemberValidation(SqlDataType columnType)
        {
            var columnTypeName = ReferenceEquals(columnType, null) ? "ColumnType" : null;
            if (columnTypeName != null) { throw new ArgumentNullException(columnTypeName, "SparkParameterDeclarationValue must not contain null members."); }
            return true;
        }

        /// <summary>
        /// MemberValidation runs as the first argument of the chained call, so a null columnType
        /// throws ArgumentNullException("ColumnType") before any field is set. When it passes, it
        /// returns true and parameterMode flows through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage] // Constructor
        internal SparkParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause) : this(MemberValidation(columnType) ? parameterMode : default, name, columnType, defaultClause, 0) { }

        /// <summary>
        /// The same check as above, for the location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnType) ? parameterMode : default, name, columnType, defaultClause) { }

        /// <summary>
        /// Runs no validation; deserialization reaches this constructor by passing 0.
        /// </summary>
        protected SparkParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause, int __filler)
            : base(parameterMode, name, columnType, 0)
        {
            // Reading the static InitToken forces this type's static initializers to run, and they
            // read SparkLanguageServices.InitToken. That way SparkLanguageServices is touched
            // before any node exists; every constructor does the same.
            _ = InitToken;
            DefaultClause = defaultClause;
        }

        [ExcludeFromCodeCoverage] // Constructor
        protected SparkParameterDeclarationValue(ref LocationInfo locationInfo, Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause)
            : base(ref locationInfo, parameterMode, name, columnType)
        {
            _ = InitToken;
            DefaultClause = defaultClause;
        }

        [ExcludeFromCodeCoverage] // Constructor
        protected SparkParameterDeclarationValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage] // Constructor
        protected internal SparkParameterDeclarationValue(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage] // Constructor
        protected internal SparkParameterDeclarationValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage] // Constructor
        protected SparkParameterDeclarationValue(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage] // AstType
        protected override int AstType
        {
            get { return SparkConstants.ParameterDeclarationValue; }
        }

        /// <summary>
        /// The slots are ParameterMode, Name, ColumnType and DefaultClause, the same order the
        /// serializer uses. ColumnType is filled directly because it is not an option, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage] // GetSlot
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: {return ParameterMode.Fill(ref slot);}
                case 1: {return Name.Fill(ref slot);}
                case 2: {return slot.Fill(ColumnType);}
                case 3: {return DefaultClause.Fill(ref slot);}
                default: {break;}
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage] // SlotCount
        protected override int SlotCount
        {
            get { return 4; }
        }

#region Factory Code

        /// <summary>
        /// Creates error nodes and creates builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkParameterDeclarationValue, Builder>
        {
            protected override SparkParameterDeclarationValue CreateErrorNode(ref LocationInfo location)
            { return new SparkParameterDeclarationValue(ref location); }
            protected override SparkParameterDeclarationValue CreateErrorNode(Sequence<PlainAtom> text)
            { return new SparkParameterDeclarationValue(text); }
            public override Builder CreateBuilder(SparkParameterDeclarationValue node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SparkParameterDeclarationValue>
        {
            public override long Key { get { return uniqueKey; } }
            // Added: the writing half the serializer lacked; it writes the members in the order
            // CreateObject reads them.
            protected override void WriteChildren(SparkParameterDeclarationValue node, SerializerContext ctx)
            {
                node.ParameterMode.Serialize(ctx);
                node.Name.Serialize(ctx);
                // ColumnType goes through ctx.Write and comes back through ctx.Read with a cast to
                // SqlDataType; the options serialize and read themselves.
                ctx.Write(node.ColumnType);
                node.DefaultClause.Serialize(ctx);
            }
            /// <summary>
            /// The trailing 0 picks the filler constructor, so a read node skips MemberValidation.
            /// </summary>
            protected override SparkParameterDeclarationValue CreateObject(SerializerContext ctx)
            {
                return new SparkParameterDeclarationValue(
                    Option<SqlBaseParameterMode>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    (SqlDataType)ctx.Read(),
                    Option<SqlDefaultClause>.Read(ctx),
                    0
                );
            }
        }

        private const long uniqueKey = 639276723765296310L;
        /// <summary>
        /// Copied from SparkLanguageServices.InitToken when this type is initialized.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The new modifier hides the base Factory, so this static returns a factory for this node
        /// type. It is created on first read and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage] // Factory
        public new static Factory<SparkParameterDeclarationValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Lets code working at the base level rename a declaration: only the name can change,
        /// every other member is kept, and the copy is tracked with the given source.
        /// </summary>
        [ExcludeFromCodeCoverage] // CopyParameterDeclaration
        protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                name: name,
                trackerTokenSource: trackerTokenSource
            );
        }

        /// <summary>
        /// Each Option&lt;T&gt;? argument works the same way: null keeps the current member, and
        /// any non-null value replaces it, even an empty option. For example, Copy(defaultClause:
        /// Option&lt;SqlDefaultClause&gt;.Empty) yields a copy with no default clause. A null
        /// columnType keeps ColumnType, so that member cannot be cleared here.
        /// </summary>
        [ExcludeFromCodeCoverage] // Copyable.Copy
        public new SparkParameterDeclarationValue Copy(
            Option<SqlBaseParameterMode>? parameterMode = null, // Do not, by default, copy ParameterMode.
            Option<SqlName>? name = null, // Do not, by default, copy Name.
            SqlDataType columnType = null, // Do not, by default, copy ColumnType.
            Option<SqlDefaultClause>? defaultClause = null, // Do not, by default, copy DefaultClause.
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Builds the new node through SparkEmit, then TrackCopy records that it was copied
            // from this node.
            var copyNode = SparkEmit.Instance.CreateParameterDeclarationValue(
                parameterMode: parameterMode.HasValue ? parameterMode.Value : ParameterMode,
                name: name.HasValue ? name.Value : Name,
                columnType: columnType ?? ColumnType,
                defaultClause: defaultClause.HasValue ? defaultClause.Value : DefaultClause
            );
            TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        /// <summary>
        /// Applies ctx to each member in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage] // Replace
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateParameterDeclarationValue(
                parameterMode: ctx.Apply(ParameterMode),
                name: ctx.Apply(Name),
                columnType: ctx.Apply(ColumnType),
                defaultClause: ctx.Apply(DefaultClause)
            );
        }

        /// <summary>
        /// Ties the node to the Spark SQL language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage] // Services
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        /// <summary>
        /// Holds each member in a Member&lt;T&gt; slot that carries either a value or a child
        /// builder, with value, builder and proxy accessors for each.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SparkParameterDeclarationValue>
        {
            public override int TypeId { get { return SparkConstants.ParameterDeclarationValue; } }
            // Added: the constructor the builder lacked (NodeFactory.CreateBuilder calls it); it
            // starts from the origin's members.
            public Builder(SparkParameterDeclarationValue origin = null) : base(origin)
            {
                // Copies only the options that hold a value, so absent members stay unset;
                // ColumnType is always copied.
                if (origin != null)
                {
                    if (origin.ParameterMode.HasValue) parameterMode.Value = origin.ParameterMode.Value;
                    if (origin.Name.HasValue) name.Value = origin.Name.Value;
                    columnType.Value = origin.ColumnType;
                    if (origin.DefaultClause.HasValue) defaultClause.Value = origin.DefaultClause.Value;
                }
            }
            private Member<SqlBaseParameterMode> parameterMode;
            public SqlBaseParameterMode ParameterMode
            {
                get { return parameterMode.Value; }
                // Accepts null, whereas the ColumnType setter below throws on null.
                set { parameterMode.SetValue(value, this); }
            }
            public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlBaseParameterMode
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is kept in the parameterMode slot, and BuildImpl builds it in
                // place of the stored value.
                return ((IBaseBuilder)this).GetBuilder(factory, ref parameterMode);
            }
            public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlBaseParameterMode
            {
                parameterMode.SetBuilder(builder, this);
            }
            public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
            {
                // The static lambda returns the field by ref, so the proxy works on this builder's
                // slot without capturing anything.
                return CreateMemberProxy<Builder, SqlBaseParameterMode>(this, static (Builder builder) => ref builder.parameterMode);
            }
            private Member<SqlName> name;
            public new SqlName Name
            {
                get { return name.Value; }
                set { name.SetValue(value, this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlName
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.name);
            }
            private Member<SqlDataType> columnType;
            public new SqlDataType ColumnType
            {
                get { return columnType.Value; }
                // A null value is rejected here, when it is set, rather than at build time.
                set { columnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnType value can't be null."), this); }
            }
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlDataType
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref columnType);
            }
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlDataType
            {
                columnType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataType> GetColumnTypeSlot()
            {
                return CreateMemberProxy<Builder, SqlDataType>(this, static (Builder builder) => ref builder.columnType);
            }
            private Member<SqlDefaultClause> defaultClause;
            public SqlDefaultClause DefaultClause
            {
                get { return defaultClause.Value; }
                set { defaultClause.SetValue(value, this); }
            }
            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlDefaultClause
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref defaultClause);
            }
            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlDefaultClause
            {
                defaultClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlDefaultClause>(this, static (Builder builder) => ref builder.defaultClause);
            }
            /// <summary>
            /// With an origin, each option is wrapped with Option.New around the child builder's
            /// result or the stored value. Copy therefore receives non-null Option? arguments, so
            /// every member comes from the builder's state rather than being kept from the origin.
            /// </summary>
            protected override SparkParameterDeclarationValue BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        parameterMode: Option.New((parameterMode.Builder?.Build()) ?? parameterMode.Value),
                        name: Option.New((name.Builder?.Build()) ?? name.Value),
                        columnType: columnType.GetValue(),
                        defaultClause: Option.New((defaultClause.Builder?.Build()) ?? defaultClause.Value),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, the node is built through SparkEmit. An ArgumentNullException
                // from a missing required member is rethrown as the exception
                // GetMissingMemberException returns.
                try
                {
                    return SparkEmit.Instance.ParameterDeclarationValue(
                        columnType: columnType.GetValue(),
                        parameterMode: (parameterMode.Builder?.Build()) ?? parameterMode.Value,
                        name: (name.Builder?.Build()) ?? name.Value,
                        defaultClause: (defaultClause.Builder?.Build()) ?? defaultClause.Value
                    );
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

#endregion

    }
}
