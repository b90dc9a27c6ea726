/*
 * Defines the immutable syntax-tree node for a JavaScript class body, made of an opening brace, a
 * sequence of class members and a closing brace. New nodes come from one of three places:
 * constructors that reject null children, the serializer that writes and reads the three children
 * in a fixed order, or the nested Builder. The Builder edits the member sequence and then either
 * copies its origin node or asks JSEmit for a fresh node. Generic traversal reaches the children
 * through GetSlot at indices 0 to 2, which matches SlotCount. Copy and Replace both create their
 * results through JSEmit rather than calling a constructor directly.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    ///Represents a class body
    /// </summary>
    public class JSClassBody : JSCompound
    {
        /// <summary>
        /// The opening brace
        /// </summary>
        public readonly JSPunctuator Lbrace;

        /// <summary>
        /// The class members
        /// </summary>
        public readonly Sequence<JSClassMember> Members;

        /// <summary>
        /// The closing brace
        /// </summary>
        public readonly JSPunctuator Rbrace;

        /// <summary>
        /// The XML node name for the node 'ClassBody'
        /// </summary>
        public const string NodeName = "ClassBody";

        /// <summary>
        /// Filled by the Factory property on its first read and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Gets the factory for "JSClassBody" nodes.
        /// </summary>                
        [ExcludeFromCodeCoverage]
        public static new Factory<JSClassBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Serializable
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSClassBody, Builder>
        {
            /// <summary>
            /// Builds an error node that carries only a location, through the constructor that
            /// passes isError: true to the base.
            /// </summary>
            protected override JSClassBody CreateErrorNode(ref LocationInfo location)
                => new JSClassBody(ref location);

            /// <summary>
            /// Builds an error node from raw text atoms instead of parsed children.
            /// </summary>
            protected override JSClassBody CreateErrorNode(Sequence<PlainAtom> text)
                => new JSClassBody(text);

            public override Builder CreateBuilder(JSClassBody node)
                => new Builder(node);
        }

        /// <summary>
        /// Returned as the serializer's Key for this node type; JSClassExpr uses a different value.
        /// </summary>
        private const long uniqueKey = 637496684867122594L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSClassBody>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Lbrace, Members, Rbrace must match the read order in CreateObject,
            /// or deserialization assigns children to the wrong fields.
            /// </summary>
            protected override void WriteChildren(JSClassBody node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                node.Members.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }
            protected override JSClassBody CreateObject(SerializerContext ctx)
            {
                // Reads the children back in write order and passes the filler 0, which selects
                // the protected constructor that skips null validation.
                JSClassBody result = new JSClassBody(
                   (JSPunctuator)ctx.Read(),
                   Sequence<JSClassMember>.Read(ctx),
                   (JSPunctuator)ctx.Read(),
                   0
                );

                return result;
            }
        }
        #endregion Serializable

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs. It returns true or throws, so the conditional always passes
        /// lbrace through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSClassBody(JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace)
           : this(MemberValidation(lbrace, members, rbrace) ? lbrace : default, members, rbrace, 0) //First parameter will always be returned
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace)
        {
            // Checks run in field order, so only the first null child is reported. The parameter
            // name is the field name, for example "Members" when only the sequence is null.
            if (lbrace == null) throw new ArgumentNullException("Lbrace", "JSClassBody must not contain null members.");
            else if (members == null) throw new ArgumentNullException("Members", "JSClassBody must not contain null members.");
            else if (rbrace == null) throw new ArgumentNullException("Rbrace", "JSClassBody must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children with no null checks; the int parameter only separates this overload
        /// from the validating three-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSClassBody(JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace, int __filler)
           : base(0) //Independent Parameter __filler is just a garbage parameter for overload resolution
        {
            this.Lbrace = lbrace;
            this.Members = members;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it keeps the location and marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSClassBody(JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace, ref LocationInfo locationInfo)
           : this(ref locationInfo, MemberValidation(lbrace, members, rbrace) ? lbrace : default, members, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSClassBody(ref LocationInfo locationInfo, JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace)
           : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.Members = members;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected JSClassBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSClassBody(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSClassBody(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected JSClassBody(PlainAtom node) : base(node) { }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.ClassBody;
        /// <summary>
        /// Index 0 is the opening brace, 1 is the member sequence and 2 is the closing brace; the
        /// member sequence fills the slot itself instead of going through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return Members.Fill(ref slot);
                case 2: return slot.Fill(Rbrace);

                // Any index outside 0 to 2 throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #region Producers
        /// <summary>
        /// The braces are always taken from this node, and a null members argument keeps the
        /// current sequence. For example, Copy() with no arguments emits a node with the same three
        /// children and then records the copy through TrackCopy, with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSClassBody Copy(
      Sequence<JSClassMember> members = default(Sequence<JSClassMember>),
      ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSClassBody result = JSEmit.Instance.CreateClassBody(
               this.Lbrace,
               members ?? this.Members,
               Rbrace
            );
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Runs the replacer over each of the three children and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
              => JSEmit.Instance.CreateClassBody(
                   ctx.Apply(Lbrace),
                   ctx.Apply(Members),
                   ctx.Apply(Rbrace)
                );
        #endregion

        #region Builder
        /// <summary>
        /// Builds or edits "JSClassBody" nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSClassBody>
        {
            /// <summary>
            /// members holds a sequence assigned directly or taken from the origin, while
            /// membersBuilder is created only when MembersBuilder is first read.
            /// </summary>
            private Sequence<JSClassMember> members;
            private SequenceBuilder<JSClassMember> membersBuilder;

            public Builder(JSClassBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    members = origin.Members;
                }
            }

            public override int TypeId => JSConstants.ClassBody;

            /// <summary>
            /// On first access the sequence builder is seeded with the current members, so edits
            /// start from the origin's members when there is one.
            /// </summary>
            public SequenceBuilder<JSClassMember> MembersBuilder
                => membersBuilder ?? (membersBuilder = CreateSequenceBuilder<JSClassMember>(members));

            public Sequence<JSClassMember> Members
            {
                get => members;
                // Assigning Members discards any sequence builder so the assigned sequence is what
                // BuildImpl uses. It also marks the builder as modified.
                set
                {
                    members = value;
                    SetModified();
                    membersBuilder = null;
                }
            }

            /// <summary>
            /// A pending sequence builder takes priority over the members field. With an origin,
            /// the result is a copy that keeps the origin's braces; without one, JSEmit.ClassBody
            /// receives only the members and comments, and an ArgumentNullException is rethrown as
            /// a missing-member exception.
            /// </summary>
            protected override JSClassBody BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(membersBuilder?.Build() ?? members, CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.ClassBody(membersBuilder?.Build() ?? members, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
