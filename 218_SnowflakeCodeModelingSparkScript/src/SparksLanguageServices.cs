using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;

namespace Snowflake.CodeModeling.Spark.Script.AST;

using Zenletia.Common;

/// <summary>A Sparks script language service.</summary>
public partial class SparksLanguageServices : LanguageServices
{
  ////-----------------------------------------------------------------------------
  //// Lexical information providers
  ////-----------------------------------------------------------------------------

  ////<summary>Gets the language name.</summary>
  protected override string InitName => "Sparkscripts";

  ////<summary>Gets the list of line comment marks.</summary>
  protected override ImmutableArray<string> InitLineCommentMarks()
  {
    return ImmutableArray.Create<string>("--");
  }

  ////<summary>Gets the list of block comment marks.</summary>
  protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
  {
    return ImmutableArray.Create<(string start, string end)>(("/*", "*/"));
  }

  ////<summary>Gets the configuration for translation of comments into AST.</summary>
  protected override (string, string, string) InitCommentedAstMarks()
  {
    return ("--", "--", default);
  }

  /// <inheritdoc/>
  protected override EolFinder CreateEolFinder()
  {
    // The end-of-line characters are CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH
    // SEPARATOR (U+2029).
    return new EolFinder(true, false, new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });
  }
  ////-----------------------------------------------------------------------------
  //// Grammar static information generators
  ////-----------------------------------------------------------------------------

  [ExcludeFromCodeCoverage]
  static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
  {
    // The first ten entries are singleton sets: three compound kinds, then seven token kinds.
    // These are followed by group sets, among them the atom group, all compounds and the two
    // statement kinds. They mirror the groups in SparksTemplateReader.
    var nativeSets = new[] {
        new[] { SparksTaggedConstants.EmptyStat },
        new[] { SparksTaggedConstants.StatWithTermination },
        new[] { SparksTaggedConstants.Unit },

        new[] { SparksTaggedConstants.Comma },
        new[] { SparksTaggedConstants.Ident },
        new[] { SparksTaggedConstants.Keyword },
        new[] { SparksTaggedConstants.Literal },
        new[] { SparksTaggedConstants.Operator },
        new[] { SparksTaggedConstants.Punctuator },
        new[] { SparksTaggedConstants.Whitespace },

        Array.Empty<int>(),

        new[] { SparksTaggedConstants.Punctuator, SparksTaggedConstants.Comma, SparksTaggedConstants.Ident, SparksTaggedConstants.Keyword, SparksTaggedConstants.Literal, SparksTaggedConstants.Operator },

        Array.Empty<int>(),

        new[] { SparksTaggedConstants.EmptyStat, SparksTaggedConstants.StatWithTermination, SparksTaggedConstants.Unit },
        new[] { SparksTaggedConstants.EmptyStat, SparksTaggedConstants.StatWithTermination },
      };
    // No descendants table is supplied, so DescendantsInfo is set to null.
    int[] descendants = null;
    // The order of compNames must agree with the indices in compMap (0, 1, 2), or name and index
    // lookups would disagree.
    var compNames = new[] {
        "EmptyStat",
        "StatWithTermination",
        "Unit",
      };
    var compMap = new Dictionary<string, int> {
        ["EmptyStat"] = 0,
        ["StatWithTermination"] = 1,
        ["Unit"] = 2,
      };
    // The with-expression starts from a default LanguageSetup, so every field not listed here
    // keeps its default value.
    setup = default(LanguageSetup) with
    {
      Parent = SqlLanguageServices.Instance,
      Extent = 1,
      LastNodeType = 9,
      CompoundSets = nativeSets,
      DescendantsInfo = descendants,
      CompoundNames = compNames,
      CompoundMap = compMap,
      Prefix = "Sparks",
    };
    // Returns a reference to the out parameter itself, which the UnscopedRef attribute allows.
    return ref setup;

  }

  [ExcludeFromCodeCoverage]
  static Nil Init()
  {
    // Registers seven non-compound kinds, the same number as the token-kind singleton sets in the
    // setup.
    RegisterNonCompoundCount(7);

    return default;
  }

  ////-----------------------------------------------------------------------------
  //// Global language setup
  ////-----------------------------------------------------------------------------

  ////<summary>Gets the template reader for the language.</summary>
  [ExcludeFromCodeCoverage]
  protected override TemplateReader GetTemplateReader()
  {
    return new SparksTemplateReader();
  }

  ////<summary>Gets the pretty-printer template.</summary>
  [ExcludeFromCodeCoverage]
  public override SingleLanguageTemplate GetPrettyPrinterTemplate()
  {
    // The template is read on the first call only, and later calls return the cached value from
    // ??=.
    return template ??= ReadTemplate<Snowflake.CodeModeling.Spark.Script.Tools.PrettyPrinter.SparksPrettyPrinter>("SparksTemplate.pp");
  }

  ////<summary>Resets the pretty-printer when the language setup is updated.</summary>
  [ExcludeFromCodeCoverage]
  protected override void OnLanguageSetUpdated()
  {
    Snowflake.CodeModeling.Spark.Script.Tools.PrettyPrinter.SparksPrettyPrinter.Reset();
  }

  ////<summary>Shared pretty-printer engine instance.</summary>
  [ExcludeFromCodeCoverage]
  public override IPrettyPrinter PrettyPrinter => Snowflake.CodeModeling.Spark.Script.Tools.PrettyPrinter.SparksPrettyPrinter.Instance;

  ////-----------------------------------------------------------------------------
  //// Unique language service instance
  ////-----------------------------------------------------------------------------

  static SparksLanguageServices()
  {
    // Instance is assigned before Init runs, so Instance is already set when Init executes inside
    // the static constructor.
    Instance = new SparksLanguageServices();
    InitToken = Init();
  }
}
