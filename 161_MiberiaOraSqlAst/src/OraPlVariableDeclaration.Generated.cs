/*
 * Represents a scalar variable declaration as a tree node with four children in a fixed order: a
 * required name list, an optional data type, an optional NOT NULL clause and an optional
 * assignment expression. The base class SqlLocalVariableDeclare stores the names, type and
 * assignment, and this class adds only NotNull. Nodes are made by OraEmit (reached from Copy,
 * Replace and Builder.BuildImpl), by the nested Serializer when reading data back, or as error
 * nodes through NodeFactory. GetSlot, SlotCount, the serializer's write and read order and the
 * Builder's members all follow that same four-child order, so a change to one has to be made in
 * all of them. The internal member constructors pass the name list through MemberValidation, which
 * throws on null.
 */
namespace Miberia.Ora.Sql.Ast {
    
    
    /// <summary>
    /// These attributes tag the class with the grammar element label "SCALAR VARIABLE DECLARATION"
    /// and the category "Statement".
    /// </summary>
    [global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("SCALAR VARIABLE DECLARATION", true, false)]
    [global::Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Statement", true, false)]
    public class OraPlVariableDeclaration : global::Miberia.AnsiSql.AST.SqlLocalVariableDeclare, global::Miberia.Ora.Sql.Ast.IOraAst, global::Miberia.AnsiSql.AST.ISqlCodeUnit, global::Miberia.AnsiSql.AST.ISqlReferencingElement, global::Miberia.AnsiSql.AST.ISqlNamedElement {
        
        /// <summary>
        /// Optional NOT NULL clause and the only member this class adds to its base. It is child
        /// slot 2, between DataType and AssignExpression, and the attribute names DataType as the
        /// member it comes after.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.AfterAttribute("DataType")]
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause> NotNull;
        
        /// <summary>
        /// Name string for this node kind. AstType and Builder.TypeId do not use it; they return
        /// OraConstants.PlVariableDeclaration.
        /// </summary>
        public const string NodeName = "PlVariableDeclaration";
        
        /// <summary>
        /// Set once in the static constructor from OraLanguageServices.InitToken. Every instance
        /// constructor passes it to GC.KeepAlive, so each one reads this field.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Made on the first read of the Factory property and returned on later reads.
        /// </summary>
        private static OraPlVariableDeclaration.NodeFactory factory;
        
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723780500991L;
        
        /// <summary>
        /// Category reported through ISqlCodeUnit. It is the same fixed text for every instance.
        /// </summary>
        public string CodeUnitCategory {
            get {
                return "VARIABLE";
            }
        }
        
        /// <summary>
        /// Always reports VariableDeclare, whatever the node's contents.
        /// </summary>
        public global::Miberia.AnsiSql.AST.ElementKind GetElementKind() {
            return global::Miberia.AnsiSql.AST.ElementKind.VariableDeclare;
        }
        
        /// <summary>
        /// Only the first entry of the name list is reported as this element's name. Any later
        /// names in the list are not returned here.
        /// </summary>
        public global::Miberia.AnsiSql.AST.ISqlName GetName() {
            return this.VariablesNames.Names.First;
        }
        
        /// <summary>
        /// Reading OraLanguageServices.InitToken here makes that class initialize before any node
        /// of this type is built.
        /// </summary>
        static OraPlVariableDeclaration() {
            InitToken = global::Miberia.Ora.Sql.Ast.OraLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Returns true or throws, never false. This lets the internal constructors call it inside
        /// a conditional in their constructor initializer, where a plain statement is not allowed.
        /// The default branch of that conditional is never reached.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlNameList variablesNames) {
            if ((variablesNames == null)) {
                throw new global::System.ArgumentNullException("VariablesNames", "OraPlVariableDeclaration must not contain null members.");
            }
            return true;
        }
        
        // Constructor (for generator)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlVariableDeclaration(global::Miberia.AnsiSql.AST.SqlNameList variablesNames, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause> notNull, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression) : 
                this((MemberValidation(variablesNames) ? variablesNames : default), dataType, notNull, assignExpression, 0) {
        }
        
        // Constructor (for node copy)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlVariableDeclaration(global::Miberia.AnsiSql.AST.SqlNameList variablesNames, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause> notNull, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression
                , int __filler) : 
                base(variablesNames, dataType, assignExpression, 0) {
            // References InitToken, as every constructor of this class does.
            global::System.GC.KeepAlive(InitToken);
            // The base constructor has already stored the names, type and assignment. Only NotNull
            // is set here. The serializer's CreateObject uses this constructor, so
            // MemberValidation does not run on that path.
            this.NotNull = notNull;
        }
        
        // Constructor (for serializer)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlVariableDeclaration(global::Miberia.AnsiSql.AST.SqlNameList variablesNames, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause> notNull, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression, ref global::Zenletia.Common.AST.LocationInfo locationInfo
                ) : 
                this(ref locationInfo, (MemberValidation(variablesNames) ? variablesNames : default), dataType, notNull, assignExpression) {
        }
        
        // Constructor (for serializer)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlVariableDeclaration(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlNameList variablesNames, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause> notNull, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression
                ) : 
                base(ref locationInfo, variablesNames, dataType, assignExpression) {
            // Same sequence as the copy constructor, but the location info is passed by ref to the
            // base constructor along with the three base members.
            global::System.GC.KeepAlive(InitToken);
            // NotNull is the only member this class stores itself. It is set after the base
            // constructor has run.
            this.NotNull = notNull;
        }
        
        // Constructor (for error node)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlVariableDeclaration(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            // Error-node path: the base constructor receives only the location and the error flag.
            // NotNull is never assigned, so it keeps its default value.
            global::System.GC.KeepAlive(InitToken);
        }
        
        // Constructor (for error node)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlVariableDeclaration(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
            // Error node built from a run of plain atoms of text. No member values are set.
            global::System.GC.KeepAlive(InitToken);
        }
        
        // Constructor (for error node)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlVariableDeclaration(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, true) {
        }
        
        // Constructor (for error node)
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlVariableDeclaration(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
            // Error node wrapping a single plain atom. NotNull keeps its default value.
            global::System.GC.KeepAlive(InitToken);
        }
        
        /// <summary>
        /// Numeric node-type id. It must match Builder.TypeId, which returns the same constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return global::Miberia.Ora.Sql.Ast.OraConstants.PlVariableDeclaration;
            }
        }
        
        /// <summary>
        /// Maps child index to member: 0 names, 1 type, 2 NOT NULL, 3 assignment. Slot 0 is filled
        /// from the node itself, while the three options fill the slot through their own Fill
        /// method. Any index outside 0 to 3 throws ArgumentException. The order here must match
        /// SlotCount and the serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.VariablesNames);
                case 1:
                    return this.DataType.Fill(ref slot);
                case 2:
                    return this.NotNull.Fill(ref slot);
                case 3:
                    return this.AssignExpression.Fill(ref slot);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must equal the number of cases in GetSlot. Four children are listed there.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        /// <summary>
        /// Lazily creates the shared NodeFactory. The `??` assigns the field only when it is still
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<OraPlVariableDeclaration, global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration.Builder> Factory {
            get {
                return OraPlVariableDeclaration.factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Each argument left at its default keeps the current member. A null name list and a
        /// nullable without a value both mean "unchanged". For example, node.Copy(notNull: x) keeps
        /// the names, type and assignment and replaces only the NOT NULL option. An empty Option
        /// passed explicitly does have a value, so it replaces the member.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlVariableDeclaration Copy(global::Miberia.AnsiSql.AST.SqlNameList variablesNames = default(global::Miberia.AnsiSql.AST.SqlNameList), global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute>> dataType = default(global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute>> ), global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause>> notNull = default(global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause>> ), global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>> assignExpression = default(global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>> ), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(global::Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
            // Builds the new node through OraEmit.CreatePlVariableDeclaration rather than a
            // constructor, with each member taken from the argument or from this node.
            global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration ret = global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreatePlVariableDeclaration(variablesNames != null ? variablesNames : this.VariablesNames, dataType.HasValue ? dataType.Value : this.DataType, notNull.HasValue ? notNull.Value : this.NotNull, assignExpression.HasValue ? assignExpression.Value : this.AssignExpression);
            // Records the new node as a copy of this one, using the given token source, before
            // returning it.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        
        /// <summary>
        /// Passes every child, including each optional one, through ctx.Apply and builds a new node
        /// from the results. Unlike Copy, it does not call TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) {
            return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreatePlVariableDeclaration(ctx.Apply<global::Miberia.AnsiSql.AST.SqlNameList>(this.VariablesNames), ctx.Apply<global::Miberia.AnsiSql.AST.SqlTypeAttribute>(this.DataType), ctx.Apply<global::Miberia.AnsiSql.AST.SqlNotNullClause>(this.NotNull), ctx.Apply<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(this.AssignExpression));
        }

        /// <summary>
        /// Every node of this type reports the single OraLanguageServices instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services {
            get {
                return global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this node type through the shared Factory
        /// property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<OraPlVariableDeclaration, global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration.Builder> {
            
            /// <summary>
            /// Uses the location-only constructor, which forwards to the error-flag constructor
            /// with true.
            /// </summary>
            protected override OraPlVariableDeclaration CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
                return new OraPlVariableDeclaration(ref location);
            }
            
            /// <summary>
            /// Error node made from raw text atoms.
            /// </summary>
            protected override OraPlVariableDeclaration CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) {
                return new OraPlVariableDeclaration(text);
            }
            
            /// <summary>
            /// Returns a Builder seeded from the given node. A null node gives an empty builder.
            /// </summary>
            public override global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration.Builder CreateBuilder(global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration node) {
                return new OraPlVariableDeclaration.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so a
        /// composition container can find it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPlVariableDeclaration> {
            
            /// <summary>
            /// Returns uniqueKey, which is also this type's serializer key.
            /// </summary>
            public override long Key {
                get {
                    return OraPlVariableDeclaration.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the name list as an object and each option through its own Serialize method,
            /// in slot order. CreateObject reads them back in exactly this order, so the two must
            /// change together.
            /// </summary>
            protected override void WriteChildren(OraPlVariableDeclaration node, global::Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.VariablesNames);
                node.DataType.Serialize(ctx);
                node.NotNull.Serialize(ctx);
                node.AssignExpression.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the four members in the order WriteChildren wrote them. It then calls the
            /// protected constructor with the 0 argument, which picks that overload and skips
            /// MemberValidation.
            /// </summary>
            protected override OraPlVariableDeclaration CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraPlVariableDeclaration(((global::Miberia.AnsiSql.AST.SqlNameList)(ctx.Read())), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlTypeAttribute>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlNotNullClause>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>.Read(ctx)
                        , 0);
            }
        }

        /// <summary>
        /// Mutable builder for this node. Each member can hold either a ready value or a child
        /// builder, and BuildImpl prefers the child builder's output.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration> {
            /// <summary>
            /// Required member. Its setter rejects null, unlike the three optional members below.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlNameList> variablesNames;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlTypeAttribute> dataType;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlNotNullClause> notNull;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression;

            /// <summary>
            /// When an origin node is given, the name list is always copied. The three optional
            /// members are copied only when present, so absent ones stay unset in the builder.
            /// </summary>
            public Builder(global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration origin = default(global::Miberia.Ora.Sql.Ast.OraPlVariableDeclaration)) : 
                    base(origin) {
                if ((origin != null)) {
                    this.variablesNames.Value = origin.VariablesNames;
                    if (origin.DataType.HasValue) {
                        this.dataType.Value = origin.DataType.Value;
                    }
                    if (origin.NotNull.HasValue) {
                        this.notNull.Value = origin.NotNull.Value;
                    }
                    if (origin.AssignExpression.HasValue) {
                        this.assignExpression.Value = origin.AssignExpression.Value;
                    }
                }
            }
            
            /// <summary>
            /// Same id as the node's AstType.
            /// </summary>
            public override int TypeId {
                get {
                    return global::Miberia.Ora.Sql.Ast.OraConstants.PlVariableDeclaration;
                }
            }
            
            /// <summary>
            /// Reads return the stored value only, not the output of any child builder set for this
            /// member.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlNameList VariablesNames {
                get {
                    return this.variablesNames.Value;
                }
                set {
                    // A null name list throws here, so the required member can't be cleared
                    // through the setter.
                    this.variablesNames.SetValue(value ?? throw new global::System.ArgumentNullException("value", "VariablesNames value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a child builder for the name list through GetBuilder, using the given
            /// factory.
            /// </summary>
            public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlNameList
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.variablesNames);
            }
            
            /// <summary>
            /// Shortcut that uses SqlNameList's own factory.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlNameList.Builder GetVariablesNamesBuilder() {
                return this.GetVariablesNamesBuilder(global::Miberia.AnsiSql.AST.SqlNameList.Factory);
            }
            
            /// <summary>
            /// Attaches a child builder, whose result BuildImpl uses in place of the stored value.
            /// </summary>
            public void SetVariablesNamesBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlNameList {
                this.variablesNames.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the builder's field through a ref-returning lambda, so changes
            /// made through it update this builder directly.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlNameList> GetVariablesNamesSlot() {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraPlVariableDeclaration.Builder, global::Miberia.AnsiSql.AST.SqlNameList>(this, (OraPlVariableDeclaration.Builder builder) => ref builder.variablesNames);
            }
            
            /// <summary>
            /// Optional member, so null is accepted and leaves the data type absent.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlTypeAttribute DataType {
                get {
                    return this.dataType.Value;
                }
                set {
                    this.dataType.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Same pattern as the name-list builder accessor, applied to the data type.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.dataType);
            }
            
            /// <summary>
            /// A builder attached here takes precedence over DataType when BuildImpl runs.
            /// </summary>
            public void SetDataTypeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute {
                this.dataType.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Proxy over the dataType field, in the same form as GetVariablesNamesSlot.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlTypeAttribute> GetDataTypeSlot() {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraPlVariableDeclaration.Builder, global::Miberia.AnsiSql.AST.SqlTypeAttribute>(this, (OraPlVariableDeclaration.Builder builder) => ref builder.dataType);
            }
            
            /// <summary>
            /// Optional NOT NULL clause. Null is accepted.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlNotNullClause NotNull {
                get {
                    return this.notNull.Value;
                }
                set {
                    this.notNull.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Child builder for the NOT NULL clause, obtained through GetBuilder.
            /// </summary>
            public TBuilder GetNotNullBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlNotNullClause
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.notNull);
            }
            
            /// <summary>
            /// Attaches a child builder for NotNull.
            /// </summary>
            public void SetNotNullBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlNotNullClause {
                this.notNull.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Proxy over the notNull field.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlNotNullClause> GetNotNullSlot() {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraPlVariableDeclaration.Builder, global::Miberia.AnsiSql.AST.SqlNotNullClause>(this, (OraPlVariableDeclaration.Builder builder) => ref builder.notNull);
            }
            
            /// <summary>
            /// Optional assignment expression. Null is accepted.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression AssignExpression {
                get {
                    return this.assignExpression.Value;
                }
                set {
                    this.assignExpression.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Child builder for the assignment expression.
            /// </summary>
            public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.assignExpression);
            }
            
            /// <summary>
            /// Attaches a child builder for AssignExpression.
            /// </summary>
            public void SetAssignExpressionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression {
                this.assignExpression.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Proxy over the assignExpression field.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> GetAssignExpressionSlot() {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraPlVariableDeclaration.Builder, global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(this, (OraPlVariableDeclaration.Builder builder) => ref builder.assignExpression);
            }
            
            /// <summary>
            /// For each member, a child builder's Build result is used if one is set, otherwise the
            /// stored value. When an origin exists, the node is made through Origin.Copy, with
            /// every optional value wrapped by Option.New and the copy tracker token passed on.
            /// Otherwise OraEmit.PlVariableDeclaration receives the raw values, and an
            /// ArgumentNullException from it is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraPlVariableDeclaration BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(((global::Miberia.AnsiSql.AST.SqlNameList)(this.variablesNames.Builder?.Build() ?? this.variablesNames.Value)), global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlTypeAttribute>(((global::Miberia.AnsiSql.AST.SqlTypeAttribute)(this.dataType.Builder?.Build() ?? this.dataType.Value))), global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlNotNullClause>(((global::Miberia.AnsiSql.AST.SqlNotNullClause)(this.notNull.Builder?.Build() ?? this.notNull.Value))), global::Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(((global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression)(this.assignExpression.Builder?.Build() ?? this.assignExpression.Value))), this.CopyTrackerToken);
                }
                try {
                    return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.PlVariableDeclaration(((global::Miberia.AnsiSql.AST.SqlNameList)(this.variablesNames.Builder?.Build() ?? this.variablesNames.Value)), ((global::Miberia.AnsiSql.AST.SqlTypeAttribute)(this.dataType.Builder?.Build() ?? this.dataType.Value)), ((global::Miberia.AnsiSql.AST.SqlNotNullClause)(this.notNull.Builder?.Build() ?? this.notNull.Value)), ((global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression)(this.assignExpression.Builder?.Build() ?? this.assignExpression.Value)));
                }
                catch (global::System.ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
