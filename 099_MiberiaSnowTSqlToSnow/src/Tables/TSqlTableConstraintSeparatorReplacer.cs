/*
 * Merges a table element list's separate table constraints into its main element list. The result
 * has an empty constraint list. When the list belongs to a RETURNS TABLE type, each constraint
 * also gets an inline-constraint EWI.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableConstraintSeparatorReplacer
    : TSqlSingleReplaceAstDelegate<TSqlTableElementList, SqlTableElementList, TSqlToSnowContext>
{
    /// <summary>
    /// Argument text for the NotSupported_InlineConstraint issue.
    /// </summary>
    private const string ReturnsTableConstraint =
        "TABLE CONSTRAINT IN RETURNS TABLE";

    protected override bool IsApplicable(
       TSqlTableElementList node,
       TSqlToSnowContext context)
       
    {
        // Lists with no table constraints are left untouched.
        return !node.TableConstraints.IsEmpty;
    }

    protected override SqlTableElementList NewNode(
        TSqlTableElementList node,
        TSqlToSnowContext ctx)
    {
        // The EWIs are added to the constraint nodes themselves before they are moved into the
        // merged list.
        if (ctx.Parent is TSqlReturnsTableType)
        {
            foreach (ISqlTableElement constraint in node.TableConstraints)
            {
                EwiProcessor.AddEwiDecoration(
                    constraint,
                    ctx,
                    IssueName.NotSupported_InlineConstraint,
                    CommentPos.Left,
                    args: [ReturnsTableConstraint]);
            }
        }

        // Columns come first and constraints after them. For example, elements [a, b] and
        // constraints [pk] become [a, b, pk].
        var allConstraints =
            node.TableElements.Concat(node.TableConstraints).ToList();

        // The merged list is rebuilt with comma separators, and the second sequence is passed
        // empty so that no constraint appears twice.
        return node.Copy(
            Sequence.Create<ISqlTableElement, SqlComma>(allConstraints),
            Sequence<ISqlTableElement, SqlComma>.Empty,
            ctx);
    }
}
