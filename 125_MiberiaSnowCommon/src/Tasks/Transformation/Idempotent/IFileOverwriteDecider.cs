namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Single decision seam: first matching rule wins, with a fail-loud backstop (CONVERT-1283). Consumed by the write guard and by the post-conversion aggregated-file builder.
/// </summary>
public interface IFileOverwriteDecider
{
    /// <summary>
    /// Evaluates whether the materialized output path may be written.
    /// </summary>
    /// <param name="absoluteConvertedPath">Absolute path of the converted output (Cargos.Converted_File).</param>
    /// <returns>The decision; DeleteBeforeConvert true only against a pre-run snapshot.</returns>
    SkipDecision Evaluate(string absoluteConvertedPath);
}
