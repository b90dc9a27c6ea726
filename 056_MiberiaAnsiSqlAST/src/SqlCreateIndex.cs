/*
 * Models a CREATE INDEX statement as an immutable syntax-tree node. It holds the CREATE, INDEX and
 * ON keywords, optional properties and index name, a required index definition and a sequence of
 * trailing options. The internal constructors check the required members for null before the
 * protected constructors store them, while deserialization and error recovery use protected
 * constructors that skip the check. GetSlot exposes the seven children in the same order the
 * serializer writes and reads them, so these must change together. Copies and edited nodes come
 * from Copy, Replace or the nested Builder, each of which creates its result through
 * SqlEmit.Instance.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides an semantic AST representation for the CreateIndex node kind.
    /// </summary>
    [GrammarElement("CREATE INDEX", true, false)]
    [Category("DDL", true, false)]
    public class SqlCreateIndex : SqlDataDefinitionLanguage, ISqlCreateIndex
    {
        /// <summary>
        /// Create, Index and On are required by the validating constructors, and Copy always reuses
        /// the existing three keywords.
        /// </summary>
        public readonly SqlKeyword Create;
        /// <summary>
        /// Optional; IsUniqueIndex tests the runtime type of its value.
        /// </summary>
        public readonly Option<SqlCreateIndexProperties> Properties;
        public readonly SqlKeyword Index;
        /// <summary>
        /// Optional; GetName reads its Value without checking HasValue first.
        /// </summary>
        public readonly Option<SqlName> IndexName;
        public readonly SqlKeyword On;
        /// <summary>
        /// Required; GetWriteTarget takes the written name from it when it is a named element.
        /// </summary>
        public readonly SqlIndexDefinition IndexDefinition;
        /// <summary>
        /// The internal constructors reject a null sequence.
        /// </summary>
        public readonly Sequence<ISqlCreateIndexOption> IndexOption;
        public const string NodeName = "CreateIndex";

        public string CodeUnitCategory => "INDEX";

        public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.Index;
public ISqlName GetName() { return IndexName.Value; }

public ElementKind GetElementKind() { return ElementKind.CreateIndex; }

/// <summary>
/// Returns true only when Properties is present and its value is a SqlIndexOption, so a node
/// without properties is never reported as unique; subclasses may override.
/// </summary>
public virtual Boolean IsUniqueIndex() {
	return Properties.HasValue && Properties.Value is SqlIndexOption;
}

/// <summary>
/// Always false at this level; subclasses may override.
/// </summary>
public virtual Boolean IsClusteredIndex() {
	return false;
}

/// <summary>
/// No scope table is recorded at this level, so callers must handle a null result.
/// </summary>
public virtual ISqlName GetNameScopeTable() {
	return null;
}


        public CoverageKind? CoverageKind => AST.CoverageKind.DDL_CREATE_INDEX;

        public CoverageTraits CoverageTraits => CoverageTraits.WritesTable;



        /// <summary>
        /// Returns the name of IndexDefinition when it implements ISqlNamedElement and null
        /// otherwise, so a definition of another type yields null instead of throwing.
        /// </summary>
        public ISqlName GetWriteTarget() {
            var namedElement = IndexDefinition as ISqlNamedElement;
            return namedElement?.GetName();
        }











        /// <summary>
        /// MemberValidation runs inside the argument list, so the null check happens before the
        /// chained constructor assigns anything; it either returns true or throws, so create is
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) 
            
            : this(MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, index, indexName, on, indexDefinition, indexOption, 0) {
        
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword index, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) {
            // Names the first null required member in declaration order: with both index and on
            // null, the exception names Index; Properties and IndexName are Options and are not
            // checked.
            string name = 
               create == null ? "Create" :
               index == null ? "Index" :
               on == null ? "On" :
               indexDefinition == null ? "IndexDefinition" :
               indexOption == null ? "IndexOption" :
            null;
            
            if (name != null) throw new ArgumentNullException(name, "SqlCreateIndex must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// Stores the members with no null checks; the unused int only gives this overload a
        /// distinct signature, and the serializer calls it with 0 to rebuild stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, int __filler) : base(0)
 {
            
            Create = create;
            Properties = properties;
            Index = index;
            IndexName = indexName;
            On = on;
            IndexDefinition = indexDefinition;
            IndexOption = indexOption;

    }

        #region Constructors
        
        /// <summary>
        /// Same validation as the other internal constructor, but it also passes the source
        /// location on by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption, ref LocationInfo locationInfo) 
            
            : this(ref locationInfo, MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null, properties, index, indexName, on, indexDefinition, indexOption) {
        
        }
        
        /// <summary>
        /// Passes isError as false to the base, marking a well-formed node, and stores the members
        /// unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndex(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlCreateIndexProperties> properties, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) 
            : base(ref locationInfo, false)
        {
            
            
            Create = create;
            Properties = properties;
            Index = index;
            IndexName = indexName;
            On = on;
            IndexDefinition = indexDefinition;
            IndexOption = indexOption;
            
        }
        
        /// <summary>
        /// Members are left unassigned here, so the keyword, definition and sequence fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndex(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// NodeFactory.CreateErrorNode uses this to make an error node from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateIndex(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Passes isError as true; NodeFactory uses this for error nodes that have only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateIndex(ref LocationInfo locationInfo) :
            base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlCreateIndex(PlainAtom node) : base(node) {
        }
        
        #endregion
        #region Serialization
        /// <summary>
        /// Exported through MEF as a serializer delegate; its Key returns uniqueKey to tag this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
         : Compound.CompoundSerializer<SqlCreateIndex> {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Writes the children in slot order, and the Option and Sequence members serialize
            /// themselves; CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlCreateIndex node, SerializerContext ctx) {
                ctx.Write(node.Create);
                node.Properties.Serialize(ctx);
                ctx.Write(node.Index);
                node.IndexName.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.IndexDefinition);
                node.IndexOption.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the children in write order and uses the non-validating constructor, so stored
            /// data is not re-checked for nulls.
            /// </summary>
            protected override SqlCreateIndex CreateObject(SerializerContext ctx) {
                return
                     new SqlCreateIndex((SqlKeyword)ctx.Read(), Option<SqlCreateIndexProperties>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlIndexDefinition)ctx.Read(), Sequence<ISqlCreateIndexOption>.Read(ctx), 0);
            }
            
        }
        #endregion
        #region Traversing

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateIndex;
        
        /// <summary>
        /// Maps child indexes 0 to 6 to the members in declaration order; Option and Sequence
        /// members fill the slot themselves, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
            case 0:
                return slot.Fill(Create);
            case 1:
                return Properties.Fill(ref slot);
            case 2:
                return slot.Fill(Index);
            case 3:
                return IndexName.Fill(ref slot);
            case 4:
                return slot.Fill(On);
            case 5:
                return slot.Fill(IndexDefinition);
            case 6:
                return IndexOption.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        
        #endregion
        #region Factory
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateIndex, SqlCreateIndex.Builder> Factory { get {
                return factory ?? (factory = new NodeFactory());
            } }
        
        /// <summary>
        /// Supplies error nodes and builders for this node type to the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlCreateIndex, SqlCreateIndex.Builder> {
            
            protected override SqlCreateIndex CreateErrorNode(ref LocationInfo location) {
                return new SqlCreateIndex(ref location);
            }

            protected override SqlCreateIndex CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlCreateIndex(text);
            }
                
            /// <summary>
            /// A null node gives an empty builder; otherwise the builder is seeded from the node so
            /// it can be edited and rebuilt.
            /// </summary>
            public override SqlCreateIndex.Builder CreateBuilder(SqlCreateIndex node) {
                return node == null? new SqlCreateIndex.Builder() : new SqlCreateIndex.Builder(node);
            }
        }
        
        #endregion
        #region Copy
        
        /// <summary>
        /// A null argument keeps the current member, so passing null cannot clear an optional
        /// member; the three keywords are always reused, and TrackCopy registers the new node with
        /// the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateIndex Copy(Option<SqlCreateIndexProperties>? properties = null, Option<SqlName>? indexName = null, SqlIndexDefinition indexDefinition = null, Sequence<ISqlCreateIndexOption> indexOption = null, ICopyTrackerTokenSource trackerTokenSource = null) {

            var newNode = SqlEmit.Instance.CreateCreateIndex(Create, (properties ?? Properties), Index, (indexName ?? IndexName), On, (indexDefinition ?? IndexDefinition), (indexOption ?? IndexOption));
            TrackCopy(newNode, trackerTokenSource);
            
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node with every child, keywords included, passed through the replacer
            // context.
            return SqlEmit.Instance.CreateCreateIndex(ctx.Apply(Create), ctx.Apply(Properties), ctx.Apply(Index), ctx.Apply(IndexName), ctx.Apply(On), ctx.Apply(IndexDefinition), ctx.Apply(IndexOption));
        }
        
        #endregion
        #region Builder
        
        /// <summary>
        /// Members can be set directly or through nested builders, and BuildImpl prefers a nested
        /// builder's result over a plain value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SqlCreateIndex>{
            
            /// <summary>
            /// With an origin, its present optional members, its definition and its option sequence
            /// are copied in; absent options stay unset.
            /// </summary>
            public Builder(SqlCreateIndex origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.Properties.HasValue) properties.Value = origin.Properties.Value;
                    if (origin.IndexName.HasValue) indexName.Value = origin.IndexName.Value;
                    indexDefinition.Value = origin.IndexDefinition;
                    indexOption = origin.IndexOption;
                }
            }
            
            public override int TypeId => SqlConstants.CreateIndex;

            
            /// <summary>
            /// Holds either a plain value or a nested builder; SetValue is given this builder as
            /// the owner.
            /// </summary>
            Member<SqlCreateIndexProperties> properties;
            
            public SqlCreateIndexProperties Properties {
                get { return properties.Value; }
                set { properties.SetValue(value, this); }
            }
            
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlCreateIndexProperties where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref properties);
            }
            
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCreateIndexProperties {
                properties.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Exposes the member field by reference through a proxy, so callers can read or
            /// replace the slot.
            /// </summary>
            public MemberProxy<SqlCreateIndexProperties> GetPropertiesSlot() {
        		return CreateMemberProxy(this, (builder) => ref builder.properties);
            }
            
            Member<SqlName> indexName;
            
            public SqlName IndexName {
                get { return indexName.Value; }
                set { indexName.SetValue(value, this); }
            }
            
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref indexName);
            }
            
            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName {
                indexName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetIndexNameSlot() {
        		return CreateMemberProxy(this, (builder) => ref builder.indexName);
            }
            
            Member<SqlIndexDefinition> indexDefinition;
            
            public SqlIndexDefinition IndexDefinition {
                get { return indexDefinition.Value; }
                // Unlike the optional members, a null definition is rejected right away instead of
                // at build time.
                set { indexDefinition.SetValue(value ?? throw new ArgumentNullException("value", "IndexDefinition value can't be null."), this); }
            }
            
            public TBuilder GetIndexDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlIndexDefinition where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref indexDefinition);
            }
            
            public void SetIndexDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlIndexDefinition {
                indexDefinition.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlIndexDefinition> GetIndexDefinitionSlot() {
        		return CreateMemberProxy(this, (builder) => ref builder.indexDefinition);
            }
            
            /// <summary>
            /// The raw sequence and a lazily created sequence builder coexist; IndexOptionBuilder
            /// builds its builder from the current sequence on first use.
            /// </summary>
            Sequence<ISqlCreateIndexOption> indexOption;
            SequenceBuilder<ISqlCreateIndexOption> indexOptionBuilder;
            
            public SequenceBuilder<ISqlCreateIndexOption> IndexOptionBuilder => indexOptionBuilder ?? (indexOptionBuilder = CreateSequenceBuilder(indexOption));
            
            public Sequence<ISqlCreateIndexOption> IndexOption {
                get { return indexOption; }
                // Replacing the sequence marks the builder modified and drops any sequence
                // builder, so edits made through the old IndexOptionBuilder are discarded and the
                // next access starts from the new value.
                set {
                    indexOption = value;
                    SetModified();
                    indexOptionBuilder = null;
                }
            }

            #region build
            /// <summary>
            /// With an origin, the node is copied so the copy is tracked and the keywords are
            /// reused; without one, a new node is made via SqlEmit.Instance.CreateIndex. In both
            /// cases a nested builder's Build result wins over the stored value, and the sequence
            /// builder wins over the raw sequence.
            /// </summary>
            protected override SqlCreateIndex BuildImpl() {
                if(Origin != null) {
                    return Origin.Copy(Option.New(properties.Builder?.Build() ?? properties.Value), Option.New(indexName.Builder?.Build() ?? indexName.Value), indexDefinition.GetValue(), indexOptionBuilder?.Build() ?? indexOption, CopyTrackerToken);
                }
                else
                try {
                    // No keyword tokens are passed here; the definition goes first and the
                    // builder's Comments are added.
                    return SqlEmit.Instance.CreateIndex(indexDefinition.GetValue(), properties.Builder?.Build() ?? properties.Value, indexName.Builder?.Build() ?? indexName.Value, indexOptionBuilder?.Build() ?? indexOption, Comments);
                } catch (ArgumentNullException ex) {
                    // A null required member comes back as ArgumentNullException from node
                    // creation and is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }
        
        #endregion
        #region Unique Key

        /// <summary>
        /// Returned as Serializer.Key to tag the serialized form of this node type.
        /// </summary>
        const long uniqueKey = 639276723485211893;
        
        #endregion
    }
}
