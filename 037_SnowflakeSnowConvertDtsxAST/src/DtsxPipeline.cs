/*
 * Adds XML reading and writing and data-lineage reporting to DtsxPipeline. ReadFrom maps element
 * attributes to literals, hands the components and paths child elements to their own ReadFrom
 * methods, and builds the node through CreatePipeline. WriteTo does the reverse, using the same
 * attribute and element names. GetMiningLinks walks each component's outputs and columns to
 * produce lineage links for the IEtlMiningLineageScope interface.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxPipeline : DtsxBaseExecutableObjectData, IEtlMiningLineageScope
    {
        /// <summary>
        /// For each component it skips error outputs and outputs without columns. For every
        /// remaining column it may add two links: one from the stripped lineage id flagged true,
        /// and one from the stripped ref id flagged false, each only when StripMiningLineage
        /// returns non-null. A column with both values therefore yields two links, and one with
        /// neither yields none. The list is built eagerly.
        /// </summary>
        public IEnumerable<EtlMiningLink> GetMiningLinks()
        {
            var links = new List<EtlMiningLink>();
            foreach (var component in Components.Components)
            {
                var sourceKind = component.GetMiningSourceKind();
                foreach (var output in component.Outputs)
                {
                    if (IsMiningErrorOutput(output))
                    {
                        continue;
                    }
                    if (output.OutputColumns.HasValue == false)
                    {
                        continue;
                    }
                    foreach (var outputColumn in output.OutputColumns.Value.Columns)
                    {
                        // Stays empty when the column has no Name, so a link never carries a null
                        // target column.
                        var targetColumn = string.Empty;
                        if (outputColumn.Name.Value != null)
                        {
                            targetColumn = outputColumn.Name.Value.AsString();
                        }
                        // The upstream key and copied reference column are computed once per
                        // column and shared by both links.
                        var expression = component.GetMiningUpstreamKey(outputColumn);
                        var copiedReferenceColumn = component.GetMiningCopiedReferenceColumn(outputColumn);
                        var lineage = DtsxComponent.StripMiningLineage(outputColumn.LineageId.Value.AsString());
                        if (lineage != null)
                        {
                            links.Add(new EtlMiningLink(
                                lineage,
                                true,
                                component,
                                targetColumn,
                                outputColumn,
                                sourceKind,
                                expression) { CopiedReferenceColumn = copiedReferenceColumn, UpstreamRole = default, UpstreamName = null, DownstreamName = null });
                        }
                        var refId = DtsxComponent.StripMiningLineage(outputColumn.RefId.Value.AsString());
                        if (refId != null)
                        {
                            links.Add(new EtlMiningLink(
                                refId,
                                false,
                                component,
                                targetColumn,
                                outputColumn,
                                sourceKind,
                                expression) { CopiedReferenceColumn = copiedReferenceColumn, UpstreamRole = default, UpstreamName = null, DownstreamName = null });
                        }
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Returns the components collection itself rather than a copy or a filtered view.
        /// </summary>
        public IEnumerable<IEtlMiningComponent> GetMiningComponents()
        {
            return Components.Components;
        }

        /// <summary>
        /// Only "true" in any letter case, or "1", count as an error output. A missing IsErrorOut
        /// returns false, and values such as "0" or "False " with a trailing space also return
        /// false.
        /// </summary>
        public static bool IsMiningErrorOutput(DtsxOutput output)
        {
            var isErrorOut = output.IsErrorOut.Value;
            if (isErrorOut == null)
            {
                return false;
            }
            var value = isErrorOut.Value.AsString();
            return string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        /// <summary>
        /// Attribute and element names are matched with exact case. A missing id becomes an
        /// empty-string literal so the required Id is never null, while other missing attributes
        /// become empty Options.
        /// </summary>
        public static DtsxPipeline ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException(nameof(element));
            }
            var id = element.Attribute("id")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? DtsxEmit.Instance.LiteralString(string.Empty);
            var name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var version = element.Attribute("version")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var defaultBufferMaxRows = element.Attribute("defaultBufferMaxRows")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var engineThreads = element.Attribute("engineThreads")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var defaultBufferSize = element.Attribute("defaultBufferSize")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var bLOBTempStoragePath = element.Attribute("BLOBTempStoragePath")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var bufferTempStoragePath = element.Attribute("bufferTempStoragePath")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var runInOptimizedMode = element.Attribute("runInOptimizedMode")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? Option<DtsxLiteral>.Empty;
            var _componentsElement = element.Element("components");
            // A missing components element still yields a Components value, built by
            // PipelineComponents(null), because the member is required.
            var _components = _componentsElement != null ? DtsxPipelineComponents.ReadFrom(_componentsElement, embeddedSqlParser) : DtsxEmit.Instance.PipelineComponents(null);
            var _pathsElement = element.Element("paths");
            // The cast gives both branches of the conditional the same Option type.
            var _paths = _pathsElement != null ? (Option<DtsxPipelinePaths>)DtsxPipelinePaths.ReadFrom(_pathsElement) : Option<DtsxPipelinePaths>.Empty;
            return DtsxEmit.Instance.CreatePipeline(id, name, version, description, defaultBufferMaxRows, engineThreads, defaultBufferSize, bLOBTempStoragePath, bufferTempStoragePath, runInOptimizedMode, _components, _paths);
        }

        /// <summary>
        /// Writes a "pipeline" element with id always present, then each optional attribute only
        /// when it has a value, then the components and the optional paths children, using the
        /// names ReadFrom expects. A null writer throws ArgumentNullException.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            writer.WriteStartElement("pipeline");
            writer.WriteAttributeString("id", Id.Value.AsString());
            Name.IfSome(name => writer.WriteAttributeString("name", name.Value.AsString()));
            Version.IfSome(version => writer.WriteAttributeString("version", version.Value.AsString()));
            Description.IfSome(desc => writer.WriteAttributeString("description", desc.Value.AsString()));
            DefaultBufferMaxRows.IfSome(rows => writer.WriteAttributeString("defaultBufferMaxRows", rows.Value.AsString()));
            EngineThreads.IfSome(threads => writer.WriteAttributeString("engineThreads", threads.Value.AsString()));
            DefaultBufferSize.IfSome(size => writer.WriteAttributeString("defaultBufferSize", size.Value.AsString()));
            BLOBTempStoragePath.IfSome(path => writer.WriteAttributeString("BLOBTempStoragePath", path.Value.AsString()));
            BufferTempStoragePath.IfSome(path => writer.WriteAttributeString("bufferTempStoragePath", path.Value.AsString()));
            RunInOptimizedMode.IfSome(mode => writer.WriteAttributeString("runInOptimizedMode", mode.Value.AsString()));
            Components.WriteTo(writer);
            Paths.IfSome(paths => paths.WriteTo(writer));
            writer.WriteEndElement();

        }
    }
}
