/*
 * Result record for one counted file: its binary classification, technology name, content type,
 * line tallies and the keyword counts found. Every value is set once by the constructor and is
 * read-only from outside.
 */
namespace Snowflake.Assessment.GenericCounts;

public class CountResults
{
	public BinaryClassification BinaryClassification { get; private set; }
	public string Technology { get; private set; }
	public string ContentType { get; private set; }
	public LineCounts LineCounts { get; private set; }
	public IEnumerable<ElementCount> KeywordCounts { get; private set; }

	public CountResults(
	 BinaryClassification binaryClassification,
	 string technology,
	 string contentType,
	 LineCounts lineCounts,
	 IEnumerable<ElementCount> keywordCounts)
	{
		BinaryClassification = binaryClassification;
		Technology = technology;
		ContentType = contentType;
		LineCounts = lineCounts;
		KeywordCounts = keywordCounts;
	}
}
