/*
 * Turns a Spark DataFrameReader chain that ends in load and is set up for a valid connector into a
 * database API connection call. ShouldTransform requires a load symbol plus a valid connector
 * tail. Transform reads the format argument and the option calls from the original node, builds
 * one replacement tail through ConnectorTransformationUtils, keeps the non-reader tails and
 * attaches a driver-installation issue. Around each visited primary, BeforeChildren records the
 * read format and resets the option map on the shared context, and AfterChildren queues a pyodbc
 * import.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Connectors
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryConnectorsReplacer : PyReplacerBase<PyPrimary, PyPrimary>
    {
        public override int Priority => 70;

        public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
            => ConnectorTransformationFilters(node, ctx);

        public override bool Transform(PyPrimary node, IPySclReplacerContext ctx, PyPrimary originalNode, out PyPrimary result)
        {
            // Tails are taken from originalNode, not node, and symbols are resolved with
            // originalNode as parent; the result is still a copy of node.
            var tails = originalNode.Tail;
            var tailsFuncCall = tails.OfType<PyTailFuncCall>();

            // The format value is the literal at position 0 of the first format call, with source
            // passed as the argument name.
            var format = PyArgsResolver.GetArgLiteralValue(tailsFuncCall.FirstOrDefault(tail => MatchFullName(originalNode, tail, "pyspark.sql.readwriter.DataFrameReader.format", ctx))!.FuncCall, 0, "source");

            // All option calls, in their original order, are combined with the format to produce
            // one connection tail.
            var connectorFunction = ConnectorTransformationUtils.GetDbApiConnectionTailFuncCall(
                 tailsFuncCall.Where(tail => MatchFullName(originalNode, tail, "pyspark.sql.readwriter.DataFrameReader.option", ctx)),
                 format);

            // For spark.read.format(...).option(...).load(), the reader-method calls are removed
            // and the connection call is appended after the tails that remain.
            var newPrimaryTails = GetPrefixTails(tails, originalNode, ctx)
                .Append(connectorFunction)
                .ToArray();

            AddDriverInstallmentEwi(node, format, ctx);

            result = node.Copy(tail: Sequence.Create(newPrimaryTails));

            return true;
        }

        protected override void BeforeChildren(PyPrimary node, IPySclReplacerContext ctx)
        {
            try
            {
                var readerWriterFormatInfo = ReaderWriterUtils.GetFormatInformation(node);

                // An unsupported format is stored as Unknown rather than as its detected value.
                ctx.ReadFormat = readerWriterFormatInfo.IsFormatSupported
                        ? readerWriterFormatInfo.Format
                        : ReaderWriterFormat.Unknown;

                // Each call replaces the map, so options collected under an earlier primary are
                // discarded.
                ctx.OptionsToAdd = new Dictionary<string, PyArgInfo>();
            }
            catch (Exception exception)
            {
                // Failures here are passed to PerformCatchLogic instead of propagating.
                ctx.PerformCatchLogic(nameof(BeforeChildren), node, IsScope, exception);
            }
        }

        protected override void AfterChildren(PyPrimary node, IPySclReplacerContext ctx)
        {
            // Nothing here checks whether a connector was rewritten; the import is queued every
            // time this runs.
            PerformPyOdbcImport(ctx);
        }

        private static bool ConnectorTransformationFilters(PyPrimary node, IPySclReplacerContext ctx)
        {
            var nodeSymbol = ctx.GetSymbol(node);
            return
                nodeSymbol is not null &&
                nodeSymbol.FullName == "pyspark.sql.readwriter.DataFrameReader.load" &&
                node.Tail.OfType<PyTailFuncCall>()
                    .Any(tailFuncCall => ConnectorTransformationUtils.IsValidConnector(node, tailFuncCall, ctx));
        }

        private static void PerformPyOdbcImport(IPySclReplacerContext ctx)
        {
            var dbImportList = new List<PackageImportStructureNameAlias>() {
                    new("pyodbc",null)
                };
            var pyOdbcImport = new PackageImportStructure(dbImportList, null);
            ctx.PackageNamesToImport.Add(pyOdbcImport);
        }

        /// <summary>
        /// Compares the tail's symbol, resolved in the context of its parent primary, with an exact
        /// full name.
        /// </summary>
        private static bool MatchFullName(PyPrimary parent, PyTail tail, string fullName, IPySclReplacerContext ctx)
            => ctx.GetSymbolWithParent(tail, parent).FullName == fullName;

        private static void AddDriverInstallmentEwi(PyPrimary node, string format, IPySclReplacerContext ctx)
        {
            var driverInstallmentRequired = ctx.EwiCatalog.GetIssue(IssueResources.SmaIssues.Python.DriverInstallmentRequired);
            // Only the exact format oracle selects the Oracle driver; every other value, including
            // null, gets the SQL Server driver.
            var driver = format == "oracle" ? ConnectorTransformationUtils.OracleDriver : ConnectorTransformationUtils.SqlServerDriver;

            PyReplacerUtils.GenerateEwiMessage(node, ctx, driverInstallmentRequired, driver);
        }

        private static IEnumerable<PyTail> GetPrefixTails(Sequence<PyTail> tails, PyPrimary originalNode, IPySclReplacerContext ctx)
        {
            // Exclude all the Connector related expressions
            // i.e. spark.read.format("oracle").option('dbTable', 'value');
            // 1. spark.read -> pyspark.sql.session.SparkSession.read
            // 2. .format    -> pyspark.sql.readwriter.DataFrameReader.format    - [CONNECTOR_METHOD]
            // 3. .option    -> pyspark.sql.readwriter.DataFrameReader.option    - [CONNECTOR_METHOD]
            // 4. load       -> pyspark.sql.readwriter.DataFrameReader.load      - [CONNECTOR_METHOD]
            return tails.Where(tail => tail is PyTailDotName || ctx.GetSymbolWithParent(tail, originalNode).FullName is
                                                                    not "pyspark.sql.readwriter.DataFrameReader.format" and
                                                                    not "pyspark.sql.readwriter.DataFrameReader.load" and
                                                                    not "pyspark.sql.readwriter.DataFrameReader.option");
        }
    }
}
