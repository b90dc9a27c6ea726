using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Convert ForAll Pattern into until next tool is available.
/// </summary>
/// <example>
/// Pattern 1: 1:1 symmetric collections, compile-time known table
/// <code>
/// -- Source
/// CREATE OR REPLACE PACKAGE pkg_vars_contracts AS
///  TYPE type_column_a IS TABLE OF VARCHAR(571) INDEX BY PLS_INTEGER;
///  TYPE type_result IS TABLE OF VARCHAR(571) INDEX BY PLS_INTEGER;
///  g_type_row type_row;
/// END;
///
/// CREATE OR REPLACE PACKAGE BODY pkg_vars_contracts AS
///   g_type_column_a type_column_a;
///
///   PROCEDURE basic_forall(
///     i_data_in IN type_column_a,
///     o_data_out OUT type_result
///   ) AS
///     v_indexes PLS_INTEGER_TABLE;
///   BEGIN
///     SELECT A_COL
///      BULK COLLECT INTO v_indexes
///      FROM DUAL;
///
///     FOR i IN 1..v_indexes.COUNT SAVE EXCEPTIONS
///         INSERT INTO <table_a> (a_col)
///         VALUES (i_data_in(v_indexes(i)));
///
///   END;
/// END;
///
/// -- Target
///CREATE OR REPLACE
///1  PACKAGE pkg_vars_contracts AS
///              g_type_column_a PACKAGE_VARIABLE.INFOTYPEARRAY;
///  END;
///  !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///2
///  CREATE OR REPLACE
///  PACKAGE BODY pkg_vars_contracts AS
///    !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///3
///    /*************************************************************
///    Notes for Single String Transformation "SINGLE_STRING_COLLECTION_A"
///       1) First we build a string that represents the collection using REGEXP_COUNT.
///       2) We replace the FORALL loops with the bulk insert we have prepared in the before step.
///
///    Then, we perform the insertion with the bulk operation.
///    *************************************************************/
///
///    :PACKAGE_VARIABLE.TYPE_COLUMN_A := :PACKAGE_VARIABLE.TYPE_COLUMN_A;
///    SELECT A_COL
///      INTO :V_INDEXES
///      FROM DUAL;
///      CREATE OR REPLACE TEMPORARY TABLE BULK_INSERT_CONTENT_TABLE AS
///      SELECT I.VALUE
///      FROM TABLE(FLATTEN(input => REGEXP_SUBSTR(PACKAGE_VARIABLE.GETPACKAGEARRAY('PKG_VARS_CONTRACTS', 'g_type_column_a'), '([^' || 'SINGLE_STRING_COLLECTION_A' || ']*)', 1, LEVEL(1), '', 1))) I;
///      INSERT INTO <TABLE_A>(A_COL)
///      SELECT * FROM BULK_INSERT_CONTENT_TABLE;
///      ALTER BULK_INSERT_CONTENT_TABLE SWAP WITH I_DATA_IN;
///      !!!RESOLVE EWI!!! /*** SSC-EWI-0036 - THE ORIGINAL FORALL STATEMENT WAS TRANSFORMED BECAUSE ITS CONTENT CONTAINS A PATTERN ***/!!!
///      LOOP!!!RESOLVE EWI!!! /*** SSC-EWI-OR0124 - LOOP CONVERSION IS PARTIALLY SUPPORTED. ***/!!!
///        FOR I IN 1 TO V_INDEXES.COUNT DO
///          CREATE OR REPLACE TEMPORARY TABLE BULK_INSERT_CONTENT_TABLE AS
///          !!!RESOLVE EWI!!! /*** SSC-EWI-GS0010 - PROCEDURE MAY THROW CONDITIONALLY A EXCEPTION, NON FUNCTIONAL EQUIVALENT ***/!!!
///          SELECT I.VALUE
///          FROM TABLE(FLATTEN(input => REGEXP_SUBSTR(I_DATA_IN, '([^' || 'SINGLE_STRING_COLLECTION_A' || ']*)', 1, LEVEL(1), '', V_INDEXES[I]))) I;
///          INSERT INTO <TABLE_A> (A_COL)
///          SELECT * FROM BULK_INSERT_CONTENT_TABLE;
///          ALTER BULK_INSERT_CONTENT_TABLE SWAP WITH I_DATA_IN;
///        ENDFOR;!!!RESOLVE EWI!!! /*** SSC-EWI-OR0123 - -- CONCERN : VERIFY THE OUTPUT CODE ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-EWI-GS0010 - PROCEDURE MAY THROW CONDITIONALLY A EXCEPTION, NON FUNCTIONAL EQUIVALENT ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-NORVEVEX-ORA0019 - BULK EXCEPTIONS COLLECTION INTERNAL IMPLEMENTATION ***/!!!
///    EXCEPTION
///      WHEN EXCEPTION THEN
///        BEGIN
///          IF (SQLCODE = -24381) THEN
///            FOR ERRORS IN 1 .. SQL%BULK_EXCEPTIONS.COUNT LOOP
///              V_ERROR_COUNT := V_ERROR_COUNT + 1;
///              V_ERRORIDX := SQL%BULK_EXCEPTIONS(ERRORS).ERROR_INDEX;
///              V_ERRORCODE := SQL%BULK_EXCEPTIONS(ERRORS).ERROR_CODE;
///              V_SQLERRM := SQLERRM(-V_ERRORCODE);
///              DBMS_OUTPUT.PUT_LINE('Error ' || ERRORS || ' occurred during iteration ' || V_ERRORIDX);
///              DBMS_OUTPUT.PUT_LINE('Oracle error ' || V_ERRORCODE || ' occurred: ' || V_SQLERRM);
///            END LOOP;
///          END IF;
///          RAISE;
///        EXCEPTION
///          WHEN OTHERS THEN
///            RAISE;
///        END;
///
///   END;
///  END;
/// </code>
///
/// ------------------
/// 
/// Pattern 1: 1:1 symmetric collections, compile-time known table. Other statement type (SELECT and UPDATE)
/// <code>
/// -- Source
/// CREATE OR REPLACE PACKAGE pkg_vars_contracts AS
///  TYPE type_column_a IS TABLE OF VARCHAR(571) INDEX BY PLS_INTEGER;
///  TYPE type_result IS TABLE OF VARCHAR(571) INDEX BY PLS_INTEGER;
///  g_type_row type_row;
/// END;
///
/// CREATE OR REPLACE PACKAGE BODY pkg_vars_contracts AS
///   g_type_column_a type_column_a;
///
///   PROCEDURE basic_forall(
///     i_data_in IN type_column_a,
///     o_data_out OUT type_result
///   ) AS
///     v_indexes PLS_INTEGER_TABLE;
///   BEGIN
///     SELECT A_COL
///      BULK COLLECT INTO v_indexes
///      FROM DUAL;
///
///     FOR i IN 1..v_indexes.COUNT SAVE EXCEPTIONS
///         /* Comentarios encima*/ UPDATE <table_a> SET a_col = i_data_in(v_indexes(i)) /* comentario al final */;
///
///   END;
/// END;
///
/// -- Target
///CREATE OR REPLACE
///1 PACKAGE pkg_vars_contracts AS
///              g_type_column_a PACKAGE_VARIABLE.INFOTYPEARRAY;
///  END;
///  !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///2
///  CREATE OR REPLACE
///  PACKAGE BODY pkg_vars_contracts AS
///    !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-EWI-OR0015 - CUSTOM TYPE HAS BEEN CONVERTED TO A VARIANT VARIABLE AND MUST BE REVIEWED ***/!!!
///3
///    /*************************************************************
///    Notes for Single String Transformation "SINGLE_STRING_COLLECTION_A"
///       1) First we build a string that represents the collection using REGEXP_COUNT.
///       2) We replace the FORALL loops with the bulk insert we have prepared in the before step.
///
///    Then, we perform the insertion with the bulk operation.
///    *************************************************************/
///
///    :PACKAGE_VARIABLE.TYPE_COLUMN_A := :PACKAGE_VARIABLE.TYPE_COLUMN_A;
///    SELECT A_COL
///      INTO :V_INDEXES
///      FROM DUAL;
///      CREATE OR REPLACE TEMPORARY TABLE BULK_INSERT_CONTENT_TABLE AS
///      SELECT I.VALUE
///      FROM TABLE(FLATTEN(input => REGEXP_SUBSTR(PACKAGE_VARIABLE.GETPACKAGEARRAY('PKG_VARS_CONTRACTS', 'g_type_column_a'), '([^' || 'SINGLE_STRING_COLLECTION_A' || ']*)', 1, LEVEL(1), '', 1))) I;
///      UPDATE <TABLE_A> SET A_COL = T.A_COL FROM BULK_INSERT_CONTENT_TABLE T;
///      ALTER BULK_INSERT_CONTENT_TABLE SWAP WITH I_DATA_IN;
///      !!!RESOLVE EWI!!! /*** SSC-EWI-0036 - THE ORIGINAL FORALL STATEMENT WAS TRANSFORMED BECAUSE ITS CONTENT CONTAINS A PATTERN ***/!!!
///      LOOP!!!RESOLVE EWI!!! /*** SSC-EWI-OR0124 - LOOP CONVERSION IS PARTIALLY SUPPORTED. ***/!!!
///        FOR I IN 1 TO V_INDEXES.COUNT DO
///          /* Comentarios encima*/ CREATE OR REPLACE TEMPORARY TABLE BULK_INSERT_CONTENT_TABLE AS
///          !!!RESOLVE EWI!!! /*** SSC-EWI-GS0010 - PROCEDURE MAY THROW CONDITIONALLY A EXCEPTION, NON FUNCTIONAL EQUIVALENT ***/!!!
///          SELECT I.VALUE
///          FROM TABLE(FLATTEN(input => REGEXP_SUBSTR(I_DATA_IN, '([^' || 'SINGLE_STRING_COLLECTION_A' || ']*)', 1, LEVEL(1), '', V_INDEXES[I]))) I;
///          /* Comentarios encima*/ UPDATE <TABLE_A> SET A_COL = T.A_COL FROM BULK_INSERT_CONTENT_TABLE T /* comentario al final */;
///          ALTER BULK_INSERT_CONTENT_TABLE SWAP WITH I_DATA_IN;
///        ENDFOR;!!!RESOLVE EWI!!! /*** SSC-EWI-OR0123 - -- CONCERN : VERIFY THE OUTPUT CODE ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-EWI-GS0010 - PROCEDURE MAY THROW CONDITIONALLY A EXCEPTION, NON FUNCTIONAL EQUIVALENT ***/!!!
///    !!!RESOLVE EWI!!! /*** SSC-NORVEVEX-ORA0019 - BULK EXCEPTIONS COLLECTION INTERNAL IMPLEMENTATION ***/!!!
///    EXCEPTION
///      WHEN EXCEPTION THEN
///        BEGIN
///          IF (SQLCODE = -24381) THEN
///            FOR ERRORS IN 1 .. SQL%BULK_EXCEPTIONS.COUNT LOOP
///              V_ERROR_COUNT := V_ERROR_COUNT + 1;
///              V_ERRORIDX := SQL%BULK_EXCEPTIONS(ERRORS).ERROR_INDEX;
///              V_ERRORCODE := SQL%BULK_EXCEPTIONS(ERRORS).ERROR_CODE;
///              V_SQLERRM := SQLERRM(-V_ERRORCODE);
///              DBMS_OUTPUT.PUT_LINE('Error ' || ERRORS || ' occurred during iteration ' || V_ERRORIDX);
///              DBMS_OUTPUT.PUT_LINE('Oracle error ' || V_ERRORCODE || ' occurred: ' || V_SQLERRM);
///            END LOOP;
///          END IF;
///          RAISE;
///        EXCEPTION
///          WHEN OTHERS THEN
///            RAISE;
///        END;
///
///   END;
///  END;
/// </code>
/// </example>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllPatternReplacer : OraToSSProcedureBodyReplacer<OraPlProcedureDeclareSectionBody>
{

    /// <summary>
    /// Used unguarded in ReplaceNode but with a null check in
    /// TransformErrorLoggingHandlerStatement, so the import may be absent only when the
    /// error-logging path never runs.
    /// </summary>
    private readonly TransformationVisitors TransformationVisitors;
    /// <summary>
    /// Optional import; every overlay decision checks it for null, so when it is absent no LOG
    /// ERRORS overlay is built and the plain pattern replacement runs alone.
    /// </summary>
    private readonly IForAllErrorLoggingBuilder ErrorLoggingBuilder;

    /// <summary>
    /// Above the procedure body replacer (High), which also matches procedure bodies, so a body with
    /// identified FORALL patterns comes here first.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    [ImportingConstructor]
    public OraToSSForAllPatternReplacer(
        [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper,
        [Import(AllowDefault = true)] TransformationVisitors transformationVisitors,
        [Import(AllowDefault = true)] IForAllErrorLoggingBuilder errorLoggingBuilder) : base(outParameterHelper)
    {
        TransformationVisitors = transformationVisitors;
        ErrorLoggingBuilder = errorLoggingBuilder;
    }

    /// <summary>
    /// Applies only when every identified pattern resolved to ForAllTransformation.Pattern; a
    /// single pattern of another kind leaves the whole body to other replacers.
    /// </summary>
    protected override bool CustomIsApplicable(OraPlProcedureDeclareSectionBody node, OraToSnowContext context)
    {
        var forAllPatternSummary = OraDecorations.GetForAllPatternSummary(node, context.ItemInstance);

        return forAllPatternSummary != null
            && forAllPatternSummary.IdentifiedPatterns.All(pattern => pattern.ForAllTransformation == ForAllTransformation.Pattern);
    }

    protected override void EnterNode(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx)
    {
        // Children are visited even though the body is replaced, so nested nodes still reach their
        // own replacers.
        ctx.Visitor.SkipChildren(false);

        base.EnterNode(node, ctx);
    }

    /// <summary>
    /// Order matters here: placeholders are planted while the body is built, the whole compound is
    /// transformed, and only then are placeholders swapped for overlay loops by their 1-based
    /// index.
    /// </summary>
    protected override SqlCompoundStat ReplaceNode(OraPlProcedureDeclareSectionBody node, OraToSnowContext ctx, ref Dictionary<IssueName, string> warnings)
    {
        var forAllPatternSummary = OraDecorations.GetForAllPatternSummary(node, ctx.ItemInstance);

        // The DECLARE keyword is emitted only when the summary holds declaration items, so an
        // empty list gives a bare declaration section.
        var newDeclareBlock = Sql.DeclareStatement(
            declare: forAllPatternSummary.DeclarationItems.Any(),
            Sql.DeclarationItemList(Sequence.Create(forAllPatternSummary.DeclarationItems.ToList())));

        // Null when no handler mentions bulk exceptions; the overlay builder then gets null and
        // ResolveExceptionHandler keeps the original clause.
        var bulkExceptionsHandler = FindBulkExceptionsHandler(node.Body);
        var errorLoggingOverlays = new List<IList<ISqlStatement>>();

        // Filling errorLoggingOverlays is a side effect of this call, and placeholder indices
        // point into that list, so it must run before ApplyErrorLoggingOverlays.
        var bodyNl = BuildProcedureStatements(forAllPatternSummary, bulkExceptionsHandler, errorLoggingOverlays, ctx).Build();

        // Overlays are written into the outer SqlCompoundStat exception handler after placeholder
        // expansion, so the ERROR_LOGGING loop stays inside the IBE-owned exception block.
        var resolvedExceptionClause = ResolveExceptionHandler(node, forAllPatternSummary, bulkExceptionsHandler);

        var sqlCompoundStat = Sf.CompoundStat(newDeclareBlock, bodyNl, resolvedExceptionClause);

        IAst innerStatement = sqlCompoundStat;
        // The null argument means no single pattern applies here; each Dml statement carries its
        // own pattern through SetForAllPattern.
        TransformationVisitors.TransformForAll(ref innerStatement, ctx, EwiProcessor, LocationService, null);
        ctx.OriginalNode.MarkTransformation(ctx);

        var transformedCompound = innerStatement as SqlCompoundStat;
        // If the transform yields something other than a compound, the untransformed compound is
        // returned and pending overlays are dropped.
        if (transformedCompound is null)
            return sqlCompoundStat;

        return ApplyErrorLoggingOverlays(transformedCompound, errorLoggingOverlays, ctx);
    }

    /// <summary>
    /// When the procedure already has exception handlers and INSERT ... LOG ERRORS overlays are pending,
    /// omit the original IBE handler so Snowflake can use the re-signaling BEGIN/END handler from the overlay.
    /// </summary>
    private SqlExceptionHandlerSection ResolveExceptionHandler(
        OraPlProcedureDeclareSectionBody node,
        ForAllPatternSummary forAllPatternSummary,
        SqlExceptionHandler? bulkExceptionsHandler)
    {
        // The original handler is dropped only when the body has exactly one handler, the
        // bulk-exceptions handler was found, a builder is present, and some SAVE EXCEPTIONS
        // pattern writes to a resolvable table.
        var exceptionClause = node.Body.ExceptionHandlerClause.Value;
        var hasSupportedPendingOverlay =
            exceptionClause is not null
            && exceptionClause.ExceptionHandlers.Count == 1
            && ErrorLoggingBuilder is not null
            && bulkExceptionsHandler is not null
            && forAllPatternSummary.IdentifiedPatterns.Any(pattern =>
                pattern.HasSaveExceptions
                && TryGetSupportedTarget(pattern.Dml, out _));

        // Null here means the compound is built without an exception section.
        return hasSupportedPendingOverlay ? null! : node.Body.ExceptionHandlerClause.Value!;
    }

    /// <summary>
    /// Replaces <see cref="OraDecorations.ForAllErrorLoggingPlaceholder"/> markers with
    /// <see cref="IForAllErrorLoggingBuilder"/> output when deferring overlays into the outer exception handler.
    /// </summary>
    private static SqlCompoundStat ApplyErrorLoggingOverlays(
        SqlCompoundStat compound,
        IReadOnlyList<IList<ISqlStatement>> overlays,
        OraToSnowContext ctx)
    {
        // With no overlays the compound is returned as is, so it is never rebuilt.
        if (!overlays.Any())
            return compound;

        var expandedStatements = Sequence.Create(ExpandOverlayPlaceholders(compound.Statements, overlays, ctx));

        if (compound is SfCompoundStat sfCompound)
        {
            // An SfCompoundStat is copied so its other parts are kept; only the statement list is
            // replaced.
            return sfCompound.Copy(
                statements: expandedStatements,
                trackerTokenSource: ctx);
        }

        // Fallback rebuild with no declare block; a declaration on a compound that is not an
        // SfCompoundStat does not carry over.
        return Sf.CompoundStat(
            null!,
            expandedStatements,
            compound.Exception.HasValue ? compound.Exception!.Value : null!);
    }

    /// <summary>
    /// Replaces each <see cref="OraDecorations.ForAllErrorLoggingPlaceholder"/> statement with the
    /// matching overlay loop produced by <see cref="IForAllErrorLoggingBuilder"/>.
    /// </summary>
    private static List<ISqlStatement> ExpandOverlayPlaceholders(
        Sequence<ISqlStatement> statements,
        IReadOnlyList<IList<ISqlStatement>> overlays,
        OraToSnowContext ctx)
    {
        var expanded = new List<ISqlStatement>();

        foreach (var statement in statements)
        {
            if (statement is ICompound compound)
            {
                var overlayIndex = OraDecorations.GetForAllErrorLoggingPlaceholder(compound, ctx.ItemInstance);
                // The placeholder index is 1-based and 0 means unmarked; out-of-range indices
                // leave the statement as it is instead of failing.
                if (overlayIndex > 0 && overlayIndex <= overlays.Count)
                {
                    // One placeholder statement expands into every statement of its overlay.
                    expanded.AddRange(overlays[overlayIndex - 1]);
                    continue;
                }
            }

            expanded.Add(statement);
        }

        return expanded;
    }

    /// <summary>
    /// Output order per pattern is statements above it, the DML statement, then a placeholder when
    /// an overlay was built; StatementsBelow are added once after all patterns.
    /// </summary>
    private SequenceBuilder<ISqlStatement> BuildProcedureStatements(
        ForAllPatternSummary patternSummary,
        SqlExceptionHandler? bulkExceptionsHandler,
        IList<IList<ISqlStatement>> errorLoggingOverlays,
        OraToSnowContext ctx)
    {
        var bodyNl = new SequenceBuilder<ISqlStatement>();

        // A null summary or pattern list gives an empty body.
        if (patternSummary?.IdentifiedPatterns is null)
            return bodyNl;

        foreach (var pattern in patternSummary.IdentifiedPatterns)
        {
            bodyNl.AddRange(pattern.StatementsAbove);

            var resultStatement = Ora.Stat(pattern.Dml, semicolon: true);
            // The pattern is attached to the statement so the later ForAll transform can rebuild
            // the set-based form from it.
            OraDecorations.SetForAllPattern(resultStatement, ctx.ItemInstance, pattern);

            bodyNl.Add(resultStatement);

            // Add the EWI directly when we know the Core AST will output RETURNING before sf_for
            if (pattern.Dml.HasReturningClause())
                EwiProcessor.AddEwiDecoration(resultStatement, ctx, IssueName.ReturningClauseInForall, args: "RETURNING CLAUSE IN FORALL");

            // INSERT ... LOG ERRORS inside FORALL (ORA-24381 detection + per-row error table).
            // Non-fatal: unsupported targets skip overlay emission and keep the original pattern replacement path.
            if (pattern.HasSaveExceptions
                && ErrorLoggingBuilder is not null
                && TryGetSupportedTarget(pattern.Dml, out var errorTableName))
            {
                // The EWI carries the resolved error table name, which is never empty at this
                // point.
                EwiProcessor.AddEwiDecoration(resultStatement, ctx, IssueName.ForAllErrorLoggingDetected, args: errorTableName);

                // Handler rows are transformed with Oracle semantics; only the guard and loop shape come from IBE.
                var handlerStatements = ErrorLoggingBuilder
                    .Build(
                        errorTableName,
                        pattern.CollectionName,
                        bulkExceptionsHandler,
                        pattern,
                        pattern.Dml,
                        ctx.ItemInstance,
                        transformHandlerStatement: statement => TransformErrorLoggingHandlerStatement(
                            statement, ctx, pattern),
                        decorateRejectLoop: loop => EwiProcessor.AddEwiDecoration(loop!, ctx, IssueName.OracleForLoopConversion))
                    .ToList();

                // Add the overlay before the placeholder: its index is the list count after the
                // add, which makes it 1-based (first overlay gets 1).
                errorLoggingOverlays.Add(handlerStatements);

                // Placeholder remains in the forall pattern body; overlays are pasted into the outer
                // SqlExceptionHandler after Flatten (see ApplyErrorLoggingOverlays).
                var placeholderStat = Ora.Stat(Sql.NullStatement());
                // A null statement marks the spot; ExpandOverlayPlaceholders replaces it by index.
                OraDecorations.SetForAllErrorLoggingPlaceholder(placeholderStat, ctx.ItemInstance, errorLoggingOverlays.Count);
                bodyNl.Add(placeholderStat);
            }
        }

        if (patternSummary.StatementsBelow != null)
            bodyNl.AddRange(patternSummary.StatementsBelow);

        return bodyNl;
    }

    /// <summary>
    /// Returns the physical table name written by an INSERT, UPDATE, or MERGE targeted by a
    /// PA-resolved collection variable. Empty for SELECT or unsupported statement shapes.
    /// </summary>
    private static bool TryGetSupportedTarget(ISqlDml dml, out string targetTable)
    {
        // INSERT is inspected through its body, while UPDATE and MERGE are handed over whole;
        // SELECT and any other DML give no table.
        ICompound? body = dml switch
        {
            SqlInsertStatement insert => insert.Body,
            SqlUpdateStatement update => update,
            SqlMergeStatement merge => merge,
            _ => null
        };

        // A null table name from the helper becomes empty, so the return value only says whether a
        // table was found.
        targetTable = body is null ? string.Empty : OraLoggingErrorsHelper.GetDmlTargetTableName(body) ?? string.Empty;
        return !string.IsNullOrEmpty(targetTable);
    }

    /// <summary>
    /// Find the BULK EXCEPTIONS OTHERS handler already emitted by OraIsSavedExceptionsTransformationVisitor.
    /// </summary>
    private static SqlExceptionHandler? FindBulkExceptionsHandler(OraPlBody body)
    {
        var exceptionClause = body.ExceptionHandlerClause.Value;
        // Only the first handler holding an OraPlSqlBulkExceptions node is returned; null when the
        // body has no exception clause.
        return exceptionClause?.ExceptionHandlers
            .FirstOrDefault(handler => handler.Descendants().OfType<OraPlSqlBulkExceptions>().Any());
    }

    /// <summary>
    /// Runs ForAll placeholder substitution on handler content while <see cref="OraToSnowContext.InForAllErrorLoggingHandler"/>
    /// is true and collection names are forced to align with <see cref="ForAllPattern.CollectionName"/>.
    /// </summary>
    /// <param name="statement">Statement from <see cref="IForAllErrorLoggingBuilder.Build"/> before ToSnow.</param>
    /// <param name="ctx">Replacement context carrying handler mode and ForAll error-logging collection name.</param>
    /// <param name="pattern">Enclosing ForAll pattern; supplies <see cref="ForAllPattern.CollectionName"/> for transformation.</param>
    /// <returns>Transformed statement when applicable; otherwise the original statement unchanged.</returns>
    private ISqlStatement TransformErrorLoggingHandlerStatement(
        ISqlStatement statement,
        OraToSnowContext ctx,
        ForAllPattern pattern)
    {
        IAst astStatement = statement;
        // The collection name is saved and restored so nested calls do not leak this pattern's
        // name, but the handler flag is always reset to false instead of being restored.
        var previousCollectionName = ctx.ForAllErrorLoggingCollectionName;

        ctx.InForAllErrorLoggingHandler = true;
        ctx.ForAllErrorLoggingCollectionName = pattern.CollectionName;
        try
        {
            // A missing TransformationVisitors leaves the statement unchanged.
            TransformationVisitors?.TransformForAll(ref astStatement, ctx, EwiProcessor, LocationService, pattern);
        }
        finally
        {
            ctx.InForAllErrorLoggingHandler = false;
            ctx.ForAllErrorLoggingCollectionName = previousCollectionName;
        }

        // Assumes the transform gives back a statement; any other node type throws
        // InvalidCastException.
        return (ISqlStatement)astStatement;
    }
}
