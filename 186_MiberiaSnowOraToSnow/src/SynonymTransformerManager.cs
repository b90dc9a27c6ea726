/*
 * Decides whether a name in Oracle code is a synonym and rewrites it to the object the synonym
 * refers to. IsApplicable first screens out contexts where the name is a member, alias, view
 * column or synonym definition. It then qualifies the name with the current implicit schema and
 * looks it up through the context's symbol resolver, with a unique cross-schema match as fallback.
 * The transform resolves the target, requalifies it with the custom schema or database, then
 * unquotes parts, and reports whether the fallback was used.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class SynonymTransformerManager
    {       
        /// <summary>
        /// The component that calculates IAssessmentSource objects.
        /// </summary>
        private readonly IAssessmentSourceCalculator sourceCalculator;

        [ImportingConstructor]
        public SynonymTransformerManager(
            IAssessmentSourceCalculator sourceCalculator)
        {
            this.sourceCalculator = sourceCalculator;
        }

        /// <summary>
        /// Returns false before any symbol lookup when ctx is null or the name sits where rewriting
        /// does not apply. Otherwise it returns true if the qualified name resolves to a synonym or
        /// a cross-schema fallback exists.
        /// </summary>
        public bool IsApplicable(string name, OraToSnowContext ctx)
        {
            if (ctx == null
                || ctx.IsInCreateOrReplaceSynonym
                || !ctx.ShouldTransformSynonyms

                // SQL defines a synonym as a name that references another name. The Oracle grammar currently
            // models expression and FROM-clause synonyms as terminal SqlName tokens, so name-like declaration
            // nodes must be rejected here to avoid rewriting view selects, CTE output lists, and aliases.
            || IsNameOnTheRightFromQualifiedNameExpr(name, ctx)
                || IsViewOutputColumnName(ctx)
                || IsAliasDefinition(ctx))
            {
                return false;
            }

            var forObject = GetQualifiedSynonymName(name, ctx);

            return ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(forObject)) is ISqlSynonymSymbol
                || ResolveCrossSchemaFallback(name, ctx) != null;
        }

        public string TransformSynonym(string forobject, OraToSnowContext ctx)
        {
            return TransformSynonymWithDiagnostics(forobject, ctx).ReferencedObject;
        }

        public TransformSynonymResult TransformSynonymWithDiagnostics(string forobject, OraToSnowContext ctx)
        {
            // The custom schema or database is added to the resolved target first, so unquoting
            // runs last on the fully qualified string.
            var (referencedObject, crossSchemaFallbackUsed) = GetSynonymReferencedObjectName(forobject, ctx);
            referencedObject = AddCustomSchemaOrDatabase(referencedObject, ctx);
            referencedObject = TransformSynonymString(referencedObject);
            return new TransformSynonymResult(referencedObject, crossSchemaFallbackUsed);
        }

        private bool IsNameOnTheRightFromQualifiedNameExpr(string name, OraToSnowContext ctx)
        {
            // Uses ordinal, case-sensitive equality against the member name, so in a.b the name b
            // is rejected while a is not.
            return (ctx.Parent is SqlMemberAccessExpr memberAccessExpr
                && memberAccessExpr.Member.GetName(NameFormat.Standard).Equals(name));
        }

        private (string ReferencedObject, bool CrossSchemaFallbackUsed) GetSynonymReferencedObjectName(
            string forobject,
            OraToSnowContext ctx)
        {
            var forobjectName = GetQualifiedSynonymName(forobject, ctx);
            var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(forobjectName))
                as SqlSynonymSymbol;

            if (symbol != null)
                return (symbol.GetRealObjectName(), false);

            var fallback = ResolveCrossSchemaFallback(forobject, ctx);
            // When neither lookup yields a SqlSynonymSymbol, the original name is returned
            // unchanged; the flag only tells whether a fallback symbol was found.
            return (((fallback as SqlSynonymSymbol)?.GetRealObjectName()) ?? forobject, fallback != null);
        }

        private ISqlSynonymSymbol ResolveCrossSchemaFallback(string name, OraToSnowContext ctx)
        {
            // No fallback under invoker rights or when the name is being created, altered,
            // truncated or dropped. It also returns null when the direct qualified lookup already
            // finds a synonym, so the fallback only covers names that lookup misses.
            if (ctx.EnclosingRoutineUsesInvokerRights || IsDefinitionTarget(ctx))
                return null;

            var forObject = GetQualifiedSynonymName(name, ctx);
            if (ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(forObject)) is ISqlSynonymSymbol)
                return null;

            return ctx.SymbolResolver.ResolveUniqueCrossSchemaTarget(name);
        }

        private bool IsDefinitionTarget(OraToSnowContext ctx)
            => ctx.Parent is SqlCreateTable
            || ctx.Parent is SqlCreateView
            || ctx.Parent is SqlReferencedTableAndColumns
            || ctx.Parent is SqlSequenceGeneratorDefinition
            || ctx.Parent is SqlAlterTableStatement
            || ctx.Parent is SqlTruncateTableStatement
            || ctx.Parent is SqlCreateProcedure
            || ctx.Parent is SqlCreateFunction
            || ctx.Parent is SqlDropTableStatement
            || ctx.Parent is OraViewAliasInlineConstraint
            || ctx.Parent is SqlColumnNameList;

        private bool IsViewOutputColumnName(OraToSnowContext ctx)
            => ctx.Parent is OraViewAliasInlineConstraint
            || ctx.Parent is SqlColumnNameList
            || ctx.GetParents().HasOfType<OraViewAliasInlineConstraint>(ctx)
            || ctx.GetParents().HasOfType<SqlColumnNameList>(ctx);

        private bool IsAliasDefinition(OraToSnowContext ctx)
            => ctx.Parent is SqlAsClause || ctx.Parent is SqlAsCorrelationName;

        /// <summary>
        /// Adds the custom schema or database to the object name.
        /// </summary>
        /// <param name="forobject">The object to get the custom schema or database.</param>
        /// <param name="ctx">The context.</param>
        /// <returns></returns>
        private string AddCustomSchemaOrDatabase(string forobject, OraToSnowContext ctx)
        {
            var forobjectSqlName = CommonUtils.EmitSqlName(forobject);
            // A null custom database becomes empty, and the schema is taken from the parsed name
            // itself before the new name is built and formatted back to a string.
            var customDatabaseName = ctx.CustomDatabaseName ?? string.Empty;
            var currentSchema = OraNameProvider.GetSchemaName(forobjectSqlName, ctx);

            forobject = new OraNameProvider(
                    currentSchema, customDatabaseName, string.Empty, ctx.UseExistingNameQualification, sourceCalculator)
                .GetNewName(forobjectSqlName, false).GetName(NameFormat.Standard);
            return forobject;
        }

        private string TransformSynonymString(string forobject)
        {
            //Change the identifiers that need to be changed.
            var objectArray = forobject.Split('.').ToList();
            var transformedForObject = objectArray.First();
            var index = 0;
            objectArray.ForEach(item =>
            {
                // Only parts for which MustChangeIdent holds lose their double quotes; e.g. if it
                // holds just for the second part of "HR"."EMP", the result is "HR".EMP.
                var newItem = OraToSnowTransformationUtils.MustChangeIdent(item) ? item.Trim('\"') : item;
                transformedForObject = index++ == 0 ? $"{newItem}" : $"{transformedForObject}.{newItem}";
            });

            return transformedForObject;
        }

        private string GetQualifiedSynonymName(string synonymName, OraToSnowContext context)
        {
            // Any dot counts as qualified: "SCOTT.EMP" stays as is, while "EMP" with implicit
            // schema HR becomes "HR.EMP".
            bool hasDatabaseQualifier = synonymName.Contains('.');
            bool currentImplicitSchemaAvailable = !string.IsNullOrEmpty(context.CurrentImplicitSchema);
            return hasDatabaseQualifier || !currentImplicitSchemaAvailable
                ? synonymName
                : $"{context.CurrentImplicitSchema}.{synonymName}";
        }
    }
}
