using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/*
Prints a fragment back to source code from its script token stream, together with the block comments just above it.
*/
public static class TSqlTokenPrinter
{
  /*
  Prints a fragment's tokens back to source code, preceded by the block comments above it; an edit inside the fragment replaces its token range.
*/
  public static string Print(TSqlFragment fragment, TSqlTokenEdit? edit = null)
  {
    ArgumentNullException.ThrowIfNull(fragment);

    var tokens = fragment.ScriptTokenStream;
    var first = fragment.FirstTokenIndex;
    var last = fragment.LastTokenIndex;
    var builder = new StringBuilder();
    // A fragment with no token stream or no position prints as empty.
    if (tokens is null || first < 0)
    {
      return builder.ToString();
    }

    // Comments are gathered nearest first and reversed to print in source order, each on its own
    // line.
    foreach (var token in CollectCommentsAbove(first, tokens).Reverse())
    {
      builder.Append(FixComment(token.Text));
      builder.Append('\n');
    }

    // An edit partly or wholly outside the fragment's token range is ignored.
    var applicableEdit = edit is { } requested && requested.FirstTokenIndex >= first && requested.LastTokenIndex <= last ? requested : (TSqlTokenEdit?)null;
    for (var index = first; index <= last; index++)
    {
      if (applicableEdit is { } current && index == current.FirstTokenIndex)
      {
        builder.Append(current.Text);
        // Skips to the end of the replaced range; the loop increment then moves past it.
        index = current.LastTokenIndex;
        continue;
      }
      var token = tokens[index];
      if (token.TokenType == TSqlTokenType.MultilineComment)
      {
        builder.Append(FixComment(token.Text));
      }
      else
      {
        builder.Append(token.Text);
      }
    }
    return builder.ToString();
  }

  /*
  Fix the comments containing an inner comment.
*/
  public static string FixComment(string multilineComment)
  {
    ArgumentNullException.ThrowIfNull(multilineComment);

    // The search starts at index 2 to skip the comment's own opening marker.
    if (multilineComment.IndexOf("/*", 2, StringComparison.Ordinal) == -1)
    {
      return multilineComment;
    }

    var inner = multilineComment
      .Replace("/*", "**", StringComparison.Ordinal)
      .Replace("*/", "**", StringComparison.Ordinal);

    return "/*" + inner + "*/";
  }

  /*
  Walks back over the block comments and whitespace before the first token, nearest first.
*/
  private static IEnumerable<TSqlParserToken> CollectCommentsAbove(int firstTokenIndex, IList<TSqlParserToken> tokens)
  {
    // Stops at the first token that is neither a block comment nor whitespace, so line comments
    // and code end the search.
    for (var index = firstTokenIndex - 1; index >= 0; index--)
    {
      var token = tokens[index];
      if (token.TokenType == TSqlTokenType.MultilineComment)
      {
        yield return token;
      }
      else if (token.TokenType != TSqlTokenType.WhiteSpace)
      {
        yield break;
      }
    }
  }
}
