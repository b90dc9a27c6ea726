/*
 * Loads a PL/SQL subprogram parameter as a parameter symbol carrying its analysed type, its mode
 * and its default expression. The optional parameter description is read once for the type and
 * again in GetDefaultExpr for the default. When the description is missing, both the data type and
 * the default are null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlParameterLoader : SymbolLoaderDelegate<OraPlParameterDeclaration, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<SymbolData> CreateSymbolData(OraPlParameterDeclaration node, OraSymbolLoaderContext ctx)
        {
            // The name's Value is read without a check, so the parameter name is expected to be
            // present.
            yield return new SymbolData(node.Name.Value.GetName(NameFormat.SimpleQualified));
        }

        protected override ISymbol CreateSymbol(OraPlParameterDeclaration node, OraSymbolLoaderContext ctx, ref SymbolData data)
        {
            var sqlDataType = GetDataType(node.ParameterDescription.Value);
            var dataType = ctx.TypeAnalyzer.CreateType(sqlDataType);
            var mode = node.GetParameterMode();
            var defaultExpr = GetDefaultExpr(node);
            return new ParameterSymbol(data.Key, data.Name, dataType, mode, defaultExpr);
        }

        /// <summary>
        /// The null-conditional passes a missing description on as null, and the second overload
        /// then returns null.
        /// </summary>
        private SqlDataType GetDataType(OraPlParameterDescription parameterDescription)
        {
            return GetDataType(parameterDescription?.DataType);
        }

        /// <summary>
        /// Only a direct data type reference yields a type. Other attribute forms, and null, give
        /// null.
        /// </summary>
        private SqlDataType GetDataType(SqlTypeAttribute dataType)
        {
            return (dataType as OraPlDataTypeAttributeRef)?.DataType;
        }

        private SqlExpr GetDefaultExpr(OraPlParameterDeclaration node)
        {
            var parameterDescription = node.ParameterDescription.Value;
            if (parameterDescription == null)
                return null;

            // Gives null when the description has no DEFAULT expression.
            return parameterDescription.DefaultExpression.Value?.Expression;
        }
    }

}
