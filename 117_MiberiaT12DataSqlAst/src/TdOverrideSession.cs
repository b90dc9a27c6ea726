/*
 * Defines the syntax tree node for an OVERRIDE SESSION clause, which holds a dialect keyword
 * followed by a generic SQL keyword. The public construction paths reject null keywords, and the
 * serializer and the error constructors bypass that check. Slots, serialization, copy and replace
 * all treat Override as child 0 and Session as child 1. The builder exposes no members, so it
 * either copies an origin or asks the emitter for a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdOverrideSession : TdCompound
{
    public readonly TdKeyword Override;
    public readonly SqlKeyword Session;

    public const string NodeName = "OverrideSession";
    static NodeFactory factory;
    const long uniqueKey = 639276723623744591L;

    [ExcludeFromCodeCoverage()]
    internal TdOverrideSession(TdKeyword @override, SqlKeyword session) : this(MemberValidation(@override, session) ? @override : null, session, default)
    {
    }

    /// <summary>
    /// Checks Override before Session, so when both are null the exception names only "Override".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdKeyword @override, SqlKeyword session)
    {
        var anyIsNull = @override == null ? "Override" : session == null ? "Session" : null;
        if (anyIsNull != null) { throw new ArgumentNullException(anyIsNull, "TdOverrideSession must not contain null members."); }
        return true;
    }

    /// <summary>
    /// The int filler only selects this overload, which assigns the keywords without validation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdOverrideSession(TdKeyword @override, SqlKeyword session, int __filler) : base(default(int))
    {
        this.Override = @override;
        this.Session = session;
    }

    [ExcludeFromCodeCoverage()]
    internal TdOverrideSession(TdKeyword @override, SqlKeyword session, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@override, session) ? @override : null, session)
    {
    }

    /// <summary>
    /// Marks the node as non-error through the base flag of false.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdOverrideSession(ref LocationInfo locationInfo, TdKeyword @override, SqlKeyword session) : base(ref locationInfo, false)
    {
        this.Override = @override;
        this.Session = session;
    }

    [ExcludeFromCodeCoverage()]
    protected TdOverrideSession(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }

    [ExcludeFromCodeCoverage()]
    protected internal TdOverrideSession(Sequence<PlainAtom> text) : base(text)
    {

    }

    /// <summary>
    /// Creates an error node whose keywords stay null.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal TdOverrideSession(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {

    }


    [ExcludeFromCodeCoverage()]
    protected TdOverrideSession(PlainAtom node) : base(node)
    {

    }

    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return TdConstants.OverrideSession; } }

    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is Override and 1 is Session; other indices throw, matching SlotCount of 2.
        switch (index)
        {
            case 0: return slot.Fill(this.Override);
            case 1: return slot.Fill(this.Session);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage()]
    new public static Factory<TdOverrideSession, Builder> Factory
    {
        // Created on first access and cached in the static field after that.
        get { return factory ?? (factory = new NodeFactory()); }
    }
    [ExcludeFromCodeCoverage()]
    public TdOverrideSession Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdEmit.Instance.CreateOverrideSession(this.Override, this.Session);
        base.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to each keyword and rebuilds the node through the emitter.
        return TdEmit.Instance.CreateOverrideSession(ctx.Apply(this.Override), ctx.Apply(this.Session));
    }

    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdOverrideSession, Builder>
    {
        protected override TdOverrideSession CreateErrorNode(ref LocationInfo location)
        {
            return new TdOverrideSession(ref location);
        }

        protected override TdOverrideSession CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdOverrideSession(text);
        }

        public override Builder CreateBuilder(TdOverrideSession node)
        {
            return new Builder(node);
        }


    }

    [ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : TdOverrideSession.CompoundSerializer<TdOverrideSession>
    {
        public override long Key { get { return TdOverrideSession.uniqueKey; } }

        /// <summary>
        /// Writes Override then Session; CreateObject must read them back in that order.
        /// </summary>
        protected override void WriteChildren(TdOverrideSession node, SerializerContext ctx)
        {
            ctx.Write(node.Override);
            ctx.Write(node.Session);
        }

        protected override TdOverrideSession CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first Read is cast to TdKeyword; the
            // filler overload skips validation.
            return new TdOverrideSession((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
        }
    }

    /// <summary>
    /// Holds no child members, so a build without an origin depends entirely on the emitter and the
    /// collected comments.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    new public class Builder : CompoundBuilder<TdOverrideSession>
    {
        public Builder(TdOverrideSession origin = null) : base(origin)
        {

        }

        public override int TypeId { get { return TdConstants.OverrideSession; } }

        protected override TdOverrideSession BuildImpl()
        {
            // With an origin, the build returns a tracked copy and takes no other input.
            if (this.Origin != null)
            {
                return this.Origin.Copy(this.CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.OverrideSession(Comments);
            }
            catch (ArgumentNullException e)
            {
                // Maps a null-argument failure from the emitter to the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
