/*
 * Defines the TdConstraintAssignment node, which holds a SqlKeyword child, Constraint, and a
 * TdKeyword child, Assignment, exposed as slots 0 and 1. The internal constructors reject null
 * children before they chain to protected constructors that only assign fields. The filler, text
 * and error constructors skip that check. Copy rebuilds the node through TdEmit with the same
 * children and records the copy. Replace first passes each child through the replacer context and
 * emits a new node.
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

public partial class TdConstraintAssignment : TdCompound, ISqlGrant
{
    public readonly SqlKeyword Constraint;

    public readonly TdKeyword Assignment;

    public const string NodeName = "ConstraintAssignment";

    private static readonly Nil InitToken;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    private const long uniqueKey = 639276723623674336L;

    /// <summary>
    /// Validation is folded into the chained argument because an initializer cannot contain
    /// statements. MemberValidation throws on a null child or returns true, so constraint is passed
    /// on unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdConstraintAssignment(SqlKeyword constraint, TdKeyword assignment)
        : this(MemberValidation(constraint, assignment) ? constraint : null, assignment, 0)
    {
    }

    /// <summary>
    /// Checks that no member of this instance is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword constraint, TdKeyword assignment)
    {
        // Uses plain ==, so any == operator that SqlKeyword defines is applied to this check.
        if (constraint == null) {
            // The exception names the member, Constraint, which is what a caller of the builder
            // sees in the converted exception.
            throw new System.ArgumentNullException("Constraint", "TdConstraintAssignment must not contain null members.");
        }
        if (assignment == null) {
            throw new System.ArgumentNullException("Assignment", "TdConstraintAssignment must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only separates this unchecked overload from the checked one;
    /// the serializer calls it with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConstraintAssignment(SqlKeyword constraint, TdKeyword assignment, int __filler)
        : base(0)
    {
        this.Constraint = constraint;
        this.Assignment = assignment;
    }

    /// <summary>
    /// Runs the same null check, then calls the constructor that carries a location and passes
    /// isError: false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdConstraintAssignment(SqlKeyword constraint, TdKeyword assignment, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(constraint, assignment) ? constraint : null, assignment)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConstraintAssignment(ref LocationInfo locationInfo, SqlKeyword constraint, TdKeyword assignment)
        : base(ref locationInfo, isError: false)
    {
        this.Constraint = constraint;
        this.Assignment = assignment;
    }

    /// <summary>
    /// Lets the caller choose the error flag; both children remain null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConstraintAssignment(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdConstraintAssignment(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Builds an error node that carries only a location; Constraint and Assignment remain null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdConstraintAssignment(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdConstraintAssignment(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ConstraintAssignment;

    /// <summary>
    /// Slot 0 is Constraint and slot 1 is Assignment, which matches SlotCount of 2. Index 2, or any
    /// negative index, throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Constraint), 
            1 => slot.Fill(Assignment), 
            _ => throw new System.ArgumentException("Index out of bounds"), 
        };
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdConstraintAssignment, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdConstraintAssignment Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Gives TdEmit the current child references. TrackCopy then links the new node to this one
        // through trackerTokenSource, which defaults to null.
        TdConstraintAssignment tdConstraintAssignment = TdEmit.Instance.CreateConstraintAssignment(Constraint, Assignment);
        TrackCopy(tdConstraintAssignment, trackerTokenSource);
        return tdConstraintAssignment;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // ctx.Apply runs on Constraint and then on Assignment, because arguments are evaluated
        // left to right. A new node is emitted, and this node's readonly fields stay untouched.
        return TdEmit.Instance.CreateConstraintAssignment(ctx.Apply(Constraint), ctx.Apply(Assignment));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    static TdConstraintAssignment()
    {
        // Accessing a static field of TdLanguageServices makes its type initializer run before
        // this type's static setup completes.
        InitToken = TdLanguageServices.InitToken;
    }
}
