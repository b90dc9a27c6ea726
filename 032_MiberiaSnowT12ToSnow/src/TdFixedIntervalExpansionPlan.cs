/*
 * Holds, as an immutable record, the values that describe how one fixed interval shorthand is
 * expanded into scalar arithmetic, and registers a serializer for it. The serializer writes the
 * seven positional values in declaration order and rebuilds the record by reading them back in
 * that same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
///     Describes how to expand a TERADATA internal-engine fixed interval shorthand
///     such as <c>DAY(5)</c>, <c>SECOND(3,2)</c>, <c>MINUTE TO SECOND(2)</c>, or
///     <c>DAY TO HOUR</c> into a Snowflake-compatible scalar arithmetic expression.
/// </summary>
public sealed record TdFixedIntervalExpansionPlan(
    string Qualifier,
    string Alias,
    bool AliasIsInputColumn,
    string DatePart,
    long Amount,
    long Microseconds,
    int ElementPrecision)
{
    /// <summary>
    /// Stored in ElementPrecision when the shorthand carries no element precision.
    /// </summary>
    public const int NoElementPrecision = -1;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TdFixedIntervalExpansionPlanSerializer : SerializerDelegate<TdFixedIntervalExpansionPlan>
    {
        /// <summary>
        /// Constant key that tags this record type's serialized form.
        /// </summary>
        public override long Key => 639780000000000001L;

        protected override TdFixedIntervalExpansionPlan CreateObject(SerializerContext ctx)
        {
            // Reads must follow Serialize's write order exactly; each cast assumes its slot's
            // type, so a reordering would throw InvalidCastException or silently swap same-typed
            // fields such as Qualifier and Alias.
            string qualifier = (string)ctx.Read();
            string alias = (string)ctx.Read();
            bool aliasIsInputColumn = (bool)ctx.Read();
            string datePart = (string)ctx.Read();
            long amount = (long)ctx.Read();
            long microseconds = (long)ctx.Read();
            int elementPrecision = (int)ctx.Read();
            return new TdFixedIntervalExpansionPlan(qualifier, alias, aliasIsInputColumn, datePart, amount, microseconds, elementPrecision);
        }

        protected override void Serialize(TdFixedIntervalExpansionPlan node, SerializerContext ctx)
        {
            ctx.Write<string>(node.Qualifier);
            ctx.Write<string>(node.Alias);
            ctx.Write<bool>(node.AliasIsInputColumn);
            ctx.Write<string>(node.DatePart);
            ctx.Write<long>(node.Amount);
            ctx.Write<long>(node.Microseconds);
            ctx.Write<int>(node.ElementPrecision);
        }

        /// <summary>
        /// Left empty because CreateObject already builds the whole record from the stream, and the
        /// positional properties are init-only.
        /// </summary>
        protected override void Deserialize(TdFixedIntervalExpansionPlan node, SerializerContext ctx)
        {
        }
    }
}
