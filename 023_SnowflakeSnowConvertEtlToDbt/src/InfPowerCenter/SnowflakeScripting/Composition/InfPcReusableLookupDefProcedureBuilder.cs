/*
 * Turns one reusable connected lookup into a Snowflake stored procedure that takes a table of row
 * id and input value pairs and returns each row id with the matched lookup columns. Build picks
 * the join key from the first condition and builds the returns clause, then branches on
 * InstanceSourceFilter. A non-blank filter goes to BuildReusableLookupDynamicFilterProcedure,
 * which assembles the query as concatenated text for EXECUTE IMMEDIATE. Otherwise the query is
 * built as an AST from BuildInputAdapterCte, a left join against the lookup table or the override
 * subquery, and BuildUseAnyValueQualify. Both shapes hand their body, parameters and returns
 * clause to the injected emitter under the name from ReusableLookupDefName. Override variables
 * found by the two regexes become both bind references in the override text and extra VARCHAR
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Builds the Snowflake stored procedure for a reusable INF PowerCenter connected lookup
/// transformation.
///
/// The <c>cte_in</c> input adapter CTE reads <c>$1</c> as the row id and <c>$2</c> as the
/// input port from <c>IDENTIFIER(:source_table)</c>.
///
/// Two shapes:
///   1. Static (no <c>InstanceSourceFilter</c>): body = adapter CTE + a
///      <c>LEFT OUTER JOIN</c> against the lookup table or the <c>SqlOverride</c> subquery
///      aliased <c>lkp</c> on <c>lkp.&lt;lhs&gt; = cte_in.&lt;port&gt;</c>, deduplicated with
///      <c>QUALIFY ROW_NUMBER() OVER (PARTITION BY cte_in.__row_id ORDER BY lkp.&lt;lhs&gt;) = 1</c>.
///      When the override references a variable, it becomes an extra procedure parameter.
///   2. Dynamic (<c>InstanceSourceFilter</c> present): the same query is assembled at run time
///      and run through <c>EXECUTE IMMEDIATE</c>, with a <c>where_clause</c> that falls back to
///      <c>'TRUE'</c> when <c>:source_filter</c> is null or blank.
///
/// The Use Any Value dedup carries the SSC-NORVEVEX-INF0070 comment. The lookup table is
/// qualified with the <c>YOUR_DB</c>.<c>YOUR_SCHEMA</c> placeholders.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcReusableLookupDefProcedureBuilder))]
public class InfPcReusableLookupDefProcedureBuilder : IInfPcReusableLookupDefProcedureBuilder
{
    /// <summary>
    /// Turns the body, parameter list and returns clause into the final procedure statement, for
    /// both shapes.
    /// </summary>
    private readonly ISfCreateProcedureEmitter procedureEmitter;

    /// <summary>
    /// Attached to the QUALIFY in both shapes: as an AST line comment in the static shape and as --
    /// text inside the generated query in the dynamic one.
    /// </summary>
    private const string UseAnyValueNorvevexComment =
        "** SSC-NORVEVEX-INF0070 - Use Any Value RETURNS AN ARBITRARY ROW WHEN MULTIPLE ROWS MATCH; " +
        "IN SNOWFLAKE THE SELECTED ROW MAY VARY PER RUN. ADD AN ORDER BY TO THE LOOKUP SQL " +
        "OVERRIDE ONLY IF A SPECIFIC ROW IS REQUIRED. **";

    /// <summary>
    /// Names the input adapter CTE and qualifies its columns in the select list, the ON condition
    /// and the QUALIFY, so all of these references stay in step with it.
    /// </summary>
    private const string CteInAlias = "cte_in";
    /// <summary>
    /// Aliases the join's right side, whether it is the lookup table, the override subquery or the
    /// dynamic filtered subquery.
    /// </summary>
    private const string LkpAlias = "lkp";

    [ImportingConstructor]
    public InfPcReusableLookupDefProcedureBuilder(
        ISfCreateProcedureEmitter procedureEmitter)
    {
        // Rejects a null emitter at construction rather than later in Build.
        ArgumentNullException.ThrowIfNull(procedureEmitter);
        this.procedureEmitter = procedureEmitter;
    }

    public ISqlStatement Build(InfPcConnectedLookup lookup)
    {
        // The lookup column names drive both the returns clause and the final select list, in this
        // order.
        var outputColumns = lookup.LookupColumns
            .Select(c => c.Name)
            .ToList();

        // A case-insensitive set, so a condition side matches an output column whatever its case.
        var outputColSet = outputColumns.ToHashSet(StringComparer.OrdinalIgnoreCase);
        Condition? firstCondition = lookup.Conditions.FirstOrDefault();
        // Whichever side of the first condition names an output column goes on lkp, and the other
        // side goes on cte_in. For Left = "EMP_ID", Right = "IN_EMP_ID" and output column
        // "emp_id", this yields lkp.EMP_ID = cte_in.IN_EMP_ID; if Left names no output column, the
        // sides swap. With no condition, the first output column is paired with the first input
        // column, using an empty string for an empty list.
        var (lookupSideCol, inputPort) = firstCondition is null
            ? (outputColumns.FirstOrDefault() ?? string.Empty, lookup.InputColumns.FirstOrDefault()?.Name ?? string.Empty)
            : outputColSet.Contains(firstCondition.Left)
                ? (firstCondition.Left, firstCondition.Right)
                : (firstCondition.Right, firstCondition.Left);

        var returnsClause = BuildReusableLookupReturnsClause(outputColumns);

        // Only the first variable is kept here; the static shape uses it just to decide whether
        // BindOverrideVar rewrites tokens, while the parameters come from
        // ResolveOverrideVariableNames.
        string? overrideVar = ResolveOverrideVariableName(lookup);

        bool hasOverride = !string.IsNullOrEmpty(lookup.SqlOverride?.Trim());

        // The dynamic shape is checked first and takes precedence over any SqlOverride: its query
        // selects from the table named by Source, and it adds source_filter instead of override
        // variable parameters.
        if (!string.IsNullOrEmpty(lookup.InstanceSourceFilter?.Trim()))
        {
            return BuildReusableLookupDynamicFilterProcedure(
                lookup, outputColumns, lookupSideCol, inputPort, returnsClause);
        }

        // Either way the right side carries the alias lkp, which the select list, the ON condition
        // and the QUALIFY all reference.
        SqlTableReference joinRhs = hasOverride
            ? BuildOverrideSubqueryFactor(lookup, overrideVar)
            : Sql.TableOrQueryFactor(
                BuildQualifiedLookupTableName(lookup),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(null, Sql.SimpleName(LkpAlias)) });

        var innerBody = BuildReusableLookupStaticBodyQuery(
            outputColumns, lookupSideCol, inputPort, joinRhs);

        // The single statement wraps the query so that the procedure returns its result set; the
        // static shape needs no declarations.
        var bodyStatements = new List<ISqlStatement>
        {
            InfPcReusableDefProcSqlHelper.BuildResultsetReturnCompound(innerBody),
        };

        // source_table comes first and feeds IDENTIFIER(:source_table) in the input adapter CTE.
        var parameters = new List<SqlParameterDeclaration>
        {
            InfPcReusableDefProcSqlHelper.BuildVarcharParameter("source_table"),
        };
        // One parameter per variable the override names; each name matches the bind reference
        // written into the override text.
        foreach (var variableName in ResolveOverrideVariableNames(lookup))
        {
            parameters.Add(InfPcReusableDefProcSqlHelper.BuildVarcharParameter(variableName));
        }

        // The static and dynamic shapes emit under the same name, both taken from
        // ReusableLookupDefName.
        return procedureEmitter.EmitReusablePackageProcedureStatement(
            ReusableLookupDefName(lookup),
            bodyStatements.ToArray(),
            parameters,
            returnsClause);
    }

    /// <summary>
    /// Resolves the folder and the bare definition name through InfPcSharedObjectNaming, each from
    /// a declaring value and a value on the lookup, and joins them into the procedure name.
    /// </summary>
    internal static string ReusableLookupDefName(InfPcConnectedLookup lookup)
    {
        string folder = InfPcSharedObjectNaming.ResolveDeclaringFolder(
            lookup.DeclaringFolderName,
            lookup.ContainingFolderName);
        string bareName = InfPcSharedObjectNaming.ResolveDefinitionName(
            lookup.DeclaringDefinitionName,
            lookup.Name);
        return InfPcSharedObjectNaming.BuildName(folder, bareName);
    }

    /// <summary>
    /// Returns the first variable the trimmed override names, lower-cased, or null when the
    /// override is null, blank or names none. For "WHERE d = $$Run_Date AND e = $$Other" it returns
    /// "run_date".
    /// </summary>
    internal static string? ResolveOverrideVariableName(InfPcConnectedLookup lookup)
    {
        var overrideTrimmed = lookup.SqlOverride?.Trim();
        if (string.IsNullOrEmpty(overrideTrimmed))
        {
            return null;
        }

        var match = OverrideVariableNamePattern.Match(overrideTrimmed);
        if (!match.Success)
        {
            return null;
        }

        return match.Groups[1].Value.ToLowerInvariant();
    }

    /// <summary>Every distinct variable the override names, lower-cased, in order of first use.</summary>
    internal static IReadOnlyList<string> ResolveOverrideVariableNames(InfPcConnectedLookup lookup)
    {
        // A null override is treated as empty and yields an empty list. Lower-casing happens
        // before Distinct, so $$Run_Date and $$RUN_DATE produce a single parameter.
        return OverrideVariableNamePattern.Matches(lookup.SqlOverride?.Trim() ?? string.Empty)
            .Select(match => match.Groups[1].Value.ToLowerInvariant())
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Column order must match the final select: __row_id as BIGINT first, then each lookup column
    /// as unsized VARCHAR.
    /// </summary>
    private static SqlReturnsClause BuildReusableLookupReturnsClause(
        IReadOnlyList<string> outputColumns)
    {
        var typedColumns = new List<(string Name, SqlDataType Type)>
        {
            ("__row_id", Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.BIGINT), dataTypeSize: null)),
        };
        typedColumns.AddRange(outputColumns.Select(c =>
            (c, (SqlDataType)Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR), dataTypeSize: null))));

        return InfPcReusableDefProcSqlHelper.BuildTypedReturnsClause(typedColumns);
    }

    /// <summary>
    /// Builds YOUR_DB.YOUR_SCHEMA.&lt;Source&gt; with Source passed through SanitizeIdentifier; the
    /// dynamic shape writes the same name as text.
    /// </summary>
    private static SqlName BuildQualifiedLookupTableName(InfPcConnectedLookup lookup)
    {
        return Sql.DotName(
            Sql.DotName(
                Sql.SimpleName("YOUR_DB"),
                Sql.SimpleName("YOUR_SCHEMA")),
            Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(lookup.Source)));
    }

    /// <summary>
    /// Assembles WITH cte_in AS (...) SELECT ... FROM cte_in LEFT OUTER JOIN &lt;joinRhs&gt; ON ...
    /// QUALIFY .... The left join keeps every input row, so a row id with no match still comes
    /// back, with NULL lookup columns.
    /// </summary>
    private static SqlWithCte BuildReusableLookupStaticBodyQuery(
        IReadOnlyList<string> outputColumns,
        string lookupSideCol,
        string inputPort,
        SqlTableReference joinRhs)
    {
        SqlCommonTableExpression inputAdapterCte = BuildInputAdapterCte(inputPort);

        // __row_id is taken from cte_in rather than lkp, so it is filled even for unmatched rows.
        var finalSelectColExprs = new List<SqlExpr>
        {
            Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(CteInAlias),
                Sql.SingleNameExpr("__row_id")),
        };
        // Each lookup column is re-aliased to its own name, so the result column names line up
        // with the returns clause.
        finalSelectColExprs.AddRange(outputColumns.Select(c =>
            Sql.ExprAlias(
                Sql.QualifiedNameExpr(Sql.SingleNameExpr(LkpAlias), Sql.SingleNameExpr(c)),
                Sql.AsClause(Sql.SimpleName(c)))));

        // The input port name must equal the alias given to $2 in BuildInputAdapterCte, or
        // cte_in.<port> would not resolve.
        SqlEql joinCondition = Sql.Eql(
            Sql.QualifiedNameExpr(Sql.SingleNameExpr(LkpAlias), Sql.SingleNameExpr(lookupSideCol)),
            Sql.QualifiedNameExpr(Sql.SingleNameExpr(CteInAlias), Sql.SingleNameExpr(inputPort)));

        SqlNaturalQualifiedJoin joinElement = Sql.NaturalQualifiedJoin(
            null,
            null,
            Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left)),
            joinRhs,
            null,
            Sql.OnCondition(joinCondition));

        SqlJoinedTable joinedTable = Sql.JoinedTable(
            Sql.TableOrQueryFactor(Sql.SimpleName(CteInAlias)),
            joinElement);

        SqlFromClause fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { joinedTable });

        // QUALIFY follows FROM in the clause array, so it filters the rows after the join.
        SqlQualify qualify = BuildUseAnyValueQualify(lookupSideCol);

        SqlSelect finalSelect = Sql.Select(Sql.SelectBody(
            null,
            finalSelectColExprs.ToArray(),
            new SqlSelectBodyClause[] { fromClause, qualify }));

        // cte_in is the only CTE, and the final select reads it under the same alias.
        return Sql.WithCte(
            finalSelect,
            null,
            Sequence.Create<SqlWithElement, SqlComma>(inputAdapterCte));
    }

    /// <summary>
    /// The caller's table is read by position: column 1 becomes __row_id and column 2 is renamed to
    /// the input port, so only the order of its columns matters, not their names.
    /// </summary>
    private static SqlCommonTableExpression BuildInputAdapterCte(string inputPort)
    {
        // IDENTIFIER(:source_table) resolves the table name from the procedure parameter when the
        // procedure runs.
        SqlTableValuedFunctionCall identifierCall = Sql.TableValuedFunctionCall(
            Sql.SimpleName("IDENTIFIER"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("source_table"))),
            }),
            null);

        SqlSelect adapterSelect = Sql.Select(Sql.SelectBody(
            null,
            new SqlExpr[]
            {
                Sql.ExprAlias(
                    Sql.DollarExpression(Sql.Literal((decimal)1)),
                    Sql.AsClause(Sql.SimpleName("__row_id"))),
                Sql.ExprAlias(
                    Sql.DollarExpression(Sql.Literal((decimal)2)),
                    Sql.AsClause(Sql.SimpleName(inputPort))),
            },
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { identifierCall }),
            }));

        return Sql.CommonTableExpression(
            Sql.SimpleName(CteInAlias),
            adapterSelect,
            null,
            null,
            true);
    }

    private static SqlQualify BuildUseAnyValueQualify(string lookupSideCol)
    {
        // ROW_NUMBER numbers the joined rows of each input row id, and keeping number 1 leaves one
        // lookup row per input row. Each row in a partition matched on lkp.<lhs> = cte_in.<port>,
        // so the ORDER BY values tie and the surviving row is not fixed, which is what the
        // attached comment warns about.
        SqlWindowFunctionExpr windowFunctionExpr = Sql.WindowFunctionExpr(
            Sql.FunctionExpr(Sql.SingleNameExpr("ROW_NUMBER"), null),
            Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(
                    null,
                    Sql.WindowPartitionClause(null, new SqlExpr[]
                    {
                        Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(CteInAlias),
                            Sql.SingleNameExpr("__row_id")),
                    }),
                    Sql.OrderBy(new SqlOrderByValue[]
                    {
                        Sql.OrderDirection(Sql.QualifiedNameExpr(
                            Sql.SingleNameExpr(LkpAlias),
                            Sql.SingleNameExpr(lookupSideCol))),
                    }),
                    null)));

        // The warning is attached to the QUALIFY node as a line comment, so it is emitted next to
        // the dedup clause.
        return Sql.Qualify(
            Sql.Eql(windowFunctionExpr, Sql.LiteralExpr(Sql.Literal((decimal)1))))
            .ApplyToComments(b => b.Add(Sql.LineComment(UseAnyValueNorvevexComment)));
    }

    /// <summary>
    /// Dynamic-filter shape. Assembles the adapter CTE, the <c>LEFT JOIN</c> against the filtered
    /// lookup table and the Use Any Value <c>QUALIFY</c> as query text around <c>:source_table</c>
    /// and <c>:where_clause</c>, then runs it with <c>EXECUTE IMMEDIATE</c>. The
    /// <c>where_clause</c> defaults to <c>'TRUE'</c> when <c>:source_filter</c> is null or blank.
    /// </summary>
    private ISqlStatement BuildReusableLookupDynamicFilterProcedure(
        InfPcConnectedLookup lookup,
        IReadOnlyList<string> outputColumns,
        string lookupSideCol,
        string inputPort,
        SqlReturnsClause returnsClause)
    {
        // Must match the column name in the returns clause and in the static shape.
        var rowIdColName = "__row_id";
        var columnsList = string.Join(", ", outputColumns);
        // Produces lkp.C AS C for each column; the newline and spacing only lay out the generated
        // text.
        var selectAliased = string.Join(",\n                      ", outputColumns.Select(c => $"{LkpAlias}.{c} AS {c}"));
        var identIn = $"YOUR_DB.YOUR_SCHEMA.{EtlNameUtilities.SanitizeIdentifier(lookup.Source)}";

        // Prefixed with -- because here the warning is plain text inside the query rather than an
        // AST comment.
        const string norvevexComment = $"--{UseAnyValueNorvevexComment}";
        // head ends right after FROM, so the :source_table value is spliced in as the table name.
        var head = $@"
         WITH {CteInAlias} AS (
            SELECT $1 AS {rowIdColName},
                   $2 AS {inputPort}
            FROM ";
        // mid ends right after WHERE, so the :where_clause value is spliced in as the filter on
        // the lookup table.
        var mid = $@"
         )
         SELECT {CteInAlias}.{rowIdColName},
                {selectAliased}
         FROM {CteInAlias}
         LEFT JOIN (
            SELECT {columnsList}
            FROM {identIn}
            WHERE ";
        // The -- comment ends at its line break, so the QUALIFY must stay on the following line or
        // it would be commented out.
        var tail = $@"
         ) {LkpAlias}
            ON {LkpAlias}.{lookupSideCol} = {CteInAlias}.{inputPort}
         {norvevexComment}
         QUALIFY ROW_NUMBER() OVER (PARTITION BY {CteInAlias}.{rowIdColName} ORDER BY {LkpAlias}.{lookupSideCol}) = 1";

        // Builds head || :source_table || mid || :where_clause || tail, with both values spliced
        // in as raw text. For source_table 'STG.IN_ROWS' and source_filter 'STATUS = 1', the query
        // contains FROM STG.IN_ROWS and WHERE STATUS = 1, so source_table must hold a table name
        // and the filter must hold a predicate.
        SqlConcatenation queryExpr = Sql.Concatenation(
            Sql.Concatenation(
                Sql.Concatenation(
                    Sql.Concatenation(InfPcTranslationHelpers.BuildSqlTextLiteral(head),
                        Sql.HostParameterName(Sql.SingleNameExpr("source_table"))),
                    InfPcTranslationHelpers.BuildSqlTextLiteral(mid)),
                Sql.HostParameterName(Sql.SingleNameExpr("where_clause"))),
            InfPcTranslationHelpers.BuildSqlTextLiteral(tail));

        // A null or blank filter becomes the text TRUE, so the spliced WHERE TRUE keeps every
        // lookup row; any other filter is used as given.
        SqlExpr whereClauseFallback = ParseSqlExprOrFallback(
            "IFF(:source_filter IS NULL OR TRIM(:source_filter) = '', 'TRUE', :source_filter)");

        // Serves as the initializer of where_clause, so the fallback is computed from
        // source_filter when the variable is declared.
        SqlLocalVariableAssignExpression whereClauseLvar = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
            whereClauseFallback);

        // res comes from the shared helper; it later receives the EXECUTE IMMEDIATE result that
        // RETURN TABLE reads.
        var declarations = new List<SqlDeclarationItemWithSemiColon>
        {
            InfPcReusableDefProcSqlHelper.BuildResDeclarationItem(),
        };
        declarations.Add(Sql.DeclarationItemWithSemiColon(
            Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName("query") }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR),
                    dataTypeSize: null)),
                null)));
        declarations.Add(Sql.DeclarationItemWithSemiColon(
            Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName("where_clause") }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR),
                    dataTypeSize: null)),
                whereClauseLvar)));

        // query must be assigned before the EXECUTE IMMEDIATE that reads :query.
        SfStat assignQuery = Sf.Stat(Sf.AssignStat(Sql.SimpleName("query"), queryExpr), true);
        SqlSubQuery executeQuery = Sql.SubQuery(
            Sql.Execute(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyExpr(Sql.HostParameterName(Sql.SingleNameExpr("query")), null)),
            true,
            true);
        SfStat assignRes = Sf.Stat(Sf.AssignStat(Sql.SimpleName("res"), executeQuery), true);

        // Declarations come first, then the statements in order: build the query, run it into res,
        // return res as a table.
        ISqlStatement body = InfPcReusableDefProcSqlHelper.BuildResultsetReturnCompound(
            declarations,
            new List<ISqlStatement>
            {
                assignQuery,
                assignRes,
                InfPcReusableDefProcSqlHelper.BuildReturnTableResStatement(),
            });

        // The dynamic shape adds source_filter but no override variable parameters.
        var parameters = new List<SqlParameterDeclaration>
        {
            InfPcReusableDefProcSqlHelper.BuildVarcharParameter("source_table"),
            InfPcReusableDefProcSqlHelper.BuildVarcharParameter("source_filter"),
        };

        return procedureEmitter.EmitReusablePackageProcedureStatement(
            ReusableLookupDefName(lookup),
            new ISqlStatement[] { body },
            parameters,
            returnsClause);
    }

    /// <summary>
    /// Builds <c>(SELECT &lt;port-aliased cols&gt; FROM &lt;override&gt;) AS lkp</c> from the
    /// lookup's <see cref="InfPcConnectedLookup.SqlOverride"/> and declared
    /// <see cref="InfPcConnectedLookup.LookupColumns"/>. Each of the override's <c>$$NAME</c>
    /// placeholders is rewritten to a bind reference of its own variable, and unqualified tables are
    /// qualified with the <c>YOUR_DB</c>.<c>YOUR_SCHEMA</c> placeholders.
    /// </summary>
    private static SqlDerivedTableFactor BuildOverrideSubqueryFactor(
        InfPcConnectedLookup lookup, string? overrideVar)
    {
        // Build calls this only when hasOverride is true, so SqlOverride is non-blank here.
        var overrideText = lookup.SqlOverride!.Trim();
        // Variables are bound before the override is parsed into a select, so the parser sees
        // :name references instead of $$ tokens.
        var boundText = BindOverrideVar(overrideText, overrideVar);
        var lookupColumns = lookup.LookupColumns.Select(column => column.Name).ToList();
        var innerSelect = InfPcSourceQualifierTranslatorBase.BuildPortAliasedSelectFromOverride(boundText, lookupColumns, null, true);
        innerSelect = InfPcSqlOverrideParser.QualifyUnqualifiedFromTables(innerSelect, "YOUR_DB", "YOUR_SCHEMA");

        return Sql.DerivedTableFactor(
            Sql.SubQuery(innerSelect, true, true),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(null, Sql.SimpleName(LkpAlias)) });
    }

    /// <summary>
    /// overrideVar acts only as a switch: when it is non-null, each token is rewritten to its own
    /// name rather than to overrideVar. "WHERE d = '$$Run_Date'" becomes "WHERE d = :run_date", and
    /// the match consumes the surrounding quotes.
    /// </summary>
    private static string BindOverrideVar(string overrideText, string? overrideVar)
    {
        if (overrideVar is null)
        {
            return overrideText;
        }
        // Every $$-style token is replaced with a bind reference of its own lower-cased name, the
        // name of the procedure parameter that carries that variable.
        return OverrideVarBindPattern.Replace(
            overrideText,
            match => ":" + OverrideVariableNamePattern.Match(match.Value).Groups[1].Value.ToLowerInvariant());
    }

    /// <summary>
    /// Parses the text as an expression; when the parser returns null or throws, the raw text is
    /// wrapped with BuildSqlTextLiteral, so the procedure is still emitted.
    /// </summary>
    private static SqlExpr ParseSqlExprOrFallback(string sqlText)
    {
        try
        {
            var parser = new Miberia.AnsiSql.Parser.SqlParser(null, null, false);
            var expr = parser.ParseExpr(sqlText);
            if (expr is not null)
            {
                return expr;
            }
        }
        catch
        {
            // fall through
        }
        return InfPcTranslationHelpers.BuildSqlTextLiteral(sqlText);
    }

    /// <summary>
    /// Static emitter that every builder method, static ones included, uses to create SQL AST
    /// nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Snowflake Scripting emitter, used for the assignment statements of the dynamic shape.
    /// </summary>
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Matches one or more $ followed by word characters, with an optional single quote on each
    /// side, so a quoted token is replaced together with its quotes.
    /// </summary>
    private static readonly Regex OverrideVarBindPattern = new Regex(@"'?\$+\w+'?", RegexOptions.Compiled);

    /// <summary>
    /// The name is lower-cased so the bind reference and the procedure parameter always agree;
    /// "$$Run_Date" yields "run_date".
    /// </summary>
    private static readonly Regex OverrideVariableNamePattern = new Regex(@"\$+(\w+)", RegexOptions.Compiled);
}
