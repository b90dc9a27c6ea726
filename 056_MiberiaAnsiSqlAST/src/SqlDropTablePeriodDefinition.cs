using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Node for the period-removal element of a drop table statement. Its two children, in slot order,
/// are the period specification and an optional drop behavior.
/// </summary>
public class SqlDropTablePeriodDefinition : SqlDropTableElement
{
    public const string NodeName = "DropTablePeriodDefinition";
    /// <summary>Class cache</summary>
    static SqlDropTablePeriodDefinition.NodeFactory factory;
    /// <summary>Properties related to the syntactic definition of the node</summary>
    public readonly SqlPeriodSpecification PeriodSpecification;
    /// <summary>
    /// Optional; an absent value still takes slot 1.
    /// </summary>
    public readonly Option<SqlDropBehavior> DropBehavior;

    [ExcludeFromCodeCoverage]
    internal SqlDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, Option<SqlDropBehavior> dropBehavior) : this(
           (MemberValidation(periodSpecification)?periodSpecification:null),
                       dropBehavior
                       , 0){
    }
    /// <summary>
    /// Always returns true, so it can run inside a constructor-chaining expression; throws naming
    /// PeriodSpecification when that member is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPeriodSpecification periodSpecification)
        {
            string param=null;
        
        if (param==null && (Object)periodSpecification==null) param="PeriodSpecification";
        if (param!=null) 
            throw new ArgumentNullException(param, "SqlDropTablePeriodDefinition must not contain null members.");
        return true;
    }
    /// <summary>
    /// The int only tells this overload apart; validation is skipped so the serializer can restore
    /// nodes exactly as stored.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, Option<SqlDropBehavior> dropBehavior, int __filler)
        :base(0){
        this.PeriodSpecification = periodSpecification;
        this.DropBehavior = dropBehavior;
        
    }

    /// <summary>A constructs node using a pre existent location information object.</summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropTablePeriodDefinition(SqlPeriodSpecification periodSpecification, Option<SqlDropBehavior> dropBehavior , ref LocationInfo locationInfo) : this(
        ref locationInfo,
            MemberValidation(periodSpecification)?periodSpecification:null,
                       dropBehavior){

    }

    [ExcludeFromCodeCoverage]
    protected SqlDropTablePeriodDefinition(ref LocationInfo locationInfo ,SqlPeriodSpecification periodSpecification, Option<SqlDropBehavior> dropBehavior) : base(
                       ref locationInfo, false){
        this.PeriodSpecification = periodSpecification;
        this.DropBehavior = dropBehavior;
        
    }
    
    [ExcludeFromCodeCoverage]
    protected SqlDropTablePeriodDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { 
    }
    /// <summary>Creates an error node containing a character string .</summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropTablePeriodDefinition(Sequence<PlainAtom> text) : base(text){
    }

    /// <summary>Creates an error node using a pre existent LocationInfo instance.</summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropTablePeriodDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true){
        
    }

    /// <summary>A constructs node using a character.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTablePeriodDefinition(PlainAtom node ):base(node){
    }
    /// <summary>Internal use</summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType{get{return SqlConstants.DropTablePeriodDefinition;}}

    /// <summary>Looks for a node child in the subtree rooted in the current node.</summary>
    /// <remark>It wraps the child insertion part of the <see>Acceptor</see></remark>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {        
        // Slot order must match SlotCount (2) and the serializer's write order.
        switch(index){
        case 0: return slot.Fill(this.PeriodSpecification);
        case 1: return this.DropBehavior.Fill(ref slot);
        default: 
            throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>The amount of children related to the current node.</summary>
    /// <remark>It is used by the <see>GetSlot</see> method to expect a given amount of children.</remark>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount{get{return 2;}}
    /// <summary>
    /// Error nodes from this factory leave PeriodSpecification and DropBehavior unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropTablePeriodDefinition,Builder> {
        
        /// <summary>Builds a ´¡Error¡´ node using a given location information object. </summary>
        ///<remarks>It is impossible to use thecons'tructor that receives the location information<br/>and then correct the pointer to the children</remarks>
        protected override SqlDropTablePeriodDefinition CreateErrorNode(ref LocationInfo location){
            return new SqlDropTablePeriodDefinition(ref location);
        }
        
        protected override SqlDropTablePeriodDefinition CreateErrorNode(Sequence<PlainAtom> text){
            return new SqlDropTablePeriodDefinition(text);
        }
        public override Builder CreateBuilder (SqlDropTablePeriodDefinition node) {return new Builder(node);}
    }
    /// <summary>Public factory for the current class of nodes.</summary>
    [ExcludeFromCodeCoverage]

    public static Factory<SqlDropTablePeriodDefinition, Builder> Factory
    { get
        { return SqlDropTablePeriodDefinition.factory ?? (SqlDropTablePeriodDefinition.factory = new NodeFactory()); }
    }

    /// <summary>A shallow copy constructor.</summary>
    
    [ExcludeFromCodeCoverage]
    public SqlDropTablePeriodDefinition Copy (  SqlPeriodSpecification periodSpecification = null, Option<SqlDropBehavior>? dropBehavior = default(Option<SqlDropBehavior>?), ICopyTrackerTokenSource trackerTokenSource = null){
        // A null periodSpecification keeps the current one, so it cannot be cleared through Copy.
        // A nullable Option that holds an empty value clears the drop behavior.
        SqlDropTablePeriodDefinition node = SqlEmit.Instance.CreateDropTablePeriodDefinition(periodSpecification??this.PeriodSpecification, dropBehavior.HasValue?dropBehavior.Value:this.DropBehavior);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx){
        // Both children are passed through the replacer, so rewrites inside the period
        // specification are carried over.
        return SqlEmit.Instance.CreateDropTablePeriodDefinition(ctx.Apply<SqlPeriodSpecification>(this.PeriodSpecification), ctx.Apply<SqlDropBehavior>(this.DropBehavior));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropTablePeriodDefinition> {
        /// <summary>
        /// Type key in the serialized data; it must stay the same for stored data to be read back.
        /// </summary>
        const long uniqueKey = 639276723485109649;
        public override long Key
        {
            get { return uniqueKey; }
        }
        /// <summary>
        /// Order here must match CreateObject: period specification first, then behavior.
        /// </summary>
        protected override void WriteChildren (SqlDropTablePeriodDefinition node, SerializerContext ctx)
        {
            ctx.Write(node.PeriodSpecification);
            node.DropBehavior.Serialize(ctx);
        }

        protected override SqlDropTablePeriodDefinition CreateObject (SerializerContext ctx)
        {
            // Trailing 0 picks the non-validating constructor.
            return new SqlDropTablePeriodDefinition((SqlPeriodSpecification)ctx.Read(), Option<SqlDropBehavior>.Read(ctx), 0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropTablePeriodDefinition>
    {
        BaseBuilder.Member<SqlPeriodSpecification> periodSpecification;

        BaseBuilder.Member<SqlDropBehavior> dropBehavior;

        /// <summary>Default constructor</summary>
        /// <param name="origin">The node to use for initialization.</param>
        public Builder(SqlDropTablePeriodDefinition origin = null) : base(origin) {
            if(origin != null) {
                // Copied without a null check, as the origin is expected to be a valid node; the
                // setter, by contrast, rejects null.
                this.periodSpecification.Value = origin.PeriodSpecification;
                if(origin.DropBehavior.HasValue) {
                    this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }
        }
        /// <summary>Retrieves the built type type identifier.</summary>
        public override int TypeId { get { return SqlConstants.DropTablePeriodDefinition; } }
        public SqlPeriodSpecification PeriodSpecification {
            get { return this.periodSpecification.Value; }
            // Null is refused here, at assignment, instead of failing later when the node is
            // built.
            set { this.periodSpecification.SetValue(value ?? throw new ArgumentNullException("value", "PeriodSpecification value can't be null."), this); }
        }
        /// <summary>
        /// Retrieves the property builder. If the builder was not created yet, 
        /// then it is lazily created using the current property's values.
        /// </summary>
        /// <typeparam name="TNode">The node subclass to use as return type.</typeparam>
        /// <typeparam name="TBuilder">The builder subclass to use as return type.</typeparam>
        /// <param name="factory">Factory method to create builders</param>
        /// <returns>The property builder</returns>
        public TBuilder GetPeriodSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlPeriodSpecification
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.periodSpecification);
        }
        /// <summary>
        /// Sets the property to use the given builder. 
        /// The current property builder is discarded (if existed)
        /// </summary>
        /// <param name="builder">The node builder to use.</param>
        public void SetPeriodSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlPeriodSpecification
        {
            this.periodSpecification.SetBuilder(builder, this);
        }
        /// <summary>
        /// Retrieves a proxy object to access the property builder.
        /// </summary>
        /// <returns>Proxy object to access the property builder.</returns>
        public MemberProxy<SqlPeriodSpecification> GetPeriodSpecificationSlot(){
            return BaseBuilder.CreateMemberProxy< Builder, SqlPeriodSpecification>(this
                , new BaseBuilder.MemberAccessor<SqlPeriodSpecification, Builder>(builder => ref builder.periodSpecification)
            );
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
        protected override SqlDropTablePeriodDefinition BuildImpl ()
        {
            // When an origin exists, the result is a copy that keeps copy tracking. GetValue takes
            // the member builder's result when there is one, otherwise the stored value.
            if(this.Origin != null) 
                return this.Origin.Copy(
                    this.periodSpecification.GetValue(),
                    Option.New(((IBuilder<SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value),
                    this.CopyTrackerToken
                );
            
            // A missing period specification surfaces from the emitter as ArgumentNullException,
            // which is reported as this builder's missing-member error.
            try {
                return SqlEmit.Instance.DropTablePeriodDefinition(
                        this.periodSpecification.GetValue()
                    ,
                        ( ((IBuilder<SqlDropBehavior>)this.dropBehavior.Builder)?.Build() ?? this.dropBehavior.Value)
                    
                );
            } catch (ArgumentNullException ex) {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
