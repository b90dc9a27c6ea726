/*
 * Prepends a DECLARE statement to a dollar-quoted routine body when RSDecorations flags the
 * procedure as having a CASE without an ELSE clause. The statement holds one item, the exception
 * declaration built by RSCaseWithoutElseUtils. It is placed ahead of every existing statement in
 * the body.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// A <see cref="RSToSnow"/> replacer that matches a <see cref="SqlRoutineBodyDollarQuote"/> with a definition
    /// that contains a case without else clause.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCaseWithoutElseRoutineBodyReplacer : SingleReplaceAstDelegate<SqlRoutineBodyDollarQuote, SqlRoutineBodyDollarQuote, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlRoutineBodyDollarQuote node, RSToSnowContext context) 
            => RSDecorations.IsProcedureHasCaseWithoutElseClause(node, context.ItemInstance);

        protected override SqlRoutineBodyDollarQuote NewNode(SqlRoutineBodyDollarQuote node, RSToSnowContext ctx)
        {
            var exDec = RSCaseWithoutElseUtils.EmitExceptionDeclareItem();
            // The list holds only the exception item; nothing else from the body is declared here.
            var itemList = Sql.DeclarationItemList(Sequence.Create(exDec));
            var declareStatement = Sql.DeclareStatement(true, itemList);

            var body = node.Statements.ToList();
            // Inserting at index 0 puts the declaration before all existing statements, so a body
            // [s1, s2] becomes [declare, s1, s2].
            body.Insert(0, declareStatement);

            // The copy receives the whole new statement list and ctx as its second argument.
            return node.Copy(body, ctx);
        }
    }
}
