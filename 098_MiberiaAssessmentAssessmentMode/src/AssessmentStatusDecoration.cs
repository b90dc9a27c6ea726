/*
 * Exports through MEF a serializer that writes each AssessmentStatus as a single byte and reads it
 * back by casting the byte, so the round trip holds only for status values that fit in a byte.
 */
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Model;
using System.ComponentModel.Composition;

namespace Miberia.Assessment.AssessmentMode
{
    public static class AssessmentStatusDecoration
    {
        public const long DecorationKey = 8176725760532571836L;
        private const long UniqueKey = 637400830309682454L;
        [Export(typeof(ISerializerDelegate))]
        static readonly ISerializerDelegate StatusSerializer = new ValueSerializer<AssessmentStatus>(
               UniqueKey,
               (item, ctx) => ctx.Writer.Write((byte)item),
               ctx => (AssessmentStatus)ctx.Reader.ReadByte()
               );
    }
}
