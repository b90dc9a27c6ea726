/*
 * Defines an SqlExpr node that pairs an ANSI SqlKeyword "On" with a child SqlExpr "Expression".
 * The checked constructors reject a null child. The node exposes On and Expression as two slots
 * and serializes them in that order. It rebuilds itself through TdEmit, and a lazily created
 * factory provides error nodes and builders. Its builder controls only the expression, and On is
 * taken from the origin node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System;

using Miberia.T12Data.Sql;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

using SqlDataType = Miberia.AnsiSql.AST.SqlDataType;
using SqlViewOption = Miberia.AnsiSql.AST.SqlViewOption;
using SqlDropBehavior = Miberia.AnsiSql.AST.SqlDropBehavior;
using SqlSetOperator = Miberia.AnsiSql.AST.SqlSetOperator;
using SqlJoinType = Miberia.AnsiSql.AST.SqlJoinType;
using SqlConstraintType = Miberia.AnsiSql.AST.SqlConstraintType;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;

public class TdOnExpression : SqlExpr, IT12DataAst
{

#region Node properties

public readonly SqlKeyword On;

public readonly SqlExpr Expression;

#endregion
public const string NodeName = "OnExpression";
/// <summary>
/// Filled by the static constructor from TdLanguageServices.InitToken. Every instance constructor
/// reads it and discards the value.
/// </summary>
private static readonly Nil InitToken;
    
/// <summary>
/// The precedence is fixed at ConditionalOr for every instance, whatever the precedence of the
/// wrapped Expression.
/// </summary>
protected override Precedence Precedence => Precedence.ConditionalOr;

[ExcludeFromCodeCoverage]
internal TdOnExpression(SqlKeyword on, SqlExpr expression) : this(MemberValidation(on, expression) ? 
    on
    : null, expression, 0) {
}


/// <summary>
/// On is checked before Expression, so when both are null the exception names "On". The method
/// returns true or throws, never false.
/// </summary>
[ExcludeFromCodeCoverage]
static private bool MemberValidation(SqlKeyword on, SqlExpr expression) {
    string memberName = on is null ? "On" :
 expression is null ? "Expression" : null;
    
  if (memberName is not null) {
    throw new System.ArgumentNullException(memberName, "TdOnExpression must not contain null members.");
  }
  return true;
}



/// <summary>
/// The int argument only selects this overload. It assigns both children without a null check, and
/// the serializer's CreateObject uses this path.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdOnExpression(SqlKeyword on, SqlExpr expression, int __filler) : base(0) {
Nil _ = InitToken;
On = on;
Expression = expression;
}



[ExcludeFromCodeCoverage]
internal TdOnExpression(SqlKeyword on, SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, expression) ? 
    on
    : null, expression) {
}

[ExcludeFromCodeCoverage]
protected TdOnExpression(ref LocationInfo locationInfo, SqlKeyword on, SqlExpr expression) : base(ref locationInfo, false) {
Nil _ = InitToken;
On = on;
Expression = expression;
}


/// <summary>
/// This constructor and the text, location-only and PlainAtom constructors below leave On and
/// Expression null. The location-only variant marks the node as an error.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdOnExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected internal TdOnExpression(Sequence<PlainAtom> text) : base (text) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected internal TdOnExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected TdOnExpression(PlainAtom node) : base(node) {
Nil _ = InitToken;}





[ExcludeFromCodeCoverage]
protected override int AstType {
get {return TdConstants.OnExpression;}
}



/// <summary>
/// Slot 0 is On and slot 1 is Expression, matching SlotCount of 2. Any other index throws an
/// ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
  if (index == 0) {
    return slot.Fill(On);
  }
  if (index == 1) {
    return slot.Fill(Expression);
  }
  else {
    throw new System.ArgumentException("Index out of bounds");
  }
}


[ExcludeFromCodeCoverage]
protected override int SlotCount => 2;
#region Factory
    
private static NodeFactory factory;

/// <summary>
/// The factory instance is built on first access and returned on every later access.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<TdOnExpression, Builder> Factory {
  get {
    if (factory is null) {
      factory = new NodeFactory();
    }
    return factory;
  }
}

private class NodeFactory : Factory<TdOnExpression, Builder> {
  protected override TdOnExpression CreateErrorNode(ref LocationInfo location) {
    return new TdOnExpression(ref location);
  }

  protected override TdOnExpression CreateErrorNode(Sequence<PlainAtom> text) {
    return new TdOnExpression(text);
  }

  public override Builder CreateBuilder(TdOnExpression node) {
    return new Builder(node);
  }
}
#endregion
#region Visitor
[ExcludeFromCodeCoverage]
public TdOnExpression Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
  var result = TdEmit.Instance.CreateOnExpression(
      On,
      expression ?? Expression                  );

  TrackCopy(result, trackerTokenSource);

  return result;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
  return TdEmit.Instance.CreateOnExpression(
    ctx.Apply(On),
    ctx.Apply(Expression)    );
}
#endregion

[ExcludeFromCodeCoverage]
public override LanguageServices Services => TdLanguageServices.Instance;

static TdOnExpression() {
InitToken = TdLanguageServices.InitToken;
}

#region Serializer
[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdOnExpression> {
  public override long Key => uniqueKey;
  
  /// <summary>
  /// Write order On, then Expression, must match the casts in CreateObject, or reading would cast
  /// the wrong child.
  /// </summary>
  protected override void WriteChildren(TdOnExpression node, SerializerContext ctx) {
    ctx.Write(node.On);
    ctx.Write(node.Expression);
  }

  protected override TdOnExpression CreateObject(SerializerContext ctx) {
    return new TdOnExpression(
      (SqlKeyword)ctx.Read(),
      (SqlExpr)ctx.Read(),      0    );
  }
}
#endregion

#region Builder
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdOnExpression> {

  /// <summary>
  /// Seeded from the origin's Expression, so building without changes reproduces the origin's
  /// expression.
  /// </summary>
  private Member<SqlExpr> expression;

  public Builder(TdOnExpression origin = null) : base(origin) {
    if (origin is not null) {
      expression.Value = origin.Expression;
    }
  }
  
   public override int TypeId => TdConstants.OnExpression;
   public SqlExpr Expression {
     get => expression.Value;
     // Null is rejected here, so a set Expression is never null when the node is built.
     set { expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
   }
   public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expression);
   public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { expression.SetBuilder(builder, this); }
   /// <summary>
   /// Returns a proxy bound to the expression member through a static ref accessor, which lets the
   /// member be reached without a lambda capturing the builder.
   /// </summary>
   public MemberProxy<SqlExpr> GetExpressionSlot() {
     return CreateMemberProxy(this, static (Builder builder) => ref builder.expression);
   }
   
   /// <summary>
   /// With an origin, the result is Origin.Copy given the builder's expression, and it keeps the
   /// origin's On. Without an origin, only the expression and comments go to TdEmit, and an
   /// ArgumentNullException becomes the builder's missing-member exception.
   /// </summary>
   protected override TdOnExpression BuildImpl() {
     if (Origin is not null) {
       return Origin.Copy(
         expression.GetValue(),
         CopyTrackerToken
       ); 
     }
     try {
       return TdEmit.Instance.OnExpression(
        expression.GetValue(),
        Comments                                                                            );
     }
     catch (System.ArgumentNullException e) {
       throw GetMissingMemberException(e);
     }
     
   }
}
#endregion

/// <summary>
/// Returned as the serializer Key, and distinct from the keys in the other node files here.
/// </summary>
private const long uniqueKey = 639276723624156096;
}
#nullable restore
