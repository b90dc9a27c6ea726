/*
 * Defines an immutable syntax-tree node, derived from the field definitions item base, that wraps
 * one required child named Reject. Public constructors run a null check before a protected
 * constructor stores the child. The serializer rebuilds nodes through an unchecked constructor.
 * The nested NodeFactory produces error nodes and builders. The Builder collects either a child
 * value or a nested builder and emits the node through OraEmit, and Copy and Replace also create
 * their results through OraEmit rather than calling constructors directly.
 */
namespace Miberia.Ora.Sql.Ast {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using System;
  using System.Collections.Immutable;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;

  public class OraRejectLimitValueAsFieldListIem : OraFieldDefinitionsItem {
    /// <summary>
    /// Child exposed at slot 0; set by the validating constructors and the Builder, but left null
    /// on error nodes, whose constructors never assign it.
    /// </summary>
    public readonly OraRejectLimitValue Reject;

    public const string NodeName = "RejectLimitValueAsFieldListIem";

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static OraRejectLimitValueAsFieldListIem.NodeFactory factory;

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional only forces the null
    /// check to run before chaining and never actually passes null on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraRejectLimitValueAsFieldListIem(
        OraRejectLimitValue reject) :
      this(
        MemberValidation(reject) ? reject : null,
        0) {
    }

    /// <summary>
    /// Throws ArgumentNullException whose parameter name is the member name, "Reject", when the
    /// child is null; otherwise returns true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        OraRejectLimitValue reject) {
      string memberWithNullName =
        reject == null ? "Reject" : null;
      if (memberWithNullName != null) {
        throw new ArgumentNullException(
          memberWithNullName,
          "OraRejectLimitValueAsFieldListIem must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int only separates this overload from the validating one; it stores the child
    /// unchecked, which lets the serializer restore nodes exactly as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraRejectLimitValueAsFieldListIem(
        OraRejectLimitValue reject,
        int __filler) :
      base(
        0) {
      this.Reject = reject;
    }

    /// <summary>
    /// Same null check as the plain constructor, but keeps the source location by chaining to the
    /// location-aware protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraRejectLimitValueAsFieldListIem(
          OraRejectLimitValue reject,
          ref LocationInfo locationInfo) :
        this(
          ref locationInfo,
          MemberValidation(reject) ? reject : null) {
    }

    /// <summary>
    /// Passes isError false to the base, marking a regular node that carries a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraRejectLimitValueAsFieldListIem(
        ref LocationInfo locationInfo,
        OraRejectLimitValue reject) :
      base(
        ref locationInfo,
        false) {
      this.Reject = reject;
    }

    /// <summary>
    /// Lets subclasses pick the error flag; Reject is not assigned here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraRejectLimitValueAsFieldListIem(
        ref LocationInfo locationInfo,
        bool isError) :
      base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error-node form built from raw text atoms, as used by NodeFactory.CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraRejectLimitValueAsFieldListIem(
        Sequence<PlainAtom> text) :
      base(text) {
    }
    /// <summary>
    /// Error node at a location: isError is passed as true and no child is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraRejectLimitValueAsFieldListIem(
          ref LocationInfo locationInfo) :
        base(
          ref locationInfo,
          true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraRejectLimitValueAsFieldListIem(
        PlainAtom node) :
      base(
        node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return OraConstants.RejectLimitValueAsFieldListIem;
      }
    }

    /// <summary>
    /// Only index 0 is valid and yields Reject, matching SlotCount of 1; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(
        int index,
        ref Slot slot) {
      switch (index) {
      case 0:
        return slot.Fill(
          this.Reject);
      }
      throw new ArgumentException("Index out of bounds");
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 1;
      }
    }

    /// <summary>
    /// Hides the base class's static Factory with one typed for this node and its Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Zenletia.Common.AST.Factory<OraRejectLimitValueAsFieldListIem, OraRejectLimitValueAsFieldListIem.Builder> Factory {
      get {
        return OraRejectLimitValueAsFieldListIem.factory ?? (OraRejectLimitValueAsFieldListIem.factory = new OraRejectLimitValueAsFieldListIem.NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraRejectLimitValueAsFieldListIem, OraRejectLimitValueAsFieldListIem.Builder> {
      [ExcludeFromCodeCoverage]
      protected override OraRejectLimitValueAsFieldListIem CreateErrorNode(ref LocationInfo location) {
        return new OraRejectLimitValueAsFieldListIem(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraRejectLimitValueAsFieldListIem CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraRejectLimitValueAsFieldListIem(text);
      }

      [ExcludeFromCodeCoverage]
      public override OraRejectLimitValueAsFieldListIem.Builder CreateBuilder(OraRejectLimitValueAsFieldListIem node) {
        return new OraRejectLimitValueAsFieldListIem.Builder(node);
      }
    }
    /// <summary>
    /// The value argument is not applied to this node; it goes to Reject.Copy along with the
    /// tracker source, and the new node is built from that copied child before TrackCopy records
    /// the copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraRejectLimitValueAsFieldListIem Copy(
        Choice<SqlLiteral,OraKeyword> value = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      OraRejectLimitValueAsFieldListIem copy = OraEmit.Instance.CreateRejectLimitValueAsFieldListIem(
        this.Reject.Copy(value, trackerTokenSource));
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Rebuilds the node from whatever the replacer context returns for the child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return OraEmit.Instance.CreateRejectLimitValueAsFieldListIem(
          ctx.Apply(this.Reject));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
        typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraRejectLimitValueAsFieldListIem> {

      [ExcludeFromCodeCoverage]
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes the single child; CreateObject must read it back in the same position.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraRejectLimitValueAsFieldListIem node, SerializerContext ctx) {
        ctx.Write<OraRejectLimitValue>(node.Reject);
      }
      /// <summary>
      /// Uses the filler constructor, so no null check runs on deserialized data.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override OraRejectLimitValueAsFieldListIem CreateObject(SerializerContext ctx) {
        return new OraRejectLimitValueAsFieldListIem(
          (OraRejectLimitValue)ctx.Read(),
          0);
      }
    }

    private const long uniqueKey = 639276723778552826;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraRejectLimitValueAsFieldListIem> {
      /// <summary>
      /// With an origin, starts from its Reject so a build without changes keeps the same child.
      /// </summary>
      public Builder(OraRejectLimitValueAsFieldListIem origin = null) : base(origin) {
        if (origin != null) {
          this.reject.Value = origin.Reject;
        }
      }

      public override int TypeId {
        get {
          return OraConstants.RejectLimitValueAsFieldListIem;
        }
      }

      private BaseBuilder.Member<OraRejectLimitValue> reject;
      public OraRejectLimitValue Reject {
        get {
          return this.reject.Value;
        }
        // Null is rejected at assignment.
        set {
          this.reject.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Reject value can't be null."), this);
        }
      }
      /// <summary>
      /// Returns a nested builder for the Reject member through the base GetBuilder helper, passing
      /// the member by reference.
      /// </summary>
      public TBuilder GetRejectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : OraRejectLimitValue 
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.reject);
      }
      public void SetRejectBuilder<TNode>(IAstBuilder<TNode> builder) 
        where TNode : OraRejectLimitValue  {
        this.reject.SetBuilder(builder, this);
      }
      /// <summary>
      /// Wraps the reject member in a proxy through a by-reference accessor lambda.
      /// </summary>
      public MemberProxy<OraRejectLimitValue> GetRejectSlot() {
        return CreateMemberProxy(this, builder => ref builder.reject);
      }
      
      /// <summary>
      /// An ArgumentNullException raised while emitting is rethrown as the exception built by
      /// GetMissingMemberException.
      /// </summary>
      protected override OraRejectLimitValueAsFieldListIem BuildImpl() {
        try {
          return OraEmit.Instance.RejectLimitValueAsFieldListIem(
            this.reject.GetValue());
        } catch (ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
