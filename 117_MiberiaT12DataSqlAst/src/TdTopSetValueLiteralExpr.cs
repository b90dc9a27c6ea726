/*
 * Defines a syntax-tree node whose only child is one SQL literal expression, as a kind of
 * TdTopSetValue. Nodes are made through TdEmit, through the Builder, or read back by the
 * Serializer, and error nodes come from NodeFactory. The constructors that take the literal on its
 * own check it for null first, while the protected ones store whatever they are given. Copy,
 * Replace and Builder.BuildImpl all build the new node through TdEmit.Instance instead of calling
 * a constructor directly.
 */
namespace Miberia.T12Data.Sql.Ast
{
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

public class TdTopSetValueLiteralExpr : TdTopSetValue
{
  public readonly Miberia.AnsiSql.AST.SqlLiteralExpr Value;
  public const string NodeName = "TopSetValueLiteralExpr";
  private static NodeFactory factory;
  /// <summary>
  /// Returned as Serializer.Key to tell the serialization context which node type is being written
  /// or read.
  /// </summary>
  private const long uniqueKey = 639276723624320093L;
  
  /// <summary>
  /// A constructor initializer cannot run statements before chaining, so the null check sits inside
  /// the argument. MemberValidation either throws or returns true, which means the ": null" branch
  /// is never taken.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdTopSetValueLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr value) : this(
      MemberValidation(value) ? value : null, 
      0) {}
  
  /// <summary>
  /// Throws ArgumentNullException with parameter name "Value" when the literal is null, and
  /// otherwise returns true so it can be used inside a conditional expression.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlLiteralExpr value)
  {
    var memberWithError =
      value == null ? "Value" :
      null;
    if(memberWithError != null)
      throw new ArgumentNullException(memberWithError, "TdTopSetValueLiteralExpr must not contain null members.");
    return true;
  }
  
  /// <summary>
  /// Stores value without any null check. The int parameter only keeps this signature apart from
  /// the checking constructor, and Serializer.CreateObject calls this overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdTopSetValueLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr value, 
      int __filler)
    : base(0)
  {
    this.Value = value;
  }
  
  /// <summary>
  /// Same check as the other internal constructor, but it also passes the source location on to the
  /// base node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdTopSetValueLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr value, ref Zenletia.Common.AST.LocationInfo locationInfo)
  : this(ref locationInfo, MemberValidation(value) ? value : null){}
  
  [ExcludeFromCodeCoverage]
  protected TdTopSetValueLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlLiteralExpr value)
    : base(ref locationInfo, false)
  {
    this.Value = value;
  }
  
  /// <summary>
  /// Creates a node with location and error flag only, and Value stays null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdTopSetValueLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }
  
  [ExcludeFromCodeCoverage]
  protected internal TdTopSetValueLiteralExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
    : base(text)
  {}

  [ExcludeFromCodeCoverage]
  protected internal TdTopSetValueLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}
  
  [ExcludeFromCodeCoverage]
  protected TdTopSetValueLiteralExpr(PlainAtom node)
    : base(node)
  {
  }
  
  [ExcludeFromCodeCoverage]
  protected override int AstType => TdConstants.TopSetValueLiteralExpr;
  
  /// <summary>
  /// Index 0 is the only valid slot and holds Value, which matches SlotCount of 1. Any other index
  /// throws ArgumentException.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
  {
    switch(index)
    {
      case 0:
          return slot.Fill(Value);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 1;

  /// <summary>
  /// Created on first access and then reused through the static factory field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new static Factory<TdTopSetValueLiteralExpr, Builder> Factory {
      get {
          return TdTopSetValueLiteralExpr.factory = TdTopSetValueLiteralExpr.factory ?? new NodeFactory();
      }
  }
  
  /// <summary>
  /// A null argument keeps the current Value, so passing null can never clear it. TrackCopy then
  /// records the new node against the optional token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new TdTopSetValueLiteralExpr Copy(Miberia.AnsiSql.AST.SqlLiteralExpr value = null, 
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var node = TdEmit.Instance.CreateTopSetValueLiteralExpr(
        value ?? this.Value);
    TrackCopy(node, trackerTokenSource);
    return node;
  }
  
  /// <summary>
  /// Rebuilds the node from whatever the replacer context returns for Value.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
    => TdEmit.Instance.CreateTopSetValueLiteralExpr(
        ctx.Apply((Miberia.AnsiSql.AST.SqlLiteralExpr)this.Value) );  
  
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TdTopSetValueLiteralExpr, Builder>
  {
      protected override TdTopSetValueLiteralExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
          => new TdTopSetValueLiteralExpr(ref location);
      protected override TdTopSetValueLiteralExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
          => new TdTopSetValueLiteralExpr(text);
      public override Builder CreateBuilder(TdTopSetValueLiteralExpr node)
          => new Builder(node);
  }

  /// <summary>
  /// The MEF Export attribute lets composition find this serializer as an ISerializerDelegate.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<TdTopSetValueLiteralExpr>
  {
      public override long Key => uniqueKey;
      
      protected override void WriteChildren(TdTopSetValueLiteralExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Value);
      }
      
      /// <summary>
      /// Reads the child back in the order WriteChildren wrote it and uses the unchecked
      /// constructor.
      /// </summary>
      protected override TdTopSetValueLiteralExpr CreateObject(SerializerContext ctx)
      {
          return new TdTopSetValueLiteralExpr(
              (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(),
              0);
      }
  }

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TdTopSetValueLiteralExpr>
  {
    private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> value;

    public Builder(TdTopSetValueLiteralExpr origin = null) : base(origin)
    {
      if(origin == null) return;
      value.Value = origin.Value;
    }


    public override int TypeId => TdConstants.TopSetValueLiteralExpr;

    public Miberia.AnsiSql.AST.SqlLiteralExpr Value
    {
        get => value.Value;
        // Rejects null straight away, so a missing literal is reported here and not only at build
        // time.
        set => this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
    }
    public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        => base.GetBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref value);
    public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
        => value.SetBuilder(builder, this);
    public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetValueSlot() => this.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(_ => ref _.value);

    /// <summary>
    /// With an origin node, the result comes from Origin.Copy together with the builder's
    /// CopyTrackerToken. Without one, TdEmit creates a fresh node.
    /// </summary>
    protected override TdTopSetValueLiteralExpr BuildImpl()
    {
      if (this.Origin != null) return this.Origin.Copy(
          this.value.GetValue(), 
          this.CopyTrackerToken);
      try {
        return TdEmit.Instance.TopSetValueLiteralExpr(
            value.GetValue());
      }
      catch (ArgumentNullException e)
      {
        // Turns the null-argument failure from TdEmit into the builder's missing-member error.
        throw this.GetMissingMemberException(e);
      }
    }
  }
}

}
