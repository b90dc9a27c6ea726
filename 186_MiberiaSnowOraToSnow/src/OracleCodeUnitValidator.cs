/*
 * Oracle rules for classifying code units during assessment. They decide which top-level types
 * count as procedures, which nodes count as top-level or as declarations embedded in a package,
 * and how database names are formatted. Package context comes from
 * OraToSnowContext.CurrentPackageName. Names are shaped by the nested formatter, which fills
 * missing schema, package or name parts with placeholders.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Assessment.ISqlCodeUnitValidator;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class OracleCodeUnitValidator : CodeUnitValidator
    {
        [ImportingConstructor]
        public OracleCodeUnitValidator(
            IDependencyGraph dependencyGraph,
            [Import("Oracle")] IObjectDefinition objectDefinition)
            : base(dependencyGraph, objectDefinition, new OracleQualifiedNameFormatter())
        {
        }

        /// <summary>
        /// Packages are grouped together with procedures here.
        /// </summary>
        public override bool IsCurrentObjectProcedure(TopLevelType type)
        {
            return type == TopLevelType.Procedure || type == TopLevelType.Package;
        }

        public override bool ShouldCountAsTopLevel(Zenletia.Common.AST.ICompound node, ISnowReportContext ctx)
        {
            return node is OraPlFunctionDefinition ||
                   node is OraPlProcedureDefinition ||
                base.ShouldCountAsTopLevel(node, ctx);
        }

        /// <summary>
        /// For embedded top-level object detection,
        /// checks that the node lies inside a package and then
        /// checks the node's kind
        /// </summary>
        public override bool ShouldCountAsEmbedded(Zenletia.Common.AST.ICompound node, ISnowReportContext ctx)
        {
            // A package creation node itself never counts as embedded. Other nodes count only when
            // the context is an OraToSnowContext with a non-empty current package and the node is
            // one of the embeddable declaration kinds.
            return node is not OraCreatePackage &&
                ctx is OraToSnowContext oraCtx &&
                !string.IsNullOrEmpty(oraCtx.CurrentPackageName) &&
                ShouldCountAsEmbedded(node);
        }

        /// <summary>
        /// Checks whether the node is a declaration that can be embedded in a package
        /// </summary>
        private bool ShouldCountAsEmbedded(Zenletia.Common.AST.ICompound node)
        {
            return node is OraPlCursorDefinition ||
                node is OraPlCursorDeclaration ||
                node is OraPlVariableDeclaration ||
                node is OraPlConstantDeclaration ||
                node is OraPlExceptionDeclaration ||
                node is OraPlTypeDefinition ||
                node is OraPlFunctionDefinition ||
                node is OraPlProcedureDefinition ||
                node is OraPlPragma ;
        }

        protected override string GetDatabaseName(string objectDbName, ISnowReportContext ctx)
        {
            if (ctx is not OraToSnowContext oraCtx)
            {
                return base.GetDatabaseName(objectDbName, ctx);
            }

            // "{0}" keeps the name plain outside a package, or when the name equals the package
            // name ignoring case; otherwise "{0:P}" asks the formatter to place it inside a
            // package.
            var format = string.IsNullOrEmpty(oraCtx.CurrentPackageName) || oraCtx.CurrentPackageName.Equals(objectDbName, StringComparison.OrdinalIgnoreCase) ? "{0}" : "{0:P}";
            return string.Format(NameFormatter, format, objectDbName);
        }

        protected class OracleQualifiedNameFormatter : QualifiedNameFormatter
        {
            private const string PACKAGEFORMAT = "P";
            /// <summary>
            /// QualifiedName and SimpleName are name-list sizes, while the three Index constants
            /// pick positions in either the name list or DbmsObjectHierarchy.
            /// </summary>
            private const int QualifiedName = 2;
            private const int SimpleName = 1;
            private const int SchemaIndex = 0;
            private const int PackageIndex = 1;
            private const int NameIndex = 2;

            internal OracleQualifiedNameFormatter()
            {
                
            }

            protected override List<string> DbmsObjectHierarchy => ["<NoDB>", "<NoSchema>", "<NoPackage>"];

            protected override string GetFormattedObjectDBName(List<string> objectDBNames, string format)
            {
                // Traced cases: ["X"] with "P" gives "<NoDB>.<NoSchema>.X"; ["S","X"] with "P"
                // gives "<NoDB>.S.X"; ["X"] without it gives "<NoDB>.X.<NoPackage>"; ["S","P"]
                // without it gives "S.P.<NoPackage>"; a null format takes the plain cases, and any
                // other count is joined as it is.
                return objectDBNames.Count switch
                {
                    SimpleName when format?.Equals(PACKAGEFORMAT) == true => string.Join(".", [DbmsObjectHierarchy[SchemaIndex], DbmsObjectHierarchy[PackageIndex], objectDBNames[SchemaIndex]]),
                    QualifiedName when format?.Equals(PACKAGEFORMAT) == true => string.Join(".", [DbmsObjectHierarchy[SchemaIndex], objectDBNames[SchemaIndex], objectDBNames[PackageIndex]]),
                    SimpleName => string.Join(".", [DbmsObjectHierarchy[SchemaIndex], objectDBNames[SchemaIndex], DbmsObjectHierarchy[NameIndex]]),
                    QualifiedName => string.Join(".", [objectDBNames[SchemaIndex], objectDBNames[PackageIndex], DbmsObjectHierarchy[NameIndex]]),
                    _ => string.Join(".", objectDBNames),
                };
            }
        }
    }
}
