/*
 * Static helpers that turn assessment model data into typed values: word counts with an optional
 * file-id filter, line-count rows from an embedded resource, and inventory entries mapped to
 * FileInventoryItem objects by attribute position.
 */
using System.Reflection;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

public static class InventoryProcessingUtils
{
    public static IEnumerable<WordCountsEntry> GetWordCount(ICodeModelReader reader, Func<string, bool>? filter = null)
    {
        var wordCounts = reader.ReadWordCounts();
        // With no filter every entry is returned; with one, only entries whose FileId passes it
        // are returned.
        return filter == null ? wordCounts : wordCounts.Where(x => filter(x.FileId));
    }

    public static List<string> GetLineCounts(Assembly assembly)
    {
        // Skip(1) drops the first line of the embedded resource, which is the header.
        return AssembliesHelper.ReadAllLines("Assets.Input.line_counts.pam", assembly).Skip(1).ToList();
    }

    public static IEnumerable<FileInventoryItem> ToFileInventoryItems(IEnumerable<InventoryEntry>? inventoryEntries)
    {
        // Null input gives an empty result instead of throwing.
        return inventoryEntries is null
            ? Array.Empty<FileInventoryItem>()
            : inventoryEntries.ToList()
                .ConvertAll(ToFileInventoryItem);
    }

    /// <summary>
    /// Reads attributes 0 to 6 by position; a missing one becomes null, and a failed TryParse
    /// leaves the enum at its default, so short or malformed entries still map.
    /// </summary>
    private static FileInventoryItem ToFileInventoryItem(InventoryEntry entry)
    {
        var inputPath = entry.Attributes.ElementAtOrDefault(0);
        var extension = entry.Attributes.ElementAtOrDefault(1);
        _ = Enum.TryParse(entry.Attributes.ElementAtOrDefault(2), out Technology technology);
        var bytes = entry.Attributes.ElementAtOrDefault(3);
        var characters = entry.Attributes.ElementAtOrDefault(4);
        var loc = entry.Attributes.ElementAtOrDefault(5);
        _ = Enum.TryParse(entry.Attributes.ElementAtOrDefault(6), out ParseResult parseResult);

        return new FileInventoryItem(entry.Element, entry.ProjectId, entry.FileId, inputPath)
        {
            Count = entry.Count,
            Extension = extension,
            Technology = technology,
            Bytes = bytes,
            CharacterLenght = characters,
            LinesOfCode = loc,
            ParseResult = parseResult
        };
    }
}
