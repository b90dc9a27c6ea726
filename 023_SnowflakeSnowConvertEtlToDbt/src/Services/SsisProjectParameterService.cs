// Written for this build from its callers (120's ContainerConfigurationBuilder, SsisConnectionManagerService,
// SsisVariableDefinitionExtractionService) and ISsisProjectParameterService; the first commit does not hold it.
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Project parameters (SSIS:Parameter of a .dtproj, .database or Project.params file), keyed by the
/// project's folder, with the values of the DTSConfig files of that folder over their declared values.
/// </summary>
public class SsisProjectParameterService : ISsisProjectParameterService
{
    private const string ProjectNamespace = "Project";
    private readonly IFileSystemService fileSystemService;
    private readonly ILogger logger;
    /// <summary>
    /// Shared state: LoadProjectParameters fills it and every lookup reads it, so lookups find
    /// nothing until a load has run. The outer key is a project folder's full path, and the inner
    /// key is a parameter name. Both compare case-insensitively, and each parameter maps to its
    /// value and its DataType code.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, (string? Value, string DataType)>> parametersByProject = new(StringComparer.OrdinalIgnoreCase);

    public SsisProjectParameterService(IFileSystemService fileSystemService, ILogger logger)
    {
        this.fileSystemService = fileSystemService;
        this.logger = logger;
    }

    /// <summary>
    /// Several project files in one folder merge into one dictionary, and a later declaration of
    /// the same name replaces an earlier one. The folder's dtsConfig files are re-applied after
    /// each of these files, so their values end up over every declared value.
    /// </summary>
    public void LoadProjectParameters(string inputPath)
    {
        foreach (var file in Directory.EnumerateFiles(inputPath, "*", SearchOption.AllDirectories)
                     .Where(f => f.EndsWith(".dtproj", StringComparison.OrdinalIgnoreCase)
                                 || f.EndsWith(".database", StringComparison.OrdinalIgnoreCase)
                                 || f.EndsWith(".params", StringComparison.OrdinalIgnoreCase)))
        {
            try
            {
                var projectPath = fileSystemService.GetFullPath(fileSystemService.GetDirectoryName(file));
                if (!parametersByProject.TryGetValue(projectPath, out var parameters))
                {
                    parametersByProject[projectPath] = parameters = new(StringComparer.OrdinalIgnoreCase);
                }
                // Elements and attributes are matched by local name, so the SSIS: namespace prefix
                // does not have to match.
                foreach (var parameter in XDocument.Parse(XmlDeclaredEncoding.Decode(File.ReadAllBytes(file))).Descendants().Where(e => e.Name.LocalName == "Parameter"))
                {
                    var name = Attribute(parameter, "Name");
                    // Grouping by Name keeps the first Property of a repeated name, so
                    // ToDictionary cannot throw on duplicates. Properties without a name share the
                    // empty key.
                    var properties = parameter.Descendants().Where(e => e.Name.LocalName == "Property")
                        .GroupBy(p => Attribute(p, "Name") ?? string.Empty).ToDictionary(g => g.Key, g => g.First().Value);
                    // Nameless parameters are skipped, and so are sensitive ones, whose values are
                    // never stored.
                    if (name is null || properties.GetValueOrDefault("Sensitive") is "1" or "True" or "true")
                    {
                        continue;
                    }
                    // A missing DataType property falls back to "18", the same default the
                    // dtsConfig step uses.
                    parameters[name] = (properties.GetValueOrDefault("Value"), properties.GetValueOrDefault("DataType") ?? "18");
                }
                foreach (var config in fileSystemService.GetFiles(projectPath, "*.dtsConfig"))
                {
                    foreach (var configuration in XDocument.Parse(XmlDeclaredEncoding.Decode(File.ReadAllBytes(config))).Descendants("Configuration"))
                    {
                        var path = (string?)configuration.Attribute("Path") ?? string.Empty;
                        // Only configurations whose Path names a project parameter are used. For
                        // example, "\Package.Variables[$Project::Server].Properties[Value]" yields
                        // "Server", the text between "$Project::" and the next ']'.
                        var start = path.IndexOf("$Project::", StringComparison.OrdinalIgnoreCase);
                        if (start < 0) continue;
                        var name = path[(start + "$Project::".Length)..].Split(']')[0];
                        // A configuration may set a parameter that no project file declares. It
                        // then gets the default data type, but otherwise keeps the declared one.
                        var dataType = parameters.TryGetValue(name, out var declared) ? declared.DataType : "18";
                        parameters[name] = (configuration.Element("ConfiguredValue")?.Value, dataType);
                    }
                }
            }
            catch (Exception ex) when (ex is System.Xml.XmlException or IOException)
            {
                // Only XML and IO failures are caught. The file is logged and skipped, and
                // parameters stored before the failure stay in the dictionary.
                logger.LogWarning("Could not read SSIS project parameters from {File}: {Message}", file, ex.Message);
            }
        }
    }

    /// <summary>
    /// For example, "\"db_\" + @[$Project::Env]" with Env = "prod" resolves to "db_prod". value
    /// stays null on false, which happens for a null projectPath, a non-project reference, or a
    /// missing or null-valued parameter. An empty expression also returns false, because its single
    /// empty part is not a reference.
    /// </summary>
    public bool TryResolveParameterExpression(string expression, string? projectPath, out string? value)
    {
        // An expression is string literals and @[$Project::Name] references joined by "+"; it is
        // resolved when every reference names a loaded parameter.
        value = null;
        var result = new System.Text.StringBuilder();
        foreach (var part in SplitConcatenation(expression))
        {
            // The length check stops a lone '"' part, which both starts and ends with a quote,
            // from reaching part[1..^1].
            if (part.StartsWith('"') && part.EndsWith('"') && part.Length >= 2)
            {
                result.Append(part[1..^1].Replace("\\\"", "\"").Replace("\\\\", "\\"));
                continue;
            }
            // Strips the @[ ] wrapper, so @[$Project::Env] becomes $Project::Env.
            var reference = part.TrimStart('@', '[').TrimEnd(']');
            if (!reference.StartsWith("$Project::", StringComparison.OrdinalIgnoreCase) || projectPath is null)
            {
                return false;
            }
            var parameterValue = GetParameterValue(reference["$Project::".Length..], projectPath);
            if (parameterValue is null)
            {
                return false;
            }
            result.Append(parameterValue);
        }
        value = result.ToString();
        return true;
    }

    /// <summary>
    /// Returns an empty list when no loaded project folder holds the path. A null value becomes an
    /// empty string.
    /// </summary>
    public IEnumerable<EtlVariableDefinition> ParametersForProjectPath(string projectPath)
        => ProjectOf(projectPath).Select(p => new EtlVariableDefinition
        {
            Id = p.Key,
            Name = p.Key,
            Namespace = ProjectNamespace,
            DataType = SsisToSnowflakeTypeMapper.Instance.MapProjectParamsDataType(p.Value.DataType),
            Value = p.Value.Value ?? string.Empty,
            IsParameter = true,
            IsProjectVariable = true,
            KeyShape = EtlVariableKeyShape.NamespaceName
        }).ToList();

    public string? GetParameterValue(string parameterName, string projectPath)
        => ProjectOf(projectPath).TryGetValue(parameterName, out var parameter) ? parameter.Value : null;

    /// <summary>The parameters of the project folder that holds the path (the nearest one up).</summary>
    private Dictionary<string, (string? Value, string DataType)> ProjectOf(string path)
    {
        // Walks up from the full path until GetDirectoryName returns null past the root. For
        // "C:\p\Pkgs\a.dtsx", it checks that path, then "C:\p\Pkgs", then "C:\p" and "C:\",
        // returning the first loaded folder. With no match, it returns a new empty dictionary that
        // is not stored.
        for (var dir = string.IsNullOrEmpty(path) ? null : fileSystemService.GetFullPath(path); !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
        {
            if (parametersByProject.TryGetValue(dir, out var parameters))
            {
                return parameters;
            }
        }
        return new();
    }

    private static string? Attribute(XElement element, string localName)
        => element.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;

    /// <summary>
    /// Splits on '+' only outside double quotes, and a backslash inside a string skips the next
    /// character so \" does not close it. For example, "\"a+b\" + @[$Project::X]" gives "\"a+b\""
    /// and "@[$Project::X]". The last part is always yielded, so empty input yields one empty
    /// string.
    /// </summary>
    private static IEnumerable<string> SplitConcatenation(string expression)
    {
        var start = 0;
        var inString = false;
        for (var i = 0; i < expression.Length; i++)
        {
            if (expression[i] == '\\' && inString) i++;
            else if (expression[i] == '"') inString = !inString;
            else if (expression[i] == '+' && !inString)
            {
                yield return expression[start..i].Trim();
                start = i + 1;
            }
        }
        yield return expression[start..].Trim();
    }
}
