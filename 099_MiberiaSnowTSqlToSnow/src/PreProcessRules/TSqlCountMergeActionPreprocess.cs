#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// PREPROCESS pass that analyses each <see cref="TSqlSelectBody"/> once,
    /// finds the merge-action count candidate
    /// (<see cref="CountMergeActionPatternCheck"/>), and — when one is found —
    /// attaches the resulting <see cref="MergeActionCountPattern"/> onto the
    /// select body via <see cref="TSqlDecorations.AddMergeActionCountPattern"/>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCountMergeActionPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Shared MEF-supplied checker; this pass only attaches what it reports and keeps no state
        /// of its own.
        /// </summary>
        private readonly CountMergeActionPatternCheck PatternCheck;

        [ImportingConstructor]
        public TSqlCountMergeActionPreprocess(CountMergeActionPatternCheck patternCheck)
        {
            PatternCheck = patternCheck;
        }

        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.Level8; }
        }

        protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // A null pattern means the select body is no merge-action count candidate, so the body
            // is left undecorated.
            var pattern = PatternCheck.GetPattern(node, ctx);
            if (pattern != null)
            {
                // ItemInstance is assumed set in preprocess contexts; the decoration is keyed per
                // script instance.
                TSqlDecorations.AddMergeActionCountPattern(node, pattern, ctx.ItemInstance!);
            }
        }

    }
}
