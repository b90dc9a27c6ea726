/*
 * Runs as an exported preprocess rule on each cast node. When the cast sits inside an INSERT ...
 * VALUES that the context asks to convert, and TSqlDateCastShape accepts the cast, the rule sets
 * the context flag that marks the owning insert as holding queries.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertValuesDateCastPreprocess : BaseSearchAstDelegate<SqlCastSpecification, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlCastSpecification node, TSqlPreProcessContext ctx)
        {
            // A null context ends the visit. Once the flag is set, later casts in the same insert
            // do nothing.
            if (ctx == null
                || !ctx.IsInsideInsertIntoValues
                || ctx.IsInsertIntoValuesWithQueries
                || !ctx.ConvertsDateCastToPackedDateProbe
                || !TSqlDateCastShape.ConvertsToPackedDateProbe(node))
            {
                return;
            }

            var owner = ctx.GetParents().FirstOfType<TSqlInsertIntoValues>(ctx);
            // An owning insert that holds a default value stays unflagged, as does a cast with no
            // enclosing TSqlInsertIntoValues.
            if (owner != null && !TSqlDateCastShape.HoldsDefaultValue(owner))
            {
                ctx.IsInsertIntoValuesWithQueries = true;
            }
        }
    }
}
