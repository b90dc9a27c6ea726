using System.Diagnostics;
using Miberia.Common.Contracts.Controller;
using Newtonsoft.Json.Linq;

namespace Desktop.Tests;

public sealed class DesktopProgramTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("desktop-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public void DesktopProgram_AnswersRequestsOnStandardInput()
    {
        var sessionId = Guid.NewGuid().ToString();
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = root,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "desktop", "Snowflake.SnowConvertDesktop.dll"));
        start.ArgumentList.Add(new JObject { ["SessionId"] = sessionId }.ToString());
        using var process = Process.Start(start)!;

        process.StandardInput.WriteLine("""{"type":"REQUEST","request":{"id":"1","type":"getSessionId","args":null}}""");
        process.StandardInput.WriteLine(new JObject
        {
            ["type"] = "REQUEST",
            ["request"] = new JObject { ["id"] = "2", ["type"] = "validateInputPath", ["args"] = Path.Combine(root, "missing") },
        }.ToString(Newtonsoft.Json.Formatting.None));
        process.StandardInput.Close();

        // Events the program sends (telemetry) come as requests; the answers are the responses.
        var answers = new Dictionary<string, JToken?>();
        while (process.StandardOutput.ReadLine() is { } line)
        {
            var message = JObject.Parse(line);
            if ((string?)message["type"] == "RESPONSE")
            {
                answers[(string)message["response"]!["id"]!] = message["response"]!["result"];
            }
        }

        Assert.True(process.WaitForExit(60_000));
        Assert.Equal(sessionId, (string?)answers["1"]);
        Assert.Equal((int)FileSystemValidationStatus.DOES_NOT_EXIST, (int)answers["2"]!);
    }
}
