/*
 * Turns a terminated CREATE PACKAGE BODY statement into a flat list of statements. Its members
 * become standalone statements, and most of them are commented out. Around them it may add a
 * comment holder, the initialize section, a package-state helper procedure, SETVARIABLE
 * initializers and a CREATE SCHEMA. NewNodes shares the suppressCommentPreservation flag with the
 * AutoPreserveComments getter. It also consumes and clears the pending package-state helper name
 * and variable set held on the context. Because later additions are inserted at index 0, the final
 * order is: CREATE SCHEMA, initializers, helper, comment holder, members, initialize section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCreatePackageBodyStatementsReplacer : OraMultiReplaceAstDelegate<OrasStatWithTermination, OrasStat, OraToSnowContext>
{
    /// <summary>
    /// Set at the end of each NewNodes call, and reset by the first read of AutoPreserveComments
    /// after it.
    /// </summary>
    private bool suppressCommentPreservation;

    public override bool AutoPreserveComments
    {
        get
        {
            // Reading this property consumes the flag, so a suppression requested by NewNodes
            // turns off comment preservation for one read only; later reads return true again.
            var suppressed = suppressCommentPreservation;
            suppressCommentPreservation = false;
            return !suppressed;
        }
    }

    protected override bool IsApplicable(OrasStatWithTermination node, OraToSnowContext context)
    {
        // Package bodies flagged IsError are left untouched.
        return node.Stat is OraCreatePackageBody body && !body.IsError;
    }

    protected override OrasStat[] NewNodes(OrasStatWithTermination node, OraToSnowContext ctx)
    {
        var packageBody = (OraCreatePackageBody)node.Stat;
        AssessmentDecorations.GetDecorationEwis(packageBody, ctx.ItemInstance);

        // The comments copied here come from the whole terminated statement, not from the members.
        var originalComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.None);
        var hasPreservedCommentsAtCommentoutRisk = originalComments is not null
            && originalComments.Values.SelectMany(commentList => commentList).Any(MarkerCommentFilter.IsAnalyzerMarker);
        // When any copied comment is an analyzer marker, every marker is stripped from the copies,
        // and automatic comment preservation is switched off further down.
        if (originalComments is not null && hasPreservedCommentsAtCommentoutRisk)
        {
            foreach (var comments in originalComments.Values)
            {
                comments.RemoveAll(MarkerCommentFilter.IsAnalyzerMarker);
            }
        }

        var packageContent = packageBody.PackageContent;
        // The initialize section is optional; a null here means nothing is appended after the
        // members.
        var initializeSection = packageBody.PackageBlockEnd.InitializeSection.Value;

        var resultStatements = ConvertMembersToStatements(packageContent, ctx);
        // Any member that became an SfStat-wrapped statement counts as a cursor call, and then the
        // comment holder below is skipped as well.
        var hasCursorCallStatements = HasCursorCallStatements(resultStatements);
        suppressCommentPreservation = hasCursorCallStatements || hasPreservedCommentsAtCommentoutRisk;
        if (resultStatements.Count > 0)
        {
            // The body's decorations go onto the first member statement, so they stay attached
            // even after other statements are inserted in front of it.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(resultStatements[0], packageBody, true);
        }

        if (originalComments is not null && !hasCursorCallStatements)
        {
            // An empty query exists only to carry the original comments; inserting it at index 0
            // places those comments above the members.
            OrasStat commentHolder = OraCreatePackageTransformationUtils
                .ConvertSqlQueryToOrasStat(Sf.EmptyQuery());
            commentHolder = NodeCommentsUtils.AddOriginalComments(commentHolder, originalComments, ctx);
            resultStatements.Insert(0, commentHolder);
        }

        if (initializeSection is not null)
        {
            // The initialize section is appended after every member, keeping it at the end of the
            // output.
            var stat = OrasEmit.Instance.StatWithTermination(initializeSection, null);
            resultStatements.Add(stat);
        }

        // Prepend package-state helper definition
        if (!string.IsNullOrEmpty(ctx.PackageOwnerLookupStateHelperName))
        {
            resultStatements.Insert(0, EmitPackageStateHelper(ctx.PackageOwnerLookupStateHelperName, ctx));
            // The helper name is cleared once used, so the helper procedure is emitted only for
            // this package body.
            ctx.PackageOwnerLookupStateHelperName = string.Empty;
        }

        // Prepend SETVARIABLE(name, ...) initializers for package-state vars.
        foreach (var name in ctx.PackageOwnerLookupStateVariablesToInitialize
            .OrderBy(name => name, StringComparer.Ordinal))
        {
            // Each variable is set to the literal "~", with its name wrapped in double quotes. The
            // names are sorted ordinally, but each one is inserted at index 0, so they come out
            // reversed: for A then B the output is B, A.
            var initializer = Sf.SetSingleVariable(
                Sql.SimpleName("\"" + name + "\""),
                Sql.LiteralExpr("~"));
            resultStatements.Insert(0, OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(initializer));
        }

        // Cleared so that the next package body starts with no pending initializers.
        ctx.PackageOwnerLookupStateVariablesToInitialize.Clear();

        if (ctx.PackagesAsSchemas
            && OraDecorations.HasPackageOwnerLookupReference(packageBody, ctx.ItemInstance)
            && !HasPackageSpecificationSibling(packageBody, ctx))
        {
            // A schema is created only when packages map to schemas, the body uses an owner
            // lookup, and no package specification with the same name shares the enclosing unit.
            var createSchemaStat = EmitCreateSchema(packageBody, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(createSchemaStat, packageBody, false);
            resultStatements.Insert(0, createSchemaStat);
        }

        // Every statement is first pruned of analyzer markers, then has marker substrings scrubbed
        // from its comments.
        return [.. resultStatements.Select(MarkerCommentFilter.PruneAnalyzerMarkers).Select(statement => MarkerCommentFilter.ScrubMarkerSubstringsFromComments(statement, ctx))];
    }

    private static OrasStat EmitPackageStateHelper(string helperName, OraToSnowContext ctx)
    {
        // The helper procedure takes VARIABLE and NEW_VALUE as VARCHAR and returns, as VARCHAR,
        // whatever SETVARIABLE returns; its body is given as a SQL string.
        var parameters = Sequence.Create<SqlParameterDeclaration, SqlComma>(
            Sf.ParameterDeclaration(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
            Sql.SimpleName("VARIABLE")),
            Sf.ParameterDeclaration(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
            Sql.SimpleName("NEW_VALUE")));
        var parameterList = Sql.ParameterList(true, parameters, true);

        var body = Sf.AsStringBody(Sf.ProcedureBodyString(
            "BEGIN\n  RETURN SETVARIABLE(VARIABLE, NEW_VALUE);\nEND;"));

        var helperProcedure = OraProceduralTransformationUtils.EmitSfProcedure(
            SqlAstUtils.BuildQualifiedName(helperName),
            parameterList,
            Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
            body,
            ctx,
            null,
            Miberia.SnowFlake.Sql.Ast.LanguageName.SQL);

        return OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(helperProcedure);
    }

    private static bool HasPackageSpecificationSibling(OraCreatePackageBody packageBody, OraToSnowContext ctx)
    {
        // Only statements of an enclosing OrasUnit are checked; with any other parent the answer
        // is false.
        if (ctx.Parent is not OrasUnit parent)
        {
            return false;
        }

        var packageName = packageBody.PackageStart.GetPackageName().GetName(NameFormat.Natural);
        foreach (OrasStatWithTermination sibling in parent.Stats.OfType<OrasStatWithTermination>())
        {
            // A sibling matches only when it is a package specification (its start is not a body
            // start) and its natural name equals this body's name ordinally, so case differences
            // do not match.
            if (sibling.Stat is OraCreatePackage pkg
                && pkg.PackageStart is not OraCreatePackageBodyStart
                && string.Equals(pkg.PackageStart.GetPackageName().GetName(NameFormat.Natural), packageName, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    private OrasStat EmitCreateSchema(OraCreatePackageBody packageBody, OraToSnowContext ctx)
    {
        var sourceName = OraCreatePackageTransformationUtils
            .FixPackageName(packageBody.PackageStart.GetPackageName(), SourceCalculator);
        // The schema name is the fixed package name with the custom database name added on its
        // left; if that result is not a SqlName, the raw package name is used instead.
        if (NameManipulationUtils.AddNameInTheLeftSide(sourceName, ctx.CustomDatabaseName) is not SqlName packageFullName)
        {
            packageFullName = packageBody.PackageStart.GetPackageName() as SqlName;
        }

        var ddlOptions = new List<ISqlDdlOption>();
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(ddlOptions, ctx);

        var schemaData = Sql.SchemaNameClause(packageFullName);
        // The schema is created with IF NOT EXISTS and without OR REPLACE, and any object-tag
        // comment is passed as a DDL option.
        var createSchemaQuery = Sf.CreateSchema(
            default(SqlOrReplace), null, Sql.IfNotExists(true), schemaData, ddlOptions.ToSeq());
        return OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(createSchemaQuery);
    }

    // Converts members of a CREATE PACKAGE BODY into statements
    private List<OrasStat> ConvertMembersToStatements(Sequence<ISqlDeclarationItem> members, OraToSnowContext context)
    {
        var statements = new List<OrasStat>();
        foreach (ISqlDeclarationItem item in members)
        {
            var packageMemberItem = OraCreatePackageTransformationUtils.GetPackageMemberItem(item);

            // Constant declarations produce no statement of their own; only their inline comments
            // are added.
            if (packageMemberItem is OraPlConstantDeclaration)
            {
                // They should NOT be emitted as standalone top-level procedures.
                OraCreatePackageTransformationUtils.AddInlineCommentsOnly(packageMemberItem, statements);
            }
            else
            {
                OrasStat statement;
                if (item is SqlDeclarationItemWithSemiColon declaration)
                {
                    // DDL and SfStat items are wrapped as they are; any other semicolon-terminated
                    // item goes through ConvertDeclarationItemToStat, and items without a
                    // semicolon are wrapped directly.
                    statement = declaration.Item switch
                    {
                        SqlDataDefinitionLanguage sqlDdl => OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(sqlDdl),
                        SfStat sfStat => OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(sfStat),
                        _ => OraCreatePackageTransformationUtils.ConvertDeclarationItemToStat(declaration)
                    };
                }
                else
                {
                    statement = OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(item);
                }

                // Members flagged IsError and $IF package items are also left uncommented.
                if (!packageMemberItem.IsError
                    && packageMemberItem is not SqlDataDefinitionLanguage
                    && packageMemberItem is not SfStat
                    && item is not OraDollarIfPackageItem)
                {// Comment out the entire statement only if the member is not an actual DDL.
                    // Because we do not need to comment the DDLs they become new standalone procedures without being commented.
                    // Not commenting some of them might introduce compilation issues like empty if bodies.
                    // Same goes for injected internal functions and procedures
                    PrettyPrinter.CommentOut(context.ItemInstance, statement);
                }

                statements.Add(statement);
            }
        }

        return statements;
    }

    /// <summary>
    /// Stops at the first statement wrapping an SfStat; an empty sequence gives false.
    /// </summary>
    private static bool HasCursorCallStatements(IEnumerable<OrasStat> statements)
    {
        foreach (var statement in statements)
        {
            if (statement is OrasStatWithTermination { Stat: SfStat })
            {
                return true;
            }
        }

        return false;
    }
}
