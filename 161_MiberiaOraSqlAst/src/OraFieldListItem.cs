namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable 436
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using DiffKeyType = System.Int64;
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    ///<data internal="true">
    ///  <summary>Auto-generated node OraFieldListItem</summary>
    ///  <children>
    ///    <child name="FieldName" type="Choice`1" propertyType="Choice`1" convert="Miberia.AnsiSql.AST.SqlName;Miberia.AnsiSql.AST.SqlLiteral" />
    ///    <child name="PosSpec" type="Option`1" propertyType="Option`1" convert="OraFieldListPosSpec" />
    ///    <child name="DataTypeSpec" type="Option`1" propertyType="Option`1" convert="OraDataTypeSpec" />
    ///    <child name="InitSpec" type="Option`1" propertyType="Option`1" convert="OraInitSpec" />
    ///    <child name="LLSClause" type="Option`1" propertyType="Option`1" convert="OraLLSClause" />
    ///    <child name="Comma" type="Option`1" propertyType="Option`1" convert="SqlPunctuator" />
    ///  </children>
    ///</data>
    public class OraFieldListItem : OraCompound
    {
        /// <summary>
        /// The FieldName member of the node.
        /// </summary>
        public readonly Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> FieldName;
        
        /// <summary>
        /// The optional PosSpec member of the node.
        /// </summary>
        public readonly Option<OraFieldListPosSpec> PosSpec;
        
        /// <summary>
        /// The optional DataTypeSpec member of the node.
        /// </summary>
        public readonly Option<OraDataTypeSpec> DataTypeSpec;
        
        /// <summary>
        /// The optional InitSpec member of the node.
        /// </summary>
        public readonly Option<OraInitSpec> InitSpec;
        
        /// <summary>
        /// The optional LLSClause member of the node.
        /// </summary>
        public readonly Option<OraLLSClause> LLSClause;
        
        /// <summary>
        /// The optional Comma member of the node.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        
        /// <summary>
        /// Factory object that allows to initialize, check and create new OraFieldListItem instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraFieldListItem, Builder> Factory {
            // The factory is created lazily on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Returns the integral type value that uniquely identifies the type of the tree node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            [SuppressMessage("Zenletia.Normalizer", "ANPAA0011.DontAccessStaticMemberFromInstanceMethod", Justification="This method is generated")]
            get {
                // This identifier must equal the Builder's TypeId so that builders and nodes of
                // this type are matched.
                return Miberia.Ora.Sql.Ast.OraConstants.FieldListItem;
            }
        }
        
        /// <summary>
        /// Creates a modified copy of this OraFieldListItem by replacing any prop.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldListItem Copy(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName = default(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral>), Option<OraFieldListPosSpec>? posSpec = default(Option<OraFieldListPosSpec>?), Option<OraDataTypeSpec>? dataTypeSpec = default(Option<OraDataTypeSpec>?), Option<OraInitSpec>? initSpec = default(Option<OraInitSpec>?), Option<OraLLSClause>? lLSClause = default(Option<OraLLSClause>?), bool? comma = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current member and a non-null one replaces it, so an empty
            // Option passed explicitly clears the clause while leaving it out keeps it. FieldName
            // has no nullable wrapper, so its default Choice (Kind Default) means "keep". Comma is
            // a bool? rather than an Option: null keeps the existing punctuator, true always adds
            // a fresh comma punctuator, and false drops it.
            var tree = OraEmit.Instance.CreateFieldListItem(fieldName.Kind == default(ChoiceKind) ? FieldName : fieldName, posSpec ?? PosSpec, dataTypeSpec ?? DataTypeSpec, initSpec ?? InitSpec, lLSClause ?? LLSClause, comma == null ? Comma : comma.Value ? new Option<SqlPunctuator>(AnsiSql.AST.Punctuator.Comma) : Option.Empty);
            // Records that the new tree derives from this one, using the caller's token source
            // when one is given.
            TrackCopy(tree, trackerTokenSource);
            return tree;
        }
        
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node with each member passed through the replacer context. The argument
            // order must match the order of the emitter's parameters.
            return OraEmit.Instance.CreateFieldListItem(ctx.Apply(FieldName), ctx.Apply(PosSpec), ctx.Apply(DataTypeSpec), ctx.Apply(InitSpec), ctx.Apply(LLSClause), ctx.Apply(Comma));
        }
        
        /// <summary>
        /// Provides access to the properties of OraFieldListItem.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraFieldListItem>
        {
            /// <summary>
            /// Initializes this builder to modify an existing tree, or to create a new one from scratch.
            /// </summary>
            public Builder(OraFieldListItem origin = null) : base(origin) {
                if (origin != null) {
                    // Only members that are present are copied into the builder, so absent options
                    // stay unset. The comma is kept as a flag rather than as a node, which means
                    // the origin's punctuator is not kept and a comma is created again when the
                    // node is rebuilt through Copy.
                    this.fieldName = origin.FieldName;
                    if (origin.PosSpec.HasValue)
                        this.posSpec.Value = origin.PosSpec.Value;
                    if (origin.DataTypeSpec.HasValue)
                        this.dataTypeSpec.Value = origin.DataTypeSpec.Value;
                    if (origin.InitSpec.HasValue)
                        this.initSpec.Value = origin.InitSpec.Value;
                    if (origin.LLSClause.HasValue)
                        this.lLSClause.Value = origin.LLSClause.Value;
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                }
            }
            
            /// <summary>
            /// Returns the type identifier of the node being built.
            /// </summary>
            public override int TypeId { get { return Miberia.Ora.Sql.Ast.OraConstants.FieldListItem; } }
            
            #region Properties
            
            /// <summary>
            /// Provides direct access to the FieldName member of the node being built.
            /// </summary>
            public ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> FieldNameBuilder {
                get {
                    // The choice builder is created on demand from the current FieldName and then
                    // cached until FieldName is assigned again.
                    return this.fieldNameBuilder ?? (this.fieldNameBuilder = this.CreateChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral>(this.fieldName));
                }
            }
            
            private Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName;
            private ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldNameBuilder;
            
            /// <summary>
            /// Provides access to the FieldName member of the node being built.
            /// </summary>
            public Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> FieldName {
                get {
                    return this.fieldName;
                }
                set {
                    // A null FieldName is rejected only when building from scratch. When editing,
                    // a null value gets past this check, and Copy then treats the resulting
                    // default Choice as "keep the origin's name".
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "FieldName value can't be null.");
                    this.fieldName = value;
                    SetModified();
                    // Drops any open choice builder so that BuildImpl uses the value assigned here
                    // instead of rebuilding the stale builder.
                    this.fieldNameBuilder = null;
                }
            }
            
            private BaseBuilder.Member<OraFieldListPosSpec> posSpec;
            
            /// <summary>
            /// Provides access to the PosSpec member of the node being built.
            /// </summary>
            public OraFieldListPosSpec PosSpec {
                get {
                    return this.posSpec.Value;
                }
                set {
                    this.posSpec.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Provides access to the PosSpec member of the node being built using a builder.
            /// </summary>
            public TBuilder GetPosSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraFieldListPosSpec
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // The slot is passed by reference so that the builder created here is stored in
                // the member itself, and BuildImpl then builds it in place of the plain value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraFieldListPosSpec, TNode, TBuilder>(factory, ref this.posSpec);
            }
            
            /// <summary>
            /// Provides access to the PosSpec member of the node being built using a builder.
            /// </summary>
            public OraFieldListPosSpec.Builder GetPosSpecBuilder() { return GetPosSpecBuilder(OraFieldListPosSpec.Factory); }
            
            /// <summary>
            /// Assigns a builder for the PosSpec member that will eventually produce a value for this node. 
            /// </summary>
            public void SetPosSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFieldListPosSpec {
                this.posSpec.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Provides access to the container of the PosSpec member of the node being built.
            /// </summary>
            public MemberProxy<OraFieldListPosSpec> GetPosSpecSlot() {
                // The proxy reaches the member through a ref-returning lambda, so writes through
                // the proxy change this builder's own slot and not a copy.
                return BaseBuilder.CreateMemberProxy<Builder, OraFieldListPosSpec>(this, builder => ref builder.posSpec);
            }
            
            private BaseBuilder.Member<OraDataTypeSpec> dataTypeSpec;
            
            /// <summary>
            /// Provides access to the DataTypeSpec member of the node being built.
            /// </summary>
            public OraDataTypeSpec DataTypeSpec {
                get {
                    return this.dataTypeSpec.Value;
                }
                set {
                    this.dataTypeSpec.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Provides access to the DataTypeSpec member of the node being built using a builder.
            /// </summary>
            public TBuilder GetDataTypeSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDataTypeSpec
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraDataTypeSpec, TNode, TBuilder>(factory, ref this.dataTypeSpec);
            }
            
            /// <summary>
            /// Assigns a builder for the DataTypeSpec member that will eventually produce a value for this node. 
            /// </summary>
            public void SetDataTypeSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDataTypeSpec {
                this.dataTypeSpec.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Provides access to the container of the DataTypeSpec member of the node being built.
            /// </summary>
            public MemberProxy<OraDataTypeSpec> GetDataTypeSpecSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, OraDataTypeSpec>(this, builder => ref builder.dataTypeSpec);
            }
            
            private BaseBuilder.Member<OraInitSpec> initSpec;
            
            /// <summary>
            /// Provides access to the InitSpec member of the node being built.
            /// </summary>
            public OraInitSpec InitSpec {
                get {
                    return this.initSpec.Value;
                }
                set {
                    this.initSpec.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Provides access to the InitSpec member of the node being built using a builder.
            /// </summary>
            public TBuilder GetInitSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraInitSpec
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraInitSpec, TNode, TBuilder>(factory, ref this.initSpec);
            }
            
            /// <summary>
            /// Assigns a builder for the InitSpec member that will eventually produce a value for this node. 
            /// </summary>
            public void SetInitSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInitSpec {
                this.initSpec.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Provides access to the container of the InitSpec member of the node being built.
            /// </summary>
            public MemberProxy<OraInitSpec> GetInitSpecSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, OraInitSpec>(this, builder => ref builder.initSpec);
            }
            
            private BaseBuilder.Member<OraLLSClause> lLSClause;
            
            /// <summary>
            /// Provides access to the LLSClause member of the node being built.
            /// </summary>
            public OraLLSClause LLSClause {
                get {
                    return this.lLSClause.Value;
                }
                set {
                    this.lLSClause.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Provides access to the LLSClause member of the node being built using a builder.
            /// </summary>
            public TBuilder GetLLSClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraLLSClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraLLSClause, TNode, TBuilder>(factory, ref this.lLSClause);
            }
            
            /// <summary>
            /// Assigns a builder for the LLSClause member that will eventually produce a value for this node. 
            /// </summary>
            public void SetLLSClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLLSClause {
                this.lLSClause.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Provides access to the container of the LLSClause member of the node being built.
            /// </summary>
            public MemberProxy<OraLLSClause> GetLLSClauseSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, OraLLSClause>(this, builder => ref builder.lLSClause);
            }
            
            /// <summary>
            /// null means "keep the origin's comma" when editing, and no comma when building from
            /// scratch.
            /// </summary>
            private bool? comma;
            
            /// <summary>
            /// Provides access to the Comma member of the node being built.
            /// </summary>
            public bool? Comma {
                get {
                    return this.comma;
                }
                set {
                    this.comma = value;
                    // Setting the flag marks the builder as modified even when the new value
                    // equals the old one.
                    SetModified();
                }
            }
            #endregion
            
            #region Build
            
            /// <inheritdoc />
            protected override OraFieldListItem BuildImpl() {
                // An existing node is rebuilt by copying it so that the copy tracking and the
                // location data of the origin are kept.
                if (Origin != null) {
                    var origin = Origin;
                    // When editing an existing node, each member builder that was opened is built
                    // now, and its result is passed to Copy in place of the stored value. Every
                    // Option is passed non-null here, so Copy replaces all members rather than
                    // falling back to the origin's values. The built FieldName is written back to
                    // the field so that later reads of FieldName see it.
                    return origin.Copy(fieldNameBuilder == null ? this.fieldName : this.fieldName = ((BaseBuilder<Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral>>)this.fieldNameBuilder).Build(), Option.New<OraFieldListPosSpec>(this.posSpec.Builder == null ? this.posSpec.Value : this.posSpec.Builder.Build()), Option.New<OraDataTypeSpec>(this.dataTypeSpec.Builder == null ? this.dataTypeSpec.Value : this.dataTypeSpec.Builder.Build()), Option.New<OraInitSpec>(this.initSpec.Builder == null ? this.initSpec.Value : this.initSpec.Builder.Build()), Option.New<OraLLSClause>(this.lLSClause.Builder == null ? this.lLSClause.Value : this.lLSClause.Builder.Build()), Comma, CopyTrackerToken);
                } else {
                    // A new node has no origin to fall back on, so a missing FieldName reaches the
                    // emitter as null. The ArgumentNullException that follows is rethrown as the
                    // builder's missing-member exception. Comments collected on the builder go
                    // only to new nodes, because the Copy path above does not pass them.
                    try { return OraEmit.Instance.FieldListItem(fieldNameBuilder == null ? fieldName : fieldName = ((BaseBuilder<Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral>>)fieldNameBuilder).Build(), posSpec.Builder == null ? posSpec.Value : posSpec.Builder.Build(), dataTypeSpec.Builder == null ? dataTypeSpec.Value : dataTypeSpec.Builder.Build(), initSpec.Builder == null ? initSpec.Value : initSpec.Builder.Build(), lLSClause.Builder == null ? lLSClause.Value : lLSClause.Builder.Build(), Comma, Comments); }
                    catch(ArgumentNullException argumentException) { throw GetMissingMemberException(argumentException); }
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Provides a means to compute a unique key for this node based on its content only.
        /// </summary>
        private const DiffKeyType uniqueKey = 639276723778537640;
        
        /// <summary>
        /// Provides the name that is automatically assigned to this node class to the element field of the parent node.
        /// Note that field names are assigned automatically when creating the parent node only.
        /// </summary>
        public const string NodeName = "FieldListItem";
        /// <summary>
        /// Creates error nodes for parser recovery and builders bound to existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldListItem, Builder> {
            /// <summary>
            /// Creates an error node at the specified location.
            /// </summary>
            protected override OraFieldListItem CreateErrorNode(ref LocationInfo location) { return new OraFieldListItem(ref location); }
            
            /// <summary>
            /// Creates an error node from the specified token text list.
            /// </summary>
            protected override OraFieldListItem CreateErrorNode(Sequence<PlainAtom> text) { return new OraFieldListItem(text); }
            
            /// <summary>
            /// Creates a builder that allows modifying the specified node.
            /// </summary>
            public override Builder CreateBuilder(OraFieldListItem node) { return new Builder(node); }
        }
        
        /// <summary>
        /// Exposes the factory for the node type. 
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Provides a serializer object that can save an instance of this node type to a stream.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraFieldListItem> {
            /// <summary>
            /// Returns a value that uniquely identifies the serialized node type.
            /// </summary>
            public override DiffKeyType Key { get { return uniqueKey; } }
            
            /// <inheritdoc />
            protected override void WriteChildren(OraFieldListItem node, SerializerContext ctx) {
                // Children are written in declaration order, and CreateObject reads them back in
                // the same order. Reordering, adding or removing a line here without matching it
                // there would corrupt the stream. Changing the member layout also calls for a new
                // uniqueKey, because the serializer is identified by that key.
                node.FieldName.Serialize(ctx);
                node.PosSpec.Serialize(ctx);
                node.DataTypeSpec.Serialize(ctx);
                node.InitSpec.Serialize(ctx);
                node.LLSClause.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }
            
            /// <inheritdoc />
            protected override OraFieldListItem CreateObject(SerializerContext ctx) { return new OraFieldListItem(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral>.Read(ctx), Option<OraFieldListPosSpec>.Read(ctx), Option<OraDataTypeSpec>.Read(ctx), Option<OraInitSpec>.Read(ctx), Option<OraLLSClause>.Read(ctx), Option<SqlPunctuator>.Read(ctx), __filler: default(int)); }
        }
        
        /// <summary>
        /// Performs precondition validation on the members of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName) {
            { var __name = fieldName.Value == null ? "FieldName" : null; if (__name != null) throw new ArgumentNullException(__name, "OraFieldListItem must not contain null members."); }
            // Only FieldName is required. Every other member is an Option, so an empty one is
            // valid. The method either throws or returns true.
            return true;
        }
        
        /// <summary>
        /// Internal constructor that only performs assignments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldListItem(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName, Option<OraFieldListPosSpec> posSpec, Option<OraDataTypeSpec> dataTypeSpec, Option<OraInitSpec> initSpec, Option<OraLLSClause> lLSClause, Option<SqlPunctuator> comma) : this(fieldName, posSpec, dataTypeSpec, initSpec, lLSClause, comma, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraFieldListItem(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName, Option<OraFieldListPosSpec> posSpec, Option<OraDataTypeSpec> dataTypeSpec, Option<OraInitSpec> initSpec, Option<OraLLSClause> lLSClause, Option<SqlPunctuator> comma, ref LocationInfo locationInfo) : this(ref locationInfo, fieldName, posSpec, dataTypeSpec, initSpec, lLSClause, comma) { }

        [ExcludeFromCodeCoverage]
        protected OraFieldListItem(Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName, Option<OraFieldListPosSpec> posSpec, Option<OraDataTypeSpec> dataTypeSpec, Option<OraInitSpec> initSpec, Option<OraLLSClause> lLSClause, Option<SqlPunctuator> comma, int __filler) : base(0) {
            // This constructor only assigns the values and runs no validation. The deserializer
            // uses it, and the __filler parameter exists solely to tell this overload apart from
            // the validating one, which has the same member list.
            this.FieldName = fieldName;
            this.PosSpec = posSpec;
            this.DataTypeSpec = dataTypeSpec;
            this.InitSpec = initSpec;
            this.LLSClause = lLSClause;
            this.Comma = comma;
            
        }
        
        /// <summary>
        /// Internal constructor that performs validation and stores the code range.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldListItem(ref LocationInfo locationInfo, Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteral> fieldName, Option<OraFieldListPosSpec> posSpec, Option<OraDataTypeSpec> dataTypeSpec, Option<OraInitSpec> initSpec, Option<OraLLSClause> lLSClause, Option<SqlPunctuator> comma) : base(ref locationInfo, false) {
            // Assigns the members with the location range. The false flag marks the node as not
            // being an error node.
            this.FieldName = fieldName;
            this.PosSpec = posSpec;
            this.DataTypeSpec = dataTypeSpec;
            this.InitSpec = initSpec;
            this.LLSClause = lLSClause;
            this.Comma = comma;
            
        }
        
        /// <summary>
        /// Internal constructor that propagates the error flag to the base class only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldListItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>
        /// Constructs a source recovery placholder node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldListItem(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Constructs a placeholder node with the specified location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldListItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>
        /// Constructs a node that overrides ToString with the given token contents.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldListItem(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                // Slot indexes follow the member declaration order, 0 for FieldName through 5 for
                // Comma, and they must stay in step with SlotCount.
                case 0: return this.FieldName.Fill(ref slot);
                case 1: return this.PosSpec.Fill(ref slot);
                case 2: return this.DataTypeSpec.Fill(ref slot);
                case 3: return this.InitSpec.Fill(ref slot);
                case 4: return this.LLSClause.Fill(ref slot);
                case 5: return this.Comma.Fill(ref slot);
                // Valid indexes are 0 to SlotCount - 1 only; any other index is rejected rather
                // than clamped.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
    }
}
