/*
 * Checks that writing a Parquet file over a larger one from an earlier run replaces it completely.
 * The path first gets 1000 rows and then 1 row, and its bytes must equal those of a fresh path
 * written once with the same single row, so no leftover tail of the longer file can remain.
 */
using Parquet.Schema;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;

namespace SnowflakeStandIn.Tests;

/// <summary>The Parquet data files that a data migration writes before it uploads them to the stage.</summary>
public sealed class ParquetFileSystemServiceTests
{
    [Fact]
    public async Task Writing_over_a_larger_file_of_an_earlier_run_leaves_only_the_new_file()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var schema = new ParquetSchema(new DataField<int>("ID"), new DataField<string>("NAME"));
            List<Dictionary<string, object?>> Rows(int count) =>
                Enumerable.Range(1, count).Select(i => new Dictionary<string, object?> { ["ID"] = i, ["NAME"] = $"name {i}" }).ToList();
            var service = new ParquetFileSystemService();
            var rerun = Path.Combine(folder, "rerun.parquet");
            var fresh = Path.Combine(folder, "fresh.parquet");

            // The 1000-row write makes the existing file much longer than the one-row rewrite that
            // follows. The finally block deletes the folder even when the assertion fails.
            await service.WriteParquetFile(rerun, schema, Rows(1000));
            await service.WriteParquetFile(rerun, schema, Rows(1));
            await service.WriteParquetFile(fresh, schema, Rows(1));

            Assert.Equal(File.ReadAllBytes(fresh), File.ReadAllBytes(rerun));
        }
        finally
        {
            Directory.Delete(folder, recursive: true);
        }
    }
}
