/*
 * Holds the LIKE expression node's constructors, child slot layout, copying, serialization and
 * builder. The constructors reject a null left operand, operator or right operand, while the NOT
 * keyword and the escape specifier are optional and held as Option values. The five children are
 * always handled in one order (left, NOT, operator, right, escape) by GetSlot, the serializer's
 * write and read steps and Replace, so a change to one of them must be made in all of them. Copy,
 * Replace and the Builder each produce a new node through SqlEmit.Instance instead of changing an
 * existing one.
 */
namespace Miberia.AnsiSql.AST {
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;

  using System.ComponentModel.Composition;
  

  /// <summary><para>Like expression, looks like regexp expression</para></summary>
  //Code Generator ignores diagnostic warnings because it does not manage namespaces properly
  #pragma warning disable 1591

  public partial class SqlLikeExpression : SqlCalculationOperation  {
    
    
    /// <summary>
    /// Checks the required members inside the constructor initializer, before any base constructor
    /// runs; MemberValidation either returns true or throws, so the null branch of the conditional
    /// is never taken, and the trailing 0 selects the protected overload below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLikeExpression(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator @operator, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
    : this((MemberValidation(left, @operator, right) ? left : null), @not, @operator, right, escapeSpecifier, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
    {
      // Picks the first null member in the order Left, Operator, Right, so a non-null left with
      // both operator and right null reports "Operator"; NOT and the escape specifier are Option
      // values and are not checked.
      string argName = (left == null) ? "Left" : (@operator == null) ? "Operator" : (right == null) ? "Right" : null;
      if (argName != null)
      {
        throw new ArgumentNullException(argName, $"{nameof(SqlLikeExpression)} must not contain null members.");
      }

      return true;
    }
    
    /// <summary>
    /// The unused int parameter only gives this overload a signature distinct from the internal
    /// one; it skips MemberValidation, which is why the serializer's CreateObject calls it directly
    /// with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLikeExpression(
                  SqlExpr left,
                  Option<SqlNotKeywordBase> @not,
                  SqlOperator @operator,
                  SqlExpr right,
                  Option<SqlEscapeSpecifier> escapeSpecifier,
                  int __filler
                 ) :
      base(left, @operator, right, 0) {
        Not = @not;
        EscapeSpecifier = escapeSpecifier;
      }

    /// <summary>
    /// Same null check as the first constructor, but also carries source location information by
    /// reference to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLikeExpression(
                   SqlExpr left,
                   Option<SqlNotKeywordBase> @not,
                   SqlOperator @operator,
                   SqlExpr right,
                   Option<SqlEscapeSpecifier> escapeSpecifier, ref LocationInfo locationInfo) 
         : this(ref locationInfo,MemberValidation(left, @operator, right) ? left : null,@not,@operator,right,escapeSpecifier) {}

    [ExcludeFromCodeCoverage]
    protected SqlLikeExpression(
                   ref LocationInfo locationInfo,
                   SqlExpr left,
                   Option<SqlNotKeywordBase> @not,
                   SqlOperator @operator,
                   SqlExpr right,
                   Option<SqlEscapeSpecifier> escapeSpecifier) : 
      base(ref locationInfo, left, @operator, right) {
        Not = @not;
        EscapeSpecifier = escapeSpecifier;
      }

    /// <summary>
    /// Builds an error node with the given flag and no children set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLikeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Used by NodeFactory to build an error node from raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLikeExpression(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Always marks the node as an error, passing true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlLikeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlLikeExpression(PlainAtom node) : base(node) { }
    /// <summary>
    /// Builder.TypeId returns the same constant, so both must change together.
    /// </summary>
    protected override int AstType { [ExcludeFromCodeCoverage] get { return SqlConstants.LikeExpression; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Indices 1 and 4 are filled through the Option values themselves rather than slot.Fill,
      // since those children may be absent.
      switch (index) {
        case 0: return slot.Fill(Left);
        case 1: return Not.Fill(ref slot);
        case 2: return slot.Fill(this.Operator);
        case 3: return slot.Fill(Right);
        case 4: return EscapeSpecifier.Fill(ref slot);
      }
      // Any index outside 0 to 4 lands here, matching the SlotCount of 5.
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    protected override int SlotCount { [ExcludeFromCodeCoverage] get { return 5; } }

    #region Node Factory and builder
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    public static new Factory<SqlLikeExpression, Builder> Factory { [ExcludeFromCodeCoverage] get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlLikeExpression, Builder>
     {
      /// <summary>
      /// Error nodes made by the factory use the location and text constructors above.
      /// </summary>
      protected override SqlLikeExpression CreateErrorNode(ref LocationInfo location) { return new SqlLikeExpression(ref location); }
      protected override SqlLikeExpression CreateErrorNode(Sequence<PlainAtom> text) { return new SqlLikeExpression(text); }
      public override Builder CreateBuilder(SqlLikeExpression node) { return new Builder(node); }
    }
    #endregion

    #region Copy methods
    /// <summary>
    /// Passes null for both Option arguments so Copy keeps the current NOT and escape specifier and
    /// only the operands change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(left, default(Option<SqlNotKeywordBase>?),right,default(Option<SqlEscapeSpecifier>?),trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(left, default(Option<SqlNotKeywordBase>?),right,default(Option<SqlEscapeSpecifier>?),trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SqlLikeExpression Copy(SqlExpr left = null, Option<SqlNotKeywordBase>? @not=null, SqlExpr right = null, Option<SqlEscapeSpecifier>? escapeSpecifier=null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null left or right means keep the current operand; the nullable Option wrapper tells
        // "not given" (null) from a supplied Option, which is used as is, so Copy(@not:
        // someOption) replaces NOT with exactly that Option. The operator is always taken from
        // this node.
        SqlLikeExpression result = SqlEmit.Instance.CreateLikeExpression(left ?? Left, @not.HasValue ? @not.Value : Not, Operator, right ?? Right, escapeSpecifier.HasValue ? escapeSpecifier.Value : EscapeSpecifier);
        // Records the new node against the given tracker token source.
        TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every child, including the optional ones, is passed through the replacer context before
      // the new node is built.
      return SqlEmit.Instance.CreateLikeExpression(ctx.Apply<SqlExpr>(Left),ctx.Apply<SqlNotKeywordBase>(Not),ctx.Apply<SqlOperator>(Operator),ctx.Apply<SqlExpr>(Right),ctx.Apply<SqlEscapeSpecifier>(EscapeSpecifier));
    }
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlLikeExpression> {
      /// <summary>
      /// The serializer reports the private constant below as its key.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(SqlLikeExpression node, SerializerContext ctx) {
        // The write order here must match the read order in CreateObject exactly, or children are
        // read back into the wrong members.
        ctx.Write(node.Left);
        node.Not.Serialize(ctx);
        ctx.Write(node.Operator);
        ctx.Write(node.Right);
        node.EscapeSpecifier.Serialize(ctx);
      }

      protected override SqlLikeExpression CreateObject(SerializerContext ctx) {
        // Reads the children in the order they were written and goes through the filler
        // constructor, so no null check runs on deserialized members.
        return new SqlLikeExpression((SqlExpr)ctx.Read()
              , Option<SqlNotKeywordBase>.Read(ctx)
              , (SqlOperator)ctx.Read()
              , (SqlExpr)ctx.Read()
              , Option<SqlEscapeSpecifier>.Read(ctx)
              , 0
              );
      }
    }
    private const long uniqueKey = 639276723486117185;
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLikeExpression> {
        /// <summary>
        /// Seeds the builder from an existing node; NOT and the escape specifier are copied only
        /// when present, so absent ones stay unset, and the operator is not held by the builder at
        /// all.
        /// </summary>
        public Builder(SqlLikeExpression origin = null) : base(origin) {
          if(origin != null){
                  left.Value = origin.Left;
                  if(origin.Not.HasValue) {
                    not.Value = origin.Not.Value;
                  }
                  right.Value = origin.Right;
                  if(origin.EscapeSpecifier.HasValue) {
                    escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                  }
          }
        }
    
      public override int TypeId { get { return SqlConstants.LikeExpression; } } 
    
      private Member<SqlExpr> left;
      /// <summary>Gets or sets <c>left</c> node as <c>SqlExpr</c></summary>
      public SqlExpr Left {
          get { return left.Value; }
          // Left is required, so a null value throws instead of clearing the member.
          set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Left)} value can't be null."), this); }
      }
      /// <summary>Gets builder for <c>left</c> node as <c>SqlExpr</c></summary>
      public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref left);
      }

      /// <summary>Gets builder for <c>left</c> node as <c>SqlExpr</c></summary>
      public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        left.SetBuilder(builder, this);
      }

      /// <summary>Gets member proxy for <c>left</c> node as <c>SqlExpr</c></summary>
      public MemberProxy<SqlExpr> GetLeftSlot() {
        // The static lambda returns a reference to this builder's own field, so the proxy reads
        // and writes the member in place.
        return BaseBuilder.CreateMemberProxy<SqlLikeExpression.Builder, SqlExpr>(this, static (builder) => ref builder.left);
      }

      private Member<SqlNotKeywordBase> not;
      /// <summary>Gets or sets <c>not</c> node as <c>SqlNotKeywordBase</c></summary>
      public SqlNotKeywordBase Not {
          get { return not.Value; }
          // Unlike Left and Right, null is accepted here because NOT is optional.
          set { not.SetValue(value, this); }
      }
      /// <summary>Gets builder for <c>not</c> node as <c>SqlNotKeywordBase</c></summary>
      public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref not);
      }

      /// <summary>Gets builder for <c>not</c> node as <c>SqlNotKeywordBase</c></summary>
      public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase {
        not.SetBuilder(builder, this);
      }

      /// <summary>Gets member proxy for <c>not</c> node as <c>SqlNotKeywordBase</c></summary>
      public MemberProxy<SqlNotKeywordBase> GetNotSlot() {
        return BaseBuilder.CreateMemberProxy<SqlLikeExpression.Builder, SqlNotKeywordBase>(this, static (builder) => ref builder.not);
      }

      private Member<SqlExpr> right;
      /// <summary>Gets or sets <c>right</c> node as <c>SqlExpr</c></summary>
      public SqlExpr Right {
          get { return right.Value; }
          set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Right)} value can't be null."), this); }
      }
      /// <summary>Gets builder for <c>right</c> node as <c>SqlExpr</c></summary>
      public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref right);
      }

      /// <summary>Gets builder for <c>right</c> node as <c>SqlExpr</c></summary>
      public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        right.SetBuilder(builder, this);
      }

      /// <summary>Gets member proxy for <c>right</c> node as <c>SqlExpr</c></summary>
      public MemberProxy<SqlExpr> GetRightSlot() {
        return BaseBuilder.CreateMemberProxy<SqlLikeExpression.Builder, SqlExpr>(this, static (builder) => ref builder.right);
      }

      private Member<SqlEscapeSpecifier> escapeSpecifier;
      /// <summary>Gets or sets <c>escapeSpecifier</c> node as <c>SqlEscapeSpecifier</c></summary>
      public SqlEscapeSpecifier EscapeSpecifier {
          get { return escapeSpecifier.Value; }
          // Accepts null, as the escape specifier is optional.
          set { escapeSpecifier.SetValue(value, this); }
      }
      /// <summary>Gets builder for <c>escapeSpecifier</c> node as <c>SqlEscapeSpecifier</c></summary>
      public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlEscapeSpecifier where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref escapeSpecifier);
      }

      /// <summary>Gets builder for <c>escapeSpecifier</c> node as <c>SqlEscapeSpecifier</c></summary>
      public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier {
        escapeSpecifier.SetBuilder(builder, this);
      }

      /// <summary>Gets member proxy for <c>escapeSpecifier</c> node as <c>SqlEscapeSpecifier</c></summary>
      public MemberProxy<SqlEscapeSpecifier> GetEscapeSpecifierSlot() {
        return BaseBuilder.CreateMemberProxy<SqlLikeExpression.Builder, SqlEscapeSpecifier>(this, static (builder) => ref builder.escapeSpecifier);
      }

    /// <summary>
    /// Two paths: with an origin the node is copied, keeping the origin's operator; without one a
    /// new node is emitted.
    /// </summary>
    protected override SqlLikeExpression BuildImpl() {
      if (Origin != null) {
        // For the optional members a nested builder, when set, is built and wins over a directly
        // assigned value; its result is wrapped with Option.New before Copy.
        return Origin.Copy(
          left.GetValue(),
          Zenletia.Common.AST.Option.New(not.Builder?.Build() ?? not.Value),
          right.GetValue(),
          Zenletia.Common.AST.Option.New(escapeSpecifier.Builder?.Build() ?? escapeSpecifier.Value),
          CopyTrackerToken
        );
      }

      try {
        // The emitter takes its arguments in the order left, right, NOT, escape, unlike the
        // constructors, and receives no operator and the builder's comments.
        return SqlEmit.Instance.LikeExpression(left.GetValue(),  right.GetValue(),  not.Builder?.Build() ?? not.Value,  escapeSpecifier.Builder?.Build() ?? escapeSpecifier.Value, Comments);
      }
      catch (ArgumentNullException ex) {
        // A null required member surfaces from the emitter as ArgumentNullException and is turned
        // into the builder's missing-member exception.
        throw GetMissingMemberException(ex);
      }
    }


    }
    #endregion
  }
#pragma warning restore 1591
}
