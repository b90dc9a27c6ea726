/*
 * Generic base for replacers that mark expressions of type T referring to built-in package custom
 * types with an ItemNotSavedUsingCustomType warning. Subclasses choose which part of T is typed
 * and which name the warning shows. The base resolves that part's type through the context's
 * symbol resolver. It excludes collection and record types known to the describe-type catalog,
 * then asks OraBuiltInPackageUtils whether the remaining type is a built-in custom type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    public abstract class OraBuiltInCustomTypeUsageReplacer<T> : OraSingleReplaceAstDelegate<T, SqlExpr, OraToSnowContext> where T : SqlExpr
    {
        private readonly IOraBuiltInPackageUtils BuiltInPackageUtils;

        [ImportingConstructor]
        protected OraBuiltInCustomTypeUsageReplacer([Import(AllowDefault = true)] IOraBuiltInPackageUtils builtInPackageUtils)
        {
            BuiltInPackageUtils = builtInPackageUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        public abstract SqlExpr GetCustomTypeUsage(T node);
        public abstract string GetCustomTypeUsageName(T node);

        /// <summary>
        /// Determines if the node is applicable to the replacement: if it is a usage of a custom type (builtin package type, which is the default)
        /// </summary>
        protected override bool IsApplicable(T node, OraToSnowContext context)
        {
            // The symbol resolver is passed as a lookup callback, so the type comes from the
            // context's symbols at the usage site.
            SqlSymbolType symbolType = OraTypeSolver.Instance.GetType(GetCustomTypeUsage(node), key => context.SymbolResolver.GetSymbol(key));
            var referencedType = symbolType != null ? symbolType.Name : string.Empty;

            // Collection and record types known to the describe-type catalog are not reported.
            if (OraBuiltInDescribeTypeCatalog.TryGetCollectionElementFields(context.SymbolResolver, referencedType, out _)
                || OraBuiltInDescribeTypeCatalog.TryGetRecordFields(context.SymbolResolver, referencedType, out _))
            {
                return false;
            }

            // Only types that pass the catalog exclusion above reach this built-in package test.
            return OraBuiltInPackageUtils.IsBuiltInPackageCustomType(referencedType, context.SymbolResolver);
        }

        protected override SqlExpr NewNode(T node, OraToSnowContext ctx)
        {
            // The node is decorated in place and returned unchanged, so only a comment below it is
            // added, carrying the name chosen by the subclass.
            T newNode = node;
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.ItemNotSavedUsingCustomType, CommentPos.Below, GetCustomTypeUsageName(node));
            return newNode;
        }
    }
}
