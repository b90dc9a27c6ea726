using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
  public class SfColumnDefinitionAsValue : SqlTableElement
  {
    public readonly SqlName ColumnName;
    public readonly SqlDataType ColumnType;
    public readonly SqlKeyword Aas;
    public readonly SqlExpr Value;

    public const string NodeName = "ColumnDefinitionAsValue";

    [ExcludeFromCodeCoverage]
    internal SfColumnDefinitionAsValue(SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value)
      : this (MemberValidation(columnName, columnType, aas, value) ? columnName : null, columnType, aas, value, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value)
    {
      string parameterName = null;
      if (columnName is null)
        parameterName = "ColumnName";
      else if (columnType is null)
        parameterName = "ColumnType";
      else if (aas is null)
        parameterName = "Aas";
      else if (value is null)
        parameterName = "Value";
      if (!(parameterName is null))
        throw new ArgumentNullException(parameterName, "SfColumnDefinitionAsValue must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected SfColumnDefinitionAsValue(SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value, int __filler) : base(0)
    {
      _ = InitToken;
      ColumnName = columnName;
      ColumnType = columnType;
      Aas = aas;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    internal SfColumnDefinitionAsValue (SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value, ref LocationInfo locationInfo)
      : this (ref locationInfo, MemberValidation(columnName, columnType, aas, value) ? columnName : null, columnType, aas, value)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfColumnDefinitionAsValue (ref LocationInfo locationInfo, SqlName columnName, SqlDataType columnType, SqlKeyword aas, SqlExpr value) : base (ref locationInfo, false)
    {
      _ = InitToken;
      ColumnName = columnName;
      ColumnType = columnType;
      Aas = aas;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    protected SfColumnDefinitionAsValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal SfColumnDefinitionAsValue(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal SfColumnDefinitionAsValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected SfColumnDefinitionAsValue(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SfConstants.ColumnDefinitionAsValue; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(ColumnName);
        case 1:
          return slot.Fill(ColumnType);
        case 2:
          return slot.Fill(Aas);
        case 3:
          return slot.Fill(Value);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfColumnDefinitionAsValue, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SfColumnDefinitionAsValue Copy(
      SqlName columnName = null,
      SqlDataType columnType = null,
      SqlExpr value = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var ret = SfEmit.Instance.CreateColumnDefinitionAsValue(
         columnName ?? this.ColumnName,
         columnType ?? this.ColumnType,
         this.Aas,
         value ?? this.Value
      );
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SfEmit.Instance.CreateColumnDefinitionAsValue(
        ctx.Apply(ColumnName),
        ctx.Apply(ColumnType),
        ctx.Apply(Aas),
        ctx.Apply(Value)
      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SfLanguageServices.Instance; }
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfColumnDefinitionAsValue, Builder>
    {
      protected override SfColumnDefinitionAsValue CreateErrorNode (ref LocationInfo location)
      {
        return new SfColumnDefinitionAsValue(ref location);
      }
      
      protected override SfColumnDefinitionAsValue CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfColumnDefinitionAsValue(text);
      }
      
      public override Builder CreateBuilder(SfColumnDefinitionAsValue node)
      {
        return new Builder (node);
      }
    }
    
    [ExcludeFromCodeCoverage] [Export (typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfColumnDefinitionAsValue>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(SfColumnDefinitionAsValue node, SerializerContext ctx)
      {
        ctx.Write(node.ColumnName);
        ctx.Write(node.ColumnType);
        ctx.Write(node.Aas);
        ctx.Write(node.Value);
      }
      
      protected override SfColumnDefinitionAsValue CreateObject(SerializerContext ctx)
      {
        return new SfColumnDefinitionAsValue(
          (SqlName) ctx.Read(),
          (SqlDataType) ctx.Read(),
          (SqlKeyword) ctx.Read(),
          (SqlExpr) ctx.Read(),
          0);
      }
    }

    private static readonly Nil InitToken = SfLanguageServices.InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276724022819574L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfColumnDefinitionAsValue>
    {
      private BaseBuilder.Member<SqlName>
        columnName;
      private BaseBuilder.Member<SqlDataType>
        columnType;
      private BaseBuilder.Member<SqlExpr>
        value;


      public Builder(SfColumnDefinitionAsValue origin = null) : base (origin)
      {
        if (origin != null)
        {
          columnName.Value = origin.ColumnName;
          columnType.Value = origin.ColumnType;
          value.Value = origin.Value;
        }
      }


      public override int TypeId { get { return SfConstants.ColumnDefinitionAsValue; } }


      public SqlName ColumnName
      {
        get { return columnName.Value; }
        set { columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
      }

      public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref columnName);
      }
      
      public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        columnName.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlName> GetColumnNameSlot()
      {
        return CreateMemberProxy(this, static (Builder b) => ref b.columnName);
      }

      public SqlDataType ColumnType
      {
        get { return columnType.Value; }
        set { columnType.SetValue(value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this); }
      }

      public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDataType
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref columnType);
      }
      
      public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
      {
        columnType.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlDataType> GetColumnTypeSlot()
      {
        return CreateMemberProxy(this, static (Builder b) => ref b.columnType);
      }

      public SqlExpr Value
      {
        get { return value.Value; }
        set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref value);
      }
      
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        value.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlExpr> GetValueSlot()
      {
        return CreateMemberProxy(this, static (Builder b) => ref b.value);
      }
      

      protected override SfColumnDefinitionAsValue BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
            columnName.GetValue(),
            columnType.GetValue(),
            value.GetValue(),
            CopyTrackerToken
          );
        }
        try 
        {
          return SfEmit.Instance.ColumnDefinitionAsValue (
            columnName.GetValue(),
            columnType.GetValue(),
            value.GetValue(),
            Comments
          );
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
