namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// The value-construction strategy for one <see cref="ValueKind"/>: how a
/// fresh value is drawn from a column's derived demand <em>before</em> the
/// value is composed into SQL text. Manufacturing the in-memory value first -
/// rather than sampling a substitution and substituting it into the
/// predicate's source text - is what lets a generated SQL statement carry
/// many repeats of a value without ever containing that value's literal
/// token (P2).
/// </summary>
internal abstract class ValueDraw
{
    /// <summary>
    /// Draws one fresh value of this subclass's
    /// <see cref="ValueKind"/> from the demand-derived bounds - before
    /// stringification, so the SQL template never carries the drawn value's
    /// own token.
    /// </summary>
    internal abstract object Draw(Random rng);
}
