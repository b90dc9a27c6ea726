/*
 * Registers, under the "T12->SqlSnow" export contract, a delegate that targets update statements
 * carrying an else-insert option, with a merge statement as its result node type. The rewrite
 * itself comes from the top-level query base class. This class adds two things: the applicability
 * test, and a pre-visit hook that records the update's target name with an optional
 * known-table-names helper before the base logic runs.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUpdateToMergeReplacer : TdBaseTopLevelQueryAstDelegate<TdUpdateStatement, SqlMergeStatement>
    {
        internal readonly IKnownTableNamesHelper KnownTableNamesHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        [ImportingConstructor]
        public TdUpdateToMergeReplacer([Import(AllowDefault = true)] IKnownTableNamesHelper knownTableNamesHelper)
        {
            KnownTableNamesHelper = knownTableNamesHelper;
        }

        protected override void BeforeChildren(TdUpdateStatement node, T12ToSnowReplacerContext ctx)
        {
            // Both null-conditional steps matter: no helper means no call, and a first target that
            // is not a SqlUpdateTargetName passes a null name.
            KnownTableNamesHelper?.AddKnownTableName((node.TargetTable.First as SqlUpdateTargetName)?.NameTarget, ctx);

            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(TdUpdateStatement node, T12ToSnowReplacerContext context)
        {
            // Statements already flagged as errors are left untouched, as are plain updates
            // without an else-insert option.
            return !node.IsError && node.UpdateOptions.Any(x => x is TdUpdateElseInsertOption);
        }
    }
}
