/*
 * Models an AT keyword followed by a parenthesized expression as a syntax node. The two members
 * sit in readonly fields and are exposed to tree walkers as two ordered slots. New nodes come from
 * validating constructors, from the error constructors used by the nested NodeFactory, or from the
 * Serializer, which reads the children back in the order it wrote them. Copy and Replace never
 * change this instance; they build new nodes through GPEmit. The nested Builder edits only the
 * parenthesized expression, so the keyword comes from the origin node or is left to GPEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
  /// <summary>
  /// Both members are readonly and set once in a constructor, so every change goes through Copy,
  /// Replace or the Builder, and each of these yields a new instance.
  /// </summary>
  [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
  public class GPAtValue :
    GPCompound
  {
    /// <summary>
    /// AT
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S100:Methods and properties should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    public readonly SqlKeyword At;

    /// <summary>
    /// This is the second child, slot 1. The error constructors never assign it, so in those nodes
    /// it stays null, as does At.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S100:Methods and properties should be named in PascalCase", Justification =
    INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    public readonly SqlParenthesizedExpr AtValue;

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    public const string NodeName = "AtValue";
    /// <summary>
    /// Stays null until the Factory property is first read; after that it caches the created
    /// instance.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Read only by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723827958072L;

    /// <summary>
    /// Validating entry point. MemberValidation runs inside the chained call because a constructor
    /// initializer accepts only expressions. It either throws or returns true, so the ternary
    /// always passes at through unchanged.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    #region Constructors
    internal GPAtValue(Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue) :
      this(MemberValidation(at, atValue) ? at : null, atValue, 0)
    {
    }

    /// <summary>
    /// Checks At before AtValue and reports only the first null it finds, so with both null the
    /// exception names "At".
    /// </summary>
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue)
    {
      var nullMember = (at == null ? "At" :
      (atValue == null ? "AtValue" :
      null));
      if (nullMember != null)
      {
        throw new System.ArgumentNullException(nullMember, "GPAtValue must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores the members without any null check. The int parameter exists only to separate this
    /// overload from the validating one. Serializer.CreateObject calls it directly.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPAtValue(Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue, int __filler) :
      base(0)
    {
      this.At = at;
      this.AtValue = atValue;
    }

    /// <summary>
    /// The validating overload that also records a source location, using the same ternary pattern.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    internal GPAtValue(Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue, ref LocationInfo locationInfo) :
      this(ref locationInfo, MemberValidation(at, atValue) ? at : null, atValue)
    {
    }

    /// <summary>
    /// Passes isError false to the base, so this node counts as well formed.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPAtValue(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue) :
      base(ref locationInfo, false)
    {
      this.At = at;
      this.AtValue = atValue;
    }

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPAtValue(ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError)
    {
    }

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected internal GPAtValue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
      base(text)
    {
    }

    /// <summary>
    /// Creates an error node that has a location only: isError is true and both members stay null.
    /// NodeFactory.CreateErrorNode(location) uses it.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected internal GPAtValue(ref LocationInfo locationInfo) :
      base(ref locationInfo, true)
    {
    }

    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Minor Code Smell", "S3442:\"abstract\" classes should not have \"public\" constructors", Justification =
        REQUIRED_FOR_NON_ABSTRACT_BASE_USED_ABSTRACTLY)]
    [ExcludeFromCodeCoverage]
    protected GPAtValue(Zenletia.Common.AST.PlainAtom node) :
      base(node)
    {
    }
    #endregion Constructors

    #region Overridden Members
    /// <summary>
    /// Builder.TypeId returns the same GPConstants value, so a builder and the node it produces
    /// report the same type.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.AtValue; } }

    /// <summary>
    /// Index 0 maps to the keyword and index 1 to the expression. Any other index, including a
    /// negative one, throws. This is the same order the Serializer writes the children.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(At);
      }
      if (index == 1)
      {
        return slot.Fill(AtValue);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of indexes GetSlot accepts; asking GetSlot for index 2 throws.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    #endregion Overridden Members

    #region Node Factories
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [SuppressMessage("Design", "CA1000:Do not declare static members on generic types", Justification =
        FACTORY_PATTERN)]
    [ExcludeFromCodeCoverage]
    public static Factory<GPAtValue, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// A non-null atValue replaces the expression, while null keeps the current one, so Copy()
    /// alone duplicates both members. The keyword is always carried over from this node.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    public GPAtValue Copy(Miberia.AnsiSql.AST.SqlParenthesizedExpr atValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      GPAtValue copy = GPEmit.Instance.CreateAtValue(this.At, atValue ?? this.AtValue);

      // Ties the copy to this node through the optional token source before the copy is returned.
      TrackCopy(copy, trackerTokenSource);

      return copy;
    }


    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs each member through the context and rebuilds the node, keeping the slot order:
      // keyword first, then expression.
      return GPEmit.Instance.CreateAtValue(ctx.Apply(this.At), ctx.Apply(this.AtValue));
    }
    #endregion Node Factories

    #region Private Helpers
    /// <summary>
    /// Backs the shared Factory: it creates error nodes and builders, but never a valid node by
    /// itself.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPAtValue, Builder>
    {
      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      protected override GPAtValue CreateErrorNode(ref LocationInfo location)
      {
        return new GPAtValue(ref location);
      }

      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      protected override GPAtValue CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new GPAtValue(text);
      }

      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          JUSTIFICATION_ONLY_USED_INTERNALLY)]
      [ExcludeFromCodeCoverage]
      public override GPAtValue.Builder CreateBuilder(GPAtValue node)
      {
        return new GPAtValue.Builder(node);
      }
    }
    #endregion Private Helpers

    #region Serialization
    /// <summary>
    /// Exported under ISerializerDelegate so composition can discover it.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPAtValue>
    {
      [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
          INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
      [ExcludeFromCodeCoverage]
      public override long Key { get { return GPAtValue.uniqueKey; } }

      protected override void WriteChildren(GPAtValue node, SerializerContext ctx)
      {
        ctx.Write(node.At);
        ctx.Write(node.AtValue);
      }

      /// <summary>
      /// Reads the children in the order WriteChildren wrote them. Swapping either side would break
      /// the casts. It uses the unvalidated constructor, so a null read here is not rejected.
      /// </summary>
      protected override GPAtValue CreateObject(SerializerContext ctx)
      {
        return new GPAtValue((SqlKeyword)ctx.Read(), (SqlParenthesizedExpr)ctx.Read(), 0);
      }
    }
    #endregion Serialization

    #region Builder
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase", Justification =
        INTENTIONALLY_USING_SAME_NAMING_STYLE_AS_GENERATED_CODE)]
    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<GPAtValue>
    {
      /// <summary>
      /// Holds either a plain value or a nested builder; BuildImpl prefers the nested builder's
      /// result when there is one.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> atValue;

      public Builder(GPAtValue origin = null) :
          base(origin)
      {
        // Seeding from the origin means a build with no edits reproduces the origin's expression.
        if (origin != null)
        {
          this.atValue.Value = origin.AtValue;
        }
      }

      public override int TypeId { get { return GPConstants.AtValue; } }

      public Miberia.AnsiSql.AST.SqlParenthesizedExpr AtValue
      {
        get
        {
          return this.atValue.Value;
        }
        set
        {
          // Throws on null, so the setter cannot clear the member.
          this.atValue.SetValue(value ?? throw new System.ArgumentNullException("value", "AtValue value can't be null."), this);
        }
      }

      public TBuilder GetAtValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlParenthesizedExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The member is passed by ref so that GetBuilder can install a nested builder in this
        // field.
        return GetBuilder(factory, ref this.atValue);
      }

      public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetAtValueBuilder()
      {
        return this.GetAtValueBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
      }

      public void SetAtValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlParenthesizedExpr
      {
          this.atValue.SetBuilder(builder, this);
        }

      public MemberProxy<SqlParenthesizedExpr> GetAtValueSlot()
      {
          // The ref-returning lambda lets the proxy read and write this builder's field directly.
          return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, builder => ref builder.atValue);
        }

      protected override GPAtValue BuildImpl()
      {
        // With an origin, the result is a Copy that keeps the origin's keyword. Example: a builder
        // made from a node and left unedited passes that node's own AtValue, which gives an equal,
        // tracked copy.
        if (Origin != null)
        {
          return Origin.Copy(this.atValue.Builder?.Build() ?? this.atValue.Value, CopyTrackerToken);
        }

        try
        {
          // Without an origin, GPEmit builds a fresh node from the expression and the collected
          // Comments.
          return GPEmit.Instance.AtValue(this.atValue.Builder?.Build() ?? this.atValue.Value, this.Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          // Rethrows an ArgumentNullException raised during emission as the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
