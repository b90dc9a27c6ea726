/*
 * Prepares a copy of the migration output for fixing EWIs with AI. During migration, AddToFixQueue
 * records which output files carry which EWI codes and which input files they came from, and
 * HasFix tells callers whether an EWI has a resolution file. Build then mirrors the whole output
 * folder into a sibling Output_AI folder. It also writes a resolving-ewis skill folder holding a
 * Markdown table of affected files, a list of input files and a SKILL.md rendered with Scriban.
 * The supported EWI set is read once at construction from the plugin's resolution files plus any
 * valid custom ones, and these are copied alongside when skills are output.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Scriban;
using Microsoft.Extensions.Logging;
using System.Reflection;

namespace Miberia.Snow.Common.AI;

[Export(typeof(IAiContextBuilder))]
public class AiContextBuilder : IAiContextBuilder
{
    private readonly IMigrationDataService migrationDataService;
    private readonly string aiOutputPath;
    /// <summary>
    /// Keyed by output file path as given to AddToFixQueue, ignoring case; Build only finds an
    /// entry whose key matches the full path it enumerates under OutputPath.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> filesToFix;
    /// <summary>
    /// Input files behind queued EWIs, listed later in input_files.md.
    /// </summary>
    private readonly HashSet<string> inputFiles;
    private readonly ILogger logger;
    private readonly IEwiInformationService ewiInformationService;

    private readonly bool enableAiTransformation;
    private readonly string aiCustomSkillsPath;
    private readonly bool outputAiSkills;
    /// <summary>
    /// EWI codes that have a resolution file; this set is empty whenever AI is disabled, so HasFix
    /// is then false.
    /// </summary>
    private readonly HashSet<string> aiSupportedEwis;
    private bool IsAiEnabled => enableAiTransformation || outputAiSkills;

    [ImportingConstructor]
    public AiContextBuilder(ILogger logger, IEwiInformationService ewiInformationService,
        IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        // Places the AI copy next to the output folder: for OutputPath C:\work\Output\ the
        // trailing separator is trimmed, the parent is C:\work, and the result is
        // C:\work\Output_AI. With no parent, as for a root path, Output_AI goes inside OutputPath
        // itself.
        aiOutputPath = Path.Combine(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(migrationDataService.OutputPath)) ?? migrationDataService.OutputPath, "Output_AI");
        filesToFix = new(StringComparer.OrdinalIgnoreCase);
        inputFiles = new(StringComparer.OrdinalIgnoreCase);
        this.logger = logger;
        this.ewiInformationService = ewiInformationService;
        enableAiTransformation = migrationDataService.EnableAiTransformation;
        aiCustomSkillsPath = migrationDataService.AiCustomSkillsPath;
        outputAiSkills = migrationDataService.OutputAiSkills;
        // Must come last, because ReadAiSupportedEwis reads aiOutputPath, both AI flags and the
        // custom skills path assigned above.
        aiSupportedEwis = ReadAiSupportedEwis();
    }

    public string Build()
    {
        var ewiLocations = new ConcurrentDictionary<string, FileEwiInfo>(StringComparer.OrdinalIgnoreCase);
        // Copies every file under OutputPath in parallel, keeping relative paths and overwriting
        // earlier copies; results go into a ConcurrentDictionary because the lambdas write at the
        // same time, while filesToFix is only read here.
        Parallel.ForEach(
            Directory.EnumerateFiles(migrationDataService.OutputPath, "*", SearchOption.AllDirectories),
            sourceFile =>
            {
                var relativePath = Path.GetRelativePath(migrationDataService.OutputPath, sourceFile);
                var destPath = Path.Combine(aiOutputPath, relativePath);
                Directory.CreateDirectory(Path.GetDirectoryName(destPath));

                File.Copy(sourceFile, destPath, overwrite: true);

                if (filesToFix.TryGetValue(sourceFile, out var ewiCodes))
                {
                    // Counts the lines of the copy just written; the count fills the Lines column
                    // of ewi_locations.md.
                    var lineCount = File.ReadLines(destPath).Count();
                    ewiLocations[destPath] = new FileEwiInfo(ewiCodes, lineCount);
                }
            });

        var skillDir = Path.Combine(aiOutputPath, "skills", "resolving-ewis");
        var skillFilePath = Path.Combine(skillDir, "SKILL.md");
        var ewiLocationsPath = Path.Combine(skillDir, "ewi_locations.md");
        var inputFilesPath = Path.Combine(skillDir, "input_files.md");
        if (!Directory.Exists(skillDir))
        {
            Directory.CreateDirectory(skillDir);
        }
        // Both Markdown files use paths relative to the skill folder, so links resolve from where
        // SKILL.md sits.
        var ewiLocationsContent = AiTemplateFormatter.FormatEwiLocations(ewiLocations, skillFilePath);
        File.WriteAllText(ewiLocationsPath, ewiLocationsContent);
        var inputFilesContent = AiTemplateFormatter.FormatInputFiles(inputFiles, skillFilePath);
        File.WriteAllText(inputFilesPath, inputFilesContent);

        // The template sees only source_language.
        var context = new Dictionary<string, object>
        {
            ["source_language"] = migrationDataService.SourceLanguage,
        };
        var pluginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // Unlike in ReadAiSupportedEwis, a missing assembly folder is fatal here, since SKILL.md
        // cannot be produced without the template.
        if (pluginPath == null)
        {
            logger.LogError("Could not find execution path to read AI skills");
            throw new Exception("Could not find execution path to read AI skills");
        }
        // The template ships with the plugin under AI/skills; a parse error stops Build with all
        // Scriban messages joined into the exception text.
        var skillsSourcePath = Path.Combine(Path.Combine(pluginPath, "AI", "skills"), "resolving_ewis.md");
        var templateContent = File.ReadAllText(skillsSourcePath);
        var scribanTemplate = Template.Parse(templateContent);
        if (scribanTemplate.HasErrors)
        {
            throw new InvalidOperationException("Template errors: " + string.Join(", ", scribanTemplate.Messages));
        }

        var renderedContent = scribanTemplate.Render(context);
        File.WriteAllText(skillFilePath, renderedContent);
        // Callers receive the SKILL.md path as the entry point into the generated folder.
        return skillFilePath;
    }

    /// <summary>
    /// Both checks need at least one queued file, so with no fixable EWI neither AI transformation
    /// nor skill output happens.
    /// </summary>
    public bool ShouldExecuteAiTransformation() => enableAiTransformation && filesToFix.Count > 0;
    public bool ShouldOutputSkills() => outputAiSkills && filesToFix.Count > 0;

    public bool HasFix(string ewiCode) => IsAiEnabled && aiSupportedEwis.Contains(ewiCode);

    public void AddToFixQueue(string inputFile, string outputFile, string ewiCode)
    {
        // Groups codes per output file; a repeated code for the same file, in any letter case, is
        // stored once.
        if (!filesToFix.TryGetValue(outputFile, out var ewiCodes))
        {
            ewiCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            filesToFix[outputFile] = ewiCodes;
        }

        ewiCodes.Add(ewiCode);
        inputFiles.Add(inputFile);
    }

    private HashSet<string> ReadAiSupportedEwis()
    {
        // With AI disabled nothing is read or copied, and every EWI reports no fix.
        if (!IsAiEnabled)
        {
            return new HashSet<string>();
        }
        var pluginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // A missing plugin folder or resolutions folder is logged and yields no supported EWIs
        // instead of failing construction.
        if (pluginPath == null)
        {
            logger.LogError("Could not find execution path to read AI skills");
            return new HashSet<string>();
        }
        var skillsPath = Path.Combine(pluginPath, "AI", "skills", "resolutions");
        if (!Directory.Exists(skillsPath))
        {
            logger.LogError("Could not find AI skills directory");
            return new HashSet<string>();
        }
        // Resolution files are copied here so the ./resolutions/ links written by
        // FormatEwiLocations point at them.
        var migrationSkillFiles = Path.Combine(aiOutputPath, "skills", "resolving-ewis", "resolutions");
        if (outputAiSkills && !Directory.Exists(migrationSkillFiles))
        {
            Directory.CreateDirectory(migrationSkillFiles);
        }

        var supportedEwis = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var file in Directory.EnumerateFiles(skillsPath, "*.md"))
        {
            // The EWI code is the file name without .md, so resolutions/ABC.md makes ABC
            // supported.
            var ewiCode = Path.GetFileNameWithoutExtension(file);
            if (!string.IsNullOrEmpty(ewiCode))
            {
                supportedEwis.Add(ewiCode);
                if (outputAiSkills)
                {
                    var destinationPath = Path.Combine(migrationSkillFiles, Path.GetFileName(file));
                    File.Copy(file, destinationPath, overwrite: true);
                }
            }
        }

        // Directory.Exists is false for an unset or missing path, so custom skills are optional.
        if (Directory.Exists(aiCustomSkillsPath))
        {
            foreach (var file in Directory.EnumerateFiles(aiCustomSkillsPath, "*.md"))
            {
                var ewiCode = Path.GetFileNameWithoutExtension(file);
                if (!string.IsNullOrEmpty(ewiCode))
                {
                    // A custom file must name a known EWI; any other file is logged and is neither
                    // added nor copied.
                    if (!ewiInformationService.EwiExists(ewiCode))
                    {
                        logger.LogError("There is no EWI that matches with {0}", ewiCode);
                        continue;
                    }
                    supportedEwis.Add(ewiCode);
                    if (outputAiSkills)
                    {
                        // Custom files are copied after the built-in ones with overwrite, so a
                        // custom file with the same name replaces the built-in copy.
                        var destinationPath = Path.Combine(migrationSkillFiles, Path.GetFileName(file));
                        File.Copy(file, destinationPath, overwrite: true);
                    }
                }
            }
        }

        if (outputAiSkills)
        {
            logger.LogInformation("AI skills and EWI fix files copied to {0}", migrationSkillFiles);
        }
        return supportedEwis;
    }
}

public static class AiTemplateFormatter
{
    public static string FormatEwiLocations(IDictionary<string, FileEwiInfo> ewiLocations, string skillFilePath)
    {
        // Falls back to the path itself when it has no directory part.
        var skillDirectory = Path.GetDirectoryName(skillFilePath) ?? skillFilePath;
        var sb = new System.Text.StringBuilder();

        sb.AppendLine("| File | Lines | EWIs |");
        sb.AppendLine("|------|-------|------|");
        foreach (var kvp in ewiLocations)
        {
            // Keys are copied file paths under Output_AI, and the skill folder sits two levels
            // below it, so Output_AI/src/a.sql comes out as ../../src/a.sql.
            var relativeFile = Path.GetRelativePath(skillDirectory, kvp.Key);
            var fileLink = $"[{relativeFile}]({relativeFile})";
            // Each EWI links to its file in the resolutions folder beside SKILL.md, giving a row
            // such as | [../../src/a.sql](../../src/a.sql) | 42 | [ABC](./resolutions/ABC.md) |.
            var ewisLinks = string.Join(", ", kvp.Value.EwiCodes.Select(ewi => $"[{ewi}](./resolutions/{ewi}.md)"));
            sb.AppendLine($"| {fileLink} | {kvp.Value.LineCount} | {ewisLinks} |");
        }

        // TrimEnd drops the final newline; with no entries only the two header lines remain.
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// Renders the codes as a Markdown bullet list, one code per line.
    /// </summary>
    public static string FormatAllowedEwis(IEnumerable<string> allowedEwis) =>
        string.Join(Environment.NewLine, allowedEwis.Select(ewi => $"- {ewi}"));

    public static string FormatInputFiles(
        IEnumerable<string> inputFiles,
        string skillFilePath)
    {
        var skillDirectory = Path.GetDirectoryName(skillFilePath) ?? skillFilePath;
        return string.Join(
            Environment.NewLine,
            inputFiles.Select(file =>
            {
                // Each input file becomes a bullet link relative to the skill folder; an empty set
                // gives an empty string.
                var relativeFile = Path.GetRelativePath(skillDirectory, file);
                return $"- [{relativeFile}]({relativeFile})";
            }));
    }
}
