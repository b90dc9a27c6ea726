/*
 * Adds a Columns extension that yields only the column entries among a USING modifier's column
 * elements, skipping other element kinds.
 */
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Query helpers on <see cref="TdUsingRequestModifier"/>.
/// </summary>
internal static class BteqUsingModifierExtensions
{
    public static IEnumerable<TdUsingRequestModifierColumn> Columns(this TdUsingRequestModifier modifier)
    {
        return modifier.ColumnElements.OfType<TdUsingRequestModifierColumn>();
    }
}
