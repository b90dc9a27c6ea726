/*
 * Recognizes DBMS_OUTPUT write calls (PUT_LINE, PUT and NEW_LINE) and checks whether their
 * arguments read only value names. IsOutputWriteCall resolves the package from a dotted name and
 * matches the formatted member against the set. ReadsOnlyValueNames walks the argument list, skips
 * names that form part of a called function's name, and requires every remaining name to pass
 * IsValueName. IsValueName accepts parameters and locals. It also accepts SQLERRM when that
 * resolves to nothing or to a built-in function and no user-defined function or DDL object shares
 * the name.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exposes the one-level compound built-in recognition that decides when
    /// DBMS_OUTPUT.PUT_LINE requires Snowflake output capture instead of regular formatting.
    /// </summary>
    [Export(typeof(IOraDbmsOutputWriteCallRecognizer))]
    public class OraDbmsOutputWriteCallRecognizer : IOraDbmsOutputWriteCallRecognizer
    {
        private static readonly HashSet<string> OutputWriteMembers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DBMS_OUTPUT.PUT_LINE",
            "DBMS_OUTPUT.PUT",
            "DBMS_OUTPUT.NEW_LINE",
        };

        private readonly IOraBuiltInPackageUtils builtInPackageUtils;

        [ImportingConstructor]
        public OraDbmsOutputWriteCallRecognizer(IOraBuiltInPackageUtils builtInPackageUtils)
        {
            this.builtInPackageUtils = builtInPackageUtils;
        }

        public bool IsOutputWriteCall(OraPlProcedureCall call, ISymbolResolverContext ctx)
        {
            // Only dotted names qualify; a bare procedure name returns false.
            if (call.Name is not SqlDotName name)
                return false;

            // The package part is normalized to its built-in package name before the built-in
            // check.
            var packageName = builtInPackageUtils.GetBuiltInPackageName(builtInPackageUtils.GetPackageName(name));
            return builtInPackageUtils.IsBuiltInPkg(packageName, ctx)
                && OutputWriteMembers.Contains(builtInPackageUtils.FormatBuiltInPackageName(name.GetName(NameFormat.Source)));
        }

        public bool ReadsOnlyValueNames<TContext>(OraPlProcedureCall call, TContext ctx)
            where TContext : ISymbolResolverContext, IOraScopeInformationContext
        {
            var argumentList = call.ParameterList.Value;
            // A call with no argument list reads nothing, so it counts as reading only value
            // names.
            if (argumentList is null)
                return true;

            // In UPPER(x), the name UPPER is collected here and skipped below, while x is still
            // checked.
            var calledNames = argumentList.Descendants().OfType<SqlFunctionExpr>()
                .SelectMany(function => function.Name.DescendentCompounds())
                .ToHashSet();

            // Any dotted name, such as rec.field, fails, because only single names can pass.
            return argumentList.Descendants().OfType<SqlExprName>().Where(name => !calledNames.Contains(name)).All(name =>
                name is SqlSingleNameExpr single && IsValueName(single, ctx));
        }

        /// <summary>
        /// This holds only when the context is a Snow Scripting UDF, the call carries the
        /// lowered-in-UDF decoration, and the call is an output write.
        /// </summary>
        public bool IsCommentedOutInSsUdf(OraPlProcedureCall originalCall, OraToSnowContext ctx)
            => ctx.IsUdfUseInSnowScriptUDF
                && Decorations.IsLoweredInSsUdf(originalCall, ctx.ItemInstance)
                && IsOutputWriteCall(originalCall, ctx);

        /// <summary>
        /// Keeps SQLERRM in value position but lets the normal rules translate a declared local/parameter.
        /// </summary>
        public bool IsValueName<TContext>(SqlSingleNameExpr name, TContext ctx)
            where TContext : ISymbolResolverContext, IOraScopeInformationContext
        {
            var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name.GetName(NameFormat.Source)));
            if (symbol is IParameterSymbol or ILocalVariableSymbol)
                return true;

            // A built-in function symbol and a missing symbol are treated alike. Either one lets
            // SQLERRM through unless a user-defined homonym exists.
            return (symbol is null || symbol is IFunctionSymbol { IsBuiltInElement: true })
                && name.Name.Text.Equals("SQLERRM", StringComparison.OrdinalIgnoreCase) && !HasUserDefinedHomonym(name, ctx);
        }

        /// <summary>
        /// Looks for a user-defined homonym first under the bare name, then under the implicit
        /// schema.
        /// </summary>
        private static bool HasUserDefinedHomonym<TContext>(SqlSingleNameExpr name, TContext ctx)
            where TContext : ISymbolResolverContext, IOraScopeInformationContext
        {
            var simpleName = name.GetName(NameFormat.Source);
            if (IsUserDefinedFunction(ctx.SymbolResolver.GetAnyOverload<IFunctionSymbol>(simpleName)))
                return true;

            // With no implicit schema, only the bare-name lookup can find a homonym.
            if (string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
                return false;

            // With implicit schema HR, this looks up "HR.SQLERRM".
            var implicitQualifiedName = $"{ctx.CurrentImplicitSchema}.{simpleName}";
            if (IsUserDefinedFunction(ctx.SymbolResolver.GetAnyOverload<IFunctionSymbol>(implicitQualifiedName)))
                return true;

            // A non-built-in DDL object under the qualified name also counts as a homonym, even
            // when it is not a function.
            return ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(implicitQualifiedName)) is IDdlSymbol { IsBuiltInElement: false };
        }

        private static bool IsUserDefinedFunction(IFunctionSymbol function)
            => function is not null && !function.IsBuiltInElement;
    }
}
