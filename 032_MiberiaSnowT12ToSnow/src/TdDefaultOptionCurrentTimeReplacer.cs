/*
 * Turns the default of a TIME column into a CURRENT_TIME call that carries the column's own time
 * precision. A default qualifies when it is a current-time or current-timestamp function, or a
 * TdDefaultOptionTime whose Time reports HasValue2. IsApplicable and NewNode each fetch the column
 * type from the context, so NewNode relies on IsApplicable having already confirmed a SqlTime
 * type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionCurrentTimeReplacer : TdSingleReplaceAstDelegate<SqlDefaultClause, SqlDefaultClause, T12ToSnowReplacerContext>
{
   private const string CurrentTime = "CURRENT_TIME";

   protected override bool IsApplicable(SqlDefaultClause node, T12ToSnowReplacerContext context)
   {
      SqlDefaultOption defaultOption = node.DefaultOption.Value;
      bool isAttributeFunc = ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(context, out var dataType);
      var isReferenceToCurrentTimeValue = ColumnDefinitionUtils.CheckSqlDateTimeType(dataType, typeof(SqlTime));
      return isAttributeFunc && isReferenceToCurrentTimeValue
         && ((defaultOption is SqlDefaultOptionDateTimeValueFunction datetimeFn
               && (ColumnDefinitionUtils.DefaultIsCurrentTime(datetimeFn)
                  || ColumnDefinitionUtils.DefaultIsCurrentTimestamp(datetimeFn)))
               || (defaultOption is TdDefaultOptionTime tdDefaultOptionTime && tdDefaultOptionTime.Time.HasValue2));
   }

   protected override SqlDefaultClause NewNode(SqlDefaultClause node, T12ToSnowReplacerContext ctx)
   {
      ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(ctx, out var dataType);
      // Both casts hold only because IsApplicable checked that the column is SqlTime. Reached for
      // another column type, this line would throw InvalidCastException.
      var sqlTime = (SqlTime)((SqlDateTimeType)dataType).DateTime;

      var args = new List<SqlArgumentBase>();
      // Without a declared precision the argument list stays empty. With one, the value from
      // GetPrecisionValue is wrapped as the single identifier argument.
      if (sqlTime.TimePrecision.HasValue)
         args.Add(Sql.Argument(Sql.SingleNameExpr(Sql.Ident(sqlTime.TimePrecision.Value.TypePrecision?.GetPrecisionValue()))));

      var forcedCurrentTimeFunction =
                                             Sql.FunctionExpr(
                                                Sql.SingleNameExpr(CurrentTime),
                                                Sql.ArgumentList(args));
      return Sql.DefaultClause(Sql.DefaultOptionExpression(forcedCurrentTimeFunction));
   }
}
