/*
 * Models a list of input properties as an immutable AST node whose single child is a sequence of
 * DtsxProperty entries. ReadFrom collects every property child element through
 * DtsxProperty.ReadFrom and passes the array to DtsxEmit, and WriteTo writes the items back inside
 * a properties element. The sequence is exposed as slot 0, written and read by the nested
 * Serializer, and edited through the Builder. The Builder yields a new node by way of Copy when it
 * has an origin, or through DtsxEmit when it does not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

#nullable disable
// This is a generated file, don't modify.
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxInputProperties : DtsxCompound
    {
        /// <summary>
        /// Assigned only in constructors. It is null on error nodes, because their constructors
        /// never set it.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<DtsxProperty> Properties;
        public const string NodeName = "InputProperties";

        /// <summary>
        /// Lazily created by the Factory property and then shared by all later callers.
        /// </summary>
        private static DtsxInputProperties.NodeFactory factory;
        /// <summary>
        /// Serves as the Serializer's Key, tying stored data back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723910270808L;

        public static DtsxInputProperties ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // Only direct property children are read, in document order, and the extra true
            // argument is forwarded unchanged to each DtsxProperty.ReadFrom call. If there are no
            // property children, the result is an empty array.
            DtsxProperty[] c = element.Elements("property").Select(e => DtsxProperty.ReadFrom(e, embeddedSqlParser, true)).ToArray();
            // The array becomes a Sequence before DtsxEmit creates the node.
            return DtsxEmit.Instance.InputProperties((Zenletia.Common.AST.Sequence<DtsxProperty>)c);
        }
        public override void WriteTo(XmlWriter writer)
        {
            // The wrapper element is named properties, and each item writes its own element inside
            // it in order.
            writer.WriteStartElement("properties");
            foreach (var child in Properties)
            {
                child.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation throws on a null sequence and otherwise returns true, so the
        /// initializer always forwards properties unchanged. The 0 only picks the field-setting
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputProperties(Zenletia.Common.AST.Sequence<DtsxProperty> properties) : this(
            MemberValidation(properties) ? properties : default, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxProperty> properties)
        {
            if (properties == null)
                throw new ArgumentNullException("Properties", "DtsxInputProperties must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked field-setting overload. __filler only separates its signature from the
        /// validating one, and the Serializer reaches it with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputProperties(Zenletia.Common.AST.Sequence<DtsxProperty> properties, int __filler) : base(
            0)
        {
            Properties = properties;
        }

        /// <summary>
        /// Validates like the plain form, but keeps the source location by forwarding to the
        /// location-first overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputProperties(Zenletia.Common.AST.Sequence<DtsxProperty> properties, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(properties) ? properties : default)
        { }

        /// <summary>
        /// Gives the base isError false, marking a well-formed node that also records where it came
        /// from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputProperties(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxProperty> properties) : base(ref locationInfo, false)
        {
            Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxInputProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw text atoms and requested by NodeFactory. Properties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputProperties(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node made from a location only. isError is always true, and Properties is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected DtsxInputProperties(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.InputProperties;
            }
        }
        /// <summary>
        /// There is exactly one slot, index 0, to match SlotCount 1, and every other index throws.
        /// Fill loads the sequence into slot and its return value is handed back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot  slot)
        {
            if (index == 0)
                return this.Properties.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxInputProperties, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null for properties keeps the existing sequence, so a call with no arguments
        /// makes a duplicate. The new node goes through CreateInputProperties and is then recorded
        /// by TrackCopy with the given token source, if any.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputProperties Copy(Zenletia.Common.AST.Sequence<DtsxProperty> properties = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var ans = DtsxEmit.Instance.CreateInputProperties(properties ?? Properties);
            TrackCopy(ans, trackerTokenSource);
            return ans;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over the property sequence and wraps the outcome in a new node,
            // leaving the current one as it was.
            return DtsxEmit.Instance.CreateInputProperties(ctx.Apply(Properties));
        }

        /// <summary>
        /// Gives the Factory machinery its builders and its two error-node forms, neither of which
        /// assigns Properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DtsxInputProperties, Builder>
        {
            protected override DtsxInputProperties CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxInputProperties(ref location);
            }

            protected override DtsxInputProperties CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new DtsxInputProperties(text);
            }

            public override Builder CreateBuilder(DtsxInputProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF composition as an ISerializerDelegate. WriteChildren and CreateObject
        /// must handle the same members in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxInputProperties>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(DtsxInputProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                Zenletia.Common.AST.SequenceExt.Serialize(node.Properties, ctx);
            }

            protected override DtsxInputProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads back the one sequence written by WriteChildren and uses the filler
                // constructor, which skips validation.
                return new (Zenletia.Common.AST.Sequence<DtsxProperty>.Read(ctx), default(int));
            }
        }
        /// <summary>
        /// Stores the properties either as a plain sequence or as a SequenceBuilder created on
        /// demand. When the SequenceBuilder exists, BuildImpl uses its result first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxInputProperties>
        {
            private Zenletia.Common.AST.Sequence<DtsxProperty> properties;
            private Zenletia.Common.AST.SequenceBuilder<DtsxProperty> propertiesBuilder;
            public Builder(DtsxInputProperties origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.properties = origin.Properties;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.InputProperties;
                }
            }
            public Zenletia.Common.AST.SequenceBuilder<DtsxProperty> PropertiesBuilder
            {
                get
                {
                    // Built on first use from whatever sequence is current, whether that is the
                    // origin's or one assigned through Properties.
                    return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
                }
            }

            public Zenletia.Common.AST.Sequence<DtsxProperty> Properties
            {
                get
                {
                    return properties;
                }
                set
                {
                    properties = value;
                    SetModified();
                    // Clearing propertiesBuilder makes the newly assigned sequence the one that
                    // gets built. For instance, after edits through PropertiesBuilder, setting
                    // Properties = p means Build uses p rather than those edits.
                    propertiesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Origin.Copy produces the node, and CopyTrackerToken connects it to
            /// that origin. Otherwise DtsxEmit builds it, and an ArgumentNullException raised there
            /// is converted into the builder's missing-member exception.
            /// </summary>
            protected override DtsxInputProperties BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(propertiesBuilder?.Build() ?? properties, CopyTrackerToken);
                }
                try
                {
                    return DtsxEmit.Instance.InputProperties(propertiesBuilder?.Build() ?? properties);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
