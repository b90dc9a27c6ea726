using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Represents the equal default value in a parameter definition.
  ///</summary>
  public class TSqlEqualDefault: TSqlCompound, ISqlParameterDefaultValue
  {
    /// <summary>
    /// Held on the node but never exposed by the builder; copies always reuse this same operator
    /// and only the Default expression can be overridden.
    /// </summary>
    public readonly SqlOperator Assign;
    public readonly SqlExpr Default;

    /// <summary>
    /// Name of the node wrapped by this class.
    ///</summary>
    public const String NodeName = "EqualDefault";
    /// <summary>
    /// Exposes the default expression through ISqlParameterDefaultValue so callers can read it
    /// without knowing this node type.
    /// </summary>
    public SqlExpr GetExpressionValue()
    {
      return Default;
    }

    /// <summary>
    /// Validates before delegating: both members must be non-null, otherwise an
    /// ArgumentNullException naming the first null member is thrown.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEqualDefault(SqlOperator assign, SqlExpr @default)
      : this(MemberValidation(assign, @default) ? assign : null, @default, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(SqlOperator assign, SqlExpr @default)
    {
      // Assign is checked first, so when both are null the exception names "Assign", not
      // "Default".
      string paramName = (assign == null ? "Assign" : (@default == null ? "Default" : null));

      if (paramName != null)
      {
        throw new ArgumentNullException(paramName, "TSqlEqualDefault must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Performs no null check; the serializer uses this path to rebuild nodes from stored data,
    /// where the members are taken as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlEqualDefault(SqlOperator assign, SqlExpr @default, int __filler)
      : base(0)
    {
      this.Assign = assign;
      this.Default = @default;
    }

    /// <summary>
    /// Same validation as the plain constructor, but the node also keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEqualDefault(SqlOperator assign, SqlExpr @default, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(assign, @default) ? assign : null, @default)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEqualDefault(ref LocationInfo locationInfo, SqlOperator assign, SqlExpr @default)
      : base(ref locationInfo, false)
    {
      this.Assign = assign;
      this.Default = @default;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEqualDefault(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlEqualDefault(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Creates an error node that has no members; Assign and Default stay null, so code reading
    /// them must allow for that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlEqualDefault(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEqualDefault(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return global::Miberia.Transact.Sql.Ast.TSqlConstants.EqualDefault;
      }
    }

    /// <summary>
    /// Slot 0 is Assign and slot 1 is Default; this order must match SlotCount and the order the
    /// serializer writes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        return slot.Fill(this.Assign);
        case 1:
        return slot.Fill(this.Default);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    /// <summary>
    /// Created lazily on first access; the getter takes no lock, so two threads can each create a
    /// factory, which only costs an extra instance.
    /// </summary>
    private static NodeFactory factory = null;

    /// <summary>
    /// Gets the factory object used to create instances of
    /// <see cref="TSqlEqualDefault"/> and its associated builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlEqualDefault, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Creates a copy of this instance with the given overrides.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlEqualDefault Copy(SqlExpr @default = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current Default, so a copy can never clear it; Assign is always
      // carried over unchanged.
      TSqlEqualDefault result = TSqlEmit.Instance.CreateEqualDefault(this.Assign, @default ?? this.Default);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Create a new copy of this instance with replaced members from given context.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both members pass through the context, so replacing the operator is possible here even
      // though Copy cannot do it.
      return TSqlEmit.Instance.CreateEqualDefault(ctx.Apply(this.Assign), ctx.Apply(this.Default));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TSqlEqualDefault, Builder>
    {
      protected override TSqlEqualDefault CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlEqualDefault(ref location);
      }

      protected override TSqlEqualDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlEqualDefault(text);
      }

      public override Builder CreateBuilder(TSqlEqualDefault node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TSqlEqualDefault>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Children are written Assign first, then Default; CreateObject reads them back in that same
      /// order, so the two must change together.
      /// </summary>
      protected override void WriteChildren(TSqlEqualDefault node, SerializerContext ctx)
      {
        ctx.Write(node.Assign);
        ctx.Write(node.Default);
      }

      protected override TSqlEqualDefault CreateObject(SerializerContext ctx)
      {
        return new TSqlEqualDefault((SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Identifies this node type in serialized data, so it must stay stable and differ from the key
    /// of every other serializer.
    /// </summary>
    private const long uniqueKey = 639276723842487392L;

    /// <summary>
    /// Represents the builder object used to create instances of <see cref="TSqlEqualDefault"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlEqualDefault>
    {
      /// <summary>
      /// Only Default is tracked here; Assign has no builder member and is supplied by Copy or by
      /// the emitter.
      /// </summary>
      private BaseBuilder.Member<SqlExpr> @default;

      /// <summary>
      /// If <paramref name="origin"/> argument is not null, the initialization of the builder
      /// is made with data contained in the node; a copy of that node will be produced when calling
      /// the Build method.
      ///</summary>
      /// <param name="origin">The base node from which this builder was created.</param>
      public Builder(TSqlEqualDefault origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          @default.Value = origin.Default;
        }
      }

      /// <summary>
      /// Returns the unique number associated to the node we are building.
      ///</summary>
      public override int TypeId
      {
        get
        {
          return TSqlConstants.EqualDefault;
        }
      }

      /// <summary>
      /// Gets or sets the non-null AST node that corresponds with the 'Default' member.
      ///</summary>
      public SqlExpr Default
      {
        get
        {
          return @default.Value;
        }
        set
        {
          // The setter rejects null even when the builder started from an origin node, unlike the
          // builders for the other nodes.
          @default.SetValue(value ?? throw new ArgumentNullException("value", "Default value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets or creates a builder object that corresponds with the 'Default' member.
      ///</summary>
      /// <typeparam name="TNode">Type of the node expected to be assigned to this member.</typeparam>
      /// <typeparam name="TBuilder">Type of builder expected to be used to build the node.</typeparam>
      /// <param name="factory">The factory object used to create a builder instance in case it doesn't exist yet.</param>
      /// <returns>A builder object for the member.</returns>
      public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.@default);
      }

      /// <summary>
      /// Assigns the 'Default' member the result of building the given builder object.
      ///</summary>
      /// <typeparam name="TNode">Type of the node created by the builder.</typeparam>
      /// <param name="builder">A builder used to build and assign a value to the member.</param>
      public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
      {
        this.@default.SetBuilder(builder, this);
      }

      /// <summary>
      /// Gets the member slot container that corresponds with the 'Default' member.
      ///</summary>
      public MemberProxy<SqlExpr> GetDefaultSlot()
      {
        return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>((builder) => ref builder.@default));
      }

      /// <summary>
      /// With an origin, the result is a copy that keeps the origin's Assign; without one, the
      /// emitter supplies the node, and a missing Default becomes a missing-member error.
      /// </summary>
      protected override TSqlEqualDefault BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(@default.GetValue(), CopyTrackerToken);
        }

        try
        {
          return TSqlEmit.Instance.EqualDefault(@default.GetValue(), Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
