/*
 * Creates an HvRecordReaderOrWriterKeyword of the given HvRecordReaderOrWriter kind, with emit
 * metadata from HvLanguageServices.Instance and the comments; RecordReaderWriterClass takes it as
 * its first part.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRecordReaderOrWriterKeyword RecordReaderOrWriterKeyword
        (
            HvRecordReaderOrWriter kind, Comments comments = default
        )
        {
            EmitMetadata metaData = default;
            return new HvRecordReaderOrWriterKeyword(kind, ref Emit.CreateEmitMetadata(HvLanguageServices.Instance, comments, ref metaData));
        }
    }
}
