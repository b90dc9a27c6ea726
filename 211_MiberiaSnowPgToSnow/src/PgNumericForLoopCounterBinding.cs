/*
 * Runs as a medium-priority pre-processing visitor over single-name expressions. It marks a name
 * for binding when three things hold: the name sits inside a DML statement, that statement is
 * nested in a FOR loop over a numeric range, and the loop's first variable has the same name,
 * compared case-insensitively. The binding manager has the last word, so a name it reports as one
 * that must not be bound is left alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Constants;
using Miberia.Common.Collections;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.SymbolTable;

namespace Miberia.Snow.PgToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgNumericForLoopCounterBinding : BaseSearchAstDelegate<SqlSingleNameExpr, PgToSnowPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override void Visit(
            SqlSingleNameExpr node,
            PgToSnowPreProcessContext ctx)
        {
            var ancestors = ctx.GetParents();
            if (!ancestors.HasOfType<ISqlDml>(ctx))
            {
                return;
            }
            var srcName = node.GetName(NameFormat.SimpleQualified);
            // Every ancestor is tested, so an enclosing outer range loop also matches, not only
            // the nearest; FOR loops with any other kind of body are ignored.
            if (!ancestors.Any(srcName, 
                (name, parent) => parent is SqlForStatement forStmt && forStmt.ForBody is SqlForRangeBody && forStmt.NameList.Names.First.GetName(NameFormat.SimpleQualified).Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            if (!ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance))
            {
                ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
            }
        }
    }


}
