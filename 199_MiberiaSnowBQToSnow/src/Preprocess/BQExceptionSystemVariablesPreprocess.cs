/*
 * Finds references to the @@ERROR system variable. It gives the exception-variable decoration to
 * the first INSERT, SELECT or UPDATE statement among the reference's parents, in the order
 * GetParents returns them. If no parent is of those kinds, nothing is decorated. Other system
 * variables are not applicable.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQExceptionSystemVariablesPreprocess : BaseSearchAstDelegate<BQSystemVariableName, BQToSnowPreProcessContext>
    {
        private const string ExceptionSystemVariable = "@@ERROR";

        protected override bool IsApplicable(BQSystemVariableName node, BQToSnowPreProcessContext ctx)
        {
            // Upper-casing makes the match ignore case, so @@error and @@Error both qualify.
            return node.Name.Text.ToUpper().Equals(ExceptionSystemVariable);
        }

        protected override void EnterNodeLogic(BQSystemVariableName node, BQToSnowPreProcessContext ctx)
        {
            // FirstOrDefault passes ctx as its state argument and returns null when no parent
            // matches, which the null check below handles.
            var parent = ctx.GetParents().FirstOrDefault(ctx, (_, x) => IsParentNodeToCommentOut(x));
            if (parent is not null)
            {
                BQDecorations.SetDecorationStatWithExceptionVariables(parent, ctx.ItemInstance);
            }
        }

        private static bool IsParentNodeToCommentOut(Compound node)
        {
            return node switch
            {
                SqlInsertStatement
                    or SqlSelect
                    or SqlUpdateStatement
                    => true,
                _ => false
            };
        }
    }
}
