/*
 * Moves arguments of hoisting built-in package calls into local variables when an argument reads
 * an exception-context or loop-variable name. The hoisting set holds only HTP.PRINT. IsHoistedCall
 * decides whether a call qualifies: the target must be Snow Scripting, the context must be able to
 * register variables, and the call must not be in a FORALL error-logging handler. For each
 * qualifying argument, HoistArguments picks an unused name, registers it as a VARCHAR package
 * variable and emits an assignment. It then rebuilds the call with a host-parameter reference in
 * that argument's place. The assignments must run before the returned call, because the call reads
 * the variables they set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class OraBuiltInPackageCallArgumentHoistUtils
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Combined with the member name and a counter, this gives names such as PRINT_ARG_1.
        /// </summary>
        private const string HoistedArgumentSuffix = "_ARG_";
        private static readonly HashSet<string> HoistingBuiltInPackages = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "HTP.PRINT"
        };

        public static bool IsHoistingBuiltInPackageCall(OraPlProcedureCall call, ISymbolResolverContext ctx, IOraBuiltInPackageUtils builtInPackageUtils)
        {
            if (call.Name == null)
                return false;

            var packageName = builtInPackageUtils.GetPackageName(call.GetName());

            if (!builtInPackageUtils.IsBuiltInPkg(packageName, ctx))
                return false;

            // Membership is tested on the formatted full name and ignores case.
            var packageFunctionName = builtInPackageUtils.FormatBuiltInPackageName(call.Name.GetName(NameFormat.Source));
            return HoistingBuiltInPackages.Contains(packageFunctionName);
        }

        public static bool IsSupportedCallSite(
            OraPlProcedureCall originalCall,
            OraToSnowContext ctx,
            IOraBuiltInPackageUtils builtInPackageUtils)
        {
            // Calls outside the hoisting set are supported at any call site; only hoisting calls
            // are restricted here.
            if (!IsHoistingBuiltInPackageCall(originalCall, ctx, builtInPackageUtils))
                return true;

            // Hoisting calls are rejected inside anonymous blocks and where preprocessing flagged
            // an unsupported cursor-loop record call.
            return !ctx.IsAnonymousBlock()
                && !OraDecorations.GetUnsupportedCursorLoopRecordCall(originalCall, ctx.ItemInstance);
        }

        public static bool IsHoistedCall(
            OraPlProcedureCall originalCall,
            OraToSnowContext ctx,
            IOraBuiltInPackageUtils builtInPackageUtils)
        {
            // Each of these conditions rules out hoisting. Without a UDF manager or a variable map
            // there is nowhere to declare the new locals.
            if (!ctx.IsSnowScriptTarget()
                || ctx.UdfManager is null
                || ctx.PackageVariablesToBeDeclared is null
                || ctx.InForAllErrorLoggingHandler
                || IsConsumedForAllErrorLoggingHandler(ctx))
                return false;

            var arguments = originalCall.ParameterList.Value?.Arguments;
            // At least one argument must read a procedural-only name; otherwise the call is left
            // for normal conversion.
            return arguments is not null
                && IsHoistingBuiltInPackageCall(originalCall, ctx, builtInPackageUtils)
                && IsSupportedCallSite(originalCall, ctx, builtInPackageUtils)
                && arguments.Any(argument => ReadsProceduralOnlyName(argument, ctx.ItemInstance));
        }

        public static OraPlProcedureCall HoistArguments(
            OraPlProcedureCall originalCall,
            OraPlProcedureCall call,
            string formattedName,
            OraToSnowContext ctx,
            out List<SqlStat> assignments)
        {
            assignments = new List<SqlStat>();

            var originalArguments = originalCall.ParameterList.Value?.Arguments;
            var callArguments = call.ParameterList.Value?.Arguments;
            // Arguments are paired by position. If either list is missing or the counts differ,
            // the converted call comes back untouched and assignments stays empty.
            if (originalArguments is null || callArguments is null || originalArguments.Count != callArguments.Count)
                return call;

            // For "HTP.PRINT" the prefix is "PRINT_ARG_". A name without a dot is kept whole,
            // because LastIndexOf returns -1.
            var baseNamePrefix = formattedName.Substring(formattedName.LastIndexOf('.') + 1) + HoistedArgumentSuffix;
            var arguments = new List<SqlArgumentBase>();
            for (int i = 0; i < callArguments.Count; i++)
            {
                var callArgument = callArguments[i];
                // The decoration is read from the original argument, but the hoisted expression
                // comes from the already converted argument.
                var expression = ReadsProceduralOnlyName(originalArguments[i], ctx.ItemInstance)
                    ? GetArgumentExpression(callArgument)
                    : null;
                if (expression is null)
                {
                    arguments.Add(callArgument);
                    continue;
                }

                var localName = GetFreeLocalName(baseNamePrefix, ctx);
                IType type = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), null);
                // The variable is registered in the context so it gets declared; its type is
                // always VARCHAR whatever the expression's type.
                ctx.PackageVariablesToBeDeclared.AddSafe(localName, type);

                assignments.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(localName), expression)));

                var hostParameter = Sql.HostParameterName(Sql.SingleNameExpr(localName));
                // A named argument keeps its parameter name, so only its value changes to the host
                // parameter.
                if (callArgument is SqlNamedArgument namedArgument)
                    arguments.Add(Sql.NamedArgument(namedArgument.ParameterName, hostParameter));
                else
                    arguments.Add(Sql.Argument(hostParameter));
            }

            // The result is a copy of the converted call with only the argument list replaced.
            return call.Copy(null, Sql.ArgumentList(arguments), null, ctx);
        }

        private static bool ReadsProceduralOnlyName(SqlArgumentBase argument, IDecorable instance)
            => OraDecorations.GetExceptionContextCallArgument(argument, instance)
                || OraDecorations.GetLoopVariableCallArgument(argument, instance);

        /// <summary>
        /// Named arguments expose their expression directly; other argument kinds go through the
        /// shared extraction helper.
        /// </summary>
        private static SqlExpr GetArgumentExpression(SqlArgumentBase argument)
        {
            if (argument is SqlNamedArgument named)
                return named.Expr;
            return FunctionArgumentUtils.GetExpression(argument);
        }

        private static string GetFreeLocalName(string namePrefix, OraToSnowContext ctx)
        {
            // Counting starts at the number of variables already registered plus one. With 3
            // registered, the first candidate is PRINT_ARG_4. The counter climbs while the name is
            // taken in the pending declarations or known to the symbol resolver.
            var index = ctx.PackageVariablesToBeDeclared.Count + 1;
            var candidate = $"{namePrefix}{index}";
            while (ctx.PackageVariablesToBeDeclared.ContainsKey(candidate) ||
                ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(candidate)) is not null)
            {
                index++;
                candidate = $"{namePrefix}{index}";
            }
            return candidate;
        }

        private static bool IsConsumedForAllErrorLoggingHandler(OraToSnowContext ctx)
        {
            // Only the nearest enclosing exception handler section is checked for the FORALL
            // error-logging decoration.
            var handler = ctx.GetParents().FirstOfType<SqlExceptionHandlerSection>(ctx);
            return handler is not null && OraDecorations.IsForAllErrorLoggingHandler(handler, ctx.ItemInstance);
        }
    }
}
