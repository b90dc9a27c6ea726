using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// What an enrichment pass did.
/// </summary>
/// <param name="PackagesRead">Packages whose .dtsx was found and parsed.</param>
/// <param name="SqlTasksEnriched">Execute SQL task components that received their SQL details.</param>
/// <param name="UnreadablePackages">Packages whose .dtsx was missing or not valid XML, by package path.</param>
public sealed record DtsxEnrichmentResult(
    int PackagesRead,
    int SqlTasksEnriched,
    IReadOnlyList<string> UnreadablePackages);

/// <summary>
/// Reads each organized package's .dtsx and attaches to every Execute SQL task component
/// (matched by the task's refId, which is the component's full name) the SQL it runs: the
/// statement source and its type, the variable or file it comes from, the SQL resolved from the
/// package where that is static, and the parameter and result bindings.
/// </summary>
/// <remarks>
/// The SnowConvert submission bundle the interface describes (a SQL package and rewritten raw
/// sources under <c>_snow_convert/</c>) is not produced here: its layout is not in the tree.
/// </remarks>
public sealed class DtsxSqlEnricher : IDtsxSqlEnricher
{
    private static readonly XNamespace Dts = "www.microsoft.com/SqlServer/Dts";
    private static readonly XNamespace SqlTask = "www.microsoft.com/sqlserver/dts/tasks/sqltask";

    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<DtsxSqlEnricher> _logger;

    public DtsxSqlEnricher(IFileSystemService fileSystem, ILogger<DtsxSqlEnricher> logger)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public Result<DtsxEnrichmentResult> Enrich(
        string ssisSourceDirectory,
        IReadOnlyDictionary<string, OrganizedSsisPackage> organized)
    {
        ArgumentNullException.ThrowIfNull(organized);

        // No source tree means nothing to read: every package keeps the details it has.
        if (string.IsNullOrWhiteSpace(ssisSourceDirectory) || !_fileSystem.DirectoryExists(ssisSourceDirectory))
        {
            return Result<DtsxEnrichmentResult>.Success(new DtsxEnrichmentResult(0, 0, organized.Keys.Order(StringComparer.Ordinal).ToList()));
        }

        try
        {
            var packageFiles = _fileSystem.GetFiles(ssisSourceDirectory, "*.dtsx", SearchOption.AllDirectories)
                .Order(StringComparer.Ordinal)
                .ToList();
            var read = 0;
            var enriched = 0;
            var unreadable = new List<string>();

            foreach (var (packagePath, package) in organized.OrderBy(entry => entry.Key, StringComparer.Ordinal))
            {
                var file = Locate(ssisSourceDirectory, packagePath, packageFiles);
                XDocument? document = file is null ? null : Parse(file);
                if (document?.Root is null)
                {
                    unreadable.Add(packagePath);
                    continue;
                }

                read++;
                var tasks = SqlTasks(document.Root);
                for (var index = 0; index < package.ControlFlowComponents.Count; index++)
                {
                    var component = package.ControlFlowComponents[index];
                    if (tasks.TryGetValue(component.FullName, out var details))
                    {
                        package.ControlFlowComponents[index] = component with { SqlTaskDetails = details };
                        enriched++;
                    }
                }
            }

            _logger.LogInformation(
                "Read {Packages} SSIS package(s) and attached SQL to {Tasks} Execute SQL task(s).",
                read,
                enriched);
            return Result<DtsxEnrichmentResult>.Success(new DtsxEnrichmentResult(read, enriched, unreadable));
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<DtsxEnrichmentResult>.Failure("ASM0021", $"SSIS packages under '{ssisSourceDirectory}' could not be read: {ex.Message}");
        }
    }

    /// <summary>
    /// The package file: the package path under the source directory when it is there, else the
    /// first .dtsx of the tree with the same file name.
    /// </summary>
    private string? Locate(string root, string packagePath, IReadOnlyList<string> packageFiles)
    {
        var direct = Path.IsPathRooted(packagePath)
            ? packagePath
            : Path.Combine(root, packagePath.Replace('\\', Path.DirectorySeparatorChar));
        if (_fileSystem.FileExists(direct))
        {
            return direct;
        }

        var name = Path.GetFileName(packagePath.Replace('\\', '/'));
        return packageFiles.FirstOrDefault(file => string.Equals(Path.GetFileName(file), name, StringComparison.OrdinalIgnoreCase));
    }

    private XDocument? Parse(string file)
    {
        try
        {
            using var stream = _fileSystem.OpenRead(file);
            return XDocument.Load(stream);
        }
        catch (XmlException ex)
        {
            _logger.LogWarning("SSIS package {File} is not valid XML: {Message}", file, ex.Message);
            return null;
        }
    }

    /// <summary>Every Execute SQL task of the package, by refId (compared case-insensitively).</summary>
    private static Dictionary<string, SsisSqlTaskDetails> SqlTasks(XElement root)
    {
        var variables = Variables(root);
        var tasks = new Dictionary<string, SsisSqlTaskDetails>(StringComparer.OrdinalIgnoreCase);
        foreach (var executable in root.DescendantsAndSelf(Dts + "Executable"))
        {
            var data = executable.Element(Dts + "ObjectData")?.Element(SqlTask + "SqlTaskData");
            var refId = (string?)executable.Attribute(Dts + "refId");
            if (data is null || string.IsNullOrEmpty(refId))
            {
                continue;
            }

            tasks.TryAdd(refId, Details(executable, data, variables));
        }
        return tasks;
    }

    private static SsisSqlTaskDetails Details(XElement executable, XElement data, IReadOnlyDictionary<string, string?> variables)
    {
        var sourceType = (string?)data.Attribute(SqlTask + "SqlStmtSourceType") ?? "DirectInput";
        var source = (string?)data.Attribute(SqlTask + "SqlStatementSource");
        var byExpression = executable.Elements(Dts + "PropertyExpression")
            .Any(expression => string.Equals((string?)expression.Attribute(Dts + "Name"), "SqlStatementSource", StringComparison.Ordinal)
                && !string.IsNullOrWhiteSpace(expression.Value));

        string? variableReference = null;
        string? resolved = null;
        switch (sourceType)
        {
            case "Variable":
                variableReference = VariableName(source);
                resolved = source is not null && variables.TryGetValue(source.Trim(), out var value) ? value : null;
                break;
            case "FileConnection":
                variableReference = source;
                break;
            default:
                resolved = source;
                break;
        }

        // An expression replaces the statement at run time, so no SQL is resolved statically.
        if (byExpression)
        {
            resolved = null;
        }

        return new SsisSqlTaskDetails
        {
            SqlStatementSource = source,
            SqlStatementSourceType = byExpression ? "PropertyExpression" : sourceType,
            VariableReference = variableReference,
            ResolvedSql = resolved,
            ParameterBindings = data.Elements(SqlTask + "ParameterBinding")
                .Select(binding => new SsisParameterBindingInfo
                {
                    ParameterName = (string?)binding.Attribute(SqlTask + "ParameterName"),
                    Variable = VariableName((string?)binding.Attribute(SqlTask + "DtsVariableName")),
                    Direction = (string?)binding.Attribute(SqlTask + "ParameterDirection"),
                    DataType = (string?)binding.Attribute(SqlTask + "DataType"),
                    ParameterSize = int.TryParse((string?)binding.Attribute(SqlTask + "ParameterSize"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var size) ? size : null,
                })
                .ToList(),
            ResultBindings = data.Elements(SqlTask + "ResultBinding")
                .Select(binding => new SsisResultBindingInfo
                {
                    ResultName = (string?)binding.Attribute(SqlTask + "ResultName"),
                    Variable = VariableName((string?)binding.Attribute(SqlTask + "DtsVariableName")),
                })
                .ToList(),
        };
    }

    /// <summary>
    /// Package variables by qualified name (<c>Namespace::Name</c>) to their static value; a
    /// variable computed by an expression has no static value.
    /// </summary>
    private static IReadOnlyDictionary<string, string?> Variables(XElement root)
    {
        var variables = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
        foreach (var variable in root.Descendants(Dts + "Variable"))
        {
            var name = (string?)variable.Attribute(Dts + "ObjectName");
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            var ns = (string?)variable.Attribute(Dts + "Namespace") ?? "User";
            var evaluated = string.Equals((string?)variable.Attribute(Dts + "EvaluateAsExpression"), "True", StringComparison.OrdinalIgnoreCase);
            variables.TryAdd($"{ns}::{name}", evaluated ? null : variable.Element(Dts + "VariableValue")?.Value);
        }
        return variables;
    }

    /// <summary>The variable name without its namespace: "User::SqlText" gives "SqlText".</summary>
    private static string? VariableName(string? reference)
    {
        if (string.IsNullOrWhiteSpace(reference))
        {
            return reference;
        }
        var separator = reference.LastIndexOf("::", StringComparison.Ordinal);
        return separator < 0 ? reference.Trim() : reference[(separator + 2)..].Trim();
    }
}
