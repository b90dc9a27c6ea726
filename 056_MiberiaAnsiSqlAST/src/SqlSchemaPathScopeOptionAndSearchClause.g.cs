using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{

/// <summary>
/// Node for a schema search path: a keyword followed by a comma-separated list of schema names.
/// Path is always slot 0 and SchemaSequence is slot 1.
/// </summary>
public class SqlSchemaPathSpecification : SqlCompound
{
    public readonly SqlKeyword Path;
    public readonly Sequence<SqlName, SqlComma> SchemaSequence;
    public const string NodeName = "SchemaPathSpecification";

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal SqlSchemaPathSpecification(SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence) : 
        this(MemberValidation(path, schemaSequence) ? path : null, schemaSequence, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence)
    {
        // Nulls are checked in declaration order, so the exception names the first null member
        // only.
        var emptyMemberName = path == null ? nameof(Path) :
            schemaSequence == null ? nameof(SchemaSequence) :
            null;
        if (emptyMemberName != null)
        {
            throw new System.ArgumentNullException(emptyMemberName, $"{nameof(SqlSchemaPathSpecification)} must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only picks this overload. It assigns members without validation; the
    /// deserializer and the validating constructor both reach it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlSchemaPathSpecification(SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence, int __filler) : base(0)
    {
        Path = path;
        SchemaSequence = schemaSequence;
    }

    [ExcludeFromCodeCoverage]
    internal SqlSchemaPathSpecification(SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence, ref LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(path, schemaSequence) ? path : null, schemaSequence)
    {
    }

    /// <summary>
    /// Same as the filler constructor, but it records a source location and marks the node as not
    /// an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlSchemaPathSpecification(ref LocationInfo locationInfo, SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence)
        : base(ref locationInfo, false)
    {
        Path = path;
        SchemaSequence = schemaSequence;
    }

    [ExcludeFromCodeCoverage]
    protected SqlSchemaPathSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds an error node from raw text, with no members set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlSchemaPathSpecification(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Builds an error node that has a location but no members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlSchemaPathSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlSchemaPathSpecification(PlainAtom node) : base(node)
    {
    }

    #endregion

    #region Compound

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.SchemaPathSpecification;

    /// <summary>
    /// Slot indexes must match SlotCount and the serializer's write order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Path);
            // The sequence fills the slot through its own Fill instead of slot.Fill, unlike the
            // single-node member in case 0.
            case 1: return SchemaSequence.Fill(ref slot);
            // Any index outside 0 to SlotCount minus 1 is rejected.
            default:throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// This must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlSchemaPathSpecification, Builder>
    {
        protected override SqlSchemaPathSpecification CreateErrorNode(ref LocationInfo location)
        {
            return new SqlSchemaPathSpecification(ref location);
        }

        protected override SqlSchemaPathSpecification CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlSchemaPathSpecification(text);
        }

        public override Builder CreateBuilder(SqlSchemaPathSpecification node)
        {
            
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlSchemaPathSpecification, Builder> Factory
    {
        get
        {
            // The factory is created lazily without locking, so concurrent first access may build
            // more than one instance. Only the last one is kept.
            return factory ?? (factory = new NodeFactory());
        }    
    }

    #endregion

    #region Serialization

    /// <summary>
    /// This key ties serialized data to this type. It must stay unique among the serializer
    /// delegates and unchanged for data already written.
    /// </summary>
    private const long uniqueKey = 639276723486397284L;
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSchemaPathSpecification>
    {
        public override long Key => SqlSchemaPathSpecification.uniqueKey;

        protected override void WriteChildren(SqlSchemaPathSpecification node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject.
            ctx.Write(node.Path);
            node.SchemaSequence.Serialize(ctx);
        }
        
        protected override SqlSchemaPathSpecification CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads members in the order WriteChildren wrote them. It uses the unvalidated
            // constructor, so nulls in the stream are not rejected here.
            return new SqlSchemaPathSpecification((SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), 0);
        }
    }

    #endregion

    #region Copy

    [ExcludeFromCodeCoverage]
    public SqlSchemaPathSpecification Copy(Sequence<SqlName, SqlComma> schemaSequence = null, 
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Only the sequence can be replaced. Path is reused, and a null argument keeps the current
        // sequence.
        var variable = SqlEmit.Instance.CreateSchemaPathSpecification(Path, schemaSequence ?? SchemaSequence);
        TrackCopy(variable, trackerTokenSource);
        return variable;
    }

    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateSchemaPathSpecification(ctx.Apply(Path), ctx.Apply(SchemaSequence));
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlSchemaPathSpecification>
    {
        /// <summary>
        /// The builder holds either a plain sequence or a lazily created sequence builder. When
        /// both exist, the builder wins at build time.
        /// </summary>
        private Sequence<SqlName, SqlComma> schemaSequence;
        private SequenceBuilder<SqlName, SqlComma> schemaSequenceBuilder;
        
        public Builder(SqlSchemaPathSpecification origin = null) : base(origin)
        {
            if (origin != null)
            {
                schemaSequence = origin.SchemaSequence;
            }
        }

        public override int TypeId => SqlConstants.SchemaPathSpecification;

        /// <summary>
        /// The sequence builder is created on first access from the sequence held at that moment.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> SchemaSequenceBuilder => schemaSequenceBuilder ?? (schemaSequenceBuilder = CreateSequenceBuilder(schemaSequence));

        public Sequence<SqlName, SqlComma> SchemaSequence
        {
            get => schemaSequence;
            set
            {
                schemaSequence = value;
                SetModified();
                // The stale sequence builder is dropped so that a later build uses the value just
                // assigned.
                schemaSequenceBuilder = null;
            }
        }

        protected override SqlSchemaPathSpecification BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(schemaSequenceBuilder?.Build() ?? schemaSequence, CopyTrackerToken);
            try
            {
                
                return SqlEmit.Instance.SchemaPathSpecification(schemaSequenceBuilder?.Build() ?? schemaSequence, Comments);
            }
            catch (System.ArgumentNullException exc)
            {
                // A null member during creation is reported as a missing builder member, not as a
                // raw argument error.
                throw GetMissingMemberException(exc);
            }
        }
    }
    #endregion
}

/// <summary>
/// Keyword atom whose keyword value comes from a ScopeOption cast to Keyword.
/// </summary>
public class SqlScopeOptionKeyword : SqlKeyword, IUnfixedAtom
{
    /// <summary>
    /// Parameterless constructor used only by the serializer to create an empty instance.
    /// </summary>
    private SqlScopeOptionKeyword()
    {    }

    internal SqlScopeOptionKeyword(ScopeOption kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
    {    }
    
    internal SqlScopeOptionKeyword(string text, ScopeOption kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
    {    }

    /// <summary>
    /// Lets a ScopeOption value be used wherever this keyword is expected. The result carries no
    /// comments.
    /// </summary>
    public static implicit operator SqlScopeOptionKeyword(ScopeOption kind)
    {
        return SqlEmit.Instance.ScopeOptionKeyword(kind, default(Zenletia.Common.AST.Comments));
    }

    #region SqlElement

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ScopeOptionKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex { get => nodeIndex; }

    /// <summary>
    /// Computed once per type when the class is initialized, then shared by every instance.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    #endregion

    #region Serialization

    /// <summary>
    /// Serialization key for this atom type. It must differ from every other serializer key.
    /// </summary>
    private const long uniqueKey = 639276723486652554L;

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SqlScopeOptionKeyword>
    {
        
        protected override SqlScopeOptionKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlScopeOptionKeyword();
        }
        
        public override long Key => SqlScopeOptionKeyword.uniqueKey;
    }
    

    #endregion
}

/// <summary>
/// Search clause of a recursive query. Its slots are Search, RecursiveSearchOrder, Set and
/// SequenceColumn, in that fixed order.
/// </summary>
public class SqlSearchClause : SqlCompound
{
    public readonly SqlKeyword Search;
    public readonly SqlRecursiveSearchOrder RecursiveSearchOrder;
    public readonly SqlKeyword Set;
    public readonly SqlName SequenceColumn;
    public const string NodeName = "SearchClause";

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal SqlSearchClause(SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword set, SqlName sequenceColumn) : 
        this(MemberValidation(search, recursiveSearchOrder, set, sequenceColumn) ? search : null, recursiveSearchOrder, set, sequenceColumn, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword set, SqlName sequenceColumn)
    {
        var emptyMemberName = search == null ? nameof(Search) :
            recursiveSearchOrder == null ? nameof(RecursiveSearchOrder) :
            set == null ? nameof(Set) :
            sequenceColumn == null ? nameof(SequenceColumn) :
            null;
        if (emptyMemberName != null)
        {
            throw new System.ArgumentNullException(emptyMemberName, $"{nameof(SqlSearchClause)} must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unvalidated overload picked by the int argument. The deserializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlSearchClause(SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword set, SqlName sequenceColumn, int __filler) : base(0)
    {
        Search = search;
        RecursiveSearchOrder = recursiveSearchOrder;
        Set = set;
        SequenceColumn = sequenceColumn;
    }

    [ExcludeFromCodeCoverage]
    internal SqlSearchClause(SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword set, SqlName sequenceColumn, ref LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(search, recursiveSearchOrder, set, sequenceColumn) ? search : null, recursiveSearchOrder, set, sequenceColumn)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlSearchClause(ref LocationInfo locationInfo, SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword set, SqlName sequenceColumn)
        : base(ref locationInfo, false)
    {
        Search = search;
        RecursiveSearchOrder = recursiveSearchOrder;
        Set = set;
        SequenceColumn = sequenceColumn;
    }

    [ExcludeFromCodeCoverage]
    protected SqlSearchClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlSearchClause(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlSearchClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlSearchClause(PlainAtom node) : base(node)
    {
    }

    #endregion

    #region Compound

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.SearchClause;

    /// <summary>
    /// Indexes 0 to 3 follow member declaration order. Serialization and the Replace call use the
    /// same order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Search);
            case 1: return slot.Fill(RecursiveSearchOrder);
            case 2: return slot.Fill(Set);
            case 3: return slot.Fill(SequenceColumn);
            default:throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// This must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlSearchClause, Builder>
    {
        protected override SqlSearchClause CreateErrorNode(ref LocationInfo location)
        {
            return new SqlSearchClause(ref location);
        }

        protected override SqlSearchClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlSearchClause(text);
        }

        public override Builder CreateBuilder(SqlSearchClause node)
        {
            
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlSearchClause, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }    
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Serialization key for this type. It must stay unique and unchanged.
    /// </summary>
    private const long uniqueKey = 639276723486398603L;
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSearchClause>
    {
        public override long Key => SqlSearchClause.uniqueKey;

        protected override void WriteChildren(SqlSearchClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Search);
            ctx.Write(node.RecursiveSearchOrder);
            ctx.Write(node.Set);
            ctx.Write(node.SequenceColumn);
        }
        
        protected override SqlSearchClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Four reads in exactly the order WriteChildren wrote them. The casts fail if the
            // stream holds another node type in a position.
            return new SqlSearchClause((SqlKeyword)ctx.Read(), (SqlRecursiveSearchOrder)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }
    }

    #endregion

    #region Copy

    [ExcludeFromCodeCoverage]
    public SqlSearchClause Copy(SqlRecursiveSearchOrder recursiveSearchOrder = null, SqlName sequenceColumn = null, 
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Search and Set are always taken from this node. Only the order and the column can be
        // replaced, and a null argument keeps the current value.
        var variable = SqlEmit.Instance.CreateSearchClause(Search, recursiveSearchOrder ?? RecursiveSearchOrder, Set, sequenceColumn ?? SequenceColumn);
        TrackCopy(variable, trackerTokenSource);
        return variable;
    }

    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateSearchClause(ctx.Apply(Search), ctx.Apply(RecursiveSearchOrder), ctx.Apply(Set), ctx.Apply(SequenceColumn));
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlSearchClause>
    {
        /// <summary>
        /// Only the two variable members are tracked here. The Search and Set keywords are not
        /// settable through the builder.
        /// </summary>
        private BaseBuilder.Member<SqlRecursiveSearchOrder> recursiveSearchOrder;
        private BaseBuilder.Member<SqlName> sequenceColumn;
        
        public Builder(SqlSearchClause origin = null) : base(origin)
        {
            if (origin != null)
            {
                recursiveSearchOrder.Value = origin.RecursiveSearchOrder;
                sequenceColumn.Value = origin.SequenceColumn;
            }
        }

        public override int TypeId => SqlConstants.SearchClause;

        
        public SqlRecursiveSearchOrder RecursiveSearchOrder
        {
            get => recursiveSearchOrder.Value;
            set
            {
                // Null is rejected here, so a member can be cleared only by never setting it.
                recursiveSearchOrder.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(RecursiveSearchOrder)} value can't be null."), this);
            }
        }

        public TBuilder GetRecursiveSearchOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlRecursiveSearchOrder
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a nested builder for the member, typed by the given factory.
            return GetBuilder(factory, ref recursiveSearchOrder);
        }
        
        public SqlRecursiveSearchOrder.Builder GetRecursiveSearchOrderBuilder()
        {
            return GetRecursiveSearchOrderBuilder<SqlRecursiveSearchOrder, SqlRecursiveSearchOrder.Builder>(SqlRecursiveSearchOrder.Factory);
        }
        
        public void SetRecursiveSearchOrderBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlRecursiveSearchOrder
        {
            recursiveSearchOrder.SetBuilder(builder, this);
        }

        public MemberProxy<SqlRecursiveSearchOrder> GetRecursiveSearchOrderSlot()
        {
            // The ref lambda gives the proxy direct access to this builder's field rather than to
            // a copy of it.
            return CreateMemberProxy(this, m => ref m.recursiveSearchOrder);
        }
        public SqlName SequenceColumn
        {
            get => sequenceColumn.Value;
            set
            {
                sequenceColumn.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(SequenceColumn)} value can't be null."), this);
            }
        }

        public TBuilder GetSequenceColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref sequenceColumn);
        }
        
        public void SetSequenceColumnBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName
        {
            sequenceColumn.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetSequenceColumnSlot()
        {
            return CreateMemberProxy(this, m => ref m.sequenceColumn);
        }

        protected override SqlSearchClause BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(recursiveSearchOrder.GetValue(), sequenceColumn.GetValue(), CopyTrackerToken);
            try
            {
                
                // A new node without an origin needs both members. A missing one surfaces as the
                // ArgumentNullException caught below.
                return SqlEmit.Instance.SearchClause(recursiveSearchOrder.GetValue(), sequenceColumn.GetValue(), Comments);
            }
            catch (System.ArgumentNullException exc)
            {
                // Rethrown as a missing-member error, so the caller learns which builder member
                // was left unset.
                throw GetMissingMemberException(exc);
            }
        }
    }
    #endregion
}

}
