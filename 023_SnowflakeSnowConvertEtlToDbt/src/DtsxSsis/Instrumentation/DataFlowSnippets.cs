/*
 * Builds the XML fragments that send a package's OnPipelineRowsSent events to a CSV file through
 * the SSIS text-file log provider. The file connection manager named snow_convert_row_count_log
 * computes its path from User::SnowConvertLogsDirectory, and that variable's declaration is
 * another fragment here. The log provider's ConfigString names that same connection manager, and
 * the LoggingOptions fragment selects a provider by id. Each getter fills one GUID into its
 * template through LoadSingleGuidTemplate, so the caller chooses every id. For the selection to
 * point at the provider, the id passed to GetLoggingOptions must be the one used as the log
 * provider's DTSID.
 */
using System;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

public static class DataFlowSnippets
{
    // language=xml
    private const string ConnectionManagerTemplate = """
            <DTS:ConnectionManager xmlns:DTS="www.microsoft.com/SqlServer/Dts"
              DTS:refId="Package.ConnectionManagers[snow_convert_row_count_log]"
              DTS:CreationName="FILE"
              DTS:DTSID="{0}"
              DTS:ObjectName="snow_convert_row_count_log">
              <DTS:PropertyExpression
                DTS:Name="ConnectionString">@[User::SnowConvertLogsDirectory] +
         "\\" +
         @[System::PackageName] +
        "_" +
        "data_flow_log" +
        ".csv"</DTS:PropertyExpression>
              <DTS:ObjectData>
                <DTS:ConnectionManager
                  DTS:FileUsageType="1"
                  DTS:ConnectionString="C:\temp\DfLogging_20000101_000000.txt" />
              </DTS:ObjectData>
            </DTS:ConnectionManager>                                                                                                    
        """;

    // language=xml
    private const string LogProviderTemplate = """
        <DTS:LogProvider xmlns:DTS="www.microsoft.com/SqlServer/Dts"
             DTS:ConfigString="snow_convert_row_count_log"
             DTS:CreationName="Microsoft.LogProviderTextFile"
             DTS:Description="Writes log entries for events to a CSV file"
             DTS:DTSID="{0}"
             DTS:ObjectName="SSIS log provider for Text files">
             <DTS:ObjectData>
               <InnerObject />
             </DTS:ObjectData>
           </DTS:LogProvider>
        """;

    // language=xml
    private const string LogDirectoryVariableTemplate = """
        <DTS:Variable xmlns:DTS="www.microsoft.com/SqlServer/Dts"
          DTS:CreationName=""
          DTS:DTSID="{0}"
          DTS:IncludeInDebugDump="2345"
          DTS:Namespace="User"
          DTS:ObjectName="SnowConvertLogsDirectory">
          <DTS:VariableValue
            DTS:DataType="8">C:\tmp\</DTS:VariableValue>
        </DTS:Variable>
        """;

    // language=xml
    private const string LoggingOptions = """
        <DTS:LoggingOptions xmlns:DTS="www.microsoft.com/SqlServer/Dts"
          DTS:FilterKind="0"
          DTS:LoggingMode="1">
          <DTS:Property
            DTS:DataType="8"
            DTS:Name="EventFilter">1,18,OnPipelineRowsSent</DTS:Property>
          <DTS:Property
            DTS:EventName="OnPipelineRowsSent"
            DTS:Name="ColumnFilter">
            <DTS:Property
              DTS:Name="Computer">-1</DTS:Property>
            <DTS:Property
              DTS:Name="Operator">-1</DTS:Property>
            <DTS:Property
              DTS:Name="SourceName">-1</DTS:Property>
            <DTS:Property
              DTS:Name="SourceID">-1</DTS:Property>
            <DTS:Property
              DTS:Name="ExecutionID">-1</DTS:Property>
            <DTS:Property
              DTS:Name="MessageText">-1</DTS:Property>
            <DTS:Property
              DTS:Name="DataBytes">-1</DTS:Property>
          </DTS:Property>
          <DTS:SelectedLogProviders>
            <DTS:SelectedLogProvider
              DTS:InstanceID="{0}" />
          </DTS:SelectedLogProviders>
        </DTS:LoggingOptions>
        """;

    /// <summary>
    /// The PropertyExpression overrides the static ConnectionString at run time. With directory
    /// D:\logs and package Load, the file is D:\logs\Load_data_flow_log.csv, because the
    /// expression's "\\" literal yields one backslash.
    /// </summary>
    public static XElement GetConnectionManagerTemplate(Guid connectionManagerId) =>
        LoadSingleGuidTemplate(ConnectionManagerTemplate, connectionManagerId);

    public static XElement GetLogProviderElement(Guid logProviderGuid) =>
        LoadSingleGuidTemplate(LogProviderTemplate, logProviderGuid);

    public static XElement GetLogDirectoryVariableElement(Guid variableDtsId) =>
        LoadSingleGuidTemplate(LogDirectoryVariableTemplate, variableDtsId);

    /// <summary>
    /// The Guid goes into SelectedLogProvider InstanceID. The EventFilter and ColumnFilter both
    /// name only OnPipelineRowsSent.
    /// </summary>
    public static XElement GetLoggingOptions(Guid selectedLoggingProvider) =>
        LoadSingleGuidTemplate(LoggingOptions, selectedLoggingProvider);

    /// <summary>
    /// Formats the template with the single GUID and loads it through a StringReader, which the
    /// using declaration disposes once XElement.Load returns. Only {0} is supplied, so a template
    /// with a {1} slot would throw a FormatException here.
    /// </summary>
    private static XElement LoadSingleGuidTemplate(string singleGuidTemplate, Guid guid)
    {
        using var reader = new System.IO.StringReader(string.Format(singleGuidTemplate, guid.FormatGuid()));
        return XElement.Load(reader);
    }
}
