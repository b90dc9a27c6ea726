namespace Miberia.Snow.Assessment;

/// <summary>
/// Measures how top action items are distributed across the code unit hierarchy.
/// </summary>
public interface ITopActionItemsCalculator
{
    /// <summary>
    /// The goal of this code is to identify if all the issues in all the issues (EWIs, PRFs and FDMs) are planned to be fixed in the first tasks during the migration in big projects
    /// or if the issues are distributed in more or less all the planned tasks (the migration effort is distributed).
    ///  For this purpose the function GetTopIssuesDistributionPercentage uses a breadth-first search (BFS) algorithm to traverse the codeUnitChildren and calculate
    ///  the percentage of top issues distribution.
    ///  This function considers the hierarchical structure of the objects and their relationships to compute the percentage.
    ///  This percentage calculation is part of the Migration Analyzer.
    /// </summary>
    /// <param name="topNumber"> Returns the number of top issues for the max percentage that can be achieved </param>
    /// <param name="sortByInstances"> sortByInstances indicates wether the issues were sorted by count or instances (false by default)</param>
    int GetTopIssuesDistributionPercentage(int topNumber, bool sortByInstances = false);
}
