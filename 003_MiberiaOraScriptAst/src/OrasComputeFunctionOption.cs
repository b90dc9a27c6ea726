/*
 * Represents a compute function option as an immutable syntax node with a required function
 * keyword and an optional label clause. Nodes come from three places: validating constructors,
 * error-node constructors that the factory calls, and the serializer. The serializer rebuilds a
 * node through the unvalidated filler overload, reading the children back in the order it wrote
 * them. Copy and Replace never change this node; they ask OrasEmit for a new one. The nested
 * Builder starts from an existing node or from nothing, and on build it either copies its origin
 * with the edited members or requests a fresh node from OrasEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast
{
  public class OrasComputeFunctionOption : OrasCompound
  {
    /// <summary>
    /// Required child. The internal constructors reject null here, but the protected filler and
    /// location overloads store whatever they are given.
    /// </summary>
    public readonly OrasFunctionKeyword/*!*/ Function;
    /// <summary>
    /// Option is a value type here, because Copy wraps it in Nullable, so this field is never null
    /// and a missing label is an empty Option.
    /// </summary>
    public readonly Option<OrasComputeLabelClause>/*?*/ Label;
    public new const string/*!*/NodeName = "ComputeFunctionOption";
    private static NodeFactory factory;
    private const long uniqueKey = 639276724017980322L;
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes the
    /// original function on to the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasComputeFunctionOption(OrasFunctionKeyword/*!*/ function, Option<OrasComputeLabelClause>/*?*/ label) : this(
      MemberValidation(function) ? function : null, label, 0
    ) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OrasFunctionKeyword/*!*/ function) {
      var msg = function == null ? "Function"
      : null;
      if (msg != null)
        throw new ArgumentNullException(msg, "OrasComputeFunctionOption must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeFunctionOption(OrasFunctionKeyword/*!*/ function, Option<OrasComputeLabelClause>/*?*/ label, int __filler) : base(0) {
      this.Function = function;
      this.Label = label;
    }
    [ExcludeFromCodeCoverage]
    internal OrasComputeFunctionOption(OrasFunctionKeyword/*!*/ function, Option<OrasComputeLabelClause>/*?*/ label, ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(function) ? function : null, label
    ) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeFunctionOption(ref LocationInfo locationInfo, OrasFunctionKeyword/*!*/ function, Option<OrasComputeLabelClause>/*?*/ label) : base(
      ref locationInfo, false
    ) {
      this.Function = function;
      this.Label = label;
    }
    [ExcludeFromCodeCoverage]
    protected OrasComputeFunctionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeFunctionOption(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Builds an error node at a location with no children assigned, so Function stays null. The
    /// factory's CreateErrorNode uses this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasComputeFunctionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OrasComputeFunctionOption(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OrasConstants.ComputeFunctionOption; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(Function);
      case 1: return Label.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OrasComputeFunctionOption, Builder> Factory {
      // Creates the shared factory on first access and returns that same instance on later calls.
      get { return OrasComputeFunctionOption.factory ?? (OrasComputeFunctionOption.factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage]
    public OrasComputeFunctionOption/*!*/ Copy(OrasFunctionKeyword/*?*/ function = null, Option<OrasComputeLabelClause>? label = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = OrasEmit.Instance.CreateComputeFunctionOption(
        function == null ? this.Function : function,
        label.HasValue ? label.Value : this.Label
      );
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound/*!*/Replace(Zenletia.Common.Tools.ReplacerContext/*!*/ ctx) {
      // Runs the replacer on each child and builds a new node from the results.
      return OrasEmit.Instance.CreateComputeFunctionOption(ctx.Apply(this.Function), ctx.Apply(this.Label));
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OrasComputeFunctionOption, Builder> {
      protected override OrasComputeFunctionOption/*!*/ CreateErrorNode(ref LocationInfo location) { return new OrasComputeFunctionOption(ref location); }
      protected override OrasComputeFunctionOption/*!*/ CreateErrorNode(Sequence<PlainAtom/*!*/> text) { return new OrasComputeFunctionOption(text); }
      public override Builder/*!*/ CreateBuilder(OrasComputeFunctionOption node) { return new Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasComputeFunctionOption> {
      public override long Key { get { return OrasComputeFunctionOption.uniqueKey; } }
      /// <summary>
      /// Writes Function first and Label second; CreateObject reads them back in that same order.
      /// </summary>
      protected override void WriteChildren(OrasComputeFunctionOption/*!*/ node, Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        ctx.Write(node.Function);
        node.Label.Serialize(ctx);
      }
      protected override OrasComputeFunctionOption/*!*/ CreateObject(Zenletia.Common.Serialization.SerializerContext/*!*/ ctx) {
        // Restores the children in the order they were written and goes through the filler
        // constructor, so a null function read back from the stream is not checked.
        return new OrasComputeFunctionOption((OrasFunctionKeyword)ctx.Read(), Option<OrasComputeLabelClause>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OrasComputeFunctionOption> {
      OrasFunctionKeyword/*!*/ function;
      /// <summary>
      /// Seeds the builder from origin. The label member is set only when origin has a label;
      /// otherwise it keeps its default.
      /// </summary>
      public Builder(OrasComputeFunctionOption/*?*/ origin = null) : base(origin) {
        if (origin != null) {
          this.function = origin.Function;
          if (origin.Label.HasValue) this.label.Value = origin.Label.Value;
        }
      }
      public override int TypeId { get { return OrasConstants.ComputeFunctionOption; } }
      public OrasFunctionKeyword/*!*/ Function {
        get { return this.function; }
        set {
          // Null is refused only when there is no origin. With an origin, a null function reaches
          // Copy, which then keeps the origin's function.
          if (Origin == null && value == null) throw new ArgumentNullException("value", "Function value can't be null.");
          this.function = value;
          SetModified();
        }
      }
      Member<OrasComputeLabelClause> label;
      public OrasComputeLabelClause/*?*/ Label {
        get { return label.Value; }
        set { label.SetValue(value, this); }
      }
      public TBuilder/*?*/ GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>/*?*/ factory) where TNode : OrasComputeLabelClause/*!*/ where TBuilder : BaseBuilder, IAstBuilder<TNode>/*!*/ {
        return ((IBaseBuilder)this).GetBuilder<OrasComputeLabelClause, TNode, TBuilder>(factory, ref label);
      }
      public void SetLabelBuilder<TNode>(IAstBuilder<TNode>/*!*/builder) where TNode : OrasComputeLabelClause/*!*/ {
        label.SetBuilder(builder, this);
      }
      public MemberProxy<OrasComputeLabelClause>/*!*/ GetLabelSlot() {
        return CreateMemberProxy<Builder, OrasComputeLabelClause>(this, (builder_ => ref builder_.label));
      }
      protected override OrasComputeFunctionOption/*!*/ BuildImpl() {
        // A label builder, if present, takes priority over the stored label value. Wrapping the
        // result with Option.New gives Copy a label that has a value, so the builder's label
        // replaces the origin's.
        if ((object)this.Origin != null) {
          return this.Origin.Copy(
            function,
            Option.New(this.label.Builder?.Build() ?? label.Value),
            this.CopyTrackerToken
          );
        }
        // With no origin, any ArgumentNullException from OrasEmit is rethrown as the builder's
        // missing-member exception.
        try {
          return OrasEmit.Instance.ComputeFunctionOption(
            this.function,
            this.label.Builder?.Build() ?? label.Value
          );
        }
        catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
    }
  }
}
