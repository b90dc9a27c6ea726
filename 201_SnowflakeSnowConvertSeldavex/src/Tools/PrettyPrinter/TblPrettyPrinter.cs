/*
 * Turns Tbl compounds into XML. PrintToWriter hands writing to the node's WriteTo. PrintToString
 * writes into a memory stream as UTF-8 without a byte order mark, adds an optional declaration
 * preamble, indents the output, quotes attributes with single quotes, and decodes the bytes back
 * to a string. One instance is exported as a PrettyPrinter, and Reset clears the setup of that
 * instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using System.ComponentModel.Composition;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Seldavex.AST;

namespace Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class TblPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        static readonly Nil InitToken = TblLanguageServices.InitToken;

        public override string Language => "Tbl";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
        }

        #region Singleton

        [ExcludeFromCodeCoverage]
        private TblPrettyPrinter()
            : base(null)
        {
        }

        /// <summary>
        /// Creates a candidate and stores it only if instance is still null; CompareExchange
        /// returns null when this call stored it, and ?? then reads the stored one, so every caller
        /// gets the same object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static TblPrettyPrinter Instance =>
            instance ?? Interlocked.CompareExchange(ref instance, new TblPrettyPrinter(), null) ?? instance;
        private static TblPrettyPrinter instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing if Instance has never been read.
            if (instance != null)
                instance.ResetSetup();
        }

        #endregion

        public void PrintToWriter(TblCompound c, XmlWriter writer)
        {
            c.WriteTo(writer);
        }

        public string PrintToString(TblCompound c)
        {
            var mStream = new MemoryStream();
            var utf8Encoding = new UTF8Encoding(false); // Set false to DO NOT emit BOM (Byte order mark)

            // The preamble is written only for a TblDocument whose declaration text is not empty.
            // A declaration of version='1.0' gives "<?xml version='1.0' ?>" followed by two
            // newlines. A null declaration is skipped by ?. and the empty literal from ReadFrom by
            // Length > 0.
            if (c is TblDocument tblDoc && tblDoc.XmlDeclaration?.Value.AsString() is {Length: > 0} xmlDecl)
            {
                var preamble = utf8Encoding.GetBytes($"<?xml {xmlDecl} ?>\n\n");
                mStream.Write(preamble, 0, preamble.Length);
            }

            // The writer appends to the same stream after any preamble, using the same BOM-free
            // encoding.
            var writer = new XmlTextWriter(mStream, utf8Encoding)
            {
                QuoteChar = '\'', Formatting = Formatting.Indented
            };

            c.WriteTo(writer);

            // Flushing before ToArray is needed, otherwise output still buffered in the writer
            // would be missing from the string.
            writer.Flush();
            mStream.Flush();

            // Since no BOM was written, the decoded string does not start with U+FEFF.
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
    }
}
