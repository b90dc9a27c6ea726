/*
 * Defines two syntax-tree nodes for post-arguments: one holds a keyword and a name, the other a
 * keyword and an expression. Each comes with a mutable Builder, a cached error-node factory and a
 * serializer. Both follow one pattern: internal constructors check that neither child is null and
 * then delegate to a protected constructor that only assigns the readonly fields, and the
 * serializer calls that protected constructor directly. Children are exposed to tree walkers
 * through GetSlot and SlotCount in a fixed order, and the serializer writes and reads them in that
 * same order. Copy, Replace and the builders all make new nodes through SqlEmit.Instance rather
 * than through a constructor.
 */
#pragma warning disable

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
#region SqlAsNamePostArgument

public class SqlAsNamePostArgument : SqlCompound, ISqlPostArgument
{
    public readonly SqlKeyword Aas;
    public readonly SqlName Name;
    
    public const string NodeName = "AsNamePostArgument";	
    /// <summary>
    /// Stays null until the Factory property is first read, and is then cached for later reads.
    /// </summary>
    private static Factory<SqlAsNamePostArgument, SqlAsNamePostArgument.Builder> factory = null;
    /// <summary>
    /// Returned by Serializer.Key; the two node types in this file use different values.
    /// </summary>
    private const long uniqueKey = 639276723485860657;
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes aas through
    /// to the assigning constructor unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlAsNamePostArgument(SqlKeyword aas, SqlName name): this(MemberValidation(aas, name) ? aas : null, name, 0) { }
    /// <summary>
    /// Aas is checked before Name, so when both are null the exception names Aas. When only name is
    /// null, the ArgumentNullException carries the ParamName "Name".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    static bool MemberValidation(SqlKeyword aas, SqlName name)
    {
        string nullMemberName = (object)aas == null ? "Aas" : (object)name == null ? "Name" : null;
        if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SqlAsNamePostArgument must not contain null members.");
        return true;
    }
    /// <summary>
    /// Assigns the children with no null check. The unused int parameter only gives this overload a
    /// distinct signature. The serializer calls this overload directly, so deserialized nodes skip
    /// MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlAsNamePostArgument(SqlKeyword aas, SqlName name, int __filler): base(0)
    {
        
        Aas = aas;
        Name = name;
    
    }
    /// <summary>
    /// Runs the same validation as the two-argument constructor but keeps the given source
    /// location; the base call passes false where the error constructors pass true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlAsNamePostArgument(SqlKeyword aas, SqlName name, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(aas, name) ? aas : null, name) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlAsNamePostArgument(ref LocationInfo locationInfo, SqlKeyword aas, SqlName name): base(ref locationInfo, false)
    {
        
        Aas = aas;
        Name = name;
    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlAsNamePostArgument(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }
    /// <summary>
    /// Used by NodeFactory for error nodes built from raw text atoms; Aas and Name are never
    /// assigned here and stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlAsNamePostArgument(Sequence<PlainAtom> text): base(text) {}
    /// <summary>
    /// Error node at a location: passes true to the base and leaves both children null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlAsNamePostArgument(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlAsNamePostArgument(PlainAtom node)
        : base(node)
    { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType { get { return SqlConstants.AsNamePostArgument; } }

    /// <summary>
    /// Aas fills slot 0 and Name fills slot 1; any other index throws. SlotCount must stay 2 to
    /// match this mapping.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Aas);
        if (index == 1) return slot.Fill(Name);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<SqlAsNamePostArgument, SqlAsNamePostArgument.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// A null name keeps the current Name, so Copy() with no arguments rebuilds a node from the
    /// same Aas and Name. Aas is always taken from this node and cannot be replaced here. The new
    /// node and the token source are then passed to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SqlAsNamePostArgument Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null) 
    {
        var result = SqlEmit.Instance.CreateAsNamePostArgument(Aas, name ?? Name);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    
    /// <summary>
    /// Runs the replacer context over each child and builds a fresh node from the results, going
    /// through SqlEmit as Copy does.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) 
    {
        return SqlEmit.Instance.CreateAsNamePostArgument(ctx.Apply(Aas), ctx.Apply(Name)); 
    }

    /// <summary>
    /// Both CreateErrorNode overloads use the error constructors, so the nodes they return have
    /// null children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    sealed class NodeFactory : Factory<SqlAsNamePostArgument, SqlAsNamePostArgument.Builder>
    {
        protected override SqlAsNamePostArgument CreateErrorNode(ref LocationInfo location)
        {
            return new SqlAsNamePostArgument(ref location);
        }
        
        protected override SqlAsNamePostArgument CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlAsNamePostArgument(text);
        }

        public override Builder CreateBuilder(SqlAsNamePostArgument node)
        {
            return new Builder(node);
        }
    }
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. WriteChildren writes Aas then Name, and
    /// CreateObject reads them back in that order. Changing the order on only one side would make
    /// the casts fail.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAsNamePostArgument>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlAsNamePostArgument node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Aas);
            ctx.Write(node.Name);
        }
        protected override SqlAsNamePostArgument CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlAsNamePostArgument((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Mutable counterpart of the node. It tracks only Name; the keyword is never held here and
    /// comes either from Origin through Copy or from SqlEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder: CompoundBuilder<SqlAsNamePostArgument>
    {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public Builder(SqlAsNamePostArgument origin = null): base(origin)
        {
            // Seeds Name from the node being edited; with no origin, the name member is left at
            // its default.
            if (origin != null)
            {
                this.name.Value = origin.Name;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.AsNamePostArgument; }
        }

        public SqlName Name
        {
            get
            {
                return this.name.Value;
            }
            // Rejects null with an ArgumentNullException before the value and this builder are
            // handed to the member.
            set
            {
                this.name.SetValue(
                    value ?? throw new ArgumentNullException("value", "Name value can't be null."),
                    this);
            }
        }
        
        /// <summary>
        /// Obtains a child builder for the name through IBaseBuilder, passing the field by
        /// reference so the member stored in this builder is the one used.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: SqlName
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
        }
        /// <summary>
        /// CheckReadOnly is called before the member is changed to hold a child builder instead of
        /// a value.
        /// </summary>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
        {
            CheckReadOnly();
            this.name.SetBuilder(builder, this);
        }
        
        /// <summary>
        /// The ref-returning lambda gives the proxy direct access to this builder's name field, so
        /// reads and writes through the proxy reach the field itself.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy(this, _ => ref _.name);
        }
        
        /// <summary>
        /// With an Origin, the node is built by Copy with the current name and the copy token, so
        /// the origin's Aas is kept. Without one, SqlEmit gets the name and this builder's
        /// Comments, and any ArgumentNullException from that call is rethrown as whatever
        /// GetMissingMemberException returns.
        /// </summary>
        protected override SqlAsNamePostArgument BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(
                    name.GetValue(),
                    CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.AsNamePostArgument(
                    name.GetValue(),Comments);
            }
            catch (ArgumentNullException actualExceptionName)
            {
                throw GetMissingMemberException(actualExceptionName);
            }
        }
        
        /// <summary>
        /// Read through GetValue in BuildImpl and may hold either a value or a builder set by
        /// SetNameBuilder.
        /// </summary>
        Member<SqlName> name;
    }
    
}

#endregion

#region SqlForExprPostArgument

/// <summary>
/// Same structure as SqlAsNamePostArgument, with For as the keyword child and Expr as the
/// expression child.
/// </summary>
public class SqlForExprPostArgument : SqlCompound, ISqlPostArgument
{
    public readonly SqlKeyword For;
    public readonly SqlExpr Expr;
    
    public const string NodeName = "ForExprPostArgument";	
    private static Factory<SqlForExprPostArgument, SqlForExprPostArgument.Builder> factory = null;
    /// <summary>
    /// Returned by this type's Serializer.Key and differs from the value used by
    /// SqlAsNamePostArgument.
    /// </summary>
    private const long uniqueKey = 639276723485861749;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlForExprPostArgument(SqlKeyword @for, SqlExpr expr): this(MemberValidation(@for, expr) ? @for : null, expr, 0) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    static bool MemberValidation(SqlKeyword @for, SqlExpr expr)
    {
        // For is checked before Expr, so the exception names For when both are null.
        string nullMemberName = (object)@for == null ? "For" : (object)expr == null ? "Expr" : null;
        if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SqlForExprPostArgument must not contain null members.");
        return true;
    }
    /// <summary>
    /// Assigns without validation; the serializer's CreateObject uses this overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlForExprPostArgument(SqlKeyword @for, SqlExpr expr, int __filler): base(0)
    {
        
        For = @for;
        Expr = expr;
    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlForExprPostArgument(SqlKeyword @for, SqlExpr expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@for, expr) ? @for : null, expr) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlForExprPostArgument(ref LocationInfo locationInfo, SqlKeyword @for, SqlExpr expr): base(ref locationInfo, false)
    {
        
        For = @for;
        Expr = expr;
    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlForExprPostArgument(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlForExprPostArgument(Sequence<PlainAtom> text): base(text) {}
    /// <summary>
    /// Error node: neither child is assigned, so both stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlForExprPostArgument(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlForExprPostArgument(PlainAtom node)
        : base(node)
    { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType { get { return SqlConstants.ForExprPostArgument; } }

    /// <summary>
    /// For fills slot 0 and Expr fills slot 1, matching a SlotCount of 2; other indexes throw.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(For);
        if (index == 1) return slot.Fill(Expr);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<SqlForExprPostArgument, SqlForExprPostArgument.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// A null expr keeps the current Expr, and For is always reused from this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SqlForExprPostArgument Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) 
    {
        var result = SqlEmit.Instance.CreateForExprPostArgument(For, expr ?? Expr);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    
    /// <summary>
    /// Applies the replacer to both children before creating the new node through SqlEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) 
    {
        return SqlEmit.Instance.CreateForExprPostArgument(ctx.Apply(For), ctx.Apply(Expr)); 
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    sealed class NodeFactory : Factory<SqlForExprPostArgument, SqlForExprPostArgument.Builder>
    {
        protected override SqlForExprPostArgument CreateErrorNode(ref LocationInfo location)
        {
            return new SqlForExprPostArgument(ref location);
        }
        
        protected override SqlForExprPostArgument CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlForExprPostArgument(text);
        }

        public override Builder CreateBuilder(SqlForExprPostArgument node)
        {
            return new Builder(node);
        }
    }
    
    /// <summary>
    /// Write order For then Expr must match the read order in CreateObject for the casts to
    /// succeed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlForExprPostArgument>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlForExprPostArgument node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.For);
            ctx.Write(node.Expr);
        }
        protected override SqlForExprPostArgument CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlForExprPostArgument((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Tracks only Expr; For comes from Origin through Copy or from SqlEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder: CompoundBuilder<SqlForExprPostArgument>
    {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public Builder(SqlForExprPostArgument origin = null): base(origin)
        {
            if (origin != null)
            {
                this.expr.Value = origin.Expr;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.ForExprPostArgument; }
        }

        public SqlExpr Expr
        {
            get
            {
                return this.expr.Value;
            }
            set
            {
                // Null is rejected here, before the member is updated.
                this.expr.SetValue(
                    value ?? throw new ArgumentNullException("value", "Expr value can't be null."),
                    this);
            }
        }
        
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: SqlExpr
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.expr);
        }
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
        {
            CheckReadOnly();
            this.expr.SetBuilder(builder, this);
        }
        
        public MemberProxy<SqlExpr> GetExprSlot()
        {
            return CreateMemberProxy(this, _ => ref _.expr);
        }
        
        /// <summary>
        /// The Origin path copies with the current expr and the copy token. Otherwise SqlEmit
        /// builds the node from expr and Comments, and an ArgumentNullException is mapped through
        /// GetMissingMemberException.
        /// </summary>
        protected override SqlForExprPostArgument BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(
                    expr.GetValue(),
                    CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.ForExprPostArgument(
                    expr.GetValue(),Comments);
            }
            catch (ArgumentNullException actualExceptionName)
            {
                throw GetMissingMemberException(actualExceptionName);
            }
        }
        
        Member<SqlExpr> expr;
    }
    
}

#endregion


}
