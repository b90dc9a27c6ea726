/*
 * Turns a command-line argument array into a ProductExecutionParameters object for a run.
 * ExecutionParametersFromArgs first does a silent, lenient parse that only reads the source
 * language. It uses that language to pick a language-specific parser from a lookup table, then
 * does a strict parse into the matching options class. Each language parser builds the parameters
 * from the input path, the output directory and a large set of shared key/value settings, then
 * writes its own extra keys. Before the strict parse, a bare --ewi-ticket-creation flag gets a
 * default value inserted. The returned tuple tells apart three outcomes: help or version was asked
 * for, parsing failed, or parsing succeeded.
 */
using CommandLine;
using CommandLine.Text;
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Snow.Configuration;

public static class ConversionOptionsUtils
{
    /// <summary>
    /// Maps a source-language name to its parser, ignoring case, so "hive" and "HIVE" pick the same
    /// entry. Databricks, Hive and Spark share ParseHvArguments and its options class. A language
    /// missing from this table is handled by ParseCommonArguments.
    /// </summary>
    private static readonly Dictionary<string, ArgsParser> ArgumentsParser = new(StringComparer.OrdinalIgnoreCase)
    {
        { "Databricks", ParseHvArguments },
        { "Druid", ParseDruidArguments },
        { "Hive", ParseHvArguments },
        { "Netezza", ParseNetezzaArguments },
        { "Oracle", ParseOracleArguments },
        { "Spark", ParseHvArguments },
        { "Teradata", ParseTeradataArguments },
        { "Transact", ParseTransactArguments },
    };

    /// <summary>
    /// Returns (true, null) when help or version output was asked for, (false, null) when parsing
    /// or validation failed, and (false, parameters) on success. Callers must check the parameters
    /// for null, not just HelpAsked.
    /// </summary>
    public static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters)
        ExecutionParametersFromArgs(string[] args, ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        // This is the strict parser used for the real parse. Help and error text go to standard
        // error. A "--" token ends option parsing. Option names and enum values are matched
        // without regard to case.
        var parser = new Parser(parserSettings =>
        {
            parserSettings.CaseSensitive = false;
            parserSettings.HelpWriter = Console.Error;
            parserSettings.EnableDashDash = true;
            parserSettings.CaseInsensitiveEnumValues = true;
        });
        // The language is read by a separate lenient pass, because the options class for the
        // strict pass depends on the language.
        var source = ExtractSourceLanguage(args);
        // ExtractSourceLanguage returns "Teradata" when no language is given, and "Teradata" is a
        // key here. So the common fallback below is reached only when a language is named that has
        // no entry, such as a name not listed above.
        if (ArgumentsParser.TryGetValue(value: out var parser1, key: source))
        {
            return parser1(args, parser, executionMode);
        }

        // Parses into the base ConversionOptionsCmd, so only the shared keys are written and no
        // language-specific ones.
        return ParseCommonArguments(args, parser, executionMode);
    }

    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseTeradataArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        // ConversionOptionsCmdT12 adds Teradata-only options on top of the base options. Parse
        // errors have already been written to standard error by the parser's HelpWriter.
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdT12>(args);
        // When help was asked for, cmd is null as well. The helpAsked value is passed through so
        // the caller can tell help apart from a failed parse.
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        // The common keys are written first, and the Teradata-specific keys below are added to the
        // same object.
        var executionParameters = CreateExecutionParameters(cmd, executionMode);

        // String options are stored as they are, possibly null. Non-string options are turned into
        // text with ToString, so a bool becomes "True" or "False" and an enum becomes its member
        // name.
        executionParameters.SetAdditionalParameter("CharacterToApproximateNumber", cmd.CharacterToApproximateNumber);
        executionParameters.SetAdditionalParameter("DefaultDateFormat", cmd.DefaultDateFormat);
        executionParameters.SetAdditionalParameter("DefaultTimeFormat", cmd.DefaultTimeFormat);
        executionParameters.SetAdditionalParameter("DefaultTimestampFormat", cmd.DefaultTimestampFormat);
        executionParameters.SetAdditionalParameter("DefaultTimezoneFormat", cmd.DefaultTimezoneFormat);
        // The stored key is "BteqTargetLanguage" even though the value comes from
        // ScriptsTargetLanguage. Lookups go by the key string, not by the property name.
        executionParameters.SetAdditionalParameter("BteqTargetLanguage", cmd.ScriptsTargetLanguage.ToString());
        executionParameters.SetAdditionalParameter("ReplaceDeleteAllToTruncate", cmd.ReplaceDeleteAllToTruncate.ToString());
        executionParameters.SetAdditionalParameter("GenerateStoredProcedureTags", cmd.GenerateStoredProcedureTags.ToString());
        executionParameters.SetAdditionalParameter("SplitPeriodDataType", cmd.SplitPeriodDataType.ToString());
        executionParameters.SetAdditionalParameter("DisableTopologicalLevelReorder", cmd.DisableTopologicalLevelReorder.ToString());
        executionParameters.SetAdditionalParameter("DisplaceDatabaseAsSchema", cmd.DisplaceDatabaseAsSchema.ToString());
        executionParameters.SetAdditionalParameter("DisableCollateForCaseSpecification", cmd.DisableCollateForCaseSpecification.ToString());
        executionParameters.SetAdditionalParameter("SessionMode", cmd.SessionMode.ToString());
        executionParameters.SetAdditionalParameter("DisableUseDatabaseGeneration", cmd.DisableUseDatabaseGeneration.ToString());

        return (false, executionParameters);
    }

    /// <summary>
    /// This one parser serves three source languages (Databricks, Hive and Spark), so any option
    /// added to ConversionOptionsCmdHv applies to all three.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseHvArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdHv>(args);
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        var executionParameters = CreateExecutionParameters(cmd, executionMode);
        executionParameters.SetAdditionalParameter("TransformExternalTablesToRegular", cmd.TransformExternalTablesToRegular.ToString());
        executionParameters.SetAdditionalParameter("AddPartitionedColumnsToTableDefinition", cmd.AddPartitionedColumnsToTableDefinition.ToString());

        return (false, executionParameters);
    }

    /// <summary>
    /// Oracle-specific parsing. Arrange, EtlArrange and Dbt were already written by the common step
    /// and are written again below from the Oracle options object.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseOracleArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdOra>(args);
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        var executionParameters = CreateExecutionParameters(cmd, executionMode);

        executionParameters.SetAdditionalParameter("DisableSynonym", cmd.DisableSynonym.ToString());
        executionParameters.SetAdditionalParameter("ExecuteOracleLineage", cmd.ExecuteOracleLineage.ToString());
        executionParameters.SetAdditionalParameter("DisablePackagesAsSchemas", cmd.DisablePackagesAsSchemas.ToString());
        executionParameters.SetAdditionalParameter("DisableDateAsTimestamp", cmd.DisableDateAsTimestamp.ToString());
        executionParameters.SetAdditionalParameter("OuterJoinsToOnlyAnsiSyntax", cmd.OuterJoinsToOnlyAnsiSyntax.ToString());
        executionParameters.SetAdditionalParameter("EnableRowIdConversion", cmd.EnableRowIdConversion.ToString());
        executionParameters.SetAdditionalParameter("Arrange", cmd.Arrange.ToString());
        executionParameters.SetAdditionalParameter("EtlArrange", cmd.EtlArrange.ToString());
        executionParameters.SetAdditionalParameter("Dbt", cmd.Dbt.ToString());
        executionParameters.SetAdditionalParameter("SplitPackages", cmd.SplitPackages.ToString());
        // The file path is stored under the key "DataTypeCustomizationFile", which differs from
        // the property name DataTypeCustomization.
        executionParameters.SetAdditionalParameter("DataTypeCustomizationFile", cmd.DataTypeCustomization);

        return (false, executionParameters);
    }

    /// <summary>
    /// T-SQL sources add just one key beyond the common set.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseTransactArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdTSql>(args);
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        var executionParameters = CreateExecutionParameters(cmd, executionMode);

        executionParameters.SetAdditionalParameter("DisableUseDatabaseGeneration", cmd.DisableUseDatabaseGeneration.ToString());

        return (false, executionParameters);
    }

    /// <summary>
    /// Netezza sources write the same single extra key as the T-SQL parser, read from their own
    /// options class.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseNetezzaArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdNz>(args);
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        var executionParameters = CreateExecutionParameters(cmd, executionMode);

        executionParameters.SetAdditionalParameter("DisableUseDatabaseGeneration", cmd.DisableUseDatabaseGeneration.ToString());

        return (false, executionParameters);
    }

    /// <summary>
    /// Shared signature of every per-language parser, so the dispatch table can hold them all. The
    /// default execution mode repeats the one on each method.
    /// </summary>
    private delegate (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ArgsParser(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion);

    /// <summary>
    /// Druid sources add a single key carrying the epoch-milliseconds setting as text.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseDruidArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var (helpAsked, cmd) = parser.ParsedAndValidateArguments<ConversionOptionsCmdDr>(args);
        if (cmd == null || helpAsked)
        {
            return (helpAsked, null);
        }

        var executionParameters = CreateExecutionParameters(cmd, executionMode);

        executionParameters.SetAdditionalParameter("DruidTimeEpochMillis", cmd.DruidTimeEpochMillis.ToString());

        return (false, executionParameters);
    }

    /// <summary>
    /// Writes every setting shared by all languages as a string key/value pair. Some keys differ
    /// from their property names, for example "RenamingFile" from Renaming, "WhereFilter" from
    /// RegistryWhere and "trialModeValue" from TrialMode. Readers match on these exact spellings.
    /// </summary>
    private static void AddCommonParameters(ConversionOptionsCmd options, ref ProductExecutionParameters executionParameters)
    {
        executionParameters.SetAdditionalParameter("Arrange", options.Arrange.ToString());
        executionParameters.SetAdditionalParameter("ArrangeOnly", options.ArrangeOnly.ToString());
        executionParameters.SetAdditionalParameter("EtlArrange", options.EtlArrange.ToString());
        executionParameters.SetAdditionalParameter("EtlArrangeOnly", options.EtlArrangeOnly.ToString());
        executionParameters.SetAdditionalParameter("Strict", options.Strict.ToString());
        executionParameters.SetAdditionalParameter("ResolveInformaticaParametersPmRoot", options.ResolveInformaticaParametersPmRoot);
        executionParameters.SetAdditionalParameter("Dbt", options.Dbt.ToString());
        executionParameters.SetAdditionalParameter("AppVersion", options.AppVersion);
        executionParameters.SetAdditionalParameter("RenamingFile", options.Renaming);
        executionParameters.SetAdditionalParameter("OdbcDialectMappingFile", options.OdbcDialectMappingFile);
        executionParameters.SetAdditionalParameter("CustomSchema", options.CustomSchema);
        executionParameters.SetAdditionalParameter("UseExistingNameQualification", options.UseExistingNameQualification.ToString());
        executionParameters.SetAdditionalParameter("DebugInfo", options.DebugInfo.ToString());
        executionParameters.SetAdditionalParameter("LogConsole", options.LogConsole.ToString());
        executionParameters.SetAdditionalParameter("Database", options.Database);
        executionParameters.SetAdditionalParameter("SourceLanguage", options.Language);
        executionParameters.SetAdditionalParameter("TargetLag", options.DynamicTableTargetLagValue);
        executionParameters.SetAdditionalParameter("Warehouse", options.DynamicTableWarehouseValue);
        executionParameters.SetAdditionalParameter("AssessmentDatabase", options.AssessmentDatabase);
        executionParameters.SetAdditionalParameter("AssessmentDatabaseConnection", options.AssessmentDatabaseConnection);
        executionParameters.SetAdditionalParameter("SourceLanguage", options.Language);
        executionParameters.SetAdditionalParameter("Encoding", options.Encoding.ToString());
        executionParameters.SetAdditionalParameter("DashboardMode", options.DashboardMode.ToString());
        executionParameters.SetAdditionalParameter("DisableEWIsGeneration", options.DisableEWIsGeneration.ToString());

        // Default to enable Dynamic SQL Analysis if not set by Command Line
        executionParameters.SetAdditionalParameter("EnableDynamicSqlAnalysis", (!options.DisableDynamicSqlAnalysis).ToString());
        executionParameters.SetAdditionalParameter("GenerateSnowflakeBindableFormat", options.GenerateSnowflakeBindableFormat.ToString());
        executionParameters.SetAdditionalParameter("GenerateSourceBindableFormat", options.GenerateSourceBindableFormat.ToString());
        executionParameters.SetAdditionalParameter(key: "SourceBindablePath", value: options.SourceBindablePath);
        executionParameters.SetAdditionalParameter(key: "DatabaseBindingsPath", value: options.DatabaseBindingsPath);
        executionParameters.SetAdditionalParameter("CommentIfMissingDependencies", options.CommentIfMissingDependencies.ToString());
        executionParameters.SetAdditionalParameter(key: "AdditionalRulesPath", value: options.AdditionalRulesPath);
        executionParameters.SetAdditionalParameter("UserProvidedSymbolsPath", options.UserProvidedSymbolsPath);
        executionParameters.SetAdditionalParameter("ProjectContextPath", options.ProjectContextPath);
        executionParameters.SetAdditionalParameter("WorkloadName", options.WorkloadName);
        executionParameters.SetAdditionalParameter("ShouldAvoidLoadBuiltInSymbols", options.ShouldAvoidLoadBuiltInSymbols.ToString());
        executionParameters.SetAdditionalParameter("ConversionRateMode", options.ConversionRateMode);
        executionParameters.SetAdditionalParameter("PLTargetLanguage", options.PLTargetLanguage.ToString());
        executionParameters.SetAdditionalParameter("SerializeXml", options.SerializeXml.ToString());
        executionParameters.SetAdditionalParameter("CreateEstimationReports", options.CreateEstimationReports.ToString());
        executionParameters.SetAdditionalParameter("CreateExceptionReport", options.CreateExceptionsReport.ToString());
        executionParameters.SetAdditionalParameter("InputRepointing", options.InputRepointing);
        // The value comes from the visible option unless that is null or whitespace, in which case
        // the hidden alias is used. For example, primary "" and alias "x" gives "x". If both are
        // blank, the alias value is stored.
        executionParameters.SetAdditionalParameter("SeldavexRepointing", FirstNonEmpty(options.SeldavexRepointing, options.SeldavexRepointingHiddenAlias));
        executionParameters.SetAdditionalParameter("ConnectionMappingsFilePath", options.ConnectionMappingsFilePath);
        executionParameters.SetAdditionalParameter("trialModeValue", options.TrialMode.ToString());
        executionParameters.SetAdditionalParameter("OutputEncryptionKey", options.OutputEncryptionKey);
        executionParameters.SetAdditionalParameter("EtlReplatformSourcesPath", options.EtlReplatformSourcesPath);
        executionParameters.SetAdditionalParameter("SaveEtlDotDag", options.SaveEtlDotDag.ToString());
        executionParameters.SetAdditionalParameter("MaterializeAsDT", options.MaterializeAsDT.ToString());
        executionParameters.SetAdditionalParameter("PrintDelegatesVisited", options.PrintDelegatesVisited.ToString());
        executionParameters.SetAdditionalParameter("avoidStringTokenizationComparisons", options.AvoidStringTokenizationComparisons.ToString());
        executionParameters.SetAdditionalParameter("ForcePrettyPrint", options.ForcePrettyPrint.ToString());
        executionParameters.SetAdditionalParameter("PreviewFeatures", options.PreviewFlags);
        executionParameters.SetAdditionalParameter("SsisToSnowflakeScripting", options.SsisToSnowflakeScripting.ToString());
        executionParameters.SetAdditionalParameter("ConsolidateDbtProjects", options.ConsolidateDbtProjects.ToString());
        executionParameters.SetAdditionalParameter("ConsolidateAsSingleDbtProject", options.ConsolidateAsSingleDbtProject.ToString());
        executionParameters.SetAdditionalParameter("InformaticaToSnowflakeScripting", options.InformaticaToSnowflakeScripting.ToString());
        executionParameters.SetAdditionalParameter("DataStageToSnowflakeScripting", options.DataStageToSnowflakeScripting.ToString());
        executionParameters.SetAdditionalParameter("TablesTransformationTarget", options.TablesTransformationTarget);
        executionParameters.SetAdditionalParameter("HybridTableConversionMode", options.HybridTableConversionMode);
        executionParameters.SetAdditionalParameter("HybridTables", options.HybridTables);
        executionParameters.SetAdditionalParameter("EnableHybridSecondaryIndexes", options.EnableHybridSecondaryIndexes.ToString());
        executionParameters.SetAdditionalParameter("HybridTableList", options.HybridTableList);
        executionParameters.SetAdditionalParameter("HybridInclude", options.HybridInclude);
        executionParameters.SetAdditionalParameter("HybridExclude", options.HybridExclude);
        executionParameters.SetAdditionalParameter("HybridConfigFile", options.HybridConfigFile);
        executionParameters.SetAdditionalParameter("EnableAITransformation", options.EnableAITransformation.ToString());
        executionParameters.SetAdditionalParameter("AiSkillsPath", options.AiSkillsPath);
        executionParameters.SetAdditionalParameter("OutputAISkills", options.OutputAISkills.ToString());
        executionParameters.SetAdditionalParameter("ParseAndAssess", options.ParseAndAssess.ToString());
        executionParameters.SetAdditionalParameter("SaveCheckpointAfterSymbols", options.SaveCheckpointAfterSymbols.ToString());
        executionParameters.SetAdditionalParameter("SaveCheckpointAfterLineage", options.SaveCheckpointAfterLineage.ToString());
        executionParameters.SetAdditionalParameter("ResumeRepository", options.ResumeRepository);
        executionParameters.SetAdditionalParameter("ResumeFrom", options.ResumeFrom);

        // Unlike the other keys, this one is written only when a non-blank value was given, so the
        // key is absent otherwise rather than holding null.
        if (!string.IsNullOrWhiteSpace(options.EfStorage))
        {
            executionParameters.SetAdditionalParameter("SNOWCONVERT_EF_POSTGRES", options.EfStorage);
        }

        executionParameters.SetAdditionalParameter("SkipReports", options.SkipReports.ToString());
        executionParameters.SetAdditionalParameter("ProjectPath", options.ProjectPath);
        executionParameters.SetAdditionalParameter("ArtifactsPath", options.ArtifactsPath);
        executionParameters.SetAdditionalParameter("WorkingDirectory", options.WorkingDirectory);
        executionParameters.SetAdditionalParameter("EtlTargetBasePath", options.EtlTargetBasePath);
        executionParameters.SetAdditionalParameter("TaskScheduleTimezone", options.TaskScheduleTimezone);
        executionParameters.SetAdditionalParameter("ReSync", options.ReSync.ToString());
        executionParameters.SetAdditionalParameter("OverwriteWorkingDirectory", options.OverwriteWorkingDirectory.ToString());
        executionParameters.SetAdditionalParameter("WhereFilter", options.RegistryWhere);
        executionParameters.SetAdditionalParameter("WhereIncludeDependencies", options.RegistryWhereIncludeDependencies.ToString());
        executionParameters.SetAdditionalParameter("ResyncChangesPath", options.ResyncChangesPath);
        executionParameters.SetAdditionalParameter("DisableRegistry", options.DisableRegistry.ToString());
        executionParameters.SetAdditionalParameter("EwiTicketCreation", options.EwiTicketCreation);
        executionParameters.SetAdditionalParameter("EmitTranslationMapping", options.EmitTranslationMapping.ToString());
        executionParameters.SetAdditionalParameter("PbiMultiDb", options.PbiMultiDb.ToString());
    }

    /// <summary>
    /// Used for languages with no table entry. It yields only the common keys.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseCommonArguments(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion) => ParseArguments<ConversionOptionsCmd>(args, parser, executionMode);

    /// <summary>
    /// Generic form of the parse-then-build steps: it parses into T and builds the parameters, with
    /// no language-specific keys added.
    /// </summary>
    private static (bool HelpAsked, ProductExecutionParameters? ExecutionParameters) ParseArguments<T>(
        string[] args,
        Parser parser,
        ExecutionMode executionMode = ExecutionMode.Conversion)
        where T : ConversionOptionsCmd
    {
        var (helpAsked, options) = parser.ParsedAndValidateArguments<T>(args);
        if (options == null || helpAsked)
        {
            return (helpAsked, null);
        }

        return (false, CreateExecutionParameters(options, executionMode));
    }

    /// <summary>
    /// The input path and output directory go into the constructor. Every other setting is then
    /// added as an additional parameter by AddCommonParameters.
    /// </summary>
    private static ProductExecutionParameters CreateExecutionParameters(
        ConversionOptionsCmd options,
        ExecutionMode executionMode = ExecutionMode.Conversion)
    {
        var executionParameters = new ProductExecutionParameters(
            options.Input,
            options.OutputDirectory, executionMode);

        AddCommonParameters(options, ref executionParameters);

        return executionParameters;
    }

    /// <summary>
    /// Stores "false" first, then replaces it with "true" if the sequence has at least one element.
    /// An empty sequence leaves "false", and the element values themselves are never read.
    /// </summary>
    private static void AddArrangeArguments(IEnumerable<string> arrangeOptions, ref ProductExecutionParameters executionParameters)
    {
        executionParameters.SetAdditionalParameter("Arrange", "false");
        if (!arrangeOptions.Any())
        {
            return;
        }

        executionParameters.SetAdditionalParameter("Arrange", "true");
    }

    /// <summary>
    /// Extension method on Parser that runs the parse and folds the result into a tuple. Only
    /// Parsed yields options. NotParsed yields null options, with helpAsked set only when the
    /// errors are a help or version request.
    /// </summary>
    private static (bool HelpAsked, T? Options) ParsedAndValidateArguments<T>(this Parser parser, IEnumerable<string> args)
        where T : ConversionOptionsCmd
    {
        var helpAsked = false;

        // The bare-flag fix must come before parsing so the parser sees a value after
        // --ewi-ticket-creation.
        var fixedArgs = FixEwiTicketCreationArgument(args);
        var parsedResult = parser.ParseArguments<T>(fixedArgs);
        T? options = null;
        switch (parsedResult.Tag)
        {
            case ParserResultType.Parsed:
                options = ((Parsed<T>)parsedResult).Value;
                break;
            case ParserResultType.NotParsed:
            {
                // A help or version request shows up as a NotParsed result with special errors.
                // Checking for them is what separates "help shown" from a genuine parse failure.
                if (parsedResult.Errors.IsVersion() || parsedResult.Errors.IsHelp())
                {
                    helpAsked = true;
                }

                break;
            }
        }
        return (helpAsked, options);
    }

    /// <summary>
    /// Extract the source language from the args (case-insensitively) without emitting any
    /// parse errors. Falls back to "Teradata" when no source language is given.
    /// </summary>
    private static string ExtractSourceLanguage(string[] args)
    {
        // This throwaway parser is disposed at the end of the method. Unknown arguments are
        // ignored so language-specific options not on the base class don't make this pass fail.
        // Automatic help and version handling and the help writer are turned off so that nothing
        // is printed twice; the strict pass reports errors.
        using var extractParser = new Parser(parserSettings =>
        {
            parserSettings.CaseSensitive = false;
            parserSettings.CaseInsensitiveEnumValues = true;
            parserSettings.EnableDashDash = true;
            parserSettings.IgnoreUnknownArguments = true;
            parserSettings.AutoHelp = false;
            parserSettings.AutoVersion = false;
            parserSettings.HelpWriter = null;
        });

        var result = extractParser.ParseArguments<ConversionOptionsCmd>(args);
        // Any NotParsed result, for example a missing required option, leaves language null.
        // Teradata is then chosen, and the strict pass reports the real error.
        var language = result is Parsed<ConversionOptionsCmd> parsed ? parsed.Value?.Language : null;
        return language ?? "Teradata";
    }

    /// <summary>
    /// If the flag is bare (no value or only another flag follows), inject its default value.
    /// </summary>
    private static List<string> InjectDefaultIfBare(
        IEnumerable<string> args,
        string longName,
        string defaultValue,
        string? shortName = null)
    {
        // Works on a new list, so the caller's sequence is left unchanged even when a value is
        // inserted.
        var list = args.ToList();
        // Only the first exact match counts. A combined form such as "--ewi-ticket-creation=value"
        // is a single token that does not equal the long name, so it is left alone.
        var idx = list.FindIndex(a => a.Equals(longName, StringComparison.OrdinalIgnoreCase) ||
                                      (shortName != null && a.Equals(shortName, StringComparison.OrdinalIgnoreCase)));
        if (idx == -1)
        {
            return list;
        }
        var next = idx + 1;
        // The flag is treated as bare when it is the last token or the next token starts with "-".
        // For example, ["--ewi-ticket-creation", "--input", "a"] becomes ["--ewi-ticket-creation",
        // default, "--input", "a"], and a flag at the end gets the default appended. A real value
        // that starts with "-" would also count as bare.
        if (next >= list.Count || list[next].StartsWith("-", StringComparison.Ordinal))
        {
            list.Insert(next, defaultValue);
        }
        return list;
    }

    /// <summary>
    /// No short name is passed, so only the long form of the flag gets the default. The fixed
    /// default string is passed unchanged as the option's value.
    /// </summary>
    private static IEnumerable<string> FixEwiTicketCreationArgument(IEnumerable<string> args)
    {
        return InjectDefaultIfBare(args, "--ewi-ticket-creation", "SnowConvert AI Customer");
    }

    /// <summary>
    /// Whitespace-only counts as empty, so "  " falls through to the fallback. No check is made on
    /// the fallback itself.
    /// </summary>
    private static string FirstNonEmpty(string primary, string fallback)
    {
        return !string.IsNullOrWhiteSpace(primary) ? primary : fallback;
    }
}
