/*
 * Represents a database-link property node whose single child is a choice between a connect-to
 * clause and an authentication clause. Validating internal constructors reject a choice with a
 * null Value, while the protected constructors assign without checks for the serializer and for
 * error nodes. The choice fills the node's only slot, is written and read by the choice's own
 * Serialize and Read methods, and is copied or replaced through OraEmit. The nested Builder holds
 * either the plain choice or a lazily created choice builder, and building prefers the choice
 * builder when one exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDbLinkProperty : OraCompound
    {

        /// <summary>
        /// Holds one of the two clause types; error nodes leave it unassigned.
        /// </summary>
        public readonly Choice<OraConnectToClause, OraDbLinkAuthenticationClause> Property;

        public const string NodeName = "DbLinkProperty";
        static NodeFactory factory;

        private const long uniqueKey = 639276723780008527;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property)
        {
            // Only the chosen Value is checked, so a choice carrying no clause fails here with the
            // parameter name Property.
            var paramName = property.Value == null ? "Property" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraDbLinkProperty must not contain null members.");
            }

            return true; ;
        }

        [ExcludeFromCodeCoverage]
        internal OraDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property) : this(MemberValidation(property) ? property : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(property) ? property : default) { }

        /// <summary>
        /// Unvalidated constructor called by the Serializer; the int parameter only tells this
        /// overload apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property, int __filler)
            : base(0)
        {

            this.Property = property;
        }

        [ExcludeFromCodeCoverage]
        protected OraDbLinkProperty(ref LocationInfo locationInfo, Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property)
            : base(ref locationInfo, false)
        {

            this.Property = property;
        }

        [ExcludeFromCodeCoverage]
        protected OraDbLinkProperty(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraDbLinkProperty(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node for a source location: passes true as isError and assigns no property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDbLinkProperty(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraDbLinkProperty(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DbLinkProperty;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Filling is delegated to the choice, which receives the slot by reference.
                    return this.Property.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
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
        public static Factory<OraDbLinkProperty, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A choice whose Kind is 0, such as the default argument, means keep the current Property;
        /// any other choice replaces it whole.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDbLinkProperty Copy(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property = default(Choice<OraConnectToClause, OraDbLinkAuthenticationClause>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var composite = OraEmit.Instance.CreateDbLinkProperty((property.Kind != 0) ? property : this.Property/*use current*/);
            TrackCopy(composite, trackerTokenSource);

            return composite;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The choice as a whole is passed through the replacer context before a new node is
            // emitted.
            return OraEmit.Instance.CreateDbLinkProperty(ctx.Apply(this.Property));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDbLinkProperty, Builder>
        {
            protected override OraDbLinkProperty CreateErrorNode(ref LocationInfo location)
            {
                return new OraDbLinkProperty(ref location);
            }

            protected override OraDbLinkProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDbLinkProperty(text);
            }

            public override Builder CreateBuilder(OraDbLinkProperty node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDbLinkProperty>
        {
            public override long Key
            {
                get
                {
                    return OraDbLinkProperty.uniqueKey;
                }
            }

            protected override void WriteChildren(OraDbLinkProperty node, SerializerContext ctx)
            {
                // The choice writes itself, and CreateObject reads it back with the matching
                // Choice Read method.
                node.Property.Serialize(ctx);
            }

            protected override OraDbLinkProperty CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a choice read from the stream is not
                // checked for a null Value.
                return new OraDbLinkProperty(Choice<OraConnectToClause, OraDbLinkAuthenticationClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDbLinkProperty>
        {
            public Builder(OraDbLinkProperty origin = null)
                : base(origin)
            {
                if (origin != null)
                {

                    // Starts from the origin's choice; no choice builder exists until
                    // PropertyBuilder is read.
                    this.property = origin.Property;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DbLinkProperty;
                }
            }


            ChoiceBuilder<OraConnectToClause, OraDbLinkAuthenticationClause> propertyBuilder;
            Choice<OraConnectToClause, OraDbLinkAuthenticationClause> property;

            public ChoiceBuilder<OraConnectToClause, OraDbLinkAuthenticationClause> PropertyBuilder
            {
                get
                {
                    // Created on first access from the current property and cached, so later edits
                    // go through this builder until Property is assigned again.
                    return this.propertyBuilder ?? (this.propertyBuilder = this.CreateChoiceBuilder(this.property));
                }
            }

            public Choice<OraConnectToClause, OraDbLinkAuthenticationClause> Property
            {
                get
                {
                    return this.property;
                }

                set
                {
                    // A choice without a Value is accepted only when an origin exists; BuildImpl
                    // then hands it to Copy, which keeps the origin's Property when the choice's
                    // Kind is 0.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "Property value can't be null.");
                    }

                    this.property = value;
                    SetModified();
                    // Dropping the choice builder makes the assigned value win at build time;
                    // otherwise BuildImpl would build from the old choice builder instead.
                    this.propertyBuilder = null;
                }
            }


            protected override OraDbLinkProperty BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Building the choice builder also stores its result in property, so later
                    // reads of Property return what was built.
                    return this.Origin.Copy((this.propertyBuilder != null) ? (this.property = this.propertyBuilder.Build()) : (this.property), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.DbLinkProperty((this.propertyBuilder != null) ? (this.property = this.propertyBuilder.Build()) : (this.property));
                    }

                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException for a missing member is converted by
                        // GetMissingMemberException and rethrown.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
