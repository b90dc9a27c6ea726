/*
 * Storage-format keywords; Directories, Jsonfile, Rcfile, Sequencefile and Textfile match Keyword
 * numbers, while Avro, Orc and Parquet use numbers no Keyword member has.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum HvStoredByKeywords
{
	Avro = 34,
	Directories = 657,
	Jsonfile = 669,
	Orc = 395,
	Parquet = 416,
	Rcfile = 680,
	Sequencefile = 685,
	Textfile = 695,
}
