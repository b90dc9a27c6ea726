/*
 * Represents an XML element with a single required VariableName attribute as an immutable
 * syntax-tree node. ReadFrom builds the node from an XElement through the DtsxEmit emitter, and
 * WriteTo writes a FEEFVE element carrying the same attribute, so their attribute names must
 * change together. The node exposes its one member as slot 0. The nested Serializer stores that
 * member, and the nested Builder, obtained from the static Factory, builds the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

#nullable enable

namespace Snowflake.SnowConvert.Dtsx.AST
{

  public class DtsxFeeFve : DtsxBaseForEachEnumeratorObjectDataElement
  {
    public readonly DtsxLiteral VariableName;

    public const string NodeName = "FeeFve";

    private const long uniqueKey = 639276723910197450L;

    public static DtsxFeeFve ReadFrom(System.Xml.Linq.XElement element)
    {
      // If the attribute is missing, InvalidOperationException is thrown before any node is
      // created. Otherwise its value is wrapped as a string literal through the emitter.
      var VariableName = element.Attribute("VariableName") is { } VariableNameAttr ? DtsxEmit.Instance.LiteralString(VariableNameAttr.Value) : throw new System.InvalidOperationException("VariableName attribute is required");

      return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.FeeFve(VariableName);
    }

    public override void WriteTo(System.Xml.XmlWriter writer)
    {
      // The element name is written as FEEFVE, while ReadFrom does not check the name of the
      // element it is given.
      writer.WriteStartElement("FEEFVE");

      writer.WriteAttributeString("VariableName", this.VariableName.Value.AsString());

      writer.WriteEndElement();
    }

    /// <summary>
    /// MemberValidation runs inside the argument list, so a null variableName throws before the
    /// field is assigned. The null branch of the conditional is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxFeeFve(
      DtsxLiteral variableName)
      : this(
        MemberValidation(variableName) ? variableName : null,
        0)
    {}

    /// <summary>
    /// Returns true when variableName is set, and otherwise throws ArgumentNullException naming
    /// VariableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      DtsxLiteral variableName)
    {
      var paramName = variableName == null ? "VariableName" :
        null;

      if (paramName != null)
      {
        throw new System.ArgumentNullException(paramName, "DtsxFeeFve must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Assigns the field with no null check, and the int only selects this overload.
    /// Serializer.CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxFeeFve(
      DtsxLiteral variableName,
      int __filler)
      : base(0)
    {
      this.VariableName = variableName;
    }

    /// <summary>
    /// Validates like the one-argument constructor, but also records the source location and passes
    /// isError as false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxFeeFve(
      DtsxLiteral variableName,
      ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation(variableName) ? variableName : null)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeFve(
      ref LocationInfo locationInfo,
      DtsxLiteral variableName)
      : base(ref locationInfo, false)
    {
      this.VariableName = variableName;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeFve(
      ref LocationInfo locationInfo,
      bool isError)
      : base(
        ref locationInfo,
        isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal DtsxFeeFve(
      Sequence<PlainAtom> text)
      : base(
        text)
    { }

    /// <summary>
    /// Builds an error node from a location alone: isError is true and VariableName stays null.
    /// NodeFactory.CreateErrorNode uses this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxFeeFve(
      ref LocationInfo locationInfo) : base(
        ref locationInfo,
        true)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeFve(
      PlainAtom node)
      : base(
        node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.FeeFve;

    /// <summary>
    /// Only index 0 is valid and maps to VariableName; any other index throws. SlotCount is 1 to
    /// match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(
      int index,
      ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.VariableName);
      }

      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on the first access of Factory and reused afterwards.
    /// </summary>
    private static DtsxFeeFve.NodeFactory factory;

    // Returns the node factory.
    [ExcludeFromCodeCoverage]
    public static Factory<DtsxFeeFve, Builder> Factory => factory ?? (factory = new DtsxFeeFve.NodeFactory());

    /// <summary>
    /// The new node gets a copy of the VariableName literal, made by that literal's own Copy with
    /// the given value and tracker source. The node is then linked to this one through TrackCopy,
    /// so the same tracker source is used at both levels.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxFeeFve Copy(
      DtsxLiteralValue value = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = DtsxEmit.Instance.CreateFeeFve(variableName: this.VariableName.Copy(value: value, trackerTokenSource: trackerTokenSource));

      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Builds a new node from VariableName passed through ctx.Apply and leaves this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
      ReplacerContext ctx) =>
        DtsxEmit.Instance.CreateFeeFve(variableName: ctx.Apply(this.VariableName));

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxFeeFve, Builder>
    {
      protected override DtsxFeeFve CreateErrorNode(
        ref LocationInfo location) =>
          new DtsxFeeFve(ref location);

      protected override DtsxFeeFve CreateErrorNode(
        Sequence<PlainAtom> text) =>
          new DtsxFeeFve(text);

      public override Builder CreateBuilder(
        DtsxFeeFve node) =>
          new Builder(node);
    }
    #endregion

    #region Serialization

    /// <summary>
    /// The Export attribute publishes this class to MEF composition as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(
      typeof(ISerializerDelegate))
    ]
    internal class Serializer :
      Compound.CompoundSerializer<DtsxFeeFve>
    {
      public override long Key => DtsxFeeFve.uniqueKey;

      protected override void WriteChildren(
        DtsxFeeFve node,
        SerializerContext ctx)
      {
        // The single child written here is the single value that CreateObject reads back, so the
        // two must stay in step.
        ctx.Write(node.VariableName);
      }

      /// <summary>
      /// Uses the filler constructor, so the value read is assigned without null validation.
      /// </summary>
      protected override DtsxFeeFve CreateObject(
        SerializerContext ctx) =>
          new DtsxFeeFve(
            (DtsxLiteral)ctx.Read(),
            0);
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<DtsxFeeFve>
    {
      private BaseBuilder.Member<DtsxLiteral> variableName;

      /// <summary>
      /// Starting from an existing node preloads VariableName, so the builder begins with the
      /// origin's value.
      /// </summary>
      public Builder(DtsxFeeFve origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.variableName.Value = origin.VariableName;
        }
      }

      public override int TypeId => DtsxConstants.FeeFve;

      public DtsxLiteral VariableName
      {
        get => this.variableName.Value;
        // Rejects null with ArgumentNullException before storing anything, and passes this builder
        // to SetValue along with the value.
        set => variableName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "VariableName value can't be null."), this);
      }

      public TBuilder GetVariableNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : DtsxLiteral
        where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref this.variableName);

      public void SetVariableNameBuilder<TNode>(
        IAstBuilder<TNode> builder)
        where TNode : DtsxLiteral =>
        variableName.SetBuilder(builder, this);

      public MemberProxy<DtsxLiteral> GetVariableNameSlot() =>
        CreateMemberProxy(this, b => ref b.variableName);

      /// <summary>
      /// Builds from the current member value alone, whether or not the builder started from an
      /// origin. An ArgumentNullException raised during creation is rethrown as the exception that
      /// GetMissingMemberException returns.
      /// </summary>
      protected override DtsxFeeFve BuildImpl()
      {
        try
        {
          return DtsxEmit.Instance.FeeFve(
            this.variableName.GetValue());
        }
        catch (System.ArgumentNullException exp)
        {
          throw GetMissingMemberException(exp);
        }
      }
    }
    #endregion
  }
}
