/*
 * Defines an immutable syntax-tree node for a DB2 column, holding a required name expression and
 * an optional data type. Nodes come from the validating internal constructors, from the lazily
 * created Factory's error nodes, from Copy and Replace (both go through Db2Emit), or from the
 * nested Builder. The Serializer writes and reads the two children in a fixed order. Tree walkers
 * reach the children by slot index: 0 for the name and 1 for the data type.
 */
#pragma warning disable 1591, 659

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2Column : Db2Compound
  {

    public const string NodeName = "Column";

    /// <summary>
    /// Non-null when the node is built through a validating constructor. The error-node
    /// constructors never assign it, so it stays null on error nodes.
    /// </summary>
    public readonly SqlExpr ColumnName;

    /// <summary>
    /// Holds no value when the column has no declared type. The Builder copies it only when
    /// HasValue is true.
    /// </summary>
    public readonly Option<SqlDataType> ColumnDataType;

    [ExcludeFromCodeCoverage]
    internal Db2Column(SqlExpr columnName, Option<SqlDataType> columnDataType)
      : this(MemberValidation(columnName) ? columnName : null, columnDataType, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr columnName)
    {
      if (columnName == null) { throw new System.ArgumentNullException("ColumnName", "Db2Column must not contain null members."); }
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected Db2Column(SqlExpr columnName, Option<SqlDataType> columnDataType, int __filler)
      : base(0)
    {
      ColumnName = columnName;
      ColumnDataType = columnDataType;
    }

    [ExcludeFromCodeCoverage]
    internal Db2Column(SqlExpr columnName, Option<SqlDataType> columnDataType, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(columnName) ? columnName : null, columnDataType)
    {}

    [ExcludeFromCodeCoverage]
    protected Db2Column(ref LocationInfo locationInfo, SqlExpr columnName, Option<SqlDataType> columnDataType)
      : base(ref locationInfo, false)
    {
      ColumnName = columnName;
      ColumnDataType = columnDataType;
    }

    [ExcludeFromCodeCoverage]
    protected Db2Column(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2Column(Sequence<PlainAtom> text) : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2Column(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected Db2Column(PlainAtom node) : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.Column;


    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the name and 1 is the optional type, which fills the slot itself through
      // Option.Fill. Any index outside 0..1, the range set by SlotCount, throws.
      switch (index)
      {
        case 0: return slot.Fill(ColumnName);
        case 1: return ColumnDataType.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2Column, Builder>
    {
      protected override Db2Column CreateErrorNode(ref LocationInfo location)
      {
        return new Db2Column(ref location);
      }

      protected override Db2Column CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2Column(text);
      }
      public override Builder CreateBuilder(Db2Column node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<Db2Column, Builder> Factory
    {
      // Created on the first access and reused afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2Column>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(Db2Column node, SerializerContext ctx)
      {
        // Must match the read order in CreateObject, name first and then the data type, or
        // deserialization pairs the wrong values.
        ctx.Write(node.ColumnName);
        node.ColumnDataType.Serialize(ctx);
      }
      protected override Db2Column CreateObject(SerializerContext ctx)
      {
        return new Db2Column((SqlExpr) ctx.Read(), Option<SqlDataType>.Read(ctx), 0);
      }
    }

    private const long uniqueKey = 639276723740317983L;

    [ExcludeFromCodeCoverage]
    public Db2Column Copy(SqlExpr columnName = null, Option<SqlDataType>? columnDataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current value, so Copy cannot clear ColumnName. For the type,
      // any supplied Option replaces the current one, including one without a value, so
      // Copy(columnDataType: emptyOption) yields a column with no type.
      var copy = Db2Emit.Instance.CreateColumn(columnName ?? ColumnName, columnDataType ?? ColumnDataType);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Builds a new node with each child passed through the replacer, because the fields are
      // readonly.
      return Db2Emit.Instance.CreateColumn(ctx.Apply(ColumnName), ctx.Apply(ColumnDataType));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2Column>
    {
      private Member<SqlExpr> columnName;
      private Member<SqlDataType> columnDataType;

      /// <summary>
      /// With an origin, the members start from its values so BuildImpl can produce an edited copy.
      /// Without one, every member starts unset.
      /// </summary>
      public Builder(Db2Column origin = null) : base(origin)
      {
        if (origin != null)
        {
          columnName.Value = origin.ColumnName;
          // An origin without a type leaves the member at its default.
          if (origin.ColumnDataType.HasValue) { columnDataType.Value = origin.ColumnDataType.Value; }
        }
      }

      public override int TypeId => Db2Constants.Column;

      // Properties
      public SqlExpr ColumnName
      {
        get { return columnName.Value; }

        // Null is rejected here because the name is required, unlike the data type setter below.
        set { columnName.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnName value can't be null."), this); }
      }

      public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref columnName);
      }

      public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        columnName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetColumnNameSlot()
      {
        return CreateMemberProxy(this, m => ref m.columnName);
      }
      public SqlDataType ColumnDataType
      {
        get { return columnDataType.Value; }

        set { columnDataType.SetValue(value, this); }
      }

      public TBuilder GetColumnDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDataType
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref columnDataType);
      }

      public void SetColumnDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
      {
        columnDataType.SetBuilder(builder, this);
      }

      public MemberProxy<SqlDataType> GetColumnDataTypeSlot()
      {
        return CreateMemberProxy(this, m => ref m.columnDataType);
      }

      protected override Db2Column BuildImpl()
      {
        // With an origin, the node is built through Copy so copy tracking applies. A nested type
        // builder, if one is set, takes precedence over the stored type value. A null name from
        // GetValue makes Copy keep the origin's name.
        if (Origin != null) return Origin.Copy(columnName.GetValue(), Option.New<SqlDataType>(columnDataType.Builder?.Build() ?? columnDataType.Value), CopyTrackerToken);

        try
        {
          return Db2Emit.Instance.Column(columnName.GetValue(), columnDataType.Builder?.Build() ?? columnDataType.Value);
        }
        catch (System.ArgumentNullException e)
        {
          // An ArgumentNullException from the emitter, raised for an unset member, is reported as
          // the builder's missing-member error instead.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
