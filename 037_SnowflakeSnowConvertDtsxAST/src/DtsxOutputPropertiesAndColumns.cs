/*
 * Models three list-shaped nodes of a DTSX syntax tree: the properties of an output, the output
 * columns of an output, and the properties of one output column. Each node reads itself from an
 * XElement by passing every matching direct child element to the child type's ReadFrom, then hands
 * the resulting array to DtsxEmit. It writes itself back through an XmlWriter by wrapping the
 * children's own output in one element. Each node holds a single sequence, exposed as tree slot 0,
 * and that sequence is what copying, replacement, binary serialization and the Builder all read
 * and rebuild.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SnowFlake.Common.Script.Ast;
using System.Xml.XPath;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Node for the property list of an output; WriteTo and ReadFrom form a round trip between the
    /// element's "property" children and the Properties sequence.
    /// </summary>
    public class DtsxOutputProperties : DtsxCompound {     
        /// <summary>
        /// The only child slot of this node; the validating constructors reject null, so a node
        /// built through them always has a sequence, though it may be empty.
        /// </summary>
        public readonly Sequence<DtsxProperty> Properties;
        /// <summary>
        /// Emits a "properties" wrapper and lets each DtsxProperty write itself inside it, in
        /// sequence order; an empty sequence still produces the empty wrapper element.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("properties");
            foreach(var property in Properties)
            {
                property.WriteTo(writer);
            }
            writer.WriteEndElement();
        }


        /// <summary>
        /// Only direct children named exactly "property" are read, so any other child elements are
        /// dropped and nested descendants are not searched.
        /// </summary>
        public static DtsxOutputProperties ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // ToArray forces every child to be parsed here, before the node is created; an element
            // with no "property" children yields an empty array rather than null.
            var properties = element.Elements("property").Select(p => DtsxProperty.ReadFrom(p, embeddedSqlParser, true)).ToArray();
            // The cast relies on a conversion from an array that Sequence provides, and DtsxEmit
            // then builds the node through its validating path.
            return DtsxEmit.Instance.OutputProperties((Sequence<DtsxProperty>)properties);
        }
        public const string NodeName = "OutputProperties";

        /// <summary>
        /// Returned as the serializer's Key; the three classes here each use a different value.
        /// </summary>
        private const long uniqueKey = 639276723910296281L;

        #region From parsers

        #region Error/Backup constructor

        /// <summary>
        /// Validating entry point without location data; MemberValidation runs inside the
        /// constructor initializer because that is the only place code can run before chaining to
        /// this(...).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxOutputProperties(Sequence<DtsxProperty> properties) :
            this(MemberValidation(properties) ? properties : null, 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException naming the member when Properties is null and otherwise
        /// returns true, so the ": null" branch at each call site is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxProperty> properties)
        {
            string offendingMember = null;
            if (properties == null)
            {
                offendingMember = "Properties";
            }

            if (offendingMember != null)
            {
                throw new ArgumentNullException(offendingMember, "DtsxOutputProperties must not contain null members.");
            }

            // Returning true lets this check sit inside a conditional expression in a constructor
            // initializer.
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one; the serializer
        /// calls it directly, so no null check runs on that path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputProperties(Sequence<DtsxProperty> properties, int __filler) : base(0)
        {
            this.Properties = properties;
        }

        #endregion Error/Backup constructor


        #region General constructor

        /// <summary>
        /// Same null check as above, but the node keeps the supplied location and is marked as not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxOutputProperties(Sequence<DtsxProperty> properties, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(properties) ? properties : null)
        { }

        #endregion General constructor


        #region General location constructor

        /// <summary>
        /// Stores the sequence without checking it; callers inside this class validate first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputProperties(
            ref LocationInfo locationInfo
            , Sequence<DtsxProperty> properties)
            : base(ref locationInfo, isError: false)
        {
            this.Properties = properties;
        }

        /// <summary>
        /// Builds a node with location but no Properties, so Properties stays null on nodes made
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        #endregion General location constructor

        #region Token/Error node constructor

        /// <summary>
        /// Error node built from raw text; Properties is left null, so WriteTo and GetSlot on such
        /// a node would dereference null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputProperties(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone; isError is fixed to true, unlike the general
        /// location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputProperties(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Wraps a single atom; as with the other error constructors, no property list is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputProperties(PlainAtom node) :
            base(node)
        {
        }

        #endregion Token/Error node constructor

        #endregion From parsers

        #region Node

        /// <summary>
        /// Type tag shared with Builder.TypeId, so both report DtsxConstants.OutputProperties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.OutputProperties; } }

        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount returning 1; the sequence fills
        /// the slot and its return value is passed back unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Properties.Fill(ref slot);
            }

            // Any index other than 0, including negative ones, ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion Node

        #region Factory

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxOutputProperties, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means "keep the current value": Copy() with no arguments copies the list
        /// as it stands, and a null sequence can never be set through this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputProperties Copy(
            Sequence<DtsxProperty> properties = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Uses CreateOutputProperties rather than the OutputProperties method that ReadFrom
            // and Builder call.
            var newNode = DtsxEmit.Instance.CreateOutputProperties(properties ?? Properties);
            // Links the copy to this node using the optional token source, which may be null.
            TrackCopy(newNode, trackerTokenSource);
            return newNode; 
        }

        /// <summary>
        /// Applies the replacer to the child sequence and wraps the result in a new node; this node
        /// itself is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateOutputProperties(ctx.Apply(Properties));
        }

        #region Inner Classes

        /// <summary>
        /// Gives the generic Factory error nodes built from a location or from text, and Builders
        /// that start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxOutputProperties, Builder>
        {
            protected override DtsxOutputProperties CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxOutputProperties(ref location);
            }

            protected override DtsxOutputProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxOutputProperties(text);
            }

            public override Builder CreateBuilder(DtsxOutputProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it can be found without direct
        /// references; WriteChildren and CreateObject must handle the same single sequence, in the
        /// same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxOutputProperties>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                DtsxOutputProperties node, SerializerContext ctx
                )
            {
                node.Properties.Serialize(ctx);
            }

            /// <summary>
            /// Reads the sequence back and builds the node through the filler constructor, which
            /// skips MemberValidation.
            /// </summary>
            protected override DtsxOutputProperties CreateObject(SerializerContext ctx)
            {
                var properties = Sequence<DtsxProperty>.Read(ctx);
                return new DtsxOutputProperties(properties, __filler: 0);
            }
        }

        /// <summary>
        /// Mutable staging copy of the node: it holds either a whole sequence or a SequenceBuilder
        /// for editing items, and the builder's result wins at build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxOutputProperties>
        {
            /// <summary>
            /// Starting from an origin seeds the sequence, so an untouched Builder rebuilds an
            /// equivalent list.
            /// </summary>
            public Builder(DtsxOutputProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    properties = origin.Properties;
                }
            }

            public override int TypeId { get { return DtsxConstants.OutputProperties; } }

            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty>
                propertiesBuilder;
            /// <summary>
            /// Created lazily from whatever sequence is current at first access; edits made through
            /// it are seen only when BuildImpl runs.
            /// </summary>
            public SequenceBuilder<DtsxProperty>
                PropertiesBuilder =>
                propertiesBuilder
                ?? (propertiesBuilder = CreateSequenceBuilder(properties));
            public Sequence<DtsxProperty> Properties
            {
                get
                {
                    return properties;
                }
                // Replacing the whole sequence marks the builder as modified and throws away any
                // pending item builder, so earlier item edits are not applied over the new value.
                set
                {
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            /// <summary>
            /// Trace: with an origin whose list is [a, b] and no edits, the builder is null and
            /// properties is [a, b], so Copy produces [a, b]. If properties were set to null with
            /// no builder, Copy's ?? would still fall back to the origin's list.
            /// </summary>
            protected override DtsxOutputProperties BuildImpl()
            {
                if (Origin != null)
                {
                    // An existing origin goes through Copy so the new node is tracked with
                    // CopyTrackerToken.
                    return Origin.Copy(
                        propertiesBuilder?.Build() ?? properties
                        , CopyTrackerToken
                        );
                }

                // Without an origin, a null sequence fails MemberValidation inside DtsxEmit; the
                // catch turns that into the builder's missing-member exception.
                try
                {
                    return DtsxEmit.Instance.OutputProperties(
                        propertiesBuilder?.Build() ?? properties
                        );            
                }
                catch (ArgumentNullException missingMemberException)
                {
                    throw GetMissingMemberException(missingMemberException);
                }
            }
        }

        #endregion Inner Classes

        #endregion Factory
    }
}

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Node for the output-column list of an output; it has the same shape as DtsxOutputProperties
    /// but its child type is DtsxOutputColumn.
    /// </summary>
    public class DtsxOutputColumns : DtsxCompound {     
        public readonly Sequence<DtsxOutputColumn> Columns;
        /// <summary>
        /// Writes an "outputColumns" wrapper with each column's own XML inside it, in stored order.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("outputColumns");
            foreach(var column in Columns)
            {
                column.WriteTo(writer);
            }
            writer.WriteEndElement();
        }


        /// <summary>
        /// Reads only direct "outputColumn" children, and each column parses its own content
        /// through the embedded SQL parser; no extra flag is passed, unlike the property lists.
        /// </summary>
        public static DtsxOutputColumns ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            var columns = element.Elements("outputColumn").Select(c => DtsxOutputColumn.ReadFrom(c, embeddedSqlParser)).ToArray();
            return DtsxEmit.Instance.OutputColumns((Sequence<DtsxOutputColumn>)columns);
        }
        public const string NodeName = "OutputColumns";

        /// <summary>
        /// Serializer key for this type; it is distinct from the keys of the two property-list
        /// types here.
        /// </summary>
        private const long uniqueKey = 639276723910298487L;

        #region From parsers

        #region Error/Backup constructor

        /// <summary>
        /// The null check on columns runs before chaining, and it throws instead of producing a
        /// node with null Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumns(Sequence<DtsxOutputColumn> columns) :
            this(MemberValidation(columns) ? columns : null, 0)
        { }

        /// <summary>
        /// Only the whole sequence is checked for null; the items inside it are not inspected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxOutputColumn> columns)
        {
            string offendingMember = null;
            if (columns == null)
            {
                offendingMember = "Columns";
            }

            if (offendingMember != null)
            {
                throw new ArgumentNullException(offendingMember, "DtsxOutputColumns must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Used by deserialization; the int parameter only selects this overload and skips the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumns(Sequence<DtsxOutputColumn> columns, int __filler) : base(0)
        {
            this.Columns = columns;
        }

        #endregion Error/Backup constructor


        #region General constructor

        /// <summary>
        /// Validating constructor that also records where the node came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumns(Sequence<DtsxOutputColumn> columns, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(columns) ? columns : null)
        { }

        #endregion General constructor


        #region General location constructor

        /// <summary>
        /// Unchecked store of the sequence, reached only after validation by the overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumns(
            ref LocationInfo locationInfo
            , Sequence<DtsxOutputColumn> columns)
            : base(ref locationInfo, isError: false)
        {
            this.Columns = columns;
        }

        /// <summary>
        /// Leaves Columns unset, so it is null on nodes made this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        #endregion General location constructor

        #region Token/Error node constructor

        /// <summary>
        /// Text-based error node with null Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumns(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        /// <summary>
        /// Location-only error node, always flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumns(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Single-atom node; Columns is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumns(PlainAtom node) :
            base(node)
        {
        }

        #endregion Token/Error node constructor

        #endregion From parsers

        #region Node

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.OutputColumns; } }

        /// <summary>
        /// Only slot 0 exists, holding the column sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Columns.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion Node

        #region Factory

        /// <summary>
        /// Shared factory instance, built on the first Factory read.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxOutputColumns, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null, or nothing, keeps the current Columns in the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumns Copy(
            Sequence<DtsxOutputColumn> columns = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = DtsxEmit.Instance.CreateOutputColumns(columns ?? Columns);
            TrackCopy(newNode, trackerTokenSource);
            return newNode; 
        }

        /// <summary>
        /// The replacer rewrites the column sequence and a fresh node wraps the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateOutputColumns(ctx.Apply(Columns));
        }

        #region Inner Classes

        /// <summary>
        /// Supplies error nodes and Builders for DtsxOutputColumns to the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxOutputColumns, Builder>
        {
            protected override DtsxOutputColumns CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxOutputColumns(ref location);
            }

            protected override DtsxOutputColumns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxOutputColumns(text);
            }

            public override Builder CreateBuilder(DtsxOutputColumns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Discovered through the MEF export; it writes the column sequence and reads it back in
        /// the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxOutputColumns>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                DtsxOutputColumns node, SerializerContext ctx
                )
            {
                node.Columns.Serialize(ctx);
            }

            protected override DtsxOutputColumns CreateObject(SerializerContext ctx)
            {
                // Deserializes the column list and bypasses validation through the filler
                // constructor.
                var columns = Sequence<DtsxOutputColumn>.Read(ctx);
                return new DtsxOutputColumns(columns, __filler: 0);
            }
        }

        /// <summary>
        /// Editable form of the node; a set Columns value and an active ColumnsBuilder are mutually
        /// exclusive, because the setter clears the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxOutputColumns>
        {
            public Builder(DtsxOutputColumns origin = null) : base(origin)
            {
                if (origin != null)
                {
                    columns = origin.Columns;
                }
            }

            public override int TypeId { get { return DtsxConstants.OutputColumns; } }

            private Sequence<DtsxOutputColumn> columns;
            private SequenceBuilder<DtsxOutputColumn>
                columnsBuilder;
            /// <summary>
            /// First access snapshots the current columns into a new sequence builder; later reads
            /// return that same builder.
            /// </summary>
            public SequenceBuilder<DtsxOutputColumn>
                ColumnsBuilder =>
                columnsBuilder
                ?? (columnsBuilder = CreateSequenceBuilder(columns));
            public Sequence<DtsxOutputColumn> Columns
            {
                get
                {
                    return columns;
                }
                // Setting Columns discards the pending ColumnsBuilder, so item edits made before
                // this assignment are lost.
                set
                {
                    columns = value;
                    SetModified();
                    columnsBuilder = null;
                }
            }

            /// <summary>
            /// The builder's output, if any, takes priority over the stored sequence; with an
            /// origin the result is a tracked Copy, otherwise a new validated node.
            /// </summary>
            protected override DtsxOutputColumns BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        columnsBuilder?.Build() ?? columns
                        , CopyTrackerToken
                        );
                }

                try
                {
                    return DtsxEmit.Instance.OutputColumns(
                        columnsBuilder?.Build() ?? columns
                        );            
                }
                catch (ArgumentNullException missingMemberException)
                {
                    throw GetMissingMemberException(missingMemberException);
                }
            }
        }

        #endregion Inner Classes

        #endregion Factory
    }
}

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Node for the property list of a single output column; its XML shape is the same as
    /// DtsxOutputProperties, but its type tag and serializer key differ.
    /// </summary>
    public class DtsxOutputColumnProperties : DtsxCompound {     
        public readonly Sequence<DtsxProperty> Properties;
        /// <summary>
        /// Also writes a "properties" wrapper, so in XML this node matches the output-level
        /// property list and only the reader that is called tells them apart.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("properties");
            foreach(var property in Properties)
            {
                property.WriteTo(writer);
            }
            writer.WriteEndElement();
        }


        /// <summary>
        /// Parses the direct "property" children, passing true as DtsxProperty.ReadFrom's third
        /// argument, as the output-level list does.
        /// </summary>
        public static DtsxOutputColumnProperties ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            var properties = element.Elements("property").Select(p => DtsxProperty.ReadFrom(p, embeddedSqlParser, true)).ToArray();
            return DtsxEmit.Instance.OutputColumnProperties((Sequence<DtsxProperty>)properties);
        }
        public const string NodeName = "OutputColumnProperties";

        /// <summary>
        /// Key that sets this type apart from DtsxOutputProperties in serialized data, even though
        /// both hold a Sequence&lt;DtsxProperty&gt;.
        /// </summary>
        private const long uniqueKey = 639276723910304583L;

        #region From parsers

        #region Error/Backup constructor

        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumnProperties(Sequence<DtsxProperty> properties) :
            this(MemberValidation(properties) ? properties : null, 0)
        { }

        /// <summary>
        /// Throws on a null Properties and otherwise returns true for use in constructor
        /// initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxProperty> properties)
        {
            string offendingMember = null;
            if (properties == null)
            {
                offendingMember = "Properties";
            }

            if (offendingMember != null)
            {
                throw new ArgumentNullException(offendingMember, "DtsxOutputColumnProperties must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Deserialization path; no validation runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumnProperties(Sequence<DtsxProperty> properties, int __filler) : base(0)
        {
            this.Properties = properties;
        }

        #endregion Error/Backup constructor


        #region General constructor

        /// <summary>
        /// Validates first, then stores the sequence together with its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumnProperties(Sequence<DtsxProperty> properties, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(properties) ? properties : null)
        { }

        #endregion General constructor


        #region General location constructor

        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumnProperties(
            ref LocationInfo locationInfo
            , Sequence<DtsxProperty> properties)
            : base(ref locationInfo, isError: false)
        {
            this.Properties = properties;
        }

        /// <summary>
        /// Sets no Properties, leaving it null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumnProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        #endregion General location constructor

        #region Token/Error node constructor

        /// <summary>
        /// Error node from text, without a property list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumnProperties(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumnProperties(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumnProperties(PlainAtom node) :
            base(node)
        {
        }

        #endregion Token/Error node constructor

        #endregion From parsers

        #region Node

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.OutputColumnProperties; } }

        /// <summary>
        /// One slot, index 0, holding the property sequence; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return Properties.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion Node

        #region Factory

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxOutputColumnProperties, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments fall back to this node's Properties and to no token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumnProperties Copy(
            Sequence<DtsxProperty> properties = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = DtsxEmit.Instance.CreateOutputColumnProperties(properties ?? Properties);
            TrackCopy(newNode, trackerTokenSource);
            return newNode; 
        }

        /// <summary>
        /// Produces a new node from the replacer's result for the property sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateOutputColumnProperties(ctx.Apply(Properties));
        }

        #region Inner Classes

        /// <summary>
        /// Error-node and Builder creation for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxOutputColumnProperties, Builder>
        {
            protected override DtsxOutputColumnProperties CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxOutputColumnProperties(ref location);
            }

            protected override DtsxOutputColumnProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxOutputColumnProperties(text);
            }

            public override Builder CreateBuilder(DtsxOutputColumnProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Writes and reads exactly one sequence; the two methods must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxOutputColumnProperties>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                DtsxOutputColumnProperties node, SerializerContext ctx
                )
            {
                node.Properties.Serialize(ctx);
            }

            protected override DtsxOutputColumnProperties CreateObject(SerializerContext ctx)
            {
                var properties = Sequence<DtsxProperty>.Read(ctx);
                return new DtsxOutputColumnProperties(properties, __filler: 0);
            }
        }

        /// <summary>
        /// Builder for the column-level property list, following the same rules as the other two
        /// Builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxOutputColumnProperties>
        {
            public Builder(DtsxOutputColumnProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    properties = origin.Properties;
                }
            }

            public override int TypeId { get { return DtsxConstants.OutputColumnProperties; } }

            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty>
                propertiesBuilder;
            /// <summary>
            /// Lazily wraps the current properties in a sequence builder for editing items.
            /// </summary>
            public SequenceBuilder<DtsxProperty>
                PropertiesBuilder =>
                propertiesBuilder
                ?? (propertiesBuilder = CreateSequenceBuilder(properties));
            public Sequence<DtsxProperty> Properties
            {
                get
                {
                    return properties;
                }
                // Assigning a whole sequence marks the builder modified and drops any sequence
                // builder already in use.
                set
                {
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            /// <summary>
            /// Example: with no origin and an edited PropertiesBuilder, its Build() result is
            /// passed to OutputColumnProperties; with no origin, no builder and null properties,
            /// validation throws and the catch rethrows it.
            /// </summary>
            protected override DtsxOutputColumnProperties BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        propertiesBuilder?.Build() ?? properties
                        , CopyTrackerToken
                        );
                }

                try
                {
                    return DtsxEmit.Instance.OutputColumnProperties(
                        propertiesBuilder?.Build() ?? properties
                        );            
                }
                catch (ArgumentNullException missingMemberException)
                {
                    throw GetMissingMemberException(missingMemberException);
                }
            }
        }

        #endregion Inner Classes

        #endregion Factory
    }
}
