using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Json;

/// <summary>
/// The TD_JSONSHRED rewrite. Only what TdUnsupportedJsonShredReplacer asks of it is here: whether it rewrites a
/// builtin operator, which it does for the forms whose shape TdSubqueryTypePreProcess recorded.
/// </summary>
public static class TdJsonShredReplacer
{
    public static bool CanRewrite(TdTableOperator node, IDecorable instance) => node.GetJsonShredInputNames(instance) != null;
}
