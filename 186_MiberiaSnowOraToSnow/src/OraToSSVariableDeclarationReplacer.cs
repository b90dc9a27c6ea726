/*
 * Rewrites PL variable declarations into local variable declarations by choosing the data type,
 * building the initializer and attaching issue decorations. NewNode first checks for a DBMS_SQL
 * cursor-handle rewrite. Otherwise it takes the type from the attribute reference: built-in
 * package collections and dense collections become arrays, other collections become objects, and
 * custom types that are missing from the input or are ambiguous function scalar record references
 * get issues. GenerateAssignExpression may rewrite character-string initializers as embedded
 * dynamic SQL and registers the variable for dynamic SQL tracking. After that, a ROWID insert
 * capture can switch the type to a UUID and drop the initializer, and a loop index rename can
 * replace the names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow{
    /// <summary>
    /// Replacer for pl variable declaration to define the type.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSVariableDeclarationReplacer : OraToSSSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlDeclarationItem, OraToSnowContext>
    {
        /// <summary>
        /// Supplies the EnableRowIdConversion switch that IsRowIdInsertCaptureVariable reads first.
        /// </summary>
        private readonly OraConversionService conversionService;
        /// <summary>
        /// Asked, with the resolved local variable symbol, whether a ROWID insert capture was
        /// converted for that variable.
        /// </summary>
        private readonly Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraToSSVariableDeclarationReplacer(
            OraConversionService conversionService,
            Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            // Skip declarations inside a package spec (CreatePackage with CreatePackageStart)
            var packageAncestor = context.GetParents().FirstOfType<Miberia.Ora.Sql.Ast.OraCreatePackage>(context);
            // Declarations outside any package, and those under a package whose start is a body
            // start, remain applicable.
            if (packageAncestor != null && !(packageAncestor.PackageStart is Miberia.Ora.Sql.Ast.OraCreatePackageBodyStart))
                return false; // Skip - this is a package spec declaration
            return true;
        }

        protected override ISqlDeclarationItem NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // DBMS_SQL rewrite: replace the integer cursor-handle declaration with a decimal
            // variable carrying the generated Snowflake statement id.
            var dbmsSqlRewrite = OraDecorations.GetDbmsSqlRewrite(node, ctx.ItemInstance);
            // Only the HandleDeclaration kind short-circuits here; any other rewrite kind falls
            // through to the normal conversion.
            if (dbmsSqlRewrite != null && dbmsSqlRewrite.Kind == OraDbmsSqlRewriteKind.HandleDeclaration)
            {
                return DeclareDbmsSqlHandle(node);
            }

            // The initializer is built before the type is chosen. Its dynamic SQL registration
            // therefore happens even when the ROWID step below later discards it.
            SqlLocalVariableAssignExpression initSqlExpression = GenerateAssignExpression(node, ctx);
            // Variant is the fallback; a declaration whose type is not an attribute reference
            // keeps it.
            SqlDataType dataType = Sql.VariantType();
            var oraDataTypeAttributeReference = node.DataType.Value as OraPlDataTypeAttributeRef;
            if (oraDataTypeAttributeReference != null)
            {
                // The source type is reused by default. Only the collection branches below replace
                // it, while the issue branches decorate it in place.
                dataType = oraDataTypeAttributeReference.DataType;
                // Detect custom type kind if present
                var oraUserDefinedType = dataType as Miberia.AnsiSql.AST.SqlUserDefinedType;
                if (oraUserDefinedType != null)
                {
                    var typeName = oraUserDefinedType.TypeName.GetName();

                    // Three tests decide whether the type is a collection: a collection decoration
                    // on the type, a symbol lookup by its name, and a built-in package collection
                    // check.
                    if (Decorations.GetDecorationIsCollectionType(oraUserDefinedType, ctx.ItemInstance)
                        || OraCollectionHelper.IsCollection(ctx.SymbolResolver, typeName)
                        || OraBuiltInPackageUtils.IsBuiltInPackageCollection(typeName, ctx.SymbolResolver))
                    {
                        // The built-in package test is repeated to send those types to an array,
                        // with a CollectionInitialized issue after it naming the source type.
                        if (OraBuiltInPackageUtils.IsBuiltInPackageCollection(typeName, ctx.SymbolResolver))
                        {
                            var sfArrayType = Sf.ArrayType();
                            base.EwiProcessor.AddEwiDecoration(sfArrayType, ctx, IssueName.CollectionInitialized, CommentPos.After, typeName);
                            dataType = sfArrayType;
                        }
                        else
                        {
                            // For gap-analyzed collections, prefer the original Ora attribute
                            // text spelling on the current declaration. `.TypeName.Name` is the
                            // fully-qualified form ("schema.PKG.TYPE") on per-element attributes
                            // (the `%ELEMENT_TYPE` path), which breaks the simple-name lookups
                            // below. Fall back to type analysis first; missing type symbols must
                            // not prevent converting attributes such as `pkg.obj_t%TYPE`.
                            var collectionSimpleName =
                                OraCustomTypeUsageTransformationUtils.TryGetFirstVariableName(node)
                                ?? OraTypeAnalyzer.Instance.CreateType(oraUserDefinedType)?.Name
                                ?? typeName;
                            // Dense collections become arrays. The issue names the resolver's
                            // collection type name when it is non-empty, otherwise the simple name
                            // used for the lookup. Non-dense collections become objects.
                            if (OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, collectionSimpleName))
                            {
                                var hoistedArrayType = Sf.ArrayType();
                                var hoistedTypeName = OraCollectionHelper.GetCollectionTypeName(ctx.SymbolResolver, collectionSimpleName);
                                base.EwiProcessor.AddEwiDecoration(hoistedArrayType, ctx, IssueName.CollectionInitialized, CommentPos.After, string.IsNullOrEmpty(hoistedTypeName) ? collectionSimpleName : hoistedTypeName);
                                dataType = hoistedArrayType;
                            }
                            else
                                dataType = Sf.ObjectType();
                        }
                    }
                    else if (OraCustomTypeUsageTransformationUtils.IsMissingFromConversionInput(oraUserDefinedType, ctx))
                    {
                        // The type keeps its source form and is only decorated as not converted.
                        base.EwiProcessor.AddEwiDecoration(
                            dataType,
                            ctx,
                            IssueName.CustomDataTypeNotConverted,
                            CommentPos.After,
                            typeName);
                    }
                    else
                    {
                        // The simple-name test reads the declaration held as the original node in
                        // the context, while the record reference decorations are read from the
                        // current node.
                        var originalVariableDeclaration = ctx.OriginalNode as OraPlVariableDeclaration;
                        if (originalVariableDeclaration?.DataType is { HasValue: true })
                        {
                            var originalDataType = originalVariableDeclaration.DataType.Value as OraPlDataTypeAttributeRef;
                            var originalUserDefinedType = originalDataType?.DataType as SqlUserDefinedType;
                            // The issue is added only when all three hold: the source type name is
                            // simple, the type is marked as a function scalar record type
                            // reference, and that reference is not marked unambiguous.
                            if (originalUserDefinedType?.TypeName is SqlSimpleName
                                && OraDecorations.IsFunctionScalarRecordTypeReference(node, ctx.ItemInstance)
                                && !OraDecorations.IsUnambiguousFunctionScalarRecordTypeReference(node, ctx.ItemInstance))
                            {
                                base.EwiProcessor.AddEwiDecoration(
                                    dataType,
                                    ctx,
                                    IssueName.PlsGeneralDataError,
                                    CommentPos.After,
                                    typeName);
                            }
                        }
                    }
                }
            }
            // This runs after all the type choices above. For a qualifying variable it overrides
            // whatever type was picked and drops the initializer, so the declaration has no
            // default value.
            if (IsRowIdInsertCaptureVariable(node, ctx))
            {
                dataType = OraRowIdConversionUtils.CreateUuidDataType();
                initSqlExpression = null;
            }

            string loopIndexRenameTo = OraDecorations.GetLoopIndexRenameTo(node, ctx.ItemInstance);

            // When a loop index rename is recorded, the whole name list becomes a single-element
            // list holding the new name; otherwise the source names are kept.
            var variableNames = loopIndexRenameTo == null
                ? node.VariablesNames
                : Sql.NameList(Sequence.Create<SqlName, SqlComma>(new List<SqlName> { Sql.SimpleName(loopIndexRenameTo) }, null, false));

            return Sql.LocalVariableDeclare(variableNames, Sql.DataTypeAttribute(dataType), initSqlExpression);
        }

        /// <summary>
        /// Declares the variable that holds the cursor handle returned by
        /// dbms_sql.open_cursor.
        /// </summary>
        private static ISqlDeclarationItem DeclareDbmsSqlHandle(OraPlVariableDeclaration node)
        {
            // The handle becomes a decimal with no initializer, whatever its source type or
            // default value was.
            var numberType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal));
            return Sql.LocalVariableDeclare(
                node.VariablesNames,
                Sql.DataTypeAttribute(numberType),
                null);
        }

        private bool IsRowIdInsertCaptureVariable(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // With ROWID conversion turned off, no variable qualifies and no symbol lookup takes
            // place.
            if (!conversionService.EnableRowIdConversion)
            {
                return false;
            }

            var originalVariableDeclaration = ctx.OriginalNode as OraPlVariableDeclaration;
            // Qualifies only when the original declaration uses an attribute-reference type whose
            // value is VARCHAR or CHAR and declares exactly one name. A missing inner data type,
            // or a declaration of two names, fails.
            if (originalVariableDeclaration == null ||
                !(originalVariableDeclaration.DataType.Value is OraPlDataTypeAttributeRef dataTypeReference) ||
                dataTypeReference.DataType?.Value is not (SqlType.Varchar or SqlType.Char) ||
                originalVariableDeclaration.VariablesNames.Names.Count != 1)
            {
                return false;
            }

            var variableName = originalVariableDeclaration.VariablesNames.Names.First;
            // The single name is resolved to its local variable symbol, and the registry makes the
            // final decision.
            var variable = ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName);
            return rowIdLocatorTablesRegistry.HasConvertedRowIdInsertCapture(variable);
        }

        private SqlLocalVariableAssignExpression GenerateAssignExpression(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            var dataType = node.DataType.Value;
            // Without an assignment expression there is no initializer, and null is returned.
            if (node.AssignExpression.HasValue)
            {
                var assignmentExpression = node.AssignExpression.Value;
                var sqlExpression = assignmentExpression.Value;
                // Only variables of a character-string type are treated as possible holders of
                // dynamic SQL text. Other initializers pass through unchanged.
                if(dataType is OraPlDataTypeAttributeRef oraPlDataTypeAttributeRef
                    && OraDataTypesConversionUtils.IsCharacterStringType(oraPlDataTypeAttributeRef.DataType)
                    )
                {
                    // Only the first declared name is registered, even if the declaration lists
                    // several names.
                    var executeVariableName = node.VariablesNames.Names.First.GetName();
                    // If the context was already analyzed for dynamic SQL, the variable is
                    // registered with true and the expression is not rewritten here.
                    if (ctx.WasAnalyzedForDynamicSql())
                    {
                        DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(executeVariableName, ctx, true);
                    }
                    else
                    {
                        var oraEmbeddedTransformer = new OraEmbeddedTransformer<OraToSnowContext>(ctx);
                        // Otherwise the initializer is transformed as embedded code and the
                        // success flag is registered with the variable. Only on success is the
                        // initializer replaced by the transformed expression.
                        var result = DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.TransformEmbeddedCodeExpression(sqlExpression as SqlExpr, ctx, oraEmbeddedTransformer, out var embeddedResult);
                        DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(executeVariableName, ctx, result);
                        if (result)
                        {
                            sqlExpression = embeddedResult;
                        }
                    }
                }
                // The source assignment token is kept, and only the value expression may differ.
                var initSqlExpression = Sql.LocalVariableAssignExpression(
                        assignmentExpression.Assignment,
                        sqlExpression);
                        
                // NOT NULL is not carried over; an issue is attached after the initializer
                // instead. A NOT NULL declaration without an initializer gets no such issue,
                // because this check sits inside the initializer branch.
                if (node.NotNull.HasValue)
                {
                    base.EwiProcessor.AddEwiDecoration(initSqlExpression, ctx, IssueName.SsVariableDefaultNotNull, CommentPos.After);
                }

                return initSqlExpression;
            }

            return null;
        }

    }
}
