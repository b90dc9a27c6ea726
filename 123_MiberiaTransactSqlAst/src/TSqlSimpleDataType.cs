/*
 * TSqlSimpleDataType is an immutable syntax-tree node for a T-SQL data type reference. It extends
 * the ANSI base type, which holds TypeAlias and DataTypeSize, with an optional schema name, a dot
 * and square brackets around the alias. The six children are kept in one fixed order: SchemaName,
 * Dot, Lbracket, TypeAlias, Rbracket, DataTypeSize. GetSlot, the serializer's write and read steps
 * and Replace all use that same order. New or changed nodes come from TSqlEmit, either through
 * Copy or through the nested Builder, whose BuildImpl calls Copy when it has an origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents a SQL data type with an optional length, precision, or scale specification
    /// in the form [SchemaName.]DataTypeName[[(length|max)]|[(precision[,scale])]].
    /// </summary>
    [Category("Data Type", true, false)]
    public class TSqlSimpleDataType : SqlSimpleDataType, IDynamicGrammarElement
    {
        /// <summary>
        /// This field represents the schema that data type belongs to
        /// </summary>
        [First]
        public readonly Option<SqlName> SchemaName;
        /// <summary>
        /// This field represents SqlOperator that represents the "." after the SchemaName field
        /// </summary>
        [After(nameof(SchemaName))]
        public readonly Option<SqlOperator> Dot;
        /// <summary>
        /// This field represents SqlPunctuator representing "[" token
        /// </summary>
        [After(nameof(Dot))]
        public readonly Option<SqlPunctuator> Lbracket;
        /// <summary>
        /// This field represents SqlPunctuator representing "]" token
        /// </summary>
        [After(nameof(TypeAlias))]
        public readonly Option<SqlPunctuator> Rbracket;
        /// <summary>
        /// AST node name for <see cref="TSqlSimpleDataType"/>.
        /// </summary>
        public const string NodeName = "SimpleDataType";
        /// <summary>
        /// Set once by the static constructor from TSqlLanguageServices.InitToken; every instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <inheritdoc/>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The grammar element is the type's name in NameFormat.Simple; elementsContext is not
            // used.
            return GetName(NameFormat.Simple);
        }

        /// <summary>
        /// TSqlSimpleDataType instances validation
        /// </summary>
        /// <param name="typeAlias">The TypeAlias member</param>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlTypeAliasKeywordBase typeAlias)
        {
            // The exception names the member TypeAlias rather than the typeAlias argument; a
            // non-null alias returns true.
            if (typeAlias is null) throw new ArgumentNullException(nameof(TypeAlias), $"{nameof(TSqlSimpleDataType)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSimpleDataType, Builder>
        {
            /// <summary>
            /// Error nodes built from a location go through the constructor that always passes
            /// isError = true to the base.
            /// </summary>
            protected override TSqlSimpleDataType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSimpleDataType(ref location);
            }
            protected override TSqlSimpleDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSimpleDataType(text);
            }

            /// <summary>
            /// The builder is seeded from the node's current values; see the Builder constructor.
            /// </summary>
            public override Builder CreateBuilder(TSqlSimpleDataType node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Serialization key for this node type; it differs from the key used by
        /// TSqlTypeAliasKeyword.
        /// </summary>
        private const long uniqueKey = 639276723842640877L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSimpleDataType>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order. TypeAlias is written with ctx.Write because it
            /// is a required node, while each optional member serializes itself.
            /// </summary>
            protected override void WriteChildren(TSqlSimpleDataType node, SerializerContext ctx)
            {
                node.SchemaName.Serialize(ctx);
                node.Dot.Serialize(ctx);
                node.Lbracket.Serialize(ctx);
                ctx.Write(node.TypeAlias);
                node.Rbracket.Serialize(ctx);
                node.DataTypeSize.Serialize(ctx);
            }

            protected override TSqlSimpleDataType CreateObject(SerializerContext ctx)
            {
                // Reads happen in exactly the order WriteChildren writes, so changing one order
                // without the other shifts every later field. The trailing 0 selects the
                // constructor that takes no location.
                return new TSqlSimpleDataType(Option<SqlName>.Read(ctx), Option<SqlOperator>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (SqlTypeAliasKeywordBase)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Delegates to the filler overload with 0, which builds a node with no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSimpleDataType(Option<SqlName> schemaName, Option<SqlOperator> dot, Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> dataTypeSize) : this(schemaName, dot, lbracket, typeAlias, rbracket, dataTypeSize, 0) { }

        /// <summary>
        /// Moves the ref location to the front so that the call matches the protected
        /// location-first constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSimpleDataType(Option<SqlName> schemaName, Option<SqlOperator> dot, Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> dataTypeSize, ref LocationInfo locationInfo) : this(ref locationInfo, schemaName, dot, lbracket, typeAlias, rbracket, dataTypeSize) { }

        /// <summary>
        /// The unused int gives this protected overload a signature distinct from the internal
        /// six-argument constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSimpleDataType(Option<SqlName> schemaName, Option<SqlOperator> dot, Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> dataTypeSize, int __filler)
          : base(typeAlias, dataTypeSize, 0)
        {
            _ = InitToken;
            this.SchemaName = schemaName;
            this.Dot = dot;
            this.Lbracket = lbracket;
            this.Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSimpleDataType(ref LocationInfo locationInfo, Option<SqlName> schemaName, Option<SqlOperator> dot, Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, Option<SqlDataTypeSize> dataTypeSize)
          : base(ref locationInfo, typeAlias, dataTypeSize)
        {
            _ = InitToken;
            this.SchemaName = schemaName;
            this.Dot = dot;
            this.Lbracket = lbracket;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// isError is passed through to the base as given, unlike the ref-location-only constructor
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSimpleDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSimpleDataType(Sequence<PlainAtom> text) : base(text)
        { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSimpleDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlSimpleDataType(PlainAtom node) : base(node)
        { _ = InitToken; }

        /// <summary>
        /// The same constant is returned by Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SimpleDataType; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 5 maps to the children in source order. Optional members fill the slot
            // through their Option, TypeAlias fills it directly, and any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return SchemaName.Fill(ref slot);
                case 1: return Dot.Fill(ref slot);
                case 2: return Lbracket.Fill(ref slot);
                case 3: return slot.Fill(TypeAlias);
                case 4: return Rbracket.Fill(ref slot);
                case 5: return DataTypeSize.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlSimpleDataType, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current value. For dot, lbracket and rbracket, true inserts a
        /// standard token and false removes it. For example, Copy(lbracket: true, rbracket: true)
        /// on dbo.int keeps the schema, dot, alias and size and adds new "[" and "]" tokens.
        /// Passing schemaName or dataTypeSize as a nullable that holds an empty Option clears that
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSimpleDataType Copy(Option<SqlName>? schemaName = null, bool? dot = null, bool? lbracket = null, SqlTypeAliasKeywordBase typeAlias = null, bool? rbracket = null, Option<SqlDataTypeSize>? dataTypeSize = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlSimpleDataType node = TSqlEmit.Instance.CreateSimpleDataType
            (schemaName.HasValue ? schemaName.Value : this.SchemaName, dot.HasValue ? dot.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Dot : (Option<SqlOperator>)Option.Empty : this.Dot, lbracket.HasValue ? lbracket.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lbracket : (Option<SqlPunctuator>)Option.Empty : this.Lbracket, typeAlias is null ? this.TypeAlias : typeAlias, rbracket.HasValue ? rbracket.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rbracket : (Option<SqlPunctuator>)Option.Empty : this.Rbracket, dataTypeSize.HasValue ? dataTypeSize.Value : this.DataTypeSize);
            // Records the copy through trackerTokenSource, which may be null, before the new node
            // is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, in slot order, is passed through ctx.Apply, and the results are
            // assembled into a new node.
            return TSqlEmit.Instance.CreateSimpleDataType(ctx.Apply<SqlName>(this.SchemaName), ctx.Apply<SqlOperator>(this.Dot), ctx.Apply<SqlPunctuator>(this.Lbracket), ctx.Apply<SqlTypeAliasKeywordBase>(this.TypeAlias), ctx.Apply<SqlPunctuator>(this.Rbracket), ctx.Apply<SqlDataTypeSize>(this.DataTypeSize));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;
        static TSqlSimpleDataType() => InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Builder for creating modified versions of TSqlSimpleDataType
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSimpleDataType>
        {
            /// <summary>
            /// schemaName and dataTypeSize can hold either a finished node or a child builder. The
            /// three bool? fields mean that a token is present (true) or absent (false); null means
            /// the field was not set.
            /// </summary>
            Member<SqlName> schemaName;
            bool? dot;
            bool? lbracket;
            SqlTypeAliasKeywordBase typeAlias;
            bool? rbracket;
            Member<SqlDataTypeSize> dataTypeSize;

            /// <summary>
            /// Only members present on the origin are copied, so an absent optional member leaves
            /// its field at the default: null, or an empty Member.
            /// </summary>
            public Builder(TSqlSimpleDataType origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.SchemaName.HasValue)
                    {
                        this.schemaName.Value = origin.SchemaName.Value;
                    }
                    if (origin.Dot.HasValue)
                    {
                        // Inside this branch HasValue is true, so dot becomes true. When the
                        // builder builds from an origin, Copy then makes a new dot token instead
                        // of reusing the origin's token. The bracket fields below work the same
                        // way.
                        this.dot = origin.Dot.HasValue;
                    }
                    if (origin.Lbracket.HasValue)
                    {
                        this.lbracket = origin.Lbracket.HasValue;
                    }
                    this.typeAlias = origin.TypeAlias;
                    if (origin.Rbracket.HasValue)
                    {
                        this.rbracket = origin.Rbracket.HasValue;
                    }
                    if (origin.DataTypeSize.HasValue)
                    {
                        this.dataTypeSize.Value = origin.DataTypeSize.Value;
                    }
                }
            }

            public override int TypeId { get { return TSqlConstants.SimpleDataType; } }

            /// <summary>
            /// This filed represents the schema that data type belongs to
            /// </summary>
            public SqlName SchemaName
            {
                get
                {
                    return schemaName.Value;
                }
                set
                {
                    schemaName.SetValue(value, this);
                }
            }
            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref schemaName);
            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.schemaName.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy works on the schemaName member field by reference, so changes made through
            /// it reach this builder.
            /// </summary>
            public MemberProxy<SqlName> GetSchemaNameSlot() => CreateMemberProxy<Builder, SqlName>(this, x => ref x.schemaName);
            /// <summary>
            /// This field represents SqlOperator that represents the "." after the SchemaName field
            /// </summary>
            public bool? Dot
            {
                get { return dot; }
                set { dot = value; SetModified(); }
            }
            /// <summary>
            /// This field represents SqlPunctuator representing "[" token
            /// </summary>
            public bool? Lbracket
            {
                get { return lbracket; }
                set { lbracket = value; SetModified(); }
            }
            /// <summary>
            /// This field represents an instance of <see cref="SqlTypeAliasKeywordBase"/>
            /// </summary>
            public SqlTypeAliasKeywordBase TypeAlias
            {
                get
                {
                    return typeAlias;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null alias
                    // reaches Copy, which keeps the origin's TypeAlias.
                    if (Origin is null && value is null) throw new ArgumentNullException(nameof(value), $"TypeAlias value can't be null.");
                    typeAlias = value; SetModified();
                }
            }
            /// <summary>
            /// This field represents SqlPunctuator representing "]" token
            /// </summary>
            public bool? Rbracket
            {
                get { return rbracket; }
                set { rbracket = value; SetModified(); }
            }
            public SqlDataTypeSize DataTypeSize
            {
                get
                {
                    return dataTypeSize.Value;
                }
                set
                {
                    dataTypeSize.SetValue(value, this);
                }
            }
            public TBuilder GetDataTypeSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref dataTypeSize);
            public void SetDataTypeSizeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
            {
                this.dataTypeSize.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetDataTypeSizeSlot() => CreateMemberProxy<Builder, SqlDataTypeSize>(this, x => ref x.dataTypeSize);
            protected override TSqlSimpleDataType BuildImpl()
            {
                if (Origin != null)
                {
                    // A child builder's output takes precedence over a stored value. Because this
                    // is wrapped in Option.New, Copy always uses the builder's schema and size,
                    // which the constructor seeded from the origin.
                    return Origin.Copy(Option.New(schemaName.Builder?.Build() ?? schemaName.Value), dot, lbracket, typeAlias, rbracket, Option.New(dataTypeSize.Builder?.Build() ?? dataTypeSize.Value), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from scratch, with typeAlias as the
                    // first argument and the builder's Comments attached. An ArgumentNullException
                    // raised during creation is rethrown as the exception produced by
                    // GetMissingMemberException.
                    return TSqlEmit.Instance.SimpleDataType(typeAlias, schemaName.Builder?.Build() ?? schemaName.Value, dot, lbracket, rbracket, dataTypeSize.Builder?.Build() ?? dataTypeSize.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
