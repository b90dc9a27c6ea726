using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.Transformers;
using Miberia.Snow.T12ToSnow;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Common.NodeCommentsUtils;

namespace Miberia.Snow.T12ToPython
{
    [Export(ExtensionName.ScriptToPython, typeof(IExtensibleAstDelegate))]
    public class TdDefaultTransformationToPy : BaseDefaultTransformationTransformer<T12ToPythonContext>
    {
        /// <summary>
        /// A Python None literal stands in for the default value, carrying over the comments that
        /// were on the replaced node (a literal of its own: comments put on the shared PyLiteral.None
        /// would print before every None of the run).
        /// </summary>
        protected override ICompound CreateDefaultPlaceholderNode(Dictionary<CommentPos, List<IComment>> comments)
            => PyEmit.Instance.SimpleLiteralExpr(PyEmit.Instance.Literal(LiteralValue.None)).AddOriginalComments(comments);

        /// <summary>
        /// The check is made against the functional-equivalent table kept for Python conversion.
        /// </summary>
        protected override bool NodeIsFunctionalEquivalent(Compound node, T12ToPythonContext ctx)
            => TdsFunctionalEquivalentNodes.TdsToPy.Contains(node.GetType().Name);
    }
}
