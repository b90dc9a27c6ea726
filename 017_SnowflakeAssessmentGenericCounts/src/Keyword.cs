/*
 * Keyword defined as a token sequence, with a running Count that is reset for each file. ToString
 * joins the tokens and renders any separator as one space.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class Keyword : IComparable<Keyword>
{
	public Token[] Tokens { get; }
	public int Count { get; set; }
	public bool Ignore { get; }

	public Keyword(Token[] tokens, bool ignore = false)
	{
		Tokens = tokens;
		Ignore = ignore;
	}

	public string ToStringWithCounts()
	{
		return $"\"{ToString()}\",{Count}";
	}

	public override string ToString()
	{
		return string.Concat(Tokens.Select(k => k.ToString()));
	}

	/// <summary>
	/// Orders longer keywords first, then by descending text; for example "end if" (three tokens)
	/// sorts before "end".
	/// </summary>
	public int CompareTo(Keyword other)
	{
		if (Tokens.Length > other.Tokens.Length)
		{
			return -1;
		}
		else if (Tokens.Length < other.Tokens.Length)
		{
			return 1;
		}
		else
		{
			return -ToString().CompareTo(other.ToString());
		}
	}
}
