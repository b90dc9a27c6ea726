/*
 * An AST node made of a star operator, a required PyLambdaParamNoDefault, a sequence of
 * PyLambdaParamMaybeDefault children and an optional PyLambdaKwds. The validating constructors
 * reject null for the first three members; the optional member is an Option and is never
 * null-checked. Copy and Replace rebuild nodes through PyEmit. GetSlot exposes the four members in
 * the same order the Serializer writes and reads them. The nested Builder edits the last three
 * members and builds either by copying its Origin or by emitting a new node.
 */
namespace Miberia.Python.AST {
  public class PyLambdaStarEtcStar: PyLambdaStarEtc {
    /// <summary>
    /// Set only during construction. Copy and the Builder's Origin path carry the existing operator
    /// over unchanged, and the Builder has no member for it.
    /// </summary>
    public readonly PyOperator Star;
    public readonly PyLambdaParamNoDefault LambdaParamNoDefault;
    /// <summary>
    /// Must be non-null on validated nodes; the whole sequence fills slot 2.
    /// </summary>
    public readonly Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults;
    /// <summary>
    /// An Option rather than a nullable reference, so absence is expressed by an Option without a
    /// value instead of null.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<PyLambdaKwds> LambdaKwds;
    public new const string NodeName = "LambdaStarEtcStar";
    private static NodeFactory factory;
    /// <summary>
    /// Validation runs first in the chained argument list and throws on any null required member.
    /// Because it otherwise returns true, star always passes through.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Zenletia.Common.AST.Option<PyLambdaKwds> lambdaKwds) : this(MemberValidation(star, lambdaParamNoDefault, lambdaParamMaybeDefaults) ? star : null, lambdaParamNoDefault, lambdaParamMaybeDefaults, lambdaKwds, 0) {
    }

    /// <summary>
    /// Reports only the first null member, checked in field order. For example, with star set and
    /// lambdaParamNoDefault null, the message names "LambdaParamNoDefault" even if the sequence is
    /// also null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults) {
      string paramName =
        star == null ? "Star" :
        lambdaParamNoDefault == null ? "LambdaParamNoDefault" :
        lambdaParamMaybeDefaults == null ? "LambdaParamMaybeDefaults" :
        null;
      if(paramName != null) throw new System.ArgumentNullException(paramName, "PyLambdaStarEtcStar must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int filler separates this unchecked overload from the validating one; the Serializer
    /// uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Zenletia.Common.AST.Option<PyLambdaKwds> lambdaKwds, int __filler) : base(0) {
      Star = star;
      LambdaParamNoDefault = lambdaParamNoDefault;
      LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
      LambdaKwds = lambdaKwds;
    }

    /// <summary>
    /// Validates, then forwards to the located overload, whose leading ref parameter keeps the
    /// signatures distinct.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Zenletia.Common.AST.Option<PyLambdaKwds> lambdaKwds, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, lambdaParamNoDefault, lambdaParamMaybeDefaults) ? star : null, lambdaParamNoDefault, lambdaParamMaybeDefaults, lambdaKwds) {
    }

    /// <summary>
    /// Passing false marks a well-formed node at this location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStar(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Zenletia.Common.AST.Option<PyLambdaKwds> lambdaKwds) : base(ref locationInfo, false) {
      Star = star;
      LambdaParamNoDefault = lambdaParamNoDefault;
      LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
      LambdaKwds = lambdaKwds;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStar(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Builds an error node from raw text for NodeFactory; the members stay unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcStar(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Builds an error node at a location by passing true as the error flag; the members stay
    /// unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyLambdaStarEtcStar(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyLambdaStarEtcStar(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return PyConstants.LambdaStarEtcStar;
      }
    }

    /// <summary>
    /// The slot order Star, LambdaParamNoDefault, LambdaParamMaybeDefaults, LambdaKwds matches the
    /// Serializer. The sequence and the option fill the slot themselves. Indexes outside 0 to 3
    /// throw, in line with SlotCount of 4.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch(index) {
        case 0: return slot.Fill(Star);
        case 1: return slot.Fill(LambdaParamNoDefault);
        case 2: return LambdaParamMaybeDefaults.Fill(ref slot);
        case 3: return LambdaKwds.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 4;
      }
    }

    /// <summary>
    /// Created on first access and cached in the static field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<PyLambdaStarEtcStar, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Each null argument keeps this node's member, so Copy() reproduces every member. The
    /// parameter is a nullable Option so that null (keep the current value) differs from a given
    /// Option, which is used as passed, including one without a value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStar Copy(PyLambdaParamNoDefault lambdaParamNoDefault = null, Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = null, Zenletia.Common.AST.Option<PyLambdaKwds>? lambdaKwds = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var newNode = PyEmit.Instance.CreateLambdaStarEtcStar(Star, lambdaParamNoDefault ?? LambdaParamNoDefault, lambdaParamMaybeDefaults ?? LambdaParamMaybeDefaults, lambdaKwds ?? LambdaKwds);
      // Records the new node with the tracker source, which may be null.
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Applies the replacer context to all four members, Star included, and emits a fresh node from
    /// the results.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateLambdaStarEtcStar(ctx.Apply(Star), ctx.Apply(LambdaParamNoDefault), ctx.Apply(LambdaParamMaybeDefaults), ctx.Apply(LambdaKwds));

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<PyLambdaStarEtcStar, Builder> {
      protected override PyLambdaStarEtcStar CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new PyLambdaStarEtcStar(ref location);
      }

      protected override PyLambdaStarEtcStar CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new PyLambdaStarEtcStar(text);
      }

      public override Builder CreateBuilder(PyLambdaStarEtcStar node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as a serializer delegate; Key returns this class's constant key.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyLambdaStarEtcStar> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject; the sequence and the
      /// option serialize themselves.
      /// </summary>
      protected override void WriteChildren(PyLambdaStarEtcStar node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Star);
        ctx.Write(node.LambdaParamNoDefault);
        node.LambdaParamMaybeDefaults.Serialize(ctx);
        node.LambdaKwds.Serialize(ctx);
      }

      protected override PyLambdaStarEtcStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Arguments are evaluated left to right, so the four reads happen in the order written
        // above. The filler overload skips null checks.
        var node = new PyLambdaStarEtcStar((PyOperator)ctx.Read(), (PyLambdaParamNoDefault)ctx.Read(), Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault>.Read(ctx), Zenletia.Common.AST.Option<PyLambdaKwds>.Read(ctx), 0);
        return node;
      }
    }
    private const long uniqueKey = 637824533159728574L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyLambdaStarEtcStar> {
      /// <summary>
      /// Seeds the editable members from an origin. LambdaKwds is set only when the origin's Option
      /// has a value and stays unset otherwise. Star is not copied because the builder has no
      /// member for it.
      /// </summary>
      public Builder(PyLambdaStarEtcStar origin = null) : base(origin){
        if (origin != null) {
          lambdaParamNoDefault.Value = origin.LambdaParamNoDefault;
          lambdaParamMaybeDefaults = origin.LambdaParamMaybeDefaults;
          if (origin.LambdaKwds.HasValue) lambdaKwds.Value = origin.LambdaKwds.Value;
        }
      }

      public override int TypeId {
        get {
          return PyConstants.LambdaStarEtcStar;
        }
      }

      Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParamNoDefault> lambdaParamNoDefault;
      public PyLambdaParamNoDefault LambdaParamNoDefault {
        get { return lambdaParamNoDefault.Value; }
        // Required member: the setter rejects null.
        set { lambdaParamNoDefault.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LambdaParamNoDefault value can't be null."), this); }
      }

      public TBuilder GetLambdaParamNoDefaultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
          where TNode: PyLambdaParamNoDefault
          where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref lambdaParamNoDefault);
      public void SetLambdaParamNoDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
          where TNode: PyLambdaParamNoDefault => lambdaParamNoDefault.SetBuilder(builder, this);
      public Zenletia.Common.AST.MemberProxy<PyLambdaParamNoDefault> GetLambdaParamNoDefaultSlot() => CreateMemberProxy<Builder, PyLambdaParamNoDefault>(this, static builder => ref builder.lambdaParamNoDefault);

      /// <summary>
      /// While the lazily created sequence builder exists, BuildImpl takes its result over the
      /// plain sequence field.
      /// </summary>
      Zenletia.Common.AST.SequenceBuilder<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaultsBuilder;
      Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults;
      /// <summary>
      /// Created on first access from the current sequence value.
      /// </summary>
      public Zenletia.Common.AST.SequenceBuilder<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsBuilder => lambdaParamMaybeDefaultsBuilder ?? (lambdaParamMaybeDefaultsBuilder = CreateSequenceBuilder(lambdaParamMaybeDefaults));
      public Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults {
        get { return lambdaParamMaybeDefaults; }
        // Assigning a sequence marks the builder modified and drops any sequence builder, so
        // BuildImpl uses the new value rather than edits made through the old builder.
        set {
          lambdaParamMaybeDefaults = value;
          SetModified();
          lambdaParamMaybeDefaultsBuilder = null;
        }
      }

      Zenletia.Common.AST.BaseBuilder.Member<PyLambdaKwds> lambdaKwds;
      public PyLambdaKwds LambdaKwds {
        get { return lambdaKwds.Value; }
        // Unlike the required member, this setter accepts null, matching the node's optional
        // LambdaKwds.
        set { lambdaKwds.SetValue(value, this); }
      }

      public TBuilder GetLambdaKwdsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
          where TNode: PyLambdaKwds
          where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref lambdaKwds);
      public void SetLambdaKwdsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
          where TNode: PyLambdaKwds => lambdaKwds.SetBuilder(builder, this);
      public Zenletia.Common.AST.MemberProxy<PyLambdaKwds> GetLambdaKwdsSlot() => CreateMemberProxy<Builder, PyLambdaKwds>(this, static builder => ref builder.lambdaKwds);

      /// <summary>
      /// For each member, a pending member builder's result takes precedence over the stored value.
      /// With an Origin, the result comes from Origin.Copy, which keeps the Origin's Star and
      /// passes CopyTrackerToken for tracking. Only the emit path below sits inside the try.
      /// </summary>
      protected override PyLambdaStarEtcStar BuildImpl() {
        if (Origin != null) return Origin.Copy(lambdaParamNoDefault.GetValue(), (lambdaParamMaybeDefaultsBuilder as Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault>>)?.Build() ?? lambdaParamMaybeDefaults, Zenletia.Common.AST.Option.New((lambdaKwds.Builder as Zenletia.Common.AST.IBuilder<PyLambdaKwds>)?.Build() ?? lambdaKwds.Value), CopyTrackerToken);
        else try {
            // Without an Origin, the node is emitted from the three editable members plus
            // Comments.
            return PyEmit.Instance.LambdaStarEtcStar(lambdaParamNoDefault.GetValue(), (lambdaParamMaybeDefaultsBuilder as Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<PyLambdaParamMaybeDefault>>)?.Build() ?? lambdaParamMaybeDefaults, (lambdaKwds.Builder as Zenletia.Common.AST.IBuilder<PyLambdaKwds>)?.Build() ?? lambdaKwds.Value, Comments);
          }
          catch (System.ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
      }
    }
  }
}
