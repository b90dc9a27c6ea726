/*
 * Converts a T-SQL EXECUTE statement into JavaScript. A procedure call is rebuilt as a SQL CALL
 * with an argument list, marked when its binding cannot be established, and sent to the Snow
 * transformation utilities for emission. A string body instead becomes an EXEC(...) call whose
 * argument is a template literal from the dynamic SQL transformer. The procedure symbol, found
 * directly or through a synonym, is stored in the per-call local context, which both argument
 * building and the later binding check read.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Synonyms;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using JsComma = Zenletia.JavaScript.AST.JSComma;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlExecuteTransformer:TSqlBaseTransformer<SqlExecute, TSqlToJSContext, ExecuteProcedureContext>
{
    private readonly TSqlExecuteProcedureUtilities executeProcedureUtilities;
    private readonly ITSqlSynonymTransformerManager synonymTransformer;
    private readonly JSEmit js = JSEmit.Instance;

    [ImportingConstructor]
    public TSqlExecuteTransformer(
        TSqlExecuteProcedureUtilities executeProcedureUtilities,
        ITSqlSynonymTransformerManager synonymTransformer)
    {
        this.executeProcedureUtilities = executeProcedureUtilities;
        this.synonymTransformer = synonymTransformer;
    }

    /// <summary>
    /// The EXEC scaffold is built up front, but only the string-body branch adds it to the target.
    /// The procedure branch emits through a separate path. A string body whose first argument is
    /// not a procedure argument with a value adds nothing.
    /// </summary>
    protected override void Transform(SqlExecute node, IBuilderSlot target, TSqlToJSContext ctx, ref ExecuteProcedureContext localCtx)
    {
        // Comments attached to the EXECUTE are carried onto the scaffold so they stay with the
        // emitted statement.
        var commentsSource = node.CopyNodeComments(EmbeddedCommentsBehavior.Above);
        var statementScaffold = new JSExpressionStat.Builder().AddOriginalComments<JSExpressionStat.Builder, JSExpressionStat>(
                commentsSource, JSLanguageServices.Instance);

        statementScaffold.Semicolon = true;
        var call = statementScaffold.GetExprBuilder<JSCall,JSCall.Builder>(JSCall.Factory);
        var argList = call.GetArgumentsBuilder<JSArgList, JSArgList.Builder>(JSArgList.Factory);
        // The call target is the bare name EXEC; only the string-body branch adds arguments to it.
        call.Method = js.SingleAccess("EXEC");

        var argumentsBuilder = argList.ArgumentsBuilder;
        if (node.ExecuteBody is TSqlExecuteBody excProc)
        {
            var argumentList = ObtainArgumentList(node, ctx, excProc, ref localCtx);
            // When there are no arguments, the argument list gets a null sequence instead of an
            // empty one.
            var argumentsSequence = argumentList.Count > 0
                ? Sequence.Create<SqlArgumentBase, SqlComma>(argumentList)
                : null;

            var executeStatement = SqlEmit.Instance.Call(
                SqlEmit.Instance.RoutineInvocation(
                    excProc.ModuleName.Name,
                    SqlEmit.Instance.ArgumentList(argumentsSequence)
                ));

            // This has to run after ObtainArgumentList, which fills localCtx.ProcedureSymbol, the
            // callee this check reads.
            RecordUnestablishedBinding(executeStatement, node, excProc, ctx, localCtx.ProcedureSymbol);

            TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(
                executeStatement,
                target, ctx
            );
        }
        else if (node.ExecuteBody is TSqlExecuteStringBody excString)
        {

            // Only the first argument of the string body is read; its value holds the dynamic SQL
            // to translate.
            if (excString.Argument.First is TSqlExecuteProcedureArg arg && arg.Value != null)
            {
                SqlExpr castedValue = arg.Value;

                var embededTransformer = new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx);

                var transformer = new DynamicSqlTransformerToJs<TSqlToJSContext, TSqlToSnowContext>(
                    castedValue, ctx, this.EwiProcessor, embededTransformer);
                transformer.TryTransform<CollectDynamicTSqlInfoContext>(out JSTemplateLiteral.Builder templateLiteralBuilder, out _, true);
                // The template literal becomes the single argument of EXEC.
                argumentsBuilder.AddWithBuilder(templateLiteralBuilder);
                //Add the final statement
                TargetUtils.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(target, statementScaffold);
            }
        }
    }

    /// <summary>
    /// Marks the call when its binding to the callee cannot be established
    /// from the call itself: the callee declaration is not unique, the
    /// argument order depends on the input without a resolved callee, or
    /// its DEFAULT keyword arguments cannot be rendered.
    /// </summary>
    private static void RecordUnestablishedBinding(
        SqlCall callStatement,
        SqlExecute node,
        TSqlExecuteBody excProc,
        TSqlToJSContext ctx,
        IProcedureSymbol? callee)
    {
        // Marking is skipped only when all three hold: the callee declaration is unique, the
        // callee is resolved or the argument order does not depend on input, and the DEFAULT
        // keyword arguments are renderable. For example, an unresolved callee whose order depends
        // on input gets marked.
        if (TSqlDecorations.IsCalleeDeclarationUnique(node, ctx.ItemInstance) &&
            (callee is not null || TSqlDecorations.IsCalleeOrderUnaffectedByInput(node, ctx.ItemInstance)) &&
            TSqlExecuteProcedureUtilities.AreDefaultKeywordArgumentsRenderable(
                excProc.Parameters, callee, ctx)) return;

        TSqlDecorations.MarkCallBindingUnestablished(
            callStatement,
            ctx.ItemInstance,
            excProc.ModuleName.Name.GetName(Miberia.AnsiSql.AST.NameFormat.AsRegularIdIfPossible));
    }

    private IList<SqlArgumentBase> ObtainArgumentList(SqlExecute node, TSqlToJSContext ctx, TSqlExecuteBody excProc, ref ExecuteProcedureContext localCtx)
    {
        var argumentsList = new List<SqlArgumentBase>();

        string procName = excProc.ModuleName.Name.GetName(Miberia.AnsiSql.AST.NameFormat.AsRegularIdIfPossible);
        IProcedureSymbol? procedureSymbol = null;

        if (node.ExecuteBody is TSqlExecuteBody executeBody)
            procedureSymbol = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(executeBody.ModuleName.Name);

        // The synonym lookup by regular-id name is tried only when the direct symbol lookup finds
        // nothing.
        procedureSymbol ??= synonymTransformer.ResolveProcedureThroughSynonym(procName, ctx.SymbolResolver);

        // Stored in the local context so that the argument utilities and the later binding check
        // work from the same symbol.
        localCtx.ProcedureSymbol = procedureSymbol;

        if (localCtx.ProcedureSymbol is not null)
        {
            argumentsList = executeProcedureUtilities.ObtainArgumentList(
                excProc.Parameters,
                localCtx,
                ctx
            );
        }
        else
        {
            // Without a resolved procedure, pass the arguments as written.
            foreach (var argument in excProc.Parameters)
            {
                // Each expression is wrapped in two Argument nodes. The expression is null for an
                // argument that is not a procedure argument.
                argumentsList.Add(SqlEmit.Instance.Argument(
                        SqlEmit.Instance.Argument(GetParameterExpr(argument, ctx)))
                    );
            }
        }

        return argumentsList;
    }

    /// <summary>
    /// A value whose first token is DEFAULT, in any case, is emitted as a bare name with that
    /// token's own text. Other procedure argument values go through embedded SQL transformation,
    /// and any other argument kind yields null.
    /// </summary>
    private SqlExpr? GetParameterExpr(TSqlExecuteArg argument, TSqlToJSContext ctx)
    {
        if (argument is TSqlExecuteProcedureArg procArg &&
            !procArg.Value.GetStart().Text.Equals("DEFAULT", StringComparison.OrdinalIgnoreCase))
        {
            return TryTransformEmbedded(procArg.Value, ctx);
        }

        if (argument is TSqlExecuteProcedureArg arg)
        {
            return TSql.SingleNameExpr(arg.Value.GetStart().Text);
        }

        return null;
    }

    private SqlExpr TryTransformEmbedded(SqlExpr expr, TSqlToJSContext ctx)
    {
        var embeddedTransformer = new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx);

        // For an N-prefixed literal the N is dropped, so N'abc' is read as 'abc'. Expressions that
        // are not literals give an empty string and are returned unchanged.
        string rawValue = expr switch
        {
            SqlNLiteralExpr nLiteral => nLiteral.LiteralValue.Text.StartsWith("N'", StringComparison.Ordinal) ? nLiteral.LiteralValue.Text.Substring(1) : nLiteral.LiteralValue.Text,
            SqlLiteralExpr literalExpr => literalExpr.Literal.Text,
            _ => string.Empty,
        };

        if (!string.IsNullOrEmpty(rawValue) &&
            embeddedTransformer.TryTransformEmbeddedSql(rawValue, out string result, out _))
        {
            // Backticks in the transformed text become single quotes before the text is wrapped by
            // NlString as a literal expression.
            return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(result.Replace("`", "'")));
        }

        // Return original literal expression if not transformed
        return expr;
    }
}
