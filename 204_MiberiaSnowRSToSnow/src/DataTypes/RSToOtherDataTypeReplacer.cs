/*
 * Sends RS TABLE and NVARCHAR data types to the data type mapper imported under RS->Snow and
 * returns whatever it produces. Any other type is left to other delegates.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow.DataTypes
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSToOtherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, RSToSnowContext>
    {
        /// <summary>
        /// Only types in this set pass IsApplicable.
        /// </summary>
        private readonly static ISet<SqlType> Mappings = new HashSet<SqlType>() {
            SqlType.Table,
            SqlType.NVarchar
        };

        private readonly ISqlDataTypeMapper DataTypeMapper;

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;
        
        /// <summary>
        /// AllowDefault lets composition succeed when no mapper is exported, which leaves
        /// DataTypeMapper null.
        /// </summary>
        [ImportingConstructor]
        public RSToOtherDataTypeReplacer([Import("RS->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper) {
            DataTypeMapper = dataTypeMapper;
        }

        protected override bool IsApplicable(SqlDataType node, RSToSnowContext context)
        {
            return Mappings.Contains(node.Value);
        }

        protected override SqlDataType NewNode(SqlDataType node, RSToSnowContext ctx) => DataTypeMapper.Transform(node, ctx, false);
    }
}
