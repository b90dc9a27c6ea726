/*
 * Represents the VALUES, INDICES or PAIRS OF clause of a PL/SQL iteration control as an immutable
 * node with three required children: the chosen keyword, the OF keyword and the iterated value.
 * The validating constructors reject any null child, and the factory creates error nodes. The
 * nested Builder edits only the leading keyword and the value, never OF, and turns its state back
 * into a node either by copying its origin or by calling the emitter. The nested Serializer stores
 * the three children in slot order and rebuilds the node without validation.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// <pl_iteration_of_control> ::=
  ///   { VALUES | INDICES | PAIRS } OF <pl_iteration_of_control_value>
  /// </summary>
  /// <remarks>
  /// SLOT COUNT: 3
  /// </remarks>
  public class OraPlIterationOfControl : OraPlIterationControl
  {
    /// <summary>
    /// Holds whichever of VALUES, INDICES or PAIRS was used; all three fields are required on a
    /// non-error node.
    /// </summary>
    public readonly OraValuesIndicesPairsKeyword Values;
    public readonly SqlKeyword Of;
    public readonly OraPlIterationOfControlValue Value;

    public const string NodeName = "PlIterationOfControl";

    #region Emit entry points

    /// <summary>
    /// MemberValidation runs inside the initializer and throws on the first null member, in the
    /// order Values, Of, Value; when it succeeds, values is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlIterationOfControl(OraValuesIndicesPairsKeyword values, SqlKeyword of, OraPlIterationOfControlValue value)
      : this((MemberValidation(values, of, value) ? values : null), of, value, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraValuesIndicesPairsKeyword values, SqlKeyword of, OraPlIterationOfControlValue value)
    {
      if (values == null)
        throw new ArgumentNullException("Values", "OraPlIterationOfControl must not contain null members.");
      if (of == null)
        throw new ArgumentNullException("Of", "OraPlIterationOfControl must not contain null members.");
      if (value == null)
        throw new ArgumentNullException("Value", "OraPlIterationOfControl must not contain null members.");

      return true;
    }

    /// <summary>
    /// The trailing integer only tells this unvalidated overload apart from the validating internal
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlIterationOfControl(OraValuesIndicesPairsKeyword values, SqlKeyword of, OraPlIterationOfControlValue value, Int32 __filler)
      : base(0)
    {
      Values = values;
      Of = of;
      Value = value;
    }

    /// <summary>
    /// Validates like the first entry point and also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlIterationOfControl(
                              OraValuesIndicesPairsKeyword values,
                              SqlKeyword of,
                              OraPlIterationOfControlValue value,
                              ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(values, of, value) ? values : null), of, value)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlIterationOfControl(
                              ref LocationInfo locationInfo,
                              OraValuesIndicesPairsKeyword values,
                              SqlKeyword of,
                              OraPlIterationOfControlValue value)
      : base(ref locationInfo, false)
    {
      Values = values;
      Of = of;
      Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlIterationOfControl(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    #endregion
    
    #region General constructors

    [ExcludeFromCodeCoverage]
    protected internal OraPlIterationOfControl(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlIterationOfControl(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlIterationOfControl(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlIterationOfControl; }
    }

    /// <summary>
    /// Slots follow the grammar order: 0 is the leading keyword, 1 is OF, 2 is the iterated value;
    /// any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Values);
        case 1: return slot.Fill(Of);
        case 2: return slot.Fill(Value);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlIterationOfControl, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// OF cannot be replaced and is always carried over; a null argument keeps the current child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlIterationOfControl Copy(
                              OraValuesIndicesPairsKeyword values = null,
                              OraPlIterationOfControlValue value = null,
                              ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = OraEmit.Instance.CreatePlIterationOfControl(
                    values ?? Values,
                    Of,
                    value ?? Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child, OF included, passes through the replacer context before the node is rebuilt.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreatePlIterationOfControl(
                ctx.Apply<OraValuesIndicesPairsKeyword>(Values),
                ctx.Apply<SqlKeyword>(Of),
                ctx.Apply<OraPlIterationOfControlValue>(Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
          : Factory<OraPlIterationOfControl, Builder>
    {
      protected override OraPlIterationOfControl CreateErrorNode(
                                             ref LocationInfo location)
      {
        return new OraPlIterationOfControl(ref location);
      }

      protected override OraPlIterationOfControl CreateErrorNode(
                                             Sequence<PlainAtom> text)
      {
        return new OraPlIterationOfControl(text);
      }

      public override Builder CreateBuilder(OraPlIterationOfControl node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlIterationOfControl>
    {
      /// <summary>
      /// Only the leading keyword and the value are taken from the origin; OF has no builder field.
      /// </summary>
      public Builder(OraPlIterationOfControl origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          values = origin.Values;
          value.Value = origin.Value;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.PlIterationOfControl; }
      }
      
      private OraValuesIndicesPairsKeyword values;
      

      public OraValuesIndicesPairsKeyword Values
      {
        get { return values; }
        // Null is allowed only when there is an origin: BuildImpl then calls Copy, where a null
        // keyword falls back to the origin's Values, so setting null effectively restores the
        // original keyword.
        set
        {
          if (Origin == null && value == null)
            throw new ArgumentNullException("value", "Values value can't be null.");
          values = value;
          SetModified();
        }
      }

      private Member<OraPlIterationOfControlValue> value;

      public OraPlIterationOfControlValue Value
      {
        get { return value.Value; }
        set
        {
          // The value is required, so null is rejected whether or not there is an origin.
          if (value == null)
            throw new ArgumentNullException(
                    "value",
                    "Value value can't be null.");
          this.value.SetValue(value, this);
        }
      }

      /// <summary>
      /// Returns a nested builder for the value slot, made through the given factory.
      /// </summary>
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:OraPlIterationOfControlValue where TBuilder:BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<OraPlIterationOfControlValue, TNode, TBuilder>(factory, ref value);
      }

      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraPlIterationOfControlValue
      {
        value.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy gets to the member by reference, so changes through it reach this builder.
      /// </summary>
      public MemberProxy<OraPlIterationOfControlValue> GetValueSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.value);
      }

      /// <summary>
      /// With an origin the result is a Copy that keeps the origin's OF token; without one, the
      /// emitter builds the node from the keyword, the value and the builder's comments.
      /// </summary>
      protected override OraPlIterationOfControl BuildImpl()
      {
        if (base.Origin != null)
        {
          return base.Origin.Copy(
                    values,
                    value.GetValue(),
                    base.CopyTrackerToken);
        }

        try
        {
          return OraEmit.Instance.PlIterationOfControl(
                    values,
                    value.GetValue(),
                    base.Comments);
        }
        catch (ArgumentNullException e)
        {
          // A missing member reported by the emitter as ArgumentNullException is rethrown as the
          // builder's missing member exception.
          throw GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Key under which this node kind is serialized; it is returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723780510586L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlIterationOfControl>
    {
      public override long Key
      {
        get { return OraPlIterationOfControl.uniqueKey; }
      }

      /// <summary>
      /// Writes the children in slot order; CreateObject must read them back in the same order and
      /// with the same casts.
      /// </summary>
      protected override void WriteChildren(
        OraPlIterationOfControl node,
        SerializerContext ctx)
      {
        ctx.Write(node.Values);
        ctx.Write(node.Of);
        ctx.Write(node.Value);
      }

      protected override OraPlIterationOfControl CreateObject(
        SerializerContext ctx)
      {
        return new OraPlIterationOfControl(
                (OraValuesIndicesPairsKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (OraPlIterationOfControlValue)ctx.Read(),
                0);
      }
    }
  }
}
