/*
 * Holds the five string fields of an insert-attribute mutation as an immutable record and
 * registers a private serializer for it through MEF export. Serialize writes the fields in
 * declaration order, and CreateObject reads them back in that same order, so the two sequences
 * must be changed together.
 */
namespace Miberia.Snow.TSqlToSnow.XML;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

/// <summary>
/// Describes an XML <c>insert attribute</c> mutation applied to a variable.
/// </summary>
public sealed record TSqlXmlInsertAttributeMutation(
    string VariableName,
    string RootName,
    string RootNamespace,
    string AttributeName,
    string Value)
{
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TSqlXmlInsertAttributeMutationSerializer : SerializerDelegate<TSqlXmlInsertAttributeMutation>
    {
        public override long Key => 639817301245560431L;

        /// <summary>
        /// Each Read result is cast to string, so a stored value of any other type throws
        /// InvalidCastException here.
        /// </summary>
        protected override TSqlXmlInsertAttributeMutation CreateObject(SerializerContext ctx)
        {
            string variableName = (string)ctx.Read();
            string rootName = (string)ctx.Read();
            string rootNamespace = (string)ctx.Read();
            string attributeName = (string)ctx.Read();
            string value = (string)ctx.Read();
            return new TSqlXmlInsertAttributeMutation(variableName, rootName, rootNamespace, attributeName, value);
        }

        protected override void Serialize(TSqlXmlInsertAttributeMutation node, SerializerContext ctx)
        {
            ctx.Write<string>(node.VariableName);
            ctx.Write<string>(node.RootName);
            ctx.Write<string>(node.RootNamespace);
            ctx.Write<string>(node.AttributeName);
            ctx.Write<string>(node.Value);
        }

        /// <summary>
        /// Left empty because CreateObject already passes every field to the constructor, leaving
        /// nothing to fill in afterwards.
        /// </summary>
        protected override void Deserialize(TSqlXmlInsertAttributeMutation node, SerializerContext ctx)
        {
        }
    }
}
