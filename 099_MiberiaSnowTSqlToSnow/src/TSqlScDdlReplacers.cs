/*
 * Registers one replacer per T-SQL DDL statement type that has no Snowflake counterpart: CREATE
 * and ALTER ASSEMBLY, CREATE and ALTER PARTITION FUNCTION, CREATE FULLTEXT CATALOG and ALTER
 * SCHEMA TRANSFER. Each class derives from TSqlUnsupportedDdlCommentOutReplacer, with the handled
 * node type as the generic argument, and the shared base does the work. The subclasses only choose
 * the issue name and, for some, the argument text that explains it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    #region Assembly

    /// <summary>
    /// The contract name "TSql-&gt;Snow" ties this replacer to imports that ask for
    /// IExtensibleAstDelegate under that name.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateAssemblyReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlCreateAssembly>
    {
        protected override IssueName Issue => IssueName.CREATE_ASSEMBLY_IS_NOT_SUPPORTED;
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterAssemblyReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlAlterAssembly>
    {
        protected override IssueName Issue => IssueName.ALTER_ASSEMBLY_IS_NOT_SUPPORTED;
    }

    #endregion

    #region Partitioning

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterPartitionFunctionReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlAlterPartitionFunction>
    {
        protected override IssueName Issue => IssueName.NO_PARTITIONING_CONSTRUCTS;

        /// <summary>
        /// The message text replaces the base's issue arguments; the assembly and schema-transfer
        /// replacers don't override this, so they keep the base's default.
        /// </summary>
        protected override string[] IssueArguments => ["ALTER PARTITION FUNCTION HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE MANAGES STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS, SO THE SPLIT OR MERGE OF RANGE BOUNDARIES IS NOT CARRIED OVER."];
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCreatePartitionFunctionReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlCreatePartitionFunction>
    {
        protected override IssueName Issue => IssueName.NO_PARTITIONING_CONSTRUCTS;

        /// <summary>
        /// Same issue name as the ALTER form, but the text adds the clustering-key alternative.
        /// </summary>
        protected override string[] IssueArguments => ["CREATE PARTITION FUNCTION HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE MANAGES STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS, SO THE RANGE BOUNDARIES ARE NOT CARRIED OVER. IF THE PARTITIONING SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING KEY WITH ALTER TABLE ... CLUSTER BY (COLS) INSTEAD."];
    }

    #endregion

    #region Fulltext

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateFulltextCatalogReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlCreateFulltextCatalog>
    {
        protected override IssueName Issue => IssueName.NO_PARTITIONING_CONSTRUCTS;

        /// <summary>
        /// The issue name is shared with the partition-function replacers, so only this argument
        /// text differs.
        /// </summary>
        protected override string[] IssueArguments => ["CREATE FULLTEXT CATALOG HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FULL-TEXT CATALOGS. FOR FULL-TEXT QUERIES, USE THE SEARCH FUNCTION, AND ADD SEARCH OPTIMIZATION ON FULL_TEXT FOR THE SEARCHED COLUMNS IF NEEDED."];
    }

    #endregion

    #region ALTER SCHEMA TRANSFER

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterSchemaTransferReplacer : TSqlUnsupportedDdlCommentOutReplacer<TSqlAlterSchemaTransfer>
    {
        protected override IssueName Issue => IssueName.ALTER_SCHEMA_TRANSFER;
    }

    #endregion
}
