// Written for this build from its callers (the mapplet dissolvers and the DAG linearizers), which the
// first commit does not hold: builds the PowerCenter nodes they splice into a mapping, with only the
// members they call.
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcAstBuilderUtility
{
    /// <summary>A CONNECTOR from one instance field to another.</summary>
    public static InfPcConnector CreateConnector(
        string instanceName, string instanceType, string fromField,
        string toInstance, string toInstanceType, string toField)
    {
        var emit = InfPcEmit.Instance;
        return emit.Connector(
            emit.Literal(instanceName), emit.Literal(instanceType), emit.Literal(fromField),
            emit.Literal(toInstance), emit.Literal(toInstanceType), emit.Literal(toField));
    }

    /// <summary>A NAME/VALUE attribute pair.</summary>
    public static InfPcNameValuePair CreateNameValuePair(string name, string value)
        => InfPcEmit.Instance.NameValuePair(InfPcEmit.Instance.Literal(name), InfPcEmit.Instance.Literal(value));

    /// <summary>A TRANSFORMFIELD with a name, data type, port type and precision.</summary>
    public static InfPcTransformField CreateTransformField(string name, string dataType, string portType, string precision)
    {
        var emit = InfPcEmit.Instance;
        return emit.TransformField(
            emit.Literal(name), emit.Literal(dataType ?? string.Empty), emit.Literal(portType), emit.Literal(precision ?? string.Empty));
    }
}
