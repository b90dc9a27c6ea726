/*
 * Joins keyword counts with the replacement map and conversion status data to build API usage
 * inventory items. Combine walks the keyword list in order. When an entry's keyword has a map
 * entry, it looks up the conversion status by that map entry's full name. It then yields one item
 * with the keyword, file id and count, plus the status's supported, automated and mapping values.
 * Entries with no map match produce nothing, and repeated entries produce repeated items.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Rmap;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Assessment;

public static class KeyWordCombiner
{
    public delegate bool MapMatchingFunc(
        string currentElement,
        IDictionary<string, bool> typeMaps,
        IDictionary<string, bool> importMaps,
        IDictionary<string, bool> funcMaps);

    public static IList<ApiUsagesInventoryItem> Combine(
        IList<WordCountsEntry> keywordEntryList,
        IDictionary<string, RMapEntry> rmapEntries,
        ConversionStatusData conversionStatusData)
    {
        List<ApiUsagesInventoryItem> apiUsageInventoryItemList = new List<ApiUsagesInventoryItem>();
        foreach (WordCountsEntry wordCountsEntry in keywordEntryList)
        {
            if (rmapEntries.ContainsKey(wordCountsEntry.Keyword))
            {
                rmapEntries.TryGetValue(wordCountsEntry.Keyword, out RMapEntry value);
                // Status is keyed by the map's full name, not by the keyword, so keywords that map
                // to the same full name get the same status.
                var conversionStatus = conversionStatusData.GetConversionStatusItem(value.Fullname);
                var itemApiUsageInventory = new ApiUsagesInventoryItem(wordCountsEntry.Keyword, "", wordCountsEntry.FileId, wordCountsEntry.Count, "", "", "")
                {
                    Supported = conversionStatus.Supported.ToString(),
                    Automated = conversionStatus.Automated.ToString(),
                    MappingStatus = conversionStatus.Status,
                };
                apiUsageInventoryItemList.Add(itemApiUsageInventory);
            }
        }

        return apiUsageInventoryItemList;
    }
}
