/*
 * Splits a CREATE TABLE element list into referential table constraints and everything else. Only
 * the non-referential elements stay in the output, and the referential ones are handed to the
 * context. NewNode drives the flow: FilterElements buckets each element by the key KeySelector
 * returns. StoreReferentialKeys then appends any foreign keys to ctx.ReferentialKeys and sets
 * ctx.ShouldAddCreateSequenceOrAlterTable. The output is a copy of the node, not the mutated
 * input.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow
{
    /// <summary>
    /// Removes the referential constraints from the table element list and stores them in the
    /// context, so they can be added later when the SqlCreateTable ast node is replaced.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2TableElementListReplacer : SingleReplaceAstDelegate<SqlTableElementList, SqlTableElementList, Db2ToSnowContext>
    {
        private const string ReferentialKey = "ForeignKey";
        private const string CommentedKey = "Commented";
        /// <summary>
        /// This is the catch-all bucket. Besides column definitions, it also takes every table
        /// constraint that is not referential.
        /// </summary>
        private const string ColumnDefinitionKey = "ColumnDefinition";
        protected override SqlTableElementList NewNode(SqlTableElementList node, Db2ToSnowContext ctx)
        {
            Dictionary<string, List<ISqlTableElement>> filteredElements = FilterElements(
                node.TableElements,
                KeySelector);

            // Both dictionary lookups find a list even for an empty element list, because
            // FilterElements creates every bucket up front.
            StoreReferentialKeys(ctx, filteredElements[ReferentialKey]);
            // Example: the elements [column A, column B, FK constraint] give a copy holding
            // [column A, column B], and the FK goes to the context. Kept elements stay in their
            // input order.
            return node.Copy(filteredElements[ColumnDefinitionKey]);
        }
        private string KeySelector(ISqlTableElement item)
        {
            // An element counts as referential only when it is a table constraint definition whose
            // inner constraint is a referential one. Every other element maps to the
            // column-definition key.
            return item is SqlTableConstraintDefinition tableConstraintDefinition
                && tableConstraintDefinition.TableConstraint is SqlReferentialConstraintDefinition
                ? ReferentialKey
                : ColumnDefinitionKey;
        }
        private Dictionary<string, List<ISqlTableElement>> FilterElements(
            IEnumerable<ISqlTableElement> elements,
            Func<ISqlTableElement, string> selector)
        {
            Dictionary<string, List<ISqlTableElement>> elementsDictionary = new(){
                    { ReferentialKey, new() },
                    { CommentedKey, new() },
                    { ColumnDefinitionKey, new() }
                };

            foreach (ISqlTableElement? element in elements)
            {
                string key = selector(element);
                // The selector must return one of the keys created above. Any other string throws
                // KeyNotFoundException.
                elementsDictionary[key].Add(element);
            }
            return elementsDictionary;
        }
        private void StoreReferentialKeys(Db2ToSnowContext ctx, List<ISqlTableElement> foreignKeys)
        {
            // An empty list leaves both ctx.ReferentialKeys and the flag as they were.
            if (foreignKeys.Count == 0)
            {
                return;
            }
            ctx.ReferentialKeys.AddRange(foreignKeys);
            ctx.ShouldAddCreateSequenceOrAlterTable = true;
        }
    }
}
