/*
 * Holds, for one sequence name, its NEXTVAL and CURRVAL occurrences in the order they were added.
 * The parameterless constructor serves the serializer, which sets the private SequenceName and
 * appends to both lists on read. Reads follow the write order: name, NEXTVALs, then CURRVALs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public class OraSequenceCurrvalUsage
    {
        public OraSequenceCurrvalUsage(SqlName sequenceName)
        {
            SequenceName = sequenceName;
        }

        /// <summary>
        /// SequenceName stays null until Deserialize sets it.
        /// </summary>
        public OraSequenceCurrvalUsage() { }

        public SqlName SequenceName { get; private set; }

        public List<OraSequenceCurrvalOccurrence> Nextvals { get; } = new List<OraSequenceCurrvalOccurrence>();

        public List<OraSequenceCurrvalOccurrence> Currvals { get; } = new List<OraSequenceCurrvalOccurrence>();

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraSequenceCurrvalUsageSerializer : SerializerDelegate<OraSequenceCurrvalUsage>
        {
            public override long Key => 639412233445566791L;

            protected override OraSequenceCurrvalUsage CreateObject(SerializerContext ctx)
            {
                return new OraSequenceCurrvalUsage();
            }

            protected override void Serialize(OraSequenceCurrvalUsage node, SerializerContext ctx)
            {
                ctx.Write(node.SequenceName);
                ctx.Write(node.Nextvals);
                ctx.Write(node.Currvals);
            }

            protected override void Deserialize(OraSequenceCurrvalUsage node, SerializerContext ctx)
            {
                node.SequenceName = (SqlName)ctx.Read();
                // AddRange appends to the initializer-created lists instead of replacing them.
                node.Nextvals.AddRange((IList<OraSequenceCurrvalOccurrence>)ctx.Read());
                node.Currvals.AddRange((IList<OraSequenceCurrvalOccurrence>)ctx.Read());
            }
        }
    }
}
