/*
 * Represents one XML element with two required string attributes, EnumType and VarName, as an
 * immutable syntax-tree node. ReadFrom turns an XElement into a node through the DtsxEmit emitter,
 * and WriteTo writes it back as a FEEADO element with the same attribute names, so the two methods
 * must change together. Inside the tree, the node exposes its two members as ordered slots and is
 * rebuilt by Copy and Replace. The nested Serializer stores the members in a fixed order, and the
 * nested Builder, handed out by the static Factory, builds the node step by step.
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

  public class DtsxFeeAdo : DtsxBaseForEachEnumeratorObjectDataElement
  {
    /// <summary>
    /// First child of the node: it is slot 0 and the first value that Serializer writes and reads.
    /// </summary>
    public readonly DtsxLiteral EnumType;

    public readonly DtsxLiteral VarName;

    public const string NodeName = "FeeAdo";

    /// <summary>
    /// Returned as Serializer.Key; since it is private, it is used nowhere else.
    /// </summary>
    private const long uniqueKey = 639276723910195738L;

    public static DtsxFeeAdo ReadFrom(System.Xml.Linq.XElement element)
    {
      // If either attribute is missing, InvalidOperationException is thrown before any node is
      // created. A present attribute is wrapped as a string literal through the emitter.
      var EnumType = element.Attribute("EnumType") is { } EnumTypeAttr ? DtsxEmit.Instance.LiteralString(EnumTypeAttr.Value) : throw new System.InvalidOperationException("EnumType attribute is required");
      var VarName = element.Attribute("VarName") is { } VarNameAttr ? DtsxEmit.Instance.LiteralString(VarNameAttr.Value) : throw new System.InvalidOperationException("VarName attribute is required");

      return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.FeeAdo(EnumType, VarName);
    }

    public override void WriteTo(System.Xml.XmlWriter writer)
    {
      // The element name is written as FEEADO, while ReadFrom does not check the name of the
      // element it is given.
      writer.WriteStartElement("FEEADO");

      writer.WriteAttributeString("EnumType", this.EnumType.Value.AsString());

      writer.WriteAttributeString("VarName", this.VarName.Value.AsString());

      writer.WriteEndElement();
    }

    /// <summary>
    /// MemberValidation runs inside the argument list, so a null member throws before any field is
    /// set. The null branch of the conditional is never taken, because validation either returns
    /// true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxFeeAdo(
      DtsxLiteral enumType,
      DtsxLiteral varName)
      : this(
        MemberValidation(enumType, varName) ? enumType : null,
        varName,
        0)
    {}

    /// <summary>
    /// Reports the first null member in declaration order; for example, if both are null, paramName
    /// is "EnumType". It returns true only so that it can be used inside a constructor-call
    /// expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      DtsxLiteral enumType,
      DtsxLiteral varName)
    {
      var paramName = enumType == null ? "EnumType" :
        varName == null ? "VarName" :
        null;

      if (paramName != null)
      {
        throw new System.ArgumentNullException(paramName, "DtsxFeeAdo must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Assigns the fields with no null check, and the int only selects this overload.
    /// Serializer.CreateObject calls it directly, so deserialized members skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxFeeAdo(
      DtsxLiteral enumType,
      DtsxLiteral varName,
      int __filler)
      : base(0)
    {
      this.EnumType = enumType;
      this.VarName = varName;
    }

    /// <summary>
    /// Applies the same validation as the two-argument constructor, but also records the source
    /// location and passes isError as false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DtsxFeeAdo(
      DtsxLiteral enumType,
      DtsxLiteral varName,
      ref LocationInfo locationInfo) : this(
        ref locationInfo,
        MemberValidation(enumType, varName) ? enumType : null,
        varName)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeAdo(
      ref LocationInfo locationInfo,
      DtsxLiteral enumType,
      DtsxLiteral varName)
      : base(ref locationInfo, false)
    {
      this.EnumType = enumType;
      this.VarName = varName;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeAdo(
      ref LocationInfo locationInfo,
      bool isError)
      : base(
        ref locationInfo,
        isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal DtsxFeeAdo(
      Sequence<PlainAtom> text)
      : base(
        text)
    { }

    /// <summary>
    /// Builds an error node from a location alone: isError is true and both member fields stay
    /// null. NodeFactory.CreateErrorNode uses this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxFeeAdo(
      ref LocationInfo locationInfo) : base(
        ref locationInfo,
        true)
    { }

    [ExcludeFromCodeCoverage]
    protected DtsxFeeAdo(
      PlainAtom node)
      : base(
        node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.FeeAdo;

    /// <summary>
    /// Exposes the children by position: 0 is EnumType, 1 is VarName, and any other index throws
    /// ArgumentException. SlotCount must stay 2 to match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(
      int index,
      ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.EnumType);
      }
      else if (index == 1)
      {
        return slot.Fill(this.VarName);
      }

      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on the first access of Factory and then reused for every later access.
    /// </summary>
    private static DtsxFeeAdo.NodeFactory factory;

    // Returns the node factory.
    [ExcludeFromCodeCoverage]
    public static Factory<DtsxFeeAdo, Builder> Factory => factory ?? (factory = new DtsxFeeAdo.NodeFactory());

    /// <summary>
    /// Each omitted or null argument keeps this node's current value, so Copy cannot clear a
    /// member. For example, Copy(varName: v) yields a node with the same EnumType and v. The new
    /// node is then linked to this one through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxFeeAdo Copy(
      DtsxLiteral enumType = null,
      DtsxLiteral varName = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = DtsxEmit.Instance.CreateFeeAdo(
        enumType: enumType ?? this.EnumType,
        varName: varName ?? this.VarName);

      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Builds a new node from each member passed through ctx.Apply and leaves this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
      ReplacerContext ctx) =>
        DtsxEmit.Instance.CreateFeeAdo(
          enumType: ctx.Apply(this.EnumType),
          varName: ctx.Apply(this.VarName));

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxFeeAdo, Builder>
    {
      protected override DtsxFeeAdo CreateErrorNode(
        ref LocationInfo location) =>
          new DtsxFeeAdo(ref location);

      protected override DtsxFeeAdo CreateErrorNode(
        Sequence<PlainAtom> text) =>
          new DtsxFeeAdo(text);

      public override Builder CreateBuilder(
        DtsxFeeAdo node) =>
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
      Compound.CompoundSerializer<DtsxFeeAdo>
    {
      public override long Key => DtsxFeeAdo.uniqueKey;

      protected override void WriteChildren(
        DtsxFeeAdo node,
        SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject: EnumType first, then VarName.
        ctx.Write(node.EnumType);
        ctx.Write(node.VarName);
      }

      /// <summary>
      /// C# evaluates arguments left to right, so the first Read fills enumType and the second
      /// fills varName. The filler constructor skips null validation.
      /// </summary>
      protected override DtsxFeeAdo CreateObject(
        SerializerContext ctx) =>
          new DtsxFeeAdo(
            (DtsxLiteral)ctx.Read(),
            (DtsxLiteral)ctx.Read(),
            0);
    }

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<DtsxFeeAdo>
    {
      private BaseBuilder.Member<DtsxLiteral> enumType;

      private BaseBuilder.Member<DtsxLiteral> varName;

      /// <summary>
      /// Starting from an existing node preloads both members, so only the changed members need to
      /// be set.
      /// </summary>
      public Builder(DtsxFeeAdo origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.enumType.Value = origin.EnumType;
          this.varName.Value = origin.VarName;
        }
      }

      public override int TypeId => DtsxConstants.FeeAdo;

      public DtsxLiteral EnumType
      {
        get => this.enumType.Value;
        // Rejects null with ArgumentNullException before storing anything, and passes this builder
        // to SetValue along with the value.
        set => enumType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "EnumType value can't be null."), this);
      }

      public TBuilder GetEnumTypeBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : DtsxLiteral
        where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref this.enumType);

      public void SetEnumTypeBuilder<TNode>(
        IAstBuilder<TNode> builder)
        where TNode : DtsxLiteral =>
        enumType.SetBuilder(builder, this);

      public MemberProxy<DtsxLiteral> GetEnumTypeSlot() =>
        CreateMemberProxy(this, b => ref b.enumType);

      public DtsxLiteral VarName
      {
        get => this.varName.Value;
        set => varName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "VarName value can't be null."), this);
      }

      public TBuilder GetVarNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : DtsxLiteral
        where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
          GetBuilder(factory, ref this.varName);

      public void SetVarNameBuilder<TNode>(
        IAstBuilder<TNode> builder)
        where TNode : DtsxLiteral =>
        varName.SetBuilder(builder, this);

      public MemberProxy<DtsxLiteral> GetVarNameSlot() =>
        CreateMemberProxy(this, b => ref b.varName);

      /// <summary>
      /// With an origin, the result comes from Origin.Copy, so any member whose GetValue result is
      /// null keeps the origin's value. The copy is tracked with CopyTrackerToken.
      /// </summary>
      protected override DtsxFeeAdo BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            enumType: this.enumType.GetValue(),
            varName: this.varName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
        }

        // Without an origin, an ArgumentNullException raised while creating the node is rethrown
        // as the exception that GetMissingMemberException returns for it.
        try
        {
          return DtsxEmit.Instance.FeeAdo(
            this.enumType.GetValue(),
            this.varName.GetValue());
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
