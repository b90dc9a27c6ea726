/*
 * Represents a literal preceded by a data type keyword as an immutable node: DataType is stored
 * here and the literal itself is held by the SqlLiteralExpr base. The validating constructors
 * reject a null type or literal, while the serializer rebuilds through a non-validating overload,
 * and the child order DataType then Literal is shared by GetSlot, the serializer and Replace.
 * Changes go through Copy, which treats null arguments as "keep the current value", and through
 * the nested Builder, which turns a build from an origin into a Copy.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
  public class BQLiteralDataTypeExpression : SqlLiteralExpr, IBQAst
  {
    [Zenletia.Common.AST.Compound.First]
    public readonly SqlTypeAliasKeywordBase DataType;
    public const string NodeName = "LiteralDataTypeExpression";
    static readonly Nil InitToken=BQLanguageServices.InitToken;
    #region Factory Public Members
    [ExcludeFromCodeCoverage]
    internal BQLiteralDataTypeExpression(SqlTypeAliasKeywordBase dataType, SqlLiteral literal)
      : this(MemberValidation(dataType, literal)?dataType:null, literal, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlTypeAliasKeywordBase dataType, SqlLiteral literal)
    {
      // DataType is checked first, so with both null the exception names "DataType".
      string __what = dataType==null ? "DataType" : literal==null ? "Literal" : null;
      if (__what!=null)
        throw new System.ArgumentNullException(__what, "BQLiteralDataTypeExpression must not contain null members.");
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected BQLiteralDataTypeExpression(SqlTypeAliasKeywordBase dataType, SqlLiteral literal, int __filler)
      : base(literal, 0)
    {
      _ = InitToken;
      this.DataType = dataType;
    }
    [ExcludeFromCodeCoverage]
    internal BQLiteralDataTypeExpression(SqlTypeAliasKeywordBase dataType, SqlLiteral literal, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(dataType, literal)?dataType:null, literal)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQLiteralDataTypeExpression(ref LocationInfo locationInfo, SqlTypeAliasKeywordBase dataType, SqlLiteral literal)
      : base(ref locationInfo, literal)
    {
      _ = InitToken;
      this.DataType = dataType;
    }

    [ExcludeFromCodeCoverage]
    protected BQLiteralDataTypeExpression(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node over raw text for NodeFactory; DataType stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQLiteralDataTypeExpression(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal BQLiteralDataTypeExpression(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected BQLiteralDataTypeExpression(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return BQConstants.LiteralDataTypeExpression; } }
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order DataType, Literal matches SlotCount of 2 and the serializer's write order.
      switch (index)
      {
        case 0: return slot.Fill(DataType);
        case 1: return slot.Fill(Literal);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<BQLiteralDataTypeExpression, Builder>
    {
      protected override BQLiteralDataTypeExpression CreateErrorNode(ref LocationInfo location)
      {
        return new BQLiteralDataTypeExpression(ref location);
      }
      protected override BQLiteralDataTypeExpression CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new BQLiteralDataTypeExpression(text);
      }
      public override Builder CreateBuilder(BQLiteralDataTypeExpression node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQLiteralDataTypeExpression>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(BQLiteralDataTypeExpression node, SerializerContext ctx)
      {
        ctx.Write(node.DataType);
        ctx.Write(node.Literal);
      }

      protected override BQLiteralDataTypeExpression CreateObject(SerializerContext ctx)
      {
        // Reads happen left to right, in the order WriteChildren wrote the values.
        return new BQLiteralDataTypeExpression((SqlTypeAliasKeywordBase)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Returned as the serializer Key, so it must stay distinct from the key in BQIntervalExpr and
    /// from other node types' keys.
    /// </summary>
    const long uniqueKey = 639276723730114829L;
    #endregion
    
    [ExcludeFromCodeCoverage]
    public static Factory<BQLiteralDataTypeExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    #region Other Public Members
    [ExcludeFromCodeCoverage]
    protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(null, literal, trackerTokenSource);
    }
    [ExcludeFromCodeCoverage]
    public BQLiteralDataTypeExpression Copy(SqlTypeAliasKeywordBase dataType=null, SqlLiteral literal=null, ICopyTrackerTokenSource trackerTokenSource =null)
    {
      var __result = BQEmit.Instance.CreateLiteralDataTypeExpression(dataType??DataType, literal??Literal);
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    #endregion
    #region Protected/Internal Members
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context before the emitter builds the new node.
      return BQEmit.Instance.CreateLiteralDataTypeExpression(ctx.Apply(DataType), ctx.Apply(Literal));;
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQLiteralDataTypeExpression>
    {
      /// <summary>
      /// Copies both members from origin, so the builder starts with the node's current values.
      /// </summary>
      public Builder(BQLiteralDataTypeExpression origin =null)
        : base(origin)
      {
        {
          var ___inlineInitializerValue = origin;
          if (___inlineInitializerValue != null)
          {
            this.dataType = ___inlineInitializerValue.DataType;
            this.literal = ___inlineInitializerValue.Literal;
          }
        }
      }
      public override int TypeId
      {
        get { return BQConstants.LiteralDataTypeExpression; }
      }
      SqlTypeAliasKeywordBase dataType;

      public SqlTypeAliasKeywordBase DataType
      {
        get { return dataType; }
        set
        {
          // Null is allowed when an origin exists because BuildImpl then calls Copy, where null
          // means keep the origin's value; without an origin, null is rejected at once.
          if (Origin==null && value==null)
            throw new System.ArgumentNullException("value", "DataType value can't be null.");
          dataType = value;
          // Marks the builder as changed after every assignment, including a null one.
          SetModified();
        }
      }

      SqlLiteral literal;

      public SqlLiteral Literal
      {
        get { return literal; }
        set
        {
          if (Origin==null && value==null)
            throw new System.ArgumentNullException("value", "Literal value can't be null.");
          literal = value;
          SetModified();
        }
      }

      protected override BQLiteralDataTypeExpression BuildImpl()
      {
        // Example: a builder on origin with Literal set to null builds Origin.Copy(dataType,
        // null), which keeps the origin's literal.
        if (Origin!=null)
          return Origin.Copy(dataType, literal, CopyTrackerToken);
        try
        {          
          // Members that were never set are still null here; an ArgumentNullException from the
          // emitter is rethrown through GetMissingMemberException.
          return BQEmit.Instance.LiteralDataTypeExpression(dataType, literal);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
