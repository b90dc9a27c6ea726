/*
 * Defines the immutable AST node that wraps one value expression as a single element of a row
 * value constructor list. An internal constructor rejects a null expression before the field is
 * set. Protected overloads either skip that check or build error nodes from a location or from raw
 * text. The node exposes its expression as its only slot and rebuilds itself through SqlEmit when
 * copied or replaced, and a nested serializer writes it out and reads it back. A nested Builder
 * keeps the expression, or a builder for it, in one member holder and builds a new node from
 * whatever that holder yields.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST {
  #region Node definition
  /// <summary>
  /// Represents the AST node for the 'RowValueConstructorElement' syntactic category.
  /// </summary>
  /// <remarks>
  /// type SqlRowValueConstructorElement = { valueExpression: Miberia.AnsiSql.AST.SqlExpr }
  /// </remarks>
  public class SqlRowValueConstructorElement : SqlCompound {
    #region Members
    /// <summary>
    /// Not null on any node made through the validated internal constructors. Error nodes leave it
    /// null.
    /// </summary>
    public readonly SqlExpr ValueExpression;

    #endregion 
    #region Constants
    /// <summary>
    /// The composition tag name of the node.
    /// </summary>
    public const string NodeName = "RowValueConstructorElement";

    /// <summary>
    /// Key that the nested Serializer reports for this node type.
    /// </summary>
    private const long uniqueKey = 639276723485700304L;

    #endregion
    #region Constructors
    /// <summary>
    /// Validation runs in the initializer's argument, before base(0). It either throws or returns
    /// true, so the expression passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRowValueConstructorElement(SqlExpr valueExpression) : this (MemberValidation(valueExpression) ? valueExpression : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr valueExpression)
    {
        // With only one member to check, the name is either ValueExpression or null.
        string memberName = ((object)valueExpression == null) ? "ValueExpression" : null;

        if (memberName != null)
        {
            throw new System.ArgumentNullException(memberName, "SqlRowValueConstructorElement must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// __filler only separates this unchecked overload from the validated one. The serializer's
    /// CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlRowValueConstructorElement(SqlExpr valueExpression, int __filler) : base(0) {
      ValueExpression = valueExpression;
    }

    /// <summary>
    /// Validates first, then records the location with isError false through the protected
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlRowValueConstructorElement(SqlExpr valueExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueExpression) ? valueExpression : null){
    }

    [ExcludeFromCodeCoverage]
    protected SqlRowValueConstructorElement(ref LocationInfo locationInfo, SqlExpr valueExpression) : base(ref locationInfo, false) {
      ValueExpression = valueExpression;
    }

    [ExcludeFromCodeCoverage]
    protected SqlRowValueConstructorElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlRowValueConstructorElement(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Error node at a location, with isError true and ValueExpression left null. NodeFactory uses
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlRowValueConstructorElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlRowValueConstructorElement(PlainAtom node) : base(node) {
    }

    #endregion
    #region Overridden members

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SqlConstants.RowValueConstructorElement;
      }
    }

    /// <summary>
    /// Slot 0 holds the expression. Any other index throws, which matches a SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0:
            return slot.Fill(ValueExpression);
        default:
            throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 1;
      }
    }

    #endregion
    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<SqlRowValueConstructorElement, SqlRowValueConstructorElement.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    private static NodeFactory factory = null;

    #endregion
    #region Utilities

    [ExcludeFromCodeCoverage]
    public SqlRowValueConstructorElement Copy
      (/* args = */ SqlExpr valueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the current expression, so Copy() yields a new node around the same
      // expression.
      var node = SqlEmit.Instance.CreateRowValueConstructorElement(valueExpression ?? ValueExpression);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer to the expression and wraps the result in a new node.
      return SqlEmit.Instance.CreateRowValueConstructorElement(ctx.Apply(ValueExpression));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlRowValueConstructorElement, SqlRowValueConstructorElement.Builder> {
      protected override SqlRowValueConstructorElement CreateErrorNode(ref LocationInfo location) {
        return new SqlRowValueConstructorElement(ref location);
      }

      protected override SqlRowValueConstructorElement CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlRowValueConstructorElement(text);
      }

      public override SqlRowValueConstructorElement.Builder CreateBuilder(SqlRowValueConstructorElement node) {
        return new SqlRowValueConstructorElement.Builder(node);
      }
    }

    #endregion
    #region IO
    /// <summary>
    /// Serializer delegate for 'RowValueConstructorElement' nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlRowValueConstructorElement> {
      public override long Key {
        get {
          return SqlRowValueConstructorElement.uniqueKey;
        }
      }

      protected override void WriteChildren(SqlRowValueConstructorElement node, SerializerContext ctx) {
        ctx.Write(node.ValueExpression);
      }

      protected override SqlRowValueConstructorElement CreateObject(SerializerContext ctx) {
        // Reads back the single child that WriteChildren wrote, using the filler overload, so no
        // null check runs here.
        return new SqlRowValueConstructorElement((SqlExpr) ctx.Read(), 0);
      }
    }

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlRowValueConstructorElement>
    {
      /// <summary>
      /// Holds either a plain expression or a child builder. GetValue in BuildImpl resolves it to
      /// an expression.
      /// </summary>
      private BaseBuilder.Member<SqlExpr> valueExpression;

      public Builder(SqlRowValueConstructorElement origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Seeds the holder with the origin's expression, so an unedited builder rebuilds the
          // same child.
          valueExpression.Value = origin.ValueExpression;
        }
      }

      public override int TypeId => SqlConstants.RowValueConstructorElement;

      public SqlExpr ValueExpression { 
        get
        {
          return valueExpression.Value;
        }
        set
        {
                    // Null is rejected at once with an ArgumentNullException instead of surfacing
                    // later in BuildImpl. SetValue also receives this builder.
                    valueExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ValueExpression value can't be null."), this);
        }
      }

      public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The holder is passed by reference, which lets GetBuilder read and update this builder's
        // field directly.
        return GetBuilder(factory, ref valueExpression);
      }

      public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        // Attaches an external builder for the expression to the holder, passing this builder
        // along.
        valueExpression.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetValueExpressionSlot()
      {
        // The ref-returning lambda gives the proxy access to the field itself, so reads and writes
        // through the proxy reach this builder's holder.
        return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.valueExpression);
      }

      protected override SqlRowValueConstructorElement BuildImpl() {
        if (Origin != null) {
          // With an origin, a null from GetValue falls back to the origin's expression inside
          // Copy.
          return Origin.Copy(valueExpression.GetValue(), CopyTrackerToken);
        } else {
          try {
            return SqlEmit.Instance.RowValueConstructorElement(valueExpression.GetValue());
          } catch(ArgumentNullException exception) {
            // Rethrows an argument-null failure from the emitter as the exception that
            // GetMissingMemberException returns.
            throw GetMissingMemberException(exception);
          }
        }
      }
    }

    #endregion
  }
  #endregion
}
