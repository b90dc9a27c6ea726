/*
 * Defines the TdCheckpointGrant node, which holds a single keyword child, Checkpoint, exposed as
 * slot 0. The internal constructors reject a null child before they chain to protected
 * constructors that only assign the field. The filler, text and error constructors skip that
 * check. Copy and Replace both rebuild the node through TdEmit: Copy reuses the child and records
 * a tracked copy, and Replace first passes the child through the replacer context.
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

public partial class TdCheckpointGrant : TdCompound, ISqlGrant
{
    public readonly TdKeyword Checkpoint;

    public const string NodeName = "CheckpointGrant";

    private static readonly Nil InitToken;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    private const long uniqueKey = 639276723623671428L;

    /// <summary>
    /// A constructor initializer allows no statements, so the check runs inside the argument. It
    /// either throws or returns true, which leaves checkpoint unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCheckpointGrant(TdKeyword checkpoint)
        : this(MemberValidation(checkpoint) ? checkpoint : null, 0)
    {
    }

    /// <summary>
    /// Checks that no member of this instance is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword checkpoint)
    {
        // The cast to object gives a reference comparison, which bypasses any == overload on
        // TdKeyword.
        if ((object)checkpoint == null) {
            throw new System.ArgumentNullException("Checkpoint", "TdCheckpointGrant must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only separates this unchecked overload from the checked one;
    /// the serializer calls it with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCheckpointGrant(TdKeyword checkpoint, int __filler)
        : base(0)
    {
        this.Checkpoint = checkpoint;
    }

    /// <summary>
    /// Runs the same null check, then calls the constructor that carries a location and passes
    /// isError: false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCheckpointGrant(TdKeyword checkpoint, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(checkpoint) ? checkpoint : null)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCheckpointGrant(ref LocationInfo locationInfo, TdKeyword checkpoint)
        : base(ref locationInfo, isError: false)
    {
        this.Checkpoint = checkpoint;
    }

    /// <summary>
    /// Lets the caller choose the error flag; Checkpoint stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCheckpointGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCheckpointGrant(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Builds an error node that carries only a location; Checkpoint stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCheckpointGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCheckpointGrant(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.CheckpointGrant;

    /// <summary>
    /// Only index 0 is valid, which matches SlotCount of 1; index 1 or a negative index throws
    /// ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Checkpoint), 
            _ => throw new System.ArgumentException("Index out of bounds"), 
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdCheckpointGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdCheckpointGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The same Checkpoint reference goes to TdEmit. TrackCopy then links the new node to this
        // one through trackerTokenSource, which may be null.
        TdCheckpointGrant tdCheckpointGrant = TdEmit.Instance.CreateCheckpointGrant(Checkpoint);
        TrackCopy(tdCheckpointGrant, trackerTokenSource);
        return tdCheckpointGrant;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The child is transformed by ctx.Apply and a new node is emitted; this node's readonly
        // field stays as it was.
        return TdEmit.Instance.CreateCheckpointGrant(ctx.Apply(Checkpoint));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    static TdCheckpointGrant()
    {
        // Touching a static field of TdLanguageServices makes its type initializer run first.
        InitToken = TdLanguageServices.InitToken;
    }
}
