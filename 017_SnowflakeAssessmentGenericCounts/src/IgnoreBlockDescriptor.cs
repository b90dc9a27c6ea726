/*
 * Describes a region from Start to End whose lines count as Kind, with Ignore texts escaped inside
 * it. ConsumeBlock uses token forms that are set after construction.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class IgnoreBlockDescriptor
{
	public string Start { get; }
	public string End { get; }
	public string[] Ignore { get; }
	public LineKind Kind { get; }
	public Token[][] IgnoreTokens { get; set; }
	public Token[] EndTokens { get; set; }

	public IgnoreBlockDescriptor(string start, string end, LineKind kind, params string[] ignore)
	{
		Start = start;
		End = end;
		Kind = kind;
		Ignore = ignore;
	}
}
