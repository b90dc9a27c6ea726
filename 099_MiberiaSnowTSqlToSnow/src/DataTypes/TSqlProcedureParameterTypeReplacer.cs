/*
 * Rewrites the simple data types of stored procedure parameters into Snowflake types. IsApplicable
 * picks simple types whose parent is a procedure parameter and that are not BINARY or VARBINARY.
 * NewNode then works from the context's original node when there is one, so the choice follows the
 * type as written. VARIANT stays VARIANT, DECIMAL is kept, NUMERIC goes through GetNumberMapping,
 * other aliases are looked up in Mapping, and anything left unresolved becomes Snowflake TEXT.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlProcedureParameterTypeReplacer : TSqlSingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, TSqlToSnowContext>
    {
        /// <summary>
        /// Size used for NUMERIC written with no size, giving NUMBER(38, 18).
        /// </summary>
        private const int DefaultPrecisionValue = 38;
        private const int DefaultScaleValue = 18;

        /// <summary>
        /// Keys are alias keywords; Transact-only keywords such as NTEXT and MONEY are cast to the
        /// AnsiSql keyword type so they share this dictionary. Every character type becomes the
        /// Snowflake string type, MONEY and SMALLMONEY become the shared number type, and BIT
        /// becomes BOOLEAN.
        /// </summary>
        private static readonly Dictionary<Keyword, SqlDataType> Mapping = new()
        {
            { Keyword.NVarchar, Sf.StringType() },
            { (Keyword)Miberia.Transact.Sql.Ast.Keyword.Ntext, Sf.StringType() },
            { Keyword.Nchar, Sf.StringType() },
            { Keyword.Smallint, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Smallint)) },
            { Keyword.Bigint, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Bigint)) },
            { Keyword.Integer, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer)) },
            { Keyword.Int, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int)) },
            { Keyword.Bit, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)) },
            { (Keyword)Miberia.Transact.Sql.Ast.Keyword.Money, NumberDataTypeUtilities.GetNumberDataType() },
            { (Keyword)Miberia.Transact.Sql.Ast.Keyword.Smallmoney, NumberDataTypeUtilities.GetNumberDataType() },
            { Keyword.Tinyint, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Tinyint)) },
            { Keyword.Char, Sf.StringType() },
            { Keyword.Varchar, Sf.StringType() },
            { Keyword.Text, Sf.StringType() },
            { Keyword.Float, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float)) },
            { Keyword.Real, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Real)) },
        };

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlSimpleDataType node, TSqlToSnowContext context)
        {
            // BINARY and VARBINARY parameters never match, so this delegate never rewrites them.
            return context.Parent is TSqlProcedureParameter && !TSqlBinaryTypeUtils.IsBinaryOrVarbinary(node.Value);
        }

        protected override SqlDataType NewNode(SqlSimpleDataType node, TSqlToSnowContext ctx)
        {
            // Run after the type mappers, it maps the parameter's source type.
            node = ctx.OriginalNode as SqlSimpleDataType ?? node;
            if (node.Value == SqlType.VariantType)
            {
                return Sql.VariantType();
            }

            return GetCorrectedDataType(node) ?? Sf.TextType();
        }

        private SqlDataType? GetCorrectedDataType(SqlSimpleDataType node)
        {
            // The switch reads the alias keyword rather than node.Value, so INT and INTEGER each
            // resolve through their own Mapping entry.
            return node.TypeAlias.Kind switch
            {
                Keyword.Decimal => node,
                Keyword.Numeric => GetNumberMapping(node),
                _ => Mapping.GetValueOrDefault(node.TypeAlias.Kind),
            };
        }

        private SqlDataType? GetNumberMapping(SqlSimpleDataType dataType)
        {
            SqlDataType? type = null;
            // With no size at all, NUMERIC becomes NUMBER(38, 18).
            if (!dataType.DataTypeSize.HasValue)
            {
                var size = Sql.DataTypeSize(
                    Sql.LiteralPrecision(DefaultPrecisionValue),
                    true,
                    Sql.LiteralPrecision(DefaultScaleValue));
                type = Sf.NumberType(size);
            }
            else if (dataType.DataTypeSize.Value.Precision.HasValue && (!dataType.DataTypeSize.Value.Scale.HasValue
                || dataType.DataTypeSize.Value.Scale.Value.GetPrecisionValue().Equals("0")))
            {
                // A precision with no scale, or with a scale of literally "0", keeps the written
                // size: NUMERIC(10) gives NUMBER(10) and NUMERIC(10,0) gives NUMBER(10,0).
                type = Sf.NumberType(dataType.DataTypeSize.Value);
            }
            else if (!dataType.DataTypeSize.Value.Scale.Value.GetPrecisionValue().Equals("0"))
            {
                // A nonzero scale, for example NUMERIC(10,2), gives FLOAT.
                type = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float));
            }

            // When no branch matches, null is returned and NewNode falls back to TEXT.
            return type;
        }
    }
}
