namespace Miberia.Snow.TSqlToSnow;

/// <summary>The MEF contract names of the source languages, as the exports name them ("TSql->Snow").</summary>
public static class SourceLanguages
{
    public const string TSql = "TSql";
    public const string Sy = "Sy";
    public const string Snow = "Snow";
    public const string Javascript = "Javascript";
}

/// <summary>The MEF contract names under which the transformation rules are exported.</summary>
public static class DelegateCatalog
{
    public static class TSqlContracts
    {
        public const string TSqlToSnow = $"{SourceLanguages.TSql}->{SourceLanguages.Snow}";
        public const string TSqlToJavascript = $"{SourceLanguages.TSql}->{SourceLanguages.Javascript}";
    }

    public static class SyContracts
    {
        public const string SyToSnow = $"{SourceLanguages.Sy}->{SourceLanguages.Snow}";
    }
}
