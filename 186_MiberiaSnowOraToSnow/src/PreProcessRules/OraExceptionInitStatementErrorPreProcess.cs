using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using SqlName = Miberia.AnsiSql.AST.SqlName;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraExceptionInitStatementErrorPreProcess : BaseSearchAstDelegate<OraPlProceduralSourceBody, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraPlProceduralSourceBody node, OraPreprocessContext ctx)
        {
            PlanStatementErrorRewrite(node, ctx);

            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Public so that other rules can call it. snowScriptContextEstablished lets a caller
        /// proceed even when ctx itself is not migrating.
        /// </summary>
        public static void PlanGetLineNoDataFoundRewrite(
            OraPlBody body,
            OraPreprocessContext ctx,
            bool snowScriptContextEstablished = false)
        {
            // Because && binds tighter than ||, this returns when neither flag is set, or when the
            // body has no exception handler clause.
            if (!ctx.ShouldMigrateToSnowScript && !snowScriptContextEstablished ||
                !body.ExceptionHandlerClause.HasValue)
            {
                return;
            }

            foreach (var handler in body.ExceptionHandlerClause.Value.ExceptionHandlers.Where(IsNoDataFoundHandler))
            {
                // Every handler accepted by IsNoDataFoundHandler gets the same code, -20013.
                OraDecorations.SetStatementErrorHandlerCode(handler, ctx.ItemInstance, -20013);
            }
        }

        private void PlanStatementErrorRewrite(OraPlProceduralSourceBody node, OraPreprocessContext ctx)
        {
            if (!ctx.ShouldMigrateToSnowScript || node is not OraPlProcedureDeclareSectionBody body)
            {
                return;
            }

            // Covers both a missing handler clause and a clause with no handlers.
            if (body.Body.ExceptionHandlerClause.Value is not { } section || !section.ExceptionHandlers.Any())
            {
                return;
            }

            if (body.DeclareSection.Value is not SqlDeclareStatement declareStatement ||
                declareStatement.Value.Value is not SqlDeclarationItemList declarationList)
            {
                return;
            }

            var mappedCodes = ReadMappedCodes(declarationList);
            if (mappedCodes.Count == 0)
            {
                return;
            }

            var plannedHandlers = new List<(SqlExceptionHandler handler, string name, int code)>();
            foreach (var handler in section.ExceptionHandlers)
            {
                var selector = ReadSelectorName(handler);
                // Returns from the whole method instead of skipping the handler. One handler that
                // catches several exceptions, or a name with no mapped code, cancels the rewrite
                // for all handlers.
                if (selector is null || !mappedCodes.TryGetValue(selector, out var code))
                {
                    return;
                }

                plannedHandlers.Add((handler, selector, code));
            }

            // Ignores case, matching the comparers in ReadMappedCodes.
            var plannedNames = plannedHandlers.Select(planned => planned.name).ToHashSet(StringComparer.OrdinalIgnoreCase);
            // A handler that reads SQLCODE or SQLERRM, or any use of a planned name outside the
            // handler selectors (such as RAISE err in the body), still needs the original
            // exception. In either case the rewrite is abandoned.
            if (ReadsOracleErrorState(section) || IsNameUsedBeyondSelector(body, section, declarationList, plannedNames))
            {
                return;
            }

            // Decorations are written only after every check has passed.
            foreach (var planned in plannedHandlers)
            {
                OraDecorations.SetStatementErrorHandlerCode(planned.handler, ctx.ItemInstance, planned.code);
            }

            foreach (var item in declarationList.List.Where(
                         item => IsSupersededItem(item, plannedNames)))
            {
                OraDecorations.SetStatementErrorDeclaration(item, ctx.ItemInstance, true);
            }
        }

        private static Dictionary<string, int> ReadMappedCodes(SqlDeclarationItemList declarationList)
        {
            var declaredNames = declarationList.List
                .Select(item => item.Item)
                .OfType<OraPlExceptionDeclaration>()
                .Select(declaration => ReadName(declaration.ExceptionName))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            var mappedCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var pragma in declarationList.List
                         .Select(item => item.Item)
                         .OfType<OraPlPragmaExceptionInit>())
            {
                if (pragma.ExceptionName is null)
                {
                    continue;
                }

                var name = ReadName(pragma.ExceptionName);
                if (declaredNames.Contains(name) &&
                    OraExceptionCodeUtils.TryReadExceptionCode(pragma.ErrorCode, out var oracleCode) &&
                    OraStatementErrorCodes.TryGetSnowflakeCode(oracleCode, out var snowflakeCode))
                {
                    mappedCodes[name] = snowflakeCode;
                }
            }

            return mappedCodes;
        }

        private static string ReadSelectorName(SqlExceptionHandler handler)
        {
            // Yields a name only for a handler with one condition, no additional exceptions and a
            // plain name. Anything else gives null, which aborts the plan.
            return handler.Condition.Count == 1 &&
                   handler.Condition.First is SqlExceptionOrSequence condition &&
                   !condition.AdditionalExceptions.Any() &&
                   condition.Exception is SqlName selector
                ? ReadName(selector)
                : null;
        }

        private static bool ReadsOracleErrorState(SqlExceptionHandlerSection section)
        {
            // Scans identifiers in the statements of every handler, not only one handler.
            return section.ExceptionHandlers.SelectMany(handler => handler.Statements)
                .OfType<ICompound>()
                .SelectMany(IdentifiersIn)
                .Any(identifier => identifier.Equals("SQLCODE", StringComparison.OrdinalIgnoreCase) ||
                                   identifier.Equals("SQLERRM", StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsNameUsedBeyondSelector(
            OraPlProcedureDeclareSectionBody body,
            SqlExceptionHandlerSection section,
            SqlDeclarationItemList declarationList,
            ISet<string> plannedNames)
        {
            // Handler conditions are not among these roots, so a selector does not count as a use.
            // Superseded items are left out because they necessarily contain the names.
            var remainingRoots = body.Body.Stats.OfType<ICompound>()
                .Concat(section.ExceptionHandlers.SelectMany(handler => handler.Statements).OfType<ICompound>())
                .Concat(declarationList.List
                    .Where(item => !IsSupersededItem(item, plannedNames))
                    .OfType<ICompound>());

            // plannedNames ignores case, so Contains matches a name in any casing.
            return remainingRoots.SelectMany(IdentifiersIn).Any(plannedNames.Contains);
        }

        private static bool IsSupersededItem(SqlDeclarationItemWithSemiColon item, ISet<string> plannedNames)
        {
            return item.Item switch
            {
                OraPlExceptionDeclaration declaration => plannedNames.Contains(ReadName(declaration.ExceptionName)),
                OraPlPragmaExceptionInit pragma => pragma.ExceptionName is not null && plannedNames.Contains(ReadName(pragma.ExceptionName)),
                _ => false
            };
        }

        private static IEnumerable<string> IdentifiersIn(ICompound root)
        {
            // Strips quotes the same way ReadName does, so identifiers compare on the same form as
            // declared names.
            return root.Descendants().OfType<SqlIdent>()
                .Select(identifier => NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(identifier.Text));
        }

        private static string ReadName(SqlName name)
        {
            return NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(name.GetName());
        }

        private static bool IsNoDataFoundHandler(SqlExceptionHandler handler)
        {
            // Accepts a single plain exception that is either a SqlExceptionNotFound node or a
            // name recognised by OraNoDataFoundSourceRules.
            return handler.Condition.Count == 1 &&
                   handler.Condition.First is SqlExceptionOrSequence condition &&
                   !condition.AdditionalExceptions.Any() &&
                   (condition.Exception is SqlExceptionNotFound ||
                    condition.Exception is SqlName errorCode &&
                    OraNoDataFoundSourceRules.IsNoDataFoundIdentifier(errorCode));
        }
    }
}
