using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Node for the constraint-removal element of a drop table statement. It has three children in slot
/// order: the Constraint keyword, the comma-separated constraint names and an optional drop
/// behavior.
/// </summary>
public class SqlDropTableConstraintDefinition : SqlDropTableElement
{
    public const string NodeName = "DropTableConstraintDefinition";
    /// <summary>Class cache</summary>
    static SqlDropTableConstraintDefinition.NodeFactory factory;
    /// <summary>Properties related to the syntactic definition of the node</summary>
    public readonly SqlKeyword Constraint;
    /// <summary>
    /// Required member: the validating constructors reject null here, but an empty sequence passes.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> ConstraintName;
    /// <summary>
    /// Optional member; an absent value still takes slot 2, and the Option writes and reads its own
    /// presence when serialized.
    /// </summary>
    public readonly Option<SqlDropBehavior> DropBehavior;

    [ExcludeFromCodeCoverage]
    internal SqlDropTableConstraintDefinition(SqlKeyword constraint, Sequence<SqlName,SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior) : this(
           (MemberValidation(constraint, constraintName)?constraint:null),
                       constraintName,
                       dropBehavior
                       , 0){
    }
    /// <summary>
    /// Checks the required members in declaration order, so the first null one is named: if both
    /// are null, the exception names Constraint. Always returns true, so callers can use it inside
    /// a constructor-chaining expression, before the chained constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword constraint, Sequence<SqlName,SqlComma> constraintName)
        {
            // Stays null while every checked member is present; only a non-null value leads to the
            // throw.
            string param=null;
        
        if (param==null && (Object)constraint==null) param="Constraint";
        if (param==null && (Object)constraintName==null) param="ConstraintName";
        if (param!=null) 
            throw new ArgumentNullException(param, "SqlDropTableConstraintDefinition must not contain null members.");
        return true;
    }
    /// <summary>
    /// The unused int only tells this overload apart from the validating one. It skips validation,
    /// which lets the serializer rebuild a node from stored children without checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableConstraintDefinition(SqlKeyword constraint, Sequence<SqlName,SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior, int __filler)
        :base(0){
        this.Constraint = constraint;
        this.ConstraintName = constraintName;
        this.DropBehavior = dropBehavior;
        
    }

    /// <summary>A constructs node using a pre existent location information object.</summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropTableConstraintDefinition(SqlKeyword constraint, Sequence<SqlName,SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior , ref LocationInfo locationInfo) : this(
        ref locationInfo,
            MemberValidation(constraint, constraintName)?constraint:null,
                       constraintName,
                       dropBehavior){

    }

    /// <summary>
    /// Stores members that the internal location-taking constructor has already validated, and
    /// marks the node as not being an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableConstraintDefinition(ref LocationInfo locationInfo ,SqlKeyword constraint, Sequence<SqlName,SqlComma> constraintName, Option<SqlDropBehavior> dropBehavior) : base(
                       ref locationInfo, false){
        this.Constraint = constraint;
        this.ConstraintName = constraintName;
        this.DropBehavior = dropBehavior;
        
    }
    
    [ExcludeFromCodeCoverage]
    protected SqlDropTableConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { 
    }
    /// <summary>Creates an error node containing a character string .</summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropTableConstraintDefinition(Sequence<PlainAtom> text) : base(text){
    }

    /// <summary>Creates an error node using a pre existent LocationInfo instance.</summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropTableConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true){
        
    }

    /// <summary>A constructs node using a character.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableConstraintDefinition(PlainAtom node ):base(node){
    }
    /// <summary>Internal use</summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType{get{return SqlConstants.DropTableConstraintDefinition;}}

    /// <summary>Looks for a node child in the subtree rooted in the current node.</summary>
    /// <remark>It wraps the child insertion part of the <see>Acceptor</see></remark>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {        
        // Slot indexes must match SlotCount (3) and the order of the public fields; traversal asks
        // for indexes 0 to 2.
        switch(index){
        case 0: return slot.Fill(this.Constraint);
        case 1: return this.ConstraintName.Fill(ref slot);
        case 2: return this.DropBehavior.Fill(ref slot);
        default: 
            throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>The amount of children related to the current node.</summary>
    /// <remark>It is used by the <see>GetSlot</see> method to expect a given amount of children.</remark>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount{get{return 3;}}
    /// <summary>
    /// Error nodes made here carry only location or text, so every member field is left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropTableConstraintDefinition,Builder> {
        
        /// <summary>Builds a ´¡Error¡´ node using a given location information object. </summary>
        ///<remarks>It is impossible to use thecons'tructor that receives the location information<br/>and then correct the pointer to the children</remarks>
        protected override SqlDropTableConstraintDefinition CreateErrorNode(ref LocationInfo location){
            return new SqlDropTableConstraintDefinition(ref location);
        }
        
        protected override SqlDropTableConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text){
            return new SqlDropTableConstraintDefinition(text);
        }
        public override Builder CreateBuilder (SqlDropTableConstraintDefinition node) {return new Builder(node);}
    }
    /// <summary>Public factory for the current class of nodes.</summary>
    [ExcludeFromCodeCoverage]

    public static Factory<SqlDropTableConstraintDefinition, Builder> Factory
    { get
        { return SqlDropTableConstraintDefinition.factory ?? (SqlDropTableConstraintDefinition.factory = new NodeFactory()); }
    }

    /// <summary>A shallow copy constructor.</summary>
    
    [ExcludeFromCodeCoverage]
    public SqlDropTableConstraintDefinition Copy (  Sequence<SqlName,SqlComma> constraintName = null, Option<SqlDropBehavior>? dropBehavior = default(Option<SqlDropBehavior>?), ICopyTrackerTokenSource trackerTokenSource = null){
        // The Constraint keyword is always copied from this node. A null constraintName and an
        // absent dropBehavior keep the current values. Because dropBehavior is a nullable Option,
        // passing an empty Option clears the behavior, while passing null keeps it.
        SqlDropTableConstraintDefinition node = SqlEmit.Instance.CreateDropTableConstraintDefinition(this.Constraint, constraintName?? this.ConstraintName, dropBehavior.HasValue?dropBehavior.Value:this.DropBehavior);
        // Registers the new node as a copy of this one, so trackers can follow it through
        // rewrites.
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx){
        // Every child goes through the replacer context, so a replacement anywhere in the subtree
        // produces a new node from the emitter.
        return SqlEmit.Instance.CreateDropTableConstraintDefinition(ctx.Apply<SqlKeyword>(this.Constraint), ctx.Apply<SqlName,SqlComma>(this.ConstraintName), ctx.Apply<SqlDropBehavior>(this.DropBehavior));
    }

    /// <summary>
    /// Exported through MEF so the serializer registry finds it by discovery rather than by
    /// explicit registration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropTableConstraintDefinition> {
        /// <summary>
        /// Identifies this node type in the serialized data. Changing it makes data written earlier
        /// unreadable as this type.
        /// </summary>
        const long uniqueKey = 639276723485107706;
        public override long Key
        {
            get { return uniqueKey; }
        }
        /// <summary>
        /// Write order must match the read order in CreateObject: keyword, then names, then
        /// behavior.
        /// </summary>
        protected override void WriteChildren (SqlDropTableConstraintDefinition node, SerializerContext ctx)
        {
            ctx.Write(node.Constraint);
            node.ConstraintName.Serialize(ctx);
            node.DropBehavior.Serialize(ctx);
        }

        protected override SqlDropTableConstraintDefinition CreateObject (SerializerContext ctx)
        {
            // Uses the non-validating constructor (the trailing 0), so null children that were
            // stored are not rejected.
            return new SqlDropTableConstraintDefinition((SqlKeyword)ctx.Read(),Sequence<SqlName,SqlComma>.Read(ctx), Option<SqlDropBehavior>.Read(ctx), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropTableConstraintDefinition>
    {
        /// <summary>
        /// The plain value and the lazily created sequence builder are kept together. Once the
        /// builder exists, BuildImpl prefers its result.
        /// </summary>
        Sequence<SqlName,SqlComma> constraintName;
        /// <summary>Child node lazily created by <see cref="ConstraintNameBuilder"/> .</summary>
        SequenceBuilder<SqlName,SqlComma> constraintNameBuilder;

        BaseBuilder.Member<SqlDropBehavior> dropBehavior;

        /// <summary>Default constructor</summary>
        /// <param name="origin">The node to use for initialization.</param>
        public Builder(SqlDropTableConstraintDefinition origin = null) : base(origin) {
            if(origin != null) {
                this.constraintName = origin.ConstraintName;
                if(origin.DropBehavior.HasValue) {
                    // An absent behavior on the origin leaves the member unset, so it does not
                    // become a null value.
                    this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }
        }
        /// <summary>Retrieves the built type type identifier.</summary>
        public override int TypeId { get { return SqlConstants.DropTableConstraintDefinition; } }
        /// <summary>Property to access the builder of the below child node.</summary>
        public SequenceBuilder<SqlName,SqlComma> ConstraintNameBuilder {
            // The builder is seeded from the current constraintName only when it is first
            // requested; edits made later to constraintName do not reach an existing builder.
            get { return this.constraintNameBuilder?? (this.constraintNameBuilder = this.CreateSequenceBuilder<SqlName,SqlComma>(this.constraintName)); }
        }

        public Sequence<SqlName,SqlComma> ConstraintName                {
            get { return this.constraintName;}
            // The builder is dropped so that the new value is not overridden by a stale builder at
            // build time.
            set {this.constraintName =value; this.SetModified(); this.constraintNameBuilder =null;}
        }
        public SqlDropBehavior DropBehavior {
            get { return this.dropBehavior.Value; }
            set { this.dropBehavior.SetValue(value, this); }
        }
        /// <summary>
        /// Retrieves the property builder. If the builder was not created yet, 
        /// then it is lazily created using the current property's values.
        /// </summary>
        /// <typeparam name="TNode">The node subclass to use as return type.</typeparam>
        /// <typeparam name="TBuilder">The builder subclass to use as return type.</typeparam>
        /// <param name="factory">Factory method to create builders</param>
        /// <returns>The property builder</returns>
        public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDropBehavior
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.dropBehavior);
        }
        /// <summary>
        /// Sets the property to use the given builder. 
        /// The current property builder is discarded (if existed)
        /// </summary>
        /// <param name="builder">The node builder to use.</param>
        public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlDropBehavior
        {
            this.dropBehavior.SetBuilder(builder, this);
        }
        /// <summary>
        /// Retrieves a proxy object to access the property builder.
        /// </summary>
        /// <returns>Proxy object to access the property builder.</returns>
        public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot(){
            return BaseBuilder.CreateMemberProxy< Builder, SqlDropBehavior>(this
                , new BaseBuilder.MemberAccessor<SqlDropBehavior, Builder>(builder => ref builder.dropBehavior)
            );
        }
        /// <summary>Classic method C#. For internal use.</summary>
        protected override SqlDropTableConstraintDefinition BuildImpl ()
        {
            // A builder started from a node copies that node, which keeps its Constraint keyword
            // and copy tracking. When no builder was set, the current value of each member is
            // used.
            if(this.Origin != null) 
                return this.Origin.Copy(
                    this.constraintNameBuilder?.Build() ?? this.constraintName,
                    Option.New(((IBuilder<SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value),
                    this.CopyTrackerToken
                );
            
            // A null member makes the emitter throw ArgumentNullException; this is turned into the
            // builder's missing-member error.
            try {
                return SqlEmit.Instance.DropTableConstraintDefinition(
                        ( this.constraintNameBuilder?.Build() ?? this.constraintName)
                    ,
                        ( ((IBuilder<SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value)
                    ,
                    this.Comments
                );
            } catch (ArgumentNullException ex) {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
