using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The partial node implementation for 'IncrementalOnOff'.
    /// </summary>
    public partial class TSqlIncrementalOnOff
    {
    }
}
