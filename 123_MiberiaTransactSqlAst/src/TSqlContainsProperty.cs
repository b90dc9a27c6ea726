/*
 * Represents a PROPERTY(column, literal) construct as a syntax-tree node with six slots: keyword,
 * left parenthesis, column name, comma, property-name literal and right parenthesis. The internal
 * constructors check every slot for null and then hand over to protected constructors that only
 * store the slots. Error, text and leaf constructors build nodes without slot values. Tree walks
 * read the slots in a fixed order through GetSlot and SlotCount, and the nested Serializer writes
 * and reads the same six slots in that order. Replace, Copy and the Builder all create new nodes
 * through TSqlEmit, and the Builder can change only the column and the property name.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Micro compound for 'PROPERTY( &lt;ident&gt;, &lt;entity&gt; )' construct.
  /// </summary>
  public class TSqlContainsProperty : TSqlCompound, ITSqlContainsColumnSpec
  {
    /// <summary>
    /// Node name
    /// </summary>
    public const string NodeName = "ContainsProperty";

    /// <summary>
    /// Created by the Factory getter on first read and reused by later reads.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key, which identifies this node type's serializer to the
    /// serialization layer.
    /// </summary>
    private const long uniqueKey = 639312301134808467L;

    /// <summary>
    /// Node slots
    /// </summary>
    public readonly TSqlKeyword Property;
    /// <summary>
    /// Together with Property, these fields form slots 0 to 5 in declaration order, and GetSlot,
    /// Replace and the Serializer all follow that order.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    public readonly SqlName Column;
    public readonly SqlPunctuator Comma;
    public readonly SqlLiteralExpr PropertyName;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlContainsProperty(TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar)
      : this(MemberValidation(property, lpar, column, comma, propertyName, rpar) ? property : default, lpar, column, comma, propertyName, rpar, 0)
    { }

    /// <summary>
    /// Returns true or throws, so it can sit inside a constructor initializer, which cannot hold
    /// statements. Because it never returns false, the "? property : default" branch always passes
    /// property through, and the check runs before the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar)
    {
      // Checks slots in order and reports only the first null; if Comma and Rpar are both null,
      // the exception names "Comma".
      var member =
        property == null ? "Property" :
        lpar == null ? "Lpar" :
        column == null ? "Column" :
        comma == null ? "Comma" :
        propertyName == null ? "PropertyName" :
        rpar == null ? "Rpar" :
        null;
      if (member != null)
        throw new ArgumentNullException(member, $"{nameof(TSqlContainsProperty)} must not contain null members.");
      return true;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlContainsProperty(TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar, int __filler)
      : base(0)
    {
      // Stores the slots without validating them; the serializer reaches this overload by passing
      // 0 for __filler, whose only role is to tell this overload apart from the validating
      // internal one.
      this.Property = property;
      this.Lpar = lpar;
      this.Column = column;
      this.Comma = comma;
      this.PropertyName = propertyName;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlContainsProperty(TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(property, lpar, column, comma, propertyName, rpar) ? property : default, lpar, column, comma, propertyName, rpar)
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlContainsProperty(ref LocationInfo locationInfo, TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar)
      : base(ref locationInfo, false)
    {
      // Same as the overload above, except that the base class is given the location and isError
      // is false.
      this.Property = property;
      this.Lpar = lpar;
      this.Column = column;
      this.Comma = comma;
      this.PropertyName = propertyName;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Error node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlContainsProperty(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    /// <summary>
    /// Text node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlContainsProperty(Sequence<PlainAtom> text)
      : base(text)
    { }

    /// <summary>
    /// Error node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlContainsProperty(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    { }

    /// <summary>
    /// Leaf node constructor
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlContainsProperty(PlainAtom node)
      : base(node)
    { }

    /// <summary>
    /// <see cref="IAstWriter{TParserContext}.AstType"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.ContainsProperty;

    /// <summary>
    /// <see cref="Compound.GetSlot(int, ref Slot)"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Maps index 0 to 5 onto the slots in source order. Any other index throws, and SlotCount
      // must stay at 6 to match.
      switch (index)
      {
        case 0: return slot.Fill(this.Property);
        case 1: return slot.Fill(this.Lpar);
        case 2: return slot.Fill(this.Column);
        case 3: return slot.Fill(this.Comma);
        case 4: return slot.Fill(this.PropertyName);
        case 5: return slot.Fill(this.Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// <see cref="Compound.SlotCount"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    #region Node factory

    /// <summary>
    /// AST node building entry point
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlContainsProperty, Builder> Factory => factory ?? (factory = new NodeFactory());

    #endregion Node factory

    /// <summary>
    /// Recreates the code that produced this node
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlContainsProperty Copy(SqlName column = null, SqlLiteralExpr propertyName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Copy takes the keyword and punctuators from this node and swaps in column or propertyName
      // only when they are non-null. Because null means "keep", Copy cannot clear a slot. For
      // example, Copy(column: c) yields a node with c and the original PropertyName.
      var result = TSqlEmit.Instance.CreateContainsProperty(
        this.Property,
        this.Lpar,
        column ?? this.Column,
        this.Comma,
        propertyName ?? this.PropertyName,
        this.Rpar);
      // Hands the original and the new node, plus the optional token source, to TrackCopy before
      // returning the copy.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Node visitor replacement
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, Replace runs every slot, including the keyword and punctuators, through
      // ctx.Apply in slot order and builds the node from the results.
      return
        TSqlEmit.Instance.CreateContainsProperty(
          ctx.Apply(this.Property),
          ctx.Apply(this.Lpar),
          ctx.Apply(this.Column),
          ctx.Apply(this.Comma),
          ctx.Apply(this.PropertyName),
          ctx.Apply(this.Rpar));
    }

    /// <summary>
    /// Builds error nodes from a location or from raw text, and builds builders seeded from an
    /// existing node; the factory field holds one instance for reuse.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlContainsProperty, Builder>
    {
      protected override TSqlContainsProperty CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlContainsProperty(ref location);
      }

      protected override TSqlContainsProperty CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlContainsProperty(text);
      }

      /// <summary>
      /// Creates a <see cref="Builder"/> instance
      /// </summary>
      public override Builder CreateBuilder(TSqlContainsProperty node) => new Builder(node);
    }

    #region Serializer

    /// <summary>
    /// Made available through the composition Export attribute as an ISerializerDelegate.
    /// WriteChildren and CreateObject must use the same order and the same types, slot by slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlContainsProperty>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TSqlContainsProperty node, SerializerContext ctx)
      {
        ctx.Write(node.Property);
        ctx.Write(node.Lpar);
        ctx.Write(node.Column);
        ctx.Write(node.Comma);
        ctx.Write(node.PropertyName);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Reads the six children in the order WriteChildren wrote them and passes them to the
      /// constructor that skips MemberValidation.
      /// </summary>
      protected override TSqlContainsProperty CreateObject(SerializerContext ctx)
      {
        return new TSqlContainsProperty(
          (TSqlKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          (SqlName)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          (SqlLiteralExpr)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          0);
      }
    }

    #endregion Serializer

    #region Builder

    /// <summary>
    /// Builder for <see cref="TSqlContainsProperty"/> nodes
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlContainsProperty>
    {
      /// <summary>
      /// These two slots can hold either a direct value or a nested builder, and GetValue resolves
      /// them when building. The keyword and punctuation are not held by the builder.
      /// </summary>
      private BaseBuilder.Member<SqlName> column;
      private BaseBuilder.Member<SqlLiteralExpr> propertyName;

      /// <summary>
      /// Builder constructor
      /// </summary>
      /// <param name="origin">Original node used to initialize the builder</param>
      public Builder(TSqlContainsProperty origin = default)
        : base(origin)
      {
        // With an origin, both slots start from the origin's values. Without one, both stay unset
        // until they are assigned.
        if (origin != null)
        {
          this.column.Value = origin.Column;
          this.propertyName.Value = origin.PropertyName;
        }
      }

      /// <summary>
      /// <see cref="IBuilder.TypeId"/>
      /// </summary>
      /// <seealso cref="Factory{TNode,TBuilder}.HashValues"/>
      public override int TypeId => TSqlConstants.ContainsProperty;

      /// <summary>
      /// <see cref="TSqlContainsProperty.Column"/>
      /// </summary>
      public SqlName Column
      {
        get { return this.column.Value; }
        // Null is rejected here, so a slot can be emptied only by leaving it unset, never by
        // assigning null.
        set { this.column.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Column value can't be null."), this); }
      }

      /// <summary>
      /// The <see cref="IAstBuilder{TNode}"/> instance used for <see cref="Column"/> <see cref="GetColumnBuilder"/>
      /// </summary>
      public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder(factory, ref this.column);

      /// <summary>
      /// Assigns the <paramref name="builder"/> to the <see cref="Column"/> property.
      /// </summary>
      public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        => this.column.SetBuilder(builder, this);

      /// <summary>
      /// A proxy for the <see cref="Column"/> property <see cref="MemberProxy{T}"/>
      /// </summary>
      public MemberProxy<SqlName> GetColumnSlot()
      {
        // The static lambda returns a ref to this builder's own field, so the proxy reads and
        // writes the real member storage without capturing any state.
        return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.column);
      }

      /// <summary>
      /// <see cref="TSqlContainsProperty.PropertyName"/>
      /// </summary>
      public SqlLiteralExpr PropertyName
      {
        get { return this.propertyName.Value; }
        set { this.propertyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PropertyName value can't be null."), this); }
      }

      /// <summary>
      /// The <see cref="IAstBuilder{TNode}"/> instance used for <see cref="PropertyName"/> <see cref="GetPropertyNameBuilder"/>
      /// </summary>
      public TBuilder GetPropertyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder(factory, ref this.propertyName);

      /// <summary>
      /// Assigns the <paramref name="builder"/> to the <see cref="PropertyName"/> property.
      /// </summary>
      public void SetPropertyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
        => this.propertyName.SetBuilder(builder, this);

      /// <summary>
      /// A proxy for the <see cref="PropertyName"/> property <see cref="MemberProxy{T}"/>
      /// </summary>
      public MemberProxy<SqlLiteralExpr> GetPropertyNameSlot()
      {
        return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.propertyName);
      }

      /// <summary>
      /// <see cref="IBuilder{T}.Build"/>
      /// </summary>
      protected override TSqlContainsProperty BuildImpl()
      {
        // With an origin, the origin is copied using the current slot values; an unset slot gives
        // null, which Copy treats as "keep the origin's value". Without an origin,
        // TSqlEmit.ContainsProperty receives only the two variable slots and Comments. An
        // ArgumentNullException from that call is turned into the missing-member exception.
        if (this.Origin != null)
          return this.Origin.Copy(this.column.GetValue(), this.propertyName.GetValue(), this.CopyTrackerToken);
        try
        {
          return TSqlEmit.Instance.ContainsProperty(this.column.GetValue(), this.propertyName.GetValue(), this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Throws a MissingMemberBuilderException or passes the exception to the handler
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion Builder
  }
}
