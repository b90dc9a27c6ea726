/*
 * Holds one statement's match result along with the schema, table and qualifier strings of its
 * object_id comparison. A nested serializer delegate, exported through MEF, writes and reads these
 * values for the serialization framework. Serialize writes the four properties in a fixed order,
 * and Deserialize reads them back in that same order, so the two methods must change together.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Verdict for one statement: whether it matched and, when it did, the schema / table /
/// qualifier of the <c>object_id</c> comparison.
/// </summary>
public sealed class TSqlSysindexesObjectIdVerdict
{
    public bool IsMatch { get; set; }
    public string SchemaName { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string Qualifier { get; set; } = string.Empty;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    private class TSqlSysindexesObjectIdVerdictSerializer : SerializerDelegate<TSqlSysindexesObjectIdVerdict>
    {
        public override long Key => 639293472000000002;

        protected override TSqlSysindexesObjectIdVerdict CreateObject(SerializerContext ctx)
        {
            return new TSqlSysindexesObjectIdVerdict();
        }

        protected override void Serialize(TSqlSysindexesObjectIdVerdict node, SerializerContext ctx)
        {
            ctx.Write(node.IsMatch);
            ctx.Write(node.SchemaName);
            ctx.Write(node.TableName);
            ctx.Write(node.Qualifier);
        }

        protected override void Deserialize(TSqlSysindexesObjectIdVerdict node, SerializerContext ctx)
        {
            // Any value that is not a bool, including null, reads as false, so a missing entry
            // yields no match instead of throwing.
            node.IsMatch = ctx.Read() is bool isMatch && isMatch;
            // Null or non-string values fall back to empty, matching the non-null default each
            // string property starts with.
            node.SchemaName = ctx.Read() as string ?? string.Empty;
            node.TableName = ctx.Read() as string ?? string.Empty;
            node.Qualifier = ctx.Read() as string ?? string.Empty;
        }
    }
}
