/*
 * Turns references to SQL objects into artifact dependencies for one file at a time. The
 * constructor pairs every missing reference with false and every found reference with true,
 * normalizing file paths and stamping the configured SQL flavor as the dialect. Compute filters
 * these pairs by file, groups them by object name and emits one dependency per name with its
 * status, category and sorted locations. Because the pairs come from deferred iterators, the
 * source reference collections are enumerated again on every Compute call.
 */
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependency;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

public class SqlObjectDependencyCalculator
{
    private readonly IEnumerable<Tuple<SqlObjectArtifact, bool>> sqlObjArtifactCollection;
    private readonly ISmaLogger logger;

    public SqlObjectDependencyCalculator(
        IEnumerable<Reference> missingObjectReferences,
        IEnumerable<Reference> objectReferences,
        string sqlFlavor,
        ISmaLogger logger = null)
    {
        this.logger = logger;
        // Only builds a deferred query here; references are read when Compute enumerates it.
        sqlObjArtifactCollection = GetSqlObjectArtifact(missingObjectReferences, objectReferences, sqlFlavor);
    }

    public IEnumerable<ArtifactDependency> Compute(string file)
    {
        // The file comparison is exact string equality against the normalized path stored in each
        // artifact, so the caller's path must match that normalized form.
        return sqlObjArtifactCollection
                .Where(sqlObjArtifact => sqlObjArtifact.Item1.File == file)
                .GroupBy(sql => sql.Item1.Name)
                .Select(GenerateArtifactDependency)
                .Where(a => a != null);
    }

    /// <summary>
    /// Generate the artifact dependency with the information about used SQL objects
    /// </summary>
    private ArtifactDependency GenerateArtifactDependency(
        IGrouping<string, Tuple<SqlObjectArtifact, bool>> groupedElement)
    {
        // All items in a group already share the file and name, so this ordering effectively picks
        // the lowest category. OrderBy is stable, so among equal categories the missing
        // references, which come first from the union, win and decide the status.
        var firstItem = groupedElement
            .OrderBy(groupItem => groupItem.Item1.File)
            .ThenBy(groupItem => groupItem.Item1.Name)
            .ThenBy(groupItem => groupItem.Item1.Category)
            .First();

        try
        {
            var properties = new Dictionary<string, string>
            {
                { "category", firstItem.Item1.Category },
                { "dialect", firstItem.Item1.Dialect },
            };

            var isKnownObjectReference = firstItem.Item2;
            var status = isKnownObjectReference ? DependencyStatus.KnownSqlReference : DependencyStatus.UnknownSqlReference;

            // Cell ids are compared as strings, so cell "10" sorts before cell "2"; lines are then
            // ordered within each cell.
            var locations = groupedElement.Select(item => new Location()
            {
                CellId = item.Item1.Cell.ToString(),
                Line = item.Item1.Line
            }).OrderBy(a => a.CellId).ThenBy(a => a.Line);

            return new ArtifactDependency(
                firstItem.Item1.Name,
                DependencyType.SqlObjectReference,
                properties,
                status,
                locations,
                isKnownObjectReference
            );
        }
        catch (Exception ex)
        {
            // firstItem is computed before the try, so it is available here to name the failing
            // object and file.
            var message = $"Error processing the IO dependency '{firstItem.Item1.Name}' of the file '{firstItem.Item1.File}': {ex.Message}";
            logger?.LogErrorInLevel(LogLevel.FileErrorMessage, message);
            return null;
        }

    }

    /// <summary>
    /// Get the collection of sql object artifact from sql object references
    /// </summary>
    /// <param name="missingObjectReferences">Result missing object references</param>
    /// <param name="objectReferences">Result object references</param>
    /// <param name="sqlFlavor">Sql flavor configured by the user</param>
    private IEnumerable<Tuple<SqlObjectArtifact, bool>> GetSqlObjectArtifact(
                                            IEnumerable<Reference> missingObjectReferences,
                                            IEnumerable<Reference> objectReferences,
                                            string sqlFlavor)
    {
        var listMissingReferences = GetReferencesList(missingObjectReferences, sqlFlavor, true);
        var listReferences = GetReferencesList(objectReferences, sqlFlavor, false);

        // The key includes the known flag, so a reference present in both lists survives twice,
        // once as missing and once as known; only repeats within the same list are dropped.
        // Missing references come first in the result.
        return listMissingReferences.UnionBy(
            listReferences,
            t => (t.Item1.File, t.Item1.Cell, t.Item1.Line, t.Item1.Name, t.Item1.Category, t.Item1.Dialect, t.Item2));
    }

    /// <summary>
    /// Generate the sql object artifact from a collection of references
    /// </summary>
    /// <param name="references">Collection of references</param>
    /// <param name="sqlFlavor">Sql Flavor configured</param>
    /// <param name="isMissing">true if a not found reference</param>
    private IEnumerable<Tuple<SqlObjectArtifact, bool>> GetReferencesList(
                                                IEnumerable<Reference> references,
                                                string sqlFlavor,
                                                bool isMissing)
    {
        foreach (var item in references)
        {
            // A null reference still yields an artifact, with null name, file and line and an
            // empty cell.
            var name = item?.ReferencedElementFullName;
            var file = item?.FileName;
            var line = item?.Line;
            var cell = item?.CellId ?? string.Empty;
            var category = SqlObjectCategorizer.GetCategory(item?.CallerCodeUnit).ToString();
            // The flag is inverted so that true means the object was found.
            yield return new Tuple<SqlObjectArtifact, bool>(new SqlObjectArtifact(PathUtils.NormalizePath(file), cell, line, name, category, sqlFlavor), !isMissing);
        }
    }
}
