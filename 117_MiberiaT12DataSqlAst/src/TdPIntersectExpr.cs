using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <remarks>
/// <para> Original Grammar: </para>
/// <code>
/// P_INTERSECT
/// : '.'
/// ;
/// </code>
/// </remarks>
[GrammarElement("P_INTERSECT", true, false)]
[Category("Operator", true, false)]
public partial class TdPIntersectExpr : TdCalculationOperation
{
    #region Constants

    /// <summary>
    /// Name given to <see cref="TdPIntersectExpr"/> nodes.
    /// </summary>
    public new const string NodeName = "PIntersectExpr";

    /// <summary>
    /// Created on first read of Factory and reused afterwards; the lazy null check is not
    /// synchronized, so concurrent first reads can each build a NodeFactory, which is harmless
    /// because the factory holds no state of its own.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer Key; it must stay unique among serializers and must not change,
    /// or stored trees will no longer deserialize as TdPIntersectExpr.
    /// </summary>
    private const long uniqueKey = 639276723623830583L;

    #endregion

    #region Member Properties

    /// <summary>
    /// Grammar-facing alias of Operator; Copy and WriteChildren use this name and GetSlot uses
    /// Operator, and both always give the same token.
    /// </summary>
    public TdOperator PIntersect => Operator;
    
    /// <summary>
    /// Gets the precedence of the operation.
    /// </summary>
    protected override Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Additive;

    #endregion

    #region Construction and Initialization

    /// <summary>
    /// RULE #R2: Every class of Ast must has at least one constructor.
    /// RULE #R3: Every constructor has to be marked with <see cref="ExcludeFromCodeCoverageAttribute"/> for syntax
    /// completion of the QGen using the T4 Templates.
    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="left">
    /// represents the <see cref="TdPIntersectExpr.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdPIntersectExpr.PIntersect"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdPIntersectExpr.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdPIntersectExpr(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

    /// <summary>
    /// Runs inside the constructor initializer so null members are rejected before the base
    /// constructor runs; its return value is always true, so left passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right)
    {
        // Checks Left, then Operator, then Right and reports only the first null, using reference
        // comparisons that skip any overloaded equality operator.
        string nullMember = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;

        if(nullMember != null)
        {
            // The member name becomes ParamName, so callers can tell which child was missing.
            throw new System.ArgumentNullException(nullMember, "TdPIntersectExpr must not contain null members.");
        }

        // Reaching this line means all three members are non-null.
        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="left">
    /// represents the <see cref="TdPIntersectExpr.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdPIntersectExpr.PIntersect"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdPIntersectExpr.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdPIntersectExpr(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="left">
    /// represents the <see cref="TdPIntersectExpr.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdPIntersectExpr.PIntersect"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdPIntersectExpr.Right"/> member
    /// </param>
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdPIntersectExpr(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// <param name="left">
    /// represents the <see cref="TdPIntersectExpr.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdPIntersectExpr.PIntersect"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdPIntersectExpr.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdPIntersectExpr(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) :
        base(ref locationInfo, left, @operator, right) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// </summary>
    /// <param name="isError">
    /// Was used to make nodes that work as Errors. Never used but left for backwards compatibility.
    /// All nodes of Errors should use the ErrorAst infrastructure.
    /// </param>
    [ExcludeFromCodeCoverage]
    protected TdPIntersectExpr(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="text">
    /// represents the <see cref="PlainAtom.Text"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdPIntersectExpr(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdPIntersectExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

    /// <summary>
    /// RULE #R16: The rest of the constructors for a class of Ast must be protected, they can not
    /// have any public visibility.
    /// <summary>
    /// Initializes a new instance of the <see cref="TdPIntersectExpr"/> class.
    /// </summary>
    /// <remarks>
    /// Constructor private only to be used by the Serialization.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TdPIntersectExpr(PlainAtom node) : base(node) { }

    #endregion

    #region Visitor Accept
    /// <summary>
    /// The type of the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.PIntersectExpr;
    #endregion

    #region Serialization
    /// <summary> 
    /// Returns the subnode associated with the specified index.
    /// If the index isout of the bounds, an ArgumentException 
    /// should be thrown. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match SlotCount and WriteChildren: Left, operator, Right.
        switch(index)
        {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return slot.Fill(Right);
            // Any index outside 0 to 2 is rejected, including negative values.
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Number of subnodes in the class.
    /// </summary>
    /// 
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    #endregion

    #region Builder and Serializer
    /// <summary>
    /// RULE #R37: Each non-token class of Ast must have a nested <see cref="Serializer"/> class.
    /// </summary>
    /// 
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdPIntersectExpr>
    {
        /// <summary>
        /// Links this serializer to the node type; the MEF Export attribute is how it gets
        /// discovered.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write order Left, PIntersect, Right must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(TdPIntersectExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.PIntersect);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// The arguments are evaluated left to right, which matches the write order.
        /// </summary>
        protected override TdPIntersectExpr CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips MemberValidation, so null children from the
            // stream are not rejected here; a child of the wrong type fails on the cast.
            return new TdPIntersectExpr((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// RULE #R8: Every class of Ast must has a Factory. The factory will be used to create its
    /// builder object, which will be used by all the back-end stages, and the front-end.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdPIntersectExpr, Builder>
    {
        /// <summary>
        /// Error nodes carry only a source position, with no children.
        /// </summary>
        protected override TdPIntersectExpr CreateErrorNode(ref LocationInfo location)
        {
            return new TdPIntersectExpr(ref location);
        }

        protected override TdPIntersectExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdPIntersectExpr(text);
        }

        public override Builder CreateBuilder(TdPIntersectExpr node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Returns the Factory(a singleton) associated to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<TdPIntersectExpr, Builder> Factory => factory ?? (factory = new());

    /// <summary>
    /// RULE #R9: Every class of Ast must has a nested Builder class. This class will allow
    /// to create new instances of its parent class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdPIntersectExpr>
    {
        #region Members

        public override int TypeId => TdConstants.PIntersectExpr;

        /// <summary>
        /// RULE #R17: For each node(T) in the rule in the grammar, this class must have two
        /// members.
        ///     a. A T field, which represent the node and initially has no value.
        ///     b. A BaseBuilder`1.NodeMembers`1 field, which represents info about
        ///       the token; if node T is replaceable by other rule, then it must hold
        ///       information about all nodes it is replaceable(the sibling nodes). Initially,
        ///       both of these fields must be leave unintialized.
        /// </summary>

        Member<Miberia.AnsiSql.AST.SqlExpr> left;
        public Miberia.AnsiSql.AST.SqlExpr Left
        {
            get => left.Value;
            // An explicit null assignment throws straight away; a member that was never set is
            // reported later by BuildImpl.
            set => left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref left);
        }

        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            left.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot()
        {
            // The static lambda returns a reference to the field, so the proxy edits this
            // builder's member directly.
            return CreateMemberProxy(this, static(builder) => ref builder.left);
        }

        Member<Miberia.AnsiSql.AST.SqlExpr> right;
        public Miberia.AnsiSql.AST.SqlExpr Right
        {
            get => right.Value;
            // Same rule as Left: an explicit null assignment throws straight away.
            set => right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref right);
        }

        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            right.SetBuilder(builder, this);
        }

        public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot()
        {
            return CreateMemberProxy(this, static(builder) => ref builder.right);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// RULE #R19: Each Builder class of an Ast node must have a constructor with an argument
        /// of type T. This constructor will initialize each one of the members shown in R17 with
        /// the un-builded version of T and with info about the nodes it is replaced by(siblings).
        /// </summary>
        public Builder(TdPIntersectExpr origin = null) : base(origin)
        {
            // Without an origin both members start empty.
            if (origin != null)
            {
                // Only the operands are seeded; the operator token always comes from Origin or
                // from TdEmit.
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        #endregion

        /// <summary>
        /// RULE #R18: If for a given node T in the grammar it doesn't has any replacements, then
        /// its builder must have the members shown in R17b unanitialized. Otherwise, it has to
        /// have them initialized. 
        /// </summary>
        /// <returns></returns>
        protected override TdPIntersectExpr BuildImpl()
        {
            // Copying from Origin keeps its operator and source position; the builder's Comments
            // are attached only on the new-node path below.
            if (Origin != null)
            {       
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.PIntersectExpr(left.GetValue(), right.GetValue(), Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // Turns a null member into the builder's missing-member exception, so callers see
                // which member was not set.
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion

    #region Copy
    /// <summary>
    /// RULE #R39: To be able to track faster the <see cref="LocationInfo"/> inside an <see cref="Ast"/>.
    /// All child classes need to implement <see cref="CopyCalculationOperation"/> and <see cref="CopyBinaryOperation"/>
    /// from the parent class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdCalculationOperation CopyCalculationOperation(global::Miberia.AnsiSql.AST.SqlExpr left, global::Miberia.AnsiSql.AST.SqlExpr right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        // Both base copy hooks forward to the typed Copy, so every copy route goes through the
        // same location tracking.
        return Copy(left, right, trackerTokenSource);
    }

    /// <summary>
    /// RULE #R38: Every class of Ast must has a implementation of Copy. When a node is copied
    /// its <see cref="LocationInfo"/> info is transfered to the new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdBinaryOperation CopyBinaryOperation(global::Miberia.AnsiSql.AST.SqlExpr left, global::Miberia.AnsiSql.AST.SqlExpr right, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(left, right, trackerTokenSource);
    }

    /// <summary>
    /// RULE #R38: Every node must has a implementation of Copy. When a node is copied
    /// its <see cref="LocationInfo"/> info is transfered to the new node. Also if the
    /// parameters are not specify, then the node will use its current value of the members. 
    /// <param name="left">
    /// represents the <see cref="TdPIntersectExpr.Left"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdPIntersectExpr.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPIntersectExpr Copy(Miberia.AnsiSql.AST.SqlExpr left = null, Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy cannot clear a member.
        TdPIntersectExpr duplicate = TdEmit.Instance.CreatePIntersectExpr(left ?? Left, PIntersect, right ?? Right);
        // Runs after the duplicate exists so its source position can be tracked against this node.
        TrackCopy(duplicate, trackerTokenSource);
        return duplicate;
    }

    /// <summary>
    /// RULE #R38: Every node must implement <see cref="Compound.Replace(ReplacerContext)"/>.
    /// When a node is replaced its <see cref="LocationInfo"/> info is transfered to it into the new node. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, the operator is also passed through ctx.Apply here, so a replacer can swap
        // it.
        return TdEmit.Instance.CreatePIntersectExpr(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
    }

    #endregion

}
