/*
 * Specializes the DATE_SUB rewrite for dates held as text. It applies only when the first argument
 * resolves to a character type. It then casts that argument to TIMESTAMP before it becomes the
 * third DATEADD argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDateSubStringReplacer : HvDateSubBaseReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            var firstArg = node.GetArgumentAt(0);
            var dataType = context.TypeSolver.GetType(firstArg, key => context.SymbolResolver.GetSymbol(key))?.Value;

            // An unresolved type is null, falls to the default case, and makes the replacer not
            // apply.
            switch (dataType)
            {
                case SqlType.Char:
                case SqlType.String:
                case SqlType.Varchar:
                    return true;

                default:
                    return false;
            }
        }

        protected override SqlArgument TransformDateArgument(SqlExpr dateExpr)
        {
            // For a string column s, DATE_SUB(s, 3) yields DATEADD(day, -3, CAST(s AS TIMESTAMP)).
            SqlExplicitCast castToTimestamp = Sql.ExplicitCast(dateExpr, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Timestamp)));
            return Sql.Argument(castToTimestamp);
        }
    }
}
