namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// One parsed <c>EXEC</c> statement: the fully-qualified <see cref="CallTarget"/>, its named
/// <see cref="Args"/> in call order, its <see cref="Shape"/> and its <see cref="Kind"/>. Dialect-neutral
/// parsed shape; each target dialect that supports EXEC renders it through that dialect's
/// <c>IExecStatementDialect</c>, resolved per package by
/// <see cref="IExecStatementDialectResolver"/> on the generation request's
/// <see cref="Snowflake.SnowConvert.Databases.Abstractions.SourceDialect"/>.
/// </summary>
/// <remarks>
/// <para>
/// <b>Named args only.</b> A SQL Server <c>EXEC proc @p1 = v1, @p2 = 'v2'</c> binds every
/// argument <em>by parameter name</em>, in any order.
/// </para>
/// <para>
/// <b>Values are kept as raw text</b>; the dialect turns this model into emitted text.
/// </para>
/// </remarks>
public sealed record ExecStatement(string CallTarget, IReadOnlyList<ExecArg> Args, ExecCallShape Shape = ExecCallShape.Procedure)
{
    /// <summary>
    /// How this statement's arguments were chosen — the category of the first arg that is not
    /// <see cref="ExecCaseCategory.Typical"/>, else <see cref="ExecCaseCategory.Typical"/>.
    /// </summary>
    public ExecCaseCategory CaseCategory =>
        Args.FirstOrDefault(arg => arg.CaseCategory != ExecCaseCategory.Typical)?.CaseCategory
        ?? ExecCaseCategory.Typical;

    /// <summary>
    /// True when this statement is one of the <see cref="ExecCallKind.Pairwise"/> combinatorial set.
    /// </summary>
    public bool IsPairwise => Kind == ExecCallKind.Pairwise;

    /// <summary>How this statement was produced.</summary>
    public ExecCallKind Kind { get; init; }
}
