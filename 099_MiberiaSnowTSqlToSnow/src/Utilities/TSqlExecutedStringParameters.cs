using Miberia.Snow.TSqlToSnow.Procedure;

namespace Miberia.Snow.TSqlToSnow.Utilities;

// Holds the parameters a dynamic string declares and what its batches record.
public sealed class TSqlExecutedStringParameters
{
    /// <summary>
    /// Names are built once here, so later changes to the declarations list are not reflected in
    /// it.
    /// </summary>
    public TSqlExecutedStringParameters(
        IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations)
    {
        Declarations = declarations;
        Names = declarations
            .Select(declaration => declaration.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    public IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> Declarations { get; }

    // The declared parameter names, compared without case.
    public IReadOnlySet<string> Names { get; }

    // True when any declared parameter is an OUTPUT parameter.
    public bool HasOutput => Declarations.Any(declaration => declaration.IsOutput);

    public bool IsEmittedAsBlock { get; set; }

    /// <summary>
    /// Counts only the batches that RecordBatch accepted as runnable blocks.
    /// </summary>
    public int RunnableBlockBatches { get; private set; }

    public bool HasUnrunnableBatch { get; private set; }

    // A batch counts as runnable when it is emitted as a block and does not
    // both return a result set and declare an OUTPUT parameter.
    public void RecordBatch(bool emittedAsBlock, bool returnsResultSet)
    {
        // A result-set batch still runs when no OUTPUT parameter is declared; only the pair of
        // both makes it unrunnable.
        if (emittedAsBlock && (!returnsResultSet || !HasOutput))
        {
            RunnableBlockBatches++;
            return;
        }

        // Once set it is never cleared, so one failing batch marks the whole string.
        HasUnrunnableBatch = true;
    }
}
