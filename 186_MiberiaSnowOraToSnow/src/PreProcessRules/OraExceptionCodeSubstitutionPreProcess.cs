/*
 * Assigns replacement exception codes to raise_application_error calls whose code falls outside
 * what SnowflakeExceptionCodeRange supports, and records each replacement as a decoration on the
 * call. It runs on each procedural source body before its children are visited and collects every
 * qualifying call beneath that body. Each distinct unsupported code gets one substitute. Every
 * substitute joins the set of used codes, so later picks are made against it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using SqlName = Miberia.AnsiSql.AST.SqlName;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraExceptionCodeSubstitutionPreProcess : BaseSearchAstDelegate<OraPlProceduralSourceBody, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraPlProceduralSourceBody node, OraPreprocessContext ctx)
        {
            // Reads the first argument of each call as a code. A call whose code can't be read
            // keeps valid false and is ignored by both steps below.
            var raiseApplicationErrors = node.DescendentCompounds()
                .OfType<OraPlProcedureCall>()
                .Where(IsRaiseApplicationError)
                .Select(call => (call, valid: OraExceptionCodeUtils.TryReadExceptionCode(GetExceptionCodeExpr(call), out int code), code))
                .ToList();

            // Every readable code counts as used, supported or not, so the set passed to
            // SubstituteFor holds all codes that appear in the body.
            var usedCodes = raiseApplicationErrors.Where(raise => raise.valid)
                .Select(raise => raise.code)
                .ToHashSet();

            // Caches the substitute by original code, so two calls that raise the same unsupported
            // code get the same replacement.
            var substituteCodes = new Dictionary<int, int>();
            foreach (var raise in raiseApplicationErrors.Where(raise => raise.valid && !SnowflakeExceptionCodeRange.IsSupported(raise.code)))
            {
                if (!substituteCodes.TryGetValue(raise.code, out int substituteCode))
                {
                    substituteCode = OraExceptionCodeUtils.SubstituteFor(raise.code, usedCodes);
                    substituteCodes[raise.code] = substituteCode;
                    // Adding the new code means the next, different unsupported code is chosen
                    // against a set that already holds this substitute.
                    usedCodes.Add(substituteCode);
                }

                // Runs for every call with an unsupported code, repeats included. Repeats reuse
                // the cached substitute.
                OraDecorations.SetSubstitutedExceptionCode(raise.call, ctx.ItemInstance, substituteCode);
            }

            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Requiring at least two arguments means GetExceptionCodeExpr can index Arguments[0]
        /// without a range check.
        /// </summary>
        private static bool IsRaiseApplicationError(OraPlProcedureCall call)
        {
            return call.Name.GetName().Equals(
                       "raise_application_error",
                       System.StringComparison.OrdinalIgnoreCase)
                   && call.ParameterList.HasValue
                   && call.ParameterList.Value.Arguments.Count >= 2;
        }

        private static SqlExpr GetExceptionCodeExpr(OraPlProcedureCall call)
        {
            // If the first argument is not a SqlArgument, null is handed to TryReadExceptionCode.
            return call.ParameterList.Value.Arguments[0] is SqlArgument argument ? argument.Expr : null;
        }
    }
}
