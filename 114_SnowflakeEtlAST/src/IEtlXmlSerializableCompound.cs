/*
 * An ETL compound that can write itself out through an XmlWriter.
 */
using Zenletia.Common.AST;
using System.Xml;

namespace Snowflake.Etl.AST;

public interface IEtlXmlSerializableCompound : IEtlCompound
{
	void WriteTo(XmlWriter writer);
}
