/*
 * Represents the OVERRIDE UPDATE grant as a syntax node with two keyword children. The validating
 * constructors reject a missing child before the base constructor runs. The protected constructors
 * store children unchecked and serve deserialization and error nodes. Tree walkers reach the
 * children through GetSlot and SlotCount. Copy and Replace rebuild the node through TdEmit, the
 * nested Serializer writes and reads the children in a fixed order, and the Builder or the lazily
 * created factory produces new nodes.
 */
namespace Miberia.T12Data.Sql.Ast {
  using Miberia.AnsiSql.AST;
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Represents a specific grant in Database, as of yet not implemented in Artinsoft.Common DCL model,
  /// and hence required in T12 DCL, of the form:
  /// OVERRIDE UPDATE.
  /// </summary>
  public class TdOverrideUpdateGrant: TdCompound, ISqlGrant {
    /// <summary>
    /// Gets the OVERRIDE keyword.
    /// </summary>
    public readonly TdKeyword Override;
    
    /// <summary>
    /// Gets the Update keyword.
    /// </summary>
    public readonly SqlKeyword Update;
    /// <summary>
    /// The name of the syntax node.
    /// </summary>
    public const string NodeName = @"OverrideUpdateGrant";
    /// <summary>
    /// Assigned once by the static constructor from TdLanguageServices.InitToken.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "generated code")]
    static readonly Nil InitToken;
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage()]
    internal TdOverrideUpdateGrant(TdKeyword @override, SqlKeyword update)
        : this(MemberValidation(@override, update) ? @override : default(TdKeyword), update, 0) { }
    /// <summary>
    /// Returns true or throws; it never returns false. Override is checked first, so if both
    /// children are missing the exception names Override.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(TdKeyword @override, SqlKeyword update) {
        var invalidMember = @override == default(TdKeyword) ? "Override" : 
                            update == default(SqlKeyword) ? "Update" : null;
        if (invalidMember != null) throw new ArgumentNullException(invalidMember, "TdOverrideUpdateGrant must not contain null members.");
	    return true;
    }
    /// <summary>
    /// Stores the children without validation. The int parameter only separates this overload from
    /// the validating one, and Serializer.CreateObject passes 0 for it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdOverrideUpdateGrant(TdKeyword @override, SqlKeyword update, int __filler) : base(0) {
	    Override = @override;
	    Update = update;

    }

    /// <summary>
    /// Validates like the two-keyword constructor, then records the given location with the error
    /// flag cleared.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdOverrideUpdateGrant(TdKeyword @override, SqlKeyword update, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@override, update) ? @override : default(TdKeyword), update) { }
    [ExcludeFromCodeCoverage()]
    protected TdOverrideUpdateGrant(ref LocationInfo locationInfo, TdKeyword @override, SqlKeyword update)
      : base(ref locationInfo, false) {
	    Override = @override;
	    Update = update;
    }
    [ExcludeFromCodeCoverage()]
    protected TdOverrideUpdateGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error-node constructors used by NodeFactory leave Override and Update unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdOverrideUpdateGrant(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage()]
    protected internal TdOverrideUpdateGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected TdOverrideUpdateGrant(PlainAtom node) : base(node) { }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return TdConstants.OverrideUpdateGrant; } }
    /// <summary>
    /// Position 0 is Override, 1 is Update, and any other index throws; this must stay in step with
    /// SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) return slot.Fill(Override);
        if (index == 1) return slot.Fill(Update);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }
    [ExcludeFromCodeCoverage()]
    public static new Factory<TdOverrideUpdateGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TdOverrideUpdateGrant, Builder> {
        protected override TdOverrideUpdateGrant CreateErrorNode(ref LocationInfo location) { return new TdOverrideUpdateGrant(ref location); }
        protected override TdOverrideUpdateGrant CreateErrorNode(Sequence<PlainAtom> text) { return new TdOverrideUpdateGrant(text); }
        public override TdOverrideUpdateGrant.Builder CreateBuilder(TdOverrideUpdateGrant node) { return new Builder(node); }
    }
    
    /// <summary>
    /// Emits a new node from the current Override and Update, then lets TrackCopy link it to the
    /// optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public new TdOverrideUpdateGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        TdOverrideUpdateGrant copyNode = TdEmit.Instance.CreateOverrideUpdateGrant(Override, Update);
        TrackCopy(copyNode, trackerTokenSource);
        return copyNode;
    }
    /// <summary>
    /// Passes each child through the replacer in slot order and emits a fresh node, since the
    /// readonly fields cannot change.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateOverrideUpdateGrant(
            ctx.Apply(Override),
            ctx.Apply(Update));
    }
    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    static TdOverrideUpdateGrant() {
        InitToken = TdLanguageServices.InitToken;
    }
    /// <summary>
    /// Returned as Serializer.Key; each grant type in these files uses a different value.
    /// </summary>
    private const Int64 uniqueKey = 639276723623704265;
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<TdOverrideUpdateGrant> {
        public override Int64 Key { get { return TdOverrideUpdateGrant.uniqueKey; } }
        /// <summary>
        /// The write order, Override then Update, must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(TdOverrideUpdateGrant node, SerializerContext ctx) {
	        ctx.Write(node.Override);
	        ctx.Write(node.Update);
        }
        /// <summary>
        /// Uses the unvalidated constructor, so children read back equal to their default are
        /// stored without an exception.
        /// </summary>
        protected override TdOverrideUpdateGrant CreateObject(SerializerContext ctx) {
     	    return new TdOverrideUpdateGrant(
                (TdKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage()]
    public new class Builder : CompoundBuilder<TdOverrideUpdateGrant> {
        public Builder(TdOverrideUpdateGrant origin = null) : base(origin) { }
        public override int TypeId { get { return TdConstants.OverrideUpdateGrant; } }
        /// <summary>
        /// With an origin, the build is a tracked copy of it. Otherwise a node is emitted from the
        /// builder's comments, and an ArgumentNullException from that call is rethrown as the
        /// exception GetMissingMemberException returns.
        /// </summary>
        protected override TdOverrideUpdateGrant BuildImpl() {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try {
                return TdEmit.Instance.OverrideUpdateGrant(
                Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
  }
}
