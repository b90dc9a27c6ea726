/*
 * Represents a DROP SCHEMA statement as an immutable syntax node with five children in fixed
 * order: the DROP and SCHEMA keywords, an optional IF EXISTS clause, a comma-separated list of
 * schema names and an optional drop behavior. The internal constructors check that the keywords
 * and the name sequence are non-null. The protected ones only assign fields, which lets the
 * serializer and the error paths create nodes without that check. Tree walkers read children by
 * slot index, Replace and Copy rebuild the node through RSEmit, and the nested Serializer writes
 * and reads children in the same order as the slots. The nested Builder collects the optional
 * parts and the name list, then either copies an origin node or asks RSEmit for a fresh one.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.RS.Sql.Ast;

namespace Miberia.RS.Sql.Ast {
  
  
  // Node SqlDropSchema (Compound)
  // ColumnProperties: [{PropertyName=Drop | PropertyType=SqlKeyword}, {PropertyName=Schema | PropertyType=SqlKeyword}, {PropertyName=IfExists | PropertyType=SqlIfNotExists}, {PropertyName=SchemaNames | PropertyType=SqlName | Enumerable=Sequence | Separator=SqlComma}, {PropertyName=DropBehavior | PropertyType=SqlDropBehavior}]
  [CategoryAttribute("DDL", true, false)]
  public class RSDropSchema : SqlDataDefinitionLanguage, IRSAst {
    
    /// <summary>
    /// Non-null for nodes made through the validating constructors, and Copy always reuses this
    /// keyword node rather than taking a replacement.
    /// </summary>
    public readonly SqlKeyword Drop;
    public readonly SqlKeyword Schema;
    /// <summary>
    /// Absent when the statement has no IF EXISTS clause; as a value type it cannot be null, so
    /// MemberValidation has nothing to check here.
    /// </summary>
    public readonly Option<SqlIfNotExists> IfExists;
    /// <summary>
    /// Schema names typed with SqlComma as their separator; the validating constructors require it
    /// to be non-null.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> SchemaNames;
    public readonly Option<SqlDropBehavior> DropBehavior;
    public const string NodeName = "DropSchema";
    /// <summary>
    /// Set once by the static constructor from RSLanguageServices.InitToken; each instance
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// C# runs no statements before a ": this(...)" call, so MemberValidation sits in the first
    /// argument to run before the chained constructor; it returns true or throws, so drop always
    /// passes through, and the trailing 0 selects the non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> schemaNames, Option<SqlDropBehavior> dropBehavior) : 
            this(MemberValidation(@drop, schema, schemaNames) ? @drop : null, schema, ifExists, schemaNames, dropBehavior, 0) {
    }
    /// <summary>
    /// Checks Drop, then Schema, then SchemaNames, and throws ArgumentNullException naming the
    /// first null one; for example, a non-null drop with a null schema throws for "Schema". It
    /// returns true only so it can sit inside a constructor argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword drop, SqlKeyword schema, Sequence<SqlName, SqlComma> schemaNames) {
            #region Contracts
            if (@drop == null) {
                throw new ArgumentNullException("Drop", "RSDropSchema must not contain null members."); 
            }
            if (@schema == null) {
                throw new ArgumentNullException("Schema", "RSDropSchema must not contain null members."); 
            }

            if (@schemaNames == null) {
                throw new ArgumentNullException("SchemaNames", "RSDropSchema must not contain null members."); 
            }
            #endregion
            return true;
    }
    /// <summary>
    /// Non-validating constructor; __filler only makes this signature differ from the internal one,
    /// and callers pass 0, as Serializer.CreateObject does, so deserialized nodes skip
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> schemaNames, Option<SqlDropBehavior> dropBehavior, int __filler) : 
            base(0) {
            _ = InitToken;
            this.Drop = drop;
            this.Schema = schema;
            this.IfExists = ifExists;
            this.SchemaNames = schemaNames;
            this.DropBehavior = dropBehavior;
            ;
    }
    /// <summary>
    /// Same validation step as the first constructor, but the chained call also keeps the source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSDropSchema(SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> schemaNames, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@drop, schema, schemaNames) ? @drop : null, schema, ifExists, schemaNames, dropBehavior) {
    }
    /// <summary>
    /// Assigns fields without validation and passes false as the base error flag, giving a normal
    /// node with a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSDropSchema(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword schema, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> schemaNames, Option<SqlDropBehavior> dropBehavior) : 
            base(ref locationInfo, false) {
            _ = InitToken;
            this.Drop = drop;
            this.Schema = schema;
            this.IfExists = ifExists;
            this.SchemaNames = schemaNames;
            this.DropBehavior = dropBehavior;
            ;
    }
    /// <summary>
    /// Location plus a caller-chosen error flag; no children are assigned, so every field keeps its
    /// default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSDropSchema(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
            _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal RSDropSchema(Sequence<PlainAtom> text) : 
            base(text) {
            _ = InitToken;
    }
    /// <summary>
    /// Error node with the error flag set to true; NodeFactory.CreateErrorNode(ref LocationInfo)
    /// uses it, while the text-based overload above serves the other CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSDropSchema(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) {
            _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected RSDropSchema(PlainAtom node) : 
            base(node) {
            _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return RSConstants.DropSchema;
        }
    }
    /// <summary>
    /// Maps the index to a child in grammar order, so index 3, for example, fills the slot from
    /// SchemaNames; optional and sequence children fill the slot through their own Fill. Indexes
    /// outside 0 to 4 throw ArgumentException, and this range must match SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0:
                return slot.Fill(Drop);
            case 1:
                return slot.Fill(Schema);
            case 2:
                return IfExists.Fill(ref slot);
            case 3:
                return SchemaNames.Fill(ref slot);
            case 4:
                return DropBehavior.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 5;
        }
    }
    static RSDropSchema() {
            #region Type Initializations

            InitToken = RSLanguageServices.InitToken;
            #endregion

    }
    
    #region Factory
    
    private static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<RSDropSchema, Builder> Factory {
        get {
            return factory ?? (factory = new RSDropSchema.NodeFactory());
        }
    }
    
    /// <summary>
    /// Supplies error nodes, either located with the error flag set or built from raw text, and
    /// wraps an existing node in a Builder for editing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSDropSchema, Builder> {
        protected override RSDropSchema CreateErrorNode(ref LocationInfo location) {
            return new RSDropSchema(ref location);
        }
        protected override RSDropSchema CreateErrorNode(Sequence<PlainAtom> text) {
            return new RSDropSchema(text);
        }
        public override Builder CreateBuilder(RSDropSchema node) {
            return new Builder(node);
        }
    }
    #endregion
    #region Copier
    
    /// <summary>
    /// A null argument keeps this node's value, while any given Option, even one without a value,
    /// replaces it; because the Option parameters are nullable, "not given" differs from an empty
    /// Option. Drop and Schema always come from this node, and TrackCopy links the new node to this
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDropSchema Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> schemaNames = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = RSEmit.Instance.CreateDropSchema(Drop, Schema, ifExists.HasValue ? ifExists.Value : this.IfExists, schemaNames ?? this.SchemaNames, dropBehavior.HasValue ? dropBehavior.Value : this.DropBehavior);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Replacer
    
    /// <summary>
    /// Applies the replacer context to every child in slot order and builds a fresh node from the
    /// results through RSEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        
        
        return RSEmit.Instance.CreateDropSchema(
                    ctx.Apply<SqlKeyword>(Drop),
                    ctx.Apply<SqlKeyword>(Schema),
                    ctx.Apply<SqlIfNotExists>(IfExists),
                    ctx.Apply<SqlName, SqlComma>(SchemaNames),
                    ctx.Apply<SqlDropBehavior>(DropBehavior));
        
    }
    #endregion
    #region Serialization
    
    private const long uniqueKey = 639307997440630970L;
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. CreateObject reads children back by
    /// position, so it must use the same order that WriteChildren writes: Drop, Schema, IfExists,
    /// SchemaNames, DropBehavior.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<RSDropSchema> {
        public override long Key {
            get {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(RSDropSchema node, SerializerContext ctx) {
            ctx.Write<SqlKeyword>(node.Drop);
            ctx.Write<SqlKeyword>(node.Schema);
            node.IfExists.Serialize(ctx);
            node.SchemaNames.Serialize(ctx);
            node.DropBehavior.Serialize(ctx);
        }
        /// <summary>
        /// Passing 0 reaches the protected non-validating constructor, so null keywords read from
        /// the stream are not rejected here.
        /// </summary>
        protected override RSDropSchema CreateObject(SerializerContext ctx) {
            return new RSDropSchema(
                        (SqlKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        Option<SqlIfNotExists>.Read(ctx),
                        Sequence<SqlName, SqlComma>.Read(ctx),
                        Option<SqlDropBehavior>.Read(ctx),
                        0);
        }
    }
    #endregion
    #region AST_Node_Constructor_Services
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
        get {
            return RSLanguageServices.Instance;
        }
    }
    #endregion
    
    #region Builder
    
    /// <summary>
    /// Class to construct <see cref="RSDropSchema"/> instances.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Auto-generated builders will cause high coupling by design")]
    public class Builder : CompoundBuilder<RSDropSchema> 
    {
    
        /// <summary>
        /// Copies only the optional children and the name list, and an absent Option leaves its
        /// member unset; Drop and Schema stay on the origin and come back through Origin.Copy in
        /// BuildImpl.
        /// </summary>
        public Builder(RSDropSchema origin = null) : base (origin) {
            if (origin != null) {
                if (origin.IfExists.HasValue) {
                    this.ifExists.Value = origin.IfExists.Value;
                }
                this.schemaNames = origin.SchemaNames;
                if (origin.DropBehavior.HasValue) {
                    this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }
        }
        public override int TypeId {
            get {
                return RSConstants.DropSchema;
            }
        }
        #region Members

        /// <summary>
        /// Member for <see cref="IfExists"/> property.
        /// </summary>
        private Member<SqlIfNotExists> ifExists;

        /// <summary>
        /// Gets or sets the value for property <see cref="IfExists"/>
        /// </summary>
        public SqlIfNotExists IfExists {
            get {
                return this.ifExists.Value;
            }
            set {
                this.ifExists.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the <see href="Builder"/> for <see cref="IfExists"/> property.
        /// </summary>>
        /// <typeparam name="TNode">Node type of the child.</typeparam>
        /// <typeparam name="TBuilder">Builder type of the child.</typeparam>
        /// <param name="factory">The factory to create a new <see href="Builder"/>.</param>
        /// <returns> An instance of <see href="Builder"/>
        /// associated to <see cref="IfExists"/> property.</returns>
        public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
        }

        /// <summary>
        /// Sets the builder for <see cref="IfExists"/> property.
        /// </summary>>
        /// <typeparam name="TNode">Node type of the child.</typeparam>
        /// <param name="builder">The builder instance to set.</param>
        public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
            this.ifExists.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the <see cref="MemberProxy{TValue}"/> associated to property <see cref="IfExists"/>.
        /// </summary>
        public MemberProxy<SqlIfNotExists> GetIfExistsSlot() {
            // The ref-returning accessor lets the proxy read and write the ifExists field inside
            // this builder in place.
            return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
        }

        /// <summary>
        /// Member for <see cref="SchemaNames"/> property.
        /// </summary>
        private Sequence<SqlName, SqlComma> schemaNames;

        /// <summary>
        /// Created from schemaNames on the first read of SchemaNamesBuilder; while it exists,
        /// BuildImpl uses its result instead of the schemaNames field.
        /// </summary>
        private SequenceBuilder<SqlName, SqlComma> schemaNamesBuilder;

        /// <summary>
        /// Gets or sets the <see href="Sequence"/> for property <see cref="SchemaNames"/>
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> SchemaNamesBuilder {
            get {
                return this.schemaNamesBuilder ?? (this.schemaNamesBuilder = CreateSequenceBuilder(this.schemaNames));
            }
        }

        /// <summary>
        /// Gets or sets the <see href="Sequence"/> for property <see cref="SchemaNames"/>
        /// </summary>
        public Sequence<SqlName, SqlComma> SchemaNames {
            get {
                return this.schemaNames;
            }
            // Assigning discards the builder along with any edits made through it; for example,
            // reading SchemaNamesBuilder, adding a name and then assigning SchemaNames = s builds
            // with s alone.
            set {
                this.schemaNames = value;
                this.SetModified();
                this.schemaNamesBuilder = null;
            }
        }
        /// <summary>
        /// Member for <see cref="DropBehavior"/> property.
        /// </summary>
        private Member<SqlDropBehavior> dropBehavior;

        /// <summary>
        /// Gets or sets the value for property <see cref="DropBehavior"/>
        /// </summary>
        public SqlDropBehavior DropBehavior {
            get {
                return this.dropBehavior.Value;
            }
            set {
                this.dropBehavior.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets the <see href="Builder"/> for <see cref="DropBehavior"/> property.
        /// </summary>>
        /// <typeparam name="TNode">Node type of the child.</typeparam>
        /// <typeparam name="TBuilder">Builder type of the child.</typeparam>
        /// <param name="factory">The factory to create a new <see href="Builder"/>.</param>
        /// <returns> An instance of <see href="Builder"/>
        /// associated to <see cref="DropBehavior"/> property.</returns>
        public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDropBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref this.dropBehavior);
        }

        /// <summary>
        /// Sets the builder for <see cref="DropBehavior"/> property.
        /// </summary>>
        /// <typeparam name="TNode">Node type of the child.</typeparam>
        /// <param name="builder">The builder instance to set.</param>
        public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDropBehavior {
            this.dropBehavior.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the <see cref="MemberProxy{TValue}"/> associated to property <see cref="DropBehavior"/>.
        /// </summary>
        public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot() {
            return CreateMemberProxy<Builder, SqlDropBehavior>(this, builder => ref builder.dropBehavior);
        }
        #endregion
        #region Builder Callbacks
        #endregion

        /// <summary>
        /// Each child prefers its nested builder's output over the stored value. With an origin,
        /// the result is a copy that keeps the origin's keywords, tracked with CopyTrackerToken.
        /// Otherwise RSEmit.DropSchema builds from the parts and Comments, and an
        /// ArgumentNullException is rethrown as the exception that GetMissingMemberException
        /// returns.
        /// </summary>
        protected override RSDropSchema BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.schemaNamesBuilder?.Build() ?? this.schemaNames, this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, CopyTrackerToken);
            }
            
            try {
                return RSEmit.Instance.DropSchema(this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.schemaNamesBuilder?.Build() ?? this.schemaNames, this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, Comments);
                
            } catch (ArgumentNullException exception) {
                throw GetMissingMemberException(exception);
            }
        }
    }
    #endregion

  }
}
