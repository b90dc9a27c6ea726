/*
 * Gives each keyword a fixed number, and the smaller enums in this namespace reuse many of these
 * values for their members. The first block runs consecutively from Anti = 649 to Varchar2 = 698.
 * The members after LAST carry explicit, lower numbers.
 */
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast;

public enum Keyword
{
	Anti = 649,
	Buckets = 650,
	Clustered = 651,
	Collection = 652,
	Connector = 653,
	Constant = 654,
	Defined = 655,
	Delimited = 656,
	Directories = 657,
	Distribute = 658,
	DoubleX = 659,
	Escaped = 660,
	Extended = 661,
	Fields = 662,
	Formatted = 663,
	Inpath = 664,
	Inputformat = 665,
	Invalidate = 666,
	Isopen = 667,
	Items = 668,
	Jsonfile = 669,
	Lines = 670,
	Literal = 671,
	Load = 672,
	Metadata = 673,
	Notfound = 674,
	Novalidate = 675,
	Outputformat = 676,
	Partitioned = 677,
	Proc = 678,
	Protection = 679,
	Rcfile = 680,
	RecordReader = 681,
	RecordWriter = 682,
	Rowtype = 683,
	Semi = 684,
	Sequencefile = 685,
	Serde = 686,
	Serdeproperties = 687,
	Skewed = 688,
	Sort = 689,
	Sorted = 690,
	Stats = 691,
	Stored = 692,
	TblProperties = 693,
	Terminated = 694,
	Textfile = 695,
	Uniontype = 696,
	Unset = 697,
	Varchar2 = 698,

	/// <summary>
	/// LAST takes the implicit value 699, one past Varchar2, closing the consecutive 649 to 698
	/// block of 50 members.
	/// </summary>
	LAST,

	/// <summary>
	/// The members from here on are numbered below 649 even though they are listed after LAST, so
	/// LAST is not an upper bound for the whole enum.
	/// </summary>
	Aas = 21,
	Allocate = 10,
	Array = 20,
	By = 53,
	Cursor = 134,
	Days = 141,
	Disable = 165,
	Double = 172,
	Enable = 184,
	External = 203,
	For = 217,
	Found = 222,
	Into = 274,
	Is = 277,
	Map = 314,
	Microsecond = 327,
	Microseconds = 328,
	Number = 379,
	Procedure = 437,
	Result = 469,
	Set = 509,
	String = 536,
	Temporary = 555,
	Type = 589,
}
