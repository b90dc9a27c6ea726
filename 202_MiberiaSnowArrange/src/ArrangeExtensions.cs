/*
 * Helpers for T-SQL handling with ScriptDom: name lookups that fall back to defaults, parsing a
 * string into a script, and printing a fragment back out from its tokens. Print can also add the
 * block comments just above the fragment and rewrite nested block comments through FixComment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange;

public static class ArrangeExtensions
{
    public const string DefaultSchema = "dbo";
    public const string UnspecifiedDatabase = "database_unspecified";

    public static string GetName(this SchemaObjectName schemaObject) => schemaObject.SchemaIdentifier is null ? DefaultSchema : schemaObject.SchemaIdentifier.Value;

    public static string GetDatabaseName(this SchemaObjectName schemaObject) => schemaObject.DatabaseIdentifier is null ? UnspecifiedDatabase : schemaObject.DatabaseIdentifier.Value;

    /// <summary>
    /// Example: table "my.tab" and index "ix" give "[my.tab].ix"; a "]" inside a part is doubled.
    /// </summary>
    public static string GetTableScopedIndexName(this SchemaObjectName table, Identifier index) => QuoteNamePartIfNeeded(table.BaseIdentifier.Value) + "." + QuoteNamePartIfNeeded(index.Value);

    public static TSqlSource Parse(this string code)
    {
        // The argument turns on quoted identifiers. Root is null if the parse result is not a
        // TSqlScript; errors are returned rather than thrown.
        var parser = new TSql150Parser(true);
        using var reader = new StringReader(code);
        return new TSqlSource
        {
            Root = parser.Parse(reader, out var errors) as TSqlScript,
            Errors = errors
        };
    }

    /// <summary>
    /// Rebuilds the text from the shared token stream, not from the parse tree, so the original
    /// spelling and spacing inside the fragment are kept.
    /// </summary>
    public static string Print(this TSqlFragment fragment, bool fixComment = false, bool ignoreWhitespace = true)
    {
        var sb = new StringBuilder(string.Empty);
        var scriptTokenStream = fragment.ScriptTokenStream;

        var firstTokenIndex = fragment.FirstTokenIndex;
        // Range end is exclusive, hence the +1 to include the last token.
        var tokens = scriptTokenStream.Take(firstTokenIndex..(fragment.LastTokenIndex + 1));

        var commentsAbove = CollectCommentsAbove(firstTokenIndex, scriptTokenStream, ignoreWhitespace);
        foreach (var comment in commentsAbove)
        {
            sb.Append(fixComment && comment.TokenType == TSqlTokenType.MultilineComment ? FixComment(comment.Text) : comment.Text);
            if (ignoreWhitespace)
            {
                sb.Append('\n');
            }
        }

        foreach (var token in tokens)
        {
            sb.Append(fixComment && token.TokenType == TSqlTokenType.MultilineComment ? FixComment(token.Text) : token.Text);
        }

        return sb.ToString();
    }

    public static string FixComment(this string multilineComment) => multilineComment.IndexOf("/*", 2, StringComparison.Ordinal) == -1
            ? multilineComment
            : $"/*{multilineComment.Replace("/*", "**").Replace("*/", "**")}*/";

    /// <summary>
    /// Walks backward from the token before the fragment, so the nearest token is yielded first.
    /// The walk stops at the first token that is neither whitespace nor a block comment, such as a
    /// line comment or code.
    /// </summary>
    private static IEnumerable<TSqlParserToken> CollectCommentsAbove(int firstTokenIndex, IList<TSqlParserToken> tokens, bool ignoreWhitespace = false)
    {
        if (firstTokenIndex == 0)
        {
            yield break;
        }

        var index = firstTokenIndex - 1;
        var tokenType = tokens[index].TokenType;
        while (index >= 0 && (tokenType == TSqlTokenType.MultilineComment || tokenType == TSqlTokenType.WhiteSpace))
        {
            tokenType = tokens[index].TokenType;
            if ((tokenType == TSqlTokenType.WhiteSpace && !ignoreWhitespace) || tokenType == TSqlTokenType.MultilineComment)
            {
                yield return tokens[index];
            }

            index--;
        }
    }

    private static string QuoteNamePartIfNeeded(string part) => part.IndexOfAny(['.', '[', ']']) >= 0 ? "[" + part.Replace("]", "]]") + "]" : part;
}
