/*
 * Rebuilds an Oracle script unit in three chained steps. It drops empty statements, appends one
 * ALTER TABLE ADD CONSTRAINT statement for each foreign key constraint recorded in the context,
 * and hands the list to the identity column converter, whose output becomes the unit's statements.
 * Because the steps run in this order, the appended ALTER statements follow every translated
 * statement before the converter sees the list.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OrasUnitReplacer
        : ScopeReplaceAstDelegate<OrasUnit, OrasUnit, OraToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault = true, so composition does not fail when no converter is
        /// exported.
        /// </summary>
        private readonly OraIdentityColumnConverter IdentityColumnConverter;

        protected static OraEmit Ora => OraEmit.Instance;

        public override bool PreserveInnerComments => false;

        [ImportingConstructor]
        public OrasUnitReplacer(
            [Import(AllowDefault = true)] OraIdentityColumnConverter identityColumnConverter
            )
        {
            IdentityColumnConverter = identityColumnConverter;
        }
        protected override bool ReplaceScope(OrasUnit node, OraToSnowContext ctx, out OrasUnit result)
        {
            // Stats is cleared on the builder copy and set again below from the filtered and
            // extended list.
            var builder = new OrasUnit.Builder(node)
            {
                Stats = null
            };

            // Where is deferred, so the filter runs only when the sequence is enumerated, either
            // by the list copy in AddConstraintForeignKey or by the converter.
            IEnumerable<IScriptStat> reducedStatements = node.Stats.Where(x => !HasToBeRemoved(x));
            reducedStatements = AddConstraintForeignKey(reducedStatements, ctx);

            builder.Stats = IdentityColumnConverter.AddSequenceStatAndModifyCreateTable(node, reducedStatements, ctx);

            result = builder.Build();
            return true;
        }

        //When a constraint sets up as foreign key a table will not be created until the referenced definition is created.
        //As the SF does not accept to create tables with foreign keys to tables that still do not exists in the schema, it is needed
        //To add the foreign key constraint once all the queries are translated. 
        private IEnumerable<IScriptStat> AddConstraintForeignKey(IEnumerable<IScriptStat> reducedStatements, OraToSnowContext ctx)
        {
            // With no recorded constraints, the sequence passes through unchanged and still
            // unenumerated.
            if (ctx.ForeignKeyConstraint.Count == 0) {
                return reducedStatements;
            }

            // Copying into a list materializes the filtered statements so the ALTER statements can
            // be appended after them, one per recorded entry.
            List<IScriptStat> newList = new List<IScriptStat>(reducedStatements);

            foreach (var foreignKeyConstraint in ctx.ForeignKeyConstraint) {
                OrasStatWithTermination alterStat = BuildAlterStat(foreignKeyConstraint, ctx);
                newList.Add(alterStat);
            }

            return newList;
        }

        private OrasStatWithTermination BuildAlterStat(KeyValuePair<OraOutOfLineConstraintProperty, SqlName> foreignKeyConstraint, OraToSnowContext ctx)
        {
            // The entry's key holds the out-of-line constraint property and its value names the
            // table to alter.
            var ormConstraint = foreignKeyConstraint.Key.Item;
            var constraintDefinition = ormConstraint.Constraint;
            Option<SqlConstraintNameDefinition> constraintName = constraintDefinition.ConstraintNameDefinition;
            // Each recorded constraint must be referential, because this cast throws
            // InvalidCastException for any other kind.
            SqlReferentialConstraintDefinition constraintReference = (SqlReferentialConstraintDefinition)constraintDefinition.TableConstraint;

            OraForeignKeyConstraint outOfLineRefConstraint = Ora.ForeignKeyConstraint(constraintReference, constraintName.GetValueOrDefault(), ormConstraint.State.GetValueOrDefault());
            // Decorations on the original constraint property are copied onto the new constraint
            // node so they stay with it in the emitted ALTER statement.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(outOfLineRefConstraint, foreignKeyConstraint.Key);

            var addConstraint = Ora.AddConstraint(outOfLineRefConstraint);
            // Builds ALTER TABLE on the single table name from the entry, with one ADD CONSTRAINT
            // action, and then wraps it as a terminated script statement.
            var alterTableStatement = Ora.AlterTableStatement(new List<SqlName> { foreignKeyConstraint.Value }, alterTableAction: new List<SqlAlterTableAction>() { addConstraint });
            return OrasEmit.Instance.StatWithTermination(alterTableStatement);
        }


        /// <summary>
        /// Only OrasEmptyStat counts as removable; every other statement kind is kept.
        /// </summary>
        private bool HasToBeRemoved(IScriptStat statement)
        {
            return statement is OrasEmptyStat;
        }
    }
}
