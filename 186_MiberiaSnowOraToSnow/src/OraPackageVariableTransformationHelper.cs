/*
 * Converts package variables. A single declaration is handed to
 * OraPackageVariablesTransformationUtils together with the imported identifier converter. A
 * collection of package variables becomes a CREATE OR REPLACE TEMPORARY TABLE named after the
 * fixed package name, with one column per variable in collection order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    internal class OraPackageVariableTransformationHelper
    {
        /// <summary>
        /// This converter is imported under the "ProceduralIdentifierConverter" contract and is
        /// used both to fix package names and to transform single declarations.
        /// </summary>
        private readonly IdentifierConverter identifierConverter;
        protected readonly OraDataTypesConversionUtils DataTypesConversionUtils;

        [ImportingConstructor]
        public OraPackageVariableTransformationHelper(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter identifierConverter,
            [Import(AllowDefault = true)] OraDataTypesConversionUtils dataTypesConversionUtils)
        {
            this.identifierConverter = identifierConverter;
            this.DataTypesConversionUtils = dataTypesConversionUtils;
        }

        public ISqlTopLevelStatement Transform(OraPlVariableDeclaration originalNode, OraPlVariableDeclaration node,
            OraToSnowContext ctx, IEwiProcessor ewiProcessor)
        {
            return OraPackageVariablesTransformationUtils.TransformVariableDeclaration(identifierConverter, node, originalNode,
                ctx, ewiProcessor);
        }

        public ISqlTopLevelStatement Transform(PackageVariableCollectionInfo collectionInfo)
        {
            var SqlEmit = AnsiSql.AST.SqlEmit.Instance;
            var packageName = OraPackageVariablesTransformationUtils.FixPackageName(identifierConverter, collectionInfo.Name);
            SequenceBuilder<ISqlTableElement, SqlComma> builder = new SequenceBuilder<ISqlTableElement, SqlComma>();

            foreach (var pacVarDeclaration in collectionInfo.Columns)
            {
                var varTypeSpec = DataTypesConversionUtils?.CreateDataTypeFromOraType(pacVarDeclaration.Type);
                // Each variable name must be an AnsiSql SqlIdent, or this cast throws.
                var varNameText = SqlEmit.SimpleName((AnsiSql.AST.SqlIdent)pacVarDeclaration.Name);
                builder.Add(SqlEmit.ColumnDefinition(varNameText, varTypeSpec));
            }

            var tableElementList = SqlEmit.TableElementList(builder.Build());
            var scope = SqlEmit.TemporaryScope(TempOrTemporaryKeyword.Temporary);
            var startCreateTable = SqlEmit.CreateTableStart(SqlEmit.OrReplace(), scope);
            // The table name is the fixed package name, cast the same way as the column names.
            return SqlEmit.CreateTable(startCreateTable, SqlEmit.SimpleName((AnsiSql.AST.SqlIdent) packageName), null, tableElementList);
        }
    }
}
