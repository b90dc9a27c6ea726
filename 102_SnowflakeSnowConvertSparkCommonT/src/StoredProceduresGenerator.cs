/*
 * Builds one SQL script that stages an archive and creates one stored procedure per entry point,
 * using two template files under Assets. The setup template is filled with the stage name and the
 * full archive path. The create-procedure template is filled once with language, runtime,
 * packages, stage and archive file name. That template is then copied for each entry point with
 * only its name placeholders replaced. Every language choice is Scala or else Python. A failed
 * template read is logged as critical with the file's id and then rethrown.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;
using System.Text;
using Microsoft.Extensions.Logging;
using SparkCommon.Contracts;
using Logging.FileId;

/// <summary>
/// Generates Stored Procedures for the entry points provided.
/// </summary>
public class StoredProceduresGenerator
{
    /// <summary>
    /// Substituted for %%ENTRYPOINTSTAGE in both templates, so setup and procedures refer to the
    /// same stage.
    /// </summary>
    private const string StageName = "Entry_Point_Stage";
    /// <summary>
    /// Substituted for %%SPROCRETURNTYPE in every procedure.
    /// </summary>
    private const string ReturnType = "TABLE()";

    private readonly IEnumerable<string> entryPoints;
    private readonly Language entryPointsLanguage;
    private readonly string compressPathName;
    private readonly ILogger logger;

    public StoredProceduresGenerator(
        IEnumerable<string> entryPoints,
        Language entryPointsLanguage,
        string compressPathName,
        ILogger logger)
    {
        this.entryPoints = entryPoints;
        this.entryPointsLanguage = entryPointsLanguage;
        this.compressPathName = compressPathName;
        this.logger = logger;
    }

    /// <summary>
    /// Given Entry Points creates and returns a text with the
    /// code needed to create the Stored Procedures.
    /// </summary>
    public string CreateStoredProcedures()
    {
        StringBuilder sqlScript = new();
        // The setup receives the path as given, whereas the procedure template receives only its
        // file name.
        string setup = LoadSetupScript(compressPathName);
        sqlScript.Append(setup);

        // A relative path, resolved against the process's current directory when read.
        var procedurePath = Path.Combine("Assets", "SProcCreateTemplate.sql");

        var procedureLanguage = GetProcedureLanguage();
        var runtime = GetProcedureRuntime();
        var packages = GetProcedurePackages();
        var compressName = GetCompressName(compressPathName);

        // Shared values are filled once here, so the loop only replaces the entry point
        // placeholders.
        string procedureTemplate = LoadProcedureTemplate(procedurePath, procedureLanguage, runtime, packages, compressName);

        foreach (var entryPoint in entryPoints)
        {
            // Example: "pkg.main.run" gives the procedure name pkg_main_run, while the dotted name
            // fills %%ENTRYPOINTFULLNAME. Duplicate entry points produce duplicate procedure text.
            string sProcName = entryPoint.Replace(".", "_");
            string tranformed = ReplaceEntryPointValues(procedureTemplate, sProcName, ReturnType, entryPoint);
            sqlScript.Append(tranformed);
        }

        return sqlScript.ToString();
    }

    /// <summary>
    /// Example: "/out/app.jar" yields "app.jar".
    /// </summary>
    private static string GetCompressName(string path) => new FileInfo(path).Name;

    private static string ReplaceEntryPointValues(
        string template,
        string sProcName,
        string returnType,
        string entryPointFullName)
    {
        // Each Replace substitutes every occurrence of its placeholder.
        return template
            .Replace("%%SPROCNAME", sProcName)
            .Replace("%%SPROCRETURNTYPE", returnType)
            .Replace("%%ENTRYPOINTFULLNAME", entryPointFullName);
    }

    private string GetProcedureLanguage()
    {
        // Any language other than Scala, including Sql, yields PYTHON.
        return entryPointsLanguage == Language.Scala ? "SCALA" : "PYTHON";
    }

    private string GetProcedureRuntime()
    {
        // Runtime version follows the same Scala-or-Python split.
        return entryPointsLanguage == Language.Scala ? "2.12" : "3.8";
    }

    private string GetProcedurePackages()
    {
        // Scala gets a Maven-style coordinate, and the rest get the Python package name.
        return entryPointsLanguage == Language.Scala ? "com.snowflake:snowpark:latest" : "snowflake-snowpark-python";
    }

    private string LoadSetupScript(string compress)
    {
        var path = Path.Combine("Assets", "SProcSetupTemplate.sql");
        try
        {
            var compressFile = compress;
            return File
                .ReadAllText(path)
                .Replace("%%ENTRYPOINTSTAGE", StageName)
                .Replace("%%ENTRYPOINTFILE", compressFile);
        }
        catch (Exception ex)
        {
            // A failed read is logged as critical and then rethrown.
            var fileId = FileIdStorage.GetInstance(false).Get(path);
            // The id is looked up so the log names the template by file id.
            logger.LogCritical(ex, $"An error occured while loading the Setup template file: {{FileId}}", fileId);
            // Rethrowing keeps the original stack trace and aborts script creation.
            throw;
        }
    }

    private string LoadProcedureTemplate(
        string path, string procedureLanguage, string runtime, string packages, string compressName)
    {
        try
        {
            return File
                .ReadAllText(path)
                .Replace("%%SPROCLANGUAGE", procedureLanguage)
                .Replace("%%RUNTIME", runtime)
                .Replace("%%PACKAGES", packages)
                .Replace("%%ENTRYPOINTSTAGE", StageName)
                .Replace("%%COMPRESSFILE", compressName);
        }
        catch (Exception ex)
        {
            var fileId = FileIdStorage.GetInstance(false).Get(path);
            // As with the setup template, the error is logged and rethrown.
            logger.LogCritical(ex, $"An error occured while loading the Create Procedure template file: {{FileId}}", fileId);
            throw;
        }
    }
}
