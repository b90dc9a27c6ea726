/*
 * Rewrites T-SQL dynamic SQL that a procedure builds in a string variable and runs through
 * sp_executesql into Snowflake scripting. TryBuildAssignedValue turns the variable's assignment
 * into a concatenation of pre-translated text pieces and runtime identifier expressions.
 * TryLowerExecute emits a guarded EXECUTE IMMEDIATE or, for a recognized batch, a block of
 * declarations, assignments and a cursor loop. Both start from decorations found on the current
 * node or on its counterpart in the origin tree. Both rely on Translate, which splits the analysis
 * text at numbered markers, translates it once and binds @parameters to positional :n
 * placeholders. Translation and batch results, failures included, and the origin index are cached
 * on the context.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export(typeof(ITSqlRuntimeAssembledSqlLowerer))]
public class TSqlRuntimeAssembledSqlLowerer : ITSqlRuntimeAssembledSqlLowerer
{
    /// <summary>
    /// Literal text used to initialize batch-local variables that are not parameters.
    /// </summary>
    private const string NullKeyword = "NULL";
    /// <summary>
    /// After StringLiteral doubles the single quote, the assembled runtime text reads
    /// IDENTIFIER('"NAME"'), with NAME produced by BuildIdentifier.
    /// </summary>
    private const string IdentifierOpen = "IDENTIFIER('\"";
    private const string IdentifierClose = "\"')";
    private const string QuotedNameDelimiter = "\"";
    /// <summary>
    /// Shape of a name that Snowflake stores in upper case when unquoted; BuildQuotedName
    /// upper-cases only values that match it.
    /// </summary>
    private const string RegularIdentifierPattern = "[A-Za-z_][A-Za-z0-9_$]*";
    /// <summary>
    /// Fixed names for the result set, cursor and loop record that AppendQuery declares.
    /// </summary>
    private const string ResultName = "__SSC_EXEC_RESULT_0";
    private const string CursorName = "__SSC_EXEC_CURSOR_0";
    private const string RecordName = "__SSC_EXEC_RECORD_0";
    /// <summary>
    /// Texts whose presence in translated output means the translator flagged a problem;
    /// HasIssueMarker rejects such output.
    /// </summary>
    private const string ResolveEwiMarker = "!!!RESOLVE EWI!!!";
    private const string BlockIssueMarker = "/*** SSC-";
    private const string LineIssueMarker = "--** SSC-";
    /// <summary>
    /// An analysis piece equal to this text is an identifier slot; in batch mode, dotted names that
    /// contain it are collapsed before translation.
    /// </summary>
    private const string RowIdentityFragment = "SSC_RAF_ID";
    /// <summary>
    /// Start of the marker comments skipped by the name scanners; any occurrence left over after
    /// splitting makes SplitAtMarkers fail.
    /// </summary>
    private const string MarkerOpeningPrefix = "/*SSC_RAF_";
    private const string MarkerClose = "*/";
    /// <summary>
    /// The nth query target is read from column SSC_RAF_VALUE_n of each fetched row.
    /// </summary>
    private const string GeneratedPrefix = "SSC_RAF_VALUE_";
    private static readonly string[] IssueMarkers = [ResolveEwiMarker, BlockIssueMarker, LineIssueMarker];

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    private readonly ITSqlProcedureVariableTransformationProvider provider;

    [ImportingConstructor]
    public TSqlRuntimeAssembledSqlLowerer(ITSqlProcedureVariableTransformationProvider provider)
    {
        this.provider = provider;
    }

    public bool TryBuildAssignedValue(TSqlSetLocalVariableStatement node, TSqlToSnowContext context,
        [NotNullWhen(true)] out SqlExpr? value)
    {
        value = null;
        string? analysisText = null;
        string? parameterNames = null;
        int firstOperand = -1;
        // The lambda fills the captured locals, and DecoratedSource stops at the first node whose
        // decoration is found, so the values checked below belong to the returned node.
        TSqlSetLocalVariableStatement? source = DecoratedSource(node, context, candidate =>
            TSqlDecorations.TryGetRuntimeAssembledSql(candidate, context.ItemInstance, out analysisText,
                out firstOperand, out parameterNames));
        if (source is null || analysisText is null || parameterNames is null)
        {
            return false;
        }

        // A batch decoration switches identifier operands to quoted names and requires every batch
        // step to translate.
        bool isBatch = TSqlDecorations.TryGetRuntimeAssembledBatch(source, context.ItemInstance,
            out string? batchDefinition, out string? batchText);
        string[]? translations = Translate(analysisText, parameterNames, isBatch, context);
        if (translations is null
            || (isBatch && (batchDefinition is null || batchText is null
                || !TranslatesBatch(batchDefinition, batchText, context))))
        {
            return false;
        }

        string variableName = TSqlRuntimeAssembledSqlPlanner.NormalizeName(source.VariableName.GetName(NameFormat.Unquoted));
        if (!TSqlRuntimeAssembledSqlPlanner.TryReadOperands(source, variableName, out var operands))
        {
            return false;
        }

        // Pieces are consumed from firstOperand onward, one slot per operand except Self.
        // Translate leaves a slot null only where its analysis piece was the row identity fragment
        // or ASC, so a plain operand that lands on such a slot fails.
        int translation = firstOperand;
        foreach ((TSqlRuntimeAssembledSqlPlanner.OperandKind kind, SqlExpr operand) in operands)
        {
            SqlExpr? part;
            switch (kind)
            {
                // These operands must be @variables and are emitted as references to the converted
                // variable, so their runtime value is concatenated unchanged.
                case TSqlRuntimeAssembledSqlPlanner.OperandKind.Self:
                case TSqlRuntimeAssembledSqlPlanner.OperandKind.SortDirection:
                    if (operand is not TSqlAtNameExpr atName)
                    {
                        return false;
                    }

                    part = TSqlAtNameReferenceBuilder.Build(atName, context, provider);
                    break;
                case TSqlRuntimeAssembledSqlPlanner.OperandKind.Identifier:
                    // The operand must be a function call from which TryReadQuoteNameVariable
                    // extracts a variable; its value becomes a runtime identifier expression.
                    if (operand is not SqlFunctionExpr quoteFn
                        || !TSqlRuntimeAssembledSqlPlanner.TryReadQuoteNameVariable(quoteFn, out var name))
                    {
                        return false;
                    }

                    SqlExpr argument = TSqlAtNameReferenceBuilder.Build(name, context, provider);
                    part = isBatch ? BuildQuotedName(argument) : BuildIdentifier(argument);
                    break;
                default:
                    if (translation >= translations.Length || translations[translation] is not { } text)
                    {
                        return false;
                    }

                    // An empty translated piece adds nothing to the concatenation.
                    part = text.Length > 0 ? StringLiteral(text) : null;
                    break;
            }
            if (kind != TSqlRuntimeAssembledSqlPlanner.OperandKind.Self)
            {
                translation++;
            }
            if (part is not null)
            {
                // Parts are nested to the left: parts A, B, C give (A || B) || C.
                value = (value is null) ? part : Sql.Concatenation(value, part);
            }
        }

        // If every part was empty, the result is an empty string literal rather than no value.
        value ??= StringLiteral(string.Empty);
        return true;
    }

    public bool TryLowerExecute(SqlExecute execute, TSqlToSnowContext context,
        [NotNullWhen(true)] out ICompound? result)
    {
        result = null;
        string? analysisText = null;
        string? parameterNames = null;
        string? variable = null;
        SqlExecute? source = DecoratedSource(execute, context, candidate =>
            TSqlDecorations.TryGetRuntimeAssembledSqlExecute(candidate, context.ItemInstance,
                out analysisText, out parameterNames, out variable));
        // Only the sp_executesql form is handled, because its trailing arguments supply the USING
        // values.
        if (source is null || analysisText is null || parameterNames is null || variable is null
            || source.ExecuteBody is not TSqlExecuteSpExecSqlBody body)
        {
            return false;
        }

        // Batch decorations take the block-building path. Translate still runs in batch mode, so
        // an analysis text that fails to translate rejects the statement.
        if (TSqlDecorations.TryGetRuntimeAssembledBatch(source, context.ItemInstance, out string? batchDefinition,
            out string? batchText))
        {
            return Translate(analysisText, parameterNames, true, context) is not null
                && TryLowerBatchExecute(execute, body, variable, batchDefinition!, batchText!, context, out result);
        }

        // Only whether the text translates matters on this path; the pieces themselves are not
        // used.
        if (Translate(analysisText, parameterNames, false, context) is null)
        {
            return false;
        }

        // USING items follow the declared parameter order, matching the :1, :2 placeholders that
        // TryBindParameters wrote into the translated text.
        if (!TryBuildUsingItems(body, parameterNames, context, out var usingItems))
        {
            return false;
        }

        var statement = TSql.AtNameExpr((SqlIdent)("@" + variable));
        var bodyOptions = new List<SqlExecuteBodyOption>();
        if (usingItems.Count > 0)
        {
            // A USING clause is added only when there are parameters.
            bodyOptions.Add(Sql.ExecuteBodyUsing(Sql.Using(true, usingItems.ToArray().ToSeq<ISqlUsingItem, SqlComma>(), true)));
        }
        var wrappedExecute = execute.Copy(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(TSqlAtNameReferenceBuilder.Build(statement, context, provider), bodyOptions),
            context);

        // The executed result is captured into ProcedureResultSet, and the context records both
        // the extra captured result set and that the assignment happens only conditionally.
        var resultAssignment = Sf.Stat(Sf.AssignStat(Sql.SimpleName((SqlIdent)"ProcedureResultSet"),
            Sql.SubQuery(wrappedExecute, true, true)), true);
        context.NestedCapturedResultSetCount++;
        context.ResultSetAssignedConditionally = true;

        // The execution runs only when the assembled SQL variable is not NULL.
        var condition = Sql.NullPredicate(TSqlAtNameReferenceBuilder.Build(statement, context, provider), Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        List<ISqlStatement> thenStatements = [resultAssignment];
        result = Sf.IfStatement(condition, Sequence.Create(thenStatements));
        return true;
    }

    /// <summary>
    /// Emits '"' || REPLACE(IFF(REGEXP_LIKE(RTRIM(v), pattern), UPPER(RTRIM(v)), RTRIM(v)), '"',
    /// '""') || '"'. For example, 'my_tab ' becomes "MY_TAB", while 'a b' stays "a b" with its case
    /// kept.
    /// </summary>
    private static SqlExpr BuildQuotedName(SqlExpr value)
    {
        var trimmed = Function("RTRIM", value);
        var regularIdentifier = Function("REGEXP_LIKE", trimmed, StringLiteral(RegularIdentifierPattern));
        var selected = Function("IFF", regularIdentifier, Function("UPPER", Function("RTRIM", value)), Function("RTRIM", value));
        var escaped = Function("REPLACE", selected, StringLiteral(QuotedNameDelimiter),
            StringLiteral(QuotedNameDelimiter + QuotedNameDelimiter));
        return Sql.Concatenation(Sql.Concatenation(StringLiteral(QuotedNameDelimiter), escaped), StringLiteral(QuotedNameDelimiter));
    }

    private static bool TranslatesBatch(string definition, string batchText, TSqlToSnowContext context)
    {
        string key = definition + '\u0001' + batchText;
        if (!context.RuntimeAssembledBatchTranslations.TryGetValue(key, out bool translates))
        {
            // A batch passes only if it parses and each step with an expression translates; the
            // answer is cached per key, failures included.
            translates = TSqlRuntimeAssembledBatch.TryRead(batchText, definition, out var batch)
                && batch.Steps.All(step => step.Expression is null
                    || TryTranslateExpression(batch, step.Expression, context, out _));
            context.RuntimeAssembledBatchTranslations[key] = translates;
        }
        return translates;
    }

    /// <summary>
    /// Rewrites batch variable references in a step expression, translates it as a one-column
    /// SELECT and returns that column expression.
    /// </summary>
    private static bool TryTranslateExpression(TSqlRuntimeAssembledBatch batch, string expression,
        TSqlToSnowContext context, [NotNullWhen(true)] out SqlExpr? value)
    {
        value = null;
        if (!batch.TryRewriteReferences(expression, out var rewritten))
        {
            return false;
        }

        bool isStringForExecuteStatement = context.IsStringForExecuteStatement;
        // The expression is translated as an ordinary query, not as execute-string text, so the
        // flag is cleared and then put back.
        context.IsStringForExecuteStatement = false;
        bool parsed = new TSqlEmbeddedTransformer<TSqlToSnowContext>(context).TryTransformEmbeddedSql("SELECT " + rewritten,
            out var translated, out var ast);
        context.IsStringForExecuteStatement = isStringForExecuteStatement;
        // Rejects flagged output and anything other than a plain single-column SELECT. For
        // example, "SELECT @a + 1" passes, but a FROM clause or a second column fails.
        if (!parsed || HasIssue(translated, ast, context)
            || TSqlOpenQueryUnwrapUtils.GetFirstQuery(ast) is not SqlSelect select
            || select.SelectBody.Columns.Count != 1
            || select.SelectBody.StartOptions.Count != 0
            || select.SelectBody.SelectBodyClauses.Count != 0)
        {
            return false;
        }

        value = select.SelectBody.Columns.First;
        return true;
    }

    private bool TryLowerBatchExecute(SqlExecute execute, TSqlExecuteSpExecSqlBody body, string variable,
        string definition, string batchText, TSqlToSnowContext context, [NotNullWhen(true)] out ICompound? result)
    {
        result = null;
        if (!TranslatesBatch(definition, batchText, context)
            || !TSqlRuntimeAssembledBatch.TryRead(batchText, definition, out var batch)
            || !TSqlRuntimeAssembledSqlPlanner.TryBindBatchActuals(body, batch, out var actuals))
        {
            return false;
        }

        var statements = new List<ISqlStatement>();
        // Every batch variable is declared under its inner name. The first ParameterCount are
        // initialized from the bound outer variable, coerced to the declared type; the rest start
        // as NULL.
        for (int index = 0; index < batch.Variables.Count; index++)
        {
            SqlExpr initializer = Sql.LiteralExpr(Sql.Literal(NullKeyword, LiteralKind.Null));
            if (index < batch.ParameterCount)
            {
                initializer = TSqlSpExecuteSqlNativeLowering.CoerceInitializer(batch.Variables[index],
                    OuterVariable(actuals[index].Item2, context), out _);
            }
            statements.Add(TSqlSpExecuteSqlNativeLowering.CreateDeclaration(batch.InnerName(index),
                batch.Variables[index], initializer));
        }

        var statement = TSql.AtNameExpr((SqlIdent)("@" + variable));
        foreach (TSqlRuntimeAssembledBatch.Step step in batch.Steps)
        {
            // A step without an expression is the query step, which executes the assembled SQL.
            if (step.Expression is null)
            {
                AppendQuery(statements, execute, batch, statement, context);
                continue;
            }

            if (!TryTranslateExpression(batch, step.Expression, context, out var translated))
            {
                return false;
            }
            // An expression step assigns its value only to its first target.
            statements.Add(Assign(batch, step.Targets[0], translated));
        }

        for (int index = 0; index < batch.ParameterCount; index++)
        {
            // A value is copied back only when the batch declares the parameter OUTPUT and the
            // caller passed the actual with OUTPUT.
            if (batch.Variables[index].IsOutput && actuals[index].Item1.Output.HasValue)
            {
                statements.Add(Sf.Stat(Sf.AssignStat(OuterVariable(actuals[index].Item2, context),
                    Sql.SingleNameExpr((SqlIdent)batch.InnerName(index))), true));
            }
        }

        result = Sf.IfStatement(Sql.NullPredicate(TSqlAtNameReferenceBuilder.Build(statement, context, provider),
            Sql.NullPredicateIsNotNull(Sql.NotKeyword())), Sequence.Create<ISqlStatement>(Sf.Stat(Sf.CompoundStat(null, statements), true)));
        return true;
    }

    private void AppendQuery(List<ISqlStatement> statements, SqlExecute execute, TSqlRuntimeAssembledBatch batch,
        TSqlAtNameExpr statement, TSqlToSnowContext context)
    {
        var query = batch.QueryStatement;
        // Each bind name becomes the inner name of the batch variable it refers to, in BindNames
        // order, which gives the USING values their positions.
        var usingItems = query.BindNames.Select(name => Sql.UsingItem(Sql.SingleNameExpr(
            (SqlIdent)batch.InnerName(batch.IndexOf(name))))).ToArray();
        var bodyOptions = new List<SqlExecuteBodyOption>();
        if (usingItems.Length > 0)
        {
            bodyOptions.Add(Sql.ExecuteBodyUsing(Sql.Using(true, usingItems.ToSeq<ISqlUsingItem, SqlComma>(), true)));
        }
        var wrappedExecute = execute.Copy(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(TSqlAtNameReferenceBuilder.Build(statement, context, provider), bodyOptions),
            context);

        var resultName = Sql.SimpleName((SqlIdent)ResultName);
        var cursorName = Sql.SimpleName((SqlIdent)CursorName);
        // The execute result is kept in a result set and a cursor is opened over it, so the rows
        // can be read in the loop below.
        statements.Add(Sf.Stat(Sf.InlineDeclaration(Sf.ResultsetDeclaration(resultName, Sf.ColonAssign(),
            Sql.NestedQuery(wrappedExecute))), true));
        statements.Add(Sf.Stat(Sf.InlineDeclaration(Sf.CursorDeclaration(cursorName, Sql.CursorSetQueryOrName(resultName))), true));

        var loopStatements = new List<ISqlStatement>();
        // Target i is assigned from column SSC_RAF_VALUE_(i+1), so two targets read _1 and _2.
        // Each fetched row overwrites the targets, and the values from the last row remain.
        for (int index = 0; index < query.Targets.Count; index++)
        {
            var field = Sql.SingleNameExpr((SqlIdent)$"{RecordName}.{GeneratedPrefix}{index + 1}");
            loopStatements.Add(Assign(batch, query.Targets[index], field));
        }

        var fetch = Sql.ForStatement(AsInKeyword.As, Sf.ForCursorBody(cursorName),
            Sql.ForDoLoopBody(loopStatements, true), Sql.NameList(new SqlName[] { Sql.SimpleName((SqlIdent)RecordName) }));
        statements.Add(Sf.Stat(fetch, true));
    }

    private static ISqlStatement Assign(TSqlRuntimeAssembledBatch batch, int target, SqlExpr value)
    {
        // The value is coerced to the target variable's declared type before it is assigned to the
        // inner name.
        SqlExpr convertedValue = TSqlSpExecuteSqlNativeLowering.CoerceInitializer(batch.Variables[target],
            value, out _);
        return Sf.Stat(Sf.AssignStat(Sql.SingleNameExpr((SqlIdent)batch.InnerName(target)), convertedValue), true);
    }

    private SqlSingleNameExpr OuterVariable(TSqlAtNameExpr actual, TSqlToSnowContext context)
        => Sql.SingleNameExpr((SqlIdent)provider.TransformAtName(actual, context));

    private bool TryBuildUsingItems(TSqlExecuteSpExecSqlBody body, string parameterNames, TSqlToSnowContext context,
        out List<ISqlUsingItem> usingItems)
    {
        // An empty parameter list means no USING items and succeeds at once.
        usingItems = [];
        if (parameterNames.Length == 0)
        {
            return true;
        }

        string[] names = parameterNames.Split(',');
        var actuals = new TSqlAtNameExpr[names.Length];
        int previous = 0;
        // The first two sp_executesql arguments are the statement and the parameter definition, so
        // only the values that follow are bound.
        foreach (var argument in body.Parameters.Skip(2))
        {
            // Each value must be an @variable. TryDeclaredPosition maps it to its slot in the
            // declared names, with previous carrying position state between arguments.
            if (argument is not TSqlExecuteProcedureArg procedureArg
                || procedureArg.Value is not TSqlAtNameExpr actual
                || !TSqlRuntimeAssembledSqlPlanner.TryDeclaredPosition(procedureArg, names, ref previous, out int position))
            {
                return false;
            }
            actuals[position] = actual;
        }
        foreach (var actual in actuals)
        {
            // Every declared parameter must receive an actual value; a gap fails the whole
            // statement.
            if (actual is null)
            {
                return false;
            }
            usingItems.Add(Sql.UsingItem(Sql.SingleNameExpr((SqlIdent)provider.TransformAtName(actual, context))));
        }
        return true;
    }

    /// <summary>
    /// Always upper-cases the value. It escapes backslashes and single quotes because the name sits
    /// inside a string literal, and doubles double quotes for the quoted name. For example, 'o"k'
    /// becomes IDENTIFIER('"O""K"').
    /// </summary>
    private static SqlExpr BuildIdentifier(SqlExpr value)
    {
        var trimmed = Function("RTRIM", value);
        var uppercase = Function("UPPER", trimmed);
        var escaped = Function("REPLACE", uppercase, StringLiteral(@"\"), StringLiteral(@"\\"));
        escaped = Function("REPLACE", escaped, StringLiteral(QuotedNameDelimiter), StringLiteral(QuotedNameDelimiter + QuotedNameDelimiter));
        escaped = Function("REPLACE", escaped, StringLiteral("'"), StringLiteral("''"));
        return Sql.Concatenation(Sql.Concatenation(StringLiteral(IdentifierOpen), escaped), StringLiteral(IdentifierClose));
    }

    /// <summary>
    /// Builds the call name(arguments...) as an expression node.
    /// </summary>
    private static SqlExpr Function(string name, params SqlExpr[] arguments)
        => Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)name), Sql.ArgumentList(arguments.Select(argument => Sql.Argument(argument)).ToList<SqlArgumentBase>()));

    private static SqlExpr StringLiteral(string text)
    {
        // Doubles backslashes and single quotes, so O'Brien becomes the literal 'O''Brien'.
        string escaped = text.Replace("\\", @"\\", StringComparison.Ordinal).Replace("'", "''", StringComparison.Ordinal);
        return Sql.LiteralExpr(Sql.NlString(escaped));
    }

    /// <summary>
    /// Searches for the decorated node in this order: the context's original node, that node's
    /// origin counterpart when it is not the node itself, the node itself, and then the node's
    /// origin counterpart. The first candidate that satisfies the predicate wins; null means none
    /// carried the decoration.
    /// </summary>
    private static TNode? DecoratedSource<TNode>(TNode node, TSqlToSnowContext context, Func<TNode, bool> hasDecoration)
        where TNode : class, ICompound
    {
        if (context.OriginalNode is TNode original && hasDecoration(original))
        {
            return original;
        }
        if (context.OriginalNode is TNode retainedSnapshot && !ReferenceEquals(retainedSnapshot, node)
            && OriginSource(retainedSnapshot, context) is TNode retainedSource && hasDecoration(retainedSource))
        {
            return retainedSource;
        }
        if (hasDecoration(node))
        {
            return node;
        }
        return OriginSource(node, context) is TNode source && hasDecoration(source) ? source : null;
    }

    private static ICompound? OriginSource(ICompound node, TSqlToSnowContext context)
    {
        var builder = context.CurrentItem.SourceBuilder;
        var origin = builder?.Origin?.Root;
        // Without a distinct origin tree, there is no counterpart to look up.
        if (origin is null || ReferenceEquals(origin, builder!.Root))
        {
            return null;
        }
        var index = context.RuntimeAssembledOriginIndex;
        // The location index is rebuilt only when the origin root changes, so repeated lookups in
        // one item reuse it.
        if (!ReferenceEquals(context.RuntimeAssembledOriginRoot, origin) || index is null)
        {
            index = IndexOrigin(origin, context.CurrentFileLocator);
            context.RuntimeAssembledOriginRoot = origin;
            context.RuntimeAssembledOriginIndex = index;
        }
        Location location = default;
        if (!node.GetLocation(context.CurrentFileLocator, out location))
        {
            return null;
        }
        // Match by type and location.
        return index.TryGetValue((node.TypeId, location.Offset1), out var mapped) && !ReferenceEquals(mapped, node) ? mapped : null;
    }

    private static Dictionary<(int TypeId, int Offset), ICompound> IndexOrigin(ICompound originRoot,
        AstLocatorToken locator)
    {
        var index = new Dictionary<(int TypeId, int Offset), ICompound>();
        Location location = default;
        foreach (var descendant in originRoot.DescendentCompounds(false))
        {
            if (descendant.GetLocation(locator, out location))
            {
                var key = (descendant.TypeId, location.Offset1);
                // When several nodes share a type and start offset, the first one enumerated is
                // kept.
                if (!index.ContainsKey(key))
                {
                    index[key] = descendant;
                }
            }
        }
        return index;
    }

    private static string[]? Translate(string analysisText, string parameterNames, bool isBatch, TSqlToSnowContext context)
    {
        // The key combines the mode, the parameter names and the text; a null result is cached
        // too, so a failing text is not translated again.
        string key = isBatch + "\u0001" + parameterNames + "\u0001" + analysisText;
        if (!context.RuntimeAssembledSqlTranslations.TryGetValue(key, out var pieces))
        {
            pieces = TryTranslate(analysisText, parameterNames, isBatch, context);
            context.RuntimeAssembledSqlTranslations[key] = pieces;
        }
        return pieces;
    }

    private static string[]? TryTranslate(string analysisText, string parameterNames, bool isBatch, TSqlToSnowContext context)
    {
        // Pieces between markers in the original text; the translated text must split into the
        // same number of pieces.
        string[]? preserved = SplitAtMarkers(analysisText);
        if (preserved is null)
        {
            return null;
        }
        string text = analysisText;
        var generatedNames = new List<string>();
        // In batch mode, dotted names containing the row identity fragment are replaced by
        // placeholders, so the translator sees one plain name and the original chain can be put
        // back verbatim.
        if (isBatch && !TryCollapseNames(analysisText, out text, out generatedNames))
        {
            return null;
        }

        bool isStringForExecuteStatement = context.IsStringForExecuteStatement;
        // The flag stays set only while this text is translated.
        context.IsStringForExecuteStatement = true;
        bool parsed = new TSqlEmbeddedTransformer<TSqlToSnowContext>(context).TryTransformEmbeddedSql(text,
            out var translated, out var ast);
        context.IsStringForExecuteStatement = isStringForExecuteStatement;
        // Trailing blanks and semicolons are trimmed so that the tail piece can be compared with
        // the original one.
        translated = translated.TrimEnd().TrimEnd(';');
        if (!parsed || isBatch && HasIssue(translated, ast, context)
            || !TryRestoreNames(translated, generatedNames, out translated)
            || SplitAtMarkers(translated) is not { } pieces || pieces.Length != preserved.Length)
        {
            return null;
        }

        string[] parameters = parameterNames.Length > 0 ? parameterNames.Split(',') : [];
        var converted = new string[preserved.Length];
        for (int index = 0; index < preserved.Length; index++)
        {
            string original = preserved[index];
            string candidate = pieces[index];
            // Identifier and sort-direction slots must come back unchanged, ignoring case and
            // surrounding blanks, and are left null in the result.
            if (original is RowIdentityFragment or "ASC")
            {
                if (!string.Equals(candidate.Trim(), original, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                continue;
            }
            // A blank piece must stay blank, and its original whitespace is kept.
            if (string.IsNullOrWhiteSpace(original))
            {
                if (!string.IsNullOrWhiteSpace(candidate))
                {
                    return null;
                }
                converted[index] = original;
                continue;
            }
            // Only variables declared as runtime-SQL parameters are positional SQL inputs.
            if (!TryBindParameters(candidate, parameters, out string bound))
            {
                return null;
            }
            converted[index] = KeepBoundaryBlanks(original, bound);
        }
        return converted;
    }

    /// <summary>
    /// Replaces each name chain that contains the row identity fragment with a numbered placeholder
    /// and records the chain. For example, "FROM dbo.SSC_RAF_ID" becomes "FROM SSC_RAF_ID_NAME_0_",
    /// with names[0] set to "dbo.SSC_RAF_ID". A dot followed by anything other than the fragment
    /// fails the whole text.
    /// </summary>
    private static bool TryCollapseNames(string text, out string collapsed, out List<string> names)
    {
        collapsed = text;
        names = [];
        var builder = new StringBuilder(text.Length);
        int consumed = 0, search = text.IndexOf(RowIdentityFragment, StringComparison.Ordinal);
        while (search >= 0)
        {
            int start = search;
            int left = SkipMarkersLeft(text, search, consumed);
            // When the fragment, after skipping marker comments, follows a dot, the start moves
            // back one name part per dot.
            if (left > consumed && text[left - 1] == '.')
            {
                start = left;
                while (start > consumed && text[start - 1] == '.')
                {
                    start = NamePartStart(text, start - 1, consumed);
                    if (start < 0)
                    {
                        return false;
                    }
                }
            }

            // The end moves forward over ".SSC_RAF_ID" repeats, with marker comments allowed
            // around each dot.
            int end = search + RowIdentityFragment.Length;
            while (true)
            {
                int dot = SkipMarkersRight(text, end);
                if (dot >= text.Length || text[dot] != '.')
                {
                    break;
                }
                int next = SkipMarkersRight(text, dot + 1);
                if (!text.AsSpan(next).StartsWith(RowIdentityFragment, StringComparison.Ordinal))
                {
                    return false;
                }
                end = next + RowIdentityFragment.Length;
            }

            builder.Append(text, consumed, start - consumed).Append(NamePlaceholder(names.Count));
            names.Add(text[start..end]);
            consumed = end;
            search = text.IndexOf(RowIdentityFragment, consumed, StringComparison.Ordinal);
        }
        builder.Append(text, consumed, text.Length - consumed);
        collapsed = builder.ToString();
        return true;
    }

    private static bool TryRestoreNames(string text, IReadOnlyList<string> names, out string restored)
    {
        restored = text;
        for (int index = 0; index < names.Count; index++)
        {
            string placeholder = NamePlaceholder(index);
            int first = restored.IndexOf(placeholder, StringComparison.Ordinal);
            // Each placeholder must occur exactly once; if the translator dropped or duplicated a
            // name, the text fails.
            if (first < 0 || restored.IndexOf(placeholder, first + 1, StringComparison.Ordinal) >= 0)
            {
                return false;
            }
            restored = restored[..first] + names[index] + restored[(first + placeholder.Length)..];
        }
        return true;
    }

    /// <summary>
    /// The trailing underscore keeps placeholder 1 from matching inside placeholder 10.
    /// </summary>
    private static string NamePlaceholder(int index)
        => $"{RowIdentityFragment}_NAME_{index}_";

    private static int SkipMarkersLeft(string text, int index, int limit)
    {
        while (index >= limit + 2 && text[index - 1] == '/' && text[index - 2] == '*')
        {
            int start = text.LastIndexOf(MarkerOpeningPrefix, index - 1,
                StringComparison.Ordinal);
            if (start < limit)
            {
                break;
            }
            index = start;
        }
        return index;
    }

    private static int SkipMarkersRight(string text, int index)
    {
        // Moves index past consecutive marker comments; an unclosed marker stops the scan.
        while (text.AsSpan(index).StartsWith(MarkerOpeningPrefix,
            StringComparison.Ordinal))
        {
            int close = text.IndexOf(MarkerClose, index, StringComparison.Ordinal);
            if (close < 0)
            {
                break;
            }
            index = close + MarkerClose.Length;
        }
        return index;
    }

    private static int NamePartStart(string text, int dot, int limit)
    {
        int start = dot;
        // A part ending in " or ] extends back to the previous matching opening delimiter, so "[my
        // schema]." returns the index of '['.
        if (start - 1 >= limit && text[start - 1] is '"' or ']')
        {
            char delimiter = text[start - 1] == ']' ? '[' : '"';
            int open = text.LastIndexOf(delimiter, start - 2);
            return open < limit ? -1 : open;
        }
        while (start - 1 >= limit && (char.IsLetterOrDigit(text[start - 1])
            || text[start - 1] is '_' or '#' or '$' or '@'))
        {
            start--;
        }
        // A bare part must be non-empty and start with a letter or underscore. For example, "x1."
        // is accepted, while "#tmp." and "1a." return -1.
        return start != dot && (char.IsLetter(text[start]) || text[start] == '_') ? start : -1;
    }

    private static string[]? SplitAtMarkers(string text)
    {
        var pieces = new List<string>();
        int consumed = 0;
        for (int marker = 1; ; marker++)
        {
            // Markers are searched in ascending order, each after the previous one, and the search
            // stops at the first number that is not found.
            string value = TSqlRuntimeAssembledSqlPlanner.Marker(marker);
            int next = text.IndexOf(value, consumed, StringComparison.Ordinal);
            if (next < 0)
            {
                break;
            }
            pieces.Add(text[consumed..next]);
            consumed = next + value.Length;
        }
        string tail = text[consumed..];
        // Any marker prefix left in a piece or the tail, such as from an out-of-sequence marker,
        // makes the split fail.
        if (tail.Contains(MarkerOpeningPrefix, StringComparison.Ordinal)
            || pieces.Any(piece => piece.Contains(MarkerOpeningPrefix,
                StringComparison.Ordinal)))
        {
            return null;
        }
        pieces.Add(tail);
        return [.. pieces];
    }

    private static bool TryBindParameters(string text, IReadOnlyList<string> parameters, out string bound)
    {
        bound = string.Empty;
        var builder = new StringBuilder(text.Length);
        int index = 0;
        while (index < text.Length)
        {
            char current = text[index];
            if (current == '\'' || current == '"')
            {
                // Doubled quote characters inside a quoted run are escapes; an unterminated quote
                // fails.
                int close = index + 1;
                while (close < text.Length)
                {
                    if (text[close] == current)
                    {
                        if (close + 1 >= text.Length || text[close + 1] != current)
                        {
                            break;
                        }
                        close += 2;
                    }
                    else
                    {
                        close++;
                    }
                }
                if (close >= text.Length)
                {
                    return false;
                }
                builder.Append(text, index, close - index + 1);
                index = close + 1;
            }
            else if (current == '-' && index + 1 < text.Length && text[index + 1] == '-' ||
                current == '/' && index + 1 < text.Length && text[index + 1] == '*' ||
                current == ';' || current == '[' || text.AsSpan(index).StartsWith("!!!", StringComparison.Ordinal))
            {
                // Comments, semicolons, bracketed names and issue-marker text are not accepted in
                // a bindable piece.
                return false;
            }
            else if (current == '@')
            {
                int finish = index + 1;
                while (finish < text.Length && (char.IsLetterOrDigit(text[finish])
                    || text[finish] is '_' or '#' or '$' or '@'))
                {
                    finish++;
                }
                string name = text[(index + 1)..finish];
                int ordinal = -1;
                // The comparison ignores case, and with duplicate names the last match wins.
                for (int slot = 0; slot < parameters.Count; slot++)
                {
                    if (string.Equals(parameters[slot], name, StringComparison.OrdinalIgnoreCase))
                    {
                        ordinal = slot;
                    }
                }
                // An @name that is not a declared parameter, including @@ system names, fails.
                if (ordinal < 0)
                {
                    return false;
                }
                builder.Append(':').Append(ordinal + 1);
                index = finish;
            }
            else
            {
                builder.Append(current);
                index++;
            }
        }
        bound = builder.ToString();
        return true;
    }

    private static string KeepBoundaryBlanks(string source, string converted)
    {
        // Keep separation that the original expression had, without inventing a new assembled blank.
        if (source.Length > 0 && char.IsWhiteSpace(source[0]) && (converted.Length == 0 || !char.IsWhiteSpace(converted[0])))
        {
            // For example, source " a " with converted "a" gives " a ". An empty converted text
            // with a blank source becomes a single space.
            converted = " " + converted;
        }
        if (source.Length > 0 && char.IsWhiteSpace(source[^1]) && (converted.Length == 0 || !char.IsWhiteSpace(converted[^1])))
        {
            converted += " ";
        }
        return converted;
    }

    private static bool HasIssue(string translatedText, IAst ast, TSqlToSnowContext context)
        => HasIssueMarker(translatedText)
        || ast is not ICompound compound
        || HasIssueDecoration(compound, context);

    private static bool HasIssueMarker(string text)
        => IssueMarkers.Any(marker => text.Contains(marker, StringComparison.Ordinal));

    private static bool HasIssueDecoration(ICompound root, TSqlToSnowContext context)
        => root.Descendants(false).Prepend(root).OfType<ICompound>().Any(node =>
            AssessmentDecorations.GetDecorationEwis(node, context.ItemInstance).Count > 0);
}
