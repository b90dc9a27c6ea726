/*
 * Follows an Oracle ALTER TABLE statement with a Snowflake ALTER TABLE that sets NOT NULL on each
 * column decorated for it. The statement must be an OraAlterTableStatement with a non-null
 * decoration set from OraDecorations.GetAlterNotNullConstraints. NewNodes reads that set again and
 * returns the original statement followed by the generated one.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<SnowFlake.Common.Script.Ast.IScriptStatWithTermination, SnowFlake.Common.Script.Ast.IScriptStatWithTermination, Miberia.Snow.Common.ToSnowContext>;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraEnabledNotNullUniqueConstraintReplacer : MultiReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, ToSnowContext>
    {
        protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext context) =>
            node.GetStat() is OraAlterTableStatement alterTableStatement &&
            OraDecorations.GetAlterNotNullConstraints(alterTableStatement, context.ItemInstance) is not null;

        protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, ToSnowContext ctx)
        {
            var alterTableStatement = (OraAlterTableStatement)node.GetStat();
            var statements = new List<IScriptStatWithTermination>() { node };
            var decoration = OraDecorations.GetAlterNotNullConstraints(alterTableStatement, ctx.ItemInstance);
            // The empty fallback guards the loop, since IsApplicable has already rejected a null
            // set.
            var notNulls = decoration ?? new HashSet<SqlName>();
            var actions = new List<SfAlterColumnDefinitionElement>();

            foreach (var notNullColumn in notNulls)
            {
                var columnAction = Sf.AlterColumnDefinitionElement(notNullColumn,
                        Sql.SetColumnNotNullClause());
                actions.Add(columnAction);
            }

            // Column actions are joined by commas into one ALTER clause. Columns {C, D} on table T
            // therefore yield ALTER TABLE T ALTER C SET NOT NULL, D SET NOT NULL after the
            // original statement.
            var actionsSequence = Sequence.Create<SfAlterColumnDefinitionElement, SqlComma>(actions);
            var alter = Sf.AlterColumnDefinition(Sql.AlterModifyKeyword(AlterModify.Alter), false, actionsSequence);
            // Only the first name in the Oracle statement's TableName is used as the target table.
            var au = Sql.AlterTableStatement(new List<SqlName>() { alterTableStatement.TableName.First }, new List<SqlAlterTableAction>() { alter });
            statements.Add(Sfs.StatWithTermination(au));
            return statements.ToArray();
        }
    }
}
