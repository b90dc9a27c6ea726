namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

public partial class TdAlterTableMapColocation
{
}
