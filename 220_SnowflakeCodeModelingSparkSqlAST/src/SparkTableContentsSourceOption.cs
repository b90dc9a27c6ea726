/*
 * Defines an immutable syntax-tree node that wraps a single SqlTableContentsSource as a
 * create-table option, with its factory, serializer, constructors and builder. Regular
 * construction passes through MemberValidation, so Value is never null. The error constructors
 * used by the factory leave Value null. The single child is exposed as slot 0, written and read by
 * the serializer, and carried over by Copy, Replace and the Builder, each of which produces a new
 * node through SparkEmit.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  public class SparkTableContentsSourceOption : SparkCompound, ISqlCreateTableOption {
    public readonly SqlTableContentsSource Value;

    public const string NodeName = "TableContentsSourceOption";
    new private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;

    #region Factory
    /// <summary>
    /// Holds the factory instance, which is created on the first read of the Factory property and
    /// reused afterwards.
    /// </summary>
    private static Factory1125 factory;

    [ExcludeFromCodeCoverage]
    private class Factory1125 : Zenletia.Common.AST.Factory<SparkTableContentsSourceOption, SparkTableContentsSourceOption.Builder> {
      /// <summary>
      /// Error nodes carry only a location or raw text, and Value stays null because these
      /// constructors never assign it.
      /// </summary>
      protected override SparkTableContentsSourceOption CreateErrorNode(ref LocationInfo location) {
        return new SparkTableContentsSourceOption (ref location);
      }

      protected override SparkTableContentsSourceOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkTableContentsSourceOption (text);	
      }

      public override SparkTableContentsSourceOption.Builder CreateBuilder(SparkTableContentsSourceOption node) {
        return new SparkTableContentsSourceOption.Builder(node);
      }
    }
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkTableContentsSourceOption> {
      public override long Key {
        get {return uniqueKey;}
      }

      /// <summary>
      /// Writes only Value, and CreateObject reads exactly one child back, so both methods must
      /// change together if members are added.
      /// </summary>
      protected override void WriteChildren(SparkTableContentsSourceOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Value);
      }

      protected override SparkTableContentsSourceOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Goes through the constructor with the filler argument, which stores the child without
        // running MemberValidation.
        return new SparkTableContentsSourceOption ((SqlTableContentsSource)ctx.Read(), 0);
      }
    }

    const long uniqueKey = 638416214912398650L;
    #endregion

    #region Constructors
    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always forwards value
    /// unchanged and serves only to reject null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkTableContentsSourceOption(SqlTableContentsSource value)
      : this(MemberValidation(value) ? value : default(SqlTableContentsSource), 0) {
    }
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlTableContentsSource value) {
      // There is only one member, so a failure always names Value.
      string parameter = (value == null) ? "Value" : null;
      if (parameter != null) throw new ArgumentNullException(parameter, "SparkTableContentsSourceOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter is never read; it only separates this unvalidated overload from the
    /// validated internal one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkTableContentsSourceOption(SqlTableContentsSource value, int __filler) : base(0) {
      this.Value = value;
    }

    /// <summary>
    /// Validates like the constructor above and also passes the source location to the base
    /// constructor with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkTableContentsSourceOption(SqlTableContentsSource value, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(value) ? value : default(SqlTableContentsSource)) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkTableContentsSourceOption(ref LocationInfo locationInfo, SqlTableContentsSource value) : base(ref locationInfo, false) {
      this.Value = value;
    }

    /// <summary>
    /// Used for error nodes, so Value is left unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkTableContentsSourceOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkTableContentsSourceOption(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkTableContentsSourceOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkTableContentsSourceOption(PlainAtom node) : base(node) {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return SparkConstants.TableContentsSourceOption;}
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Only index 0 is valid and returns Value; SlotCount reports 1 to match.
      if (index == 0) return slot.Fill(Value);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {return 1;}
    }

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SparkTableContentsSourceOption, SparkTableContentsSourceOption.Builder> Factory {
      get {
        return factory ?? (factory = new Factory1125());
      }
    }

    /// <summary>
    /// A null argument keeps the current Value, so node.Copy() yields a new node with the same
    /// Value, still registered through TrackCopy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkTableContentsSourceOption Copy(SqlTableContentsSource value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SparkTableContentsSourceOption res = SparkEmit.Instance.CreateTableContentsSourceOption(value ?? this.Value);
      base.TrackCopy(res, trackerTokenSource);
      return res;
    }

    /// <summary>
    /// Applies the replacer context to the single child and builds a fresh node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SparkEmit.Instance.CreateTableContentsSourceOption(ctx.Apply(Value));
    }

    #region Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return SparkLanguageServices.Instance; }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkTableContentsSourceOption> {
      private Member<SqlTableContentsSource> value;

      /// <summary>
      /// When the builder starts from an existing node, it is seeded with that node's Value, so an
      /// unchanged builder rebuilds an equivalent node.
      /// </summary>
      public Builder(SparkTableContentsSourceOption origin = null) : base(origin) {
        if (origin != null) {
          this.value.Value = origin.Value;
        }
      }

      public override int TypeId {
        get {return SparkConstants.TableContentsSourceOption;}
      }

      public SqlTableContentsSource Value {
        get {return value.Value;}
        // Rejects null when the value is assigned, rather than leaving the failure to BuildImpl.
        set {this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);}
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableContentsSource where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        // Passes the member field by reference to the base GetBuilder, which returns a child
        // builder made by the given factory.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableContentsSource, TNode, TBuilder>(factory, ref value);
      }

      public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlTableContentsSource {
        value.SetBuilder(builder, this);
      }

      public MemberProxy<SqlTableContentsSource> GetValueSlot() {
        // The proxy reaches the member field through a ref-returning lambda.
        return CreateMemberProxy<Builder, SqlTableContentsSource>(this, member => ref member.value);
      }

      protected override SparkTableContentsSourceOption BuildImpl() {
        // With an origin, the node is rebuilt through Copy, so a null result from GetValue falls
        // back to the origin's Value.
        if (this.Origin != null)
          return this.Origin.Copy(value.GetValue(), this.CopyTrackerToken);

        // Without an origin there is no fallback; any ArgumentNullException thrown here is
        // rethrown as the builder's missing-member exception.
        try {
          return SparkEmit.Instance.TableContentsSourceOption(value.GetValue());
        } catch(ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
