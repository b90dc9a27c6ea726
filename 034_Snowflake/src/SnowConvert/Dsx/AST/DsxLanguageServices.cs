/*
 * Configures the DSX language for the shared LanguageServices framework: its name, its lack of
 * comment syntax, its line-ending rules and the table of node types and node-type groups that the
 * framework uses to classify tree nodes. A static constructor creates the single Instance and then
 * registers the non-compound node count. Pretty printing is wired in through a template read from
 * a resource file and cached after the first read, plus a shared DsxPrettyPrinter that is reset
 * whenever the language set changes.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Dsx.Tools.PrettyPrinter;
namespace Snowflake.SnowConvert.Dsx.AST;

/// <summary>
/// Most entries come in start/end pairs, one pair per DSX section or block type; Begin, End,
/// Comment and Terminator stand alone.
/// </summary>
public enum Keyword {
  Begin,
  End,
  Header,
  HeaderEnd,
  DsJob,
  DsJobEnd,
  DsSharedContainer,
  DsSharedContainerEnd,
  DsExecJob,
  DsExecJobEnd,
  DsRoutines,
  DsRoutinesEnd,
  DsTableDefs,
  DsTableDefsEnd,
  DsParameterSets,
  DsParameterSetsEnd,
  DsStageTypes,
  DsStageTypesEnd,
  DsScript,
  DsScriptEnd,
  DsBpSource,
  DsBpSourceEnd,
  DsBpBinary,
  DsBpBinaryEnd,
  DsRecord,
  DsRecordEnd,
  DsSubRecord,
  DsSubRecordEnd,
  Comment,
  Terminator
}

/// <summary>
/// The three punctuation tokens that mark where terminator blocks start, end or are assigned.
/// </summary>
public enum Punctuator {
  EqualsTerminator,
  StartTerminator,
  EndTerminator
}



///<summary>
/// Includes all the configuration needed to process the languages supported by the system.
///</summary>
public class DsxLanguageServices : LanguageServices  {
/// <summary>
/// Identifier of the language being processed.
/// </summary>
  protected override string InitName { get { return "DSX"; } }

  /// <summary>
  /// DSX has no block or line comment syntax here, so both mark lists are empty and the
  /// commented-AST marks are all null.
  /// </summary>
  protected override ImmutableArray<(string, string)> InitBlockCommentMarks() { return ImmutableArray< (string, string) >.Empty; }
  protected override ImmutableArray<string> InitLineCommentMarks() { return ImmutableArray< string >.Empty; }
  protected override (string, string, string) InitCommentedAstMarks() { return (null, null, null); }

  /// <summary>
  /// Treats both carriage return and line feed as line-ending characters.
  /// </summary>
  protected override EolFinder CreateEolFinder() {
    return new EolFinder(true, true, new char[] { '\r', '\n' });
  }

  /// <summary>
  /// Out parameters are scoped by default; UnscopedRef is what lets the method return a ref to its
  /// own out parameter.
  /// </summary>
  [ExcludeFromCodeCoverage]
  static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup) {
    // Rows 0 to 16 each hold one compound tag in the same order as names and compoundMap, rows 17
    // to 20 hold the four token kinds, row 21 groups those four tokens, row 22 groups all
    // seventeen compound tags, and row 23 groups the eleven section-level tags.
    int[][] inSets = new int[][] { 
      new int[] { DsxTaggedConstants.BpBinary },
      new int[] { DsxTaggedConstants.BpSource },
      new int[] { DsxTaggedConstants.Comment },
      new int[] { DsxTaggedConstants.ExecJob },
      new int[] { DsxTaggedConstants.Header },
      new int[] { DsxTaggedConstants.Job },
      new int[] { DsxTaggedConstants.ParameterSets },
      new int[] { DsxTaggedConstants.Property },
      new int[] { DsxTaggedConstants.Record },
      new int[] { DsxTaggedConstants.Routines },
      new int[] { DsxTaggedConstants.Script },
      new int[] { DsxTaggedConstants.SharedContainer },
      new int[] { DsxTaggedConstants.StageTypes },
      new int[] { DsxTaggedConstants.SubRecord },
      new int[] { DsxTaggedConstants.TableDefs },
      new int[] { DsxTaggedConstants.TerminatorBlock },
      new int[] { DsxTaggedConstants.Unit },
      new int[] { DsxTaggedConstants.Ident },
      new int[] { DsxTaggedConstants.Keyword },
      new int[] { DsxTaggedConstants.Literal },
      new int[] { DsxTaggedConstants.Punctuator },
      new int[] { DsxTaggedConstants.Ident,DsxTaggedConstants.Keyword,DsxTaggedConstants.Literal,DsxTaggedConstants.Punctuator },
      new int[] { DsxTaggedConstants.BpBinary,DsxTaggedConstants.BpSource,DsxTaggedConstants.Comment,DsxTaggedConstants.ExecJob,DsxTaggedConstants.Header,DsxTaggedConstants.Job,DsxTaggedConstants.ParameterSets,DsxTaggedConstants.Property,DsxTaggedConstants.Record,DsxTaggedConstants.Routines,DsxTaggedConstants.Script,DsxTaggedConstants.SharedContainer,DsxTaggedConstants.StageTypes,DsxTaggedConstants.SubRecord,DsxTaggedConstants.TableDefs,DsxTaggedConstants.TerminatorBlock,DsxTaggedConstants.Unit },
      new int[] { DsxTaggedConstants.BpBinary,DsxTaggedConstants.BpSource,DsxTaggedConstants.ExecJob,DsxTaggedConstants.Header,DsxTaggedConstants.Job,DsxTaggedConstants.ParameterSets,DsxTaggedConstants.Routines,DsxTaggedConstants.Script,DsxTaggedConstants.SharedContainer,DsxTaggedConstants.StageTypes,DsxTaggedConstants.TableDefs }
     };
    int[] descendantsInfo = null;
    string[] names = new string[] {
      "BpBinary", "BpSource", "Comment", "ExecJob", "Header", "Job", "ParameterSets",
      "Property", "Record", "Routines", "Script", "SharedContainer", "StageTypes", "SubRecord",
      "TableDefs", "TerminatorBlock", "Unit"
    };
    // Maps each compound name to its row in inSets, for example "Job" to 5 and "Unit" to 16, so
    // the names must stay in the same order as the first seventeen rows.
    Dictionary<string, int> compoundMap = new Dictionary<string, int> {
      { "BpBinary", 0 }, { "BpSource", 1 }, { "Comment", 2 }, { "ExecJob", 3 }, { "Header", 4 }, { "Job", 5 }, { "ParameterSets", 6 },
      { "Property", 7 }, { "Record", 8 }, { "Routines", 9 }, { "Script", 10 }, { "SharedContainer", 11 }, { "StageTypes", 12 }, { "SubRecord", 13 },
      { "TableDefs", 14 }, { "TerminatorBlock", 15 }, { "Unit", 16 }
    };
    // LastNodeType 20 is the index of the last single-tag row (Punctuator), and Prefix "Dsx"
    // matches the prefix of the node class names.
    setup = new LanguageSetup {
      Parent = null, Extent = 0, LastNodeType = 20,
      CompoundSets = inSets, DescendantsInfo = descendantsInfo,
      CompoundNames = names, CompoundMap = compoundMap, Prefix = "Dsx"
    };

    return ref setup;
  }

  [ExcludeFromCodeCoverage]
  static Nil Init() {
    // The count 4 equals the number of token rows in inSets: Ident, Keyword, Literal and
    // Punctuator.
    LanguageServices.RegisterNonCompoundCount(4);
    return default;
  }

  public static DsxLanguageServices Instance;
  internal static Nil InitToken;

  /// <summary>
  /// Instance is assigned before Init runs, and storing Init's result in InitToken ties the
  /// registration call to static construction.
  /// </summary>
  static DsxLanguageServices() {
    Instance = new DsxLanguageServices();
    InitToken = Init();
  }

  [ExcludeFromCodeCoverage]
  protected override TemplateReader GetTemplateReader() { return new DsxTemplateReader(); }

  /// <summary>
  /// The null-coalescing assignment reads "DsxTemplate.pp" only on the first call and returns the
  /// cached template after that.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override SingleLanguageTemplate GetPrettyPrinterTemplate() { return template ??= base.ReadTemplate<DsxPrettyPrinter>("DsxTemplate.pp"); }

  /// <summary>
  /// Clears the shared pretty printer state whenever the framework reports a change to the language
  /// set.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override void OnLanguageSetUpdated() { Tools.PrettyPrinter.DsxPrettyPrinter.Reset(); }


  [ExcludeFromCodeCoverage]
  public override IPrettyPrinter PrettyPrinter { get { return DsxPrettyPrinter.Instance; } }
}
