namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Produces a length-preserving copy of a SQL script in which the contents of string literals,
/// line comments and block comments are blanked. Consumers that rewrite SQL by index — such as
/// <see cref="Sources.EtlJsonSource"/>'s positional source-order slicing — can lex the masked copy
/// to recover the true token kinds while indexing back into the original text, because masking the
/// value-bearing regions in place keeps every character at its original offset.
/// </summary>
public static class SqlTextMasking
{
	private const char Filler = ' ';

	/// <summary>
	/// Returns a copy of the SQL in which the contents of <c>'...'</c> string literals,
	/// <c>--</c> line comments and <c>/* */</c> block comments are replaced with filler bytes
	/// (spaces), preserving the total length and the offset of every character.
	/// </summary>
	public static string MaskLiteralsAndComments(string sql)
	{
		if (string.IsNullOrEmpty(sql))
		{
			return string.Empty;
		}

		var m = sql.ToCharArray();
		var i = 0;
		while (i < sql.Length)
		{
			if (sql[i] == '\'')
			{
				i = MaskStringLiteral(sql, m, i);
			}
			else if (IsTwoCharToken(sql, i, '-', '-'))
			{
				i = MaskLineComment(sql, m, i);
			}
			else if (IsTwoCharToken(sql, i, '/', '*'))
			{
				i = MaskBlockComment(sql, m, i);
			}
			else
			{
				i++;
			}
		}
		return new string(m);
	}

	private static bool IsTwoCharToken(string sql, int index, char first, char second)
		=> sql[index] == first && index + 1 < sql.Length && sql[index + 1] == second;

	private static int MaskStringLiteral(string sql, char[] masked, int start)
	{
		// Quotes themselves are blanked too: the Ansi lexer emits empty '' literals as an extra
		// WhiteSpace token, which would corrupt the token count of a consumer lexing the masked copy.
		Blank(masked, start);
		var i = start + 1;
		while (i < sql.Length)
		{
			if (sql[i] == '\'')
			{
				Blank(masked, i);
				if (i + 1 < sql.Length && sql[i + 1] == '\'')
				{
					Blank(masked, i + 1);
					i += 2; // doubled quote escape
				}
				else
				{
					return i + 1;
				}
			}
			else
			{
				Blank(masked, i);
				i++;
			}
		}
		return i;
	}

	private static int MaskLineComment(string sql, char[] masked, int start)
	{
		var i = start;
		while (i < sql.Length && sql[i] != '\n' && sql[i] != '\r')
		{
			Blank(masked, i);
			i++;
		}
		return i;
	}

	private static int MaskBlockComment(string sql, char[] masked, int start)
	{
		Blank(masked, start);
		Blank(masked, start + 1);
		var i = start + 2;
		while (i < sql.Length)
		{
			if (IsTwoCharToken(sql, i, '*', '/'))
			{
				Blank(masked, i);
				Blank(masked, i + 1);
				return i + 2;
			}
			Blank(masked, i);
			i++;
		}
		return i;
	}

	private static void Blank(char[] masked, int index)
	{
		if (masked[index] != '\n' && masked[index] != '\r')
		{
			masked[index] = Filler;
		}
	}
}
