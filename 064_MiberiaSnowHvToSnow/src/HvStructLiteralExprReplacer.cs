/*
 * Reuses SqlStructLiteralExprReplacer for struct literals. It supplies a data type mapper obtained
 * by composition and the HvTypeAnalyzer singleton as the type analyzer.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Hv.SymbolTable;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
public class HvStructLiteralExprReplacer : SqlStructLiteralExprReplacer
{
    private readonly ISqlDataTypeMapper mydataTypeMapper;

    /// <summary>
    /// Because AllowDefault is true, composition still succeeds when no ISqlDataTypeMapper is
    /// exported. In that case null is passed in and stored.
    /// </summary>
    [ImportingConstructor]
    public HvStructLiteralExprReplacer([Import(AllowDefault = true)] ISqlDataTypeMapper mydataTypeMapper)
    {
        this.mydataTypeMapper = mydataTypeMapper;
    }
    protected override ISqlDataTypeMapper dataTypeMapper => mydataTypeMapper;

    protected override SqlTypeAnalyzer TypeAnalyzer => HvTypeAnalyzer.Instance;
}
