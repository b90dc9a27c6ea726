using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.BQ.Sql.Ast
{
    public enum Operator
    {
        	LogicalXor=0, LAST,
    }
    public enum Punctuator
    {
      LAST,
    }
    public enum Keyword {
       		Bigdecimal=650,
		Bignumeric=651,
		Bytes=652,
		Datetimetrunc=653,
		Datetrunc=654,
		DifferentialPrivacy=655,
		Float64_=656,
		Int64_=657,
		Js=658,
		Options=659,
		Partitiondate=660,
		Partitiontime=661,
		Rangebucket=662,
		Raise=663,
		Remote=664,
		Replica=665,
		Safe_Cast=666,
		Snapshot=667,
		Timestamptrunc=668,
		
	Aggregate=649,
	Cast=62,
	Day=140,
	Except=193,
	Python=647,
	False=205,
	Hour=245,
	Month=340,
	Null=376,
	Replace=463,
	Struct=537,
	Temporary=555,
	True=586,
	Unknown=598,
	Value=611,
	Year=641,
	    LAST = 669,
  }
  public enum BQAddOrDrop {
	Add=6,
	Drop=174,
  }
  public enum BQExceptReplace {
	Except=193,
	Replace=463,
  }
  public enum BQMaxMin {
	Max=319,
	Min=331,
  }
  public enum BQPredicates {
	False=205,
	Null=376,
	True=586,
	Unknown=598,
  }
  public enum BQStructValue {
	Struct=537,
	Value=611,
  }
  public enum BQTimeKeywords {
	Day=140,
	Hour=245,
	Month=340,
	Year=641,
  }
  public enum BQTruncOptionKeywords {
	Datetimetrunc=653,
	Datetrunc=654,
	Timestamptrunc=668,
  }
  public enum BQType {
	AnyType=15,
	Array=20,
	Bigdecimal=650,
	Bignumeric=651,
	Bytes=652,
	Float64=656,
	Int64=657,
	Interval=273,
	Json=281,
	Range=447,
	String=536,
	Table=548,
  }
  public enum BQTypeAlias {
	FIRST=232,
	Bigdecimal=650,
	Bignumeric=651,
	Bytes=652,
	Float64=656,
	Int64=657,
	Interval=273,
	Json=281,
	String=536,
  }
}
