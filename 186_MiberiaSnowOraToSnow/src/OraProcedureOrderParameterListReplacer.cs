/*
 * Splits an Oracle IN OUT parameter, named by the context's package owner lookup, into an added
 * input parameter followed by the original, then lets the generic parameter ordering run. Routines
 * nested in other routines are never handled.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraProcedureOrderParameterListReplacer : SqlProcedureOrderParameterListReplacer
    {
        protected override bool IsApplicable(SqlParameterList node, ToSnowContext context)
            => !context.IsNestedProcedure
            && ((context as OraToSnowContext) is { PackageOwnerLookupInOutParameterName.Length: > 0 }
                || base.IsApplicable(node, context));

        protected override SqlParameterList NewNode(SqlParameterList node, ToSnowContext ctx)
        {
            // Without a lookup name this is plain base ordering.
            if ((ctx as OraToSnowContext) is not { PackageOwnerLookupInOutParameterName.Length: > 0 } oraContext)
                return base.NewNode(node, ctx);

            // For parameters (a, b, c) with lookup name "B", the rebuilt list is (a, input
            // parameter for b, b, c), the input parameter taking b's type.
            var parameters = new List<SqlParameterDeclaration>();
            var splitParameter = false;
            node.ParametersDeclarionList.ForEach((parameter, _) =>
            {
                // The name match is case-insensitive, and only the first match is split.
                if (!splitParameter
                    && string.Equals(
                        parameter.GetParameterName(), oraContext.PackageOwnerLookupInOutParameterName, StringComparison.OrdinalIgnoreCase))
                {
                    var inputParameterName =
                        OraToSSPackageOwnerLookupReplacer.GetInOutInputParameterName(parameter.GetParameterName());
                    parameters.Add(Sf.ParameterDeclaration(parameter.GetParameterType(), Sql.SimpleName(inputParameterName), null, null));
                    splitParameter = true;
                }

                parameters.Add(parameter);
            });

            // With no match the node is returned as it is, skipping base ordering as well.
            if (!splitParameter)
                return node;

            return base.NewNode(node.Copy(null, Sequence.Create<SqlParameterDeclaration, SqlComma>(parameters), null, ctx), ctx);
        }

        /// <summary>
        /// Oracle PL parameter declarations also count as describing an emitted argument.
        /// </summary>
        protected override bool DescribesEmittedArgument(SqlParameterDeclaration parameter) =>
            parameter is OraPlParameterDeclaration || base.DescribesEmittedArgument(parameter);
    }
}
