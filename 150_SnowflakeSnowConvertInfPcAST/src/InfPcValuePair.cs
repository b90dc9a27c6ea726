/*
 * An immutable syntax node that pairs a required name literal and value literal with three
 * optional literals: comments, exec order and reverse assignment. ReadFrom turns the attributes of
 * one XML element into literals through InfPcEmit, and WriteTo writes them back as attributes,
 * leaving out any optional one that is absent. The five members keep one fixed order, Name, Value,
 * CommentsOpt, ExecOrder, ReverseAssignment, which GetSlot, Replace, the Serializer and the
 * Builder all follow. The Builder edits members of an existing node or assembles a new one, and
 * BuildImpl turns it back into a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Unicode;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Chars = System.Char;
using Strings = System.String;

using Compound = Zenletia.Common.AST.Compound;

using System.ComponentModel.Composition;

#pragma warning disable 0108, 0162, 1591

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Node values are set once by a constructor and never reassigned; changes go through Copy,
    /// Replace or Builder, which each create a new node.
    /// </summary>
    public class InfPcValuePair : InfPcCompound
    {
        public readonly InfPcLiteral Name;
        public readonly InfPcLiteral Value;
        /// <summary>
        /// Optional members use Option so that a missing attribute is stored as empty rather than
        /// null; WriteTo and GetSlot depend on that.
        /// </summary>
        public readonly Option<InfPcLiteral> CommentsOpt;
        public readonly Option<InfPcLiteral> ExecOrder;
        public readonly Option<InfPcLiteral> ReverseAssignment;

        public const string NodeName = "ValuePair";

        /// <summary>
        /// Expects the reader on a VALUEPAIR start tag and leaves it just past that element.
        /// Missing attributes stay null here and are passed on as they are.
        /// </summary>
        public static InfPcValuePair ReadFrom(XmlReader reader)
        {
            InfPcLiteral name = null;
            InfPcLiteral value = null;
            InfPcLiteral comments = null;
            InfPcLiteral execOrder = null;
            InfPcLiteral reverseAssignment = null;
            // Any attribute other than the five known names aborts the read with
            // InvalidOperationException, so a new attribute name must be added to this switch.
            for (int index = 0; index < reader.AttributeCount; index++)
            {
                reader.MoveToAttribute(index);
                // The literal is built before the attribute name is checked, so an unknown
                // attribute is still converted before the switch throws.
                InfPcLiteral literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = literal;
                        break;
                    case "VALUE":
                        value = literal;
                        break;
                    case "COMMENTS":
                        comments = literal;
                        break;
                    case "EXECORDER":
                        execOrder = literal;
                        break;
                    case "REVERSEASSIGNMENT":
                        reverseAssignment = literal;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // After the attribute loop the reader sits on the last attribute; returning to the
            // element is needed so IsEmptyElement and the following reads refer to the element
            // itself.
            reader.MoveToElement();
            // A self-closing element such as <VALUEPAIR NAME="a" VALUE="b"/> has no end tag, so a
            // single Read moves past it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return InfPcEmit.Instance.ValuePair(name, value,
                    (InfPcLiteral)(comments != null ? (Option<InfPcLiteral>)comments : Option<InfPcLiteral>.Empty),
                    (InfPcLiteral)(execOrder != null ? (Option<InfPcLiteral>)execOrder : Option<InfPcLiteral>.Empty),
                    (InfPcLiteral)(reverseAssignment != null ? (Option<InfPcLiteral>)reverseAssignment : Option<InfPcLiteral>.Empty));
            }
            // For <VALUEPAIR ...></VALUEPAIR> both tags are consumed; any child element or text
            // between them makes ReadEndElement throw XmlException.
            reader.ReadStartElement();
            reader.ReadEndElement();
            return InfPcEmit.Instance.ValuePair(name, value,
                (InfPcLiteral)(comments != null ? (Option<InfPcLiteral>)comments : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(execOrder != null ? (Option<InfPcLiteral>)execOrder : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(reverseAssignment != null ? (Option<InfPcLiteral>)reverseAssignment : Option<InfPcLiteral>.Empty));
        }

        /// <summary>
        /// NAME and VALUE are always written. Each optional attribute is written only when its
        /// Option holds a value, so a node with only comments set gives &lt;VALUEPAIR NAME=".."
        /// VALUE=".." COMMENTS=".."/&gt;.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("VALUEPAIR");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("VALUE", Value.Value.AsString());
            CommentsOpt.IfSome(comments => writer.WriteAttributeString("COMMENTS", comments.Value.AsString()));
            ExecOrder.IfSome(execOrder => writer.WriteAttributeString("EXECORDER", execOrder.Value.AsString()));
            ReverseAssignment.IfSome(reverseAssignment => writer.WriteAttributeString("REVERSEASSIGNMENT", reverseAssignment.Value.AsString()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validation runs inside the chained call, so a null name or value throws before any field
        /// is assigned; the trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcValuePair(
            InfPcLiteral name,
            InfPcLiteral value,
            Option<InfPcLiteral> commentsOpt,
            Option<InfPcLiteral> execOrder,
            Option<InfPcLiteral> reverseAssignment)
            : this(MemberValidation(name, value) ? name : null, value, commentsOpt, execOrder, reverseAssignment, 0)
        {
        }

        /// <summary>
        /// The coalescing chain names only the first null member, so if both are null the exception
        /// reports "Name". The method returns true whenever it does not throw, which lets it sit
        /// inside a constructor argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name,InfPcLiteral value)
        {
            string uninitializedMember = null
                ?? (name == null ? "Name" : null)
                ?? (value == null ? "Value" : null)
                ;
            if (uninitializedMember != null) { throw new ArgumentNullException(uninitializedMember, "InfPcValuePair must not contain null members."); }
            return true;
        }

        /// <summary>
        /// __filler only separates this signature from the internal one. This overload skips the
        /// null check, and Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcValuePair(
            InfPcLiteral name,
            InfPcLiteral value,
            Option<InfPcLiteral> commentsOpt,
            Option<InfPcLiteral> execOrder,
            Option<InfPcLiteral> reverseAssignment,
            int __filler)
        : base(0)
        {
            Name = name;
            Value = value;
            CommentsOpt = commentsOpt;
            ExecOrder = execOrder;
            ReverseAssignment = reverseAssignment;
        }

        /// <summary>
        /// Same null check as the overload without location, but it also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcValuePair(
            InfPcLiteral name,
            InfPcLiteral value,
            Option<InfPcLiteral> commentsOpt,
            Option<InfPcLiteral> execOrder,
            Option<InfPcLiteral> reverseAssignment,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, value) ? name : null, value, commentsOpt, execOrder, reverseAssignment)
        {
        }

        /// <summary>
        /// Passes false for the same flag that the isError overload forwards, so this builds a
        /// normal, non-error node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcValuePair(
            ref LocationInfo locationInfo,
            InfPcLiteral name,
            InfPcLiteral value,
            Option<InfPcLiteral> commentsOpt,
            Option<InfPcLiteral> execOrder,
            Option<InfPcLiteral> reverseAssignment)
        : base(ref locationInfo, false)
        {
            Name = name;
            Value = value;
            CommentsOpt = commentsOpt;
            ExecOrder = execOrder;
            ReverseAssignment = reverseAssignment;
        }
        
        /// <summary>
        /// Leaves every member at its default, meaning null literals and default Options, so
        /// callers of an error node must not expect Name or Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcValuePair(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it when parsing fails on text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcValuePair(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node marked with true for the error flag; NodeFactory uses it when only a location
        /// is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcValuePair(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcValuePair(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.ValuePair; } }

        /// <summary>
        /// Index 0 is Name, 1 is Value and 2 to 4 are the optional members, which fill the slot
        /// through their Option. Any other index throws, so this switch and SlotCount must change
        /// together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Value);
                case 2: return CommentsOpt.Fill(ref slot);
                case 3: return ExecOrder.Fill(ref slot);
                case 4: return ReverseAssignment.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcValuePair, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcValuePair, Builder>
        {
            protected override InfPcValuePair CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcValuePair(ref location);
            }

            protected override InfPcValuePair CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcValuePair(text);
            }

            /// <summary>
            /// The builder starts from the given node, so its members begin as copies of that
            /// node's members.
            /// </summary>
            public override Builder CreateBuilder(InfPcValuePair node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null name or value keeps the current one. The Option parameters are nullable so that
        /// "not passed" keeps the member while an explicit empty Option clears it; for example,
        /// Copy(execOrder: Option&lt;InfPcLiteral&gt;.Empty) keeps everything except the exec
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcValuePair Copy(InfPcLiteral name = null, InfPcLiteral value = null, Option<InfPcLiteral>? commentsOpt = null, Option<InfPcLiteral>? execOrder = null, Option<InfPcLiteral>? reverseAssignment = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            InfPcValuePair copy = InfPcEmit.Instance.CreateValuePair(name ?? Name, value ?? Value, commentsOpt.HasValue ? commentsOpt.Value : CommentsOpt, execOrder.HasValue ? execOrder.Value : ExecOrder, reverseAssignment.HasValue ? reverseAssignment.Value : ReverseAssignment);
            // Links the new node to this one through the tracker token source, if one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, optional ones included, goes through the replacer context, and the
            // result is always a new node.
            return InfPcEmit.Instance.CreateValuePair(ctx.Apply(Name), ctx.Apply(Value), ctx.Apply(CommentsOpt), ctx.Apply(ExecOrder), ctx.Apply(ReverseAssignment));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcValuePair>
        {
            /// <summary>
            /// The constant key ties serialized data to this node type, so changing it breaks
            /// reading data written earlier.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, since the
            /// values are read back by position.
            /// </summary>
            protected override void WriteChildren(InfPcValuePair node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Value);
                node.CommentsOpt.Serialize(ctx);
                node.ExecOrder.Serialize(ctx);
                node.ReverseAssignment.Serialize(ctx);
            }

            protected override InfPcValuePair CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a stream holding null literals gives a node
                // with null members instead of an exception.
                return new InfPcValuePair((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276723730921123L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcValuePair>
        {
            /// <summary>
            /// An optional member of the origin is copied only when present, so absent ones stay
            /// unset in the builder.
            /// </summary>
            public Builder(InfPcValuePair origin = null)
            : base(origin)
            {
                if(origin != null)
                {
                    name.Value = origin.Name;
                    value.Value = origin.Value;
                    if (origin.CommentsOpt.HasValue) { commentsOpt.Value = origin.CommentsOpt.Value; }
                    if (origin.ExecOrder.HasValue) { execOrder.Value = origin.ExecOrder.Value; }
                    if (origin.ReverseAssignment.HasValue) { reverseAssignment.Value = origin.ReverseAssignment.Value; }
                }
            }

            public override int TypeId { get { return InfPcConstants.ValuePair; } }

            private BaseBuilder.Member<InfPcLiteral> name;
            private BaseBuilder.Member<InfPcLiteral> value;
            private BaseBuilder.Member<InfPcLiteral> commentsOpt;
            private BaseBuilder.Member<InfPcLiteral> execOrder;
            private BaseBuilder.Member<InfPcLiteral> reverseAssignment;

            /// <summary>
            /// Name and Value setters reject null with ArgumentNullException, while the setters of
            /// the three optional members accept null.
            /// </summary>
            public InfPcLiteral Name { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); } }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { name.SetBuilder(builder, this); }
            /// <summary>
            /// The proxy reads and writes the builder's own name field by reference, so edits
            /// through it change this builder.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot() { return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.name); }
            public InfPcLiteral Value { get { return value.Value; } set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); } }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref value); }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { value.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetValueSlot() { return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.value); }
            public InfPcLiteral CommentsOpt { get { return commentsOpt.Value; } set { commentsOpt.SetValue(value, this); } }
            public TBuilder GetCommentsOptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref commentsOpt); }
            public void SetCommentsOptBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { commentsOpt.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetCommentsOptSlot() { return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.commentsOpt); }
            public InfPcLiteral ExecOrder { get { return execOrder.Value; } set { execOrder.SetValue(value, this); } }
            public TBuilder GetExecOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref execOrder); }
            public void SetExecOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { execOrder.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetExecOrderSlot() { return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.execOrder); }
            public InfPcLiteral ReverseAssignment { get { return reverseAssignment.Value; } set { reverseAssignment.SetValue(value, this); } }
            public TBuilder GetReverseAssignmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref reverseAssignment); }
            public void SetReverseAssignmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { reverseAssignment.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetReverseAssignmentSlot() { return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.reverseAssignment); }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so copy tracking is kept; otherwise
            /// a fresh node is emitted. For each optional member, a nested builder's result takes
            /// precedence over the stored value.
            /// </summary>
            protected override InfPcValuePair BuildImpl()
            {
                if (Origin != null)
                {
                    // This path is outside the try block, so its exceptions reach the caller
                    // unchanged.
                    return Origin.Copy(name.GetValue(), value.GetValue(), Option.New(commentsOpt.Builder?.Build() ?? commentsOpt.Value), Option.New(execOrder.Builder?.Build() ?? execOrder.Value), Option.New(reverseAssignment.Builder?.Build() ?? reverseAssignment.Value), base.CopyTrackerToken);
                }
                try
                {
                    return InfPcEmit.Instance.ValuePair(name.GetValue(), value.GetValue(), commentsOpt.Builder?.Build() ?? commentsOpt.Value, execOrder.Builder?.Build() ?? execOrder.Value, reverseAssignment.Builder?.Build() ?? reverseAssignment.Value);
                }
                catch (ArgumentNullException e)
                {
                    // A null member caught from the emitter is reported through the base class's
                    // missing-member exception instead of the raw ArgumentNullException.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
