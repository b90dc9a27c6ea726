/*
 * A TdStatisticsStat node carrying a single keyword, read through the Statistics property. Public
 * construction checks the keyword with MemberValidation before a protected constructor stores it,
 * while the error constructors store nothing. Copy and Replace create fresh nodes with
 * TdEmit.CreateStatisticsKeyword. The Builder either copies an origin node or asks TdEmit to build
 * one from comments. The Serializer writes and reads the one child, and Factory lazily provides
 * the NodeFactory for error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;


public class TdStatisticsKeyword : TdStatisticsStat {

    public const string NodeName = "StatisticsKeyword";

    private static TdStatisticsKeyword.NodeFactory factory;

    private const long uniqueKey = 639276723624293893L;

    /// <summary>
    /// The conditional only forces MemberValidation to run first. Because it throws on null and
    /// otherwise returns true, the keyword is always what gets forwarded, with 0 choosing the
    /// protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdStatisticsKeyword(TdKeyword keyword) : this((MemberValidation(keyword) ? keyword : default(TdKeyword)), 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(TdKeyword keyword) {
        // Becomes "Keyword" when the argument is null. That string is used as the exception's
        // parameter name, which the Builder relies on to report which member was missing.
        var __emptyString = (keyword == null ? "Keyword" : null);
        if ((__emptyString != null)) {
            throw new System.ArgumentNullException(__emptyString, "TdStatisticsKeyword must not contain null members.");
        }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsKeyword(TdKeyword keyword, int __filler) : base(keyword, 0) {
    }

    /// <summary>
    /// Same check as the unlocated constructor, then forwards to the located protected constructor,
    /// which passes isError false to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdStatisticsKeyword(TdKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(keyword) ? keyword : default(TdKeyword))) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsKeyword(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword) {
    }

    /// <summary>
    /// These constructors make error nodes for a failed parse. The keyword stays null on every one
    /// of them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdStatisticsKeyword(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdStatisticsKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdStatisticsKeyword(PlainAtom node) : base(node) {
    }

    /// <summary>
    /// A second name for the inherited Keyword field.
    /// </summary>
    public TdKeyword Statistics {
        get {
            return this.Keyword;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType {
        get {
            return (TdConstants.StatisticsKeyword);
        }
    }

    /// <summary>
    /// One child, at index 0. Every other index raises ArgumentException, consistent with SlotCount
    /// of 1.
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
    public static Factory<TdStatisticsKeyword, TdStatisticsKeyword.Builder> Factory {
        get {
            // Lazily creates the NodeFactory once and reuses it from the static field afterwards.
            return (TdStatisticsKeyword.factory ?? (TdStatisticsKeyword.factory = new NodeFactory()));
        }
    }

    /// <summary>
    /// Implements the base class's abstract copy hook by delegating to the typed Copy below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override TdStatisticsStat CopyStatisticsStat(ICopyTrackerTokenSource trackerTokenSource) {
        return Copy(trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public TdStatisticsKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // The copy is made from the existing Keyword through TdEmit. TrackCopy receives the copy
        // and the optional token source.
        var copy = TdEmit.Instance.CreateStatisticsKeyword(this.Keyword);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) {
        // Creates the replacement node from ctx.Apply(Keyword) rather than from Keyword itself.
        return TdEmit.Instance.CreateStatisticsKeyword(ctx.Apply(this.Keyword));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Factory<TdStatisticsKeyword, TdStatisticsKeyword.Builder> {

        protected override TdStatisticsKeyword CreateErrorNode(ref LocationInfo location) {
            return new TdStatisticsKeyword(ref location);
        }

        protected override TdStatisticsKeyword CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdStatisticsKeyword(text);
        }

        public override TdStatisticsKeyword.Builder CreateBuilder(TdStatisticsKeyword node) {
            return new TdStatisticsKeyword.Builder(node);
        }
    }

    /// <summary>
    /// Picked up through the ISerializerDelegate export. Key marks serialized data as belonging to
    /// this node type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdStatisticsKeyword> {

        public override long Key {
            get {
                return (TdStatisticsKeyword.uniqueKey);
            }
        }

        protected override void WriteChildren(TdStatisticsKeyword node, SerializerContext ctx) {
            ctx.Write(node.Keyword);
        }

        /// <summary>
        /// Reads back the one child that WriteChildren wrote. The protected constructor it uses
        /// bypasses MemberValidation.
        /// </summary>
        protected override TdStatisticsKeyword CreateObject(SerializerContext ctx) {
            return new TdStatisticsKeyword(((TdKeyword)(ctx.Read())), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : CompoundBuilder<TdStatisticsKeyword> {

        public Builder(TdStatisticsKeyword origin = default(TdStatisticsKeyword)) : 
                base(origin) {
        }

        public override int TypeId {
            get {
                return (TdConstants.StatisticsKeyword);
            }
        }

        /// <summary>
        /// An Origin is copied using the builder's CopyTrackerToken. Otherwise the node comes from
        /// TdEmit.StatisticsKeyword with the builder's Comments, and an ArgumentNullException from
        /// that call is turned into a missing-member exception.
        /// </summary>
        protected override TdStatisticsKeyword BuildImpl() {
            if ((this.Origin != null)) {
                return Origin.Copy(this.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.StatisticsKeyword(this.Comments);
            }
            catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
