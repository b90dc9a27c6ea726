/*
 * Models a generator clause made of a semicolon token, a pattern, an assignment operator and an
 * expression, kept in four readonly fields. The validating constructors reject any null child
 * before the base constructor runs, while the serializer and the error-node paths skip that check.
 * Copy and Replace always produce new nodes through SclEmit. Builder keeps the semicolon as a
 * plain value and tracks the pattern and the expression as members. Validation, GetSlot and the
 * serializer all use the same order: Semi, Pattern1, Assign, Expr.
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
  /// GeneratorPattern1(<see cref = "Semi" />, [notnull] <see cref = "Pattern1" />, [symbol] <see cref = "Operator" />, [notnull] <see cref = "Expr" />):GeneratorClause
  /// </para>
  /// </summary>
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0001:AvoidUnusedUsings", Justification = "Efficient code creation does not determine what usings are required." +
  " Therefore all the usings are appended to all files.")]
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "Emitted classes has as many constructs as needed to respect lisp structure type" +
  " names. Therefore they can have underscores.")]
  [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match type names with the same" +
  " name but firsts letter lowercased.")]
  public class SclGeneratorPattern1 : SclGeneratorClause
  {
    /// <summary>
    /// Node name.
    /// </summary>
    public const string NodeName = "GeneratorPattern1";
    /// <summary>
    /// Shared factory, created on the first use of the Factory property.
    /// </summary>
    private static Factory128 factory;
    /// <summary>
    /// Value returned by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 637649889598187823L;
    /// <summary>
    /// Assigned only in the child-taking constructors; the error, text and location-only
    /// constructors do not assign these four fields, so they stay null there.
    /// </summary>
    public readonly SclSemi Semi;
    public readonly SclPattern1 Pattern1;
    /// <summary>
    /// Fixed once the node exists: neither Copy nor Builder offers a way to replace it, although
    /// Replace passes it through the replacer.
    /// </summary>
    public readonly SclOperator Assign;
    public readonly SclExpr Expr;
    /// <summary>
    /// Validating constructor: a null child throws from MemberValidation before any base
    /// constructor runs, and then all values go to the non-validating overload.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match type names with the same" +
    " name but firsts letter lowercased.")]
    [ExcludeFromCodeCoverage]
    internal SclGeneratorPattern1(SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr)
    : this(MemberValidation(semi, pattern1, assign, expr) ? semi : null, pattern1, assign, expr, 0)
    {
    }

    /// <summary>
    /// Checks the children in the order Semi, Pattern1, Assign, Expr and names only the first null;
    /// for example, with pattern1 and expr both null, the exception names Pattern1. It returns true
    /// whenever it does not throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr)
    {
      string memberMissing = semi == null ? "Semi" : pattern1 == null ? "Pattern1" : assign == null ? "Assign" : expr == null ? "Expr" : null;
      if (memberMissing != null)
      {
        throw new ArgumentNullException(memberMissing, "SclGeneratorPattern1 must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Non-validating overload, selected by the unused int; the serializer uses it, so values read
    /// back are stored as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match type names with the same" +
    " name but firsts letter lowercased.")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Ignore the warning because the method called inside this constructor is used before the" +
    " memeber declaration.")]
    protected SclGeneratorPattern1(SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr, int __filler)
    : base(0)
    {
      this.Semi = semi;
      Pattern1 = pattern1;
      Assign = assign;
      Expr = expr;

      
    }

    /// <summary>
    /// Validates the same way as the plain validating constructor, then keeps the given source
    /// location.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match" +
    " type names with the same name but firsts letter lowercased.")]
    [ExcludeFromCodeCoverage]
    internal SclGeneratorPattern1(SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(semi, pattern1, assign, expr) ? semi : null, pattern1, assign, expr)
    {
    }

    /// <summary>
    /// Stores the location and children with isError false, and does no null checks of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match" +
    " type names with the same name but firsts letter lowercased.")]
    protected SclGeneratorPattern1(ref LocationInfo locationInfo, SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr)
    : base(ref locationInfo, false)
    {
      this.Semi = semi;
      Pattern1 = pattern1;
      Assign = assign;
      Expr = expr;

      
    }

    /// <summary>
    /// Lets derived types choose the error flag; all four child fields are left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclGeneratorPattern1(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {

      
    }

    /// <summary>
    /// Error node made from raw text by Factory128; the child fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclGeneratorPattern1(Sequence<PlainAtom> text)
    : base(text)
    {

      
    }

    /// <summary>
    /// Error node made from a location only and marked with isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclGeneratorPattern1(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {

      
    }

    [ExcludeFromCodeCoverage]
    protected SclGeneratorPattern1(PlainAtom node)
    : base(node)
    {
      
    }

#region Attribute implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SclConstants.GeneratorPattern1;
      }
    }

    /// <summary>
    /// Slot indexes 0 to 3 follow the field order, and any other index throws; SlotCount must stay
    /// at 4 to match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Semi);
        case 1:
          return slot.Fill(Pattern1);
        case 2:
          return slot.Fill(Assign);
        case 3:
          return slot.Fill(Expr);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
#endregion

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 4;
      }
    }

    /// <summary>
    /// Created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclGeneratorPattern1, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new Factory128());
      }
    }

    /// <summary>
    /// Each argument left null keeps the current child. A given semi value is turned into a new
    /// SclSemi with default comments instead of reusing this.Semi, and Assign is always carried
    /// over. For example, Copy(expr: e) keeps Semi, Pattern1 and Assign and swaps in e.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclGeneratorPattern1 Copy(Semi? semi = null, SclPattern1 pattern1 = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SclEmit.Instance.CreateGeneratorPattern1(semi != null ? SclEmit.Instance.Semi(semi.Value, default(Comments)) : this.Semi, pattern1 ?? Pattern1, Assign, expr ?? Expr);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer to all four children, Assign included, and builds a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateGeneratorPattern1(ctx.Apply<SclSemi>(this.Semi), ctx.Apply<SclPattern1>(Pattern1), ctx.Apply<SclOperator>(Assign), ctx.Apply<SclExpr>(Expr));
    }

    /// <summary>
    /// Gives the shared Factory property its error nodes and builders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class Factory128 : Factory<SclGeneratorPattern1, Builder>
    {
      protected override SclGeneratorPattern1 CreateErrorNode(ref LocationInfo location)
      {
        return new SclGeneratorPattern1(ref location);
      }

      protected override SclGeneratorPattern1 CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclGeneratorPattern1(text);
      }

      public override Builder CreateBuilder(SclGeneratorPattern1 node)
      {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclGeneratorPattern1>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes the four children in slot order; CreateObject must read them back in this same
      /// order.
      /// </summary>
      protected override void WriteChildren(SclGeneratorPattern1 node, SerializerContext ctx)
      {
        ctx.Write<SclSemi>(node.Semi);
        ctx.Write<SclPattern1>(node.Pattern1);
        ctx.Write<SclOperator>(node.Assign);
        ctx.Write<SclExpr>(node.Expr);
      }

      /// <summary>
      /// C# evaluates arguments left to right, so the four Read calls line up with the write order,
      /// and the non-validating constructor accepts whatever was read.
      /// </summary>
      protected override SclGeneratorPattern1 CreateObject(SerializerContext ctx)
      {
        return new SclGeneratorPattern1((SclSemi)ctx.Read(), (SclPattern1)ctx.Read(), (SclOperator)ctx.Read(), (SclExpr)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Holds the semicolon as a plain value and the pattern and expression as tracked members;
    /// there is no setter for Assign.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclGeneratorPattern1>
    {
      /// <summary>
      /// Keeps its default when the builder has no origin, and is passed as it stands to SclEmit on
      /// build.
      /// </summary>
      private Semi semi;
      private BaseBuilder.Member<SclPattern1> pattern1;
      private BaseBuilder.Member<SclExpr> expr;

      [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they can match" +
      " type names with the same name but firsts letter lowercased.")]
      public Builder(SclGeneratorPattern1 origin = null)
      : base(origin)
      {
        if (origin != null)
        {
          // Stores the origin's Kind cast to Semi, not the SclSemi node itself.
          semi = (Semi)origin.Semi.Kind;
          pattern1.Value = origin.Pattern1;
          expr.Value = origin.Expr;
        }
      }

      public override int TypeId
      {
        get
        {
          return SclConstants.GeneratorPattern1;
        }
      }

      public Semi Semi
      {
        get
        {
          return semi;
        }
        [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodParameterMustBeginWithLowerCaseLetter", Justification = "Emitted code has PascalCase parameter names so they" +
        " can match type names with the same name but firsts letter lowercased.")]
        set
        {
          var origin = this.Origin;
          semi = value;
          // A plain field has no member tracking, so the builder has to be marked as modified
          // here.
          SetModified();
        }
      }

      public SclPattern1 Pattern1
      {
        get
        {
          return pattern1.Value;
        }
        set
        {
          // Null is rejected when assigned rather than left to fail at build time.
          pattern1.SetValue(value ?? throw new System.ArgumentNullException("value", "Pattern1 value can't be null."), this);
        }
      }

      /// <summary>
      /// Returns a child builder for the pattern; the member is passed by ref so the helper can
      /// attach that builder to this field.
      /// </summary>
      public TBuilder GetPattern1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SclPattern1
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclPattern1, TNode, TBuilder>(factory, ref pattern1);
      }

      public void SetPattern1Builder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SclPattern1
      {
        pattern1.SetBuilder(builder, this);
      }

      /// <summary>
      /// GetPattern1Member returns the field by ref, so the proxy works on the builder's own field.
      /// </summary>
      public MemberProxy<SclPattern1> GetPattern1Slot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SclPattern1>(this, GetPattern1Member);
      }

      private static ref BaseBuilder.Member<SclPattern1> GetPattern1Member(Builder builder)
      {
        return ref builder.pattern1;
      }

      public SclExpr Expr
      {
        get
        {
          return expr.Value;
        }
        set
        {
          // Same null rule as Pattern1: the exception is thrown at assignment.
          expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
        }
      }

      /// <summary>
      /// Works the same way as GetPattern1Builder, but on the expression member.
      /// </summary>
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SclExpr
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
      }

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SclExpr
      {
        expr.SetBuilder(builder, this);
      }

      public MemberProxy<SclExpr> GetExprSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SclExpr>(this, GetExprMember);
      }

      private static ref BaseBuilder.Member<SclExpr> GetExprMember(Builder builder)
      {
        return ref builder.expr;
      }

      /// <summary>
      /// With an origin, copies it using the current semi, pattern and expression; passing semi as
      /// a value makes Copy build a new SclSemi, while the origin's Assign is kept. Without an
      /// origin, SclEmit builds the node from the three values and the collected comments, and an
      /// ArgumentNullException becomes a missing-member exception.
      /// </summary>
      protected override SclGeneratorPattern1 BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(semi, pattern1.GetValue(), expr.GetValue(), CopyTrackerToken);
        }
        try
        {
          return SclEmit.Instance.GeneratorPattern1(semi, pattern1.GetValue(), expr.GetValue(), Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
    /// <summary>
    /// Visitors implement this to receive SclGeneratorPattern1 nodes.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Nested types are needed to write the end user visitors.")]
    public interface IVisitor : IGenericVisitor
    {
      void Visit(SclGeneratorPattern1 node);
    }
  }
}
