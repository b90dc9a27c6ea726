using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

internal static class BindingSeeder
{
    // Identifier-fragment bindings (database/schema/table) seed as source/target blocks so the auto-fill
    // and isolation pass names the same way on each side. All other kinds, and kind-less parameters, keep a
    // flat value or pure recipe.
    public static BindingValueYaml Seed(ScriptBindingsKind? kind, ParsedValue? value = null)
    {
        // Only identifier-fragment kinds become source/target blocks.
        var block = kind is ScriptBindingsKind.Database or ScriptBindingsKind.Schema or ScriptBindingsKind.Table;
        var soft = !block;
        if (value is ParsedValue.Expression expression && soft)
        {
            // Expressions for block kinds are ignored and fall back to the literal placeholder,
            // because a block needs two concrete names.
            return BindingValueYaml.Eval(expression.Recipe);
        }
        var literal = (value as ParsedValue.Literal)?.Value;
        if (block)
        {
            // An empty or missing literal becomes the placeholder the runner refuses to load,
            // forcing users to fill it.
            var replaceable = string.IsNullOrEmpty(literal) ? "__REPLACE_ME__" : literal;
            return BindingValueYaml.Block(replaceable, replaceable);
        }
        return BindingValueYaml.Scalar(literal ?? string.Empty);
    }
}
