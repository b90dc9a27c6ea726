/*
 * Generates a dynamic COPY INTO statement that writes script text to a staged file. Build collects
 * plain SQL text in a buffer. Whenever AppendParts meets a part that must be evaluated at run
 * time, the buffer is first flushed as a literal and then the expression is added, so the pieces
 * keep their source order. The pieces are concatenated and run through EXECUTE IMMEDIATE, so
 * variable values and timestamps become part of the statement text when it executes.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Builds the SQL that writes a <see cref="SsisScriptFileWrite"/> to the orchestration stage:
/// an embedded <c>SELECT</c> turns literal text and SSIS variables (<c>NewLine()</c>,
/// <c>:variable</c>, expression conditionals, <c>@[System::StartTime]</c>) into the file
/// content, which <c>COPY INTO</c> stages as a single column.
/// </summary>
public static class SsisScriptFileWriteSql
{
	private static SqlEmit Sql => SqlEmit.Instance;

	private static SfEmit Sf => SfEmit.Instance;

	/// <summary>
	/// Turns off delimiters, enclosure, escaping and compression, so the single selected column is
	/// written verbatim to one file that replaces any existing file.
	/// </summary>
	private const string FileFormat =
		" FILE_FORMAT = (TYPE = CSV " +
		"COMPRESSION = NONE " +
		"FIELD_DELIMITER = NONE " +
		"RECORD_DELIMITER = NONE " +
		"ESCAPE = NONE " +
		"ESCAPE_UNENCLOSED_FIELD = NONE " +
		"FIELD_OPTIONALLY_ENCLOSED_BY = NONE) " +
		"OVERWRITE = TRUE " +
		"SINGLE = TRUE";

	/// <summary>
	/// Concatenates the text pieces into one expression and runs it through
	/// <c>EXECUTE IMMEDIATE</c>.
	/// </summary>
	public static ISqlStatement Build(SsisScriptFileWrite write)
	{
		List<SqlExpr> pieces = [];
		var buffer = new System.Text.StringBuilder();

		buffer.Append("COPY INTO ").Append("@<STAGE_PLACEHOLDER>")
			.Append('/');
		AppendParts(write.RelativePath, insideContent: false, buffer, AddExpression);

		// Each doubled quote becomes one quote once the outer string is parsed, so the executed
		// statement reads SELECT '...' with the content as an inner literal.
		buffer.Append(" FROM (SELECT ''");
		AppendParts(write.Content, insideContent: true, buffer, AddExpression);
		buffer.Append("'')");
		buffer.Append(FileFormat);
		FlushBuffer();

		// The buffer always holds the COPY INTO prefix, so pieces is never empty; the
		// concatenation folds left in source order.
		var body = pieces.Count == 1
			? pieces[0]
			: pieces.Aggregate((left, right) => Sql.Concatenation(left, right));
		return Sf.Stat(
			Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(body)),
			semicolon: true);

		void AddExpression(SqlExpr expression)
		{
			FlushBuffer();
			pieces.Add(expression);
		}

		void FlushBuffer()
		{
			if (buffer.Length == 0) return;
			pieces.Add(Sql.LiteralExpr(Sql.Literal(buffer.ToString())));
			buffer.Clear();
		}
	}

	private static void AppendParts(
		IReadOnlyList<SsisScriptTextPart> parts,
		bool insideContent,
		System.Text.StringBuilder buffer,
		Action<SqlExpr> addExpression)
	{
		foreach (var part in parts)
		{
			switch (part.Kind)
			{
				case SsisScriptTextPartKind.Literal:
					// Path text sits inside one string level and is quoted once. Content text also
					// sits inside the inner SELECT literal, so each single quote becomes four,
					// e.g. it's becomes it''''s.
					buffer.Append(insideContent
						? part.Text.Replace("'", "''''")
						: part.Text.Replace("'", "''"));
					break;
				case SsisScriptTextPartKind.NewLine:
					// The newline is produced at run time with CHR(10) rather than being embedded
					// in the literal text.
					addExpression(Sql.FunctionExpr(
						Sql.SingleNameExpr("CHR"),
						Sql.ArgumentList(Sql.Argument(
							Sql.LiteralExpr(Sql.Literal("10", LiteralKind.NumberLiteral)))!)!));
					break;
				case SsisScriptTextPartKind.Variable:
					// A NULL value becomes an empty string; in content a quote in the value is
					// doubled at run time for the inner literal.
					SqlExpr value = Sql.FunctionExpr(
						Sql.SingleNameExpr("COALESCE"),
						Sql.ArgumentList(
							Sql.Argument(Sql.FunctionExpr(
								Sql.SingleNameExpr("TO_VARCHAR"),
								Sql.ArgumentList(Sql.Argument(Sql.SingleNameExpr(":" + part.VariableName!))!)!)),
							Sql.Argument(QuotedSqlString(null, false)))!);
					if (insideContent)
					{
						value = Sql.FunctionExpr(
							Sql.SingleNameExpr("REPLACE"),
							Sql.ArgumentList(
								Sql.Argument(value),
								Sql.Argument(QuotedSqlString("'", false)),
								Sql.Argument(QuotedSqlString("''", false)))!);
					}
					addExpression(value);
					break;
				case SsisScriptTextPartKind.Timestamp:
					// Renders the execution time with a quoted literal T between the date and the
					// time.
					addExpression(Sql.FunctionExpr(
						Sql.SingleNameExpr("TO_VARCHAR"),
						Sql.ArgumentList(
							Sql.Argument(Sql.FunctionExpr(
								Sql.SingleNameExpr("CURRENT_TIMESTAMP"),
								Sql.ArgumentList(Array.Empty<SqlArgumentBase>())!)),
							Sql.Argument(Sql.LiteralExpr(Sql.Literal("YYYY-MM-DD\"T\"HH24:MI:SS")))!)!));
					break;
				case SsisScriptTextPartKind.Conditional:
					// The branch texts are literals that the outer statement parses once, so
					// content branches use the four-quote escaping and end up as doubled quotes in
					// the inner literal.
					addExpression(Sql.FunctionExpr(
						Sql.SingleNameExpr("IFF"),
						Sql.ArgumentList(
							Sql.Argument(Sql.SingleNameExpr(":" + part.VariableName!)),
							Sql.Argument(QuotedSqlString(part.Text, insideContent)),
							Sql.Argument(QuotedSqlString(part.FalseText, insideContent)))!));
					break;
			}
		}
	}

	private static SqlExpr QuotedSqlString(string? text, bool insideContent)
	{
		var raw = text ?? string.Empty;
		var escaped = insideContent
			? raw.Replace("'", "''''")
			: raw.Replace("'", "''");
		return Sql.LiteralExpr(Sql.Literal("'" + escaped + "'", LiteralKind.StringLiteral));
	}
}
