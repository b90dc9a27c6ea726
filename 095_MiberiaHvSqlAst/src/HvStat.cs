/*
 * Wraps one SQL statement with an optional terminating semicolon and reports it to lineage code as
 * a plain SQL-statement relation.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Hv.Sql.Ast;

[General(isInstantiable = true, wasSerialized = true, wasDeserialized = true, wasCopied = true)]
public partial class HvStat : SqlStat, ISqlStatementWithTermination, IScriptLineageRelation
{
	public readonly ISqlStatement Stat;
	/// <summary>
	/// Empty when the statement has no trailing semicolon.
	/// </summary>
	public readonly Option<SqlPunctuator> Semicolon;

	public const String NodeName = "Stat";

	public RelationKind RelationKind
	{
		get { return RelationKind.SqlStatement; }
	}

	public ISqlStatement GetStatement()
	{
		return Stat;
	}
}
