/*
 * Holds a time-zone specifier node whose only child is a single SqlExpr, and connects it to the
 * shared AST machinery: slot enumeration, copy and replace, serialization, and an incremental
 * builder. Regular construction goes through MemberValidation, which rejects a null Value. The
 * error-node constructors leave Value null and are reached through the nested NodeFactory. Copy,
 * Replace and the Builder create new nodes through TdEmit.Instance instead of calling constructors
 * directly. The Serializer writes the one child and reads it back in the same position.
 */
#pragma warning disable 1591, 1573, 1572

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast {
  public class TdTimeZoneExpression : SqlTimeZoneSpecifier, IT12DataAst {
    
    // Attributes
    public const string NodeName = "TimeZoneExpression";
    /// <summary>
    /// Every constructor reads this field. Touching a static field forces the type's static
    /// initializer to run, so TdLanguageServices.InitToken has been evaluated before any node
    /// exists.
    /// </summary>
    static readonly Nil InitToken = TdLanguageServices.InitToken;
    /// <summary>
    /// Returned as Serializer.Key, which tags serialized nodes of this type.
    /// </summary>
    const long uniqueKey = 639276723624316800L;
    
    /// <summary>
    /// The single child. It is non-null on nodes made through the validating constructors and null
    /// on error nodes.
    /// </summary>
    public readonly SqlExpr Value;
    
    // Constructors
    [ExcludeFromCodeCoverage]
    internal TdTimeZoneExpression(SqlExpr value)
        : this(MemberValidation(value) ? value : null, 0)
    {}
    
    
    /// <summary>
    /// Throws for a null value and otherwise returns true. This lets callers embed it in a
    /// constructor initializer as "check ? value : null", so the null branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExpr value)
    {
      if (value == null) throw new ArgumentNullException("Value", "TdTimeZoneExpression must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The __filler argument only tells this unvalidated overload apart from the public one. The
    /// Serializer calls it to rebuild nodes without the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTimeZoneExpression(SqlExpr value, int __filler)
        :  base(0) 
    {
      _ = InitToken;
      Value = value;
    }
    
    [ExcludeFromCodeCoverage]
    internal TdTimeZoneExpression(SqlExpr value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(value) ? value : null)
    {}
    
    [ExcludeFromCodeCoverage]
    protected TdTimeZoneExpression(ref LocationInfo locationInfo, SqlExpr value)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Value = value;
    }    

    /// <summary>
    /// This constructor and the ones below create error nodes: Value stays null, and only location,
    /// error flag, text or atom reaches the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTimeZoneExpression(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) 
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdTimeZoneExpression(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdTimeZoneExpression(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) 
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdTimeZoneExpression(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }    
    
    // Accessors
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.TimeZoneExpression; } }
    
    // Methods
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is the only child and any other index throws, so SlotCount must stay in step with
      // these cases.
      switch(index)
      {
        case 0: return slot.Fill(Value);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    
    static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<TdTimeZoneExpression, Builder> Factory 
    {
      // The factory is created on first access and cached in the static field afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : 
        Factory<TdTimeZoneExpression, Builder>
    {
      protected override TdTimeZoneExpression CreateErrorNode(ref LocationInfo location)
      {
        return new TdTimeZoneExpression(ref location);
      }

      protected override TdTimeZoneExpression CreateErrorNode(Sequence<PlainAtom> text)
      { 
        return new TdTimeZoneExpression(text);
      }

      // Returns a new builder for the given item
      public override Builder CreateBuilder(TdTimeZoneExpression node)
      {
        return new Builder(node);
      }
   }

    
    [ExcludeFromCodeCoverage]
    public TdTimeZoneExpression Copy(
        SqlExpr value = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current Value, so Copy() with no arguments yields a node with
      // the same child. TrackCopy is then given the new node and the optional token source.
      var copy = TdEmit.Instance.CreateTimeZoneExpression(value ?? Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Builds a new node whose child is Value after passing through the replacer context.
      return TdEmit.Instance.CreateTimeZoneExpression(
        ctx.Apply(Value)); 
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    
    // Serializer
    [ExcludeFromCodeCoverage]
    [Export (typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTimeZoneExpression>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(TdTimeZoneExpression node, SerializerContext ctx)
      {
        // Children are written in slot order, and CreateObject must read them back in that same
        // order.
        ctx.Write(node.Value);
      }
      
      protected override TdTimeZoneExpression CreateObject(SerializerContext ctx)
      {
        // Uses the filler overload, so a deserialized node skips MemberValidation.
        return new TdTimeZoneExpression(
          (SqlExpr) ctx.Read(),
          0);
      }
    } 
      
    // Builder
    [ExcludeFromCodeCoverage]
    public class Builder : 
        CompoundBuilder<TdTimeZoneExpression>
    {
      public Builder(TdTimeZoneExpression origin = null)
        : base(origin)
      {
        // A builder started from an existing node begins with that node's Value. BuildImpl then
        // goes through Origin.Copy.
        if (origin != null)
        {
          value.Value = origin.Value;
        }
      }
      
      public  override int TypeId { get { return TdConstants.TimeZoneExpression; } }

      public SqlExpr Value
      {
        get
        {
          return value.Value;
        }
        set
        {
          // Null is rejected here, so a missing child is caught when it is set rather than only at
          // build time.
          this.value.SetValue(
          value ?? 
            throw new ArgumentNullException("value", "Value value can't be null."), this);
        }
      }
      
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlExpr
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref value);
      }
      
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlExpr
      {
        value.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }
      public MemberProxy<SqlExpr> GetValueSlot()
      {
        return CreateMemberProxy(this, (Builder b) => ref b.value);
      }
 
  
      protected override TdTimeZoneExpression BuildImpl()
      {
        // With an origin, the result is a copy of that node carrying the builder's current value.
        // Otherwise the emitter creates a fresh node, and an ArgumentNullException from an unset
        // value becomes the builder's missing-member exception.
        if (Origin != null)
          return Origin.Copy(
              value: value.GetValue(),
              trackerTokenSource: CopyTrackerToken);
        try
        {
          return TdEmit.Instance.TimeZoneExpression(
              value: value.GetValue());
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
      
      /// <summary>
      /// Holds the child either as a plain value or as a nested builder, depending on whether
      /// Value, SetValueBuilder or GetValueBuilder was used last.
      /// </summary>
      Member<SqlExpr> value;
    }

  }
}
