/*
 * An abstract-syntax-tree node whose one child is a comma-separated sequence of list subpartition
 * descriptions, typed as a kind of subparts sequence. The internal constructors check that child
 * for null and then chain to protected ones that store it; the other protected constructors build
 * error nodes from a location or raw text and leave the child unset. GetSlot and SlotCount expose
 * the child to generic tree code, while Copy and Replace rebuild the node through
 * OraEmit.Instance. A lazily created NodeFactory supplies error nodes and Builders, and the nested
 * Serializer writes and reads the child under a fixed key.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;
public class OraListSubpartitionDescSequence : OraSubpartsSequence
{
    /// <summary>
    /// The node's only child; error-node constructors never assign it, so it stays null on those
    /// instances.
    /// </summary>
    public readonly Sequence<OraListSubpartitionDesc, SqlComma> ListSubpartitionDescSequence;

    public const string NodeName = "ListSubpartitionDescSequence";

    /// <summary>
    /// Returned by Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723778891727L;

    [ExcludeFromCodeCoverage]
    internal OraListSubpartitionDescSequence(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence)
        : this(MemberValidation(listSubpartitionDescSequence) ? listSubpartitionDescSequence : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence)
    {
        // The exception's parameter name is NodeName, not the constructor argument's name.
        if (listSubpartitionDescSequence == null)
            throw new System.ArgumentNullException(NodeName, "OraListSubpartitionDescSequence must not contain null members.");

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OraListSubpartitionDescSequence(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence, int __filler) : base(0)
    {
        this.ListSubpartitionDescSequence = listSubpartitionDescSequence;
    }

    [ExcludeFromCodeCoverage]
    internal OraListSubpartitionDescSequence(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(listSubpartitionDescSequence)
          ? listSubpartitionDescSequence : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraListSubpartitionDescSequence(ref LocationInfo locationInfo, Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence) : base(ref locationInfo, false)
    {
        this.ListSubpartitionDescSequence = listSubpartitionDescSequence;
    }

    [ExcludeFromCodeCoverage]
    protected OraListSubpartitionDescSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraListSubpartitionDescSequence(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraListSubpartitionDescSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraListSubpartitionDescSequence(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ListSubpartitionDescSequence; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only index 0 is valid, matching SlotCount of 1; any other index throws
        // ArgumentException.
        switch (index)
        {
            case 0: return this.ListSubpartitionDescSequence.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static OraListSubpartitionDescSequence.NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<OraListSubpartitionDescSequence, Builder> Factory
    {
        get
        {
            return factory == null ?
                factory = new OraListSubpartitionDescSequence.NodeFactory() : factory;
        }
    }

    [ExcludeFromCodeCoverage]
    public OraListSubpartitionDescSequence Copy(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy() with no arguments yields a new node
        // with the same sequence; TrackCopy then links the copy to this node.
        var replacement = OraEmit.Instance.
            CreateListSubpartitionDescSequence(listSubpartitionDescSequence ?? this.ListSubpartitionDescSequence);

        this.TrackCopy(replacement, trackerTokenSource);
        return replacement;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // The context's Apply runs over the child sequence, and the result is wrapped in a freshly
        // emitted node.
        return OraEmit.Instance.CreateListSubpartitionDescSequence(
            ctx.Apply<OraListSubpartitionDesc, SqlComma>(this.ListSubpartitionDescSequence));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraListSubpartitionDescSequence, Builder>
    {
        protected override OraListSubpartitionDescSequence CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new OraListSubpartitionDescSequence(ref location); }

        protected override OraListSubpartitionDescSequence CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new OraListSubpartitionDescSequence(text); }

        public override OraListSubpartitionDescSequence.Builder CreateBuilder(OraListSubpartitionDescSequence node) { return new Builder(node); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraListSubpartitionDescSequence>
    {
        public override long Key { get { return OraListSubpartitionDescSequence.uniqueKey; } }
        /// <summary>
        /// Writes only the child sequence; CreateObject reads it back with the matching Read call.
        /// </summary>
        protected override void WriteChildren(OraListSubpartitionDescSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            Zenletia.Common.AST.SequenceExt.Serialize<OraListSubpartitionDesc, SqlComma>(node.ListSubpartitionDescSequence, ctx);
        }

        protected override OraListSubpartitionDescSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the filler constructor, so a deserialized null child is not rejected
            // here.
            return new OraListSubpartitionDescSequence(Zenletia.Common.AST.Sequence<OraListSubpartitionDesc, SqlComma>.Read(ctx), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraListSubpartitionDescSequence>
    {
        /// <summary>
        /// Holds the child when it is set directly or taken from the origin node.
        /// </summary>
        private Zenletia.Common.AST.Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence;
        /// <summary>
        /// When this builder exists, BuildImpl prefers its result over the plain field.
        /// </summary>
        private Zenletia.Common.AST.SequenceBuilder<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequenceBuilder;

        public Builder(OraListSubpartitionDescSequence origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.listSubpartitionDescSequence = origin.ListSubpartitionDescSequence;
            }
        }

        public override int TypeId { get { return OraConstants.ListSubpartitionDescSequence; } }

        public Zenletia.Common.AST.SequenceBuilder<OraListSubpartitionDesc, SqlComma> ListSubpartitionDescSequenceBuilder
        {
            get
            {
                // Created on first access, seeded from whatever sequence is held at that moment.
                return listSubpartitionDescSequenceBuilder ?? (listSubpartitionDescSequenceBuilder =
                    base.CreateSequenceBuilder<OraListSubpartitionDesc, SqlComma>(this.listSubpartitionDescSequence));
            }
        }

        public Zenletia.Common.AST.Sequence<OraListSubpartitionDesc, SqlComma> ListSubpartitionDescSequence
        {
            get { return listSubpartitionDescSequence; }
            set
            {
                this.listSubpartitionDescSequence = value;
                base.SetModified();
                // Dropping the sequence builder stops a stale builder from overriding the value
                // just set when BuildImpl runs.
                this.listSubpartitionDescSequenceBuilder = null;
            }
        }

        protected override OraListSubpartitionDescSequence BuildImpl()
        {
            // With an origin, building goes through Copy so the copy is tracked; if neither the
            // builder nor the field holds a sequence, Copy falls back to the origin's own child.
            if (base.Origin != null)
            {
                return base.Origin.Copy(listSubpartitionDescSequenceBuilder?.Build() ?? listSubpartitionDescSequence,
                                        base.CopyTrackerToken);
            }
            try
            {
                return OraEmit.Instance.
                    ListSubpartitionDescSequence(listSubpartitionDescSequenceBuilder?.Build() ?? listSubpartitionDescSequence);
            }
            catch (ArgumentNullException ane) { throw base.GetMissingMemberException(ane); }
        }
    }
}
