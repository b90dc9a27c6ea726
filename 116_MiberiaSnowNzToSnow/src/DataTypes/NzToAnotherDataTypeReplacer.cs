/*
 * Rewrites Netezza Nvarchar and Nvarchar2 data type nodes by handing them to the "Nz->Snow" data
 * type mapper, which in turn applies NzSimpleDataTypeReplacer. Only Nvarchar also gets an
 * equivalence issue attached to the result, so Nvarchar2 is converted without a note.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow.DataTypes
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzToAnotherDataTypeReplacer :
        SingleReplaceAstDelegate<SqlDataType, SqlDataType, NzToSnowContext>
    {
        #region Mappings

        /// <summary>
        /// Membership in this set is the whole applicability test, and it lists the same two types
        /// that NzSimpleDataTypeReplacer maps.
        /// </summary>
        private static readonly ISet<SqlType> Mappings = new HashSet<SqlType>
        {
            NzsSqlType.Nvarchar2, NzsSqlType.Nvarchar
        };

        #endregion

        private readonly ISqlDataTypeMapper DataTypeMapper;

        #region Constructors

        [ImportingConstructor]
        public NzToAnotherDataTypeReplacer(
            [Import("Nz->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper
        )
        {
            DataTypeMapper = dataTypeMapper;
        }

        #endregion

        protected override bool IsApplicable(SqlDataType node, NzToSnowContext context)
        {
            return Mappings.Contains(node.Value);
        }

        protected override SqlDataType NewNode(SqlDataType node, NzToSnowContext ctx)
        {
            // The mapper builds the replacement node, so this delegate only decides which types
            // are converted and which get an issue.
            var result = this.DataTypeMapper.Transform(node, ctx);
            if (node.Value == NzsSqlType.Nvarchar)
            {
                // The leading issue records both names, the Netezza type taken from the original
                // node and the Snowflake type taken from the mapped result, each read
                // case-insensitively.
                EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.NvarcharDataTypeEquivalence, Zenletia.Common.AST.CommentPos.Leading, node.GetName(NameFormat.CaseInsensitive), result.GetName(NameFormat.CaseInsensitive), string.Empty);
            }
            return result;
        }
    }
}
