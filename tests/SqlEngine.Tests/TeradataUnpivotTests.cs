using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A TD_UNPIVOT whose COLUMN_LIST names the table's columns in another case.
/// </summary>
public sealed class TeradataUnpivotTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-unpivot-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // Converts the input folder and returns the converted q.sql.
    private async Task<string> ConvertAsync(string input)
    {
        var output = Path.Combine(root, "out");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var settings = new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" };
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, settings));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task TdUnpivot_ColumnListInOtherCase_DropsTheUnpivotedColumns()
    {
        // COLUMN_LIST names Jan and Feb in lower case; they are still the unpivoted columns and leave the
        // select list (032 TdUnpivotFunctionReplacer compared the table's column names with case).
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "q.sql"), "CREATE TABLE sales (id INTEGER, Jan INTEGER, Feb INTEGER);\n"
            + "SELECT * FROM TD_UNPIVOT(ON sales USING VALUE_COLUMNS('amount') UNPIVOT_COLUMN('mon') COLUMN_LIST('jan', 'feb')) AS u;\n");
        Assert.Contains("SELECT * FROM(SELECT id, TRIM(", await ConvertAsync(input));
    }
}
