/*
 * Turns SQL condition handlers into generated JavaScript. Each handler becomes `var NAME =
 * function(error) {...}`, and one ERROR_HANDLERS function dispatches on error.state to those
 * variables. State travels in a CompoundStatementContextStruct:
 * StoreConditionalsFromLocalDeclarations first maps NAME_HANDLER keys to codes from DECLARE ...
 * CONDITION statements. TransformSingleConditionalHandlerNode then names each handler, queues it
 * in HandlersToGenerate or DefaultHandler and records EXIT bodies, and CreateErrorHandlers reads
 * those collections to build the switch. Declarations must be stored before handlers are
 * transformed, because a named condition only reuses its declared name when that key already
 * exists.
 */
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    public sealed class ConditionalHandlerTransformer
    {
        /// <summary>
        /// Created once in the static constructor and exposed through Instance; the private
        /// constructor keeps outside code from making more.
        /// </summary>
        private static readonly ConditionalHandlerTransformer InstanceValue;
        private readonly JSEmit Js = JSEmit.Instance;

        static ConditionalHandlerTransformer()
        {
            InstanceValue = new ConditionalHandlerTransformer();
        }

        private ConditionalHandlerTransformer() 
        {
        }

        public static ConditionalHandlerTransformer Instance => InstanceValue;

        /// <summary>
        /// Builds `var &lt;name&gt; = function(error) { ... }` and adds it to target. Only the
        /// first handler of the section, and only its first statement, becomes the function body.
        /// </summary>
        public void TransformSingleConditionalHandlerNode(SqlExceptionHandlerSection node, IBuilderSlot target, T12ToJsTransformerContext ctx, ref CompoundStatementContextStruct localCtx)
        {
            var jsVarStat = new JSVarStat.Builder();
            jsVarStat.VarDeclarationKeyword = VarDeclarationKeyword.Var;
            var jsVarDeclarator = jsVarStat.DeclaratorsBuilder.AddWithFactory(
                JSVarDeclarator.Factory);

            var funcExpr = jsVarDeclarator.GetInitBuilder<JSVarInit, JSVarInit.Builder>(JSVarInit.Factory)
               .GetExprBuilder<JSFunctionExpr, JSFunctionExpr.Builder>(JSFunctionExpr.Factory);


            funcExpr.Params = Js.ParamList(Js.Param("error"));
            var funcExprBlock = funcExpr.GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);

            // Recorded before the body is filled, so that a later AddThrowErrorForVarExitHandler
            // appends its throw after whatever statements the body has by then.
            SaveBuildersExitHandlers(node, localCtx, funcExprBlock);

            // The helper takes the struct by value and returns the changed copy, and assigning it
            // back keeps the caller's localCtx in step with the naming step.
            localCtx = DeterminateHandlerNameAndSave(node, ctx, localCtx, jsVarDeclarator);

            var body = SqlStatementUtils.GetStatement(node.ExceptionHandlers.First.Statements.First);
            body.SetTarget(funcExprBlock.StatsBuilder, ctx);

            TargetUtils.AddWithBuilder<JSVarStat, JSVarStat.Builder>(target, jsVarStat);
        }

        /// <summary>
        /// Appends `throw EXIT_HANDLER_EX;` to every EXIT handler body recorded so far, so control
        /// leaves by a throw after the handler's own statements. Each call appends another throw,
        /// so it belongs after all handler bodies are complete.
        /// </summary>
        public void AddThrowErrorForVarExitHandler(CompoundStatementContextStruct localCtx)
        {
            var js = JSEmit.Instance;

            foreach (var block in localCtx.BlocksExithandlers)
            {
                block.StatsBuilder
                    .Add(js
                        .Throw(js.SingleAccess("EXIT_HANDLER_EX")));
            }
        }

        /// <summary>
        /// Both helpers are tried on each declaration because a condition can appear either as a Td
        /// declare body or as the first item of a declaration list. Declarations of other kinds
        /// match neither and are skipped.
        /// </summary>
        public void StoreConditionalsFromLocalDeclarations(IEnumerable<SqlDeclareStatement> localDeclarations, ref CompoundStatementContextStruct localCtx)
        {
            foreach (var declaration in localDeclarations)
            {
                TransformDeclareStatementBody(declaration.Value.Value, ref localCtx);
                TransformDeclarationItemList(declaration.Value.Value, ref localCtx);
            }
        }

        /// <summary>
        /// Each queued handler that has a stored code gets `case "&lt;code&gt;": handler(error);
        /// break;`. For example, a stored code 23505 for continue_handler_1 gives `case "23505":
        /// continue_handler_1(error); break;`.
        /// </summary>
        public JSVarStat CreateErrorHandlers(ref CompoundStatementContextStruct localCtx)
        {
            var listSec = new List<JSSwitchSection>() ;

            foreach (var handler in localCtx.HandlersToGenerate) 
            { 
                if (localCtx.HandlersWithCodeValue.ContainsKey(handler)) 
                {
                    var stateCode = Js.Literal(localCtx.HandlersWithCodeValue[handler], QuoteType.DoubleQuote);
                    var jsCase = Js.Case(stateCode);

                    var call = Js.Call(Js.SingleAccess(handler), Js.ArgList(Js.SingleAccess("error")));

                    var jsBreak = Js.Break(null);

                    var sec = Js.SwitchSection([jsCase], [Js.ExpressionStat(call), jsBreak]);
                    listSec.Add(sec);
                }


            }

            // With default handlers present, the default section calls them instead of throwing,
            // so an unmatched state is passed to those handlers.
            if (localCtx.DefaultHandler.Count > 0)
            {
                CreateDefaultCasesWithHandlers(localCtx, listSec);
            }
            else
            {
                // Appends the note to error.message and throws that text when no default handler
                // exists.
                var commentThrow = Js.Nested(Js.Assign(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("message"))
                    , AsgOperator.Plus, Js.Literal(" and Handler for state not found", QuoteType.DoubleQuote)));
                var throwtSt = Js.Throw(commentThrow);

                var def = Js.SwitchSection([Js.DefaultCase()], [throwtSt]);
                listSec.Add(def);
            }

            // The switch compares error.state with the string literals written in each case.
            var sw = Js.Switch(Js.ExprMemberAccess(Js.SingleAccess("error"), Js.Ident("state")), listSec);


            var varStat = Js.VarStat(
                Js.VarDeclarator(
                Js.Ident("ERROR_HANDLERS"),
                Js.FunctionExpr(
                    Js.ParamList(Js.Param("error")),
                    Js.Block(sw))
                )
            );

            return varStat;
        }

        /// <summary>
        /// Calls every default handler in registration order, one after another, from a single
        /// default section. No break is needed because this section is added last. A line comment
        /// marks the section with a conversion warning.
        /// </summary>
        private void CreateDefaultCasesWithHandlers(CompoundStatementContextStruct localCtx, List<JSSwitchSection> listSec)
        {
            var statementsList = new List<JSStat>();

            foreach(var handler in localCtx.DefaultHandler)
            {
                var ca = Js.Call(Js.SingleAccess(handler), Js.ArgList(Js.SingleAccess("error")));
                statementsList.Add(Js.ExpressionStat(ca));
            }

            var defSec = Js.SwitchSection([Js.DefaultCase()], statementsList);
            var comment = Js.LineComment("Conversion Warning - handlers for the switch default (SQLWARNING/SQLEXCEPTION/NOT FOUND) can be the following");

            // The section returned by ApplyToComments is the one kept and added, so the comment
            // travels with it.
            defSec = Zenletia.Common.Tools.CommentsManager.ApplyToComments(defSec, above => above.Add(comment));
            listSec.Add(defSec);
        }

        /// <summary>
        /// Only a section whose action option is EXIT, compared without regard to case, has its
        /// body recorded; CONTINUE and sections without an option are not.
        /// </summary>
        private void SaveBuildersExitHandlers(SqlExceptionHandlerSection node, CompoundStatementContextStruct localCtx, JSBlock.Builder functionBlock)
        {
            if (node.ExceptionActionHandler.HasValue && node.ExceptionActionHandler.Value.GetOptionName().Equals("EXIT", StringComparison.OrdinalIgnoreCase))
            {
                localCtx.BlocksExithandlers.Add(functionBlock);
            }
        }

        /// <summary>
        /// Only the first condition of the first handler decides the variable name and how
        /// ERROR_HANDLERS reaches it.
        /// </summary>
        private CompoundStatementContextStruct DeterminateHandlerNameAndSave(SqlExceptionHandlerSection node, T12ToJsTransformerContext ctx, CompoundStatementContextStruct localCtx, JSVarDeclarator.Builder varDeclarator)
        {
            var exceptionHandler = node.ExceptionHandlers.First;

            // A named condition reuses its NAME_HANDLER key only if its DECLARE was stored
            // earlier; otherwise it falls through to the counter-based name below.
            if (exceptionHandler.Condition.First is SqlExceptionOrSequence exceptionOrSequence && exceptionOrSequence.Exception is SqlSimpleName simpleName && localCtx.HandlersWithCodeValue.ContainsKey(simpleName.Name.Text + "_HANDLER"))
            {
                varDeclarator.Name = (simpleName.Name.Text + "_HANDLER");
                localCtx.HandlersToGenerate.Add(simpleName.Name.Text + "_HANDLER");
            }
            else
            {
                // Called once per handler, because each call advances a counter on ctx.
                var nameForVariabe = GetNameForVariable(node, ctx);
                varDeclarator.Name = (nameForVariabe);

                if (exceptionHandler.Condition.First is SqlExceptionOrSequence exceptionOrSeq && exceptionOrSeq.Exception is SqlErrorStateCondition errorState)
                {
                    localCtx.HandlersToGenerate.Add(nameForVariabe);
                    // A code already stored under this name is kept.
                    if (!localCtx.HandlersWithCodeValue.ContainsKey(nameForVariabe))
                    {
                        localCtx.HandlersWithCodeValue.Add(nameForVariabe, LiteralEmitterUtils.RemoveQuotes(errorState.StateCode.GetValue()));
                    }
                }
                else if (exceptionHandler.Condition.First is SqlExceptionNotFound)
                {
                    // NOT FOUND is mapped to the fixed code "020000" and also sets
                    // NeedsHandleNotFound on ctx.
                    ctx.NeedsHandleNotFound = true;
                    localCtx.HandlersToGenerate.Add(nameForVariabe);
                    if (!localCtx.HandlersWithCodeValue.ContainsKey(nameForVariabe))
                    {
                        localCtx.HandlersWithCodeValue.Add(nameForVariabe, "020000");
                    }
                }
                else if (CanBeDefault(exceptionHandler.Condition.First))
                {
                    // Only SQLEXCEPTION or SQLWARNING values get here, because NOT FOUND is taken
                    // by the branch above, and these go to the switch default rather than a case.
                    // Any other condition gets a name but is queued nowhere, so ERROR_HANDLERS
                    // never calls it.
                    localCtx.DefaultHandler.Add(nameForVariabe);
                }
            }

            return localCtx;
        }

        private bool CanBeDefault(SqlExceptionCondition node)
        {
            return node is SqlExceptionNotFound || node is SqlConditionHandlerValue sqlHandlerValue && (sqlHandlerValue.ConditionValue.Text.Equals("SQLEXCEPTION", StringComparison.OrdinalIgnoreCase) || sqlHandlerValue.ConditionValue.Text.Equals("SQLWARNING", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// EXIT sections are named exit_handler_N. Everything else, including a section with no
        /// action option, is named continue_handler_N, and each kind has its own counter on ctx.
        /// </summary>
        private string GetNameForVariable(SqlExceptionHandlerSection node, T12ToJsTransformerContext ctx)
        {
            if (node.ExceptionActionHandler.HasValue 
                && node.ExceptionActionHandler.Value.GetOptionName().Equals("EXIT", StringComparison.OrdinalIgnoreCase))
            {
                return "exit_handler_" + ctx.GetNextCounterForExitHandler().ToString();
            }
            else
            {
                return "continue_handler_" + ctx.GetNextCounterForContinueHandler().ToString();
            }
        }



        /// <summary>
        /// Only the first item of the list is checked; condition declarations later in the same
        /// list are not registered.
        /// </summary>
        private void TransformDeclarationItemList(SqlDeclareStatementBody statement, ref CompoundStatementContextStruct localCtx)
        {
            if (statement is SqlDeclarationItemList statementList && statementList.List.First.Item is TdLocalConditionDeclaration declare)
            {
                AddConditionHandler(declare, ref localCtx);
            }
        }

        private void TransformDeclareStatementBody(SqlDeclareStatementBody statement, ref CompoundStatementContextStruct localCtx)
        {
            if (statement is TdDeclareStamentBody declaredBody && declaredBody.Body is TdLocalConditionDeclaration body)
            {
                AddConditionHandler(body, ref localCtx);
            }
        }

        /// <summary>
        /// TryAdd keeps the first declaration of a name. Without a FOR value the condition name
        /// itself is the code, so condition X stores "X_HANDLER" with code "X". A FOR value that is
        /// not an SQLSTATE condition gives the empty string from GetStateCode. The casts throw
        /// InvalidCastException if the name or FOR value is another node type.
        /// </summary>
        private void AddConditionHandler(TdLocalConditionDeclaration conditionDeclaration, ref CompoundStatementContextStruct localCtx)
        {
            var name = ((TdConditionHandler)conditionDeclaration.ConditionName).ConditionName.GetName(Miberia.AnsiSql.AST.NameFormat.Simple);
            var stateCode = conditionDeclaration.ForValue.HasValue ? LiteralEmitterUtils.RemoveQuotes(GetStateCode((SqlExceptionOrSequence)conditionDeclaration.ForValue.Value)) : name;

            localCtx.HandlersWithCodeValue.TryAdd(name + "_HANDLER", stateCode);
        }

        private string GetStateCode(SqlExceptionOrSequence exception)
        {
            if (exception.Exception is SqlErrorStateCondition sqlStateCode)
            {
                return sqlStateCode.StateCode.GetValue();
            }

            return string.Empty;
        }


    }
}
