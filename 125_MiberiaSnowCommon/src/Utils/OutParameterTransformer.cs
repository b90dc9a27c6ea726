/*
 * Provides overridable steps for returning OUT parameters from a procedure translated to
 * JavaScript. GetJSReturnElements collects the upper-cased simple names of parameters declared OUT
 * or OUTPUT. BuildReturnStatement turns those names into a return of a PROCRESULTS call with one
 * argument per name. EmitProcresultHelper registers the PROCRESULTS helper on the context so that
 * the emitted call has a definition.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Utils
{
    public abstract class OutParameterTransformer
    {
        /// <summary>
        /// For names [A, B] the result is return PROCRESULTS(A, B); an empty list yields a call
        /// with no arguments.
        /// </summary>
        protected virtual JSReturn BuildReturnStatement(List<string> returnElements)
        {
            var emit = JSEmit.Instance;

            List<JSExpr> statementBody = new List<JSExpr>();

            returnElements.ForEach(item =>
            {
                statementBody.Add(emit.SingleAccess(item));
            });


            JSArgList argumentsList = emit.ArgList(statementBody.ToArray());
            JSCall jsCall = emit.Call(emit.SingleAccess("PROCRESULTS"), argumentsList);
            JSReturn jsReturn = emit.Return(jsCall);
            return jsReturn;
        }

        protected virtual void EmitProcresultHelper(ToJsContext context)
        {
            context.HelpersManager.AddHelperAdderMethod<ToJsContext>("PROCRESULTS", TransformToJsHelper.Instance.AddProcresult);
        }

        protected virtual List<string> GetJSReturnElements(ReplaceState ctx)
        {
            // OriginalNode must be a SqlCreateProcedure; declarations that are not
            // SqlParameterDeclarationValue are skipped.
            var parameterList = ((SqlCreateProcedure)ctx.OriginalNode).ParameterList;
            List<string> returnElements = new List<string>();
            if (parameterList.Value.ParametersDeclarionList.Any())
            {
                parameterList.Value.ParametersDeclarionList.ForEach((item, _) =>
                {
                    if (item is SqlParameterDeclarationValue paramDeclarationValue && IsInOutOrOut(paramDeclarationValue))
                    {
                        returnElements.Add(item.Name.Value.GetName(NameFormat.Simple).ToUpper());
                    }
                });
            }
            return returnElements;
        }

        private bool IsInOutOrOut(SqlParameterDeclarationValue item)
        {
            return item.ParameterMode.Value is SqlParameterMode sqlParameterMode &&
                   (sqlParameterMode.Keyword.Kind == Miberia.AnsiSql.AST.Keyword.Out || sqlParameterMode.Keyword.Kind == Miberia.AnsiSql.AST.Keyword.Output);
        }
    }
}
