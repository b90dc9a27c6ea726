/*
 * Drops procedure-style calls made on a FORALL collection, of the form coll.METHOD(...), by
 * replacing the statement with an empty query. The delegate applies only to two-part dotted call
 * names, in a procedural context translated to Snowflake Scripting with no procedural object kind,
 * and only when the FORALL pattern identifies the call as a collection property call. It is
 * registered with the lowest priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSForAllDeleteCollectionReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext context)
        {
            // Any call name that is not a dotted name with name parts on both sides makes the
            // delegate inapplicable.
            if (node.Name is not SqlDotName { Left: ISqlName collectionName, Right: ISqlName methodName })
            {
                return false;
            }
            var forallPattern = context.ForAllPattern;
            return context.ProceduralContext.To(ProceduralScope.ProceduralObjectKind.None, TargetLanguages.SnowScript) &&
                forallPattern != null && forallPattern.IsCallingCollectionProperty(collectionName, methodName);
        }

        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            return Sf.EmptyQuery();
        }
    }
}
