namespace Miberia.Snow.OraToSnow.Tables;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

/// <summary>
/// Provides the method for obtaining the table elements for an Ora table replacement, including special computations for unsupported properties.
/// </summary>
[Export(typeof(OraTablePropertiesConverter))]
public class OraTablePropertiesConverter
{
    /// <summary>
    /// Collects the table elements of the given Ora-based relational table, validating the referential
    /// constraints that reference specific columns and preserving the comments between elements.
    /// </summary>
    /// <param name="node">The AST node representing the table</param>
    /// <param name="ctx">The context for the table replacement issues.</param>
    /// <param name="referentialConstraint">The referential constraints that are needed to be evaluated for valid validation.</param>
    /// <returns>The table elements that compose this table.</returns>
    public List<ISqlTableElement> GetTableElements(
        OraRelationalTable node,
        OraToSnowContext ctx,
        Queue<SqlReferentialConstraintDefinition> referentialConstraint)
    {
        // A stack is used so the comment helper can pop the most recent element; the result is
        // reversed at the end to restore source order.
        var newList = new Stack<ISqlTableElement>();
        var comments = new List<string>();

        foreach (var element in node.TableElements)
        {
            // Only foreign keys with an explicit referenced column list take this path, matching
            // the entries queued in BeforeChildren, so the queue never runs short.
            if (ReferentialConstraintDefinition.IsReferentialConstrainWithColumnReference(element))
            {
                ReferentialConstraintDefinition.CheckReferentialConstraintWithColumnReference(ctx, referentialConstraint, newList, comments, element);
            }
            else
            {
                OraToSnowTableUtils.SaveNodeToStack(newList, comments, element);
            }
        }

        // Comments gathered after the last real element would be lost otherwise, so they are
        // attached here before the order is restored.
        SaveCommentsBelowToLastNode(newList, comments);

        // Reversing the stack gives the elements back in their original order, for example pushes
        // A, B, C come back as A, B, C.
        return newList.Reverse().ToList();
    }

    private void SaveCommentsBelowToLastNode(
        Stack<ISqlTableElement> newList,
        List<string> comments)
    {
        // The last node of the table element can be a commented line
        // To preserve the comments, they are added below the last node, or to a new dummy column definition when there is none.
        if (comments.Any() && newList.Any())
        {
            // This stack is never filled, so the loop below does not run.
            var childrenNodes = new Stack<ISqlTableElement>();
            var lastNode = newList.Pop();
            // The last element must be a SqlCompound; any other node kind makes this cast throw.
            newList.Push((ISqlTableElement)NodeCommentsUtils.ApplyBlockCommentToSqlNodeBelow(comments, (SqlCompound)lastNode));
            while (childrenNodes.Any())
            {
                newList.Push(childrenNodes.Pop());
            }

            comments.Clear();
            return;
        }

        if (comments.Any())
        {
            // With comments but no elements, a dummy column is added only to carry them, since an
            // empty table body has nothing to hang them on.
            newList.Push(NodeCommentsUtils.ApplyBlockCommentToSqlNodeBelow(comments, SfEmit.Instance.DummyColumnDefinition()));
        }
    }
}
