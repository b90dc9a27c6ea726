/*
 * Abstract base for the export width value node kinds, such as the string form; it adds no members
 * and only forwards each constructor shape to TdCompound so that subclasses can build normal and
 * error nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Base of the ExportWidthValue nodes in a syntax tree.
/// 
/// Rule name: T12ExportWidthValue
/// </summary>
public abstract class TdExportWidthValue : TdCompound
{
	public const string NodeName = "ExportWidthValue";

	[ExcludeFromCodeCoverage]
	protected TdExportWidthValue(int __filler)
		: base(0)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdExportWidthValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdExportWidthValue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text)
	{ }

	/// <summary>
	/// The location-only constructor always marks the node as an error by passing true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdExportWidthValue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdExportWidthValue(Zenletia.Common.AST.PlainAtom node) : base(node)
	{
	}

}
