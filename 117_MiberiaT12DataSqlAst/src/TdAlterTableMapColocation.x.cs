namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

[SuppressMessage("ReSharper", "partial type with only a single part")]
public partial class TdAlterTableMapColocation
{
    /// <summary>Returns the element kind of this node.</summary>
    public override ElementKind GetElementKind() => ElementKind.AlterTable;
}
