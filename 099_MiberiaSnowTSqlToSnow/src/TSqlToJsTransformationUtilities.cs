/*
 * Emits JavaScript for converted procedures. One method prepends a single var statement that
 * declares the runtime variables procedure code uses. The other turns a compound node into a JS
 * expression statement through the exec helper generator. Both share one instance and read or set
 * flags on the context passed in.
 */
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;


namespace Miberia.Snow.TSqlToSnow;



public class TSqlToJsTransformationUtilities
{
    private static TSqlToJsTransformationUtilities instance;
    /// <summary>
    /// Built on first access, then reused.
    /// </summary>
    public static TSqlToJsTransformationUtilities Instance => instance ?? (instance = new TSqlToJsTransformationUtilities());
    
    protected static JSEmit Js { get; } = JSEmit.Instance;

    public void DeclareProcedureVariables(IBuilderSlot target, TSqlToJSContext ctx)
    {
        // The flag is set below, so a second call on the same context adds no duplicate
        // declarations.
        if(ctx.HasProcedureVariables) return;
        // A custom schema is used unless it is empty or equals PUBLIC in any case. Otherwise the
        // routine name's schema is used, or "UNKNOWN". For example, "public" falls back to the
        // routine's schema.
        var customSchemaName = !string.IsNullOrEmpty(ctx.CustomSchemaName) && string.Compare(ctx.CustomSchemaName, "PUBLIC", StringComparison.OrdinalIgnoreCase) != 0
            ? ctx.CustomSchemaName
            : CommonUtils.GetSchemaName(ctx.RoutineName) ?? "UNKNOWN";
        
        var declarators = new List<JSVarDecl>
        {
            Js.VarDeclarator(Js.Ident("_RS"), null),
            Js.VarDeclarator(Js.Ident("ROW_COUNT"), null),
            Js.VarDeclarator(Js.Ident("_ROWS"), null),
            Js.VarDeclarator(Js.Ident("MESSAGE_TEXT"), null),
            Js.VarDeclarator(Js.Ident("SQLCODE"), Js.Literal(0)),
            Js.VarDeclarator(Js.Ident("SQLSTATE".ToUpper()), Js.Literal("00000")),
            Js.VarDeclarator(Js.Ident("OBJECT_SCHEMA_NAME ".ToUpper()), Js.Literal(customSchemaName)),
            Js.VarDeclarator(Js.Ident("ERROR_HANDLERS"), null),
            Js.VarDeclarator(Js.Ident("NUM_ROWS_AFFECTED"), null)
        };
        // At runtime, PROC_NAME holds the enclosing function's name, read from
        // arguments.callee.name.
        declarators.Add(Js.VarDeclarator(Js.Ident("PROC_NAME"), Js.ExprMemberAccess(Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"arguments"), (JSIdent)"callee"), (JSIdent)"name")));
        declarators.Add(Js.VarDeclarator(Js.Ident("DOLLAR_DOLLAR"), Js.Plus(Js.Literal("$"), Js.Literal("$"))));

        var varDeclStatement = Js.VarStat(Sequence.Create<JSVarDecl, JSComma>(declarators, null, false));
        
        ctx.HasProcedureVariables = true;
        // Index 0 puts the declarations before any statements already in the target.
        target.Insert(varDeclStatement, 0);
    }
    
    public void AddJsStatementCheckingParameters(
        Compound node,
        IBuilderSlot target,
        TSqlEmbeddedStatementContext ctx,
        Dictionary<CommentPos, List<IComment>> originalComments = null,
        string catchExecFunction = null)
    {
        var expr = TSqlExecHelperGenerator.Instance.GetExectWithParameterAndVariableTransformation(node, ctx, out var beforeComments, originalComments, ctx.IsErrorHandler, catchExecFunction);
        var statement = Js.ExpressionStat(expr, true);
        if (beforeComments != null)
        {
            statement = NodeCommentsUtils.CommentAsJs(beforeComments, statement);
        }
        // The identity helper call is added before the statement, so it runs first.
        if (ctx.IdentityHelperCall != null)
            target.Add(ctx.IdentityHelperCall);
        target.Add(statement);
    }
}
