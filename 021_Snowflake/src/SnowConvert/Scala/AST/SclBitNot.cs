/*
 * Models a bitwise-not prefix expression as a tree node that holds an operator and an operand
 * expression, both inherited from SclPrefixOperatorExpr. New nodes are made through SclEmit in
 * three ways: directly, from a Builder that edits only the operand, or by Copy and Replace, which
 * build a new node and leave the original unchanged. The validating constructors reject a null
 * child before the base constructor runs, while the serializer and the error-node paths skip that
 * check. GetSlot and the serializer both expose the children in the fixed order operator, then
 * operand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Snowflake.SnowConvert.Scala;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
  /// <summary>
  /// <para>
  /// Represents a SCL tree node for the following cpp tree specification:
  /// BitNot([symbol] <see cref = "Operator" />, [notnull] <see cref = "Expr" />):PrefixOperatorExpr
  /// </para>
  /// </summary>
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0001:AvoidUnusedUsings", Justification = "Efficient code creation does not determine what usings are required." +
  " Therefore all the usings are appended to all files.")]
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "Emitted classes has as many constructs as needed to respect lisp structure type" +
  " names. Therefore they can have underscores.")]
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match type names with the same" +
  " name but firsts letter lowercased.")]
  public class SclBitNot : SclPrefixOperatorExpr
  {
    /// <summary>
    /// Node name.
    /// </summary>
    public const string NodeName = "BitNot";
    /// <summary>
    /// Shared factory instance, created on the first read of the Factory property and reused after
    /// that.
    /// </summary>
    private static Factory129 factory;
    /// <summary>
    /// Value returned by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 637611839286471841L;
    /// <summary>
    /// Alias for the operator member.
    /// </summary>
    public SclOperator BitNot
    {
      get
      {
        return Operator;
      }
    }

    /// <summary>
    /// Validating constructor: MemberValidation runs inside the constructor initializer, so a null
    /// child throws before the base constructor is entered; on success it returns true, and the
    /// operator passes unchanged to the non-validating overload.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match type names with the same" +
    " name but firsts letter lowercased.")]
    [ExcludeFromCodeCoverage]
    internal SclBitNot(SclOperator @operator, SclSimpleExprBase expr)
    : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
    {
    }

    /// <summary>
    /// Checks the operator first, then expr, and names only the first null in the exception; with
    /// both null, the parameter name is Operator. It returns true so it can sit inside a
    /// constructor initializer expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclOperator @operator, SclSimpleExprBase expr)
    {
      string memberMissing = @operator == null ? "Operator" : expr == null ? "Expr" : null;
      if (memberMissing != null)
      {
        throw new ArgumentNullException(memberMissing, "SclBitNot must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Non-validating overload, picked by the unused trailing int; the serializer calls it
    /// directly, so children read back are not null-checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Ignore the warning because the method called inside this constructor is used before the" +
    " memeber declaration.")]
    protected SclBitNot(SclOperator @operator, SclSimpleExprBase expr, int __filler)
    : base(@operator, expr, 0)
    {

      
    }

    /// <summary>
    /// Validates the same way as the plain validating constructor, then records the given source
    /// location through the location-based overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclBitNot(SclOperator @operator, SclSimpleExprBase expr, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
    {
    }

    /// <summary>
    /// Stores the location and children through the base without null checks of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclBitNot(ref LocationInfo locationInfo, SclOperator @operator, SclSimpleExprBase expr)
    : base(ref locationInfo, @operator, expr)
    {

      
    }

    /// <summary>
    /// Lets derived types pass an explicit error flag along with a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclBitNot(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {

      
    }

    /// <summary>
    /// Used by Factory129.CreateErrorNode to make an error node from raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclBitNot(Sequence<PlainAtom> text)
    : base(text)
    {

      
    }

    /// <summary>
    /// Builds an error node from a location alone by passing isError true; Factory129 uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclBitNot(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {

      
    }

    [ExcludeFromCodeCoverage]
    protected SclBitNot(PlainAtom node)
    : base(node)
    {
      
    }

#region Attribute implementation
    /// <summary>
    /// Type code for this node; the Builder's TypeId returns the same constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SclConstants.BitNot;
      }
    }

    /// <summary>
    /// Maps slot index 0 to the operator and 1 to the operand; any other index throws, so the valid
    /// indexes run from 0 to SlotCount minus one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.Operator);
      }

      if (index == 1)
      {
        return slot.Fill(Expr);
      }

      throw new ArgumentException("Index out of bounds");
    }
#endregion

    /// <summary>
    /// Must stay equal to the number of indexes GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    /// <summary>
    /// Creates the factory on first access with the null-coalescing assignment and returns the
    /// cached one after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclBitNot, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new Factory129());
      }
    }

    /// <summary>
    /// Both copy overrides forward to Copy, so a copy requested at either base level still yields a
    /// SclBitNot that keeps this node's operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SclPrefixOperatorExpr CopyPrefixOperatorExpr(SclSimpleExprBase expr, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(expr, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override SclPrefixExpr CopyPrefixExpr(SclSimpleExprBase expr, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(expr, trackerTokenSource);
    }

    /// <summary>
    /// Builds a new node through SclEmit with this node's operator and the given operand, keeping
    /// the current operand when expr is null; for example, Copy() with no arguments duplicates both
    /// children. The new node is then passed to TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclBitNot Copy(SclSimpleExprBase expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SclEmit.Instance.CreateBitNot(Operator, expr ?? Expr);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Runs the replacer over each child and builds a new node from the results; this node is left
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateBitNot(ctx.Apply<SclOperator>(this.Operator), ctx.Apply<SclSimpleExprBase>(Expr));
    }

    /// <summary>
    /// Supplies error nodes and builders for SclBitNot through the shared Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory129 : Factory<SclBitNot, Builder>
    {
      protected override SclBitNot CreateErrorNode(ref LocationInfo location)
      {
        return new SclBitNot(ref location);
      }

      protected override SclBitNot CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclBitNot(text);
      }

      public override Builder CreateBuilder(SclBitNot node)
      {
        return new Builder(node);
      }
    }
    /// <summary>
    /// Writes the children in slot order and reads them back in the same order, so both sides must
    /// change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclBitNot>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SclBitNot node, SerializerContext ctx)
      {
        ctx.Write<SclOperator>(node.Operator);
        ctx.Write<SclSimpleExprBase>(node.Expr);
      }

      /// <summary>
      /// C# evaluates arguments left to right, so the first Read yields the operator and the second
      /// the operand, matching WriteChildren; the non-validating constructor then takes them as
      /// read.
      /// </summary>
      protected override SclBitNot CreateObject(SerializerContext ctx)
      {
        return new SclBitNot((SclOperator)ctx.Read(), (SclSimpleExprBase)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Edits only the operand; this builder exposes no member for the operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclBitNot>
    {
      private BaseBuilder.Member<SclSimpleExprBase> expr;

      [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match" +
      " type names with the same name but firsts letter lowercased.")]
      public Builder(SclBitNot origin = null)
      : base(origin)
      {
        // Seeds the operand from the node being edited, so a builder left untouched rebuilds an
        // equivalent node.
        if (origin != null)
        {
          expr.Value = origin.Expr;
        }
      }

      public override int TypeId
      {
        get
        {
          return SclConstants.BitNot;
        }
      }

      public SclSimpleExprBase Expr
      {
        get
        {
          return expr.Value;
        }
        set
        {
          // Rejects null at assignment time rather than at build time.
          expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
        }
      }

      /// <summary>
      /// Returns a child builder for the operand; the member is passed by ref so the base helper
      /// can attach that builder to this field.
      /// </summary>
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SclSimpleExprBase
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleExprBase, TNode, TBuilder>(factory, ref expr);
      }

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SclSimpleExprBase
      {
        expr.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the field through GetExprMember, whose ref return lets it act on the
      /// builder's own field rather than on a copy.
      /// </summary>
      public MemberProxy<SclSimpleExprBase> GetExprSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SclSimpleExprBase>(this, GetExprMember);
      }

      private static ref BaseBuilder.Member<SclSimpleExprBase> GetExprMember(Builder builder)
      {
        return ref builder.expr;
      }

      /// <summary>
      /// With an origin, rebuilds by copying it with the current operand, which keeps the origin's
      /// operator. Without one, it creates a new node from the operand and the collected comments,
      /// and an ArgumentNullException from SclEmit is turned into a missing-member exception.
      /// </summary>
      protected override SclBitNot BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(expr.GetValue(), CopyTrackerToken);
        }
        try
        {
          return SclEmit.Instance.BitNot(expr.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
    /// <summary>
    /// Visitors implement this to receive SclBitNot nodes.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Nested types are needed to write the end user visitors.")]
    public interface IVisitor : IGenericVisitor
    {
      void Visit(SclBitNot node);
    }
  }
}
