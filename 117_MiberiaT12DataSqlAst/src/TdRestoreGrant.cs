/*
 * Represents the RESTORE grant as a syntax node whose only child is the RESTORE keyword. It
 * follows the same pattern as the other grant nodes, with one slot instead of two. The validating
 * constructors throw when the keyword is missing. The filler and error constructors skip that
 * check. Copy and Replace emit new nodes through TdEmit, and the Serializer writes and reads the
 * single child.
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
  /// Represents the RESTORE access right on DataBase, as of yet not implemented in Artinsoft.Common DCL
  /// model, and hence required in T12 DCL.
  /// </summary>
  public class TdRestoreGrant: TdCompound, ISqlGrant {
    /// <summary>
    /// Gets the RESTORE keyword.
    /// </summary>
    public readonly TdKeyword Restore;
    /// <summary>
    /// The name of the syntax node.
    /// </summary>
    public const string NodeName = @"RestoreGrant";
    /// <summary>
    /// Filled by the static constructor, which copies TdLanguageServices.InitToken.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "generated code")]
    static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Validation runs in the argument list of the chained call, so a missing Restore throws
    /// ArgumentNullException naming Restore before the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdRestoreGrant(TdKeyword restore)
        : this(MemberValidation(restore) ? restore : default(TdKeyword), 0) { }
    /// <summary>
    /// With a single member the ternary has just two outcomes: throw for a default keyword,
    /// otherwise return true.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(TdKeyword restore) {
        var invalidMember = restore == default(TdKeyword) ? "Restore" : null;
        if (invalidMember != null) throw new ArgumentNullException(invalidMember, "TdRestoreGrant must not contain null members.");
	    return true;
    }
    /// <summary>
    /// Assigns Restore without checking it; the trailing int only picks this overload and is
    /// ignored.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdRestoreGrant(TdKeyword restore, int __filler) : base(0) {
	    Restore = restore;

    }

    /// <summary>
    /// Checks Restore, then builds a non-error node at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdRestoreGrant(TdKeyword restore, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(restore) ? restore : default(TdKeyword)) { }
    [ExcludeFromCodeCoverage()]
    protected TdRestoreGrant(ref LocationInfo locationInfo, TdKeyword restore)
      : base(ref locationInfo, false) {
	    Restore = restore;
    }
    /// <summary>
    /// Sets only location and error state, so Restore stays unset.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdRestoreGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Reached through NodeFactory.CreateErrorNode for raw text or a location; such nodes have no
    /// Restore child.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdRestoreGrant(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage()]
    protected internal TdRestoreGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected TdRestoreGrant(PlainAtom node) : base(node) { }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return TdConstants.RestoreGrant; } }
    /// <summary>
    /// Only index 0 exists, holding Restore; any other index throws, in line with SlotCount being
    /// 1.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) return slot.Fill(Restore);
        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 1; } }
    /// <summary>
    /// The NodeFactory instance is made on first access and kept in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static new Factory<TdRestoreGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TdRestoreGrant, Builder> {
        protected override TdRestoreGrant CreateErrorNode(ref LocationInfo location) { return new TdRestoreGrant(ref location); }
        protected override TdRestoreGrant CreateErrorNode(Sequence<PlainAtom> text) { return new TdRestoreGrant(text); }
        public override TdRestoreGrant.Builder CreateBuilder(TdRestoreGrant node) { return new Builder(node); }
    }
    
    /// <summary>
    /// Builds the copy through TdEmit from the current Restore, then records it with TrackCopy when
    /// a tracker source is given.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public new TdRestoreGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        TdRestoreGrant copyNode = TdEmit.Instance.CreateRestoreGrant(Restore);
        TrackCopy(copyNode, trackerTokenSource);
        return copyNode;
    }
    /// <summary>
    /// Lets the replacer map Restore and emits a new node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
        return TdEmit.Instance.CreateRestoreGrant(
            ctx.Apply(Restore));
    }
    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    static TdRestoreGrant() {
        InitToken = TdLanguageServices.InitToken;
    }
    /// <summary>
    /// Used as the Serializer key, distinct from the other grant keys here.
    /// </summary>
    private const Int64 uniqueKey = 639276723623705288;
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<TdRestoreGrant> {
        public override Int64 Key { get { return TdRestoreGrant.uniqueKey; } }
        /// <summary>
        /// Writes the one child; CreateObject reads exactly one value back.
        /// </summary>
        protected override void WriteChildren(TdRestoreGrant node, SerializerContext ctx) {
	        ctx.Write(node.Restore);
        }
        /// <summary>
        /// Skips MemberValidation by calling the filler constructor with 0.
        /// </summary>
        protected override TdRestoreGrant CreateObject(SerializerContext ctx) {
     	    return new TdRestoreGrant(
                (TdKeyword)ctx.Read(), 0);
        }
    }
    [ExcludeFromCodeCoverage()]
    public new class Builder : CompoundBuilder<TdRestoreGrant> {
        public Builder(TdRestoreGrant origin = null) : base(origin) { }
        public override int TypeId { get { return TdConstants.RestoreGrant; } }
        /// <summary>
        /// Copies Origin when it is set. Otherwise it emits a node from Comments and converts an
        /// ArgumentNullException into the missing-member exception.
        /// </summary>
        protected override TdRestoreGrant BuildImpl() {
            if (Origin != null) return Origin.Copy(CopyTrackerToken);
            try {
                return TdEmit.Instance.RestoreGrant(
                Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
  }
}
