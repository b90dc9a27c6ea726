/*
 * A record holding a default-constraint definition together with its ALTER TABLE target and file
 * name. A nested serializer, exported through MEF, writes and reads these three fields.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Cross-file default-constraint metadata.
/// </summary>
public sealed record TSqlCrossFileDefaultConstraint(
    TSqlDefaultConstraintDefinition Definition,
    string AlterTableTarget,
    string FileName)
{
    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : SerializerDelegate<TSqlCrossFileDefaultConstraint>
    {
        /// <summary>
        /// A fixed key that identifies this serializer.
        /// </summary>
        public override long Key => 639293145832564230L;
        protected override void Serialize(TSqlCrossFileDefaultConstraint node, SerializerContext ctx)
        {
            ctx.Write(node.Definition);
            ctx.Write(node.AlterTableTarget);
            ctx.Write(node.FileName);
        }

        /// <summary>
        /// The reads must match the order of the writes in Serialize, so changing either method
        /// means changing the other.
        /// </summary>
        protected override TSqlCrossFileDefaultConstraint CreateObject(SerializerContext ctx) =>
            new TSqlCrossFileDefaultConstraint((TSqlDefaultConstraintDefinition)ctx.Read()!,
                (string)ctx.Read()!,
                (string)ctx.Read()!);
    }
}
