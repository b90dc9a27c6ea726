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
  /// Represents an expression or a column pointer object.
  ///</summary>
  public class TSqlExprOrColumnPointer: TSqlCompound
  {
    public readonly Choice<SqlExpr, TSqlColumnPointer> Data;

    /// <summary>
    /// Name of the node wrapped by this class.
    ///</summary>
    public const String NodeName = "ExprOrColumnPointer";

    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(Choice<SqlExpr, TSqlColumnPointer> data)
    {
      // Checks the value held by the choice rather than the choice itself; a default choice holds
      // no value and is therefore rejected.
      string paramName = (data.Value == null ? "Data" : null);

      if (paramName != null)
      {
        throw new ArgumentNullException(paramName, "TSqlExprOrColumnPointer must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Performs no validation; the serializer calls this constructor when rebuilding a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer> data) : this(data, 0) { }

    [ExcludeFromCodeCoverage]
    internal TSqlExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer> data, ref LocationInfo locationInfo) : this(ref locationInfo, data) { }

    [ExcludeFromCodeCoverage]
    protected TSqlExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer> data, int __filler)
      : base(0)
    {
      this.Data = data;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExprOrColumnPointer(ref LocationInfo locationInfo, Choice<SqlExpr, TSqlColumnPointer> data)
      : base(ref locationInfo, false)
    {
      this.Data = data;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExprOrColumnPointer(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExprOrColumnPointer(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlExprOrColumnPointer(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlExprOrColumnPointer(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return global::Miberia.Transact.Sql.Ast.TSqlConstants.ExprOrColumnPointer;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
        // The choice fills the slot with whichever alternative it holds.
        return this.Data.Fill(ref slot);
      }

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    private static NodeFactory factory = null;

    /// <summary>
    /// Gets the factory object used to create instances of
    /// <see cref="TSqlExprOrColumnPointer"/> and its associated builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlExprOrColumnPointer, Builder> Factory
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
    public TSqlExprOrColumnPointer Copy(Choice<SqlExpr, TSqlColumnPointer> data = default(Choice<SqlExpr, TSqlColumnPointer>), ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Kind 0 marks an empty choice (the default argument), which keeps the current Data; any
      // other kind replaces it.
      TSqlExprOrColumnPointer result = TSqlEmit.Instance.CreateExprOrColumnPointer(data.Kind == 0 ? this.Data : data);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Create a new copy of this instance with replaced members from given context.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateExprOrColumnPointer(ctx.Apply(this.Data));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TSqlExprOrColumnPointer, Builder>
    {
      protected override TSqlExprOrColumnPointer CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlExprOrColumnPointer(ref location);
      }

      protected override TSqlExprOrColumnPointer CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlExprOrColumnPointer(text);
      }

      public override Builder CreateBuilder(TSqlExprOrColumnPointer node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TSqlExprOrColumnPointer>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlExprOrColumnPointer node, SerializerContext ctx)
      {
        // The choice serializes itself, including which alternative it holds, and Choice.Read must
        // read back exactly that layout.
        node.Data.Serialize(ctx);
      }

      protected override TSqlExprOrColumnPointer CreateObject(SerializerContext ctx)
      {
        return new TSqlExprOrColumnPointer(Choice<SqlExpr, TSqlColumnPointer>.Read(ctx), 0);
      }
    }

    private const long uniqueKey = 639276723842488674L;

    /// <summary>
    /// Represents the builder object used to create instances of
    /// <see cref="TSqlExprOrColumnPointer"/>.
    ///</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlExprOrColumnPointer>
    {
      /// <summary>
      /// If <paramref name="origin"/> argument is not null, the initialization of the builder
      /// is made with data contained in the node; a copy of that node will be produced when calling
      /// the Build method.
      ///</summary>
      /// <param name="origin">The base node from which this builder was created.</param>
      public Builder(TSqlExprOrColumnPointer origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          data = origin.Data;
        }
      }

      /// <summary>
      /// Returns the unique number associated to the node we are building.
      ///</summary>
      public override int TypeId
      {
        get
        {
          return TSqlConstants.ExprOrColumnPointer;
        }
      }

      /// <summary>
      /// Data and dataBuilder can both be set; in BuildImpl a non-null dataBuilder wins over data.
      /// </summary>
      private Choice<SqlExpr, TSqlColumnPointer> data;
      private ChoiceBuilder<SqlExpr, TSqlColumnPointer> dataBuilder;
      /// <summary>
      /// Gets a builder object that corresponds with the 'Data' choice.
      ///</summary>
      public ChoiceBuilder<SqlExpr, TSqlColumnPointer> DataBuilder
      {
        get
        {
          return dataBuilder ?? (dataBuilder = CreateChoiceBuilder(data));
        }
      }

      /// <summary>
      /// Gets or sets a non-null AST node that corresponds with the 'Data' member.
      ///</summary>
      public Choice<SqlExpr, TSqlColumnPointer> Data
      {
        get
        {
          return data;
        }
        set
        {
          // An empty choice is allowed only when the builder has an origin; Copy then treats kind
          // 0 as "keep the origin's Data".
          if (Origin == null && value.Value == null)
          {
            throw new ArgumentNullException("value", "Data value can't be null.");
          }

          data = value;
          SetModified();
          // The builder is dropped so that the plain value just set is not overwritten by an older
          // builder at build time.
          dataBuilder = null;
        }
      }

      protected override TSqlExprOrColumnPointer BuildImpl()
      {
        if (Origin != null)
        {
          // Building the choice builder also writes the result back into data, so the Data getter
          // reflects what was built.
          return Origin.Copy(dataBuilder != null ? data = dataBuilder.Build() : data, CopyTrackerToken);
        }

        try
        {
          return TSqlEmit.Instance.ExprOrColumnPointer(dataBuilder != null ? data = dataBuilder.Build() : data);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
