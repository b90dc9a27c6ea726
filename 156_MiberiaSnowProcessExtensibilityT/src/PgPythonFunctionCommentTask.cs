using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.ProcessExtensibilityTasks;

[Export("PostgreSQL", typeof(IPreProcessTask))]
[Export("Greenplum", typeof(IPreProcessTask))]
[Export("Netezza", typeof(IPreProcessTask))]
[Export("RedShift", typeof(IPreProcessTask))]
public class PgPythonFunctionCommentTask : PgBaseCodePreparationTask
{
  private const string ArgumentName = "SC_ARG";
  private const string CommentTag = "# uncomment python code";
  private const string PythonLanguageMarker = "plpython";

  [ImportingConstructor]
  public PgPythonFunctionCommentTask(IScriptFileClassifier scriptFileClassifier)
    : base(scriptFileClassifier)
  {
  }

  public override string TaskName
  {
    get
    {
      return "PostgreSQL Python Function Comment Task";
    }
  }

  public override int Order
  {
    get
    {
      return 1;
    }
  }

  /// <summary>
  /// The params group allows one level of nested parentheses, for types such as numeric(10,2). The
  /// between group stops before the first $ so that the AS $tag$ opener is found, and the suffix
  /// requires LANGUAGE plpythonu or plpython3u right after the closing tag.
  /// </summary>
  private static readonly Regex PythonFunctionBodyPattern = new Regex(
    @"(?<funcdef>CREATE\s+(?:OR\s+REPLACE\s+)?FUNCTION\s+[^\(]+\((?<params>(?:[^()]|\([^()]*\))*)\))(?<between>[^$]*?)(?<prefix>AS\s*)\$(?<openTag>[a-zA-Z0-9_]*)\$(?<body>[\s\S]*?)\$(?<closeTag>[a-zA-Z0-9_]*)\$(?<suffix>\s*LANGUAGE\s+plpython[3]?u)",
    RegexOptions.Compiled | RegexOptions.IgnoreCase);

  public string CommentOutIfPythonFunction(string code)
  {
    var commentRanges = FindCommentRanges(code);

    return PythonFunctionBodyPattern.Replace(code, match =>
    {
      if (IsInsideComment(match.Index, commentRanges))
      {
        return match.Value;
      }

      string funcDef = match.Groups["funcdef"].Value;
      string paramsRaw = match.Groups["params"].Value;
      string between = match.Groups["between"].Value;
      string prefix = match.Groups["prefix"].Value;
      string openTag = match.Groups["openTag"].Value;
      string body = match.Groups["body"].Value;
      string closeTag = match.Groups["closeTag"].Value;
      string suffix = match.Groups["suffix"].Value;

      if (!string.Equals(openTag, closeTag, StringComparison.OrdinalIgnoreCase) ||
        string.IsNullOrWhiteSpace(body.Trim()) ||
        (body.Trim().StartsWith("/*") && body.Trim().EndsWith("*/")))
      {
        return match.Value;
      }

      // Extract parameter names, using positional names for unnamed parameters
      string paramNames = ExtractParameterNames(paramsRaw);
      string commentedBody = BuildCommentedDefBody(body, paramNames);

      return $"{funcDef}{between}{prefix}${openTag}${commentedBody}${closeTag}${suffix}";
    });
  }

  protected override string TransformContent(SqlTopLevelObjectInformation obj)
  {
    if (obj.ObjectType != "function")
    {
      return base.TransformContent(obj);
    }

    return CommentOutIfPythonFunction(obj.Statement);
  }

  protected override IEnumerable<string> GetFiles(string folder)
  {
    return base.GetFiles(folder).Where(ContainsPythonLanguageMarker);
  }

  private static bool ContainsPythonLanguageMarker(string filePath)
  {
    try
    {
      return File.ReadAllText(filePath).IndexOf(PythonLanguageMarker, StringComparison.OrdinalIgnoreCase) >= 0;
    }
    catch
    {
      return false;
    }
  }

  private static string BuildCommentedDefBody(string body, string paramNames)
  {
    // Blank lines are dropped. If the first kept line starts with whitespace, the lines are
    // treated as already indented and kept as they are; otherwise each line gets two spaces so it
    // sits under the def line.
    var lines = body.Split('\n').Where(l => l.Trim().Length > 0).ToList();
    if (lines.Count == 0)
    {
      return "\n/*\n" + CommentTag + "\n*/\n";
    }

    bool indented = char.IsWhiteSpace(lines[0][0]);
    string defLine = $"def main_py({paramNames}):";
    var bodyLines = indented
      ? lines
      : lines.Select(l => "  " + l);
    string commented = CommentTag + "\n" + defLine + "\n" + string.Join("\n", bodyLines);
    return "\n/*\n" + commented + "\n*/\n";
  }

  private static readonly HashSet<string> ParamModes = new(StringComparer.OrdinalIgnoreCase)
  {
    "IN", "OUT", "INOUT"
  };

  private static string ExtractParameterNames(string paramsRaw)
  {
    if (string.IsNullOrWhiteSpace(paramsRaw))
    {
      return string.Empty;
    }

    try
    {
      var names = new List<string>();
      int argIndex = 1;
      // Commas inside a type modifier such as numeric(10,2) do not separate parameters.
      foreach (string rawParam in Regex.Split(paramsRaw, @",(?![^()]*\))"))
      {
        string[] tokens = rawParam.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (tokens.Length == 0)
        {
          continue;
        }

        bool hasMode = ParamModes.Contains(tokens[0]);
        // A lone type, or a mode followed by a type, has no name and gets SC_ARG with a counter
        // that advances only for unnamed parameters, so (integer, b text, IN varchar) yields
        // SC_ARG1, b, SC_ARG2.
        if ((hasMode && tokens.Length == 2) || (!hasMode && tokens.Length == 1))
        {
          names.Add(ArgumentName + argIndex++);
        }
        else
        {
          // With a mode the name is the second token, otherwise the first; the remaining tokens
          // are the type, which may be made of several words.
          int nameIdx = hasMode ? 1 : 0;
          names.Add(tokens[nameIdx]);
        }
      }
      return string.Join(", ", names);
    }
    catch
    {
      return string.Empty;
    }
  }
}
