using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata folder (SQL files and a BTEQ script) through controller, engine process, TaskManager and the
/// Teradata converter (032, its file definition and transformation task), as DialectConversionTests does for
/// the other dialects.
/// </summary>
public sealed class TeradataConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    private static string[] Report(string output, string pattern) =>
        File.ReadAllLines(Directory.GetFiles(output, pattern, SearchOption.AllDirectories).Single());

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), name, SearchOption.AllDirectories).Single());

    [Fact]
    public async Task Teradata_FolderWithBteqScriptConverts()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE customers (id INTEGER, name VARCHAR(100));\n");
        File.WriteAllText(Path.Combine(input, "stats.sql"), "COLLECT STATISTICS USING SAMPLE 10 PERCENT COLUMN (id) ON orders;\nCOLLECT STATISTICS USING NO SAMPLE COLUMN (id) ON orders;\nCOLLECT STATISTICS USING SYSTEM SAMPLE FOR CURRENT COLUMN (id) ON orders;\n");
        File.WriteAllText(Path.Combine(input, "customer_names.sql"), "CREATE VIEW customer_names AS SELECT c.name FROM customers c WHERE c.id > 1;\n");
        File.WriteAllText(Path.Combine(input, "names_macro.sql"), "CREATE MACRO names_macro AS (SELECT name FROM customers;);\n");
        File.WriteAllText(Path.Combine(input, "orders.sql"), "CREATE MULTISET TABLE orders (id INTEGER, amount DECIMAL(10,2)) PRIMARY INDEX (id);\n");
        File.WriteAllText(Path.Combine(input, "top_orders.sql"), "CREATE VIEW top_orders AS SELECT id, amount FROM orders QUALIFY ROW_NUMBER() OVER (ORDER BY amount DESC) <= 10;\n");
        File.WriteAllText(Path.Combine(input, "add_order.sql"), "REPLACE PROCEDURE add_order (IN p_id INTEGER)\nBEGIN\n  DECLARE EXIT HANDLER FOR SQLEXCEPTION\n  BEGIN\n    INSERT INTO order_errors (id) VALUES (:p_id);\n  END;\n  INSERT INTO orders (id) VALUES (:p_id);\nEND;\n");
        File.WriteAllText(Path.Combine(input, "add_order_checked.sql"), "REPLACE PROCEDURE add_order_checked (IN p_id INTEGER)\nBEGIN\n  DECLARE CONTINUE HANDLER FOR SQLSTATE '22012'\n    INSERT INTO order_errors (id) VALUES (1);\n  DECLARE EXIT HANDLER FOR SQLEXCEPTION\n    INSERT INTO order_errors (id) VALUES (2);\n  INSERT INTO orders (id) VALUES (:p_id);\nEND;\n");
        File.WriteAllText(Path.Combine(input, "classify.sql"), "REPLACE PROCEDURE classify(IN p_id INTEGER, OUT p_label VARCHAR(20))\nBEGIN\n  DECLARE v_total DECIMAL(12,2);\n  SELECT amount INTO v_total FROM orders WHERE id = p_id;\n  IF v_total > 100 THEN\n    SET p_label = 'big';\n  ELSE\n    SET p_label = 'small';\n  END IF;\n  WHILE v_total > 0 DO\n    SET v_total = v_total - 50;\n  END WHILE;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "recent_orders.sql"), "SEL TOP 10 id, created (FORMAT 'YYYYMMDD') AS d FROM orders;\n");
        File.WriteAllText(Path.Combine(input, "top_share.sql"), "SELECT TOP 10 PERCENT id FROM orders ORDER BY id;\n");
        File.WriteAllText(Path.Combine(input, "top_share_filtered.sql"), "SELECT TOP 10 PERCENT id FROM orders WHERE amount > 5 ORDER BY id;\n");
        File.WriteAllText(Path.Combine(input, "clock.sql"), "SELECT id, TIME AS t FROM orders;\n");
        File.WriteAllText(Path.Combine(input, "order_days.sql"), "SELECT id, CAST(CURRENT_DATE AS FORMAT 'MMMBDD,BYYYY') AS d FROM orders;\n");
        File.WriteAllText(Path.Combine(input, "order_years.sql"), "SELECT id, SUBSTR(CURRENT_DATE (FORMAT 'YYYYMMDD'), 1, 4) AS y FROM orders;\n");
        File.WriteAllText(Path.Combine(input, "name_list.sql"), "SELECT XMLAGG(TRIM(name) || ',') (VARCHAR(1000)) FROM customers;\n");
        File.WriteAllText(Path.Combine(input, "check_order.sql"), "REPLACE PROCEDURE check_order(IN p_id INTEGER)\nBEGIN\n  ABORT 'order missing' FROM orders WHERE orders.id = p_id;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "stays.sql"), "CREATE TABLE stays (id INTEGER, arrived DATE, dur PERIOD(DATE));\nSELECT BEGIN(dur), NEXT(arrived) FROM stays;\nSELECT CAST('2020-01-01' AS DATE) FROM stays;\nSELECT EXTRACT(MONTH FROM DATE '2020-01-31' + 5) FROM stays;\n");
        File.WriteAllText(Path.Combine(input, "upd.sql"), "UPDATE o FROM orders o, customers c SET total = c.total WHERE o.customer_id = c.id;\n");
        File.WriteAllText(Path.Combine(input, "run_sql.sql"), "REPLACE PROCEDURE run_sql()\nBEGIN\n  DECLARE sql_text VARCHAR(200);\n  SET sql_text = 'SEL id FROM orders';\n  CALL DBC.SysExecSQL(sql_text);\n  CALL DBC.SysExecSQL('DEL FROM orders WHERE id = 0');\nEND;\n");
        File.WriteAllText(Path.Combine(input, "patterns.sql"), "SELECT REGEXP_SUBSTR(name, 'a+b', 1, 1, 'i') AS s, REGEXP_REPLACE(name, '\\d+', 'x') AS r FROM customers WHERE REGEXP_SIMILAR(name, 'A.*', 'c') = 1;\n");
        File.WriteAllText(Path.Combine(input, "shred.sql"), "SELECT * FROM TD_JSONSHRED(ON (SELECT id, payload FROM docs) USING ROWEXPR('') COLEXPR('name') RETURNTYPES('VARCHAR(20)')) AS t;\n");
        File.WriteAllText(Path.Combine(input, "visits.sql"), "CREATE TABLE visits (id INTEGER, seen DATE DEFAULT DATE '2020-01-01');\n");
        File.WriteAllText(Path.Combine(input, "policy.sql"), "CREATE MULTISET TABLE policy (id INTEGER, vt PERIOD(DATE) NOT NULL AS VALIDTIME) PRIMARY INDEX (id);\n");
        File.WriteAllText(Path.Combine(input, "no_rows.sql"), "REPLACE PROCEDURE no_rows()\nBEGIN\n  DECLARE nothing_found CONDITION;\n  DELETE FROM orders WHERE id = 0;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "copy_ids.sql"), "REPLACE PROCEDURE copy_ids()\nBEGIN\n  FOR r AS c CURSOR FOR SELECT id FROM orders DO\n    INSERT INTO order_ids (id) VALUES (r.id);\n  END FOR;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "temporal.sql"), "SELECT TEMPORAL_TIMESTAMP FROM orders;\nSELECT o.id FROM orders o LEFT JOIN customers c ON c.id = (SELECT MAX(id) FROM customers WHERE customers.id = o.customer_id);\nSELECT o.id FROM orders o LEFT JOIN customers c ON c.id = (SELECT MAX(id) FROM customers);\n");
        File.WriteAllText(Path.Combine(input, "lobs.sql"), "CREATE TABLE docs2 (id INTEGER, body CLOB, pic BLOB);\n");
        File.WriteAllText(Path.Combine(input, "load.bteq"), ".LOGON tdpid/user,pwd;\nSELECT name FROM customers;\n.IF ERRORCODE <> 0 THEN .GOTO FAILED;\n.QUIT 0;\n.LABEL FAILED\n.QUIT 8;\n.LOGOFF;\n");
        File.WriteAllText(Path.Combine(input, "dbc_columns.sql"), "SELECT DBC.ColumnsV.ColumnName FROM DBC.ColumnsV;\n");
        File.WriteAllText(Path.Combine(input, "drop_index.sql"), "DROP INDEX idx_a ON orders;\n");
        File.WriteAllText(Path.Combine(input, "roles.sql"), "CREATE TABLE roles (id INTEGER, r VARCHAR(30) DEFAULT CURRENT_ROLE);\n");
        File.WriteAllText(Path.Combine(input, "prepare.sql"), "REPLACE PROCEDURE prep()\nBEGIN\n  DECLARE sql_text VARCHAR(200);\n  SET sql_text = 'SELECT id FROM orders';\n  PREPARE s2 FROM sql_text;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "pconstraints.sql"), "SELECT IndexName FROM DBC.PartitioningConstraintsV;\n");
        File.WriteAllText(Path.Combine(input, "join_index.sql"), "CREATE JOIN INDEX ji AS SELECT o.id, c.name FROM orders o, customers c WHERE o.customer_id = c.id;\n");
        File.WriteAllText(Path.Combine(input, "broken.sql"), "CREATE TABLE broken (id integer,, name varchar(10);\n");
        File.WriteAllText(Path.Combine(input, "add2.sql"), "REPLACE FUNCTION add2(x INTEGER) RETURNS INTEGER LANGUAGE SQL CONTAINS SQL RETURNS NULL ON NULL INPUT DETERMINISTIC SQL SECURITY DEFINER COLLATION INVOKER INLINE TYPE 1 RETURN x + 2;\n");
        File.WriteAllText(Path.Combine(input, "sampled.sql"), "SELECT id FROM orders SAMPLE .25;\n");
        File.WriteAllText(Path.Combine(input, "prior_day.sql"), "SELECT id FROM stays WHERE arrived =PRIOR(arrived);\n");
        File.WriteAllText(Path.Combine(input, "xml_parse.sql"), "SELECT XMLPARSE(CONTENT payload STRIP WHITESPACE) FROM docs;\n");
        File.WriteAllText(Path.Combine(input, "balance_increases.sql"), "SELECT account_id, month_id, balance, ROW_NUMBER() OVER (PARTITION BY account_id ORDER BY month_id RESET WHEN balance <= SUM(balance) OVER (PARTITION BY account_id ORDER BY month_id ROWS BETWEEN 1 PRECEDING AND 1 PRECEDING)) - 1 AS balance_increases FROM account_balance;\n");
        File.WriteAllText(Path.Combine(input, "to_char.sql"), "CREATE TABLE tc (created TIMESTAMP(0));\nSELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI:SS') FROM tc;\nSELECT TO_CHAR(name, 'x', 'y') FROM customers;\n");
        File.WriteAllText(Path.Combine(input, "zoned.sql"), "CREATE TABLE ev (b VARCHAR(30));\nSELECT CAST(b AS TIMESTAMP(0) WITH TIME ZONE) FROM ev;\n");
        File.WriteAllText(Path.Combine(input, "signal.sql"), "REPLACE PROCEDURE sig(IN p_id INTEGER)\nBEGIN\n  DECLARE c1 CONDITION;\n  IF p_id > 0 THEN\n    SIGNAL c1;\n  END IF;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "rename.sql"), "RENAME TABLE orders TO orders2;\n");
        File.WriteAllText(Path.Combine(input, "err_loads.sql"), "CREATE TABLE loads (id INTEGER, amount DECIMAL(10,2));\nCREATE ERROR TABLE err_loads FOR loads;\n");
        File.WriteAllText(Path.Combine(input, "literals.sql"), "SELECT created + INTERVAL '1' DAY, _LATIN'abc' FROM orders;\n");
        File.WriteAllText(Path.Combine(input, "picture.sql"), "SELECT d.amt || 'x' FROM (SELECT amount (FORMAT '999.99') AS amt FROM orders) d;\n");
        File.WriteAllText(Path.Combine(input, "sampled_twice.sql"), "SELECT id FROM orders SAMPLE 10, 20;\n");
        File.WriteAllText(Path.Combine(input, "add_columns.sql"), "ALTER TABLE orders ADD c1 INTEGER, ADD c2 VARCHAR(10) DEFAULT 'a';\n");
        File.WriteAllText(Path.Combine(input, "add_not_null.sql"), "ALTER TABLE orders ADD c2 VARCHAR(10) DEFAULT 'a' NOT NULL;\n");
        File.WriteAllText(Path.Combine(input, "labeled.sql"), "REPLACE PROCEDURE labeled()\nBEGIN\n  L1: INSERT INTO t1 VALUES(1);\nEND;\n");
        File.WriteAllText(Path.Combine(input, "sampled_fractions.sql"), "SELECT id FROM orders SAMPLE .25, .5;\n");
        File.WriteAllText(Path.Combine(input, "json_star.sql"), "CREATE TABLE jt (id INTEGER, j JSON(1000));\nSELECT j.a.* FROM jt;\n");
        File.WriteAllText(Path.Combine(input, "like_all.sql"), "SELECT id FROM customers WHERE name NOT LIKE ALL ('a%', 'b%');\n");
        File.WriteAllText(Path.Combine(input, "insert_pairs.sql"), "INSERT INTO orders (id = 1, amount = 2.5);\n");
        File.WriteAllText(Path.Combine(input, "coalesce_time.sql"), "CREATE TABLE ct (n INTEGER, t TIME);\nSELECT COALESCE(n, t) FROM ct;\n");
        File.WriteAllText(Path.Combine(input, "pivoted.sql"), "CREATE TABLE sales (id INTEGER, qtr VARCHAR(2), amount DECIMAL(10,2));\nSELECT * FROM sales PIVOT (SUM(amount) AS s, COUNT(amount) AS c FOR qtr IN ('Q1' AS q1, 'Q2' AS q2)) AS p;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(SourceDialect.Teradata);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata", ["BteqTargetLanguage"] = "SnowScript" }));
        Assert.True(result.Ok, result.Error?.Message);

        // Tables become CREATE OR REPLACE with the converter's tag; the non-unique PRIMARY INDEX and MULTISET are dropped.
        Assert.Contains("CREATE OR REPLACE TABLE customers(id INTEGER, name VARCHAR(100)) COMMENT = '{ \"origin\": \"sf_sc\"", Converted(output, "customers.sql"));
        Assert.Contains("CREATE OR REPLACE VIEW customer_names COMMENT = '{ \"origin\": \"sf_sc\"", Converted(output, "customer_names.sql"));
        Assert.Contains("}}' AS SELECT c.name FROM customers c WHERE c.id > 1;", Converted(output, "customer_names.sql"));
        // The macro becomes a Snowflake Scripting procedure that returns its SELECT as a table.
        var macro = Converted(output, "names_macro.sql");
        Assert.StartsWith("CREATE OR REPLACE PROCEDURE names_macro() RETURNS TABLE() LANGUAGE SQL COMMENT = ", macro);
        Assert.EndsWith("EXECUTE AS CALLER AS $$ BEGIN LET res RESULTSET := (SELECT name FROM customers);\nRETURN TABLE(res);\nEND $$;", macro.TrimEnd());
        Assert.Contains("CREATE OR REPLACE TABLE orders(id INTEGER, amount DECIMAL(10, 2)) COMMENT = '{ \"origin\": \"sf_sc\"", Converted(output, "orders.sql"));
        // Teradata sorts NULLs lowest: a DESC key gets NULLS LAST (TdOrderDirectionReplacer).
        Assert.Contains("QUALIFY ROW_NUMBER() OVER(ORDER BY amount DESC NULLS LAST) <= 10;", Converted(output, "top_orders.sql"));
        // The procedure becomes Snowflake Scripting; its EXIT handler for SQLEXCEPTION becomes the WHEN OTHER of an EXCEPTION
        // section after the body (032 TdSqlExceptionSectionHandlerReplacer), which ends the block as Teradata's EXIT does.
        var procedure = Converted(output, "add_order.sql");
        Assert.StartsWith("CREATE OR REPLACE PROCEDURE add_order(P_ID INTEGER) RETURNS VARIANT LANGUAGE SQL COMMENT = ", procedure);
        Assert.EndsWith("AS $$ BEGIN INSERT INTO orders(id) VALUES(:p_id);\nEXCEPTION WHEN OTHER THEN BEGIN INSERT INTO order_errors(id) VALUES(:p_id);\nEND;\nEND $$;", procedure.TrimEnd());
        // A CONTINUE handler for one SQLSTATE beside an EXIT handler: the body runs in a sub-block whose CONTINUE handler
        // takes that state, and re-raises any other to the EXIT section (a flag keeps a failing CONTINUE body out of it).
        Assert.EndsWith("AS $$ DECLARE continue_handler_raised BOOLEAN DEFAULT FALSE;\nBEGIN BEGIN INSERT INTO orders(id) VALUES(:p_id);\nEXCEPTION WHEN OTHER CONTINUE THEN IF(SQLSTATE = '22012') THEN continue_handler_raised := TRUE;\nINSERT INTO order_errors(id) VALUES(1);\ncontinue_handler_raised := FALSE;\nELSE RAISE;\nEND IF;\nEND;\nEXCEPTION WHEN OTHER THEN IF(continue_handler_raised) THEN continue_handler_raised := FALSE;\nRAISE;\nEND IF;\nINSERT INTO order_errors(id) VALUES(2);\nEND $$;", Converted(output, "add_order_checked.sql").TrimEnd());
        // A procedure with an OUT parameter: its DECLARE moves to the DECLARE section, SET becomes :=, WHILE a LOOP;
        // the variable and parameter of its SELECT INTO are bound with ':'.
        var classify = Converted(output, "classify.sql");
        Assert.All(new[] { "PROCEDURE classify(P_ID INTEGER, P_LABEL OUT VARCHAR(20))", "DECLARE v_total DECIMAL(12, 2);", "SELECT amount INTO :v_total FROM orders WHERE id = :p_id;", "p_label := 'big';", "v_total := v_total - 50;", "END LOOP;" }, part => Assert.Contains(part, classify));
        Assert.True(classify.IndexOf("DECLARE v_total") < classify.IndexOf("BEGIN"));
        Assert.DoesNotContain("MissingElementInTarget", classify);
        // ABORT with FROM and WHERE rolls back and raises an exception declared with its message when a row matches.
        var abort = Converted(output, "check_order.sql");
        Assert.Contains("DECLARE ABORT_EXCEPTION_1 EXCEPTION(-20001, 'order missing');", abort);
        Assert.Contains("IF(EXISTS(SELECT * FROM orders WHERE orders.id = :p_id)) THEN ROLLBACK;", abort);
        Assert.Contains("RAISE ABORT_EXCEPTION_1;", abort);
        // SEL is SELECT and its TOP a LIMIT after the clauses; the cast with FORMAT over a column of unknown type carries the converter's own EWI (no exception EWI).
        var recent = Converted(output, "recent_orders.sql");
        Assert.StartsWith("SELECT id, ", recent);
        Assert.Contains("SSC-EWI-1860 - FormatNotSupportedRemoved: YYYYMMDD ***/!!!\ncreated AS d FROM orders LIMIT 10;", recent);
        // TOP n PERCENT (with ORDER BY) keeps the first rows up to that share of the row count.
        Assert.Contains("SELECT id FROM orders QUALIFY ROW_NUMBER() OVER(ORDER BY id) <= ROUND(COUNT(*) OVER() * 10 / 100) ORDER BY id;", Converted(output, "top_share.sql"));
        // The share is of the rows the WHERE keeps (032 SelectTopUtils counted the whole table in a subquery over the FROM).
        Assert.Contains("SELECT id FROM orders WHERE amount > 5 QUALIFY ROW_NUMBER() OVER(ORDER BY id) <= ROUND(COUNT(*) OVER() * 10 / 100) ORDER BY id;", Converted(output, "top_share_filtered.sql"));
        // Bare TIME is Teradata's FLOAT clock value hhmmss.ff (032 TdTimeReplacer cast that text to TIME, which cannot read it).
        Assert.Contains("SELECT id, TO_CHAR(CURRENT_TIME, 'HH24MISS.FF') :: FLOAT AS t FROM orders;", Converted(output, "clock.sql"));
        // CAST(... AS FORMAT ...) of a DATE in a result column prints by its picture, mapped to Snowflake's.
        Assert.Contains("SELECT id, TO_CHAR(CURRENT_DATE(), 'Mon DD, YYYY') AS d FROM orders;", Converted(output, "order_days.sql"));
        // A FORMAT cast inside a call's argument is converted too (the call's arguments are walked).
        Assert.Contains("SELECT id, SUBSTR(TO_CHAR(CURRENT_DATE(), 'YYYYMMDD'), 1, 4) AS y FROM orders;", Converted(output, "order_years.sql"));
        // XMLAGG becomes LISTAGG with its concatenation's last operand as the separator (an empty result is NULL).
        Assert.Contains("NULLIF(LISTAGG(TRIM(name), ','), '')", Converted(output, "name_list.sql"));
        Assert.Contains("SELECT PERIOD_BEGIN(dur), DATEADD(DAY, 1, arrived) FROM stays;", Converted(output, "stays.sql"));
        Assert.Contains("SELECT CAST('2020-01-01' AS DATE) FROM stays;", Converted(output, "stays.sql"));
        // EXTRACT over date + integer days extracts from a DATEADD.
        Assert.Contains("SELECT EXTRACT(MONTH FROM DATEADD(DAY, 5, DATE '2020-01-31')) FROM stays;", Converted(output, "stays.sql"));
        Assert.Contains("sql_text := 'SELECT id FROM orders';", Converted(output, "run_sql.sql"));
        // SysExecSQL's SQL text written as a literal is converted as the SQL it holds: DEL is DELETE (032 TdToSSLiteralExprReplacer).
        Assert.Contains("EXECUTE IMMEDIATE 'DELETE FROM orders WHERE id = 0';", Converted(output, "run_sql.sql"));
        // UPDATE over an implicit join: the target's alias names the updated table, the other table moves to FROM (032 TdUpdateReplacer).
        Assert.Contains("UPDATE orders AS o SET o.total = c.total FROM customers c WHERE o.customer_id = c.id;", Converted(output, "upd.sql"));
        // REGEXP_SIMILAR becomes REGEXP_LIKE (its 0/1 result as a number); a pattern's backslash is doubled for Snowflake's string literal.
        Assert.Contains("SELECT REGEXP_SUBSTR(name, 'a+b', 1, 1, 'i') AS s, REGEXP_REPLACE(name, '\\\\d+', 'x') AS r FROM customers WHERE TO_NUMBER(REGEXP_LIKE(name, 'A.*', 'c')) = 1;", Converted(output, "patterns.sql"));
        // TD_JSONSHRED, which no rewrite takes, is marked as an unsupported table function (032 TdUnsupportedJsonShredReplacer); its ON subquery, which no file marks a JSON shred kind, is flagged by the subquery check.
        Assert.Contains("UNSUPPORTED_TABLE_FUNCTION: TD_JSONSHRED ***/!!!\nTD_JSONSHRED(ON !!!RESOLVE EWI!!! /*** SSC-EWI-1907 - GeneralInvalidSubquery:  ***/!!!\n(SELECT id, payload FROM docs)", Converted(output, "shred.sql"));
        // A column's DEFAULT DATE literal becomes a cast of its text to DATE (032 TdDefaultOptionDateCastReplacer).
        Assert.Contains("seen DATE DEFAULT '2020-01-01' :: DATE)", Converted(output, "visits.sql"));
        // A VALIDTIME column keeps its PERIOD type and NOT NULL; its time dimension is dropped with the converter's EWI (032 TdTemporalColumnReplacer).
        Assert.Contains("WarningTeradataBuildInTimeDimensionsOptionNotSupported: VALIDTIME ***/!!!\nvt PERIOD(DATE) NOT NULL)", Converted(output, "policy.sql"));
        // A procedure's CONDITION becomes an EXCEPTION in the DECLARE section (032 TdToSSLocalConditionReplacer).
        Assert.Contains("AS $$ DECLARE nothing_found EXCEPTION;\nBEGIN DELETE FROM orders WHERE id = 0;", Converted(output, "no_rows.sql"));
        // A FOR loop over a cursor declares the cursor with LET and loops FOR ... IN ... DO ... END FOR (032 TdToSSForStatementReplacer);
        // a record field read in its SQL is bound through a declared variable assigned at the top of the loop (032 TdToSSQualifiedNameBindingReplacer).
        Assert.All(new[] { "DECLARE temp_r_id INTEGER;", "BEGIN LET c CURSOR FOR SELECT id FROM orders;", "FOR r IN c DO temp_r_id := r.id;\nINSERT INTO order_ids(id) VALUES(:temp_r_id);\nEND FOR;" }, part => Assert.Contains(part, Converted(output, "copy_ids.sql")));
        Assert.All(new[] { "SELECT CURRENT_TIMESTAMP(6) FROM orders;", "SubqueryInjoinNotSupported:  ***/!!!\n(SELECT MAX(id) FROM customers WHERE", "LEFT JOIN customers c ON c.id = (SELECT MAX(id) FROM customers);" }, part => Assert.Contains(part, Converted(output, "temporal.sql")));
        // A qualified DBC catalog column maps onto its INFORMATION_SCHEMA column (032 TdDbcQualifiedNameExprReplacer).
        Assert.Contains("SELECT INFORMATION_SCHEMA.COLUMNS.COLUMN_NAME FROM", Converted(output, "dbc_columns.sql"));
        // DROP INDEX has no Snowflake equivalent: it is commented out below its EWI (032 TdDropIndexReplacer).
        Assert.Contains("UnsupportedFeature:  ***/!!!\n/*DROP INDEX idx_a ON orders*/", Converted(output, "drop_index.sql"));
        // A column DEFAULT CURRENT_ROLE becomes DEFAULT CURRENT_USER (032 TdDefaultOptionAdvancedFunctionReplacer).
        Assert.Contains("r VARCHAR(30) DEFAULT CURRENT_USER)", Converted(output, "roles.sql"));
        // DBC.PartitioningConstraintsV reads as an empty derived table of its typed columns under its EWI (032 TdPartitioningConstraintsViewReplacer, its CHARACTER VARYING columns as VARCHAR; it was left naming the DBC view).
        Assert.All(new[] { "SELECT IndexName FROM !!!RESOLVE EWI!!! /*** SSC-EWI-2905", "(SELECT CAST(null AS VARCHAR(128)) AS DatabaseName,", "CAST(null AS VARCHAR) AS DefinedCombinedPartitions,", "WHERE false) PartitioningConstraintsV;" }, part => Assert.Contains(part, Converted(output, "pconstraints.sql")));
        // PREPARE of a statement that no cursor uses keeps its text in a declared variable (032 TdToSSPrepareReplacer).
        Assert.All(new[] { "s2_prepared_sql VARCHAR;", "s2_prepared_sql := sql_text;" }, part => Assert.Contains(part, Converted(output, "prepare.sql")));
        // A join index becomes a dynamic table over its query (032 TdCreateJoinIndexReplacer).
        Assert.All(new[] { "CREATE OR REPLACE DYNAMIC TABLE ji ", "}}' AS SELECT o.id, c.name FROM orders o, customers c WHERE o.customer_id = c.id;" }, part => Assert.Contains(part, Converted(output, "join_index.sql")));
        // CLOB becomes VARCHAR with the type replacer's EWI; BLOB becomes BINARY.
        Assert.Contains("ClobTypeNotSupported:  ***/!!!\nVARCHAR, pic BINARY)", Converted(output, "lobs.sql"));
        // A SQL function becomes CREATE OR REPLACE FUNCTION over its RETURN expression as body; RETURNS NULL ON NULL INPUT becomes a CASE over its parameters (032 TdCreateFunctionReplacer).
        Assert.All(new[] { "CREATE OR REPLACE FUNCTION add2(X INTEGER) RETURNS INTEGER LANGUAGE SQL IMMUTABLE COMMENT = ", "}}' AS $$ CASE WHEN X IS NULL THEN NULL ELSE(x + 2) END $$;" }, part => Assert.Contains(part, Converted(output, "add2.sql")));
        // SAMPLE with a fraction keeps the sample as Snowflake's percentage (032 TdSampleClauseReplacer; it was dropped).
        Assert.Contains("SELECT id FROM orders SAMPLE(25)", Converted(output, "sampled.sql"));
        // Several fractions sample their summed share (032 TdSampleClauseReplacer; SampleClause's row count threw on .25).
        Assert.Contains("SELECT id FROM orders SAMPLE(75) !!!RESOLVE EWI!!!", Converted(output, "sampled_fractions.sql"));
        // XMLPARSE with STRIP WHITESPACE becomes PARSE_XML with the retained-option EWI (032 TdXmlParseStripWhitespaceReplacer; it was an unsupported function).
        Assert.Contains("SELECT PARSE_XML(payload, TRUE) !!!RESOLVE EWI!!! /*** SSC-EWI-2475 - RetainedOption: XML ***/!!!", Converted(output, "xml_parse.sql"));
        // An unsupported function written flush against the token before it is flagged after the call (032 TdNotSupportedFunctionReplacer; node locations carry the scanner's spacing).
        Assert.Contains("SELECT id FROM stays WHERE arrived = PRIOR(arrived) !!!RESOLVE EWI!!! /*** SSC-EWI-2986 - UNSUPPORTEDTRANSFORMATION: PRIOR ***/!!!", Converted(output, "prior_day.sql"));
        // RESET WHEN with a window over the condition becomes a running reset count added to the partition, computed in two derived tables (032 TdWindowFunctionSpecificationReplacer; the helper's derived tables had no parentheses).
        Assert.Contains("ROW_NUMBER() OVER(PARTITION BY account_id, new_dynamic_part ORDER BY month_id) - 1 AS balance_increases FROM(SELECT account_id, month_id, balance, previous_value, SUM(dynamic_part) OVER(", Converted(output, "balance_increases.sql"));
        // TO_CHAR keeps the blanks of its format and drops a third argument (032 TdToCharFunctionReplacer; the blanks were removed as a FORMAT phrase's).
        Assert.All(new[] { "SELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI:SS') FROM tc;", "SELECT TO_CHAR(name, 'x')" }, part => Assert.Contains(part, Converted(output, "to_char.sql")));
        // RENAME TABLE becomes ALTER TABLE ... RENAME TO (032 TdRenameTableReplacer; it was left with MissingElementInTarget).
        Assert.Contains("SELECT CAST(b AS TIMESTAMP(0)) FROM ev;", Converted(output, "zoned.sql")); // every timestamp kind maps to TIMESTAMP (032 TdTimestampTypeReplacer)
        Assert.Contains("IF(:p_id > 0) THEN RAISE c1;\nEND IF;", Converted(output, "signal.sql")); // SIGNAL's RAISE is terminated (032 TdToSSSignalReplacer)
        Assert.Contains("ALTER TABLE orders RENAME TO orders2;", Converted(output, "rename.sql"));
        // A COLLECT STATISTICS sample option keeps its SYSTEM, NO, percentage and FOR CURRENT (117 handed its optional members out with slot.Fill, which drops an Option, so each printed USING SAMPLE).
        Assert.All(new[] { "COLLECT STATISTICS USING SAMPLE 10 PERCENT COLUMN(id) ON orders;", "COLLECT STATISTICS USING NO SAMPLE COLUMN(id) ON orders;", "COLLECT STATISTICS USING SYSTEM SAMPLE FOR CURRENT COLUMN(id) ON orders;" }, part => Assert.Contains(part, Converted(output, "stats.sql")));
        // CREATE ERROR TABLE becomes a view over the data table's ERROR_TABLE (032 TdCreateErrorTableToViewReplacer; the statement was left as written).
        Assert.All(new[] { "CREATE OR REPLACE VIEW err_loads COMMENT = ", "TRY_CAST(IFF(IS_ARRAY(ERROR_DATA : ID), GET(ERROR_DATA : ID, 0), ERROR_DATA : ID) :: VARCHAR AS INTEGER) id", "FROM ERROR_TABLE(loads);" }, part => Assert.Contains(part, Converted(output, "err_loads.sql")));
        // An interval literal takes Snowflake's one-string form; a character-set prefixed string is a plain string (032 TdLiteralReplacers).
        Assert.Contains("SELECT created + INTERVAL '1 DAY', 'abc' FROM orders;", Converted(output, "literals.sql"));
        // A derived column's numeric FORMAT is rendered where the outer query reads it as text (032 TdDerivedPictureColumnReaderReplacer; the format was dropped).
        Assert.Contains("SELECT LPAD(REGEXP_REPLACE(LTRIM(TO_VARCHAR(ROUND(ABS(d.amt), 2, 'HALF_TO_EVEN'), '000.00')), '^.*#.*$', REPEAT('*', 6)), 6, ' ') || 'x' FROM(SELECT amount AS amt FROM orders) d;", Converted(output, "picture.sql"));
        // SAMPLE with several counts limits the rows to their sum (032 SampleClause read off the original select; the clause was dropped).
        Assert.Contains("SELECT id FROM orders LIMIT 30;", Converted(output, "sampled_twice.sql"));
        // Several ADDs of typed columns become one ADD COLUMN list (032 TdAlterOptionsAddColumnSequenceReplacer; each ADD carried MissingElementInTarget).
        Assert.Contains("ALTER TABLE orders ADD COLUMN c1 INTEGER, c2 VARCHAR(10) DEFAULT 'a';", Converted(output, "add_columns.sql"));
        // DEFAULT 'a' NOT NULL: the NOT is the column's NOT NULL, not a NOT over 'a' (045 NotExpression took a NOT with no predicate after it and printed DEFAULT NOT 'a' NULL); the DEFAULT beside it is ordered, not cast (032 TdAlterOptionsAddColumnSequenceReplacer threw),
        // and stays before NOT NULL as Snowflake's column definition writes them (117 TdNotNullAttribute's priority was default(OptionPriority), Highest).
        Assert.Contains("ALTER TABLE orders ADD COLUMN c2 VARCHAR(10) DEFAULT 'a' NOT NULL;", Converted(output, "add_not_null.sql"));
        // A label on a procedure statement that is no loop is commented out (032 TdToSSLabeledStatReplacer made it an end label: INSERT INTO t1 VALUES(1) L1;).
        Assert.Contains("BEGIN /*L1 :*/ INSERT INTO t1 VALUES(1);\nEND $$;", Converted(output, "labeled.sql"));
        // A qualified asterisk over a JSON column reads its members through the dot-notation UDF, with a wildcard access (032 TdQualifiedAsteriskDisambiguationReplacer; it was left as j.a.*).
        Assert.Contains("SELECT AIM_DB.PUBLIC.JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a.*') FROM jt;", Converted(output, "json_star.sql"));
        // The helper it calls is written beside the output, from the script 125 ships (no script stood in the tree: the copy failed with "Error copying the file dependencies").
        Assert.Contains("CREATE OR REPLACE FUNCTION AIM_DB.PUBLIC.JSON_EXTRACT_DOT_NOTATION_UDF(INPUT VARIANT, PATH VARCHAR)", Converted(output, "JSON_EXTRACT_DOT_NOTATION_UDF.sql"));
        // A PIVOT with two aggregates becomes conditional aggregates grouped by the other columns (032 TdPivotReplacer with TdPivotMultiAggregateRewriter; the Teradata form passed through).
        Assert.Contains("SELECT * FROM(SELECT id, SUM(IFF(qtr = 'Q1', amount, NULL)) AS q1_s, COUNT(IFF(qtr = 'Q1', amount, NULL)) AS q1_c, SUM(IFF(qtr = 'Q2', amount, NULL)) AS q2_s, COUNT(IFF(qtr = 'Q2', amount, NULL)) AS q2_c FROM sales GROUP BY id) AS p;", Converted(output, "pivoted.sql"));
        // NOT LIKE ALL over a pattern list becomes one NOT ILIKE a pattern joined with AND (032 TdLikeExpressionReplacer; it was left as LIKE ALL).
        Assert.Contains("SELECT id FROM customers WHERE name NOT ILIKE 'a%' AND name NOT ILIKE 'b%';", Converted(output, "like_all.sql"));
        // An INSERT of column = value pairs becomes a column list and VALUES (032 TdInsertStatementReplacer; it printed INSERT INTO orders(id = 1, amount = 2.5)).
        Assert.Contains("INSERT INTO orders(id, amount) VALUES(1, 2.5);", Converted(output, "insert_pairs.sql"));
        // COALESCE over a number and a TIME reads the number as text (032 TdCoalesceFunctionReplacer; the arguments were left as they were).
        Assert.Contains("SELECT COALESCE(TO_VARCHAR(n), t) FROM ct;", Converted(output, "coalesce_time.sql"));
        // The BTEQ script is taken as a script file (TeradataFileDefinition) and parsed into its dot commands.
        var elements = Report(output, "Elements.*.csv");
        Assert.Contains(elements, line => line.Contains("/load.bteq,BTEQ,LOGON,") && line.Contains(",BTEQ,1,"));
        Assert.Contains(elements, line => line.Contains("/load.bteq,<TdsLogOff-UNKNOWN>,LOGOFF,"));
        Assert.All(new[] { ",IF,", ",GOTO,", ",LABEL,", ",QUIT," }, kind => Assert.Contains(elements, line => line.Contains("/load.bteq,BTEQ" + kind)));
        var issues = Report(output, "Issues.*.csv");
        // Only broken.sql has a parsing error (its row comes twice: the EWI the conversion decorated on the error node is registered by both PrintEwis replacers).
        Assert.All(issues.Where(line => line.Contains(",SSC-EWI-0001,ParsingError,")), line => Assert.Contains(",broken.sql,", line));
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken.sql,"));
    }

    [Fact]
    public async Task Teradata_BteqScriptConvertsToSnowflakeScripting()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "load.bteq"), "SELECT name FROM customers;\n.IF ERRORCODE <> 0 THEN .GOTO FAILED;\n.QUIT 0;\n.LABEL FAILED\n.QUIT 8;\n");
        File.WriteAllText(Path.Combine(input, "run_load.bteq"), ".RUN FILE = load.bteq;\nDELETE FROM orders WHERE id = 0;\n");
        File.WriteAllText(Path.Combine(input, "timemsg.bteq"), ".SET TIMEMSG DEFAULT;\nSELECT 1;\n");
        File.WriteAllText(Path.Combine(input, "import.bteq"), ".IMPORT VARTEXT ',' FILE = data.csv;\n.REPEAT *\nUSING (id VARCHAR(10)) INSERT INTO orders (id) VALUES (:id);\n");
        File.WriteAllText(Path.Combine(input, "export.bteq"), ".EXPORT DATA FILE = /data/out.txt;\nSELECT id FROM orders;\n.EXPORT RESET;\n");
        File.WriteAllText(Path.Combine(input, "call_out.bteq"), "CALL unknownp(1, y);\n");
        File.WriteAllText(Path.Combine(input, "export_q.bteq"), ".EXPORT REPORT FILE = '/data/out.txt';\nSELECT id FROM orders;\n.EXPORT RESET;\n");
        File.WriteAllText(Path.Combine(input, "import_report.bteq"), ".IMPORT REPORT FILE = data.txt, SKIP = 2;\n.REPEAT *\nUSING (id CHAR(10)) INSERT INTO orders (id) VALUES (:id);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata", ["BteqTargetLanguage"] = "SnowScript" }));
        Assert.True(result.Ok, result.Error?.Message);

        // The labels make one loop over SC_LABEL: the GOTO sets the next section and continues, the LABEL starts its section;
        // the SELECT runs after the status reset, ERRORCODE reads the status object and .QUIT returns its code.
        var script = Converted(output, "load_BTEQ.sql");
        Assert.StartsWith("EXECUTE IMMEDIATE $$ DECLARE STATUS_OBJECT OBJECT := OBJECT_CONSTRUCT('SQLCODE', 0);\nSC_LABEL VARCHAR := 'SC_PROCESS';\nBEGIN LOOP IF(SC_LABEL = 'SC_PROCESS') THEN STATUS_OBJECT := OBJECT_CONSTRUCT('SQLCODE', 0);", script);
        Assert.Contains("SELECT name FROM customers;\nIF(STATUS_OBJECT ['SQLCODE'] != 0) THEN SC_LABEL := 'FAILED';\nCONTINUE;\nEND IF;\nRETURN 0;\nSC_LABEL := 'FAILED';\nCONTINUE;\nEND IF;\nIF(SC_LABEL = 'FAILED') THEN RETURN 8;\nEND IF;", script);
        Assert.EndsWith("LEAVE;\nEND LOOP;\nRETURN 0;\nEXCEPTION WHEN OTHER CONTINUE THEN STATUS_OBJECT := OBJECT_CONSTRUCT('SQLCODE', SQLCODE, 'SQLERRM', SQLERRM, 'SQLSTATE', SQLSTATE);\nEND $$;", script.TrimEnd());
        // .RUN FILE with an unquoted path is parsed (005 FilePathPart reads the token before the path) and runs the called script's converted file from the run stage.
        Assert.Contains("EXECUTE IMMEDIATE FROM @sc_run_stage/load_BTEQ.sql;", Converted(output, "run_load_BTEQ.sql"));
        // The run stage's PUT reads file://<converted file> and is commented out below its EWI (032 TdsRunInformationCollector).
        Assert.Contains("NotSupportedFunctionOrNaming: PUT ***/!!!\n  /*PUT file://load_BTEQ.sql @sc_run_stage AUTO_COMPRESS = FALSE OVERWRITE = TRUE*/", Converted(output, "run_load_BTEQ.sql"));
        // A DELETE the rules convert carries no MissingElementInTarget EWI (the unit's code-unit registration no longer fails and marks the script Failed).
        Assert.Contains("STATUS_OBJECT := OBJECT_CONSTRUCT('SQLCODE', 0);\nDELETE FROM orders WHERE id = 0;", Converted(output, "run_load_BTEQ.sql"));
        // .SET TIMEMSG, a display setting, is commented out with its EWI above a NULL statement (032 TdsToSSTimemsgTransformer; the file was not generated).
        Assert.Contains("ApiNotSupported: TIMEMSG IS A BTEQ-ONLY DISPLAY SETTING. ***/\n/*.SET TIMEMSG DEFAULT*/\nNULL;", Converted(output, "timemsg_BTEQ.sql"));
        // .IMPORT stages its file: CREATE STAGE IF NOT EXISTS, terminated, and a PUT of file://<path> (032 TdsImportInformationCollector; it printed IF EXISTS, no terminators and file : / / data.csv).
        Assert.All(new[] { "CREATE STAGE IF NOT EXISTS sc_import_stage;", "PUT file://data.csv @sc_import_stage" }, part => Assert.Contains(part, Converted(output, "import_BTEQ.sql")));
        // A CALL's bare-name argument to an unknown procedure is declared, reset and passed as :name (032 TdsToSSCallOutArgumentReplacer; it passed the undeclared y).
        Assert.All(new[] { "y VARCHAR !!!RESOLVE EWI!!! /*** SSC-EWI-3028 - UnknownVariableTypeForCallOutArgument: y ***/!!!", "y := NULL;\nCALL unknownp(1, :y);" }, part => Assert.Contains(part, Converted(output, "call_out_BTEQ.sql")));
        // .EXPORT's GET copies to the path's directory as file://<dir>/, one token (032 BteqExportGetEmitter; it printed file : / / /data/, and file : / /./ for an unquoted path, whose file-URI node it did not read).
        Assert.All(new[] { "export_BTEQ.sql", "export_q_BTEQ.sql" }, name => Assert.Contains("/*GET @sc_export_stage/out.txt file:///data/*/;", Converted(output, name)));
        // A REPORT import's SKIP = 2 skips the file's first 2 rows (032 TdsBteqImportReportTransformer always gave SKIP_HEADER 0, so they were loaded).
        Assert.Contains("FROM @sc_import_stage/data.txt) FILE_FORMAT = (TYPE = CSV FIELD_DELIMITER = '\\x7f' SKIP_HEADER = 2) ON_ERROR = 'CONTINUE';", Converted(output, "import_report_BTEQ.sql"));
    }

    [Fact]
    public async Task Teradata_WindowWithoutResetWhenKeepsLaterRewrites()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "schema.sql"), "CREATE TABLE tp (id INTEGER, duration PERIOD(DATE));\n");
        File.WriteAllText(Path.Combine(input, "periods.sql"), "SELECT id, ROW_NUMBER() OVER (ORDER BY id) FROM tp;\nSELECT NORMALIZE id, duration FROM tp;\nSELECT id, BEGIN(pd) FROM tp EXPAND ON duration AS pd BY ANCHOR MONTH_BEGIN;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata", ["UsePeriodDatatype"] = "false" }));
        Assert.True(result.Ok, result.Error?.Message);

        // A window with no RESET WHEN leaves the later NORMALIZE and EXPAND ON rewritten (032 TdWindowFunctionSpecificationReplacer
        // flagged every window as RESET WHEN, so both were left as Teradata wrote them).
        var periods = Converted(output, "periods.sql");
        Assert.All(new[] { "SELECT id, ROW_NUMBER() OVER(ORDER BY id) FROM tp;", "WITH NormalizeCTE AS(", "WITH ExpandOnCTE AS(", "FROM tp, ExpandOnCTE;" }, part => Assert.Contains(part, periods));
        Assert.DoesNotContain("EXPAND ON", periods);
    }

    [Fact]
    public async Task Teradata_BteqScriptConvertsToPython()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "load.bteq"), "SELECT name FROM customers;\n.IF ERRORCODE <> 0 THEN .GOTO FAILED;\n.QUIT 0;\n.LABEL FAILED\n.QUIT 8;\n.REMARK 'done';\n");
        File.WriteAllText(Path.Combine(input, "orders.mload"), ".LOGTABLE work.orders_log;\n.LOGON tdpid/user,pwd;\n.BEGIN IMPORT MLOAD TABLES orders;\n.LAYOUT order_layout;\n.FIELD id * VARCHAR(10);\n.DML LABEL ins_order;\nINSERT INTO orders (id) VALUES (:id);\n.IMPORT INFILE orders.csv LAYOUT order_layout FORMAT VARTEXT ',' APPLY ins_order;\n.END MLOAD;\n.LOGOFF;\n");
        File.WriteAllText(Path.Combine(input, "load_orders.tpt"), "DEFINE JOB load_orders\n(\n  DEFINE OPERATOR load_op TYPE LOAD SCHEMA * ATTRIBUTES (VARCHAR TargetTable = 'orders');\n  STEP s1\n  (\n    APPLY ('INSERT INTO orders (id) VALUES (:id);') TO OPERATOR (load_op);\n  );\n);\n");
        File.WriteAllText(Path.Combine(input, "ddl_job.tpt"), "DEFINE JOB ddl_job\n(\n  DEFINE OPERATOR ddl_op TYPE DDL ATTRIBUTES (VARCHAR UserName = 'u', VARCHAR UserPassword = 'p');\n  STEP s1\n  (\n    APPLY ('DELETE FROM orders;') TO OPERATOR (ddl_op);\n  );\n);\n");
        File.WriteAllText(Path.Combine(input, "js_loops.sql"), "REPLACE PROCEDURE js_loops()\nBEGIN\n  DECLARE n INTEGER DEFAULT 0;\n  DECLARE c2 CONDITION FOR SQLSTATE '22012';\n  FOR r AS c CURSOR FOR SELECT id FROM orders DO\n    INSERT INTO order_ids (id) VALUES (r.id);\n  END FOR;\n  L1: LOOP\n    SET n = n + 1;\n    IF n > 3 THEN\n      LEAVE L1;\n    END IF;\n  END LOOP L1;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "js_case.sql"), "REPLACE PROCEDURE js_case(OUT r INTEGER)\nBEGIN\n  DECLARE n INTEGER DEFAULT 5;\n  SET r = CASE WHEN n > 3 THEN 0 ELSE 1 END;\n  SET r = CASE n WHEN 5 THEN 0 END;\nEND;\n");
        File.WriteAllText(Path.Combine(input, "schema_job.tpt"), "DEFINE JOB schema_job\n(\n  DEFINE SCHEMA s (id VARCHAR(10), qty INTEGER, name VARCHAR(20));\n  DEFINE OPERATOR reader TYPE DATACONNECTOR PRODUCER SCHEMA s ATTRIBUTES (VARCHAR FileName = 'in.txt');\n  STEP s1\n  (\n    APPLY ('DELETE FROM orders;') TO OPERATOR (reader);\n  );\n);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata", ["BteqTargetLanguage"] = "Python", ["PLTargetLanguage"] = "JavaScript" }));
        Assert.True(result.Ok, result.Error?.Message);

        // The script becomes main() over the helpers module: the SELECT runs through exec, ERRORCODE is the helpers' error_code,
        // the GOTO calls the label's function and returns, .QUIT quits with its code and the LABEL is a function main falls into.
        var script = string.Join(" ", Converted(output, "load_BTEQ.py").Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
        // Each statement starts a line and a block is indented under its header, so the file is Python (it printed on one line: 125 printed it with the BTEQ source's printer).
        Assert.Contains("\ndef main() :\n  snowconvert.helpers.configure_log()\n  con = snowconvert.helpers.log_on()\n", Converted(output, "load_BTEQ.py"));
        Assert.Contains("def main() : snowconvert.helpers.configure_log() con = snowconvert.helpers.log_on() exec(\"\"\"", script);
        Assert.Contains("SELECT name FROM customers \"\"\") if snowconvert.helpers.error_code != 0 : FAILED() return snowconvert.helpers.quit_application(0) FAILED()", script);
        Assert.Contains("def FAILED() : snowconvert.helpers.quit_application(8)", script);
        // .REMARK prints its text through the helpers' remark, as a raw long string.
        Assert.Contains("snowconvert.helpers.remark(r\"\"\"done\"\"\")", script);
        // A TPT job becomes a class beside main, its step a method that runs the APPLY's SQL; main instantiates it and calls the step.
        var job = string.Join(" ", Converted(output, "load_orders_TPT.py").Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
        // An operator this converter has no method for (TYPE LOAD) is kept as a comment with its attribute list (108's attribute-list node handed out no children, so it printed ATTRIBUTES()).
        Assert.Contains("'''DEFINE OPERATOR load_op TYPE LOAD SCHEMA * ATTRIBUTES(VARCHAR TargetTable = 'orders');'''", job);
        // The step calls no method for the LOAD operator (203 TptApplyStatementTransformer printed self.load_op(), defined nowhere).
        Assert.DoesNotContain("self.load_op()", job);
        // A MultiLoad .IMPORT INFILE with an unquoted path parses and imports the file (005 PathCheckSpace refused the path's first token after INFILE).
        Assert.Contains("snowconvert.helpers.import_file_to_temptable(fr\"orders.csv\", order_layout_TableName, order_layout_Columns, order_layout_Conditions, ',')", Converted(output, "orders_MultiLoad.py"));
        Assert.All(new[] { "class load_orders :", "def s1(self) :", "exec(f\"\"\"INSERT INTO orders(id) VALUES(:id)\"\"\")", "_load_orders = load_orders()", "_load_orders.s1()" }, part => Assert.Contains(part, job));
        // A schema's columns print one a line in its string (005's data type read refused any type not opening an SQL statement, so every column was an error node and it printed "(\n);").
        // A column named by a word the script scanner keeps as a keyword (NAME) is a column too (005 read its name as an identifier only, so the job failed with SSC-EWI-0001 at 'name').
        Assert.Contains("  s = \"\"\"(\nid VARCHAR(10),\nqty INTEGER,\nname VARCHAR(20)\n);\"\"\"\n", Converted(output, "schema_job_TPT.py"));
        // Without a TextDelimiter attribute the file format takes TPT's default delimiter as a quoted string (203 TptOperatorTypeTransformer printed FIELD_DELIMITER = |).
        Assert.Contains("TYPE = 'CSV' FIELD_DELIMITER = '|' TRIM_SPACE = TRUE", Converted(output, "schema_job_TPT.py"));
        // A DDL operator becomes a method that logs on through the helpers module, which the step calls before its SQL (TptOperatorTypeTransformer; it called a bare log_on, which nothing imports).
        Assert.Contains("  def s1(self) :\n    self.ddl_op()\n    exec(f\"\"\"DELETE FROM orders\"\"\")\n  def ddl_op(self) :\n    global args\n    self.con = snowconvert.helpers.log_on(user = 'u', password = 'p')\n", Converted(output, "ddl_job_TPT.py"));
        // A procedure converted to JavaScript (PLTargetLanguage) keeps its CONDITION FOR SQLSTATE, cursor FOR loop and LOOP (032 TdLocalConditionDeclarationTransformer with 125's literal emitter mapping NlString, TdForStatementTransformer, TdLoopTransformer: JSEmit.Comments threw on its default Comments).
        // An integer literal prints as a number (125's literal emitter mapped Long, not the parser's Integer: it printed null under SSC-EWI-3005),
        // and an IF keeps its THEN block (109's JSIf cast a derived node's factory to the member's node type, which threw, and the IF was dropped).
        // A CASE becomes nested conditionals, so a WHEN whose value is 0 yields 0 and no match without ELSE yields null; a simple CASE's
        // operand is the declared variable (032 TdCaseExpressionTransformer built c && v || e, which gave 1 here, and compared an undeclared n).
        Assert.All(new[] { "R = N > 3 ? 0 : 1;", "R = N == 5 ? 0 : null;" }, part => Assert.Contains(part, Converted(output, "js_case.sql")));
        Assert.All(new[] { "var N = 0;", "var c2 = { sqlstate : \"22012\" };", "for(let C = new CURSOR(`SELECT id FROM orders`, [], false).OPEN(); C.NEXT();) {", "} C.CLOSE() L1 : { while(true) { N = N + 1;\nif(N > 3) { break L1;" }, part => Assert.Contains(part, Converted(output, "js_loops.sql")));
    }
}
