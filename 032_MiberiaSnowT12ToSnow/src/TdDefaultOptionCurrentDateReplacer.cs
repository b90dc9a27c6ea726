/*
 * Replaces a column's default clause with a CURRENT_DATE call in two cases. The first is a
 * TdDefaultOptionDate whose Date reports HasValue1 on a DATE or TIMESTAMP column. The second is a
 * current-timestamp default function on a DATE column. The column data type comes from the
 * surrounding context through ColumnDefinitionUtils, and both cases read the same dataType.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionCurrentDateReplacer : TdSingleReplaceAstDelegate<SqlDefaultClause, SqlDefaultClause, T12ToSnowReplacerContext>
{
   private const string CurrentDate = "CURRENT_DATE";

   protected override bool IsApplicable(SqlDefaultClause node, T12ToSnowReplacerContext context)
   {
      SqlDefaultOption defaultOption = node.DefaultOption.Value;
      bool isAttributeFunc = ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(context, out var dataType);

      // For this case the column type must also have been found in the context (isAttributeFunc),
      // and either SqlDate or SqlTimestamp satisfies it.
      bool isReferenceFromDateLiteral = defaultOption is TdDefaultOptionDate tdDefaultOptionDate
                                          && tdDefaultOptionDate.Date.HasValue1
                                          && isAttributeFunc
                                          && (ColumnDefinitionUtils.CheckSqlDateTimeType(dataType, typeof(SqlDate))
                                          || ColumnDefinitionUtils.CheckSqlDateTimeType(dataType, typeof(SqlTimestamp)));

      var isShouldSetCurrentDateFromTimestampExpr = defaultOption is SqlDefaultOptionDateTimeValueFunction datetime
              && ColumnDefinitionUtils.DefaultIsCurrentTimestamp(datetime)
              && ColumnDefinitionUtils.CheckSqlDateTimeType(dataType, typeof(SqlDate));

      return isReferenceFromDateLiteral
               || isShouldSetCurrentDateFromTimestampExpr;
   }

   protected override SqlDefaultClause NewNode(SqlDefaultClause node, T12ToSnowReplacerContext ctx)
   {
      // The function is given null for its arguments, so no precision from the column type is
      // carried into CURRENT_DATE.
      return Sql.DefaultClause(Sql.DefaultOptionExpression(
                                                Sql.FunctionExpr(
                                               Sql.SingleNameExpr(CurrentDate),
                                               null)));
   }
}
