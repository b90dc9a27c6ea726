/*
 * Defines two T-SQL nodes, TSqlContainsAllColumns with a single punctuator child and
 * TSqlContainsColumn with a single SqlName child, which both implement ITSqlContainsColumnSpec so
 * either can fill the same column-spec position. Both follow one pattern: value constructors check
 * the child against null before chaining, error and text constructors leave it unset, GetSlot
 * exposes one slot, a lazily created factory makes error nodes and builders, and an exported
 * serializer writes and reads the single child. Copy and Replace rebuild nodes through TSqlEmit,
 * and Copy records the clone with TrackCopy. The TSqlContainsColumn builder keeps its child in a
 * member that can take either a value or a nested builder.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>Represents an instance of ``TSqlContainsAllColumns``. This is a TSQL specific node.
/// It's a reference to a column that is obtained from a query.
/// https://learn.microsoft.com/en-us/sql/t-sql/queries/containstable-transact-sql?view=sql-server-ver16#syntax, the ``c`` from here
/// </summary>
public class TSqlContainsAllColumns : TSqlCompound, ITSqlContainsColumnSpec
{
    /// <summary>Specifies this node's ``Pointer`` slot.</summary>
    public readonly SqlPunctuator Pointer;
    
    /// <summary>Specifies this node's ``NodeName`` slot.</summary>
    public const string NodeName = "ContainsAllColumns";
    /// <summary>
    /// Filled by the Factory property on first access and shared by all callers after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; TSqlContainsColumn below uses a distinct constant.
    /// </summary>
    private const long uniqueKey = 639312301134798654L;
    
    /// <summary>
    /// Validates pointer while the chained call's arguments are evaluated, so a null throws
    /// ArgumentNullException naming Pointer before the base constructor runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlContainsAllColumns(SqlPunctuator pointer) : this((MemberValidation(pointer) ? pointer : null), 0) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlPunctuator pointer)
    {
        // The parameter name is built only for the null case; a non-null pointer falls through to
        // return true.
        string message = (pointer == null ? "Pointer" : null);
        if (message != null) throw new ArgumentNullException(message, "TSqlContainsAllColumns must not contain null members.");
        return true;
    }
    /// <summary>
    /// The int parameter only selects this overload over the internal one-argument constructor; no
    /// validation happens here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsAllColumns(SqlPunctuator pointer,  int __filler) : base(0)    {        
        Pointer = pointer;    
    }
    /// <summary>
    /// Location-preserving variant of the validated constructor; the argument order is swapped to
    /// reach the protected location-first overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlContainsAllColumns(SqlPunctuator pointer,  ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(pointer) ? pointer : null)) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsAllColumns(ref LocationInfo locationInfo,  SqlPunctuator pointer) : base(ref locationInfo, false)    {        
        Pointer = pointer;    
    }
    /// <summary>
    /// The remaining constructors build error or raw-text nodes and leave Pointer null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsAllColumns(ref LocationInfo locationInfo,  bool isError) : base(ref locationInfo, isError)    {        
        /* Nothing to do */
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlContainsAllColumns(Sequence<PlainAtom> text) : base(text)    {        /* Nothing to do */
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlContainsAllColumns( ref LocationInfo locationInfo) : base(ref locationInfo, true)    {        /* Nothing to do */    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsAllColumns(PlainAtom node) : base(node)    {        /* Nothing to do */    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType    {
        get        {
            return TSqlConstants.ContainsAllColumns;
        }    
    }

    /// <summary>
    /// Slot 0 is Pointer and is the only slot, matching SlotCount; other indexes throw
    /// ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index,  ref Slot slot)    {        
        switch (index)        
        {
            case 0:                
            {
                return slot.Fill(Pointer);
            }
            default:                
                throw new ArgumentException("Index out of bounds");
        }    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// Used through the Factory property: error nodes from a location or a text sequence, and
    /// builders seeded with an existing node as origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlContainsAllColumns, Builder>
    {
        protected override TSqlContainsAllColumns CreateErrorNode( ref LocationInfo location)
        {
            return new TSqlContainsAllColumns(ref location);
        }
        
        protected override TSqlContainsAllColumns CreateErrorNode( Sequence<PlainAtom> text)
        {
            return new TSqlContainsAllColumns(text);
        }
        
        public override Builder CreateBuilder(TSqlContainsAllColumns node)
        {
            return new Builder(node);
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlContainsAllColumns, Builder> Factory
    {
        get
        {
            return factory
                ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// Writes Pointer as the only child and reads it back with a cast in CreateObject, so a
    /// non-null value of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlContainsAllColumns>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlContainsAllColumns node,  SerializerContext ctx)
        {
            ctx.Write(node.Pointer);
        }
        protected override TSqlContainsAllColumns CreateObject( SerializerContext ctx)
        {
            return new TSqlContainsAllColumns((SqlPunctuator)ctx.Read(), 0);
        }
    }
    /// <summary>Clone this node optionally assigning new value to each property.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlContainsAllColumns Copy(  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // There is no parameter for the child, so the clone always reuses this node's Pointer.
        var clone = TSqlEmit.Instance.CreateContainsAllColumns(Pointer);
        this.TrackCopy(clone, trackerTokenSource);
        return clone;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
        // Produces a new node from the context's replacement for Pointer.
        return TSqlEmit.Instance.CreateContainsAllColumns(ctx.Apply(Pointer));
    }
    
    /// <summary>Provides a convenience class to create instances of TSqlContainsAllColumns.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlContainsAllColumns>
    {
        /// <summary>Initializes a new instance of the Builder class.</summary>
        /// <param name='origin'>The origin node of the transformation, as provided by ICopyTracker.Track.</param>
        public Builder(TSqlContainsAllColumns origin = null) : base(origin)
        {
        }
        /// <value>Gets value of ``TypeId`` property.</value>
        public override int TypeId
        {
            get {
                return TSqlConstants.ContainsAllColumns;
            }
        }
        
        /// <summary>Creates a new instance of ``TSqlContainsAllColumns`` based on this builder.</summary>
        protected override TSqlContainsAllColumns BuildImpl()
        {
            // This builder keeps no Pointer of its own, so a copy built from an origin always
            // carries the origin's Pointer.
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, the node is emitted from the builder's Comments alone; an
                    // ArgumentNullException from that call becomes the builder's missing-member
                    // exception.
                    return TSqlEmit.Instance.ContainsAllColumns(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }// End of Builder class.

}// End of TSqlContainsAllColumns class.

/// <summary>Represents an instance of ``TSqlContainsColumn``. This is a TSQL specific node.
/// It' a reference to a column from a table or a name
/// </summary>
public class TSqlContainsColumn : TSqlCompound, ITSqlContainsColumnSpec
{
    /// <summary>Specifies this node's ``Column`` slot.</summary>
    public readonly SqlName Column;
    
    /// <summary>Specifies this node's ``NodeName`` slot.</summary>
    public const string NodeName = "ContainsColumn";
    /// <summary>
    /// Separate lazy factory storage for this node type, filled by the Factory property.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639312301134801909L;
    
    /// <summary>
    /// Validated value constructor: a null column throws ArgumentNullException naming Column before
    /// the base constructor runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlContainsColumn(SqlName column) : this((MemberValidation(column) ? column : null), 0) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName column)
    {
        // Returns true or throws, so the conditional at each call site always passes the argument
        // on unchanged.
        string message = (column == null ? "Column" : null);
        if (message != null) throw new ArgumentNullException(message, "TSqlContainsColumn must not contain null members.");
        return true;
    }
    /// <summary>
    /// Unvalidated overload, which is also the one the serializer uses when reading.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsColumn(SqlName column,  int __filler) : base(0)    {        
        Column = column;    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlContainsColumn(SqlName column,  ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(column) ? column : null)) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsColumn(ref LocationInfo locationInfo,  SqlName column) : base(ref locationInfo, false)    {        
        Column = column;    
    }
    /// <summary>
    /// Error and raw-text constructors leave Column null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsColumn(ref LocationInfo locationInfo,  bool isError) : base(ref locationInfo, isError)    {        
        /* Nothing to do */
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlContainsColumn(Sequence<PlainAtom> text) : base(text)    {        /* Nothing to do */
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlContainsColumn( ref LocationInfo locationInfo) : base(ref locationInfo, true)    {        /* Nothing to do */    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlContainsColumn(PlainAtom node) : base(node)    {        /* Nothing to do */    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType    {
        get        {
            return TSqlConstants.ContainsColumn;
        }    
    }

    /// <summary>
    /// Single-slot layout: index 0 is Column, SlotCount is 1, and any other index throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index,  ref Slot slot)    {        
        switch (index)        
        {
            case 0:                
            {
                return slot.Fill(Column);
            }
            default:                
                throw new ArgumentException("Index out of bounds");
        }    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// Error nodes come from a location or a text sequence, and CreateBuilder passes the existing
    /// node as the Builder's origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlContainsColumn, Builder>
    {
        protected override TSqlContainsColumn CreateErrorNode( ref LocationInfo location)
        {
            return new TSqlContainsColumn(ref location);
        }
        
        protected override TSqlContainsColumn CreateErrorNode( Sequence<PlainAtom> text)
        {
            return new TSqlContainsColumn(text);
        }
        
        public override Builder CreateBuilder(TSqlContainsColumn node)
        {
            return new Builder(node);
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlContainsColumn, Builder> Factory
    {
        get
        {
            // Created on first access and reused afterwards.
            return factory
                ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// Exported as an ISerializerDelegate; Column is the one child written and read back, cast to
    /// SqlName, into the unvalidated constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlContainsColumn>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlContainsColumn node,  SerializerContext ctx)
        {
            ctx.Write(node.Column);
        }
        protected override TSqlContainsColumn CreateObject( SerializerContext ctx)
        {
            return new TSqlContainsColumn((SqlName)ctx.Read(), 0);
        }
    }
    /// <summary>Clone this node optionally assigning new value to each property.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlContainsColumn Copy(  SqlName column = null,  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current Column through ??; for example Copy() clones with the
        // same Column, Copy(other) puts other in its place, and in both cases the clone is then
        // recorded through TrackCopy.
        var clone = TSqlEmit.Instance.CreateContainsColumn((column ?? Column));
        this.TrackCopy(clone, trackerTokenSource);
        return clone;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
        // Rebuilds the node through TSqlEmit from the context's replacement for Column.
        return TSqlEmit.Instance.CreateContainsColumn(ctx.Apply(Column));
    }
    
    /// <summary>Provides a convenience class to create instances of TSqlContainsColumn.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlContainsColumn>
    {
        /// <summary>Initializes a new instance of the Builder class.</summary>
        /// <param name='origin'>The origin node of the transformation, as provided by ICopyTracker.Track.</param>
        public Builder(TSqlContainsColumn origin = null) : base(origin)
        {
            // Seeds the member from the origin, so building without changes copies the same
            // Column.
            if (origin != null)
            {
                column.Value = origin.Column;
            }
        }
        /// <summary>
        /// Holds Column either as a plain value or, through SetColumnBuilder, as a builder;
        /// BuildImpl reads it with GetValue.
        /// </summary>
        private BaseBuilder.Member<SqlName> column;
        /// <summary>
        /// Static accessor cache created by GetColumnSlot on first use; its lambda returns a ref to
        /// the column field, so the proxy works on this builder's own member.
        /// </summary>
        private static BaseBuilder.MemberAccessor<SqlName, Builder> columnSlotInfo;
        /// <value>Gets value of ``TypeId`` property.</value>
        public override int TypeId
        {
            get {
                return TSqlConstants.ContainsColumn;
            }
        }
        
        /// <value>Gets or sets value of ``Column`` property.</value>
        public SqlName Column
        {
            get
            {
                return column.Value;
            }
            set
            {
                // Null is rejected whether or not there is an origin; the value is stored through
                // SetValue with this builder passed as owner.
                column.SetValue((value ?? throw new ArgumentNullException("value", "Column value can't be null.")), this);
            }
        }
        
        /// <summary>Gets builder for the current value of ``Column`` property.</summary>
        public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by ref to the base GetBuilder together with the factory that
            // produces a TBuilder for the current Column.
            return GetBuilder<SqlName, TNode, TBuilder>(factory, ref column);
        }
        
        /// <summary>Sets builder as the current value of ``Column`` property.</summary>
        public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            // Stores the builder itself, not a built node, in the column member.
            column.SetBuilder(builder, this);
        }
        
        /// <summary>Gets a proxy that represents the current value of ``Column`` property.</summary>
        public MemberProxy<SqlName> GetColumnSlot()
        {
            return CreateMemberProxy(this, columnSlotInfo
                ?? (columnSlotInfo = new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.column)));
        }        
        
        /// <summary>Creates a new instance of ``TSqlContainsColumn`` based on this builder.</summary>
        protected override TSqlContainsColumn BuildImpl()
        {
            // With an origin, the member's current value takes the place of Column in a tracked
            // copy; without one, it goes straight to TSqlEmit and an ArgumentNullException from
            // that call is rethrown as the missing-member exception.
            if (Origin != null)
            {
                return Origin.Copy(column.GetValue(), CopyTrackerToken);
            }
            else
            {
                try
                {
                    return TSqlEmit.Instance.ContainsColumn(column.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }// End of Builder class.

}// End of TSqlContainsColumn class.
