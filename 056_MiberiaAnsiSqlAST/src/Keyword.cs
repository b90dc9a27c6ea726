#pragma warning disable 0162
#pragma warning disable 1591

using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST {
public enum Keyword {
	/// <summary>
	/// A is 0 and each member after it is one more than the one before, so Ada, the sixth, is 5 and
	/// All, the tenth, is 9, the value Quantifier.All sets.
	/// </summary>
	A, Absent, Absolute, Access, Action, Ada, Add, Admin, After, All, Allocate, Alter, 
	Always, Analyze, And, Any, Apply, AproxNumeric, Are, Array_Agg, Array, Aas, Asc, 
	Ascii, Asensitive, Assertion, Asymmetric, At, Atomic, Attach, Attribute, 
	Attributes, Authorization, Avg, Avro, Backup, Before, Begin, Bernoulli, 
	Between, Bigint, Binary, BinaryLargeObject, BinaryVarying, Bit, Blob, Bool, 
	/// <summary>
	/// C comes out at 55, which LanguageName.C hard-codes; Begin, two lines up, is 37, as
	/// StartEndKeyword.Begin sets.
	/// </summary>
	Boolean, Both, Breadth, Break, Build, Business_Time, By, Byteint, C, Cache, 
	Call, Called, Cascade, Cascaded, Case, Cast, Catalog_Name, Catalog, Chain, 
	Change_Tracking, Char, Char_Length, Character_Length, Character, Characters, 
	Characteristics, CharacterVarying, CharVarying, Check, Class_Origin, Clob, 
	Clone, Close, Cluster, Coalesce, Cobol, Condition_Identifier, Collate, 
	Collation, Collect, Column_Name, Column, Columns, Command_Funcion_Code, 
	Command_Function, Comment, Commit, Committed, Compatible, Compression, 
	Compute, Conditional, Condition_Number, Condition, Connect, Connection_Name, 
	Connection, Constant, Constraint_Catalog, Constraint_Name, Constraint_Schema, 
	Constraint, Constraints, Constructor, Contains, Content, Continue, Convert, 
	Corresponding, Cost, Copy_, Count, Create, Cross, Csv, Cube, Current_Catalog, 
	Current_Date, Current_Member, Current_Path, Current_Role, Current_Schema, 
	Current_Time, Current_Timestamp, Current_User, Current, Cursor_Name, Cursor, 
	/// <summary>
	/// Cycle opens this line at 135, so Date is 138 and Dec and Decfloat are 143 and 144, the
	/// numbers SqlType and SqlTypeAlias give them.
	/// </summary>
	Cycle, Data, Database, Date, Datetime, Day, Days, Deallocate, Dec, Decfloat, 
	Decimal, Declare, Default, Defaults, DefaultType, Deferrable, Deferred, 
	Definer, Debug, Definition, Delete, Delta, Dense_Rank, Depth, Desc, Describe, 
	Descriptor, Detach, Deterministic, Diagnostics, Disable, Disabled, Disconnect, 
	Dispatch, Distinct, Do, Domain, Double, DoublePrecision, Drop, Dynamic_Function_Code, 
	Dynamic_Function, Dynamic, Each, Element, Else, ElseIf, ElsIf, Empty, Enable, 
	Enabled, End_Exec, End_, Enforced, Error, Escape, Every, ExactNumeric, 
	Except, Exception, Exclude, Excluding, Exec, Execute, Explain, Exists, 
	Exit, Expression, External, Extract, False, Fetch, File, Filter, Final, 
	First_Value, First, Flag, Float, Float4, Float8, Following, For, Force, 
	Foreign, Format, Fortran, Found, From, Full, Function, Fusion, General, 
	Generated, Geography, Geometry, Get, Global, Go, Goto, Grant, Granted, Group, 
	Grouping, Groups, Handler, Hash, Having, Hierarchy, Hold, Hour, Hours, Identity, 
	If, Ignore, Immediate, Immediately, Immutable, In, Include, Including, Increment, 
	Index, Indicator, Initially, Inline, Inner, InOut, Input, Insensitive, Insert, 
	Instance, Instantiable, Instead, Int, Integer, Intersect, Intersection, 
	Interval, Into, Int8, Invoker, Is, Isolation, Iterate, Join, Json, Json_Table, 
	Keep, Key, Keys, Lag, Language, Last_Value, Last, Lateral, Latest, Large, 
	Lead, Leading, Leave, Left, Length, Level, Like, Limit, Listagg, Local, 
	/// <summary>
	/// Long is 309 and Loop 310; SqlType.Long and SqlType.Last use those two numbers.
	/// </summary>
	Localtime, Localtimestamp, Location, Locator, Log, Logon, Long, Loop, Lower, 
	M, Manifest, Map, Master, Match, Matched, Materialized, Max, Maxvalue, Member, 
	Merge, Message_Length, Message_Octet_Length, Message_Text, Method, Microsecond, 
	Microseconds, Millisecond, Milliseconds, Min, MinusSet, Minute, Minutes, 
	Minvalue, Mod, Modifies, Modify, Module, Month, Months, More, Move, Multiset, 
	Mumps, Name, Names, National, NationalCharacter, NationalCharacterLargeObject, 
	NationalCharacterVarying, Natural, Nchar, NcharLargeObject, NcharVarying, 
	Nclob, Nested, Never, New, Next, NFC, NFD, NFKC, NFKD, No, NoCache, NoCycle, 
	NoMaxValue, NoMinValue, None, NoOrder, Norely, Normalize, Normalized, Not, 
	Null, NullIf, Nulls, Number, Numeric, NVarchar, Object, Octets, Octet_Length, 
	Of, Off, Offset, Old, Omit, On, Only, Open, Option_, Or, Orc, Order, Ordinality, 
	Others, Out, Outer, Output, Over, Overflow, Overlaps, Overlay, Overriding, 
	Owner, Overwrite, Pad, Parallel, Parameter, Parameters, Parameter_Mode, 
	Parameter_Name, Parameter_Ordinal_Position, Parquet, Partial, Partition, 
	Partitions, Pascal, Passing, Path, Percent, Period, Pivot, Placing, Pli, 
	Policy, Position, Preceding, Precision, Prepare, Preserve, Primary, Prior, 
	Privileges, Procedure, Profile, Public, Purge, Qualify, Quarter, Query, 
	Queue, Quotes, Raise, Range, Rank, Read, Reads, Real, Recursive, Ref, Reference, 
	References, Referencing, Refresh, Relative, Rely, Rename, Repeat, Repeatable, 
	REPLACE, Resignal, Resource, Respect, Restart, Restrict, Result, Retrieve, 
	Return, Returned_SQLSTATE, Returning, Returns, Reverse, Revoke, Right, 
	Role, Rollback, Rollup, Routine, Routine_Catalog, Routine_Name, Routine_Schema, 
	Row, Row_Count, Rows, Savepoint, Scalar, Scale, Schema_Name, Schema, Scope, 
	Scroll, Search, Second, Seconds, Section, Security, Select, SelectBlob, 
	/// <summary>
	/// Sequence_ is 503, the number ObjectNameKeyword.Sequence uses, so a cast from that member
	/// yields this underscored name.
	/// </summary>
	Sensitive, Sequence_, Serializable, Server, Server_Name, Session_User, Session, 
	Set, Sets, Show, Signal, Simple, Size, Skip, Smallint, Some, Source, Space, 
	Specific, Specification, Specific_Name, Sql, SqlCode, SqlError, SqlException, 
	SqlState, SqlWarning, Startt, Statement, Static, Statistics, Stddev_Pop, 
	Stddev_Samp, Strict, String, Struct, Style, Subclass_Origin, Substring, 
	/// <summary>
	/// SystemTime is 544, which SystemBusinessTimeKeyword spells System_Time; Table is 548, shared
	/// by ObjectNameKeyword, SqlType and SqlTypeAlias.
	/// </summary>
	Sum, Symmetric, Synonym, SystemTime, System_User, System, Table_Name, Table, 
	Tables, Tablesample, Tablespace, Target, Temp, Template, Temporary, Text, 
	Then, Ties, Time, Timestamp, Timestampntz, Timestamptz, Timestamp_LTZ, Timestamp_NTZ, 
	Timetz, Timezone_Hour, Timezone_Minute, Tinyint, To, Top, Trailing, Transaction_Active, 
	Tran, Transaction, Transactions_Committed, Transactions_Rolled_Back, Transform, 
	Translate, Translation, Treat, Trigger_Catalog, Trigger_Name, Trigger_Schema, 
	Trigger, Trim, True, Truncate, Trusted, Type, Uescape, Unbounded, Unconditional, 
	Uncommitted, Under, Undo, Union, Unique, Unknown, Unnest, Unpivot, Unsigned, 
	Until, Update, UpdateBlob, Upper, Usage, Use, User, UserDefined, Using, 
	Value, Values, Var_Pop, Var_Samp, Varbinary, Varbyte, Varchar, Variant, 
	Varying, Version, Versioning, View, Volatile, Week, Weeks, When, Whenever, 
	Where, While, Window, With, Within, Without, Work, Wrapper, Write, Xml, 
	Xmlnamespaces, XmlQuery, Xmltable, Year, Years, Zone, Files, Remove, Other, 
	/// <summary>
	/// _last is 648, one more than Python, so it equals the number of keywords; SqlType's own kinds
	/// from 1000 lie above every ordinal here.
	/// </summary>
	Python, _last
}
} // namespace Miberia.AnsiSql.AST
