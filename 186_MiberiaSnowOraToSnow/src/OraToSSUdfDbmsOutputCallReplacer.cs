/*
 * Replaces an Oracle DBMS_OUTPUT write call inside a Snowflake Scripting UDF, where such output is
 * not supported. BuildStatements turns the converted call into a statement, tags it with an issue
 * marker and comments it out. When the call's single argument might raise an error, the converted
 * argument is also assigned to a string local, so its evaluation still happens. The local's name
 * is picked against the context's symbols and is queued in the context's package-variable
 * declarations for later emission.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraToSSUdfDbmsOutputCallReplacer))]
public class OraToSSUdfDbmsOutputCallReplacer : IOraToSSUdfDbmsOutputCallReplacer
{
    /// <summary>
    /// Base name for the local that receives the evaluated argument; a numeric suffix is added when
    /// the name is already taken.
    /// </summary>
    private const string EvaluatedArgumentLocal = "dbms_output_text";
    private readonly IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer;

    [ImportingConstructor]
    public OraToSSUdfDbmsOutputCallReplacer(
        IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer)
    {
        this.dbmsOutputWriteCallRecognizer = dbmsOutputWriteCallRecognizer;
    }

    /// <summary>
    /// Delegates entirely to the recognizer, which decides whether this write call is one that gets
    /// commented out in a UDF.
    /// </summary>
    public bool IsSupportedCall(OraPlProcedureCall originalCall, OraToSnowContext context)
    {
        return dbmsOutputWriteCallRecognizer.IsCommentedOutInSsUdf(originalCall, context);
    }

    public SqlStat[] BuildStatements(
        OraPlProcedureCall originalCall,
        OraPlProcedureCall call,
        OraToSnowContext context,
        IEwiProcessor ewiProcessor)
    {
        // The call is kept only as commented-out source, carrying the DbmsOutputNotSupportedInUdf
        // issue so the removal is reported.
        var commentedOutRaiseStatement = Sf.Stat(call);
        ewiProcessor.AddEwiDecoration(commentedOutRaiseStatement, context, IssueName.DbmsOutputNotSupportedInUdf);
        
        PrettyPrinter.CommentOut(context.ItemInstance, commentedOutRaiseStatement);
        Decorations.SetHasCommentOutMarker(commentedOutRaiseStatement, context.ItemInstance);

        var raisingArgument = GetRaisingArgument(originalCall, call, context);
        // With no argument that could raise, the commented-out call is the whole replacement.
        if (raisingArgument is null)
        {
            return [commentedOutRaiseStatement];
        }

        var localName = GetEvaluatedArgumentLocal(context);
        // Builds `name := (arg)::STRING;` so the argument is still evaluated, and any error it
        // throws still surfaces, even though nothing is printed.
        var evaluateRaisingArgument = Sf.Stat(
            Sf.AssignStat(
                Sql.SimpleName(localName),
                Sql.ExplicitCast(
                    Sql.ParenthesizedExpr(new SqlExpr[] { raisingArgument }),
                    Sf.StringType())),
            semicolon: true);

        return [commentedOutRaiseStatement, evaluateRaisingArgument];
    }

    /// <summary>
    /// Returns null unless both the original and the converted call have exactly one argument. The
    /// raise check looks at the original Oracle expression, but the returned expression is the
    /// converted one.
    /// </summary>
    private SqlExpr? GetRaisingArgument(
        OraPlProcedureCall originalCall,
        OraPlProcedureCall call,
        OraToSnowContext context)
    {
        if (originalCall.ParameterList.Value?.Arguments is not { Count: 1 } originalArguments
            || call.ParameterList.Value?.Arguments is not { Count: 1 } arguments)
        {
            return null;
        }

        var raisingArgument = GetArgumentExpression(originalArguments.First());
        if (raisingArgument is null || CannotRaise(raisingArgument, context))
        {
            return null;
        }

        return GetArgumentExpression(arguments.First());
    }

    /// <summary>
    /// Named arguments (`p =&gt; expr`) expose their expression directly; other argument kinds go
    /// through the shared utility.
    /// </summary>
    private static SqlExpr? GetArgumentExpression(SqlArgumentBase argument)
    {
        if (argument is SqlNamedArgument namedArgument)
        {
            return namedArgument.Expr;
        }

        return FunctionArgumentUtils.GetExpression(argument);
    }

    /// <summary>
    /// Recursively treats literals, names the recognizer reports as plain values, a parenthesized
    /// single expression, and concatenations whose both sides cannot raise as safe. For example,
    /// `'a' || 'b'` cannot raise, but `'a' || f(x)` can, because function calls fall to `false`.
    /// </summary>
    private bool CannotRaise(SqlExpr expression, OraToSnowContext context)
    {
        return expression switch
        {
            SqlLiteralExpr => true,
            SqlSingleNameExpr singleNameExpr => dbmsOutputWriteCallRecognizer.IsValueName(singleNameExpr, context),
            SqlParenthesizedExpr { Expr: { Count: 1 } parenthesizedExpressions } => CannotRaise(
                parenthesizedExpressions.First(),
                context),
            SqlConcatenation concatenation => CannotRaise(concatenation.Left, context)
                                              && CannotRaise(concatenation.Right, context),
            _ => false
        };
    }

    /// <summary>
    /// Loop ends when the name is already queued for declaration (reused as-is) or when no symbol
    /// resolves to it (queued as STRING). If dbms_output_text resolves to a symbol but
    /// dbms_output_text_1 does not, the result is dbms_output_text_1.
    /// </summary>
    private static string GetEvaluatedArgumentLocal(OraToSnowContext context)
    {
        var suffix = 0;
        var localName = EvaluatedArgumentLocal;
        while (!context.PackageVariablesToBeDeclared.ContainsKey(localName))
        {
            if (context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(localName)) is null)
            {
                IType localType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.STRING));
                context.PackageVariablesToBeDeclared.AddSafe(localName, localType);
                break;
            }

            suffix++;
            localName = $"{EvaluatedArgumentLocal}_{suffix}";
        }

        return localName;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
}
