/*
 * Rewrites a batch of translated statements so that CREATE TABLE statements take in default
 * constraints declared elsewhere in the source, and are followed by ALTER TABLE statements that
 * set masking policies on masked columns. HasToChangeCreateTable walks the batch and checks two
 * maps on the shared TSqlToSnowContext for each create-table. AlterWithDefaults is keyed by the
 * dotted table name as written, and CreateTableMaskingColumns by that name with its brackets
 * removed. For a matched table, GetNewTableElements pairs each column with its constraint, retypes
 * Geography columns and inlines a DEFAULT clause adjusted to the target type through empty-string,
 * numeric-to-character, timestamp-precision, boolean and cast rewrites. Constraint lists and
 * masking entries are removed once they are used. EWI decorations are attached along the way for
 * defaults the output may reject or alter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Snow.TSqlToSnow.MaskingPolicy;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// MEF export: the container supplies this helper wherever IDefaultConstraintHelper is
    /// imported, and builds it through the importing constructor below.
    /// </summary>
    [Export(typeof(IDefaultConstraintHelper))]
    public class TSqlDefaultConstraintHelper : IDefaultConstraintHelper
    {
        /// <summary>
        /// Column types whose inlined default gets the DefaultNotAllowed EWI. In
        /// AddDefaultConstraint this check outranks every other default warning, so such columns
        /// carry only that one.
        /// </summary>
        private static readonly HashSet<SqlType> DefaultRejectingTypes = new HashSet<SqlType>
        {
            SqlType.Tinyint,
            SqlType.UNIQUEIDENTIFIER,
        };

        /// <summary>
        /// Shorthand for the emitter singletons that build replacement nodes; Sql is the same
        /// object that several helpers reach through SqlEmit.Instance directly.
        /// </summary>
        private static SfEmit Sf => SfEmit.Instance;
        private static SqlEmit Sql => SqlEmit.Instance;
        private static TSqlsEmit TSqls => TSqlsEmit.Instance;

        private readonly TSqlMaskingPolicyHandler maskingPolicyHandler;
        private readonly IEwiProcessor ewiProcessor;
        private readonly IMaskingPoliciesManager maskingPoliciesManager;
        /// <summary>
        /// Column-name equality used by LookForConstraintMatch, delegated to an
        /// IdentifierNameComparer built on the T-SQL symbol key factory instead of plain string
        /// comparison.
        /// </summary>
        private static readonly IdentifierNameComparer ColumnNameComparer =
            new(TSqlSymbolKeyFactory.Instance);

        /// <summary>
        /// The masking handler and manager are used only by AppendMaskingStatements; the EWI
        /// processor decorates nodes throughout the class.
        /// </summary>
        [ImportingConstructor]
        public TSqlDefaultConstraintHelper(
            TSqlMaskingPolicyHandler maskingPolicyHandler,
            IEwiProcessor ewiProcessor,
            IMaskingPoliciesManager maskingPoliciesManager)
        {
            this.maskingPolicyHandler = maskingPolicyHandler;
            this.ewiProcessor = ewiProcessor;
            this.maskingPoliciesManager = maskingPoliciesManager;
        }

        /// <summary>
        /// Builds a new list in the original statement order, replacing create-table statements
        /// that have defaults to inline and following them with masking ALTERs; every other
        /// statement is copied unchanged.
        /// </summary>
        public Sequence<IScriptStat> HasToChangeCreateTable(
            Sequence<IScriptStat> statements,
            TSqlToSnowContext ctx)
        {
            // If nothing to do, just return the same statements
            if (ctx.AlterWithDefaults.Count == 0 &&
                ctx.CreateTableMaskingColumns.Count == 0)
            {
                return statements;
            }

            List<IScriptStat> newBatch = new();
            foreach (var st in statements)
            {
                switch (st)
                {
                    case TSqlsStat tSqlsStat:
                        if (tSqlsStat.Statement is SqlCreateTable node)
                        {
                            // This name, brackets included, is the AlterWithDefaults key, while
                            // the masking map is searched with the unbracketed form built next;
                            // for example, [dbo].[T] becomes dbo.T for masking.
                            var tableName = node.TableName.GetName(NameFormat.DotConcat);
                            // Used to make columns from "[schema.table]" to "schema.table"
                            // For masking policies purposes
                            var normalizedTableNameForMasking = tableName
                                .Replace("[", string.Empty)
                                .Replace("]", string.Empty);

                            var replaced = false;
                            // A table entry alone is not enough: FindCreateTable must return
                            // constraint info for this particular node and report defaults,
                            // otherwise the original statement is kept.
                            if (ctx.AlterWithDefaults.TryGetValue(tableName, out var defaultConstraintInfo))
                            {
                                var defaultConstraintOfTable = defaultConstraintInfo?.FindCreateTable(node);
                                if (defaultConstraintOfTable != null &&
                                    defaultConstraintOfTable.HasDefaults)
                                {
                                    // The rebuilt create-table is wrapped in a new statement with
                                    // an explicit semicolon terminator instead of the original
                                    // wrapper.
                                    newBatch.Add(
                                        TSqls.Stat(
                                            GetTransformedNode(node, defaultConstraintOfTable, ctx),
                                            TSqls.StatementTermination(StatementTerminationEnum.Semicolon)));
                                    replaced = true;
                                }
                            }

                            // If was not changed, just add the old statement
                            if (!replaced)
                                newBatch.Add(st);

                            // The masking lookup tries the unbracketed name first, then that name
                            // with the default schema stripped; with no symbol resolver the schema
                            // argument is null.
                            var maskingColumnsKey = ctx.CreateTableMaskingColumns.ContainsKey(normalizedTableNameForMasking)
                                ? normalizedTableNameForMasking
                                : WithoutAppliedSchema(
                                    normalizedTableNameForMasking,
                                    ctx.SymbolResolver?.DefaultSchema);

                            // With no masking entry, move on; the create-table was already added
                            // above, so any ALTER statements appended below follow it in the
                            // batch.
                            if (!ctx.CreateTableMaskingColumns.TryGetValue(maskingColumnsKey, out var v))
                                continue;

                            // Add masking policies if any
                            AppendMaskingStatements(node, v, newBatch, ctx);

                            // We already executed the statement and do not need to alter it using the CreateTableMaskingColumns afterwards
                            ctx.CreateTableMaskingColumns.Remove(maskingColumnsKey);
                        }
                        else
                        {
                            // Statements wrapping anything other than a create-table pass through
                            // untouched.
                            newBatch.Add(st);
                        }

                        break;
                    default:
                        // If was not changed, we just add the old statement
                        newBatch.Add(st);
                        break;
                }
            }

            // A new sequence is returned even when nothing was replaced, as long as either map was
            // non-empty on entry.
            return (Sequence<IScriptStat>)newBatch;
        }

        /// <summary>
        /// Emits one ALTER TABLE &lt;table&gt; ALTER COLUMN &lt;column&gt; SET MASKING POLICY
        /// &lt;policy&gt; statement per (column, policy) pair, in list order, and registers each
        /// policy the handler resolves with the masking policies manager. An empty list adds
        /// nothing.
        /// </summary>
        private void AppendMaskingStatements(SqlCreateTable createTable, List<(string ColumnName, string FunctionName)> maskingColumns, List<IScriptStat> newBatch, TSqlToSnowContext ctx)
        {
            foreach(var (columnName, maskingPolicyName) in maskingColumns)
            {
                string entityName = columnName;

                // Adds the masking policies 
                var maskingPolicy = this.maskingPolicyHandler.GetMaskingPolicy(maskingPolicyName);
                // A policy the handler does not resolve is not registered, but its ALTER statement
                // is still generated.
                if (maskingPolicy != null)
                {
                    this.maskingPoliciesManager.TryAdd(maskingPolicyName, maskingPolicy);
                }

                // Build the `SET MASKING POLICY` inside the `ALTER COLUMN`
                // The masking policies always will be write as varchars
                var maskingName = Sql.SimpleName("\"" + maskingPolicyName.Replace("<sc-masking-separator>", "_") + "\"");
                var maskingPolicyStatement = Sf.SetMaskingPolicy(maskingName);
                // The SET MASKING POLICY node carries the AlterColumnMaskingPolicyTransform EWI,
                // placed to its right.
                this.ewiProcessor.AddEwiDecoration(maskingPolicyStatement, ctx, Miberia.Snow.Issues.IssueName.AlterColumnMaskingPolicyTransform, CommentPos.Right);

                // Build the `ALTER COLUMN {columnName} SET MASKING POLICY {maskingPolicyName}`
                var alterColumnDefinitionElement = Sf.AlterColumnDefinitionElement(Sql.SimpleName(entityName), maskingPolicyStatement, column: true);
                var alterColumnElements = Sequence.Create<SfAlterColumnDefinitionElement, SqlComma>(
                    new List<SfAlterColumnDefinitionElement> { alterColumnDefinitionElement }, null, false);
                var alterColumnDefinition = Sf.AlterColumnDefinition(
                    alterModify: Sql.AlterModifyKeyword(AlterModify.Alter),
                    lpar: default,
                    columnDefinitionElements: alterColumnElements,
                    rpar: default);
                // The table name node is reused from the create-table, so the ALTER targets the
                // name exactly as written there.
                var tableAlterationConstraint = Sequence.Create<SqlName, SqlComma>(
                    new List<SqlName> { createTable.TableName }, null, false);
                var tableAlterations = Sequence.Create<SqlAlterTableAction>(
                    new List<SqlAlterTableAction> { alterColumnDefinition });
                // Each statement holds one table and a single ALTER COLUMN action, and the
                // existence flag is passed as false.
                var alterTableStatement = Sf.AlterTableStatement(
                    ifExists: Sql.IfNotExists(false),
                    tableName: tableAlterationConstraint,
                    alterTableAction: tableAlterations
                );
                var alterTableStatementTSqlStat = TSqls.Stat(alterTableStatement, TSqls.StatementTermination(StatementTerminationEnum.Semicolon));
                newBatch.Add(alterTableStatementTSqlStat);
            }
        }

        /// <summary>
        /// Only a create-table with an explicit element list is rebuilt, keeping its start, name
        /// and options. Any other contents source returns the node unchanged, though the caller
        /// still wraps it as replaced.
        /// </summary>
        private SqlCreateTable GetTransformedNode(
            SqlCreateTable node,
            CreateTableDefaultConstraints defaultConstraintInfo,
            TSqlToSnowContext ctx)
        {
            var definitionList = node.TableContentsSource.Value as SqlTableElementList;
            if (definitionList == null)
            {
                return node;
            }

            var tableElements = definitionList.TableElements;
            var newTableDefinition = SqlEmit.Instance.TableElementList(
                GetNewTableElements(tableElements, defaultConstraintInfo, ctx));
            return SqlEmit.Instance.CreateTable(
                node.TableStart,
                node.TableName,
                null,
                newTableDefinition,
                node.CreateTableOptions);
        }

        /// <summary>
        /// Finds the constraint for one column and removes every constraint naming that column from
        /// both lists, so one constraint cannot be inlined twice. A match in
        /// OtherFileDefaultConstraints wins over one in DefaultConstraints, and within a list the
        /// last match wins; for example, with C1 then C2 for column A in DefaultConstraints only,
        /// C2 is returned and both are removed.
        /// </summary>
        private bool LookForConstraintMatch(
            SqlColumnDefinition columnDefinition,
            CreateTableDefaultConstraints defaultConstraintInfo,
            out TSqlDefaultConstraintDefinition defaultConstraint)
        {
            var columnName = columnDefinition.ColumnName.GetName(NameFormat.DotConcat);
            // A local predicate shared by the lookup and both removals, so all three agree on what
            // counts as the same column.
            bool ColumnNameMatches(TSqlDefaultConstraintDefinition constraint)
                => ColumnNameComparer.Equals(columnName, constraint?.ColumnName.GetName(NameFormat.DotConcat));

            // Search in both: DefaultConstraints and OtherFiles. Remove all and return the last match.
            defaultConstraint = defaultConstraintInfo.OtherFileDefaultConstraints.LastOrDefault(ColumnNameMatches)
                ?? defaultConstraintInfo.DefaultConstraints.LastOrDefault(ColumnNameMatches);
            // Pruning runs after the lookup, so the selected constraint is captured before it is
            // removed from its list.
            defaultConstraintInfo.DefaultConstraints.RemoveAll(c => ColumnNameMatches(c));
            defaultConstraintInfo.OtherFileDefaultConstraints.RemoveAll(c => ColumnNameMatches(c));

            return defaultConstraint != null;
        }

        /// <summary>
        /// Rebuilds the element list in its original order; only column definitions with a matching
        /// constraint are rewritten, and every other element, including unmatched columns, is
        /// copied as is.
        /// </summary>
        private Sequence<ISqlTableElement, SqlComma> GetNewTableElements(
            Sequence<ISqlTableElement, SqlComma> tableElements,
            CreateTableDefaultConstraints defaultConstraintInfo,
            TSqlToSnowContext ctx)
        {
            var newTableElements = new List<ISqlTableElement>();
            foreach (var tableElement in tableElements)
            {
                if (tableElement is SqlColumnDefinition columnDefinition &&
                    LookForConstraintMatch(columnDefinition, defaultConstraintInfo, out var defaultConstraint))
                {
                    // Geography retyping runs first so the default is inlined against the column
                    // type the output will declare.
                    AddDefaultConstraint(KeepDefaultedGeometryUnconverted(columnDefinition, ctx), defaultConstraint, newTableElements, ctx);
                    continue;
                }
                else
                {
                    // If it is not a SqlColumnDefinition, just add the definition back to the table
                    newTableElements.Add(tableElement);
                }
            }

            return Sequence.Create<ISqlTableElement, SqlComma>(newTableElements, null, false);
        }

        // Replaces the column type with VARIANT and reports the original type name.
        private SqlColumnDefinition KeepDefaultedGeometryUnconverted(
            SqlColumnDefinition columnDefinition,
            TSqlToSnowContext ctx)
        {
            // A column without a type, or with any type other than Geography, is returned
            // unchanged.
            if (!columnDefinition.ColumnType.HasValue ||
                columnDefinition.ColumnType.Value.Value != SqlType.Geography)
                return columnDefinition;

            // The type text is upper-cased and passed as the EWI argument; for example, geography
            // becomes GEOGRAPHY.
            string originalTypeName = columnDefinition.ColumnType.Value.GetName(NameFormat.DotConcat).ToUpper();
            var variantColumnType = SqlEmit.Instance.VariantType();
            ewiProcessor.AddEwiDecoration(
                variantColumnType,
                ctx,
                Miberia.Snow.Issues.IssueName.DefaultEqualsConstraintTransform,
                Zenletia.Common.AST.CommentPos.Right,
                originalTypeName);

            // Options, including the original DEFAULT, are kept here; AddDefaultConstraint swaps
            // the DEFAULT later.
            return SqlEmit.Instance.ColumnDefinition(
                columnDefinition.ColumnName,
                variantColumnType,
                columnDefinition.ColumnOptions);
        }

        /// <summary>
        /// Replaces one column definition with a copy whose DEFAULT is the inlined, type-adjusted
        /// clause, and appends it to the new element list.
        /// </summary>
        private void AddDefaultConstraint(
            SqlColumnDefinition columnDefinition,
            TSqlDefaultConstraintDefinition defaultConstraint,
            List<ISqlTableElement> newTableElements,
            TSqlToSnowContext ctx)
        {
            // The three out values decide which EWI, if any, is attached below.
            var defaultClause = this.GetInlinedDefaultClause(
                columnDefinition,
                defaultConstraint,
                ctx,
                out var reportUnconvertibleDefault,
                out var literalDecision,
                out var reportFloatOrMoneyDefault);

            // Generate the "column annotation"
            var inlinedConstraint = SqlEmit.Instance.DefaultColumnConstraint(null, defaultClause);
            // Runs before the EWI checks so that moved DefaultNotAllowed markers sit on the same
            // constraint node that may receive another warning.
            this.KeepUnconvertedDefaultMarkerLive(defaultConstraint.DefaultClause, defaultClause, inlinedConstraint, ctx);

            // Plus Annotations
            if (columnDefinition.ColumnType.HasValue &&
                DefaultRejectingTypes.Contains(columnDefinition.ColumnType.Value.Value))
            {
                this.ewiProcessor.AddEwiDecoration(
                    inlinedConstraint,
                    ctx,
                    Miberia.Snow.Issues.IssueName.DefaultNotAllowed);
            }
            else if (reportUnconvertibleDefault)
            {
                this.ewiProcessor.AddEwiDecoration(
                    inlinedConstraint,
                    ctx,
                    Miberia.Snow.Issues.IssueName.DefaultConstraintUnconvertible);
            }
            else if (literalDecision is { IsMark: true })
            {
                this.ewiProcessor.AddEwiDecoration(
                    inlinedConstraint,
                    ctx,
                    Miberia.Snow.Issues.IssueName.DefaultDateTimeInaccuratelyTransformed,
                    CommentPos.Right,
                    literalDecision.Text);
            }
            else if (reportFloatOrMoneyDefault)
            {
                this.ewiProcessor.AddEwiDecoration(
                    inlinedConstraint,
                    ctx,
                    Miberia.Snow.Issues.IssueName.DefaultInlinedLossyNumericType);
            }

            // Any existing DEFAULT option is dropped so the column ends with exactly one, appended
            // last; other options keep their order.
            var newColumnDefinitionOptions = columnDefinition.ColumnOptions
                .Where(option => option is not SqlDefaultColumnConstraint)
                .ToList();

            newColumnDefinitionOptions.Add(inlinedConstraint);

            // The column name comes from the constraint, which matched the definition's name under
            // ColumnNameComparer; ColumnType.Value requires the column to have a type.
            var columnDefinitionWithInlinedDefault = SqlEmit.Instance.ColumnDefinition(
                defaultConstraint.ColumnName,
                columnDefinition.ColumnType.Value,
                Sequence.Create(newColumnDefinitionOptions));

            newTableElements.Add(columnDefinitionWithInlinedDefault);
        }

        // Moves the markers of N-literal or function-based defaults onto the inlined column constraint.
        private void KeepUnconvertedDefaultMarkerLive(
            SqlDefaultClause sourceClause,
            SqlDefaultClause inlinedClause,
            ICompound inlinedConstraint,
            TSqlToSnowContext ctx)
        {
            // Only N-literal defaults and calculations containing a function call qualify; any
            // other shape leaves markers where they are.
            if (!IsMarkedDefaultShape(sourceClause))
                return;

            MoveDefaultNotAllowedMarker(sourceClause, inlinedConstraint, ctx);
            // When no rewrite happened, the inlined clause is the source object itself, and this
            // check keeps it from being scanned twice.
            if (!ReferenceEquals(sourceClause, inlinedClause))
                MoveDefaultNotAllowedMarker(inlinedClause, inlinedConstraint, ctx);
        }

        /// <summary>
        /// Moves every DefaultNotAllowed EWI from source to target and leaves other EWIs on source
        /// in their order.
        /// </summary>
        private void MoveDefaultNotAllowedMarker(
            ICompound source,
            ICompound target,
            TSqlToSnowContext ctx)
        {
            var ewis = AssessmentDecorations.GetDecorationEwis(source, ctx.ItemInstance);
            if (ewis == null || ewis.Count == 0)
                return;

            // The index advances only past kept entries, because RemoveAt shifts the next item
            // into slot i. For example, [X, D, Y, D] checks X, removes D at 1, checks Y now at 1,
            // then removes the last D, leaving [X, Y].
            for (int i = 0; i < ewis.Count;)
            {
                var ewi = ewis[i];
                if (ewi.IssueName != Miberia.Snow.Issues.IssueName.DefaultNotAllowed)
                {
                    i++;
                    continue;
                }

                ewis.RemoveAt(i);
                AssessmentDecorations.SetDecorationEwi(target, ctx.ItemInstance, ewi);
            }
        }

        /// <summary>
        /// True when the default is an expression that, after stripping any number of wrapping
        /// parentheses, is an N-literal or a calculation with a function call somewhere below it.
        /// </summary>
        private static bool IsMarkedDefaultShape(SqlDefaultClause clause)
        {
            if (!clause.DefaultOption.HasValue ||
                clause.DefaultOption.Value is not SqlDefaultOptionExpression { ValueExpression: { } valueExpr })
                return false;

            // Only the first inner expression of each parenthesized node is followed.
            while (valueExpr is SqlParenthesizedExpr parenthesized)
                valueExpr = parenthesized.Expr[0];

            if (valueExpr is SqlNLiteralExpr)
                return true;

            // A bare function call that is not part of a calculation does not qualify.
            return valueExpr is SqlCalculationOperation calc
                && calc.DescendentCompounds(false).OfType<SqlFunctionExpr>().Any();
        }

        /// <summary>
        /// Picks the first rewrite that applies: empty-string default, then numeric default on a
        /// character column, then the type-based rewrite plus cast. An earlier match returns at
        /// once, so the datetime decision can only come from the last path.
        /// </summary>
        private SqlDefaultClause GetInlinedDefaultClause(
            SqlColumnDefinition columnDefinition,
            TSqlDefaultConstraintDefinition defaultConstraint,
            TSqlToSnowContext ctx,
            out bool reportUnconvertibleDefault,
            out TSqlDatetimeDefaultLiteralFormat.TSqlDatetimeDefaultLiteralDecision decision,
            out bool reportFloatOrMoneyDefault)
        {
            reportUnconvertibleDefault = false;
            reportFloatOrMoneyDefault = false;
            decision = TSqlDatetimeDefaultLiteralFormat.TSqlDatetimeDefaultLiteralDecision.NoAction;

            // This is the T-SQL type recorded on the constraint; without it, both special rewrites
            // are skipped. columnDefinition.ColumnType is the target type, which may be VARIANT
            // after Geography retyping.
            SqlType? tsqlColumnType = TSqlDecorations.GetDefaultConstraintColumnType(defaultConstraint, ctx.ItemInstance);

            if (tsqlColumnType.HasValue && TSqlEmptyStringDefaultUtils.TryRewriteEmptyStringDefault(
                defaultConstraint.DefaultClause,
                tsqlColumnType.Value,
                columnDefinition.ColumnType.Value,
                out var rewrittenEmptyStringDefaultClause,
                out var emptyStringEwi))
            {
                // The empty-string helper's own flag becomes the unconvertible-default warning.
                reportUnconvertibleDefault = emptyStringEwi;
                return rewrittenEmptyStringDefaultClause;
            }

            // char fix, noop for everything else
            if (tsqlColumnType.HasValue && TSqlPlusSemantics.IsCharacterType(tsqlColumnType.Value) &&
                TSqlCharacterColumnNumericDefaultUtils.TryRewriteNumericDefault(
                    defaultConstraint.DefaultClause,
                    tsqlColumnType.Value,
                    columnDefinition.ColumnType.Value,
                    out var rewrittenNumericDefaultClause,
                    out var numericDefaultLossy))
            {
                // The numeric helper's lossy flag drives the lossy numeric warning.
                reportFloatOrMoneyDefault = numericDefaultLossy;
                return rewrittenNumericDefaultClause;
            }

            // Type adjustment happens before casting, so a boolean default already turned into
            // TRUE or FALSE is then wrapped in a cast by AddCastToDefaultClause.
            var defaultClause = this.GetDefaultClauseForType(columnDefinition.ColumnType.Value, defaultConstraint.DefaultClause);
            return this.AddCastToDefaultClause(columnDefinition.ColumnType.Value, defaultClause, out decision);
        }

        /// <summary>
        /// Wraps the default value in an explicit cast to the column type when the type is boolean
        /// or datetime and the value is not already cast to that type, or whenever the datetime
        /// decision asks for a respelling.
        /// </summary>
        private SqlDefaultClause AddCastToDefaultClause(
            SqlDataType dataType,
            SqlDefaultClause defaultClause,
            out TSqlDatetimeDefaultLiteralFormat.TSqlDatetimeDefaultLiteralDecision decision)
        {
            var isDateTime = dataType is SqlDateTimeType;
            var decisionGate = dataType.Value == SqlType.Boolean || isDateTime;
            // Null when the default option is not an expression; the clause is then returned as
            // is.
            var expressionToCast = (defaultClause.DefaultOption.Value as SqlDefaultOptionExpression)?.ValueExpression;
            decision = TSqlDatetimeDefaultLiteralFormat.TSqlDatetimeDefaultLiteralDecision.NoAction;
            if (isDateTime)
                decision = TSqlDatetimeDefaultLiteralFormat.Decide(expressionToCast, dataType);

            SqlExpr exprCasted;
            if (expressionToCast != null)
            {
                exprCasted = expressionToCast;
            }
            else
            {
                return defaultClause;
            }

            // && binds tighter than ||, so a respell decision forces a cast even for an expression
            // already cast to the same type. For example, a boolean column whose default is the
            // name TRUE needs a cast, giving an explicit cast of TRUE to the column type.
            if (decisionGate && this.IsExprRequiringCast(exprCasted, dataType) || decision.IsRespell)
            {
                // decision.Apply rewrites the expression for the datetime decision before casting,
                // and Copy keeps the rest of the clause while replacing its option.
                return defaultClause.Copy(
                    SqlEmit.Instance.DefaultOptionExpression(
                        SqlEmit.Instance.ExplicitCast(
                            decision.Apply(exprCasted),
                            dataType)));
            }

            return defaultClause;
        }

        /// <summary>
        /// A null expression needs no cast, and an explicit cast needs another only when
        /// AreSameDataType finds its type different. Parentheses are looked through via their first
        /// inner expression, and every other expression needs a cast; for example, ((CAST(x AS
        /// DATE))) on a column of that same type returns false.
        /// </summary>
        private bool IsExprRequiringCast(SqlExpr expr, SqlDataType dataType)
        {
            if (expr != null)
            {
                if (expr is SqlExplicitCast s)
                {
                    return !TSqlDatetimeDefaultLiteralFormat.AreSameDataType(s.DataType, dataType);
                }

                if (expr is SqlParenthesizedExpr parenthesized)
                {
                    var parenthesizedExpr = parenthesized.Expr[0];
                    return this.IsExprRequiringCast(parenthesizedExpr, dataType);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Timestamp precision is tried before the boolean mapping; at most one applies, otherwise
        /// the clause is returned unchanged.
        /// </summary>
        private SqlDefaultClause GetDefaultClauseForType(SqlDataType dataType, SqlDefaultClause defaultColumnSpecification)
        {
            if (this.GetTimestampDefaultClause(dataType, defaultColumnSpecification, out var timestampDefaultClause))
            {
                return timestampDefaultClause;
            }
            if (this.CheckBooleanType(defaultColumnSpecification, dataType, out var booleanDefaultClause))
            {
                return booleanDefaultClause;
            }

            return defaultColumnSpecification;
        }

        /// <summary>
        /// Succeeds only when the target is a SqlTimestampNTZ with an explicit precision and the
        /// default is a direct cast to a timestamp with no precision.
        /// </summary>
        private bool GetTimestampDefaultClause(
            SqlDataType dataType,
            SqlDefaultClause defaultColumnSpecification,
            out SqlDefaultClause newDefaultClause)
        {
            newDefaultClause = defaultColumnSpecification;
            if (this.ExtractTimestampPrecision(dataType, out var precision) &&
                this.GenerateTimestampDefault(defaultColumnSpecification, precision, out var timestampDefaultClause))
            {
                newDefaultClause = timestampDefaultClause;
                return true;
            }

            return false;
        }

        /// <summary>
        /// For a boolean target, a default whose literal text is exactly 1 maps to TRUE; anything
        /// else, including 0, other literals and non-literal expressions, maps to FALSE. For
        /// example, ((1)) becomes TRUE and (0) becomes FALSE.
        /// </summary>
        private bool CheckBooleanType(SqlDefaultClause defaultColumnSpecification, SqlDataType dataType, out SqlDefaultClause newDefaultColumn)
        {
            var sqlEmit = SqlEmit.Instance;

            if (dataType is SqlSimpleDataType simpleDataType && simpleDataType.TypeAlias.Kind == Miberia.AnsiSql.AST.Keyword.Boolean)
            {
                // The hard cast requires the default option to be present and an expression; any
                // other option kind throws InvalidCastException.
                SqlDefaultOptionExpression defaultValue = (SqlDefaultOptionExpression)defaultColumnSpecification.DefaultOption!.Value;

                var newValue = this.GetDefaultValue(defaultValue.ValueExpression) == "1"
                    ? "TRUE"
                    : "FALSE";

                newDefaultColumn = sqlEmit.DefaultClause(
                    sqlEmit.DefaultOptionExpression(
                        sqlEmit.SingleNameExpr(
                            sqlEmit.Ident(newValue))));

                return true;
            }

            newDefaultColumn = defaultColumnSpecification;
            return false;
        }

        /// <summary>
        /// Unwraps parentheses through their first inner expression and returns the literal's raw
        /// text; any other expression yields an empty string, which CheckBooleanType maps to FALSE.
        /// </summary>
        private string GetDefaultValue(SqlExpr expr)
        {
            switch (expr)
            {
                case SqlParenthesizedExpr parenthesized:
                    return this.GetDefaultValue(parenthesized.Expr[0]);
                case SqlLiteralExpr literalExpr:
                    return literalExpr.Literal.Text;
            }

            return string.Empty;
        }

        /// <summary>
        /// The precision text must parse as an Int32, or int.Parse throws; precision stays 0
        /// whenever false is returned.
        /// </summary>
        private bool ExtractTimestampPrecision(SqlDataType dataType, out int precision)
        {
            precision = 0;
            if (dataType is SqlDateTimeType { DateTime: SqlTimestampNTZ { Precision: { HasValue: true } } type })
            {
                precision = int.Parse(type.Precision.Value.TypePrecision.GetPrecisionValue());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the cast's inner expression and replaces only its target type with a timestamp of
        /// the column's precision. For example, with precision 3, a cast of x to an unsized
        /// timestamp becomes a cast of x to a timestamp of precision 3.
        /// </summary>
        private bool GenerateTimestampDefault(SqlDefaultClause defaultColumnSpecification, int precision, out SqlDefaultClause newDefaultClause)
        {
            var sqlEmit = SqlEmit.Instance;

            newDefaultClause = defaultColumnSpecification;

            // Change default specification
            if (defaultColumnSpecification.DefaultOption.HasValue &&
                this.IsExplicitCast(defaultColumnSpecification.DefaultOption.Value, out var explicitCast) &&
                this.IsTimestamp(explicitCast))
            {
                var newTimestamp = sqlEmit.Timestamp(timePrecision: sqlEmit.DataTypeSize(
                    sqlEmit.LiteralPrecision(precision)));

                newDefaultClause = sqlEmit.DefaultClause(
                    defaultOption: sqlEmit.DefaultOptionExpression(
                        sqlEmit.ExplicitCast(
                            explicitCast.Expr,
                            sqlEmit.DateTimeType(newTimestamp))));
                return true;
            }

            // Default values does not contain explicit casting
            return false;
        }

        /// <summary>
        /// Fallback masking key derived by CommonUtils.StripLeadingSchemaQualifier from the name
        /// and the default schema.
        /// </summary>
        private static string WithoutAppliedSchema(string name, string schema)
        {
            return CommonUtils.StripLeadingSchemaQualifier(name, schema);
        }

        /// <summary>
        /// Matches only a cast that is itself the default expression; a cast inside parentheses is
        /// not found, so GenerateTimestampDefault then leaves the clause alone.
        /// </summary>
        private bool IsExplicitCast(
            SqlDefaultOption defaultOption,
            out SqlExplicitCast explicitCast)
        {
            explicitCast = ((defaultOption as SqlDefaultOptionExpression)?.ValueExpression as SqlExplicitCast);
            return explicitCast is not null;
        }

        /// <summary>
        /// True only for a timestamp type written with no precision, so timestamps that already
        /// have a precision are left as written.
        /// </summary>
        private bool IsTimestamp(SqlExplicitCast explicitCast)
        {
            return (explicitCast.DataType as SqlDateTimeType)?.
                DateTime is SqlTimestamp { TimePrecision.HasValue: false };
        }
    }
}
