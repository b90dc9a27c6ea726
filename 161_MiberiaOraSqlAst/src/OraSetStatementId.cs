/*
 * Represents a node for the SET STATEMENT_ID characteristic (it implements
 * IOraExplainPlanCharacteristic) with four children: the Set keyword, the Statement_id keyword,
 * the assign operator and the literal id value. The children keep one fixed order across
 * MemberValidation, the slot switch, Replace and the serializer, so changing the order in one
 * place means changing it in all of them. Copy and the Builder let callers vary only the operator
 * and the value. The two keywords are carried over from an existing node, or are not passed at all
 * when the emitter builds a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
  public class OraSetStatementId : OraCompound, IOraExplainPlanCharacteristic
  {
    #region const and readonly fields
    public readonly SqlKeyword Set;
    public readonly OraKeyword Statement_id;
    public readonly SqlAssignOperator AssignOperator;
    public readonly SqlLiteralExpr IdValue;
    #endregion // const and readonly fields
    public const string NodeName = "SetStatementId";

    #region constructors
    [ExcludeFromCodeCoverage]
    internal OraSetStatementId(
        SqlKeyword @set,
        OraKeyword statement_id,
        SqlAssignOperator assignOperator,
        SqlLiteralExpr idValue)
      :
        this(MemberValidation(@set, statement_id, assignOperator, idValue) ? @set : null, statement_id, assignOperator, idValue, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword @set,
        OraKeyword statement_id,
        SqlAssignOperator assignOperator,
        SqlLiteralExpr idValue)
    {
      // Members are checked in order and only the first null is reported; for example, a null
      // operator together with a null value produces a message naming AssignOperator.
      string memberName =
      (@set == null) ? "Set" :
      (statement_id == null) ? "Statement_id" :
      (assignOperator == null) ? "AssignOperator" :
      (idValue == null) ? "IdValue" : null;
      if (memberName != null)
        throw new ArgumentNullException(memberName, "OraSetStatementId must not contain null members.");
      return true;
    }

    /// <summary>
    /// This unchecked overload is selected by the unused int. The serializer uses it, so
    /// deserialized nodes bypass MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSetStatementId(
        SqlKeyword @set,
        OraKeyword statement_id,
        SqlAssignOperator assignOperator,
        SqlLiteralExpr idValue,
        int __filler) : base(0)
    {
      Set = @set;
      Statement_id = statement_id;
      AssignOperator = assignOperator;
      IdValue = idValue;
    }

    [ExcludeFromCodeCoverage]
    internal OraSetStatementId(
        SqlKeyword @set,
        OraKeyword statement_id,
        SqlAssignOperator assignOperator,
        SqlLiteralExpr idValue,
        ref LocationInfo locationInfo) 
      :
        this(ref locationInfo, MemberValidation(@set, statement_id, assignOperator, idValue) ? @set : null, statement_id, assignOperator, idValue)
    {}

    [ExcludeFromCodeCoverage]
    protected OraSetStatementId(
        ref LocationInfo locationInfo,
        SqlKeyword @set,
        OraKeyword statement_id,
        SqlAssignOperator assignOperator,
        SqlLiteralExpr idValue) : base(ref locationInfo, false)
    {
      Set = @set;
      Statement_id = statement_id;
      AssignOperator = assignOperator;
      IdValue = idValue;
    }

    /// <summary>
    /// This constructor and the ones after it create error or text-only nodes whose four children
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSetStatementId(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraSetStatementId(Sequence<PlainAtom> text) : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraSetStatementId(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraSetStatementId(PlainAtom node) : base(node)
    {}
    #endregion // constructors
    #region Ast Implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get {
          return OraConstants.SetStatementId;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes 0 to 3 follow the field order, and SlotCount must match; out-of-range indexes
      // throw.
      switch (index)
      {
        case 0: return slot.Fill(Set);
        case 1: return slot.Fill(Statement_id);
        case 2: return slot.Fill(AssignOperator);
        case 3: return slot.Fill(IdValue);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 4; }
    }
    #endregion // AST Implementation

    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraSetStatementId, Builder>
    {
      protected override OraSetStatementId CreateErrorNode(ref LocationInfo location)
      {
        return new OraSetStatementId(ref location);
      }

      protected override OraSetStatementId CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraSetStatementId(text);
      }

      public override Builder CreateBuilder(OraSetStatementId node)
      {
        return new Builder(node);
      }
    }

    private static NodeFactory factory = null;
    public static Factory<OraSetStatementId, Builder> Factory
    {
      [ExcludeFromCodeCoverage]
      get {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }
    #endregion // Factory

    #region Copy()
    /// <summary>Creates a copy of this instance, replacing one or more of the members </summary>
    [ExcludeFromCodeCoverage]
    public OraSetStatementId Copy(
        SqlAssignOperator assignOperator = null,
        SqlLiteralExpr idValue = null,
        ICopyTrackerTokenSource trackerTokenSource=null)
    {
      // Set and Statement_id are always reused, and a null argument keeps the current member. For
      // example, Copy(idValue: v) yields a node with the same keywords and operator but with the
      // value v.
      OraSetStatementId copy = OraEmit.Instance.CreateSetStatementId(
        Set, Statement_id, assignOperator!=null? assignOperator:AssignOperator, idValue ?? IdValue);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion // Copy()

    #region BeginReplace/EndReplace
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer in slot order before the node is emitted again.
      return
      OraEmit.Instance.CreateSetStatementId(
          ctx.Apply(Set),
          ctx.Apply(Statement_id),
          ctx.Apply(AssignOperator),
          ctx.Apply(IdValue)
      );
    }
    #endregion // BeginReplace/EndReplace

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraSetStatementId>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(OraSetStatementId node, SerializerContext ctx)
      {
        // The write order must match the cast order in CreateObject, because the children are read
        // back by position.
        ctx.Write(node.Set);
        ctx.Write(node.Statement_id);
        ctx.Write(node.AssignOperator);
        ctx.Write(node.IdValue);
      }

      protected override OraSetStatementId CreateObject(SerializerContext ctx)
      {
        return new OraSetStatementId((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlAssignOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723779729133L;
    #endregion // Serialization
    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSetStatementId>
    {
      public Builder (OraSetStatementId origin = null):
        base(origin)
      {
        Init(origin);
      }

      void Init(OraSetStatementId origin)
      {
        if (origin != null)
        {
          // The operator is held in a plain field and the value in a Member slot, so only the
          // value can be supplied through a nested builder or slot proxy.
          assignOperator = origin.AssignOperator;
          idValue.Value = origin.IdValue;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.SetStatementId; }
      }

      SqlAssignOperator assignOperator;
      public SqlAssignOperator AssignOperator
      {
        get {
          return assignOperator;
        }
        set {
          // Null is accepted only when the builder has an origin, because BuildImpl then passes it
          // to Copy, which keeps the origin's operator. A fresh builder rejects null at once.
          // SetModified records every accepted change.
          if (Origin == null && value == null)
            throw new ArgumentNullException(nameof(value), "AssignOperator value can't be null.");
          assignOperator = value;
          SetModified();
        }
      }

      Member<SqlLiteralExpr> idValue;
      public SqlLiteralExpr IdValue
      {
        set {
          // Unlike AssignOperator, null is rejected here even when the builder has an origin.
          this.idValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IdValue value can't be null."), this);
        }
        get {
          return this.idValue.Value;
        }
      }

      public TBuilder GetIdValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                      where TNode : SqlLiteralExpr
                      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref idValue);
      }
      
      public void SetIdValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
      {
        idValue.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlLiteralExpr> GetIdValueSlot()
      {
        return CreateMemberProxy(this, (b)=>ref b.idValue);
      }

      protected override OraSetStatementId BuildImpl()
      {
        // With an origin, the result is a Copy that carries the origin's keywords and the
        // builder's operator and value, tracked with CopyTrackerToken. This path sits outside the
        // try, so an ArgumentNullException raised here is not converted.
        if (Origin != null)
          return this.Origin.Copy(assignOperator, idValue.GetValue(), CopyTrackerToken);
        try
        {
          // A fresh node receives only the operator, the value and the builder's Comments. An
          // ArgumentNullException raised here is rethrown as the builder's missing-member
          // exception.
          return OraEmit.Instance.SetStatementId(assignOperator, idValue.GetValue(), this.Comments);
        }
        catch (ArgumentNullException ane)
        {
          throw GetMissingMemberException(ane);
        }
      }
    }
    #endregion
  };
}
