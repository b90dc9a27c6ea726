/*
 * Gives the shared struct literal replacer its BQ-specific parts: the imported data type mapper,
 * the BQ type analyzer and the naming rule for unnamed struct fields.
 */
namespace Miberia.Snow.BQToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.SymbolTable;

    [ExtensibleAstDelegateExport("BQ->Snow")]
public class BQStructLiteralExprReplacer : SqlStructLiteralExprReplacer
{
    private readonly ISqlDataTypeMapper? mydataTypeMapper;

    [ImportingConstructor]
    public BQStructLiteralExprReplacer([Import("BQ->Snow", AllowDefault = true)] ISqlDataTypeMapper? mydataTypeMapper)
    {
        this.mydataTypeMapper = mydataTypeMapper;
    }

    protected override ISqlDataTypeMapper? dataTypeMapper { get { return mydataTypeMapper; } }
    protected override SqlTypeAnalyzer TypeAnalyzer => BQTypeAnalyzer.Instance;

    private const string UnnamedFieldPrefix = "_field_";

    /// <summary>
    /// Example: the second unnamed field is named "_field_2".
    /// </summary>
    protected override string GetUnnamedFieldName(int oneBasedFieldPosition)
    {
        return $"{UnnamedFieldPrefix}{oneBasedFieldPosition}";
    }
    }
