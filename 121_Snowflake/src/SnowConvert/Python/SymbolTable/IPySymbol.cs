/*
 * The base Python symbol: short name, full name, package name, origin and kind. Origin hides the
 * inherited ISymbol member with new.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPySymbol : ISymbol
{
    string Name { get; }

    string FullName { get; }

    string PackageName { get; }

    new Origin Origin { get; }

    PySymbolKind Kind { get; }
}
