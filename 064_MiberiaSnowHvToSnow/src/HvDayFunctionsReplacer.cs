using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Implementation of a replacer for Hive's day functions to Snowflake's day functions. 
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDayFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        /// <summary>
        /// Selection key is any of the day functions.
        /// </summary>
        protected override object[] GetSelectionKeys()
        {
            // Every name listed here is rewritten by casting its single argument: HOUR, MINUTE and
            // SECOND to TIMESTAMP, every other name to DATE; a new key added here gets the DATE cast.
            return [
                "DAY",
                "DAYOFWEEK",
                "DAYOFYEAR",
                "HOUR",
                "LAST_DAY",
                "MINUTE",
                "MONTH",
                "QUARTER",
                "SECOND",
                "WEEKOFYEAR"
                ];
        }

        /// <summary>
        /// New node is returned by copying the name expression.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus(
                ctx.OriginalNode as ISqlNodeWithSignature,
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation
            );

            // Only the first argument is read, and the rebuilt list holds just the cast, so any
            // further arguments are dropped.
            SqlArgumentBase dateArg = node.GetArgumentAt(0);
            // HOUR, MINUTE and SECOND read the time part, so their argument is cast to TIMESTAMP,
            // which keeps it; a DATE cast would leave them always 0.
            SqlTypeAlias castType = node.GetFunctionName().ToUpperInvariant() is "HOUR" or "MINUTE" or "SECOND" ? SqlTypeAlias.Timestamp : SqlTypeAlias.Date;
            SqlExplicitCast castArg = Sql.ExplicitCast(dateArg, Sql.SimpleDataType(Sql.TypeAliasKeyword(castType)));
            SqlArgument[] args = [Sql.Argument(castArg)];

            // Passing null as the name keeps the original function name, such as DAYOFWEEK.
            return node.Copy(null, Sql.ArgumentList(args), ctx);
        }
    }
}
