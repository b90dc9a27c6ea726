namespace Miberia.Snow.TSqlToSnow.Utilities;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using global::SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Prepares the parsed text of a dynamic SQL string so that it is emitted as a Snowflake Scripting anonymous
/// block when its statements need one.
/// </summary>
/// <remarks>
/// <para>
/// A string that declares or assigns local variables, prints, or controls flow has no plain statement form, so
/// its batches are wrapped in a block. An integer division inside a VALUES insert keeps its T-SQL truncation by
/// emitting that insert as a query.
/// </para>
/// <para>
/// Eligibility is a type-shape allowlist so an unclassified construct refuses over emitting a wrong block. A
/// <c>BEGIN TRANSACTION</c>/<c>COMMIT</c> pair is admitted only when both statements are plain and balanced.
/// </para>
/// </remarks>
public static class TSqlEmbeddedDynamicSqlPreparer
{
    /// <summary>
    /// Marks the batches of a fully supported embedded script that need an anonymous block, and enters the
    /// dynamic SQL block scope of the embedded context. Returns false when the string cannot be emitted that way.
    /// </summary>
    public static bool TryGrantScriptingFooting(IAst root, TSqlToSnowContext embeddedContext, TSqlToSnowContext executingContext, out bool wrapsInBlock)
    {
        wrapsInBlock = false;
        if (!embeddedContext.ShouldMigrateToSnowScript || root is not ICompound script)
        {
            return false;
        }

        ParsedStringScan scan = ParsedStringScan.Of(script);
        TSqlExecutedStringParameters? parameters = embeddedContext.ExecutedStringParameters;
        if (!IsFullySupportedScript(script, scan, embeddedContext.ItemInstance) || scan.ReadsUndeclaredVariable(parameters?.Names))
        {
            return false;
        }

        // A batch runs as a block when its own statements need one, or when it holds a transaction
        // statement.
        List<TSqlsBatch> blockBatches = scan.Batches.Where(
            batch => TSqlAnonymousBlockNeedHelper.IsNeeded(batch.Statements, embeddedContext.SymbolResolver)
                || scan.TransactionBatches.Contains(batch)).ToList();
        // A batch with PRINT or transaction control has no plain form, so if it was not selected
        // for a block the string cannot be emitted at all.
        if (scan.BlockOnlyBatches.Any(batch => !blockBatches.Contains(batch)))
        {
            return false;
        }

        // A parameterized string runs as a block only when it is a single batch that needs one, and, with an
        // output parameter, that batch returns no result set.
        if (parameters is not null && !IsBlockForParameterizedCall(scan.Batches, blockBatches, parameters, embeddedContext.ItemInstance))
        {
            return false;
        }

        // With no parameters, a string needing a block is refused when the executing scope may run
        // it through a parameterized sp_executesql call.
        if (parameters is null && blockBatches.Count > 0 && executingContext is not null && TSqlParameterizedSpExecuteSqlScope.MayRunString(executingContext))
        {
            return false;
        }

        // A string holding transaction control runs as a block only when it is the only executed string and the
        // executing scope cannot already be inside a transaction.
        if (scan.HoldsTransactionControl
            && (executingContext is null
                || TSqlExplicitTransactionScope.MayRunInsideTransaction(executingContext)
                || embeddedContext.IsOnlyExecutedString?.Value != true))
        {
            return false;
        }

        // The flag is set inside the loop, so it stays false when every check passed but no batch
        // needed a block.
        foreach (TSqlsBatch batch in blockBatches)
        {
            batch.SetAnonymousBlockNeeded(embeddedContext.ItemInstance);
            wrapsInBlock = true;
        }

        // The marks and the scope entry come only after every refusal check, so a refused string
        // leaves the context and the tree unmarked.
        MarkInsertValuesEmittedAsQuery(scan, embeddedContext);
        embeddedContext.EnterDynamicSqlBlock();
        if (parameters is not null)
        {
            parameters.IsEmittedAsBlock = true;
        }

        return true;
    }

    /// <summary>
    /// True when the string parses to exactly one batch, that batch is the one block batch, and, when the call
    /// has an output parameter, the batch is classified as producing no result set.
    /// </summary>
    private static bool IsBlockForParameterizedCall(
        IReadOnlyList<TSqlsBatch> batches,
        IReadOnlyList<TSqlsBatch> blockBatches,
        TSqlExecutedStringParameters parameters,
        IDecorable instance)
    {
        // Exactly one batch that is also the only block batch; a string of two batches, or one
        // batch needing no block, is refused.
        if (batches.Count != 1 || blockBatches.Count != 1)
        {
            return false;
        }

        // Without an output parameter the result-set shape is not consulted; with one, an
        // unclassifiable shape refuses just as a result set does.
        return !parameters.HasOutput
            || (TSqlDynamicSqlResultSetShape.TryGetOrClassify(batches[0], instance, out bool producesResultSet) && !producesResultSet);
    }

    /// <summary>
    /// True when the script holds no statement outside the allowlist and every nested parameterized call names
    /// its statement through a variable the batch defines.
    /// </summary>
    private static bool IsFullySupportedScript(ICompound root, ParsedStringScan scan, IDecorable instance)
    {
        if (root.IsError)
        {
            return false;
        }

        foreach (TSqlsBatch batch in scan.Batches)
        {
            // The batch's result-set shape must be classifiable before its statements are checked.
            if (!TSqlDynamicSqlResultSetShape.TryGetOrClassify(batch, instance, out _))
            {
                return false;
            }

            IEnumerable<ICompound?> statements = batch.Statements.Select(
                (IScriptStat stat) => stat is TSqlsStat step ? step.Statement : null);
            if (!AreAllSupported(statements, insideTransaction: false, admitsTransactionPair: true))
            {
                return false;
            }

            if (!RunsNestedCallsInBlocks(batch, scan, instance))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when every nested parameterized call in the batch names its statement through a plain variable whose
    /// parameter definitions are recorded for the batch.
    /// </summary>
    private static bool RunsNestedCallsInBlocks(TSqlsBatch batch, ParsedStringScan scan, IDecorable instance)
    {
        Dictionary<string, string>? definitions = TSqlDecorations.GetStatementVariableParameterDefinitions(batch, instance);
        // A batch with no recorded definitions accepts only when it holds no nested calls.
        return scan.NestedCallStatements(batch).All(
            (string? variable) => variable is not null && (definitions?.ContainsKey(variable) ?? false));
    }

    /// <summary>
    /// Marks each VALUES insert holding a truncating division, and not yet marked, to be emitted as a query so
    /// the division keeps its integer truncation.
    /// </summary>
    private static void MarkInsertValuesEmittedAsQuery(ParsedStringScan scan, TSqlToSnowContext embeddedContext)
    {
        foreach ((TSqlInsertIntoValues insertValues, SqlDiv division) in scan.InsertValuesDivisions)
        {
            // An insert already marked is skipped, so one holding several divisions is marked
            // once.
            if (!insertValues.IsInsertIntoValuesQueries(embeddedContext.ItemInstance) && IsTruncatedDivision(division, embeddedContext))
            {
                insertValues.SetInsertIntoValuesQueries(embeddedContext.ItemInstance);
            }
        }
    }

    /// <summary>
    /// True when the division divides integer-spelled literals or operands whose symbol types are integers.
    /// </summary>
    private static bool IsTruncatedDivision(SqlDiv division, TSqlToSnowContext embeddedContext)
    {
        return TSqlIntegerDivisionUtils.DividesIntegerSpelledLiterals(division)
            || TSqlIntegerDivisionUtils.IsIntegerTypedDivision(
                division,
                key => embeddedContext.SymbolResolver.GetSymbol(key, null, default),
                embeddedContext.Mappings);
    }

    /// <summary>
    /// True for a statement the embedded scriptizer re-emits inside the block. An unclassified statement is false
    /// rather than carried over unread, since a false here refuses the conversion over emitting a wrong block.
    /// </summary>
    private static bool IsSupportedStatement(ICompound? statement, bool insideTransaction = false)
    {
        return statement switch
        {
            null => false,
            { IsError: true } => false,
            TSqlStat statementWrapper => IsSupportedStatement(statementWrapper.Stat, insideTransaction),
            SqlBaseIf ifStat => AreSupportedBranches(ifStat, insideTransaction),
            TSqlTryCatchStatement tryCatch => AreAllSupported(tryCatch.TryStatement, insideTransaction, admitsTransactionPair: false)
                && AreAllSupported(tryCatch.CatchStatement, insideTransaction, admitsTransactionPair: false),
            SqlCompoundStat sequence => AreAllSupported(sequence.Statements, insideTransaction, admitsTransactionPair: true),
            TSqlPrint => true,
            SqlDeclareStatement declare => DeclaresOnlyScalarLocals(declare),
            TSqlSetLocalVariableStatement { Expr.HasValue: true } => true,
            SqlSelect => true,
            SqlSetOperation => true,
            SqlWithCte => true,
            TSqlParenthesizedSelect => true,
            SqlInsertStatement => true,
            TSqlUpdateStatement => true,
            TSqlDelete => true,
            TSqlMergeStatement => true,
            SqlCreateTable => true,
            SqlDropTableStatement => true,
            SqlTruncateTableStatement => true,
            SqlAlterTableStatement => true,
            SqlExecute execute => TSqlDynamicSqlResultSetShape.IsOutputSpExecuteSql(execute),
            _ => false,
        };
    }

    /// <summary>
    /// True when the declaration holds nothing but scalar local variables, the one shape whose rebuilt declaration
    /// names no cursor type a block cannot declare.
    /// </summary>
    private static bool DeclaresOnlyScalarLocals(SqlDeclareStatement declare)
    {
        // A declaration without a body, or with a body that is not a comma list, refuses; every
        // item must carry one of these data types and no cursor type.
        return declare.Value is Option<SqlDeclareStatementBody> { HasValue: true } body
            && body.Value is SqlDeclarationItemCommaList list
            && list.List.All(
                (ISqlDeclarationItem item) => item is TSqlLocalVariableDeclare { DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: SqlSimpleDataType or SqlCharacterVaryingType or SqlNationalCharCharacterType or SqlDoublePrecisionType or SqlDateTimeType } } } variableDeclare
                    && !TSqlUnreferencedCursorVariableScan.IsCursorType(variableDeclare));
    }

    /// <summary>
    /// True when the IF branch, every ELSE IF branch, and the ELSE branch are supported statement sequences.
    /// </summary>
    private static bool AreSupportedBranches(SqlBaseIf ifStat, bool insideTransaction)
    {
        if (!AreAllSupported(ifStat.Statements, insideTransaction, admitsTransactionPair: true))
        {
            return false;
        }

        foreach (SqlElseIf elseIf in ifStat.ElseIf)
        {
            if (!AreAllSupported(elseIf.Statements, insideTransaction, admitsTransactionPair: true))
            {
                return false;
            }
        }

        // A missing ELSE passes; a present one must be supported like the other branches.
        return ifStat.Else is not Option<SqlElse> { HasValue: true } elseStatement
            || AreAllSupported(elseStatement.Value.Statements, insideTransaction, admitsTransactionPair: true);
    }

    /// <summary>
    /// True when every statement in the parsed sequence is fully supported by the embedded scriptizer.
    /// </summary>
    private static bool AreAllSupported(Sequence<ISqlStatement> statements, bool insideTransaction, bool admitsTransactionPair) =>
        AreAllSupported(statements.Select(statement => (ICompound?)statement), insideTransaction, admitsTransactionPair);

    /// <summary>
    /// True when every statement in the sequence is fully supported by the embedded scriptizer.
    /// </summary>
    private static bool AreAllSupported(IEnumerable<ICompound?> statements, bool insideTransaction, bool admitsTransactionPair)
    {
        // This flag tracks one level only: a second BEGIN while open refuses, and a COMMIT with
        // nothing open refuses.
        bool transactionOpen = false;

        foreach (ICompound? statement in statements)
        {
            ICompound? unwrapped = UnwrapStatement(statement);
            if (unwrapped is TSqlBeginTransaction begin)
            {
                // A BEGIN refuses when pairs are not admitted here, when an outer sequence already
                // holds a transaction, when one is already open, or when it carries a name or
                // options.
                if (!admitsTransactionPair || insideTransaction || transactionOpen || !IsPlainBeginTransaction(begin))
                {
                    return false;
                }

                transactionOpen = true;
            }
            else if (unwrapped is TSqlCommitTransaction commit)
            {
                if (!transactionOpen || !IsPlainCommit(commit))
                {
                    return false;
                }

                transactionOpen = false;
            }
            else if (!IsSupportedStatement(unwrapped, insideTransaction || transactionOpen))
            {
                return false;
            }
        }

        // A transaction left open without its COMMIT refuses the sequence.
        return !transactionOpen;
    }

    /// <summary>
    /// Peels the statement wrappers so the nested-transaction rule sees the transaction statement itself.
    /// </summary>
    private static ICompound? UnwrapStatement(ICompound? statement)
    {
        while (statement is TSqlStat wrapper)
        {
            statement = wrapper.Stat;
        }

        return statement;
    }

    /// <summary>
    /// True for a <c>BEGIN TRANSACTION</c> with no name, mark, or options.
    /// </summary>
    private static bool IsPlainBeginTransaction(TSqlBeginTransaction begin) =>
        begin.Transaction.HasValue
            && begin.TransactionName is { HasValue: false }
            && begin.Distributed is { HasValue: false }
            && begin.With is { HasValue: false }
            && begin.Mark is { HasValue: false }
            && begin.Description is { HasValue: false };

    /// <summary>
    /// True for a <c>COMMIT TRANSACTION</c> with no name or delayed-durability option.
    /// </summary>
    private static bool IsPlainCommit(TSqlCommitTransaction commit) =>
        commit.TransactionName is { HasValue: false }
            && commit.With is { HasValue: false }
            && commit.Delayed_Durability is { HasValue: false };

    /// <summary>
    /// The string's parsed statements and the names its scripting must account for.
    /// </summary>
    private sealed class ParsedStringScan
    {
        /// <summary>
        /// One link of the chain of batches enclosing the visited node.
        /// </summary>
        private sealed record BatchChain(TSqlsBatch Batch, BatchChain? Outer);

        private readonly List<TSqlsBatch> batches = [];
        private readonly List<(TSqlInsertIntoValues Values, SqlDiv Division)> insertValuesDivisions = [];
        private readonly HashSet<TSqlsBatch> blockOnlyBatches = [];
        private readonly HashSet<TSqlsBatch> transactionBatches = [];
        private readonly HashSet<string> usedVariables = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> declaredVariables = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<TSqlsBatch, List<string?>> nestedCallStatements = [];

        private ParsedStringScan()
        {
        }

        public IReadOnlyList<TSqlsBatch> Batches => batches;

        /// <summary>
        /// True when the string reads a variable it neither declares nor receives through
        /// <paramref name="enclosingDeclarations"/>.
        /// </summary>
        public bool ReadsUndeclaredVariable(IReadOnlySet<string>? enclosingDeclarations) =>
            usedVariables.Any(name => !declaredVariables.Contains(name) && enclosingDeclarations?.Contains(name) != true);

        /// <summary>
        /// True when the string holds an explicit transaction statement.
        /// </summary>
        public bool HoldsTransactionControl { get; private set; }

        /// <summary>
        /// The divisions held in a VALUES insert, each with the insert holding it.
        /// </summary>
        public IReadOnlyList<(TSqlInsertIntoValues Values, SqlDiv Division)> InsertValuesDivisions => insertValuesDivisions;

        /// <summary>
        /// The batches holding a statement only a block can carry: a transaction statement or a PRINT.
        /// </summary>
        public IReadOnlyCollection<TSqlsBatch> BlockOnlyBatches => blockOnlyBatches;

        /// <summary>
        /// The batches holding a transaction statement.
        /// </summary>
        public IReadOnlyCollection<TSqlsBatch> TransactionBatches => transactionBatches;

        /// <summary>
        /// The statement variables read by the nested database calls enclosed by the batch, in document order. An
        /// entry is null when the name is not a plain variable, which no block context can resolve.
        /// </summary>
        public IReadOnlyList<string?> NestedCallStatements(TSqlsBatch batch)
        {
            return nestedCallStatements.TryGetValue(batch, out List<string?>? variables) ? variables : [];
        }

        /// <summary>
        /// Walks the parsed string once, collecting its batches, used and declared variables, transaction and
        /// PRINT statements, divisions inside VALUES inserts, and nested parameterized database calls.
        /// </summary>
        public static ParsedStringScan Of(ICompound root)
        {
            ParsedStringScan scan = new();
            // When the root is itself a batch, only that batch opens a chain; any batch nested
            // below it is skipped so its statements count toward the root batch.
            bool batchRoot = root is TSqlsBatch;
            Stack<(Compound Node, TSqlInsertIntoValues? InsertValues, BatchChain? Batches)> pending = new();
            // The walk is an explicit stack, so deep nesting cannot overflow the call stack; each
            // entry carries the enclosing VALUES insert and batch chain down to its children.
            pending.Push(((Compound)root, null, null));
            while (pending.Count > 0)
            {
                (Compound node, TSqlInsertIntoValues? insertValues, BatchChain? batches) = pending.Pop();
                TSqlsBatch? batch = batches?.Batch;
                // Any transaction statement sets this flag, even outside a batch; the batch sets
                // below only fill when a batch encloses it.
                if (node is TSqlTransaction)
                {
                    scan.HoldsTransactionControl = true;
                }

                switch (node)
                {
                    case TSqlsBatch statementBatch when !batchRoot || ReferenceEquals(node, root):
                        scan.batches.Add(statementBatch);
                        batches = new BatchChain(statementBatch, batches);
                        break;
                    case TSqlsBatch:
                        break;
                    case TSqlTransaction when batch is not null:
                        scan.blockOnlyBatches.Add(batch);
                        scan.transactionBatches.Add(batch);
                        break;
                    case TSqlPrint when batch is not null:
                        scan.blockOnlyBatches.Add(batch);
                        break;
                    case TSqlAtNameExpr atName:
                        scan.usedVariables.Add(atName.GetName(NameFormat.Plain));
                        break;
                    case TSqlSetLocalVariableStatement assignment:
                        scan.usedVariables.Add(assignment.VariableName.GetName(NameFormat.Plain));
                        break;
                    case TSqlLocalVariableDeclare declare:
                        foreach (SqlName variable in declare.VariablesNames.Names)
                        {
                            scan.declaredVariables.Add(variable.GetName(NameFormat.Plain));
                        }

                        break;
                    case TSqlInsertIntoValues valuesQuery:
                        // An insert holding DEFAULT VALUES clears the carried insert, so divisions
                        // beneath it are not recorded against any insert.
                        insertValues = TSqlDateCastShape.HoldsDefaultValue(valuesQuery) ? null : valuesQuery;
                        break;
                    case SqlDiv division when insertValues is not null:
                        scan.insertValuesDivisions.Add((insertValues, division));
                        break;
                    // Only a call with parameters is recorded, since the first parameter names the
                    // statement the nested call runs.
                    case SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody spExecuteSql } when spExecuteSql.Parameters?.Count > 0:
                        scan.RecordNestedCall(spExecuteSql, batches);
                        break;
                }

                foreach (Compound child in node.Children())
                {
                    // Children inherit the state set by this node, so a batch or insert entered
                    // here scopes everything below it, while siblings keep the state popped with
                    // them.
                    pending.Push((child, insertValues, batches));
                }
            }

            return scan;
        }

        /// <summary>
        /// Records the statement variable read by an inner database call, for each batch enclosing it.
        /// </summary>
        private void RecordNestedCall(TSqlExecuteSpExecSqlBody call, BatchChain? enclosingBatches)
        {
            // A statement given as anything other than a plain variable records null, which later
            // fails the definitions check and refuses the batch.
            string? variable = TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(call.Parameters![0].GetExpr(), out string name)
                ? name
                : null;
            // The variable is recorded for every enclosing batch, not just the innermost, so an
            // outer batch also answers for calls in nested batches.
            for (BatchChain? chain = enclosingBatches; chain is not null; chain = chain.Outer)
            {
                if (!nestedCallStatements.TryGetValue(chain.Batch, out List<string?>? variables))
                {
                    variables = [];
                    nestedCallStatements[chain.Batch] = variables;
                }

                variables.Add(variable);
            }
        }
    }
}
