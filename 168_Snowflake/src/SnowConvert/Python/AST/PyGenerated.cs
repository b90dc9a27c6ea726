using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {
  /// <summary>
  /// Automatic implementation of:
  /// SingleTarget: SingleSubscriptAttributeTarget |  <b>PySingleTargetSingleSubscript</b>
  /// </summary>
  public class PySingleTargetSingleSubscript : PySingleTarget {

    #region Children nodes
    /// <summary>
    /// Gets the value for SingleSubscriptAttributeTarget.
    /// </summary>
    public readonly PySingleSubscriptAttributeTarget SingleSubscriptAttributeTarget;
    #endregion
    #region Others properties
    public const string NodeName = "SingleTargetSingleSubscript";
    private const long uniqueKey = 638309936253148250L;
    /// <summary>
    /// Overridden method.
    /// </summary>
    public override string GetName() => 
      SingleSubscriptAttributeTarget.GetName();
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) : this(MemberValidation(singleSubscriptAttributeTarget) ? singleSubscriptAttributeTarget : null, 0) { }
    /// <summary>
    /// Validates non-null members.
    /// </summary>
    [ExcludeFromCodeCoverage] private static bool MemberValidation(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) {
      // Reports the name of the first null member so the ArgumentNullException points at the
      // missing child.
      var nullMember =
        singleSubscriptAttributeTarget == null ? "SingleSubscriptAttributeTarget" :
        null;
      if(nullMember != null)
        throw new System.ArgumentNullException(nullMember, $"{nameof(PySingleTargetSingleSubscript)} must not contain null members.");
      return true;
    }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget, int __filler) : base(0) {
      this.SingleSubscriptAttributeTarget = singleSubscriptAttributeTarget;
    }
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PySingleTargetSingleSubscript(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(singleSubscriptAttributeTarget) ? singleSubscriptAttributeTarget : null) { }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PySingleTargetSingleSubscript(ref LocationInfo locationInfo, PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget) : base(ref locationInfo, isError: false) {
      this.SingleSubscriptAttributeTarget = singleSubscriptAttributeTarget;
    }
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PySingleTargetSingleSubscript(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PySingleTargetSingleSubscript(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript as a missing node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PySingleTargetSingleSubscript(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    /// <summary>
    /// Initialize a new instance of PySingleTargetSingleSubscript.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PySingleTargetSingleSubscript(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage] protected override int AstType => PyConstants.SingleTargetSingleSubscript;
    [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
      // The only child sits at index 0; any other index is out of range because SlotCount is 1.
      return index switch {
        0 => slot.Fill(SingleSubscriptAttributeTarget),
        _ => throw new System.ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage] protected override int SlotCount => 1;
    #endregion
    #region Factory
    private static Factory<PySingleTargetSingleSubscript, Builder> factory;
    /// <summary>
    /// Lazily creates the factory on first access; concurrent first calls may each create one, and
    /// the last assignment wins.
    /// </summary>
    [ExcludeFromCodeCoverage] public static new Factory<PySingleTargetSingleSubscript, Builder> Factory => factory ?? (factory = new Factory291());
    [ExcludeFromCodeCoverage] private class Factory291 : Factory<PySingleTargetSingleSubscript, Builder> {
      protected override PySingleTargetSingleSubscript CreateErrorNode(ref LocationInfo location) {
        return new PySingleTargetSingleSubscript(ref location);
      }
      protected override PySingleTargetSingleSubscript CreateErrorNode(Sequence<PlainAtom> text) {
        return new PySingleTargetSingleSubscript(text);
      }
      public override Builder CreateBuilder(PySingleTargetSingleSubscript node) => new Builder(node);
    }
    #endregion
    #region Copy Method
    /// <summary>
    /// Copy method.
    /// </summary>
    [ExcludeFromCodeCoverage] public PySingleTargetSingleSubscript Copy(PySingleSubscriptAttributeTarget singleSubscriptAttributeTarget = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = PyEmit.Instance.CreateSingleTargetSingleSubscript(singleSubscriptAttributeTarget ?? this.SingleSubscriptAttributeTarget);
      // Records the copy against the source node so trackers can map the new node back to this
      // one.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Creates a recursive copy of the node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds through the emitter with each child passed through the replacer, so replacements
      // reach nested nodes.
      return PyEmit.Instance.CreateSingleTargetSingleSubscript(
        ctx.Apply(SingleSubscriptAttributeTarget)
      );
    }
    #endregion
    #region Serializer
    /// <summary>
    /// Serializer class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PySingleTargetSingleSubscript> {
      /// <summary>
      /// The key identifies this node type in serialized data, so changing it makes previously
      /// serialized trees unreadable by this serializer.
      /// </summary>
      public override long Key => uniqueKey;
      protected override void WriteChildren(PySingleTargetSingleSubscript node, SerializerContext ctx) {
        ctx.Write(node.SingleSubscriptAttributeTarget);
      }
      protected override PySingleTargetSingleSubscript CreateObject(SerializerContext ctx) {
        // Single child written by WriteChildren is read back in the same position; the cast throws
        // if the stream holds another node type.
        var _SingleSubscriptAttributeTarget = (PySingleSubscriptAttributeTarget)ctx.Read();
        return new PySingleTargetSingleSubscript(_SingleSubscriptAttributeTarget, __filler: 0);
      }
    }
    #endregion
    #region Builder
    /// <summary>
    /// Builder class.
    /// </summary>
    [ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<PySingleTargetSingleSubscript> {
      private Member<PySingleSubscriptAttributeTarget> singleSubscriptAttributeTarget;
      /// <summary>
      /// Initialize a new instance of PySingleTargetSingleSubscript.Builder.
      /// </summary>
      public Builder(PySingleTargetSingleSubscript origin = null) : base(origin) {
        if (origin != null) {
          this.singleSubscriptAttributeTarget.Value = origin.SingleSubscriptAttributeTarget;
        }
      }
      public override int TypeId => PyConstants.SingleTargetSingleSubscript;
      /// <summary>
      /// Gets or sets the value of SingleSubscriptAttributeTarget.
      /// </summary>
      public PySingleSubscriptAttributeTarget SingleSubscriptAttributeTarget {
        get => this.singleSubscriptAttributeTarget.Value;
        set {
          // Null is refused at assignment time so a builder never holds a null child; the doubled
          // semicolon is an empty statement and has no effect.
          this.singleSubscriptAttributeTarget.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(SingleSubscriptAttributeTarget)} value can't be null."), this);;
        }
      }
      /// <summary>
      /// Gets the AST builder of SingleSubscriptAttributeTarget.
      /// </summary>
      public TBuilder GetSingleSubscriptAttributeTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySingleSubscriptAttributeTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PySingleSubscriptAttributeTarget, TNode, TBuilder>(factory, ref this.singleSubscriptAttributeTarget);
      /// <summary>
      /// Sets the AST builder of SingleSubscriptAttributeTarget.
      /// </summary>
      public void SetSingleSubscriptAttributeTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySingleSubscriptAttributeTarget
          => this.singleSubscriptAttributeTarget.SetBuilder(builder, this);
      /// <summary>
      /// Gets a <see cref="MemberProxy{PySingleSubscriptAttributeTarget}"/>.
      /// </summary>
      public MemberProxy<PySingleSubscriptAttributeTarget> GetSingleSubscriptAttributeTargetSlot() =>
          CreateMemberProxy<Builder, PySingleSubscriptAttributeTarget>(this, static b => ref b.singleSubscriptAttributeTarget);
      /// <summary>
      /// Implements build functionality for Builder.
      /// </summary>
      protected override PySingleTargetSingleSubscript BuildImpl() {
        if (Origin != null) {
          // With an origin, a null from GetValue falls back to the origin's child inside Copy, so
          // an untouched builder rebuilds an equal node instead of failing validation.
          return Origin.Copy(singleSubscriptAttributeTarget.GetValue(), CopyTrackerToken);
        }
        try {
          return PyEmit.Instance.SingleTargetSingleSubscript(singleSubscriptAttributeTarget.GetValue());
        }
        catch(System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }

  /// <summary>
  /// Automatic implementation of:
  /// StarAtom: <b>PyStarAtomBStar</b> | PyStarAtomStarSeq | PyStarAtomName
  /// </summary>
  public abstract class PyStarAtom : PyCompound {
    public const string NodeName = "StarAtom";
    [ExcludeFromCodeCoverage] protected PyStarAtom(int __filler) : base(0) { }
    [ExcludeFromCodeCoverage] protected PyStarAtom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage] protected PyStarAtom(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage] protected PyStarAtom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage] protected PyStarAtom(PlainAtom node) : base(node) { }
  }

  public class PyStarAtomBStar : PyStarAtom {
    #region Children nodes
    /// <summary>
    /// Gets the value for Lbracket.
    /// </summary>
    public readonly PyPunctuator Lbracket;
    /// <summary>
    /// Gets the value for StarTargetsListSeq.
    ///
    /// </summary>
    public readonly Option<PyStarTargetsListSeq> StarTargetsListSeq;
    /// <summary>
    /// Gets the value for Rbracket.
    /// </summary>
    public readonly PyPunctuator Rbracket;
    #endregion
    #region Others properties
    public const string NodeName = "StarAtomBStar";
    /// <summary>
    /// Must stay unique across all serializer delegates exported through MEF, since the key selects
    /// which delegate reads a record.
    /// </summary>
    private const long uniqueKey = 638309936253149520L;
    /// <summary>
    /// Overridden method.
    /// </summary>
    public override string GetName() => 
      StarTargetsListSeq.Value?.GetName() ?? default;
    /// <summary>
    /// Overridden method.
    /// </summary>
    public override string[] GetNames() {
      // With no list between the brackets, as in "[]", the target binds nothing and an empty array
      // is returned rather than null.
      if(this.StarTargetsListSeq.HasValue)
        return this.StarTargetsListSeq.Value.GetNames();
      return new string[0];
    }
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket) : this(MemberValidation(lbracket, rbracket) ? lbracket : null, starTargetsListSeq, rbracket, 0) { }
    /// <summary>
    /// Validates non-null members.
    /// </summary>
    [ExcludeFromCodeCoverage] private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket) {
      // Only the brackets are required; the list between them is optional, so it is not checked.
      var nullMember =
        lbracket == null ? "Lbracket" :
        rbracket == null ? "Rbracket" :
        null;
      if(nullMember != null)
        throw new System.ArgumentNullException(nullMember, $"{nameof(PyStarAtomBStar)} must not contain null members.");
      return true;
    }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket, int __filler) : base(0) {
      this.Lbracket = lbracket;
      this.StarTargetsListSeq = starTargetsListSeq;
      this.Rbracket = rbracket;
    }
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, starTargetsListSeq, rbracket) { }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomBStar(ref LocationInfo locationInfo, PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket) : base(ref locationInfo, isError: false) {
      this.Lbracket = lbracket;
      this.StarTargetsListSeq = starTargetsListSeq;
      this.Rbracket = rbracket;
    }
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomBStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PyStarAtomBStar(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar as a missing node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PyStarAtomBStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    /// <summary>
    /// Initialize a new instance of PyStarAtomBStar.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomBStar(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage] protected override int AstType => PyConstants.StarAtomBStar;
    [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
      // Slot order mirrors source order, left bracket, list, right bracket, and must agree with
      // SlotCount of 3; the Option fills its slot even when empty.
      return index switch {
        0 => slot.Fill(Lbracket),
        1 => StarTargetsListSeq.Fill(ref slot),
        2 => slot.Fill(Rbracket),
        _ => throw new System.ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage] protected override int SlotCount => 3;
    #endregion
    #region Factory
    private static Factory<PyStarAtomBStar, Builder> factory;
    [ExcludeFromCodeCoverage] public static new Factory<PyStarAtomBStar, Builder> Factory => factory ?? (factory = new Factory292());
    [ExcludeFromCodeCoverage] private class Factory292 : Factory<PyStarAtomBStar, Builder> {
      protected override PyStarAtomBStar CreateErrorNode(ref LocationInfo location) {
        return new PyStarAtomBStar(ref location);
      }
      protected override PyStarAtomBStar CreateErrorNode(Sequence<PlainAtom> text) {
        return new PyStarAtomBStar(text);
      }
      public override Builder CreateBuilder(PyStarAtomBStar node) => new Builder(node);
    }
    #endregion
    #region Copy Method
    /// <summary>
    /// Copy method.
    /// </summary>
    [ExcludeFromCodeCoverage] public PyStarAtomBStar Copy(Option<PyStarTargetsListSeq>? starTargetsListSeq = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null starTargetsListSeq means "keep the current value"; any non-null Option, including
      // an empty one, replaces it, so a caller can clear the list by passing an empty Option
      // rather than null.
      var result = PyEmit.Instance.CreateStarAtomBStar(this.Lbracket, starTargetsListSeq is Option<PyStarTargetsListSeq> ? starTargetsListSeq.Value : this.StarTargetsListSeq, this.Rbracket);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Creates a recursive copy of the node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
      return PyEmit.Instance.CreateStarAtomBStar(
        ctx.Apply(Lbracket),
        ctx.Apply(StarTargetsListSeq),
        ctx.Apply(Rbracket)
      );
    }
    #endregion
    #region Serializer
    /// <summary>
    /// Serializer class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyStarAtomBStar> {
      public override long Key => uniqueKey;
      protected override void WriteChildren(PyStarAtomBStar node, SerializerContext ctx) {
        ctx.Write(node.Lbracket);
        // The Option writes its own presence marker, so CreateObject must read it with Option.Read
        // in the same position, between the two brackets.
        node.StarTargetsListSeq.Serialize(ctx);
        ctx.Write(node.Rbracket);
      }
      protected override PyStarAtomBStar CreateObject(SerializerContext ctx) {
        var _Lbracket = (PyPunctuator)ctx.Read();
        // Read order must match WriteChildren exactly: left bracket, optional list, right bracket;
        // any reordering corrupts every later read in the stream.
        var _StarTargetsListSeq = Option<PyStarTargetsListSeq>.Read(ctx);
        var _Rbracket = (PyPunctuator)ctx.Read();
        // Deserialized nodes go through the filler constructor, which skips MemberValidation, so
        // stored children are restored without null checks.
        return new PyStarAtomBStar(_Lbracket, _StarTargetsListSeq, _Rbracket, __filler: 0);
      }
    }
    #endregion
    #region Builder
    /// <summary>
    /// Builder class.
    /// </summary>
    [ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<PyStarAtomBStar> {
      private BaseBuilder.Member<PyStarTargetsListSeq> starTargetsListSeq;
      /// <summary>
      /// Initialize a new instance of PyStarAtomBStar.Builder.
      /// </summary>
      public Builder(PyStarAtomBStar origin = null) : base(origin) {
        if (origin != null) {
          // An absent Option is left unset rather than stored as null, so the builder member stays
          // empty and the Copy in BuildImpl sees no value.
          if (origin.StarTargetsListSeq.HasValue) {
            this.starTargetsListSeq.Value = origin.StarTargetsListSeq.Value;
          }
        }
      }
      public override int TypeId => PyConstants.StarAtomBStar;
      /// <summary>
      /// Gets or sets the value of StarTargetsListSeq.
      /// </summary>
      public PyStarTargetsListSeq StarTargetsListSeq {
        get => this.starTargetsListSeq.Value;
        set {
          this.starTargetsListSeq.SetValue(value, this);
        }
      }
      /// <summary>
      /// Gets the AST builder of StarTargetsListSeq.
      /// </summary>
      public TBuilder GetStarTargetsListSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTargetsListSeq where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTargetsListSeq, TNode, TBuilder>(factory, ref this.starTargetsListSeq);
      /// <summary>
      /// Gets the AST builder of StarTargetsListSeq.
      /// </summary>
      public PyStarTargetsListSeq.Builder GetStarTargetsListSeqBuilder() =>
          GetStarTargetsListSeqBuilder<PyStarTargetsListSeq, PyStarTargetsListSeq.Builder>(PyStarTargetsListSeq.Factory);
      /// <summary>
      /// Sets the AST builder of StarTargetsListSeq.
      /// </summary>
      public void SetStarTargetsListSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargetsListSeq
          => this.starTargetsListSeq.SetBuilder(builder, this);
      /// <summary>
      /// Gets a <see cref="MemberProxy{PyStarTargetsListSeq}"/>.
      /// </summary>
      public MemberProxy<PyStarTargetsListSeq> GetStarTargetsListSeqSlot() =>
          CreateMemberProxy<Builder, PyStarTargetsListSeq>(this, static b => ref b.starTargetsListSeq);
      /// <summary>
      /// Implements build functionality for Builder.
      /// </summary>
      protected override PyStarAtomBStar BuildImpl() {
        if (Origin != null) {
          // The child builder, if one was requested, wins over the stored value so edits made
          // through GetStarTargetsListSeqBuilder are not lost; the cast wraps a null result into
          // an Option, which then replaces the original list.
          return Origin.Copy((Option<PyStarTargetsListSeq>)(((IBuilder<PyStarTargetsListSeq>)starTargetsListSeq.Builder)?.Build() ?? starTargetsListSeq.Value), CopyTrackerToken);
        }
        try {
          // Unlike the origin path, this forwards the builder's Comments to the new node; a
          // missing list is allowed here, since only the brackets are validated as non-null.
          return PyEmit.Instance.StarAtomBStar(((IBuilder<PyStarTargetsListSeq>)starTargetsListSeq.Builder)?.Build() ?? starTargetsListSeq.Value, Comments);
        }
        catch(System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }

  public class PyStarAtomName : PyStarAtom {
    #region Children nodes
    /// <summary>
    /// Gets the value for Name.
    /// </summary>
    public readonly PyName Name;
    #endregion
    #region Others properties
    public const string NodeName = "StarAtomName";
    private const long uniqueKey = 638309936253150550L;
    /// <summary>
    /// Overridden method.
    /// </summary>
    public override string GetName() => 
      Name.GetName();
    /// <summary>
    /// Initialize a new instance of PyStarAtomName.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PyStarAtomName(PyName name) : this(MemberValidation(name) ? name : null, 0) { }
    /// <summary>
    /// Validates non-null members.
    /// </summary>
    [ExcludeFromCodeCoverage] private static bool MemberValidation(PyName name) {
      var nullMember =
        name == null ? "Name" :
        null;
      if(nullMember != null)
        throw new System.ArgumentNullException(nullMember, $"{nameof(PyStarAtomName)} must not contain null members.");
      return true;
    }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomName(PyName name, int __filler) : base(0) {
      this.Name = name;
    }
    /// <summary>
    /// Initialize a new instance of PyStarAtomName.
    /// </summary>
    [ExcludeFromCodeCoverage] internal PyStarAtomName(PyName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null) { }
    /// <summary>
    /// Sets all the members. Used by factories.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomName(ref LocationInfo locationInfo, PyName name) : base(ref locationInfo, isError: false) {
      this.Name = name;
    }
    /// <summary>
    /// Initialize a new instance of PyStarAtomName.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Initialize a new instance of PyStarAtomName as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PyStarAtomName(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Initialize a new instance of PyStarAtomName as a missing node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected internal PyStarAtomName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    /// <summary>
    /// Initialize a new instance of PyStarAtomName.
    /// </summary>
    [ExcludeFromCodeCoverage] protected PyStarAtomName(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage] protected override int AstType => PyConstants.StarAtomName;
    [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
      return index switch {
        0 => slot.Fill(Name),
        _ => throw new System.ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage] protected override int SlotCount => 1;
    #endregion
    #region Factory
    private static Factory<PyStarAtomName, Builder> factory;
    [ExcludeFromCodeCoverage] public static new Factory<PyStarAtomName, Builder> Factory => factory ?? (factory = new Factory293());
    [ExcludeFromCodeCoverage] private class Factory293 : Factory<PyStarAtomName, Builder> {
      protected override PyStarAtomName CreateErrorNode(ref LocationInfo location) {
        return new PyStarAtomName(ref location);
      }
      protected override PyStarAtomName CreateErrorNode(Sequence<PlainAtom> text) {
        return new PyStarAtomName(text);
      }
      public override Builder CreateBuilder(PyStarAtomName node) => new Builder(node);
    }
    #endregion
    #region Copy Method
    /// <summary>
    /// Copy method.
    /// </summary>
    [ExcludeFromCodeCoverage] public PyStarAtomName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = PyEmit.Instance.CreateStarAtomName(name ?? this.Name);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Creates a recursive copy of the node.
    /// </summary>
    [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
      return PyEmit.Instance.CreateStarAtomName(
        ctx.Apply(Name)
      );
    }
    #endregion
    #region Serializer
    /// <summary>
    /// Serializer class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PyStarAtomName> {
      public override long Key => uniqueKey;
      protected override void WriteChildren(PyStarAtomName node, SerializerContext ctx) {
        ctx.Write(node.Name);
      }
      protected override PyStarAtomName CreateObject(SerializerContext ctx) {
        var _Name = (PyName)ctx.Read();
        return new PyStarAtomName(_Name, __filler: 0);
      }
    }
    #endregion
    #region Builder
    /// <summary>
    /// Builder class.
    /// </summary>
    [ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<PyStarAtomName> {
      private PyName name;
      /// <summary>
      /// Initialize a new instance of PyStarAtomName.Builder.
      /// </summary>
      public Builder(PyStarAtomName origin = null) : base(origin) {
        if (origin != null) {
          this.name = origin.Name;
        }
      }
      public override int TypeId => PyConstants.StarAtomName;
      /// <summary>
      /// Gets or sets the value of Name.
      /// </summary>
      public PyName Name {
        get => this.name;
        set {
          // A null name is rejected only when there is no origin, because with an origin BuildImpl
          // passes the null to Copy, which keeps the origin's Name.
          if(this.Origin is null && value is null)
            throw new System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
          // Every assignment marks the builder modified, including setting the same value again.
          this.name = value;
          SetModified();
        }
      }
      /// <summary>
      /// Implements build functionality for Builder.
      /// </summary>
      protected override PyStarAtomName BuildImpl() {
        if (Origin != null) {
          // Here a null name means "unchanged": Copy substitutes this.Name, so the rebuilt node
          // always has a name.
          return Origin.Copy(name, CopyTrackerToken);
        }
        try {
          // Without an origin a null name makes the emitter throw ArgumentNullException, which is
          // rewrapped below as a missing-member error naming the builder's gap.
          return PyEmit.Instance.StarAtomName(name);
        }
        catch(System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
