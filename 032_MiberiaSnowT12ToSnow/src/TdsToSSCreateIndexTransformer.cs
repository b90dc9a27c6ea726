/*
 * Replaces every script-level CREATE INDEX with an empty SQL null statement. No applicability
 * check is overridden, so the ISqlCreateIndex node type alone selects it. It runs at high
 * priority, unlike the medium-priority script delegates here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Script-level ISqlCreateIndex
    /// </summary>
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSCreateIndexTransformer : TdBaseTransformAstDelegate<ISqlCreateIndex, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.SC_HIGH; }

        protected override void Transform(ISqlCreateIndex node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            // Not supported in Snowflake. Replaced by a null statement
            var commentedNode = Sql.NullStatement();

            target.Add(commentedNode);
        }
    }
}
