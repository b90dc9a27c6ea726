/*
 * Resolves an expression's type through OraTypeSolver, using symbols from the context's resolver,
 * and reports the element domain of the hoisted package subtype that type names. It returns true
 * only when the name resolves as a hoisted subtype, its facts yield an element domain, and that
 * domain is supported.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public static class OraPackageScalarSubtypeDomainHelper
    {
        public static bool TryGetVariableDomain(SqlExpr typedExpr, OraToSnowContext ctx, out OraPackageTypeDomain domain)
        {
            // An Unsupported placeholder is assigned first so the out value is defined on every
            // false path.
            domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);

            var type = OraTypeSolver.Instance.GetType(
                typedExpr,
                key => ctx.SymbolResolver.GetSymbol(key));

            // Subtypes whose access kind is OraRowTypeAccessSymbol are excluded before any name
            // lookup.
            if (type is ISubtypeSymbol { AccessKind: OraRowTypeAccessSymbol })
            {
                return false;
            }

            var subtypeName = type switch
            {
                ISubtypeSymbol subtype => subtype.Name,
                SqlUserDefinedSymbolType userDefined => userDefined.Name,
                _ => null
            };

            // Types other than a subtype or user-defined symbol type give a null name, and so do
            // empty names. Either way the method ends here.
            if (string.IsNullOrEmpty(subtypeName))
            {
                return false;
            }

            // The chain short-circuits, and domain may still hold the value from
            // TryGetElementDomain when false is returned because IsSupported failed.
            return OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                       subtypeName,
                       ctx,
                       out _,
                       out var facts)
                   && facts.TryGetElementDomain(out domain)
                   && domain.IsSupported;
        }
    }
}
