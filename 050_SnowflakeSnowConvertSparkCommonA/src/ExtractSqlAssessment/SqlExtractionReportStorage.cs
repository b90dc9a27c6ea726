/*
 * Records extracted SQL statements as entries of one named inventory through a code model writer,
 * then reads them back through a code model reader as report items. AddInventory declares six
 * attribute columns, AddItem writes and counts one entry per item, and GetInventory disposes the
 * writer before reading and caches the converted list. GetScalaFilesWithEmbeddedSql uses that
 * cached list, so it reflects entries only after GetInventory has run.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;

public sealed class SqlExtractionReportStorage
{
    /// <summary>
    /// Declaration, each entry write and the read-back all use this name, so they address the same
    /// inventory.
    /// </summary>
    private const string SqlExtractionInventory = "SqlExtractionInventory";
    /// <summary>
    /// Count of entries written by AddItem; when it is zero, GetInventory skips both disposal and
    /// reading.
    /// </summary>
    private int inventoryCount;
    private IList<SqlExtractionReportItem> sqlExtractionList;

    /// <summary>
    /// SSR Model Writer
    /// </summary>
    public ICodeModelWriter CodeModelWriter { get; set; }

    /// <summary>
    /// SSR Model Reader
    /// </summary>
    public ICodeModelReader CodeModelReader { get; set; }


    /// <summary>
    /// Initializes a new instance of the <see cref="SqlExtractionReportStorage" /> class.
    /// </summary>
    /// <param name="codeModelWriter">The code model.</param>
    /// <param name="codeModelReader">The code model reader.</param>
    public SqlExtractionReportStorage(ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader)
    {
        this.CodeModelWriter = codeModelWriter;
        this.CodeModelReader = codeModelReader;
        this.sqlExtractionList = new List<SqlExtractionReportItem>();
        this.inventoryCount = 0;
    }

    /// <summary>
    ///     Adds the inventory.
    /// </summary>
    public void AddInventory()
    {
        // Order is positional: AddItem passes values in this order and ToSqlExtraction reads them
        // back by index 0 to 5.
        var attributes = new[]
        {
            "SqlStatement",
            "PackageName",
            "Alias",
            "Method",
            "Line",
            "SnippetName"
        };

        this.CodeModelWriter.AddInventory(SqlExtractionInventory, attributes);
    }

    /// <summary>
    ///     Adds the item.
    /// </summary>
    /// <param name="item">The item.</param>
    public void AddItem(SqlExtractionReportItem item)
    {
        this.CodeModelWriter.AddInventoryEntry(SqlExtractionInventory, item.Element!, item.ProjectId!, item.FileId!, 1, item.SqlStatement!, item.PackageName!, item.Alias!, item.Method!, item.Line!, item.SnippetName!);
        // The atomic increment keeps the count exact if AddItem runs concurrently.
        Interlocked.Increment(ref this.inventoryCount);
    }

    public int GetScalaFilesWithEmbeddedSql()
    {
        // For entries with file ids "a", "a" and "b" this returns 2. Before GetInventory fills the
        // list, it returns 0.
        var scalaFilesWithEmbeddedSql = sqlExtractionList.Select(item => item.PathFileName).Distinct().Count();
        return scalaFilesWithEmbeddedSql;
    }

    public IList<SqlExtractionReportItem> GetInventory()
    {
        if (this.inventoryCount > 0)
        {
            // Disposal comes before the read, so every AddItem call must come before GetInventory.
            this.CodeModelWriter.Dispose();
            var items = this.CodeModelReader.ReadInventory(SqlExtractionInventory);
            this.sqlExtractionList = this.ConvertSqlExtractionEntries(items);
        }
        return this.sqlExtractionList;
    }

    private IList<SqlExtractionReportItem> ConvertSqlExtractionEntries(IEnumerable<InventoryEntry> inventoryEntries)
    {
#pragma warning disable CS8629 // Nullable value type may be null.
        return inventoryEntries
            .ToList()
            .ConvertAll(entry => this.ToSqlExtraction(entry));
#pragma warning restore CS8629 // Nullable value type may be null.
    }

    private SqlExtractionReportItem ToSqlExtraction(InventoryEntry entry)
    {
        return new SqlExtractionReportItem
        {
            Element = entry.Element,
            SqlStatement =  entry.Attributes[0],
            PackageName = entry.Attributes[1],
            Alias = entry.Attributes[2],
            Method = entry.Attributes[3],
            Line = entry.Attributes[4],
            SnippetName = entry.Attributes[5],
            PathFileName = entry.FileId
        };
    }
}
