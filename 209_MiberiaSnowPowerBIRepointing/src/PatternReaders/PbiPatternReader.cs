/*
 * Base class for M-query readers. TryParseConnectionBindings walks the query with a cursor index
 * and yields the let-expression name, the connector name, the binding list and the connector type.
 * Those values match the parameters of the two model builders. Each builder wraps a repointing
 * model in an MQueryUnit, together with the original query, startOfBindings and the cursor
 * position. All text scanning goes through the single shared ConnectorReaderHelper instance.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.PowerBIRepointing.PatternReaders;

public abstract class PbiPatternReader
{
    protected PbiPatternReader(SourceLanguage connectorReaderLanguage)
    {
        ConnectorReaderLanguage = connectorReaderLanguage;
    }

    protected PbiConnectorReaderHelper ConnectorReaderHelper { get; } = PbiConnectorReaderHelper.Instance;

    protected internal SourceLanguage ConnectorReaderLanguage { get; set; }

    public abstract MQueryUnit ParseQuery(string mQuery);

    /// <summary>
    /// Every out value is reset first, so any false return leaves zero indices, a default tuple and
    /// UndefinedConnector. tmpIdx is a cursor passed by ref through the helper calls. After
    /// whitespace is skipped, its position is kept as startOfBindings before the connection pattern
    /// is read.
    /// </summary>
    protected bool TryParseConnectionBindings(string mQuery, out int tmpIdx, out int startOfBindings,
        out (string letExpressionName, string bindingPatternName, List<object> connectionBindings) bindingPatternResults,
        out PbiSourceConnectorType sourceConnectorType)
    {
        tmpIdx = 0;
        startOfBindings = 0;
        bindingPatternResults = default;
        sourceConnectorType = PbiSourceConnectorType.UndefinedConnector;
        if (ConnectorReaderHelper.VerifyIsLetExpression(mQuery, ref tmpIdx))
        {
            return false;
        }
        ConnectorReaderHelper.HasWhitespace(mQuery, tmpIdx, out tmpIdx);
        startOfBindings = tmpIdx;
        bindingPatternResults = ConnectorReaderHelper.VerifyIsConnectionPattern(mQuery, ref tmpIdx);
        // An empty let name, an empty connector name or an empty binding list means the connection
        // pattern did not match.
        if (bindingPatternResults.letExpressionName.Length == 0 ||
            bindingPatternResults.bindingPatternName.Length == 0 ||
            bindingPatternResults.connectionBindings.Count == 0)
        {
            return false;
        }

        // Succeeds only when the connector name maps to a known connector type.
        sourceConnectorType = SourceConnectorMapper.GetSourceConnectorType(bindingPatternResults.bindingPatternName);
        return sourceConnectorType != PbiSourceConnectorType.UndefinedConnector;
    }

    protected MQueryUnit ParseEmbeddedQueryModel(string mQuery, string dbName, string queryText,
        (string letExpressionName, string bindingPatternName, List<object> connectionBindings) bindingPatternResults,
        int startOfBindings, int tmpIdx)
    {
        // Concatenation expressions are kept verbatim as the query text, and only other text goes
        // through FormatQueryText. Variable bindings are counted over the whole M query, not just
        // the query text.
        var isConcatenationExpression = ConnectorReaderHelper.IsConcatenationExpression(queryText);
        var promptForTableName = isConcatenationExpression ? queryText : ConnectorReaderHelper.FormatQueryText(queryText);
        var numVariableBindings = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
        return new MQueryUnit(
            new PbiQueryRepointingModel(dbName, promptForTableName,
                bindingPatternResults.letExpressionName, numVariableBindings, isConcatenationExpression), mQuery,
            startOfBindings, tmpIdx);
    }

    protected MQueryUnit ParseSchemaNavigationEntityModel(string mQuery,
        (string letExpressionName, string bindingPatternName, List<object> connectionBindings) bindingPatternResults, int tmpIdx,
        PbiSourceConnectorType sourceConnectorType, int startOfBindings,
        PbiSourceConnectorType expectedConnectorType)
    {
        // Two comma-then-access patterns are read in turn, each advancing tmpIdx. The first gives
        // the database binding and its parameters, and the second gives the table binding. If
        // either read fails, or the connector is not the expected one, a unit with a null model is
        // returned that still spans the text read so far.
        if (!(ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx,
                              out var sourceDbName,
                              ConnectorReaderHelper.commaExpressionChar) &&
                          ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx,
                              out var sourceDbNameExpressionName,
                              out var sourceDbNameConcatParams, ConnectorReaderHelper.equalExpressionChar)) ||
            !(ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx,
                  out var tableName, ConnectorReaderHelper.commaExpressionChar) &&
              ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx,
                  out sourceDbNameExpressionName,
                  out var tableNameConcatParams, ConnectorReaderHelper.equalExpressionChar)) ||
                sourceConnectorType != expectedConnectorType)
        {
            return new MQueryUnit(null, mQuery, startOfBindings, tmpIdx);
        }

        sourceDbNameConcatParams.TryGetValue(ConnectorReaderHelper.schemaExpressionString,
            out var schemaNameInsideFunction);

        // This case differs from a failed read: the result is null itself rather than a unit with
        // a null model.
        if (schemaNameInsideFunction is null || tableName is null)
        {
            return null;
        }

        // The first connection binding wins. The first parameter value of the database access is
        // the fallback.
        var providedDatabaseName = bindingPatternResults.connectionBindings.FirstOrDefault()?.ToString() ??
              sourceDbNameConcatParams?.Values.FirstOrDefault();
        // The model gets both a cleaned name and the raw one: for 'Sales1' it receives 'Sales' and
        // 'Sales1'.
        var cleanTableName = RemoveLastCharIfDigit(tableName);
        var numVariableBindings = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
        return new MQueryUnit(
            new PbiEntityRepointingModel(providedDatabaseName!, schemaNameInsideFunction, cleanTableName,
                bindingPatternResults.letExpressionName, tableName, numVariableBindings), mQuery,
                startOfBindings, tmpIdx);
    }

    /// <summary>
    /// Strips at most one trailing digit: 'Orders12' becomes 'Orders1', and 'Orders' stays
    /// unchanged. Null or empty input is returned as is.
    /// </summary>
    protected static string RemoveLastCharIfDigit(string inputString)
    {
        if (string.IsNullOrEmpty(inputString)) return inputString;
        char lastChar = inputString[^1];
        if (char.IsDigit(lastChar))
        {
            return inputString[..^1];
        }
        return inputString;
    }
}
