/*
 * Pairs a record reader-or-writer keyword, made by RecordReaderOrWriterKeyword, with a class name
 * literal. No tokens are created here and no comments are taken, so the public method only
 * forwards both parts to CreateRecordReaderWriterClass, which calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRecordReaderWriterClass RecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerWriter, SqlLiteral className)
        {
            return CreateRecordReaderWriterClass
            (
                readerWriter: readerWriter,
                className: className
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRecordReaderWriterClass CreateRecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerWriter, SqlLiteral className)
        {
            return new HvRecordReaderWriterClass
            (
                readerWriter: readerWriter,
                className: className
            );
        }
    }
}
