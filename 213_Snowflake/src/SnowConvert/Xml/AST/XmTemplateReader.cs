/*
 * Groups the XML node kinds by their XmConstants values: Atom holds Ident and LiteralValue,
 * Compound holds seven kinds, and Node holds the four kinds that XmDelegateProvider routes through
 * its Node hooks.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Xml.AST
{
    [ExcludeFromCodeCoverage]
    public class XmTemplateReader
        : TemplateReader
    {
        protected override System.Collections.Generic.Dictionary<string, int[]> Setup()
        {
            Dictionary<string, int[]> dic = new Dictionary<string, int[]>();
            dic.Add("Atom", new int[] { XmConstants.Ident, XmConstants.LiteralValue });
            // Compound takes every Node kind plus Attribute, Document and Literal.
            dic.Add("Compound", new int[] { XmConstants.Attribute, XmConstants.Cdata, XmConstants.Comment, XmConstants.Document, XmConstants.Element, XmConstants.Literal, XmConstants.Text });
            dic.Add("Node", new int[] { XmConstants.Cdata, XmConstants.Comment, XmConstants.Element, XmConstants.Text });
            return dic;
        }
    }
}
