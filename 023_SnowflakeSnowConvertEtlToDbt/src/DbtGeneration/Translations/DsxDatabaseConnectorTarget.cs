namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

/// <summary>
/// Translates a <see cref="DsxDb2ConnectorTargetTransformation"/> — the Db2 connector's
/// write target. The translation is shared in
/// <see cref="DsxWriteConnectorTargetTranslatorBase{TTarget}"/>.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxDb2ConnectorTargetTranslator : DsxWriteConnectorTargetTranslatorBase<DsxDb2ConnectorTargetTransformation>
{
    /// <summary>
    /// The exported type is picked up by MEF; the constructor only forwards the shared SQL
    /// processor.
    /// </summary>
    [ImportingConstructor]
    public DsxDb2ConnectorTargetTranslator(IMultiDialectEtlSqlProcessor sqlProcessor)
        : base(sqlProcessor)
    {
    }
}

/// <summary>
/// Translates a <see cref="DsxOdbcConnectorTargetTransformation"/> — the ODBC connector's
/// write target. The translation is shared in
/// <see cref="DsxWriteConnectorTargetTranslatorBase{TTarget}"/>.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxOdbcConnectorTargetTranslator : DsxWriteConnectorTargetTranslatorBase<DsxOdbcConnectorTargetTransformation>
{
    /// <summary>
    /// This exists only to bind the generic base to the ODBC target type for MEF export.
    /// </summary>
    [ImportingConstructor]
    public DsxOdbcConnectorTargetTranslator(IMultiDialectEtlSqlProcessor sqlProcessor)
        : base(sqlProcessor)
    {
    }
}

/// <summary>
/// Translates a <see cref="DsxOracleConnectorTargetTransformation"/> — the Oracle
/// connector's write target. The translation is shared in
/// <see cref="DsxWriteConnectorTargetTranslatorBase{TTarget}"/>.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxOracleConnectorTargetTranslator : DsxWriteConnectorTargetTranslatorBase<DsxOracleConnectorTargetTransformation>
{
    /// <summary>
    /// This exists only to bind the generic base to the Oracle target type for MEF export.
    /// </summary>
    [ImportingConstructor]
    public DsxOracleConnectorTargetTranslator(IMultiDialectEtlSqlProcessor sqlProcessor)
        : base(sqlProcessor)
    {
    }
}
