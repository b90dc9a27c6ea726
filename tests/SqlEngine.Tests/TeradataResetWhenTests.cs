using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// RESET WHEN through the Teradata converter (032 ResetWhenHelper): the reset flags are numbered into groups by a
/// running SUM, whatever aggregate the window in the reset condition uses.
/// </summary>
public sealed class TeradataResetWhenTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-reset-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task ResetWhen_MinConditionWindow_NumbersGroupsWithRunningSum()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "drops.sql"), "SELECT account_id, month_id, ROW_NUMBER() OVER (PARTITION BY account_id ORDER BY month_id RESET WHEN balance <= MIN(balance) OVER (PARTITION BY account_id ORDER BY month_id ROWS BETWEEN 1 PRECEDING AND 1 PRECEDING)) AS n FROM account_balance;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);

        var converted = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "drops.sql", SearchOption.AllDirectories).Single());
        // MIN(dynamic_part) over 0/1 flags would keep every group number at 0 or 1, so resets after the first were lost.
        Assert.Contains("SUM(dynamic_part) OVER(PARTITION BY account_id ORDER BY month_id ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW) AS new_dynamic_part", converted);
        Assert.Contains("MIN(balance) OVER(PARTITION BY account_id ORDER BY month_id ROWS BETWEEN 1 PRECEDING AND 1 PRECEDING) AS previous_value", converted);
    }
}
