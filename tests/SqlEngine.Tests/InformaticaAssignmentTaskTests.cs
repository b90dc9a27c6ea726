/*
 * Converts one Informatica workflow XML file, placed beside a small SQL Server script with the
 * engine's ETL options set, and checks the generated task SQL. The test edits the shared Mapping
 * text by string replacement to add an Assignment task whose value for an integer workflow
 * variable is empty. It then runs ConvertAsync and reads the workflow's task file from the folder
 * that call returns.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class InformaticaAssignmentTaskTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, which Dispose deletes together with
    /// everything the run wrote.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-assignment-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Returns the ETL output folder, not a file's text; the caller appends the repository and
    /// folder names from the XML, REPO and SALES, to reach the generated files.
    /// </summary>
    private async Task<string> ConvertAsync(string fileName, string content)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        // The SQL Server run is given an input file of its own, while the XML goes to the separate
        // folder passed as EtlReplatformSourcesPath.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.WriteAllText(Path.Combine(etl, fileName), content);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // Passing result.Error?.Message makes a failed run show the engine's message in the
        // assertion output.
        Assert.True(result.Ok, result.Error?.Message);
        return Path.Combine(output, "Output", "SnowConvert", "ETL");
    }

    // A workflow Assignment task whose value is blank sets its integer variable to SQL NULL, not to the text 'NULL'.
    [Fact]
    public async Task BlankAssignment_AssignsSqlNull()
    {
        // Three replacements: the Assignment task asg_reset is defined before Start, its instance
        // is linked to run after the session s_m_load_customers, and the integer variable
        // $$LOAD_COUNT with default 0 is declared at the end of the workflow.
        var etlOutput = await ConvertAsync("m_load_customers.xml", InformaticaConversionTests.Mapping
            .Replace("<TASK DESCRIPTION=\"\" NAME=\"Start\"", "<TASK DESCRIPTION=\"\" NAME=\"asg_reset\" REUSABLE=\"NO\" TYPE=\"Assignment\" VERSIONNUMBER=\"1\"><VALUEPAIR EXECORDER=\"1\" NAME=\"$$LOAD_COUNT\" REVERSEASSIGNMENT=\"NO\" VALUE=\"\"/></TASK><TASK DESCRIPTION=\"\" NAME=\"Start\"")
            .Replace("<WORKFLOWLINK CONDITION=\"\" FROMTASK=\"Start\"", "<TASKINSTANCE DESCRIPTION=\"\" ISENABLED=\"YES\" NAME=\"asg_reset\" REUSABLE=\"NO\" TASKNAME=\"asg_reset\" TASKTYPE=\"Assignment\"/><WORKFLOWLINK CONDITION=\"\" FROMTASK=\"s_m_load_customers\" TOTASK=\"asg_reset\"/><WORKFLOWLINK CONDITION=\"\" FROMTASK=\"Start\"")
            .Replace("</WORKFLOW>", "<WORKFLOWVARIABLE DATATYPE=\"integer\" DEFAULTVALUE=\"0\" DESCRIPTION=\"\" ISNULL=\"NO\" ISPERSISTENT=\"NO\" NAME=\"$$LOAD_COUNT\" USERDEFINED=\"YES\"/></WORKFLOW>"));

        // The tasks file is named after the workflow wf_load_customers, under the repository and
        // folder directories.
        var tasks = File.ReadAllText(Path.Combine(etlOutput, "REPO", "SALES", "tasks", "wf_load_customers.sql"));
        // The empty VALUE must come out as a selected NULL, and no quoted NULL string may appear
        // anywhere in the file.
        Assert.Contains("(SELECT NULL)", tasks);
        Assert.DoesNotContain("'NULL'", tasks);
    }
}
