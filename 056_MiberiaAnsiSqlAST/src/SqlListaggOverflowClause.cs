#pragma warning disable CS0109
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    
    public partial class SqlListaggOverflowClause : SqlCompound, ISqlPostArgument, IAst, IVisitable<IAst>, ILocatable
    {
    }
}
