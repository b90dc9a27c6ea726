/*
 * Redshift places RESPECT NULLS or IGNORE NULLS as the final post-argument of the last argument of
 * LEAD, LAG, FIRST_VALUE, LAST_VALUE and NTH_VALUE, and this rewrite moves that clause onto the
 * function itself. IsApplicable accepts only calls whose last argument is composite and ends in a
 * null-treatment clause, and NewNode depends on that match because it casts without checking.
 * NewNode clears the argument's post-arguments, swaps the cleaned argument into the last position
 * and puts the clause first among the function's post-functions. LEAD calls also get a warning
 * decoration.
 */
#pragma warning disable RS2008

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCompositeFunctionReplacer : SingleReplaceAstDelegate<SqlCompositeFunction, SqlCompositeFunction, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object[] GetSelectionKeys()
        {
            return new object[] { "LEAD"
                                , "LAG"
                                , "FIRST_VALUE"
                                , "LAST_VALUE"
                                , "NTH_VALUE"
                                };
        }

        protected override bool IsApplicable(SqlCompositeFunction node, RSToSnowContext ctx)
        {
            // A last argument that is not composite has no post-arguments to move, so the call is
            // left alone.
            if(!(node.ArgumentList.Arguments.Last is SqlCompositeArgument compositeArgument))
                return false;

            // Only the final post-argument is checked, so a clause followed by some other
            // post-argument does not match.
            return compositeArgument.PostArguments.Last is SqlNullTreatment;
        }

        protected override SqlCompositeFunction NewNode(SqlCompositeFunction node, RSToSnowContext ctx)
        {
            var argument = (SqlCompositeArgument)node.ArgumentList.Arguments.Last;

            // A new clause is built from the matched kind instead of reusing the node taken out of
            // the argument.
            SqlNullTreatment nullTreatmentType = GetNullTreatmentType(argument);

            // The copy gets an empty post-argument sequence so the null treatment is not emitted
            // twice, once inside the argument list and once after it.
            var nuArgument = 
                argument
                .Copy(default(Sequence<ISqlPreArgument>), null, Sequence<ISqlPostArgument>.Empty, ctx);

            List<SqlArgumentBase> arguments = node.ArgumentList.Arguments.ToList();
            // Only the last position changes, so earlier arguments such as the offset or default
            // keep their order.
            arguments[arguments.Count - 1] = nuArgument;

            List<ISqlPostFunction> functions = node.PostFunctions.ToList();
            // Inserting at index 0 puts the clause ahead of any post-functions already on the
            // call.
            functions.Insert(0, nullTreatmentType);

            SqlCompositeFunction nuNode =
                node.Copy(
                    null,
                    Sql.ArgumentList(arguments),
                    functions,
                    ctx);

            // The name is compared after quote removal and case-insensitively, so LEAD in any
            // casing gets the warning.
            if (string.Equals(GetFunctionName(node), "LEAD", StringComparison.OrdinalIgnoreCase))
            {
                // The warning goes on the rewritten node, so it travels with the output that
                // replaces the original call.
                EwiProcessor.AddEwiDecoration(
                    nuNode,
                    ctx,
                    IssueName.RSRedshiftFunctionLeadSupport);
            }

            return nuNode;
        }

        private static SqlNullTreatment GetNullTreatmentType(SqlCompositeArgument compositeArgument)
        {
            // Any clause that is not RESPECT NULLS becomes IGNORE NULLS.
            return 
                compositeArgument.PostArguments.Last is SqlRespectNulls
                ? Sql.RespectNulls()
                : Sql.IgnoreNulls();
        }

        private static string GetFunctionName(SqlCompositeFunction node)
        {
            // The name is taken in simple-qualified form with quotes stripped before the LEAD
            // comparison.
            return LiteralEmitterUtils.RemoveQuotes(FunctionArgumentUtils.GetFunctionName(node, NameFormat.SimpleQualified));
        }
    }
}
