using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.TransformToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateIndexTransformer : TdBaseTransformAstDelegate<ISqlCreateIndex, T12ToJsTransformerContext>
    {
        //high priority so python indeces are applied over all possible
        //we need python indexes because the python library was limiting the
        //use of view and procedures creation
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        /// <summary>
        /// Intentionally empty, so a CREATE INDEX produces nothing in the target output while
        /// Highest priority makes this delegate win over others.
        /// </summary>
        protected override void Transform(ISqlCreateIndex node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
        }
    }
}
