/*
 * Rewrites data-type nodes whose type is in Mappings or MappingsWithSize. Timestamp types are
 * matched but returned unchanged. For the rest, TransformDataTypes first checks whether the node
 * declares a row-id locator that must become a UUID. If not, it hands the node to the imported
 * ISqlDataTypeMapper. A mapped ROWID or UROWID is also tagged with the RowidSupportNotReady issue
 * above the new node. The locator check reads the conversion service flag, decorations on the
 * nearest variable, parameter or column declaration, and the RowIdLocatorTablesRegistry.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    /// <summary>
    /// Provides a class <see cref="OraToOtherDataTypeReplacer"/> that process
    /// simple data types in the abstract syntax tree by adjusting its size and name
    /// if it corresponds.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToOtherDataTypeReplacer : OraSingleReplaceAstDelegate<SqlDataType, SqlDataType, OraToSnowContext>
    {
        private readonly ISqlDataTypeMapper DataTypeMapper;
        private readonly OraConversionService conversionService;
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        /// <summary>
        /// A collection of mapping between source system data type to snowflake types.
        /// </summary>
        private static readonly HashSet<SqlType> Mappings = new HashSet<SqlType>()
        {
            SqlType.Bit,
            SqlType.Text,
            SqlType.Float,
            SqlType.Double,
            SqlType.VARIANT,
            SqlType.Json,
            (SqlType)Miberia.Ora.Sql.Ast.OraType.AnyData,
            SqlType.Timestamp,
            SqlType.Timestamptz,
            SqlType.Timestamp_LTZ,
        };

        /// <summary>
        /// A collection of mapping between source system data type to snowflake types that has size.
        /// </summary>
        private static readonly HashSet<SqlType> MappingsWithSize = new HashSet<SqlType>()
        {
            SqlType.Char,
            SqlType.NChar,
            SqlType.Varchar,
            SqlType.NVarchar,
            (SqlType)Miberia.Ora.Sql.Ast.OraType.Varchar2,
            (SqlType)Miberia.Ora.Sql.Ast.OraType.NVarchar2,
            SqlType.RowId,
            (SqlType)Miberia.Ora.Sql.Ast.OraType.URowId,
            SqlType.Binary,
        };

        public override PriorityLevel SCPriority { get; } = PriorityLevel.Level10;

        [ImportingConstructor]
        public OraToOtherDataTypeReplacer(
            [Import("Ora->Snow", AllowDefault = true)]
            ISqlDataTypeMapper dataTypeMapper,
            OraConversionService conversionService,
            RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.DataTypeMapper = dataTypeMapper;
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        protected override bool IsApplicable(SqlDataType node, OraToSnowContext context)
        {
            return Mappings.Contains(node.Value) || MappingsWithSize.Contains(node.Value);
        }

        protected override SqlDataType NewNode(SqlDataType node, OraToSnowContext ctx)
        {
            // Timestamp types are in Mappings only so they match here; they pass through untouched
            // and never reach the mapper.
            if (IsTimestampType(node))
            {
                return node;
            }

            return TransformDataTypes(node, ctx);
        }

        private static bool IsTimestampType(SqlDataType node)
        {
            return node.Value switch
            {
                SqlType.Timestamp => true,
                SqlType.Timestamptz => true,
                SqlType.Timestamp_LTZ => true,
                _ => false
            };
        }

        private SqlDataType TransformDataTypes(SqlDataType node, OraToSnowContext ctx)
        {
            if (IsLocatorUuidType(node, ctx))
            {
                return OraRowIdConversionUtils.CreateUuidDataType();
            }

            // The third argument is true only for members of Mappings, so the mapper knows whether
            // to treat the type as size-less.
            var newNode = DataTypeMapper.Transform(node, ctx, Mappings.Contains(node.Value));
            // Reached only when the UUID path was not taken, so a row-id converted to UUID gets no
            // issue comment.
            if (node.Value is (SqlType)Miberia.Ora.Sql.Ast.OraType.URowId or SqlType.RowId)
            {
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.RowidSupportNotReady,
                                              CommentPos.Above, node.GetName(NameFormat.Comment));
            }

            return newNode;
        }

        /// <summary>
        /// Decides in order. It returns false unless row-id conversion is enabled and a declaration
        /// ancestor exists. If that declaration has a locator target table, the registry decides by
        /// the table name, whatever the node's type. Otherwise only a ROWID or UROWID column
        /// definition inside a CREATE TABLE qualifies, judged by that table's name.
        /// </summary>
        private bool IsLocatorUuidType(SqlDataType node, OraToSnowContext ctx)
        {
            if (!conversionService.EnableRowIdConversion)
            {
                return false;
            }

            // Computed before the lookups but used only in the fallback, so a decorated non-row-id
            // variable can still become a UUID.
            bool isRowIdType = node.Value is SqlType.RowId or (SqlType)Miberia.Ora.Sql.Ast.OraType.URowId;
            var locatorDeclaration = FindLocatorDeclaration(ctx);
            if (locatorDeclaration == null)
            {
                return false;
            }

            var targetTable = OraDecorations.GetRowIdLocatorTargetTable(locatorDeclaration, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(targetTable))
            {
                // The stored table name is passed through EmitSqlName before the registry check.
                return OraRowIdConversionUtils.RequiresScRowUid(CommonUtils.EmitSqlName(targetTable), ctx, rowIdLocatorTablesRegistry);
            }

            if (!isRowIdType || locatorDeclaration is not SqlColumnDefinition)
            {
                return false;
            }

            var createTable = ctx.GetParents().FirstOfType<SqlCreateTable>(ctx);
            return createTable != null
                   && OraRowIdConversionUtils.RequiresScRowUid(createTable.TableName, ctx, rowIdLocatorTablesRegistry);
        }

        /// <summary>
        /// Returns the first parent, in GetParents order, that is a PL/SQL variable declaration,
        /// parameter declaration or column definition. It returns null when the type sits outside
        /// all three.
        /// </summary>
        private static ICompound FindLocatorDeclaration(OraToSnowContext ctx)
        {
            foreach (var parent in ctx.GetParents())
            {
                switch (parent)
                {
                case OraPlVariableDeclaration varDecl:
                    return varDecl;
                case OraPlParameterDeclaration paramDecl:
                    return paramDecl;
                case SqlColumnDefinition columnDef:
                    return columnDef;
                }
            }

            return null;
        }
    }
}
