namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// The sole authority for whether a converted output write happens; the writer consults it and obeys blindly, never re-implementing skip logic.
/// </summary>
public interface IConvertedFileWriteGuard
{
    /// <summary>
    /// Decides whether the writer may materialize the converted output at the given path.
    /// </summary>
    /// <param name="absoluteConvertedPath">Absolute path of the materialized output (Cargos.Converted_File).</param>
    /// <returns>True when the writer should overwrite; false when the per-run outcome directive applies to an existing file.</returns>
    bool ShouldOverwrite(string absoluteConvertedPath);
}
