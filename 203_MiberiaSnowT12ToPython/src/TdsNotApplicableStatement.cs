/*
 * Acts as a catch-all for compound nodes. Each node is written out as a comment that holds a
 * ParsingError issue marker and the node's pretty-printed source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    ///The lowest priority level so this doesn't check the tree before other delegates
    /// </summary> 
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsNotApplicableStatement : TdBaseTransformAstDelegate<TdsCompound, T12ToPythonContext>
    {
        /// <summary>
        /// This priority is what lets other delegates see a node before this one does.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;
        protected override bool IsApplicable(TdsCompound delegator, T12ToPythonContext context)
        {
            // Error nodes, IBteqAst nodes and expressions are excluded. Every other compound node
            // qualifies.
            return !delegator.IsError && !(delegator is IBteqAst) && !(delegator is TdsExpr);
        }

        protected override void Transform(TdsCompound node, IBuilderSlot target, T12ToPythonContext ctx)
        {
           // The layout matches TdsHeadingTransformer: the marker line, a newline, then the
           // original text printed by NodePrinter.
           var pyComments = Utilities.CreateComments(EwiProcessor.ProcessEWI(node, ctx, Issues.IssueName.ParsingError, false, string.Empty) + "\n" 
                        + Common.NodePrinter.PrettyPrint(node));
           TargetUtils.Add(target, pyComments);
        }
    }
}
