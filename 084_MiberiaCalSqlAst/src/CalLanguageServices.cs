/*
 * Declares the Cal SQL dialect as an extension of the ANSI SQL language services. It sets the
 * dialect's extra keywords, comment syntax, line terminators and pretty printer. It also builds
 * the tables that place its four compound node kinds in the parent SQL node hierarchy. A single
 * instance is created in the static constructor, which then runs Init once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Tools.PrettyPrinter;
using Miberia.Common.Text;
using static Miberia.AnsiSql.AST.SqlLanguageServices;

namespace Miberia.Cal.Sql.Ast
{
  /// <summary>
  /// LAST is one past the final keyword. Operator and Punctuator declare no members, so their LAST
  /// is 0.
  /// </summary>
  public enum Keyword { 
    Plan = 649,
    Json_value = 650, 
    LAST = 651 }

  public enum Operator { 
    LAST = 0 }

  public enum Punctuator { 
    LAST = 0 }

  public class CalLanguageServices : LanguageServices
  {
    protected override string InitName {
      get { return "CalciteSql"; }
    }


    protected override ImmutableArray<string> InitLineCommentMarks() {
      return ImmutableArray.Create<string>(
        "--"
      );
    }

    protected override ImmutableArray<(string, string)> InitBlockCommentMarks() {
      return ImmutableArray.Create<(string, string)>(
        ("/*", "*/")
      );
    }

    /// <summary>
    /// Commented AST text is marked with -- at both start and end, and no per-line mark is used.
    /// </summary>
    protected override (string, string, string?) InitCommentedAstMarks() {
      return (
        "--" //Start
        , "--" //End
        , null //Line
      );
    }

    /// <summary>
    /// Besides CR and LF, the Unicode next-line, line separator and paragraph separator characters
    /// also end a line.
    /// </summary>
    protected override EolFinder CreateEolFinder()
    {
      return new EolFinder(true, true, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
    }

    /// <summary>
    /// Returns a reference to the caller's out variable, which UnscopedRef permits, so the setup is
    /// filled in place rather than returned by value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
      [ExcludeFromCodeCoverage]
      static int[] BuildEmptySet() { return Array.Empty<int>(); }

      // Holds one single-element set for each Cal tag, followed by an empty set.
      int[][] compundSets = [
        [CalTaggedConstants.ArrayDataType],
        [CalTaggedConstants.Explain],
        [CalTaggedConstants.JsonValueFunction],
        [CalTaggedConstants.Stat],
        [CalTaggedConstants.Keyword],
        [CalTaggedConstants.Operator],
        [CalTaggedConstants.Punctuator],
        BuildEmptySet()
      ];

      // Each parent tag is followed by a count and then that many child tags. For example, Atom is
      // followed by 3 and then Keyword, Operator and Punctuator, while Compound is followed by 5.
      // Every count must match the tags after it.
      int[] infos = [
        SqlTaggedConstants.Atom,
          3,
          CalTaggedConstants.Keyword,
          CalTaggedConstants.Operator,
          CalTaggedConstants.Punctuator,
        SqlTaggedConstants.DataType,
          1,
          CalTaggedConstants.ArrayDataType,
        SqlTaggedConstants.Compound,
          5,
          CalTaggedConstants.ArrayDataType,
          CalTaggedConstants.Explain,
          CalTaggedConstants.JsonValueFunction,
          CalTaggedConstants.Stat,
          CalTaggedConstants.Compound,
        SqlTaggedConstants.Explain,
          1,
          CalTaggedConstants.Explain,
        SqlTaggedConstants.Stat,
          2,
          CalTaggedConstants.Explain,
          CalTaggedConstants.Stat,
        SqlTaggedConstants.Expr,
          1,
          CalTaggedConstants.JsonValueFunction
      ];

      // Names are indexed by position, and compoundMap maps each name back to that same index, so
      // both must change together.
      string[] compoundNames = [
        "ArrayDataType",
        "Explain",
        "JsonValueFunction",
        "Stat"
      ];
      var compoundMap = new Dictionary<string, int>() {
        ["ArrayDataType"] = 0,
        ["Explain"] = 1,
        ["JsonValueFunction"] = 2,
        ["Stat"] = 3
      };


      setup = default;
      // The ANSI SQL services instance is the parent, so this dialect is set up on top of it.
      setup.Parent = SqlLanguageServices.Instance;
      setup.Extent = 1;
      setup.LastNodeType = 6;
      setup.CompoundSets = compundSets;
      setup.DescendantsInfo = infos;
      setup.CompoundNames = compoundNames;
      setup.CompoundMap = compoundMap;
      setup.Prefix = "Cal";
      return ref setup;
    }

    [ExcludeFromCodeCoverage]
    private static Nil Init() {
      LanguageServices.RegisterNonCompoundCount(3);

      return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() {
      return new CalTemplateReader();
    }

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() {
      // The template is read from CalTemplate.pp on first use and cached in template, so later
      // calls return the same object.
      return template ??= ReadTemplate<CalPrettyPrinter>("CalTemplate.pp");
    }

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
      CalPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter
    {
      get { return CalPrettyPrinter.Instance; }
    }

    public static CalLanguageServices Instance;
    internal static Nil InitToken;

    /// <summary>
    /// Instance is assigned before Init runs. Storing Init's result in InitToken makes the
    /// registration happen once, as part of type initialization.
    /// </summary>
    static CalLanguageServices()
    {
      Instance = new CalLanguageServices();
      InitToken = Init();
    }

  }
}
