/*
 * Acts as the fallback SSIS configurator, turning any component into an unsupported
 * transformation. The result carries a not-converted issue code, its columns, and original text
 * holding the component's XML plus the XML of its pipeline paths. CreateAndConfigure builds the
 * object first, then GetOriginalTransformationText serializes the component and each path through
 * the two XML helpers.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using System.Xml;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisUnsupportedTransformationConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Accepts any component and context; nothing here filters by component type.
    /// </summary>
    public bool IsApplicable(DtsxComponent component, SsisProjectionContext context) => true;

    public ConfiguratorKind Kind => ConfiguratorKind.Default;

    public Models.Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
    {
    	var unsupportedTransformation = new Models.UnsupportedTransformation();
        SetupDefaultProperties(instance, unsupportedTransformation);
    	unsupportedTransformation.IssueCodeForNotConverted = Miberia.Snow.Issues.IssueName.UnsupportedDtsxTransformation;
        // The path lookup reads the Id of the object built above, so this call comes after
        // SetupDefaultProperties.
        unsupportedTransformation.OriginalTransformationText = GetOriginalTransformationText(unsupportedTransformation, instance, context);
        FillColumns(instance, unsupportedTransformation, context, true, true, true);
        return unsupportedTransformation;
    }

    private static string GetOriginalTransformationText(Transformation transformation, DtsxComponent instance, SsisProjectionContext context)
    {
        var originalText = new System.Text.StringBuilder();
        originalText.Append(System.Environment.NewLine);
        originalText.Append(GetTransformationText(instance));
        originalText.Append(System.Environment.NewLine);
        originalText.Append("<!-- Incoming component paths -->");
        // The header marker is written even when no paths are found; each path gets its own XML
        // block between line breaks.
        foreach (var path in context.GetTargetPaths(transformation.Id))
        {
            originalText.Append(System.Environment.NewLine);
            originalText.Append(GetPathText(path));
            originalText.Append(System.Environment.NewLine);
        }
        originalText.Append(System.Environment.NewLine);
        return originalText.ToString();
    }

    private static string GetTransformationText(DtsxComponent instance)
    {
        var textWriter = new StringWriter();
        // Indents the output and leaves out the XML declaration, so the fragment can sit inside
        // the larger text.
        var writer = XmlWriter.Create(textWriter, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true });
        instance.WriteTo(writer);
        // Flushing pushes the writer's buffered XML into the StringWriter; without it ToString
        // could return partial output.
        writer.Flush();
        textWriter.Flush();
        return textWriter.ToString();
    }

    /// <summary>
    /// Same serialization as GetTransformationText, applied to one pipeline path.
    /// </summary>
    private static string GetPathText(DtsxPipelinePath path)
    {
        var textWriter = new StringWriter();
        var writer = XmlWriter.Create(textWriter, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true });
        path.WriteTo(writer);
        writer.Flush();
        textWriter.Flush();
        return textWriter.ToString();
    }
}
