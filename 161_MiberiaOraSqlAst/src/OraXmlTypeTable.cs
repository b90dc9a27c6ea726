/*
 * Represents an Oracle XMLType table clause as an immutable syntax-tree node: two required keyword
 * tokens (Of, XMLType) followed by eight optional parts, each held in an Option wrapper. Complete
 * nodes come from three places: internal constructors that reject a null Of or XMLType; OraEmit
 * during copy, replace and build; and the serializer, which writes and reads the ten members in
 * one fixed order. GetSlot exposes the same ten members by index 0 to 9 for generic tree walking.
 * The nested Builder holds editable copies of the eight optional parts, each as either a value or
 * a nested builder. Its BuildImpl turns them back into a node, going through the origin node's
 * Copy when there is one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Every member is readonly and is set only in constructors, so edits go through Copy, Replace
    /// or Builder, each of which returns a node made by OraEmit.
    /// </summary>
    public class OraXmlTypeTable :  OraCompound, ISqlTableContentsSource, ISqlCompound
    {
        /// <summary>
        /// Required leading keyword. The validating constructors throw ArgumentNullException when
        /// it is null, and Copy carries it over unchanged.
        /// </summary>
        public readonly SqlKeyword Of;

        /// <summary>
        /// Required second keyword, validated like Of and likewise never changed by Copy. The
        /// Builder has no member for it.
        /// </summary>
        public readonly OraKeyword XMLType;

        /// <summary>
        /// This and the seven Option fields below are optional clauses. An absent clause is stored
        /// as an Option rather than as null, and GetSlot, Copy, Replace and the serializer all
        /// handle the eight in this same order.
        /// </summary>
        public readonly Option<SqlTableElementList> ObjectProperties;

        public readonly Option<OraXmlTypeWithStorage> XmlTypeWithStorage;

        public readonly Option<OraXMLSchemaSpec> XmlSchemaSpec;

        public readonly Option<OraXMLTypeVirtualColumns> VirtualColumns;

        public readonly Option<OraTableOnCommitRows> CommitRows;

        public readonly Option<OraOidClause> OidClause;

        public readonly Option<OraOidIndexClause> OidIndexClause;

        public readonly Option<OraPhysicalAndTableProperties> PhysicalAndTableProperty;

        public const string NodeName = "XmlTypeTable";

        /// <summary>
        /// Serializer.Key returns this value, so changing it changes the key reported for every
        /// node of this type.
        /// </summary>
        private const long uniqueKey = 639276723778943441L;

        #region Constructors

        /// <summary>
        /// Validating entry point for a node without a location. MemberValidation runs inside the
        /// chained call, so a null Of or XMLType throws before any field is set. The trailing 0
        /// selects the non-validating protected overload below.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal OraXmlTypeTable(SqlKeyword of,
            OraKeyword xMLType,
            Option<SqlTableElementList> objectProperties,
            Option<OraXmlTypeWithStorage> xmlTypeWithStorage,
            Option<OraXMLSchemaSpec> xmlSchemaSpec,
            Option<OraXMLTypeVirtualColumns> virtualColumns,
            Option<OraTableOnCommitRows> commitRows,
            Option<OraOidClause> oidClause,
            Option<OraOidIndexClause> oidIndexClause,
            Option<OraPhysicalAndTableProperties> physicalAndTableProperty)
            : this(MemberValidation(of, xMLType) ? of : null, xMLType, objectProperties, xmlTypeWithStorage, xmlSchemaSpec, virtualColumns, commitRows, oidClause, oidIndexClause, physicalAndTableProperty, 0)
        {
        }

        /// <summary>
        /// Checks Of before XMLType, so when both are null the exception names "Of". It returns
        /// true only so it can sit inside the ternary of a constructor initializer; it never
        /// returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword of, OraKeyword xMLType)
        {
            string argName = (of == null) ? "Of" : (xMLType == null) ? "XMLType" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "OraXmlTypeTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating overload that assigns the members as given. The int parameter only makes
        /// this signature differ from the internal constructor with the same member list. The
        /// serializer calls it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTypeTable(SqlKeyword of,
            OraKeyword xMLType,
            Option<SqlTableElementList> objectProperties,
            Option<OraXmlTypeWithStorage> xmlTypeWithStorage,
            Option<OraXMLSchemaSpec> xmlSchemaSpec,
            Option<OraXMLTypeVirtualColumns> virtualColumns,
            Option<OraTableOnCommitRows> commitRows,
            Option<OraOidClause> oidClause,
            Option<OraOidIndexClause> oidIndexClause,
            Option<OraPhysicalAndTableProperties> physicalAndTableProperty,
            int __filler) : base(0)
        {
            this.Of = of;
            this.XMLType = xMLType;
            this.ObjectProperties = objectProperties;
            this.XmlTypeWithStorage = xmlTypeWithStorage;
            this.XmlSchemaSpec = xmlSchemaSpec;
            this.VirtualColumns = virtualColumns;
            this.CommitRows = commitRows;
            this.OidClause = oidClause;
            this.OidIndexClause = oidIndexClause;
            this.PhysicalAndTableProperty = physicalAndTableProperty;
        }

        /// <summary>
        /// Same validation as the first internal constructor, for nodes that carry a source
        /// location. The location is taken by ref and forwarded to the protected overload below.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal OraXmlTypeTable(SqlKeyword of,
            OraKeyword xMLType,
            Option<SqlTableElementList> objectProperties,
            Option<OraXmlTypeWithStorage> xmlTypeWithStorage,
            Option<OraXMLSchemaSpec> xmlSchemaSpec,
            Option<OraXMLTypeVirtualColumns> virtualColumns,
            Option<OraTableOnCommitRows> commitRows,
            Option<OraOidClause> oidClause,
            Option<OraOidIndexClause> oidIndexClause,
            Option<OraPhysicalAndTableProperties> physicalAndTableProperty,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(of, xMLType) ? of : null, xMLType, objectProperties, xmlTypeWithStorage, xmlSchemaSpec, virtualColumns, commitRows, oidClause, oidIndexClause, physicalAndTableProperty)
        {
        }

        /// <summary>
        /// Non-validating overload with a location. It passes false as the base error flag, which
        /// marks this as a normal node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTypeTable(ref LocationInfo locationInfo,
            SqlKeyword of,
            OraKeyword xMLType,
            Option<SqlTableElementList> objectProperties,
            Option<OraXmlTypeWithStorage> xmlTypeWithStorage,
            Option<OraXMLSchemaSpec> xmlSchemaSpec,
            Option<OraXMLTypeVirtualColumns> virtualColumns,
            Option<OraTableOnCommitRows> commitRows,
            Option<OraOidClause> oidClause,
            Option<OraOidIndexClause> oidIndexClause,
            Option<OraPhysicalAndTableProperties> physicalAndTableProperty) : base(ref locationInfo, false)
        {
            this.Of = of;
            this.XMLType = xMLType;
            this.ObjectProperties = objectProperties;
            this.XmlTypeWithStorage = xmlTypeWithStorage;
            this.XmlSchemaSpec = xmlSchemaSpec;
            this.VirtualColumns = virtualColumns;
            this.CommitRows = commitRows;
            this.OidClause = oidClause;
            this.OidIndexClause = oidIndexClause;
            this.PhysicalAndTableProperty = physicalAndTableProperty;
        }

        /// <summary>
        /// Bare node with only a location and an explicit error flag. No members are set, so the
        /// keyword references stay null and the Options keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTypeTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory.CreateErrorNode(Sequence) calls it.
        /// Every member stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlTypeTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location that always passes isError true;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlTypeTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Node built from a single atom through the base constructor; the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlTypeTable(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region AST Management

        /// <summary>
        /// Type tag for this node kind. Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.XmlTypeTable; } }

        /// <summary>
        /// Maps slot indexes to members in declaration order. Indexes 0 and 1 are the keywords, and
        /// 2 to 9 are the optional parts, which fill the slot through their Option's Fill. For
        /// example, index 6 fills the slot from CommitRows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Of);
                case 1: return slot.Fill(XMLType);
                case 2: return ObjectProperties.Fill(ref slot);
                case 3: return XmlTypeWithStorage.Fill(ref slot);
                case 4: return XmlSchemaSpec.Fill(ref slot);
                case 5: return VirtualColumns.Fill(ref slot);
                case 6: return CommitRows.Fill(ref slot);
                case 7: return OidClause.Fill(ref slot);
                case 8: return OidIndexClause.Fill(ref slot);
                case 9: return PhysicalAndTableProperty.Fill(ref slot);
                // Any index outside 0 to 9 lands here, so this switch and SlotCount have to stay
                // in step.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Ten slots, matching cases 0 to 9 of GetSlot. An absent optional part still keeps its
        /// index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        #region Factory

        /// <summary>
        /// Shared factory, created on the first read and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlTypeTable, Builder> Factory
        { get { return (factory == null) ? (factory = new NodeFactory()) : factory; } }
        private static NodeFactory factory = null;

        /// <summary>
        /// Creates error nodes through the error constructors, and wraps an existing node in a
        /// Builder seeded from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlTypeTable, Builder>
        {
            protected override OraXmlTypeTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlTypeTable(ref location);
            }

            protected override OraXmlTypeTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlTypeTable(text);
            }

            /// <summary>
            /// The returned builder starts with only those optional parts that are present in node,
            /// as the Builder constructor copies them.
            /// </summary>
            public override Builder CreateBuilder(OraXmlTypeTable node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Returns a node like this one with chosen optional parts replaced. A null argument keeps
        /// the current part. A non-null argument replaces it with the given Option, even one
        /// holding no value, so a part can be removed this way. Of and XMLType are always taken
        /// from this node. For example, Copy(oidClause: x) keeps the keywords and the other seven
        /// parts, and swaps only OidClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlTypeTable Copy(
            Option<SqlTableElementList>? objectProperties = null,
            Option<OraXmlTypeWithStorage>? xmlTypeWithStorage = null,
            Option<OraXMLSchemaSpec>? xmlSchemaSpec = null,
            Option<OraXMLTypeVirtualColumns>? virtualColumns = null,
            Option<OraTableOnCommitRows>? commitRows = null,
            Option<OraOidClause>? oidClause = null,
            Option<OraOidIndexClause>? oidIndexClause = null,
            Option<OraPhysicalAndTableProperties>? physicalAndTableProperty = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraXmlTypeTable result = OraEmit.Instance.CreateXmlTypeTable(this.Of, this.XMLType, objectProperties.HasValue ? objectProperties.Value : this.ObjectProperties, xmlTypeWithStorage.HasValue ? xmlTypeWithStorage.Value : this.XmlTypeWithStorage, xmlSchemaSpec.HasValue ? xmlSchemaSpec.Value : this.XmlSchemaSpec, virtualColumns.HasValue ? virtualColumns.Value : this.VirtualColumns, commitRows.HasValue ? commitRows.Value : this.CommitRows, oidClause.HasValue ? oidClause.Value : this.OidClause, oidIndexClause.HasValue ? oidIndexClause.Value : this.OidIndexClause, physicalAndTableProperty.HasValue ? physicalAndTableProperty.Value : this.PhysicalAndTableProperty);
            // Records result as a copy of this node. trackerTokenSource defaults to null and is
            // passed through as given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each of the ten members in slot order. This
        /// includes the two keywords, which Copy cannot change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXmlTypeTable(ctx.Apply<SqlKeyword>(this.Of), ctx.Apply<OraKeyword>(this.XMLType), ctx.Apply<SqlTableElementList>(this.ObjectProperties), ctx.Apply<OraXmlTypeWithStorage>(this.XmlTypeWithStorage), ctx.Apply<OraXMLSchemaSpec>(this.XmlSchemaSpec), ctx.Apply<OraXMLTypeVirtualColumns>(this.VirtualColumns), ctx.Apply<OraTableOnCommitRows>(this.CommitRows), ctx.Apply<OraOidClause>(this.OidClause), ctx.Apply<OraOidIndexClause>(this.OidIndexClause), ctx.Apply<OraPhysicalAndTableProperties>(this.PhysicalAndTableProperty));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate through
        /// composition rather than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXmlTypeTable>
        {
            public override long Key { get { return OraXmlTypeTable.uniqueKey; } }

            /// <summary>
            /// Writes the two keywords and then the eight Options in slot order. CreateObject reads
            /// them back in exactly this order, so reordering only one side would load each member
            /// with another member's data.
            /// </summary>
            protected override void WriteChildren(OraXmlTypeTable node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Of);
                ctx.Write<OraKeyword>(node.XMLType);
                node.ObjectProperties.Serialize(ctx);
                node.XmlTypeWithStorage.Serialize(ctx);
                node.XmlSchemaSpec.Serialize(ctx);
                node.VirtualColumns.Serialize(ctx);
                node.CommitRows.Serialize(ctx);
                node.OidClause.Serialize(ctx);
                node.OidIndexClause.Serialize(ctx);
                node.PhysicalAndTableProperty.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in the order WriteChildren wrote them and calls the non-validating
            /// constructor. A null keyword read from the stream is therefore stored without the
            /// ArgumentNullException check. The casts throw InvalidCastException if the stream
            /// holds another type at that position.
            /// </summary>
            protected override OraXmlTypeTable CreateObject(SerializerContext ctx)
            {
                return new OraXmlTypeTable((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), Option<SqlTableElementList>.Read(ctx), Option<OraXmlTypeWithStorage>.Read(ctx), Option<OraXMLSchemaSpec>.Read(ctx), Option<OraXMLTypeVirtualColumns>.Read(ctx), Option<OraTableOnCommitRows>.Read(ctx), Option<OraOidClause>.Read(ctx), Option<OraOidIndexClause>.Read(ctx), Option<OraPhysicalAndTableProperties>.Read(ctx), 0);
            }
        }

        #endregion

        #endregion

        #region Builder

        /// <summary>
        /// Mutable companion for editing the eight optional parts. Each part can hold a plain value
        /// or a nested builder, and BuildImpl prefers the nested builder's output.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlTypeTable>
        {
            /// <summary>
            /// One Member per optional part. The keywords have none, because BuildImpl either takes
            /// them from Origin through Copy or does not pass them at all.
            /// </summary>
            private BaseBuilder.Member<SqlTableElementList> objectProperties;
            private BaseBuilder.Member<OraXmlTypeWithStorage> xmlTypeWithStorage;
            private BaseBuilder.Member<OraXMLSchemaSpec> xmlSchemaSpec;
            private BaseBuilder.Member<OraXMLTypeVirtualColumns> virtualColumns;
            private BaseBuilder.Member<OraTableOnCommitRows> commitRows;
            private BaseBuilder.Member<OraOidClause> oidClause;
            private BaseBuilder.Member<OraOidIndexClause> oidIndexClause;
            private BaseBuilder.Member<OraPhysicalAndTableProperties> physicalAndTableProperty;

            /// <summary>
            /// Seeds a Member only for parts present in origin, so absent parts keep a default
            /// Member. A null origin gives an empty builder, whose BuildImpl goes through
            /// OraEmit.Instance.XmlTypeTable.
            /// </summary>
            public Builder(OraXmlTypeTable origin = null)
                : base(origin) 
            {
                if (origin != null)
                {
                    if (origin.ObjectProperties.HasValue)
                        this.objectProperties.Value = origin.ObjectProperties.Value;
                    if (origin.XmlTypeWithStorage.HasValue)
                        this.xmlTypeWithStorage.Value = origin.XmlTypeWithStorage.Value;
                    if (origin.XmlSchemaSpec.HasValue)
                        this.xmlSchemaSpec.Value = origin.XmlSchemaSpec.Value;
                    if (origin.VirtualColumns.HasValue)
                        this.virtualColumns.Value = origin.VirtualColumns.Value;
                    if (origin.CommitRows.HasValue)
                        this.commitRows.Value = origin.CommitRows.Value;
                    if (origin.OidClause.HasValue)
                        this.oidClause.Value = origin.OidClause.Value;
                    if (origin.OidIndexClause.HasValue)
                        this.oidIndexClause.Value = origin.OidIndexClause.Value;
                    if (origin.PhysicalAndTableProperty.HasValue)
                        this.physicalAndTableProperty.Value = origin.PhysicalAndTableProperty.Value;
                }
            }

            /// <summary>
            /// Same constant as the node's AstType.
            /// </summary>
            public override int TypeId { get { return OraConstants.XmlTypeTable; } }

            /// <summary>
            /// The getter returns the Member's stored value; the setter passes the value to
            /// SetValue together with this builder as owner.
            /// </summary>
            public SqlTableElementList ObjectProperties { get { return objectProperties.Value; } set { objectProperties.SetValue(value, this); } }

            /// <summary>
            /// Returns the nested builder for this part through the base GetBuilder helper. The
            /// helper receives the Member by ref, so it works on this field rather than on a copy.
            /// The factory decides the concrete node and builder types.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetObjectPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableElementList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableElementList, TNode, TBuilder>(factory, ref objectProperties);
            }

            /// <summary>
            /// Overload that supplies SqlTableElementList.Factory.
            /// </summary>
            public SqlTableElementList.Builder GetObjectPropertiesBuilder()
            {
                return this.GetObjectPropertiesBuilder<SqlTableElementList, SqlTableElementList.Builder>(SqlTableElementList.Factory);
            }

            /// <summary>
            /// Attaches an existing builder for this part. BuildImpl then uses its Build output in
            /// place of the stored value, unless that output is null.
            /// </summary>
            public void SetObjectPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableElementList
            {
                objectProperties.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy over this part. The ref-returning lambda lets the proxy reach the
            /// builder's own field, not a copy of the Member.
            /// </summary>
            public MemberProxy<SqlTableElementList> GetObjectPropertiesSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, SqlTableElementList>(this, builder => ref builder.objectProperties);
            }

            /// <summary>
            /// Same value pattern as ObjectProperties: the getter reads the stored value and the
            /// setter passes this builder to SetValue.
            /// </summary>
            public OraXmlTypeWithStorage XmlTypeWithStorage { get { return xmlTypeWithStorage.Value; } set { xmlTypeWithStorage.SetValue(value, this); } }

            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetXmlTypeWithStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXmlTypeWithStorage where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraXmlTypeWithStorage, TNode, TBuilder>(factory, ref xmlTypeWithStorage);
            }

            /// <summary>
            /// Overload that supplies OraXmlTypeWithStorage.Factory.
            /// </summary>
            public OraXmlTypeWithStorage.Builder GetXmlTypeWithStorageBuilder()
            {
                return this.GetXmlTypeWithStorageBuilder<OraXmlTypeWithStorage, OraXmlTypeWithStorage.Builder>(OraXmlTypeWithStorage.Factory);
            }

            /// <summary>
            /// Once set, this builder's non-null Build output takes precedence over the stored
            /// XmlTypeWithStorage in BuildImpl.
            /// </summary>
            public void SetXmlTypeWithStorageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXmlTypeWithStorage
            {
                xmlTypeWithStorage.SetBuilder(builder, this);
            }

            public MemberProxy<OraXmlTypeWithStorage> GetXmlTypeWithStorageSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraXmlTypeWithStorage>(this, builder => ref builder.xmlTypeWithStorage);
            }

            public OraXMLSchemaSpec XmlSchemaSpec { get { return xmlSchemaSpec.Value; } set { xmlSchemaSpec.SetValue(value, this); } }

            /// <summary>
            /// This part offers only the factory-taking overload, so a caller passes the factory
            /// that creates the nested builder.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetXmlSchemaSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXMLSchemaSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraXMLSchemaSpec, TNode, TBuilder>(factory, ref xmlSchemaSpec);
            }

            public void SetXmlSchemaSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXMLSchemaSpec
            {
                xmlSchemaSpec.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the xmlSchemaSpec field, reached by ref through the lambda.
            /// </summary>
            public MemberProxy<OraXMLSchemaSpec> GetXmlSchemaSpecSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraXMLSchemaSpec>(this, builder => ref builder.xmlSchemaSpec);
            }

            public OraXMLTypeVirtualColumns VirtualColumns { get { return virtualColumns.Value; } set { virtualColumns.SetValue(value, this); } }

            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetVirtualColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXMLTypeVirtualColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraXMLTypeVirtualColumns, TNode, TBuilder>(factory, ref virtualColumns);
            }

            /// <summary>
            /// Overload that supplies OraXMLTypeVirtualColumns.Factory.
            /// </summary>
            public OraXMLTypeVirtualColumns.Builder GetVirtualColumnsBuilder()
            {
                return this.GetVirtualColumnsBuilder<OraXMLTypeVirtualColumns, OraXMLTypeVirtualColumns.Builder>(OraXMLTypeVirtualColumns.Factory);
            }

            /// <summary>
            /// Once set, this builder's non-null Build output takes precedence over the stored
            /// VirtualColumns in BuildImpl.
            /// </summary>
            public void SetVirtualColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXMLTypeVirtualColumns
            {
                virtualColumns.SetBuilder(builder, this);
            }

            public MemberProxy<OraXMLTypeVirtualColumns> GetVirtualColumnsSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraXMLTypeVirtualColumns>(this, builder => ref builder.virtualColumns);
            }

            public OraTableOnCommitRows CommitRows { get { return commitRows.Value; } set { commitRows.SetValue(value, this); } }

            /// <summary>
            /// Like XmlSchemaSpec, this part has only the factory-taking overload.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetCommitRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTableOnCommitRows where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraTableOnCommitRows, TNode, TBuilder>(factory, ref commitRows);
            }

            public void SetCommitRowsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOnCommitRows
            {
                commitRows.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the commitRows field, reached by ref through the lambda.
            /// </summary>
            public MemberProxy<OraTableOnCommitRows> GetCommitRowsSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraTableOnCommitRows>(this, builder => ref builder.commitRows);
            }

            public OraOidClause OidClause { get { return oidClause.Value; } set { oidClause.SetValue(value, this); } }

            /// <summary>
            /// This part also has only the factory-taking overload.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetOidClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOidClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraOidClause, TNode, TBuilder>(factory, ref oidClause);
            }

            public void SetOidClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOidClause
            {
                oidClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the oidClause field, reached by ref through the lambda.
            /// </summary>
            public MemberProxy<OraOidClause> GetOidClauseSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraOidClause>(this, builder => ref builder.oidClause);
            }

            public OraOidIndexClause OidIndexClause { get { return oidIndexClause.Value; } set { oidIndexClause.SetValue(value, this); } }

            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetOidIndexClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOidIndexClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraOidIndexClause, TNode, TBuilder>(factory, ref oidIndexClause);
            }

            /// <summary>
            /// Overload that supplies OraOidIndexClause.Factory.
            /// </summary>
            public OraOidIndexClause.Builder GetOidIndexClauseBuilder()
            {
                return this.GetOidIndexClauseBuilder<OraOidIndexClause, OraOidIndexClause.Builder>(OraOidIndexClause.Factory);
            }

            /// <summary>
            /// Once set, this builder's non-null Build output takes precedence over the stored
            /// OidIndexClause in BuildImpl.
            /// </summary>
            public void SetOidIndexClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOidIndexClause
            {
                oidIndexClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraOidIndexClause> GetOidIndexClauseSlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraOidIndexClause>(this, builder => ref builder.oidIndexClause);
            }

            public OraPhysicalAndTableProperties PhysicalAndTableProperty { get { return physicalAndTableProperty.Value; } set { physicalAndTableProperty.SetValue(value, this); } }

            [SuppressMessage("Microsoft.Design", "CA1006")]
            public TBuilder GetPhysicalAndTablePropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPhysicalAndTableProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPhysicalAndTableProperties, TNode, TBuilder>(factory, ref physicalAndTableProperty);
            }

            /// <summary>
            /// Overload that supplies OraPhysicalAndTableProperties.Factory.
            /// </summary>
            public OraPhysicalAndTableProperties.Builder GetPhysicalAndTablePropertyBuilder()
            {
                return this.GetPhysicalAndTablePropertyBuilder<OraPhysicalAndTableProperties, OraPhysicalAndTableProperties.Builder>(OraPhysicalAndTableProperties.Factory);
            }

            public void SetPhysicalAndTablePropertyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPhysicalAndTableProperties
            {
                physicalAndTableProperty.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the physicalAndTableProperty field, reached by ref through the lambda.
            /// </summary>
            public MemberProxy<OraPhysicalAndTableProperties> GetPhysicalAndTablePropertySlot()
            {
                return CreateMemberProxy<OraXmlTypeTable.Builder, OraPhysicalAndTableProperties>(this, builder => ref builder.physicalAndTableProperty);
            }

            /// <summary>
            /// With an Origin, each part is wrapped by Option.New, so Copy receives eight non-null
            /// arguments and replaces all eight parts. Origin's keywords and the base
            /// CopyTrackerToken carry over. Without an Origin, the eight parts and Comments go to
            /// OraEmit.Instance.XmlTypeTable.
            /// </summary>
            protected override OraXmlTypeTable BuildImpl()
            {
                if (Origin != null)
                {
                    // For each part, the nested builder's Build output wins; when there is no
                    // nested builder or it returns null, the stored value is used. For example, if
                    // only SetOidClauseBuilder was called, OidClause comes from that builder and
                    // the other seven parts from their stored values.
                    return Origin.Copy(Option.New<SqlTableElementList>(((IBuilder<SqlTableElementList>)this.objectProperties.Builder)?.Build() ?? this.objectProperties.Value), Option.New<OraXmlTypeWithStorage>(((IBuilder<OraXmlTypeWithStorage>)this.xmlTypeWithStorage.Builder)?.Build() ?? this.xmlTypeWithStorage.Value), Option.New<OraXMLSchemaSpec>(((IBuilder<OraXMLSchemaSpec>)this.xmlSchemaSpec.Builder)?.Build() ?? this.xmlSchemaSpec.Value), Option.New<OraXMLTypeVirtualColumns>(((IBuilder<OraXMLTypeVirtualColumns>)this.virtualColumns.Builder)?.Build() ?? this.virtualColumns.Value), Option.New<OraTableOnCommitRows>(((IBuilder<OraTableOnCommitRows>)this.commitRows.Builder)?.Build() ?? this.commitRows.Value), Option.New<OraOidClause>(((IBuilder<OraOidClause>)this.oidClause.Builder)?.Build() ?? this.oidClause.Value), Option.New<OraOidIndexClause>(((IBuilder<OraOidIndexClause>)this.oidIndexClause.Builder)?.Build() ?? this.oidIndexClause.Value), Option.New<OraPhysicalAndTableProperties>(((IBuilder<OraPhysicalAndTableProperties>)this.physicalAndTableProperty.Builder)?.Build() ?? this.physicalAndTableProperty.Value), base.CopyTrackerToken);
                }
                // The Origin branch sits outside this try, so an ArgumentNullException raised
                // there is not converted.
                try
                {
                    return OraEmit.Instance.XmlTypeTable(((IBuilder<SqlTableElementList>)this.objectProperties.Builder)?.Build() ?? this.objectProperties.Value, ((IBuilder<OraXmlTypeWithStorage>)this.xmlTypeWithStorage.Builder)?.Build() ?? this.xmlTypeWithStorage.Value, ((IBuilder<OraXMLSchemaSpec>)this.xmlSchemaSpec.Builder)?.Build() ?? this.xmlSchemaSpec.Value, ((IBuilder<OraXMLTypeVirtualColumns>)this.virtualColumns.Builder)?.Build() ?? this.virtualColumns.Value, ((IBuilder<OraTableOnCommitRows>)this.commitRows.Builder)?.Build() ?? this.commitRows.Value, ((IBuilder<OraOidClause>)this.oidClause.Builder)?.Build() ?? this.oidClause.Value, ((IBuilder<OraOidIndexClause>)this.oidIndexClause.Builder)?.Build() ?? this.oidIndexClause.Value, ((IBuilder<OraPhysicalAndTableProperties>)this.physicalAndTableProperty.Builder)?.Build() ?? this.physicalAndTableProperty.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // The ArgumentNullException is passed to GetMissingMemberException, and the
                    // exception it returns is thrown instead. Other exception types pass through
                    // unchanged.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
