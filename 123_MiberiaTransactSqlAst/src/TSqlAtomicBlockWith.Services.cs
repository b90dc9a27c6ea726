/*
 * Initializes the type's InitToken from TSqlLanguageServices once, and reports
 * TSqlLanguageServices.Instance as this node's language services.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TSqlAtomicBlockWith
{
    static readonly Nil InitToken;

    static TSqlAtomicBlockWith()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TSqlLanguageServices.Instance;
        }
    }
}
