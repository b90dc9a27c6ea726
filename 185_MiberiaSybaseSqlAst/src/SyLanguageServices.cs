/*
 * Describes the Sybase SQL dialect to the shared language-service framework by overriding
 * LanguageServices hooks for its name, comment markers, line ends, template reader and pretty
 * printer. A static builder fills a LanguageSetup with tag tables: compound sets, a flat
 * descendants list keyed by SQL and T-SQL base tags, and parallel name and index tables. The setup
 * names TSqlLanguageServices as its parent and "Sy" as its prefix. The static constructor creates
 * the single Instance and then runs Init, which registers a count of non-compound sets, and
 * InitToken keeps Init's result so that touching it forces that setup. The pretty-printer template
 * is read once and cached, and a language-set update resets the printer.
 */
using Zenletia.Common.AST;

using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using DiagnosticsCommon = System.Diagnostics;

using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

using Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.Sql.Tools;
using Miberia.Sybase.Sql.Tools.PrettyPrinter;

#pragma warning disable 8605


namespace Miberia.Sybase.Sql.Ast;

/// <summary>
/// Overrides supply the Sybase name, comment syntax, line ends and printing pieces, and the setup
/// built below names TSqlLanguageServices as the parent.
/// </summary>
public class SyLanguageServices : LanguageServices
{
    protected override string InitName => "SybaseSQL";

    /// <summary>
    /// Only one line-comment marker is listed, the same marker used by both string slots of
    /// InitCommentedAstMarks.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks()
        => ImmutableArray.Create("--");

    /// <summary>
    /// Only one open/close pair is listed for block comments.
    /// </summary>
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        => ImmutableArray.Create(("/*", "*/"));

    /// <summary>
    /// Both string slots use the line-comment marker "--" and the third, nullable slot is left
    /// null.
    /// </summary>
    protected override (string, string, string?) InitCommentedAstMarks()
        => ("--", "--", null);

    /// <summary>
    /// Besides CR and LF, text ending in any of the three Unicode separators named above also
    /// counts as a line end for this dialect.
    /// </summary>
    protected override EolFinder CreateEolFinder() 
        // 0x0085 [NEL], 0x2028 [LS], 0x2029 [PS]
        => new EolFinder(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');

    /// <summary>
    /// Builds the dialect tables into the caller's variable and returns a ref to that same
    /// variable. [UnscopedRef] is what lets the out parameter be returned by reference, since out
    /// parameters are otherwise scoped to the method. The body is pure table data and is left out
    /// of coverage.
    /// </summary>
    [ExcludeFromCodeCoverage]

    static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // Each entry is a set of tags. The first 56 are single-tag sets in the same order as
        // compoundNames, so index 34 is {DmlTableFactor} and compoundNames[34] is
        // "DmlTableFactor". The next 14 single sets hold keyword, operator and punctuator tags.
        // The last three group related tags, such as Operator with BinaryOperator and Punctuator,
        // or the two table-version names. Inserting or reordering an early entry shifts every
        // later index and breaks the match with compoundNames and compoundMap.
        var compoundSets = new int[][]{
            new int[]{SyTaggedConstants.ObjectName},
            new int[]{SyTaggedConstants.AtLocation},
            new int[]{SyTaggedConstants.CompositePartitioningScheme},
            new int[]{SyTaggedConstants.Current},
            new int[]{SyTaggedConstants.CurrentRemoteUser},
            new int[]{SyTaggedConstants.CurrentTimestamp},
            new int[]{SyTaggedConstants.HashPartitioningScheme},
            new int[]{SyTaggedConstants.InDbSpace},
            new int[]{SyTaggedConstants.IqUniqueConstraint},
            new int[]{SyTaggedConstants.LastUser},
            new int[]{SyTaggedConstants.Lock},
            new int[]{SyTaggedConstants.PartitionBy},
            new int[]{SyTaggedConstants.PartitionSubpartitionOption},
            new int[]{SyTaggedConstants.PartitionElement},
            new int[]{SyTaggedConstants.RangePartitionDeclaration},
            new int[]{SyTaggedConstants.RangePartitioningScheme},
            new int[]{SyTaggedConstants.RLV},
            new int[]{SyTaggedConstants.WithTableOption},
            new int[]{SyTaggedConstants.CreateVariable},
            new int[]{SyTaggedConstants.DropVariable},
            new int[]{SyTaggedConstants.ByteOrderMark},
            new int[]{SyTaggedConstants.CommentsIntroducedBy},
            new int[]{SyTaggedConstants.DelimitedBy},
            new int[]{SyTaggedConstants.Encoding},
            new int[]{SyTaggedConstants.EscapeCharacter},
            new int[]{SyTaggedConstants.Escapes},
            new int[]{SyTaggedConstants.Format},
            new int[]{SyTaggedConstants.HexadecimalOnOff},
            new int[]{SyTaggedConstants.Quote},
            new int[]{SyTaggedConstants.Quotes},
            new int[]{SyTaggedConstants.RowDelimitedBy},
            new int[]{SyTaggedConstants.Skip},
            new int[]{SyTaggedConstants.Strip},
            new int[]{SyTaggedConstants.ContainsExpression},
            new int[]{SyTaggedConstants.DmlTableFactor},
            new int[]{SyTaggedConstants.ForceIndex},
            new int[]{SyTaggedConstants.KeyJoin},
            new int[]{SyTaggedConstants.NoneTableVersionName},
            new int[]{SyTaggedConstants.OldFinalTableVersionName},
            new int[]{SyTaggedConstants.OpenStringTableFactor},
            new int[]{SyTaggedConstants.ScanningOption},
            new int[]{SyTaggedConstants.MessageClientDestination},
            new int[]{SyTaggedConstants.MessageClientType},
            new int[]{SyTaggedConstants.MessageConsoleDestination},
            new int[]{SyTaggedConstants.MessageDebugOnly},
            new int[]{SyTaggedConstants.MessageDestination},
            new int[]{SyTaggedConstants.MessageLogDestination},
            new int[]{SyTaggedConstants.MessageStatement},
            new int[]{SyTaggedConstants.CommentOnForeignKey},
            new int[]{SyTaggedConstants.Delete},
            new int[]{SyTaggedConstants.FirstClause},
            new int[]{SyTaggedConstants.Into},
            new int[]{SyTaggedConstants.SetTemporaryOptionStatement},
            new int[]{SyTaggedConstants.StartAt},
            new int[]{SyTaggedConstants.Stat},
            new int[]{SyTaggedConstants.TopClause},
            new int[]{SyTaggedConstants.BinaryOperator},
            new int[]{SyTaggedConstants.CurrentValueKeyword},
            new int[]{SyTaggedConstants.FileValueKeyword},
            new int[]{SyTaggedConstants.LockTypeKeyword},
            new int[]{SyTaggedConstants.MessageLogTypeKeyword},
            new int[]{SyTaggedConstants.MessageTypeKeyword},
            new int[]{SyTaggedConstants.ObjectNameKeyword},
            new int[]{SyTaggedConstants.Operator},
            new int[]{SyTaggedConstants.PartitionSubpartitionKeyword},
            new int[]{SyTaggedConstants.Punctuator},
            new int[]{SyTaggedConstants.StripModeKeyword},
            new int[]{SyTaggedConstants.TextBcpKeyword},
            new int[]{SyTaggedConstants.TypeAliasKeyword},
            new int[]{SyTaggedConstants.Keyword},
            new int[]{SyTaggedConstants.Operator, SyTaggedConstants.BinaryOperator, SyTaggedConstants.Punctuator},
            new int[]{SyTaggedConstants.NoneTableVersionName, SyTaggedConstants.OldFinalTableVersionName},
            new int[]{
                SyTaggedConstants.ObjectName,
                SyTaggedConstants.AtLocation,
                SyTaggedConstants.CompositePartitioningScheme,
                SyTaggedConstants.HashPartitioningScheme,
                SyTaggedConstants.InDbSpace,
                SyTaggedConstants.Lock,
                SyTaggedConstants.PartitionBy,
                SyTaggedConstants.PartitionSubpartitionOption,
                SyTaggedConstants.PartitionElement,
                SyTaggedConstants.RangePartitionDeclaration,
                SyTaggedConstants.RangePartitioningScheme,
                SyTaggedConstants.RLV,
                SyTaggedConstants.WithTableOption,
                SyTaggedConstants.ForceIndex,
                SyTaggedConstants.MessageClientDestination,
                SyTaggedConstants.MessageClientType,
                SyTaggedConstants.MessageConsoleDestination,
                SyTaggedConstants.MessageDebugOnly,
                SyTaggedConstants.MessageDestination,
                SyTaggedConstants.MessageLogDestination,
                SyTaggedConstants.CommentOnForeignKey,
                SyTaggedConstants.FirstClause
            }
        };
        // Flat runs of a key tag, a count n, then n tags. For example, SqlTaggedConstants.Stat,3
        // is followed by CreateVariable, DropVariable and MessageStatement. Keys come from the SQL
        // and T-SQL tag sets, and the listed tags come from Sybase. Some keys repeat in separate
        // runs (SqlTaggedConstants.Compound once with 29 and once with 5, Stat, TableFactor). Each
        // count must equal its run's length exactly, or every run after it loses its alignment.
        var descendantsInfo = new int[]{
             SqlTaggedConstants.TypeAliasKeywordBase,1,SyTaggedConstants.TypeAliasKeyword,
             SqlTaggedConstants.Keyword,1,SyTaggedConstants.TypeAliasKeyword,
             SqlTaggedConstants.Atom,3,SyTaggedConstants.TypeAliasKeyword,SyTaggedConstants.Keyword,SyTaggedConstants.Atom,
             SqlTaggedConstants.Expr,4,SyTaggedConstants.Current,SyTaggedConstants.CurrentRemoteUser,SyTaggedConstants.CurrentTimestamp,SyTaggedConstants.LastUser,
             SqlTaggedConstants.Compound,29,SyTaggedConstants.Current,SyTaggedConstants.CurrentRemoteUser,SyTaggedConstants.CurrentTimestamp,SyTaggedConstants.IqUniqueConstraint,SyTaggedConstants.LastUser,SyTaggedConstants.CreateVariable,SyTaggedConstants.DropVariable,SyTaggedConstants.ByteOrderMark,SyTaggedConstants.CommentsIntroducedBy,SyTaggedConstants.DelimitedBy,SyTaggedConstants.Encoding,SyTaggedConstants.EscapeCharacter,SyTaggedConstants.Escapes,SyTaggedConstants.Format,SyTaggedConstants.HexadecimalOnOff,SyTaggedConstants.Quote,SyTaggedConstants.Quotes,SyTaggedConstants.RowDelimitedBy,SyTaggedConstants.Skip,SyTaggedConstants.Strip,SyTaggedConstants.ContainsExpression,SyTaggedConstants.KeyJoin,SyTaggedConstants.OpenStringTableFactor,SyTaggedConstants.ScanningOption,SyTaggedConstants.MessageStatement,SyTaggedConstants.Into,SyTaggedConstants.StartAt,SyTaggedConstants.TableVersionName,SyTaggedConstants.Compound,
            SqlTaggedConstants.TableConstraint,1,SyTaggedConstants.IqUniqueConstraint,
            SqlTaggedConstants.Stat,3,SyTaggedConstants.CreateVariable,SyTaggedConstants.DropVariable,SyTaggedConstants.MessageStatement,
            SqlTaggedConstants.DropStatement,1,SyTaggedConstants.DropVariable,
            SqlTaggedConstants.DataDefinitionLanguage,1,SyTaggedConstants.DropVariable,
            TSqlTaggedConstants.DmlTableFactor,1,SyTaggedConstants.DmlTableFactor,
            SqlTaggedConstants.TableFactor,1,SyTaggedConstants.DmlTableFactor,
            SqlTaggedConstants.TableReference,1,SyTaggedConstants.DmlTableFactor,
            SqlTaggedConstants.FromElement,1,SyTaggedConstants.DmlTableFactor,
            SqlTaggedConstants.Compound,5,SyTaggedConstants.DmlTableFactor,SyTaggedConstants.Delete,SyTaggedConstants.SetTemporaryOptionStatement,SyTaggedConstants.Stat,SyTaggedConstants.TopClause,
            SqlTaggedConstants.JoinType,1,SyTaggedConstants.KeyJoin,
            SqlTaggedConstants.TableFactor,1,SyTaggedConstants.OpenStringTableFactor,
            SqlTaggedConstants.TableReference,1,SyTaggedConstants.OpenStringTableFactor,
            SqlTaggedConstants.FromElement,1,SyTaggedConstants.OpenStringTableFactor,
            TSqlTaggedConstants.Delete,1,SyTaggedConstants.Delete,
            SqlTaggedConstants.DeleteStatement,1,SyTaggedConstants.Delete,
            SqlTaggedConstants.Delete,1,SyTaggedConstants.Delete,
            SqlTaggedConstants.DataManipulationLanguage,1,SyTaggedConstants.Delete,
            SqlTaggedConstants.Stat,3,SyTaggedConstants.Delete,SyTaggedConstants.SetTemporaryOptionStatement,SyTaggedConstants.Stat,
            SqlTaggedConstants.Into,1,SyTaggedConstants.Into,
            SqlTaggedConstants.SelectBodyClause,1,SyTaggedConstants.Into,
            TSqlTaggedConstants.SetStatement,1,SyTaggedConstants.SetTemporaryOptionStatement,
            TSqlTaggedConstants.Stat,1,SyTaggedConstants.Stat,
            TSqlTaggedConstants.TopClause,1,SyTaggedConstants.TopClause,
            TSqlTaggedConstants.Compound,1,SyTaggedConstants.TopClause,
        };
        // Display names for compound sets 0 to 55. A name's position is its set's index, so this
        // array, compoundSets and compoundMap must list the 56 names in one order. The 17 sets
        // after index 55 have no name here.
        var compoundNames = new string[]{
            "ObjectName",
            "AtLocation",
            "CompositePartitioningScheme",
            "Current",
            "CurrentRemoteUser",
            "CurrentTimestamp",
            "HashPartitioningScheme",
            "InDbSpace",
            "IqUniqueConstraint",
            "LastUser",
            "Lock",
            "PartitionBy",
            "PartitionSubpartitionOption",
            "PartitionElement",
            "RangePartitionDeclaration",
            "RangePartitioningScheme",
            "RLV",
            "WithTableOption",
            "CreateVariable",
            "DropVariable",
            "ByteOrderMark",
            "CommentsIntroducedBy",
            "DelimitedBy",
            "Encoding",
            "EscapeCharacter",
            "Escapes",
            "Format",
            "HexadecimalOnOff",
            "Quote",
            "Quotes",
            "RowDelimitedBy",
            "Skip",
            "Strip",
            "ContainsExpression",
            "DmlTableFactor",
            "ForceIndex",
            "KeyJoin",
            "NoneTableVersionName",
            "OldFinalTableVersionName",
            "OpenStringTableFactor",
            "ScanningOption",
            "MessageClientDestination",
            "MessageClientType",
            "MessageConsoleDestination",
            "MessageDebugOnly",
            "MessageDestination",
            "MessageLogDestination",
            "MessageStatement",
            "CommentOnForeignKey",
            "Delete",
            "FirstClause",
            "Into",
            "SetTemporaryOptionStatement",
            "StartAt",
            "Stat",
            "TopClause",
        };
        // Reverse lookup of compoundNames: each name maps to its position, for example "Into" to
        // 51, where compoundNames[51] is "Into". A duplicate key in this initializer would throw
        // ArgumentException when the dictionary is built.
        var compoundMap = new Dictionary<string, int>
        {
            { "ObjectName", 0 },
            { "AtLocation", 1 },
            { "CompositePartitioningScheme", 2 },
            { "Current", 3 },
            { "CurrentRemoteUser", 4 },
            { "CurrentTimestamp", 5 },
            { "HashPartitioningScheme", 6 },
            { "InDbSpace", 7 },
            { "IqUniqueConstraint", 8 },
            { "LastUser", 9 },
            { "Lock", 10 },
            { "PartitionBy", 11 },
            { "PartitionSubpartitionOption", 12 },
            { "PartitionElement", 13 },
            { "RangePartitionDeclaration", 14 },
            { "RangePartitioningScheme", 15 },
            { "RLV", 16 },
            { "WithTableOption", 17 },
            { "CreateVariable", 18 },
            { "DropVariable", 19 },
            { "ByteOrderMark", 20 },
            { "CommentsIntroducedBy", 21 },
            { "DelimitedBy", 22 },
            { "Encoding", 23 },
            { "EscapeCharacter", 24 },
            { "Escapes", 25 },
            { "Format", 26 },
            { "HexadecimalOnOff", 27 },
            { "Quote", 28 },
            { "Quotes", 29 },
            { "RowDelimitedBy", 30 },
            { "Skip", 31 },
            { "Strip", 32 },
            { "ContainsExpression", 33 },
            { "DmlTableFactor", 34 },
            { "ForceIndex", 35 },
            { "KeyJoin", 36 },
            { "NoneTableVersionName", 37 },
            { "OldFinalTableVersionName", 38 },
            { "OpenStringTableFactor", 39 },
            { "ScanningOption", 40 },
            { "MessageClientDestination", 41 },
            { "MessageClientType", 42 },
            { "MessageConsoleDestination", 43 },
            { "MessageDebugOnly", 44 },
            { "MessageDestination", 45 },
            { "MessageLogDestination", 46 },
            { "MessageStatement", 47 },
            { "CommentOnForeignKey", 48 },
            { "Delete", 49 },
            { "FirstClause", 50 },
            { "Into", 51 },
            { "SetTemporaryOptionStatement", 52 },
            { "StartAt", 53 },
            { "Stat", 54 },
            { "TopClause", 55 },
        };
        // Assigning default first makes the out parameter definitely assigned, so the struct can
        // then be filled field by field, with any field not set below keeping its default.
        setup = default(LanguageSetup);
        // The parent matches descendantsInfo, whose keys come from the SQL and T-SQL tag sets.
        setup.Parent = TSqlLanguageServices.Instance;
        setup.Extent = 2;
        setup.LastNodeType = 69;
        // The four tables are stored as the same array and dictionary objects built above, with no
        // copy made here.
        setup.CompoundSets = compoundSets;
        setup.DescendantsInfo = descendantsInfo;
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        // The prefix matches the Sy used in the dialect's type names such as SyTaggedConstants and
        // SyPrettyPrinter.
        setup.Prefix = "Sy";
        // Returns a reference to the caller's own variable, so the caller can use the result
        // directly or through the out value.
        return ref setup;
    }

    /// <summary>
    /// Init runs from the static constructor after Instance is created. Its Nil result carries no
    /// data and only gives InitToken something to hold.
    /// </summary>
    [ExcludeFromCodeCoverage]

    static Nil Init()
    {
        // 14 equals the number of single-tag sets that follow the first 56 in compoundSets, from
        // BinaryOperator through Keyword. The two numbers agree as written, so an edit to either
        // should be checked against the other.
        RegisterNonCompoundCount(14);
        return default;
    }

    /// <summary>
    /// A new SyTemplateReader is made on each call, with no caching here, unlike the template
    /// below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new SyTemplateReader();

    /// <summary>
    /// Reads SyTemplate.pp on the first call only. ??= stores the result in template, so later
    /// calls return the stored object as long as template is non-null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    => template ??= ReadTemplate<SyPrettyPrinter>("SyTemplate.pp");

    /// <summary>
    /// Runs SyPrettyPrinter.Reset whenever the base class signals that the language set was
    /// updated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
        => SyPrettyPrinter.Reset();

    /// <summary>
    /// Always returns the shared SyPrettyPrinter.Instance, and nothing is created per call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => SyPrettyPrinter.Instance;

    
    // Added: the callers (node classes, SyEmit, the parser) read Instance and InitToken, which the
    // first commit's static constructor assigns but does not declare (the form of TSqlLanguageServices).
    public static SyLanguageServices Instance;
    /// <summary>
    /// Accessing this field runs the static constructor, and with it Init, if it has not run yet.
    /// Its value is just the default Nil.
    /// </summary>
    internal static Nil InitToken;

    /// <summary>
    /// An explicit static constructor runs on the first access to any static member, not at an
    /// earlier time chosen by the runtime. Instance is assigned before Init runs, so code reached
    /// from Init already sees a non-null Instance.
    /// </summary>
    static SyLanguageServices()
    {
        Instance = new();
        InitToken = Init();
    }
}
