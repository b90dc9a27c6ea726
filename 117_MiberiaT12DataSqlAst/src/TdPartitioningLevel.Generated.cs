/*
 * Abstract syntax-tree node base for a partitioning level that carries one optional AddConstant
 * child and leaves copying to subclasses. Two constructors set the child, with or without a source
 * location. The others pass an error flag, raw text or a single atom to TdCompound and leave
 * AddConstant at its default. Copy forwards its arguments to the abstract CopyPartitioningLevel.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast;
public abstract class TdPartitioningLevel : TdCompound
{
    public readonly Zenletia.Common.AST.Option<TdAddConstant> AddConstant;
    public const string NodeName = "PartitioningLevel";

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(Zenletia.Common.AST.Option<TdAddConstant> addConstant, int __filler) : base(0)
    {
        AddConstant = addConstant;
    }

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<TdAddConstant> addConstant) : base(ref locationInfo, false)
    {
        AddConstant = addConstant;
    }

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdPartitioningLevel(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected abstract TdPartitioningLevel CopyPartitioningLevel(System.Nullable<Zenletia.Common.AST.Option<TdAddConstant>> addConstant, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Leaving addConstant out passes a null Nullable rather than any Option value, so an override
    /// can tell "not given" apart from an explicit Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPartitioningLevel Copy(System.Nullable<Zenletia.Common.AST.Option<TdAddConstant>> addConstant = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) => CopyPartitioningLevel(addConstant, trackerTokenSource);
}
