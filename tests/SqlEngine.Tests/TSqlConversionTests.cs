using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A SQL Server, Azure Synapse and Sybase folder through controller, engine process, TaskManager and the T-SQL
/// converter (099) and the ones built on it (009, 036), as DialectConversionTests does for the other dialects.
/// </summary>
public sealed class TSqlConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tsql-").FullName;
    private string plTargetLanguage = "SnowScript";

    public void Dispose() => Directory.Delete(root, recursive: true);

    private async Task<string> ConvertAsync(SourceDialect dialect, params (string File, string Sql)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (file, sql) in files)
            File.WriteAllText(Path.Combine(input, file), sql + "\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(dialect);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = dialect.ToString(), ["PLTargetLanguage"] = plTargetLanguage }));
        Assert.True(result.Ok, result.Error?.Message);
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken."));
        Assert.DoesNotContain(issues, line => line.Contains(",SSC-EWI-0001,") && !line.Contains(",broken."));
        Assert.Single(issues, line => line.Contains(",SSC-EWI-0001,")); // the error node's row once (125 AddEwisReplacer)
        Assert.DoesNotContain(issues, line => line.Contains(",SSC-EWI-0013,")); // no statement replacer takes the error node
        return output;
    }

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());

    // A GO-separated table, procedure and view, and a file of queries.
    private static readonly (string, string) Batch = ("batch.sql", """
        CREATE TABLE dbo.orders2 (id INT IDENTITY(1,1) PRIMARY KEY, customer_id INT NOT NULL, total MONEY, created DATETIME DEFAULT GETDATE());
        GO
        CREATE PROCEDURE dbo.classify2 @id INT, @label VARCHAR(20) OUTPUT
        AS
        BEGIN
          SET NOCOUNT ON;
          DECLARE @t MONEY;
          SELECT @t = total FROM dbo.orders2 WHERE id = @id;
          IF @t > 100
            SET @label = 'big';
          ELSE
            SET @label = 'small';
        END
        GO
        CREATE VIEW dbo.v_totals AS SELECT customer_id, SUM(total) AS total, COUNT(*) AS n, MAX(created) AS last_at FROM dbo.orders2 GROUP BY customer_id;
        GO
        """);
    // A CTE Snowflake runs as written, and a procedure with a cursor loop, a rethrow in its CATCH and a DECLARE with a value.
    private static readonly (string, string) Recent = ("recent.sql", "WITH recent AS (SELECT customer_id, SUM(total) AS s FROM dbo.orders GROUP BY customer_id) SELECT TOP 5 c.name, r.s FROM dbo.customers c JOIN recent r ON r.customer_id = c.id;");
    private static readonly (string, string) Archive = ("archive_orders.sql", """
        CREATE PROCEDURE dbo.archive_orders @days INT AS
        BEGIN
          DECLARE @id INT, @n INT = 0;
          CREATE TABLE #tmp (id INT);
          INSERT INTO #tmp SELECT id FROM dbo.orders WHERE created < DATEADD(day, -@days, GETDATE());
          DECLARE c CURSOR FOR SELECT id FROM #tmp;
          OPEN c;
          FETCH NEXT FROM c INTO @id;
          WHILE @@FETCH_STATUS = 0
          BEGIN
            SET @n = @n + 1;
            FETCH NEXT FROM c INTO @id;
          END
          CLOSE c;
          DEALLOCATE c;
          BEGIN TRY
            DELETE FROM dbo.orders WHERE id IN (SELECT id FROM #tmp);
          END TRY
          BEGIN CATCH
            PRINT ERROR_MESSAGE();
            THROW;
          END CATCH
          SELECT @n AS archived;
        END
        GO
        """);
    private static readonly (string, string) Queries = ("queries.sql", """
        SELECT TOP 10 id, ISNULL(total, 0) AS t, CONVERT(VARCHAR(10), created, 120) AS d FROM dbo.orders;
        UPDATE o SET total = 0 FROM dbo.orders o JOIN dbo.v_totals v ON v.customer_id = o.customer_id WHERE v.n > 3;
        """);

    [Fact]
    public async Task SqlServer_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer,
            ("customers.sql", "CREATE TABLE dbo.customers (id INT, name VARCHAR(100));"),
            ("orders.sql", "CREATE TABLE dbo.orders (id INT, customer_id INT, total MONEY);"),
            ("customer_names.sql", "CREATE VIEW dbo.customer_names AS SELECT c.name FROM dbo.customers c WHERE c.id > 1;"),
            ("load_orders.sql", """
                CREATE PROCEDURE dbo.load_orders @n INT AS
                BEGIN
                    DECLARE @limit INT = @n;
                    BEGIN TRY
                        CREATE TABLE #recent (id INT);
                        INSERT INTO #recent SELECT TOP (@limit) id FROM dbo.orders;
                        SELECT COUNT(*) FROM #recent;
                    END TRY
                    BEGIN CATCH
                        SELECT ERROR_MESSAGE();
                    END CATCH
                END
                """),
            ("order_total.sql", """
                CREATE FUNCTION dbo.order_total (@id INT) RETURNS MONEY AS
                BEGIN
                    RETURN (SELECT SUM(total) FROM dbo.orders WHERE customer_id = @id);
                END
                """),
            ("classify.sql", """
                CREATE PROCEDURE dbo.classify @id INT, @label VARCHAR(20) OUTPUT AS
                BEGIN
                    DECLARE @t MONEY;
                    SELECT @t = total FROM dbo.orders WHERE id = @id;
                    IF @t > 100 SET @label = 'big'; ELSE IF @t > 10 SET @label = 'medium'; ELSE SET @label = 'small';
                    WHILE @t > 0 BEGIN SET @t = @t - 50; END
                END
                """),
            Batch, Queries, Recent, Archive,
            ("loopbreak.sql", "CREATE PROCEDURE dbo.lb @n INT AS\nBEGIN\n  DECLARE @i INT = 0;\n  WHILE 1 = 1\n  BEGIN\n    SET @i = @i + 1;\n    IF @i > @n BREAK;\n    IF @i = 2 CONTINUE;\n  END\nEND"),
            ("tablesample.sql", "SELECT id FROM dbo.orders TABLESAMPLE (10 PERCENT) REPEATABLE (42);"),
            ("digest.sql", "SELECT HASHBYTES('SHA2_256', 'abc') AS h, HASHBYTES('MD5', 'abc') AS m;"),
            ("checksum.sql", "SELECT CHECKSUM(id, total) AS c FROM dbo.orders;"),
            ("apply.sql", "SELECT o.id, x.n FROM dbo.orders o CROSS APPLY (SELECT COUNT(*) n FROM dbo.items i WHERE i.order_id = o.id) x;\nSELECT o.id, y.m FROM dbo.orders o OUTER APPLY (SELECT MAX(i.qty) m FROM dbo.items i WHERE i.order_id = o.id) y;"),
            ("merge.sql", "WITH src AS (SELECT id, total FROM dbo.orders) MERGE dbo.orders AS t USING src AS s ON t.id = s.id WHEN MATCHED THEN UPDATE SET t.total = s.total;"),
            ("dynamic.sql", "CREATE TYPE dbo.Amount FROM DECIMAL(10,2);\nGO\nCREATE PROCEDURE dbo.purge @tbl VARCHAR(50) AS\nBEGIN\n  DECLARE @a dbo.Amount;\n  DECLARE @sql NVARCHAR(200);\n  SET @sql = 'DELETE FROM ' + @tbl;\n  EXEC(@sql);\nEND\nGO"),
            ("json.sql", "SELECT id, name FROM t FOR JSON PATH;"),
            ("xml.sql", "SELECT id, name FROM dbo.customers FOR XML PATH('row'), ROOT('rows');\nSELECT 1 AS Tag, NULL AS Parent, id AS [c!1!id] FROM dbo.customers FOR XML EXPLICIT;"),
            ("backslash.sql", "SELECT 'C:\\temp\\x' AS p FROM dbo.customers;"),
            ("patindex.sql", "SELECT PATINDEX('%[0-9]%', name) AS p, CAST('abc' AS VARBINARY(10)) AS b FROM dbo.customers;"),
            ("xml_methods.sql", "CREATE TABLE dbo.docs (id INT, doc XML);\nGO\nSELECT d.doc.exist('/a/b') AS e FROM dbo.docs d;"),
            ("weekday.sql", "CREATE FUNCTION dbo.wd (@d DATE) RETURNS INT AS\nBEGIN\n  DECLARE @r INT;\n  SET @r = DATEPART(WEEKDAY, @d);\n  IF @r > 5 SET @r = 0;\n  RETURN @r;\nEND"),
            ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("tablevar.sql", "CREATE FUNCTION dbo.cnt (@n INT) RETURNS INT AS\nBEGIN\n  DECLARE @t TABLE (id INT);\n  DECLARE @c INT;\n  INSERT INTO @t VALUES (@n);\n  SELECT @c = COUNT(*) FROM @t;\n  RETURN @c;\nEND"),
            ("rowcount.sql", "CREATE PROCEDURE dbo.top5 AS\nBEGIN\n  SET ROWCOUNT 5;\n  SELECT id FROM dbo.orders;\nEND"),
            ("varbinary.sql", "CREATE TABLE dbo.vb (a VARBINARY(10), b BINARY(4));"),
            ("rowcount_var.sql", "CREATE PROCEDURE dbo.rc @n INT AS BEGIN SET ROWCOUNT @n; SELECT id FROM dbo.orders; END"),
            ("userid.sql", "SELECT USER_ID('dbo') AS u;"),
            ("two_sets.sql", "CREATE PROCEDURE dbo.two AS BEGIN SELECT id FROM dbo.orders; SELECT customer_id FROM dbo.orders; END"),
            ("drop.sql", "DROP PROCEDURE dbo.classify;"),
            ("tablevar_proc.sql", "CREATE PROCEDURE dbo.tv @n INT AS\nBEGIN\n  SET NOCOUNT ON;\n  DECLARE @t TABLE (id INT);\n  INSERT INTO @t VALUES (@n);\n  SELECT id FROM @t;\nEND"),
            ("with_into.sql", "WITH c AS (SELECT id, total FROM dbo.orders) SELECT id, total INTO dbo.o2 FROM c;"),
            ("with_sel.sql", "WITH c AS (SELECT id, total FROM dbo.orders) SELECT id FROM c;"),
            ("with_upd.sql", "WITH c AS (SELECT id, total FROM dbo.orders) UPDATE dbo.o2 SET total = c.total FROM dbo.o2 JOIN c ON c.id = dbo.o2.id;"),
            ("f_orders.sql", "CREATE FUNCTION dbo.f_orders (@c INT) RETURNS TABLE AS RETURN (SELECT id, total FROM dbo.orders WHERE customer_id = @c);"),
            ("tvf_call.sql", "SELECT id FROM dbo.f_orders(3);"),
            ("bitwise.sql", "SELECT id & 3 AS a, id | 3 AS b FROM dbo.orders;"),
            ("bitwise_proc.sql", "CREATE PROCEDURE dbo.pb @n INT AS BEGIN DECLARE @f INT = 1; SET @f = @f & 4; SET @f = @f ^ @n; END"),
            ("spexec.sql", "CREATE PROCEDURE dbo.p AS BEGIN INSERT INTO dbo.t2 (id) EXEC sp_executesql N'SELECT id FROM dbo.orders'; END"),
            ("xml_var.sql", "CREATE PROCEDURE dbo.px AS\nBEGIN\n  DECLARE @x XML = '<a><b>1</b></a>';\n  DECLARE @v INT;\n  SET @v = @x.value('(/a/b)[1]', 'INT');\nEND"),
            ("hexlit.sql", "CREATE PROCEDURE dbo.hx AS\nBEGIN\n  DECLARE @b VARBINARY(4) = 0x1A2B;\n  SELECT @b AS b;\nEND"),
            ("str_udf.sql", "CREATE FUNCTION dbo.fs (@x FLOAT) RETURNS VARCHAR(20) AS\nBEGIN\n  DECLARE @r VARCHAR(20);\n  SET @r = STR(@x, 10, 2);\n  IF @x > 5 SET @r = 'big';\n  RETURN @r;\nEND"),
            ("waitfor.sql", "CREATE PROCEDURE dbo.w AS BEGIN WAITFOR DELAY '00:00:05'; SELECT 1 AS a; END"),
            ("insert_nointo.sql", "INSERT dbo.orders (o.id, o.total) VALUES (3, 4);"),
            ("dtcast.sql", "SELECT CAST(total AS DATETIME) AS b, CAST(GETDATE() AS DATE) AS e, CAST('20200102' AS DATE) AS d FROM dbo.orders;"),
            ("update_alias.sql", "UPDATE o SET total = 0 FROM dbo.orders o WHERE o.id = 1;"),
            ("globals.sql", "CREATE PROCEDURE dbo.pg AS\nBEGIN\n  DECLARE @r INT;\n  UPDATE dbo.orders SET total = 0;\n  SET @r = @@ROWCOUNT;\n  SELECT @@SPID AS s;\nEND"),
            ("agent_job.sql", "EXEC msdb.dbo.sp_start_job @job_name = N'nightly';\nEXEC msdb.dbo.sp_send_dbmail @recipients = 'a@b.c', @subject = 'done';"),
            ("set_cursor.sql", "CREATE PROCEDURE dbo.sc AS BEGIN DECLARE @c CURSOR; SET @c = CURSOR FOR SELECT id FROM dbo.orders; OPEN @c; CLOSE @c; END"),
            ("insert_output.sql", "INSERT INTO dbo.orders (id, total) OUTPUT inserted.id INTO dbo.audit (id) VALUES (5, 6);"),
            ("scope_identity.sql", "CREATE PROCEDURE dbo.pid @x INT OUTPUT AS BEGIN INSERT INTO dbo.orders2 (customer_id) VALUES (1); SET @x = SCOPE_IDENTITY(); END"),
            ("objectid.sql", "IF OBJECT_ID('dbo.orders', 'U') IS NOT NULL DROP TABLE dbo.orders;"),
            ("merge_plain.sql", "MERGE dbo.orders AS t USING dbo.customers AS s ON t.id = s.id WHEN MATCHED THEN UPDATE SET t.total = 0;"),
            ("alter_add.sql", "ALTER TABLE dbo.orders ADD c4 INT DEFAULT 0, CONSTRAINT ck1 CHECK (total > 0);"),
            ("at_time_zone.sql", "SELECT created AT TIME ZONE 'Pacific Standard Time' AS t FROM dbo.orders2;"),
            ("values_agg.sql", "SELECT id, (SELECT MAX(v) FROM (VALUES (total), (id)) AS x(v)) AS m FROM dbo.orders;"),
            ("format.sql", "SELECT FORMAT(total, 'N2') AS f FROM dbo.orders;"),
            ("lock_timeout.sql", "CREATE PROCEDURE dbo.plk AS BEGIN SET LOCK_TIMEOUT 2000; SELECT id FROM dbo.orders; END"),
            ("dmv.sql", "SELECT p.query_plan FROM sys.dm_exec_query_plan(0x01) AS p;\nSELECT f.num_of_reads FROM sys.dm_io_virtual_file_stats(NULL, NULL) AS f;"),
            ("convert_null.sql", "SELECT CONVERT(INT, '5', NULL) AS a;"),
            ("convert_null_proc.sql", "CREATE PROCEDURE dbo.pcn @v INT AS\nBEGIN\n  SELECT CONVERT(VARCHAR(10), @v, NULL) AS c;\nEND"),
            ("grouped_subquery.sql", "SELECT o.id, (SELECT COUNT(*) FROM dbo.items i WHERE i.order_id = o.id GROUP BY i.order_id) AS q FROM dbo.orders o;"),
            ("isum.sql", "CREATE PROCEDURE dbo.isum AS\nBEGIN\n  DECLARE @n INT = 0;\n  SELECT @n = @n + id FROM dbo.orders;\n  SELECT @n AS n;\nEND"),
            ("tvp.sql", "CREATE TYPE dbo.IdList AS TABLE (id INT);\nGO\nCREATE PROCEDURE dbo.ptvp @ids dbo.IdList READONLY AS\nBEGIN\n  SELECT o.total FROM dbo.orders o WHERE o.id IN (SELECT id FROM @ids);\nEND"),
            ("choose.sql", "CREATE TABLE dbo.t9 (k INT, v VARCHAR(10));\nGO\nSELECT CHOOSE(k, 'x', 'y') AS c FROM dbo.t9;"),
            ("masked.sql", "CREATE TABLE dbo.m (id INT, email VARCHAR(50) MASKED WITH (FUNCTION = 'email()'));"));
        Assert.Contains("THEN R := REPEAT('*', 10);\nELSE R := LPAD(IFF(:X < 0, '-', '') || IFF(ABS(:X) >= 1E21, ", Converted(output, "str_udf.sql")); // STR read as text in a scripting UDF is inlined (099 TSqlStrInSnowScriptUdfReplacer), not a call of the STR_UDF helper marked SSC-EWI-3151
        Assert.Contains("BEGIN CALL SYSTEM$WAIT(5);", Converted(output, "waitfor.sql")); // WAITFOR DELAY becomes SYSTEM$WAIT, not a MissingElementInTarget note over the T-SQL statement (099 TSqlWaitForReplacer)
        Assert.All(new[] { "EXECUTE TASK TASK_NIGHTLY", "CALL SYSTEM$SEND_SNOWFLAKE_NOTIFICATION(SNOWFLAKE.NOTIFICATION.TEXT_PLAIN(''), SNOWFLAKE.NOTIFICATION.EMAIL_INTEGRATION_CONFIG('<your_email_notification_integration>', 'done', STRTOK_TO_ARRAY('a@b.c', ';')));" }, part => Assert.Contains(part, Converted(output, "agent_job.sql"))); // the agent-job calls the preprocess marks (099 TSqlAgentJobExecutePreprocessor): starting a job runs its task, a mail becomes a notification
        Assert.All(new[] { "SELECT TO_TIMESTAMP_NTZ(total) AS b, CURRENT_DATE()", "TO_DATE('20200102', 'YYYYMMDD') AS d" }, part => Assert.Contains(part, Converted(output, "dtcast.sql"))); // a DATETIME cast (099 TSqlCastSpecificationDatetimeTypeReplacer), with no FUNCTION_NOT_SUPPORTED: the DATE cast replacer before it leaves an unmapped target alone, and reads GETDATE() off the cast it judged; a quoted literal (the parser's NlString) is read as one
        Assert.Contains("UPDATE dbo.orders o SET total = 0 WHERE o.id = 1;", Converted(output, "update_alias.sql")); // the alias the target names stays the correlation name as written (099 TSqlUpdateTargetReplacer), not the schema-qualified dbo.o
        Assert.All(new[] { "R := SQLROWCOUNT;", "(SELECT CAST(CURRENT_SESSION() AS NUMBER(38, 0)) AS s)" }, part => Assert.Contains(part, Converted(output, "globals.sql"))); // @@ names are session globals (181 TSqlMappings.PredefinedSingleAccess), not variables bound as :ROWCOUNT, :SPID
        Assert.Contains("INSERT INTO dbo.orders(id, total) VALUES(3, 4);", Converted(output, "insert_nointo.sql")); // INSERT without INTO gets it, the column list loses its qualifiers (099 TSqlInsertStatementReplacer)
        Assert.Contains("C CURSOR FOR SELECT id FROM dbo.orders;\nBEGIN OPEN C;", Converted(output, "set_cursor.sql")); // SET @c = CURSOR FOR ... becomes the block's cursor declaration, not SET CURSOR kept with NotSupportedInSnowflake (099 TSqlToSSSetCursorReplacer)
        Assert.Contains("BEGIN IF(CASE WHEN EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_SCHEMA) = 'DBO' AND UPPER(TABLE_NAME) = 'ORDERS' AND TABLE_TYPE = 'BASE TABLE') THEN 1 END IS NOT NULL) THEN DROP TABLE IF EXISTS dbo.orders;\nEND IF;\nEND;", Converted(output, "objectid.sql")); // OBJECT_ID as an existence test reads INFORMATION_SCHEMA, not FUNCTION_NOT_SUPPORTED (099 TSqlObjectIdFunctionReplacer); the batch becomes a block ending END; (099 TSqlBatchReplacer), as a bare IF does not run outside one
        Assert.Contains("BEGIN EXECUTE IMMEDIATE '\nSELECT id FROM dbo.orders\n';\nINSERT INTO dbo.t2(id) SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()));", Converted(output, "spexec.sql")); // INSERT ... EXEC runs the statement, then inserts its rows through RESULT_SCAN (099 TSqlInsertIntoExecuteStatReplacer); it was INSERT INTO dbo.t2(id) EXECUTE IMMEDIATE ..., which Snowflake does not take
        Assert.Contains("CREATE OR REPLACE TEMPORARY TABLE INSERT_OUT AS SELECT id, total FROM dbo.orders WHERE 1 = 0;\nINSERT INTO INSERT_OUT(id, total) VALUES(5, 6);\nINSERT INTO dbo.orders(id, total) SELECT id, total FROM INSERT_OUT;\nINSERT INTO dbo.audit(id) SELECT INSERT_OUT.id FROM INSERT_OUT;\nDROP TABLE IF EXISTS INSERT_OUT;", Converted(output, "insert_output.sql")); // INSERT ... OUTPUT INTO goes through a staging table (099 TSqlInsertOutputCapture); the OUTPUT clause was kept as is
        Assert.Contains("VALUES(1);\nLET _scope_identity_query_id VARCHAR := LAST_QUERY_ID();\nX := (SELECT MAX(id) FROM dbo.orders2 AT(", Converted(output, "scope_identity.sql")); // the INSERT's query id is captured for SCOPE_IDENTITY() (099 TSqlInsertIdentityStatHandler); the read named an undeclared _scope_identity_query_id
        Assert.Contains("MERGE INTO dbo.orders AS t USING dbo.customers AS s ON t.id = s.id", Converted(output, "merge_plain.sql")); // a plain MERGE gets the INTO Snowflake requires (099 TSqlMergeStatementReplacer)
        Assert.Contains("ALTER TABLE dbo.orders ADD CONSTRAINT ck1 CHECK(total > 0) ENABLE NOVALIDATE;", Converted(output, "alter_add.sql")); // an ADD of a column and a constraint splits into one ALTER TABLE each, as Snowflake takes them (099 TSqlAlterTableAddMultiActionScriptOrMaskedWithDependenciesReplacer)
        Assert.Contains("SELECT CONVERT_TIMEZONE('America/Los_Angeles', created) AS t FROM dbo.orders2;", Converted(output, "at_time_zone.sql")); // AT TIME ZONE with a Windows zone name becomes CONVERT_TIMEZONE to its IANA zone, not MissingElementInTarget: DateTimeFactor (099 TSqlAtTimeZoneReplacer)
        Assert.Contains("SELECT id, GREATEST_IGNORE_NULLS(total, id) AS m FROM dbo.orders;", Converted(output, "values_agg.sql")); // MAX over a correlated VALUES row becomes GREATEST_IGNORE_NULLS (099 TSqlCorrelatedValuesAggregateReplacer)
        Assert.Contains("SELECT TO_CHAR(total, 'FM999,999,999,999,999,990.00') AS f FROM dbo.orders;", Converted(output, "format.sql")); // FORMAT(x, 'N2') gets a Snowflake format model, not TO_CHAR(total, 'N2') (099 TSqlNumericFormatFunctionReplacer)
        Assert.Contains("ALTER SESSION SET LOCK_TIMEOUT = 2;\nProcedureResultSet := (SELECT id FROM dbo.orders);\nEXECUTE IMMEDIATE 'ALTER SESSION SET LOCK_TIMEOUT = ' || SSC_CALLER_LOCK_TIMEOUT;\nRETURN TABLE(ProcedureResultSet);", Converted(output, "lock_timeout.sql")); // SET LOCK_TIMEOUT in a procedure becomes ALTER SESSION in seconds, the caller's value saved before the body and set back before RETURN (099 TSqlSetLockTimeoutReplacer with TSqlProcedureSessionScope; it stayed SET LOCK_TIMEOUT 2000 under SSC-EWI-2243)
        Assert.Contains("B VARBINARY(4) := TO_BINARY('1A2B', 'HEX');", Converted(output, "hexlit.sql")); // a binary constant parses (144's scanner reads 0x and its hex digits as one Blob literal; it was SSC-EWI-0001) and initializes a VARBINARY variable as TO_BINARY (099 TSqlBinaryLiteralInitializer)
        Assert.Matches(@"^CREATE OR REPLACE FUNCTION dbo\.f_orders\(C INT\) RETURNS TABLE\(id INT, total NUMBER\(38, 4\)\) COMMENT = '.*' AS \$\$ SELECT id, total FROM dbo\.orders WHERE customer_id = C \$\$;$", Converted(output, "f_orders.sql").Trim()); // an inline TVF keeps its RETURN query as its body, no SSC-EWI-2884 (099 TSqlInlineTableValuedFunctionReplacer; TSqlMultiStatementTableFunctionReplacer and TSqlCreateFunctionReplacer leave it); its RETURNS TABLE lists the returned columns with their mapped types, MONEY as NUMBER(38, 4) (099 TSqlReturnsClauseReplacer)
        // HASHBYTES over ASCII text becomes the digest function of its algorithm (099 TSqlHashBytesFunctionReplacer).
        Assert.Contains("SHA2_BINARY('abc', 256) AS h", Converted(output, "digest.sql"));
        Assert.Contains("MD5_BINARY('abc') AS m", Converted(output, "digest.sql"));
        // CHECKSUM becomes HASH with its note (099 TSqlChecksumArgumentsReplacer), not marked unrecognized after it.
        Assert.StartsWith("SELECT HASH(id, total) !!!RESOLVE EWI!!! /*** SSC-EWI-1615 - DEFF: CHECKSUM ***/!!! AS c", Converted(output, "checksum.sql"));
        // A WITH ... MERGE takes the CTE as its USING subquery (099 TSqlWithMergeReplacer).
        Assert.Contains("USING(SELECT id, total FROM dbo.orders) AS s ON t.id = s.id", Converted(output, "merge.sql"));
        // MONEY becomes NUMBER(38, 4) (099's data type replacer); the #temp table becomes a temporary table, its references too; the view's literal converts.
        Assert.Contains("total NUMBER(38, 4)", Converted(output, "orders.sql"));
        // CROSS APPLY over a correlated derived table becomes a LATERAL join (099 TSqlCrossApplyReplacer).
        Assert.Contains("FROM dbo.orders o INNER JOIN LATERAL(SELECT COUNT(*) n FROM dbo.items i WHERE i.order_id = o.id) x;", Converted(output, "apply.sql"));
        Assert.Contains("FROM dbo.orders o LEFT OUTER JOIN LATERAL(SELECT MAX(i.qty) m FROM dbo.items i WHERE i.order_id = o.id) y ON true;", Converted(output, "apply.sql")); // 099 TSqlOuterApplyReplacer
        Assert.Contains("CREATE OR REPLACE TEMPORARY TABLE T_recent(id INT);\nINSERT INTO T_recent SELECT id FROM dbo.orders LIMIT :LIMIT;", Converted(output, "load_orders.sql"));
        Assert.EndsWith("WHERE c.id > 1;", Converted(output, "customer_names.sql").Trim());
        // The scalar function becomes a Snowflake SQL UDF whose body is the returned expression, its parameter without @.
        Assert.StartsWith("CREATE OR REPLACE FUNCTION dbo.order_total(ID INT) RETURNS NUMBER(38, 4)", Converted(output, "order_total.sql"));
        Assert.EndsWith("AS $$ (SELECT SUM(total) FROM dbo.orders WHERE customer_id = ID) $$;", Converted(output, "order_total.sql").Trim());
        // The procedure becomes a Snowflake Scripting procedure; TRY/CATCH becomes a block with an EXCEPTION handler.
        var procedure = Converted(output, "load_orders.sql");
        // The parameter list is parenthesized and the DECLARE becomes the block's DECLARE section, names without @.
        Assert.StartsWith("CREATE OR REPLACE PROCEDURE dbo.load_orders(N INT)", procedure);
        Assert.Contains("RETURNS STRING LANGUAGE SQL", procedure);
        Assert.Contains("EXECUTE AS CALLER AS $$ DECLARE LIMIT INT := :N;", procedure);
        Assert.Contains("EXCEPTION WHEN OTHER THEN", procedure);
        Assert.Contains("SQLERRM;\nEND;\n$$", procedure);
        // The body's T-SQL becomes Snowflake Scripting: assignment SELECT as SELECT ... INTO, SET as :=, ELSE IF as ELSEIF, WHILE as a loop.
        var classify = Converted(output, "classify.sql");
        Assert.Contains("SELECT total INTO :T FROM dbo.orders WHERE id = :ID;", classify);
        Assert.Contains("LABEL := 'medium';", classify);
        Assert.Contains("ELSEIF(:T > 10) THEN", classify);
        Assert.Contains("WHILE(:T > 0) LOOP", classify);
        Assert.StartsWith("CREATE OR REPLACE PROCEDURE dbo.classify(ID INT, LABEL OUT STRING) RETURNS STRING", classify); // a VARCHAR parameter is an unsized STRING, as the DROP's signature reads it (099 TSqlProcedureParameterTypeReplacer, after the type mappers, on the source type)
        Assert.Contains("SELECT !!!RESOLVE EWI!!! /*** SSC-EWI-3042 - UnrecognizedFunction: CHOOSE ***/!!!\nCHOOSE(k, 'x', 'y') AS c FROM dbo.t9;", Converted(output, "choose.sql")); // a CHOOSE the CASE rewrite does not take carries one marker (099 TSqlUnsupportedChooseFunctionReplacer; the look-alike fallback leaves the exact name to it)
        Assert.Matches(@"^CREATE OR REPLACE TABLE dbo\.m\(id INT, email VARCHAR\(50\)\) COMMENT = '.*';\nALTER TABLE IF EXISTS dbo\.m ALTER COLUMN email SET MASKING POLICY ""email"" ", Converted(output, "masked.sql")); // a column's MASKED WITH leaves the table and becomes a SET MASKING POLICY of the policy written to masking_policies.sql (099 TSqlColumnMaskedOptionReplacer, TSqlDefaultConstraintHelper called from the batch scope); it was kept as MASKED WITH under SSC-EWI-2193 NotTransformedColumnOption
        // EXEC of a string variable becomes EXECUTE IMMEDIATE (099 TSqlDynamicSqlExecuteReplacer); an alias type's variable takes its base type.
        Assert.Contains("\nEXECUTE IMMEDIATE :SQL;\n", Converted(output, "dynamic.sql"));
        Assert.Contains("DECLARE A DECIMAL(10, 2);", Converted(output, "dynamic.sql"));
        // FOR JSON PATH becomes one JSON array built from the rows (099 TSqlForJsonPathSelectReplacer).
        Assert.Contains("SELECT TO_JSON(ARRAY_AGG(OBJECT_CONSTRUCT('id', c1, 'name', c2))) FROM(SELECT id, name FROM dbo.t) AS json_src(c1, c2) HAVING COUNT(*) > 0;", Converted(output, "json.sql"));
        // FOR XML PATH and a flat FOR XML EXPLICIT become calls of their helper UDFs (099 TSqlSelectBodyToXmlFunctionReplacer, TSqlForXmlExplicitSelectBodyReplacer).
        Assert.Contains("SELECT AIM_DB.PUBLIC.FOR_XML_UDF(OBJECT_CONSTRUCT('id', id, 'name', name), 'row', 'rows') FROM dbo.customers;", Converted(output, "xml.sql"));
        Assert.Contains("SELECT AIM_DB.PUBLIC.FOR_XML_EXPLICIT_UDF(ARRAY_AGG(OBJECT_CONSTRUCT('tag', 1, 'parent', NULL, 'element', 'c', 'attrs', ARRAY_CONSTRUCT(OBJECT_CONSTRUCT('k', 'id', 'v', TO_VARCHAR(id))), 'elements', ARRAY_CONSTRUCT())) WITHIN GROUP(ORDER BY 1)) FROM dbo.customers;", Converted(output, "xml.sql"));
        Assert.Contains("SELECT IFF(d.doc IS NULL, null, IFF(XMLGET(IFF(GET(PARSE_XML(TO_VARCHAR(d.doc)), '@') :: STRING = 'a', PARSE_XML(TO_VARCHAR(d.doc)), null), 'b', 0) IS NOT NULL, 1, 0)) AS e FROM dbo.docs d;", Converted(output, "xml_methods.sql")); // an XML column's exist() converts (099 TSqlFunctionExprXmlReplacer)
        // PATINDEX becomes REGEXP_INSTR (099 TSqlPatIndexReplacer); a string cast to VARBINARY becomes TO_BINARY (099 TSqlCastCharacterToBinaryReplacer).
        Assert.Contains("SELECT REGEXP_INSTR(name, '[0-9]', 1, 1, 0, 'i') AS p, SUBSTRING(TO_BINARY('abc', 'UTF-8'), 1, 10) AS b FROM dbo.customers;", Converted(output, "patindex.sql"));
        Assert.Contains("SELECT 'C:\\\\temp\\\\x' AS p FROM dbo.customers;", Converted(output, "backslash.sql")); // a backslash in a string literal is doubled (099 TSqlBackslashCharacterLiteralReplacer)
        Assert.Contains("WHEN 0 THEN R := DATE_PART(dayofweek, CAST(:D AS DATE)) + 1;", Converted(output, "weekday.sql")); // WEEKDAY in a scripting UDF is inlined (099 TSqlWeekdayInSnowScriptUdfReplacer), no helper UDF
        Assert.Contains("SELECT id FROM dbo.orders !!!RESOLVE EWI!!! /*** SSC-EWI-2585 - SampleSizeWithoutPercent:  ***/!!!\nSAMPLE BERNOULLI(10) SEED(42);", Converted(output, "tablesample.sql")); // TABLESAMPLE (n PERCENT) becomes SAMPLE BERNOULLI (099 TSqlTableSamplePercentReplacer)
        Assert.Contains("IF(:I > :N) THEN BREAK;\nEND IF;\nIF(:I = 2) THEN CONTINUE;", Converted(output, "loopbreak.sql")); // BREAK/CONTINUE are not marked missing (099 TSqlToSSFlowInterruptionStatementReplacer takes the node)
        Assert.Contains("BEGIN ProcedureResultSet := (SELECT id FROM dbo.orders LIMIT 5);", Converted(output, "rowcount.sql")); // SET ROWCOUNT n becomes the next SELECT's LIMIT and is dropped with its ';' (099 TSqlSelectBodyReplacer, TSqlStatementTermination)
        Assert.Contains("CREATE OR REPLACE TEMPORARY TABLE IDENTIFIER(:ProcedureResultSet1) AS SELECT id FROM dbo.orders;\nreturn_arr := array_append(return_arr, :ProcedureResultSet1);", Converted(output, "two_sets.sql")); // each result set goes to its own table, every statement terminated (125 SqlReturnResultsetsEmitter)
        Assert.Contains("DROP PROCEDURE IF EXISTS dbo.classify(INT, STRING);", Converted(output, "drop.sql")); // a dropped procedure names its parameter types, as Snowflake needs (099 TSqlDropSignatureResolver)
        Assert.Contains("BEGIN CREATE OR REPLACE TEMPORARY TABLE T_T(id INT);", Converted(output, "tablevar.sql")); // a table variable's table is named as its references (FROM @t reads T_t) (099 TSqlToSSDeclareStatementHandler)
        Assert.Contains("BEGIN LET ROWCOUNT_LIMIT_1 INT := DECODE(:N, 0, NULL, NULL, -1, :N);\nProcedureResultSet := (SELECT id FROM dbo.orders LIMIT :ROWCOUNT_LIMIT_1);", Converted(output, "rowcount_var.sql")); // SET ROWCOUNT @n declares the LIMIT's variable (099 TSqlToSSSetRowcountVariableReplacer)
        Assert.Contains("CREATE OR REPLACE TABLE dbo.vb(a VARBINARY(10), b BINARY(4))", Converted(output, "varbinary.sql")); // VARBINARY stays binary, not VARCHAR VARYING (099 TSqlSimpleDataTypeReplacerDelegate)
        Assert.Contains("SELECT 1 AS u;", Converted(output, "userid.sql")); // USER_ID of a fixed principal becomes its id (099 TSqlUserIdFunctionReplacer)
        Assert.Contains("INSERT INTO T_T VALUES(:N);", Converted(output, "tablevar_proc.sql")); // a table variable as INSERT target is its table, not a bound scalar (099 TsqlLocalVariableDeclarePreprocess fills TableVariableNames)
        Assert.DoesNotContain("NOCOUNT", Converted(output, "tablevar_proc.sql")); // SET NOCOUNT in a procedure is dropped as a removed SET XACT_ABORT is (099 TSqlSetNotCountPreprocess, TSqlStatementTermination)
        Assert.Contains("CREATE OR REPLACE TABLE dbo.o2 AS WITH c AS(SELECT id, total FROM dbo.orders) SELECT id, total FROM c;", Converted(output, "with_into.sql")); // WITH ... SELECT INTO becomes CREATE TABLE AS with the WITH inside, not an SSC-EWI-0013 (099 TSqlWithSelectIntoCreateTableReplacer)
        Assert.Contains("WITH c AS(SELECT id, total FROM dbo.orders) SELECT id FROM c;", Converted(output, "with_sel.sql")); // a plain WITH ... SELECT stays as is, with no SSC-EWI-3169 (099 TSqlWithQueryReplacerSelect flags only one TSqlNotSupportedWithQuery counts as not supported), not an SSC-EWI-0013 (099 TSqlToSSWithUpdateReplacer and TSqlWithUpdateReplacer take only a WITH ... UPDATE)
        Assert.Contains("UPDATE dbo.o2 SET total = c.total FROM(WITH c AS(SELECT id, total FROM dbo.orders) SELECT * FROM c) AS c WHERE c.id = dbo.o2.id;", Converted(output, "with_upd.sql")); // WITH ... UPDATE reads the CTE as a derived table re-declaring it, the join to the target becoming the WHERE (099 WithUpdateReplacer, the "Replacer" IWithUpdateHelper)
        Assert.Contains("SELECT BITAND(id, 3) AS a, BITOR(id, 3) AS b FROM dbo.orders;", Converted(output, "bitwise.sql")); // & and | become BITAND and BITOR (099 TSqlBitwiseReplacer; & was MissingElementInTarget: LogicalAnd, | did not parse: 144's scanner reads it as bitwise OR as it reads &)
        Assert.Contains("F := BITAND(:F, 4);\nF := BITXOR(:F, :N);", Converted(output, "bitwise_proc.sql")); // a bitwise operator's operands convert as SQL (099 TSqlDefaultTransformationReplacer no longer skips the children of &, |, ^)
        Assert.Contains("EXECUTE IMMEDIATE '\nSELECT id FROM dbo.orders", Converted(output, "spexec.sql")); // the sp_executesql payload is whole (a renamed name kept its trailing marker comment on its left: 125 SqlNameProvider.CarryLeafTrivia; 099 TSqlToSSExecuteProcedureReplacer no longer casts the replaced body)
        Assert.DoesNotContain("<<BRANCH", Converted(output, "spexec.sql")); // the dynamic-SQL markers are dropped, not printed above CREATE PROCEDURE (stubs BlockComment.Lines read without the comment marks)
        Assert.Contains("AS $$ BEGIN EXECUTE IMMEDIATE", Converted(output, "spexec.sql")); // no stray close marker before EXECUTE IMMEDIATE (125 DynamicSqlExprReplacer writes each close with its open marker's head, so MarkerCommentFilter prunes it)
        Assert.Contains("V := REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REGEXP_REPLACE(TO_VARCHAR(XMLGET(IFF(GET(:X, '@') :: STRING = 'a', :X, null), 'b', 0)), '<[^>]+>', '')", Converted(output, "xml_var.sql")); // an XML variable's value() converts, not printed as :X.value(...) (099 TSqlDirectInvocationXmlReplacer)
        Assert.Contains("SELECT id FROM TABLE(dbo.f_orders(3));", Converted(output, "tvf_call.sql")); // a table function's call is wrapped in TABLE() as Snowflake takes it in FROM, not printed as a plain call (099 TSqlTableValuedFunctionCallReplacer)
        Assert.Contains("SELECT f.num_of_reads FROM !!!RESOLVE EWI!!! /*** SSC-EWI-1618 - DMV_DMF_CALL_ALWAYS_NULL:  ***/!!!", Converted(output, "dmv.sql")); // a dynamic management function carries its own issue, not only FunctionNotAvailable (099 TSqlSpecificDynamicManagementFunctionReplacer)
        Assert.Contains("CREATE OR REPLACE PROCEDURE dbo.ptvp(IDS ARRAY)", Converted(output, "tvp.sql")); // a table-valued parameter is an ARRAY, as the FLATTEN that reads it takes, not a VARIANT (099 TSqlTableValuedParameterArrayParameterReplacer)
        Assert.Contains("BEGIN SELECT IFF(COUNT(*) = 0, :N, IFF(COUNT_IF(N_ELEMENT IS NULL) > 0, null, :N + SUM(N_ELEMENT))) INTO :N FROM(SELECT id AS N_ELEMENT FROM dbo.orders);", Converted(output, "isum.sql")); // an integer SELECT accumulation becomes one aggregate query (099 TSqlToSSSelectAccumulationReplacer), not SELECT :N + id INTO :N
        Assert.Contains("SELECT CAST(NULL AS INT) AS a;", Converted(output, "convert_null.sql")); // CONVERT with a NULL style is NULL of the target type (099 TSqlConvertNullStyleLiteralOperandReplacer)
        Assert.Contains("SELECT NVL2(:V, CAST(NULL AS VARCHAR(10)), CAST(NULL AS VARCHAR(10))) AS c", Converted(output, "convert_null_proc.sql")); // the same over a variable still evaluates it once, not SSC-EWI-2801 TSQL0001_CONVERT_STYLE_NOT_SUPPORTED (099 TSqlConvertNullStyleEvaluatedOperandReplacer)
        Assert.Contains("SELECT o.id, (SELECT IFF(COUNT(*) = 0, NULL, COUNT(*)) FROM dbo.items i WHERE i.order_id = o.id) AS q FROM dbo.orders o;", Converted(output, "grouped_subquery.sql")); // a correlated aggregate grouped on its correlation key drops the GROUP BY and stays NULL over no rows (099 TSqlCorrelatedScalarRowLimitReplacer after TSqlSubqueryTypePreProcess)
        AssertBatchAndQueries(output);
    }

    // The procedure that ends a GO batch is terminated; UPDATE alias ... FROM keeps its alias; CONVERT's style converts;
    // a CTE carries no marker; the cursor loop, the CATCH's rethrow and a DECLARE with a value run on Snowflake.
    private static void AssertBatchAndQueries(string output)
    {
        Assert.StartsWith("WITH recent AS(", Converted(output, "recent.sql")); // no SSC-EWI-3169 above it: 099 TSqlWithQueryReplacerSelect flags only a WITH ... SELECT TSqlNotSupportedWithQuery counts as not supported
        var archive = Converted(output, "archive_orders.sql");
        Assert.Contains("DECLARE ID INT;\nN INT := 0;", archive); // an emitted declaration's value takes := (056 SqlEmit.AssignOperator), not =
        Assert.Contains("FOR c_rec IN c DO ID := c_rec.id;\nN := :N + 1;\nEND FOR;\nCLOSE c;\nBEGIN DELETE", archive); // 099 TSqlToSSCursorForLoopHandler: statements terminated, END FOR; the loop's FETCHes (099 TSqlToSSFetchStatementReplacer's SfEmptyQuery[] threw when the comments were carried over) and DEALLOCATE (144 read it as DEALLOCATE PREPARE) removed
        Assert.DoesNotContain("FETCH", archive);
        Assert.Contains("EXCEPTION WHEN OTHER THEN", archive);
        Assert.Contains(":SQLERRM);\nRAISE;\nEND;", archive); // a bare THROW in a CATCH re-raises (099 TSqlEmptyThrowStatementReplacer reads TSqlTryCatchHandlerThrowPreprocess's mark)
        Assert.Contains("\n$$;\n", Converted(output, "batch.sql"));
        Assert.Contains("\nCREATE OR REPLACE VIEW dbo.v_totals COMMENT = '{ \"origin\": \"sf_sc\"", Converted(output, "batch.sql")); // 099 TSqlCreateViewReplacer
        Assert.Contains("DEFAULT !!!RESOLVE EWI!!! /*** SSC-EWI-1878 - FunctionBehaviorChange: GETDATE() ***/!!!\nCURRENT_TIMESTAMP() :: TIMESTAMP_NTZ(3))", Converted(output, "batch.sql")); // 099 TSqlGetDateFunctionReplacer
        var queries = Converted(output, "queries.sql");
        Assert.Contains("UPDATE dbo.orders o SET total = 0 FROM dbo.v_totals v WHERE v.customer_id = o.customer_id AND(v.n > 3);", queries);
        Assert.Contains("LEFT(TO_VARCHAR(created, 'yyyy-mm-dd hh:mi:ss'), 10) AS d", queries);
    }

    [Fact]
    public async Task SqlServer_PatIndexPlainTextMatchesLiterally()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("customers.sql", "CREATE TABLE dbo.customers (id INT, name VARCHAR(100));"),
            ("patindex.sql", "SELECT PATINDEX('%a.b%', name) AS p FROM dbo.customers;"));
        Assert.Contains("REGEXP_INSTR(name, 'a\\\\.b'", Converted(output, "patindex.sql")); // a wildcard-free pattern's dot matches a dot, not any character (099 TSqlPatIndexInliner)
    }

    [Fact]
    public async Task SqlServer_ProcedureConvertsToJavaScript()
    {
        plTargetLanguage = "JavaScript";
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("jsp.sql", "CREATE PROCEDURE dbo.jsp @n INT AS\nBEGIN\n  DECLARE @i INT = 0;\n  DECLARE @t TABLE (id INT);\n  SELECT @n += id FROM @t;\n  WHILE 1 = 1\n  BEGIN\n    SET @i = @i + 1;\n    IF @i > @n BREAK;\n  END\nEND"));
        // With PLTargetLanguage=JavaScript the procedure gets a JavaScript body (099 TSqlCreateProcedureReplacer, TSqlCreateProcedureTransformer, the DECLARE transformers, TSqlAssignExpressionReplacer; 109 JSIf cast its factory to the slot's, 099 TSqlLiteralExprTransformer ranked with the catch-all and 125's literal emitter knew no Integer, so the body was empty).
        Assert.All(new[] { "LANGUAGE JAVASCRIPT", "let I = 0;\nEXEC(`CREATE OR REPLACE TEMPORARY TABLE T_t(id INT)`);\nEXEC(`SELECT id FROM T_t`, [], (value) => N += value);\nwhile(1 == 1) { I = I + 1;\nif(I > N) { break;" }, part => Assert.Contains(part, Converted(output, "jsp.sql")));
    }

    [Fact]
    public async Task SqlServer_DateDiffOverForeignKeysConvertsItsArguments()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("fk_age.sql", "SELECT DATEDIFF(dd, modify_date, 0) AS a FROM sys.foreign_keys;"));
        // DATEDIFF over sys.foreign_keys gets the date part mapping and the day-number date the other DATEDIFFs get (099 SqlDatesFunctionReplacer); it kept the number 0, which Snowflake does not take as a date
        Assert.Contains("DATEDIFF(day, LAST_ALTERED, ('01/01/1900' :: DATE)) AS a", Converted(output, "fk_age.sql"));
    }

    [Fact]
    public async Task SqlServer_PolyBaseLocationKeepsOneSlash()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("ext.sql", "CREATE EXTERNAL TABLE dbo.ext (id INT) WITH (LOCATION = '/files/2024/', DATA_SOURCE = MyStage, FILE_FORMAT = MyFormat);"));
        Assert.Contains("LOCATION = @\"MyStage\"/files/2024/ ", Converted(output, "ext.sql")); // the root-relative PolyBase path after the stage's own slash (099 TSqlExternalTablePolyBaseOptionsReplacer)
    }

    [Fact]
    public async Task SqlServer_XmlValueOuterIndexOverFirstIndexIsNotReadAsSecond()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("xml_first.sql", "CREATE PROCEDURE dbo.px2 AS\nBEGIN\n  DECLARE @x XML = '<r><a>1</a><a>2</a></r>';\n  DECLARE @v INT;\n  SET @v = @x.value('(/r/a[1])[2]', 'INT');\nEND"));
        // (/r/a[1])[2] is the second of the first <a> elements, none in T-SQL; an outer [n] does not stack on a[1], so it is not read as a[2] (099 TSqlXmlPathParser)
        Assert.DoesNotContain("'a', 1)", Converted(output, "xml_first.sql"));
    }

    [Fact]
    public async Task SqlServer_ForXmlExplicitNullBitIsNoZero()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("flags.sql", "CREATE TABLE dbo.flags (id INT, active BIT NULL);\nGO\nSELECT 1 AS Tag, NULL AS Parent, id AS [f!1!id], active AS [f!1!active] FROM dbo.flags FOR XML EXPLICIT;"));
        // a NULL bit renders as no value, not as '0' (099 TSqlForXmlExplicitLowering)
        Assert.Contains("NVL2(active, IFF(active, '1', '0'), TO_VARCHAR(active))", Converted(output, "flags.sql"));
    }

    [Fact]
    public async Task AzureSynapse_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.AzureSynapse,
            ("sales.sql", "CREATE TABLE dbo.sales (id INT NOT NULL, amount DECIMAL(10, 2)) WITH (DISTRIBUTION = HASH(id), CLUSTERED COLUMNSTORE INDEX);"),
            Batch, Queries, Recent, Archive,
            ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"));
        Assert.Contains("CREATE OR REPLACE TABLE dbo.sales(id INT NOT NULL, amount DECIMAL(10, 2))", Converted(output, "sales.sql"));
        AssertBatchAndQueries(output);
    }

    [Fact]
    public async Task Sybase_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.Sybase,
            ("get_customer.sql", """
                CREATE PROCEDURE dbo.get_customer @id INT AS
                BEGIN
                    SELECT name FROM dbo.customers WHERE id = @id
                END
                """),
            ("classify.sql", """
                CREATE PROCEDURE dbo.classify @id INT, @label VARCHAR(20) OUTPUT AS
                BEGIN
                    DECLARE @t MONEY
                    SELECT @t = total FROM dbo.orders WHERE id = @id
                    IF @t > 100 SELECT @label = 'big' ELSE IF @t > 10 SELECT @label = 'medium' ELSE SELECT @label = 'small'
                    WHILE @t > 0 BEGIN SELECT @t = @t - 50 END
                END
                """),
            ("list.sql", "SELECT LIST(name) AS names FROM dbo.customers;"),
            ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("trigger.sql", "CREATE TRIGGER dbo.tr1 ON dbo.customers FOR INSERT AS\nBEGIN\n  UPDATE dbo.customers SET name = 'y' WHERE id IN (SELECT id FROM inserted)\nEND"),
            ("bitwise_proc.sql", "CREATE PROCEDURE dbo.pb @n INT AS BEGIN DECLARE @f INT SELECT @f = 1 SET @f = @f & 4 SET @f = @f | 2 END"));
        Assert.Contains("F := BITAND(:F, 4);\nF := BITOR(:F, 2);", Converted(output, "bitwise_proc.sql")); // & and | are tokens (200's scanner had emptied T-SQL's extended scan) and their operands convert (036 SyAssessmentConfig)
        Assert.DoesNotContain("SSC-EWI-0013", Converted(output, "broken.sql")); // 187's statement replacer leaves an error node alone
        Assert.DoesNotContain("MissingElementInTarget", Converted(output, "trigger.sql")); // a statement 187 marked Ignored counts as converted
        Assert.Contains("NULLIF(LISTAGG(name, ','), '') AS names", Converted(output, "list.sql")); // 036 SyListFunctionReplacer
        // The procedure becomes a Snowflake Scripting procedure, not commented out (SSC-EWI-0013).
        var procedure = Converted(output, "get_customer.sql");
        Assert.Contains("CREATE OR REPLACE PROCEDURE dbo.get_customer", procedure);
        Assert.Contains("RETURNS TABLE() LANGUAGE SQL", procedure); // one result set: the procedure returns it as a table
        Assert.Contains("BEGIN ProcedureResultSet := (SELECT name FROM dbo.customers WHERE id = :ID);\nRETURN TABLE(ProcedureResultSet);", procedure);
        Assert.DoesNotContain("SSC-EWI-0013", procedure);
        // Its assignment SELECTs become SELECT ... INTO, ELSE IF becomes ELSEIF and WHILE a loop.
        var classify = Converted(output, "classify.sql");
        Assert.Contains("SELECT 'medium' INTO :LABEL;", classify);
        Assert.Contains("ELSEIF(:T > 10) THEN", classify);
        Assert.Contains("WHILE(:T > 0) LOOP", classify);
        Assert.DoesNotContain("MissingElementInTarget", classify);
        Assert.DoesNotContain("MissingElementInTarget", procedure); // what a rule converted (statement, parameter, body) is not marked missing
    }

    [Fact]
    public async Task SqlServer_DateFunctionCastsEachReturnItsOwnValue()
    {
        plTargetLanguage = "JavaScript";
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("pick_date.sql", "CREATE FUNCTION dbo.pick_date(@id INT) RETURNS DATE AS\nBEGIN\n  DECLARE @d DATE;\n  SELECT @d = MAX(created) FROM dbo.orders WHERE id = @id;\n  IF @id = 0\n    RETURN @d;\n  RETURN DATEADD(day, 1, @d);\nEND"));
        // Each WHEN of a DATE function casts its own RETURN, not the main one (099 TSqlScalarFunctionReturnEmitter).
        Assert.Contains("CASE WHEN ID = 0 THEN(SELECT(SELECT CTE1.D FROM CTE1) :: DATE) ELSE(SELECT DATEADD(day, 1, (SELECT CTE1.D FROM CTE1)) :: DATE) END", Converted(output, "pick_date.sql"));
    }

    [Fact]
    public async Task SqlServer_MergeOnTargetCteKeepsItsOrFilterTogether()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("merge_or.sql", "WITH tgt AS (SELECT id, total FROM dbo.orders WHERE total > 0 OR id < 0)\nMERGE tgt USING dbo.src AS s ON tgt.id = s.id\nWHEN MATCHED THEN UPDATE SET total = s.total;"));
        // The target CTE's WHERE joins ON in parentheses, so AND does not take only its first disjunct (099 WithMergeReplacer).
        Assert.Contains("ON tgt.id = s.id AND(tgt.total > 0 OR tgt.id < 0) WHEN MATCHED", Converted(output, "merge_or.sql"));
    }

    [Fact]
    public async Task SqlServer_LegacyNotEqualKeepsItsQuantifier()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("legacy_ne.sql", "SELECT id FROM dbo.orders WHERE total ! = ALL (SELECT total FROM dbo.orders WHERE id < 0);"));
        Assert.Contains("WHERE total != ALL(SELECT total FROM dbo.orders WHERE id < 0);", Converted(output, "legacy_ne.sql")); // the two-token ! = keeps its ALL (099 TSqlLegacyBinaryOperationReplacer), not a plain != against a many-row subquery
    }

    [Fact]
    public async Task SqlServer_RowDependentAddAssignmentReadByRowCountKeepsAccumulating()
    {
        var output = await ConvertAsync(SourceDialect.SqlServer, ("broken.sql", "CREATE TABLE broken (id int,, name varchar(10);"),
            ("customers.sql", "CREATE TABLE dbo.customers (id INT, name VARCHAR(100));"),
            ("concat_rowcount.sql", "CREATE PROCEDURE dbo.concat_rowcount AS\nBEGIN\n  DECLARE @s VARCHAR(100) = '';\n  SELECT @s += name FROM dbo.customers WHERE name > @s;\n  SELECT @@ROWCOUNT AS n, @s AS s;\nEND"));
        // A += select that reads its target takes the projected pass; the loop adds each row's value back onto the
        // variable (099 TSqlToSSRowDependentSelectAssignReplacer), it kept only the last row's value
        Assert.Contains("FOR S_ROW_1 IN S_CURSOR_1 DO S := S || S_ROW_1.S_VALUE;", Converted(output, "concat_rowcount.sql"));
    }
}
