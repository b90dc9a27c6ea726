/*
 * Maps T-SQL simple data types to Snowflake types through an optionally imported
 * ISqlDataTypeMapper. A node is rewritten only when its SqlType is in SupportedTypes and the
 * mapper reports that it should be transformed. The mapper's Transform then builds the
 * replacement, and for ROWVERSION and TIMESTAMP the result also carries a RowVersionIsNotSupported
 * issue decoration.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.DataTypes
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSimpleDataTypeReplacer : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
    {
        /// <summary>
        /// Null when no TSql-&gt;Snow mapper is exported, because the import allows a default;
        /// IsApplicable then returns false for every node, since the null-conditional result does
        /// not equal true.
        /// </summary>
        private readonly ISqlDataTypeMapper? DataTypeMapper;

        /// <summary>
        /// Matched against node.Value; a type missing from this set is never passed to the mapper
        /// by this delegate.
        /// </summary>
        private static readonly HashSet<SqlType> SupportedTypes = new()
        {
            SqlType.Geometry,
            SqlType.Image,
            SqlType.MoneyType,
            SqlType.NText,
            SqlType.RowVersion,
            SqlType.SmallMoney,
            SqlType.Xml,
            SqlType.Text,
            SqlType.UNIQUEIDENTIFIER,
            SqlType.VariantType,
            SqlType.Bigint,
            SqlType.Binary,
            SqlType.Bit,
            SqlType.Char,
            SqlType.Decimal,
            SqlType.Float,
            SqlType.Geography,
            SqlType.Int,
            SqlType.Integer,
            SqlType.NChar,
            SqlType.NVarchar,
            SqlType.Numeric,
            SqlType.Real,
            SqlType.Smallint,
            SqlType.Timestamp,
            SqlType.Tinyint,
            SqlType.Varbinary,
            SqlType.Varchar,
        };

        public override PriorityLevel SCPriority => PriorityLevel.P10;

        [ImportingConstructor]
        public TSqlSimpleDataTypeReplacer(
           [Import("TSql->Snow", AllowDefault = true)]
            ISqlDataTypeMapper? dataTypeMapper)
        {
            DataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// A supported type the mapper holds no mapping for yet (DECIMAL: its delegate is not built) is left as
        /// written rather than mapped to the mapper's VARIANT default.
        /// </summary>
        protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext context)
            => SupportedTypes.Contains(node.Value) && DataTypeMapper?.ShouldBeTransformed(node) == true;

        protected override SqlDataType NewNode(SqlDataType node, TSqlToSnowContext ctx)
        {
            // The third argument is true only for FLOAT. The null-forgiving access assumes NewNode
            // runs only for nodes that passed IsApplicable, and passing IsApplicable requires a
            // mapper.
            var newNode = DataTypeMapper!.Transform(node, ctx, node.Value == SqlType.Float);
            switch (node.Value)
            {
                case SqlType.RowVersion:
                case SqlType.Timestamp:
                    // The issue is attached to the mapped node rather than to the source node, so
                    // it is reported on the output type.
                    EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.RowVersionIsNotSupported);
                    break;
                default:
                    break;
            }
            return newNode;
        }
    }
}
