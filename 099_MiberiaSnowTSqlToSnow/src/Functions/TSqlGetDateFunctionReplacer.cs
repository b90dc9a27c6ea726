using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// This class handles SELECT GETDATE() operations. 
    /// GETDATE() returns TIMESTAMP_NTZ in Snowflake while the SqlServer function
    /// GETDATE returns DATETIME.
    /// This replacer will handle two cases 
    /// 1. Implicitly conversions with casts when the function appears as a first level 
    /// casting operation i.e CAST({GETDATE(), asd, n})
    /// 2. Otherwise when it's used as part of an binary operation without casts we can't
    /// substitute the function without generating semantic changes.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlGetDateFunctionReplacer 
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "GETDATE";
        
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only the grandparent position is checked: a GETDATE() directly under a cast to the
            // ANSI date-time type is left to the cast handling.
            var isInCast = context.GetParents().Count > 2
                &&  context.GetParents()[1] is SqlCastSpecification castSpec
                && castSpec.Target is SqlCastTargetType cast && cast.TypeTarget is TSqlDateTimeType date
                && date.DateTime.Value == SqlType.Datetime;
            
            // GETDATE with any arguments is left untouched.
            return !node.ArgumentList.Arguments.Any() && !isInCast;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            int? typeLiteral = null;
            string datetimeType = null;
            // Inside a column DEFAULT, the declared date-time type picks the target type; an
            // unknown type leaves typeLiteral null.
            var defaultNode = ctx.GetParents().FirstOfType<SqlDefaultOption>(ctx);
            if (defaultNode is not null)
            {
                datetimeType = TSqlDecorations.GetDatetimeType(defaultNode, ctx.ItemInstance);
                if (datetimeType is not null && TSqlDateTimeTypeReplacer.SupportedTypes.TryGetValue(datetimeType, out var type))
                    typeLiteral = type;
            }

            // When the column rule already casts the default, no second default cast is applied
            // here.
            var isDefaultConversion = !TSqlDatetimeDefaultCastUtility.IsColumnDefaultCastOwnedByColumnRule(ctx);
            var result = TSqlConvertGetDateUtility.TransformGetDate(datetimeType, typeLiteral, isDefaultConversion);

            if (string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase))
            {
                // GETDATE() from Transact returns DATETIME, but the Snowflake conversion (CURRENT_TIMESTAMP) changes behavior, resulting in an EWI warning.
                SqlExpr castedExpr = (result is SqlExplicitCast castedGetDateUtility) ? castedGetDateUtility.Expr : result;
                EwiProcessor.AddEwiDecoration(castedExpr, ctx, IssueName.FunctionBehaviorChange, CommentPos.Above, "GETDATE()");
            }

            return result;
        }
    }
}
