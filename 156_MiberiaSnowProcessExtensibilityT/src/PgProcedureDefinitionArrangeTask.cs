/*
 * Rewrites a CREATE PROCEDURE or FUNCTION whose body is a single-quoted string so that the body is
 * dollar-quoted instead. Only procedure objects reach it through TransformContent, and other
 * object types go to the base class. A statement that already has a body opened with AS $$ is
 * returned unchanged. Otherwise, for each match outside a comment, doubled quotes are turned back
 * into single ones and any inner $$...$$ strings become quoted literals, since an inner $$ would
 * close the new body.
 */
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Task that transforms procedure definitions in SQL code.
/// Handles patterns like:
/// CREATE OR REPLACE PROCEDURE procedure_name()
///   LANGUAGE plpgsql
///   AS 'body_content';
/// Becomes:
/// CREATE OR REPLACE PROCEDURE procedure_name()
///   LANGUAGE plpgsql
///   AS $$ body_content $$;
/// </summary>
[Export("PostgreSQL", typeof(IPreProcessTask))]
[Export("Greenplum", typeof(IPreProcessTask))]
[Export("Netezza", typeof(IPreProcessTask))]
[Export("RedShift", typeof(IPreProcessTask))]
public class PgProcedureDefinitionArrangeTask : PgBaseCodePreparationTask
{
  [ImportingConstructor]
  public PgProcedureDefinitionArrangeTask(IScriptFileClassifier scriptFileClassifier)
    : base(scriptFileClassifier)
  {
  }

  private static readonly Regex DollarQuotedBodyPattern = new Regex(
    @"CREATE\s+(OR\s+REPLACE\s+)?(PROCEDURE|FUNCTION)\b.*?\bAS\s+\$\$",
    RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

  /// <summary>
  /// The prefix steps over quoted literals, including '' escapes, so it stops only at the AS ' that
  /// opens the body. The definition allows '' pairs, and the suffix runs to the first semicolon.
  /// </summary>
  private static readonly Regex ProcedureDefinitionPattern = new Regex(
    @"(?<prefix>CREATE\s+(OR\s+REPLACE\s+)?(PROCEDURE|FUNCTION)\s+(?:(?!\s+AS\s+')(?:[^']|'[^']*(?:''[^']*)*'))+)\s+AS\s+'(?<definition>(?:[^']|'')*)'(?<suffix>[^;]*);",
    RegexOptions.Compiled | RegexOptions.IgnoreCase);

  private static readonly Regex DollarQuotedPattern = new Regex(
    @"\$\$(?<content>(?:(?!\$\$).)*)\$\$",
    RegexOptions.Compiled | RegexOptions.Singleline);

  private static readonly Regex EscapedQuotePattern = new Regex(
    @"\$\$(?:(?!\$\$).)*\$\$|''",
    RegexOptions.Compiled | RegexOptions.Singleline);

  public string TransformProcedureDefinitions(string code)
  {
    if (DollarQuotedBodyPattern.IsMatch(code))
    {
      return code;
    }

    var commentRanges = FindCommentRanges(code);

    var result = ProcedureDefinitionPattern.Replace(code, match =>
    {
      if (IsInsideComment(match.Index, commentRanges))
      {
        return match.Value;
      }

      string prefix = match.Groups["prefix"].Value;
      string definition = match.Groups["definition"].Value;
      string suffix = match.Groups["suffix"].Value;

      // Unescaping runs first, so '' inside $$...$$ spans survives and stays a valid escape once
      // those spans become single-quoted; SELECT ''a''; x := $$it''s$$ becomes SELECT 'a'; x :=
      // 'it''s'.
      definition = UnescapeQuotesOutsideDollarStrings(definition);
      definition = TransformDollarQuotedStrings(definition);

      return $"{prefix} AS $$ {definition} $${suffix};";
    });

    return result;
  }

  protected override string TransformContent(SqlTopLevelObjectInformation obj)
  {
    if (obj.ObjectType != "procedure")
    {
      return base.TransformContent(obj);
    }

    // Any exception from the regex work is logged, and the statement is kept as it was.
    try
    {
      return TransformProcedureDefinitions(obj.Statement);
    }
    catch (Exception e)
    {
      Logger?.LogError(e, "Error processing file: " + obj.FullObjectName);
      return obj.Statement;
    }
  }

  private static string UnescapeQuotesOutsideDollarStrings(string text)
  {
    return EscapedQuotePattern.Replace(text, match =>
    {
      return match.Value.StartsWith("$$") ? match.Value : "'";
    });
  }

  private static string TransformDollarQuotedStrings(string code)
  {
    return DollarQuotedPattern.Replace(code, match =>
    {
      string content = match.Groups["content"].Value;
      return "'" + content + "'";
    });
  }
}
