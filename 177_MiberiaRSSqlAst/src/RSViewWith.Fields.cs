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
///  Represents a ViewWith object.
/// </summary>
public partial class RSViewWith
{
	/// <summary>
	///  Gets the value of the With child node.
	/// </summary>
	public readonly SqlKeyword With;
	/// <summary>
	///  Gets the value of the No child node.
	/// </summary>
	public readonly SqlKeyword No;
	/// <summary>
	///  Gets the value of the Schema child node.
	/// </summary>
	public readonly SqlKeyword Schema;
	/// <summary>
	///  Gets the value of the Binding child node.
	/// </summary>
	public readonly RSKeyword Binding;
}
