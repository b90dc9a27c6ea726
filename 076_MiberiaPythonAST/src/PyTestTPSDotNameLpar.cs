namespace Miberia.Python.AST
{

public class PyTestTPSDotNameLpar : PyCompound
{
    public readonly PyTPSDotName TPSDotName;
    public readonly PyPunctuator Lpar;
    public const string NodeName = "TestTPSDotNameLpar";
    private static PyTestTPSDotNameLpar.NodeFactory factory;
    
    private const long uniqueKey = 637834591260298569L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar) :
      this(MemberValidation(tPSDotName, lpar)? tPSDotName:default, lpar, 0)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyTPSDotName tPSDotName, PyPunctuator lpar)
    {
      // Members are checked in declaration order, so when both are null the exception names
      // TPSDotName only.
      global::System.String name =
          tPSDotName is null ? "TPSDotName" :
          lpar is null ? "Lpar" :
          null;
      if (name is not null) throw new global::System.ArgumentNullException(name, "PyTestTPSDotNameLpar must not contain null members.");
      // Only ever returns true; the bool exists so the check can sit inside the ternary of a
      // constructor initializer.
      return true;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar, int __filler): 
      base(0)
    {
      this.TPSDotName = tPSDotName;
      this.Lpar = lpar;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo) :
      this(ref locationInfo, MemberValidation(tPSDotName, lpar)? tPSDotName:default, lpar)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyTestTPSDotNameLpar(ref global::Zenletia.Common.AST.LocationInfo locationInfo, PyTPSDotName tPSDotName, PyPunctuator lpar): 
      base(ref locationInfo, false)
    {
      this.TPSDotName = tPSDotName;
      this.Lpar = lpar;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyTestTPSDotNameLpar(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError): 
      base(ref locationInfo, isError)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyTestTPSDotNameLpar(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text): 
      base(text)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyTestTPSDotNameLpar(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
      base(ref locationInfo, true)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyTestTPSDotNameLpar(global::Zenletia.Common.AST.PlainAtom node): 
      base(node)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get => PyConstants.TestTPSDotNameLpar; }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
      // Slot order must match the order WriteChildren writes and CreateObject reads: TPSDotName at
      // 0, Lpar at 1.
      if (index == 0) return slot.Fill(this.TPSDotName);
      if (index == 1) return slot.Fill(this.Lpar);
      // Any index other than 0 or 1 throws, including negative ones, which keeps callers within
      // SlotCount.
      throw new global::System.ArgumentException("Index out of bounds");
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 2; }
    // Factory-related methods and properties:

    /// <summary>Returns a factory of <see cref="PyTestTPSDotNameLpar"/>'s. This factory can only produce the PyTestTPSDotNameLpar element only in the language version it belongs to.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<PyTestTPSDotNameLpar, PyTestTPSDotNameLpar.Builder> Factory
    {
      // Lazy, unsynchronized creation: two threads may each build a NodeFactory and one is
      // discarded, which is harmless because it holds no state.
      get => factory ?? (factory = new NodeFactory());
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyTestTPSDotNameLpar Copy(PyTPSDotName tPSDotName = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument falls back to the current member, so a copy cannot be used to clear
      // TPSDotName.
      var node = PyEmit.Instance.CreateTestTPSDotNameLpar(
          tPSDotName ?? this.TPSDotName,
          this.Lpar);
      // Links the copy to this node through the tracker source when one is given.
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => 
      PyEmit.Instance.CreateTestTPSDotNameLpar(
        ctx.Apply<PyTPSDotName>(this.TPSDotName),
        ctx.Apply<PyPunctuator>(this.Lpar));
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : global::Zenletia.Common.AST.Factory<PyTestTPSDotNameLpar, PyTestTPSDotNameLpar.Builder>
    {
      protected override PyTestTPSDotNameLpar CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new PyTestTPSDotNameLpar(ref location);
      protected override PyTestTPSDotNameLpar CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new PyTestTPSDotNameLpar(text);
      public override PyTestTPSDotNameLpar.Builder CreateBuilder(PyTestTPSDotNameLpar node) => new PyTestTPSDotNameLpar.Builder(node);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: global::Zenletia.Common.AST.Compound.CompoundSerializer<PyTestTPSDotNameLpar>
    {
      /// <summary>
      /// The serializer registry identifies this node type by this key, so changing it breaks
      /// reading previously written data.
      /// </summary>
      public override long Key { get => uniqueKey; }
      protected override void WriteChildren(PyTestTPSDotNameLpar node, global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Write order is the read order in CreateObject; reordering either side alone corrupts
        // deserialization.
        ctx.Write(node.TPSDotName);
        ctx.Write(node.Lpar);
      }
      protected override PyTestTPSDotNameLpar CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
      {
        var node = new PyTestTPSDotNameLpar(
          (PyTPSDotName)ctx.Read(),
          (PyPunctuator)ctx.Read(),
          0);
        return node;
      }
    }

    /// <summary>
    /// Represents a mutable <see cref="PyTestTPSDotNameLpar"/> node that can be built using a <see cref="PyTestTPSDotNameLpar.Builder"/> instance.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PyTestTPSDotNameLpar>
    {
      private global::Zenletia.Common.AST.BaseBuilder.Member<PyTPSDotName> tPSDotName;
      /// <summary>
      /// The builder tracks only TPSDotName; Lpar has no member here, so a fresh build gets it from
      /// the emitter.
      /// </summary>
      public Builder(PyTestTPSDotNameLpar origin = null): base(origin)
      {
        if (origin != null)
        {
          // Seeds the member from the origin so an unchanged build copies the origin's value.
          this.tPSDotName.Value = origin.TPSDotName;
        }
      }
      /// <summary>Gets the constant value associated with the AST type to which the built node corresponds.</summary>
      public override int TypeId { get => PyConstants.TestTPSDotNameLpar; }
      /// <summary>Gets/Sets the property value for TPSDotName. If the setter is called with a null value it will throw.</summary>
      /// <exception cref="ArgumentNullException">If the value assigned is null.</exception>
      public PyTPSDotName TPSDotName
      {
        get => this.tPSDotName.Value;
        // Null is rejected here rather than at build time, so a set member is never null.
        set => this.tPSDotName.SetValue(value ?? throw new global::System.ArgumentNullException("value", "TPSDotName value can't be null."), this);
      }
      ///<remarks>A builder can store either a node or a builder for each of its child members, but not both. This method checks for the second case. In this cases it returns the corresponding builder, creating it with the factory if necessary. In the  case the node does not have a builder yet, a new one is created with the provided factory and stored internally.</remarks>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetTPSDotNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: PyTPSDotName where TBuilder: global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> =>
        GetBuilder<PyTPSDotName, TNode, TBuilder>(factory, ref this.tPSDotName);
      ///<remarks>A builder can store either a node or a builder for each of its child members, but not both. This method sets the builder, and clean up the stored node if any.</remarks>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetTPSDotNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: PyTPSDotName =>
        this.tPSDotName.SetBuilder(builder, this);
      ///<remarks>This method returns a slot that represents the tPSDotName member of this object. The slot is updated right away if called after the tPSDotName member has been built, and as soon as it becomes built if called before.</remarks>
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public global::Zenletia.Common.AST.MemberProxy<PyTPSDotName> GetTPSDotNameSlot() => CreateMemberProxy<PyTestTPSDotNameLpar.Builder, PyTPSDotName>(this, static builder => ref builder.tPSDotName);
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override PyTestTPSDotNameLpar BuildImpl()
      {
        // With an origin, the build is a copy that keeps the origin's Lpar and records the copy
        // token.
        if (this.Origin != null)
          return this.Origin.Copy(this.tPSDotName.GetValue(), this.CopyTrackerToken);
        try
        {
          // Without an origin the emitter supplies Lpar, and the builder's comments are attached
          // to the new node.
          return PyEmit.Instance.TestTPSDotNameLpar(
            this.tPSDotName.GetValue(),
            this.Comments);
        }
        catch (global::System.ArgumentNullException e)
        {
          // A null member surfaces as ArgumentNullException and is translated into the builder's
          // missing-member error.
          throw GetMissingMemberException(e);
        }
      }
    }
  }

}
