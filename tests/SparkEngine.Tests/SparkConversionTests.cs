using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;

namespace SparkEngine.Tests;

public sealed class SparkConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sparkengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    private string Convert(string input, ExecutionMode mode = ExecutionMode.Conversion)
    {
        var output = Path.Combine(root, "out");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        Assert.True(controller.ChangeActiveCodeProcessor(IsolatedCodeProcessorType.Python.ToString(), mode, false));
        var parameters = new ProductExecutionParameters(input, output, mode, new Dictionary<string, string>());
        Assert.Null(controller.ValidateAndGetCodeDescriptor(parameters).status.Error?.Message);
        Assert.All(controller.Execute(parameters).CodeProcessorExecutionsResult,
            result => Assert.Equal(FinalResult.Success, result.ExecutionStatus.FinalResult));
        return output;
    }

    [Fact]
    public void Controller_ConvertsPySparkFolderThroughEngineProcess()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "job.py"), """
            from pyspark.sql import SparkSession
            from pyspark.sql.functions import col, udf
            from pyspark.sql.types import StringType
            from pyspark.sql import functions as F

            spark = SparkSession.builder.appName("job").getOrCreate()
            sales = spark.read.option("header", "true").csv("/data/sales.csv")
            totals = sales.withColumn("amount", col("amount").cast("double")).filter(col("amount") > 0).groupBy("region").count()
            spark.sql("SELECT region, count(*) AS n FROM sales GROUP BY region").show()
            upper = udf(lambda s: s.upper(), StringType())
            totals.withColumn("region", upper(col("region"))).write.mode("overwrite").parquet("/data/out")
            spark.sql("CREATE")
            from pyspark.sql.functions import unix_timestamp, col
            events = spark.read.format("csv").load("/data/events.csv").withColumn("ts", unix_timestamp(col("when")))
            """);
        File.WriteAllText(Path.Combine(input, "broken.py"), "def broken(:\n    return 1\n");
        File.WriteAllText(Path.Combine(input, "etl_job.py"), """
            import pyspark.sql.functions as F
            from pyspark.sql import SparkSession, Window
            from pyspark.sql.types import IntegerType

            spark = SparkSession.builder.master("local[*]").appName("etl").getOrCreate()
            orders = spark.read.format("json").load("/data/orders.json")
            w = Window.partitionBy("customer_id").orderBy(F.desc("amount"))
            ranked = orders.withColumn("rn", F.row_number().over(w)).withColumn("top", F.when(F.col("rn") == 1, 1).otherwise(0))
            totals = ranked.groupBy("country").agg(F.count("*").alias("n"), F.avg("amount").alias("avg_amount"))
            """);
        var output = Convert(input);

        // Its SparkSession becomes Snowpark's Session, and the query tag the converter adds after it is a line of its own.
        var converted = File.ReadAllLines(Path.Combine(output, "Output", "job.py"));
        // 162's status rows for the mapped names: their imports become Snowpark's and carry no SPRKPY1032 (a name without a row does).
        Assert.Equal(["from snowflake.snowpark import Session", "from snowflake.snowpark.functions import col, udf"], converted[..2]);
        Assert.StartsWith("from snowflake.snowpark.types import StringType", converted[2]);
        Assert.Contains(converted, line => line.StartsWith("from snowflake.snowpark import functions as F"));
        var session = Array.IndexOf(converted, "spark = Session.builder.app_name(\"job\", True).getOrCreate()");
        Assert.StartsWith("spark.update_query_tag(", converted[session + 1]);
        // The read resolves as pyspark.sql.readwriter's DataFrameReader, so 111's reader replacer gives its option Snowpark's name.
        Assert.Contains(converted, line => line.StartsWith("sales = spark.read.option(\"PARSE_HEADER\", \"true\").csv("));
        // DataFrameReader.format and .load have their declarations (121) and rows (162): 111's reader replacers turn the load into csv.
        Assert.Contains(converted, line => line.StartsWith("events = spark.read.csv(\"@MIGRATION_STAGE/data/events.csv\")"));
        // unix_timestamp has its declaration and row, so its import is converted, not dropped.
        Assert.Contains("from snowflake.snowpark.functions import unix_timestamp, col", converted);
        // spark.sql's literal goes through the SQL engine's Spark conversion (069's SQL-literal task, 111's LiteralSql walk).
        Assert.Contains(converted, line => line.Contains("SELECT region, COUNT(*) AS n FROM sales GROUP BY region;"));
        // The DataFrame chain resolves against PySpark's API and is renamed as python/Maps says; the read is inventoried.
        Assert.Contains(converted, line => line.StartsWith("totals = sales.with_column(\"amount\"") && line.Contains(".group_by(\"region\")"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")),
            line => line.StartsWith("pyspark.sql.session.SparkSession.read,in,job.py,") && line.Contains(",True,True,Direct,"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")), line => line.StartsWith("pyspark.sql.session.SparkSession.read,in,job.py,") && line.Split(',')[6] == "7");
        // The writer's mode call names no format, so the parquet write keeps its own.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "IOFilesInventory.csv")), line => line.StartsWith("/data/out,in,job.py,1,True,Parquet,Specific,Write,True,11,"));
        // The session builder's members have their status rows (162), so line 6 carries no SPRKPY1032.
        Assert.DoesNotContain(File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv")), line => line.StartsWith("SPRKPY1032,") && line.Contains(",job.py,in,6,"));
        // Builder.master, Window, IntegerType and the functions have their declarations (121) and rows (162): the master call
        // is dropped and the chain after it converts, Window is imported from Snowpark, and no name is an "Error package".
        var etl = File.ReadAllLines(Path.Combine(output, "Output", "etl_job.py"));
        Assert.Equal(["import snowflake.snowpark.functions as F", "from snowflake.snowpark import Session, Window", "from snowflake.snowpark.types import IntegerType"], etl[..3]);
        Assert.Contains(etl, line => line.StartsWith("spark = Session.builder") && line.EndsWith(".app_name(\"etl\", True).getOrCreate()") && !line.Contains("master"));
        Assert.Contains("w = Window.partition_by(\"customer_id\").order_by(F.desc(\"amount\"))", etl);
        Assert.DoesNotContain(File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv")), line => line.Contains(",etl_job.py,"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "IOFilesInventory.csv")), line => line.StartsWith("/data/orders.json,in,etl_job.py,1,True,JSON,"));
        // The syntax error is an issue of its file.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv")),
            line => line.StartsWith("SPRKPY1001,") && line.Contains(",broken.py,in,1,"));
        // An embedded statement that does not parse gets the SQL engine's parse-error row, its message from the catalogue beside the engine.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv")),
            line => line.StartsWith("SSC-EWI-0001,") && line.Contains("STARTING AT 'CREATE'. EXPECTED 'STATEMENT' GRAMMAR. LAST MATCHING TOKEN WAS 'CREATE'"));
        Assert.True(File.Exists(Path.Combine(output, "Reports", "PythonSnowConvert", "DetailedReport.docx")));
        // 017's counter has its "*" fallback configuration, so the generic scanner's analyzer runs.
        Assert.DoesNotContain("KeyNotFoundException", File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(output, "Logs", "GenericScanner"), "*.log"))));
    }

    [Fact]
    public void Controller_WarnsOnUdfGivenOnlyItsReturnType()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "job.py"), """
            from pyspark.sql.functions import udf
            from pyspark.sql.types import IntegerType

            add_one = udf(returnType=IntegerType())(lambda x: x + 1)
            """);
        var output = Convert(input);

        // A udf call with its return type as its only, keyword, argument has no function to keep: it stays as written
        // and carries 111's udf warning.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv")),
            line => line.StartsWith("SPRKPY1073,") && line.Contains(",job.py,in,4,"));
    }

    [Fact]
    public void Controller_ConvertsJupyterNotebookWithSqlMagicCell()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "sales.ipynb"), """
            {"cells": [
              {"cell_type": "markdown", "metadata": {}, "source": ["# Sales"]},
              {"cell_type": "code", "execution_count": null, "metadata": {}, "outputs": [], "source": [
                "from pyspark.sql import SparkSession\n",
                "spark = SparkSession.builder.appName(\"nb\").getOrCreate()\n",
                "sales = spark.read.option(\"header\", \"true\").csv(\"/data/sales.csv\")"]},
              {"cell_type": "code", "execution_count": null, "metadata": {}, "outputs": [], "source": ["%sql\n", "SELECT region, COUNT(*) FROM sales GROUP BY region"]}],
             "metadata": {"kernelspec": {"display_name": "Python 3", "language": "python", "name": "python3"}, "language_info": {"name": "python"}},
             "nbformat": 4, "nbformat_minor": 5}
            """);
        File.WriteAllText(Path.Combine(input, "broken.ipynb"), "{ \"cells\": [ {\"cell_type\": \"code\", \"source\": [\"x = 1\"] ");
        var output = Convert(input);

        using var notebook = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(output, "Output", "sales.ipynb")));
        string Source(int cell) => string.Concat(notebook.RootElement.GetProperty("cells")[cell].GetProperty("source").EnumerateArray().Select(line => line.GetString()));
        Assert.Contains("spark = Session.builder.app_name(\"nb\", True).getOrCreate()", Source(1));
        // 169's parser gives the %sql magic the cell's next lines, so the SELECT is the magic's SQL (111's magic collectors), converted.
        Assert.Equal("%sql SELECT region, COUNT(*) FROM sales GROUP BY region;", Source(2));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SqlElementsInventory.csv")), line => line.StartsWith("SqlSelect,") && line.Contains(",sales.ipynb,1,3,"));
        var issues = File.ReadAllLines(Path.Combine(output, "Reports", "PythonSnowConvert", "Issues.csv"));
        Assert.DoesNotContain(issues, line => line.StartsWith("SPRKPY1101,"));
        // A notebook that is not JSON gets its parse-error row (069's task reads it as a Python one) and is copied unchanged.
        Assert.Contains(issues, line => line.StartsWith("SPRKPY1001,") && line.Contains(",broken.ipynb,"));
        Assert.Equal(File.ReadAllText(Path.Combine(input, "broken.ipynb")), File.ReadAllText(Path.Combine(output, "Output", "broken.ipynb")));
    }

    [Fact]
    public void Controller_ConvertsTheSqlCellsOfTwoNotebooksInOneRun()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        const string notebook = """
            {"cells": [
              {"cell_type": "code", "execution_count": null, "metadata": {}, "outputs": [], "source": ["x = 1"]},
              {"cell_type": "code", "execution_count": null, "metadata": {}, "outputs": [], "source": SQL}],
             "metadata": {"kernelspec": {"display_name": "Python 3", "language": "python", "name": "python3"}, "language_info": {"name": "python"}},
             "nbformat": 4, "nbformat_minor": 5}
            """;
        File.WriteAllText(Path.Combine(input, "one.ipynb"), notebook.Replace("SQL", "\"%sql\\nSELECT region, COUNT(*) AS n FROM orders GROUP BY region\""));
        File.WriteAllText(Path.Combine(input, "two.ipynb"), notebook.Replace("SQL", "[\"%%sql\\n\", \"SELECT region, COUNT(*) AS n FROM orders GROUP BY region\"]"));
        var output = Convert(input);

        // The notebooks are collected in parallel, each parsing its SQL cell through the one shared composition (069's container).
        foreach (var name in new[] { "one.ipynb", "two.ipynb" })
        {
            using var converted = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(output, "Output", name)));
            var sqlCell = converted.RootElement.GetProperty("cells")[1].GetProperty("source");
            Assert.EndsWith("SELECT region, COUNT(*) AS n FROM orders GROUP BY region;",
                sqlCell.ValueKind == System.Text.Json.JsonValueKind.String ? sqlCell.GetString() : string.Concat(sqlCell.EnumerateArray().Select(line => line.GetString())));
        }
    }

    [Fact]
    public void Controller_ConvertsDatabricksSourceNotebook()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "report.py"), """
            # Databricks notebook source
            from pyspark.sql.functions import col
            sales = spark.read.option("header", "true").csv("/data/sales.csv")

            # COMMAND ----------

            display(sales)

            # COMMAND ----------

            # MAGIC %sql
            # MAGIC SELECT region, COUNT(*) FROM sales GROUP BY region
            """);
        // Given by a relative path, as a user types it: the source is still taken for the notebook it holds.
        var output = Convert(Path.GetRelativePath(Environment.CurrentDirectory, input));
        Assert.Empty(Directory.GetFiles(Path.Combine(output, "Output"), "report.py", SearchOption.AllDirectories));

        // The notebook's cells become a Jupyter notebook; its first cell is the implicit imports cell (030's
        // Assets.ImplicitImports.py), which 111's replacer ends with the session the other cells use.
        var notebook = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(output, "Output"), "report.ipynb", SearchOption.AllDirectories)));
        // Written as nbformat 4, with the keys Jupyter's reader requires of it and of every code cell.
        using (var written = System.Text.Json.JsonDocument.Parse(notebook))
        {
            Assert.Equal(4, written.RootElement.GetProperty("nbformat").GetInt32());
            Assert.True(written.RootElement.TryGetProperty("nbformat_minor", out _));
            Assert.All(written.RootElement.GetProperty("cells").EnumerateArray(), cell => Assert.Equal(0, cell.GetProperty("outputs").GetArrayLength()));
            Assert.All(written.RootElement.GetProperty("cells").EnumerateArray(), cell => Assert.Equal(System.Text.Json.JsonValueKind.Null, cell.GetProperty("execution_count").ValueKind));
        }
        Assert.Contains("\"source\": \"import sfutils\\nfrom snowflake.snowpark import Session\\nspark = Session.getActiveSession() or Session.builder.configs(connection_parameter).getOrCreate()\"", notebook);
        Assert.Contains("\"source\": \"from snowflake.snowpark.functions import col\\nsales = spark.read.option(", notebook);
        Assert.Contains("\"source\": \"display(sales)\"", notebook);
        Assert.Contains("\"source\": \"SELECT region, COUNT(*) FROM sales GROUP BY region;\"", notebook);
        // The SQL cell's statement is measured on its decoded text: one literal, its keywords counted.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SqlStatementsInventory.csv")),
            line => line.StartsWith("NotebookCell,in,report.py,1,0,\"{\"\"SELECT\"\":1,\"\"FROM\"\":1,\"\"GROUP BY\"\":1}\",") && line.Split("}\",")[1].StartsWith("54,1,0,"));
    }

    [Fact]
    public void Controller_ConvertsScalaDollarColumnAfterSessionImplicits()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "Dollar.scala"), """
            import org.apache.spark.sql.SparkSession
            import org.apache.spark.sql.functions._

            object Dollar {
              def main(args: Array[String]): Unit = {
                val spark = SparkSession.builder().appName("etl").getOrCreate()
                import spark.implicits._
                val df = spark.read.parquet("/data/orders")
                df.filter($"amount" > 0).show()
              }
            }
            """);
        // The engine resolved $"amount" through a concrete _Seq*[scala.Any], whose creation looked itself up and created
        // itself again until the stack overflowed; it now resolves as the Column of StringContext's $ (016).
        var output = Convert(input);
        Assert.Contains("df.filter($\"amount\" > 0).show()", File.ReadAllText(Path.Combine(output, "Output", "Dollar.scala")));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")),
            line => line.StartsWith("org.apache.spark.sql.DataFrame.filter,in,Dollar.scala,") && line.Contains(",True,True,Direct,"));
        Assert.Single(File.ReadAllLines(Path.Combine(output, "Reports", "Issues.csv")));
    }

    [Fact]
    public void Controller_ConvertsScalaBraceImportsAndTheirSession()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "EtlJob.scala"), """
            import org.apache.spark.sql.{SaveMode, SparkSession}
            import org.apache.spark.sql.functions.{col, when, count, udf, lit}

            object EtlJob {
              def main(args: Array[String]): Unit = {
                val spark = SparkSession.builder.appName("etl").getOrCreate()
                val sized = spark.read.parquet("/data/orders").withColumn("size", when(col("amount") > 100, lit("big")).otherwise(lit("small")))
                val orders = spark.read.format("json").load("/data/orders.json").filter(col("amount") > 0)
                val totals = sized.groupBy("country").agg(count("*").as("n"))
                sized.write.mode(SaveMode.Overwrite).saveAsTable("analytics.top")
              }
            }
            """);
        var output = Convert(input);

        // 016 loads a brace import's names, so SparkSession resolves and 035's session replacer builds the Snowpark session;
        // every selected name has its row (162) and org.apache.spark.sql its package rule (scala.map), so none is dropped.
        var converted = File.ReadAllLines(Path.Combine(output, "Output", "EtlJob.scala"));
        Assert.Equal("import com.snowflake.snowpark.{ SaveMode, Session }", converted[0].Trim());
        Assert.Contains(converted, line => line.Trim() == "import com.snowflake.snowpark.functions.{ col, when, count, udf, lit }");
        Assert.Contains(converted, line => line.Trim() == "val spark = Session.builder.configFile(\"connection.properties\").create");
        // 016 types a String parameter scala.String, as the resolver types a string literal and 035's rules key on, so
        // format(...).load(path) becomes the reader of that format (Snowpark's reader has neither) and count("*") counts col("*").
        Assert.Contains(converted, line => line.Trim() == "val orders = spark.read.json(\"/data/orders.json\").filter(col(\"amount\") > 0)");
        Assert.Contains(converted, line => line.Trim() == "val totals = sized.groupBy(\"country\").agg(count(col(\"*\")).as(\"n\"))");
    }

    [Fact]
    public void Controller_ConvertsScalaSparkFileThroughEngineProcess()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "Job.scala"), """
            import org.apache.spark.sql.SparkSession
            import org.apache.spark.sql.functions._

            object Job {
              def main(args: Array[String]): Unit = {
                val spark = SparkSession.builder.appName("job").getOrCreate()
                val other = SparkSession.builder().appName("other").getOrCreate()
                val sales = spark.read.option("header", "true").csv("/data/sales.csv")
                val totals = sales.withColumn("amount", col("amount").cast("double")).filter(col("amount") > 0).groupBy("region").agg(sum("amount"))
                spark.sql("SELECT region, count(*) FROM sales GROUP BY region").show()
                totals.write.mode("overwrite").parquet("/data/out")
              }
            }
            """);
        File.WriteAllText(Path.Combine(input, "Broken.scala"), "object Broken {\n  def f( = 1\n}\n");
        File.WriteAllText(Path.Combine(input, "Report.scala"), """
            // Databricks notebook source
            import org.apache.spark.sql.SparkSession
            val spark = SparkSession.builder.appName("report").getOrCreate()
            val sales = spark.read.option("header", "true").csv("/data/sales.csv")

            // COMMAND ----------

            // MAGIC %sql
            // MAGIC SELECT region, COUNT(*) FROM sales GROUP BY region
            """);
        var output = Convert(input);

        // 016's Spark symbols resolve the file's imports and calls; scala.map and 162's rows make SparkSession Snowpark's Session,
        // and 035's session replacer builds it from the connection.properties it writes beside the output.
        var converted = File.ReadAllText(Path.Combine(output, "Output", "Job.scala"));
        Assert.StartsWith("import com.snowflake.snowpark.Session", converted);
        Assert.Contains("val spark = Session.builder.configFile(\"connection.properties\")", converted);
        Assert.Contains("val other = Session.builder.configFile(\"connection.properties\")", converted);
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")),
            line => line.StartsWith("org.apache.spark.sql.DataFrame.groupBy,in,Job.scala,") && line.Contains(",True,True,Direct,"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")),
            line => line.StartsWith("org.apache.spark.sql.DataFrameReader.option,in,Job.scala,") && line.Contains(",True,True,Direct,"));
        // The SMA reports: the Spark usages inventory, and the syntax error in the issues.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SparkUsagesInventory.csv")),
            line => line.StartsWith("org.apache.spark.sql.SparkSession,in,Job.scala,"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "Issues.csv")),
            line => line.StartsWith("SPRKSCL1001,Parsing error,") && line.Contains(",Broken.scala,in,2,"));
        // The builder's appName has its status row (162), which 035's session replacer comments out: no "Not defined" on its line.
        Assert.DoesNotContain(File.ReadAllLines(Path.Combine(output, "Reports", "Issues.csv")), line => line.StartsWith("SPRKSCL1142,") && line.Contains(",Job.scala,in,6,"));
        // The reader's option("header", ...) issue, registered against its node, has its node type, cell id, line and column.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "Issues.csv")),
            line => line.StartsWith("SPRKSCL1168,") && line.Contains(",None, Snowflake.SnowConvert.Scala.AST.SclTailCallFunction,0,Job.scala,in,8,27,"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SqlStatementsInventory.csv")),
            line => line.StartsWith("org.apache.spark.sql.SparkSession.sql,"));
        // The sql call is listed in the embedded-SQL inventory with its position, and the parquet write in the I/O inventory.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "SqlEmbeddedUsageInventory.csv")),
            line => line.Contains(",in,Job.scala,1,") && line.Contains(",org.apache.spark.sql.SparkSession.sql,True,") && line.EndsWith(",10,10"));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "IOFilesInventory.csv")),
            line => line.StartsWith("/data/out,in,Job.scala,1,True,") && line.Contains(",Write,True,11,"));
        Assert.True(File.Exists(Path.Combine(output, "Reports", "DetailedReport.docx")));
        // A Databricks source notebook goes through the Databricks parser (046's .scala loader reads its JSON working copy)
        // and becomes a Jupyter notebook whose %sql cell converts through the SQL engine, as a Python notebook's does.
        using var notebook = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(output, "Output", "Report.ipynb")));
        Assert.Equal("SELECT region, COUNT(*) FROM sales GROUP BY region;", notebook.RootElement.GetProperty("cells")[2].GetProperty("source").GetString());
        Assert.Equal(4, notebook.RootElement.GetProperty("nbformat").GetInt32());
        // Its SQL reports reach the assessment model and its zip, as a Python run's do.
        using var assessment = System.IO.Compression.ZipFile.OpenRead(Assert.Single(Directory.GetFiles(output, "AssessmentFiles_*.zip")));
        Assert.Contains(assessment.Entries, entry => entry.FullName.StartsWith("SnowConvertReports/Issues."));
        // The notebook is sized once, under its own name (its working copy stands for it; the source is not read as Scala too).
        Assert.StartsWith("Report.scala,", Assert.Single(File.ReadAllLines(Path.Combine(output, "Reports", "NotebookSizeInventory.csv")), line => line.Contains("Report.scala")));
        // Its parse result and its option("header", ...) issue are named so too, not by the working copy.
        Assert.EndsWith(",Success,False,", Assert.Single(File.ReadAllLines(Path.Combine(output, "Reports", "InputFilesInventory.csv")), line => line.StartsWith("Report.scala,")));
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "Issues.csv")), line => line.StartsWith("SPRKSCL1168,") && line.Contains(",0,Report.scala,in,"));
    }

    [Fact]
    public void Controller_KeepsThePomBuildSectionOfAScalaProject()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "Job.scala"), "object Job {\n  def main(args: Array[String]): Unit = {}\n}\n");
        File.WriteAllText(Path.Combine(input, "pom.xml"), """
            <project xmlns="http://maven.apache.org/POM/4.0.0">
              <modelVersion>4.0.0</modelVersion>
              <groupId>org.demo</groupId>
              <artifactId>app</artifactId>
              <version>1.0</version>
              <dependencies>
                <dependency><groupId>org.apache.spark</groupId><artifactId>spark-core_2.12</artifactId><version>3.1.2</version></dependency>
              </dependencies>
              <build>
                <plugins>
                  <plugin>
                    <groupId>net.alchim31.maven</groupId>
                    <artifactId>scala-maven-plugin</artifactId>
                    <dependencies>
                      <dependency><groupId>org.scala-lang</groupId><artifactId>scala-compiler</artifactId><version>2.12.15</version></dependency>
                    </dependencies>
                  </plugin>
                </plugins>
              </build>
            </project>
            """);
        var output = Convert(input, ExecutionMode.Assessment);

        // 006's Maven processor rewrote everything from the first <dependencies> to the last </dependencies> (the
        // plugin's), cutting the build section's opening tags: the rewritten pom did not parse and none was written.
        var pom = File.ReadAllText(Assert.Single(Directory.GetFiles(output, "pom.xml", SearchOption.AllDirectories)));
        Assert.Contains("<artifactId>scala-maven-plugin</artifactId>", pom);
        Assert.Contains("<artifactId>scala-compiler</artifactId>", pom);
    }
}
