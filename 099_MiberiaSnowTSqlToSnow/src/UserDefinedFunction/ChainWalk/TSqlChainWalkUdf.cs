using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

/// <summary>
/// One recursive hierarchy-walk scalar function: it starts from an id
/// parameter, follows a next-id column through one id-keyed table, and at each
/// row composes an item into a delimited chain.
/// </summary>
public sealed class TSqlChainWalkUdf
{
    /// <summary>
    /// The declared name of the starting-id parameter.
    /// </summary>
    public required string StartParameter { get; init; }

    /// <summary>
    /// The shared type of the function's ids and of the key and next-id columns.
    /// </summary>
    public required SqlType IdType { get; init; }

    /// <summary>
    /// The source's local names in declaration order.
    /// </summary>
    public required IReadOnlyList<string> Locals { get; init; }

    /// <summary>
    /// The declared length of the chain local. The function's RETURNS type must
    /// be at least this wide.
    /// </summary>
    public required long ChainLength { get; init; }

    /// <summary>
    /// The declared length of the item local.
    /// </summary>
    public required long ItemLength { get; init; }

    /// <summary>
    /// The literal initial value of the chain.
    /// </summary>
    public required SqlLiteralExpr InitialChain { get; init; }

    /// <summary>
    /// The literal separator between the chain's items.
    /// </summary>
    public required SqlLiteralExpr Separator { get; init; }

    /// <summary>
    /// The id-keyed table the walk reads.
    /// </summary>
    public required SqlTableOrQueryFactor Table { get; init; }

    /// <summary>
    /// The alias the source gives the table.
    /// </summary>
    public required string Alias { get; init; }

    /// <summary>
    /// The id column the next id is matched against.
    /// </summary>
    public required string KeyColumn { get; init; }

    /// <summary>
    /// The next-id column.
    /// </summary>
    public required string NextColumn { get; init; }

    /// <summary>
    /// The expression composed into the chain at each row.
    /// </summary>
    public required SqlExpr Item { get; init; }

    /// <summary>
    /// The item's column names; each must be a non-Unicode character column.
    /// </summary>
    public required IReadOnlyList<string> ItemColumns { get; init; }

    /// <summary>
    /// Serializer for the chain-walk model; it reads and writes the fields in
    /// the model's declared order.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TSqlChainWalkUdfSerializer : SerializerDelegate<TSqlChainWalkUdf>
    {
        public TSqlChainWalkUdfSerializer()
        {
        }

        /// <summary>
        /// Fixed key that identifies this serializer's payloads; changing it stops previously
        /// written models from being recognized.
        /// </summary>
        public override long Key => 639683941870000002L;

        /// <summary>
        /// Reads the fields in exactly the order Serialize writes them; reordering either method
        /// without the other misreads every later field.
        /// </summary>
        protected override TSqlChainWalkUdf CreateObject(SerializerContext ctx)
        {
            string startParameter = (string)ctx.Read()!;
            // The id type travels as its int value, so renumbering SqlType members changes what
            // stored models decode to.
            SqlType idType = (SqlType)(int)ctx.Read()!;
            // Locals and item columns are read as counted string collections, matching WriteNames.
            var locals = ReadNames(ctx);
            long chainLength = (long)ctx.Read()!;
            long itemLength = (long)ctx.Read()!;
            var initialChain = (SqlLiteralExpr)ctx.Read()!;
            var separator = (SqlLiteralExpr)ctx.Read()!;
            var table = (SqlTableOrQueryFactor)ctx.Read()!;
            string alias = (string)ctx.Read()!;
            string keyColumn = (string)ctx.Read()!;
            string nextColumn = (string)ctx.Read()!;
            var item = (SqlExpr)ctx.Read()!;
            var itemColumns = ReadNames(ctx);
            // Every property is required, so the model can only be rebuilt once all thirteen
            // fields have been read.
            return new TSqlChainWalkUdf
            {
                StartParameter = startParameter,
                IdType = idType,
                Locals = locals,
                ChainLength = chainLength,
                ItemLength = itemLength,
                InitialChain = initialChain,
                Separator = separator,
                Table = table,
                Alias = alias,
                KeyColumn = keyColumn,
                NextColumn = nextColumn,
                Item = item,
                ItemColumns = itemColumns
            };
        }

        /// <summary>
        /// Field order here is the wire format, and CreateObject consumes it in the same sequence.
        /// </summary>
        protected override void Serialize(TSqlChainWalkUdf node, SerializerContext ctx)
        {
            ctx.Write(node.StartParameter);
            // The shared id type is written as its SqlType value.
            ctx.Write((int)node.IdType);
            // Name lists go through WriteNames so they share the counted-collection layout
            // ReadNames expects.
            WriteNames(node.Locals, ctx);
            ctx.Write(node.ChainLength);
            ctx.Write(node.ItemLength);
            ctx.Write(node.InitialChain);
            ctx.Write(node.Separator);
            ctx.Write(node.Table);
            ctx.Write(node.Alias);
            ctx.Write(node.KeyColumn);
            ctx.Write(node.NextColumn);
            ctx.Write(node.Item);
            WriteNames(node.ItemColumns, ctx);
        }

        /// <summary>
        /// Copies the names into a List so the collection writer gets a concrete list whatever
        /// IReadOnlyList was supplied.
        /// </summary>
        private static void WriteNames(IReadOnlyList<string> names, SerializerContext ctx)
        {
            // Name lists are written as ordered collections of strings.
            ctx.Write(new List<string>(names), (name, context) => context.Writer.Write(name));
        }

        private static List<string> ReadNames(SerializerContext ctx)
        {
            // A null collection reads back as an empty list, so Locals and ItemColumns are never
            // null after reading.
            return ctx.ReadCollection(
                count => new List<string>(count),
                (index, names, context) => names.Add(context.Reader.ReadString()))
                ?? new List<string>();
        }
    }
}
