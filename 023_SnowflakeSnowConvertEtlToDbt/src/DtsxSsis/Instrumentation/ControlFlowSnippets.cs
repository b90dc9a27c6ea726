/*
 * Builds the XElement fragments that instrument a package's control flow: an OnPostExecute event
 * handler declaration and an Execute Package Task that calls SnowConvertLoggingPackage.dtsx
 * through a project reference. Each template is a raw XML string whose only placeholders are
 * positional string.Format slots. The getters fill those slots with GUIDs through FormatGuid and
 * parse the result into an XElement. The task's refId places it under
 * Package.EventHandlers[OnPostExecute], the refId the handler template carries, so the task
 * belongs inside that handler. The task binds System::SourceName, System::SourceID,
 * System::PackageName and User::SnowConvertLogsDirectory to the called package's parameters, so
 * that user variable has to exist in the package; DataFlowSnippets.GetLogDirectoryVariableElement
 * declares it.
 */
using System;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

public static class ControlFlowSnippets
{
    // language=xml
    private const string InvocationToLoggingPackageTemplate = """
        <DTS:Executable
          xmlns:DTS="www.microsoft.com/SqlServer/Dts"
          DTS:refId="Package.EventHandlers[OnPostExecute]\Call SnowConvert Logging Package"
          DTS:CreationName="Microsoft.ExecutePackageTask"
          DTS:Description="Execute Package Task"
          DTS:DTSID="{0}"
          DTS:ExecutableType="Microsoft.ExecutePackageTask"
          DTS:LocaleID="-1"
          DTS:ObjectName="Call SnowConvert Logging Package"
          DTS:TaskContact="Microsoft Corporation; Microsoft SQL Server; Microsoft Corporation; All Rights Reserved;http://www.microsoft.com/sql/support/default.asp;1">
          <DTS:Variables />
          <DTS:ObjectData>
            <ExecutePackageTask>
              <UseProjectReference>True</UseProjectReference>
              <PackageName>SnowConvertLoggingPackage.dtsx</PackageName>
              <ParameterAssignment>
                <ParameterName>CurrentExecutable</ParameterName>
                <BindedVariableOrParameterName>System::SourceName</BindedVariableOrParameterName>
              </ParameterAssignment>
              <ParameterAssignment>
                <ParameterName>CurrentExecutableId</ParameterName>
                <BindedVariableOrParameterName>System::SourceID</BindedVariableOrParameterName>
              </ParameterAssignment>
              <ParameterAssignment>
                <ParameterName>SnowConvertLogsDirectory</ParameterName>
                <BindedVariableOrParameterName>User::SnowConvertLogsDirectory</BindedVariableOrParameterName>
              </ParameterAssignment>
              <ParameterAssignment>
                <ParameterName>SourcePackageName</ParameterName>
                <BindedVariableOrParameterName>System::PackageName</BindedVariableOrParameterName>
              </ParameterAssignment>
            </ExecutePackageTask>
          </DTS:ObjectData>
        </DTS:Executable>     
        """;

    // language=xml
    private const string OnPostExecuteHandlerTemplate =
        """
        <DTS:EventHandler
          xmlns:DTS="www.microsoft.com/SqlServer/Dts"
          DTS:refId="Package.EventHandlers[OnPostExecute]"
          DTS:CreationName="OnPostExecute"
          DTS:DTSID="{0}"
          DTS:EventID="2"
          DTS:EventName="OnPostExecute"
          DTS:LocaleID="-1">
          <DTS:Variables>
            <DTS:Variable
              DTS:CreationName=""
              DTS:Description="The propagate property of the event"
              DTS:DTSID="{1}"
              DTS:IncludeInDebugDump="6789"
              DTS:Namespace="System"
              DTS:ObjectName="Propagate">
              <DTS:VariableValue
                DTS:DataType="11">-1</DTS:VariableValue>
            </DTS:Variable>
          </DTS:Variables>
        </DTS:EventHandler>
        """;

    /// <summary>
    /// Fills the task's DTS:DTSID with executableGuid. Any literal brace added to the template
    /// would have to be doubled, or string.Format throws a FormatException before parsing starts.
    /// </summary>
    public static XElement GetInvocationToLoggingPackage(Guid executableGuid) =>
        XElement.Parse(string.Format(InvocationToLoggingPackageTemplate, executableGuid.FormatGuid()));

    /// <summary>
    /// eventId becomes the handler's DTSID ({0}) and variableId becomes the DTSID of its
    /// System::Propagate variable ({1}). Passing the same Guid for both gives two objects the same
    /// id.
    /// </summary>
    public static XElement GetOnPostExecuteEventDeclaration(Guid eventId, Guid variableId) =>
        XElement.Parse(string.Format(OnPostExecuteHandlerTemplate, eventId.FormatGuid(), variableId.FormatGuid()));
}
