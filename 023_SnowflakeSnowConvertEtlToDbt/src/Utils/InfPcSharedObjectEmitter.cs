using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Tools.PrettyPrinter;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Emits a reusable shared reference object once per migration for Informatica references that
/// cannot be inlined as dbt <c>ref()</c> expressions.
/// </summary>
/// <remarks>
/// Atomically claims a deterministic name via the shared reusable-transformation tracker and
/// returns a <see cref="SharedObjectSnowflakeUnit"/> only on the first successful emission, so
/// later references reuse the object.
/// </remarks>
public static class InfPcSharedObjectEmitter
{
    /// <summary>
    /// Atomically claims the shared object name and builds its unit when this is the first emission.
    /// </summary>
    public static SharedObjectSnowflakeUnit TryClaimAndBuild(
        IInfPcReusableTransformationTracker tracker,
        string sharedObjectName,
        string sourceFileName,
        Func<ISqlStatement> buildDefinition)
    {
        // The claim happens before the definition is built, so a second caller with the same name
        // gets null even while the first is still building; a null result therefore means "already
        // claimed or nothing to emit", not failure.
        if (!tracker.TryClaimMacroGeneration(sharedObjectName))
        {
            return null;
        }

        // If the builder returns null after the claim succeeded, the name stays claimed and no
        // unit is ever emitted for it.
        var statement = buildDefinition();
        return statement is null
            ? null
            : new SharedObjectSnowflakeUnit(sharedObjectName, sourceFileName ?? string.Empty, Print(statement));
    }

    /// <summary>
    /// Renders a statement to SQL using the shared SQL printer.
    /// </summary>
    internal static string Print(ISqlStatement statement)
    {
        using var builder = new StringWriter();
        // Throws InvalidCastException when the statement does not also implement ICompound.
        var node = (ICompound)statement;
        SfPrettyPrinter.Instance.Print(node, builder, PrettyPrinterOptions.Spaced(2, 2));
        builder.Flush();
        return builder.ToString();
    }
}
