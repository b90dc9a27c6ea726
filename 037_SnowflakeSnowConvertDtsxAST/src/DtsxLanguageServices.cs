/*
 * Defines the Dtsx language for the LanguageServices framework: the comment marks, the line-end
 * characters, the tables of compound node types, and the hooks for the template reader and pretty
 * printer. The static constructor creates the single Instance first and then runs Init, so both
 * are set as soon as the type is first used. CreateLanguageSetup fills a LanguageSetup whose
 * parent is SqlLanguageServices.Instance and whose prefix is "Dtsx". Inside it, three tables
 * (compoundSets, compoundNames and compoundMap) are tied by position and must be edited together.
 * The pretty-printer template is read once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Dtsx.Tools;
using Snowflake.SnowConvert.Dtsx.Tools.PrettyPrinter;
using TFlow = System.ValueTuple<string, string>;
using TMarks = System.ValueTuple<string, string, string>;

namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxLanguageServices : LanguageServices
{
    /// <summary>The name of the language and the prefix of its node names.</summary>
    public const string Dtsx = "Dtsx";

    /// <summary>
    /// Assigned once, in the static constructor. It is a public static field, so every caller
    /// shares this one object.
    /// </summary>
    public static DtsxLanguageServices Instance;
    /// <summary>
    /// Holds the Nil returned by Init. In the shown code its only role is to make Init run during
    /// static initialization, after Instance has been assigned.
    /// </summary>
    internal static Nil InitToken;

    /// <summary>
    /// Runs once, before the first use of any static member. Because of the order of the two
    /// assignments, Instance is already set when Init executes.
    /// </summary>
    static DtsxLanguageServices()
    {
        Instance = new DtsxLanguageServices();
        // The Nil result carries no data. Storing it is what ties the RegisterNonCompoundCount
        // call in Init to type initialization.
        InitToken = Init();
    }

    /// <summary>
    /// The language name equals the Dtsx constant, which CreateLanguageSetup also uses as the
    /// node-name Prefix.
    /// </summary>
    protected override string InitName => Dtsx;

    /// <summary>
    /// Only one line-comment marker exists. Text from "--" to the end of the line counts as a
    /// comment.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks() =>
        ImmutableArray.Create("--");

    /// <summary>
    /// Each TFlow is a pair of strings, an opening mark and a closing mark. Here they are the XML
    /// comment delimiters, and they are the only block pair.
    /// </summary>
    protected override ImmutableArray<TFlow> InitBlockCommentMarks() =>
        ImmutableArray.Create(new TFlow("<!--", "-->"));

    /// <summary>
    /// TMarks is a ValueTuple of three strings. The first two are both "#" and the third is left
    /// null.
    /// </summary>
    protected override TMarks InitCommentedAstMarks() => new("#", "#", null);

    /// <summary>
    /// Builds a finder that recognises five separate line-end characters.
    /// </summary>
    protected override EolFinder CreateEolFinder()
    {
        // The named constants make the two positional bool arguments of the EolFinder constructor
        // readable at the call.
        const bool escapedEolEscape = true, padEol = false;

        // The characters are carriage return, line feed, and the Unicode characters next line
        // (U+0085), line separator (U+2028) and paragraph separator (U+2029).
        return new(escapedEolEscape, padEol, '\r', '\n', '\x0085', '\x2028', '\x2029');
    }

    /// <summary>
    /// In C#, an out parameter is scoped by default. UnscopedRef is needed to return it by
    /// reference, so the caller gets a ref to its own variable, which this method fills in.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // Each entry is an array of node-type ids from DtsxTaggedConstants. The first 72
        // singletons follow the same order as compoundNames. Next come singletons for Ident,
        // Keyword and LiteralValue, which have no entry in compoundNames. Four grouped sets close
        // the list: the eight task object-data types, the three Ident, Keyword and LiteralValue
        // ids, all 72 compound types, and the eight fragment types. That makes 79 sets in all.
        int[][] compoundSets =
        {
            new[] { DtsxTaggedConstants.BulkInsertTaskObjectData },
            new[] { DtsxTaggedConstants.FlatFileColumn },
            new[] { DtsxTaggedConstants.Name },
            new[] { DtsxTaggedConstants.ExecutePackageTaskObjectData },
            new[] { DtsxTaggedConstants.ParameterAssignment },
            new[] { DtsxTaggedConstants.ExpressionTaskObjectData },
            new[] { DtsxTaggedConstants.FileSystemTaskObjectData },
            new[] { DtsxTaggedConstants.FeeAdo },
            new[] { DtsxTaggedConstants.FeeFve },
            new[] { DtsxTaggedConstants.FeeHdfsEnumerator },
            new[] { DtsxTaggedConstants.FeeNodeList },
            new[] { DtsxTaggedConstants.FeeSchemaRowset },
            new[] { DtsxTaggedConstants.FeeSmo },
            new[] { DtsxTaggedConstants.Feiei },
            new[] { DtsxTaggedConstants.FeieiItems },
            new[] { DtsxTaggedConstants.FeieiItemValue },
            new[] { DtsxTaggedConstants.ForEachFileEnumeratorProperties },
            new[] { DtsxTaggedConstants.Restriction },
            new[] { DtsxTaggedConstants.Component },
            new[] { DtsxTaggedConstants.ComponentConnection },
            new[] { DtsxTaggedConstants.ConnectionManager },
            new[] { DtsxTaggedConstants.ControlFlowExecutable },
            new[] { DtsxTaggedConstants.EventHandler },
            new[] { DtsxTaggedConstants.Executable },
            new[] { DtsxTaggedConstants.ExecutableConnectionManager },
            new[] { DtsxTaggedConstants.ConnectionManagerObjectData },
            new[] { DtsxTaggedConstants.Executables },
            new[] { DtsxTaggedConstants.ExternalMetadataColumn },
            new[] { DtsxTaggedConstants.FEFEProperty },
            new[] { DtsxTaggedConstants.ForEachEnumerator },
            new[] { DtsxTaggedConstants.ForEachEnumeratorObjectData },
            new[] { DtsxTaggedConstants.ForEachVariableMapping },
            new[] { DtsxTaggedConstants.Input },
            new[] { DtsxTaggedConstants.InputProperties },
            new[] { DtsxTaggedConstants.InputColumns },
            new[] { DtsxTaggedConstants.MetadataColumns },
            new[] { DtsxTaggedConstants.InputColumn },
            new[] { DtsxTaggedConstants.Literal },
            new[] { DtsxTaggedConstants.LoggingOptions },
            new[] { DtsxTaggedConstants.LoggingOptionsProperty },
            new[] { DtsxTaggedConstants.LoggingOptionsPropertyProperty },
            new[] { DtsxTaggedConstants.Output },
            new[] { DtsxTaggedConstants.OutputProperties },
            new[] { DtsxTaggedConstants.OutputColumns },
            new[] { DtsxTaggedConstants.OutputColumn },
            new[] { DtsxTaggedConstants.OutputColumnProperties },
            new[] { DtsxTaggedConstants.PackageParameter },
            new[] { DtsxTaggedConstants.PackageParameterProperty },
            new[] { DtsxTaggedConstants.PackageParameterPropertyEncryptedValueProperty },
            new[] { DtsxTaggedConstants.PackageVariable },
            new[] { DtsxTaggedConstants.PackageVariableProperty },
            new[] { DtsxTaggedConstants.Pipeline },
            new[] { DtsxTaggedConstants.PipelineComponents },
            new[] { DtsxTaggedConstants.PipelinePaths },
            new[] { DtsxTaggedConstants.PipelinePath },
            new[] { DtsxTaggedConstants.PrecedenceConstraint },
            new[] { DtsxTaggedConstants.Property },
            new[] { DtsxTaggedConstants.PropertyExpression },
            new[] { DtsxTaggedConstants.ReferenceColumn },
            new[] { DtsxTaggedConstants.ReferenceMetadata },
            new[] { DtsxTaggedConstants.ScriptProject },
            new[] { DtsxTaggedConstants.ScriptProjectBinaryItem },
            new[] { DtsxTaggedConstants.ScriptProjectBreakpoint },
            new[] { DtsxTaggedConstants.ScriptProjectProjectItem },
            new[] { DtsxTaggedConstants.SelectedLogProvider },
            new[] { DtsxTaggedConstants.SelectedLogProviders },
            new[] { DtsxTaggedConstants.Variable },
            new[] { DtsxTaggedConstants.VariableValue },
            new[] { DtsxTaggedConstants.SendMailTaskObjectData },
            new[] { DtsxTaggedConstants.ParameterBinding },
            new[] { DtsxTaggedConstants.ResultBinding },
            new[] { DtsxTaggedConstants.SqlTaskData },
            new[] { DtsxTaggedConstants.Ident },
            new[] { DtsxTaggedConstants.Keyword },
            new[] { DtsxTaggedConstants.LiteralValue },
            new[]
            {
                DtsxTaggedConstants.BulkInsertTaskObjectData,
                DtsxTaggedConstants.ExecutePackageTaskObjectData,
                DtsxTaggedConstants.ExpressionTaskObjectData,
                DtsxTaggedConstants.FileSystemTaskObjectData,
                DtsxTaggedConstants.Pipeline,
                DtsxTaggedConstants.ScriptProject,
                DtsxTaggedConstants.SendMailTaskObjectData,
                DtsxTaggedConstants.SqlTaskData,
            },
            new[] { DtsxTaggedConstants.Ident, DtsxTaggedConstants.Keyword, DtsxTaggedConstants.LiteralValue },
            new[]
            {
                DtsxTaggedConstants.BulkInsertTaskObjectData,
                DtsxTaggedConstants.FlatFileColumn,
                DtsxTaggedConstants.Name,
                DtsxTaggedConstants.ExecutePackageTaskObjectData,
                DtsxTaggedConstants.ParameterAssignment,
                DtsxTaggedConstants.ExpressionTaskObjectData,
                DtsxTaggedConstants.FileSystemTaskObjectData,
                DtsxTaggedConstants.FeeAdo,
                DtsxTaggedConstants.FeeFve,
                DtsxTaggedConstants.FeeHdfsEnumerator,
                DtsxTaggedConstants.FeeNodeList,
                DtsxTaggedConstants.FeeSchemaRowset,
                DtsxTaggedConstants.FeeSmo,
                DtsxTaggedConstants.Feiei,
                DtsxTaggedConstants.FeieiItems,
                DtsxTaggedConstants.FeieiItemValue,
                DtsxTaggedConstants.ForEachFileEnumeratorProperties,
                DtsxTaggedConstants.Restriction,
                DtsxTaggedConstants.Component,
                DtsxTaggedConstants.ComponentConnection,
                DtsxTaggedConstants.ConnectionManager,
                DtsxTaggedConstants.ControlFlowExecutable,
                DtsxTaggedConstants.EventHandler,
                DtsxTaggedConstants.Executable,
                DtsxTaggedConstants.ExecutableConnectionManager,
                DtsxTaggedConstants.ConnectionManagerObjectData,
                DtsxTaggedConstants.Executables,
                DtsxTaggedConstants.ExternalMetadataColumn,
                DtsxTaggedConstants.FEFEProperty,
                DtsxTaggedConstants.ForEachEnumerator,
                DtsxTaggedConstants.ForEachEnumeratorObjectData,
                DtsxTaggedConstants.ForEachVariableMapping,
                DtsxTaggedConstants.Input,
                DtsxTaggedConstants.InputProperties,
                DtsxTaggedConstants.InputColumns,
                DtsxTaggedConstants.MetadataColumns,
                DtsxTaggedConstants.InputColumn,
                DtsxTaggedConstants.Literal,
                DtsxTaggedConstants.LoggingOptions,
                DtsxTaggedConstants.LoggingOptionsProperty,
                DtsxTaggedConstants.LoggingOptionsPropertyProperty,
                DtsxTaggedConstants.Output,
                DtsxTaggedConstants.OutputProperties,
                DtsxTaggedConstants.OutputColumns,
                DtsxTaggedConstants.OutputColumn,
                DtsxTaggedConstants.OutputColumnProperties,
                DtsxTaggedConstants.PackageParameter,
                DtsxTaggedConstants.PackageParameterProperty,
                DtsxTaggedConstants.PackageParameterPropertyEncryptedValueProperty,
                DtsxTaggedConstants.PackageVariable,
                DtsxTaggedConstants.PackageVariableProperty,
                DtsxTaggedConstants.Pipeline,
                DtsxTaggedConstants.PipelineComponents,
                DtsxTaggedConstants.PipelinePaths,
                DtsxTaggedConstants.PipelinePath,
                DtsxTaggedConstants.PrecedenceConstraint,
                DtsxTaggedConstants.Property,
                DtsxTaggedConstants.PropertyExpression,
                DtsxTaggedConstants.ReferenceColumn,
                DtsxTaggedConstants.ReferenceMetadata,
                DtsxTaggedConstants.ScriptProject,
                DtsxTaggedConstants.ScriptProjectBinaryItem,
                DtsxTaggedConstants.ScriptProjectBreakpoint,
                DtsxTaggedConstants.ScriptProjectProjectItem,
                DtsxTaggedConstants.SelectedLogProvider,
                DtsxTaggedConstants.SelectedLogProviders,
                DtsxTaggedConstants.Variable,
                DtsxTaggedConstants.VariableValue,
                DtsxTaggedConstants.SendMailTaskObjectData,
                DtsxTaggedConstants.ParameterBinding,
                DtsxTaggedConstants.ResultBinding,
                DtsxTaggedConstants.SqlTaskData,
            },
            // FRAGMENTS
            new[]
            {
                DtsxTaggedConstants.FeeAdo,
                DtsxTaggedConstants.FeeFve,
                DtsxTaggedConstants.FeeHdfsEnumerator,
                DtsxTaggedConstants.FeeNodeList,
                DtsxTaggedConstants.FeeSchemaRowset,
                DtsxTaggedConstants.FeeSmo,
                DtsxTaggedConstants.FeieiItems,
                DtsxTaggedConstants.ForEachFileEnumeratorProperties
            },
        };

        // Passed to DescendantsInfo as null. Nothing in this method fills it.
        int[] descendantsInfo = null;
        // Position i holds the name that compoundMap maps to i, so compoundNames[compoundMap[n]]
        // == n for every entry. Adding or reordering a compound means updating this array,
        // compoundMap and the matching singleton in compoundSets together.
        string[] compoundNames =
        {
            "BulkInsertTaskObjectData",
            "FlatFileColumn",
            "Name",
            "ExecutePackageTaskObjectData",
            "ParameterAssignment",
            "ExpressionTaskObjectData",
            "FileSystemTaskObjectData",
            "FeeAdo",
            "FeeFve",
            "FeeHdfsEnumerator",
            "FeeNodeList",
            "FeeSchemaRowset",
            "FeeSmo",
            "Feiei",
            "FeieiItems",
            "FeieiItemValue",
            "ForEachFileEnumeratorProperties",
            "Restriction",
            "Component",
            "ComponentConnection",
            "ConnectionManager",
            "ControlFlowExecutable",
            "EventHandler",
            "Executable",
            "ExecutableConnectionManager",
            "ConnectionManagerObjectData",
            "Executables",
            "ExternalMetadataColumn",
            "FEFEProperty",
            "ForEachEnumerator",
            "ForEachEnumeratorObjectData",
            "ForEachVariableMapping",
            "Input",
            "InputProperties",
            "InputColumns",
            "MetadataColumns",
            "InputColumn",
            "Literal",
            "LoggingOptions",
            "LoggingOptionsProperty",
            "LoggingOptionsPropertyProperty",
            "Output",
            "OutputProperties",
            "OutputColumns",
            "OutputColumn",
            "OutputColumnProperties",
            "PackageParameter",
            "PackageParameterProperty",
            "PackageParameterPropertyEncryptedValueProperty",
            "PackageVariable",
            "PackageVariableProperty",
            "Pipeline",
            "PipelineComponents",
            "PipelinePaths",
            "PipelinePath",
            "PrecedenceConstraint",
            "Property",
            "PropertyExpression",
            "ReferenceColumn",
            "ReferenceMetadata",
            "ScriptProject",
            "ScriptProjectBinaryItem",
            "ScriptProjectBreakpoint",
            "ScriptProjectProjectItem",
            "SelectedLogProvider",
            "SelectedLogProviders",
            "Variable",
            "VariableValue",
            "SendMailTaskObjectData",
            "ParameterBinding",
            "ResultBinding",
            "SqlTaskData",
        };
        // Maps a compound name back to its index in compoundNames, from 0 through 71. For example,
        // "Component" maps to 18, and compoundNames[18] is "Component". A duplicate key in this
        // collection initializer would make Add throw ArgumentException when the setup is built.
        Dictionary<string, int> compoundMap =
            new()
            {
                { "BulkInsertTaskObjectData", 0 },
                { "FlatFileColumn", 1 },
                { "Name", 2 },
                { "ExecutePackageTaskObjectData", 3 },
                { "ParameterAssignment", 4 },
                { "ExpressionTaskObjectData", 5 },
                { "FileSystemTaskObjectData", 6 },
                { "FeeAdo", 7 },
                { "FeeFve", 8 },
                { "FeeHdfsEnumerator", 9 },
                { "FeeNodeList", 10 },
                { "FeeSchemaRowset", 11 },
                { "FeeSmo", 12 },
                { "Feiei", 13 },
                { "FeieiItems", 14 },
                { "FeieiItemValue", 15 },
                { "ForEachFileEnumeratorProperties", 16 },
                { "Restriction", 17 },
                { "Component", 18 },
                { "ComponentConnection", 19 },
                { "ConnectionManager", 20 },
                { "ControlFlowExecutable", 21 },
                { "EventHandler", 22 },
                { "Executable", 23 },
                { "ExecutableConnectionManager", 24 },
                { "ConnectionManagerObjectData", 25 },
                { "Executables", 26 },
                { "ExternalMetadataColumn", 27 },
                { "FEFEProperty", 28 },
                { "ForEachEnumerator", 29 },
                { "ForEachEnumeratorObjectData", 30 },
                { "ForEachVariableMapping", 31 },
                { "Input", 32 },
                { "InputProperties", 33 },
                { "InputColumns", 34 },
                { "MetadataColumns", 35 },
                { "InputColumn", 36 },
                { "Literal", 37 },
                { "LoggingOptions", 38 },
                { "LoggingOptionsProperty", 39 },
                { "LoggingOptionsPropertyProperty", 40 },
                { "Output", 41 },
                { "OutputProperties", 42 },
                { "OutputColumns", 43 },
                { "OutputColumn", 44 },
                { "OutputColumnProperties", 45 },
                { "PackageParameter", 46 },
                { "PackageParameterProperty", 47 },
                { "PackageParameterPropertyEncryptedValueProperty", 48 },
                { "PackageVariable", 49 },
                { "PackageVariableProperty", 50 },
                { "Pipeline", 51 },
                { "PipelineComponents", 52 },
                { "PipelinePaths", 53 },
                { "PipelinePath", 54 },
                { "PrecedenceConstraint", 55 },
                { "Property", 56 },
                { "PropertyExpression", 57 },
                { "ReferenceColumn", 58 },
                { "ReferenceMetadata", 59 },
                { "ScriptProject", 60 },
                { "ScriptProjectBinaryItem", 61 },
                { "ScriptProjectBreakpoint", 62 },
                { "ScriptProjectProjectItem", 63 },
                { "SelectedLogProvider", 64 },
                { "SelectedLogProviders", 65 },
                { "Variable", 66 },
                { "VariableValue", 67 },
                { "SendMailTaskObjectData", 68 },
                { "ParameterBinding", 69 },
                { "ResultBinding", 70 },
                { "SqlTaskData", 71 },
            };

        // The 72 compound names take indices 0 to 71. LastNodeType 74 lies three beyond that,
        // which is the same count Init passes to RegisterNonCompoundCount. Extent is fixed at 1
        // and Prefix reuses the language name.
        setup = new()
        {
            Parent = SqlLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 74,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = DtsxLanguageServices.Dtsx,
        };
        // Returns a reference to the caller's own out variable, now filled in.
        return ref setup;
    }

    /// <summary>
    /// The only call in the shown code comes from the static constructor. It passes 3 to
    /// RegisterNonCompoundCount and returns an empty Nil that serves only as a token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // The count of 3 matches the three ids (Ident, Keyword and LiteralValue) that appear in
        // compoundSets but not in compoundNames.
        RegisterNonCompoundCount(3);
        return new();
    }

    /// <summary>
    /// Creates a new DtsxTemplateReader on every call. Unlike the template, the reader is not
    /// cached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
    {
        return new DtsxTemplateReader();
    }

    /// <summary>
    /// The ??= assignment reads DtsxTemplate.pp through DtsxPrettyPrinter only while the cached
    /// template is null. Later calls return the same object without reading the file again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        return template ??= ReadTemplate<DtsxPrettyPrinter>("DtsxTemplate.pp");
    }

    /// <summary>
    /// Each call resets DtsxPrettyPrinter through its static Reset. The cached template field is
    /// not touched here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        DtsxPrettyPrinter.Reset();
    }

    /// <summary>
    /// Every read returns the shared DtsxPrettyPrinter.Instance rather than a new printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => DtsxPrettyPrinter.Instance;
}
