namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.SnowFlake.Sql.Ast;
    using Miberia.T12Data.Sql.Ast;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Helper class for building Snowflake BTEQ import staging statements.
    /// 
    /// This implements the Snowflake BTEQ Import Staging Table pattern (EXPORT_IMPORT SCALING IMPORT option 2):
    /// 1. Create staging table from USING clause (first non-INSERT statement)
    /// 2. Transform non-INSERT DML statements to reference staging table
    /// 3. Transform INSERT statements to INSERT INTO ... SELECT * FROM staging ORDER BY seq LIMIT n
    /// 4. Drop staging table
    /// </summary>
    internal static class BteqImportStagingPatternHelper
    {
        /// <summary>
        /// A fixed name shared by the CREATE, every rewritten statement and the DROP. Changing it
        /// here changes all of them together.
        /// </summary>
        public const string StagingTableName = "sc_import_staging";

        private const string SourceAlias = "SRC";

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Transforms a non-INSERT DML statement (UPDATE/MERGE/DELETE) to use the staging table.
        /// </summary>
        public static ISqlStatement TransformDml(ISqlStatement dmlStatement, T12ScriptsToSnowTransformerContext ctx)
        {
            // Only the replacers in the context are applied; this method adds no staging reference
            // of its own.
            return T12ScriptReplacersApplier.Apply(dmlStatement, ctx);
        }

        /// <summary>
        /// Transforms a non-INSERT DML statement while explicitly preserving the provided import-layout column context.
        /// This is used when the active import layout has not been published to the transformer context yet.
        /// </summary>
        public static ISqlStatement TransformDmlWithLayoutContext(
            ISqlStatement dmlStatement,
            IReadOnlyList<string> columnNames,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // The column names are supplied directly for cases where the layout has not yet been
            // published to ctx.
            return T12ScriptReplacersApplier.ApplyWithLayoutContext(dmlStatement, columnNames, ctx);
        }

        /// <summary>
        /// Builds an UPDATE statement with FROM clause referencing the staging table.
        /// UPDATE tgt SET ... FROM staging SRC WHERE {filter}
        /// </summary>
        public static SqlStat BuildUpdateWithStaging(SqlUpdateStatement transformedUpdate, SqlUpdateFromOption fromOption)
        {
            // Works on a copy, so the option list of the incoming statement is not changed.
            var updateOptions = transformedUpdate.UpdateOptions.ToList();

            // Insert FROM option before the where option, or add it as the last update option.
            int insertIndex = updateOptions.FindIndex(o => o is SqlUpdateWhereOption);
            // The FROM option must come before WHERE, giving UPDATE tgt SET ... FROM staging SRC
            // WHERE. When there is no WHERE option, the FROM option becomes the last option.
            if (insertIndex >= 0)
            {
                updateOptions.Insert(insertIndex, fromOption);
            }
            else
            {
                updateOptions.Add(fromOption);
            }

            var updateStatement =
                Sql.UpdateStatement(
                    transformedUpdate.UpdateStart,
                    AddTgtAliasToTargetTable(transformedUpdate.TargetTable),
                    transformedUpdate.SetClause,
                    (Sequence<SqlUpdateOption>)updateOptions
                    );

            // Terminated with a semicolon so that statements emitted in sequence stay separate.
            var stat = Sf.Stat(updateStatement, semicolon: true, null);

            return stat;
        }

        /// <summary>
        /// Builds a MERGE statement with the USING source replaced by the staging table, keeping the source alias when there is one.
        /// MERGE INTO tgt USING staging {alias} ON {condition} WHEN ... 
        /// </summary>
        public static SqlStat BuildMergeWithStaging(SqlMergeStatement mergeStatement, string? preExtractedAlias = null)
        {
            // A caller-supplied alias wins over extraction. The caller may have captured it before
            // the USING source was rewritten, when it can no longer be read back from the
            // statement.
            string? sourceAlias = preExtractedAlias ?? ExtractMergeSourceAlias(mergeStatement);

            var stagingTableName = Sql.SimpleName(Sql.Ident(StagingTableName));

            SqlTableReference stagingTableRef;
            if (sourceAlias != null)
            {
                // Re-using the original source alias on the staging table keeps the ON condition
                // and WHEN clauses valid without rewriting any column reference in them.
                stagingTableRef = Sql.TableOrQueryFactor(
                    stagingTableName,
                    TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                    {
                        Sql.AsCorrelationName(
                            aas: false,
                            correlationName: Sql.SimpleName(Sql.Ident(sourceAlias))
                        )
                    }));
            }
            else
            {
                stagingTableRef = Sql.TableOrQueryFactor(stagingTableName);
            }

            var mergeUsingTable = Sql.MergeUsingTableReference(stagingTableRef);

            // Check if original MERGE has INTO keyword
            bool hasInto = mergeStatement.Into.HasValue;

            var mergeStatementNode = Sql.MergeStatement(
                mergeStatement.Target,
                mergeUsingTable,
                mergeStatement.SearchCondition,
                into: hasInto,
                asCorrelationName: mergeStatement.AsCorrelationName.HasValue ? mergeStatement.AsCorrelationName.Value : null,
                mergeStatement.MergeOperation,
                comments: null
            );

            var stat = Sf.Stat(mergeStatementNode, semicolon: true, null);

            return stat;
        }

        /// <summary>
        /// Builds a DELETE statement with USING clause referencing the staging table.
        /// DELETE FROM target USING staging SRC WHERE {filter}
        /// </summary>
        public static SqlStat BuildDeleteWithUsing(SqlDelete transformedDelete)
        {
            // Create staging table reference with alias
            var stagingTableName = Sql.SingleNameExpr(Sql.Ident(StagingTableName));
            var usingItem = Sql.UsingItem(stagingTableName);
            SqlAsCorrelationName asCorrelationName = Sql.AsCorrelationName(false, Sql.SimpleName(Sql.Ident(SourceAlias)));
            // The staging table is always aliased SRC, so the WHERE filter must use SRC for
            // staging columns.
            SfUsing sfUsing = Sf.Using(
                false,
                (Sequence<ISqlUsingItem, SqlComma>)new List<ISqlUsingItem>() { usingItem },
                false,
                asCorrelationName);

            // Determine the target table for the FROM clause: the original DELETE's FROM table
            var deleteFrom = transformedDelete.GetFromClause() ?? Sql.FromClause(
                true,
                (Sequence<SqlFromElement, SqlComma>)new List<SqlFromElement>
                {
                    Sql.TableOrQueryFactor(Sql.SimpleName(Sql.Ident(GetDeleteTargetName(transformedDelete))))
                });

            var deleteStatement = Sql.DeleteStatement(
                deleteFrom,
                transformedDelete.Where.HasValue ? transformedDelete.Where.Value : null,
                sfUsing,
                comments: null);

            var stat = Sf.Stat(deleteStatement, semicolon: true, null);

            return stat;
        }

        /// <summary>
        /// Builds a FROM option referencing the staging table to be used as the option by the update option with staging statement.
        /// FROM {STAGING_TABLE} SRC
        /// </summary>
        public static SqlUpdateFromOption BuildStagingFromOption()
        {
            var stagingTableName = Sql.SimpleName(Sql.Ident(StagingTableName));
            var asCorrelationName = Sql.AsCorrelationName(false, Sql.SimpleName(Sql.Ident(SourceAlias)));
            var stagingTableRef = Sql.TableOrQueryFactor(
               stagingTableName,
               TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { asCorrelationName })
            );
            var fromClauseToStaging = Sql.FromClause(true, (Sequence<SqlFromElement, SqlComma>)new List<SqlFromElement>() { stagingTableRef });

            return Sql.UpdateFromOption(fromClauseToStaging);
        }

        /// <summary>
        /// Builds CREATE TABLE sc_import_staging statement from USING clause.
        /// Uses TEMPORARY TABLE syntax to match stored procedure staging tables.
        /// When a sequence column name is given, adds it as a trailing column to preserve the original
        /// staging-table row order for downstream INSERT-SELECT emission.
        /// </summary>
        public static SqlStat BuildCreateStagingTableFromUsing(
            TdUsingRequestModifier usingModifier,
            string? sequenceColumnName = null)
        {
            // Staging columns follow the USING column order and types exactly. The logical name is
            // used so that rewritten DML and INSERT-SELECTs match them by name.
            var columnDefinitions = usingModifier.Columns()
                .Select(c => (ISqlTableElement)Sql.ColumnDefinition(
                    columnName: Sql.SimpleName(Sql.Ident(c.Name.GetName(NameFormat.Logical))),
                    c.DataType,
                    columnOptions: null))
                .ToList();

            // The sequence column is added last, typed INTEGER, so that the USING columns keep
            // their positions. BuildInsertFromStagingWithLimit orders by this column, so callers
            // of that method need to pass the same name here.
            if (sequenceColumnName != null)
            {
                columnDefinitions.Add(Sql.ColumnDefinition(
                    columnName: Sql.SimpleName(Sql.Ident(sequenceColumnName)),
                    columnType: Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer)),
                    columnOptions: null));
            }

            var tableElementList = Sql.TableElementList(
                tableElements: (Sequence<ISqlTableElement, SqlComma>)columnDefinitions);
            // The table is created as TEMPORARY with OR REPLACE, so it lasts only for the session
            // and a repeated run overwrites an earlier staging table of the same name. Every
            // builder here refers to the same fixed name, so only one staging table exists at a
            // time.
            var temporaryScope = Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary);
            var startCreateTable = Sql.CreateTableStart(
                Sql.OrReplace(),
                tableScope: temporaryScope);

            var createTableStatement = Sql.CreateTable(
                tableStart: startCreateTable,
                tableName: Sql.SimpleName(Sql.Ident(StagingTableName)),
                propertiesOptions: null,
                tableContentsSource: tableElementList);

            return Sf.Stat(createTableStatement, semicolon: true, null);
        }

        /// <summary>
        /// Adds staging table to an existing SELECT statement's FROM clause.
        /// Used for SELECT INTO and SELECT with INNER JOIN conversion.
        /// </summary>
        public static SqlSelect AddStagingToSelectFromClause(SqlSelect select)
        {
            var stagingTableRef = Sql.TableOrQueryFactor(
                Sql.SimpleName(Sql.Ident(StagingTableName)),
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(
                        aas: false,
                        correlationName: Sql.SimpleName(Sql.Ident(SourceAlias))
                    )
                })
            );

            var selectBodyClauses = select.SelectBody.SelectBodyClauses.ToList();

            // Find the FROM clause and add staging table
            var fromClauseIndex = selectBodyClauses.FindIndex(c => c is SqlFromClause);
            // A SELECT that already has a FROM gets the staging table appended as one more
            // comma-separated element, which makes it a cross join filtered by WHERE. A SELECT
            // with no FROM gets a new FROM clause placed first among the body clauses.
            if (fromClauseIndex >= 0)
            {
                // The FindIndex test already ensures the clause is a SqlFromClause, so the null
                // check never fails.
                var existingFromClause = selectBodyClauses[fromClauseIndex] as SqlFromClause;
                if (existingFromClause != null)
                {
                    var updatedTables = existingFromClause.Tables.ToList();
                    updatedTables.Add(stagingTableRef);
                    selectBodyClauses[fromClauseIndex] = Sql.FromClause(
                        true,
                        (Sequence<SqlFromElement, SqlComma>)updatedTables);
                }
            }
            else
            {
                // Create new FROM clause with staging table
                selectBodyClauses.Insert(0, Sql.FromClause(true,
                    (Sequence<SqlFromElement, SqlComma>)new List<SqlFromElement> { stagingTableRef }));
            }

            // Create new SELECT body with updated clauses
            var selectBody = Sql.SelectBody(
                startOptions: select.SelectBody.StartOptions,
                columns: select.SelectBody.Columns.ToArray(),
                selectBodyClauses: selectBodyClauses.ToArray());

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Builds INSERT INTO ... SELECT * FROM staging ORDER BY seq LIMIT n statement.
        /// </summary>
        public static SqlStat BuildInsertFromStagingWithLimit(
            string targetTable,
            IReadOnlyList<string> insertColumns,
            IReadOnlyList<SqlExpr> selectExprs,
            string sequenceColumnName,
            int limit)
        {
            // The staging table has no alias here, so selectExprs must use bare column names or
            // names qualified with the staging table name, not SRC.
            var fromClause = Sql.FromClause(
                true,
                (Sequence<SqlFromElement, SqlComma>)new SqlFromElement[]
                {
                    Sql.TableOrQueryFactor(Sql.SimpleName(Sql.Ident(StagingTableName)))
                });
            // Ordering by the sequence column before LIMIT makes each target take the first n rows
            // in their original staging order. Without it, LIMIT would pick an arbitrary set of
            // rows. For example, a limit of 3 takes the rows with the three lowest sequence
            // values.
            var orderByClause = Sql.OrderBy(
                (Sequence<SqlOrderByValue, SqlComma>)new List<SqlOrderByValue>
                {
                    Sql.OrderDirection(
                        Sql.SingleNameExpr(Sql.Ident(sequenceColumnName)),
                        null,
                        null)
                });
            // The limit is written as an integer literal straight from the int value, so a value
            // of 0 emits LIMIT 0 and inserts no rows.
            var limitClause = Sf.Limit(
                Sql.LiteralExpr(Sql.Literal(limit.ToString(), Miberia.AnsiSql.AST.LiteralKind.Integer)));
            var selectBody = Sql.SelectBody(
                null,
                selectExprs.ToArray(),
                new SqlSelectBodyClause[] { fromClause, orderByClause, limitClause });

            // insertColumns and selectExprs are paired by position, so they should hold the same
            // number of entries in the same order.
            var insertStatement =
                Sql.InsertStatement(
                    Sql.InsertStartKeyword(),
                    Sql.InsertIntoBody(
                        Sql.InsertionTargetName(Sql.SimpleName(Sql.Ident(targetTable))),
                        true,
                        Sql.InsertValuesSubQuery(
                            Sql.Select(selectBody),
                            Sql.InsertColumnList(
                                Sequence.Create<SqlExpr, SqlComma>(insertColumns.Select(c =>
                                    (SqlExpr)Sql.SingleNameExpr(Sql.Ident(c))).ToArray()))
                        )));

            var stat = Sf.Stat(insertStatement, semicolon: true, null);

            return stat;
        }

        /// <summary>
        /// Builds DROP TABLE statement for staging table.
        /// </summary>
        public static SqlStat BuildDropStagingTable()
        {
            // A plain DROP with no IF EXISTS, so it is meant to be emitted only after the CREATE
            // from BuildCreateStagingTableFromUsing and after every statement that reads the
            // table.
            var dropTable = Sql.DropTableStatement(
                null,
                (Sequence<SqlName, SqlComma>)new List<SqlName>() { Sql.SimpleName(Sql.Ident(StagingTableName)) });

            return Sf.Stat(dropTable, semicolon: true, null);
        }

        /// <summary>
        /// Adds a table alias ("TGT") to the update target (table) if it doesn't have one.
        /// </summary>
        private static Sequence<ISqlUpdateTarget> AddTgtAliasToTargetTable(Sequence<ISqlUpdateTarget> targets)
        {
            // Only the first target is inspected, and when it gets an alias the result holds that
            // single target. Any further targets in the sequence are not carried over on that
            // path.
            if (targets.First is SqlUpdateTargetName updateNameTarget
            && updateNameTarget.NameTarget != null
            && !updateNameTarget.AsCorrelationName.HasValue)
            {
                var asCorrelationName =
                    Sql.AsCorrelationName(
                        false,
                        Sql.SimpleName(Sql.Ident("TGT")));

                // The alias lets SET and WHERE refer to TGT next to the staging alias SRC. A
                // target that already has its own alias is returned unchanged.
                var updatedTarget = Sql.UpdateTargetName(updateNameTarget.NameTarget, asCorrelationName);
                return Sequence.Create(new List<ISqlUpdateTarget>() { updatedTarget });
            }
            return targets;
        }

        /// <summary>
        /// Gets the target table name from the DELETE's FROM clause.
        /// </summary>
        private static string GetDeleteTargetName(SqlDelete delete)
        {
            // Get the FROM clause and extract the table name
            var fromClause = delete.GetFromClause();
            if (fromClause != null)
            {
                var fromElement = fromClause.Tables.FirstOrDefault();
                if (fromElement is SqlTableOrQueryFactor tableFactor)
                {
                    // Only a plain table factor yields a name here. Any other first FROM element
                    // falls through to the name held by the DELETE itself.
                    return tableFactor.TableOrQuery.GetName(NameFormat.QualifiedName);
                }
            }

            // Fallback to the table name from the SqlDelete
            return delete.GetTableName()?.GetName(NameFormat.QualifiedName) ?? string.Empty;
        }

        /// <summary>
        /// Extracts the source alias from a MERGE statement's USING clause.
        /// For TdMergeUsingValuesExpression with alias: returns the alias.
        /// For SqlMergeUsingTableReference with SqlDerivedTableFactor: returns the correlation name.
        /// </summary>
        public static string? ExtractMergeSourceAlias(SqlMergeStatement merge)
        {
            // Returns null when the USING source is neither an aliased VALUES list nor a table or
            // derived-table reference. BuildMergeWithStaging then emits the staging table with no
            // alias, so conditions that name the old source alias would stop resolving.
            return merge.MergeUsing switch
            {
                // VALUES (...) AS alias - TdMergeUsingValuesExpression
                TdMergeUsingValuesExpression mergeUsingValues when mergeUsingValues.AsName.HasValue =>
                    mergeUsingValues.AsName.Value.CorrelationName.Value?.GetName(NameFormat.Logical),

                // Ansi: (SELECT ...) AS alias or derived correlation name use
                SqlMergeUsingTableReference {
                    TableReference: SqlDerivedTableFactor derivedTableFactor
                } =>
                    derivedTableFactor.GetName()?.GetName(NameFormat.Logical),
                SqlMergeUsingTableReference {
                    TableReference: SqlTableOrQueryFactor tableOrQueryFactor
                } =>
                    tableOrQueryFactor.GetName()?.GetName(NameFormat.Logical),

                // If no alias is found, return null
                _ => null
            };
        }
    }
}
