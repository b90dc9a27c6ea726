using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.Linq;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Implementation of a replacer for Hive's DATE_TRUNC() function to Snowflake's DATE_TRUNC() function. 
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDateTruncReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        /// <summary>
        /// Selection key is DATE_TRUNC.
        /// </summary>
        protected override object SelectionKey => "DATE_TRUNC";

        /// <summary>
        /// New node is returned by copying the name expression.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            // Records the call as migrated with output before the replacement node is built.
            AssessmentDecorations.SetMigrationStatus(
                ctx.OriginalNode as ISqlNodeWithSignature,
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation
            );

            // The second argument is the value being truncated; the first, the unit, is passed
            // through unchanged.
            SqlArgumentBase timestampArg = node.GetArgumentAt(1);

            // The truncated value is cast to DATE, so it reaches DATE_TRUNC as a date rather than
            // as text or a timestamp.
            SqlExplicitCast castArg = Sql.ExplicitCast(timestampArg, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Date)));
            SqlArgumentBase[] args = [node.GetArgumentAt(0), Sql.Argument(castArg)];

            // Passing null as the name keeps the name DATE_TRUNC, so only the argument list
            // changes.
            return node.Copy(null, Sql.ArgumentList(args.ToList()), ctx);
        }
    }
}
