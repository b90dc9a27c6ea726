/*
 * Runs the replacers registered under the "T12->SqlSnow" contract, breadth-first, using the
 * T12ToSnowReplacerContext fixed at construction. Each Execute overload fetches the replacer again
 * from that context's TransformationVisitors. The builder overload runs over the whole builder, or
 * over its root node when a parent context is supplied. ExecuteAndReportEwis first transforms and
 * then prints the EWI report over the same tree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.Snow.Constants;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    public class T12ToSnowOrchestrator
    {
        private readonly T12ToSnowReplacerContext ctx;
        public T12ToSnowOrchestrator(T12ToSnowReplacerContext ctx)
        {            
            this.ctx = ctx;
        }

        public bool Execute(Zenletia.Common.AST.AstSourceBuilder sourceInstance, IContextItem parentContext = null)
        {
            var replacer = ctx.TransformationVisitors.GetReplacer<T12ToSnowReplacerContext>(
                "T12->SqlSnow", Zenletia.Common.Visitor.Traversal.BreadthFirst);
            // With a parent context, the replacer works on the root node and links it to that
            // parent; without one, the builder itself is transformed, with true as the third
            // argument.
            if (parentContext != null)
            {
                IAst root = sourceInstance.Root;
                return replacer.Execute(ref root, ctx, parentContext);
            }
            return replacer.Execute(sourceInstance, ctx, true);
        }

        public bool Execute(ref IAst compound, IContextItem parentContext = null)
        {
            var replacer = ctx.TransformationVisitors.GetReplacer<T12ToSnowReplacerContext>(
                "T12->SqlSnow", Zenletia.Common.Visitor.Traversal.BreadthFirst);
            return replacer.Execute(ref compound, ctx, parentContext);


        }

        public bool ExecuteAndReportEwis(ref IAst compound, IContextItem parentContext = null, bool isSubTraversal = false)
        {
            bool result = Execute(ref compound, parentContext);
            EwisReporterPrinter reporter = new EwisReporterPrinter(ctx, isSubTraversal);
            // The non-short-circuit | makes the report run even when the transform returns false,
            // and the result is true if either step is true (false | true gives true).
            return result | reporter.ReportPrintEwis(ref compound);
        }
    }
}
