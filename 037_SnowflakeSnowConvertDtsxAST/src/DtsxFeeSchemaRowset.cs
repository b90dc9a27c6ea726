/*
 * Represents a for-each enumerator data element as an immutable AST node holding a connection
 * literal, a schema literal and a list of restrictions. ReadFrom parses it from XML, taking
 * Restriction children plus the required Connection and Schema attributes, and WriteTo writes it
 * back under the element name FEESchemaRowset. GetSlot, the binary Serializer, Copy and Replace
 * all use the same member order: restrictions, then connection, then schema. New nodes come from
 * DtsxEmit, either directly or through the nested Builder, and the validating constructors reject
 * null members before any field is set.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxFeeSchemaRowset : DtsxBaseForEachEnumeratorObjectDataElement
    {
        public const string NodeName = "FeeSchemaRowset";
        /// <summary>
        /// Restriction children in document order; the validating constructors reject null, but the
        /// sequence may be empty when the element has no Restriction children.
        /// </summary>
        public readonly Sequence<DtsxRestriction> Restrictions;
        public readonly DtsxLiteral Connection;
        public readonly DtsxLiteral Schema;

        /// <summary>
        /// Reads a DtsxFeeSchemaRowset node from the specified XML element.
        /// </summary>
        /// <param name="element">The XML element.</param>
        /// <returns>The DtsxFeeSchemaRowset node.</returns>
        public static DtsxFeeSchemaRowset ReadFrom(XElement element)
        {
            // Collects every direct Restriction child in document order, so an element with none
            // yields an empty array; restrictions are optional, while both attributes below are
            // mandatory.
            var restrictions = element.Elements("Restriction").Select(DtsxRestriction.ReadFrom).ToArray();
            // A missing Connection attribute makes the ?. chain yield null, and the ?? turns that
            // into an InvalidOperationException; an attribute that is present but empty still
            // becomes a literal.
            var connection = element.Attribute("Connection")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                             ?? throw new InvalidOperationException("Connection attribute is required");
            var schema = element.Attribute("Schema")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? throw new InvalidOperationException("Schema attribute is required");
            // The factory takes connection and schema before restrictions, while the constructors
            // take restrictions first.
            return DtsxEmit.Instance.FeeSchemaRowset(connection, schema, restrictions);
        }

        /// <summary>
        /// Writes the node to XML.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        public override void WriteTo(XmlWriter writer)
        {
            // Attributes are written before the child restrictions because XmlWriter cannot add
            // attributes to an element once its content has started.
            writer.WriteStartElement("FEESchemaRowset");
            writer.WriteAttributeString("Connection", this.Connection.Value.AsString());
            writer.WriteAttributeString("Schema", this.Schema.Value.AsString());
            // Each restriction writes its own element, nested inside this one, in sequence order.
            foreach (var item in this.Restrictions)
            {
                item.WriteTo(writer);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null members are rejected
        /// before the base constructor runs; it either throws or returns true, so the conditional
        /// always passes restrictions through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeSchemaRowset(Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema) : this((DtsxFeeSchemaRowset.MemberValidation(restrictions, connection, schema) ? restrictions : null), connection, schema, 0) { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one; with both
        /// Connection and Schema null, for example, the exception names Connection.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema)
        {
            string pszParamName;
            if (restrictions == null) pszParamName = "Restrictions";
            else if (connection == null) pszParamName = "Connection";
            else if (schema == null) pszParamName = "Schema";
            else pszParamName = null;
            if (pszParamName != null)
                throw new ArgumentNullException(pszParamName, "DtsxFeeSchemaRowset must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor that only assigns fields; the int parameter just gives it a
        /// signature distinct from the three-argument internal constructor. The Serializer calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeSchemaRowset(Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema, int __filler) : base(0)
        {
            this.Restrictions = restrictions;
            this.Connection = connection;
            this.Schema = schema;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeSchemaRowset(Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema, ref LocationInfo locationInfo) : this(ref locationInfo, (DtsxFeeSchemaRowset.MemberValidation(restrictions, connection, schema) ? restrictions : null), connection, schema) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFeeSchemaRowset(ref LocationInfo locationInfo, Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema) : base(ref locationInfo, false)
        {
            this.Restrictions = restrictions;
            this.Connection = connection;
            this.Schema = schema;
        }

        /// <summary>
        /// These remaining constructors go straight to the base and never assign the three readonly
        /// members, so Restrictions, Connection and Schema are null on such nodes; NodeFactory
        /// builds error nodes through two of them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeSchemaRowset(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeSchemaRowset(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeSchemaRowset(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected DtsxFeeSchemaRowset(PlainAtom node) : base(node) { }

        /// <summary>
        /// Type identifier reported to the AST base; the Builder's TypeId returns the same
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.FeeSchemaRowset;
            }
        }

        /// <summary>
        /// Exposes children by position: 0 is the restrictions sequence, 1 is Connection and 2 is
        /// Schema. Any other index throws, and SlotCount has to stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Restrictions.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Connection);
                case 2:
                    return slot.Fill(this.Schema);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from existing
        /// nodes; it is reached through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxFeeSchemaRowset, DtsxFeeSchemaRowset.Builder>
        {
            protected override DtsxFeeSchemaRowset CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxFeeSchemaRowset(ref location);
            }

            protected override DtsxFeeSchemaRowset CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxFeeSchemaRowset(text);
            }

            public override DtsxFeeSchemaRowset.Builder CreateBuilder(DtsxFeeSchemaRowset node)
            {
                return new DtsxFeeSchemaRowset.Builder(node);
            }

        }

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxFeeSchemaRowset, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument keeps the current member, so Copy() duplicates the node and
        /// Copy(connection: c) replaces only Connection; because null means keep, this cannot clear
        /// a member. The new node is then passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeSchemaRowset Copy(Sequence<DtsxRestriction> restrictions = null, DtsxLiteral connection = null, DtsxLiteral schema = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DtsxEmit.Instance.CreateFeeSchemaRowset((restrictions ?? this.Restrictions), (connection ?? this.Connection), (schema ?? this.Schema));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from whatever the context returns for each of the three members, in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateFeeSchemaRowset(ctx.Apply(this.Restrictions), ctx.Apply(this.Connection), ctx.Apply(this.Schema));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxFeeSchemaRowset>
        {
            public override long Key
            {
                get
                {
                    return DtsxFeeSchemaRowset.uniqueKey;
                }
            }

            /// <summary>
            /// Writes restrictions, then Connection, then Schema; CreateObject reads them back in
            /// the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(DtsxFeeSchemaRowset node, SerializerContext ctx)
            {
                node.Restrictions.Serialize(ctx);
                ctx.Write(node.Connection);
                ctx.Write(node.Schema);
            }

            /// <summary>
            /// Uses the unchecked constructor, so whatever the stream yields is assigned without
            /// null checks.
            /// </summary>
            protected override DtsxFeeSchemaRowset CreateObject(SerializerContext ctx)
            {
                return new DtsxFeeSchemaRowset(Sequence<DtsxRestriction>.Read(ctx), (DtsxLiteral

                )ctx.Read(), (DtsxLiteral

                )ctx.Read(), 0);
            }

        }

        /// <summary>
        /// Key that the Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910205018L;

        /// <summary>
        /// Mutable builder that starts empty or from an existing node, lets each member be replaced
        /// directly or through a nested builder, and produces a new node in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxFeeSchemaRowset>
        {
            public Builder(DtsxFeeSchemaRowset origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.restrictions = origin.Restrictions;
                    this.connection.Value = origin.Connection;
                    this.schema.Value = origin.Schema;
                }
            }

            public override int TypeId
            {
                get
                {
                    return DtsxConstants.FeeSchemaRowset;
                }
            }

            /// <summary>
            /// Plain sequence value, used at build time only when no RestrictionsBuilder has been
            /// created.
            /// </summary>
            private Sequence<DtsxRestriction> restrictions;

            private Zenletia.Common.AST.SequenceBuilder<DtsxRestriction> restrictionsBuilder;
            /// <summary>
            /// Created lazily from the current restrictions the first time it is read; once it
            /// exists, BuildImpl builds restrictions from it instead of from the restrictions
            /// field.
            /// </summary>
            public SequenceBuilder<DtsxRestriction> RestrictionsBuilder
            {
                get
                {
                    return this.restrictionsBuilder ?? (this.restrictionsBuilder = this.CreateSequenceBuilder(this.restrictions));
                }
            }

            public Sequence<DtsxRestriction> Restrictions
            {
                get
                {
                    return this.restrictions;
                }
                // Assigning a sequence discards any existing sequence builder, so edits made
                // through an earlier builder reference no longer affect the result.
                set
                {
                    this.restrictions = value;
                    this.SetModified();
                    this.restrictionsBuilder = null;
                }
            }

            private Member<DtsxLiteral>

            connection;

            public DtsxLiteral Connection
            {
                get
                {
                    return this.connection.Value;
                }
                set
                {
                    // Null is rejected here; a Connection that was never set only shows up when
                    // building.
                    this.connection.SetValue(value ?? throw new ArgumentNullException("value", "Connection value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with a reference to the connection member, so a
            /// nested builder can stand in for the value.
            /// </summary>
            public TBuilder GetConnectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.connection);
            }

            public void SetConnectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.connection.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral>

            GetConnectionSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's connection
                // field in place.
                return CreateMemberProxy(this, member => ref member.connection);
            }

            private Member<DtsxLiteral>

            schema;

            public DtsxLiteral Schema
            {
                get
                {
                    return this.schema.Value;
                }
                set
                {
                    this.schema.SetValue(value ?? throw new ArgumentNullException("value", "Schema value can't be null."), this);
                }
            }

            public TBuilder GetSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.schema);
            }

            public void SetSchemaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.schema.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral>

            GetSchemaSlot()
            {
                return CreateMemberProxy(this, member => ref member.schema);
            }

            /// <summary>
            /// With an origin, the result is a Copy of it, so any member that comes back null falls
            /// back to the origin's value. Without one, a fresh node is emitted, and an
            /// ArgumentNullException from a missing member is rethrown as the base's missing-member
            /// exception.
            /// </summary>
            protected override DtsxFeeSchemaRowset BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The restrictions builder takes precedence over the restrictions field once
                    // it has been created.
                    var retValue = this.Origin.Copy((this.restrictionsBuilder?.Build() ?? this.restrictions), this.connection.GetValue(), this.schema.GetValue(), this.CopyTrackerToken);
                    return retValue;
                }
                else
                {
                    try
                    {
                        var retValue = DtsxEmit.Instance.FeeSchemaRowset(this.connection.GetValue(), this.schema.GetValue(), (this.restrictionsBuilder?.Build() ?? this.restrictions));
                        return retValue;
                    }
                    catch (ArgumentNullException e)
                    {
                        throw base.GetMissingMemberException(e);
                    }
                }
            }

        }
    }

}
