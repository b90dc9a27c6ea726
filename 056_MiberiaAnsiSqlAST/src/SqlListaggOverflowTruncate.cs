#pragma warning disable CS0109
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.Tools;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    
    public partial class SqlListaggOverflowTruncate : SqlCompound
    {
    }
}
