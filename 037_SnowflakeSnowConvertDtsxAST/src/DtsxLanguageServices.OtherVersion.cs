/*
 * Configures the DTSX language for a shared language-services framework: its name, comment
 * markers, line-end characters, compound node-type tables, template reader and pretty printer. The
 * static constructor first creates the singleton Instance and then runs Init, storing its empty
 * result in InitToken. Because a static constructor runs once per type, the registration in Init
 * happens once. CreateLanguageSetup fills a LanguageSetup whose parent is the SQL language
 * services and which lists groups of tagged constants, their names and a name-to-index map. The
 * pretty-printer template is read on first request and then reused, and each language-set update
 * resets DtsxPrettyPrinter.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Dtsx.Tools.PrettyPrinter;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using System.Collections.Immutable;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxLanguageServices : LanguageServices
{
    /// <summary>
    /// The language name and the setup prefix both come from the same DtsxLanguageServices.Dtsx
    /// constant, so changing that constant renames both at once.
    /// </summary>
    protected override string InitName => DtsxLanguageServices.Dtsx;

    /// <summary>
    /// "--" is the only line-comment marker, the same marker SQL uses.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks() =>
        ImmutableArray.Create("--");

    /// <summary>
    /// Block comments use the XML delimiters, with exactly one start/end pair.
    /// </summary>
    protected override ImmutableArray<(string Start, string End)> InitBlockCommentMarks() =>
        ImmutableArray.Create(("<!--", "-->"));

    /// <summary>
    /// Commented-out AST nodes are wrapped with "#" on both sides. No middle marker is given, so
    /// Middle is null.
    /// </summary>
    protected override (string Prefix, string Suffix, string? Middle) InitCommentedAstMarks() =>
        ("#", "#", (string?)null);

    /// <summary>
    /// The listed terminators are CR, LF, NEL, LINE SEPARATOR and PARAGRAPH SEPARATOR. Any of them
    /// ends a line for this language.
    /// </summary>
    protected override EolFinder CreateEolFinder() =>
        new EolFinder(true, false, ['\r', '\n', '\u0085', '\u2028', '\u2029']);

    /// <summary>
    /// Builds the language description in the caller's storage and returns a reference to that same
    /// storage. [UnscopedRef] on the out parameter is what lets the method return it by ref. It
    /// never reads existing contents, because it resets the struct to default before setting any
    /// field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // The first 72 sets hold one constant each. The first 69 follow the exact order of
        // compoundNames, and the last three are Ident, Keyword and LiteralValue, which have no
        // name. Four multi-member groups follow. The first holds the seven task object-data kinds.
        // The second holds Ident, Keyword and LiteralValue. The third holds all 69 named
        // constants. The fourth holds the six Fee* constants plus FeieiItems and
        // ForEachFileEnumeratorProperties; Feiei itself is not in that group. Moving an entry in
        // the first 69 breaks the indexes in compoundMap.
        int[][]? compoundSets = new int[][]{
			new int[]{ DtsxTaggedConstants.BulkInsertTaskObjectData },
			new int[]{ DtsxTaggedConstants.FlatFileColumn },
			new int[]{ DtsxTaggedConstants.Name },
			new int[]{ DtsxTaggedConstants.ExecutePackageTaskObjectData },
			new int[]{ DtsxTaggedConstants.ParameterAssignment },
			new int[]{ DtsxTaggedConstants.ExpressionTaskObjectData },
			new int[]{ DtsxTaggedConstants.FeeAdo },
			new int[]{ DtsxTaggedConstants.FeeFve },
			new int[]{ DtsxTaggedConstants.FeeHdfsEnumerator },
			new int[]{ DtsxTaggedConstants.FeeNodeList },
			new int[]{ DtsxTaggedConstants.FeeSchemaRowset },
			new int[]{ DtsxTaggedConstants.FeeSmo },
			new int[]{ DtsxTaggedConstants.Feiei },
			new int[]{ DtsxTaggedConstants.FeieiItems },
			new int[]{ DtsxTaggedConstants.FeieiItemValue },
			new int[]{ DtsxTaggedConstants.ForEachFileEnumeratorProperties },
			new int[]{ DtsxTaggedConstants.Restriction },
			new int[]{ DtsxTaggedConstants.Component },
			new int[]{ DtsxTaggedConstants.ComponentConnection },
			new int[]{ DtsxTaggedConstants.ConnectionManager },
			new int[]{ DtsxTaggedConstants.ControlFlowExecutable },
			new int[]{ DtsxTaggedConstants.EventHandler },
			new int[]{ DtsxTaggedConstants.Executable },
			new int[]{ DtsxTaggedConstants.ExecutableConnectionManager },
			new int[]{ DtsxTaggedConstants.ConnectionManagerObjectData },
			new int[]{ DtsxTaggedConstants.Executables },
			new int[]{ DtsxTaggedConstants.ExternalMetadataColumn },
			new int[]{ DtsxTaggedConstants.FEFEProperty },
			new int[]{ DtsxTaggedConstants.ForEachEnumerator },
			new int[]{ DtsxTaggedConstants.ForEachEnumeratorObjectData },
			new int[]{ DtsxTaggedConstants.ForEachVariableMapping },
			new int[]{ DtsxTaggedConstants.Input },
			new int[]{ DtsxTaggedConstants.InputProperties },
			new int[]{ DtsxTaggedConstants.InputColumns },
			new int[]{ DtsxTaggedConstants.MetadataColumns },
			new int[]{ DtsxTaggedConstants.InputColumn },
			new int[]{ DtsxTaggedConstants.Literal },
			new int[]{ DtsxTaggedConstants.LoggingOptions },
			new int[]{ DtsxTaggedConstants.LoggingOptionsProperty },
			new int[]{ DtsxTaggedConstants.LoggingOptionsPropertyProperty },
			new int[]{ DtsxTaggedConstants.Output },
			new int[]{ DtsxTaggedConstants.OutputProperties },
			new int[]{ DtsxTaggedConstants.OutputColumns },
			new int[]{ DtsxTaggedConstants.OutputColumn },
			new int[]{ DtsxTaggedConstants.OutputColumnProperties },
			new int[]{ DtsxTaggedConstants.PackageParameter },
			new int[]{ DtsxTaggedConstants.PackageParameterProperty },
			new int[]{ DtsxTaggedConstants.PackageParameterPropertyEncryptedValueProperty },
			new int[]{ DtsxTaggedConstants.PackageVariable },
			new int[]{ DtsxTaggedConstants.PackageVariableProperty },
			new int[]{ DtsxTaggedConstants.Pipeline },
			new int[]{ DtsxTaggedConstants.PipelineComponents },
			new int[]{ DtsxTaggedConstants.PipelinePaths },
			new int[]{ DtsxTaggedConstants.PipelinePath },
			new int[]{ DtsxTaggedConstants.PrecedenceConstraint },
			new int[]{ DtsxTaggedConstants.Property },
			new int[]{ DtsxTaggedConstants.PropertyExpression },
			new int[]{ DtsxTaggedConstants.ScriptProject },
			new int[]{ DtsxTaggedConstants.ScriptProjectBinaryItem },
			new int[]{ DtsxTaggedConstants.ScriptProjectBreakpoint },
			new int[]{ DtsxTaggedConstants.ScriptProjectProjectItem },
			new int[]{ DtsxTaggedConstants.SelectedLogProvider },
			new int[]{ DtsxTaggedConstants.SelectedLogProviders },
			new int[]{ DtsxTaggedConstants.Variable },
			new int[]{ DtsxTaggedConstants.VariableValue },
			new int[]{ DtsxTaggedConstants.SendMailTaskObjectData },
			new int[]{ DtsxTaggedConstants.ParameterBinding },
			new int[]{ DtsxTaggedConstants.ResultBinding },
			new int[]{ DtsxTaggedConstants.SqlTaskData },
			new int[]{ DtsxTaggedConstants.Ident },
			new int[]{ DtsxTaggedConstants.Keyword },
			new int[]{ DtsxTaggedConstants.LiteralValue },
            new int[]{ DtsxTaggedConstants.BulkInsertTaskObjectData, DtsxTaggedConstants.ExecutePackageTaskObjectData, DtsxTaggedConstants.ExpressionTaskObjectData, DtsxTaggedConstants.Pipeline, DtsxTaggedConstants.ScriptProject, DtsxTaggedConstants.SendMailTaskObjectData, DtsxTaggedConstants.SqlTaskData },
			new int[]{ DtsxTaggedConstants.Ident, DtsxTaggedConstants.Keyword, DtsxTaggedConstants.LiteralValue },
			new int[]{ DtsxTaggedConstants.BulkInsertTaskObjectData, DtsxTaggedConstants.FlatFileColumn, DtsxTaggedConstants.Name, DtsxTaggedConstants.ExecutePackageTaskObjectData, DtsxTaggedConstants.ParameterAssignment, DtsxTaggedConstants.ExpressionTaskObjectData, DtsxTaggedConstants.FeeAdo, DtsxTaggedConstants.FeeFve, DtsxTaggedConstants.FeeHdfsEnumerator, DtsxTaggedConstants.FeeNodeList, DtsxTaggedConstants.FeeSchemaRowset, DtsxTaggedConstants.FeeSmo, DtsxTaggedConstants.Feiei, DtsxTaggedConstants.FeieiItems, DtsxTaggedConstants.FeieiItemValue, DtsxTaggedConstants.ForEachFileEnumeratorProperties, DtsxTaggedConstants.Restriction, DtsxTaggedConstants.Component, DtsxTaggedConstants.ComponentConnection, DtsxTaggedConstants.ConnectionManager, DtsxTaggedConstants.ControlFlowExecutable, DtsxTaggedConstants.EventHandler, DtsxTaggedConstants.Executable, DtsxTaggedConstants.ExecutableConnectionManager, DtsxTaggedConstants.ConnectionManagerObjectData, DtsxTaggedConstants.Executables, DtsxTaggedConstants.ExternalMetadataColumn, DtsxTaggedConstants.FEFEProperty, DtsxTaggedConstants.ForEachEnumerator, DtsxTaggedConstants.ForEachEnumeratorObjectData, DtsxTaggedConstants.ForEachVariableMapping, DtsxTaggedConstants.Input, DtsxTaggedConstants.InputProperties, DtsxTaggedConstants.InputColumns, DtsxTaggedConstants.MetadataColumns, DtsxTaggedConstants.InputColumn, DtsxTaggedConstants.Literal, DtsxTaggedConstants.LoggingOptions, DtsxTaggedConstants.LoggingOptionsProperty, DtsxTaggedConstants.LoggingOptionsPropertyProperty, DtsxTaggedConstants.Output, DtsxTaggedConstants.OutputProperties, DtsxTaggedConstants.OutputColumns, DtsxTaggedConstants.OutputColumn, DtsxTaggedConstants.OutputColumnProperties, DtsxTaggedConstants.PackageParameter, DtsxTaggedConstants.PackageParameterProperty, DtsxTaggedConstants.PackageParameterPropertyEncryptedValueProperty, DtsxTaggedConstants.PackageVariable, DtsxTaggedConstants.PackageVariableProperty, DtsxTaggedConstants.Pipeline, DtsxTaggedConstants.PipelineComponents, DtsxTaggedConstants.PipelinePaths, DtsxTaggedConstants.PipelinePath, DtsxTaggedConstants.PrecedenceConstraint, DtsxTaggedConstants.Property, DtsxTaggedConstants.PropertyExpression, DtsxTaggedConstants.ScriptProject, DtsxTaggedConstants.ScriptProjectBinaryItem, DtsxTaggedConstants.ScriptProjectBreakpoint, DtsxTaggedConstants.ScriptProjectProjectItem, DtsxTaggedConstants.SelectedLogProvider, DtsxTaggedConstants.SelectedLogProviders, DtsxTaggedConstants.Variable, DtsxTaggedConstants.VariableValue, DtsxTaggedConstants.SendMailTaskObjectData, DtsxTaggedConstants.ParameterBinding, DtsxTaggedConstants.ResultBinding, DtsxTaggedConstants.SqlTaskData },
			new int[]{ DtsxTaggedConstants.FeeAdo, DtsxTaggedConstants.FeeFve, DtsxTaggedConstants.FeeHdfsEnumerator, DtsxTaggedConstants.FeeNodeList, DtsxTaggedConstants.FeeSchemaRowset, DtsxTaggedConstants.FeeSmo, DtsxTaggedConstants.FeieiItems, DtsxTaggedConstants.ForEachFileEnumeratorProperties }
	    };
        // No descendants table is supplied, so the setup receives null for DescendantsInfo.
        int[]? descendantsInfo = null;
        // There is one name for each of the first 69 compound sets, in the same order. Index i
        // names compoundSets[i]; for example, index 50 is "Pipeline" and compoundSets[50] is {
        // Pipeline }.
        string[]? compoundNames =
        [
			"BulkInsertTaskObjectData", "FlatFileColumn", "Name", "ExecutePackageTaskObjectData", "ParameterAssignment", "ExpressionTaskObjectData", "FeeAdo",
			"FeeFve", "FeeHdfsEnumerator", "FeeNodeList", "FeeSchemaRowset", "FeeSmo", "Feiei", "FeieiItems",
			"FeieiItemValue", "ForEachFileEnumeratorProperties", "Restriction", "Component", "ComponentConnection", "ConnectionManager",
			"ControlFlowExecutable", "EventHandler", "Executable", "ExecutableConnectionManager", "ConnectionManagerObjectData", "Executables", "ExternalMetadataColumn",
			"FEFEProperty", "ForEachEnumerator", "ForEachEnumeratorObjectData", "ForEachVariableMapping", "Input", "InputProperties", "InputColumns",
			"MetadataColumns", "InputColumn", "Literal", "LoggingOptions", "LoggingOptionsProperty", "LoggingOptionsPropertyProperty", "Output",
			"OutputProperties", "OutputColumns", "OutputColumn", "OutputColumnProperties", "PackageParameter", "PackageParameterProperty", "PackageParameterPropertyEncryptedValueProperty",
			"PackageVariable", "PackageVariableProperty", "Pipeline", "PipelineComponents", "PipelinePaths", "PipelinePath", "PrecedenceConstraint",
			"Property", "PropertyExpression", "ScriptProject", "ScriptProjectBinaryItem", "ScriptProjectBreakpoint", "ScriptProjectProjectItem", "SelectedLogProvider",
			"SelectedLogProviders", "Variable", "VariableValue", "SendMailTaskObjectData", "ParameterBinding", "ResultBinding", "SqlTaskData",
	    ];
        // This map is the reverse of compoundNames: each name maps to its position. For example,
        // "Pipeline" maps to 50, and compoundNames[50] is "Pipeline". Adding a compound means
        // adding it to the sets, the names and this map at the same index.
        Dictionary<string, int>? compoundMap = new()
        {
			{ "BulkInsertTaskObjectData", 0 },
			{ "FlatFileColumn", 1 },
			{ "Name", 2 },
			{ "ExecutePackageTaskObjectData", 3 },
			{ "ParameterAssignment", 4 },
			{ "ExpressionTaskObjectData", 5 },
			{ "FeeAdo", 6 },
			{ "FeeFve", 7 },
			{ "FeeHdfsEnumerator", 8 },
			{ "FeeNodeList", 9 },
			{ "FeeSchemaRowset", 10 },
			{ "FeeSmo", 11 },
			{ "Feiei", 12 },
			{ "FeieiItems", 13 },
			{ "FeieiItemValue", 14 },
			{ "ForEachFileEnumeratorProperties", 15 },
			{ "Restriction", 16 },
			{ "Component", 17 },
			{ "ComponentConnection", 18 },
			{ "ConnectionManager", 19 },
			{ "ControlFlowExecutable", 20 },
			{ "EventHandler", 21 },
			{ "Executable", 22 },
			{ "ExecutableConnectionManager", 23 },
			{ "ConnectionManagerObjectData", 24 },
			{ "Executables", 25 },
			{ "ExternalMetadataColumn", 26 },
			{ "FEFEProperty", 27 },
			{ "ForEachEnumerator", 28 },
			{ "ForEachEnumeratorObjectData", 29 },
			{ "ForEachVariableMapping", 30 },
			{ "Input", 31 },
			{ "InputProperties", 32 },
			{ "InputColumns", 33 },
			{ "MetadataColumns", 34 },
			{ "InputColumn", 35 },
			{ "Literal", 36 },
			{ "LoggingOptions", 37 },
			{ "LoggingOptionsProperty", 38 },
			{ "LoggingOptionsPropertyProperty", 39 },
			{ "Output", 40 },
			{ "OutputProperties", 41 },
			{ "OutputColumns", 42 },
			{ "OutputColumn", 43 },
			{ "OutputColumnProperties", 44 },
			{ "PackageParameter", 45 },
			{ "PackageParameterProperty", 46 },
			{ "PackageParameterPropertyEncryptedValueProperty", 47 },
			{ "PackageVariable", 48 },
			{ "PackageVariableProperty", 49 },
			{ "Pipeline", 50 },
			{ "PipelineComponents", 51 },
			{ "PipelinePaths", 52 },
			{ "PipelinePath", 53 },
			{ "PrecedenceConstraint", 54 },
			{ "Property", 55 },
			{ "PropertyExpression", 56 },
			{ "ScriptProject", 57 },
			{ "ScriptProjectBinaryItem", 58 },
			{ "ScriptProjectBreakpoint", 59 },
			{ "ScriptProjectProjectItem", 60 },
			{ "SelectedLogProvider", 61 },
			{ "SelectedLogProviders", 62 },
			{ "Variable", 63 },
			{ "VariableValue", 64 },
			{ "SendMailTaskObjectData", 65 },
			{ "ParameterBinding", 66 },
			{ "ResultBinding", 67 },
			{ "SqlTaskData", 68 }
	    };

        // Assigning default satisfies the out-parameter rule and clears every field that is not
        // set below.
        setup = default;
        // The SQL language services are set as the parent of this language.
        setup.Parent = SqlLanguageServices.Instance;
        setup.Extent = 1;
        setup.LastNodeType = 71;    // This is the last used number. Compound types start here.
        // The compound sets are stored exactly as built above, with the 72 single-member sets
        // first and the four groups after them.
        setup.CompoundSets = compoundSets;
        setup.DescendantsInfo = descendantsInfo;
        // The names and the map are stored as a matched pair, so index i in CompoundNames and the
        // value for that name in CompoundMap must stay equal.
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        setup.Prefix = DtsxLanguageServices.Dtsx;
        // The method returns a reference to the caller's out variable, not a copy, so the caller
        // sees the same LanguageSetup it passed in.
        return ref setup;
    }

    /// <summary>
    /// Init's only job is the registration below. It returns Nil so that its call can be stored in
    /// a static field and run from the static constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static Nil Init()
    {
        // Registers a non-compound count of 3 with the base class.
        RegisterNonCompoundCount(3);
        return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() =>
        new DtsxTemplateReader();

    /// <summary>
    /// The template is read from "DtsxTemplate.pp" through DtsxPrettyPrinter on the first call. The
    /// result is stored in the template field and returned on later calls without reading it again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
        template ?? (template = ReadTemplate<DtsxPrettyPrinter>("DtsxTemplate.pp"));

    /// <summary>
    /// Whenever the base class reports a language-set update, this calls DtsxPrettyPrinter.Reset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() =>
        DtsxPrettyPrinter.Reset();

    /// <summary>
    /// Every call returns the shared DtsxPrettyPrinter.Instance rather than a new printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter =>
        DtsxPrettyPrinter.Instance;

    /// <summary>
    /// Runs once, before the first use of the type. Instance is assigned first, so it is already
    /// set when Init runs.
    /// </summary>
    static DtsxLanguageServices()
    {
        Instance = new DtsxLanguageServices();
        // The stored Nil carries no data. The assignment is only there so that Init runs as part
        // of static initialization.
        InitToken = Init();
    }
}
