/*
 * Converts a TPT DEFINE SCHEMA into a Python assignment. The variable is the schema name, and the
 * value is a string literal that holds a column list in parentheses. Each column type is passed
 * through T12ToSnowOrchestrator and then pretty-printed. A description, if there is one, is
 * appended to the script before the assignment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTptDefineSchemaTransformer :
    TdBaseTransformAstDelegate<TdsTptDefineSchema, T12ToPythonContext>
{
    protected override void Transform(TdsTptDefineSchema node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        PyEmit emit = PyEmit.Instance;

        ISequenceBuilder<PyStat> scriptStats = (target as ISequenceBuilder<PyStat>)!;

        Dictionary<CommentPos, List<IComment>> classComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);

        
        var description = node.Description.HasValue
            ? node.Description.Value.LiteralDescription.Literal.Text
            : string.Empty;

        if (!string.Equals(description, string.Empty))
        {
            scriptStats.Add(emit.EmptyStat(description, string.Empty));
        }

        var schemaString = ExtractAssignmentString(node,ctx);
        PyAssignment2 pyAssignment2 = emit.Assignment2(
            emit.SingleAccess(emit.Name(node.Name.Name.Text)),
            emit.SimpleLiteralExpr(emit.LString(schemaString)))
            .AddOriginalComments(classComments);

        TargetUtils.Add(target, pyAssignment2);
    }

    private string ExtractAssignmentString(TdsTptDefineSchema node,T12ToPythonContext ctx)
    {
        var result = string.Empty;
        StringBuilder sb = new();
        sb.AppendLine("(");
        // Only the column-list form is rendered. For the other form the method returns an empty
        // string, so the assignment holds an empty literal.
        if (node.ColumnsOrFrom.HasValue1)
        {
            var count = 0;
            // Counts only non-error columns, so the last column written has no trailing comma.
            var maxCount = node.ColumnsOrFrom.Value1.Columns.Count(c => !c.IsError)-1;
            foreach (var column in node.ColumnsOrFrom.Value1.Columns)
            {

                if (column.IsError)
                {
                    continue;
                }

                // A column name that is neither a plain identifier nor a literal gives null, which
                // is interpolated as empty text.
                var columnName = (column.ColumnName as TdsSingleAccess)?.Name.Text ?? (column.ColumnName as TdsLiteralExpr)?.Literal.Text;
                var type = column.ColumnType;
                var columnType = TransformDataType(type,ctx);
                // With columns A INTEGER, an error column, and B DATE, maxCount is 1. A, at count
                // 0, gets a comma and B, at count 1, does not, which gives the lines "(", "A
                // INTEGER,", "B DATE" and ");". If every column is an error, maxCount is -1 and
                // only "(" and ");" are written.
                if (count++!=maxCount)
                    sb.AppendLine(@$"{columnName} {columnType},");
                else
                    sb.AppendLine(@$"{columnName} {columnType}");
            }

            sb.Append(");");

            result = sb.ToString();
        }


        return result;
    }

    private string TransformDataType(Compound node,T12ToPythonContext ctx)
    {
        IAst transformedType = node;
        // The orchestrator may replace the node through the ref argument, and the result must be
        // an SqlDataType for the cast below.
        new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext).ExecuteAndReportEwis(ref transformedType, ctx, true);
        return NodePrinter.PrettyPrint((AnsiSql.AST.SqlDataType)transformedType, ctx.ItemInstance);
    }
}
