namespace Miberia.Snow.Constants;

/// <summary>The contract under which the T-SQL to JavaScript transformers are exported.</summary>
public static class TSqlToJs
{
    public const string TransformerKey = "TSql->Javascript";
}
