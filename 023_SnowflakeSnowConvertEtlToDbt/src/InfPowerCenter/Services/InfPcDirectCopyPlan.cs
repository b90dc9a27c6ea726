using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfPc.AST;

#pragma warning disable CA1050
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services
{
    /// <summary>
    /// Captures everything needed to emit the single-model direct-copy replacement for
    /// an identity-passthrough flat-file-to-tables mapping: a stage-read plan (file format,
    /// stage path, target resolution), the per-column source type info needed to build the
    /// staging SELECT, and the target repository/folder/mapping labels for task config YAML.
    ///
    /// Mirrors <c>SnowConvert.DataStage.EtlToDbt.Services.DsFlatFileDirectCopyPlan</c> in role:
    /// extracted once from parsed AST (no re-parsing), carries the dbt slugging helpers the
    /// generator needs.
    /// </summary>
    public sealed record InfPcDirectCopyPlan(
        string RepositoryName,
        string FolderName,
        string MappingName,
        string SourceDefinitionName,
        string SourceInstanceName,
        string TargetDatabase,
        string TargetSchema,
        string TargetTableName,
        InfPcFlatFileReadPlan ReadPlan,
        IReadOnlyList<InfPcDirectCopyColumn> Columns)
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>Convenience: the stage folder path emitted by the read plan.</summary>
        public string StagePath => ReadPlan.StagePathName;

        /// <summary>Convenience: the bare file format name (no quoting/DB/schema).</summary>
        public string FileFormatName => ReadPlan.FileFormatName;

        /// <summary>
        /// Returns a clone of the plan whose stage read path is scoped to a specific source
        /// file. SCAI emits one dbt model per file for an INFA file-list source (one session
        /// per imported CSV); without this, that one model would glob the whole source folder
        /// and load every staged file instead of only its own. Keyed by the same
        /// file-list-independent discriminator the task config generator uses, so both sides
        /// resolve an identical path: the source folder/instance context, then the source
        /// definition name when the folder—shared by every file-list session in the mapping—
        /// is empty.
        /// </summary>
        public InfPcDirectCopyPlan WithSourceFileName(string sourceFileName)
        {
            // The instance folder wins; the mapping's folder stands in only when the source
            // carries none, so the scoped path always has a folder segment.
            var sourceFolderName = ReadPlan.Source.SourceFolderName;
            if (string.IsNullOrWhiteSpace(sourceFolderName))
            {
                sourceFolderName = FolderName;
            }

            // Same fallback for the definition: the read plan's table name first, then the
            // definition name captured at extraction.
            var definitionName = ReadPlan.Source.TableName;
            if (string.IsNullOrWhiteSpace(definitionName))
            {
                definitionName = SourceDefinitionName;
            }

            // Keep these arguments in step with the task config generator, which builds the same
            // path; a mismatch would point the model at a file the task never stages.
            var scopedStagePath = FlatFileStageHelper.BuildInfBoundSourceLandStageFilePath(
                sourceFolderName,
                definitionName,
                sourceFileName);

            // Nested with-expressions swap only the stage path; the format name, target and
            // columns stay shared with this plan, which is left untouched.
            return this with { ReadPlan = ReadPlan with { StagePathName = scopedStagePath } };
        }

        /// <summary>
        /// Builds the <c>SfCopyInto</c> statement that materializes the incremental snapshot
        /// by staging the source file directly into the target table, reading each column at
        /// its source position with a type-checked cast to the target Snowflake type.
        /// </summary>
        public ISqlStatement BuildCopyStatement()
        {
            // Semicolon is set because the copy is emitted as a complete standalone statement.
            var statBuilder = new SfStat.Builder
            {
                Semicolon = true
            };
            var copyBuilder = statBuilder.GetStatBuilder<SfCopyInto, SfCopyInto.Builder>(SfCopyInto.Factory);

            copyBuilder.TargetName = TargetTranslatorBase.BuildQualifiedTargetName(
                TargetDatabase,
                TargetSchema,
                TargetTableName);

            // Naming the target columns explicitly lets the table hold extra columns and keeps the
            // load independent of the table's column order.
            copyBuilder.ColNames = Sf.CopyIntoColNames(Sequence.Create<SqlExpr, SqlComma>(
                Columns.Select(column => (SqlExpr)Sql.SingleNameExpr(column.TargetColumnName)).ToList()));

            copyBuilder.SetSourceBuilder(BuildSource());
            return statBuilder.Build();
        }

        private SfCopyIntoFromClause.Builder BuildSource()
        {
            // COPY INTO accepts a transforming query only as a parenthesised subquery, hence both
            // parentheses.
            var subQueryBuilder = new SqlSubQuery.Builder
            {
                Lpar = true,
                Rpar = true
            };

            var selectBuilder = subQueryBuilder
                .GetQueryExpressionBuilder(SfQuerySyntax.Factory)
                .GetQueryBuilder(SqlSelect.Factory)
                .GetSelectBodyBuilder(SqlSelectBody.Factory);

            // Each output column reads the positional stage alias $n and casts it, so the select
            // order must match ColNames; both are built from Columns in the same order. A column
            // at position 3 of a DECIMAL(10,2) source becomes a cast of $3 to the sized type.
            selectBuilder.Columns = Columns
                .Select(column =>
                {
                    SqlExpr stageField = Sql.SingleNameExpr($"${column.SourcePosition}");
                    var targetSnowflakeType = InfPcDataTypeMapping.BuildSizedSnowflakeType(
                        column.SourceDataType,
                        column.SourcePrecision,
                        column.SourceScale);

                    return (SqlExpr)Sql.ExplicitCast(stageField, targetSnowflakeType);
                })
                .ToList();

            // The stage call binds the path and file format, so a path narrowed by
            // WithSourceFileName limits the read to that one file.
            selectBuilder.SelectBodyClausesBuilder.Add(
                Sql.FromClause(true, new SqlFromElement[] { FlatFileStageHelper.BuildBoundLandStageCall(StagePath, FileFormatName) }));

            var copyIntoFromClause = new SfCopyIntoFromClause.Builder();
            copyIntoFromClause.SetSubQueryBuilder(subQueryBuilder);
            return copyIntoFromClause;
        }
    }

    /// <summary>
    /// One column the direct-copy plan needs to read from the stage file: its 1-based source
    /// position (for a headerless file, where stage columns are positional <c>$n</c> aliases
    /// rather than names), the Informatica source datatype/precision/scale that drive the
    /// type-checked <c>CAST</c> on the staged value, and the target column name it lands in.
    /// </summary>
    public sealed record InfPcDirectCopyColumn(
        int SourcePosition,
        string SourceDataType,
        int SourcePrecision,
        int SourceScale,
        string TargetColumnName,
        string SourceColumnName = "");
}
