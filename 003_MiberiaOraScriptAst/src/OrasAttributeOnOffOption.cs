/*
 * Defines an immutable syntax-tree node with exactly one child, an OrasOnOffClause, under the
 * abstract OrasAttributeOption. The regular constructors null-check the child before any base
 * constructor runs. The protected overloads assign it directly, and the serializer uses one of
 * them. Tree walkers reach the child through GetSlot and SlotCount, and the nested Serializer
 * writes it out and reads it back. Copy, Replace and the nested Builder make altered nodes by
 * passing the child to OrasEmit.Instance rather than calling a constructor, while NodeFactory
 * supplies error nodes and builders.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using Miberia.Ora.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
  /// <summary>
  /// Generated. Represents a compound node.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1700:DoNotNameEnumValuesReserved")]
  public  class OrasAttributeOnOffOption: OrasAttributeOption
  {
    #region Members

    public const string NodeName = "AttributeOnOffOption";
    /// <summary>
    /// The single child. It is readonly, so Copy, Replace and Builder each produce a new node
    /// instead of changing this one.
    /// </summary>
    public readonly OrasOnOffClause OnOff;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724017955154;

    /// <summary>
    /// Validation runs inside the constructor initializer, so a null onOff throws
    /// ArgumentNullException before the base constructor executes. The ternary's null branch is
    /// never taken, because MemberValidation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasAttributeOnOffOption(OrasOnOffClause onOff)
    : this((MemberValidation(onOff)) ? onOff : null, 0 )
    {
    }

    /// <summary>
    /// Returns true only for a non-null onOff. Otherwise it throws and names the parameter "OnOff",
    /// matching the public field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasOnOffClause onOff)
    {
      string message = (onOff == null) ? "OnOff" : null;
      if (message != null) throw new ArgumentNullException(message,"OrasAttributeOnOffOption must not contain null members.");
      return true;
    }
    /// <summary>
    /// Assigns without any null check, and the int argument's value is never read.
    /// Serializer.CreateObject calls this overload, so a deserialized null child is accepted as is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOnOffOption(OrasOnOffClause onOff, int __filler)
    : base(0)
    {
      this.OnOff = onOff;
    }

    /// <summary>
    /// Located form of the validating constructor. It validates first, then forwards to the
    /// protected location overload, which marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasAttributeOnOffOption(OrasOnOffClause onOff, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(onOff) ? onOff : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOnOffOption(ref LocationInfo locationInfo, OrasOnOffClause onOff)
      : base(ref locationInfo, false)
    {
      this.OnOff = onOff;
    }
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOnOffOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Entry point for error nodes creation on parser bison actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAttributeOnOffOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node at the given location; OnOff is never assigned here and stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAttributeOnOffOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {}
    [ExcludeFromCodeCoverage]
    protected OrasAttributeOnOffOption(PlainAtom node) : base(node)
    {}

    #endregion Constructors

    #region Interface implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.AttributeOnOffOption; } }
    /// <summary>
    /// Index 0 yields OnOff, and any other index throws ArgumentException. This must stay in step
    /// with SlotCount, which reports 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
     if (index == 0) return slot.Fill(OnOff);
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Factory of OrasAttributeOnOffOption nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static  Factory<OrasAttributeOnOffOption, OrasAttributeOnOffOption.Builder> Factory
    {
      // The factory is created on first access and then cached in the static field below.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    static NodeFactory factory;

    /// <summary>
    /// Both error-node methods delegate to the error constructors, so factory-made error nodes have
    /// a null OnOff.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasAttributeOnOffOption, OrasAttributeOnOffOption.Builder>
    {
      protected override OrasAttributeOnOffOption CreateErrorNode(ref LocationInfo location)
      {
        return new OrasAttributeOnOffOption(ref location);
      }
      protected override OrasAttributeOnOffOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OrasAttributeOnOffOption(text);
      }
      public override OrasAttributeOnOffOption.Builder CreateBuilder(OrasAttributeOnOffOption node)
      {
        return new OrasAttributeOnOffOption.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF under the ISerializerDelegate contract.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OrasAttributeOnOffOption>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Writes the one child; CreateObject must read children back in the same order.
      /// </summary>
      protected override void WriteChildren(OrasAttributeOnOffOption node, SerializerContext ctx)
      {
        ctx.Write<OrasOnOffClause>(node.OnOff);
      }

      protected override OrasAttributeOnOffOption CreateObject(SerializerContext ctx)
      {
        return new OrasAttributeOnOffOption((OrasOnOffClause)ctx.Read(), 0 );
      }
    }

  #endregion Interface implementation

    #region Copy & Replace

    /// <summary>
    /// Creates a copy of the subtree.
    /// A replacement may be optionally passed for some nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OrasAttributeOnOffOption Copy(OrasOnOffKeyword onOff = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The child is copied through its own Copy, which receives onOff and the tracker source. The
      // node is then rebuilt via OrasEmit.Instance, and TrackCopy is given the result.
      OrasAttributeOnOffOption result = OrasEmit.Instance.CreateAttributeOnOffOption(OnOff.Copy(onOff, trackerTokenSource));
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Runs the replacer context over the child and emits a new node from whatever it returns.
      return OrasEmit.Instance.CreateAttributeOnOffOption(ctx.Apply(OnOff));
    }
    /// <summary>
    /// Node Builder. This is the standard mechanism to create an altered copy of a node.
    /// Allows mutability on nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OrasAttributeOnOffOption>
    {
      /// <summary>
      /// This member can hold either a finished clause or a nested builder for it, set through
      /// SetOnOffBuilder or obtained through GetOnOffBuilder.
      /// </summary>
      private BaseBuilder.Member<OrasOnOffClause> onOff;

      /// <summary>
      /// Builder constructor
      /// </summary>
      public Builder(OrasAttributeOnOffOption origin = null): base(origin)
      {
        // Without an origin the builder starts with no child, so OnOff or its builder must be
        // supplied before building.
        if (origin != null) 
        {
          onOff.Value = origin.OnOff;
        }
      }

      #region Overrides and Interfaces

      public override int TypeId { get => OrasConstants.AttributeOnOffOption; }
        /// Gets or Sets the OnOff value.
        /// Must be a valid instance.
      public OrasOnOffClause OnOff
      {
        get { return onOff.Value; }
        // Null is rejected even when the builder came from an origin. SetValue also receives this
        // builder.
        set { onOff.SetValue(value  ?? throw new ArgumentNullException("value", "OnOff value can't be null."), this); }
      }
      public TBuilder GetOnOffBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasOnOffClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref onOff);
      }
      public void SetOnOffBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasOnOffClause {
        onOff.SetBuilder(builder, this);
      }
      public MemberProxy<OrasOnOffClause> GetOnOffSlot() {
        // The ref-returning lambda lets the proxy read and write this builder's own onOff field.
        return CreateMemberProxy<Builder, OrasOnOffClause>(this, m => ref m.onOff);
      }
      protected override OrasAttributeOnOffOption BuildImpl()
      {
       // There is no Origin.Copy shortcut here: every build emits a fresh node from the resolved
       // child. A null-argument failure from the emitter is rethrown as a missing-member
       // exception.
       try { return OrasEmit.Instance.AttributeOnOffOption(onOff.GetValue()); }
       catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }

      #endregion
    }
    #endregion Copy & Replace
  }
}
