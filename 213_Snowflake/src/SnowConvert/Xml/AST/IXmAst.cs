using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Xml.AST;

/// <summary>The Xml language's tokens (XmAtom and its kinds).</summary>
public interface IXmAtom : IAtom
{
}

/// <summary>The Xml language's compound nodes (XmCompound and its kinds: document, element, text ...).</summary>
public interface IXmCompound : ICompound
{
}
