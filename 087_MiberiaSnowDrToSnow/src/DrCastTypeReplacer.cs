/*
 * Rewrites Druid CAST expressions whose target is a simple DECIMAL, NUMERIC, CHAR or BOOLEAN type
 * into Snowflake form, and attaches an EWI issue to each result. It is exported under the
 * "Dr->Snow" contract as an IExtensibleAstDelegate. IsApplicable filters the casts, and NewNode
 * then reads the same type name again to choose one of three handlers. A CHAR cast with a length
 * is wrapped in RPAD. Every other accepted cast is either rebuilt or returned as it was.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrCastTypeReplacer : SingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, DrToSnowContext>
    {
        private const string DecimalKeyword = "DECIMAL";
        private const string NumericKeyword = "NUMERIC";
        private const string CharKeyword = "CHAR";
        private const string BooleanKeyword = "BOOLEAN";

        /// <summary>
        /// Accepts only a cast whose target is a simple data type. The alias is upper-cased, so a
        /// name such as "char" matches as well.
        /// </summary>
        protected override bool IsApplicable(SqlCastSpecification node, DrToSnowContext context)
        {
            if (node.Target is not SqlCastTargetType typeTarget)
                return false;

            if (typeTarget.TypeTarget is not SqlSimpleDataType dataType)
                return false;

            string typeName = dataType.TypeAlias.Text.ToUpperInvariant();
            return typeName == DecimalKeyword || typeName == NumericKeyword || 
                   typeName == CharKeyword || typeName == BooleanKeyword;
        }

        protected override SqlExpr NewNode(SqlCastSpecification node, DrToSnowContext ctx)
        {
            // These casts cannot fail, because NewNode is reached only for nodes that passed
            // IsApplicable.
            var typeTarget = (SqlCastTargetType)node.Target;
            var dataType = (SqlSimpleDataType)typeTarget.TypeTarget;
            string typeName = dataType.TypeAlias.Text.ToUpperInvariant();

            return typeName switch
            {
                DecimalKeyword or NumericKeyword => HandleDecimalOrNumeric(node, ctx),
                CharKeyword => HandleChar(node, dataType, ctx),
                _ => HandleBoolean(node, ctx) // Boolean is the only remaining case
            };
        }

        /// <summary>
        /// Leaves the BOOLEAN cast untouched and only tags it with issue EwiSnMaDr033.
        /// </summary>
        private SqlExpr HandleBoolean(SqlCastSpecification node, DrToSnowContext ctx)
        {
            var replacedNode = (SqlExpr)node;

            EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.EwiSnMaDr033);

            return replacedNode;
        }

        private SqlExpr HandleDecimalOrNumeric(SqlCastSpecification node, DrToSnowContext ctx)
        {
            // The new DECIMAL type is built from its alias alone, so no precision or scale from
            // the source type is carried into it.
            var replacedNode = Sql.CastSpecification(
                node.CastOperand,
                Sql.CastTargetType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Decimal))));

            EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.EwiSnMaDr030);

            return replacedNode;
        }

        /// <summary>
        /// A CHAR without a length becomes a plain VARCHAR cast tagged EwiSnMaDr032. A sized CHAR
        /// is cast to VARCHAR and then right-padded with spaces to its length, and tagged
        /// EwiSnMaDr031.
        /// </summary>
        private SqlExpr HandleChar(SqlCastSpecification node, SqlSimpleDataType dt, DrToSnowContext ctx)
        {
            SqlExpr replacedNode;

            if (!dt.DataTypeSize.HasValue)
            {
                replacedNode = Sql.CastSpecification(
                    node.CastOperand,
                    Sql.CastTargetType(
                        Sql.SimpleDataType(
                            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))));
                EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.EwiSnMaDr032);
            }
            else
            {
                var casted = Sql.CastSpecification(
                    node.CastOperand,
                    Sql.CastTargetType(
                        Sql.SimpleDataType(
                            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))));
                // int.Parse throws if the precision text is not an integer. As an example, CHAR(5)
                // gives n = 5, so a value 'ab' becomes RPAD(CAST(... AS VARCHAR), 5, ' '), which
                // is 'ab' followed by three spaces.
                int n = int.Parse(dt.DataTypeSize!.Value.TypePrecision.GetPrecisionValue());
                replacedNode = DrFunctionCallBuilder.Call("RPAD",
                    Sql.Argument(casted),
                    Sql.Argument(Sql.LiteralExpr(n)),
                    Sql.Argument(Sql.LiteralExpr(" ")));

                EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.EwiSnMaDr031);
            }

            return replacedNode;
        }
    }
}
