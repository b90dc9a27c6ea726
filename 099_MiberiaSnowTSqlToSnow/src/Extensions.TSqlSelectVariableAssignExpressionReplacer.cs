/*
 * Rewrites a T-SQL statement whose select assigns local variables into a list of Snowflake
 * assignment statements, one for each column that assigns an @-named variable. IsApplicable lets a
 * statement through only when it unwraps to a select that is decorated for turning into
 * assignments. NewNodes then walks the current select's columns and, for each variable, finds the
 * assignment with the same name in the original select. It uses that assignment to add XML
 * conversion, raw XML text rendering and character truncation to the value. TryGetSelect does the
 * unwrapping for both methods.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlSelectVariableAssignExpressionReplacer(
    ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    : TSqlMultiReplaceAstDelegate<TSqlStat, SfStat, TSqlToSnowContext>
{
    /// <summary>
    /// Injected provider that gives each @-variable its new name in the generated assignment.
    /// </summary>
    private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider =
        procedureVariableTransformationProvider;

    public override PriorityLevel SCPriority => PriorityLevel.SequenceFlavoredForEach;

    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // The select must unwrap first, because the decoration check needs it as input.
        return TryGetSelect(node, out var select)
            && Decorations.ShouldTransformISqlSelectToAssign(select, context.ItemInstance);
    }

    protected override SfStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        // With no select to unwrap, the statement yields no new statements.
        if (!TryGetSelect(node, out var select))
        {
            return [];
        }

        var selectBody = select.SelectBody;
        var newColumns = new List<SfStat>();
        // The original node is preferred over the current one when the context holds it; if it
        // does not unwrap, originalSelect stays null and the wrappers below are skipped.
        TryGetSelect(ctx.OriginalNode as TSqlStat ?? node, out var originalSelect);

        foreach (var item in selectBody.Columns)
        {
            // Columns that are not variable assignments produce no statement at all.
            if (item is TSqlLocalVariableAssignExpression tsql)
            {
                SqlExpr columnValue = tsql.Expression;

                if (tsql.Variable is TSqlAtNameExpr atName)
                {
                    // Only transform Local Variables (i.e. names starting with @)
                    var transformedName = ProcedureVariableTransformationProvider.TransformAtName(atName, ctx);
                    TSqlAtNameExpr set = TSql.AtNameExpr(transformedName);
                    if (originalSelect is not null)
                    {
                        // Names are compared in the SnowError format and without regard to case;
                        // only the first matching original column is used, because both exits
                        // below break.
                        var variableName = atName.GetName(NameFormat.SnowError);
                        foreach (var originalItem in originalSelect.SelectBody.Columns)
                        {
                            if (originalItem is not TSqlLocalVariableAssignExpression originalAssign
                                || originalAssign.Variable is not TSqlAtNameExpr originalAtName
                                || !string.Equals(
                                    originalAtName.GetName(NameFormat.SnowError),
                                    variableName,
                                    System.StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            columnValue = TSqlXmlImplicitConversion.WrapTransformedValue(
                                columnValue,
                                originalAssign.Expression,
                                ctx);
                            if (TSqlDecorations.IsXmlRawTextSelectStore(originalAssign, ctx.ItemInstance))
                            {
                                columnValue = TSqlXmlRawTextStoreRendering.RenderAsText(columnValue, ctx);
                            }

                            // For any operator other than plain Assignment, the value keeps only
                            // the XML wrappers and skips truncation.
                            if (originalAssign.Operator.Kind != Transact.Sql.Ast.Operator.Assignment)
                            {
                                break;
                            }

                            columnValue = TSqlCharacterStoreTruncation.WrapStoredValue(
                                columnValue,
                                originalAssign.Expression,
                                variableName,
                                ctx,
                                originalSelect);
                            break;
                        }
                    }

                    SfAssignStat assignStat = Sf.AssignStat(set, columnValue);

                    newColumns.Add(Sf.Stat(assignStat, true));
                }
            }
        }

        // Statements keep the order of the select's columns.
        return newColumns.ToArray();
    }

    internal static bool TryGetSelect(TSqlStat node, [NotNullWhen(true)] out SqlSelect? select)
    {
        if (node.Stat is ISqlSetQuery selectNode)
        {
            return TSqlAssignmentSelectUtils.TryUnwrapSelect(selectNode, out select);
        }

        select = null;
        return false;
    }
}
