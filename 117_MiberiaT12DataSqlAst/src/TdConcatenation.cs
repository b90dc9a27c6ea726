using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents a sql concatenation operation using || operator.  
/// </summary>
/// <remarks>
/// RULE #R29: All Ast classes must inherit from some class associated to the SQL Language
/// (in this case <see cref="TdCalculationOperation"/>.  
/// Each one of all possible Sql construct must have a class representing it. In this case
/// this class represents the str_exp rule. 
/// </remarks>
public partial class TdConcatenation : TdCalculationOperation
{
    #region Constants

    /// <summary>
    /// Name given to <see cref="TdConcatenation"/> nodes.
    /// </summary>
    public new const string NodeName = "Concatenation";

    /// <summary>
    /// Created on first read of Factory and reused afterwards; the lazy null check is not
    /// synchronized, so two threads reading Factory at the same moment can each build a
    /// NodeFactory, which is harmless because the factory holds no state of its own.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer Key, so it ties stored data to this node type; it must stay
    /// unique among serializers and must not change, or previously written trees will no longer map
    /// back to TdConcatenation.
    /// </summary>
    private const long uniqueKey = 639276723623829134L;

    #endregion

    #region Member Properties

    /// <summary>
    /// Grammar-facing alias of Operator; the serializer and Copy read Operator directly, so both
    /// names always give the same token.
    /// </summary>
    public TdOperator T12CONCAT => Operator;
    
    /// <summary>
    /// Gets the precedence of the operation.
    /// </summary>
    protected override Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Additive;

    /// <summary>
    /// Indicates whether this concatenation was created from identifier splitting.
    /// </summary>
    public bool FromIdentifierSplit { get; set; }

    #endregion

    #region Construction and Initialization

    /// <summary>
    /// RULE #R2: Every class of Ast must has at least one constructor.
    /// RULE #R3: Every constructor has to be marked with <see cref="ExcludeFromCodeCoverageAttribute"/> for syntax
    /// completion of the QGen using the T4 Templates.
    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// <param name="left">
    /// represents the <see cref="TdConcatenation.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdConcatenation.T12CONCAT"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdConcatenation.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdConcatenation(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

    /// <summary>
    /// Runs inside the constructor initializer so null members are rejected before the base
    /// constructor sees them; its return value is always true, which lets it sit in a conditional
    /// expression that passes left through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right)
    {
        // Checks in the order Left, Operator, Right and reports only the first null, so with both
        // Left and Right null the exception names "Left". The object casts make the comparisons
        // reference checks that skip any overloaded equality operator.
        string nullMember = (object)left == null ? "Left" : (object)@operator == null ? "Operator" : (object)right == null ? "Right" : null;

        if(nullMember != null)
        {
            // The member name is passed as the parameter name, so callers can tell which child was
            // missing from ArgumentNullException.ParamName.
            throw new System.ArgumentNullException(nullMember, "TdConcatenation must not contain null members.");
        }

        // Reaching this line means all three members are non-null.
        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// <param name="left">
    /// represents the <see cref="TdConcatenation.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdConcatenation.T12CONCAT"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdConcatenation.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdConcatenation(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// Represents a sql concatenation operation using || operator. 
    /// <param name="left">
    /// represents the <see cref="TdConcatenation.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdConcatenation.T12CONCAT"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdConcatenation.Right"/> member
    /// </param>
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdConcatenation(Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// Represents a sql concatenation operation using || operator. 
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// <param name="left">
    /// represents the <see cref="TdConcatenation.Left"/> member
    /// </param>
    /// <param name="operator">
    /// represents the <see cref="TdConcatenation.T12CONCAT"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdConcatenation.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdConcatenation(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr left, TdOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) :
        base(ref locationInfo, left, @operator, right) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// </summary>
    /// <param name="isError">
    /// Was used to make nodes that work as Errors. Never used but left for backwards compatibility.
    /// All nodes of Errors should use the ErrorAst infrastructure.
    /// </param>
    [ExcludeFromCodeCoverage]
    protected TdConcatenation(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// Represents a sql concatenation operation using || operator. 
    /// </summary>
    /// <param name="text">
    /// represents the <see cref="PlainAtom.Text"/> member
    /// </param>
    [ExcludeFromCodeCoverage]
    protected internal TdConcatenation(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// Represents a sql concatenation operation using || operator. 
    /// <param name="locationInfo">
    /// Represents information about a position in the source code.
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdConcatenation(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

    /// <summary>
    /// RULE #R16: The rest of the constructors for a class of Ast must be protected, they can not
    /// have any public visibility.
    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="TdConcatenation"/> class.
    /// </summary>
    /// <remarks>
    /// Constructor private only to be used by the Serialization.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected TdConcatenation(PlainAtom node) : base(node) { }

    #endregion

    #region Visitor Accept
    /// <summary>
    /// The type of the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.Concatenation;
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
        // Slot order Left, Operator, Right must match SlotCount and the order WriteChildren uses;
        // reordering one without the others changes how children are walked.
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
    internal class Serializer : CompoundSerializer<TdConcatenation>
    {
        /// <summary>
        /// Links this serializer to the node type through the class constant; the MEF Export
        /// attribute is how the serializer gets discovered.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written in the same order that CreateObject reads them back; the two
        /// methods must always change together.
        /// </summary>
        protected override void WriteChildren(TdConcatenation node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// The three Read calls are evaluated left to right as arguments, which matches the write
        /// order Left, Operator, Right.
        /// </summary>
        protected override TdConcatenation CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips MemberValidation, so a stream with a null
            // child builds a node instead of throwing here; a child of the wrong type fails on the
            // cast with InvalidCastException.
            return new TdConcatenation((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// RULE #R8: Every class of Ast must has a Factory. The factory will be used to create its
    /// builder object, which will be used by all the back-end stages, and the front-end.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdConcatenation, Builder>
    {
        /// <summary>
        /// Error nodes go through the isError constructor and carry only a source position, with no
        /// children.
        /// </summary>
        protected override TdConcatenation CreateErrorNode(ref LocationInfo location)
        {
            return new TdConcatenation(ref location);
        }

        protected override TdConcatenation CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdConcatenation(text);
        }

        public override Builder CreateBuilder(TdConcatenation node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Returns the Factory(a singleton) associated to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<TdConcatenation, Builder> Factory => factory ?? (factory = new());

    /// <summary>
    /// RULE #R9: Every class of Ast must has a nested Builder class. This class will allow
    /// to create new instances of its parent class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdConcatenation>
    {
        public override int TypeId => TdConstants.Concatenation;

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
            // Null is rejected at assignment time, so a builder never holds a null Left that was
            // set explicitly; an unset member can still be null and fails later in BuildImpl.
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
            // The static lambda returns a reference to the field itself, so the proxy reads and
            // writes this builder's left member directly, not a copy of it.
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

        /// <summary>
        /// RULE #R19: Each Builder class of an Ast node must have a constructor with an argument
        /// of type T. This constructor will initialize each one of the members shown in R17 with
        /// the un-builded version of T and with info about the nodes it is replaced by(siblings).
        /// </summary>
        public Builder(TdConcatenation origin = null) : base(origin)
        {
            // A builder made without an origin starts with both members empty and depends on
            // BuildImpl to report any that are still missing.
            if (origin != null)
            {
                // Only Left and Right are seeded; the operator token is not a builder member, so
                // it always comes from Origin when copying, or from TdEmit when building from
                // scratch.
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        /// <summary>
        /// RULE #R18: If for a given node T in the grammar it doesn't has any replacements, then
        /// its builder must have the members shown in R17b unanitialized. Otherwise, it has to
        /// have them initialized. 
        /// </summary>
        /// <returns></returns>
        protected override TdConcatenation BuildImpl()
        {
            // Builders created from an existing node copy it, which keeps its operator and source
            // position and passes the copy tracker token along.
            if (Origin != null)
            {       
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }
            try
            {
                // The new-node path attaches the builder's comments; the Origin path above does
                // not pass Comments.
                return TdEmit.Instance.Concatenation(left.GetValue(), right.GetValue(), Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A null member from TdEmit is turned into the builder's missing-member exception,
                // so callers see which member was not set instead of a bare ArgumentNullException.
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
    /// represents the <see cref="TdConcatenation.Left"/> member
    /// </param>
    /// <param name="right">
    /// represents the <see cref="TdConcatenation.Right"/> member
    /// </param>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdConcatenation Copy(Miberia.AnsiSql.AST.SqlExpr left = null, Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the current child", so Copy cannot be used to clear a
        // member; Copy() with no arguments duplicates the node with the same children.
        TdConcatenation duplicate = TdEmit.Instance.CreateConcatenation(left ?? Left, Operator, right ?? Right);
        // Must run after the duplicate exists so its source position can be tracked against this
        // node.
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
        // Unlike Copy, the operator also goes through ctx.Apply here, so a replacer can swap the
        // operator token as well as the operands.
        return TdEmit.Instance.CreateConcatenation(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
    }

    #endregion
}
