/*
 * Name and number pair reporting how often one keyword occurred in a file.
 */
namespace Snowflake.Assessment.GenericCounts;

public class ElementCount
{
	public string Name { get; private set; }
	public int Count { get; private set; }

	public ElementCount(string name, int count)
	{
		Name = name;
		Count = count;
	}
}
