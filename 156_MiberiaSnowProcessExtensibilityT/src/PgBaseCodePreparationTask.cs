using System.Text.RegularExpressions;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.ProcessExtensibilityTasks;

public abstract class PgBaseCodePreparationTask : SqlSplitTask
{
  private static readonly Regex SingleLineCommentPattern = new Regex(
    @"--[^\r\n]*",
    RegexOptions.Compiled);

  private static readonly Regex MultiLineCommentPattern = new Regex(
    @"/\*[\s\S]*?\*/",
    RegexOptions.Compiled);

  protected PgBaseCodePreparationTask(IScriptFileClassifier scriptFileClassifier)
    : base(scriptFileClassifier)
  {
  }

  protected static List<(int start, int end)> FindCommentRanges(string code)
  {
    var commentRanges = new List<(int start, int end)>();

    foreach (Match match in SingleLineCommentPattern.Matches(code))
    {
      commentRanges.Add((match.Index, match.Index + match.Length));
    }

    foreach (Match match in MultiLineCommentPattern.Matches(code))
    {
      commentRanges.Add((match.Index, match.Index + match.Length));
    }

    return commentRanges;
  }

  protected static bool IsInsideComment(int position, List<(int start, int end)> commentRanges)
  {
    foreach (var (start, end) in commentRanges)
    {
      // End is exclusive, so for a comment spanning (10, 20), position 19 counts as inside and
      // position 20 does not.
      if (position >= start && position < end)
      {
        return true;
      }
    }

    return false;
  }
}
