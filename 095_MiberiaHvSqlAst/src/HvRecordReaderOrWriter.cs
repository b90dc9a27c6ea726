/*
 * Record reader and writer keywords, matching the numbers of Keyword.RecordReader and
 * Keyword.RecordWriter.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvRecordReaderOrWriter
{
	RecordReader = 681,
	RecordWriter = 682,
}
