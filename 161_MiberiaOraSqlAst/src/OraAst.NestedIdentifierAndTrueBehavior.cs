#pragma warning disable

namespace Miberia.Ora.Sql.Ast
{
  using static OraConstants;

  /// <summary>
  /// Abstract base for the variants of a nested identifier extension; it adds no members and only
  /// forwards each constructor form to OraCompound.
  /// </summary>
  public abstract class OraNestedIdentifierExt : OraCompound
  {
    /// <summary>
    /// Refers to the name of the language grammar rule representing <see cref="OraNestedIdentifierExt"/> objects.
    /// </summary>
    public const string NodeName = "NestedIdentifierExt";

    #region Constructors

    /// <summary>
    /// Initializes a new object of type <see cref="OraNestedIdentifierExt"/> as a filler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierExt(int __filler)
      : base(0)
    {
    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraNestedIdentifierExt"/> with the provided <paramref name="locationInfo"/> optionally marking it as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierExt(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierExt"/> with 'hidden' content.
    /// </summary>
    /// <param name="text">The 'hidden' content.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierExt(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraNestedIdentifierExt"/> with the provided <paramref name="locationInfo"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierExt(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierExt"/> from the provided <paramref name="node"/>.
    /// </summary>
    /// <param name="node">Serves to initialize this new instance.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierExt(Zenletia.Common.AST.PlainAtom node)
      : base(node)
    {
    }

    #endregion

  }

  /// <summary>
  /// Instantiates <see cref="OraNestedIdentifierPath"/> objects.
  /// </summary>
  public class OraNestedIdentifierPath : OraNestedIdentifierExt
  {
    /// <summary>
    /// Refers to the name of the language grammar rule representing <see cref="OraNestedIdentifierPath"/> objects.
    /// </summary>
    public new const string NodeName = "NestedIdentifierPath";

    #region Constructors

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    /// <param name="comma">The value to assign to the <see cref="Comma"/> member.</param>
    /// <param name="pathExpression">The value to assign to the <see cref="PathExpression"/> member.</param>
    /// <remarks>
    /// None of the provided values can be a null reference (Nothing in Visual Basic).
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraNestedIdentifierPath(Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression)
      : this(MemberValidation(comma, pathExpression) ? comma : null, pathExpression, 0)
    {
    }

    /// <summary>
    /// Determines if none of the provided values is a null reference (Nothing in Visual Basic) and throws <see cref="ArgumentNullException"/> if that's the case.
    /// </summary>
    /// <returns>
    /// Returns true to help initialization.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression)
    {
      // Null checks run in declaration order, so when both members are null the exception names
      // "Comma", the first one checked.
      var missingMemberExceptionName =
        comma == null ? "Comma" :
        pathExpression == null ? "PathExpression" : null;

      if (missingMemberExceptionName != null)
        throw new System.ArgumentNullException(missingMemberExceptionName, $"{nameof(OraNestedIdentifierPath)} must not contain null members.");

      // The method returns true only so it can be called inside a constructor initializer; any
      // null input throws before the chained constructor runs.
      return true;
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/> as a filler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierPath(Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression, int __filler)
      : base(0)
    {
      // The filler constructor assigns members with no null check, so it is reserved for callers
      // such as the serializer that pass already validated values.
      Comma = comma;
      PathExpression = pathExpression;
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    /// <param name="comma">The value to assign to the <see cref="Comma"/> member.</param>
    /// <param name="pathExpression">The value to assign to the <see cref="PathExpression"/> member.</param>
    /// <param name="locationInfo">The <see cref="Zenletia.Common.AST.LocationInfo"/> member to be assigned to this node.</param>
    /// <remarks>
    /// None of the provided values can be a null reference (Nothing in Visual Basic).
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraNestedIdentifierPath(Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(comma, pathExpression) ? comma : null, pathExpression)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/> with the provided <paramref name="locationInfo"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierPath(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression)
      : base(ref locationInfo, false)
    {
      // Members are set after the base has recorded the location and marked the node as not in
      // error.
      Comma = comma;
      PathExpression = pathExpression;
    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraNestedIdentifierPath"/> with the provided <paramref name="locationInfo"/> optionally marking it as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierPath(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/> with 'hidden' content.
    /// </summary>
    /// <param name="text">The 'hidden' content.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraNestedIdentifierPath(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraNestedIdentifierPath"/> with the provided <paramref name="locationInfo"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraNestedIdentifierPath(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraNestedIdentifierPath"/> from the provided <paramref name="node"/>.
    /// </summary>
    /// <param name="node">Serves to initialize this new instance.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraNestedIdentifierPath(Zenletia.Common.AST.PlainAtom node)
      : base(node)
    {
    }

    #endregion

    #region AST

    /// <summary>
    /// Serves as the type id of this AST node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // The type id must match the one the Builder reports in TypeId.
        return OraConstants.NestedIdentifierPath;
      }
    }

    /// <summary>
    /// Exposes the node's children in order of definition.
    /// </summary>
    /// <param name="index">Index of the child to retrieve.</param>
    /// <param name="slot">Holds the child found at the provided index.</param>
    /// <returns>The provide <paramref name="slot"/>.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // Index 0 is the comma and index 1 the path expression; this order must stay in step with
      // SlotCount, the serializer and Replace.
      switch (index)
      {
        case 0:
          return slot.Fill(this.Comma);
        case 1:
          return slot.Fill(this.PathExpression);
        default:
          // Any index other than 0 or 1 throws; callers are expected to stay below SlotCount.
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Returns the number of the node's children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases handled by GetSlot.
        return 2;
      }
    }
    #endregion

    #region Comma

    public readonly Miberia.AnsiSql.AST.SqlPunctuator Comma;

    #endregion

    #region PathExpression

    public readonly Miberia.AnsiSql.AST.SqlLiteralExpr PathExpression;

    #endregion

    #region Copy

    /// <summary>
    /// Creates a copy of this node, optionally with another <see cref="PathExpression"/>.
    /// </summary>
    /// <param name="pathExpression">Replaces the current <see cref="PathExpression"/> when provided.</param>
    /// <param name="trackerTokenSource">Used to track copied members.</param>
    /// <returns>The new copied node.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraNestedIdentifierPath Copy(Miberia.AnsiSql.AST.SqlLiteralExpr pathExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passing null for pathExpression keeps the current one, so Copy cannot be used to clear the
      // member; the Comma is always reused unchanged.
      var copy = OraEmit.Instance.CreateNestedIdentifierPath(this.Comma, pathExpression ?? this.PathExpression);
      // The copy is registered with the tracker token source so that later lookups can map from
      // this node to its copy.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Replace rebuilds the node from the replacer's result for each child, in slot order, rather
      // than mutating this node, because both members are readonly.
      return OraEmit.Instance.CreateNestedIdentifierPath(
        ctx.Apply(this.Comma),
        ctx.Apply(this.PathExpression));
    }
    #endregion

    #region Factory

    /// <summary>
    /// Instantiates nodes of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraNestedIdentifierPath, OraNestedIdentifierPath.Builder>
    {
      protected override OraNestedIdentifierPath CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        // Error nodes from a location chain to the constructor that marks them as errors, with
        // both members left null.
        return new OraNestedIdentifierPath(ref location);
      }

      protected override OraNestedIdentifierPath CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        // Error nodes from hidden text carry that text and have no members set.
        return new OraNestedIdentifierPath(text);
      }
      public override OraNestedIdentifierPath.Builder CreateBuilder(OraNestedIdentifierPath node)
      {
        return new OraNestedIdentifierPath.Builder(node);
      }
    }

    /// <summary>
    /// Holds the lazily created factory shared by every caller of Factory.
    /// </summary>
    private static OraNestedIdentifierPath.NodeFactory factory;

    /// <summary>
    /// Returns the <see cref="Zenletia.Common.AST.Factory{TNode}"/> instance used to instantiate new <see cref="OraNestedIdentifierPath"/> objects.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraNestedIdentifierPath, OraNestedIdentifierPath.Builder> Factory
    {
      get
      {
        // The factory is created on first access; concurrent first calls may each create one, and
        // the last assignment wins.
        return factory ?? (factory = new OraNestedIdentifierPath.NodeFactory());
      }
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Key used to identify AST nodes of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    private const long uniqueKey = 639276723780777695;

    /// <summary>
    /// Handles serialization of AST nodes of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraNestedIdentifierPath>
    {
      public override long Key
      {
        get
        {
          // The key identifies this node type in serialized data, so it must stay unique and
          // unchanged for stored data to remain readable.
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraNestedIdentifierPath node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The write order here is the order CreateObject reads back, and it matches the slot order
        // of GetSlot.
        ctx.Write(node.Comma);
        ctx.Write(node.PathExpression);
      }
      protected override OraNestedIdentifierPath CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Children are read in the order WriteChildren wrote them, comma first and path expression
        // second; changing one order without the other would cast the wrong child. The filler
        // constructor skips null validation, so a stream holding null children yields a node with
        // null members.
        return new OraNestedIdentifierPath((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), 0);
      }
    }

    #endregion

    #region Builder

    /// <summary>
    /// Instantiates nodes of type <see cref="OraNestedIdentifierPath"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraNestedIdentifierPath>
    {
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> pathExpression;

      public Builder(OraNestedIdentifierPath origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Only the path expression is copied from the origin; the origin itself is kept by the
          // base builder and supplies the comma when BuildImpl copies it.
          this.pathExpression.Value = origin.PathExpression;
        }
      }

      public override int TypeId
      {
        get
        {
          // Must match AstType on the node so builder and node agree on the type.
          return OraConstants.NestedIdentifierPath;
        }
      }

      #region Members

      #region Comma

      #endregion

      #region PathExpression

      public Miberia.AnsiSql.AST.SqlLiteralExpr PathExpression
      {
        get
        {
          return this.pathExpression.Value;
        }
        set
        {
          // Setting null throws at once instead of waiting for BuildImpl, so a builder never holds
          // an explicit null path expression.
          this.pathExpression.SetValue(value ?? throw new System.ArgumentNullException("value", $"{nameof(PathExpression)} value can't be null."), this);
        }
      }
      public TBuilder GetPathExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Returns a nested builder for the path expression, created through the given factory and
        // stored in the member, so edits to it are reflected when this builder builds.
        return this.GetBuilder(factory, ref this.pathExpression);
      }
      public void SetPathExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
      {
        // Replaces any stored value with the builder; the member is then resolved from that
        // builder at build time.
        this.pathExpression.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the private member by reference, so writes through it change this
      /// builder's field rather than a copy of the struct.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetPathExpressionSlot()
      {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraNestedIdentifierPath.Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this,
          new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlLiteralExpr, OraNestedIdentifierPath.Builder>(b => ref b.pathExpression));
      }
      #endregion

      #endregion

      protected override OraNestedIdentifierPath BuildImpl()
      {
        if (this.Origin != null)
        {
          // A builder made from an existing node rebuilds it through Copy, which keeps the
          // origin's Comma and swaps in the builder's path expression; the builder's Comments are
          // not used on this path.
          return this.Origin.Copy(this.pathExpression.GetValue(), this.CopyTrackerToken);
        }

        try
        {
          // Without an origin the node is emitted from the path expression and the builder's
          // comments only; the Comma is not a builder member, so it is not passed here.
          return OraEmit.Instance.NestedIdentifierPath(
            this.pathExpression.GetValue(),
            this.Comments);
        }
        catch (System.ArgumentNullException ane)
        {
          // A null member surfaces from the emitter as ArgumentNullException and is turned into
          // the builder's missing-member exception, so callers see which member was never set.
          throw this.GetMissingMemberException(ane);
        }
      }
    }

    #endregion

  }

  /// <summary>
  /// Instantiates <see cref="OraTrueBehavior"/> objects.
  /// </summary>
  public class OraTrueBehavior : Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart, IOraAst
  {
    /// <summary>
    /// Serves as a token for the 'lazy' initializer.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    /// <summary>
    /// Refers to the name of the language grammar rule representing <see cref="OraTrueBehavior"/> objects.
    /// </summary>
    public new const string NodeName = "TrueBehavior";

    /// <summary>
    /// The static constructor copies the language-services token into InitToken; every constructor
    /// that does its own work reads InitToken, so building any node of this type first triggers
    /// that initialization.
    /// </summary>
    static OraTrueBehavior()
    {
      InitToken = OraLanguageServices.InitToken;
    }

    #region Constructors

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    /// <param name="true">The value to assign to the <see cref="True"/> member.</param>
    /// <remarks>
    /// None of the provided values can be a null reference (Nothing in Visual Basic).
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraTrueBehavior(Miberia.AnsiSql.AST.SqlKeyword @true)
      : this(MemberValidation(@true) ? @true : null, 0)
    {
    }

    /// <summary>
    /// Determines if none of the provided values is a null reference (Nothing in Visual Basic) and throws <see cref="ArgumentNullException"/> if that's the case.
    /// </summary>
    /// <returns>
    /// Returns true to help initialization.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @true)
    {
      // True is the only member, so it is the only name this check can report.
      var missingMemberExceptionName =
        @true == null ? "True" : null;

      if (missingMemberExceptionName != null)
        throw new System.ArgumentNullException(missingMemberExceptionName, $"{nameof(OraTrueBehavior)} must not contain null members.");

      // Returns true only so the check can sit inside a constructor initializer; a null keyword
      // throws first.
      return true;
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/> as a filler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraTrueBehavior(Miberia.AnsiSql.AST.SqlKeyword @true, int __filler)
      : base(0)
    {
      // Reading InitToken forces the static constructor to have run, so
      // OraLanguageServices.InitToken is fetched before any field of the node is set.
      _ = OraTrueBehavior.InitToken;
      // Stored without validation; the public constructors validate before reaching here.
      this.True = @true;
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    /// <param name="true">The value to assign to the <see cref="True"/> member.</param>
    /// <param name="locationInfo">The <see cref="Zenletia.Common.AST.LocationInfo"/> member to be assigned to this node.</param>
    /// <remarks>
    /// None of the provided values can be a null reference (Nothing in Visual Basic).
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraTrueBehavior(Miberia.AnsiSql.AST.SqlKeyword @true, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@true) ? @true : null)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/> with the provided <paramref name="locationInfo"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraTrueBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @true)
      : base(ref locationInfo, false)
    {
      // Reading InitToken runs the static constructor before the keyword is stored.
      _ = OraTrueBehavior.InitToken;
      this.True = @true;
    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraTrueBehavior"/> with the provided <paramref name="locationInfo"/> optionally marking it as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraTrueBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      // Error nodes also touch InitToken, so the static initialization happens on every
      // construction path.
      _ = OraTrueBehavior.InitToken;

    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/> with 'hidden' content.
    /// </summary>
    /// <param name="text">The 'hidden' content.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraTrueBehavior(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text)
    {
      _ = OraTrueBehavior.InitToken;

    }

    /// <summary>
    /// Initializes a new error node instance of type <see cref="OraTrueBehavior"/> with the provided <paramref name="locationInfo"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraTrueBehavior(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of type <see cref="OraTrueBehavior"/> from the provided <paramref name="node"/>.
    /// </summary>
    /// <param name="node">Serves to initialize this new instance.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraTrueBehavior(Zenletia.Common.AST.PlainAtom node)
      : base(node)
    {
      _ = OraTrueBehavior.InitToken;

    }

    #endregion

    #region AST

    /// <summary>
    /// Serves as the type id of this AST node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Must match TypeId on the Builder.
        return OraConstants.TrueBehavior;
      }
    }

    /// <summary>
    /// Exposes the node's children in order of definition.
    /// </summary>
    /// <param name="index">Index of the child to retrieve.</param>
    /// <param name="slot">Holds the child found at the provided index.</param>
    /// <returns>The provide <paramref name="slot"/>.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // The node has a single child at index 0; any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(this.True);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Returns the number of the node's children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases handled by GetSlot.
        return 1;
      }
    }
    #endregion

    #region True

    public readonly Miberia.AnsiSql.AST.SqlKeyword True;

    #endregion

    #region Copy

    /// <summary>
    /// Copies this node performing a 'deep copy' of all its members.
    /// </summary>
    /// <param name="trackerTokenSource">Used to track copied members.</param>
    /// <returns>The new copied node.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraTrueBehavior Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The copy reuses the same True keyword and is then registered with the tracker.
      var copy = OraEmit.Instance.CreateTrueBehavior(this.True);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // The keyword is passed through the replacer context, which may substitute another keyword
      // node.
      return OraEmit.Instance.CreateTrueBehavior(
        ctx.Apply(this.True));
    }
    #endregion

    #region Services

    /// <summary>
    /// Returns the <see cref="Zenletia.Common.AST.LanguageServices"/> instance used with this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services
    {
      get
      {
        // Every node of this type reports the shared language services instance.
        return OraLanguageServices.Instance;
      }
    }
    #endregion

    #region Factory

    /// <summary>
    /// Instantiates nodes of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraTrueBehavior, OraTrueBehavior.Builder>
    {
      protected override OraTrueBehavior CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        // Error nodes from a location are marked as errors and have no keyword.
        return new OraTrueBehavior(ref location);
      }

      protected override OraTrueBehavior CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        // Error nodes from hidden text carry that text and have no keyword.
        return new OraTrueBehavior(text);
      }
      public override OraTrueBehavior.Builder CreateBuilder(OraTrueBehavior node)
      {
        return new OraTrueBehavior.Builder(node);
      }
    }

    /// <summary>
    /// Holds the lazily created factory shared by every caller of Factory.
    /// </summary>
    private static OraTrueBehavior.NodeFactory factory;

    /// <summary>
    /// Returns the <see cref="Zenletia.Common.AST.Factory{TNode}"/> instance used to instantiate new <see cref="OraTrueBehavior"/> objects.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<OraTrueBehavior, OraTrueBehavior.Builder> Factory
    {
      get
      {
        // The factory is created on first access; concurrent first calls may each create one, and
        // the last assignment wins.
        return factory ?? (factory = new OraTrueBehavior.NodeFactory());
      }
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Key used to identify AST nodes of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    private const long uniqueKey = 639276723780778900;

    /// <summary>
    /// Handles serialization of AST nodes of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraTrueBehavior>
    {
      public override long Key
      {
        get
        {
          // The key identifies this node type in serialized data, so it must stay unique and
          // unchanged for stored data to remain readable.
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraTrueBehavior node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Writes the single keyword child; CreateObject reads it back in the same position.
        ctx.Write(node.True);
      }
      protected override OraTrueBehavior CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The filler constructor skips null validation, so a stream holding a null keyword yields
        // a node whose True member is null.
        return new OraTrueBehavior((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
      }
    }

    #endregion

    #region Builder

    /// <summary>
    /// Instantiates nodes of type <see cref="OraTrueBehavior"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraTrueBehavior>
    {
      public Builder(OraTrueBehavior origin = null)
        : base(origin)
      {
      }

      public override int TypeId
      {
        get
        {
          // Must match AstType on the node.
          return OraConstants.TrueBehavior;
        }
      }

      protected override OraTrueBehavior BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, building returns a tracked copy of it; no member on this builder can
          // change the result.
          return this.Origin.Copy(this.CopyTrackerToken);
        }

        try
        {
          // Without an origin the node is emitted from the comments alone, so the True keyword is
          // supplied by the emitter, not by this builder.
          return OraEmit.Instance.TrueBehavior(
            this.Comments);
        }
        catch (System.ArgumentNullException ane)
        {
          // A null member surfaces as ArgumentNullException and is turned into the builder's
          // missing-member exception.
          throw this.GetMissingMemberException(ane);
        }
      }
    }

    #endregion

  }
}
#pragma warning restore
