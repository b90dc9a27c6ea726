/*
 * Turns a mapping emit request into an emitted artifact.
 */
namespace Miberia.Snow.Common.Mapping;

internal interface ITranslationMappingModelBuilder
{
    EmittedArtifact Build(MappingEmitRequest request);
}
