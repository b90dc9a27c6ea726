/*
 * Drives the desktop program as a child process over its line-based JSON protocol on standard
 * input and output. One test writes two requests, closes the input and collects every response by
 * id. The others use DesktopSession, which keeps the process open, numbers requests from 1,
 * matches each response by its id, and polls jobs through startJob, getJobProgress and
 * getJobResult. The tests cover the session id and a path check, two conversions in one session,
 * and a data validation run twice against local Postgres databases, with one table changed between
 * the runs.
 */
using System.Diagnostics;
using Miberia.Common.Contracts.Controller;
using Newtonsoft.Json.Linq;

namespace Desktop.Tests;

public sealed class DesktopProgramTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, which Dispose deletes with everything in
    /// it.
    /// </summary>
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
        // The first program argument is a JSON object carrying the session id that getSessionId
        // must return.
        start.ArgumentList.Add(new JObject { ["SessionId"] = sessionId }.ToString());
        using var process = Process.Start(start)!;

        process.StandardInput.WriteLine("""{"type":"REQUEST","request":{"id":"1","type":"getSessionId","args":null}}""");
        process.StandardInput.WriteLine(new JObject
        {
            ["type"] = "REQUEST",
            ["request"] = new JObject { ["id"] = "2", ["type"] = "validateInputPath", ["args"] = Path.Combine(root, "missing") },
        }.ToString(Newtonsoft.Json.Formatting.None));
        // With standard input closed, the read loop below runs until the program closes its
        // output.
        process.StandardInput.Close();

        // Events the program sends (telemetry) come as requests; the answers are the responses.
        var answers = new Dictionary<string, JToken?>();
        while (process.StandardOutput.ReadLine() is { } line)
        {
            var message = JObject.Parse(line);
            // Lines of any other type, such as telemetry requests, are skipped.
            if ((string?)message["type"] == "RESPONSE")
            {
                answers[(string)message["response"]!["id"]!] = message["response"]!["result"];
            }
        }

        Assert.True(process.WaitForExit(60_000));
        Assert.Equal(sessionId, (string?)answers["1"]);
        // The validation status comes back as its integer value.
        Assert.Equal((int)FileSystemValidationStatus.DOES_NOT_EXIST, (int)answers["2"]!);
    }

    [Fact]
    public void DesktopProgram_ConvertsTwiceInOneSession()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "job.py"), "from pyspark.sql import SparkSession\n\nspark = SparkSession.builder.getOrCreate()\n");
        using var desktop = new DesktopSession(root);
        // The Python processor in Conversion mode is selected before any conversion request, and
        // the answer must be true.
        Assert.True((bool)desktop.Request("changeActiveCodeProcessor",
            new JObject { ["newCodeProcessorName"] = "Python", ["newExecutionMode"] = "Conversion", ["isDemoMode"] = false })!);

        foreach (var run in new[] { "first", "second" })
        {
            var output = Path.Combine(root, run);
            // The answer to the descriptor request is not checked.
            desktop.Request("codeConversion::validateAndGetCodeDescriptor",
                new JObject { ["InputPath"] = input, ["OutputPath"] = output, ["ExecutionMode"] = "Conversion" });
            var result = desktop.RunJob("codeConversion", new JObject
            {
                ["InputPath"] = input, ["OutputPath"] = output, ["SourceLanguage"] = "Python", ["ArtifactsPath"] = output, ["WorkingDirectoryPath"] = root,
            });

            Assert.True((bool)result["ok"]!, run + ": " + result);
            // In the converted file, SparkSession is replaced by Session.
            Assert.Contains("spark = Session.builder.getOrCreate()", File.ReadAllText(Path.Combine(output, "Output", "job.py")));
            // Each run's output folder must hold exactly one issues report.
            Assert.Single(Directory.GetFiles(Path.Combine(output, "Reports", "SnowConvertReports"), "Issues.*.csv"));
            // The scanner's inventory counts this run's input, not the earlier run's again.
            Assert.Equal("1", (string?)result["data"]!["CodeProcessorExecutionsResult"]!
                .Single(worker => (string?)worker["CodeProcessorWorkerName"] == "GenericScanner")["CustomResultDetails"]!["totalFiles"]);
        }
    }

    [Fact]
    public void DesktopProgram_ValidatesTwoTablesThenReportsTheChangedOne()
    {
        // Two databases with the same two tables and rows: db1 backs the source connection and
        // demo backs the target connection.
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        foreach (var database in new[] { "db1", "demo" })
        {
            Psql(postgres, "postgres", $"CREATE DATABASE {database}");
            Psql(postgres, database, "CREATE TABLE customers (id INT PRIMARY KEY, name VARCHAR(40)); INSERT INTO customers VALUES (1, 'ann'), (2, 'bob'); "
                + "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT); INSERT INTO orders VALUES (10, 1), (11, 2)");
        }
        var repository = new DirectoryInfo(AppContext.BaseDirectory);
        // Climbs from the test binaries up to the folder holding scai.slnx. If no ancestor holds
        // it, the loop ends in an exception once Parent runs out.
        while (!File.Exists(Path.Combine(repository.FullName, "scai.slnx")))
        {
            repository = repository.Parent!;
        }
        // HOME points at the temporary folder, so the config file written under ~/.config lands
        // there. The other two variables point at /usr/bin/python3 and the repository's stubs
        // folder.
        using var desktop = new DesktopSession(root, ("HOME", root), ("SCAI_PYTHON_PATH", "/usr/bin/python3"),
            ("DATA_VALIDATION_VERSION", Path.Combine(repository.FullName, "stubs", "snowflake-data-validation")));
        // The connections are saved as the user interface saves them (the Snowflake one goes to ~/.config/snowflake/config.toml).
        foreach (var credentials in new[]
        {
            new JObject { ["id"] = "sf1", ["dbType"] = "Snowflake", ["authMethod"] = "Standard", ["account"] = "local", ["username"] = "postgres",
                ["password"] = "unused", ["host"] = "localhost", ["port"] = postgres.Port.ToString(), ["database"] = "demo" },
            new JObject { ["id"] = "src", ["dbType"] = "Postgresql", ["authMethod"] = "Standard", ["username"] = "postgres",
                ["password"] = "unused", ["host"] = "localhost", ["port"] = postgres.Port.ToString(), ["database"] = "db1", ["sslMode"] = "Disable" },
        })
        {
            var saved = desktop.Request("credentials::createOrEditCredentials", new JObject { ["credentials"] = credentials });
            // The answer's Ok flag must be true, and a failure shows the credentials id and the
            // whole answer.
            Assert.True((bool?)saved?["Ok"], (string)credentials["id"]! + ": " + saved);
        }
        var options = new JObject
        {
            ["sourceCredentialsId"] = new JObject { ["DbType"] = "Postgresql", ["Id"] = "src" },
            ["targetCredentialsId"] = new JObject { ["DbType"] = "Snowflake", ["Id"] = "sf1" },
            ["outputPath"] = Path.Combine(root, "validation"),
            ["sourcePlatform"] = "postgresql",
            ["tables"] = new JArray(new[] { "customers", "orders" }.Select(table =>
                new JObject { ["FullyQualifiedName"] = "db1.public." + table, ["TargetName"] = table })),
        };

        var valid = desktop.RunJob("dataValidation", options);
        // Changes one orders row in demo only, so the second run differs from db1 in that table.
        Psql(postgres, "demo", "UPDATE orders SET customer_id = 1 WHERE id = 11");
        var changed = desktop.RunJob("dataValidation", options);

        Assert.True((bool)valid["ok"]!, valid.ToString());
        // On the first run both tables are validated with no errors.
        Assert.Equal(2, (int)valid["data"]!["units"]!);
        Assert.Equal(0, (int)valid["data"]!["errors"]!);
        // The second run fails with a message that names orders and the check it failed.
        Assert.Contains("1 table(s) failed validation (orders: failed checks: Metrics)", (string?)changed["error"]?["internalMessage"]);
    }

    private static void Psql(SnowflakeStandIn.Tests.LocalPostgres postgres, string database, string statement)
    {
        // Connects to localhost at the local server's port as postgres and runs one command
        // quietly. The test fails, showing the statement, on any non-zero exit.
        var start = new ProcessStartInfo("psql");
        foreach (var arg in new[] { "-h", "localhost", "-p", postgres.Port.ToString(), "-U", "postgres", "-d", database, "-qc", statement })
        {
            start.ArgumentList.Add(arg);
        }
        using var process = Process.Start(start)!;
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, statement);
    }
}

/// <summary>The desktop program started as the user interface starts it: one request a line, one answer a line.</summary>
internal sealed class DesktopSession : IDisposable
{
    private readonly Process process;
    /// <summary>
    /// Filled by the reader thread with the response part of each RESPONSE line, and drained by
    /// Request.
    /// </summary>
    private readonly System.Collections.Concurrent.BlockingCollection<JObject> answers = [];
    /// <summary>
    /// Request ids come from this counter, which starts at 0 and is raised before each use.
    /// </summary>
    private int lastId;

    public DesktopSession(string workDir, params (string Name, string Value)[] environment)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = workDir };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "desktop", "Snowflake.SnowConvertDesktop.dll"));
        start.ArgumentList.Add(new JObject { ["SessionId"] = Guid.NewGuid().ToString() }.ToString());
        foreach (var (name, value) in environment)
        {
            start.Environment[name] = value;
        }

        process = Process.Start(start)!;
        // A background thread reads standard output for the whole life of the process, so answers
        // keep arriving while Request waits.
        new Thread(() =>
        {
            while (process.StandardOutput.ReadLine() is { } line)
            {
                if (JObject.Parse(line) is { } message && (string?)message["type"] == "RESPONSE")
                {
                    answers.Add((JObject)message["response"]!);
                }
            }
        }) { IsBackground = true }.Start();
    }

    public JToken? Request(string type, JToken? args)
    {
        // The first call sends id "1", the second "2", and so on.
        var id = (++lastId).ToString();
        process.StandardInput.WriteLine(new JObject
        {
            ["type"] = "REQUEST",
            ["request"] = new JObject { ["id"] = id, ["type"] = type, ["args"] = args },
        }.ToString(Newtonsoft.Json.Formatting.None));
        // Each wait lasts up to 5 minutes. An answer with another id is taken and dropped, and the
        // wait starts over.
        while (answers.TryTake(out var answer, TimeSpan.FromMinutes(5)))
        {
            if ((string?)answer["id"] == id)
            {
                return answer["result"];
            }
        }

        // Reached only when no answer at all arrives within 5 minutes.
        throw new TimeoutException(type + " got no answer");
    }

    /// <summary>Starts a job of the server <paramref name="prefix"/>, waits until it ends and returns its result.</summary>
    public JObject RunJob(string prefix, JObject options)
    {
        var started = Request(prefix + "::startJob", new JObject { ["migrationProjectId"] = "p1", ["options"] = options })!;
        // An answer to the start request that has no data.jobId throws, with the whole answer as
        // the message.
        var job = new JObject { ["migrationProjectId"] = "p1", ["jobId"] = started["data"]?["jobId"] ?? throw new InvalidOperationException(started.ToString()) };
        // JobStatus: Finished (4) and the statuses after it end a job.
        var deadline = DateTime.UtcNow.AddMinutes(5);
        // A missing status counts as not ended, because null does not match >= 4. For example,
        // status 3 keeps the polling going, while 4 or 5 stops it.
        while ((int?)Request(prefix + "::getJobProgress", job)?["data"]?["status"] is not >= 4)
        {
            // Checked before each 500 ms sleep, so the polling stops soon after 5 minutes have
            // passed.
            Assert.True(DateTime.UtcNow < deadline, prefix + " job did not end in 5 minutes");
            Thread.Sleep(500);
        }

        return (JObject)Request(prefix + "::getJobResult", job)!;
    }

    public void Dispose()
    {
        // Closing standard input asks the program to end. If it has not exited after 60 seconds,
        // the whole process tree is killed.
        process.StandardInput.Close();
        if (!process.WaitForExit(60_000))
        {
            process.Kill(entireProcessTree: true);
        }

        process.Dispose();
    }
}
