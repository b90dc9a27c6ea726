using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// An Oracle folder (tables, a view with NVL and DECODE, a package spec and body, a package body with cursors, a standalone procedure and function, a SELECT with ROWNUM and a MERGE,
/// a trigger, a SQL*Plus script, a FORALL cursor loop and block, collections and a materialized view refresh, MULTISET casts,
/// a synonym, a syntax error) through
/// controller, engine process, TaskManager and the Oracle converter (186), as DialectConversionTests does.
/// </summary>
public sealed class OracleConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_FolderConverts()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE customers (id NUMBER(10), name VARCHAR2(100), created DATE);\n");
        File.WriteAllText(Path.Combine(input, "notes.sql"), "CREATE TABLE notes (id NUMBER(10), body CLOB DEFAULT EMPTY_CLOB() NOT NULL);\n");
        File.WriteAllText(Path.Combine(input, "customer_names.sql"),
            "CREATE VIEW customer_names AS SELECT NVL(c.name, 'none') AS name, DECODE(c.id, 1, 'first', 'other') AS kind FROM customers c;\n");
        File.WriteAllText(Path.Combine(input, "pkg_spec.sql"), "CREATE OR REPLACE PACKAGE pkg AS\n  FUNCTION get_name(p_id NUMBER) RETURN VARCHAR2;\n  PROCEDURE touch(p_id NUMBER);\nEND pkg;\n/\n");
        File.WriteAllText(Path.Combine(input, "pkg_body.sql"),
            "CREATE OR REPLACE PACKAGE BODY pkg AS\n  FUNCTION get_name(p_id NUMBER) RETURN VARCHAR2 IS\n    v_name VARCHAR2(100);\n  BEGIN\n    SELECT name INTO v_name FROM customers WHERE id = p_id;\n    RETURN v_name;\n  END get_name;\n  PROCEDURE touch(p_id NUMBER) IS\n  BEGIN\n    UPDATE customers SET created = SYSDATE WHERE id = p_id;\n  END touch;\nEND pkg;\n/\n");
        File.WriteAllText(Path.Combine(input, "trg_customers.sql"),
            "CREATE OR REPLACE TRIGGER trg_customers BEFORE INSERT ON customers FOR EACH ROW\nBEGIN\n  :NEW.created := SYSDATE;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "load.sql"),
            "SET SERVEROUTPUT ON\nSPOOL out.txt\nPROMPT loading customers\nINSERT INTO customers (id, name, created) VALUES (1, 'first', SYSDATE);\nBEGIN\n  pkg.touch(1);\nEND;\n/\nCOMMIT;\nEXIT\n");
        File.WriteAllText(Path.Combine(input, "classify.sql"),
            "CREATE TABLE orders (id NUMBER(10) PRIMARY KEY, customer_id NUMBER(10), total NUMBER(12,2), created DATE DEFAULT SYSDATE);\n\n" +
            "CREATE OR REPLACE PROCEDURE classify(p_id IN NUMBER, p_label OUT VARCHAR2) IS\n  v_total NUMBER;\n  CURSOR c IS SELECT id FROM orders;\nBEGIN\n  SELECT total INTO v_total FROM orders WHERE id = p_id;\n  IF v_total > 100 THEN\n    p_label := 'big';\n  ELSIF v_total > 10 THEN\n    p_label := 'medium';\n  ELSE\n    p_label := 'small';\n    RAISE_APPLICATION_ERROR(-20001, 'Too small');\n    DBMS_OUTPUT.PUT_LINE('small');\n  END IF;\n  FOR r IN c LOOP\n    UPDATE orders SET total = total + 1 WHERE id = r.id;\n  END LOOP;\nEXCEPTION\n  WHEN NO_DATA_FOUND THEN\n    p_label := 'none';\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "report.sql"),
            "SELECT id, NVL(total, 0) AS t, TO_CHAR(created, 'YYYY-MM-DD') AS d FROM orders WHERE ROWNUM <= 10;\n" +
            "MERGE INTO orders t USING (SELECT 1 id, 5 customer_id FROM dual) s ON (t.id = s.id)\nWHEN MATCHED THEN UPDATE SET t.customer_id = s.customer_id\n" +
            "WHEN NOT MATCHED THEN INSERT (id, customer_id) VALUES (s.id, s.customer_id);\n");
        File.WriteAllText(Path.Combine(input, "formats.sql"),
            "SELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI') AS s, INSTR(name, ',', -2, 2) AS c, INSTR(name, ',', 1, 2) AS p FROM customers;\n" +
            "SELECT LEVEL FROM dual CONNECT BY LEVEL <= 3;\nSELECT TO_TIMESTAMP('01-JAN-24', 'DD-MON-RR') AS r FROM dual;\n");
        File.WriteAllText(Path.Combine(input, "f_double.sql"), "CREATE OR REPLACE FUNCTION f_double(p NUMBER) RETURN NUMBER IS\nBEGIN\n  RETURN p * 2;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "f_log.sql"), "CREATE OR REPLACE FUNCTION f_log(p NUMBER) RETURN NUMBER IS\nBEGIN\n  INSERT INTO orders (id) VALUES (p);\n  RETURN p;\nEND;\n/\n" +
            "CREATE OR REPLACE PROCEDURE p_log(p IN NUMBER) IS\n  w NUMBER;\nBEGIN\n  w := f_log(p);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "forall.sql"), "CREATE OR REPLACE PROCEDURE copy_orders IS\n  CURSOR c IS SELECT id, total FROM orders;\n  TYPE t_rows IS TABLE OF c%ROWTYPE;\n  t t_rows;\nBEGIN\n  OPEN c;\n  LOOP\n" +
            "    FETCH c BULK COLLECT INTO t LIMIT 100;\n    FORALL i IN 1..t.COUNT INSERT INTO orders_copy VALUES t(i);\n    EXIT WHEN c%NOTFOUND;\n  END LOOP;\n  CLOSE c;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "forall_block.sql"), "DECLARE\n  TYPE t_rows IS TABLE OF customers%ROWTYPE;\n  t t_rows;\nBEGIN\n  SELECT id, name, created BULK COLLECT INTO t FROM customers;\n" +
            "  FORALL i IN 1..t.COUNT INSERT INTO customers SELECT t(i).id, t(i).name, t(i).created FROM dual;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "forall_rec.sql"), "CREATE OR REPLACE PROCEDURE copy_customers IS\n  TYPE t_rows IS TABLE OF customers%ROWTYPE;\n  t t_rows;\nBEGIN\n  SELECT id, name, created BULK COLLECT INTO t FROM customers;\n" +
            "  FORALL i IN 1..t.COUNT INSERT INTO customers VALUES t(i);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_anchor.sql"), "CREATE OR REPLACE PROCEDURE p_anchor(p_id IN orders.id%TYPE) IS\n  v_name customers.name%TYPE;\nBEGIN\n  SELECT name INTO v_name FROM customers WHERE id = p_id;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_map.sql"), "CREATE OR REPLACE PROCEDURE p_map IS\n  TYPE t_map IS TABLE OF NUMBER INDEX BY PLS_INTEGER;\n  m t_map;\nBEGIN\n  SELECT total INTO m(1) FROM orders WHERE id = 1;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_cnt.sql"), "CREATE OR REPLACE PROCEDURE p_cnt IS\n  CURSOR c IS SELECT id FROM orders;\n  v NUMBER;\nBEGIN\n  OPEN c;\n  v := c%ROWCOUNT;\n  CLOSE c;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "docs.sql"), "CREATE TABLE docs (id NUMBER(10), doc XMLTYPE);\nINSERT INTO docs (id, doc) VALUES (1, XMLTYPE('<a>1</a>'));\n");
        File.WriteAllText(Path.Combine(input, "pk_spec.sql"), "CREATE OR REPLACE PACKAGE pk AS\n  g_total NUMBER;\n  PROCEDURE load_total;\n  PROCEDURE show_total;\nEND pk;\n/\n");
        File.WriteAllText(Path.Combine(input, "pk_body.sql"), "CREATE OR REPLACE PACKAGE BODY pk AS\n  PROCEDURE load_total IS\n  BEGIN\n    SELECT total INTO g_total FROM orders WHERE id = 1;\n  END load_total;\n" +
            "  PROCEDURE show_total IS\n    v NUMBER;\n  BEGIN\n    v := g_total + 1;\n  END show_total;\nEND pk;\n/\n");
        File.WriteAllText(Path.Combine(input, "ages.sql"), "CREATE TABLE ages (a NUMBER(10,4) DEFAULT SYSDATE - TO_DATE('2020-01-01', 'YYYY-MM-DD'), b INTEGER DEFAULT SYSDATE - TO_DATE('2020-01-01', 'YYYY-MM-DD'));\n");
        File.WriteAllText(Path.Combine(input, "keep.sql"), "SELECT customer_id, MAX(total) KEEP (DENSE_RANK FIRST ORDER BY created DESC) AS last_total FROM orders GROUP BY customer_id;\n");
        File.WriteAllText(Path.Combine(input, "p_coll.sql"), "CREATE OR REPLACE PROCEDURE p_coll IS\n  TYPE t_nums IS TABLE OF NUMBER;\n  TYPE t_days IS TABLE OF DATE;\n  v t_nums := t_nums(1, 2, 3);\n  d t_days;\n  n NUMBER;\n" +
            "BEGIN\n  n := v(2);\n  SELECT COUNT(*) INTO n FROM TABLE(d);\n  DBMS_MVIEW.REFRESH('mv_orders');\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "f_sign.sql"), "CREATE OR REPLACE FUNCTION f_sign(p NUMBER) RETURN VARCHAR2 IS\n  v VARCHAR2(10);\nBEGIN\n  IF p > 0 THEN\n    v := 'pos';\n  ELSE\n    v := 'neg';\n  END IF;\n  RETURN v;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "f_count.sql"), "CREATE OR REPLACE FUNCTION f_count(p NUMBER) RETURN NUMBER IS\n  n NUMBER := 0;\nBEGIN\n  WHILE n < p LOOP\n    n := n + 1;\n  END LOOP;\n  RETURN n;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_last.sql"), "CREATE OR REPLACE PROCEDURE p_last IS\n  TYPE t_nums IS TABLE OF NUMBER;\n  v t_nums := t_nums(1, 2, 3);\n  n NUMBER;\nBEGIN\n  n := v(v.COUNT);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "f_scaled.sql"), "CREATE OR REPLACE FUNCTION f_scaled(p NUMBER) RETURN NUMBER IS\n  k NUMBER;\n  v NUMBER;\nBEGIN\n  k := 2;\n  SELECT total * k INTO v FROM orders WHERE id = p;\n  RETURN v;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_nl.sql"), "CREATE TYPE num_list AS TABLE OF NUMBER;\n/\nCREATE OR REPLACE PROCEDURE p_nl IS\n  v num_list := num_list(1, 2, 3);\n  n NUMBER;\nBEGIN\n  n := v.COUNT;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_tn.sql"), "CREATE OR REPLACE PROCEDURE p_tn IS\n  TYPE t_nums IS TABLE OF NUMBER;\n  v t_nums := t_nums(1, 2);\n  n NUMBER;\nBEGIN\n  SELECT COUNT(*) INTO n FROM TABLE(v);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "syn.sql"), "CREATE SYNONYM s_orders FOR orders;\n");
        File.WriteAllText(Path.Combine(input, "ms.sql"), "SELECT * FROM TABLE(CAST(MULTISET(SELECT id FROM orders) AS num_list));\nSELECT CAST(MULTISET(SELECT id FROM orders) AS num_list) FROM dual;\n");
        File.WriteAllText(Path.Combine(input, "p_vs.sql"), "CREATE OR REPLACE PROCEDURE p_vs IS\n  TYPE t_strs IS TABLE OF VARCHAR2(10);\n  v t_strs := t_strs('a', 'b');\n  n NUMBER;\nBEGIN\n  SELECT COUNT(*) INTO n FROM TABLE(v);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_nocopy.sql"), "CREATE OR REPLACE PROCEDURE p_nocopy(a IN OUT NOCOPY NUMBER) IS BEGIN a := a + 1; END;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_nest.sql"), "CREATE OR REPLACE PROCEDURE p_nest IS\n  v NUMBER := 1;\n  PROCEDURE p_in(a IN OUT NOCOPY NUMBER) IS BEGIN a := a + 1; END;\nBEGIN\n  p_in(v);\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "pk2_spec.sql"), "CREATE OR REPLACE PACKAGE pk2 AS\n  TYPE t_ids IS TABLE OF NUMBER;\n  SUBTYPE t_amt IS NUMBER(10,2);\n  g_y NUMBER;\nEND pk2;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_rec.sql"), "CREATE OR REPLACE PROCEDURE set_n(n OUT NUMBER) IS\nBEGIN\n  n := 1;\nEND;\n/\nCREATE OR REPLACE PROCEDURE p_r3 IS\n  TYPE rt IS RECORD (a NUMBER);\n  r rt;\nBEGIN\n  set_n(r.a);\nEND;\n/\n" +
            "CREATE OR REPLACE PROCEDURE p_r2 IS\n  n NUMBER;\nBEGIN\n  n := 1;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "pkc_body.sql"), "CREATE OR REPLACE PACKAGE BODY pkc AS\n  g_n NUMBER;\n  CURSOR c_all IS SELECT id FROM orders;\n  CURSOR c_one(p_id NUMBER) IS SELECT id FROM orders WHERE id = p_id ORDER BY id;\n  PROCEDURE touch IS\n    CURSOR c_loc IS SELECT id FROM orders;\n    v NUMBER;\n  BEGIN\n    OPEN c_all;\n    FETCH c_all INTO v;\n    CLOSE c_all;\n    FOR r IN c_one(1) LOOP\n      v := r.id;\n    END LOOP;\n    OPEN c_loc;\n    CLOSE c_loc;\n  END;\nEND pkc;\n/\n");
        File.WriteAllText(Path.Combine(input, "p_row.sql"), "CREATE OR REPLACE PROCEDURE get_c(r OUT customers%ROWTYPE, n OUT VARCHAR2) IS\nBEGIN\n  SELECT * INTO r FROM customers WHERE id = 1;\n  n := r.name;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "broken.sql"), "CREATE TABLE broken (id NUMBER,, name VARCHAR2(10);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(SourceDialect.Oracle);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken."));
        // NUMBER(10) stays, VARCHAR2 becomes VARCHAR and DATE becomes TIMESTAMP (with its issue): the Oracle converter's types.
        Assert.Contains("customers(id NUMBER(10), name VARCHAR(100), created TIMESTAMP", Converted(output, "customers.sql"));
        Assert.StartsWith("CREATE OR REPLACE TABLE customers(", Converted(output, "customers.sql")); // the table replacer
        Assert.Contains("body CLOB NOT NULL)", Converted(output, "notes.sql")); // a large object's DEFAULT goes, the constraints after it stay
        // NVL and DECODE stay, as Snowflake has both; the package body, trigger and script are written out.
        Assert.Contains("NVL(c.name, 'none') AS name, DECODE(c.id, 1, 'first', 'other') AS kind", Converted(output, "customer_names.sql"));
        Assert.StartsWith("CREATE OR REPLACE VIEW customer_names COMMENT = '{ \"origin\": \"sf_sc\"", Converted(output, "customer_names.sql")); // the view replacer
        // The package becomes a schema and its function a SQL UDF in it (its target chosen by the function preprocess).
        Assert.Contains("FUNCTION pkg.get_name(p_id DECFLOAT) RETURNS VARCHAR", Converted(output, "pkg_body.sql"));
        Assert.Contains("AS $$ SELECT name FROM customers WHERE id = p_id $$", Converted(output, "pkg_body.sql"));
        // The procedure becomes a Snowflake Scripting procedure, and the members are separated by ';'.
        Assert.Contains("$$;\nCREATE OR REPLACE PROCEDURE pkg.touch(p_id DECFLOAT) RETURNS VARCHAR LANGUAGE SQL", Converted(output, "pkg_body.sql"));
        Assert.Contains("AS $$ BEGIN UPDATE customers SET created = CURRENT_TIMESTAMP() WHERE id = :p_id;\nEND;\n$$;", Converted(output, "pkg_body.sql"));
        Assert.DoesNotContain("MissingElementInTarget", Converted(output, "pkg_body.sql"));
        Assert.EndsWith("END;\n$$;", Converted(output, "pkg_body.sql")); // the SQL*Plus '/' is dropped
        Assert.Contains("CREATE SCHEMA IF NOT EXISTS pkg", Converted(output, "pkg_spec.sql"));
        // A standalone procedure becomes a Snowflake Scripting procedure: DECLARE with the cursor, IF/ELSEIF, the cursor
        // FOR loop (its UPDATE converted, `total + 1` no longer thrown on) and the EXCEPTION section.
        var classify = Converted(output, "classify.sql");
        Assert.Contains("PROCEDURE classify(p_id DECFLOAT, p_label OUT VARCHAR) RETURNS VARCHAR LANGUAGE SQL", classify);
        Assert.Contains("c CURSOR FOR SELECT id FROM orders;", classify);
        Assert.Contains("SELECT total INTO :v_total FROM orders WHERE id = :p_id;", classify); // variables and parameters are bound
        Assert.Contains("IF(:v_total > 100) THEN", classify); // parenthesized once
        Assert.Contains("ELSEIF(:v_total > 10) THEN", classify);
        Assert.Contains("FOR r IN c DO", classify);
        Assert.Contains("UPDATE orders SET total = total + 1 WHERE id = r.ID;", classify); // the record field folds to upper case, as Oracle's
        Assert.Contains("EXCEPTION WHEN NO_DATA_FOUND THEN", classify);
        Assert.Contains("TOO_SMALL_EXCEPTION_CODE_0 EXCEPTION(-20001, ", classify); // RAISE_APPLICATION_ERROR declares its exception
        Assert.Contains("RAISE TOO_SMALL_EXCEPTION_CODE_0;", classify);
        Assert.Contains("CALL AIM_DB.DBMS_OUTPUT.PUT_LINE_UDP('small');", classify); // the built-in package call becomes a call of the helper procedure in its package's schema (it was AIM_DB.PUBLIC.DBMS_OUTPUT..., four parts)
        Assert.DoesNotContain("MissingDependency", classify); // RAISE_APPLICATION_ERROR and DBMS_OUTPUT.PUT_LINE are built-in symbols
        // A standalone function becomes a SQL UDF (its target chosen by the CREATE FUNCTION preprocess).
        Assert.Contains("CREATE OR REPLACE FUNCTION f_double(p DECFLOAT) RETURNS DECFLOAT", Converted(output, "f_double.sql"));
        Assert.Contains("AS $$ SELECT p * 2 $$;", Converted(output, "f_double.sql"));
        // One with DML becomes a Snowflake Scripting procedure that returns its value, and an assignment from it a CALL.
        Assert.Contains("PROCEDURE f_log(p DECFLOAT) RETURNS DECFLOAT LANGUAGE SQL", Converted(output, "f_log.sql"));
        Assert.Contains("RETURN :p;", Converted(output, "f_log.sql"));
        Assert.Contains("w := (CALL f_log(:p));", Converted(output, "f_log.sql"));
        // A cursor loop of FETCH ... BULK COLLECT and FORALL INSERT becomes one INSERT ... SELECT of the cursor's query (the FORALL pattern).
        Assert.Contains("INSERT INTO orders_copy(SELECT id, total FROM orders);", Converted(output, "forall.sql"));
        Assert.StartsWith("--** SSC-NORVEVEX-0007 - MissingDependency:  \"orders_copy\" **", Converted(output, "forall.sql")); // the procedure's own cursor, type and collection are not missing objects
        // FORALL INSERT ... VALUES of a record element inserts each field of the record, read from the element.
        Assert.Contains("INSERT INTO customers(SELECT :t [i] : ID, :t [i] : NAME, :t [i] : CREATED FROM(SELECT seq4() i FROM TABLE(GENERATOR(ROWCOUNT => :FORALL))));", Converted(output, "forall_rec.sql"));
        // A %TYPE anchor takes the type of the column it names.
        Assert.Contains("PROCEDURE p_anchor(p_id DECFLOAT)", Converted(output, "p_anchor.sql"));
        // Snowflake Scripting takes IN or OUT only: IN OUT becomes OUT and the NOCOPY hint is dropped; a nested routine's NOCOPY is still flagged.
        Assert.Contains("PROCEDURE p_nocopy(a OUT DECFLOAT) RETURNS VARCHAR", Converted(output, "p_nocopy.sql"));
        Assert.Contains("p_in PROCEDURE(a !!!RESOLVE EWI!!! /*** SSC-EWI-2170 - NotNeccesaryKeyword:  ***/!!! DECFLOAT)", Converted(output, "p_nest.sql"));
        Assert.Contains("DECLARE v_name VARCHAR;", Converted(output, "p_anchor.sql"));
        // In an anonymous block, FORALL INSERT ... SELECT over a BULK COLLECT target reads each element from a generated index table.
        Assert.Contains("INSERT INTO customers(SELECT :t [i] : ID, :t [i] : NAME, :t [i] : CREATED FROM(SELECT seq4() i FROM TABLE(GENERATOR(ROWCOUNT => :FORALL))));", Converted(output, "forall_block.sql"));
        // NVL and TO_CHAR stay, ROWNUM becomes a row number; the MERGE keeps its form.
        Assert.Contains("SELECT id, NVL(total, 0) AS t, TO_CHAR(created, 'YYYY-MM-DD') AS d FROM orders WHERE seq8() + 1 <= 10;", Converted(output, "report.sql"));
        Assert.Contains("MERGE INTO orders t USING(SELECT 1 id, 5 customer_id FROM dual) s ON(t.id = s.id) WHEN MATCHED THEN UPDATE SET t.customer_id = s.customer_id WHEN NOT MATCHED THEN INSERT(id, customer_id) VALUES(s.id, s.customer_id);", Converted(output, "report.sql"));
        Assert.DoesNotContain("MissingDependency", Converted(output, "report.sql")); // DUAL is one of Oracle's built-in tables
        // TO_CHAR keeps the format's space; INSTR from the end reads its plain string literal (the NlString kind); the LEVEL row generator becomes a recursive CTE.
        Assert.Contains("TO_CHAR(created, 'YYYY-MM-DD HH24:MI') AS s", Converted(output, "formats.sql"));
        Assert.Contains("ELSE REGEXP_INSTR(SUBSTR(name, 1, LENGTH(name) - 2 + LENGTH(',')), ',', 1, REGEXP_COUNT(SUBSTR(name, 1, LENGTH(name) - 2 + LENGTH(',')), ',') - 2 + 1) END AS c", Converted(output, "formats.sql"));
        Assert.Contains("REGEXP_INSTR(name, ',', 1, 2) AS p", Converted(output, "formats.sql")); // INSTR with an occurrence, through the function-call replacer
        // TO_TIMESTAMP of a string with an RR year moves the two-digit year into the century Oracle's RR rule picks.
        Assert.Contains("ROUND(YEAR(CURRENT_DATE()), -2) - 50 + MOD(YEAR(TO_TIMESTAMP(REGEXP_REPLACE(TRIM('01-JAN-24'), '[^[:alnum:]]', '-'), 'DD-MON-YY')) + 50, 100)", Converted(output, "formats.sql"));
        Assert.DoesNotContain("FUNCTION_NOT_SUPPORTED: IFF", Converted(output, "formats.sql"));
        Assert.Contains("WITH RECURSIVE GEN_LEVEL_1(LEVEL) AS(SELECT 1 UNION ALL SELECT LEVEL + 1 FROM GEN_LEVEL_1 WHERE LEVEL + 1 <= 3) SELECT LEVEL FROM GEN_LEVEL_1;", Converted(output, "formats.sql"));
        // SELECT INTO a collection element selects into a declared temporary, then writes it into the collection.
        Assert.Contains("BEGIN LET SELECT_INTO_TEMP_1 VARIANT := null;\nSELECT total INTO :SELECT_INTO_TEMP_1 FROM orders WHERE id = 1;\nm := OBJECT_INSERT(COALESCE(m, OBJECT_CONSTRUCT()), '1', SELECT_INTO_TEMP_1, true);", Converted(output, "p_map.sql"));
        // A named cursor's %ROWCOUNT has no Snowflake Scripting form: NULL with the expression and its issue beside it.
        Assert.Contains("v := null /*c % ROWCOUNT*/ !!!RESOLVE EWI!!! /*** SSC-EWI-2287 - OraTypeNotSupported4X: PL NAMED CURSOR PERCENT NUMERIC ***/!!! ;", Converted(output, "p_cnt.sql"));
        // VALUES with a converted XMLTYPE becomes a SELECT (PARSE_XML is not allowed in VALUES).
        Assert.Contains("INSERT INTO docs(id, doc) SELECT 1, ", Converted(output, "docs.sql"));
        Assert.DoesNotContain("FUNCTION_NOT_SUPPORTED: PARSE_XML", Converted(output, "docs.sql"));
        // A collection's constructor and element read become an array and its zero-based subscript; TABLE(collection) reads it through FLATTEN; DBMS_MVIEW.REFRESH refreshes a dynamic table.
        Assert.Contains(":= ARRAY_CONSTRUCT(1, 2, 3);", Converted(output, "p_coll.sql"));
        Assert.Contains("BEGIN n := :v [1];", Converted(output, "p_coll.sql"));
        Assert.Contains("BEGIN n := :v [ARRAY_SIZE(:v) - 1];", Converted(output, "p_last.sql")); // the size method in a subscript converts too
        Assert.Contains("CollectionExpressionFlattened:  ***/!!!\n(SELECT VALUE :: DATETIME AS COLUMN_VALUE FROM TABLE(FLATTEN(INPUT => :d)));", Converted(output, "p_coll.sql"));
        Assert.Contains("BEGIN SELECT COUNT(*) INTO :n FROM !!!RESOLVE EWI!!! /*** SSC-EWI-3237 - CollectionExpressionFlattened:  ***/!!!\n(SELECT VALUE :: DECFLOAT AS COLUMN_VALUE FROM TABLE(FLATTEN(INPUT => :v)));", Converted(output, "p_tn.sql")); // a NUMBER collection is flattened too
        Assert.Contains(":= ARRAY_CONSTRUCT(1, 2, 3);\nn DECFLOAT;\nBEGIN n := ARRAY_SIZE(:v);", Converted(output, "p_nl.sql")); // a schema-level collection type converts as a local one
        Assert.Contains("NotSupportedMissingRefreshTask:  ***/!!!\nALTER DYNAMIC TABLE \"MV_ORDERS\" REFRESH;", Converted(output, "p_coll.sql"));
        Assert.Contains("(SELECT VALUE :: VARCHAR AS COLUMN_VALUE FROM TABLE(FLATTEN(INPUT => :v)));", Converted(output, "p_vs.sql")); // a VARCHAR2 collection is flattened too
        // TABLE(CAST(MULTISET(query) AS type)) flattens the query's aggregated array; a CAST(MULTISET(...)) elsewhere aggregates it through the helper UDF.
        Assert.Contains("SELECT * FROM(SELECT VALUE AS COLUMN_VALUE FROM TABLE(FLATTEN(INPUT => ((SELECT ARRAY_AGG(id) FROM orders)))));", Converted(output, "ms.sql"));
        Assert.Contains("SELECT(SELECT AIM_DB.PUBLIC.CAST_MULTISET_UDF(ARRAY_AGG(id)) FROM orders) FROM dual;", Converted(output, "ms.sql"));
        // Snowflake has no synonyms: CREATE SYNONYM is commented out, its issue above the comment.
        Assert.StartsWith("!!!RESOLVE EWI!!! /*** SSC-EWI-2174 - NotSupported:  ***/!!!\n/*CREATE SYNONYM s_orders FOR orders*/", Converted(output, "syn.sql"));
        // A function of assignments folds into a SQL UDF: each step a derived table the next selects FROM.
        Assert.Contains("AS $$ SELECT v FROM(SELECT CASE WHEN(p > 0) THEN 'pos' ELSE 'neg' END AS v) $$;", Converted(output, "f_sign.sql"));
        // Leading assignments before the SELECT INTO fold into a derived table cross joined in its FROM.
        Assert.Contains("AS $$ SELECT v FROM(SELECT ANY_VALUE(total * k) AS v FROM orders, (SELECT 2 AS k) WHERE id = p HAVING COUNT(*) > 0) $$;", Converted(output, "f_scaled.sql"));
        // A body that does not fold (a WHILE loop) becomes a Snowflake Scripting UDF, its body converted as a procedure's.
        Assert.Contains("FUNCTION f_count(p DECFLOAT) RETURNS DECFLOAT LANGUAGE SQL", Converted(output, "f_count.sql"));
        Assert.Contains("AS $$ DECLARE n DECFLOAT := 0;\nBEGIN WHILE(:n < :p) LOOP n := :n + 1;", Converted(output, "f_count.sql"));
        // SELECT INTO a package variable writes the package state from a temporary; another procedure reads the state back.
        Assert.Contains("SELECT total INTO :SELECT_INTO_TEMP_1 FROM orders WHERE id = 1;\nCALL AIM_DB.PUBLIC.UPDATE_PACKAGE_VARIABLE_STATE_UDP('PK.G_TOTAL', TO_VARCHAR(:SELECT_INTO_TEMP_1));", Converted(output, "pk_body.sql"));
        Assert.Contains("v := GETVARIABLE('PK.G_TOTAL') :: NUMBER + 1;", Converted(output, "pk_body.sql"));
        Assert.Contains("SET \"PK.G_TOTAL\" = '~';", Converted(output, "pk_spec.sql")); // the spec's variable is that package state (no value: the null marker)
        Assert.Contains("CREATE OR REPLACE TYPE PK2.t_amt AS NUMBER(10, 2);\nSET \"PK2.G_Y\" = '~';", Converted(output, "pk2_spec.sql")); // a hoisted subtype keeps the spec's context for the variable after it
        Assert.Contains("SSC-EWI-1842 - FeatureNotSupported: PACKAGE TYPE DEFINITIONS, pk2 ***/!!!", Converted(output, "pk2_spec.sql")); // a spec's type that is not hoisted gets the package type replacer's issue
        Assert.Contains("AS $$ DECLARE n DECFLOAT;\nBEGIN n := 1;", Converted(output, "p_rec.sql")); // the record field p_r3 declared for its OUT argument (r_a) is not declared again in the next procedure
        // A package body's cursors register through PACKAGE_CURSOR (each of them: a cursor kept the body's context for the next), and an OPEN of one opens it there.
        Assert.Contains("CALL PACKAGE_CURSOR.CREATE_CURSOR('\"PKC.C_ONE\"', 'SELECT id FROM orders WHERE id = @@p_id@@ ORDER BY id', 'SELECT id, ROW_NUMBER() OVER (ORDER BY id) AS _row_num FROM orders WHERE id = @@p_id@@');", Converted(output, "pkc_body.sql"));
        Assert.Contains("PackageLevelCursorOpenCursor:  ***/!!!\nCALL PACKAGE_CURSOR.OPEN_CURSOR('\"PKC.C_ALL\"');", Converted(output, "pkc_body.sql")); // the replacer's one statement is a SqlStat[] (an SfStat[] threw when the comments were carried over)
        Assert.Contains("SET \"PKC.G_N\" = '~';", Converted(output, "pkc_body.sql")); // a body's own variable is package state as a spec's (it was commented out)
        // A %ROWTYPE parameter is a record as a %ROWTYPE variable is: SELECT * INTO it builds the object, a field reads from it.
        Assert.Contains("BEGIN SELECT OBJECT_CONSTRUCT(*) INTO :r FROM customers WHERE id = 1;\nn := :r : NAME;", Converted(output, "p_row.sql"));
        // A date difference as a column default is cast to the column's NUMBER type; an INTEGER column cannot hold the day fraction.
        Assert.Contains("a NUMBER(10, 4) DEFAULT(DATEDIFF(second, TO_DATE('2020-01-01', 'YYYY-MM-DD'), CURRENT_TIMESTAMP()) :: FLOAT / 86400) :: NUMBER(10, 4)", Converted(output, "ages.sql"));
        Assert.Contains("b INTEGER !!!RESOLVE EWI!!! /*** SSC-EWI-2663 - SnowflakeIntegerTypeCannotHoldDayFractionsSupported:", Converted(output, "ages.sql"));
        // MAX ... KEEP (DENSE_RANK FIRST ...) reads the rank-1 rows of a derived table.
        Assert.Contains("SELECT customer_id, MAX(total) AS last_total FROM(SELECT customer_id, total, DENSE_RANK() OVER(PARTITION BY customer_id ORDER BY created DESC NULLS FIRST) AS DR__ FROM orders) Q__ WHERE DR__ = 1 GROUP BY customer_id;", Converted(output, "keep.sql"));
        // Snowflake has no triggers: the trigger is an out-of-scope unit, commented out with its issue.
        Assert.Contains("SSC-EWI-1522 - CodeUnitUnsupported: CREATE TRIGGER ***/!!! /*CREATE OR REPLACE TRIGGER trg_customers", Converted(output, "trg_customers.sql"));
        // The trigger's :NEW bind is a name to the dynamic SQL analysis (it failed on the trigger before).
        Assert.DoesNotContain("Dynamic SQL analysis failed", File.ReadAllText(Directory.GetFiles(output, "ConversionLog.*.log", SearchOption.AllDirectories).Single()));
        // The script's INSERT converts (SYSDATE); its SQL*Plus commands are flagged, as Snowflake has none.
        Assert.Contains("VALUES(1, 'first', CURRENT_TIMESTAMP())", Converted(output, "load.sql"));
        Assert.Contains("SSC-EWI-2689 - SqlPlusStatementSpoil: SET STATEMENT", Converted(output, "load.sql"));
        Assert.Contains("SSC-EWI-2689 - SqlPlusStatementSpoil: SPOOL STATEMENT ***/!!!\n! SPOOL out.txt;", Converted(output, "load.sql"));
        Assert.DoesNotContain("MissingElementInTarget: StatWithTermination", Converted(output, "load.sql"));
        Assert.Contains("BEGIN CALL pkg.touch(1);", Converted(output, "load.sql")); // the procedure call replacer
        Assert.Contains("RETURN call_results;", Converted(output, "load.sql"));
    }

    [Fact]
    public async Task Oracle_MissingDependencyCountsAsFunctionalDifference()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "copy_all.sql"), "CREATE OR REPLACE PROCEDURE copy_all IS\nBEGIN\n  INSERT INTO orders_copy VALUES (1);\nEND;\n/\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);

        // The SSC-NORVEVEX issue is a functional difference in the summary, not an "other" issue.
        Assert.StartsWith("--** SSC-NORVEVEX-0007 - MissingDependency:", Converted(output, "copy_all.sql"));
        var summary = File.ReadAllLines(Directory.GetFiles(output, "Assessment.*.csv", SearchOption.AllDirectories).Single());
        Assert.Contains("FunctionalDifferenceMessages,1", summary);
    }

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
