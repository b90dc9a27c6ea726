/*
 * An immutable syntax-tree node for a schema-creation statement made of six children: a Create
 * keyword, a storage-format keyword, a Schema keyword, a name, an Aas keyword and a literal value.
 * The public constructors check that no child is null and then chain to protected constructors
 * that store the fields. The same child order is used by slot access (indexes 0 to 5), by the
 * serializer and by Replace. New nodes for Copy, Replace and the Builder are made through TdEmit.
 * The Builder lets the storage format, name and value be edited, and builds either by copying an
 * origin node or by emitting a new one.
 */
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast {

    [Category("DDL", true, false)]
    public class TdCreateDatasetSchema : SqlDataDefinitionLanguage, ISqlReferencingElement, IT12DataAst {
        public string CodeUnitCategory => "OTHER";
        /// <summary>
        /// The referencing-element name is the SchemaName child, so it is null on error or text
        /// nodes built without members.
        /// </summary>
        public ISqlName GetName() => SchemaName;
        public ElementKind GetElementKind() => ElementKind.CreateDatasetSchema;

        public readonly SqlKeyword Create;
        public readonly TdDatasetStorageFormatKeyword StorageFormat;
        public readonly SqlKeyword Schema;
        public readonly SqlName SchemaName;
        public readonly SqlKeyword Aas;
        public readonly SqlLiteral SchemaValue;
        public const string NodeName = "CreateDatasetSchema";
        /// <summary>
        /// Each instance constructor reads this field, which ensures the static constructor, and so
        /// the read of TdLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken;

        static TdCreateDatasetSchema() {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes create
        /// on. The trailing 0 selects the protected overload that calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatasetSchema(
                SqlKeyword create,
                TdDatasetStorageFormatKeyword storageFormat,
                SqlKeyword schema,
                SqlName schemaName,
                SqlKeyword aas,
                SqlLiteral schemaValue)
            : this(
                MemberValidation(create, storageFormat, schema, schemaName, aas, schemaValue) ? create : null,
                storageFormat,
                schema,
                schemaName,
                aas,
                schemaValue,
                0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                SqlKeyword create,
                TdDatasetStorageFormatKeyword storageFormat,
                SqlKeyword schema,
                SqlName schemaName,
                SqlKeyword aas,
                SqlLiteral schemaValue) {
            // Checks run in declaration order, so only the first null member is reported; with
            // both schema and aas null, the exception names "Schema".
            var emptyMember =
                create == null ? "Create" :
                storageFormat == null ? "StorageFormat" :
                schema == null ? "Schema" :
                schemaName == null ? "SchemaName" :
                aas == null ? "Aas" :
                schemaValue == null ? "SchemaValue" : null;
            if (emptyMember != null) {
                throw new System.ArgumentNullException(emptyMember, "TdCreateDatasetSchema must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload its own signature. It does no null
        /// checks, and Serializer.CreateObject uses it, so deserialized children are stored as
        /// read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatasetSchema(
                SqlKeyword create,
                TdDatasetStorageFormatKeyword storageFormat,
                SqlKeyword schema,
                SqlName schemaName,
                SqlKeyword aas,
                SqlLiteral schemaValue,
                int __filler)
            : base(0) {
            _ = InitToken;
            Create = create;
            StorageFormat = storageFormat;
            Schema = schema;
            SchemaName = schemaName;
            Aas = aas;
            SchemaValue = schemaValue;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the node also carries the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatasetSchema(
                SqlKeyword create,
                TdDatasetStorageFormatKeyword storageFormat,
                SqlKeyword schema,
                SqlName schemaName,
                SqlKeyword aas,
                SqlLiteral schemaValue,
                ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(create, storageFormat, schema, schemaName, aas, schemaValue) ? create : null,
                storageFormat,
                schema,
                schemaName,
                aas,
                schemaValue) {
        }

        /// <summary>
        /// The second base argument is the error flag. It is false here, while the location-only
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatasetSchema(
                ref LocationInfo locationInfo,
                SqlKeyword create,
                TdDatasetStorageFormatKeyword storageFormat,
                SqlKeyword schema,
                SqlName schemaName,
                SqlKeyword aas,
                SqlLiteral schemaValue)
            : base(ref locationInfo, false) {
            _ = InitToken;
            Create = create;
            StorageFormat = storageFormat;
            Schema = schema;
            SchemaName = schemaName;
            Aas = aas;
            SchemaValue = schemaValue;
        }

        /// <summary>
        /// All six child fields stay null, so GetSlot and Serializer.WriteChildren see null
        /// children for such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatasetSchema(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw atom text; no child fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateDatasetSchema(Sequence<PlainAtom> text)
            : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for error nodes known only by location, always flagged as errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateDatasetSchema(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCreateDatasetSchema(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateDatasetSchema;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill(Create);
            case 1:
                return slot.Fill(StorageFormat);
            case 2:
                return slot.Fill(Schema);
            case 3:
                return slot.Fill(SchemaName);
            case 4:
                return slot.Fill(Aas);
            case 5:
                return slot.Fill(SchemaValue);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        [ExcludeFromCodeCoverage]
        public static Factory<TdCreateDatasetSchema, Builder> Factory =>
            factory ??= new NodeFactory();
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateDatasetSchema, Builder> {
            protected override TdCreateDatasetSchema CreateErrorNode(ref LocationInfo location) => new TdCreateDatasetSchema(ref location);
            protected override TdCreateDatasetSchema CreateErrorNode(Sequence<PlainAtom> text) => new TdCreateDatasetSchema(text);
            public override Builder CreateBuilder(TdCreateDatasetSchema node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCreateDatasetSchema> {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject, which casts each
            /// value to the type expected at its position.
            /// </summary>
            protected override void WriteChildren(
                    TdCreateDatasetSchema node,
                    SerializerContext ctx) {
                ctx.Write(node.Create);
                ctx.Write(node.StorageFormat);
                ctx.Write(node.Schema);
                ctx.Write(node.SchemaName);
                ctx.Write(node.Aas);
                ctx.Write(node.SchemaValue);
            }

            protected override TdCreateDatasetSchema CreateObject(SerializerContext ctx) {
                return new TdCreateDatasetSchema(
                    (SqlKeyword)ctx.Read(),
                    (TdDatasetStorageFormatKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723623986823L;

        [ExcludeFromCodeCoverage]
        public TdCreateDatasetSchema Copy(
                DatasetStorageFormatKeyword? storageFormat = null,
                SqlName schemaName = null,
                SqlLiteral schemaValue = null,
                ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdEmit.Instance.CreateCreateDatasetSchema(
                Create,
                !storageFormat.HasValue ? StorageFormat : TdEmit.Instance.DatasetStorageFormatKeyword(storageFormat.Value),
                Schema,
                schemaName ?? SchemaName,
                Aas,
                schemaValue == null ? SchemaValue : schemaValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCreateDatasetSchema(
            ctx.Apply(Create),
            ctx.Apply(StorageFormat),
            ctx.Apply(Schema),
            ctx.Apply(SchemaName),
            ctx.Apply(Aas),
            ctx.Apply(SchemaValue));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateDatasetSchema> {
            /// <summary>
            /// With an origin, the storage-format keyword's Kind is cast back to the enum, and the
            /// name and value are taken over. Without one, the fields keep their defaults until
            /// set.
            /// </summary>
            public Builder(TdCreateDatasetSchema origin = null)
                : base(origin) {
                if (origin != null) {
                    storageFormat = (DatasetStorageFormatKeyword)origin.StorageFormat.Kind;
                    schemaName.Value = origin.SchemaName;
                    schemaValue = origin.SchemaValue;
                }
            }

            public override int TypeId => TdConstants.CreateDatasetSchema;
            DatasetStorageFormatKeyword storageFormat;
            public DatasetStorageFormatKeyword StorageFormat {
                get { return storageFormat; }
                // SetModified flags the builder as changed; the value is stored without any check.
                set { var origin = Origin; storageFormat = value; SetModified(); }
            }
            BaseBuilder.Member<SqlName> schemaName;
            public SqlName SchemaName {
                get { return schemaName.Value; }
                // Null is always rejected here, with or without an origin.
                set { schemaName.SetValue(value ?? throw new System.ArgumentNullException("value", "SchemaName value can't be null."), this); }
            }
            /// <summary>
            /// The nested builder shares the schemaName member, so its result is what
            /// schemaName.GetValue() returns at build time.
            /// </summary>
            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref schemaName);
            }
            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                schemaName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetSchemaNameSlot() => BaseBuilder.CreateMemberProxy(this, _ => ref _.schemaName);
            SqlLiteral schemaValue;
            public SqlLiteral SchemaValue {
                get { return schemaValue; }
                // Null is accepted only when an origin exists; Copy then receives null and keeps
                // the origin's value.
                set { if (Origin == null && value == null) { throw new System.ArgumentNullException("value", "SchemaValue value can't be null."); } schemaValue = value; SetModified(); }
            }

            /// <summary>
            /// The enum field converts to a nullable with a value, so Copy always emits a new
            /// storage-format keyword, even when the format is unchanged.
            /// </summary>
            protected override TdCreateDatasetSchema BuildImpl() {
                if (this.Origin != null) {
                    return Origin.Copy(
                        storageFormat,
                        schemaName.GetValue(),
                        schemaValue,
                        CopyTrackerToken);
                }

                // Only the three editable values and the builder's comments are passed. If the
                // storage format was never set, its default enum value is used.
                try {
                    return TdEmit.Instance.CreateDatasetSchema(
                        storageFormat,
                        schemaName.GetValue(),
                        schemaValue,
                        this.Comments);
                } catch (System.ArgumentNullException e) {
                    // A null member reported by TdEmit is converted into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
