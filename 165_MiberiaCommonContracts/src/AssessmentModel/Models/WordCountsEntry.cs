/*
 * Holds one keyword's count for one file, matching the arguments of AddWordCounts and the results
 * of ReadWordCounts.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models
{
    public class WordCountsEntry
    {
        public WordCountsEntry(string fileId, string keyword, int count)
        {
            FileId = fileId;
            Keyword = keyword;
            Count = count;
        }

        public string FileId { get; set; }

        public string Keyword { get; set; }

        public int Count { get; set; }
    }
}
