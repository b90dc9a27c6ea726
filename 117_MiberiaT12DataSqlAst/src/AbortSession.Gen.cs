/*
 * Defines the TdAbortSession node, which holds two keyword children, Abort and Session, and
 * exposes them as slots 0 and 1. The internal constructors check that both children are non-null
 * before they chain to protected constructors that only assign fields. The filler and error
 * constructors skip that check. Copy and Replace both rebuild the node through TdEmit: Copy reuses
 * the same children and records a tracked copy, and Replace first runs each child through the
 * replacer context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdAbortSession : TdCompound, ISqlGrant
{
    public readonly TdKeyword Abort;

    public readonly SqlKeyword Session;

    public const string NodeName = "AbortSession";

    private static readonly Nil InitToken;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    private const long uniqueKey = 639276723623670479L;

    /// <summary>
    /// The check sits inside the chained argument because a constructor initializer cannot contain
    /// statements. MemberValidation either throws or returns true, so abort is passed through
    /// unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdAbortSession(TdKeyword abort, SqlKeyword session)
        : this(MemberValidation(abort, session) ? abort : null, session, 0)
    {
    }

    /// <summary>
    /// Checks that no member of this instance is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword abort, SqlKeyword session)
    {
        // The cast to object forces a reference comparison, which skips any == operator that
        // TdKeyword may define.
        if ((object)abort == null) {
            // The exception names the member, Abort, rather than the constructor parameter.
            throw new System.ArgumentNullException("Abort", "TdAbortSession must not contain null members.");
        }
        if ((object)session == null) {
            throw new System.ArgumentNullException("Session", "TdAbortSession must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only gives this unchecked constructor a signature distinct
    /// from the checked one above; the serializer calls it with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAbortSession(TdKeyword abort, SqlKeyword session, int __filler)
        : base(0)
    {
        this.Abort = abort;
        this.Session = session;
    }

    /// <summary>
    /// Runs the same null check, then calls the constructor that carries a location and passes
    /// isError: false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdAbortSession(TdKeyword abort, SqlKeyword session, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(abort, session) ? abort : null, session)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAbortSession(ref LocationInfo locationInfo, TdKeyword abort, SqlKeyword session)
        : base(ref locationInfo, isError: false)
    {
        this.Abort = abort;
        this.Session = session;
    }

    /// <summary>
    /// Lets the caller set the error flag directly; both children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAbortSession(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdAbortSession(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Builds an error node that carries only a location; both children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdAbortSession(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAbortSession(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.AbortSession;

    /// <summary>
    /// Slot 0 is Abort and slot 1 is Session, which matches SlotCount of 2. Any other index,
    /// including a negative one, throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Abort), 
            1 => slot.Fill(Session), 
            _ => throw new System.ArgumentException("Index out of bounds"), 
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdAbortSession, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdAbortSession Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passes the existing child references to TdEmit and does not clone them here. TrackCopy
        // then records the new node against trackerTokenSource, which may be null.
        TdAbortSession tdAbortSession = TdEmit.Instance.CreateAbortSession(Abort, Session);
        TrackCopy(tdAbortSession, trackerTokenSource);
        return tdAbortSession;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply, with Abort applied before Session, and a new node is
        // emitted from the results. This node stays unchanged because its fields are readonly.
        return TdEmit.Instance.CreateAbortSession(ctx.Apply(Abort), ctx.Apply(Session));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    static TdAbortSession()
    {
        // Reading a static field of TdLanguageServices makes its type initializer run before this
        // type's own static setup completes.
        InitToken = TdLanguageServices.InitToken;
    }
}
