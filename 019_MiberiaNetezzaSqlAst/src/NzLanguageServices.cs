/*
 * Registers Netezza as a SQL dialect whose parent is the Postgres language services. It sets the
 * dialect name, comment syntax and line-end characters, and it describes its extra node kinds
 * through tagged-constant sets, a name list and a name-to-index map. The static constructor
 * creates the single Instance and then runs Init. The pretty-printer template is read once and
 * cached, and the printer is reset whenever the language set changes. The enums give the numeric
 * codes for Netezza keywords and type names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools.Matching;
#pragma warning disable CS8618
#nullable enable
namespace Miberia.Netezza.Sql.Ast {
  /// <summary>
  /// Int1 and Timespan carry the same numbers in Keyword, NzType and NzTypeAlias.
  /// </summary>
  public enum Keyword {
    DataVersionRetentionTime = 867,
    Distribute = 868,
    Int1 = 869,
    Organize = 870,
    Random = 871,
    Sameas = 872,
    Timespan = 873,
    LAST = 874,
  }
  public enum NzType {
    FIRST = 639,
    Int1 = 869,
    Timespan = 873,
  }
  public enum NzTypeAlias {
    FIRST = 621,
    Int1 = 869,
    Timespan = 873,
  }
  public enum Operator {
    LAST = 132,
  }
  public enum Punctuator {
    LAST = 2,
  }
  public partial class NzLanguageServices: Zenletia.Common.AST.LanguageServices {
    #region Overrides
    protected override string InitName => "Netezza";
    protected override ImmutableArray<string> InitLineCommentMarks()
      => ImmutableArray.Create("--");
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
      => ImmutableArray.Create(("/*", "*/"));
    protected override (string, string, string?) InitCommentedAstMarks()
      => ("--", "--", null);
    /// <summary>
    /// Lines may end at carriage return, line feed, NEL (U+0085), the line separator (U+2028) or
    /// the paragraph separator (U+2029).
    /// </summary>
    protected override EolFinder CreateEolFinder()
      => new EolFinder(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');
    [ExcludeFromCodeCoverage]
    static ref LanguageServices.LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageServices.LanguageSetup setup) {
      // The first eighteen sets each hold one tag. The last set groups ten of the compound tags
      // and leaves out ExternalTableOptions, DoubleDotIdentifier, SetCatalogStatement and Stat.
      int[][] compoundSets = new int[][] {
        [NzTaggedConstants.DataVersionRetentionTime],
        [NzTaggedConstants.DistributeOn],
        [NzTaggedConstants.DistributeOnHash],
        [NzTaggedConstants.DistributeOnRandom],
        [NzTaggedConstants.ExternalTableOnClause],
        [NzTaggedConstants.ExternalTableOptions],
        [NzTaggedConstants.ExternalTableSameas],
        [NzTaggedConstants.OrganizeOn],
        [NzTaggedConstants.OrganizeOnColumn],
        [NzTaggedConstants.OrganizeOnNone],
        [NzTaggedConstants.RowSecurity],
        [NzTaggedConstants.DoubleDotIdentifier],
        [NzTaggedConstants.SetCatalogStatement],
        [NzTaggedConstants.Stat],
        [NzTaggedConstants.Operator],
        [NzTaggedConstants.Punctuator],
        [NzTaggedConstants.TypeAliasKeyword],
        [NzTaggedConstants.Keyword],
        [
            NzTaggedConstants.DataVersionRetentionTime,
            NzTaggedConstants.DistributeOn,
            NzTaggedConstants.DistributeOnHash,
            NzTaggedConstants.DistributeOnRandom,
            NzTaggedConstants.ExternalTableOnClause,
            NzTaggedConstants.ExternalTableSameas,
            NzTaggedConstants.OrganizeOn,
            NzTaggedConstants.OrganizeOnColumn,
            NzTaggedConstants.OrganizeOnNone,
            NzTaggedConstants.RowSecurity
        ],
      };
      // Entries read as runs of a base tag, a count and then that many tags. For example, Atom is
      // followed by 4 and then Operator, Punctuator, TypeAliasKeyword and Keyword. Name is
      // followed by 1 and then DoubleDotIdentifier.
      int[] descendantsInfo = new int[] {
        SqlTaggedConstants.Atom, 0x4,
        NzTaggedConstants.Operator,
        NzTaggedConstants.Punctuator,
        NzTaggedConstants.TypeAliasKeyword,
        NzTaggedConstants.Keyword,
        SqlTaggedConstants.TypeAliasKeywordBase, 0x1, NzTaggedConstants.TypeAliasKeyword,
        SqlTaggedConstants.Keyword, 0x1, NzTaggedConstants.TypeAliasKeyword,
        SqlTaggedConstants.Compound, 0x4, NzTaggedConstants.ExternalTableOptions,
        NzTaggedConstants.DoubleDotIdentifier,
        NzTaggedConstants.SetCatalogStatement,
        NzTaggedConstants.Compound,
        SqlTaggedConstants.Name, 0x1, NzTaggedConstants.DoubleDotIdentifier,
        SqlTaggedConstants.Stat, 0x1, NzTaggedConstants.SetCatalogStatement,
        PgTaggedConstants.Stat, 0x1, NzTaggedConstants.Stat,
        SqlTaggedConstants.Stat, 0x1, NzTaggedConstants.Stat,
        SqlTaggedConstants.Compound, 0x1, NzTaggedConstants.Stat,
      };
      // Positions here line up with the indexes in compoundMap; for example, "OrganizeOn" is at
      // position 7 in both.
      string[] compoundNames = new string[] { 
        "DataVersionRetentionTime", 
        "DistributeOn", 
        "DistributeOnHash", 
        "DistributeOnRandom", 
        "ExternalTableOnClause", 
        "ExternalTableOptions", 
        "ExternalTableSameas", 
        "OrganizeOn", 
        "OrganizeOnColumn", 
        "OrganizeOnNone", 
        "RowSecurity",
        "DoubleDotIdentifier",
        "SetCatalogStatement", 
        "Stat", 
      };
      Dictionary<string, int> compoundMap = new() { 
        ["DataVersionRetentionTime"] = 0, 
        ["DistributeOn"] = 1, 
        ["DistributeOnHash"] = 2, 
        ["DistributeOnRandom"] = 3, 
        ["ExternalTableOnClause"] = 4, 
        ["ExternalTableOptions"] = 5, 
        ["ExternalTableSameas"] = 6, 
        ["OrganizeOn"] = 7, 
        ["OrganizeOnColumn"] = 8, 
        ["OrganizeOnNone"] = 9, 
        ["RowSecurity"] = 10, 
        ["DoubleDotIdentifier"] = 11, 
        ["SetCatalogStatement"] = 12, 
        ["Stat"] = 13, 
      };
        // Clearing setup to default first means any field not assigned below keeps its default
        // value.
        setup = default;
        setup.Parent = PgLanguageServices.Instance;
        setup.Extent = 2;
        setup.LastNodeType = 17;
        setup.CompoundSets = compoundSets;
        setup.DescendantsInfo = descendantsInfo;
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        setup.Prefix = "Nz";
        return ref setup;
    }
    [ExcludeFromCodeCoverage]
    static Nil Init() {
      // The work is done by this registration; Init returns a default Nil only so that it can run
      // as the initializer of InitToken.
      RegisterNonCompoundCount(4);
      return default;
    }
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
      => new NzTemplateReader();
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
      => template ??= ReadTemplate<Miberia.Netezza.Sql.Tools.PrettyPrinter.NzPrettyPrinter>("NzTemplate.pp");
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() {
      Miberia.Netezza.Sql.Tools.PrettyPrinter.NzPrettyPrinter.Reset();
    }
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter 
      => Miberia.Netezza.Sql.Tools.PrettyPrinter.NzPrettyPrinter.Instance;
    #endregion
    public static NzLanguageServices Instance;
    internal static Nil InitToken;
    static NzLanguageServices() {
      // Instance is assigned before Init runs, so it is already set while Init registers the
      // non-compound count.
      Instance = new NzLanguageServices();
      InitToken = Init();
    }
  }
}
#nullable restore
#pragma warning restore CS8618
