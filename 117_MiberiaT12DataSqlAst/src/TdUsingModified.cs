/*
 * A node holding a SqlKeyword Using followed by a TdKeyword Modified, both required. The internal
 * constructors check both arguments with MemberValidation before assigning them, while the error
 * constructors leave both null. GetSlot, the Serializer and the argument order of every
 * constructor keep Using before Modified. Copy and Replace rebuild the node through
 * TdEmit.CreateUsingModified, and the Builder either copies an origin node or builds from
 * comments.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;


public class TdUsingModified : TdCompound {
    /// <summary>
    /// Slot 0, and the first child written and read by the Serializer.
    /// </summary>
    public readonly SqlKeyword
        Using;

    /// <summary>
    /// Slot 1, and the second child written and read by the Serializer.
    /// </summary>
    public readonly TdKeyword
        Modified;

    public const string NodeName = "UsingModified";

    private static TdUsingModified.NodeFactory factory;

    private const long uniqueKey = 639276723624292492L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdUsingModified(SqlKeyword @using, TdKeyword modified) : this((MemberValidation(@using, modified) ? @using : default(SqlKeyword)), modified, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(SqlKeyword @using, TdKeyword modified) {
        // Using is checked before Modified. With both null the exception names "Using", and with
        // only modified null it names "Modified".
        var __emptyString = (@using == null ? "Using" : (modified == null ? "Modified" : null));
        if ((__emptyString != null)) {
            throw new System.ArgumentNullException(__emptyString, "TdUsingModified must not contain null members.");
        }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdUsingModified(SqlKeyword @using, TdKeyword modified, int __filler) : base(0) {
        this.Using = @using;
        this.Modified = modified;
    }

    /// <summary>
    /// Same validation as above, then delegates to the located protected constructor, which marks
    /// the node as not an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal TdUsingModified(SqlKeyword @using, TdKeyword modified, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@using, modified) ? @using : default(SqlKeyword)), modified) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdUsingModified(ref LocationInfo locationInfo, SqlKeyword @using, TdKeyword modified) : base(ref locationInfo, false) {
        this.Using = @using;
        this.Modified = modified;
    }

    /// <summary>
    /// These constructors build error nodes. Using and Modified both stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdUsingModified(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdUsingModified(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal TdUsingModified(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected TdUsingModified(PlainAtom node) : base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType {
        get {
            return (TdConstants.UsingModified);
        }
    }

    /// <summary>
    /// Index 0 gives Using, 1 gives Modified, and any other index throws. SlotCount returns 2 to
    /// match.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot) {
        if ((index == 0)) {
            return slot.Fill(this.Using);
        }
        if ((index == 1)) {
            return slot.Fill(this.Modified);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount {
        get {
            return 2;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<TdUsingModified, TdUsingModified.Builder> Factory {
        get {
            // The NodeFactory is built on first access and reused from the static field.
            return (TdUsingModified.factory ?? (TdUsingModified.factory = new NodeFactory()));
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public TdUsingModified Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
        // Passes both current children to TdEmit, then gives TrackCopy the new node and the
        // optional token source.
        var copy = TdEmit.Instance.CreateUsingModified(this.Using, this.Modified);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) {
        // Each child goes through ctx.Apply separately, Using first because C# evaluates arguments
        // left to right.
        return TdEmit.Instance.CreateUsingModified(ctx.Apply(this.Using), ctx.Apply(this.Modified));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Factory<TdUsingModified, TdUsingModified.Builder> {

        protected override TdUsingModified CreateErrorNode(ref LocationInfo location) {
            return new TdUsingModified(ref location);
        }

        protected override TdUsingModified CreateErrorNode(Sequence<PlainAtom> text) {
            return new TdUsingModified(text);
        }

        public override TdUsingModified.Builder CreateBuilder(TdUsingModified node) {
            return new TdUsingModified.Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdUsingModified> {

        public override long Key {
            get {
                return (TdUsingModified.uniqueKey);
            }
        }

        /// <summary>
        /// This write order fixes the read order that CreateObject must follow.
        /// </summary>
        protected override void WriteChildren(TdUsingModified node, SerializerContext ctx) {
            ctx.Write(node.Using);
            ctx.Write(node.Modified);
        }

        protected override TdUsingModified CreateObject(SerializerContext ctx) {
            // Arguments are evaluated left to right, so the first Read yields Using and the second
            // Modified, mirroring WriteChildren. The protected constructor here skips
            // MemberValidation.
            return new TdUsingModified(((SqlKeyword)(ctx.Read())), ((TdKeyword)(ctx.Read())), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : CompoundBuilder<TdUsingModified> {

        public Builder(TdUsingModified origin = default(TdUsingModified)) : 
                base(origin) {
        }

        public override int TypeId {
            get {
                return (TdConstants.UsingModified);
            }
        }

        /// <summary>
        /// An Origin is copied with CopyTrackerToken. Otherwise TdEmit.UsingModified builds from
        /// Comments, and an ArgumentNullException naming "Using" or "Modified" is converted by
        /// GetMissingMemberException.
        /// </summary>
        protected override TdUsingModified BuildImpl() {
            if ((this.Origin != null)) {
                return Origin.Copy(this.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.UsingModified(this.Comments);
            }
            catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
