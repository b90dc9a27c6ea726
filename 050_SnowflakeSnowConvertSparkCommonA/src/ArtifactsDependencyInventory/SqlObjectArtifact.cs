/*
 * Read-only holder for where a SQL object appears (file, cell and line, all kept as strings) and
 * its name, category and dialect. All values are set once in the constructor.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;

internal class SqlObjectArtifact
{
    public SqlObjectArtifact(string file, string cell, string line, string name, string category, string dialect)
    {
        File = file;
        Cell = cell;
        Line = line;
        Name = name;
        Category = category;
        Dialect = dialect;
    }

    public string File { get; }
    public string Cell { get; }
    public string Line { get; }
    public string Name { get; }
    public string Category { get; }
    public string Dialect { get; }
}
