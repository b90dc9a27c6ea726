/*
 * Carries what the AST serialization visitors need on one pass: the item instance, the serializer
 * that builds the output tree and the conversion status provider. The serializer and provider are
 * fixed at construction. CurrentFileLocator is settable, and the XML serializer reads it to
 * compute line, column and lines of code for each node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.Common;

/// <summary>
/// Represents the context for the visitor that serializes the AST.
/// </summary>
public class AstSerializationContext : SearchContext
{
    public AstSerializationContext(IDecorable itemInstace, IAstSerializer serializer, ConversionStatusProvider conversionStatusProvider, ExceptionHandler e = null) : base(e)
    {
        ItemInstance = itemInstace;
        AstSerializer = serializer;
        ConversionStatusProvider = conversionStatusProvider;
    }

    public AstLocatorToken CurrentFileLocator { get; set; }

    public IDecorable ItemInstance { get; internal set; }

    public IAstSerializer AstSerializer { get; private set; }
    
    public ConversionStatusProvider ConversionStatusProvider { get; private set; }
    
}
