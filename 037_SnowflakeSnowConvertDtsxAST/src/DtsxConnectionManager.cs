/*
 * Models a DTSX ConnectionManager element as a syntax-tree node with readonly fields: seventeen
 * optional literal attributes plus a sequence of flat-file columns. ReadFrom builds a node from an
 * XElement through DtsxEmit, and WriteTo writes it back through an XmlWriter. The nested
 * Serializer stores and restores the same eighteen members under uniqueKey. Copy and Replace never
 * mutate a node; they create new ones through DtsxEmit.CreateConnectionManager, and the nested
 * Builder holds editable member state seeded from an origin node. The member order is the same in
 * the constructor parameters, in GetSlot indices 0 to 17, and in WriteChildren and CreateObject,
 * and these must stay aligned.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;
using MB = Zenletia.Common.AST.BaseBuilder;
using static Zenletia.Common.AST.BaseBuilder;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    [SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
    [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
    [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
    [SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
    [SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
    [SuppressMessage("ReSharper", "ArrangeDefaultValueWhenTypeNotEvident")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DtsxConnectionManager : DtsxCompound
    {
        /// <summary>
        /// This is the first of seventeen Option&lt;DtsxLiteral&gt; fields holding attribute values
        /// as literals. GetSlot exposes them in declaration order as slots 0 to 16, and WriteTo
        /// emits an attribute only for those that have a value.
        /// </summary>
        public readonly Option<DtsxLiteral> Retain;

        /// <summary>
        /// ConnectionString is slot 1, but WriteTo emits it first, before Retain. The attribute
        /// order in the written XML therefore differs from the member order used by slots and
        /// serialization.
        /// </summary>
        public readonly Option<DtsxLiteral> ConnectionString;

        public readonly Option<DtsxLiteral> FileUsageType;

        public readonly Option<DtsxLiteral> Format;

        public readonly Option<DtsxLiteral> LocaleID;

        public readonly Option<DtsxLiteral> Unicode;

        public readonly Option<DtsxLiteral> HeaderRowsToSkip;

        public readonly Option<DtsxLiteral> HeaderRowDelimiter;

        public readonly Option<DtsxLiteral> ColumnNamesInFirstDataRow;

        public readonly Option<DtsxLiteral> RowDelimiter;

        public readonly Option<DtsxLiteral> DataRowsToSkip;

        public readonly Option<DtsxLiteral> TextQualifier;

        public readonly Option<DtsxLiteral> CodePage;

        public readonly Option<DtsxLiteral> ServerName;

        public readonly Option<DtsxLiteral> UseFile;

        public readonly Option<DtsxLiteral> UseEncryption;

        public readonly Option<DtsxLiteral> RetainData;

        /// <summary>
        /// This is slot 17. The error-node constructors assign nothing, so on those nodes it stays
        /// null, which is why WriteTo tests it for null before enumerating.
        /// </summary>
        public readonly Sequence<DtsxFlatFileColumn> FlatFileColumns;

        /// <summary>
        /// WriteTo uses this as the local name of the element it opens. ReadFrom does not compare
        /// the incoming element's name against it, so callers must pass the right element
        /// themselves.
        /// </summary>
        public const string NodeName = "ConnectionManager";

        /// <summary>
        /// Serializer.Key returns this value, so it is the identifier under which this node type's
        /// serializer delegate is registered. Changing it changes that identifier.
        /// </summary>
        private const long uniqueKey = 639276723910226962L;

        /// <summary>
        /// Parses one ConnectionManager element. Each known attribute in the Utils.Dts namespace
        /// becomes a string literal, each FlatFileColumns/FlatFileColumn child becomes a
        /// DtsxFlatFileColumn, and everything is handed to DtsxEmit.Instance.ConnectionManager.
        /// Attributes and child elements it does not name are ignored.
        /// </summary>
        public static DtsxConnectionManager ReadFrom(XElement element)
        {
            // A null element is rejected up front. Otherwise the first Attribute call would fail
            // with a less descriptive NullReferenceException.
            if (element is null) { throw new ArgumentNullException(nameof(element)); }

            // Attributes are looked up by qualified name (Utils.Dts plus the local name), so an
            // unqualified attribute of the same local name is not found. Because of the
            // null-conditional call, a missing attribute yields null for that argument rather than
            // a literal. A present attribute keeps its raw text without parsing; for example,
            // DataRowsToSkip="3" becomes the string literal "3", not a number.
            var ConnectionStringValue = element.Attribute(Utils.Dts + "ConnectionString")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var RetainValue = element.Attribute(Utils.Dts + "Retain")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var FileUsageTypeValue = element.Attribute(Utils.Dts + "FileUsageType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var FormatValue = element.Attribute(Utils.Dts + "Format")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var LocaleIDValue = element.Attribute(Utils.Dts + "LocaleID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var UnicodeValue = element.Attribute(Utils.Dts + "Unicode")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var HeaderRowsToSkipValue = element.Attribute(Utils.Dts + "HeaderRowsToSkip")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var HeaderRowDelimiterValue = element.Attribute(Utils.Dts + "HeaderRowDelimiter")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var ColumnNamesInFirstDataRowValue = element.Attribute(Utils.Dts + "ColumnNamesInFirstDataRow")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var RowDelimiterValue = element.Attribute(Utils.Dts + "RowDelimiter")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var DataRowsToSkipValue = element.Attribute(Utils.Dts + "DataRowsToSkip")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var TextQualifierValue = element.Attribute(Utils.Dts + "TextQualifier")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var CodePageValue = element.Attribute(Utils.Dts + "CodePage")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var ServerNameValue = element.Attribute(Utils.Dts + "ServerName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var UseFileValue = element.Attribute(Utils.Dts + "UseFile")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var UseEncryptionValue = element.Attribute(Utils.Dts + "UseEncryption")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var RetainDataValue = element.Attribute(Utils.Dts + "RetainData")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // A missing FlatFileColumns container and a container with no FlatFileColumn children
            // both end as an empty array, never null. ToArray forces the lazy Select to run here,
            // so any exception from DtsxFlatFileColumn.ReadFrom surfaces during this call.
            var FlatFileColumnsValue = element.Element(Utils.Dts + "FlatFileColumns")
                ?.Elements(Utils.Dts + "FlatFileColumn")
                ?.Select(flatFileColumnElement => Snowflake.SnowConvert.Dtsx.AST.DtsxFlatFileColumn.ReadFrom(flatFileColumnElement))?.ToArray() ?? Array.Empty<Snowflake.SnowConvert.Dtsx.AST.DtsxFlatFileColumn>();

            // Arguments are passed by name. The order in which the values were read above, with
            // ConnectionString before Retain, therefore does not have to match the parameter
            // order.
            var retVal = DtsxEmit.Instance.ConnectionManager(
              retain: RetainValue,
              connectionString: ConnectionStringValue,
              fileUsageType: FileUsageTypeValue,
              format: FormatValue,
              localeID: LocaleIDValue,
              unicode: UnicodeValue,
              headerRowsToSkip: HeaderRowsToSkipValue,
              headerRowDelimiter: HeaderRowDelimiterValue,
              columnNamesInFirstDataRow: ColumnNamesInFirstDataRowValue,
              rowDelimiter: RowDelimiterValue,
              dataRowsToSkip: DataRowsToSkipValue,
              textQualifier: TextQualifierValue,
              codePage: CodePageValue,
              serverName: ServerNameValue,
              useFile: UseFileValue,
              useEncryption: UseEncryptionValue,
              retainData: RetainDataValue,
              flatFileColumns: FlatFileColumnsValue);

            return retVal;
        }

        /// <summary>
        /// Serializes the node as one XML element. Attributes come first, then an optional
        /// FlatFileColumns container, and each column is written by its own WriteTo.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // A null writer is rejected before any output, so nothing partial is written.
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
            // The element is opened with only a local name; no namespace argument is passed to the
            // writer.
            writer.WriteStartElement(NodeName);
            // The explicit HasValue test has the same effect as the IfSome calls below: the
            // attribute is written only when the option holds a literal. v.Value.AsString() then
            // gives its text.
            if (ConnectionString.HasValue)
                writer.WriteAttributeString("ConnectionString", ConnectionString.Value.Value.AsString());
            // Each IfSome writes its attribute only when the option has a value, so absent members
            // produce no attribute rather than an empty one. The written attribute order is fixed
            // by the order of these statements.
            Retain.IfSome(v => writer.WriteAttributeString("Retain", v.Value.AsString()));
            FileUsageType.IfSome(v => writer.WriteAttributeString("FileUsageType", v.Value.AsString()));
            Format.IfSome(v => writer.WriteAttributeString("Format", v.Value.AsString()));
            LocaleID.IfSome(v => writer.WriteAttributeString("LocaleID", v.Value.AsString()));
            Unicode.IfSome(v => writer.WriteAttributeString("Unicode", v.Value.AsString()));
            HeaderRowsToSkip.IfSome(v => writer.WriteAttributeString("HeaderRowsToSkip", v.Value.AsString()));
            HeaderRowDelimiter.IfSome(v => writer.WriteAttributeString("HeaderRowDelimiter", v.Value.AsString()));
            ColumnNamesInFirstDataRow.IfSome(v => writer.WriteAttributeString("ColumnNamesInFirstDataRow", v.Value.AsString()));
            RowDelimiter.IfSome(v => writer.WriteAttributeString("RowDelimiter", v.Value.AsString()));
            DataRowsToSkip.IfSome(v => writer.WriteAttributeString("DataRowsToSkip", v.Value.AsString()));
            TextQualifier.IfSome(v => writer.WriteAttributeString("TextQualifier", v.Value.AsString()));
            CodePage.IfSome(v => writer.WriteAttributeString("CodePage", v.Value.AsString()));
            ServerName.IfSome(v => writer.WriteAttributeString("ServerName", v.Value.AsString()));
            UseFile.IfSome(v => writer.WriteAttributeString("UseFile", v.Value.AsString()));
            UseEncryption.IfSome(v => writer.WriteAttributeString("UseEncryption", v.Value.AsString()));
            RetainData.IfSome(v => writer.WriteAttributeString("RetainData", v.Value.AsString()));
            // The container is written only for a non-null, non-empty sequence. An empty sequence
            // therefore produces no FlatFileColumns element, which ReadFrom reads back as an empty
            // array again.
            if (FlatFileColumns != null && FlatFileColumns.Any())
            {
                // The container element is written in the Utils.Dts namespace. This is the
                // namespace ReadFrom searches when looking for it.
                writer.WriteStartElement("FlatFileColumns", Utils.Dts.NamespaceName);
                foreach (var column in FlatFileColumns)
                {
                    column.WriteTo(writer);
                }
                // This closes the FlatFileColumns container. It must come after every column has
                // written itself, or the columns would land outside the container.
                writer.WriteEndElement();
            }
            // All attributes are written before any child element. XmlWriter throws
            // InvalidOperationException if an attribute is written after element content, so the
            // columns must stay last.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Succeeds only when the column sequence is non-null, returning true. A null sequence
        /// throws ArgumentNullException whose parameter name is FlatFileColumns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxFlatFileColumn> flatFileColumns)
        {
            if (flatFileColumns is null) { throw new ArgumentNullException("FlatFileColumns", $"{nameof(DtsxConnectionManager)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Serializer constructor. The trailing int does nothing except give this overload a
        /// different signature from the location-based one; callers pass 0. Parameter order must
        /// match the read order in Serializer.CreateObject, because the values are read
        /// positionally.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxConnectionManager(Option<DtsxLiteral> retain, Option<DtsxLiteral> connectionString, Option<DtsxLiteral> fileUsageType, Option<DtsxLiteral> format, Option<DtsxLiteral> localeID, Option<DtsxLiteral> unicode, Option<DtsxLiteral> headerRowsToSkip, Option<DtsxLiteral> headerRowDelimiter, Option<DtsxLiteral> columnNamesInFirstDataRow, Option<DtsxLiteral> rowDelimiter, Option<DtsxLiteral> dataRowsToSkip, Option<DtsxLiteral> textQualifier, Option<DtsxLiteral> codePage, Option<DtsxLiteral> serverName, Option<DtsxLiteral> useFile, Option<DtsxLiteral> useEncryption, Option<DtsxLiteral> retainData, Sequence<DtsxFlatFileColumn> flatFileColumns) : this(retain, connectionString, fileUsageType, format, localeID, unicode, headerRowsToSkip, headerRowDelimiter, columnNamesInFirstDataRow, rowDelimiter, dataRowsToSkip, textQualifier, codePage, serverName, useFile, useEncryption, retainData, flatFileColumns, 0) { }
        internal DtsxConnectionManager(Option<DtsxLiteral> retain, Option<DtsxLiteral> connectionString, Option<DtsxLiteral> fileUsageType, Option<DtsxLiteral> format, Option<DtsxLiteral> localeID, Option<DtsxLiteral> unicode, Option<DtsxLiteral> headerRowsToSkip, Option<DtsxLiteral> headerRowDelimiter, Option<DtsxLiteral> columnNamesInFirstDataRow, Option<DtsxLiteral> rowDelimiter, Option<DtsxLiteral> dataRowsToSkip, Option<DtsxLiteral> textQualifier, Option<DtsxLiteral> codePage, Option<DtsxLiteral> serverName, Option<DtsxLiteral> useFile, Option<DtsxLiteral> useEncryption, Option<DtsxLiteral> retainData, Sequence<DtsxFlatFileColumn> flatFileColumns, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, retain, connectionString, fileUsageType, format, localeID, unicode, headerRowsToSkip, headerRowDelimiter, columnNamesInFirstDataRow, rowDelimiter, dataRowsToSkip, textQualifier, codePage, serverName, useFile, useEncryption, retainData, flatFileColumns) { }

        /// <summary>
        /// Field-only constructor used by the serializer path. The trailing int just selects this
        /// overload. It performs no null checks, so a null flatFileColumns is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManager(Option<DtsxLiteral> retain, Option<DtsxLiteral> connectionString, Option<DtsxLiteral> fileUsageType, Option<DtsxLiteral> format, Option<DtsxLiteral> localeID, Option<DtsxLiteral> unicode, Option<DtsxLiteral> headerRowsToSkip, Option<DtsxLiteral> headerRowDelimiter, Option<DtsxLiteral> columnNamesInFirstDataRow, Option<DtsxLiteral> rowDelimiter, Option<DtsxLiteral> dataRowsToSkip, Option<DtsxLiteral> textQualifier, Option<DtsxLiteral> codePage, Option<DtsxLiteral> serverName, Option<DtsxLiteral> useFile, Option<DtsxLiteral> useEncryption, Option<DtsxLiteral> retainData, Sequence<DtsxFlatFileColumn> flatFileColumns, int __filler)
            : base(0)
        {
            this.Retain = retain;
            this.ConnectionString = connectionString;
            this.FileUsageType = fileUsageType;
            this.Format = format;
            this.LocaleID = localeID;
            this.Unicode = unicode;
            this.HeaderRowsToSkip = headerRowsToSkip;
            this.HeaderRowDelimiter = headerRowDelimiter;
            this.ColumnNamesInFirstDataRow = columnNamesInFirstDataRow;
            this.RowDelimiter = rowDelimiter;
            this.DataRowsToSkip = dataRowsToSkip;
            this.TextQualifier = textQualifier;
            this.CodePage = codePage;
            this.ServerName = serverName;
            this.UseFile = useFile;
            this.UseEncryption = useEncryption;
            this.RetainData = retainData;
            this.FlatFileColumns = flatFileColumns;
        }

        /// <summary>
        /// Same assignments as the filler constructor, but the base receives the source location
        /// and isError false, marking a normal node that records where it came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManager(ref LocationInfo locationInfo, Option<DtsxLiteral> retain, Option<DtsxLiteral> connectionString, Option<DtsxLiteral> fileUsageType, Option<DtsxLiteral> format, Option<DtsxLiteral> localeID, Option<DtsxLiteral> unicode, Option<DtsxLiteral> headerRowsToSkip, Option<DtsxLiteral> headerRowDelimiter, Option<DtsxLiteral> columnNamesInFirstDataRow, Option<DtsxLiteral> rowDelimiter, Option<DtsxLiteral> dataRowsToSkip, Option<DtsxLiteral> textQualifier, Option<DtsxLiteral> codePage, Option<DtsxLiteral> serverName, Option<DtsxLiteral> useFile, Option<DtsxLiteral> useEncryption, Option<DtsxLiteral> retainData, Sequence<DtsxFlatFileColumn> flatFileColumns)
            : base(ref locationInfo, false)
        {
            this.Retain = retain;
            this.ConnectionString = connectionString;
            this.FileUsageType = fileUsageType;
            this.Format = format;
            this.LocaleID = localeID;
            this.Unicode = unicode;
            this.HeaderRowsToSkip = headerRowsToSkip;
            this.HeaderRowDelimiter = headerRowDelimiter;
            this.ColumnNamesInFirstDataRow = columnNamesInFirstDataRow;
            this.RowDelimiter = rowDelimiter;
            this.DataRowsToSkip = dataRowsToSkip;
            this.TextQualifier = textQualifier;
            this.CodePage = codePage;
            this.ServerName = serverName;
            this.UseFile = useFile;
            this.UseEncryption = useEncryption;
            this.RetainData = retainData;
            this.FlatFileColumns = flatFileColumns;
        }

        /// <summary>
        /// Initialises only the base with the given error flag. All member fields keep their
        /// default values: empty-default Options and a null FlatFileColumns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManager(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text atoms. NodeFactory uses it when a node cannot be
        /// formed from that text, and no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxConnectionManager(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form built from a location alone. It always passes isError true to the base,
        /// and NodeFactory calls it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxConnectionManager(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base. Like the other error forms, it leaves every
        /// member at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxConnectionManager(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The node's type identifier. Builder.TypeId returns the same
        /// DtsxConstants.ConnectionManager value, so a builder and the nodes it produces report one
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.ConnectionManager;

        /// <summary>
        /// Maps a child index to a member so generic tree code can walk children. Indices 0 to 16
        /// are the Option members in declaration order and 17 is FlatFileColumns, so index 13
        /// reaches ServerName. Each Fill call fills the slot and returns its result to the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Retain.Fill(ref slot);
                case 1: return ConnectionString.Fill(ref slot);
                case 2: return FileUsageType.Fill(ref slot);
                case 3: return Format.Fill(ref slot);
                case 4: return LocaleID.Fill(ref slot);
                case 5: return Unicode.Fill(ref slot);
                case 6: return HeaderRowsToSkip.Fill(ref slot);
                case 7: return HeaderRowDelimiter.Fill(ref slot);
                case 8: return ColumnNamesInFirstDataRow.Fill(ref slot);
                case 9: return RowDelimiter.Fill(ref slot);
                case 10: return DataRowsToSkip.Fill(ref slot);
                case 11: return TextQualifier.Fill(ref slot);
                case 12: return CodePage.Fill(ref slot);
                case 13: return ServerName.Fill(ref slot);
                case 14: return UseFile.Fill(ref slot);
                case 15: return UseEncryption.Fill(ref slot);
                case 16: return RetainData.Fill(ref slot);
                case 17: return FlatFileColumns.Fill(ref slot);
                // Any index outside 0 to 17, including a negative one, throws ArgumentException
                // instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must equal the number of cases handled in GetSlot. Adding a member means
        /// updating both, plus the constructors, the serializer and the Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 18;

        /// <summary>
        /// Holds the shared NodeFactory once it has been created. It starts null.
        /// </summary>
        private static Factory<DtsxConnectionManager, Builder> factory;

        /// <summary>
        /// The factory is created on first access and then reused for every later access through
        /// the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxConnectionManager, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node with selected members replaced. Each nullable Option parameter left
        /// at null keeps the current value. Passing any Option, even an empty one, replaces that
        /// member. For example, Copy(serverName: x) changes only ServerName and keeps the other
        /// seventeen members. A null flatFileColumns likewise keeps the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxConnectionManager Copy(Option<DtsxLiteral>? retain = default, Option<DtsxLiteral>? connectionString = default, Option<DtsxLiteral>? fileUsageType = default, Option<DtsxLiteral>? format = default, Option<DtsxLiteral>? localeID = default, Option<DtsxLiteral>? unicode = default, Option<DtsxLiteral>? headerRowsToSkip = default, Option<DtsxLiteral>? headerRowDelimiter = default, Option<DtsxLiteral>? columnNamesInFirstDataRow = default, Option<DtsxLiteral>? rowDelimiter = default, Option<DtsxLiteral>? dataRowsToSkip = default, Option<DtsxLiteral>? textQualifier = default, Option<DtsxLiteral>? codePage = default, Option<DtsxLiteral>? serverName = default, Option<DtsxLiteral>? useFile = default, Option<DtsxLiteral>? useEncryption = default, Option<DtsxLiteral>? retainData = default, Sequence<DtsxFlatFileColumn> flatFileColumns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built through DtsxEmit.CreateConnectionManager, not by modifying this
            // node. The original stays unchanged and the copy is a separate instance.
            var copy = DtsxEmit.Instance.CreateConnectionManager(
                retain ?? Retain,
                connectionString ?? ConnectionString,
                fileUsageType ?? FileUsageType,
                format ?? Format,
                localeID ?? LocaleID,
                unicode ?? Unicode,
                headerRowsToSkip ?? HeaderRowsToSkip,
                headerRowDelimiter ?? HeaderRowDelimiter,
                columnNamesInFirstDataRow ?? ColumnNamesInFirstDataRow,
                rowDelimiter ?? RowDelimiter,
                dataRowsToSkip ?? DataRowsToSkip,
                textQualifier ?? TextQualifier,
                codePage ?? CodePage,
                serverName ?? ServerName,
                useFile ?? UseFile,
                useEncryption ?? UseEncryption,
                retainData ?? RetainData,
                flatFileColumns ?? FlatFileColumns);
            // The tracker token source, which may be null, is passed on so the copy can be related
            // back to this node by whatever tracking the base class performs.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a replacement node by letting the replacer context map every member, the
        /// seventeen options and the column sequence, in the same order as the constructor. A new
        /// node is always created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => DtsxEmit.Instance.CreateConnectionManager(
                ctx.Apply<DtsxLiteral>(Retain),
                ctx.Apply<DtsxLiteral>(ConnectionString),
                ctx.Apply<DtsxLiteral>(FileUsageType),
                ctx.Apply<DtsxLiteral>(Format),
                ctx.Apply<DtsxLiteral>(LocaleID),
                ctx.Apply<DtsxLiteral>(Unicode),
                ctx.Apply<DtsxLiteral>(HeaderRowsToSkip),
                ctx.Apply<DtsxLiteral>(HeaderRowDelimiter),
                ctx.Apply<DtsxLiteral>(ColumnNamesInFirstDataRow),
                ctx.Apply<DtsxLiteral>(RowDelimiter),
                ctx.Apply<DtsxLiteral>(DataRowsToSkip),
                ctx.Apply<DtsxLiteral>(TextQualifier),
                ctx.Apply<DtsxLiteral>(CodePage),
                ctx.Apply<DtsxLiteral>(ServerName),
                ctx.Apply<DtsxLiteral>(UseFile),
                ctx.Apply<DtsxLiteral>(UseEncryption),
                ctx.Apply<DtsxLiteral>(RetainData),
                ctx.Apply<DtsxFlatFileColumn>(FlatFileColumns));

        /// <summary>
        /// Supplies error nodes and builders for this type. The location-based error node goes
        /// through the constructor that forces isError true, and CreateBuilder seeds a Builder from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxConnectionManager, Builder>
        {
            protected override DtsxConnectionManager CreateErrorNode(ref LocationInfo location)
                => new DtsxConnectionManager(ref location);
            protected override DtsxConnectionManager CreateErrorNode(Sequence<PlainAtom> text)
                => new DtsxConnectionManager(text);
            public NodeFactory() { }
            public override Builder CreateBuilder(DtsxConnectionManager node)
                => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by composition and not
        /// referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxConnectionManager>
        {
            /// <summary>
            /// The serializer is identified by uniqueKey. Changing that constant changes the key
            /// under which this type is written and read.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes all eighteen members in slot order. CreateObject reads them back
            /// positionally, so the two methods must list members in the same order or values land
            /// in the wrong fields.
            /// </summary>
            protected override void WriteChildren(DtsxConnectionManager node, SerializerContext ctx)
            {
                node.Retain.Serialize(ctx);
                node.ConnectionString.Serialize(ctx);
                node.FileUsageType.Serialize(ctx);
                node.Format.Serialize(ctx);
                node.LocaleID.Serialize(ctx);
                node.Unicode.Serialize(ctx);
                node.HeaderRowsToSkip.Serialize(ctx);
                node.HeaderRowDelimiter.Serialize(ctx);
                node.ColumnNamesInFirstDataRow.Serialize(ctx);
                node.RowDelimiter.Serialize(ctx);
                node.DataRowsToSkip.Serialize(ctx);
                node.TextQualifier.Serialize(ctx);
                node.CodePage.Serialize(ctx);
                node.ServerName.Serialize(ctx);
                node.UseFile.Serialize(ctx);
                node.UseEncryption.Serialize(ctx);
                node.RetainData.Serialize(ctx);
                node.FlatFileColumns.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the seventeen Option reads and the final
            /// Sequence read consume values in the order WriteChildren wrote them. The trailing 0
            /// selects the field-only constructor, so a restored node has no LocationInfo.
            /// </summary>
            protected override DtsxConnectionManager CreateObject(SerializerContext ctx) => new DtsxConnectionManager(Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Sequence<DtsxFlatFileColumn>.Read(ctx), 0);
        }

        /// <summary>
        /// Mutable counterpart of the node. Members can be set directly, replaced by child
        /// builders, or reached through slot proxies, and BuildImpl then turns the current state
        /// into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxConnectionManager>
        {
            /// <summary>
            /// Accessors are cached in static fields, so one instance per member is shared by all
            /// builders. Each is created the first time its Get*Slot method runs.
            /// </summary>
            private static MemberAccessor<DtsxLiteral, Builder> retainAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> connectionStringAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> fileUsageTypeAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> formatAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> localeIDAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> unicodeAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> headerRowsToSkipAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> headerRowDelimiterAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> columnNamesInFirstDataRowAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> rowDelimiterAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> dataRowsToSkipAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> textQualifierAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> codePageAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> serverNameAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> useFileAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> useEncryptionAccessor;
            private static MemberAccessor<DtsxLiteral, Builder> retainDataAccessor;

            /// <summary>
            /// Per-builder member state, one field for each Option member of the node. A member can
            /// hold a value or a child builder, and BuildImpl prefers the built result of a child
            /// builder over the stored value.
            /// </summary>
            private Member<DtsxLiteral> retain;
            private Member<DtsxLiteral> connectionString;
            private Member<DtsxLiteral> fileUsageType;
            private Member<DtsxLiteral> format;
            private Member<DtsxLiteral> localeID;
            private Member<DtsxLiteral> unicode;
            private Member<DtsxLiteral> headerRowsToSkip;
            private Member<DtsxLiteral> headerRowDelimiter;
            private Member<DtsxLiteral> columnNamesInFirstDataRow;
            private Member<DtsxLiteral> rowDelimiter;
            private Member<DtsxLiteral> dataRowsToSkip;
            private Member<DtsxLiteral> textQualifier;
            private Member<DtsxLiteral> codePage;
            private Member<DtsxLiteral> serverName;
            private Member<DtsxLiteral> useFile;
            private Member<DtsxLiteral> useEncryption;
            private Member<DtsxLiteral> retainData;
            /// <summary>
            /// flatFileColumns holds the current column sequence. flatFileColumnsBuilder is created
            /// only on demand by FlatFileColumnsBuilder, and once present it takes priority when
            /// building.
            /// </summary>
            private Sequence<DtsxFlatFileColumn> flatFileColumns;
            private SequenceBuilder<DtsxFlatFileColumn> flatFileColumnsBuilder;
            /// <summary>
            /// Without an origin the builder starts empty and later builds through DtsxEmit as a
            /// new node. With an origin, the present values are copied in and BuildImpl produces a
            /// Copy of that origin.
            /// </summary>
            public Builder(DtsxConnectionManager origin = null) : base(origin)
            {
                if (origin == null) { return; }

                // Only options that hold a value are copied, so members absent on the origin stay
                // unset in the builder instead of being assigned an empty value.
                if (origin.Retain.HasValue) { this.retain.Value = origin.Retain.Value; }
                if (origin.ConnectionString.HasValue) { this.connectionString.Value = origin.ConnectionString.Value; }
                if (origin.FileUsageType.HasValue) { this.fileUsageType.Value = origin.FileUsageType.Value; }
                if (origin.Format.HasValue) { this.format.Value = origin.Format.Value; }
                if (origin.LocaleID.HasValue) { this.localeID.Value = origin.LocaleID.Value; }
                if (origin.Unicode.HasValue) { this.unicode.Value = origin.Unicode.Value; }
                if (origin.HeaderRowsToSkip.HasValue) { this.headerRowsToSkip.Value = origin.HeaderRowsToSkip.Value; }
                if (origin.HeaderRowDelimiter.HasValue) { this.headerRowDelimiter.Value = origin.HeaderRowDelimiter.Value; }
                if (origin.ColumnNamesInFirstDataRow.HasValue) { this.columnNamesInFirstDataRow.Value = origin.ColumnNamesInFirstDataRow.Value; }
                if (origin.RowDelimiter.HasValue) { this.rowDelimiter.Value = origin.RowDelimiter.Value; }
                if (origin.DataRowsToSkip.HasValue) { this.dataRowsToSkip.Value = origin.DataRowsToSkip.Value; }
                if (origin.TextQualifier.HasValue) { this.textQualifier.Value = origin.TextQualifier.Value; }
                if (origin.CodePage.HasValue) { this.codePage.Value = origin.CodePage.Value; }
                if (origin.ServerName.HasValue) { this.serverName.Value = origin.ServerName.Value; }
                if (origin.UseFile.HasValue) { this.useFile.Value = origin.UseFile.Value; }
                if (origin.UseEncryption.HasValue) { this.useEncryption.Value = origin.UseEncryption.Value; }
                if (origin.RetainData.HasValue) { this.retainData.Value = origin.RetainData.Value; }
                // The column sequence is taken by reference, not duplicated. The builder and its
                // origin start out sharing the same sequence object.
                this.flatFileColumns = origin.FlatFileColumns;
            }

            /// <summary>
            /// Matches the node's AstType, so the builder reports the same type identifier as the
            /// node it produces.
            /// </summary>
            public override int TypeId => DtsxConstants.ConnectionManager;

            /// <summary>
            /// The getter returns the member's stored value. The setter stores the value through
            /// SetValue with this builder as owner. The same pattern repeats for every Option
            /// member below.
            /// </summary>
            public DtsxLiteral Retain
            {
                get { return this.retain.Value; }
                set { this.retain.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a child builder for Retain, created through the given factory and tied to
            /// the retain field by reference. At build time its Build result is used in place of
            /// the stored value.
            /// </summary>
            public TBuilder GetRetainBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.retain); }

            /// <summary>
            /// Attaches an existing child builder to Retain. BuildImpl then takes that builder's
            /// output for this member.
            /// </summary>
            public void SetRetainBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.retain.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy over the retain field. The accessor lambda returns the field by
            /// reference, so the proxy reads and writes this builder's own storage.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetRetainSlot()
                => CreateMemberProxy(this, retainAccessor ?? (retainAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.retain)));

            /// <summary>
            /// Same value, child-builder and slot pattern as Retain, applied to connectionString.
            /// </summary>
            public DtsxLiteral ConnectionString
            {
                get { return this.connectionString.Value; }
                set { this.connectionString.SetValue(value, this); }
            }

            public TBuilder GetConnectionStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.connectionString); }

            public void SetConnectionStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.connectionString.SetBuilder(builder, this); }

            /// <summary>
            /// The accessor for this member is also cached statically on first use and shared by
            /// every Builder instance.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetConnectionStringSlot()
                => CreateMemberProxy(this, connectionStringAccessor ?? (connectionStringAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.connectionString)));

            public DtsxLiteral FileUsageType
            {
                get { return this.fileUsageType.Value; }
                set { this.fileUsageType.SetValue(value, this); }
            }

            public TBuilder GetFileUsageTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.fileUsageType); }

            public void SetFileUsageTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.fileUsageType.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetFileUsageTypeSlot()
                => CreateMemberProxy(this, fileUsageTypeAccessor ?? (fileUsageTypeAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.fileUsageType)));

            public DtsxLiteral Format
            {
                get { return this.format.Value; }
                set { this.format.SetValue(value, this); }
            }

            public TBuilder GetFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.format); }

            public void SetFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.format.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetFormatSlot()
                => CreateMemberProxy(this, formatAccessor ?? (formatAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.format)));

            public DtsxLiteral LocaleID
            {
                get { return this.localeID.Value; }
                set { this.localeID.SetValue(value, this); }
            }

            public TBuilder GetLocaleIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.localeID); }

            public void SetLocaleIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.localeID.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetLocaleIDSlot()
                => CreateMemberProxy(this, localeIDAccessor ?? (localeIDAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.localeID)));

            public DtsxLiteral Unicode
            {
                get { return this.unicode.Value; }
                set { this.unicode.SetValue(value, this); }
            }

            public TBuilder GetUnicodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.unicode); }

            public void SetUnicodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.unicode.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetUnicodeSlot()
                => CreateMemberProxy(this, unicodeAccessor ?? (unicodeAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.unicode)));

            /// <summary>
            /// Same pattern for headerRowsToSkip. Like every member here, it holds a literal and
            /// not a parsed count.
            /// </summary>
            public DtsxLiteral HeaderRowsToSkip
            {
                get { return this.headerRowsToSkip.Value; }
                set { this.headerRowsToSkip.SetValue(value, this); }
            }

            public TBuilder GetHeaderRowsToSkipBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.headerRowsToSkip); }

            public void SetHeaderRowsToSkipBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.headerRowsToSkip.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetHeaderRowsToSkipSlot()
                => CreateMemberProxy(this, headerRowsToSkipAccessor ?? (headerRowsToSkipAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.headerRowsToSkip)));

            public DtsxLiteral HeaderRowDelimiter
            {
                get { return this.headerRowDelimiter.Value; }
                set { this.headerRowDelimiter.SetValue(value, this); }
            }

            public TBuilder GetHeaderRowDelimiterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.headerRowDelimiter); }

            public void SetHeaderRowDelimiterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.headerRowDelimiter.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetHeaderRowDelimiterSlot()
                => CreateMemberProxy(this, headerRowDelimiterAccessor ?? (headerRowDelimiterAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.headerRowDelimiter)));

            public DtsxLiteral ColumnNamesInFirstDataRow
            {
                get { return this.columnNamesInFirstDataRow.Value; }
                set { this.columnNamesInFirstDataRow.SetValue(value, this); }
            }

            public TBuilder GetColumnNamesInFirstDataRowBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.columnNamesInFirstDataRow); }

            public void SetColumnNamesInFirstDataRowBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.columnNamesInFirstDataRow.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetColumnNamesInFirstDataRowSlot()
                => CreateMemberProxy(this, columnNamesInFirstDataRowAccessor ?? (columnNamesInFirstDataRowAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.columnNamesInFirstDataRow)));

            public DtsxLiteral RowDelimiter
            {
                get { return this.rowDelimiter.Value; }
                set { this.rowDelimiter.SetValue(value, this); }
            }

            public TBuilder GetRowDelimiterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.rowDelimiter); }

            public void SetRowDelimiterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.rowDelimiter.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetRowDelimiterSlot()
                => CreateMemberProxy(this, rowDelimiterAccessor ?? (rowDelimiterAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.rowDelimiter)));

            public DtsxLiteral DataRowsToSkip
            {
                get { return this.dataRowsToSkip.Value; }
                set { this.dataRowsToSkip.SetValue(value, this); }
            }

            public TBuilder GetDataRowsToSkipBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.dataRowsToSkip); }

            public void SetDataRowsToSkipBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.dataRowsToSkip.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetDataRowsToSkipSlot()
                => CreateMemberProxy(this, dataRowsToSkipAccessor ?? (dataRowsToSkipAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.dataRowsToSkip)));

            public DtsxLiteral TextQualifier
            {
                get { return this.textQualifier.Value; }
                set { this.textQualifier.SetValue(value, this); }
            }

            public TBuilder GetTextQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.textQualifier); }

            public void SetTextQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.textQualifier.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetTextQualifierSlot()
                => CreateMemberProxy(this, textQualifierAccessor ?? (textQualifierAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.textQualifier)));

            public DtsxLiteral CodePage
            {
                get { return this.codePage.Value; }
                set { this.codePage.SetValue(value, this); }
            }

            public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.codePage); }

            public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.codePage.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetCodePageSlot()
                => CreateMemberProxy(this, codePageAccessor ?? (codePageAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.codePage)));

            /// <summary>
            /// Same pattern for serverName, with its own lazily cached static accessor.
            /// </summary>
            public DtsxLiteral ServerName
            {
                get { return this.serverName.Value; }
                set { this.serverName.SetValue(value, this); }
            }

            public TBuilder GetServerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.serverName); }

            public void SetServerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.serverName.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetServerNameSlot()
                => CreateMemberProxy(this, serverNameAccessor ?? (serverNameAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.serverName)));

            public DtsxLiteral UseFile
            {
                get { return this.useFile.Value; }
                set { this.useFile.SetValue(value, this); }
            }

            public TBuilder GetUseFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.useFile); }

            public void SetUseFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.useFile.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetUseFileSlot()
                => CreateMemberProxy(this, useFileAccessor ?? (useFileAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.useFile)));

            public DtsxLiteral UseEncryption
            {
                get { return this.useEncryption.Value; }
                set { this.useEncryption.SetValue(value, this); }
            }

            public TBuilder GetUseEncryptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.useEncryption); }

            public void SetUseEncryptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.useEncryption.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetUseEncryptionSlot()
                => CreateMemberProxy(this, useEncryptionAccessor ?? (useEncryptionAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.useEncryption)));

            /// <summary>
            /// Same pattern for retainData, the last Option member and slot 16 on the node.
            /// </summary>
            public DtsxLiteral RetainData
            {
                get { return this.retainData.Value; }
                set { this.retainData.SetValue(value, this); }
            }

            public TBuilder GetRetainDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref this.retainData); }

            public void SetRetainDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            { this.retainData.SetBuilder(builder, this); }

            public MemberProxy<DtsxLiteral> GetRetainDataSlot()
                => CreateMemberProxy(this, retainDataAccessor ?? (retainDataAccessor = new MemberAccessor<DtsxLiteral, Builder>(Node => ref Node.retainData)));

            /// <summary>
            /// Created on first access from the current flatFileColumns, then reused. Once it
            /// exists, BuildImpl takes the columns from it rather than from the stored sequence.
            /// </summary>
            public SequenceBuilder<DtsxFlatFileColumn> FlatFileColumnsBuilder
            { get { return this.flatFileColumnsBuilder ?? (this.flatFileColumnsBuilder = CreateSequenceBuilder(this.flatFileColumns)); } }

            public Sequence<DtsxFlatFileColumn> FlatFileColumns
            {
                get { return this.flatFileColumns; }
                // Setting the whole sequence marks the builder modified and discards any existing
                // sequence builder. Edits made through an earlier FlatFileColumnsBuilder are
                // therefore lost, and the next access starts from the new value.
                set
                {
                    this.flatFileColumns = value;
                    this.SetModified();
                    this.flatFileColumnsBuilder = null;
                }
            }

            /// <summary>
            /// Produces the node in one of two ways: a Copy of the origin when the builder was
            /// seeded from one, otherwise a fresh node from DtsxEmit. In both cases each member
            /// uses its child builder's Build result when present and otherwise the stored value.
            /// </summary>
            protected override DtsxConnectionManager BuildImpl()
            {
                if (Origin != null)
                {
                    // Every member is passed as Option.New of the resolved value, so none of the
                    // Copy parameters is null and none falls back to the origin's field. Unchanged
                    // members still match because the constructor seeded them from that origin.
                    return Origin.Copy(retain: Option.New(retain.Builder?.Build() ?? this.retain.Value),
                       connectionString: Option.New(connectionString.Builder?.Build() ?? this.connectionString.Value),
                       fileUsageType: Option.New(fileUsageType.Builder?.Build() ?? this.fileUsageType.Value),
                       format: Option.New(format.Builder?.Build() ?? this.format.Value),
                       localeID: Option.New(localeID.Builder?.Build() ?? this.localeID.Value),
                       unicode: Option.New(unicode.Builder?.Build() ?? this.unicode.Value),
                       headerRowsToSkip: Option.New(headerRowsToSkip.Builder?.Build() ?? this.headerRowsToSkip.Value),
                       headerRowDelimiter: Option.New(headerRowDelimiter.Builder?.Build() ?? this.headerRowDelimiter.Value),
                       columnNamesInFirstDataRow: Option.New(columnNamesInFirstDataRow.Builder?.Build() ?? this.columnNamesInFirstDataRow.Value),
                       rowDelimiter: Option.New(rowDelimiter.Builder?.Build() ?? this.rowDelimiter.Value),
                       dataRowsToSkip: Option.New(dataRowsToSkip.Builder?.Build() ?? this.dataRowsToSkip.Value),
                       textQualifier: Option.New(textQualifier.Builder?.Build() ?? this.textQualifier.Value),
                       codePage: Option.New(codePage.Builder?.Build() ?? this.codePage.Value),
                       serverName: Option.New(serverName.Builder?.Build() ?? this.serverName.Value),
                       useFile: Option.New(useFile.Builder?.Build() ?? this.useFile.Value),
                       useEncryption: Option.New(useEncryption.Builder?.Build() ?? this.useEncryption.Value),
                       retainData: Option.New(retainData.Builder?.Build() ?? this.retainData.Value),
                       flatFileColumns: this.flatFileColumnsBuilder?.Build() ?? this.flatFileColumns,
                       trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Here plain values are passed, not Option.New wrappers, and
                        // DtsxEmit.ConnectionManager decides what a missing value means. Any
                        // ArgumentNullException it throws is caught just below.
                        return DtsxEmit.Instance.ConnectionManager(retain: retain.Builder?.Build() ?? this.retain.Value,
                       connectionString: connectionString.Builder?.Build() ?? this.connectionString.Value,
                       fileUsageType: fileUsageType.Builder?.Build() ?? this.fileUsageType.Value,
                       format: format.Builder?.Build() ?? this.format.Value,
                       localeID: localeID.Builder?.Build() ?? this.localeID.Value,
                       unicode: unicode.Builder?.Build() ?? this.unicode.Value,
                       headerRowsToSkip: headerRowsToSkip.Builder?.Build() ?? this.headerRowsToSkip.Value,
                       headerRowDelimiter: headerRowDelimiter.Builder?.Build() ?? this.headerRowDelimiter.Value,
                       columnNamesInFirstDataRow: columnNamesInFirstDataRow.Builder?.Build() ?? this.columnNamesInFirstDataRow.Value,
                       rowDelimiter: rowDelimiter.Builder?.Build() ?? this.rowDelimiter.Value,
                       dataRowsToSkip: dataRowsToSkip.Builder?.Build() ?? this.dataRowsToSkip.Value,
                       textQualifier: textQualifier.Builder?.Build() ?? this.textQualifier.Value,
                       codePage: codePage.Builder?.Build() ?? this.codePage.Value,
                       serverName: serverName.Builder?.Build() ?? this.serverName.Value,
                       useFile: useFile.Builder?.Build() ?? this.useFile.Value,
                       useEncryption: useEncryption.Builder?.Build() ?? this.useEncryption.Value,
                       retainData: retainData.Builder?.Build() ?? this.retainData.Value,
                       flatFileColumns: this.flatFileColumnsBuilder?.Build() ?? this.flatFileColumns);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from node creation is rethrown as the exception
                        // GetMissingMemberException builds from it, so callers see a
                        // missing-member error from the builder. This conversion applies only to
                        // the no-origin branch.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
