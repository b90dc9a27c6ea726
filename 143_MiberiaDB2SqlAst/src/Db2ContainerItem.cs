/*
 * Represents one DB2 container entry in the SQL syntax tree, made of a file or device keyword, a
 * container string expression and a page-count expression. The internal constructors reject null
 * members, while the protected ones store members without checks for error nodes and
 * deserialization. GetSlot, Replace and the Serializer all visit the three children in the same
 * order: Keyword, ContainerString, NumberOfPages. New nodes and edited copies are made through
 * Db2Emit.Instance, either directly, through Copy, or through the mutable Builder, which checks
 * members as they are assigned.
 */
namespace Miberia.DB2.Sql.Ast {
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  /// <summary>
  /// Defines and implements the <c>ContainerItem</c> compound.
  /// </summary>
  public class Db2ContainerItem : Db2Compound {
    public const string NodeName = "ContainerItem";
    #region Members

    /// <summary>
    /// Gets the <c>Keyword</c> element.
    /// </summary>
    public readonly Db2FileDeviceKeyword Keyword;

    /// <summary>
    /// Gets the <c>ContainerString</c> element.
    /// </summary>
    public readonly SqlExpr ContainerString;

    /// <summary>
    /// Gets the <c>NumberOfPages</c> element.
    /// </summary>
    public readonly SqlExpr NumberOfPages;
    #endregion
    #region Constructors

    /// <summary>
    /// Validation runs inside the chained argument, so it throws before the base constructor runs;
    /// the conditional always yields keyword because MemberValidation returns true or throws. The
    /// trailing 0 selects the non-validating protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2ContainerItem(Db2FileDeviceKeyword keyword,
        SqlExpr containerString,
        SqlExpr numberOfPages) : this(MemberValidation(keyword, containerString, numberOfPages) ? keyword : null,
            containerString,
            numberOfPages, 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2FileDeviceKeyword keyword,
      SqlExpr containerString,
      SqlExpr numberOfPages) {
      // Members are checked in declaration order and only the first null is reported; for example,
      // a non-null keyword with a null containerString gives the parameter name "ContainerString",
      // even if NumberOfPages is also null.
      var objName = keyword is null ? "Keyword" : containerString is null ? "ContainerString" : numberOfPages is null ? "NumberOfPages" : null;
      if (objName is not null) {
        throw new ArgumentNullException(objName, "Db2ContainerItem must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused __filler parameter only sets this overload apart from the validating one, so
    /// nothing here checks for null; Serializer.CreateObject relies on it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected Db2ContainerItem(Db2FileDeviceKeyword keyword, SqlExpr containerString,
                           SqlExpr numberOfPages, int __filler)
      : base(0) {
      Keyword = keyword;
      ContainerString = containerString;
      NumberOfPages = numberOfPages;
    }

    /// <summary>
    /// Same validation as the first constructor, but it keeps the source location by passing it by
    /// reference to the location-based constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2ContainerItem(Db2FileDeviceKeyword keyword, SqlExpr containerString,
                              SqlExpr numberOfPages, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(keyword, containerString, numberOfPages) ? keyword : null, containerString, numberOfPages) {
    }

    /// <summary>
    /// Passing false marks the node as a normal, non-error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected Db2ContainerItem(ref LocationInfo locationInfo, Db2FileDeviceKeyword keyword, SqlExpr containerString,
                              SqlExpr numberOfPages) : base(ref locationInfo, false) {
      Keyword = keyword;
      ContainerString = containerString;
      NumberOfPages = numberOfPages;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected Db2ContainerItem(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal Db2ContainerItem(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Builds an error node with only a location; the three members stay null, which the null
    /// checks elsewhere would not allow.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal Db2ContainerItem(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected Db2ContainerItem(PlainAtom node)
      : base(node) {
    }
    #endregion
    #region Overrides

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return Db2Constants.ContainerItem; }
    }

    /// <summary>
    /// The index order must match SlotCount and the order used by Replace and the Serializer; any
    /// index other than 0, 1 or 2 throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Keyword);
        case 1: return slot.Fill(ContainerString);
        case 2: return slot.Fill(NumberOfPages);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 3; }
    }
    #endregion
    #region Factory

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<Db2ContainerItem, Builder> Factory {
      // The factory is created on first access and the same instance is returned after that.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2ContainerItem Copy(Db2FileDeviceKeyword keyword = null, SqlExpr containerString = null, SqlExpr numberOfPages = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null argument means "keep the current member", so Copy can never clear a member; the
      // result comes from the emitter, not from a constructor.
      var copy = Db2Emit.Instance.CreateContainerItem(keyword == null ? this.Keyword : keyword, containerString ?? this.ContainerString, numberOfPages ?? this.NumberOfPages);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child goes through the replacer context in slot order, and the results are used to
      // emit a new node.
      return Db2Emit.Instance.CreateContainerItem(ctx.Apply(this.Keyword), ctx.Apply(this.ContainerString), ctx.Apply(this.NumberOfPages));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2ContainerItem, Builder> {

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Db2ContainerItem CreateErrorNode(ref LocationInfo location) {
        return new Db2ContainerItem(ref location);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Db2ContainerItem CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2ContainerItem(text);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(Db2ContainerItem node) {
        return new Builder(node);
      }
    }
    #endregion
    #region Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2ContainerItem> {
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject; C# evaluates the arguments
      /// there from left to right, so each Read returns the member written at the same position.
      /// </summary>
      protected override void WriteChildren(Db2ContainerItem node, SerializerContext ctx) {
        ctx.Write(node.Keyword);
        ctx.Write(node.ContainerString);
        ctx.Write(node.NumberOfPages);
      }

      protected override Db2ContainerItem CreateObject(SerializerContext ctx) {
        return new Db2ContainerItem((Db2FileDeviceKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    const long uniqueKey = 639276723740764042L;
    #endregion
    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2ContainerItem> {
      /// <summary>
      /// Keyword is a plain field, so unlike the two expression members it has no nested-builder or
      /// slot accessors.
      /// </summary>
      Db2FileDeviceKeyword keyword;
      Member<SqlExpr> containerString;
      Member<SqlExpr> numberOfPages;

      /// <summary>
      /// With no origin, all members start unset, and BuildImpl reports the missing ones.
      /// </summary>
      public Builder(Db2ContainerItem origin = null)
        : base(origin) {
        if (origin != null) {
          this.keyword = origin.Keyword;
          this.containerString.Value = origin.ContainerString;
          this.numberOfPages.Value = origin.NumberOfPages;
        }

      }

      public override int TypeId {
        get { return Db2Constants.ContainerItem; }
      }

      #region Member properties

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public Db2FileDeviceKeyword Keyword {
        get { return keyword; }
        set {
          // A null Keyword is accepted only when editing an origin: BuildImpl then passes null to
          // Copy, which keeps the origin's keyword.
          if (this.Origin == null && value == null) {
            throw new ArgumentNullException("value", "Keyword value can't be null.");
          }
          this.keyword = value;
          this.SetModified();
        }
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlExpr ContainerString {
        get { return this.containerString.Value; }
        // Unlike Keyword, ContainerString rejects null even when an origin exists; the throw
        // expression runs before SetValue is called.
        set { this.containerString.SetValue(value ?? throw new ArgumentNullException("value", "ContainerString value can't be null."), this); }

      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetContainerStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // The member is passed by reference so the nested builder is stored in this builder's own
        // field.
        return GetBuilder(factory, ref this.containerString);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetContainerStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.containerString.SetBuilder(builder, this);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public MemberProxy<SqlExpr> GetContainerStringSlot() {
        // The lambda returns the field by reference, so the proxy reads and writes this builder's
        // member and not a copy of it.
        return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.containerString);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlExpr NumberOfPages {
        get { return this.numberOfPages.Value; }
        // Rejects null in every case, just like ContainerString.
        set { this.numberOfPages.SetValue(value ?? throw new ArgumentNullException("value", "NumberOfPages value can't be null."), this); }

      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetNumberOfPagesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.numberOfPages);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetNumberOfPagesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.numberOfPages.SetBuilder(builder, this);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public MemberProxy<SqlExpr> GetNumberOfPagesSlot() {
        return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.numberOfPages);
      }
      #endregion

      /// <summary>
      /// With an origin the result is a tracked copy, so members left unchanged come from the
      /// origin. Without one, a missing member surfaces as an ArgumentNullException from the
      /// emitter, which is turned into the builder's missing-member exception.
      /// </summary>
      protected override Db2ContainerItem BuildImpl() {
        if (this.Origin != null) {
          return this.Origin.Copy(keyword, containerString.GetValue(), numberOfPages.GetValue(), CopyTrackerToken);
        }

        try {
          return Db2Emit.Instance.ContainerItem(this.keyword, containerString.GetValue(), numberOfPages.GetValue());
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
