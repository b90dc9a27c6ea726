/*
 * Models one target field as an immutable syntax node with three required literals (name, data
 * type, precision), eleven optional literals, and a sequence of name/value attribute children.
 * ReadFrom builds a node from an XML element through the InfPcEmit factory, and WriteTo writes the
 * same attributes and children back out. GetSlot and SlotCount expose the fifteen children by
 * index in a fixed order, and the nested Serializer writes and reads them in that same order. The
 * Builder holds values or child builders for each member and produces a new node, either through
 * Copy on its origin node or through InfPcEmit. Copy and Replace also create new nodes and never
 * change this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Describes a Target field in a Target Table.
    /// </summary>
    public class InfPcTargetField : InfPcCompound
    {
        /// <summary>
        /// Required member; the validating constructors throw ArgumentNullException when it is
        /// null.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional members such as this one are wrapped in Option, so an absent XML attribute and
        /// a present one can be told apart when writing and copying.
        /// </summary>
        public readonly Option<InfPcLiteral> BusinessName;
        public readonly Option<InfPcLiteral> Description;
        /// <summary>
        /// Required member, checked for null by MemberValidation together with Name and Precision.
        /// </summary>
        public readonly InfPcLiteral DataType;
        public readonly Option<InfPcLiteral> KeyType;
        /// <summary>
        /// Required member, checked for null by MemberValidation; WriteTo always writes it as an
        /// attribute.
        /// </summary>
        public readonly InfPcLiteral Precision;
        public readonly Option<InfPcLiteral> Scale;
        public readonly Option<InfPcLiteral> FieldNumber;
        public readonly Option<InfPcLiteral> Nullable;
        public readonly Option<InfPcLiteral> PictureText;
        public readonly Option<InfPcLiteral> ReferencedTable;
        public readonly Option<InfPcLiteral> ReferencedField;
        public readonly Option<InfPcLiteral> Group;
        public readonly Option<InfPcLiteral> IsFilenameField;
        /// <summary>
        /// Built from the FIELDATTRIBUTE child elements in document order; an element with no
        /// children gives an empty sequence here rather than null.
        /// </summary>
        public readonly Sequence<InfPcNameValuePair> FieldAttributes;
        /// <summary>
        /// WriteTo does not use this constant; it writes the element under the upper-case name
        /// TARGETFIELD.
        /// </summary>
        public const string NodeName = "TargetField";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723730888389L;
        /// <summary>
        /// Expects the reader to be positioned on the target field element. It leaves the reader
        /// just past that element's end, or past the element itself when the element is empty.
        /// </summary>
        public static InfPcTargetField ReadFrom(XmlReader reader)
        {
            // Null in these locals means the attribute was not present. Each one is handed on
            // unchanged to InfPcEmit, so a missing required attribute arrives there as null.
            InfPcLiteral name = null;
            InfPcLiteral businessName = null;
            InfPcLiteral description = null;
            InfPcLiteral dataType = null;
            InfPcLiteral keyType = null;
            InfPcLiteral precision = null;
            InfPcLiteral scale = null;
            InfPcLiteral fieldNumber = null;
            InfPcLiteral nullable = null;
            InfPcLiteral pictureText = null;
            InfPcLiteral referencedTable = null;
            InfPcLiteral referencedField = null;
            InfPcLiteral group = null;
            InfPcLiteral isFilenameField = null;
            // Visits attributes by index. AttributeCount is read on each pass, and MoveToAttribute
            // keeps the reader on an attribute, so the count refers to the same element each time.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The value is turned into a literal before its name is checked, so an unknown
                // attribute is still converted before the default case throws.
                InfPcLiteral temp = InfPcEmit.Instance.LiteralFromString(reader.Value);
                // Matching is exact and case-sensitive; an attribute named "name" in lower case
                // reaches the default case and throws.
                switch (reader.Name)
                {
                    case "NAME":
                        name = temp;
                        break;
                    case "BUSINESSNAME":
                        businessName = temp;
                        break;
                    case "DESCRIPTION":
                        description = temp;
                        break;
                    case "DATATYPE":
                        dataType = temp;
                        break;
                    case "KEYTYPE":
                        keyType = temp;
                        break;
                    case "PRECISION":
                        precision = temp;
                        break;
                    case "SCALE":
                        scale = temp;
                        break;
                    case "FIELDNUMBER":
                        fieldNumber = temp;
                        break;
                    case "NULLABLE":
                        nullable = temp;
                        break;
                    case "PICTURETEXT":
                        pictureText = temp;
                        break;
                    case "REFERENCEDTABLE":
                        referencedTable = temp;
                        break;
                    case "REFERENCEDFIELD":
                        referencedField = temp;
                        break;
                    case "GROUP":
                        group = temp;
                        break;
                    case "ISFILENAMEFIELD":
                        isFilenameField = temp;
                        break;
                    default:
                        // Any attribute outside the fourteen known names rejects the whole element
                        // rather than being ignored.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Returns from the last attribute to the element node. IsEmptyElement and the
            // following Read must act on the element itself, not on an attribute.
            reader.MoveToElement();
            // A self-closing element has no end tag to consume, so this branch must return before
            // the child loop and ReadEndElement run.
            if (reader.IsEmptyElement)
            {
                // Moves past the empty element so the caller continues with the next sibling.
                reader.Read();
                // InfPcEmit.TargetField takes the three required literals first and the optional
                // ones after them, an order different from the constructors' parameter lists.
                return InfPcEmit.Instance.TargetField(name, dataType, precision, businessName, description, keyType, scale, fieldNumber,
                    nullable, pictureText, referencedTable, referencedField, group, isFilenameField, new InfPcNameValuePair[] { });
            }
            // Steps from the start tag into the element's content so the loop begins at the first
            // child node.
            reader.Read();
            List<InfPcNameValuePair> fieldAttributes = new List<InfPcNameValuePair>();

            // Stops at the first end element, which at this depth is the target field's own
            // closing tag, because each child element is handed off whole.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Only element nodes are dispatched. Whitespace, comments and text fall to the
                // else branch.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "FIELDATTRIBUTE":
                            // The loop does not advance the reader for elements itself. It depends
                            // on InfPcNameValuePair.ReadFrom moving past the whole FIELDATTRIBUTE
                            // element.
                            fieldAttributes.Add(InfPcNameValuePair.ReadFrom(reader));
                            break;
                        default:
                            // Any child element other than FIELDATTRIBUTE rejects the target
                            // field.
                            throw new InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }
                else
                {
                    // Skips a non-element node one step at a time until the next element or the
                    // closing tag.
                    reader.Read();
                }
            }
            // Consumes the closing tag so the reader stays on the same footing as in the
            // empty-element branch.
            reader.ReadEndElement();
            // Uses the same argument order as the empty-element path, but passes the collected
            // attributes, which may still be empty when the element held only whitespace.
            return InfPcEmit.Instance.TargetField(name, dataType, precision, businessName, description, keyType, scale, fieldNumber,
                nullable, pictureText, referencedTable, referencedField, group, isFilenameField, fieldAttributes.ToArray());
        }
        /// <summary>
        /// Writes the upper-case attribute names that ReadFrom accepts, so output from this method
        /// can be read back by ReadFrom.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // The element name is hard-coded here and is not taken from NodeName.
            writer.WriteStartElement("TARGETFIELD");
            // Required members are written unconditionally, so a node whose required literal is
            // null would fail here when Value is accessed.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("DATATYPE", DataType.Value.AsString());
            writer.WriteAttributeString("PRECISION", Precision.Value.AsString());
            // Optional attributes are written only when present. Their order differs from
            // ReadFrom's case order, which is harmless because ReadFrom matches attributes by
            // name.
            BusinessName.IfSome(value => writer.WriteAttributeString("BUSINESSNAME", value.Value.AsString()));
            Description.IfSome(value => writer.WriteAttributeString("DESCRIPTION", value.Value.AsString()));
            KeyType.IfSome(value => writer.WriteAttributeString("KEYTYPE", value.Value.AsString()));
            Scale.IfSome(value => writer.WriteAttributeString("SCALE", value.Value.AsString()));
            FieldNumber.IfSome(value => writer.WriteAttributeString("FIELDNUMBER", value.Value.AsString()));
            Nullable.IfSome(value => writer.WriteAttributeString("NULLABLE", value.Value.AsString()));
            PictureText.IfSome(value => writer.WriteAttributeString("PICTURETEXT", value.Value.AsString()));
            ReferencedTable.IfSome(value => writer.WriteAttributeString("REFERENCEDTABLE", value.Value.AsString()));
            ReferencedField.IfSome(value => writer.WriteAttributeString("REFERENCEDFIELD", value.Value.AsString()));
            Group.IfSome(value => writer.WriteAttributeString("GROUP", value.Value.AsString()));
            IsFilenameField.IfSome(value => writer.WriteAttributeString("ISFILENAMEFIELD", value.Value.AsString()));
            // Each attribute child writes its own element inside this one, in sequence order, so a
            // read-then-write keeps their order.
            foreach (var item in FieldAttributes)
            {
                item.WriteTo(writer);
            }
            // Closes the element, writing it self-closed when no attributes children were written.
            writer.WriteEndElement();
        }
        #region Constructor
        /// <summary>
        /// Validation has to run inside the constructor initializer, because the chained
        /// constructor runs before any body code. MemberValidation either throws or returns true,
        /// so the conditional always passes name through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTargetField(
                InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, InfPcLiteral dataType, 
                Option<InfPcLiteral> keyType, InfPcLiteral precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> fieldNumber, 
                Option<InfPcLiteral> nullable, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> referencedTable, 
                Option<InfPcLiteral> referencedField, Option<InfPcLiteral> group, Option<InfPcLiteral> isFilenameField, Sequence<InfPcNameValuePair> fieldAttributes)
            : this(MemberValidation(name, dataType, precision, fieldAttributes) ? name : null, businessName, description, 
                dataType, keyType, precision, scale, fieldNumber, nullable, pictureText, referencedTable, referencedField, 
                group, isFilenameField, fieldAttributes, default)
        {
        }

        /// <summary>
        /// Checks only the three required literals and the attribute sequence; optional members are
        /// never checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral precision, Sequence<InfPcNameValuePair> fieldAttributes)
        {
            // Reports only the first null in a fixed order. With both DataType and Precision null,
            // the message names "DataType", and fixing that would then surface "Precision".
            var memberName = name == null ? "Name" :
                    dataType == null ? "DataType" :
                    precision == null ? "Precision" :
                    fieldAttributes == null ? "FieldAttributes" :
                    null;
            // The parameter name in the exception is the member name, which lets callers such as
            // BuildImpl report which member was missing.
            if (memberName != null)
                throw new ArgumentNullException(memberName, "InfPcTargetField must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// internal validating one. Callers reaching it, such as Serializer.CreateObject, skip
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTargetField(
                InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, InfPcLiteral dataType, 
                Option<InfPcLiteral> keyType, InfPcLiteral precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> fieldNumber, 
                Option<InfPcLiteral> nullable, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> referencedTable, 
                Option<InfPcLiteral> referencedField, Option<InfPcLiteral> group, Option<InfPcLiteral> isFilenameField, 
                Sequence<InfPcNameValuePair> fieldAttributes, int __filler)
            : base(0)
        {
            // Stores all fifteen members as given, with no null checks of its own.
            Name = name;
            BusinessName = businessName;
            Description = description;
            DataType = dataType;
            KeyType = keyType;
            Precision = precision;
            Scale = scale;
            FieldNumber = fieldNumber;
            Nullable = nullable;
            PictureText = pictureText;
            ReferencedTable = referencedTable;
            ReferencedField = referencedField;
            Group = group;
            IsFilenameField = isFilenameField;
            FieldAttributes = fieldAttributes;
        }

        /// <summary>
        /// Same validation-in-initializer pattern as the first internal constructor, but it also
        /// records source location by passing locationInfo through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTargetField(
                InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, InfPcLiteral dataType, 
                Option<InfPcLiteral> keyType, InfPcLiteral precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> fieldNumber, 
                Option<InfPcLiteral> nullable, Option<InfPcLiteral> pictureText, Option<InfPcLiteral> referencedTable, 
                Option<InfPcLiteral> referencedField, Option<InfPcLiteral> group, Option<InfPcLiteral> isFilenameField, 
                Sequence<InfPcNameValuePair> fieldAttributes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, dataType, precision, fieldAttributes) ? name : null, businessName, 
                description, dataType, keyType, precision, scale, fieldNumber, nullable, pictureText, referencedTable, 
                referencedField, group, isFilenameField, fieldAttributes)
        {
        }

        /// <summary>
        /// Non-validating overload that marks the node as not an error and attaches the given
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTargetField(
                ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> businessName, Option<InfPcLiteral> description, 
                InfPcLiteral dataType, Option<InfPcLiteral> keyType, InfPcLiteral precision, Option<InfPcLiteral> scale, 
                Option<InfPcLiteral> fieldNumber, Option<InfPcLiteral> nullable, Option<InfPcLiteral> pictureText, 
                Option<InfPcLiteral> referencedTable, Option<InfPcLiteral> referencedField, Option<InfPcLiteral> group, 
                Option<InfPcLiteral> isFilenameField, Sequence<InfPcNameValuePair> fieldAttributes)
            : base(ref locationInfo, isError: false)
        {
            // Stores members as given; null checks are the job of the calling constructor.
            Name = name;
            BusinessName = businessName;
            Description = description;
            DataType = dataType;
            KeyType = keyType;
            Precision = precision;
            Scale = scale;
            FieldNumber = fieldNumber;
            Nullable = nullable;
            PictureText = pictureText;
            ReferencedTable = referencedTable;
            ReferencedField = referencedField;
            Group = group;
            IsFilenameField = isFilenameField;
            FieldAttributes = fieldAttributes;
        }

        /// <summary>
        /// Leaves every member at its default, so nodes made this way have null required literals
        /// and default Options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTargetField(
                ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes made from raw text; members stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcTargetField(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always creates an error node at the given location, with members unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcTargetField(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Passes a single atom to the base type; members stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTargetField(PlainAtom node)
            : base(node)
        { }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// The same type constant is returned by Builder.TypeId, which ties builders to this node
        /// kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.TargetField; } }

        /// <summary>
        /// Index order follows member declaration order and must match SlotCount and the
        /// Serializer's write order. For example, index 5 is Precision and index 14 is
        /// FieldAttributes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Required members fill the slot directly from the literal, while optional ones
                // let their Option fill it, so an absent value is handled by Option.
                case 0: return slot.Fill(Name);
                case 1: return BusinessName.Fill(ref slot);
                case 2: return Description.Fill(ref slot);
                case 3: return slot.Fill(DataType);
                case 4: return KeyType.Fill(ref slot);
                case 5: return slot.Fill(Precision);
                case 6: return Scale.Fill(ref slot);
                case 7: return FieldNumber.Fill(ref slot);
                case 8: return Nullable.Fill(ref slot);
                case 9: return PictureText.Fill(ref slot);
                case 10: return ReferencedTable.Fill(ref slot);
                case 11: return ReferencedField.Fill(ref slot);
                case 12: return Group.Fill(ref slot);
                case 13: return IsFilenameField.Fill(ref slot);
                // The last slot holds the whole attribute sequence as one child.
                case 14: return FieldAttributes.Fill(ref slot);
                // Any index outside 0 to 14 throws, including negative indexes.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means changing both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 15; } }
        #endregion Properties

        #region Factory

        /// <summary>
        /// Supplies error nodes and builders for this type to the shared AST factory machinery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTargetField, InfPcTargetField.Builder>
        {
            /// <summary>
            /// Uses the location constructor that always sets the error flag.
            /// </summary>
            protected override InfPcTargetField CreateErrorNode(ref LocationInfo location)
                => new(ref location);

            protected override InfPcTargetField CreateErrorNode(Sequence<PlainAtom> text)
                => new(text);

            /// <summary>
            /// Wraps an existing node so its members can be edited and rebuilt.
            /// </summary>
            public override InfPcTargetField.Builder CreateBuilder(InfPcTargetField node)
                => new(node);
        }

        /// <summary>
        /// Created on first use of the Factory property; it stays null until then.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<InfPcTargetField, InfPcTargetField.Builder> Factory
        {
            // Creates the factory on first access and returns the same instance afterwards. There
            // is no locking, so two threads reaching this at once could each create one.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion Factory

        #region Serializer

        /// <summary>
        /// The Export attribute lets the composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfPcTargetField>
        {
            /// <summary>
            /// Returns the class-level key, so serialized data for this node type is tied to that
            /// value.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order is fixed and must match the read order in CreateObject exactly; swapping
            /// two lines here would shift every later member on reading.
            /// </summary>
            protected override void WriteChildren(InfPcTargetField node, SerializerContext ctx)
            {
                // Required literals are written directly, and optionals write themselves so that
                // absence is recorded.
                ctx.Write(node.Name);
                node.BusinessName.Serialize(ctx);
                node.Description.Serialize(ctx);
                ctx.Write(node.DataType);
                node.KeyType.Serialize(ctx);
                ctx.Write(node.Precision);
                node.Scale.Serialize(ctx);
                node.FieldNumber.Serialize(ctx);
                node.Nullable.Serialize(ctx);
                node.PictureText.Serialize(ctx);
                node.ReferencedTable.Serialize(ctx);
                node.ReferencedField.Serialize(ctx);
                node.Group.Serialize(ctx);
                node.IsFilenameField.Serialize(ctx);
                node.FieldAttributes.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in the same order WriteChildren wrote them, because each argument's
            /// expression runs in order and consumes the next value.
            /// </summary>
            protected override InfPcTargetField CreateObject(SerializerContext ctx)
            {
                // A read value that is not an InfPcLiteral becomes null. Passing 0 picks the
                // non-validating constructor, so nulls are not rejected here.
                return new InfPcTargetField(
                    ctx.Read() is InfPcLiteral name ? name : default, Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 
                    ctx.Read() is InfPcLiteral dataType ? dataType : default, Option<InfPcLiteral>.Read(ctx), 
                    ctx.Read() is InfPcLiteral precision ? precision : default, Option<InfPcLiteral>.Read(ctx), 
                    Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 
                    Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 
                    Option<InfPcLiteral>.Read(ctx), Sequence<InfPcNameValuePair>.Read(ctx), 0);
            }
        }
        #endregion Serializer

        #region Builder

        /// <summary>
        /// Compound node builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcTargetField>
        {
            /// <summary>
            /// Each Member holds either a direct value or a child builder for that member;
            /// BuildImpl prefers the builder when one is set.
            /// </summary>
            private BaseBuilder.Member<InfPcLiteral> name;
            private BaseBuilder.Member<InfPcLiteral> businessName;
            private BaseBuilder.Member<InfPcLiteral> description;
            private BaseBuilder.Member<InfPcLiteral> dataType;
            private BaseBuilder.Member<InfPcLiteral> keyType;
            private BaseBuilder.Member<InfPcLiteral> precision;
            private BaseBuilder.Member<InfPcLiteral> scale;
            private BaseBuilder.Member<InfPcLiteral> fieldNumber;
            private BaseBuilder.Member<InfPcLiteral> nullable;
            private BaseBuilder.Member<InfPcLiteral> pictureText;
            private BaseBuilder.Member<InfPcLiteral> referencedTable;
            private BaseBuilder.Member<InfPcLiteral> referencedField;
            private BaseBuilder.Member<InfPcLiteral> group;
            private BaseBuilder.Member<InfPcLiteral> isFilenameField;
            /// <summary>
            /// The plain sequence value, used when no sequence builder has been created.
            /// </summary>
            private Sequence<InfPcNameValuePair> fieldAttributes;
            /// <summary>
            /// Created lazily from fieldAttributes. Once it exists, BuildImpl uses its result
            /// instead of fieldAttributes.
            /// </summary>
            private SequenceBuilder<InfPcNameValuePair> fieldAttributesBuilder;

            /// <summary>
            /// With no origin the builder starts empty, and the required members must be set before
            /// building succeeds.
            /// </summary>
            public Builder(InfPcTargetField origin = default)
                : base(origin)
            {
                // Returning early leaves every member unset, which is what a fresh build from
                // scratch needs.
                if (origin is null) return;
                // Required members are copied straight across without null checks, relying on the
                // origin holding them.
                name.Value = origin.Name;
                // Optional members are copied only when present, so an absent option leaves the
                // builder member unset.
                if (origin.BusinessName.HasValue) { businessName.Value = origin.BusinessName.Value; }
                if (origin.Description.HasValue) { description.Value = origin.Description.Value; }
                dataType.Value = origin.DataType;
                if (origin.KeyType.HasValue) { keyType.Value = origin.KeyType.Value; }
                precision.Value = origin.Precision;
                if (origin.Scale.HasValue) { scale.Value = origin.Scale.Value; }
                if (origin.FieldNumber.HasValue) { fieldNumber.Value = origin.FieldNumber.Value; }
                if (origin.Nullable.HasValue) { nullable.Value = origin.Nullable.Value; }
                if (origin.PictureText.HasValue) { pictureText.Value = origin.PictureText.Value; }
                if (origin.ReferencedTable.HasValue) { referencedTable.Value = origin.ReferencedTable.Value; }
                if (origin.ReferencedField.HasValue) { referencedField.Value = origin.ReferencedField.Value; }
                if (origin.Group.HasValue) { group.Value = origin.Group.Value; }
                if (origin.IsFilenameField.HasValue) { isFilenameField.Value = origin.IsFilenameField.Value; }
                // Shares the origin's sequence rather than creating a builder; one is made only
                // when FieldAttributesBuilder is accessed.
                fieldAttributes = origin.FieldAttributes;
            }

            /// <summary>
            /// Matches AstType on the node, so the factory can pair builders with this node kind.
            /// </summary>
            public override int TypeId { get { return InfPcConstants.TargetField; } }

            /// <summary>
            /// Reading gives the stored value; when a child builder is set instead, this may not
            /// reflect what BuildImpl will produce.
            /// </summary>
            public InfPcLiteral Name
            {
                get { return name.Value; }
                // Required member: null is refused at once, so a missing name is reported when set
                // rather than at build time.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Obtains or creates a child builder for the name through the given factory, working
            /// on the member field by reference so the builder is stored in place.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.name);
            }

            /// <summary>
            /// Attaches an external builder, which then takes the place of a directly set value
            /// when building.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference without capturing state, so the
            /// proxy can read and write the member on the builder it is given.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.name);
            }

            /// <summary>
            /// Optional member: unlike Name, its setter accepts null, which clears the value.
            /// </summary>
            public InfPcLiteral BusinessName
            {
                get { return businessName.Value; }
                // Passing this lets the member mark the builder as modified.
                set { businessName.SetValue(value, this); }
            }

            public TBuilder GetBusinessNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.businessName);
            }

            public void SetBusinessNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.businessName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetBusinessNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.businessName);
            }

            public InfPcLiteral Description
            {
                get { return description.Value; }
                set { description.SetValue(value, this); }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.description.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.description);
            }

            /// <summary>
            /// Required member with the same null rule as Name; Precision below follows it too.
            /// </summary>
            public InfPcLiteral DataType
            {
                get { return dataType.Value; }
                // Throws on null, which keeps this required member from being cleared through the
                // property.
                set { dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this); }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.dataType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.dataType);
            }

            public InfPcLiteral KeyType
            {
                get { return keyType.Value; }
                set { keyType.SetValue(value, this); }
            }

            public TBuilder GetKeyTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.keyType);
            }

            public void SetKeyTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.keyType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetKeyTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.keyType);
            }

            /// <summary>
            /// The third required member; MemberValidation checks it after Name and DataType.
            /// </summary>
            public InfPcLiteral Precision
            {
                get { return precision.Value; }
                set { precision.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Precision value can't be null."), this); }
            }

            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.precision);
            }

            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.precision.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetPrecisionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.precision);
            }

            /// <summary>
            /// Optional member; its getter, builder, and slot accessors follow the same pattern as
            /// BusinessName.
            /// </summary>
            public InfPcLiteral Scale
            {
                get { return scale.Value; }
                set { scale.SetValue(value, this); }
            }

            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.scale);
            }

            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.scale.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetScaleSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.scale);
            }

            public InfPcLiteral FieldNumber
            {
                get { return fieldNumber.Value; }
                set { fieldNumber.SetValue(value, this); }
            }

            public TBuilder GetFieldNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.fieldNumber);
            }

            public void SetFieldNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.fieldNumber.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetFieldNumberSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.fieldNumber);
            }

            public InfPcLiteral Nullable
            {
                get { return nullable.Value; }
                set { nullable.SetValue(value, this); }
            }

            public TBuilder GetNullableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.nullable);
            }

            public void SetNullableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.nullable.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetNullableSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.nullable);
            }

            public InfPcLiteral PictureText
            {
                get { return pictureText.Value; }
                set { pictureText.SetValue(value, this); }
            }

            public TBuilder GetPictureTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.pictureText);
            }

            public void SetPictureTextBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.pictureText.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetPictureTextSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.pictureText);
            }

            public InfPcLiteral ReferencedTable
            {
                get { return referencedTable.Value; }
                set { referencedTable.SetValue(value, this); }
            }

            public TBuilder GetReferencedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.referencedTable);
            }

            public void SetReferencedTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.referencedTable.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetReferencedTableSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.referencedTable);
            }

            public InfPcLiteral ReferencedField
            {
                get { return referencedField.Value; }
                set { referencedField.SetValue(value, this); }
            }

            public TBuilder GetReferencedFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.referencedField);
            }

            public void SetReferencedFieldBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.referencedField.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetReferencedFieldSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.referencedField);
            }

            public InfPcLiteral Group
            {
                get { return group.Value; }
                set { group.SetValue(value, this); }
            }

            public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.group);
            }

            public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.group.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetGroupSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.group);
            }

            public InfPcLiteral IsFilenameField
            {
                get { return isFilenameField.Value; }
                set { isFilenameField.SetValue(value, this); }
            }

            public TBuilder GetIsFilenameFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.isFilenameField);
            }

            public void SetIsFilenameFieldBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.isFilenameField.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsFilenameFieldSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.isFilenameField);
            }

            /// <summary>
            /// Accessing this switches the builder into sequence-builder mode; from then on
            /// BuildImpl uses the builder's output.
            /// </summary>
            public SequenceBuilder<InfPcNameValuePair> FieldAttributesBuilder
            {
                // Seeds the builder from the current fieldAttributes value the first time and
                // reuses it after that.
                get { return fieldAttributesBuilder ?? (fieldAttributesBuilder = CreateSequenceBuilder(fieldAttributes)); }
            }

            public Sequence<InfPcNameValuePair> FieldAttributes
            {
                get { return fieldAttributes; }
                // Dropping the builder ensures the newly assigned sequence wins. A later
                // FieldAttributesBuilder access starts again from this value.
                set { fieldAttributes = value; SetModified(); fieldAttributesBuilder = null; }
            }

            /// <summary>
            /// Child builders take precedence over stored values for every member through the ?.
            /// and ?? pattern. For example, if scale has both a value and a builder, the builder's
            /// result is used.
            /// </summary>
            protected override InfPcTargetField BuildImpl()
            {
                // When editing an existing node, Copy is used so the copy tracker token links the
                // new node to its origin.
                if (Origin is not null)
                    return Origin.Copy(name.GetValue(), Option.New(businessName.Builder?.Build() ?? businessName.Value), 
                        Option.New(description.Builder?.Build() ?? description.Value), dataType.GetValue(), 
                        Option.New(keyType.Builder?.Build() ?? keyType.Value), precision.GetValue(), 
                        Option.New(scale.Builder?.Build() ?? scale.Value), Option.New(fieldNumber.Builder?.Build() ?? fieldNumber.Value), 
                        Option.New(nullable.Builder?.Build() ?? nullable.Value), Option.New(pictureText.Builder?.Build() ?? pictureText.Value), 
                        Option.New(referencedTable.Builder?.Build() ?? referencedTable.Value), Option.New(referencedField.Builder?.Build() ?? referencedField.Value), 
                        Option.New(group.Builder?.Build() ?? group.Value), Option.New(isFilenameField.Builder?.Build() ?? isFilenameField.Value), 
                        (this.fieldAttributesBuilder?.Build() ?? this.fieldAttributes), this.CopyTrackerToken);
                // Without an origin, the node is created through InfPcEmit, and a null required
                // member surfaces as ArgumentNullException.
                try
                {
                    // The arguments follow InfPcEmit's order, required literals first, and not the
                    // builder's field order.
                    return InfPcEmit.Instance.TargetField(
                        name.GetValue(), dataType.GetValue(), precision.GetValue(), 
                        businessName.Builder?.Build() ?? businessName.Value, description.Builder?.Build() ?? description.Value, 
                        keyType.Builder?.Build() ?? keyType.Value, scale.Builder?.Build() ?? scale.Value, 
                        fieldNumber.Builder?.Build() ?? fieldNumber.Value, nullable.Builder?.Build() ?? nullable.Value, 
                        pictureText.Builder?.Build() ?? pictureText.Value, referencedTable.Builder?.Build() ?? referencedTable.Value, 
                        referencedField.Builder?.Build() ?? referencedField.Value, group.Builder?.Build() ?? group.Value, 
                        isFilenameField.Builder?.Build() ?? isFilenameField.Value, 
                        this.fieldAttributesBuilder?.Build() ?? this.fieldAttributes);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        #endregion Builder

        #region Copy and Replace Methods
        /// <summary>
        /// Required parameters left null keep this node's values. For each optional parameter, one
        /// with a value replaces the current member, and a default argument keeps it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTargetField Copy(
                        InfPcLiteral name = default, Option<InfPcLiteral>? businessName = default, 
                        Option<InfPcLiteral>? description = default, InfPcLiteral dataType = default, 
                        Option<InfPcLiteral>? keyType = default, InfPcLiteral precision = default, 
                        Option<InfPcLiteral>? scale = default, Option<InfPcLiteral>? fieldNumber = default, 
                        Option<InfPcLiteral>? nullable = default, Option<InfPcLiteral>? pictureText = default, 
                        Option<InfPcLiteral>? referencedTable = default, Option<InfPcLiteral>? referencedField = default, 
                        Option<InfPcLiteral>? group = default, Option<InfPcLiteral>? isFilenameField = default, 
                        Sequence<InfPcNameValuePair> fieldAttributes = default,
                        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // Each argument falls back independently. For example, Copy(precision: p) keeps
                // every other member and changes only Precision.
                var result = InfPcEmit.Instance.CreateTargetField(
                        name ?? this.Name, businessName.HasValue ? businessName.Value : this.BusinessName, 
                        description.HasValue ? description.Value : this.Description, dataType ?? this.DataType, 
                        keyType.HasValue ? keyType.Value : this.KeyType, precision ?? this.Precision, 
                        scale.HasValue ? scale.Value : this.Scale, fieldNumber.HasValue ? fieldNumber.Value : this.FieldNumber, 
                        nullable.HasValue ? nullable.Value : this.Nullable, 
                        pictureText.HasValue ? pictureText.Value : this.PictureText, 
                        referencedTable.HasValue ? referencedTable.Value : this.ReferencedTable, 
                        referencedField.HasValue ? referencedField.Value : this.ReferencedField, 
                        group.HasValue ? group.Value : this.Group, 
                        isFilenameField.HasValue ? isFilenameField.Value : this.IsFilenameField, 
                        fieldAttributes ?? this.FieldAttributes);
                // Records the new node as a copy of this one, using the optional token source.
                TrackCopy(result, trackerTokenSource);
                // Returns the new node; this node is unchanged.
                return result;
            }

        /// <summary>
        /// Builds a replacement node from each child after the context has applied to it, keeping
        /// the same member order as GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every member, optional ones included, goes through ctx.Apply before the new node is
            // created.
            return InfPcEmit.Instance.CreateTargetField(
                    ctx.Apply(Name), ctx.Apply(BusinessName), ctx.Apply(Description), ctx.Apply(DataType), 
                    ctx.Apply(KeyType), ctx.Apply(Precision), ctx.Apply(Scale), ctx.Apply(FieldNumber), 
                    ctx.Apply(Nullable), ctx.Apply(PictureText), ctx.Apply(ReferencedTable), 
                    ctx.Apply(ReferencedField), ctx.Apply(Group), ctx.Apply(IsFilenameField), 
                    ctx.Apply(FieldAttributes));
        }
        #endregion Copy and Replace Methods
    }
}
