/*
 * Reads and writes a target index node as XML and holds it as an immutable AST node with a
 * required name, an optional unique flag, an optional description and an ordered list of field
 * children. ReadFrom parses the attributes and children and builds the node through InfPcEmit.
 * WriteTo emits the same attribute and child names, so its output can be read back by ReadFrom.
 * The slot accessors, Copy, Replace, the MEF-exported Serializer and the nested Builder all handle
 * the four members in the same order: Name, Unique, Description, TargetIndexFields. Rebuilding
 * through Copy or Builder passes the result through InfPcEmit again rather than changing the node
 * in place.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcTargetIndex: InfPcCompound
    {
        /// <summary>
        /// Name is the only required literal; Unique and Description are optional attributes, and
        /// TargetIndexFields keeps the children in document order.
        /// </summary>
        public readonly InfPcLiteral
            Name;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral>
            Unique;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral>
            Description;
        public readonly Zenletia.Common.AST.Sequence<InfPcNamedElement>
            TargetIndexFields;

        public const string NodeName = "TargetIndex";
        /// <summary>
        /// Created on first use by the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the identity of this node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723730890545L;

        /// <summary>
        /// Expects the reader on the start tag of the element. It leaves the reader just past that
        /// element, either after the empty tag or after the end tag.
        /// </summary>
        public static InfPcTargetIndex ReadFrom(XmlReader reader)
        {
            InfPcLiteral? name = default;
            InfPcLiteral? unique = default;
            InfPcLiteral? description = default;
            
            // Each attribute is turned into a literal before its name is checked, so an unknown
            // attribute is still converted before the exception is thrown. A missing NAME leaves
            // name null, and the null-forgiving operator below does not stop that null from being
            // passed on.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "UNIQUE":
                        unique = value;
                        break;
                    case "DESCRIPTION":
                        description = value;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            
            // The attribute loop left the reader on an attribute node. It has to go back to the
            // element before IsEmptyElement can report on the element itself.
            reader.MoveToElement();
            // A self-closing tag has no end tag, so a single Read steps past it, ReadEndElement is
            // not called, and the node gets an empty field list.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return InfPcEmit.Instance.TargetIndex(
                    name!,
                    unique,
                    description,
                    Array.Empty<InfPcNamedElement>());
            }
            // Moves from the start tag to its first child node.
            reader.Read();
            
            var localtargetIndexFields = new List<InfPcNamedElement>();
            
            // Whitespace, comments and other non-element nodes are skipped.
            // InfPcNamedElement.ReadFrom has to leave the reader after its child, or the loop
            // would meet the same element again.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                
                switch (reader.Name)
                {
                    case "TARGETINDEXFIELD":
                        localtargetIndexFields.Add(InfPcNamedElement.ReadFrom(reader));
                        break;
                    default:
                        // Any child other than TARGETINDEXFIELD stops the parse, so unknown
                        // content is never dropped without notice.
                        throw new InvalidOperationException("Unexpected element " + reader.Name);              
                }
            }
            // Consumes the closing tag so the caller's reader continues after this element.
            reader.ReadEndElement();
            
            return InfPcEmit.Instance.TargetIndex(
                name!,
                unique,
                description,
                localtargetIndexFields.ToArray());
        }

        /// <summary>
        /// Writes the attributes in the order NAME, UNIQUE, DESCRIPTION. An optional attribute
        /// appears only when its Option holds a value, which matches ReadFrom treating an absent
        /// attribute as no value.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("TARGETINDEX");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            Unique.IfSome(value =>
            {
                writer.WriteAttributeString("UNIQUE", value.Value.AsString());
            });
            Description.IfSome(value =>
            {
                writer.WriteAttributeString("DESCRIPTION", value.Value.AsString());
            });
            
            foreach (var element in TargetIndexFields)
            {
                // Each field is written under the child name that ReadFrom dispatches on.
                element.WriteAs(writer, "TARGETINDEXFIELD");
            }
            writer.WriteEndElement();
        }
        #region catded
        /// <summary>
        /// Validates before chaining because a constructor initializer cannot run statements.
        /// MemberValidation either throws or returns true, so the ternary always passes name
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTargetIndex(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> unique, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields)
        : this(MemberValidation(name, targetIndexFields) ? name : null, unique, description, targetIndexFields, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields)
        {
            // Name is checked first. When both Name and TargetIndexFields are null the exception
            // names "Name". The Options are not checked here.
            var missingMember = (name == null) ? "Name" : ((targetIndexFields == null) ? "TargetIndexFields" : null);
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "InfPcTargetIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only sets this overload apart from the validating one. It
        /// assigns the members without any null checks; Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTargetIndex(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> unique, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields, int __filler)
        : base(0)
        {
            Name = name;
            Unique = unique;
            Description = description;
            TargetIndexFields = targetIndexFields;
        }

        /// <summary>
        /// Same validation as the overload without a location, but it attaches the given source
        /// location and is built as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcTargetIndex(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> unique, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name, targetIndexFields) ? name : null, unique, description, targetIndexFields) {}

        [ExcludeFromCodeCoverage]
        protected InfPcTargetIndex(ref Zenletia.Common.AST.LocationInfo locationInfo, InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> unique, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields)
        : base(ref locationInfo, false)
        {
            Name = name;
            Unique = unique;
            Description = description;
            TargetIndexFields = targetIndexFields;
        }

        /// <summary>
        /// Builds a node with a location but no members, marked with the given error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcTargetIndex(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error-node overloads used by NodeFactory and related code. They build a node from raw
        /// text, an atom or a location alone, so none of the four members is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTargetIndex(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal InfPcTargetIndex(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected InfPcTargetIndex(Zenletia.Common.AST.PlainAtom node)
        : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return InfPcConstants.TargetIndex;
            }
        }

        /// <summary>
        /// Index 0 is Name, 1 Unique, 2 Description and 3 TargetIndexFields, matching SlotCount of
        /// 4. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return Unique.Fill(ref slot);
                case 2:
                    return Description.Fill(ref slot);
                case 3:
                    return TargetIndexFields.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcTargetIndex, InfPcTargetIndex.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on the first read and returns the same one afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <returns>A copy of this node with the specified slot modifications.</returns>
        [ExcludeFromCodeCoverage]
        public InfPcTargetIndex Copy(InfPcLiteral? name = null, Option<InfPcLiteral>? unique = null, Option<InfPcLiteral>? description = null, Sequence<InfPcNamedElement> targetIndexFields = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null in name or targetIndexFields keeps the current member. For the Options, the
            // nullable wrapper tells the cases apart: leaving unique null keeps Unique, while
            // passing an Option with no value clears it. The result is built by CreateTargetIndex,
            // and TrackCopy links it to this node.
            var duplicate = InfPcEmit.Instance.CreateTargetIndex(name ?? Name, unique.HasValue ? unique.Value : Unique, description.HasValue ? description.Value : Description, targetIndexFields ?? TargetIndexFields);
            this.TrackCopy(duplicate, trackerTokenSource);
            return duplicate;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each member in slot order and builds a new node from the
            // results.
            return InfPcEmit.Instance.CreateTargetIndex(ctx.Apply(Name), ctx.Apply(Unique), ctx.Apply(Description), ctx.Apply(TargetIndexFields));
        }
        #endregion
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<InfPcTargetIndex, InfPcTargetIndex.Builder>
        {
            /// <summary>
            /// Lets the shared factory build error nodes and builders for this type without
            /// reaching the protected constructors itself.
            /// </summary>
            protected override InfPcTargetIndex CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcTargetIndex(ref location);
            }

            protected override InfPcTargetIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcTargetIndex(text);
            }

            public override InfPcTargetIndex.Builder CreateBuilder(InfPcTargetIndex node)
            {
                return new InfPcTargetIndex.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets the composition container find this delegate as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<InfPcTargetIndex>
        {
        
            /// <summary>
            /// A unique key representing this Serializer.
            /// </summary>
            public override long Key 
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping two lines here
            /// without changing CreateObject would read one member's data into another.
            /// </summary>
            protected override void WriteChildren(InfPcTargetIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<InfPcLiteral>(node.Name);
                node.Unique.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.TargetIndexFields.Serialize(ctx);
            }

            protected override InfPcTargetIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation.
                return new InfPcTargetIndex((InfPcLiteral)ctx.Read(), Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcNamedElement>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: Zenletia.Common.AST.CompoundBuilder<InfPcTargetIndex>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> name;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> unique;
            private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> description;
            private Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields;
            private Zenletia.Common.AST.SequenceBuilder<InfPcNamedElement> targetIndexFieldsBuilder;

            /// <summary>
            /// With no origin the builder starts empty. With an origin, Unique and Description are
            /// copied only when they hold a value, so an absent Option leaves that member unset.
            /// The field sequence is copied, but its sequence builder is created only when first
            /// asked for.
            /// </summary>
            public Builder(InfPcTargetIndex origin = null)
            : base(origin)
            {
                var origin2 = origin;
                if (origin2 != null)
                {
                    this.name.Value = origin2.Name;
                    bool hasValue = origin2.Unique.HasValue;
                    if (hasValue)
                    {
                        this.unique.Value = origin2.Unique.Value;
                    }
                    bool hasValue2 = origin2.Description.HasValue;
                    if (hasValue2)
                    {
                        this.description.Value = origin2.Description.Value;
                    }
                    this.targetIndexFields = origin2.TargetIndexFields;
                }
            }

            public override int TypeId
            {
                get
                {
                    return InfPcConstants.TargetIndex;
                }
            }

            public InfPcLiteral Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Name rejects null at once. The Unique and Description setters below accept
                    // null.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands out a nested builder for Name through the base builder, so changes to that
            /// builder reach Name when BuildImpl runs.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfPcLiteral
            where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfPcLiteral
            {
                this.name.SetBuilder((IAstBuilder<InfPcLiteral>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own name
                // member rather than a copy of it.
                return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.name);
            }

            public InfPcLiteral Unique
            {
                get
                {
                    return this.unique.Value;
                }
                set
                {
                    this.unique.SetValue(value, this);
                }
            }

            public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfPcLiteral
            where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.unique);
            }

            public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfPcLiteral
            {
                this.unique.SetBuilder((IAstBuilder<InfPcLiteral>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetUniqueSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.unique);
            }

            public InfPcLiteral Description
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfPcLiteral
            where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfPcLiteral
            {
                this.description.SetBuilder((IAstBuilder<InfPcLiteral>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.description);
            }

            public Zenletia.Common.AST.SequenceBuilder<InfPcNamedElement> TargetIndexFieldsBuilder
            {
                get
                {
                    // Created on first access from the current sequence. BuildImpl prefers its
                    // output over the plain targetIndexFields.
                    return this.targetIndexFieldsBuilder ?? (this.targetIndexFieldsBuilder = base.CreateSequenceBuilder<InfPcNamedElement>(this.targetIndexFields));
                }
            }

            public Zenletia.Common.AST.Sequence<InfPcNamedElement> TargetIndexFields
            {
                get
                {
                    return this.targetIndexFields;
                }
                set
                {
                    // A new sequence discards the old sequence builder. Otherwise BuildImpl would
                    // build from the stale builder and ignore the value assigned here.
                    this.targetIndexFields = value;
                    base.SetModified();
                    this.targetIndexFieldsBuilder = null;
                }
            }

            /// <summary>
            /// For each optional member a nested builder, if one was set, wins over the stored
            /// value. With an origin the result goes through Copy and passes the CopyTrackerToken
            /// so the copy is linked to the origin. Both Options are always passed with HasValue
            /// set, so Copy takes the builder's values instead of keeping the origin's.
            /// </summary>
            protected override InfPcTargetIndex BuildImpl()
            {
                var origin = base.Origin;
                if (origin != null)
                {
                    return origin.Copy(this.name.GetValue(), new Option<InfPcLiteral>?(Zenletia.Common.AST.Option.New<InfPcLiteral>(this.unique.Builder?.Build() ?? this.unique.Value)), new Option<InfPcLiteral>?(Zenletia.Common.AST.Option.New<InfPcLiteral>(this.description.Builder?.Build() ?? this.description.Value)), this.targetIndexFieldsBuilder?.Build() ?? this.targetIndexFields, base.CopyTrackerToken);
                }
                InfPcTargetIndex result;
                try
                {
                    // Without an origin the node is built from scratch. An ArgumentNullException
                    // thrown while building is caught and replaced by the exception that
                    // GetMissingMemberException returns.
                    result = InfPcEmit.Instance.TargetIndex(this.name.GetValue(), this.unique.Builder?.Build() ?? this.unique.Value, this.description.Builder?.Build() ?? this.description.Value, this.targetIndexFieldsBuilder?.Build() ?? this.targetIndexFields);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
                return result;
            }
        }
    }
}
