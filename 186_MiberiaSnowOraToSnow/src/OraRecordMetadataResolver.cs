using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using System.Collections.Immutable;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// One Oracle record/cursor-row member: its name and resolved type.
/// </summary>
public readonly struct OraRecordMember
{
	public OraRecordMember(string name, SqlSymbolType type)
	{
		Name = name;
		Type = type;
	}

	public string Name { get; }

	public SqlSymbolType Type { get; }
}

/// <summary>
/// Ordered Oracle record/cursor-row members.
/// </summary>
public sealed class OraRecordMetadata
{
	public OraRecordMetadata(IEnumerable<OraRecordMember> members)
	{
		Members = members.ToImmutableArray();
	}

	public ImmutableArray<OraRecordMember> Members { get; }

	public int Count => Members.Length;
}

/// <summary>
/// Resolves the ordered member metadata of Oracle record/cursor types and
/// tables.
/// </summary>
public static class OraRecordMetadataResolver
{
	/// <summary>
	/// Resolves the ordered member metadata of an Oracle record type. Returns
	/// false when any member cannot be resolved or has no type.
	/// </summary>
	public static bool TryGetRecord(
		IOraRecordCustomTypeSymbol recordType,
		IAnsiSymbolResolver symbolResolver,
		out OraRecordMetadata? metadata)
	{
		metadata = null;
		// An empty member list is treated as unresolvable rather than as an empty record.
		if (recordType.TypeElementNameList.Count == 0)
		{
			return false;
		}

		List<OraRecordMember> members = [];
		foreach (string memberName in recordType.TypeElementNameList)
		{
			// Record members are looked up by the qualified key "record.member".
			ISymbolKey memberKey = SqlSymbolKeyFactory.Instance.CreateKey(
				$"{recordType.Name}.{memberName}");
			// A member that is missing, is not a field definition or has no type makes the whole
			// record unresolvable; partial metadata is never returned.
			if (symbolResolver.GetSymbol(memberKey) is not IOraFieldDefinitionSymbol member
				|| member.Type is not SqlSymbolType type)
			{
				return false;
			}

			members.Add(new OraRecordMember(memberName, type));
		}

		metadata = new OraRecordMetadata(members);
		return true;
	}

	/// <summary>
	/// Resolves the table's column symbols in member order. Returns false when
	/// any column cannot be resolved or has no type.
	/// </summary>
	public static bool TryGetTable(ITableSymbol table, out OraRecordMetadata? metadata)
	{
		metadata = null;
		if (table.TypeElementNameList.Count == 0)
		{
			return false;
		}

		List<OraRecordMember> members = [];
		foreach (string memberName in table.TypeElementNameList)
		{
			// Table columns are looked up on the table itself by the bare member name, unlike
			// record members.
			ISymbolKey memberKey = SqlSymbolKeyFactory.Instance.CreateKey(memberName);
			if (table.GetSymbol(memberKey) is not IColumnSymbol column
				|| column.Type is not SqlSymbolType type)
			{
				return false;
			}

			members.Add(new OraRecordMember(memberName, type));
		}

		metadata = new OraRecordMetadata(members);
		return true;
	}

	/// <summary>
	/// Positional structural compatibility through the shared types comparer.
	/// Member names are not compared. An unknown or unsupported type makes the
	/// records incompatible.
	/// </summary>
	public static bool ArePositionallyCompatible(
		OraRecordMetadata target,
		OraRecordMetadata source)
	{
		// Two empty records are never compatible, and differing member counts fail before any type
		// is compared.
		if (target.Count == 0 || target.Count != source.Count)
		{
			return false;
		}

		SqlTypesComparer comparer = new(new OraMappings());
		for (int ordinalIndex = 0; ordinalIndex < target.Count; ordinalIndex++)
		{
			SqlType targetKind = target.Members[ordinalIndex].Type.Value;
			SqlType sourceKind = source.Members[ordinalIndex].Type.Value;
			// Members are paired by ordinal position, so a record with the same types in a
			// different order is incompatible even when names would match.
			if (!IsScalarTypeKnown(targetKind)
				|| !IsScalarTypeKnown(sourceKind)
				|| !comparer.Equals(targetKind, sourceKind))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Undefined, unknown, unsupported, ref cursor and anytype members cannot be compared as
	/// scalars and so always fail compatibility.
	/// </summary>
	private static bool IsScalarTypeKnown(SqlType type) => type switch
	{
		SqlType.UnknownType or (SqlType)Miberia.Ora.Sql.Ast.OraTypeAlias.Sys_Refcursor or SqlType.AnyType => false,
		_ => true,
	};
}
