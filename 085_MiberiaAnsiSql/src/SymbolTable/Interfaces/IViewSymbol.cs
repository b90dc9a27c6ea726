/*
 * Describes a view as a data origin and a DDL table reference with an explicit schema, naming the
 * table it refers to.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface IViewSymbol : IDataOriginObject, IDdlSymbol, ITableReferenceSymbol, IRequireExplicitSchema
{
    string ReferenceTableName { get; }
}
