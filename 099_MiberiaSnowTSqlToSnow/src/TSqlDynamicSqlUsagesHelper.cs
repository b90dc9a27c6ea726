using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow;

using Sql = AnsiSql.AST.SqlEmit;

/// <inheritdoc cref="ITSqlDynamicSqlUsagesHelper" />
[Export(typeof(ITSqlDynamicSqlUsagesHelper))]
public class TSqlDynamicSqlUsagesHelper : DynamicSqlUsagesHelper, ITSqlDynamicSqlUsagesHelper
{
    [ImportingConstructor]
    public TSqlDynamicSqlUsagesHelper(IEwiProcessor ewiProcessor,
        [Import(typeof(IMigrationDataService), AllowDefault = true)]
        IMigrationDataService migrationDataService)
        : base(ewiProcessor, migrationDataService)
    {
    }

    protected override bool IsPossibleDynamicSqlUsage(ICompound node, PreProcessContext context)
    {
        // Only EXECUTE and INSERT ... EXECUTE statements are candidates; every other node is never
        // flagged.
        return node is SqlExecute executeStatement ? IsExecuteWithDynamicSql(executeStatement, context) :
            node is SqlInsertStatement insertStatement ? IsInsertWithDynamicSql(insertStatement, context) :
            false;
    }

    private static bool IsInsertWithDynamicSql(SqlInsertStatement insertStatement, PreProcessContext context)
    {
        // Only the INSERT INTO ... EXEC shape is inspected; the inner EXECUTE goes through the
        // same rules as a standalone one.
        return insertStatement.Body is TSqlInsertBodyStatement { IntoBody: TSqlInsertIntoBodyStatement { InsertBody.Value: TSqlInsertIntoExecute insertIntoExecute } } &&
               IsExecuteWithDynamicSql(insertIntoExecute.Execute, context);
    }

    /// <summary>
    /// Inside an INSERT statement this is always false, so a nested EXECUTE is not reported a
    /// second time on its own.
    /// </summary>
    private static bool IsExecuteWithDynamicSql(SqlExecute executeStatement, PreProcessContext context)
        => !context.IsInsideInsertStatement && (
               executeStatement.ExecuteStart is SqlExecuteImmediate ||
               IsExecuteSqlProcedure(executeStatement.ExecuteBody) ||
               IsStringArgument(executeStatement.ExecuteBody, context.SymbolResolver) ||
               IsExecuteBodyExprDynamicSql(executeStatement.ExecuteBody, context.SymbolResolver)
           );

    /// <summary>
    /// <para>
    /// This method checks whether the EXECUTE body expression indicates a dynamic SQL usage.
    /// </para>
    /// It currently identifies the following cases:
    /// - It is a string variable or a string literal.
    /// - It is a concatenation of a string variable or literal.
    /// </summary>
    /// <param name="executeBody">The SqlExecuteBodyExpr to analyze.</param>
    /// <param name="symbolResolver">The symbol resolver to determine the type of variables.</param>
    /// <returns>True if the execute body expression is considered a dynamic SQL usage, otherwise false.</returns>
    private static bool IsExecuteBodyExprDynamicSql(SqlExecuteBody executeBody, ISymbolResolver symbolResolver)
    {
        if (executeBody is not SqlExecuteBodyExpr executeBodyExpr)
        {
            return false;
        }

        return IsStringExpression(executeBodyExpr.Expr, symbolResolver);
    }
    
    private static bool IsStringExpression(SqlExpr expression, ISymbolResolver symbolResolver)
    {
        // Parenthesized expressions (e.g. "EXEC (@SQL)") are recognized by unwrapping them.
        if (expression is SqlParenthesizedExpr parenthesizedExpr && parenthesizedExpr.Expr.First != null)
        {
            return IsStringExpression(parenthesizedExpr.Expr.First, symbolResolver);
        }

        // A name counts only when the resolver finds a typed symbol with a string type; an
        // unresolved name is not dynamic SQL.
        bool isName = expression is ISqlName name && IsStringVariable(name, symbolResolver);
        bool isLiteral = expression is SqlLiteralExpr;
        // Any addition is taken as string concatenation without checking operand types, so "EXEC
        // (@a + @b)" is flagged even if either side is unresolved.
        bool isPlus = expression is SqlPlus;
        return isName || isLiteral || isPlus;
    }

    /// <summary>
    /// Returns true if the execute body is a dynamic with the body exec sp_executesql with 'your query'.
    /// </summary>
    /// <param name="executeBody">EXECUTE body</param>
    /// <returns>True if the execute body is a dynamic SQL usage</returns>
    private static bool IsExecuteSqlProcedure(SqlExecuteBody executeBody)
    {
        // The module name is compared ignoring case, so SP_EXECUTESQL is matched as well.
        return executeBody is TSqlExecuteBody executeConnection &&
                    string.Equals(executeConnection.ModuleName.Name.GetName(), "sp_executesql",
                        StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns true if the execute body flow contains a string variable.
    /// Will get the argument from the execute body
    /// </summary>
    /// <param name="executeBody">EXECUTE body</param>
    /// <param name="symbolResolver">The symbol resolver to determine the type of variables.</param>
    /// <returns>True if the execute body is a dynamic SQL usage</returns>
    private static bool IsStringArgument(SqlExecuteBody executeBody, ISymbolResolver symbolResolver)
    {
        // Only the first argument is examined; later arguments never make the statement dynamic.
        var argument = GetExecuteArgument(executeBody);
        if (argument == null)
        {
            return false;
        }

        return IsStringExpression(argument.Value, symbolResolver);
    }

    /// <summary>
    /// Get the arguments from the execute body.
    /// </summary>
    /// <param name="executeBody">EXECUTE body</param>
    /// <returns>TSqlExecuteProcedureArg</returns>
    private static TSqlExecuteProcedureArg GetExecuteArgument(SqlExecuteBody executeBody) =>
        executeBody switch
        {
            TSqlExecuteStringBody { Argument.First: TSqlExecuteProcedureArg arg } => arg,
            TSqlExecuteAtBody { Argument.First: TSqlExecuteProcedureArg arg } => arg,
            _ => null
        };

    private static bool IsStringVariable(ISqlName variableName, ISymbolResolver symbolResolver)
    {
        // The key is built from the bare name, so the lookup follows whatever scope the resolver
        // currently holds.
        var symbolKey = TSqlSymbolKeyFactory.Instance.CreateKey(variableName.GetName());
        return symbolResolver.GetSymbol(symbolKey) is ISqlTypeSymbol { Type.Value: var typeToCheck } && typeToCheck.IsString();
    }
}
