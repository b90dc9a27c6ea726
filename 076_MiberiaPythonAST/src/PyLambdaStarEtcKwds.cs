/*
 * An AST node with exactly one required child, a PyLambdaKwds. Nodes come from validating internal
 * constructors, are rebuilt by Copy and Replace through PyEmit, and expose their child to generic
 * traversal through a single slot. The nested Serializer writes the child and reads it back
 * through the non-validating constructor. The nested Builder holds the child as an editable member
 * and emits a node through PyEmit, turning a missing child into a missing-member error.
 */
namespace Miberia.Python.AST {
  public class PyLambdaStarEtcKwds: PyLambdaStarEtc {
    /// <summary>
    /// The only child. It is non-null on every node built through the validating constructors, but
    /// stays null on error nodes.
    /// </summary>
    public readonly PyLambdaKwds LambdaKwds;
    public new const string NodeName = "LambdaStarEtcKwds";
    private static NodeFactory factory;
    /// <summary>
    /// MemberValidation runs inside the constructor-chain argument, so a null child throws
    /// ArgumentNullException before the base constructor runs. It returns true or throws, so the
    /// conditional always passes lambdaKwds through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds) : this(MemberValidation(lambdaKwds) ? lambdaKwds : null, 0) {
    }

    /// <summary>
    /// Names the first null member; with one member, the only possible report is "LambdaKwds".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyLambdaKwds lambdaKwds) {
      string paramName =
        lambdaKwds == null ? "LambdaKwds" :
        null;
      if(paramName != null) throw new System.ArgumentNullException(paramName, "PyLambdaStarEtcKwds must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter only gives this overload a signature distinct from the validating
    /// one, which lets the Serializer build a node from read data without checks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds, int __filler) : base(0) {
      LambdaKwds = lambdaKwds;
    }

    /// <summary>
    /// Runs the same validation, then forwards to the located overload, whose swapped parameter
    /// order keeps the two signatures distinct.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcKwds(PyLambdaKwds lambdaKwds, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lambdaKwds) ? lambdaKwds : null) {
    }

    /// <summary>
    /// Passes false to the base constructor to mark a well-formed node at the given location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, PyLambdaKwds lambdaKwds) : base(ref locationInfo, false) {
      LambdaKwds = lambdaKwds;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Builds an error node from raw text atoms for NodeFactory; LambdaKwds stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcKwds(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Builds an error node at a location for NodeFactory by passing true as the error flag;
    /// LambdaKwds stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcKwds(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcKwds(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    /// <summary>
    /// Returns the same constant as Builder.TypeId, so a node and its builder report the same node
    /// type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return PyConstants.LambdaStarEtcKwds;
      }
    }

    /// <summary>
    /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      if (index == 0) return slot.Fill(LambdaKwds);
      else throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 1;
      }
    }

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyLambdaStarEtcKwds, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Builds the new node from a copy of the child, passing the optional argument and tracker
    /// source down to LambdaKwds.Copy, then records the new node with the tracker source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyLambdaStarEtcKwds Copy(PyLambdaParamNoDefault lambdaParamNoDefault = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var newNode = PyEmit.Instance.CreateLambdaStarEtcKwds(LambdaKwds.Copy(lambdaParamNoDefault, trackerTokenSource));
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Applies the replacer context to the child and emits a fresh node from the result.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateLambdaStarEtcKwds(ctx.Apply(LambdaKwds));

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PyLambdaStarEtcKwds, Builder> {
      protected override PyLambdaStarEtcKwds CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PyLambdaStarEtcKwds(ref location);
      }

      protected override PyLambdaStarEtcKwds CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PyLambdaStarEtcKwds(text);
      }

      public override Builder CreateBuilder(PyLambdaStarEtcKwds node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate; Key returns this class's constant key.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyLambdaStarEtcKwds> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes the single child; CreateObject must read the children back in the same order.
      /// </summary>
      protected override void WriteChildren(PyLambdaStarEtcKwds node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.LambdaKwds);
      }

      protected override PyLambdaStarEtcKwds CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Uses the filler overload, so the child that is read back is not null-checked.
        var node = new PyLambdaStarEtcKwds((PyLambdaKwds)ctx.Read(), 0);
        return node;
      }
    }
    private const long uniqueKey = 637823740370492375L;

    /// <summary>
    /// Collects the child as an editable member, optionally seeded from an existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyLambdaStarEtcKwds> {
      public Builder(PyLambdaStarEtcKwds origin = null) : base(origin){
        if (origin != null) {
          lambdaKwds.Value = origin.LambdaKwds;
        }
      }

      public override int TypeId {
        get {
          return PyConstants.LambdaStarEtcKwds;
        }
      }

      Zenletia.Common.AST.BaseBuilder.Member<PyLambdaKwds> lambdaKwds;
      public PyLambdaKwds LambdaKwds {
        get { return lambdaKwds.Value; }
        // Rejects null outright; a member that was never set is reported only when building.
        set { lambdaKwds.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LambdaKwds value can't be null."), this); }
      }

      public TBuilder GetLambdaKwdsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
          where TNode: PyLambdaKwds
          where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref lambdaKwds);
      public void SetLambdaKwdsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
          where TNode: PyLambdaKwds => lambdaKwds.SetBuilder(builder, this);
      /// <summary>
      /// The proxy reads and writes the member by reference through the static accessor.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<PyLambdaKwds> GetLambdaKwdsSlot() => CreateMemberProxy<Builder, PyLambdaKwds>(this, static builder => ref builder.lambdaKwds);

      /// <summary>
      /// Emits through PyEmit without consulting Origin. An ArgumentNullException raised while
      /// getting the value or emitting is rethrown as the base class's missing-member exception.
      /// </summary>
      protected override PyLambdaStarEtcKwds BuildImpl() {
        try {
          return PyEmit.Instance.LambdaStarEtcKwds(lambdaKwds.GetValue());
        }
        catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
