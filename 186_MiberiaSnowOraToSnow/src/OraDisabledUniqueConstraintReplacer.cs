/*
 * Appends one ALTER TABLE statement after a CREATE TABLE statement whose columns are decorated as
 * needing their NOT NULL dropped, and that statement drops NOT NULL from each of those columns.
 * IsApplicable checks the statement kind and does the decoration lookup. NewNodes repeats the same
 * lookup to build the replacement list, which keeps the original statement first.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<SnowFlake.Common.Script.Ast.IScriptStatWithTermination, SnowFlake.Common.Script.Ast.IScriptStatWithTermination, Miberia.Snow.Common.ToSnowContext>;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDisabledUniqueConstraintReplacer : MultiReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, ToSnowContext>
    {
        protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext context) =>
            node.GetStat() is SqlCreateTable createTableStat &&
            OraDecorations.GetShouldDisableNotNullConstraint(createTableStat, context.ItemInstance) is not null;

        protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, ToSnowContext ctx)
        {
            var createTableStat = (SqlCreateTable)node.GetStat();
            var decoration = OraDecorations.GetShouldDisableNotNullConstraint(createTableStat, ctx.ItemInstance);
            // IsApplicable already required a non-null set, so the empty fallback only keeps the
            // loop from failing on null.
            var notNulls = decoration ?? new HashSet<SqlName>();
            var actions = new List<SfAlterColumnDefinitionElement>();

            foreach (var notNullColumn in notNulls)
            {
                var columnAction = Sf.AlterColumnDefinitionElement(notNullColumn,
                        Sql.DropColumnNotNullClause());
                actions.Add(columnAction);
            }

            // The original CREATE TABLE stays first so the table exists when the ALTER runs. For
            // decorated columns {A, B} on table T, the output is CREATE TABLE T ... then ALTER
            // TABLE T ALTER A DROP NOT NULL, B DROP NOT NULL.
            var statements = new List<IScriptStatWithTermination>() { node };

            var actionsSequence = Sequence.Create<SfAlterColumnDefinitionElement, SqlComma>(actions);
            var alter = Sf.AlterColumnDefinition(Sql.AlterModifyKeyword(AlterModify.Alter), null, actionsSequence);
            var au = Sql.AlterTableStatement(new List<SqlName>() { createTableStat.TableName }, new List<SqlAlterTableAction>() { alter });
            statements.Add(Sfs.StatWithTermination(au, true));

            return statements.ToArray();
        }
    }
}
