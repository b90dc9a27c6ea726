using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Oracle date arithmetic through controller, engine process and the Oracle converter (186), as
/// OracleConversionTests does: operands the date replacers cannot read are not rewritten as DATEADD.
/// </summary>
public sealed class OracleDateArithmeticTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oradates-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_UnreadableDateOperandsStay()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "events.sql"), "CREATE TABLE events (id NUMBER(10), happened DATE);\n");
        // A TO_DSINTERVAL literal that does not parse is no NUMTODSINTERVAL call; a day count with
        // twenty fraction digits overflows a 64-bit scale.
        File.WriteAllText(Path.Combine(input, "shifts.sql"),
            "SELECT e.happened + TO_DSINTERVAL('bad') AS a FROM events e;\n" +
            "SELECT u.stamp - 1.00000000000000000001 AS b FROM unknown_stamps u;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);

        var converted = File.ReadAllText(Directory.GetFiles(output, "shifts.sql", SearchOption.AllDirectories).Single());
        // Left to the other date replacers (a helper call with its issue), not a DATEADD whose
        // unit is missing; the overflowing day count is not rewritten at all.
        Assert.DoesNotContain("DATEADD(", converted);
        Assert.Contains("u.stamp - 1.00000000000000000001 AS b", converted);
    }
}
