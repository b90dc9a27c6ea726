/*
 * Rewrites an sp_executesql call whose statement variable was recorded as lowerable into one
 * dynamic SQL text. That text declares a local for each declared parameter, assigns it the
 * caller's actual value, runs the original SQL inside BEGIN … END, and returns an output local
 * when there is one. TryBuild gathers the original execute, the statement variable and the
 * parameter declarations. It then assembles the text from literal pieces and SQL expressions, so
 * actual values are concatenated at run time rather than printed. Helpers quote values and build
 * function calls.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Miberia.Snow.TSqlToSnow.Procedure;

// Static-SQL sp_executesql wrapper.
public static class TSqlSpExecuteSqlBlockWrapper
{
    private const string NullText = "NULL";
    private const string QuoteText = "''";
    private const int BackslashCode = 92;
    private const string AssignText = " := ";
    private const string BlockEndText = " END;";

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    public static bool TryBuild(SqlExecute execute, TSqlExecuteSpExecSqlBody body, TSqlToSnowContext context,
        ITSqlProcedureVariableTransformationProvider variableNames, [NotNullWhen(true)] out SqlExpr? executedText,
        out List<SqlExpr> outputVariables)
    {
        executedText = null;
        outputVariables = [];
        // Any failed check returns false with executedText null: the call sits under an INSERT …
        // EXEC, has fewer than three arguments, its first argument has no value, no source
        // sp_executesql body or statement variable is found, the variable is not marked lowerable,
        // or its declarations or actuals cannot be matched.
        if (context.Parent is TSqlInsertIntoExecute || body.Parameters.Count < 3 ||
            body.Parameters[0] is not TSqlExecuteProcedureArg { Value: { } sql } ||
            GetSourceBody(execute, context) is not { } source || source.Parameters.Count == 0 ||
            !TryGetStatementVariable(source.Parameters[0].GetExpr(), out string statement) ||
            !context.ParameterizedStatementBlocks.TryGetValue(statement, out bool hasLowerableUsage) ||
            !hasLowerableUsage ||
            TSqlParameterizedSpExecuteSqlScope.FindStatementParameters(statement, context)
            is not { } parameters ||
            !TSqlStatementVariableParameterCollector.TryAssociateAdmittedActuals(body, parameters.Declarations,
                out Dictionary<int, TSqlExecuteProcedureArg> actuals))
        {
            return false;
        }

        SqlExpr result = Text("DECLARE ");
        string? outputVariable = null;

        // For a declaration @n INT with actual x, this adds the printed declare, " := ",
        // COALESCE(TO_VARCHAR(x), 'NULL') and "; ".
        for (int index = 0; index < parameters.Declarations.Count; index++)
        {
            TSqlSpExecuteSqlNativeLowering.ParameterDeclaration declaration = parameters.Declarations[index];
            string localName = variableNames.TransformName(declaration.Name);
            SqlLocalVariableDeclare declare = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName((SqlIdent)localName) }),
                Sql.DataTypeAttribute(TSqlSpExecuteSqlNativeLowering.CreateDataType(declaration)));

            result = Sql.Concatenation(result, Text(Print(declare, context) + AssignText));
            // The actual is looked up by declaration position in the map built by
            // TryAssociateAdmittedActuals.
            result = Sql.Concatenation(result, ValueText(declaration, actuals[index].Value));
            result = Sql.Concatenation(result, Text("; "));

            // Every output actual is collected for the caller, but outputVariable is overwritten,
            // so only the last output declaration is returned from the block.
            if (declaration.IsOutput)
            {
                outputVariable = localName;
                outputVariables.Add(actuals[index].Value);
            }
        }

        result = Sql.Concatenation(result, Text("BEGIN "));
        result = Sql.Concatenation(result, sql);
        string blockEnd = BlockEndText;

        if (outputVariable is not null)
        {
            // The return statement is printed and placed before " END;", giving " <return> END;".
            SfStat returnLocal = Sf.Stat(
                Sql.ReturnStatement(Sql.SingleNameExpr((SqlIdent)outputVariable)), true);
            blockEnd = " " + Print(returnLocal, context) + blockEnd;
        }

        result = Sql.Concatenation(result, Text(blockEnd));
        executedText = result;
        return true;
    }

    /// <summary>
    /// Three lookups run in order, and the first SqlExecute found wins. The result is null when
    /// none exists or its body is not an sp_executesql body.
    /// </summary>
    private static TSqlExecuteSpExecSqlBody? GetSourceBody(SqlExecute execute, TSqlToSnowContext context)
    {
        SqlExecute? source = TSqlDecorations.GetOriginalDynamicSqlExecute(execute, context.ItemInstance)
            ?? OriginNodeLocator.FindOriginCounterpart(execute, context) as SqlExecute
            ?? context.OriginalNode as SqlExecute;
        return source?.ExecuteBody as TSqlExecuteSpExecSqlBody;
    }

    /// <summary>
    /// The drop-index recognizer is tried first. Otherwise only a host parameter with a plain name
    /// is accepted.
    /// </summary>
    private static bool TryGetStatementVariable(SqlExpr argument, [NotNullWhen(true)] out string? variable)
    {
        if (TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(argument, out variable))
            return true;
        if (argument is SqlHostParameterName host && host.Identifier is SqlExprName name)
        {
            variable = name.GetName(NameFormat.Match);
            return variable is not null;
        }
        variable = null;
        return false;
    }

    private static SqlExpr ValueText(TSqlSpExecuteSqlNativeLowering.ParameterDeclaration declaration, SqlExpr value)
    {
        // Integer parameters are coerced and then converted with TO_VARCHAR, so they are embedded
        // unquoted. A null value becomes the text NULL through COALESCE.
        if (declaration.Kind == TSqlSpExecuteSqlNativeLowering.ParameterKind.Integer)
        {
            SqlExpr numeric = TSqlSpExecuteSqlNativeLowering.CoerceInitializer(declaration, value, out _);
            return Call("COALESCE", Call("TO_VARCHAR", numeric), Text(NullText));
        }

        // For other kinds, the CHR character is doubled first, then QuoteText is replaced by the
        // four-quote text, and the result is wrapped in QuoteText. A null value again yields NULL.
        SqlFunctionExpr escapedBackslashes = Call("REPLACE",
            Call("REPLACE", value, Backslash(), Sql.Concatenation(Backslash(), Backslash())),
            Text(QuoteText), Text("''''"));
        SqlConcatenation quoted = Sql.Concatenation(
            Sql.Concatenation(Text(QuoteText), escapedBackslashes), Text(QuoteText));
        return Call("COALESCE", quoted, Text(NullText));
    }

    private static SqlExpr Text(string text) => Sql.LiteralExpr(Sql.Literal(text));
    /// <summary>
    /// Trim strips the printer's surrounding whitespace so the fragments join with only the spaces
    /// written here.
    /// </summary>
    private static string Print(ICompound node, TSqlToSnowContext context) =>
        CommonUtils.PrettyPrint(node, context.CurrentFileLocator).Trim();
    private static SqlExpr Backslash() => Call("CHR", Sql.LiteralExpr(Sql.Literal(BackslashCode)));

    /// <summary>
    /// Builds a function call with the arguments in order and comma separators between them.
    /// </summary>
    private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments) => Sql.FunctionExpr(
        Sql.SingleNameExpr((SqlIdent)functionName),
        Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
            arguments.Select(static argument => (SqlArgumentBase)Sql.Argument(argument)).ToList(), null, false)));
}
