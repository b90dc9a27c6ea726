/*
 * Represents a Spark pivot column given as a single SQL name, as an immutable syntax node with one
 * child slot. Public constructors reject a null name, while the protected overloads skip that
 * check for deserialization and error recovery. The nested factory creates error nodes and
 * builders, the serializer writes and reads the one child, and the builder edits a node before
 * rebuilding it through SparkEmit.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Shares the base SparkPivotColumnList with SparkPivotColumnNameList, so either form can sit
  /// where that base type is expected.
  /// </summary>
  public class SparkPivotColumnName : SparkPivotColumnList {
    public const string NodeName = "PivotColumnName";

    public readonly SqlName Name;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null name throws before the
    /// base constructor runs; the null branch of the conditional is never taken, because validation
    /// either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkPivotColumnName(SqlName name)
      : this(MemberValidation(name) ? name : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name) {
      if (name == null)
        throw new ArgumentNullException("Name", "SparkPivotColumnName must not contain null members.");

      return true;
    }

    /// <summary>
    /// Sets Name without checking it. The int argument only keeps this signature apart from the
    /// validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnName(SqlName name, int __filler)
      : base(0) {
      Name = name;
    }

    /// <summary>
    /// Validates the name like the first constructor, then records the source location with the
    /// error flag set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkPivotColumnName(SqlName name, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(name) ? name : null) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnName(ref LocationInfo locationInfo, SqlName name)
      : base(ref locationInfo, false) {
      Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnName(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkPivotColumnName(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Builds a node marked as an error at the given location. The factory's CreateErrorNode uses
    /// this, and Name stays unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkPivotColumnName(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkPivotColumnName(PlainAtom node)
      : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SparkConstants.PivotColumnName; } }

    /// <summary>
    /// Slot 0 is the only child, which matches SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0)
        return slot.Fill(Name);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    private class Factory1137 : Factory<SparkPivotColumnName, Builder> {
      protected override SparkPivotColumnName CreateErrorNode(ref LocationInfo location) {
        return new SparkPivotColumnName(ref location);
      }
      protected override SparkPivotColumnName CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkPivotColumnName(text);
      }
      public override Builder CreateBuilder(SparkPivotColumnName node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Filled on first read of Factory and reused after that.
    /// </summary>
    private static Factory1137 factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SparkPivotColumnName, Builder> Factory {
      get {
        return factory ?? (factory = new Factory1137());
      }
    }

    /// <summary>
    /// A null argument keeps the current Name, so Copy() with no arguments duplicates the node and
    /// a copy can never clear the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPivotColumnName Copy(
      SqlName name = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    ) {
      var result = SparkEmit.Instance.CreatePivotColumnName(
        name ?? Name);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SparkEmit.Instance.CreatePivotColumnName(ctx.Apply(Name)
       );
    }

    /// <summary>
    /// Returned as the serializer's Key.
    /// </summary>
    private const long uniqueKey = 638380633512275940L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkPivotColumnName> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SparkPivotColumnName node, SerializerContext ctx) {
        ctx.Write(node.Name);
      }
      /// <summary>
      /// Reads the single child written by WriteChildren and uses the unvalidated constructor.
      /// </summary>
      protected override SparkPivotColumnName CreateObject(SerializerContext ctx) {
        return new SparkPivotColumnName((SqlName)ctx.Read(), 0
        );
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkPivotColumnName> {
      public Builder(SparkPivotColumnName origin = null)
        : base(origin) {
        if (origin != null) {
          name.Value = origin.Name;
        }
      }

      public override int TypeId { get { return SparkConstants.PivotColumnName; } }

      private Member<SqlName> name;

      public SqlName Name {
        get {
          return name.Value;
        }
        set {
          name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }
      }
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlName
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlName {
        name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot() {
        return CreateMemberProxy(this, a => ref a.name);
      }
      /// <summary>
      /// With an origin, rebuilds through Copy. Because Copy falls back on a null argument, an
      /// unset member keeps the origin's name. Without an origin, a missing name makes the emitter
      /// throw ArgumentNullException, which is rethrown as a missing-member error.
      /// </summary>
      protected override SparkPivotColumnName BuildImpl() {
        if (Origin != null)
          return Origin.Copy(
            name.GetValue(), CopyTrackerToken);

        try {
          return SparkEmit.Instance.PivotColumnName(
              name.GetValue() );
        } catch (ArgumentNullException exc) {
          throw GetMissingMemberException(exc);
        }
      }
    }
  }

}
