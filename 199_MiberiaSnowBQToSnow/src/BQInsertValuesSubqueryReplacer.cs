/*
 * Inside an array insert, adds null validation to some columns of each SELECT body. BeforeChildren
 * works out which column positions need it from the columns and the symbol resolver, and NewNode
 * applies the validation at those positions. The indexes are carried between the two steps in a
 * local context made for each node in IsApplicable.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQInsertValuesSubqueryReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, BQToSnowContext, BQArrayInsertValuesLocalContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlSelectBody node, BQToSnowContext context, out BQArrayInsertValuesLocalContext localCtx)
    {
        localCtx = new BQArrayInsertValuesLocalContext();
        return context.InsideArrayInsert;
    }

    protected override void BeforeChildren(SqlSelectBody node, BQToSnowContext ctx,
        ref BQArrayInsertValuesLocalContext localCtx)
    {
        // The indexes are taken before the children are rewritten, so they refer to the columns as
        // they stood in the source.
        localCtx.ExpressionsRequiringNullValidation = BQArrayTransformationUtils.GetExpressionsRequiringNullValidationIndexes(node.Columns, ctx.SymbolResolver);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, BQToSnowContext ctx,
        ref BQArrayInsertValuesLocalContext localCtx)
    {
      // The columns are copied to a list, and the node is copied with the result rather than
      // edited in place.
      List<SqlExpr> addedNullValidation = BQArrayTransformationUtils.AddIfNullValidationToExpressionsAtIndexes(node.Columns.ToList(), localCtx.ExpressionsRequiringNullValidation);

      return node.Copy(columns: addedNullValidation);
    }
}

public struct BQArrayInsertValuesLocalContext
{
    public IEnumerable<int> ExpressionsRequiringNullValidation { get; set; }
}
