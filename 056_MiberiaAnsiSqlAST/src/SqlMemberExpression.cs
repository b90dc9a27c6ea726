using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Member Expression.
  /// </summary>
  [GrammarElementAttribute("MEMBER / NOT MEMBER", true, false)]
  [Category("Operator", true, false)]
  public class SqlMemberExpression : SqlCalculationOperation
  {
    /// <summary>
    /// The <c>NOT</c> section if it exists.
    /// </summary>
    [AfterAttribute("Left")]
    public readonly Option<SqlNotKeywordBase> Not;

    /// <summary>
    /// The <c>OF</c> keyword.
    /// </summary>
    [AfterAttribute("Operator")]
    public readonly SqlKeyword Of;

    /// <summary>
    /// Name of the node.
    /// </summary>
    public const string NodeName = "MemberExpression";

    /// <summary>
    /// The <c>MEMBER</c> operator.
    /// </summary>
    [AfterAttribute("Not")]
    public SqlOperator Member
    {
      // Member is only an alias for the base Operator, so the operator is stored once. Slots,
      // copies and serialization all go through Operator.
      get { return Operator; }
    }

    /// <summary>
    /// Last binding level of the precedence
    /// </summary>
    protected internal override Precedence Precedence
    {
      get { return Precedence.Assignment; }
    }

    /// <summary>
    /// Generate a new member expression based on his children.
    /// </summary>
    /// <param name="left">Left Expression.</param>
    /// <param name="not">Not Keyword.</param>
    /// <param name="operator">Member operator.</param>
    /// <param name="right">Right Expression.</param>
	/// <param name="of">Of keyword.</param>
    [ExcludeFromCodeCoverage]
    internal SqlMemberExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right) //Left Not Operator Right
      : this(MemberValidation(left, @operator, of, right) ? left : default(SqlExpr), not, @operator, of, right, 0)
    {
    }

    /// <summary>
    /// Checks that none of the required members is null.
    /// </summary>
    /// <param name="left">Left Expression.</param>
    /// <param name="operator">Member operator.</param>
    /// <param name="right">Right Expression.</param>
    /// <param name="of">Of Keyword.</param>
    /// <returns>True when all members are present.</returns>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlKeyword of, SqlExpr right)
    {
#       pragma warning disable 162
      // Picks the name of the first missing member, checked in the order Left, Operator, Of,
      // Right, so only the first null is ever reported. When all four are present, the ternary
      // chain yields a null string. Not is not checked because an empty option is a valid value
      // meaning no NOT.
      switch ( ( left==null /*leftIsNull*/ ) ? "Left" : 
        ( @operator==null /*operatorIsNull*/ ) ? "Operator" : 
        ( of==null /*ofIsNull*/ ) ? "Of" : 
        ( right==null /*rightIsNull*/ ) ? "Right" : 
        default(string) /*NoError*/ )
      {
        // A null switch value matches no case label, so it lands here and falls through to return
        // true. The default label can sit before the cases because C# matches by value, not by
        // position.
        default: break;
        #pragma warning restore 162
        case /*leftIsNull*/ "Left" : throw new ArgumentNullException("Left", "SqlMemberExpression must not contain null members.");
        case /*operatorIsNull*/ "Operator" : throw new ArgumentNullException("Operator", "SqlMemberExpression must not contain null members.");
        case /*ofIsNull*/ "Of" : throw new ArgumentNullException("Of", "SqlMemberExpression must not contain null members.");
        case /*rightIsNull*/ "Right" : throw new ArgumentNullException("Right", "SqlMemberExpression must not contain null members.");
      }
      // Always true when reached. Callers use it in a ternary so the check runs before the base
      // constructor gets the children. A missing member throws before any state is assigned.
      return true;
    }

    /// <summary>
    /// Generate a new member expression based on his children.
    /// </summary>
    /// <param name="left">Left Expression.</param>
    /// <param name="not">Not Keyword.</param>
    /// <param name="operator">Member operator.</param>
    /// <param name="right">Right Expression.</param>
    /// <param name="of">Of Keyword.</param>
    [ExcludeFromCodeCoverage]
    protected SqlMemberExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right, int __filler) //Left Not Operator Right
      : base(left, @operator, right, 0)
    {
      // The base constructor only takes Left, Operator and Right, so Not and Of must be stored
      // here. This overload skips MemberValidation, so callers such as the serializer must supply
      // complete children themselves.
      Not = not;
      Of = of;
    }

    /// <summary>
    /// Generate a new member expression based on his children.
    /// </summary>
    /// <param name="left">Left Expression.</param>
    /// <param name="not">Not Keyword.</param>
    /// <param name="operator">Member operator.</param>
    /// <param name="right">Right Expression.</param>
    /// <param name="locationInfo">Source code location info.</param>
    /// <param name="of">Of keyword.</param>
    [ExcludeFromCodeCoverage]
    internal SqlMemberExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right, ref LocationInfo locationInfo) //Left Not Operator Right
      : this(ref locationInfo, MemberValidation(left, @operator, of, right) ? left : default(SqlExpr), not, @operator, of, right)
    {

    }

    /// <summary>
    /// Generate a new member expression based on his children.
    /// </summary>
    /// <param name="locationInfo">Source code location info.</param>
    /// <param name="left">Left Expression.</param>
    /// <param name="not">Not Keyword.</param>
    /// <param name="operator">Member operator.</param>
    /// <param name="right">Right Expression.</param>
    /// <param name="of">Of keyword.</param>
    [ExcludeFromCodeCoverage]
    protected SqlMemberExpression(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlKeyword of, SqlExpr right) //Left Not Operator Right
      : base(ref locationInfo, left, @operator, right)
    {
      // Same as the filler overload: the base constructor never sees Not or Of, so they are
      // assigned after it returns.
      Not = not;
      Of = of;
    }

    /// <summary>
    /// Creates an invalid node.
    /// </summary>
    /// <param name="locationInfo">Source code location.</param>
    /// <param name="isError">Error flag.</param>
    [ExcludeFromCodeCoverage]
    protected SqlMemberExpression(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Creates an error node.
    /// </summary>
    /// <param name="text">String representation of the node.</param>
    [ExcludeFromCodeCoverage]
    protected internal SqlMemberExpression(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Creates an invalid node.
    /// </summary>
    /// <param name="locationInfo">Source code location.</param>
    [ExcludeFromCodeCoverage]
    protected internal SqlMemberExpression(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {

    }

    /// <summary>
    /// Creates an error node.
    /// </summary>
    /// <param name="node">The plain representation of the error.</param>
    [ExcludeFromCodeCoverage]
    protected SqlMemberExpression(PlainAtom node)
      : base(node)
    {
    }

    /// <summary>
    /// Obtains the AST type of the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.MemberExpression; } }

    /// <summary>
    /// Gets or creates the slot referenced by the index.
    /// </summary>
    /// <param name="index">Index of the requested slot.</param>
    /// <param name="slot">Buffer to be used to create the slot.</param>
    /// <returns>The filled slot.</returns>
    /// <exception cref="ArgumentException">If the index is not valid</exception>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order is Left, Not, Operator, Of, Right. This follows the source text order and
      // matches the AfterAttribute chain on the members. Slot consumers depend on it, so it must
      // stay in sync with SlotCount and with the serializer order.
      switch(index)
      {
        case 0: return slot.Fill(Left);
        // Not is an option, so it fills the slot through the option itself rather than through
        // slot.Fill. An absent NOT still occupies index 1.
        case 1: return Not.Fill(ref slot);
        case 2: return slot.Fill(Operator);
        case 3: return slot.Fill(Of);
        case 4: return slot.Fill(Right);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Gets the amount of slots this node has.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Cached node factory instance.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Node factory instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlMemberExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Attribute that contains the serialization unique key.
    /// </summary>
    private const long uniqueKey = 639276723486121747; //MemberExpression

    /// <summary>
    /// The class serializer for this type of node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlMemberExpression>
    {
      /// <summary>
      /// Overrides the KeyAttribute. Indicates the unique identifier to this node type.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Overrides how to serialize the special children.
      /// </summary>
      /// <param name="node">Node to be serialized.</param>
      /// <param name="ctx">Serialization context.</param>
      protected override void WriteChildren(SqlMemberExpression node, SerializerContext ctx)
      {
        // The write order here must match the read order in CreateObject exactly. Swapping any two
        // writes would make deserialization cast the wrong child.
        ctx.Write(node.Left);
        // The option serializes itself, so an absent NOT still leaves a marker that Option.Read
        // can consume on the way back.
        node.Not.Serialize(ctx);
        ctx.Write(node.Operator);
        ctx.Write(node.Of);
        ctx.Write(node.Right);
      }

      /// <summary>
      /// Overrides how to create the node.
      /// </summary>
      /// <param name="ctx">Serialization context.</param>
      protected override SqlMemberExpression CreateObject(SerializerContext ctx)
      {
        // Reads the children in the same order WriteChildren wrote them. It uses the filler
        // constructor, so no null check runs on deserialized children.
        return new SqlMemberExpression((SqlExpr)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlOperator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }//CreateObject

    }//Serializer

    /// <summary>
    /// Node factory helper class
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlMemberExpression, Builder>
    {
      /// <summary>
      /// Implements the custructor of the erroneous nodes.
      /// </summary>
      /// <param name="location">Source Code location.</param>
      /// <returns>An erroneous node of the class.</returns>
      protected override SqlMemberExpression CreateErrorNode(ref LocationInfo location)
      {
        return new SqlMemberExpression(ref location);
      }

      /// <summary>
      /// Implements the custructor of the erroneous nodes.
      /// </summary>
      /// <param name="text">The sequence of atoms that formed the node.</param>
      /// <returns>An erroneous node of the class.</returns>
      protected override SqlMemberExpression CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlMemberExpression(text);
      }

      /// <summary>
      /// Implements the node builder creation of the nodes.
      /// </summary>
      /// <param name="node">Node origin.</param>
      /// <returns>A new builder object.</returns>
      public override Builder CreateBuilder(SqlMemberExpression node)
      {
        return new Builder(node);
      }
    }//NodeFactory

    /// <summary>
    /// Copies a node without specifying any children.
    /// </summary>
    /// <param name="left">New left node to use.</param>
    /// <param name="right">New right node to use.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    /// <returns>The copied node.</returns>
    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
      // An empty nullable option means "keep the current Not". This path can replace Left and
      // Right only, and it preserves the NOT.
      return Copy(left, new Option<SqlNotKeywordBase>?(), right, trackerTokenSource);
    }

    /// <summary>
    /// Copies a node without specifying any children.
    /// </summary>
    /// <param name="left">New left node to use.</param>
    /// <param name="right">New right node to use.</param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    /// <returns>The copied node.</returns>
    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
    {
      // Same as CopyCalculationOperation: only Left and Right change, and the original Not is
      // kept.
      return Copy(left, new Option<SqlNotKeywordBase>?(), right, trackerTokenSource);
    }

    /// <summary>
    /// Copy the current node using the new specified children.
    /// </summary>
    /// <param name="left">New left node to use. When null the original is used.</param>
    /// <param name="not">New not node to use. When null the original is used.</param>
    /// <param name="right">New right node to use. When null the original is used.</param>
    /// <returns>The copied node.</returns>
    [ExcludeFromCodeCoverage]
    public SqlMemberExpression Copy(SqlExpr left=default(SqlExpr), Option<SqlNotKeywordBase>? not=default(Option<SqlNotKeywordBase>?), SqlExpr right=default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource=default(ICopyTrackerTokenSource))
    {
      // A null argument keeps the corresponding child from this node. Operator and Of are always
      // taken from this node, because Copy offers no way to replace them. Not is nullable so that
      // an empty option (drop the NOT) can be told apart from null (keep the current one).
      var _ret = SqlEmit.Instance.CreateMemberExpression((left ?? Left), (not == null ? Not : not.Value), Operator, Of, (right ?? Right));
      // Records the new node against this one through the tracker token source, after the node is
      // created.
      TrackCopy(_ret, trackerTokenSource);
      return _ret;
    }

    /// <summary>
    /// This function receives the node being copied, the new replacement
    /// and a copy of the tree being replaced (could be of the same type
    /// of the receiver node)
    /// </summary>
    /// <param name="ctx">Node Replacement Context.</param>
    /// <returns>Node Copy.</returns>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, Replace passes every child through the context, including Operator and Of, so
      // any of the five can be substituted.
      return SqlEmit.Instance.CreateMemberExpression(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlNotKeywordBase>(Not), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlKeyword>(Of), ctx.Apply<SqlExpr>(Right));
    }//Replace

    /// <summary>
    /// Provides a builder for the type SqlMemberExpression
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlMemberExpression>
    {
      private BaseBuilder.Member<SqlExpr> left;
      private BaseBuilder.Member<SqlNotKeywordBase> not;
      private BaseBuilder.Member<SqlExpr> right;

      /// <summary>
      /// Generates a new builder for the current node.
      /// </summary>
      /// <param name="origin">The Node to be copied.</param>
      public Builder(SqlMemberExpression origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          left.Value = origin.Left;
          // Not is taken only when present. Otherwise the member stays unset and a node built from
          // this builder carries over no NOT value.
          if (origin.Not.HasValue) not.Value = origin.Not.Value;
          right.Value = origin.Right;
        }
      }

      /// <summary>
      /// Get the type Id of the token.
      /// </summary>
      public override int TypeId { get { return SqlConstants.MemberExpression; } }

      /// <summary>
      /// Gets or sets the current value of the Left Child.
      /// </summary>
      public SqlExpr Left
      {
        get { return left.Value; }
        set 
        {
          // Left is a required child of the node, so the builder rejects null at once instead of
          // failing later in BuildImpl.
          if (value == null)
          {
            throw new ArgumentNullException("value", "Left value can't be null.");
          }
          // Passing this lets the member be bound to this builder.
          left.SetValue(value, this);
        }
      }

      /// <summary>
      /// Gets or creates a builder for the Left child.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <typeparam name="TBuilder">Builder type.</typeparam>
      /// <param name="factory">Factory that created the origin node.</param>
      /// <returns>The Left child builder.</returns>
      public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder: BaseBuilder,IAstBuilder<TNode>
      { return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left); }

      /// <summary>
      /// Sets the specified <paramref name="builder" /> for the Left.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <param name="builder">The Left builder.</param>
      public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      { left.SetBuilder(builder, this); }

      /// <summary>
      /// Gets the slot associated with this child.
      /// </summary>
      /// <returns>The slot proxy accessor to the child.</returns>
      public MemberProxy<SqlExpr> GetLeftSlot()
      {
        // The ref-returning lambda gives the proxy the builder's own field rather than a copy, so
        // writes through the proxy change this builder.
        return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.left);
      }

      /// <summary>
      /// Gets or sets the current value of the Not Child.
      /// </summary>
      public SqlNotKeywordBase Not
      {
        get { return not.Value; }
        // Unlike Left and Right, null is accepted here, because Not is optional.
        set { not.SetValue(value, this); }
      }

      /// <summary>
      /// Gets or creates a builder for the Not child.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <typeparam name="TBuilder">Builder type.</typeparam>
      /// <param name="factory">Factory that created the origin node.</param>
      /// <returns>The Not child builder.</returns>
      public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlNotKeywordBase
        where TBuilder: BaseBuilder,IAstBuilder<TNode>
      { return ((IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref not); }

      /// <summary>
      /// Sets the specified <paramref name="builder" /> for the Not.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <param name="builder">The Not builder.</param>
      public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
      { not.SetBuilder(builder, this); }

      /// <summary>
      /// Gets the slot associated with this child.
      /// </summary>
      /// <returns>The slot proxy accessor to the child.</returns>
      public MemberProxy<SqlNotKeywordBase> GetNotSlot()
      {
        return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, (Builder builder) => ref builder.not);
      }

      /// <summary>
      /// Gets or sets the current value of the Right Child.
      /// </summary>
      public SqlExpr Right
      {
        get { return right.Value; }
        set 
        {
          // Right is required, so the same rule as Left applies: null is rejected at assignment.
          if (value == null)
          {
            throw new ArgumentNullException("value", "Right value can't be null.");
          }
          right.SetValue(value, this);
        }
      }

      /// <summary>
      /// Gets or creates a builder for the Right child.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <typeparam name="TBuilder">Builder type.</typeparam>
      /// <param name="factory">Factory that created the origin node.</param>
      /// <returns>The Right child builder.</returns>
      public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder: BaseBuilder,IAstBuilder<TNode>
      { return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right); }

      /// <summary>
      /// Sets the specified <paramref name="builder" /> for the Right.
      /// </summary>
      /// <typeparam name="TNode">Node type of the target builder.</typeparam>
      /// <param name="builder">The Right builder.</param>
      public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      { right.SetBuilder(builder, this); }

      /// <summary>
      /// Gets the slot associated with this child.
      /// </summary>
      /// <returns>The slot proxy accessor to the child.</returns>
      public MemberProxy<SqlExpr> GetRightSlot()
      {
        return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.right);
      }

      /// <summary>
      /// This function checks for the current values in the builder and returns the new node
      /// instance using the provided origin.
      /// </summary>
      /// <returns>The new built node.</returns>
      protected override SqlMemberExpression BuildImpl()
      {
        // With an origin, the node is copied so Operator, Of and tracking come from the origin.
        // For Not, a nested builder takes priority: when one is set, its built result is used;
        // otherwise the stored value is used.
        if (Origin != null) return Origin.Copy(left.GetValue(), Option.New<SqlNotKeywordBase>(((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value), right.GetValue(), CopyTrackerToken);
        // Without an origin, the node is created from scratch. A null Left or Right surfaces as
        // ArgumentNullException and is rethrown as the builder's missing-member exception.
        try
        { return SqlEmit.Instance.MemberExpression(left.GetValue(), right.GetValue(), ((IBuilder<SqlNotKeywordBase>)not.Builder)?.Build() ?? not.Value, Comments); }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }//Builder
  }
}
