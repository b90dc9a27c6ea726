/*
 * An immutable syntax-tree node for a CREATE HASH INDEX statement, holding its four keyword
 * tokens, the index and table names, the indexed column list and three optional clauses. Nodes
 * come from the validating internal constructors, from the Builder (which takes values or nested
 * builders and hands them to TdEmit), or from the Serializer, which reads children back in the
 * order WriteChildren writes them. GetSlot exposes the ten children in statement order for generic
 * tree walks. Copy and Replace rebuild a node through TdEmit with some children swapped. The
 * NodeFactory makes error nodes that carry only a location or raw text.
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

namespace Miberia.T12Data.Sql.Ast {
    [CategoryAttribute("DDL", true, false)]
    [GrammarElement("CREATE HASH INDEX", true, false)]
    public class TdCreateHashIndex : SqlDataDefinitionLanguage, IT12DataAst {
        /// <summary>
        /// The keywords are stored as child nodes so that GetSlot, Replace and the Serializer visit
        /// them like any other member. Copy and the Builder never replace them; they are carried
        /// over from the existing node.
        /// </summary>
        public readonly SqlKeyword Create;

        public readonly SqlKeyword Hash;

        public readonly SqlKeyword Index;

        /// <summary>
        /// Required member: the validating constructors and the Builder setter reject null for it.
        /// </summary>
        public readonly SqlName HashIndexName;

        /// <summary>
        /// Optional clause; an empty Option means the clause is absent. GetSlot and the Serializer
        /// let the Option fill or write itself.
        /// </summary>
        public readonly Option<TdOptions> HashIndexOptions;

        /// <summary>
        /// Required column list, checked for null in the same way as the names.
        /// </summary>
        public readonly TdMultipleColumns IndexColumns;

        public readonly SqlKeyword On;

        public readonly SqlName TableName;

        /// <summary>
        /// Optional clause, handled through Option like HashIndexOptions.
        /// </summary>
        public readonly Option<TdByMultipleColumns> ByColumns;

        public readonly Option<TdOrdering> Ordering;

        public const string NodeName = "CreateHashIndex";

        /// <summary>
        /// Every constructor reads this field. Its value is set in the static constructor from
        /// TdLanguageServices.InitToken, so the language services type is initialized before the
        /// first node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key. Serialized data
        /// written under this key can only be read back while it stays the same.
        /// </summary>
        private const long uniqueKey = 639276723623990351L;

        /// <summary>
        /// Validation has to run inside the chained call's arguments, because a constructor cannot
        /// run statements before calling this(...). MemberValidation either throws or returns true,
        /// so the conditional always passes create on. The trailing 0 selects the protected
        /// overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateHashIndex(SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, Option<TdOptions> hashIndexOptions, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName, Option<TdByMultipleColumns> byColumns, Option<TdOrdering> ordering)
            : this(MemberValidation(create, hash, index, hashIndexName, indexColumns, on, tableName) ? create : null, hash, index, hashIndexName, hashIndexOptions, indexColumns, on, tableName, byColumns, ordering, 0) {
        }

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one as
        /// the exception's parameter name. For example, if both hash and on are null, the message
        /// names "Hash". Optional members are Option values and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName) {
            string missing = create is null ? "Create"
                : hash is null ? "Hash"
                : index is null ? "Index"
                : hashIndexName is null ? "HashIndexName"
                : indexColumns is null ? "IndexColumns"
                : on is null ? "On"
                : tableName is null ? "TableName"
                : null;
            // A null result means every required member was present.
            if (missing != null) {
                throw new ArgumentNullException(missing, "TdCreateHashIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without validation. Both the validating constructor above and
        /// Serializer.CreateObject use it, so deserialized nodes skip MemberValidation. The extra
        /// int only keeps this signature apart from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateHashIndex(SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, Option<TdOptions> hashIndexOptions, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName, Option<TdByMultipleColumns> byColumns, Option<TdOrdering> ordering, int __filler)
            : base(0) {
            _ = InitToken;
            Create = create;
            Hash = hash;
            Index = index;
            HashIndexName = hashIndexName;
            HashIndexOptions = hashIndexOptions;
            IndexColumns = indexColumns;
            On = on;
            TableName = tableName;
            ByColumns = byColumns;
            Ordering = ordering;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, but it keeps the source
        /// location for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateHashIndex(SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, Option<TdOptions> hashIndexOptions, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName, Option<TdByMultipleColumns> byColumns, Option<TdOrdering> ordering, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, hash, index, hashIndexName, indexColumns, on, tableName) ? create : null, hash, index, hashIndexName, hashIndexOptions, indexColumns, on, tableName, byColumns, ordering) {
        }

        /// <summary>
        /// Passes false to the base as the error flag, the same flag the (locationInfo, isError)
        /// constructor below takes, because this node has real members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateHashIndex(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword hash, SqlKeyword index, SqlName hashIndexName, Option<TdOptions> hashIndexOptions, TdMultipleColumns indexColumns, SqlKeyword on, SqlName tableName, Option<TdByMultipleColumns> byColumns, Option<TdOrdering> ordering)
            : base(ref locationInfo, false) {
            _ = InitToken;
            Create = create;
            Hash = hash;
            Index = index;
            HashIndexName = hashIndexName;
            HashIndexOptions = hashIndexOptions;
            IndexColumns = indexColumns;
            On = on;
            TableName = tableName;
            ByColumns = byColumns;
            Ordering = ordering;
        }

        /// <summary>
        /// Sets only the base state and leaves every member field at its default, so any children
        /// must be set elsewhere.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateHashIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node form built from raw text; NodeFactory calls it when parsing yields only
        /// unparsed atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateHashIndex(Sequence<PlainAtom> text)
            : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory calls this for error nodes that are known
        /// only by location. All member fields stay null or empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateHashIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateHashIndex(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        static TdCreateHashIndex() {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The builder's TypeId returns the same constant, so nodes and builders report one kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TdConstants.CreateHashIndex; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill((Atom)Create);
                case 1:
                    return slot.Fill((Atom)Hash);
                case 2:
                    return slot.Fill((Atom)Index);
                case 3:
                    return slot.Fill((ICompound)HashIndexName);
                case 4:
                    return HashIndexOptions.Fill(ref slot);
                case 5:
                    return slot.Fill((ICompound)IndexColumns);
                case 6:
                    return slot.Fill((Atom)On);
                case 7:
                    return slot.Fill((ICompound)TableName);
                case 8:
                    return ByColumns.Fill(ref slot);
                case 9:
                    return Ordering.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot, or walkers will either ask for an index that
        /// throws or miss children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 10; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateHashIndex, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null reference argument keeps the current member. The optional members take a nullable
        /// Option so that "not given" (null) differs from passing an empty Option, which clears the
        /// clause. For example, Copy(tableName: t) returns a node equal to this one except for
        /// TableName. TrackCopy then links the copy to this node using the given tracker token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateHashIndex Copy(SqlName hashIndexName = null, Option<TdOptions>? hashIndexOptions = default, TdMultipleColumns indexColumns = null, SqlName tableName = null, Option<TdByMultipleColumns>? byColumns = default, Option<TdOrdering>? ordering = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            TdCreateHashIndex copy = TdEmit.Instance.CreateCreateHashIndex(
                Create,
                Hash,
                Index,
                hashIndexName ?? HashIndexName,
                hashIndexOptions.HasValue ? hashIndexOptions.Value : HashIndexOptions,
                indexColumns ?? IndexColumns,
                On,
                tableName ?? TableName,
                byColumns.HasValue ? byColumns.Value : ByColumns,
                ordering.HasValue ? ordering.Value : Ordering);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Sends every child, keywords included, through ctx.Apply in slot order and builds a new
        /// node from the results. The Option overloads handle the optional clauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateCreateHashIndex(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlKeyword>(Hash),
                ctx.Apply<SqlKeyword>(Index),
                ctx.Apply<SqlName>(HashIndexName),
                ctx.Apply<TdOptions>(HashIndexOptions),
                ctx.Apply<TdMultipleColumns>(IndexColumns),
                ctx.Apply<SqlKeyword>(On),
                ctx.Apply<SqlName>(TableName),
                ctx.Apply<TdByMultipleColumns>(ByColumns),
                ctx.Apply<TdOrdering>(Ordering));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Gives the shared Factory its error-node and builder creation for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateHashIndex, Builder> {
            protected override TdCreateHashIndex CreateErrorNode(ref LocationInfo location) {
                return new TdCreateHashIndex(ref location);
            }

            protected override TdCreateHashIndex CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdCreateHashIndex(text);
            }

            public override Builder CreateBuilder(TdCreateHashIndex node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
        /// than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCreateHashIndex> {
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here defines the stream format, and CreateObject must read in
            /// exactly this order. Optional members write themselves so their presence is recorded.
            /// </summary>
            protected override void WriteChildren(TdCreateHashIndex node, SerializerContext ctx) {
                ctx.Write<SqlKeyword>(node.Create);
                ctx.Write<SqlKeyword>(node.Hash);
                ctx.Write<SqlKeyword>(node.Index);
                ctx.Write<SqlName>(node.HashIndexName);
                node.HashIndexOptions.Serialize(ctx);
                ctx.Write<TdMultipleColumns>(node.IndexColumns);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlName>(node.TableName);
                node.ByColumns.Serialize(ctx);
                node.Ordering.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in WriteChildren order and uses the non-validating
            /// constructor, with 0 as the filler argument.
            /// </summary>
            protected override TdCreateHashIndex CreateObject(SerializerContext ctx) {
                return new TdCreateHashIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<TdOptions>.Read(ctx),
                    (TdMultipleColumns)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<TdByMultipleColumns>.Read(ctx),
                    Option<TdOrdering>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Holds only the replaceable members. The keywords come from Origin when editing an
        /// existing node, or from TdEmit.CreateHashIndex when building a new one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateHashIndex> {
            private BaseBuilder.Member<SqlName> hashIndexName;
            private BaseBuilder.Member<TdOptions> hashIndexOptions;
            private BaseBuilder.Member<TdMultipleColumns> indexColumns;
            private BaseBuilder.Member<SqlName> tableName;
            private BaseBuilder.Member<TdByMultipleColumns> byColumns;
            private BaseBuilder.Member<TdOrdering> ordering;

            /// <summary>
            /// Loads each member from origin. Optional clauses are copied only when present, so an
            /// absent clause leaves its member unset instead of storing an empty value.
            /// </summary>
            public Builder(TdCreateHashIndex origin = null)
                : base(origin) {
                if (origin is not null) {
                    hashIndexName.Value = origin.HashIndexName;
                    if (origin.HashIndexOptions.HasValue) {
                        hashIndexOptions.Value = origin.HashIndexOptions.Value;
                    }
                    indexColumns.Value = origin.IndexColumns;
                    tableName.Value = origin.TableName;
                    if (origin.ByColumns.HasValue) {
                        byColumns.Value = origin.ByColumns.Value;
                    }
                    if (origin.Ordering.HasValue) {
                        ordering.Value = origin.Ordering.Value;
                    }
                }
            }

            public override int TypeId {
                get { return TdConstants.CreateHashIndex; }
            }

            public SqlName HashIndexName {
                get { return hashIndexName.Value; }
                // Required members reject null here, so a built node cannot get a null name
                // through this setter.
                set { hashIndexName.SetValue(value ?? throw new ArgumentNullException("value", "HashIndexName value can't be null."), this); }
            }

            /// <summary>
            /// Hands out a nested builder for this member, made by the given factory, through the
            /// shared BaseBuilder.GetBuilder logic.
            /// </summary>
            public TBuilder GetHashIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref hashIndexName);
            }

            public void SetHashIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                hashIndexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the private member field
            /// directly.
            /// </summary>
            public MemberProxy<SqlName> GetHashIndexNameSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.hashIndexName);
            }

            /// <summary>
            /// Optional member: null is accepted and means the clause is omitted.
            /// </summary>
            public TdOptions HashIndexOptions {
                get { return hashIndexOptions.Value; }
                set { hashIndexOptions.SetValue(value, this); }
            }

            public TBuilder GetHashIndexOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdOptions, TNode, TBuilder>(factory, ref hashIndexOptions);
            }

            /// <summary>
            /// Shortcut that uses TdOptions' own factory and builder type.
            /// </summary>
            public TdOptions.Builder GetHashIndexOptionsBuilder() {
                return GetHashIndexOptionsBuilder<TdOptions, TdOptions.Builder>(TdOptions.Factory);
            }

            public void SetHashIndexOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOptions {
                hashIndexOptions.SetBuilder((IAstBuilder<TdOptions>)builder, this);
            }

            public MemberProxy<TdOptions> GetHashIndexOptionsSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, TdOptions>(this, builder => ref builder.hashIndexOptions);
            }

            /// <summary>
            /// Required, so unlike the optional members the setter throws on null.
            /// </summary>
            public TdMultipleColumns IndexColumns {
                get { return indexColumns.Value; }
                set { indexColumns.SetValue(value ?? throw new ArgumentNullException("value", "IndexColumns value can't be null."), this); }
            }

            public TBuilder GetIndexColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMultipleColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdMultipleColumns, TNode, TBuilder>(factory, ref indexColumns);
            }

            public TdMultipleColumns.Builder GetIndexColumnsBuilder() {
                return GetIndexColumnsBuilder<TdMultipleColumns, TdMultipleColumns.Builder>(TdMultipleColumns.Factory);
            }

            public void SetIndexColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMultipleColumns {
                indexColumns.SetBuilder((IAstBuilder<TdMultipleColumns>)builder, this);
            }

            public MemberProxy<TdMultipleColumns> GetIndexColumnsSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, TdMultipleColumns>(this, builder => ref builder.indexColumns);
            }

            public SqlName TableName {
                get { return tableName.Value; }
                set { tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this); }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                tableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableName);
            }

            /// <summary>
            /// Optional member, so the setter accepts null like HashIndexOptions.
            /// </summary>
            public TdByMultipleColumns ByColumns {
                get { return byColumns.Value; }
                set { byColumns.SetValue(value, this); }
            }

            public TBuilder GetByColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdByMultipleColumns
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdByMultipleColumns, TNode, TBuilder>(factory, ref byColumns);
            }

            public TdByMultipleColumns.Builder GetByColumnsBuilder() {
                return GetByColumnsBuilder<TdByMultipleColumns, TdByMultipleColumns.Builder>(TdByMultipleColumns.Factory);
            }

            public void SetByColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdByMultipleColumns {
                byColumns.SetBuilder((IAstBuilder<TdByMultipleColumns>)builder, this);
            }

            public MemberProxy<TdByMultipleColumns> GetByColumnsSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, TdByMultipleColumns>(this, builder => ref builder.byColumns);
            }

            public TdOrdering Ordering {
                get { return ordering.Value; }
                set { ordering.SetValue(value, this); }
            }

            public TBuilder GetOrderingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOrdering
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdOrdering, TNode, TBuilder>(factory, ref ordering);
            }

            public void SetOrderingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOrdering {
                ordering.SetBuilder((IAstBuilder<TdOrdering>)builder, this);
            }

            public MemberProxy<TdOrdering> GetOrderingSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, TdOrdering>(this, builder => ref builder.ordering);
            }

            /// <summary>
            /// For each optional member and the column list, a nested builder takes precedence over
            /// the stored value. If the nested builder yields null, the stored value is used.
            /// </summary>
            protected override TdCreateHashIndex BuildImpl() {
                TdOptions builtOptions = ((IBuilder<TdOptions>)hashIndexOptions.Builder)?.Build() ?? hashIndexOptions.Value;
                TdMultipleColumns builtColumns = ((IBuilder<TdMultipleColumns>)indexColumns.Builder)?.Build() ?? indexColumns.Value;
                TdByMultipleColumns builtByColumns = ((IBuilder<TdByMultipleColumns>)byColumns.Builder)?.Build() ?? byColumns.Value;
                TdOrdering builtOrdering = ((IBuilder<TdOrdering>)ordering.Builder)?.Build() ?? ordering.Value;

                // When editing, every optional member is wrapped with Option.New and passed to
                // Copy. The builder's state therefore replaces the origin's rather than merging
                // with it, while the keywords stay those of Origin.
                if (Origin is not null) {
                    return Origin.Copy(
                        hashIndexName.GetValue(),
                        Option.New<TdOptions>(builtOptions),
                        builtColumns,
                        tableName.GetValue(),
                        Option.New<TdByMultipleColumns>(builtByColumns),
                        Option.New<TdOrdering>(builtOrdering),
                        CopyTrackerToken);
                }
                // The TdEmit factory takes its arguments in a different order from the constructor
                // (table name before options) and also receives the builder's Comments. A null
                // required member surfaces as ArgumentNullException, which is turned into the
                // builder's missing-member exception.
                try {
                    return TdEmit.Instance.CreateHashIndex(
                        hashIndexName.GetValue(),
                        tableName.GetValue(),
                        builtOptions,
                        builtColumns,
                        builtByColumns,
                        builtOrdering,
                        Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
