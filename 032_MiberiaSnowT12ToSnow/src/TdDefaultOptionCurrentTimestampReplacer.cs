/*
 * Replaces a current-time or current-timestamp default option on a TIMESTAMP column with a default
 * option expression that calls CURRENT_TIMESTAMP at the column's precision. Unlike the
 * clause-level replacers, it works on the SqlDefaultOption node itself and returns a
 * SqlDefaultOptionExpression. NewNode rereads the column type from the context and assumes
 * IsApplicable has established that it is SqlTimestamp.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionCurrentTimestampReplacer : TdSingleReplaceAstDelegate<SqlDefaultOption, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
{
   private const string CurrentTimestamp = "CURRENT_TIMESTAMP";

   protected override bool IsApplicable(SqlDefaultOption node, T12ToSnowReplacerContext context)
   {
      bool isAttributeFunc = ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(context, out var dataType);
      // The && chain short-circuits, so the node is only pattern-matched once a TIMESTAMP column
      // type has been found.
      return isAttributeFunc &&
             ColumnDefinitionUtils.CheckSqlDateTimeType(dataType, typeof(SqlTimestamp))
             && node is SqlDefaultOptionDateTimeValueFunction datetimeFn
             && (ColumnDefinitionUtils.DefaultIsCurrentTime(datetimeFn)
                 || ColumnDefinitionUtils.DefaultIsCurrentTimestamp(datetimeFn));
   }


   protected override SqlDefaultOptionExpression NewNode(SqlDefaultOption node, T12ToSnowReplacerContext ctx)
   {
      var sfEmit = SfEmit.Instance;
      var emit = SqlEmit.Instance;

      ColumnDefinitionUtils.TryGetColumnDataTypeFromContext(ctx, out var dataType);
      var sqlTimestamp = (SqlTimestamp)((SqlDateTimeType)dataType).DateTime;

      var args = new List<SqlArgumentBase>();
      // An absent precision leaves args empty, so the call gets an empty argument list rather than
      // null.
      if (sqlTimestamp.TimePrecision.HasValue)
         args.Add(emit.Argument(emit.SingleNameExpr(emit.Ident(sqlTimestamp.TimePrecision.Value.TypePrecision?.GetPrecisionValue()))));

      var forcedCurrentTimestampFunction =
                                             emit.FunctionExpr(
                                                emit.SingleNameExpr(CurrentTimestamp),
                                                emit.ArgumentList(args));
      return emit.DefaultOptionExpression(forcedCurrentTimestampFunction);
   }
}
