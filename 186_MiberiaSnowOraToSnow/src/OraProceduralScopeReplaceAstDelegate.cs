/*
 * Wraps each Oracle procedural object replacement in setup and teardown of shared OraToSnowContext
 * state. BeforeChildren and AfterChildren bracket the children with the resolver schema, a local
 * cursor name scope and the invoker-rights flag. The sealed ReplaceTopLevel routes to
 * ReplaceProceduralScope and resets per-routine state afterwards. Nodes inside a CREATE PACKAGE
 * get the embedded code unit state handler.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using System;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraProceduralScopeReplaceAstDelegate<TDelegator, TResult>
        : OraTopLevelObjectReplaceAstDelegate<TDelegator, TResult>
        where TDelegator: class, ICompound where TResult : class, ICompound
    {
        /// <summary>
        /// Imported with AllowDefault, so it is null when no "Embedded" export exists.
        /// </summary>
        private readonly ISqlCodeUnitStateHandler embeddedUnitStateHandler;

        [ImportingConstructor]
        protected OraProceduralScopeReplaceAstDelegate(
            [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler)
        {
            this.embeddedUnitStateHandler = embeddedUnitStateHandler;
        }

        protected override ISqlCodeUnitStateHandler CodeUnitStateHandler(
            TDelegator node, OraToSnowContext ctx)
        {
            // A routine with an OraCreatePackage ancestor uses the embedded handler; a standalone
            // one falls back to the base handler.
            if (ctx.GetParents().HasOfType<OraCreatePackage>(ctx))
                return embeddedUnitStateHandler;
            return base.CodeUnitStateHandler(node, ctx);
        }

        /// <summary>
        /// Subclasses do the actual rewrite here; the out result and return value pass straight
        /// back through ReplaceTopLevel.
        /// </summary>
        protected abstract bool ReplaceProceduralScope(TDelegator node, OraToSnowContext ctx, out TResult result);

        protected sealed override bool ReplaceTopLevel(TDelegator node, OraToSnowContext ctx, out TResult result)
        {
            // The finally block runs even when ReplaceProceduralScope throws, so a failed routine
            // does not leave its names or cursors for the next one.
            try
            {
                return ReplaceProceduralScope(node, ctx, out result);   
            }
            finally
            {
                // Clears the procedure name, argument symbols and cursor bind lists. This stops a
                // later routine from resolving against this routine's parameters or cursors.
                // A package specification's or body's own declarations (a hoisted type, a package
                // cursor) keep its context for the declarations after them.
                if (!ctx.ProceduralContext.Is(Miberia.Snow.Common.ProceduralScope.ProceduralObjectKind.PackageSpecification)
                    && !ctx.ProceduralContext.Is(Miberia.Snow.Common.ProceduralScope.ProceduralObjectKind.PackageBody))
                    ctx.ProceduralContext.Clean();
                ctx.ProcedureOrFunctionName = string.Empty;
                ctx.ArgumentSymbols = Array.Empty<IParameterSymbol>();
                ctx.CursorBindLists.Clear();
            }
        }

        protected override void BeforeChildren(TDelegator node, OraToSnowContext ctx)
        {
            // Unqualified names in the body resolve against the current implicit schema until
            // AfterChildren empties it.
            ctx.SymbolResolver.CurrentSchema = ctx.CurrentImplicitSchema;
            // Each routine gets its own case-insensitive cursor name set; AfterChildren pops it,
            // so the push and pop must stay paired.
            ctx.LocalCursorNameScopes.Push(new HashSet<string>(StringComparer.OrdinalIgnoreCase));

            if (node is SqlCreateProcedure createProcedure)
            {
                ctx.EnclosingRoutineUsesInvokerRights =
                    OraToSnowTransformationUtils.UsesInvokerRights(createProcedure.RoutineCharacteristics);
                // A procedure is done here; only functions reach the check below, which reads
                // Specs instead of RoutineCharacteristics.
                return;
            }

            if (node is SqlCreateFunction createFunction)
                ctx.EnclosingRoutineUsesInvokerRights =
                    OraToSnowTransformationUtils.UsesInvokerRights(createFunction.Specs);
        }

        protected override void AfterChildren(TDelegator node, OraToSnowContext ctx)
        {
            ctx.SymbolResolver.CurrentSchema = string.Empty;
            ctx.LocalCursorNameScopes.Pop();
            // Only procedures and functions set the flag, so only they clear it; other node kinds
            // leave it untouched.
            if (node is SqlCreateProcedure || node is SqlCreateFunction)
                ctx.EnclosingRoutineUsesInvokerRights = false;
        }
    }
}
