/*
 * Declares the SMap keyword, punctuator and rule-kind enums, a set of bracket and dot string
 * constants, and the SMap LanguageServices singleton. The static constructor creates Instance and
 * then runs Init, so the non-compound count is registered once, when the class is first used. The
 * overrides supply the comment markers, the end-of-line characters, the template reader, a
 * pretty-printer template that is read once and cached, and a pretty-printer reset whenever the
 * language set changes. CreateLanguageSetup builds the table of compound tag sets, names and
 * indices.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SnowMapGrammar.Tools.PrettyPrinter;
using Miberia.Common.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
/// <summary>
/// Keyword and RuleKindEnum have the same four members.
/// </summary>
public enum Keyword {
  Field,
  Function,
  Package,
  Type,
}
public enum Punctuator {
  Arrow,
  Comma,
  Dot,
  LBracket,
  LPar,
  RBracket,
  RPar,
  SemiColon,
  Underscore,
}
public enum RuleKindEnum {
  Field,
  Function,
  Package,
  Type,
}
internal static class SMapAstConstants {
  public const string Dot = ".";
  public const string LBracket = "[";
  public const string RBracket = "]";
  public const string LPar = "(";
  public const string RPar = ")";
}
public partial class SMapLanguageServices : LanguageServices {

  public static SMapLanguageServices Instance;
  /// <summary>
  /// Holds the result of Init only so that the registration runs as part of static field
  /// initialization.
  /// </summary>
  internal static Nil InitToken;

  /// <summary>
  /// Instance is assigned before Init runs, so Instance is already set while the registration takes
  /// place.
  /// </summary>
  static SMapLanguageServices() {
    Instance = new SMapLanguageServices();
    InitToken = Init();
  }

  protected override string InitName => "SMap";

  protected override ImmutableArray<string> InitLineCommentMarks() {
    return ImmutableArray.Create("//");
  }

  protected override ImmutableArray<(string, string)> InitBlockCommentMarks() {
    return ImmutableArray.Create(("/*", "*/"));
  }

  /// <summary>
  /// Both line markers are "//", and the third value is null.
  /// </summary>
  protected override (string, string, string) InitCommentedAstMarks() => ("//", "//", null);

  protected override EolFinder CreateEolFinder() {
    // Lines can end at CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) or PARAGRAPH SEPARATOR
    // (U+2029).
    return new EolFinder(true, true, new char[] { '\r', '\n', '\u0085', '\u2028', '\u2029', });
  }

  [ExcludeFromCodeCoverage]
  private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup) {
    int[] aggregates = System.Array.Empty<int>();
    // The first fifteen entries hold one tag each. These are followed by a set of the six
    // token-like tags, a set of the nine node tags, and a set of the three suffix tags.
    int[][] compoundSets = new int[][] {
      new int[] { SMapTaggedConstants.FullName },
      new int[] { SMapTaggedConstants.FullNameSeq },
      new int[] { SMapTaggedConstants.OriginName },
      new int[] { SMapTaggedConstants.Rule },
      new int[] { SMapTaggedConstants.TargetName },
      new int[] { SMapTaggedConstants.Unit },
      new int[] { SMapTaggedConstants.DotNameSuffix },
      new int[] { SMapTaggedConstants.GenericSuffix },
      new int[] { SMapTaggedConstants.ParamSuffix },
      new int[] { SMapTaggedConstants.Keyword },
      new int[] { SMapTaggedConstants.Punctuator },
      new int[] { SMapTaggedConstants.Comma },
      new int[] { SMapTaggedConstants.Dot },
      new int[] { SMapTaggedConstants.Name },
      new int[] { SMapTaggedConstants.RuleKind },
      new int[] { SMapTaggedConstants.Keyword, SMapTaggedConstants.Punctuator, SMapTaggedConstants.Comma, SMapTaggedConstants.Dot, SMapTaggedConstants.Name, SMapTaggedConstants.RuleKind },
      new int[] { SMapTaggedConstants.FullName, SMapTaggedConstants.FullNameSeq, SMapTaggedConstants.OriginName, SMapTaggedConstants.Rule, SMapTaggedConstants.TargetName, SMapTaggedConstants.Unit, SMapTaggedConstants.DotNameSuffix, SMapTaggedConstants.GenericSuffix, SMapTaggedConstants.ParamSuffix },
      new int[] { SMapTaggedConstants.DotNameSuffix, SMapTaggedConstants.GenericSuffix, SMapTaggedConstants.ParamSuffix }
    };
    int[] descendantsInfo = null;
    // The names are in the same order as the indices in compoundMap (0 to 8). Adding a compound
    // means adding it in the same position in both tables.
    string[] compoundNames = new string[] {
      "FullName",
      "FullNameSeq",
      "OriginName",
      "Rule",
      "TargetName",
      "Unit",
      "DotNameSuffix",
      "GenericSuffix",
      "ParamSuffix"
    };
    System.Collections.Generic.Dictionary<string, int> compoundMap = new System.Collections.Generic.Dictionary<string, int>() {
      {"FullName", 0},
      {"FullNameSeq", 1},
      {"OriginName", 2},
      {"Rule", 3},
      {"TargetName", 4},
      {"Unit", 5},
      {"DotNameSuffix", 6},
      {"GenericSuffix", 7},
      {"ParamSuffix", 8},
    };
    setup = new LanguageServices.LanguageSetup {
      Parent = null,
      Extent = 0,
      LastNodeType = 14,
      CompoundSets = compoundSets,
      DescendantsInfo = descendantsInfo,
      CompoundNames = compoundNames,
      CompoundMap = compoundMap,
      Prefix = "SMap",
    };
    // This returns a reference to the out parameter, which the UnscopedRef attribute on setup
    // allows.
    return ref setup;
  }

  [ExcludeFromCodeCoverage]
  private static Nil Init() {
    LanguageServices.RegisterNonCompoundCount(6);
    return default(Nil);
  }
  [ExcludeFromCodeCoverage]
  protected override TemplateReader GetTemplateReader() {
    return new SMapTemplateReader();
  }
  [ExcludeFromCodeCoverage]
  public override SingleLanguageTemplate GetPrettyPrinterTemplate() {
    // The ??= operator reads SMapTemplate.pp only on the first call, and later calls return the
    // cached template.
    return template ??= ReadTemplate<SMapPrettyPrinter>("SMapTemplate.pp");
  }
  [ExcludeFromCodeCoverage]
  protected override void OnLanguageSetUpdated() {
    // Resets the shared pretty printer whenever the language set is updated.
    SMapPrettyPrinter.Reset();
  }
  [ExcludeFromCodeCoverage]
  public override IPrettyPrinter PrettyPrinter => SMapPrettyPrinter.Instance;
}
}
