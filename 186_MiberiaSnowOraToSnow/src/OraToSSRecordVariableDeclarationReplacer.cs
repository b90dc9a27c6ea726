/*
 * Rewrites Oracle variable declarations whose type is a record into local variable declarations
 * typed with Sf.ObjectType(). A declaration is taken when its type attribute carries the row-type
 * keyword kind, or when its record name resolves as object-like. For function-scalar record
 * references, an unambiguous decoration is also required. The initial value is kept only when it
 * is already an OBJECT_CONSTRUCT call. Without an initializer, a DEFAULTS object is built from the
 * DESCRIBE catalog when the type is known there, and otherwise an empty OBJECT_CONSTRUCT() is
 * used. Row-type-backed declarations also get a data-movement issue.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSRecordVariableDeclarationReplacer : OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
    {
        /// <summary>
        /// Compared with the integer value of the type attribute keyword's kind, as it stands.
        /// </summary>
        private const int RowTypeKeywordKind = 1074;

        protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            var dataType = (SqlTypeAttribute)node.DataType;

            // Row-type keyword declarations are taken before any decoration or name check.
            if (IsRowTypeRecord(dataType))
            {
                return true;
            }

            var recordName = GetRecordName(dataType);

            // Function-scalar record references pass only when they are also marked unambiguous
            // and their name is object-like.
            if (OraDecorations.IsFunctionScalarRecordTypeReference(node, context.ItemInstance))
            {
                return OraDecorations.IsUnambiguousFunctionScalarRecordTypeReference(node, context.ItemInstance) &&
                       recordName is not null &&
                       OraRecordsUtils.IsExprObjectLike(recordName, context.SymbolResolver, out _);
            }

            return recordName is not null &&
                   OraRecordsUtils.IsExprObjectLike(recordName, context.SymbolResolver, out _);
        }

        protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            var snowDataType = Sf.ObjectType();
            // Default initializer when nothing better applies, an argument-less
            // OBJECT_CONSTRUCT().
            SqlExpr defaultValue = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"));

            // Only an existing initializer that is an OBJECT_CONSTRUCT call, compared ignoring
            // case, is kept. Any other initializer is replaced by the default.
            if (node.AssignExpression.HasValue
                && node.AssignExpression.Value.Value is SqlFunctionExpr { } fn
                && fn.GetFunctionName().Equals("OBJECT_CONSTRUCT", StringComparison.OrdinalIgnoreCase))
            {
                defaultValue = fn;
            }

            // Synthesize missing DEFAULTS slots from the record type's built-in DESCRIBE field list.
            if (!node.AssignExpression.HasValue
                && GetRecordName((SqlTypeAttribute)node.DataType)?.GetName(NameFormat.Original) is { } targetTypeName
                && OraBuiltInDescribeTypeCatalog.TryGetRecordFields(ctx.SymbolResolver, targetTypeName, out var recordFields))
            {
                defaultValue = OraBuiltInDescribeTypeCatalog.BuildDefaultsObjectConstruct(recordFields);
            }

            // The rebuilt declaration always uses the := assignment operator.
            var assignOperator = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign));
            var assignExpr = Sql.LocalVariableAssignExpression(assignOperator, defaultValue);

            ((SqlTypeAttribute)node.DataType).MarkTransformation(ctx);

            // Decorations from the original declared type move onto the new object type, so
            // earlier markings stay attached.
            if (node.DataType.HasValue && node.DataType.Value is OraPlDataTypeAttributeRef dataTypeAttributeRef)
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(snowDataType, dataTypeAttributeRef.DataType, true);
            }

            var result = Sql.LocalVariableDeclare(
                node.VariablesNames,
                Sql.DataTypeAttribute(snowDataType),
                assignExpr);

            // The issue is attached to the new declaration, not to the original node.
            AddNorvevexIfRowTypeIsRecord(node, result, ctx);

            return result;
        }

        /// <summary>
        /// Returns the name of a type attribute access or the type name of a user-defined type
        /// reference. Any other data type gives null, which makes the name-based applicability
        /// checks false.
        /// </summary>
        private static ISqlName? GetRecordName(SqlTypeAttribute dataType)
        {
            if (dataType is OraPlTypeAttributeAccess typeAttributeRef)
            {
                return typeAttributeRef.Name;
            }

            if (dataType is OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType udt })
            {
                return udt.TypeName;
            }

            return null;
        }

        private static bool IsRowTypeRecord(SqlTypeAttribute dataType) =>
            dataType is OraPlTypeAttributeAccess typeAttributeRef &&
            (int)typeAttributeRef.Keyword.Kind == RowTypeKeywordKind;

        private void AddNorvevexIfRowTypeIsRecord(OraPlVariableDeclaration node, ISqlDeclarationItem result, OraToSnowContext ctx)
        {
            // Reads DataType.Value directly, so the declaration is expected to carry a data type.
            if (OraRecordsUtils.IsRowTypeBackedTypeAttribute(node.DataType.Value, ctx.SymbolResolver))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.GeneralDataMovementConsiderations);
            }
        }
    }
}
