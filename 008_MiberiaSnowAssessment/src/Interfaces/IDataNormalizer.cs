namespace Miberia.Snow.Assessment.Interfaces;

/// <summary>
/// Normalizes lines of code and effort values.
/// </summary>
public interface IDataNormalizer : IAssessmentComponent
{
    /// <summary>
    /// Converts a raw line count into a normalized double for effort formulas.
    /// </summary>
    double NormalizeLines(int linesOfCode);

    double NormalizeEffort(double effort);
}
