/*
 * Turns a PL/SQL constant declaration into a local variable declaration, keeping its name,
 * comments and default expression. The type comes from the declaration's data type attribute when
 * there is one and is otherwise a variant type. The assignment uses either := or DEFAULT,
 * depending on the source form. Character-string constants also go through dynamic SQL handling,
 * which may replace the expression with transformed embedded code and records the constant as an
 * execute variable. Every result is flagged with a warning issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSConstantDeclarationReplacer : OraToSSSingleReplaceAstDelegate<OraPlConstantDeclaration, ISqlDeclarationItem, OraToSnowContext>
    {
        protected override ISqlDeclarationItem NewNode(OraPlConstantDeclaration node, OraToSnowContext ctx)
        {
            ISqlDeclarationItem result;
            // Comments are copied from the source node before the new declaration is built and are
            // reattached at the end, so they survive the replacement.
            var comments = Snow.Common.CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            var dataType = (node.DataType is OraPlDataTypeAttributeRef dataTypeAttribute) ? dataTypeAttribute.DataType : Sql.VariantType();
            // When HasValue2 is set, the colon-assign form is chosen; otherwise the DEFAULT form
            // is used.
            var assignOperator = node.ExpressionDefault.AssingOrDefault.HasValue2 ?
                (ISqlColumnDefinitionOption)Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)) :
                Sql.AssignDefault();
            var localExpr = CheckForDynamicQuery(node, ctx);
            var localVariableAssignExpression = Sql.LocalVariableAssignExpression(assignOperator, localExpr);
            var names = new List<SqlName>() { node.ConstantName };

            result = Sql.LocalVariableDeclare(
                Sql.NameList(names),
                Sql.DataTypeAttribute(dataType),
                localVariableAssignExpression);

            result = result.AddOriginalComments(comments);
            AddEWIs(node, ctx, result);
            return result;
        }

        private void AddEWIs(OraPlConstantDeclaration node, OraToSnowContext ctx, ISqlDeclarationItem result)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, Miberia.Snow.Issues.IssueName.Warning);

            // A second issue is added only when the Not part of the source default expression has
            // a value.
            if (node.ExpressionDefault.Not.HasValue)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedComputedByNotNull);
            }
        }

        /// <summary>
        /// Checks if the constant declaration is a dynamic query, in that case the expression will be an embedded code expression
        /// </summary>
        private SqlExpr CheckForDynamicQuery(OraPlConstantDeclaration node, OraToSnowContext ctx)
        {
            var expression = node.ExpressionDefault.Expression;
            if (node.DataType is OraPlDataTypeAttributeRef dataTypeAttribute &&
                OraDataTypesConversionUtils.IsCharacterStringType(dataTypeAttribute.DataType))
            {
                var executeVariableName = node.ConstantName.GetName(NameFormat.SourceName);
                // If dynamic SQL analysis already ran for this context, the constant is registered
                // as an execute variable and its expression is returned unchanged, without being
                // transformed a second time.
                if (Decorations.WasAnalyzedForDynamicSql(ctx))
                {
                    DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(executeVariableName, ctx, true);
                    return expression;
                }
                var embeddedTransformer = new OraEmbeddedTransformer<OraToSnowContext>(ctx);
                var queryFound =
                    DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.TransformEmbeddedCodeExpression(
                        expression, ctx, embeddedTransformer, out var transformedExpression);
                // The variable is registered whether or not a query was found, and the flag
                // records which case applied. When no query was found, the original expression is
                // kept.
                DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(executeVariableName, ctx, queryFound);
                if (!queryFound)
                {
                    return expression;
                }
                return transformedExpression;
            }
            return expression;
        }

    }
}
