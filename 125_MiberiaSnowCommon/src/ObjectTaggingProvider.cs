/*
 * Builds the JSON metadata text that is attached to generated objects as a COMMENT clause. The
 * constructor fills the template twice, once for regular objects and once for UDFs, and caches
 * both results. Each fill inserts the app version parts, the component, the date, the email domain
 * and the migration id. When a context supplies extra comments, the dictionary is turned into JSON
 * members that go in front of the fixed ones, and the template is filled again. The resulting text
 * is wrapped as a SQL literal inside a comment clause. The UDF variant returns that clause already
 * printed as a string.
 */
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

[Export(typeof(IObjectTaggingProvider))]
public class ObjectTaggingProvider : IObjectTaggingProvider
{
  /// <summary>
  /// Groups 1 and 2 take the first two digit runs and group 3 takes the rest, so "2.5.13-beta"
  /// gives "2", "5" and "13-beta".
  /// </summary>
  const string AppVersionRegex = @"(\d+).(\d+).(.*)";
  /// <summary>
  /// &lt;AdditionalComments&gt; sits right after the opening brace, so any inserted members must
  /// end with ", " to stay valid JSON. Major and minor are unquoted, so they must be numeric text.
  /// </summary>
  const string Template =
@"{
    <AdditionalComments>""origin"": ""sf_sc"",
    ""name"": ""snowconvert"",
    ""version"": {
        ""major"": <SnowConvertMajorVersion>,
        ""minor"": <SnowConvertMinorVersion>,
        ""patch"": ""<SnowConvertPatchVersion>""
    },
    ""attributes"": {
        ""component"": ""<Component>"",
        ""convertedOn"": ""<ConversionDate>"",
        ""domain"": ""<Domain>"",
        ""migrationid"": ""<MigrationId>""
    }
}";

  /// <summary>
  /// The default object comment and the UDF comment are built once in the constructor, so their
  /// conversion date is fixed at construction time.
  /// </summary>
  string comment;
  string udfComment;
  private readonly SourceLanguage language;
  private readonly IMigrationDataService migrationDataService;
  private readonly IDateTimeProvider dateTimeProvider;
  private readonly string email;
  private readonly SqlEmit sqlEmit = SqlEmit.Instance;
  private readonly SfEmit sfEmit = SfEmit.Instance;

  [ImportingConstructor]
  public ObjectTaggingProvider([Import(AllowDefault = true)]
                               SourceLanguage language,
                               [Import(AllowDefault = true)]
                               IDateTimeProvider dateTimeProvider,
                               [Import("OwnerEmail")]
                               string email,
                               IMigrationDataService migrationDataService)
  {
    this.language = language;
    this.migrationDataService = migrationDataService;
    this.dateTimeProvider = dateTimeProvider;
    this.email = email;

    // Both defaults are built eagerly, so AppVersion, MigrationId and the email must already be
    // usable when MEF constructs this export.
    comment = BuildComment();
    udfComment = BuildComment(true);
  }

  public SfCommentClause GetObjectTagComment(IObjectTaggingContext context)
  {
    if (context.ShouldObjectBeTagged())
    {
      return GetObjectTagComment(context.AdditionalComments);
    }

    return null;
  }

  private static string EnsureJsonStringLiteral(string value)
  {
    if (string.IsNullOrEmpty(value))
    {
      return JsonSerializer.Serialize(string.Empty);
    }

    var trimmed = value.Trim();
    var json = trimmed.Length >= 2 && trimmed[0] == '"' && trimmed[^1] == '"'
                 ? trimmed
                 : JsonSerializer.Serialize(value);

    const string EscapePattern = @"(?<!\\)\\(n|t|b|r|f|u0022)";
    return Regex.Replace(json, EscapePattern, m => "\\" + m.Value);
  }

  public SfCommentClause GetObjectTagComment(IReadOnlyDictionary<string, IList<string>> additionalComments)
  {
    // The cached default is used only when there are no extra comments. Otherwise the whole
    // template is filled again, which also takes a fresh date.
    var commentText = additionalComments != null && additionalComments.Count > 0
                        ? BuildComment(additionalComments: ProcessAdditionalComments(additionalComments))
                        : comment;

    // Clear the consumed metadata so it is not emitted again elsewhere.
    if (additionalComments is Dictionary<string, IList<string>> mutable)
    {
      // Only a concrete Dictionary is cleared. Any other read-only implementation is left
      // untouched.
      mutable.Clear();
    }

    return sfEmit.CommentClause(sqlEmit.LiteralExpr(commentText), true);
  }

  /// <summary>
  /// Appends the tag comment as one more DDL option to <paramref name="ddlOptions"/> when the context's
  /// object is to be tagged. (Added: the interface requires it and this class lacked it.)
  /// </summary>
  public void AddObjectTagCommentAsDdlOption<TDdlOption>(IList<TDdlOption> ddlOptions, IObjectTaggingContext context)
    where TDdlOption : ISqlDdlOption
  {
    // The overload returns null when the object should not be tagged, and the type pattern fails
    // on null. So nothing is added in that case, and nothing is added either when the clause is
    // not a TDdlOption.
    if (GetObjectTagComment(context) is TDdlOption tagComment)
    {
      ddlOptions.Add(tagComment);
    }
  }

  public string GetObjectUdfTagComment()
  {
    // Uses the cached UDF text and returns it as printed code rather than as an AST clause.
    return CommonUtils.PrettyPrint(sfEmit.CommentClause(sqlEmit.LiteralExpr(udfComment), true), null, true);
  }

  private string BuildComment(bool isUdf = false, string additionalComments = "")
  {
    var tag = Template;
    var regex = new Regex(AppVersionRegex);
    var matches = regex.Match(migrationDataService.AppVersion);
    // The component is "udf" for UDFs and otherwise the lower-cased SourceLanguage enum name.
    var component = isUdf ? "udf" : language.ToString().ToLower();

    // The final replaces remove CR and LF and every run of three spaces, so a four-space indent
    // shrinks to one space. These replaces also act on the substituted values. The "/" in
    // "MM/dd/yyyy" is .NET's culture date separator.
    return tag.Replace("<AdditionalComments>", additionalComments)
              .Replace("<SnowConvertMajorVersion>", matches.Groups.Values.ElementAt(1).Value)
              .Replace("<SnowConvertMinorVersion>", matches.Groups.Values.ElementAt(2).Value)
              .Replace("<SnowConvertPatchVersion>", matches.Groups.Values.ElementAt(3).Value)
              .Replace("<Component>", component)
              .Replace("<ConversionDate>", (dateTimeProvider?.GetDateTime() ?? DateTime.Now).ToString("MM/dd/yyyy"))
              .Replace("<Domain>", GetDomain())
              .Replace("<MigrationId>", migrationDataService.MigrationId)
              .Replace("\n", string.Empty)
              .Replace("\r", string.Empty)
              .Replace("   ", string.Empty);
  }

  /// <summary>
  /// Returns the first dot-separated label of the host part, so a host of "x.y.z" yields "x". An
  /// email that does not match the pattern yields an empty domain.
  /// </summary>
  private string GetDomain()
  {
    var pattern = @"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}$";
    var reg = new Regex(pattern);
    if (!reg.IsMatch(email))
    {
      return string.Empty;
    }

    return email.Split('@')[1].Split('.')[0];
  }

  private string ProcessAdditionalComments(IReadOnlyDictionary<string, IList<string>> additionalComments)
  {
    if (additionalComments == null || additionalComments.Count == 0)
    {
      return string.Empty;
    }

    var attributeParts = BuildAttributeParts(additionalComments);
    if (attributeParts.Count <= 0)
    {
      return string.Empty;
    }

    // The trailing ", " lets the joined members sit directly before the "origin" member in the
    // template.
    return string.Join(", ", attributeParts) + ", ";
  }

  private List<string> BuildAttributeParts(IReadOnlyDictionary<string, IList<string>> additionalComments)
  {
    var attributeParts = new List<string>();
    // Members appear in the dictionary's enumeration order.
    foreach (var kv in additionalComments)
    {
      var formatted = FormatAttribute(kv.Key, kv.Value);
      if (!string.IsNullOrEmpty(formatted))
      {
        attributeParts.Add(formatted);
      }
    }

    return attributeParts;
  }

  /// <summary>
  /// Three cases apply. With no non-blank values the result is key: "". With one non-blank value,
  /// no blanks and a key other than "PuPr Feature:", it is a scalar string. In every other case it
  /// is an array of the distinct non-blank values followed by one "" if any blanks were present.
  /// For example, values ["a","a",""] give "k": ["a", ""], and null values give "k": "".
  /// </summary>
  private string FormatAttribute(string key, IList<string> values)
  {
    // Serializing the key adds the surrounding quotes and escapes any quote characters inside it.
    var serializedKey = JsonSerializer.Serialize(key);
    var nonBlankValues = (values ?? new List<string>()).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();
    var hasBlanks = (values ?? new List<string>()).Any(v => string.IsNullOrEmpty(v));
    var isPuPr = string.Equals(key, "PuPr Feature:", StringComparison.Ordinal);

    if (nonBlankValues.Count == 0)
    {
      return serializedKey + ": " + JsonSerializer.Serialize(string.Empty);
    }

    // A single non-blank value without blanks (outside PuPr) is emitted as a scalar string.
    if (!isPuPr && nonBlankValues.Count == 1 && !hasBlanks)
    {
      var single = EnsureJsonStringLiteral(nonBlankValues[0]);
      return serializedKey + ": " + single;
    }

    // Array case: emit each distinct value, then a trailing "" element if blanks were present.
    var elements = nonBlankValues.Select(v => EnsureJsonStringLiteral(v));
    if (hasBlanks)
    {
      elements = elements.Concat(new List<string>() { JsonSerializer.Serialize(string.Empty) });
    }

    var joined = string.Join(", ", elements);
    return serializedKey + ": [" + joined + "]";
  }
}
