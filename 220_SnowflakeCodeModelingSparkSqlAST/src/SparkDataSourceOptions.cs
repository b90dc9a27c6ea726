/*
 * Defines an immutable syntax-tree node that holds a SparkUsing child and a SparkOptions child,
 * together with its factory, serializer, constructors and builder. Nodes are normally created
 * through SparkEmit or the Builder. The internal constructors run MemberValidation, so neither
 * child can be null. The error constructors used by the nested factory leave both children null.
 * The serializer writes and reads the two children in slot order, GetSlot exposes them as slots 0
 * and 1, and Copy, Replace and Builder.BuildImpl all return new nodes through SparkEmit rather
 * than changing an existing one.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  public class SparkDataSourceOptions : SparkCompound, ISqlViewSpecification {
    public readonly SparkUsing Using;
    public readonly SparkOptions Options;

    public const string NodeName = "DataSourceOptions";
    new private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;

    #region Factory
    /// <summary>
    /// Holds the factory instance, which is created on the first read of the Factory property and
    /// reused afterwards.
    /// </summary>
    private static Factory1126 factory;

    [ExcludeFromCodeCoverage]
    private class Factory1126 : Zenletia.Common.AST.Factory<SparkDataSourceOptions, SparkDataSourceOptions.Builder> {
      /// <summary>
      /// Error nodes carry only a location or raw text; Using and Options stay null because these
      /// constructors never assign them.
      /// </summary>
      protected override SparkDataSourceOptions CreateErrorNode(ref LocationInfo location) {
        return new SparkDataSourceOptions (ref location);
      }

      protected override SparkDataSourceOptions CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkDataSourceOptions (text);	
      }

      public override SparkDataSourceOptions.Builder CreateBuilder(SparkDataSourceOptions node) {
        return new SparkDataSourceOptions.Builder(node);
      }
    }
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkDataSourceOptions> {
      public override long Key {
        get {return uniqueKey;}
      }

      /// <summary>
      /// Writes Using before Options; CreateObject reads them back in that same order, so the two
      /// methods must be changed together.
      /// </summary>
      protected override void WriteChildren(SparkDataSourceOptions node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Using);
        ctx.Write(node.Options);
      }

      protected override SparkDataSourceOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Goes through the constructor with the filler argument, which assigns the children
        // directly without running MemberValidation.
        return new SparkDataSourceOptions ((SparkUsing)ctx.Read(), (SparkOptions)ctx.Read(), 0);
      }
    }

    const long uniqueKey = 638507776693714190L;
    #endregion

    #region Constructors
    [ExcludeFromCodeCoverage]
    internal SparkDataSourceOptions(SparkUsing @using, SparkOptions options)
      : this(MemberValidation(@using, options) ? @using : default(SparkUsing), options, 0) {
    }
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SparkUsing @using, SparkOptions options) {
      // Using is checked first, so when both children are null the exception names Using.
      string parameter = (@using == null) ? "Using" : ((options == null) ? "Options" : null);
      if (parameter != null) throw new ArgumentNullException(parameter, "SparkDataSourceOptions must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter is never read; it only separates this unvalidated overload from the
    /// internal one that takes the same two children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkDataSourceOptions(SparkUsing @using, SparkOptions options, int __filler) : base(0) {
      this.Using = @using;
      this.Options = options;
    }

    /// <summary>
    /// Applies the same validation as the constructor above, but also hands the given source
    /// location to the base constructor with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkDataSourceOptions(SparkUsing @using, SparkOptions options, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@using, options) ? @using : default(SparkUsing), options) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkDataSourceOptions(ref LocationInfo locationInfo, SparkUsing @using, SparkOptions options) : base(ref locationInfo, false) {
      this.Using = @using;
      this.Options = options;
    }

    /// <summary>
    /// Used for error nodes, so the children are left unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkDataSourceOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkDataSourceOptions(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkDataSourceOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkDataSourceOptions(PlainAtom node) : base(node) {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return SparkConstants.DataSourceOptions;}
    }

    /// <summary>
    /// Slot 0 is Using and slot 1 is Options, and any other index throws; SlotCount must stay equal
    /// to the number of indices handled here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) return slot.Fill(Using);
      if (index == 1) return slot.Fill(Options);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {return 2;}
    }

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SparkDataSourceOptions, SparkDataSourceOptions.Builder> Factory {
      get {
        return factory ?? (factory = new Factory1126());
      }
    }

    /// <summary>
    /// A null argument means keep the current child, so Copy cannot clear a member; for example,
    /// node.Copy(options: o) yields a node with this.Using and o. The new node is then passed to
    /// TrackCopy along with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDataSourceOptions Copy(SparkUsing @using = null, SparkOptions options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SparkDataSourceOptions res = SparkEmit.Instance.CreateDataSourceOptions(@using ?? this.Using, options ?? this.Options);
      base.TrackCopy(res, trackerTokenSource);
      return res;
    }

    /// <summary>
    /// Applies the replacer context to each child and builds a fresh node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SparkEmit.Instance.CreateDataSourceOptions(ctx.Apply(Using), ctx.Apply(Options));
    }

    #region Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return SparkLanguageServices.Instance; }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkDataSourceOptions> {
      private Member<SparkUsing> using_;
      private Member<SparkOptions> options;

      /// <summary>
      /// When the builder starts from an existing node, it is seeded with that node's children, so
      /// members that are never set keep the origin's values.
      /// </summary>
      public Builder(SparkDataSourceOptions origin = null) : base(origin) {
        if (origin != null) {
          this.using_.Value = origin.Using;
          this.options.Value = origin.Options;
        }
      }

      public override int TypeId {
        get {return SparkConstants.DataSourceOptions;}
      }

      public SparkUsing Using {
        get {return using_.Value;}
        // Rejects null when the value is assigned, rather than leaving the failure to BuildImpl.
        set {this.using_.SetValue(value ?? throw new ArgumentNullException("value", "Using value can't be null."), this);}
      }

      /// <summary>
      /// Passes the member field by reference to the base GetBuilder, which returns a child builder
      /// made by the given factory.
      /// </summary>
      public TBuilder GetUsingBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkUsing where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SparkUsing, TNode, TBuilder>(factory, ref using_);
      }

      public void SetUsingBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SparkUsing {
        using_.SetBuilder(builder, this);
      }

      public MemberProxy<SparkUsing> GetUsingSlot() {
        // The proxy reaches the member field through a ref-returning lambda.
        return CreateMemberProxy<Builder, SparkUsing>(this, member => ref member.using_);
      }

      public SparkOptions Options {
        get {return options.Value;}
        set {this.options.SetValue(value ?? throw new ArgumentNullException("value", "Options value can't be null."), this);}
      }

      public TBuilder GetOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SparkOptions, TNode, TBuilder>(factory, ref options);
      }

      public SparkOptions.Builder GetOptionsBuilder() {
        return this.GetOptionsBuilder(SparkOptions.Factory);
      }

      public void SetOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SparkOptions {
        options.SetBuilder(builder, this);
      }

      public MemberProxy<SparkOptions> GetOptionsSlot() {
        return CreateMemberProxy<Builder, SparkOptions>(this, member => ref member.options);
      }

      protected override SparkDataSourceOptions BuildImpl() {
        // With an origin, the node is rebuilt through Copy, so any member that is still null falls
        // back to the origin's child; a pending Options builder is built first, and otherwise its
        // stored value is used.
        if (this.Origin != null)
          return this.Origin.Copy(using_.GetValue(), (options.Builder != null) ? options.Builder.Build() : options.Value, this.CopyTrackerToken);

        // Without an origin there is no fallback; any ArgumentNullException thrown while the node
        // is built is rethrown as the builder's missing-member exception.
        try {
          return SparkEmit.Instance.DataSourceOptions(using_.GetValue(), (options.Builder != null) ? options.Builder.Build() : options.Value);
        } catch(ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
