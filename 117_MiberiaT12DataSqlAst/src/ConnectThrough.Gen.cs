/*
 * Defines the TdConnectThrough node, which holds two keyword children from different keyword
 * types: Connect is a SqlKeyword and Through is a TdKeyword. They are exposed as slots 0 and 1.
 * The internal constructors reject null children before they chain to protected constructors that
 * only assign fields. The filler, text and error constructors skip that check. Copy and Replace
 * rebuild the node through TdEmit, with Replace first passing each child through the replacer
 * context.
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

public partial class TdConnectThrough : TdCompound, ISqlGrant
{
    public readonly SqlKeyword Connect;

    public readonly TdKeyword Through;

    public const string NodeName = "ConnectThrough";

    private static readonly Nil InitToken;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    private const long uniqueKey = 639276723623672570L;

    /// <summary>
    /// The check runs inside the chained argument because an initializer cannot contain statements.
    /// It throws or returns true, so connect is passed on unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdConnectThrough(SqlKeyword connect, TdKeyword through)
        : this(MemberValidation(connect, through) ? connect : null, through, 0)
    {
    }

    /// <summary>
    /// Checks that no member of this instance is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword connect, TdKeyword through)
    {
        // Uses plain ==, so any == operator defined on SqlKeyword takes part in this null test.
        if (connect == null) {
            // The exception names the member, Connect, rather than the parameter.
            throw new System.ArgumentNullException("Connect", "TdConnectThrough must not contain null members.");
        }
        if (through == null) {
            throw new System.ArgumentNullException("Through", "TdConnectThrough must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only makes this unchecked overload distinct; the serializer
    /// calls it with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConnectThrough(SqlKeyword connect, TdKeyword through, int __filler)
        : base(0)
    {
        this.Connect = connect;
        this.Through = through;
    }

    /// <summary>
    /// Runs the same null check, then calls the constructor that carries a location and passes
    /// isError: false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdConnectThrough(SqlKeyword connect, TdKeyword through, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(connect, through) ? connect : null, through)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConnectThrough(ref LocationInfo locationInfo, SqlKeyword connect, TdKeyword through)
        : base(ref locationInfo, isError: false)
    {
        this.Connect = connect;
        this.Through = through;
    }

    /// <summary>
    /// Lets the caller set the error flag; both children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConnectThrough(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdConnectThrough(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Builds an error node that carries only a location; Connect and Through stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdConnectThrough(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConnectThrough(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ConnectThrough;

    /// <summary>
    /// Slot 0 is Connect and slot 1 is Through, which matches SlotCount of 2. An index of 2, or a
    /// negative index, throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Connect), 
            1 => slot.Fill(Through), 
            _ => throw new System.ArgumentException("Index out of bounds"), 
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdConnectThrough, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdConnectThrough Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Hands the existing child references to TdEmit, then TrackCopy records the new node
        // against trackerTokenSource, which may be null.
        TdConnectThrough tdConnectThrough = TdEmit.Instance.CreateConnectThrough(Connect, Through);
        TrackCopy(tdConnectThrough, trackerTokenSource);
        return tdConnectThrough;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The arguments are evaluated left to right, so ctx.Apply runs on Connect before Through.
        // The result is a new node, and this node's readonly fields are left as they were.
        return TdEmit.Instance.CreateConnectThrough(ctx.Apply(Connect), ctx.Apply(Through));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    static TdConnectThrough()
    {
        // Reading a static field of TdLanguageServices makes its type initializer run before this
        // type is set up.
        InitToken = TdLanguageServices.InitToken;
    }
}
