/*
 * Flags table column definitions whose declared type is a URI type or a user-defined type of
 * certain kinds, so the output carries a not-supported issue beside the column. IsApplicable
 * chooses the columns using the custom-type kind decorated on the type. NewNode keeps the original
 * definition and only attaches the issue decoration.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraBuiltinCustomTypeColumnDefinitionReplacer : OraSingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, OraToSnowContext>
    {
        /// <summary>
        /// Kinds that are never flagged here, whatever the statement. The AQ_JMS_MESSAGE_TYPE kind
        /// is excluded separately, and only inside table statements.
        /// </summary>
        private HashSet<OraCustomTypeUsageTransformationUtils.CustomTypeKind> NotApplicableElements =>
            new()
            {
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE,
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE,
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA,
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEOMETRY_TYPE,
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_SIG_PROP_TYPE,
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_RECIPIENTS_TYPE
            };
        
        protected override void BeforeChildren(SqlColumnDefinition node, OraToSnowContext ctx)
        {
            // Marks the column definition's children to be skipped before the base hook runs.
            ctx.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlColumnDefinition node, OraToSnowContext context)
        {
            if (node.ColumnType.Value is OraUriType)
            {
                return true;
            }

            if (node.ColumnType.Value is SqlUserDefinedType customType)
            {
                // The kind is read from a decoration on the type node for the current item and
                // cast directly to the enum.
                var customTypeKind = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)Decorations.GetDecorationCustomTypeKind(customType, context.ItemInstance);

                if (customTypeKind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_JMS_MESSAGE_TYPE &&
                    OraCustomTypeUsageTransformationUtils.IsInTableStatement(context))
                {
                    return false;
                }

                // Every kind outside the set is flagged. For example, an AQ_JMS_MESSAGE_TYPE
                // column outside a table statement is not in the set, so this returns true.
                return !NotApplicableElements.Contains(customTypeKind);
            }

            return false;
        }


        protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, OraToSnowContext ctx)
        {
            // The same node is returned, so the column text is unchanged. It only gains the issue
            // comment below it, which names the type in upper case.
            var result = node;
            var typeName = node.ColumnType.Value.GetTypeName().ToUpper();
            
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ObjectTypeNotSupported, CommentPos.Below, typeName);
            
            return result;
        }
        
    }
}
