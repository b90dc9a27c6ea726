/*
 * Shared keys: two string constants equal to their own names, and one fixed long constant.
 */
using Zenletia.Common.Tools.Transform;

namespace SelveDor.Lineage;

public static class EtlUtilityKeys
{
    public const string EtlReplatformSourcesPath = nameof(EtlReplatformSourcesPath);

    public const string SourceLanguage = nameof(SourceLanguage);

    public const long EtlEmbeddedSqlFragmentKey = 638874968090556760L;
}
