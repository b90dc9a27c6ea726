namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
///  Represents a EncodeTableOption object.
/// </summary>
public partial class RSEncodeTableOption
{
	/// <summary>
	///  Gets the value of the Encode child node.
	/// </summary>
	public readonly RSKeyword Encode;
	/// <summary>
	///  Gets the value of the Auto child node.
	/// </summary>
	public readonly RSKeyword Auto;
}
