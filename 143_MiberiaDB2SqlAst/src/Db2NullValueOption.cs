using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor.TransformBase;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.BaseBuilder;

namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2NullValueOption
    {
    }
}
