/*
 * Holds one flat-file definition as an immutable syntax node with 24 optional literal settings,
 * and moves it between XML attributes, the binary serializer, copies, rewrites and a mutable
 * builder. ReadFrom turns each known attribute into a literal and builds the node through
 * InfPcEmit.Instance.CreateFlatFile, and WriteTo writes the present settings back as attributes of
 * a FLATFILE element. Slot access, serialization, Replace and the positional constructor arguments
 * all list the 24 settings in the same order as the field declarations. Adding, removing or
 * reordering a setting therefore means changing every one of those lists together.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcFlatFile : InfPcCompound
    {
        /// <summary>
        /// Each setting is an Option, so a setting absent from the source stays distinguishable
        /// from one that is present; readonly fields make a built node unchangeable, and Copy,
        /// Replace and Builder produce new nodes instead.
        /// </summary>
        public readonly Option<InfPcLiteral> FileName;
        public readonly Option<InfPcLiteral> FileType;
        public readonly Option<InfPcLiteral> Delimited;
        public readonly Option<InfPcLiteral> Delimiters;
        public readonly Option<InfPcLiteral> RowDelimiter;
        public readonly Option<InfPcLiteral> DelimitersInBinary;
        public readonly Option<InfPcLiteral> QuoteCharacter;
        public readonly Option<InfPcLiteral> NullCharacter;
        public readonly Option<InfPcLiteral> NullCharType;
        /// <summary>
        /// Filled from and written to the attribute spelled STAGEFILEREINT in both ReadFrom and
        /// WriteTo, and those two spellings must stay identical for written output to read back.
        /// </summary>
        public readonly Option<InfPcLiteral> StageFileReinit;
        public readonly Option<InfPcLiteral> StageFilePersist;
        public readonly Option<InfPcLiteral> Repeatable;
        public readonly Option<InfPcLiteral> ConsecDelimitersAsOne;
        public readonly Option<InfPcLiteral> MultiDelimitersAsAnd;
        public readonly Option<InfPcLiteral> StripTrailingBlanks;
        public readonly Option<InfPcLiteral> PadBytes;
        public readonly Option<InfPcLiteral> SkipLeadingBytes;
        public readonly Option<InfPcLiteral> SkipTrailingBytes;
        public readonly Option<InfPcLiteral> LineSequential;
        public readonly Option<InfPcLiteral> KeepEscapeChar;
        public readonly Option<InfPcLiteral> ShiftSensitiveData;
        public readonly Option<InfPcLiteral> EscapeCharacter;
        public readonly Option<InfPcLiteral> SkipRows;
        /// <summary>
        /// Last of the 24 settings; it is slot 23 in GetSlot and the last argument in every
        /// positional list.
        /// </summary>
        public readonly Option<InfPcLiteral> CodePage;

        public const string NodeName = "FlatFile";

        /// <summary>
        /// The reader must be positioned on the element's start tag, because the attributes walked
        /// are those of the current node; the element's own name is not checked. On return the
        /// reader sits just past the element, whether it was self-closing or had content.
        /// </summary>
        public static InfPcFlatFile ReadFrom(XmlReader reader)
        {
            // Each local starts null and stays null unless its attribute appears, which is how an
            // absent attribute becomes an empty option in the final call.
            InfPcLiteral fileName = null;
            InfPcLiteral fileType = null;
            InfPcLiteral delimited = null;
            InfPcLiteral delimiters = null;
            InfPcLiteral rowDelimiter = null;
            InfPcLiteral delimitersInBinary = null;
            InfPcLiteral quoteCharacter = null;
            InfPcLiteral nullCharacter = null;
            InfPcLiteral nullCharType = null;
            InfPcLiteral stageFileReinit = null;
            InfPcLiteral stageFilePersist = null;
            InfPcLiteral repeatable = null;
            InfPcLiteral consecDelimitersAsOne = null;
            InfPcLiteral multiDelimitersAsAnd = null;
            InfPcLiteral stripTrailingBlanks = null;
            InfPcLiteral padBytes = null;
            InfPcLiteral skipLeadingBytes = null;
            InfPcLiteral skipTrailingBytes = null;
            InfPcLiteral lineSequential = null;
            InfPcLiteral keepEscapeChar = null;
            InfPcLiteral shiftSensitiveData = null;
            InfPcLiteral escapeCharacter = null;
            InfPcLiteral skipRows = null;
            InfPcLiteral codePage = null;
            // With an attribute list FILENAME then DELIMITED, the loop runs twice: i=0 fills
            // fileName and i=1 fills delimited, leaving the other 22 locals null. Attribute order
            // in the XML does not matter, because each name has its own case.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                // MoveToAttribute(i) puts the reader on the i-th attribute so that Name and Value
                // below refer to that attribute and not to the element.
                reader.MoveToAttribute(i);
                // The value is converted before the name is checked, so even an attribute that the
                // default case rejects still goes through LiteralFromString first.
                InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                // Matching is exact and case-sensitive, because C# string switches compare
                // ordinally; a lower-case filename attribute falls to the default case and throws.
                switch (reader.Name)
                {
                    case "FILENAME":
                    fileName = value;
                    break;
                    case "FILETYPE":
                    fileType = value;
                    break;
                    case "DELIMITED":
                    delimited = value;
                    break;
                    case "DELIMITERS":
                    delimiters = value;
                    break;
                    case "ROWDELIMITER":
                    rowDelimiter = value;
                    break;
                    case "DELIMITERSINBINARY":
                    delimitersInBinary = value;
                    break;
                    case "QUOTE_CHARACTER":
                    quoteCharacter = value;
                    break;
                    case "NULL_CHARACTER":
                    nullCharacter = value;
                    break;
                    case "NULLCHARTYPE":
                    nullCharType = value;
                    break;
                    // This spelling is also the one WriteTo emits; if either side is renamed
                    // alone, reading written output ends in the default case.
                    case "STAGEFILEREINT":
                    stageFileReinit = value;
                    break;
                    case "STAGEFILEPERSIST":
                    stageFilePersist = value;
                    break;
                    case "REPEATABLE":
                    repeatable = value;
                    break;
                    case "CONSECDELIMITERSASONE":
                    consecDelimitersAsOne = value;
                    break;
                    case "MULTIDELIMITERSASAND":
                    multiDelimitersAsAnd = value;
                    break;
                    case "STRIPTRAILINGBLANKS":
                    stripTrailingBlanks = value;
                    break;
                    case "PADBYTES":
                    padBytes = value;
                    break;
                    case "SKIPLEADINGBYTES":
                    skipLeadingBytes = value;
                    break;
                    case "SKIPTRAILINGBYTES":
                    skipTrailingBytes = value;
                    break;
                    case "LINESEQUENTIAL":
                    lineSequential = value;
                    break;
                    case "KEEPESCAPECHAR":
                    keepEscapeChar = value;
                    break;
                    case "SHIFTSENSITIVEDATA":
                    shiftSensitiveData = value;
                    break;
                    case "ESCAPE_CHARACTER":
                    escapeCharacter = value;
                    break;
                    case "SKIPROWS":
                    skipRows = value;
                    break;
                    case "CODEPAGE":
                    codePage = value;
                    break;
                    // Any attribute outside the 24 known names stops the whole read, so a newer
                    // source format with extra attributes cannot be read until a case is added
                    // here.
                    default:
                    // The message carries the offending attribute name, because reader.Name still
                    // refers to the current attribute at this point.
                    throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // After the loop the reader may sit on the last attribute; moving back to the element
            // is required before IsEmptyElement and Read, which act on the element node. With no
            // attributes the reader is already on the element, and the call just returns false.
            reader.MoveToElement();
            // A self-closing element has no end tag, while an element written with separate open
            // and close tags has one even when the content is empty, so the two shapes need
            // different ways to get past the element.
            if (!reader.IsEmptyElement)
            {
                // Steps into the content, landing on the first child node, or directly on the end
                // tag when the element is written as an open tag followed at once by its close
                // tag.
                reader.Read();
                // Nested end tags never stop this loop, because Skip consumes a child element
                // together with its own end tag; the first EndElement seen is therefore the
                // closing tag of this element.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Child elements, text and whitespace inside the element are all discarded;
                    // only attributes carry data into the node.
                    reader.Skip();
                }
                // Consumes this element's end tag so the caller continues with the following
                // sibling node.
                reader.ReadEndElement();
            }
            else
            {
                // One Read moves past a self-closing element; ReadEndElement is not usable here,
                // because there is no end tag to consume.
                reader.Read();
            }

            // Arguments follow field declaration order, which CreateFlatFile is expected to take
            // positionally. An attribute that never appeared leaves its local null, and the ??
            // turns it into Option<InfPcLiteral>.Empty, so a FLATFILE with only FILENAME yields a
            // node with FileName set and 23 empty options.
            return
                InfPcEmit.Instance.CreateFlatFile(
                    fileName ?? Option<InfPcLiteral>.Empty,
                    fileType ?? Option<InfPcLiteral>.Empty,
                    delimited ?? Option<InfPcLiteral>.Empty,
                    delimiters ?? Option<InfPcLiteral>.Empty,
                    rowDelimiter ?? Option<InfPcLiteral>.Empty,
                    delimitersInBinary ?? Option<InfPcLiteral>.Empty,
                    quoteCharacter ?? Option<InfPcLiteral>.Empty,
                    nullCharacter ?? Option<InfPcLiteral>.Empty,
                    nullCharType ?? Option<InfPcLiteral>.Empty,
                    stageFileReinit ?? Option<InfPcLiteral>.Empty,
                    stageFilePersist ?? Option<InfPcLiteral>.Empty,
                    repeatable ?? Option<InfPcLiteral>.Empty,
                    consecDelimitersAsOne ?? Option<InfPcLiteral>.Empty,
                    multiDelimitersAsAnd ?? Option<InfPcLiteral>.Empty,
                    stripTrailingBlanks ?? Option<InfPcLiteral>.Empty,
                    padBytes ?? Option<InfPcLiteral>.Empty,
                    skipLeadingBytes ?? Option<InfPcLiteral>.Empty,
                    skipTrailingBytes ?? Option<InfPcLiteral>.Empty,
                    lineSequential ?? Option<InfPcLiteral>.Empty,
                    keepEscapeChar ?? Option<InfPcLiteral>.Empty,
                    shiftSensitiveData ?? Option<InfPcLiteral>.Empty,
                    escapeCharacter ?? Option<InfPcLiteral>.Empty,
                    skipRows ?? Option<InfPcLiteral>.Empty,
                    codePage ?? Option<InfPcLiteral>.Empty);
        }

        /// <summary>
        /// Writes only the settings that hold a value, so reading the output with ReadFrom gives
        /// back the same present and absent settings. Attributes are written in field order, but
        /// ReadFrom accepts any order. No child content is written, which matches ReadFrom skipping
        /// any child content.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // The element name written here is the literal FLATFILE; ReadFrom does not check
            // names, so it reads this element back without relying on the name.
            writer.WriteStartElement("FLATFILE");
            // IfSome runs the lambda only when the option holds a value; the literal's value is
            // turned back into text with AsString, and ReadFrom turns that text back into a
            // literal through LiteralFromString.
            FileName.IfSome(v => writer.WriteAttributeString("FILENAME", v.Value.AsString()));
            FileType.IfSome(v => writer.WriteAttributeString("FILETYPE", v.Value.AsString()));
            Delimited.IfSome(v => writer.WriteAttributeString("DELIMITED", v.Value.AsString()));
            Delimiters.IfSome(v => writer.WriteAttributeString("DELIMITERS", v.Value.AsString()));
            RowDelimiter.IfSome(v => writer.WriteAttributeString("ROWDELIMITER", v.Value.AsString()));
            DelimitersInBinary.IfSome(v => writer.WriteAttributeString("DELIMITERSINBINARY", v.Value.AsString()));
            QuoteCharacter.IfSome(v => writer.WriteAttributeString("QUOTE_CHARACTER", v.Value.AsString()));
            NullCharacter.IfSome(v => writer.WriteAttributeString("NULL_CHARACTER", v.Value.AsString()));
            NullCharType.IfSome(v => writer.WriteAttributeString("NULLCHARTYPE", v.Value.AsString()));
            // Must use the same attribute name as the STAGEFILEREINT case in ReadFrom, or a
            // written file would fail to read back.
            StageFileReinit.IfSome(v => writer.WriteAttributeString("STAGEFILEREINT", v.Value.AsString()));
            StageFilePersist.IfSome(v => writer.WriteAttributeString("STAGEFILEPERSIST", v.Value.AsString()));
            Repeatable.IfSome(v => writer.WriteAttributeString("REPEATABLE", v.Value.AsString()));
            ConsecDelimitersAsOne.IfSome(v => writer.WriteAttributeString("CONSECDELIMITERSASONE", v.Value.AsString()));
            MultiDelimitersAsAnd.IfSome(v => writer.WriteAttributeString("MULTIDELIMITERSASAND", v.Value.AsString()));
            StripTrailingBlanks.IfSome(v => writer.WriteAttributeString("STRIPTRAILINGBLANKS", v.Value.AsString()));
            PadBytes.IfSome(v => writer.WriteAttributeString("PADBYTES", v.Value.AsString()));
            SkipLeadingBytes.IfSome(v => writer.WriteAttributeString("SKIPLEADINGBYTES", v.Value.AsString()));
            SkipTrailingBytes.IfSome(v => writer.WriteAttributeString("SKIPTRAILINGBYTES", v.Value.AsString()));
            LineSequential.IfSome(v => writer.WriteAttributeString("LINESEQUENTIAL", v.Value.AsString()));
            KeepEscapeChar.IfSome(v => writer.WriteAttributeString("KEEPESCAPECHAR", v.Value.AsString()));
            ShiftSensitiveData.IfSome(v => writer.WriteAttributeString("SHIFTSENSITIVEDATA", v.Value.AsString()));
            EscapeCharacter.IfSome(v => writer.WriteAttributeString("ESCAPE_CHARACTER", v.Value.AsString()));
            SkipRows.IfSome(v => writer.WriteAttributeString("SKIPROWS", v.Value.AsString()));
            // CodePage is written last, matching its place as the last field; order here affects
            // only the attribute order in the output.
            CodePage.IfSome(v => writer.WriteAttributeString("CODEPAGE", v.Value.AsString()));
            // When no setting is present the element has no attributes and no content, and
            // XmlWriter then emits it in self-closing form, which ReadFrom handles in its
            // IsEmptyElement branch.
            writer.WriteEndElement();
        }
        /// <summary>
        /// The trailing int parameter only distinguishes this overload from the one without
        /// location info. Its value is ignored. The serializer reaches this constructor by passing
        /// 0.
        /// </summary>
        // Added: the forms InfPcEmit creates this node with (not in the first commit).
        internal InfPcFlatFile(Option<InfPcLiteral> fileName, Option<InfPcLiteral> fileType, Option<InfPcLiteral> delimited, Option<InfPcLiteral> delimiters, Option<InfPcLiteral> rowDelimiter, Option<InfPcLiteral> delimitersInBinary, Option<InfPcLiteral> quoteCharacter, Option<InfPcLiteral> nullCharacter, Option<InfPcLiteral> nullCharType, Option<InfPcLiteral> stageFileReinit, Option<InfPcLiteral> stageFilePersist, Option<InfPcLiteral> repeatable, Option<InfPcLiteral> consecDelimitersAsOne, Option<InfPcLiteral> multiDelimitersAsAnd, Option<InfPcLiteral> stripTrailingBlanks, Option<InfPcLiteral> padBytes, Option<InfPcLiteral> skipLeadingBytes, Option<InfPcLiteral> skipTrailingBytes, Option<InfPcLiteral> lineSequential, Option<InfPcLiteral> keepEscapeChar, Option<InfPcLiteral> shiftSensitiveData, Option<InfPcLiteral> escapeCharacter, Option<InfPcLiteral> skipRows, Option<InfPcLiteral> codePage) : this(fileName, fileType, delimited, delimiters, rowDelimiter, delimitersInBinary, quoteCharacter, nullCharacter, nullCharType, stageFileReinit, stageFilePersist, repeatable, consecDelimitersAsOne, multiDelimitersAsAnd, stripTrailingBlanks, padBytes, skipLeadingBytes, skipTrailingBytes, lineSequential, keepEscapeChar, shiftSensitiveData, escapeCharacter, skipRows, codePage, 0) { }
        /// <summary>
        /// The location is taken by value and handed by reference to the ref-taking constructor
        /// below, which forwards it to the base together with false. The same base overload
        /// receives the isError flag in the error-node constructor, so nodes made here carry a
        /// location and are not error nodes.
        /// </summary>
        internal InfPcFlatFile(Option<InfPcLiteral> fileName, Option<InfPcLiteral> fileType, Option<InfPcLiteral> delimited, Option<InfPcLiteral> delimiters, Option<InfPcLiteral> rowDelimiter, Option<InfPcLiteral> delimitersInBinary, Option<InfPcLiteral> quoteCharacter, Option<InfPcLiteral> nullCharacter, Option<InfPcLiteral> nullCharType, Option<InfPcLiteral> stageFileReinit, Option<InfPcLiteral> stageFilePersist, Option<InfPcLiteral> repeatable, Option<InfPcLiteral> consecDelimitersAsOne, Option<InfPcLiteral> multiDelimitersAsAnd, Option<InfPcLiteral> stripTrailingBlanks, Option<InfPcLiteral> padBytes, Option<InfPcLiteral> skipLeadingBytes, Option<InfPcLiteral> skipTrailingBytes, Option<InfPcLiteral> lineSequential, Option<InfPcLiteral> keepEscapeChar, Option<InfPcLiteral> shiftSensitiveData, Option<InfPcLiteral> escapeCharacter, Option<InfPcLiteral> skipRows, Option<InfPcLiteral> codePage, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, fileName, fileType, delimited, delimiters, rowDelimiter, delimitersInBinary, quoteCharacter, nullCharacter, nullCharType, stageFileReinit, stageFilePersist, repeatable, consecDelimitersAsOne, multiDelimitersAsAnd, stripTrailingBlanks, padBytes, skipLeadingBytes, skipTrailingBytes, lineSequential, keepEscapeChar, shiftSensitiveData, escapeCharacter, skipRows, codePage) { }

        /// <summary>
        /// Reached through the literal 0, both from the constructor that has no location parameter
        /// and from Serializer.CreateObject. It assigns the 24 fields and calls the base with 0
        /// instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcFlatFile(Option<InfPcLiteral> fileName, Option<InfPcLiteral> fileType, Option<InfPcLiteral> delimited, Option<InfPcLiteral> delimiters, Option<InfPcLiteral> rowDelimiter, Option<InfPcLiteral> delimitersInBinary, Option<InfPcLiteral> quoteCharacter, Option<InfPcLiteral> nullCharacter, Option<InfPcLiteral> nullCharType, Option<InfPcLiteral> stageFileReinit, Option<InfPcLiteral> stageFilePersist, Option<InfPcLiteral> repeatable, Option<InfPcLiteral> consecDelimitersAsOne, Option<InfPcLiteral> multiDelimitersAsAnd, Option<InfPcLiteral> stripTrailingBlanks, Option<InfPcLiteral> padBytes, Option<InfPcLiteral> skipLeadingBytes, Option<InfPcLiteral> skipTrailingBytes, Option<InfPcLiteral> lineSequential, Option<InfPcLiteral> keepEscapeChar, Option<InfPcLiteral> shiftSensitiveData, Option<InfPcLiteral> escapeCharacter, Option<InfPcLiteral> skipRows, Option<InfPcLiteral> codePage, int __filler) : base(0)
        {
            // These assignments mirror the LocationInfo constructor one for one; a new field has
            // to be assigned in both places, or nodes built through one path would silently lack
            // it.
            FileName = fileName;
            FileType = fileType;
            Delimited = delimited;
            Delimiters = delimiters;
            RowDelimiter = rowDelimiter;
            DelimitersInBinary = delimitersInBinary;
            QuoteCharacter = quoteCharacter;
            NullCharacter = nullCharacter;
            NullCharType = nullCharType;
            StageFileReinit = stageFileReinit;
            StageFilePersist = stageFilePersist;
            Repeatable = repeatable;
            ConsecDelimitersAsOne = consecDelimitersAsOne;
            MultiDelimitersAsAnd = multiDelimitersAsAnd;
            StripTrailingBlanks = stripTrailingBlanks;
            PadBytes = padBytes;
            SkipLeadingBytes = skipLeadingBytes;
            SkipTrailingBytes = skipTrailingBytes;
            LineSequential = lineSequential;
            KeepEscapeChar = keepEscapeChar;
            ShiftSensitiveData = shiftSensitiveData;
            EscapeCharacter = escapeCharacter;
            SkipRows = skipRows;
            CodePage = codePage;
        }
        /// <summary>
        /// Used when a location is known; the base receives the location by reference and false for
        /// the error flag, and the fields are assigned exactly as in the constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcFlatFile(ref LocationInfo locationInfo, Option<InfPcLiteral> fileName, Option<InfPcLiteral> fileType, Option<InfPcLiteral> delimited, Option<InfPcLiteral> delimiters, Option<InfPcLiteral> rowDelimiter, Option<InfPcLiteral> delimitersInBinary, Option<InfPcLiteral> quoteCharacter, Option<InfPcLiteral> nullCharacter, Option<InfPcLiteral> nullCharType, Option<InfPcLiteral> stageFileReinit, Option<InfPcLiteral> stageFilePersist, Option<InfPcLiteral> repeatable, Option<InfPcLiteral> consecDelimitersAsOne, Option<InfPcLiteral> multiDelimitersAsAnd, Option<InfPcLiteral> stripTrailingBlanks, Option<InfPcLiteral> padBytes, Option<InfPcLiteral> skipLeadingBytes, Option<InfPcLiteral> skipTrailingBytes, Option<InfPcLiteral> lineSequential, Option<InfPcLiteral> keepEscapeChar, Option<InfPcLiteral> shiftSensitiveData, Option<InfPcLiteral> escapeCharacter, Option<InfPcLiteral> skipRows, Option<InfPcLiteral> codePage) : base(ref locationInfo, false)
        {
            // Same 24 assignments as the filler constructor, in declaration order; keep both lists
            // in step.
            FileName = fileName;
            FileType = fileType;
            Delimited = delimited;
            Delimiters = delimiters;
            RowDelimiter = rowDelimiter;
            DelimitersInBinary = delimitersInBinary;
            QuoteCharacter = quoteCharacter;
            NullCharacter = nullCharacter;
            NullCharType = nullCharType;
            StageFileReinit = stageFileReinit;
            StageFilePersist = stageFilePersist;
            Repeatable = repeatable;
            ConsecDelimitersAsOne = consecDelimitersAsOne;
            MultiDelimitersAsAnd = multiDelimitersAsAnd;
            StripTrailingBlanks = stripTrailingBlanks;
            PadBytes = padBytes;
            SkipLeadingBytes = skipLeadingBytes;
            SkipTrailingBytes = skipTrailingBytes;
            LineSequential = lineSequential;
            KeepEscapeChar = keepEscapeChar;
            ShiftSensitiveData = shiftSensitiveData;
            EscapeCharacter = escapeCharacter;
            SkipRows = skipRows;
            CodePage = codePage;
        }
        /// <summary>
        /// Builds a node from a location and an explicit error flag while leaving all 24 fields at
        /// the default value of their Option type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcFlatFile(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for error nodes made from raw text; no settings are
        /// assigned, so every field keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcFlatFile(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for error nodes made from a location; it passes true
        /// as the error flag to the same base overload that the regular location constructor calls
        /// with false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcFlatFile(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Hands a single PlainAtom to the base and, like the other constructors that take no
        /// settings, leaves every field at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcFlatFile(PlainAtom node) : base(node) { }

        /// <summary>
        /// Returns the same constant that Builder.TypeId reports, so a node and its builder
        /// identify the same node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.FlatFile;

        /// <summary>
        /// Maps a slot index to a field in declaration order: index 0 is FileName, 6 is
        /// QuoteCharacter and 23 is CodePage. The order must match SlotCount, the constructors,
        /// Serializer and Replace, so that a given index names the same setting everywhere.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Each case returns whatever Fill reports for that option; the meaning of that number
            // is decided by Option.Fill and the base class, not here.
            switch (index)
            {
                // Slot 0 is the first declared field; a new field placed earlier in the
                // declarations would shift every index below it.
                case 0: return FileName.Fill(ref slot);
                case 1: return FileType.Fill(ref slot);
                case 2: return Delimited.Fill(ref slot);
                case 3: return Delimiters.Fill(ref slot);
                case 4: return RowDelimiter.Fill(ref slot);
                case 5: return DelimitersInBinary.Fill(ref slot);
                // Slot 6 is QuoteCharacter: the seventh field, counted from FileName at slot 0.
                case 6: return QuoteCharacter.Fill(ref slot);
                case 7: return NullCharacter.Fill(ref slot);
                case 8: return NullCharType.Fill(ref slot);
                case 9: return StageFileReinit.Fill(ref slot);
                case 10: return StageFilePersist.Fill(ref slot);
                case 11: return Repeatable.Fill(ref slot);
                case 12: return ConsecDelimitersAsOne.Fill(ref slot);
                case 13: return MultiDelimitersAsAnd.Fill(ref slot);
                case 14: return StripTrailingBlanks.Fill(ref slot);
                case 15: return PadBytes.Fill(ref slot);
                case 16: return SkipLeadingBytes.Fill(ref slot);
                case 17: return SkipTrailingBytes.Fill(ref slot);
                case 18: return LineSequential.Fill(ref slot);
                case 19: return KeepEscapeChar.Fill(ref slot);
                case 20: return ShiftSensitiveData.Fill(ref slot);
                case 21: return EscapeCharacter.Fill(ref slot);
                case 22: return SkipRows.Fill(ref slot);
                // Slot 23 is the highest valid index, which is why SlotCount is 24.
                case 23: return CodePage.Fill(ref slot);
            }
            // Reached only for an index outside 0 to 23, for example 24 or -1, since every case
            // inside the range returns.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; a new field needs both a new case and a
        /// higher count here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 24;

        /// <summary>
        /// In the shown code this number is used only as the value of Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723730758388L;

        /// <summary>
        /// The MEF Export attribute publishes this class under ISerializerDelegate, so a
        /// composition container can find it without an explicit registration. WriteChildren and
        /// CreateObject must stay symmetric, because the children are stored by position and not by
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcFlatFile>
        {
            /// <summary>
            /// Exposes the class-level constant as this serializer's key.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the 24 options in field order; CreateObject reads them back by position.
            /// Since all 24 have the same type, swapping two lines here, say FileName and FileType,
            /// would raise no error but would swap those settings after a round trip.
            /// </summary>
            protected override void WriteChildren(InfPcFlatFile node, SerializerContext ctx)
            {
                // FileName is written first, so it must also be the first value CreateObject
                // reads.
                node.FileName.Serialize(ctx);
                node.FileType.Serialize(ctx);
                node.Delimited.Serialize(ctx);
                node.Delimiters.Serialize(ctx);
                node.RowDelimiter.Serialize(ctx);
                node.DelimitersInBinary.Serialize(ctx);
                node.QuoteCharacter.Serialize(ctx);
                node.NullCharacter.Serialize(ctx);
                node.NullCharType.Serialize(ctx);
                node.StageFileReinit.Serialize(ctx);
                node.StageFilePersist.Serialize(ctx);
                node.Repeatable.Serialize(ctx);
                node.ConsecDelimitersAsOne.Serialize(ctx);
                node.MultiDelimitersAsAnd.Serialize(ctx);
                node.StripTrailingBlanks.Serialize(ctx);
                node.PadBytes.Serialize(ctx);
                node.SkipLeadingBytes.Serialize(ctx);
                node.SkipTrailingBytes.Serialize(ctx);
                node.LineSequential.Serialize(ctx);
                node.KeepEscapeChar.Serialize(ctx);
                node.ShiftSensitiveData.Serialize(ctx);
                node.EscapeCharacter.Serialize(ctx);
                node.SkipRows.Serialize(ctx);
                node.CodePage.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the 24 Read calls consume the stored
            /// options in the order WriteChildren wrote them. The trailing 0 selects the filler
            /// constructor, so deserialized nodes are built directly and not through InfPcEmit.
            /// </summary>
            protected override InfPcFlatFile CreateObject(SerializerContext ctx)
            {
                // Calling the constructor directly is allowed, because Serializer is nested in
                // this class and can reach the internal and protected constructors.
                return new InfPcFlatFile(
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    0);
            }
        }
        /// <summary>
        /// Holds the single NodeFactory once the Factory property has created it; it stays null
        /// until then.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Creates the factory on first access and returns the cached one afterwards; the
        /// assignment inside the ?? runs only while the field is still null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcFlatFile, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies the generic factory with the two error-node constructors and with a way to wrap
        /// an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcFlatFile, Builder>
        {
            /// <summary>
            /// Builds an error node from a location through the constructor that passes true as the
            /// error flag.
            /// </summary>
            protected override InfPcFlatFile CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcFlatFile(ref location);
            }
            /// <summary>
            /// Builds an error node from raw text; the resulting node has no settings assigned.
            /// </summary>
            protected override InfPcFlatFile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcFlatFile(text);
            }

            /// <summary>
            /// The new builder starts from this node's present settings, as its constructor copies
            /// them.
            /// </summary>
            public override Builder CreateBuilder (InfPcFlatFile node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Each parameter is a nullable Option: leaving it null keeps this node's value, while
        /// passing any Option, even Option&lt;InfPcLiteral&gt;.Empty, replaces it. For example,
        /// Copy(codePage: Option&lt;InfPcLiteral&gt;.Empty) returns a node equal to this one except
        /// that CodePage is empty. This node itself is not changed, since its fields are readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcFlatFile Copy(
            Option<InfPcLiteral>? fileName = null,
            Option<InfPcLiteral>? fileType = null,
            Option<InfPcLiteral>? delimited = null,
            Option<InfPcLiteral>? delimiters = null,
            Option<InfPcLiteral>? rowDelimiter = null,
            Option<InfPcLiteral>? delimitersInBinary = null,
            Option<InfPcLiteral>? quoteCharacter = null,
            Option<InfPcLiteral>? nullCharacter = null,
            Option<InfPcLiteral>? nullCharType = null,
            Option<InfPcLiteral>? stageFileReinit = null,
            Option<InfPcLiteral>? stageFilePersist = null,
            Option<InfPcLiteral>? repeatable = null,
            Option<InfPcLiteral>? consecDelimitersAsOne = null,
            Option<InfPcLiteral>? multiDelimitersAsAnd = null,
            Option<InfPcLiteral>? stripTrailingBlanks = null,
            Option<InfPcLiteral>? padBytes = null,
            Option<InfPcLiteral>? skipLeadingBytes = null,
            Option<InfPcLiteral>? skipTrailingBytes = null,
            Option<InfPcLiteral>? lineSequential = null,
            Option<InfPcLiteral>? keepEscapeChar = null,
            Option<InfPcLiteral>? shiftSensitiveData = null,
            Option<InfPcLiteral>? escapeCharacter = null,
            Option<InfPcLiteral>? skipRows = null,
            Option<InfPcLiteral>? codePage = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // HasValue here tests the nullable wrapper, not the inner Option, which is what lets
            // an explicitly passed empty option override a present setting. The new node goes
            // through CreateFlatFile, the same entry point ReadFrom and Replace use.
            var newNode =
                InfPcEmit.Instance.CreateFlatFile(
                    fileName.HasValue ? fileName.Value : FileName,
                    fileType.HasValue ? fileType.Value : FileType,
                    delimited.HasValue ? delimited.Value : Delimited,
                    delimiters.HasValue ? delimiters.Value : Delimiters,
                    rowDelimiter.HasValue ? rowDelimiter.Value : RowDelimiter,
                    delimitersInBinary.HasValue ? delimitersInBinary.Value : DelimitersInBinary,
                    quoteCharacter.HasValue ? quoteCharacter.Value : QuoteCharacter,
                    nullCharacter.HasValue ? nullCharacter.Value : NullCharacter,
                    nullCharType.HasValue ? nullCharType.Value : NullCharType,
                    stageFileReinit.HasValue ? stageFileReinit.Value : StageFileReinit,
                    stageFilePersist.HasValue ? stageFilePersist.Value : StageFilePersist,
                    repeatable.HasValue ? repeatable.Value : Repeatable,
                    consecDelimitersAsOne.HasValue ? consecDelimitersAsOne.Value : ConsecDelimitersAsOne,
                    multiDelimitersAsAnd.HasValue ? multiDelimitersAsAnd.Value : MultiDelimitersAsAnd,
                    stripTrailingBlanks.HasValue ? stripTrailingBlanks.Value : StripTrailingBlanks,
                    padBytes.HasValue ? padBytes.Value : PadBytes,
                    skipLeadingBytes.HasValue ? skipLeadingBytes.Value : SkipLeadingBytes,
                    skipTrailingBytes.HasValue ? skipTrailingBytes.Value : SkipTrailingBytes,
                    lineSequential.HasValue ? lineSequential.Value : LineSequential,
                    keepEscapeChar.HasValue ? keepEscapeChar.Value : KeepEscapeChar,
                    shiftSensitiveData.HasValue ? shiftSensitiveData.Value : ShiftSensitiveData,
                    escapeCharacter.HasValue ? escapeCharacter.Value : EscapeCharacter,
                    skipRows.HasValue ? skipRows.Value : SkipRows,
                    codePage.HasValue ? codePage.Value : CodePage);
            // Records the copy through the base class's TrackCopy using the given token source,
            // which defaults to null; the node is returned only after this step.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on every child option in field order, and passes
        /// the results through CreateFlatFile positionally; the order must match the parameter
        /// order there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All 24 settings go through ctx.Apply, including empty ones, so the replacer context
            // decides how each one is treated.
            return InfPcEmit.Instance.CreateFlatFile(
                    ctx.Apply(FileName),
                    ctx.Apply(FileType),
                    ctx.Apply(Delimited),
                    ctx.Apply(Delimiters),
                    ctx.Apply(RowDelimiter),
                    ctx.Apply(DelimitersInBinary),
                    ctx.Apply(QuoteCharacter),
                    ctx.Apply(NullCharacter),
                    ctx.Apply(NullCharType),
                    ctx.Apply(StageFileReinit),
                    ctx.Apply(StageFilePersist),
                    ctx.Apply(Repeatable),
                    ctx.Apply(ConsecDelimitersAsOne),
                    ctx.Apply(MultiDelimitersAsAnd),
                    ctx.Apply(StripTrailingBlanks),
                    ctx.Apply(PadBytes),
                    ctx.Apply(SkipLeadingBytes),
                    ctx.Apply(SkipTrailingBytes),
                    ctx.Apply(LineSequential),
                    ctx.Apply(KeepEscapeChar),
                    ctx.Apply(ShiftSensitiveData),
                    ctx.Apply(EscapeCharacter),
                    ctx.Apply(SkipRows),
                    ctx.Apply(CodePage));
        }

        /// <summary>
        /// The mutable counterpart of the node: each setting can hold either a finished literal or
        /// a child builder, and BuildImpl turns the whole set into a node. With an origin, building
        /// goes through Copy so the result is tracked as a copy of that origin; without one, it
        /// goes through InfPcEmit.Instance.FlatFile.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcFlatFile>
        {
            /// <summary>
            /// Each accessor returns a reference to one Member field of the given builder, so a
            /// MemberProxy made from it reads and writes the field itself rather than a copy. The
            /// delegate receives the builder as a parameter and captures nothing.
            /// </summary>
            MemberAccessor<InfPcLiteral, Builder> fileNameAccessor = delegate (Builder builder) { return ref builder.fileName; };
            MemberAccessor<InfPcLiteral, Builder> fileTypeAccessor = delegate (Builder builder) { return ref builder.fileType; };
            MemberAccessor<InfPcLiteral, Builder> delimitedAccessor = delegate (Builder builder) { return ref builder.delimited; };
            MemberAccessor<InfPcLiteral, Builder> delimitersAccessor = delegate (Builder builder) { return ref builder.delimiters; };
            MemberAccessor<InfPcLiteral, Builder> rowDelimiterAccessor = delegate (Builder builder) { return ref builder.rowDelimiter; };
            MemberAccessor<InfPcLiteral, Builder> delimitersInBinaryAccessor = delegate (Builder builder) { return ref builder.delimitersInBinary; };
            MemberAccessor<InfPcLiteral, Builder> quoteCharacterAccessor = delegate (Builder builder) { return ref builder.quoteCharacter; };
            MemberAccessor<InfPcLiteral, Builder> nullCharacterAccessor = delegate (Builder builder) { return ref builder.nullCharacter; };
            MemberAccessor<InfPcLiteral, Builder> nullCharTypeAccessor = delegate (Builder builder) { return ref builder.nullCharType; };
            MemberAccessor<InfPcLiteral, Builder> stageFileReinitAccessor = delegate (Builder builder) { return ref builder.stageFileReinit; };
            MemberAccessor<InfPcLiteral, Builder> stageFilePersistAccessor = delegate (Builder builder) { return ref builder.stageFilePersist; };
            MemberAccessor<InfPcLiteral, Builder> repeatableAccessor = delegate (Builder builder) { return ref builder.repeatable; };
            MemberAccessor<InfPcLiteral, Builder> consecDelimitersAsOneAccessor = delegate (Builder builder) { return ref builder.consecDelimitersAsOne; };
            MemberAccessor<InfPcLiteral, Builder> multiDelimitersAsAndAccessor = delegate (Builder builder) { return ref builder.multiDelimitersAsAnd; };
            MemberAccessor<InfPcLiteral, Builder> stripTrailingBlanksAccessor = delegate (Builder builder) { return ref builder.stripTrailingBlanks; };
            MemberAccessor<InfPcLiteral, Builder> padBytesAccessor = delegate (Builder builder) { return ref builder.padBytes; };
            MemberAccessor<InfPcLiteral, Builder> skipLeadingBytesAccessor = delegate (Builder builder) { return ref builder.skipLeadingBytes; };
            MemberAccessor<InfPcLiteral, Builder> skipTrailingBytesAccessor = delegate (Builder builder) { return ref builder.skipTrailingBytes; };
            MemberAccessor<InfPcLiteral, Builder> lineSequentialAccessor = delegate (Builder builder) { return ref builder.lineSequential; };
            MemberAccessor<InfPcLiteral, Builder> keepEscapeCharAccessor = delegate (Builder builder) { return ref builder.keepEscapeChar; };
            MemberAccessor<InfPcLiteral, Builder> shiftSensitiveDataAccessor = delegate (Builder builder) { return ref builder.shiftSensitiveData; };
            MemberAccessor<InfPcLiteral, Builder> escapeCharacterAccessor = delegate (Builder builder) { return ref builder.escapeCharacter; };
            MemberAccessor<InfPcLiteral, Builder> skipRowsAccessor = delegate (Builder builder) { return ref builder.skipRows; };
            MemberAccessor<InfPcLiteral, Builder> codePageAccessor = delegate (Builder builder) { return ref builder.codePage; };
            /// <summary>
            /// Each Member holds a stored Value and possibly a child Builder; BuildImpl prefers the
            /// child builder's result and falls back to the Value.
            /// </summary>
            Member<InfPcLiteral> fileName;
            Member<InfPcLiteral> fileType;
            Member<InfPcLiteral> delimited;
            Member<InfPcLiteral> delimiters;
            Member<InfPcLiteral> rowDelimiter;
            Member<InfPcLiteral> delimitersInBinary;
            Member<InfPcLiteral> quoteCharacter;
            Member<InfPcLiteral> nullCharacter;
            Member<InfPcLiteral> nullCharType;
            Member<InfPcLiteral> stageFileReinit;
            Member<InfPcLiteral> stageFilePersist;
            Member<InfPcLiteral> repeatable;
            Member<InfPcLiteral> consecDelimitersAsOne;
            Member<InfPcLiteral> multiDelimitersAsAnd;
            Member<InfPcLiteral> stripTrailingBlanks;
            Member<InfPcLiteral> padBytes;
            Member<InfPcLiteral> skipLeadingBytes;
            Member<InfPcLiteral> skipTrailingBytes;
            Member<InfPcLiteral> lineSequential;
            Member<InfPcLiteral> keepEscapeChar;
            Member<InfPcLiteral> shiftSensitiveData;
            Member<InfPcLiteral> escapeCharacter;
            Member<InfPcLiteral> skipRows;
            Member<InfPcLiteral> codePage;
            /// <summary>
            /// With no origin every member starts empty. With an origin, only the settings that
            /// hold a value are copied, and the others are left as they are; the base constructor
            /// receives the origin, and BuildImpl later reads it as Origin.
            /// </summary>
            public Builder(InfPcFlatFile origin = null) : base(origin)
            {
                // Skipped for a fresh builder, so a builder made with no arguments starts with no
                // settings at all.
                if (null != origin)
                {
                    // The HasValue test keeps an absent setting from copying an empty value into
                    // the member.
                    if (origin.FileName.HasValue)
                    {
                        fileName.Value = origin.FileName.Value;
                    }
                    if (origin.FileType.HasValue)
                    {
                        fileType.Value = origin.FileType.Value;
                    }
                    if (origin.Delimited.HasValue)
                    {
                        delimited.Value = origin.Delimited.Value;
                    }
                    if (origin.Delimiters.HasValue)
                    {
                        delimiters.Value = origin.Delimiters.Value;
                    }
                    if (origin.RowDelimiter.HasValue)
                    {
                        rowDelimiter.Value = origin.RowDelimiter.Value;
                    }
                    if (origin.DelimitersInBinary.HasValue)
                    {
                        delimitersInBinary.Value = origin.DelimitersInBinary.Value;
                    }
                    if (origin.QuoteCharacter.HasValue)
                    {
                        quoteCharacter.Value = origin.QuoteCharacter.Value;
                    }
                    if (origin.NullCharacter.HasValue)
                    {
                        nullCharacter.Value = origin.NullCharacter.Value;
                    }
                    if (origin.NullCharType.HasValue)
                    {
                        nullCharType.Value = origin.NullCharType.Value;
                    }
                    if (origin.StageFileReinit.HasValue)
                    {
                        stageFileReinit.Value = origin.StageFileReinit.Value;
                    }
                    if (origin.StageFilePersist.HasValue)
                    {
                        stageFilePersist.Value = origin.StageFilePersist.Value;
                    }
                    if (origin.Repeatable.HasValue)
                    {
                        repeatable.Value = origin.Repeatable.Value;
                    }
                    if (origin.ConsecDelimitersAsOne.HasValue)
                    {
                        consecDelimitersAsOne.Value = origin.ConsecDelimitersAsOne.Value;
                    }
                    if (origin.MultiDelimitersAsAnd.HasValue)
                    {
                        multiDelimitersAsAnd.Value = origin.MultiDelimitersAsAnd.Value;
                    }
                    if (origin.StripTrailingBlanks.HasValue)
                    {
                        stripTrailingBlanks.Value = origin.StripTrailingBlanks.Value;
                    }
                    if (origin.PadBytes.HasValue)
                    {
                        padBytes.Value = origin.PadBytes.Value;
                    }
                    if (origin.SkipLeadingBytes.HasValue)
                    {
                        skipLeadingBytes.Value = origin.SkipLeadingBytes.Value;
                    }
                    if (origin.SkipTrailingBytes.HasValue)
                    {
                        skipTrailingBytes.Value = origin.SkipTrailingBytes.Value;
                    }
                    if (origin.LineSequential.HasValue)
                    {
                        lineSequential.Value = origin.LineSequential.Value;
                    }
                    if (origin.KeepEscapeChar.HasValue)
                    {
                        keepEscapeChar.Value = origin.KeepEscapeChar.Value;
                    }
                    if (origin.ShiftSensitiveData.HasValue)
                    {
                        shiftSensitiveData.Value = origin.ShiftSensitiveData.Value;
                    }
                    if (origin.EscapeCharacter.HasValue)
                    {
                        escapeCharacter.Value = origin.EscapeCharacter.Value;
                    }
                    if (origin.SkipRows.HasValue)
                    {
                        skipRows.Value = origin.SkipRows.Value;
                    }
                    if (origin.CodePage.HasValue)
                    {
                        codePage.Value = origin.CodePage.Value;
                    }
                }
            }
            /// <summary>
            /// Matches the node's AstType, so a builder and the node it produces report the same
            /// kind.
            /// </summary>
            public override int TypeId => InfPcConstants.FlatFile;
            /// <summary>
            /// The getter returns only the stored value, not the output of an attached child
            /// builder; the setter passes the builder itself to SetValue so the Member is updated
            /// in the context of this builder.
            /// </summary>
            public InfPcLiteral FileName
            {
                get { return fileName.Value; }
                set { fileName.SetValue(value, this); }
            }

            /// <summary>
            /// GetBuilder receives the Member by reference, so any child builder it creates or
            /// finds is stored in this builder's own field, and BuildImpl uses it later.
            /// </summary>
            public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fileName);
            }

            /// <summary>
            /// Once a child builder is attached, BuildImpl uses that builder's Build result for
            /// FileName ahead of any stored value, unless Build returns null.
            /// </summary>
            public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                fileName.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy pairs this builder with fileNameAccessor, so a change through the proxy
            /// lands directly in the fileName member.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetFileNameSlot()
            {
                return CreateMemberProxy(this, fileNameAccessor);
            }

            /// <summary>
            /// Same contract as FileName: the getter shows the stored literal only, and setting
            /// goes through SetValue with this builder.
            /// </summary>
            public InfPcLiteral FileType
            {
                get { return fileType.Value; }
                set { fileType.SetValue(value, this); }
            }

            /// <summary>
            /// The child builder for FileType is kept in the fileType member by reference.
            /// </summary>
            public TBuilder GetFileTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fileType);
            }

            /// <summary>
            /// A builder attached here takes precedence over the stored FileType value when
            /// BuildImpl runs.
            /// </summary>
            public void SetFileTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                fileType.SetBuilder(builder, this);
            }
            /// <summary>
            /// Uses fileTypeAccessor, so writes through the proxy reach the fileType member
            /// directly.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetFileTypeSlot()
            {
                return CreateMemberProxy(this, fileTypeAccessor);
            }

            /// <summary>
            /// Backs slot 2; the getter returns the stored literal, and an attached child builder
            /// is only consulted by BuildImpl.
            /// </summary>
            public InfPcLiteral Delimited
            {
                get { return delimited.Value; }
                set { delimited.SetValue(value, this); }
            }

            /// <summary>
            /// Works on the delimited member in place through the ref argument.
            /// </summary>
            public TBuilder GetDelimitedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref delimited);
            }

            public void SetDelimitedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                delimited.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy writes straight into the delimited member through delimitedAccessor.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDelimitedSlot()
            {
                return CreateMemberProxy(this, delimitedAccessor);
            }

            /// <summary>
            /// Backs slot 3. Setting a value does not detach a child builder set earlier, and
            /// BuildImpl still prefers that builder's result.
            /// </summary>
            public InfPcLiteral Delimiters
            {
                get { return delimiters.Value; }
                set { delimiters.SetValue(value, this); }
            }

            public TBuilder GetDelimitersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Any builder obtained here is stored in the delimiters member and built with the
                // others in BuildImpl.
                return GetBuilder(factory, ref delimiters);
            }

            public void SetDelimitersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                delimiters.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetDelimitersSlot()
            {
                return CreateMemberProxy(this, delimitersAccessor);
            }

            /// <summary>
            /// Backs slot 4; it is written out as the ROWDELIMITER attribute once built.
            /// </summary>
            public InfPcLiteral RowDelimiter
            {
                get { return rowDelimiter.Value; }
                set { rowDelimiter.SetValue(value, this); }
            }

            public TBuilder GetRowDelimiterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The returned child builder belongs to the rowDelimiter member through the ref
                // argument.
                return GetBuilder(factory, ref rowDelimiter);
            }

            public void SetRowDelimiterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                rowDelimiter.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetRowDelimiterSlot()
            {
                return CreateMemberProxy(this, rowDelimiterAccessor);
            }

            /// <summary>
            /// Backs slot 5; the stored literal is used in BuildImpl only when no child builder
            /// yields a non-null result.
            /// </summary>
            public InfPcLiteral DelimitersInBinary
            {
                get { return delimitersInBinary.Value; }
                set { delimitersInBinary.SetValue(value, this); }
            }

            public TBuilder GetDelimitersInBinaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works on the delimitersInBinary member by reference, like the other
                // Get...Builder methods.
                return GetBuilder(factory, ref delimitersInBinary);
            }

            public void SetDelimitersInBinaryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                delimitersInBinary.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetDelimitersInBinarySlot()
            {
                return CreateMemberProxy(this, delimitersInBinaryAccessor);
            }

            /// <summary>
            /// Backs slot 6, counted from FileName at slot 0 in GetSlot.
            /// </summary>
            public InfPcLiteral QuoteCharacter
            {
                get { return quoteCharacter.Value; }
                set { quoteCharacter.SetValue(value, this); }
            }

            public TBuilder GetQuoteCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is stored in the quoteCharacter member.
                return GetBuilder(factory, ref quoteCharacter);
            }

            public void SetQuoteCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                quoteCharacter.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetQuoteCharacterSlot()
            {
                return CreateMemberProxy(this, quoteCharacterAccessor);
            }

            /// <summary>
            /// Backs slot 7; the XML attribute name is NULL_CHARACTER, with an underscore, unlike
            /// NULLCHARTYPE for the next setting.
            /// </summary>
            public InfPcLiteral NullCharacter
            {
                get { return nullCharacter.Value; }
                set { nullCharacter.SetValue(value, this); }
            }

            public TBuilder GetNullCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The ref argument keeps the child builder in the nullCharacter field.
                return GetBuilder(factory, ref nullCharacter);
            }

            public void SetNullCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                nullCharacter.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetNullCharacterSlot()
            {
                return CreateMemberProxy(this, nullCharacterAccessor);
            }

            /// <summary>
            /// Backs slot 8; it is written out as the NULLCHARTYPE attribute.
            /// </summary>
            public InfPcLiteral NullCharType
            {
                get { return nullCharType.Value; }
                set { nullCharType.SetValue(value, this); }
            }

            public TBuilder GetNullCharTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder for this setting lives in the nullCharType member.
                return GetBuilder(factory, ref nullCharType);
            }

            public void SetNullCharTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                nullCharType.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetNullCharTypeSlot()
            {
                return CreateMemberProxy(this, nullCharTypeAccessor);
            }

            /// <summary>
            /// Backs slot 9; once built, the value appears in XML under the STAGEFILEREINT
            /// attribute name.
            /// </summary>
            public InfPcLiteral StageFileReinit
            {
                get { return stageFileReinit.Value; }
                set { stageFileReinit.SetValue(value, this); }
            }

            public TBuilder GetStageFileReinitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the stageFileReinit member through the ref argument.
                return GetBuilder(factory, ref stageFileReinit);
            }

            public void SetStageFileReinitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                stageFileReinit.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetStageFileReinitSlot()
            {
                return CreateMemberProxy(this, stageFileReinitAccessor);
            }

            /// <summary>
            /// Backs slot 10; the getter returns only the stored literal.
            /// </summary>
            public InfPcLiteral StageFilePersist
            {
                get { return stageFilePersist.Value; }
                set { stageFilePersist.SetValue(value, this); }
            }

            public TBuilder GetStageFilePersistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // A child builder obtained here is what BuildImpl builds for StageFilePersist.
                return GetBuilder(factory, ref stageFilePersist);
            }

            public void SetStageFilePersistBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                stageFilePersist.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetStageFilePersistSlot()
            {
                return CreateMemberProxy(this, stageFilePersistAccessor);
            }

            /// <summary>
            /// Backs slot 11; setting it goes through SetValue with this builder, like every setter
            /// here.
            /// </summary>
            public InfPcLiteral Repeatable
            {
                get { return repeatable.Value; }
                set { repeatable.SetValue(value, this); }
            }

            public TBuilder GetRepeatableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Any child builder created here stays in the repeatable member until BuildImpl.
                return GetBuilder(factory, ref repeatable);
            }

            public void SetRepeatableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                repeatable.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetRepeatableSlot()
            {
                return CreateMemberProxy(this, repeatableAccessor);
            }

            /// <summary>
            /// Backs slot 12; it becomes the CONSECDELIMITERSASONE attribute once written.
            /// </summary>
            public InfPcLiteral ConsecDelimitersAsOne
            {
                get { return consecDelimitersAsOne.Value; }
                set { consecDelimitersAsOne.SetValue(value, this); }
            }

            public TBuilder GetConsecDelimitersAsOneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the consecDelimitersAsOne member.
                return GetBuilder(factory, ref consecDelimitersAsOne);
            }

            public void SetConsecDelimitersAsOneBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                consecDelimitersAsOne.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetConsecDelimitersAsOneSlot()
            {
                return CreateMemberProxy(this, consecDelimitersAsOneAccessor);
            }

            /// <summary>
            /// Backs slot 13; the getter returns the stored literal only.
            /// </summary>
            public InfPcLiteral MultiDelimitersAsAnd
            {
                get { return multiDelimitersAsAnd.Value; }
                set { multiDelimitersAsAnd.SetValue(value, this); }
            }

            public TBuilder GetMultiDelimitersAsAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the multiDelimitersAsAnd member by reference.
                return GetBuilder(factory, ref multiDelimitersAsAnd);
            }

            public void SetMultiDelimitersAsAndBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                multiDelimitersAsAnd.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetMultiDelimitersAsAndSlot()
            {
                return CreateMemberProxy(this, multiDelimitersAsAndAccessor);
            }

            /// <summary>
            /// Backs slot 14; the stored literal is the fallback when no child builder result
            /// exists.
            /// </summary>
            public InfPcLiteral StripTrailingBlanks
            {
                get { return stripTrailingBlanks.Value; }
                set { stripTrailingBlanks.SetValue(value, this); }
            }

            public TBuilder GetStripTrailingBlanksBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Any child builder here is built for StripTrailingBlanks in BuildImpl.
                return GetBuilder(factory, ref stripTrailingBlanks);
            }

            public void SetStripTrailingBlanksBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                stripTrailingBlanks.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetStripTrailingBlanksSlot()
            {
                return CreateMemberProxy(this, stripTrailingBlanksAccessor);
            }

            /// <summary>
            /// Backs slot 15; written as the PADBYTES attribute.
            /// </summary>
            public InfPcLiteral PadBytes
            {
                get { return padBytes.Value; }
                set { padBytes.SetValue(value, this); }
            }

            public TBuilder GetPadBytesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the padBytes member.
                return GetBuilder(factory, ref padBytes);
            }

            public void SetPadBytesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                padBytes.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetPadBytesSlot()
            {
                return CreateMemberProxy(this, padBytesAccessor);
            }

            /// <summary>
            /// Backs slot 16; it is read from the SKIPLEADINGBYTES attribute.
            /// </summary>
            public InfPcLiteral SkipLeadingBytes
            {
                get { return skipLeadingBytes.Value; }
                set { skipLeadingBytes.SetValue(value, this); }
            }

            public TBuilder GetSkipLeadingBytesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the skipLeadingBytes member.
                return GetBuilder(factory, ref skipLeadingBytes);
            }

            public void SetSkipLeadingBytesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                skipLeadingBytes.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetSkipLeadingBytesSlot()
            {
                return CreateMemberProxy(this, skipLeadingBytesAccessor);
            }

            /// <summary>
            /// Backs slot 17; it mirrors SkipLeadingBytes in the XML as SKIPTRAILINGBYTES.
            /// </summary>
            public InfPcLiteral SkipTrailingBytes
            {
                get { return skipTrailingBytes.Value; }
                set { skipTrailingBytes.SetValue(value, this); }
            }

            public TBuilder GetSkipTrailingBytesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the skipTrailingBytes member.
                return GetBuilder(factory, ref skipTrailingBytes);
            }

            public void SetSkipTrailingBytesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                skipTrailingBytes.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetSkipTrailingBytesSlot()
            {
                return CreateMemberProxy(this, skipTrailingBytesAccessor);
            }

            /// <summary>
            /// Backs slot 18; its getter and setter follow the same pattern as FileName.
            /// </summary>
            public InfPcLiteral LineSequential
            {
                get { return lineSequential.Value; }
                set { lineSequential.SetValue(value, this); }
            }

            public TBuilder GetLineSequentialBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the lineSequential member.
                return GetBuilder(factory, ref lineSequential);
            }

            public void SetLineSequentialBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                lineSequential.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetLineSequentialSlot()
            {
                return CreateMemberProxy(this, lineSequentialAccessor);
            }

            /// <summary>
            /// Backs slot 19; the XML attribute is KEEPESCAPECHAR, while EscapeCharacter below uses
            /// ESCAPE_CHARACTER.
            /// </summary>
            public InfPcLiteral KeepEscapeChar
            {
                get { return keepEscapeChar.Value; }
                set { keepEscapeChar.SetValue(value, this); }
            }

            public TBuilder GetKeepEscapeCharBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the keepEscapeChar member.
                return GetBuilder(factory, ref keepEscapeChar);
            }

            public void SetKeepEscapeCharBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                keepEscapeChar.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetKeepEscapeCharSlot()
            {
                return CreateMemberProxy(this, keepEscapeCharAccessor);
            }

            /// <summary>
            /// Backs slot 20; the stored literal is used unless a child builder gives a non-null
            /// result.
            /// </summary>
            public InfPcLiteral ShiftSensitiveData
            {
                get { return shiftSensitiveData.Value; }
                set { shiftSensitiveData.SetValue(value, this); }
            }

            public TBuilder GetShiftSensitiveDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the shiftSensitiveData member.
                return GetBuilder(factory, ref shiftSensitiveData);
            }

            public void SetShiftSensitiveDataBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                shiftSensitiveData.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetShiftSensitiveDataSlot()
            {
                return CreateMemberProxy(this, shiftSensitiveDataAccessor);
            }

            /// <summary>
            /// Backs slot 21; it maps to the ESCAPE_CHARACTER attribute.
            /// </summary>
            public InfPcLiteral EscapeCharacter
            {
                get { return escapeCharacter.Value; }
                set { escapeCharacter.SetValue(value, this); }
            }

            public TBuilder GetEscapeCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the escapeCharacter member.
                return GetBuilder(factory, ref escapeCharacter);
            }

            public void SetEscapeCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                escapeCharacter.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetEscapeCharacterSlot()
            {
                return CreateMemberProxy(this, escapeCharacterAccessor);
            }

            /// <summary>
            /// Backs slot 22; it maps to the SKIPROWS attribute.
            /// </summary>
            public InfPcLiteral SkipRows
            {
                get { return skipRows.Value; }
                set { skipRows.SetValue(value, this); }
            }

            public TBuilder GetSkipRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the skipRows member.
                return GetBuilder(factory, ref skipRows);
            }

            public void SetSkipRowsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                skipRows.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetSkipRowsSlot()
            {
                return CreateMemberProxy(this, skipRowsAccessor);
            }

            /// <summary>
            /// Backs slot 23, the last slot and the last positional argument everywhere.
            /// </summary>
            public InfPcLiteral CodePage
            {
                get { return codePage.Value; }
                set { codePage.SetValue(value, this); }
            }

            public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : InfPcLiteral
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the codePage member.
                return GetBuilder(factory, ref codePage);
            }

            public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                codePage.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetCodePageSlot()
            {
                return CreateMemberProxy(this, codePageAccessor);
            }
            /// <summary>
            /// For each setting, the child builder's Build result wins when a builder is attached
            /// and returns non-null; otherwise the member's stored Value is used. With an origin
            /// the node comes from Origin.Copy, and without one it comes from
            /// InfPcEmit.Instance.FlatFile.
            /// </summary>
            protected override InfPcFlatFile BuildImpl()
            {
                // With an origin, the result is built as a tracked copy of that node and not as an
                // unrelated new node.
                if (null != Origin)
                {
                    // Every argument is wrapped with Option.New, so Copy receives a non-null value
                    // for all 24 parameters and never falls back to the origin's own fields; the
                    // members, seeded from the origin in the constructor, carry all values. For
                    // example, an origin with FileName set plus a builder attached through
                    // SetFileNameBuilder yields a copy whose FileName is that builder's output.
                    // CopyTrackerToken is passed as the token source for TrackCopy.
                    return Origin.Copy(
                        Option.New(fileName.Builder?.Build() ?? fileName.Value),
                        Option.New(fileType.Builder?.Build() ?? fileType.Value),
                        Option.New(delimited.Builder?.Build() ?? delimited.Value),
                        Option.New(delimiters.Builder?.Build() ?? delimiters.Value),
                        Option.New(rowDelimiter.Builder?.Build() ?? rowDelimiter.Value),
                        Option.New(delimitersInBinary.Builder?.Build() ?? delimitersInBinary.Value),
                        Option.New(quoteCharacter.Builder?.Build() ?? quoteCharacter.Value),
                        Option.New(nullCharacter.Builder?.Build() ?? nullCharacter.Value),
                        Option.New(nullCharType.Builder?.Build() ?? nullCharType.Value),
                        Option.New(stageFileReinit.Builder?.Build() ?? stageFileReinit.Value),
                        Option.New(stageFilePersist.Builder?.Build() ?? stageFilePersist.Value),
                        Option.New(repeatable.Builder?.Build() ?? repeatable.Value),
                        Option.New(consecDelimitersAsOne.Builder?.Build() ?? consecDelimitersAsOne.Value),
                        Option.New(multiDelimitersAsAnd.Builder?.Build() ?? multiDelimitersAsAnd.Value),
                        Option.New(stripTrailingBlanks.Builder?.Build() ?? stripTrailingBlanks.Value),
                        Option.New(padBytes.Builder?.Build() ?? padBytes.Value),
                        Option.New(skipLeadingBytes.Builder?.Build() ?? skipLeadingBytes.Value),
                        Option.New(skipTrailingBytes.Builder?.Build() ?? skipTrailingBytes.Value),
                        Option.New(lineSequential.Builder?.Build() ?? lineSequential.Value),
                        Option.New(keepEscapeChar.Builder?.Build() ?? keepEscapeChar.Value),
                        Option.New(shiftSensitiveData.Builder?.Build() ?? shiftSensitiveData.Value),
                        Option.New(escapeCharacter.Builder?.Build() ?? escapeCharacter.Value),
                        Option.New(skipRows.Builder?.Build() ?? skipRows.Value),
                        Option.New(codePage.Builder?.Build() ?? codePage.Value),
                        CopyTrackerToken);
                }
                // The try covers the child builders' Build calls as well as FlatFile, since all
                // arguments are evaluated inside it.
                try
                {
                    // Unlike the Copy path, plain literals are passed here without Option
                    // wrapping, and FlatFile receives them positionally in field order.
                    return InfPcEmit.Instance.FlatFile(
                        fileName.Builder?.Build() ?? fileName.Value,
                        fileType.Builder?.Build() ?? fileType.Value,
                        delimited.Builder?.Build() ?? delimited.Value,
                        delimiters.Builder?.Build() ?? delimiters.Value,
                        rowDelimiter.Builder?.Build() ?? rowDelimiter.Value,
                        delimitersInBinary.Builder?.Build() ?? delimitersInBinary.Value,
                        quoteCharacter.Builder?.Build() ?? quoteCharacter.Value,
                        nullCharacter.Builder?.Build() ?? nullCharacter.Value,
                        nullCharType.Builder?.Build() ?? nullCharType.Value,
                        stageFileReinit.Builder?.Build() ?? stageFileReinit.Value,
                        stageFilePersist.Builder?.Build() ?? stageFilePersist.Value,
                        repeatable.Builder?.Build() ?? repeatable.Value,
                        consecDelimitersAsOne.Builder?.Build() ?? consecDelimitersAsOne.Value,
                        multiDelimitersAsAnd.Builder?.Build() ?? multiDelimitersAsAnd.Value,
                        stripTrailingBlanks.Builder?.Build() ?? stripTrailingBlanks.Value,
                        padBytes.Builder?.Build() ?? padBytes.Value,
                        skipLeadingBytes.Builder?.Build() ?? skipLeadingBytes.Value,
                        skipTrailingBytes.Builder?.Build() ?? skipTrailingBytes.Value,
                        lineSequential.Builder?.Build() ?? lineSequential.Value,
                        keepEscapeChar.Builder?.Build() ?? keepEscapeChar.Value,
                        shiftSensitiveData.Builder?.Build() ?? shiftSensitiveData.Value,
                        escapeCharacter.Builder?.Build() ?? escapeCharacter.Value,
                        skipRows.Builder?.Build() ?? skipRows.Value,
                        codePage.Builder?.Build() ?? codePage.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from building is not passed on as it is; the
                    // exception returned by GetMissingMemberException for it is thrown instead.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
