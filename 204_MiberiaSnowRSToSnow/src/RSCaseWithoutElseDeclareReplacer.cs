/*
 * Adds an exception declaration item to a DECLARE statement when RSDecorations flags the enclosing
 * procedure as having a CASE without an ELSE clause. The item comes from
 * RSCaseWithoutElseUtils.EmitExceptionDeclareItem and is appended after the existing declarations.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// A <see cref="RSToSnow"/> replacer that matches a <see cref="SqlDeclareStatement"/> inside a <see cref="SqlSubroutine"/> containing
    /// a case without else clause.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCaseWithoutElseDeclareReplacer : SingleReplaceAstDelegate<SqlDeclareStatement, SqlDeclareStatement, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlDeclareStatement node, RSToSnowContext context) => RSDecorations.IsProcedureHasCaseWithoutElseClause(node, context.ItemInstance);

        protected override SqlDeclareStatement NewNode(SqlDeclareStatement node, RSToSnowContext ctx)
        {
            var exDec = RSCaseWithoutElseUtils.EmitExceptionDeclareItem();

            // The cast assumes the declare value holds a SqlDeclarationItemList, and it throws if
            // the value is of another kind. Existing items keep their order and the new item goes
            // last, so declarations a, b become a, b, exception.
            var itemsList = ((SqlDeclarationItemList)node.Value.Value).List.ToList();
            itemsList.Add(exDec);

            var itemList = Sql.DeclarationItemList(itemsList);

            // Only the item list is given a new value in the copy.
            return node.Copy(value: itemList);
        }
    }
}
