/*
 * Builds the Snowflake DECLARE statement for an Oracle procedure declare section by gathering
 * declarations into one sequence builder in a fixed order. The order is: referenced package
 * constants, then the section's existing declarations, then package variables, record variables
 * and exception variables. After those come helper-built declarations for sequence CURRVAL
 * capture, cursor open flags and NO_DATA_FOUND emulation, and last an optional FORALL variable.
 * ProcessConstants creates the builder through its out parameter, and every later step appends to
 * it by ref. The exception step consumes state on the shared OraToSnowContext: it clears the
 * runtime message variables and user-defined exception records and resets the exception counter
 * once they are emitted.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported without a contract name, so importers obtain it by its type.
    /// </summary>
    [Export]
    public class OraDeclareSectionProcessor
    {
        private readonly ILocationService locationService;
        private readonly IEwiProcessor ewiProcessor;
        /// <summary>
        /// Imported with AllowDefault, so composition still succeeds when no export exists; the
        /// field is then null.
        /// </summary>
        protected readonly OraDataTypesConversionUtils DataTypesConversionUtils;
        /// <summary>
        /// Mapper under the "Ora-&gt;Snow" contract, used only by ProcessVariables to turn package
        /// variable symbol types into Snowflake type attributes.
        /// </summary>
        private readonly ISqlDataTypeMapper DataTypeMapper;
        /// <summary>
        /// Shared emitter singletons used to construct every new AST node in this class.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly OraEmit Ora = OraEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;


        [ImportingConstructor]
        public OraDeclareSectionProcessor(ILocationService locationService, IEwiProcessor ewiProcessor,
            [Import(AllowDefault = true)] OraDataTypesConversionUtils dataTypesConversionUtils,
            [Import("Ora->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
        {
            this.locationService = locationService;
            this.ewiProcessor = ewiProcessor;
            DataTypesConversionUtils = dataTypesConversionUtils;
            DataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// Returns a new declare statement built entirely from the builder; the source declarations
        /// are copied into it after the constants rather than edited in place.
        /// </summary>
        internal SqlDeclareStatement Process(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx)
        {
            // When the context has no FORALL pattern, the null-conditional check below is false
            // and no FORALL variable is added.
            var packageDefinition = ctx.ForAllPattern;

            // The direct cast throws if DeclareSection is some other node type; a null section
            // passes through and is handled by the null-conditional accesses that follow.
            SqlDeclareStatement declareStatement = (SqlDeclareStatement)node.DeclareSection;

            // Maps each constant name as referenced in this body to the key under which its
            // declaration is stored in the context's PackageConstantDictionary.
            var pkgConstantsUsed = node.GetDecorationConstantsUsed(ctx.ItemInstance);
            //Retrieve currently stated variables
            var declarationStats = declareStatement?.Value.Value as SqlDeclarationItemList;

            //Add constants
            ProcessConstants(pkgConstantsUsed, ctx, declarationStats?.List, out var newVariables);

            //Add variables
            ProcessVariables(ctx, ref newVariables);

            //Add record variables
            ProcessRecordVariables(ctx, ref newVariables);

            //Add exception variables
            ProcessRaiseExceptionVariables(ctx, ref newVariables);

            //Add sequence CURRVAL capture variables
            ProcessSequenceCurrvalVariables(node, ctx, ref newVariables);

            //Add cursor IS OPEN flag variables
            ProcessCursorIsOpenFlagVariables(node, ctx, ref newVariables);

            //Add NO_DATA_FOUND where its needed
            ProcessNoDataFoundDeclarations(node, ctx, ref newVariables);

            // FORALL transformation: a placeholder FORALL variable must be declared
            if (packageDefinition?.ForAllTransformation == ForAllTransformation.Default)
            {
                // Declares a variable named FORALL as INTEGER with no initializer, appended after
                // all other declarations.
                var forAllDeclare = Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(Sql.Ident("FORALL")))),
                    Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer))),
                    null);
                newVariables.Add(Sql.DeclarationItemWithSemiColon(forAllDeclare));
            }

            return Sql.DeclareStatement(false,
                   Sql.DeclarationItemList(
                       newVariables.Build()));
        }

        /// <summary>
        /// Package constants are deduplicated case-insensitively against the existing declarations
        /// and against each other, so a constant is emitted at most once and never shadows a local
        /// variable of the same name.
        /// </summary>
        private void ProcessConstants(Dictionary<string, string>? pkgConstantsUsed, OraToSnowContext ctx, Sequence<SqlDeclarationItemWithSemiColon>? currentVariables, out SequenceBuilder<SqlDeclarationItemWithSemiColon> newVariables)
        {
            // The builder is created even when there are no constants, so every later step
            // receives a non-null builder.
            newVariables = new SequenceBuilder<SqlDeclarationItemWithSemiColon>(null);
            if (pkgConstantsUsed != null)
            {
                var declaredVariables = new HashSet<string>(GetDeclaredVariableNames(currentVariables), StringComparer.OrdinalIgnoreCase);

                foreach (var kv in pkgConstantsUsed)
                {
                    // A referenced constant whose key is missing from the dictionary, or a null
                    // dictionary, is skipped silently.
                    if (ctx.PackageConstantDictionary != null &&
                        ctx.PackageConstantDictionary.TryGetValue(kv.Value, out var constant))
                    {
                        // A qualified name such as "PKG.MAX_ROWS" becomes "PKG_MAX_ROWS", which is
                        // also the name checked for duplicates.
                        string fixedName = kv.Key.Replace(".", "_");

                        // For example, an existing local "pkg_max_rows" matches "PKG_MAX_ROWS"
                        // under the ignore-case comparer, so that constant is not added.
                        if (!declaredVariables.Contains(fixedName))
                        {
                            declaredVariables.Add(fixedName);
                            newVariables.Add(ProcessConstant(fixedName, kv.Key, constant, ctx));
                        }
                    }
                }
            }


            // The original declarations follow the constants, so a constant can be referenced from
            // their initializers.
            if (currentVariables != null)
                foreach (var var in currentVariables)
                    newVariables.Add(var);


        }
        /// <summary>
        /// Yields only the first name of each local variable declaration; other item kinds
        /// contribute nothing, and further names in a multi-name declaration are not returned.
        /// </summary>
        private IEnumerable<string> GetDeclaredVariableNames(IEnumerable<SqlDeclarationItemWithSemiColon>? variables)
        {
            if (variables == null)
            {
                yield break;
            }

            foreach (var variable in variables)
            {
                if (variable.Item is SqlLocalVariableDeclare localVariableDeclaration)
                {
                    yield return localVariableDeclaration.VariablesNames.Names.First.GetName();
                }
            }
        }
        private SqlDeclarationItemWithSemiColon ProcessConstant(string fixedName, string constantName, OraPlConstantDeclaration constant, OraToSnowContext ctx)
        {
            SqlLocalVariableAssignExpression? assignExpr = null;
            SqlNotNullClause? notnull = null;

            // NOT NULL is emitted only when both the NOT and the NULL tokens are present on the
            // constant.
            if (constant.ExpressionDefault.Not.HasValue && constant.ExpressionDefault.Null.HasValue)
                notnull = Sql.NotNullClause();

            assignExpr = GetAssignExpr(constant, assignExpr);

            IAst typeDefinition = constant.DataType;
            // Replaces typeDefinition only when it is a %TYPE attribute access; any other type is
            // left unchanged.
            TransformConstantTypeAttributeDataType(ref typeDefinition, constantName, ctx);

            // The JavaScript target keeps a constant declaration with the original type and
            // default. Other targets emit a variable declaration with the transformed type, and
            // the cast throws if the transformation produced something other than a type
            // attribute.
            var declarationItem = Sql.DeclarationItemWithSemiColon(ctx.ProceduralContext.To(TargetLanguages.JavaScript)
                    ? Ora.PlConstantDeclaration(Sql.SimpleName(Sql.Ident(fixedName)), constant.DataType, constant.ExpressionDefault)
                    : Ora.PlVariableDeclaration(Sql.NameList(new List<SqlName> { Sql.SimpleName(Sql.Ident(fixedName)) }), (SqlTypeAttribute)typeDefinition, notnull, assignExpr));

            // The constant's original comments, including embedded ones, are attached to the
            // generated declaration.
            var comments = constant.CopyNodeComments(EmbeddedCommentsBehavior.All);

            return NodeCommentsUtils.AddOriginalComments(declarationItem, comments);
        }

        /// <summary>
        /// Each package variable becomes a declaration with a mapped type and no initializer, in
        /// the order the context enumerates them.
        /// </summary>
        private void ProcessVariables(OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            foreach (var variable in ctx.PackageVariablesToBeDeclared)
            {
                var name = Sql.SimpleName(Sql.Ident(variable.Key));

                var typeAttr = DataTypeMapper.Transform(variable.Value, ctx, false);

                var declareStat = Sql.LocalVariableDeclare(Sql.NameList(new List<SqlName> { name }), Sql.DataTypeAttribute(typeAttr));

                declarationStats.Add(Sql.DeclarationItemWithSemiColon(declareStat));
            }
        }

        private static void ProcessSequenceCurrvalVariables(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            var decls = OraSequenceCurrvalCaptureHelper.BuildDeclarationItems(node, ctx.ItemInstance);
            foreach (var decl in decls)
            {
                declarationStats.Add(decl);
            }
        }

        private static void ProcessCursorIsOpenFlagVariables(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            var decls = OraCursorIsOpenEmitHelper.BuildFlagDeclarations(node, ctx.ItemInstance);
            foreach (var decl in decls)
            {
                declarationStats.Add(decl);
            }
        }

        private static void ProcessNoDataFoundDeclarations(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            var decls = OraNoDataFoundEmulationHelper.BuildDeclarationItems(node, ctx.ItemInstance);
            foreach (var decl in decls)
            {
                declarationStats.Add(decl);
            }
        }

        /// <summary>
        /// Runtime message variables become INTEGER declarations. User-defined exceptions become
        /// exception declarations. Both context collections are emptied afterwards.
        /// </summary>
        private void ProcessRaiseExceptionVariables(OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            // Declare exception variables as INTEGER
            foreach (var variableName in ctx.RuntimeMessageVariables.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                var varName = Sql.SimpleName(Sql.Ident(variableName));

                var declareStat = Sql.LocalVariableDeclare(Sql.NameList(new List<SqlName> { varName }), Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer))));

                declarationStats.Add(Sql.DeclarationItemWithSemiColon(declareStat));

            }

            // Clearing here means the same variables are not declared again by a later call on
            // this context.
            ctx.RuntimeMessageVariables.Clear();

            // Each record supplies the first exception-data argument in Item1, the declared name
            // in Item2 and the message text in Item3.
            foreach (var excepcion in ctx.UserDefinedExceptionRecords)
            {
                // Line breaks are replaced with spaces before quotes are removed and the text is
                // uppercased, so the emitted message literal stays on one line.
                var msg = LiteralEmitterUtils.RemoveQuotes(excepcion.Item3.Replace("\n", " ")).ToUpper();

                var userException = Sf.ExceptionData(Sql.Literal(excepcion.Item1), Sql.Literal(msg));
                var excepDeclare = Sf.ExceptionDeclaration(Sql.SimpleName(Sql.Ident(excepcion.Item2)), userException);
                declarationStats.Add(Sql.DeclarationItemWithSemiColon(excepDeclare));

            }
            ctx.UserDefinedExceptionRecords.Clear();
            // Reset together with the cleared records so the exception counter restarts at zero.
            ctx.NameExceptionCounter = 0;
        }

        /// <summary>
        /// HasValue1 selects a DEFAULT assignment and HasValue2 selects a := assignment. When
        /// neither is present, the incoming assignExpr is returned unchanged, which is null from
        /// ProcessConstant.
        /// </summary>
        private SqlLocalVariableAssignExpression? GetAssignExpr(OraPlConstantDeclaration pkgConstant, SqlLocalVariableAssignExpression? assignExpr)
        {
            if (pkgConstant.ExpressionDefault.AssingOrDefault.HasValue1 ||
                           pkgConstant.ExpressionDefault.AssingOrDefault.HasValue2)
            {
                SqlExpr expression = pkgConstant.ExpressionDefault.Expression;
                if (pkgConstant.ExpressionDefault.AssingOrDefault.HasValue1)
                {
                    assignExpr = Sql.LocalVariableAssignExpression(Sql.AssignDefault(),
                        expression);
                }
                else
                {
                    assignExpr = Sql.LocalVariableAssignExpression(
                        Sql.AssignEqual(
                            Sql.AssignOperator(AssignOperators.ColonAssign)),
                        expression);
                }
            }

            return assignExpr;
        }

        /// <summary>
        /// Transform the OraPlTypeAttributeAccess
        /// </summary>
        private void TransformConstantTypeAttributeDataType(ref IAst dataTypeNode, string constantName, OraToSnowContext ctx)
        {
            // Only %TYPE attribute accesses need a Snowflake transform; ApplyTransformToSnow can
            // replace the node through the ref parameter.
            if (dataTypeNode is OraPlTypeAttributeAccess)
            {
                OraToSnowTransformationUtils.ApplyTransformToSnow(ref dataTypeNode, ctx, ewiProcessor, locationService, ctx.OriginalNode as ICompound);
            }
        }

        /// <summary>
        /// Each record variable is declared with its transformed type, or with VARIANT when
        /// TryTransformRecordVariableType fails.
        /// </summary>
        private void ProcessRecordVariables(OraToSnowContext ctx, ref SequenceBuilder<SqlDeclarationItemWithSemiColon> declarationStats)
        {
            foreach (var variable in ctx.RecordVariablesToBeDeclared)
            {
                var name = Sql.SimpleName(Sql.Ident(variable.Key));

                SqlDataType snowDataType;
                if (!TryTransformRecordVariableType(variable.Value, ctx, out var transformedType))
                {
                    // Variant is used as a fallback when the record variable type
                    // could not be transformed.
                    snowDataType = Sql.VariantType();
                }
                else
                {
                    snowDataType = transformedType;
                }

                var declareStat = Sql.LocalVariableDeclare(Sql.NameList(new List<SqlName> { name }), Sql.DataTypeAttribute(snowDataType));

                declarationStats.Add(Sql.DeclarationItemWithSemiColon(declareStat));
            }
        }

        /// <summary>
        /// Returns false for a null type, or when the converted and transformed node is null or not
        /// a SqlDataType; in those cases result is null.
        /// </summary>
        private bool TryTransformRecordVariableType(SqlSymbolType type, OraToSnowContext ctx, out SqlDataType result)
        {
            result = null;

            if (type == null)
            {
                return false;
            }

            // Builds an Oracle type node from the symbol type, which is then transformed to
            // Snowflake in place.
            IAst dataType = DataTypesConversionUtils.CreateDataTypeFromOraType(type);

            if (dataType != null)
            {
                OraToSnowTransformationUtils.ApplyTransformToSnow(ref dataType, ctx, ewiProcessor, locationService, ctx.OriginalNode as ICompound);
            }

            result = dataType as SqlDataType;
            return result != null;
        }

    }
}
