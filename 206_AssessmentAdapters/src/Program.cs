/*
 * Command-line entry for converting an ETL pipeline description into a dbt project and its
 * orchestration SQL. It can also assess already-generated output, emit a sample orchestrator file,
 * or run a small translation demo. Run reads the arguments, picks a single mode and maps its
 * outcome to an exit code. The conversion path is ConvertFile: it rewrites and reads the input,
 * translates each pipeline node into a dbt model and writes the project tree. It then annotates
 * patched models, builds task SQL through BuildTaskSql and prints an inventory from
 * PackageAnalyzer. Every step reports progress on the console, and the helpers further down are
 * used only by these modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.Resources;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace AssessmentAdapters;

/// <summary>
/// Static holder for the command-line modes; nothing is kept between calls except what each mode
/// writes to disk.
/// </summary>
internal static class EtlPackageConverter
{
	internal const string ClockColumnsFileName = "clock_columns.json";

	internal const string SinkWritesFileName = "sink_writes.json";

	/// <summary>
	/// Returns 0 on success, 1 when a mode throws, and 2 when the positional-argument count is
	/// wrong for the chosen mode. Flags are matched as whole arguments anywhere in args. The demo
	/// flag wins over all others. The component flag comes next, then orchestration, and otherwise
	/// either assessment or conversion runs on two or three positionals. The component branch has
	/// no try/catch, so its exceptions leave Run uncaught.
	/// </summary>
	internal static int Run(string[] args)
	{
		// Installed before any mode runs, so every path below sees it in place.
		InterprocessSeedGuard.Install();

		// These three booleans are read only after the demo and component checks, so passing them
		// alongside those flags has no effect.
		bool skipRewrite = Array.IndexOf(args, StringTable.GetString0()) >= 0;
		bool orchestration = Array.IndexOf(args, StringTable.GetString1()) >= 0;
		bool assessment = Array.IndexOf(args, StringTable.GetString2()) >= 0;
		int exitCode;

		if (Array.IndexOf(args, StringTable.GetString3()) >= 0)
		{
			try
			{
				exitCode = RunDemo();
			}
			catch (Exception ex)
			{
				// Demo failures also print the stack trace, unlike the assessment and conversion
				// failures below.
				Console.Error.WriteLine(StringTable.GetString4() + ex.GetType().Name + StringTable.GetString5() + ex.Message);
				Console.Error.WriteLine(ex.StackTrace);
				exitCode = 1;
			}
		}
		else
		{
			// Positionals are every argument not starting with the GetString666 prefix, in their
			// original order; prefixed arguments are read separately through GetPrefixedArguments.
			string[] positional = args.Where(arg => !arg.StartsWith(StringTable.GetString666(), StringComparison.Ordinal)).ToArray();

			// Needs at least two positionals (package file, then component path); with fewer,
			// indexing throws outside any handler.
			if (Array.IndexOf(args, StringTable.GetString6()) >= 0)
			{
				string packageFile = positional[0];
				string componentPath = positional[1];

				// Component models come from three sources, in order. Extra positionals are marked
				// true with the GetString241 kind. GetString7-prefixed values are false with
				// GetString241, and GetString8-prefixed values are false with GetString499. Every
				// source is split with SplitKeyValue, so each value needs an '='.
				List<EtlSourceReader.ComponentModel> components = positional.Skip(2)
					.Select(s => (SplitKeyValue(s), true, StringTable.GetString241()))
					.Concat(GetPrefixedArguments(StringTable.GetString7()).Select(s => (SplitKeyValue(s), false, StringTable.GetString241())))
					.Concat(GetPrefixedArguments(StringTable.GetString8()).Select(s => (SplitKeyValue(s), false, StringTable.GetString499())))
					.Select(entry => new EtlSourceReader.ComponentModel(entry.Item1.Item1, entry.Item1.Item2, StringTable.GetString239(), entry.Item2, entry.Item3))
					.ToList();

				// Only the first GetString9-prefixed argument is used as the config value; without
				// one, null is passed.
				UnitVariables unitVariables = VariableUtilities.Create(packageFile, components, GetPrefixedArguments(StringTable.GetString9()).FirstOrDefault());

				// The ad-hoc unit uses the package file as its name and the component path as both
				// package name and source file, and the SQL goes to stdout rather than to a file.
				Console.Write(BuildTaskSql(new ConversionUnit(packageFile, componentPath, componentPath, SsisNameUtilities.GetComponentNameWithoutPackage(componentPath), StringTable.GetString10(), StringTable.GetString11()), StringTable.GetString12() + packageFile + StringTable.GetString13(), Path.GetTempPath(), unitVariables));
				return 0;
			}

			if (orchestration)
			{
				// Orchestration takes exactly one positional, the output directory.
				if (positional.Length != 1)
				{
					Console.Error.WriteLine(StringTable.GetString14());
					return 2;
				}

				try
				{
					exitCode = GenerateOrchestratorSample(positional[0]);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(StringTable.GetString4() + ex.GetType().Name + StringTable.GetString5() + ex.Message);
					Console.Error.WriteLine(ex.StackTrace);
					exitCode = 1;
				}
			}
			else
			{
				// Conversion and assessment both take input file and output directory, plus an
				// optional third value naming the source document.
				bool unexpected = positional.Length < 2 || positional.Length > 3;
				if (unexpected)
				{
					Console.Error.WriteLine(StringTable.GetString15());
					return 2;
				}

				string inputFile = positional[0];
				string outputDirectory = positional[1];

				if (assessment)
				{
					try
					{
						// The optional third positional is forwarded to RunAssessment as the
						// source document, or null when absent.
						exitCode = RunAssessment(inputFile, outputDirectory, positional.Length == 3 ? positional[2] : null);
					}
					catch (Exception ex)
					{
						Console.Error.WriteLine(StringTable.GetString4() + ex.GetType().Name + StringTable.GetString5() + ex.Message);
						exitCode = 1;
					}
				}
				else
				{
					string sourceDocument = positional.Length == 3 ? positional[2] : null;

					try
					{
						// ConvertFile returns the relative paths of files found under
						// outputDirectory afterwards, so the printed count can include files from
						// earlier runs.
						IReadOnlyList<string> files = ConvertFile(inputFile, outputDirectory, skipRewrite, sourceDocument);

						Console.WriteLine($"{StringTable.GetString16()}{files.Count}{StringTable.GetString17()}{outputDirectory}");
						exitCode = 0;
					}
					catch (Exception ex)
					{
						Console.Error.WriteLine(StringTable.GetString4() + ex.GetType().Name + StringTable.GetString5() + ex.Message);
						exitCode = 1;
					}
				}
			}
		}

		return exitCode;

		// Local function capturing args; returns the remainder of each argument that starts with
		// prefix, for example prefix "p:" and argument "p:x=1" gives "x=1".
		string[] GetPrefixedArguments(string prefix)
		{
			return args.Where(arg => arg.StartsWith(prefix, StringComparison.Ordinal)).Select(arg => arg.Substring(prefix.Length)).ToArray();
		}

		// Splits at the first '=': "a=b=c" gives ("a", "b=c"). A value with no '=' makes IndexOf
		// return -1 and Substring throw.
		static (string, string) SplitKeyValue(string value)
		{
			return (value.Substring(0, value.IndexOf('=')), value.Substring(value.IndexOf('=') + 1));
		}
	}

	/// <summary>
	/// Runs the full conversion for one input file and returns every output file matching the
	/// GetString109 pattern, relative to outputDirectory with '/' separators. Throws when the input
	/// is missing or empty, and when no node yields a model. Per-node failures are counted and
	/// printed without stopping the loop.
	/// </summary>
	private static IReadOnlyList<string> ConvertFile(string inputFile, string outputDirectory, bool skipRewrite, string sourceDocument)
	{
		if (!File.Exists(inputFile))
		{
			throw new FileNotFoundException(StringTable.GetString18() + inputFile, inputFile);
		}

		string content = File.ReadAllText(inputFile);

		// Only a zero-length file is rejected here; whitespace-only content is passed on to the
		// rewriter.
		if (content.Length == 0)
		{
			throw new InvalidOperationException(StringTable.GetString19() + inputFile);
		}

		// The platform is the source document's extension without its dot, e.g. "orders.dtsx"
		// gives "dtsx". With no document, a fixed default from GetString20 is used.
		string platform = sourceDocument == null
			? StringTable.GetString20()
			: Path.GetExtension(sourceDocument).TrimStart('.');

		// The skip flag only changes the rewrite options; RewriteJson still runs and its state is
		// printed either way.
		JsonRewriter.RewriteOptions options = skipRewrite
			? JsonRewriter.RewriteOptions.None
			: JsonRewriter.RewriteOptions.Default;

		(string rewritten, JsonRewriter.RewriteState state) = JsonRewriter.RewriteJson(content, options);

		Console.WriteLine(StringTable.GetString21() + options);
		Console.WriteLine(StringTable.GetString22() + state.Describe());

		foreach (string note in state.GetNotes())
		{
			Console.WriteLine(StringTable.GetString23() + note);
		}

		// The rewritten text, not the original content, is what the reader parses.
		EtlSourceReader.ConversionResult result = EtlSourceReader.Read(rewritten, platform);

		Console.WriteLine($"{StringTable.GetString24()}{result.Pipeline.Nodes.Count}{StringTable.GetString25()}{result.Pipeline.Edges.Count}{StringTable.GetString26()}");

		// May be null when the reader found no components; later steps fall back to names derived
		// from the file names.
		ConversionUnit unit = ResolveConversionUnit(result, sourceDocument);

		if (unit is null)
		{
			Console.WriteLine(StringTable.GetString27());
		}
		else
		{
			Console.WriteLine($"{StringTable.GetString28()}{unit.UnitName}{StringTable.GetString29()}{unit.OutputPath}{StringTable.GetString30()}");
			Console.WriteLine($"{StringTable.GetString31()}{unit.PackageName}{StringTable.GetString32()}{unit.SourceFile}{StringTable.GetString33()}{unit.DisplayName}{StringTable.GetString34()}");
			Console.WriteLine(StringTable.GetString35() + unit.ComponentName);
		}

		// Name precedence: resolved unit name, else the source document's base name, else the
		// input file's base name.
		string unitName = unit?.UnitName ?? (sourceDocument == null ? Path.GetFileNameWithoutExtension(inputFile) : Path.GetFileNameWithoutExtension(sourceDocument));
		string componentName = unit?.ComponentName ?? StringTable.GetString36();

		LogCollector logger = new LogCollector();
		AssessmentRecorder recorder = new AssessmentRecorder();
		EwiInformationService ewiService = new EwiInformationService(new EwiModelReader(logger, StringTable.GetString37()));

		// The same LogCollector is shared by the context, the translators and the writers below,
		// so log growth during a node's translation is what marks it as having warnings.
		DbtTranslationContext context = new DbtTranslationContext(result.Pipeline, result.NodeLabels, new DbtProjectGenerationContext(new NullEwiService(), logger, null, null), recorder, logger, componentName, sourceDocument == null ? StringTable.GetString38() + unitName : Path.GetFileName(sourceDocument), result.Metadata, platform);

		// The translator list is handed to TransformationUnitTranslator in this order;
		// UnsupportedTransformationTranslator comes last in the list.
		TransformationUnitTranslator translator = new TransformationUnitTranslator(
			[
				new ExpressionTransformationTranslator(),
				new SourceQualifierTranslator(new MultiDialectSqlProcessor(), new PassThroughSqlValueMigrator(), default),
				new TargetTranslator(new PassThroughSqlValueMigrator(), new EtlSqlProcessor(), logger),
				new FilterTranslator(logger),
				new InfPcOptimizedUpdateStrategyTargetTranslator(logger),
				new SsisOleDbCommandTranslator(new EtlSqlProcessor(), null, logger),
				new DbtArtifactTranslator(),
				new CustomTransformationTranslator(),
				new UnsupportedTransformationTranslator()
			],
			null);

		List<IDbtModel> models = new List<IDbtModel>();
		List<DbtMacro> macros = new List<DbtMacro>();
		// Holds relative model file paths only for nodes that converted without new log entries
		// and are not UnsupportedTransformation; AnnotatePatchedModels can only annotate these.
		Dictionary<string, string> modelPaths = new Dictionary<string, string>(StringComparer.Ordinal);
		// Each node lands in exactly one of these four counters: the continue, the if/else on log
		// growth, and the catch are mutually exclusive.
		int converted = 0, withWarnings = 0, skipped = 0, failed = 0;

		foreach (DagNode<Transformation> node in result.Pipeline.Nodes)
		{
			// Snapshot of the shared log size so that only entries added while translating this
			// node are attributed to it.
			int entriesBefore = logger.GetEntries().Count;

			// Set per node so translators can see which node they serve; the finally block clears
			// it even when translation throws.
			context.CurrentNodeId = node.Id;

			try
			{
				ITranslationResult[] results = translator.Translate(node.Element, context);

				ISqlQueryForDbt query = results.OfType<ISqlQueryForDbt>().FirstOrDefault();
				// A node whose results contain no ISqlQueryForDbt counts as skipped; its macros
				// are not collected because the continue comes first.
				if (query == null)
				{
					skipped++;
					Console.WriteLine($"{StringTable.GetString39()}{node.Id,-30}{StringTable.GetString40()}{node.Element.GetType().Name}");
					continue;
				}

				macros.AddRange(results.OfType<DbtMacro>());

				// For an OLE DB command mart query, tags are dropped unless the platform is the
				// alternate one; the record is copied with `with` rather than changed in place.
				if (query is MartQueryForDbt martQuery && martQuery.Transformation is OleDbCommandTransformation && !PlatformResolver.IsAlternatePlatform(platform))
				{
					query = martQuery with
					{
						Metadata = martQuery.Metadata with
						{
							Tags = null
						}
					};
				}

				if (result.Entries.TryGetValue(node.Id, out EtlSourceReader.ResultEntry entry))
				{
					// Nodes with a reader entry get the query passed through ReplaceIfRows along
					// with the shared macros list before the model is created.
					query = ReplaceIfRows.ApplyStrategy(query, entry, macros);

					Console.WriteLine($"{StringTable.GetString41()}{node.Id,-30}{StringTable.GetString40()}{entry.Status}");
				}

				IDbtModel model = DbtModelFactory.CreateModel(query, context);

				models.Add(model);

				// Warnings are detected by log growth, so a model is still added and written even
				// when its node logged something.
				if (logger.GetEntries().Count > entriesBefore)
				{
					withWarnings++;
					Console.WriteLine($"{StringTable.GetString42()}{node.Id,-30}{StringTable.GetString40()}{node.Element.GetType().Name}");

					foreach (string logEntry in logger.GetEntries().Skip(entriesBefore))
					{
						Console.WriteLine(StringTable.GetString43() + logEntry);
					}
				}
				else
				{
					converted++;

					if (node.Element is not UnsupportedTransformation)
					{
						// The path is the model's path parts plus its name and the GetString44
						// suffix, e.g. parts ["staging"] and name "orders" give "staging/orders"
						// followed by that suffix.
						modelPaths[node.Id] = Path.Combine(model.GetModelPathParts().Append(((IDbtArtifact)model).Name + StringTable.GetString44()).ToArray());
					}
				}
			}
			catch (Exception ex)
			{
				failed++;

				Console.WriteLine($"{StringTable.GetString45()}{node.Id,-30}{StringTable.GetString40()}{ex.GetType().Name}{StringTable.GetString5()}{ex.Message}");
			}
			finally
			{
				context.CurrentNodeId = null;
			}
		}

		Console.WriteLine($"{StringTable.GetString46()}{models.Count}{StringTable.GetString47()}{result.Pipeline.Nodes.Count}{StringTable.GetString48()}{StringTable.GetString49()}{converted}{StringTable.GetString50()}{withWarnings}{StringTable.GetString51()}{skipped}{StringTable.GetString52()}{failed}{StringTable.GetString30()}");

		string diagnosticsLine = $"{StringTable.GetString53()}{context.Diagnostics.Count}{StringTable.GetString54()}";
		Console.WriteLine(diagnosticsLine + StringTable.GetString55() + (context.Diagnostics.Count == 0 ? StringTable.GetString56() : string.Empty));

		foreach (string diagnostic in context.Diagnostics)
		{
			Console.WriteLine(StringTable.GetString57() + diagnostic);
		}

		// Throws before any directory is created, so a run with only skipped or failed nodes
		// writes nothing.
		if (models.Count == 0)
		{
			throw new InvalidOperationException($"{StringTable.GetString58()}{skipped}{StringTable.GetString59()}{failed}{StringTable.GetString60()}");
		}

		FileSystemService fileSystem = new FileSystemService();
		YamlSerializer yamlSerializer = new YamlSerializer();

		// Layout: outputDirectory/GetString61/GetString62 is the project root, with the unit and
		// then the component nested below it.
		string projectRoot = Path.Combine(outputDirectory, StringTable.GetString61(), StringTable.GetString62());
		string unitDirectory = Path.Combine(projectRoot, unitName);
		string componentDirectory = Path.Combine(unitDirectory, componentName);

		Directory.CreateDirectory(componentDirectory);

		// Both metadata files go in the unit directory, above the component, and are skipped
		// entirely when they would be empty.
		WriteSourceClockMetadata(unitDirectory, result);
		WriteSourceSinkWriteMetadata(unitDirectory, result);

		// Variables here come from the reader's variables and parameters, unlike the component
		// branch in Run, which builds them from command-line values.
		UnitVariables unitVariables = VariableUtilities.Create(unitName, result.Variables, result.Parameters);
		IReadOnlyList<EtlVariableDefinition> variables = unitVariables.Variables;

		string variablesLine = $"{StringTable.GetString63()}{variables.Count(variable => variable.IsParameter)}{StringTable.GetString64()}{variables.Count(variable => !variable.IsParameter)}{StringTable.GetString65()}";
		Console.WriteLine(variablesLine
			+ (variables.Count == 0 ? string.Empty : StringTable.GetString5() + string.Join(StringTable.GetString66(), variables.Select(variable => variable.Name)))
			+ (unitVariables.ConfigPath == null ? string.Empty : StringTable.GetString67() + unitVariables.ConfigPath));

		DbtProjectStructureWriter structureWriter = new DbtProjectStructureWriter(fileSystem, yamlSerializer, new DbtPackageTracker(), new DbtProfileSpecWriter(fileSystem, yamlSerializer, logger), logger);

		// The shorter overload is used when there are no variables; otherwise the variables and
		// output bindings are passed along.
		if (variables.Count == 0)
		{
			structureWriter.InitializeProjectStructure(componentDirectory);
		}
		else
		{
			structureWriter.InitializeProjectStructure(componentDirectory, variables, VariableUtilities.GetOutputBindings(), null, null, null);
		}

		new DbtModelsWriter(fileSystem, logger).WriteModels(models, componentDirectory);

		// Must follow WriteModels because it reads and rewrites the model files just written.
		IReadOnlyList<string> annotated = AnnotatePatchedModels(componentDirectory, modelPaths, result);

		string annotatedLine = $"{StringTable.GetString68()}{annotated.Count}{StringTable.GetString69()}{result.Patches.Count}{StringTable.GetString70()}";
		Console.WriteLine(annotatedLine + (result.Patches.Count == 0 ? StringTable.GetString71() : string.Empty));

		foreach (string annotatedFile in annotated)
		{
			Console.WriteLine(StringTable.GetString72() + annotatedFile);
		}

		new DefaultConfigurationFilesWriterService(fileSystem).GenerateConfigurationFiles(projectRoot);

		// Extra configuration goes into the GetString73 subfolder of the project root only for the
		// alternate platform; other platforms get a console note instead.
		if (PlatformResolver.IsAlternatePlatform(platform))
		{
			new SsisSpecificConfigurationFilesWriterService(fileSystem).GenerateConfigurationFiles(Path.Combine(projectRoot, StringTable.GetString73()));
		}
		else
		{
			Console.WriteLine(StringTable.GetString74() + platform + StringTable.GetString75());
		}

		// Built-in macros come first; DistinctBy keeps the first translated macro per name and
		// drops later duplicates.
		new DbtMacroWriter(fileSystem, logger).WriteMacros(CreateBuiltInMacros().Concat(macros.DistinctBy(macro => macro.Name)), componentDirectory);

		if (unit is not null)
		{
			// The task SQL is written to the unit directory under the unit name with the same
			// GetString44 suffix as model files.
			string sql = BuildTaskSql(unit, sourceDocument ?? StringTable.GetString38() + unitName, outputDirectory, unitVariables);
			File.WriteAllText(Path.Combine(unitDirectory, unitName + StringTable.GetString44()), sql);

			int templates = CountOccurrences(sql, StringTable.GetString76());
			int interpolations = CountOccurrences(sql, StringTable.GetString77());

			// The last figure is templates minus interpolations. For example, 5 matches of the
			// GetString76 token and 3 of the GetString77 token print 2.
			Console.WriteLine($"{StringTable.GetString78()}{unitName}{StringTable.GetString79()}{sql.Length}{StringTable.GetString80()}{templates}{StringTable.GetString81()}{interpolations}{StringTable.GetString82()}{templates - interpolations}{StringTable.GetString83()}");
		}
		else
		{
			Console.WriteLine(StringTable.GetString84());
		}

		// Unsupported nodes without any recorded EWI get one registered from their own issue code
		// before the analyzer reads the recorder.
		foreach (DagNode<Transformation> node in result.Pipeline.Nodes)
		{
			if (node.Element is UnsupportedTransformation unsupported && !recorder.RegisteredEwis.Any(issue => issue.Item1 == node.Id))
			{
				recorder.RegisterEwi(node.Id, unsupported.IssueCodeForNotConverted, unsupported.IssueArgs.ToArray());
			}
		}

		// This is the same GetString85 subfolder that AnnotatePatchedModels uses as its models
		// folder; files are keyed by name without extension, compared ordinally.
		string sourcesDirectory = Path.Combine(componentDirectory, StringTable.GetString85());
		Dictionary<string, string> sourceFiles = (Directory.Exists(sourcesDirectory) ? Directory.GetFiles(sourcesDirectory, StringTable.GetString86(), SearchOption.AllDirectories) : Array.Empty<string>())
			.Select(file => (Name: Path.GetFileNameWithoutExtension(file), Content: File.ReadAllText(file)))
			.Where(source => source.Name != null)
			.ToDictionary(source => source.Name, source => source.Content, StringComparer.Ordinal);

		List<string> sourceNames = sourceFiles.Keys.ToList();
		// Components are passed as (qualified name, source file, display name) tuples; the
		// document label follows the same rule as the translation context above.
		PackageAnalyzer.PackageReport report = PackageAnalyzer.Analyze(outputDirectory, result.Pipeline, result.NodeLabels, result.Metadata, sourceNames, sourceFiles, result.Components.Select(component => (component.QualifiedName, component.SourceFile, component.DisplayName)).ToList(), recorder, ewiService, sourceDocument == null ? StringTable.GetString38() + unitName : Path.GetFileName(sourceDocument), platform, logger);

		string inventoryLine = $"{StringTable.GetString87()}{report.ResolvedCount}{StringTable.GetString88()}{report.TotalCount}{StringTable.GetString89()}";
		Console.WriteLine(inventoryLine + (report.TotalCount == 0 ? StringTable.GetString90() : string.Empty));

		foreach (KeyValuePair<string, int> sourceCount in report.CountsBySource.OrderBy(pair => pair.Key, StringComparer.Ordinal))
		{
			(string source, int count) = sourceCount;

			Console.WriteLine($"{StringTable.GetString91()}{count,3}{StringTable.GetString92()}{source}");
		}

		string totalsLine = $"{StringTable.GetString93()}{report.MaterializationCount}{StringTable.GetString94()}{report.FlowCount}{StringTable.GetString95()}";
		Console.WriteLine(totalsLine + StringTable.GetString96() + (report.MaterializationCount + report.FlowCount == 0 ? StringTable.GetString97() : string.Empty));

		Console.WriteLine($"{StringTable.GetString98()}{report.ComponentCount}");

		foreach (PackageAnalyzer.ComponentReport component in report.Components)
		{
			// Three states: materialized and complete, materialized with a missing count, or not
			// materialized.
			string status = component.IsMaterialized
				? (!component.IsComplete ? $"{component.MissingCount}{StringTable.GetString99()}" : StringTable.GetString100())
				: StringTable.GetString101();

			Console.WriteLine($"{StringTable.GetString102()}{component.Name,-34}{StringTable.GetString40()}{status}{(component.Detail == null ? string.Empty : StringTable.GetString92() + component.Detail)}");
		}

		foreach (string message in report.Messages)
		{
			Console.WriteLine(StringTable.GetString103() + message);
		}

		Console.WriteLine($"{StringTable.GetString104()}{report.UnresolvedCount}{StringTable.GetString105()}{StringTable.GetString106()}{report.UnresolvedReferences.Count}{StringTable.GetString107()}");

		foreach (string reference in report.UnresolvedReferences)
		{
			Console.WriteLine(StringTable.GetString108() + reference);
		}

		// The scan covers the whole output directory, not just this run's project, and is sorted
		// ordinally for a stable listing.
		return Directory.GetFiles(outputDirectory, StringTable.GetString109(), SearchOption.AllDirectories)
			.Select(file => Path.GetRelativePath(outputDirectory, file).Replace('\\', '/'))
			.OrderBy(file => file, StringComparer.Ordinal)
			.ToList();
	}

	/// <summary>
	/// Reads the input without the JSON rewrite step and analyzes it against whatever project tree
	/// already exists under outputDirectory. Returns 0 after printing; a missing input throws
	/// FileNotFoundException to Run.
	/// </summary>
	private static int RunAssessment(string inputFile, string outputDirectory, string sourceDocument)
	{
		if (!File.Exists(inputFile))
		{
			throw new FileNotFoundException(StringTable.GetString18() + inputFile, inputFile);
		}

		LogCollector logger = new LogCollector();
		string platform = sourceDocument == null ? StringTable.GetString20() : Path.GetExtension(sourceDocument).TrimStart('.');
		EtlSourceReader.ConversionResult result = EtlSourceReader.Read(File.ReadAllText(inputFile), platform);

		string projectRoot = Path.Combine(outputDirectory, StringTable.GetString61(), StringTable.GetString62());
		// Collects source names from every GetString85 folder under the project root. Paths
		// containing the GetString667 segment or the GetString668 text are skipped, and names are
		// deduplicated ordinally. With no project root, the list is empty.
		List<string> sourceNames = (Directory.Exists(projectRoot) ? Directory.GetDirectories(projectRoot, StringTable.GetString85(), SearchOption.AllDirectories) : Array.Empty<string>())
			.Where(directory => !directory.Contains(Path.DirectorySeparatorChar + StringTable.GetString667() + Path.DirectorySeparatorChar, StringComparison.Ordinal) && !directory.Contains(StringTable.GetString668(), StringComparison.Ordinal))
			.SelectMany(directory => Directory.GetFiles(directory, StringTable.GetString86(), SearchOption.AllDirectories))
			.Select(Path.GetFileNameWithoutExtension)
			.Where(name => name != null)
			.Select(name => name!)
			.Distinct(StringComparer.Ordinal)
			.ToList();

		(int total, int resolved, IReadOnlyDictionary<string, int> countsBySource, PackageAnalyzer.ComponentReport component, IReadOnlyList<string> messages) = PackageAnalyzer.Analyze(outputDirectory, result.Pipeline, result.NodeLabels, result.Metadata, sourceNames, sourceDocument == null ? StringTable.GetString38() + Path.GetFileNameWithoutExtension(inputFile) : Path.GetFileName(sourceDocument), platform, logger);

		Console.WriteLine($"{StringTable.GetString87()}{resolved}{StringTable.GetString88()}{total}{StringTable.GetString110()}");

		foreach (KeyValuePair<string, int> sourceCount in countsBySource.OrderBy(pair => pair.Key, StringComparer.Ordinal))
		{
			(string source, int count) = sourceCount;

			Console.WriteLine($"{StringTable.GetString91()}{count,3}{StringTable.GetString92()}{source}");
		}

		// Same status mapping as in ConvertFile, but for the single component this Analyze
		// overload returns.
		string status = component.IsMaterialized
			? (!component.IsComplete ? $"{component.MissingCount}{StringTable.GetString99()}" : StringTable.GetString100())
			: StringTable.GetString101();

		Console.WriteLine($"{StringTable.GetString102()}{component.Name,-34}{StringTable.GetString40()}{status}");

		foreach (string message in messages)
		{
			Console.WriteLine(StringTable.GetString103() + message);
		}

		return 0;
	}

	/// <summary>
	/// Builds three fixed tasks, turns each into a statement with OrchestratorBuilder, and
	/// pretty-prints them one after another with a blank line between. The result is written to one
	/// file, and a few token counts are printed from that text. Returns 0; exceptions reach Run.
	/// </summary>
	private static int GenerateOrchestratorSample(string outputDirectory)
	{
		string[] taskNames = [StringTable.GetString111(), StringTable.GetString112(), StringTable.GetString113()];

		// Each task gets the same fixed fields plus a name-specific value and a lowercase key
		// formed from GetString115 and the task name.
		List<TaskDefinition> tasks = taskNames
			.Select(name => new TaskDefinition(StringTable.GetString669(), name, StringTable.GetString670(), StringTable.GetString671() + name, StringTable.GetString115().ToLowerInvariant() + StringTable.GetString672() + name.ToLowerInvariant()))
			.ToList();

		DagPipeline<IOrchestratorTask> pipeline = new DagPipeline<IOrchestratorTask>();

		foreach (TaskDefinition task in tasks)
		{
			pipeline.Nodes.Add(new DagNode<IOrchestratorTask>(task.FullName, StringTable.GetString114(), task));
		}

		NullLogger logger = NullLogger.Instance;
		EwiInformationService ewiService = new EwiInformationService(new EwiModelReader(logger, StringTable.GetString37()));
		EwiFormatter formatter = new EwiFormatter(ewiService);

		// No task translators are supplied; the task full names form the set of known tasks,
		// compared ordinally.
		OrchestratorBuilder builder = new OrchestratorBuilder(
			Array.Empty<IOrchestratorTaskTranslator>(),
			logger,
			formatter,
			new SsisSfCreateTaskEmitter(new EmptyTaggingProvider(), new EmptyTaskConfigJsonGenerator(), new IssueCommentGenerator(ewiService, formatter), null),
			new SfCreateProcedureEmitter(new EmptyTaggingProvider()),
			new NullAssessmentBuilder(),
			pipeline,
			StringTable.GetString115(),
			tasks.Select(task => task.FullName).ToHashSet(StringComparer.Ordinal),
			null);

		StringBuilder sql = new StringBuilder();

		foreach (TaskDefinition task in tasks)
		{
			ISqlStatement statement = builder.Build(task);
			StringWriter writer = new StringWriter();

			// Every statement is printed with the same spaced options, so output differs only by
			// task.
			SqlPrettyPrinter.Instance.Print(statement, writer, PrettyPrinterOptions.Spaced(3, 3, null, false, null, 1000, null, null), null, default);

			sql.AppendLine(writer.ToString());
			sql.AppendLine();
		}

		// Written under the project root in a GetString115 subfolder, which is created if missing.
		string targetDirectory = Path.Combine(outputDirectory, StringTable.GetString61(), StringTable.GetString62(), StringTable.GetString115());
		Directory.CreateDirectory(targetDirectory);

		string outputFile = Path.Combine(targetDirectory, StringTable.GetString116());
		File.WriteAllText(outputFile, sql.ToString());

		string text = sql.ToString();

		Console.WriteLine($"{StringTable.GetString117()}{tasks.Count}{StringTable.GetString118()}");
		Console.WriteLine($"{StringTable.GetString119()}{CountOccurrences(text, StringTable.GetString76())}");
		Console.WriteLine($"{StringTable.GetString120()}{CountOccurrences(text, StringTable.GetString121())}");
		Console.WriteLine($"{StringTable.GetString122()}{CountOccurrences(text, StringTable.GetString123())}");
		Console.WriteLine($"{StringTable.GetString124()}{CountOccurrences(text, StringTable.GetString125())}");
		Console.WriteLine(StringTable.GetString126() + outputFile);

		return 0;
	}

	/// <summary>
	/// Builds a two-node pipeline where an expression feeds a target with the same two columns. It
	/// first calls TargetTranslator directly, catching and printing any failure with the first
	/// stack-trace line and inner exception. It then runs the same target through
	/// TransformationUnitTranslator, which is not caught here, and prints each resulting model's
	/// name, path and content.
	/// </summary>
	private static int RunDemo()
	{
		TargetTransformation target = new TargetTransformation
		{
			Name = StringTable.GetString127(),
			TableName = StringTable.GetString128(),
			SchemaName = StringTable.GetString129()
		};
		target.Columns.Add(new Column { Name = StringTable.GetString130(), DataType = StringTable.GetString131() });
		target.Columns.Add(new Column { Name = StringTable.GetString132(), DataType = StringTable.GetString133() });

		ExpressionTransformation expression = new ExpressionTransformation { Name = StringTable.GetString134() };
		expression.OutputColumns.Add(new Column { Name = StringTable.GetString130(), DataType = StringTable.GetString131() });
		expression.OutputColumns.Add(new Column { Name = StringTable.GetString132(), DataType = StringTable.GetString133() });

		DagNode<Transformation> expressionNode = new DagNode<Transformation>(expression.Name, StringTable.GetString135(), expression);
		DagNode<Transformation> targetNode = new DagNode<Transformation>(target.Name, StringTable.GetString136(), target);

		DagPipeline<Transformation> pipeline = new DagPipeline<Transformation>();
		// The edge links the expression to the target, so the target has the expression as its
		// only upstream node.
		pipeline.Nodes = [expressionNode, targetNode];
		pipeline.Edges = [new DagEdge<Transformation>(expressionNode, targetNode, null, null)];

		NullLogger logger = NullLogger.Instance;

		DbtTranslationContext context = new DbtTranslationContext(
			pipeline,
			new Dictionary<string, string>(StringComparer.Ordinal)
			{
				[target.Name] = StringTable.GetString137(),
				[expression.Name] = StringTable.GetString138()
			},
			new DbtProjectGenerationContext(new NullEwiService(), logger, null, null),
			new NullAssessmentBuilder(),
			logger,
			StringTable.GetString139(),
			StringTable.GetString140(),
			null,
			null);

		TargetTranslator targetTranslator = new TargetTranslator(new PassThroughSqlValueMigrator(), new EtlSqlProcessor(), logger);

		try
		{
			ITranslationResult[] direct = targetTranslator.Translate(target, context);

			Console.WriteLine($"{StringTable.GetString141()}{direct.Length}{StringTable.GetString142()}");
		}
		catch (Exception ex)
		{
			Console.WriteLine(StringTable.GetString143() + ex.GetType().Name);
			Console.WriteLine(StringTable.GetString144() + ex.Message);
			Console.WriteLine(StringTable.GetString145() + ex.StackTrace?.Split('\n')[0].Trim());

			if (ex.InnerException != null)
			{
				Console.WriteLine(StringTable.GetString146() + ex.InnerException.GetType().Name + StringTable.GetString5() + ex.InnerException.Message);
			}
		}

		Console.WriteLine();

		// Runs outside the try above, so a failure here propagates to Run even when the direct
		// call failed and was reported.
		ITranslationResult[] results = new TransformationUnitTranslator([targetTranslator], null).Translate(target, context);

		Console.WriteLine($"{StringTable.GetString147()}{results.Length}");

		for (int index = 0; index < results.Length; index++)
		{
			Console.WriteLine($"{StringTable.GetString148()}{index}{StringTable.GetString149()}{results[index].GetType().Name}");

			if (results[index] is ISqlQueryForDbt query)
			{
				IDbtModel model = DbtModelFactory.CreateModel(query, context);

				Console.WriteLine(StringTable.GetString150() + ((IDbtArtifact)model).Name);
				Console.WriteLine(StringTable.GetString151() + string.Join(StringTable.GetString152(), model.GetModelPathParts()));
				Console.WriteLine(StringTable.GetString153());
				Console.WriteLine(model.GetModelContent());
			}
		}

		return 0;
	}

	/// <summary>
	/// Prepends a header listing each patched column and expression to the model file of each
	/// patched node. Returns the bare file names changed. Nodes are visited in ordinal key order. A
	/// node is skipped when it has no entry in modelPaths, its file is absent, or the file already
	/// contains the GetString154 text.
	/// </summary>
	private static IReadOnlyList<string> AnnotatePatchedModels(string componentDirectory, IReadOnlyDictionary<string, string> modelPaths, EtlSourceReader.ConversionResult result)
	{
		List<string> annotated = new List<string>();
		string modelsDirectory = Path.Combine(componentDirectory, StringTable.GetString85());

		// No patches or no models folder means an empty list and no file access.
		if (result.Patches.Count == 0 || !Directory.Exists(modelsDirectory))
		{
			return annotated;
		}

		foreach (KeyValuePair<string, IReadOnlyList<EtlSourceReader.PatchEntry>> patchGroup in result.Patches.OrderBy(pair => pair.Key, StringComparer.Ordinal))
		{
			string nodeId = patchGroup.Key;
			IReadOnlyList<EtlSourceReader.PatchEntry> patches = patchGroup.Value;

			if (!modelPaths.TryGetValue(nodeId, out string relativePath))
			{
				continue;
			}

			string modelFile = Path.Combine(modelsDirectory, relativePath);
			if (!File.Exists(modelFile))
			{
				continue;
			}

			string modelContent = File.ReadAllText(modelFile);
			// Checking for existing text keeps an already annotated file from getting a second
			// header.
			if (modelContent.Contains(StringTable.GetString154(), StringComparison.Ordinal))
			{
				continue;
			}

			StringBuilder header = new StringBuilder();
			header.AppendLine(StringTable.GetString155());
			header.AppendLine(StringTable.GetString156());
			header.AppendLine($"{StringTable.GetString157()}{nodeId}");
			header.AppendLine(StringTable.GetString158());
			header.AppendLine(StringTable.GetString159());
			header.AppendLine(StringTable.GetString160());
			header.AppendLine(StringTable.GetString161());

			foreach (EtlSourceReader.PatchEntry patch in patches)
			{
				// One header line per patch; a comment line follows only when the comment is not
				// blank.
				header.AppendLine($"{StringTable.GetString162()}{patch.Column}{StringTable.GetString163()}{patch.Expression}");

				if (!string.IsNullOrWhiteSpace(patch.Comment))
				{
					header.AppendLine($"{StringTable.GetString164()}{patch.Comment}");
				}
			}

			header.AppendLine(StringTable.GetString165());
			header.AppendLine(StringTable.GetString166());
			header.AppendLine(StringTable.GetString167());
			header.AppendLine(StringTable.GetString168());
			header.AppendLine(StringTable.GetString169());
			header.AppendLine(StringTable.GetString170());
			header.AppendLine(StringTable.GetString171());

			// The header goes before the original content, which is kept intact after it.
			File.WriteAllText(modelFile, header.ToString() + modelContent);
			annotated.Add(Path.GetFileName(modelFile));
		}

		return annotated;
	}

	/// <summary>
	/// Counts non-overlapping ordinal matches by resuming the search just past each hit: "aaaa"
	/// with token "aa" gives 2, not 3.
	/// </summary>
	private static int CountOccurrences(string text, string token)
	{
		int count = 0;

		for (int index = text.IndexOf(token, StringComparison.Ordinal); index >= 0; index = text.IndexOf(token, index + token.Length, StringComparison.Ordinal))
		{
			count++;
		}

		return count;
	}

	/// <summary>
	/// Writes one entry per target node whose reader entry lists a non-empty sequence of strings
	/// under the GetString172 property. Each entry holds the table name, node element name and
	/// column list, all wrapped under a single GetString177 key. No file is written when there are
	/// no entries.
	/// </summary>
	private static void WriteSourceClockMetadata(string unitDirectory, EtlSourceReader.ConversionResult result)
	{
		List<Dictionary<string, object>> entries = new List<Dictionary<string, object>>();

		foreach (DagNode<Transformation> node in result.Pipeline.Nodes)
		{
			if (node.Element is TargetTransformation target && result.Entries.TryGetValue(node.Id, out EtlSourceReader.ResultEntry entry))
			{
				// A missing Properties dictionary, a missing key or a value that is not a string
				// sequence all give null here and skip the node.
				IEnumerable<string> columns = entry.Properties?.GetValueOrDefault(StringTable.GetString172()) as IEnumerable<string>;

				if (columns != null && columns.Any())
				{
					entries.Add(new Dictionary<string, object>
					{
						[StringTable.GetString173()] = target.TableName,
						[StringTable.GetString174()] = node.Element.Name,
						[StringTable.GetString175()] = columns.ToList()
					});
				}
			}
		}

		if (entries.Count == 0)
		{
			return;
		}

		// Indented JSON with the GetString178 text appended after it; an existing file is
		// overwritten.
		File.WriteAllText(
			Path.Combine(unitDirectory, StringTable.GetString176()),
			System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> { [StringTable.GetString177()] = entries }, new System.Text.Json.JsonSerializerOptions { WriteIndented = true }) + StringTable.GetString178());

		Console.WriteLine($"{StringTable.GetString179()}{StringTable.GetString176()}{StringTable.GetString180()}{entries.Count}{StringTable.GetString181()}");
	}

	/// <summary>
	/// Writes one entry per pipeline node that has a summary, in pipeline node order, using the
	/// same wrapper key and formatting as the clock file. A null Summaries map or no matches writes
	/// nothing.
	/// </summary>
	private static void WriteSourceSinkWriteMetadata(string unitDirectory, EtlSourceReader.ConversionResult result)
	{
		List<Dictionary<string, object>> entries = result.Pipeline.Nodes
			.Where(node => result.Summaries?.ContainsKey(node.Id) ?? false)
			.Select(node => result.Summaries[node.Id])
			.Select(summary => new Dictionary<string, object>
			{
				[StringTable.GetString173()] = summary.TableName,
				[StringTable.GetString174()] = summary.TransformationName,
				[StringTable.GetString673()] = summary.WriteMode,
				[StringTable.GetString351()] = summary.Details
			})
			.ToList();

		if (entries.Count == 0)
		{
			return;
		}

		File.WriteAllText(
			Path.Combine(unitDirectory, StringTable.GetString182()),
			System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> { [StringTable.GetString177()] = entries }, new System.Text.Json.JsonSerializerOptions { WriteIndented = true }) + StringTable.GetString178());

		Console.WriteLine($"{StringTable.GetString183()}{StringTable.GetString182()}{StringTable.GetString180()}{entries.Count}{StringTable.GetString181()}");
	}

	/// <summary>
	/// Two macros sharing their first and third parameter names; ConvertFile always writes them
	/// ahead of translated macros.
	/// </summary>
	private static DbtMacro[] CreateBuiltInMacros()
	{
		return new DbtMacro[]
		{
			new DbtMacro(StringTable.GetString184(), new[] { StringTable.GetString185(), StringTable.GetString186(), StringTable.GetString187() }, StringTable.GetString188()),
			new DbtMacro(StringTable.GetString189(), new[] { StringTable.GetString185(), StringTable.GetString190(), StringTable.GetString187() }, StringTable.GetString191())
		};
	}

	/// <summary>
	/// Picks the first reader component, warning on the console when several exist, and returns
	/// null when there are none. The component name falls back to the label, then to an identifier
	/// made from the source file, when sanitizing leaves it blank or equal to GetString197. A given
	/// source document's base name overrides the component name as the unit name.
	/// </summary>
	private static ConversionUnit ResolveConversionUnit(EtlSourceReader.ConversionResult result, string sourceDocument)
	{
		IReadOnlyList<EtlSourceReader.ComponentInfo> components = result.Components;

		if (components.Count == 0)
		{
			return null;
		}

		if (components.Count > 1)
		{
			string warning = $"{StringTable.GetString192()}{components.Count}{StringTable.GetString193()}{StringTable.GetString194()}{string.Join(StringTable.GetString66(), components.Select(component => component.QualifiedName))}{StringTable.GetString195()}";
			Console.WriteLine(warning + StringTable.GetString196());
		}

		EtlSourceReader.ComponentInfo selected = components[0];

		string componentName = NameSanitizer.Sanitize(SsisNameUtilities.GetComponentNameWithoutPackage(selected.QualifiedName));
		if (string.IsNullOrWhiteSpace(componentName) || componentName == StringTable.GetString197())
		{
			componentName = !string.IsNullOrWhiteSpace(selected.Label) ? selected.Label : ToIdentifier(selected.SourceFile);
		}

		string documentName = sourceDocument == null ? null : Path.GetFileNameWithoutExtension(sourceDocument);

		return new ConversionUnit(
			string.IsNullOrWhiteSpace(documentName) ? componentName : documentName,
			selected.QualifiedName,
			selected.SourceFile,
			componentName,
			string.IsNullOrWhiteSpace(selected.DisplayName) ? StringTable.GetString198() : selected.DisplayName,
			documentName == null
				? StringTable.GetString200() + selected.QualifiedName + StringTable.GetString34()
				: StringTable.GetString199() + selected.QualifiedName + StringTable.GetString34());
	}

	/// <summary>
	/// Lowercases letters and digits, turns every other character into '_' and trims underscores
	/// from both ends, e.g. "My File.dtsx" gives "my_file_dtsx". An empty result or one starting
	/// with a digit, such as "9 Load" giving "9_load", gets the GetString201 prefix.
	/// </summary>
	private static string ToIdentifier(string value)
	{
		string identifier = new string(value.Select(character => char.IsLetterOrDigit(character) ? char.ToLowerInvariant(character) : '_').ToArray()).Trim('_');

		if (identifier.Length != 0 && !char.IsDigit(identifier[0]))
		{
			return identifier;
		}

		return StringTable.GetString201() + identifier;
	}

	/// <summary>
	/// Wraps the unit in a single data-pipeline task, translates it into one statement and lays
	/// that statement out with a single-task orchestrator as SQL text. A null unitVariables is
	/// treated as empty, and a null translation throws. When a config path exists, the preamble
	/// from VariableUtilities comes before the SQL.
	/// </summary>
	private static string BuildTaskSql(ConversionUnit unit, string sourceName, string outputDirectory, UnitVariables unitVariables = null)
	{
		if (unitVariables is null)
		{
			unitVariables = UnitVariables.Empty;
		}

		IReadOnlyList<EtlVariableDefinition> variables = unitVariables.Variables;

		EwiInformationService ewiService = new EwiInformationService(new EwiModelReader(NullLogger.Instance, StringTable.GetString37()));
		SsisSfCreateTaskEmitter taskEmitter = new SsisSfCreateTaskEmitter(new EmptyTaggingProvider(), new UnitTaskConfigJsonGenerator(unitVariables), new IssueCommentGenerator(ewiService, new EwiFormatter(ewiService)), null);

		SsisDataPipelineTask task = new SsisDataPipelineTask(unit.SourceFile, unit.PackageName, unit.UnitName, StringTable.GetString202());

		DagPipeline<IOrchestratorTask> pipeline = new DagPipeline<IOrchestratorTask>();
		// The one-node pipeline and the one-name task set below let the translator resolve this
		// task on its own.
		pipeline.Nodes.Add(new DagNode<IOrchestratorTask>(task.FullName, StringTable.GetString114(), task));

		SsisControlFlowTaskTranslationContext taskContext = new SsisControlFlowTaskTranslationContext(
			unit.UnitName,
			new NullAssessmentBuilder(),
			new List<ICompound>(),
			pipeline,
			unit.UnitName,
			variables.ToList(),
			new HashSet<string> { task.FullName },
			null,
			false);

		ISqlStatement statement = new SsisDataPipelineTaskTranslator(
				new SilentIssueCommentGenerator(),
				taskEmitter,
				new ExecuteDbtProjectStatementAdapter(new ExecuteDbtProjectStatementGenerator()),
				new TaskVariableWrapperService(Array.Empty<IOrchestratorTaskVariableWrapper>(), NullLogger.Instance),
				new StaticMigrationDataService(unit.UnitName, string.Empty, string.Empty, string.Empty),
				new WorkloadDbtProjectNameProvider())
			.Translate(task, taskContext) ?? throw new InvalidOperationException(StringTable.GetString203());

		SingleTaskOrchestrator orchestrator = new SingleTaskOrchestrator(unit.UnitName, string.Empty);
		ConversionContext conversionContext = new ConversionContext(sourceName, outputDirectory, unit.UnitName, unit.UnitName);

		// Variable statements use the scope of the first definition only, and whether output
		// parameters or a config path exist decides their shape.
		if (variables.Count > 0)
		{
			conversionContext.AllDefinitions = variables;
			conversionContext.VariableStatements = VariableUtilities.BuildVariableStatements(variables[0].Scope, unitVariables.OutputParameters.Count > 0, unitVariables.ConfigPath != null);
		}

		string sql = new SsisControlFlowMapper(new PrettyPrinterService(), taskEmitter, new SilentIssueCommentGenerator(), null)
			.GetSnowflakeSqlOrchestrator(orchestrator, [statement], conversionContext, new OrchestrationConversionDetails(new NullAssessmentBuilder()));

		if (unitVariables.ConfigPath != null)
		{
			return VariableUtilities.BuildPreamble(unitVariables.ConfigPath) + sql;
		}

		return sql;
	}

	/// <summary>
	/// Field order matters at construction: ResolveConversionUnit fills these from the selected
	/// component, while Run's component branch passes the package file as UnitName and the
	/// component path as both PackageName and SourceFile.
	/// </summary>
	private sealed record ConversionUnit(string UnitName, string PackageName, string SourceFile, string ComponentName, string DisplayName, string OutputPath);
}
