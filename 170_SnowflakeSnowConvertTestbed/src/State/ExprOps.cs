/*
 * Lower-case operator tags for expression state: boolean connectives, count and exists, function
 * call, cast and convert, leaf kinds (column, literal, parameter, type, table, star) and opaque.
 * Cast is spelled the same as NeutralNames.Cast.
 */
namespace Snowflake.SnowConvert.Testbed.State;

internal static class ExprOps
{
    internal const string And = "and";
    internal const string Or = "or";
    internal const string Not = "not";
    internal const string Count = "count";
    internal const string Exists = "exists";
    internal const string Fn = "fn";
    internal const string Cast = "cast";
    internal const string Convert = "convert";
    internal const string Col = "col";
    internal const string Lit = "lit";
    internal const string Param = "param";
    internal const string Type = "type";
    internal const string Table = "table";
    internal const string Star = "star";
    internal const string Opaque = "opaque";
}
