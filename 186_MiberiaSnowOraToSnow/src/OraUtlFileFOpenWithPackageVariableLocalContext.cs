/*
 * Holds the SqlArgumentBase arguments gathered for one transformation; the constructor starts the
 * list empty, while default(...) skips it and leaves the list null.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public struct OraUtlFileFOpenWithPackageVariableLocalContext
{
    public OraUtlFileFOpenWithPackageVariableLocalContext()
    {
        UtlFileFOpenArguments = [];
    }
    
    private List<SqlArgumentBase> _utlFileFOpenArguments;
    public List<SqlArgumentBase> UtlFileFOpenArguments
    {
        readonly get => _utlFileFOpenArguments;
        set => _utlFileFOpenArguments = value;
    }
}
