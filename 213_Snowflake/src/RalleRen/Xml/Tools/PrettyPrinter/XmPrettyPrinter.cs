/*
 * Pretty printer for the Xm language, exported through MEF, that lets each XmCompound write itself
 * to an XmlWriter, either a caller's or an internal one whose bytes become a string; one shared
 * instance is reached through Instance.
 */
namespace Snowflake.SnowConvert.Xml.Tools.PrettyPrinter;

using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using Snowflake.SnowConvert.Xml.AST;

using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


[Export (typeof(PrettyPrinter))]
public class XmPrettyPrinter: PrettyPrinter
{
    private static readonly Nil InitToken;

    override public string Language => "Xm";
    override protected void SetupContext (PrettyPrinterContext ctx)
    {}

    public void PrintToWriter (XmCompound c, XmlWriter writer)
    {
        c.WriteTo (writer);
    }

    /// <summary>
    /// Uses UTF-8 without a byte-order mark, so the decoded string has no leading BOM character;
    /// attributes get single quotes and elements are indented.
    /// </summary>
    public string PrintToString (XmCompound c)
    {
        var sw = new MemoryStream ();
        XmlWriter writer = new XmlTextWriter (sw, new System.Text.UTF8Encoding (false)) {
            QuoteChar = '\'',
            Formatting = Formatting.Indented
        };
        c.WriteTo (writer);
        writer.Flush ();
        sw.Flush ();
        return System.Text.Encoding.UTF8.GetString (sw.ToArray ());
    }

    [ExcludeFromCodeCoverage]
    private XmPrettyPrinter () : base (null)
    {}

    /// <summary>
    /// CompareExchange returns null when this thread's new instance was stored, so ?? instance then
    /// reads it; a losing thread gets the winner's instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static XmPrettyPrinter Instance => instance ?? Interlocked.CompareExchange (ref instance, new (), null) ?? instance;

    private static XmPrettyPrinter instance;
    
    [ExcludeFromCodeCoverage]
    internal static void Reset ()
    {
        if (instance is not null)
        {
            instance.ResetSetup ();
        }
    }

    static XmPrettyPrinter ()
    {
        InitToken = XmLanguageServices.InitToken;
    }
}
