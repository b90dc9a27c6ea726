/*
 * Exposes a pipeline holder's name plus sequences of its connectors, instances, transformations
 * and mapping variables.
 */
using Zenletia.Common.AST;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

public interface IInfPcPipelineContainer
{
    Sequence<InfPcConnector> GetConnectors();
    Sequence<InfPcInstanceElement> GetInstances();
    string GetName();
    Sequence<InfPcTransformation> GetTransformations();
    Sequence<InfPcMappingVariable> GetMappingVariables();
}
