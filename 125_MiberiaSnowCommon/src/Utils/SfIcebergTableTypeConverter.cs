/*
 * Turns a CREATE TABLE into a Snowflake Iceberg CREATE TABLE for tables that are not temporary.
 * Convert builds an Iceberg start node that keeps OR REPLACE and IF NOT EXISTS, and inserts a
 * CATALOG option with the literal SNOWFLAKE. It attaches an issue decoration listing the column
 * types collected as invalid for the table. For qualified names, it queues an ALTER DATABASE or
 * ALTER SCHEMA in the deployment setup that sets EXTERNAL_VOLUME to a placeholder. The database
 * and schema sets and an Interlocked flag are shared across all Convert calls. So each database or
 * schema gets one ALTER per instance, and the setup comment is added once.
 */
#nullable disable
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System;
using System.Linq;
using System.Threading;

namespace Miberia.Snow.Common.Utils
{
    [Export(typeof(ISfTableTypeConverter))]
    public class SfIcebergTableTypeConverter: ISfTableTypeConverter
    {
        #region Constants
        /// <summary>
        /// These texts go into the emitted SQL and the setup comment; AlterSetupMessage names the
        /// same placeholder as VolumePlaceholder.
        /// </summary>
        private const string CatalogOption = "CATALOG";
        private const string Snowflake = "SNOWFLAKE";
        private const string ExternalVolume = "EXTERNAL_VOLUME";
        private const string VolumePlaceholder = "VOLUME_PLACEHOLDER_NAME";
        private const string AlterSetupMessage = "The VOLUME_PLACEHOLDER_NAME placeholder must be replaced with an external volume prior to deployment";
        #endregion

        private static readonly SfEmit Sf = SfEmit.Instance;
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        #region Fields
        /// <summary>
        /// Built once in the constructor. The same catalog option node goes into every converted
        /// table, and the same SET node into every ALTER.
        /// </summary>
        private readonly ISqlCreateTableProperty catalogOption;
        private readonly SfAlterSetObjectProperties setExternalVolume;
        private IEwiProcessor ewiProcessor;
        private IDeploymentSetupManager setupManager;
        /// <summary>
        /// Dummy byte values make these concurrent sets of names that already have an ALTER. They
        /// use the default case-sensitive comparer, so DB and db each get their own ALTER.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> databasesWithIcebergTables = new ConcurrentDictionary<string, byte>();
        private readonly ConcurrentDictionary<string, byte> schemasWithIcebergTables = new ConcurrentDictionary<string, byte>();
        /// <summary>
        /// Holds 0 until the setup comment is written, then 1, and is switched only through
        /// Interlocked.Exchange.
        /// </summary>
        private int alterCommentWritten;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public SfIcebergTableTypeConverter(IEwiProcessor ewiProcessor, IDeploymentSetupManager setupManager)
        {
            this.ewiProcessor = ewiProcessor;
            this.setupManager = setupManager;
            setExternalVolume = DefineSetExternalVolume();
            catalogOption = Sql.NameExprValue(
                Sql.SimpleName(CatalogOption),
                true,
                Sql.LiteralExpr(Snowflake)
            );
        }

        private SfAlterSetObjectProperties DefineSetExternalVolume()
        {
            return Sf.AlterSetObjectProperties(new List<SqlNameExprValue>()
            {
                Sql.NameExprValue(
                        Sql.SimpleName(ExternalVolume),
                        true,
                        Sql.LiteralExpr(VolumePlaceholder)
                    )
            });
        }
        #endregion


        #region Properties
        public SfTableType TargetType => SfTableType.SnowflakeIceberg;
        #endregion

        #region Functionality
        /// <summary>
        /// Only temporary tables are excluded; every other table passed in is converted.
        /// </summary>
        public bool IsApplicable(SqlCreateTable table, SqlTableAnalyzer tableAnalyzer)
            => !tableAnalyzer.IsTemporaryTable(table);

        public SqlCreateTable Convert(SqlCreateTable table, ToSnowContext context)
        {
            // Keeps the OR REPLACE and IF NOT EXISTS flags of the source table (the start nodes that hold
            // one derive from SqlCreateTableStartBase); the second argument is passed as null.
            var createTableStart = Sf.CreateIcebergTableStart(table.TableStart.GetOrReplace(), null, (table.TableStart as SqlCreateTableStartBase)?.GetIfNotExists());
            var icebergTable = AddIcebergOptions(createTableStart, table, context);
            // Filled through TableConversionResources.RegisterInvalidDataType. When it is
            // non-empty, one decoration lists all collected types.
            if (context.CurrentTableConversionResources.DatatypesInvalidForCurrentTable.Count > 0)
            {
                AddInvalidTypesEwi(icebergTable, context);
            }
            // Runs for every converted table, but an ALTER is emitted only the first time its
            // database or schema is seen.
            AddAlterToDatabaseOrSchema(table.TableName);
            return icebergTable;
        }

        private SqlCreateTable AddIcebergOptions(SfCreateIcebergTableStart start, SqlCreateTable table, ToSnowContext context)
        {
            List<ISqlCreateTableOption> tableOptions;
            // A clone source gets no catalog option; only the start node is replaced.
            if (table.TableContentsSource.Value is SfCloneTableSource)
            {
                return table.Copy(start, null, null, null, null, context);
            }
            else if (table.TableContentsSource.Value is SqlAsSubqueryClause)
            {
                List<ISqlCreateTableProperty> options = table.PropertiesOptions.ToList();
                AddIcebergOptions(options);
                return table.Copy(start, null, options, null, null, context);
            }
            tableOptions = table.CreateTableOptions.ToList();
            AddIcebergOptions(tableOptions);
            return table.Copy(start, null, null, null, tableOptions, context);
        }

        /// <summary>
        /// Adds the Iceberg catalog option after the last <see cref="SqlPartitionBy"/> or <see cref="SqlClusterBy"/>, or first if there is none
        /// </summary>
        /// <typeparam name="T">Any type that can accept creation table options like properties or options.</typeparam>
        /// <param name="options">The current general options of the table</param>
        private void AddIcebergOptions<T>(List<T> options) where T: class, ISqlCreateTableProperty
        {
            // Example: options [A, PARTITION BY, B, CLUSTER BY, C] give a last index of 3, so the
            // catalog option is inserted at 4, before C. With neither clause present,
            // FindLastIndex returns -1 and the option goes first.
            int insertIndex = options.FindLastIndex(x => x is SqlPartitionBy || x is SqlClusterBy);
            insertIndex = insertIndex > -1 ? insertIndex + 1 : 0;
            options.Insert(insertIndex, catalogOption as T);
        }
        

        private void AddInvalidTypesEwi(SqlCreateTable icebergTable, ToSnowContext context)
        {
            // Types appear comma-separated, in the order the HashSet enumerates them.
            string types = string.Join(", ", context.CurrentTableConversionResources.DatatypesInvalidForCurrentTable);
            ewiProcessor.AddEwiDecoration(icebergTable, context, Miberia.Snow.Issues.IssueName._93_CONVERTING_TO_ICEBERG_TABLES_UNSUPPORTED_COLUMN_TYPE, CommentPos.Below, types);
        }

        private void AddAlterToDatabaseOrSchema(SqlName tableName)
        {
            // Example: db.sch.t splits into 3 parts, so db is treated as a database. sch.t gives 2
            // parts, so sch is treated as a schema, and t alone adds nothing. Names with 4 or more
            // parts are treated as a schema named by their first part.
            var tableNameParts = tableName.GetName(NameFormat.SimpleQualified).Split('.');
            if (tableNameParts.Length == 1)
            {
                return;
            }
            bool isDatabase = tableNameParts.Length == 3;
            string dbOrSchemaName = tableNameParts[0];
            AddAlterStatementToSetup(dbOrSchemaName, isDatabase);
        }

        private void AddAlterStatementToSetup(string dbOrSchemaName, bool isDatabase)
        {
            // TryAdd returns false for a name already recorded, so repeated or concurrent tables
            // in one database or schema add a single ALTER.
            bool wasAdded = isDatabase
                ? databasesWithIcebergTables.TryAdd(dbOrSchemaName, 0)
                : schemasWithIcebergTables.TryAdd(dbOrSchemaName, 0);
            if (!wasAdded)
            {
                return;
            }
            // Exchange sets the flag and returns the old value, so only the first caller ever sees
            // 0 and adds the comment, even under concurrent calls.
            if (Interlocked.Exchange(ref alterCommentWritten, 1) == 0)
            {
                setupManager.AddComment(AlterSetupMessage);
            }
            var name = Sql.SimpleName(dbOrSchemaName);
            var ifNotExists = Sql.IfNotExists();
            SfAlterStatement alterStatement = isDatabase
                ? Sf.AlterDatabase(name, setExternalVolume, ifNotExists)
                : Sf.AlterSchema(name, setExternalVolume, ifNotExists);
            setupManager.AddStatement(alterStatement);
        }
        #endregion
    }
}
