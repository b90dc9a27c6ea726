/*
 * Maps the T-SQL BIGINT type to Snowflake NUMBER(19, 0), but only when the context's
 * TransformExternalTableColumns flag is set. All other types and contexts are left to other
 * delegates.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal
{
    using Miberia.Snow.Common;
    using Miberia.Transact.Sql.Ast;
    
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlPolyBaseBigIntDataTypeReplacer : TSqlSingleReplaceAstDelegate<
        SqlDataType,
        SqlDataType,
        TSqlToSnowContext>
    {
        /// <summary>
        /// BIGINT's maximum value, 9,223,372,036,854,775,807, has 19 digits.
        /// </summary>
        private const int BigIntPrecision = 19;
        public override PriorityLevel SCPriority => PriorityLevel.Level2;

        protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext context)
        {
            return context.TransformExternalTableColumns && node.Value == SqlType.Bigint;
        }

        protected override SqlDataType NewNode(SqlDataType node, TSqlToSnowContext ctx)
        {
            // Precision 19 and scale 0 give NUMBER(19, 0), an integer type wide enough for any
            // BIGINT value.
            var dataTypeSize = Sql.DataTypeSize(Sql.LiteralPrecision(BigIntPrecision), true, Sql.LiteralPrecision(0));
            return Sf.NumberType(dataTypeSize);
        }
    }
}
