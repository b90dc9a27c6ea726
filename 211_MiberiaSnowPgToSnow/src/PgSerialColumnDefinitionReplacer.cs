using System;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Linq;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Transform serial types and add identity attribute for the ColumnDefinition nodes
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSerialColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, PgToSnowContext>
    {
        /// <summary>
        /// Each serial type with the integer type of its size.
        /// </summary>
        private static readonly Dictionary<SqlType, SqlTypeAlias> SerialTypes = new()
        {
            { SqlType.BIGSERIAL, SqlTypeAlias.Bigint },
            { (SqlType)Miberia.Pg.Sql.Ast.PgType.Serial4, SqlTypeAlias.Integer },
            { (SqlType)Miberia.Pg.Sql.Ast.PgType.SmallSerial, SqlTypeAlias.Smallint },
            { (SqlType)Miberia.Pg.Sql.Ast.PgType.Serial, SqlTypeAlias.Integer },
            { (SqlType)Miberia.Pg.Sql.Ast.PgType.Serial2, SqlTypeAlias.Smallint },
            { (SqlType)Miberia.Pg.Sql.Ast.PgType.Serial8, SqlTypeAlias.Bigint },
        };

        /// <summary>
        /// A column with no type never matches; only the listed serial types get an identity
        /// option.
        /// </summary>
        protected override bool IsApplicable(SqlColumnDefinition node, PgToSnowContext context) => node.ColumnType.HasValue && SerialTypes.ContainsKey(node.ColumnType.Value.Value);

        protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, PgToSnowContext ctx)
        {
            // The options are copied so the original node's list is not changed.
            var columnOptions = node.ColumnOptions.ToList();
            // The identity option goes after any existing options.
            columnOptions.Add(Sql.IdentityColumnOption());
            // The serial type as written (the column's type may already be mapped) becomes the integer type of its size.
            var serialType = (ctx.OriginalNode as SqlColumnDefinition ?? node).ColumnType.Value.Value;

            // Only name, type and options are passed on, so anything else on the original column
            // definition is not copied.
            return Sql.ColumnDefinition(node.ColumnName, Sql.SimpleDataType(Sql.TypeAliasKeyword(SerialTypes[serialType]), null), columnOptions);
        }
    }
}
