namespace Miberia.Snow.Common.AI;

/// <summary>
/// Builds context for AI transformations during assessment phase.
/// </summary>
public interface IAiContextBuilder
{
    /// <summary>
    /// Builds the base context string for AI transformations.
    /// </summary>
    /// <returns>The formatted context string.</returns>
    string Build();

    /// <summary>  
    /// Checks if the user provided the -ai flag to enable AI-powered transformations.  
    /// </summary>  
    /// <returns>true if AI flag is set; otherwise false.</returns>  
    bool ShouldExecuteAiTransformation();

    /// <summary>  
    /// Returns true if the user provided the -aiskills flag.  
    /// </summary>  
    bool ShouldOutputSkills();

    /// <summary>
    /// Checks if a catalog fix exists for the given EWI code.
    /// </summary>
    /// <param name="ewiCode">The EWI code to check (e.g., "SSC-EWI-TS0051").</param>
    /// <returns>True if a fix exists in the catalog.</returns>
    bool HasFix(string ewiCode);

    /// <summary>
    /// Adds an entry to the fix queue if a catalog fix exists for the EWI code.
    /// </summary>
    void AddToFixQueue(string inputFile, string outputFile, string ewiCode);
}
