using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// One instance holds the state of a single BULK INSERT: each MapBulkInsert call overwrites the
    /// file, names and options and appends to the same dependency list.
    /// </summary>
    public class TSqlBulkInsertManager(IEwiProcessor ewiProcessor, TSqlBulkInsertManager enclosing = null)
    {
        private const string Stage = "STAGE";
        private const string FileFormat = "FILE_FORMAT";
        private const string FileFormatOption = "FILE_FORMAT";
        private const string AutoCompressOption = "AUTO_COMPRESS";
        private const string FalseValue = "FALSE";
        private const string StageCallConst = "@{0}";
        private const string Order = "ORDER";
        private const string SkipHeader = "SKIP_HEADER";

        /// <summary>
        /// Enclosing BULK INSERT manager for nested scope dependency creation.
        /// </summary>
        public TSqlBulkInsertManager Enclosing { get; } = enclosing;

        /// <summary>
        /// SfCopyInto statement to be replaced from <see cref="TSqlToSnowVisitor.VisitTSqlBulkInsertMember"/>
        /// <inheritdoc cref="CreatePut"/>
        /// <inheritdoc cref="CreateStage"/>
        /// </summary>
        public SfCopyInto MapBulkInsert(TSqlBulkInsert node, TSqlToSnowContext ctx, string id = "")
        {
            // Must run before StagedFileName and StageCall, which read File and StageName set
            // here.
            SetupDependencies(node, ctx, id);
            var stagedFile = StagedFileName();
            // The file path is appended only when a plain file name could be derived; otherwise
            // COPY INTO reads the whole stage.
            var stage = snowflake.CopyIntoStagePath(
                snowflake.AtName(StageCall),
                stagedFile != null,
                stagedFile);
            return snowflake.CopyInto(ObjectName, stage);
        }

        /// <summary>
        /// Builds the dependency statement set of the manager, including file transfer, new file format, new stage, and the given statement.
        /// </summary>
        public ITSqlsStatement[] BuildDependencies(TSqlsStat node)
        {
            // The given statement goes last, after the file format, stage and PUT added during
            // mapping, so objects exist before they are used.
            dependencies.Add(node);
            return [.. dependencies];
        }

        /// <summary>
        /// Setup all variables needed to map file bulk inserts to SfCopyInto.
        /// </summary>
        private void SetupDependencies(TSqlBulkInsert node, TSqlToSnowContext ctx, string id)
        {
            ObjectName = node.ObjectName;
            BulkOptions = node.With.Value?.Options;
            File = node.DataFile.Literal.Text.Trim('\'');
            // id is a format string with a {0} slot; an id such as "{0}_proc1" gives
            // "STAGE_proc1", while the default empty id gives an empty name.
            StageName = string.Format(id, Stage);
            FileFormatName = string.Format(id, FileFormat);
            // File format comes first because the stage created next refers to it by name.
            dependencies.Add(CreateFileFormat(ctx));
            dependencies.Add(CreateStage());
            dependencies.Add(TSqlsEmit.Instance.Stat(CreatePut(ctx), termination));
        }

        /// <summary>
        /// Adds the EWI corresponding to the PUT command, depending on the current context.
        /// </summary>
        private void ProcessEwi(TSqlToSnowContext ctx, SfPut put)
        {
            // Dynamic SQL collection takes priority; only otherwise is the PUT itself decorated,
            // with a different issue inside and outside dynamic blocks.
            if (ctx.DynamicCollector != null)
            {
                ctx.DynamicCollector.Add(BulkInsertPartiallyTransformed, Array.Empty<string>());
            }
            else if (ctx.IsInsideDynamicSqlBlock)
            {
                ewiProcessor.AddEwiDecoration(put, ctx, BulkInsertPartiallyTransformed);
                ctx.DynamicSqlBlockHasBulkInsert = true;
            }
            else
            {
                ewiProcessor.AddEwiDecoration(put, ctx, PartialDdlFunctionality);
            }
        }

        /// <summary>
        /// Computes the file name of the current bulk file path.
        /// </summary>
        /// <returns>The file name or null if there is no file name.</returns>
        private SqlIdent StagedFileName()
        {
            if (File.Contains("/*<<", StringComparison.OrdinalIgnoreCase) ||
                File.Contains("/*>>", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            var fileName = CrossPlatformPath.GetFileName(File);
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            return fileName;
        }

        /// <summary>
        /// Generates a PUT command ready for being suffixed with the id of the procedure.
        /// It also adds the EWI decoration commented for the pre-processed generation.
        /// </summary>
        /// <returns>A <see cref="SfPut"/> statement.</returns>
        private SfPut CreatePut(TSqlToSnowContext ctx)
        {
            // Paths with spaces are wrapped in double quotes so the PUT file argument stays a
            // single token.
            var fileName = snowflake.File(File.Contains(" ") ? "\"" + File + "\"" : File);
            var stage = snowflake.AtName(StageCall);
            // autocompress option
            var leftAut = sql.SimpleName(AutoCompressOption);
            var rightAut = sql.SingleNameExpr(FalseValue);
            // AUTO_COMPRESS = FALSE keeps the uploaded file under its original name, matching the
            // name used in the COPY INTO stage path.
            List<SfPutOption> optionsList =
            [
                snowflake.NameExprPutOption(sql.NameExprValue(leftAut, true, rightAut))
            ];
            SfPut putStatement = snowflake.Put(fileName, stage, optionsList);
            this.ProcessEwi(ctx, putStatement);
            return putStatement;
        }

        /// <summary>
        /// Generates a CREATE OR REPLACE command ready for being suffixed with the id of the procedure.
        /// It uses the id stored in <see cref="TSqlBulkInsertManager.StageName"/>.
        /// </summary>
        /// <returns>A <see cref="TSqlsStat"/> statement.</returns>
        private ITSqlsStatement CreateStage()
        {
            var leftFF = sql.SimpleName(FileFormatOption);
            var rightFF = sql.SingleNameExpr(FileFormatName);
            List<ISfStageOption> optionList =
            [
                snowflake.NameExprStageOption(sql.NameExprValue(leftFF,
                    true,
                    rightFF))
            ];
            var stat = snowflake.CreateStage(sql.SimpleName(StageName), sql.OrReplace(), null, null, optionList
            );

            return TSqlsEmit.Instance.Stat(
                stat,
                termination
                );
        }

        private ITSqlsStatement CreateFileFormat(TSqlToSnowContext ctx)
        {
            List<string> droppedOptions = [];
            var mappedOptions = MapBulkOptions(droppedOptions);
            // Unmapped options are collected during mapping and reported afterwards, one issue per
            // dropped option name, on this statement.
            var createFileFormat = snowflake.CreateFileFormat(sql.SimpleName(FileFormatName), sql.OrReplace(), false, null, mappedOptions);

            foreach (var option in droppedOptions)
            {
                ewiProcessor.AddEwiDecoration(createFileFormat, ctx, FormatOptionIgnored, CommentPos.Above, option);
            }
            return TSqlsEmit.Instance.Stat(createFileFormat, termination);
        }

        /// <summary>
        /// Bulk options known to the Snowflake counterpart.
        /// </summary>
        private static Dictionary<string, string> optionMappings = new(StringComparer.OrdinalIgnoreCase)
        {
            { "FORMAT", "TYPE" },
            { "FIELDTERMINATOR", "FIELD_DELIMITER" },
            { "FIRSTROW", "SKIP_HEADER" },
            { "ROWTERMINATOR", "RECORD_DELIMITER" },
            { "FIELDQUOTE", "FIELD_OPTIONALLY_ENCLOSED_BY" },
        };

        private List<SqlNameExprValue> MapBulkOptions(List<string> droppedOptions)
        {
            List<SqlNameExprValue> values = new();
            if (BulkOptions == null)
            {
                return values;
            }
            foreach (TSqlBulkOption option in BulkOptions)
            {
                // ORDER has no file-format counterpart and is always reported as dropped.
                if (option is TSqlOrderBulkOption)
                {
                    droppedOptions.Add(Order);
                    continue;
                }
                // Option kinds other than ORDER and name/value pairs are skipped silently, without
                // an issue.
                if (option is not TSqlNameExprBulkOption nameExpr)
                {
                    continue;
                }
                var mappedOption = MapBulkOption(nameExpr);
                if (mappedOption == null)
                {
                    droppedOptions.Add(nameExpr.Value.Name.GetName());
                    continue;
                }
                values.Add(mappedOption);
            }
            return values;
        }

        private static SqlNameExprValue MapBulkOption(
            TSqlNameExprBulkOption node)
        {
            var optionName = node.Value.Name.GetName();
            // An option without a value is treated as unknown and reported as dropped.
            if (node.Value.Value.HasValue && optionMappings.TryGetValue(optionName, out var snowflakeOptionName))
            {
                var mappedValue = snowflakeOptionName == SkipHeader
                    ? DecrementFirstRow(node.Value.Value.Value)
                    : node.Value.Value.Value;
                return sql.NameExprValue(sql.SimpleName(snowflakeOptionName), true, mappedValue);
            }
            return null;
        }

        private static SqlExpr DecrementFirstRow(SqlExpr firstRow)
        {
            // FIRSTROW = 1 means a headerless CSV (Snowflake default SKIP_HEADER = 0).
            // FIRSTROW = N (N>1) means skip N-1 header lines (Snowflake SKIP_HEADER = N-1).
            if (firstRow is not SqlSignedNumericLiteral numeric
                || !int.TryParse(numeric.Literal.Text, out var value))
            {
                return firstRow;
            }
            // Non-literal or non-integer values pass through unchanged; FIRSTROW = 0 is clamped to
            // 0 rather than -1.
            return sql.SignedNumericLiteral(Math.Max(0, value - 1));
        }

        /// <summary>
        /// Manager's Snowflake emitter instance.
        /// </summary>
        private static SfEmit snowflake = SfEmit.Instance;
        private static SqlEmit sql = SqlEmit.Instance;
        private readonly List<ITSqlsStatement> dependencies = new();
        /// <summary>
        /// Current stage name (for whole manager).
        /// </summary>
        private string StageName { get; set; } = string.Empty;
        /// <summary>
        /// Sql string for stage referenciation.
        /// </summary>
        private string StageCall => string.Format(StageCallConst, StageName);
        /// <summary>
        /// Current file format name (for whole manager).
        /// </summary>
        private string FileFormatName { get; set; } = string.Empty;
        /// <summary>
        /// Current bulk file path (for whole manager).
        /// </summary>
        private string File { get; set; } = string.Empty;
        /// <summary>
        /// Current bulk options (for whole manager).
        /// </summary>
        private Sequence<TSqlBulkOption, SqlComma> BulkOptions { get; set; }
        /// <summary>
        /// Current insert object name (for whole manager).
        /// </summary>
        private SqlName ObjectName { get; set; }
        /// <summary>
        /// Commonly added termination for inner statements.
        /// </summary>
        private readonly TSqlsStatementTermination termination = TSqlsEmit.Instance.StatementTermination(
                StatementTerminationEnum.Semicolon
            );
    }
}
