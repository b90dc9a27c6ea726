using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Shared placeholder/variable helpers used by <see cref="DbtSqlProcessor"/>
/// and <see cref="DbtScriptingConverter"/>. Both rewrite variable tokens to
/// <c>SCPLACEHOLDER{N}VAR</c> before an Ansi/Scripting parser, then restore
/// them afterwards. These helpers hold that mechanism, the dbt and scripting
/// renderers for captured tokens, and the shared text/parse utilities.
/// </summary>
internal static class SqlPlaceholderUtils
{
	internal const string PlaceholderTemplate = "SCPLACEHOLDER{0}VAR";
	private const string PlaceholderPattern = @"SCPLACEHOLDER(\d+)VAR";
	private const string InfMappingVariablePrefix = "$$";

	internal static readonly Regex InfVariableTokenRegex = new(
		@"\$\$?([A-Za-z_][A-Za-z0-9_]*)",
		RegexOptions.Compiled
	);

	internal static readonly Regex PlaceholderSplitRegex = new(PlaceholderPattern, RegexOptions.Compiled);
	internal static readonly Regex PlaceholderIgnoreCaseRegex = new(PlaceholderPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

	internal static readonly Regex ScriptingDollarTokenRegex = new(
		@"\$\$([A-Za-z_][A-Za-z0-9_]*)",
		RegexOptions.Compiled
	);

	/// <summary>
	/// Matches an SSC-NORVEVEX-0007 dependency comment and captures its list of objects.
	/// </summary>
	internal static readonly Regex NorvevexPlaceholderRegex = new(
		@"--\*\*\s*SSC-NORVEVEX-0007\s*-\s*MISSING DEPENDENT OBJECTS?\s+([^\*]+)\*\*\s*\r?\n?",
		RegexOptions.IgnoreCase | RegexOptions.Compiled
	);

	internal static readonly Regex QuotedObjectRegex = new("\"([^\"]+)\"", RegexOptions.Compiled);

	/// <summary>
	/// Substitutes variable tokens found in the SQL with SCPLACEHOLDER{n}VAR markers and
	/// collects the original token text so it can be restored later.
	/// </summary>
	internal static (string Sql, List<(string Token, string VarName)> VariableTokens) SubstituteVariableTokens(string sql)
	{
		var variableTokens = new List<(string Token, string VarName)>();
		var processedSql = InfVariableTokenRegex.Replace(sql, match =>
		{
			var placeholder = variableTokens.Count;
			variableTokens.Add((match.Value, match.Groups[1].Value));
			return string.Format(PlaceholderTemplate, placeholder);
		});
		return (processedSql, variableTokens);
	}

	/// <summary>
	/// Builds a mapping of placeholder tokens to their original SQL values so results can be restored.
	/// </summary>
	internal static Dictionary<string, string> BuildPlaceholderMapping(
		IReadOnlyList<(string Token, string VarName)> variableTokens)
	{
		var mapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i < variableTokens.Count; i++)
		{
			var placeholder = string.Format(PlaceholderTemplate, i);
			mapping[placeholder] = variableTokens[i].Token;
		}
		return mapping;
	}

	/// <summary>
	/// Builds the placeholder mapping and infers a <see cref="SqlType"/> for placeholders of
	/// <c>$$</c> tokens whose resolved variable has a numeric data type.
	/// </summary>
	internal static EtlVariablePlaceholderMapping BuildPlaceholderMapping(
		IReadOnlyList<(string Token, string VarName)> variableTokens,
		IReadOnlyList<EtlVariableDefinition> variableDefinitions,
		string currentScopeName)
	{
		var placeholderTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i < variableTokens.Count; i++)
		{
			var (fullToken, rawVarName) = variableTokens[i];
			if (!fullToken.StartsWith(InfMappingVariablePrefix, StringComparison.Ordinal))
			{
				continue;
			}

			var definition = ResolveDefinition(rawVarName, variableDefinitions, currentScopeName);
			if (definition != null && SnowflakeTypeUtils.NumericTypes.Contains(definition.DataType))
			{
				placeholderTypes[string.Format(PlaceholderTemplate, i)] = SqlType.Integer;
			}
		}

		return new EtlVariablePlaceholderMapping(BuildPlaceholderMapping(variableTokens), placeholderTypes);
	}

	/// <summary>
	/// Replaces SCPLACEHOLDER{n}VAR markers in <paramref name="sql"/> with dbt token expressions
	/// using the original INF variable tokens captured during tokenization.
	/// </summary>
	internal static string ReplacePlaceholdersWithJinja(
		string sql,
		IReadOnlyList<(string Token, string VarName)> variableTokens,
		IReadOnlyList<EtlVariableDefinition> variableDefinitions,
		string currentMappingName = null)
		=> ApplyPlaceholderJinjaMap(
			sql,
			BuildPlaceholderJinjaMap(variableTokens, variableDefinitions, currentMappingName));

	/// <summary>
	/// Pre-computes the placeholder -> Jinja-text map, which can be applied to any text through
	/// <see cref="ApplyPlaceholderJinjaMap"/>.
	/// </summary>
	internal static Dictionary<string, string> BuildPlaceholderJinjaMap(
		IReadOnlyList<(string Token, string VarName)> variableTokens,
		IReadOnlyList<EtlVariableDefinition> variableDefinitions,
		string currentMappingName = null)
	{
		var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i < variableTokens.Count; i++)
		{
			var placeholder = string.Format(PlaceholderTemplate, i);
			map[placeholder] = RenderVariableToken(variableTokens[i].VarName, variableDefinitions, currentMappingName);
		}
		return map;
	}

	/// <summary>
	/// Replaces any placeholder text in <paramref name="sql"/> with the corresponding Jinja text from
	/// <paramref name="placeholderJinjaMap"/>.
	/// </summary>
	internal static string ApplyPlaceholderJinjaMap(string sql, IReadOnlyDictionary<string, string> placeholderJinjaMap)
	{
		if (placeholderJinjaMap == null)
		{
			return sql;
		}

		foreach (var (placeholder, jinja) in placeholderJinjaMap)
		{
			sql = sql.Replace(placeholder, jinja, StringComparison.OrdinalIgnoreCase);
		}
		return sql;
	}

	internal static string RenderVariableToken(string rawVarName, IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName = null)
	{
		// When the captured token is not a declared variable (case-insensitive) but begins with one,
		// split the known prefix from the literal suffix and emit the prefix's Jinja + the literal
		// (e.g. `two_days_agodays` -> `{{ var('...') }}days`). Falls through to the standard
		// resolution path when no declared prefix matches.
		if (variableDefinitions != null
			&& !IsDefinedVariableName(rawVarName, variableDefinitions)
			&& TrySplitLongestDefinedPrefix(rawVarName, variableDefinitions, out var prefixName, out var literalRemainder))
		{
			var prefixKey = ResolveVarKey(prefixName, variableDefinitions, currentScopeName);
			return "{{ var('" + prefixKey + "') }}" + literalRemainder;
		}

		var key = ResolveVarKey(rawVarName, variableDefinitions, currentScopeName);
		return "{{ var('" + key + "') }}";
	}

	internal static bool IsDefinedVariableName(string name, IReadOnlyList<EtlVariableDefinition> variableDefinitions)
	{
		foreach (var def in variableDefinitions)
		{
			if (string.Equals(def.Name, name, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Pick a declared variable whose name is a strict case-insensitive prefix of <paramref name="token"/>.
	/// Longest match wins; the returned <paramref name="literalRemainder"/> keeps the unconsumed characters
	/// (including their original casing) so the emitted SQL keeps the source spelling.
	/// </summary>
	private static bool TrySplitLongestDefinedPrefix(string token, IReadOnlyList<EtlVariableDefinition> variableDefinitions, out string prefixName, out string literalRemainder)
	{
		string best = null;
		foreach (var def in variableDefinitions)
		{
			var name = def.Name;
			if (string.IsNullOrEmpty(name))
			{
				continue;
			}

			if (name.Length >= token.Length)
			{
				continue;
			}

			if (!token.StartsWith(name, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}

			if (best == null || name.Length > best.Length)
			{
				best = name;
			}
		}

		if (best == null)
		{
			prefixName = string.Empty;
			literalRemainder = string.Empty;
			return false;
		}

		prefixName = best;
		literalRemainder = token[best.Length..];
		return true;
	}

	internal static string ResolveVarKey(string rawVarName, IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName = null)
		=> ResolveDefinition(rawVarName, variableDefinitions, currentScopeName)?.ConstantReference ?? rawVarName;

	/// <summary>
	/// Picks the <see cref="EtlVariableDefinition"/> that should be the source-of-truth for a token
	/// whose name may resolve to multiple definitions. Preference order:
	/// <list type="number">
	/// <item><description>The entry whose <see cref="EtlVariableDefinition.Namespace"/> equals <paramref name="currentScopeName"/> (case-insensitive).</description></item>
	/// <item><description>Otherwise, when more than one entry carries the name, the first entry whose first <see cref="EtlVariableDefinition.ScopeHierarchy"/> element equals <paramref name="currentScopeName"/> (case-insensitive).</description></item>
	/// <item><description>The first matching entry otherwise.</description></item>
	/// </list>
	/// Returns null when no parameter or variable carries the name.
	/// </summary>
	internal static EtlVariableDefinition ResolveDefinition(string rawVarName, IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName = null)
	{
		if (variableDefinitions == null)
		{
			return null;
		}

		EtlVariableDefinition firstMatch = null;
		EtlVariableDefinition outermostScopeMatch = null;
		var matchCount = 0;
		foreach (var def in variableDefinitions)
		{
			if (!string.Equals(def.Name, rawVarName, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}

			matchCount++;
			firstMatch ??= def;
			if (!string.IsNullOrEmpty(currentScopeName) && string.Equals(def.Namespace, currentScopeName, StringComparison.OrdinalIgnoreCase))
			{
				return def;
			}

			outermostScopeMatch ??= !string.IsNullOrEmpty(currentScopeName)
				&& string.Equals(def.ScopeHierarchy.FirstOrDefault(), currentScopeName, StringComparison.OrdinalIgnoreCase)
					? def
					: null;
		}

		return matchCount > 1 && outermostScopeMatch != null ? outermostScopeMatch : firstMatch;
	}

	/// <summary>
	/// Rewrites SCPLACEHOLDER{n}VAR markers back into scripting variable references.
	/// </summary>
	internal static string ReplacePlaceholdersWithScriptingBinds(string sql, IReadOnlyList<(string Token, string VarName)> variableTokens, IReadOnlyList<EtlVariableDefinition> variableDefinitions)
	{
		// Render scripting binds as `:name` without the constant lookup used for dbt rendering.
		for (var i = 0; i < variableTokens.Count; i++)
		{
			var placeholder = string.Format(PlaceholderTemplate, i);
			var scriptingValue = RenderVariableTokenForScripting(variableTokens[i].VarName, variableDefinitions);
			// A placeholder that ended up as a string literal is replaced together with its quotes.
			sql = sql.Replace($"'{placeholder}'", scriptingValue, StringComparison.OrdinalIgnoreCase);
			sql = sql.Replace(placeholder, scriptingValue, StringComparison.OrdinalIgnoreCase);
		}
		return sql;
	}

	/// <summary>
	/// Renders a captured variable token as a scripting bind. When the token is a declared
	/// variable name followed by glued text, the remainder is emitted as a
	/// <c>|| '&lt;remainder&gt;'</c> concatenation with single quotes escaped.
	/// </summary>
	internal static string RenderVariableTokenForScripting(string rawVarName, IReadOnlyList<EtlVariableDefinition> variableDefinitions)
	{
		var (scriptingName, remainder) = ResolveScriptingVariable(rawVarName, variableDefinitions);

		if (remainder.Length == 0)
		{
			return $":{scriptingName}";
		}

		var escapedRemainder = remainder.Replace("'", "''");
		return $":{scriptingName} || '{escapedRemainder}'";
	}

	/// <summary>
	/// Resolves the scripting-rendered form of a captured variable token. When the token
	/// matches a declared variable directly, returns <c>(name, "")</c>. When the token is
	/// <em>not</em> declared but begins with one (case-folded), returns
	/// <c>(prefix, remainder)</c> so the caller can emit a name + literal concatenation
	/// (avoids interpreting trailing user text as part of the identifier). Unresolved
	/// tokens fall through to a name-only rendering.
	/// </summary>
	internal static (string Name, string Remainder) ResolveScriptingVariable(string rawVarName, IReadOnlyList<EtlVariableDefinition> variableDefinitions)
	{
		if (variableDefinitions != null
			&& !IsDefinedVariableName(rawVarName, variableDefinitions)
			&& TrySplitLongestDefinedPrefix(rawVarName, variableDefinitions, out var prefixName, out var remainder))
		{
			return (prefixName.ToLowerInvariant(), remainder);
		}

		return (rawVarName.ToLowerInvariant(), string.Empty);
	}

	/// <summary>
	/// Splits a dbt sql string into text parts (with a null index) and placeholder parts
	/// (with empty text and the placeholder's index).
	/// </summary>
	internal static IEnumerable<(string Text, int? PlaceholderIndex)> SplitOnPlaceholders(string sql)
	{
		var matches = PlaceholderSplitRegex.Matches(sql);
		var last = 0;
		foreach (Match m in matches)
		{
			yield return (sql[last..m.Index], null);
			yield return (string.Empty, int.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture));
			last = m.Index + m.Length;
		}

		yield return (sql[last..], null);
	}

	/// <summary>
	/// True when <paramref name="sql"/> contains a placeholder whose index is below
	/// <paramref name="placeholderCount"/> — i.e. one that was created by an actual INF
	/// variable token rather than lifted from arbitrary user text.
	/// </summary>
	internal static bool ContainsCreatedPlaceholder(string sql, int placeholderCount)
	{
		foreach (Match m in PlaceholderSplitRegex.Matches(sql))
		{
			if (int.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var idx)
				&& idx < placeholderCount)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Substitutes scripting variable tokens ($$name) found in the SQL with
	/// placeholders and collects the original token text for later restoration.
	/// Used by <see cref="DbtScriptingConverter"/> before SC scripting processing.
	/// </summary>
	internal static (string Sql, List<(string Token, string VarName)> VariableTokens) SubstituteScriptingVariableTokens(string sql)
	{
		var variableTokens = new List<(string Token, string VarName)>();
		var processedSql = ScriptingDollarTokenRegex.Replace(sql, match =>
		{
			var placeholder = variableTokens.Count;
			variableTokens.Add((match.Value, match.Groups[1].Value));
			return string.Format(PlaceholderTemplate, placeholder);
		});
		return (processedSql, variableTokens);
	}

	/// <summary>
	/// Filters the quoted object names in a list, keeping only
	/// those accepted by <paramref name="shouldKeep"/>. Returns the joined result
	/// (with re-added quote marks).
	/// </summary>
	internal static string FilterRealObjects(string objectsList, Func<string, bool> shouldKeep)
	{
		var matches = QuotedObjectRegex.Matches(objectsList);
		var kept = matches.Select(m => m.Groups[1].Value)
			.Where(shouldKeep)
			.Select(name => "\"" + name + "\"");
		return string.Join(", ", kept);
	}

	private static bool IsPlaceholderName(string objectName, int placeholderCount)
	{
		for (var i = 0; i < placeholderCount; i++)
		{
			if (objectName.Contains(string.Format(PlaceholderTemplate, i), StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	internal static string Norvevex0007CommentLine(string quotedNamesCsv)
	{
		if (string.IsNullOrWhiteSpace(quotedNamesCsv))
		{
			return string.Empty;
		}
		var noun = quotedNamesCsv.Contains(',') ? "OBJECTS" : "OBJECT";
		return $"--** SSC-NORVEVEX-0007 - MISSING DEPENDENT {noun} {quotedNamesCsv} **\n";
	}

	/// <summary>
	/// Rewrites SSC-NORVEVEX-0007 dependency comments so placeholder object names are removed,
	/// either by dropping the whole comment (nothing real left) or by keeping only the
	/// real objects.
	/// </summary>
	internal static string RemovePlaceholderNorvevexComments(string sqlText, int placeholderCount)
	{
		if (placeholderCount == 0)
		{
			return sqlText;
		}
		return NorvevexPlaceholderRegex.Replace(sqlText, match =>
		{
			var kept = FilterRealObjects(match.Groups[1].Value, name => !IsPlaceholderName(name, placeholderCount));
			return Norvevex0007CommentLine(kept);
		});
	}

	/// <summary>
	/// Drops missing-information EWIs whose listed objects are all placeholders, and filters
	/// placeholder entries out of otherwise real object lists.
	/// </summary>
	internal static IReadOnlyList<(IssueName IssueName, object[] Arguments)> FilterPlaceholderEwis(
		IEnumerable<(IssueName IssueName, object[] Arguments)> ewis,
		int placeholderCount)
	{
		if (ewis == null)
		{
			return Array.Empty<(IssueName, object[])>();
		}
		if (placeholderCount == 0)
		{
			return ewis as IReadOnlyList<(IssueName, object[])> ?? ewis.ToList();
		}
		var result = new List<(IssueName IssueName, object[] Arguments)>();
		foreach (var ewi in ewis)
		{
			if (ewi.IssueName != IssueName.SqlParserMissingInformation
				|| ewi.Arguments.Length == 0
				|| ewi.Arguments[0] is not string objectsText)
			{
				result.Add(ewi);
				continue;
			}
			var kept = FilterRealObjects(objectsText, name => !IsPlaceholderName(name, placeholderCount));
			if (string.IsNullOrWhiteSpace(kept))
			{
				continue;
			}
			var prefix = objectsText.Length > 0 && objectsText[0] != '"'
				? objectsText[..objectsText.IndexOf('"')]
				: string.Empty;
			var arguments = (object[])ewi.Arguments.Clone();
			arguments[0] = prefix + kept;
			result.Add((ewi.IssueName, arguments));
		}
		return result;
	}

	/// <summary>
	/// Pretty-prints an AST node into a SQL string using the standard SqlPrettyPrinter options.
	/// </summary>
	internal static string AstToString(AstSourceBuilder astSourceBuilder)
	{
		var writer = new StringWriter();
		SqlPrettyPrinter.Instance.Print(astSourceBuilder.ToSource(), writer, PrettyPrinterOptions.Spaced());
		return writer.ToString().Trim();
	}

	/// <summary>
	/// Strips line comments outside quoted text, collapses newlines to spaces and wraps bare
	/// EXEC-less SP invocations with EXEC so the Ansi parser's statement grammar accepts them.
	/// <paramref name="sourceLanguage"/> identifies the originating dialect to scope which
	/// statements may receive the EXEC prefix.
	/// </summary>
	internal static string SanitizeSqlForParsing(string sql, SourceLanguage sourceLanguage = SourceLanguage.Unknown)
	{
		if (sql == null)
		{
			return sql;
		}

		if (string.IsNullOrWhiteSpace(sql))
		{
			return string.Empty;
		}

		var sanitized = StripLineCommentsOutsideQuotedText(sql)
			.Replace("\r\n", " ")
			.Replace("\n", " ")
			.Replace("\r", " ")
			.Trim();

		// EXEC prefix wrapping is restricted to MsSql and unknown input; other dialects are left untouched.
		if (sourceLanguage == SourceLanguage.Transact || sourceLanguage == SourceLanguage.Unknown)
		{
			var alreadyWrapped = sanitized.Contains("EXEC ", StringComparison.OrdinalIgnoreCase)
				|| sanitized.Contains("EXECUTE ", StringComparison.OrdinalIgnoreCase)
				|| sanitized.Contains("EXEC(", StringComparison.OrdinalIgnoreCase)
				|| sanitized.Contains("EXECUTE(", StringComparison.OrdinalIgnoreCase);
			if (!alreadyWrapped && !StartsWithSqlKeyword(sanitized) && Regex.IsMatch(sanitized, @"^[\w\[\].]+(\s+[\?,])?", RegexOptions.IgnoreCase))
			{
				sanitized = "EXEC " + sanitized;
			}
		}

		return sanitized;
	}

	/// <summary>
	/// Leading keywords of statements that are treated as regular SQL and never
	/// receive the EXEC prefix.
	/// </summary>
	private static readonly HashSet<string> SqlKeywords = new(StringComparer.OrdinalIgnoreCase)
	{
		"SELECT",
		"INSERT",
		"UPDATE",
		"DELETE",
		"WITH",
		"MERGE",
		"CREATE",
		"ALTER",
		"DROP",
		"TRUNCATE",
		"SET",
		"DECLARE",
		"BEGIN",
		"IF",
		"WHILE",
		"RETURN",
		"PRINT",
		"RAISERROR",
		"THROW",
		"GRANT",
		"REVOKE",
		"DENY",
		"USE",
		"BACKUP",
		"RESTORE",
		"WAITFOR",
	};

	private static bool StartsWithSqlKeyword(string sanitized)
	{
		foreach (var keyword in SqlKeywords)
		{
			if (sanitized.Length < keyword.Length)
			{
				continue;
			}

			if (!sanitized.StartsWith(keyword, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}

			if (sanitized.Length == keyword.Length)
			{
				return true;
			}

			var next = sanitized[keyword.Length];
			if (char.IsWhiteSpace(next) || next == '(' || next == ';')
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes <c>--</c> line comments that appear outside of a quoted region. Single quotes
	/// (<c>'literal'</c>), double quotes (<c>"identifier"</c>) and bracket identifiers
	/// (<c>[name]</c>) are honored. Necessary because unconditional <c>\n</c> → space collapse
	/// in <see cref="SanitizeSqlForParsing"/> would comment out code that follows a comment
	/// embedded in the same SQL string.
	/// </summary>
	private static string StripLineCommentsOutsideQuotedText(string sql)
	{
		var sb = new StringBuilder(sql.Length);
		var i = 0;
		char? quote = null;
		while (i < sql.Length)
		{
			var c = sql[i];

			if (quote.HasValue)
			{
				sb.Append(c);
				if (c == quote.Value)
				{
					if (i + 1 < sql.Length && sql[i + 1] == quote.Value)
					{
						sb.Append(sql[++i]);
					}
					else
					{
						quote = null;
					}
				}
				i++;
				continue;
			}

			if (c == '\'' || c == '"')
			{
				quote = c;
				sb.Append(c);
				i++;
				continue;
			}

			if (c == '[')
			{
				quote = ']';
				sb.Append(c);
				i++;
				continue;
			}

			if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
			{
				i += 2;
				while (i < sql.Length && sql[i] != '\n' && sql[i] != '\r')
				{
					i++;
				}
				if (i < sql.Length)
				{
					continue;
				}
				break;
			}

			sb.Append(c);
			i++;
		}

		return sb.ToString();
	}
}
