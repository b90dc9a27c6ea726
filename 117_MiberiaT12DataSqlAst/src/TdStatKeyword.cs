/*
 * A TdStatisticsStat node whose only child is one keyword, exposed as Stat. Validated construction
 * runs MemberValidation and then a protected constructor, while the location, text and PlainAtom
 * constructors leave the keyword unset for error nodes. Copy, Replace and the nested Builder
 * rebuild the node through TdEmit, and the Serializer rebuilds it through the protected
 * constructor. GetSlot and SlotCount expose the single child to generic traversal. Factory
 * supplies a cached NodeFactory that makes error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;


public class TdStatKeyword : TdStatisticsStat {

    public const string NodeName = "StatKeyword";

    private static TdStatKeyword.NodeFactory factory;

    private const long uniqueKey = 639276723624294803L;

    /// <summary>
    /// MemberValidation either returns true or throws, so the default(TdKeyword) branch of the
    /// conditional is never taken. The trailing 0 selects the protected overload rather than this
    /// one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdStatKeyword(TdKeyword keyword) : this((MemberValidation(keyword) ? keyword : default(TdKeyword)), 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(TdKeyword keyword) {
        // Holds the name of the null member, or null when there is none. That name becomes the
        // exception's parameter name, which Builder.BuildImpl turns into a missing-member error.
        var __emptyString = (keyword == null ? "Keyword" : null);
        if ((__emptyString != null)) {
            throw new System.ArgumentNullException(__emptyString, "TdStatKeyword must not contain null members.");
        }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatKeyword(TdKeyword keyword, int __filler) : base(keyword, 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdStatKeyword(TdKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(keyword) ? keyword : default(TdKeyword))) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatKeyword(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword) {
    }

    /// <summary>
    /// The constructors from here on build error nodes from a location, text or an atom, and leave
    /// Keyword null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdStatKeyword(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdStatKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatKeyword(PlainAtom node) : base(node) {
    }

    /// <summary>
    /// Returns the inherited Keyword field under this node's own name.
    /// </summary>
    public TdKeyword Stat {
        get {
            return this.Keyword;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType {
        get {
            return (TdConstants.StatKeyword);
        }
    }

    /// <summary>
    /// Slot 0 is the only child and any other index throws, which matches SlotCount returning 1. A
    /// new child would need both members changed together.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot) {
        if ((index == 0)) {
            return slot.Fill(this.Keyword);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount {
        get {
            return 1;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<TdStatKeyword, TdStatKeyword.Builder> Factory {
        get {
            // Created on first access and kept in the static field for later calls.
            return (TdStatKeyword.factory ?? (TdStatKeyword.factory = new NodeFactory()));
        }
    }

    /// <summary>
    /// Reached through TdStatisticsStat.Copy, so a caller holding the base type still receives a
    /// TdStatKeyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override TdStatisticsStat CopyStatisticsStat(ICopyTrackerTokenSource trackerTokenSource) {
        return Copy(trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public TdStatKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // Hands the current Keyword to TdEmit, then passes the new node and the token source to
        // TrackCopy. The token source defaults to null.
        var copy = TdEmit.Instance.CreateStatKeyword(this.Keyword);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) {
        // The keyword is run through ctx.Apply first, so the new node carries whatever the context
        // substitutes for it.
        return TdEmit.Instance.CreateStatKeyword(ctx.Apply(this.Keyword));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Factory<TdStatKeyword, TdStatKeyword.Builder> {

        protected override TdStatKeyword CreateErrorNode(ref LocationInfo location) {
            return new TdStatKeyword(ref location);
        }

        protected override TdStatKeyword CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdStatKeyword(text);
        }

        public override TdStatKeyword.Builder CreateBuilder(TdStatKeyword node) {
            return new TdStatKeyword.Builder(node);
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate. Key ties this node type to its serialized form.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdStatKeyword> {

        public override long Key {
            get {
                return (TdStatKeyword.uniqueKey);
            }
        }

        protected override void WriteChildren(TdStatKeyword node, SerializerContext ctx) {
            ctx.Write(node.Keyword);
        }

        protected override TdStatKeyword CreateObject(SerializerContext ctx) {
            // Reads the single child written by WriteChildren and calls the protected constructor
            // directly, without MemberValidation.
            return new TdStatKeyword(((TdKeyword)(ctx.Read())), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : CompoundBuilder<TdStatKeyword> {

        public Builder(TdStatKeyword origin = default(TdStatKeyword)) : 
                base(origin) {
        }

        public override int TypeId {
            get {
                return (TdConstants.StatKeyword);
            }
        }

        /// <summary>
        /// With an Origin, building means a tracked copy of that node. Without one,
        /// TdEmit.StatKeyword builds from the collected Comments, and an ArgumentNullException is
        /// rethrown as the exception from GetMissingMemberException.
        /// </summary>
        protected override TdStatKeyword BuildImpl() {
            if ((this.Origin != null)) {
                return Origin.Copy(this.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.StatKeyword(this.Comments);
            }
            catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
