/*
 * Holds the prompt part of an accept option as a syntax node with a keyword and a literal text,
 * both in readonly fields. A node comes from one of three places: the validating constructors,
 * which reject null members; the error constructors, which leave both members null; or the nested
 * Serializer, which reads the two children back in the order it wrote them. Copy, Replace and the
 * nested Builder never change an existing node; each makes a new one through OrasEmit.Instance.
 * The lazily created NodeFactory supplies error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Immutable;

namespace Miberia.Ora.Script.Ast
{
    public class OrasAcceptPromptClause : OrasAcceptOption
    {
        // Members
        public readonly OrasKeyword Prompt;
        public readonly OrasLiteralExpr Text;

        // Constants
        public const string NodeName = "AcceptPromptClause";

        // Factory
        private static NodeFactory factory;

        // Node Location
        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return OrasConstants.AcceptPromptClause; }
        }

        // Constructors
        [ExcludeFromCodeCoverage]
        internal OrasAcceptPromptClause(OrasKeyword prompt, OrasLiteralExpr text)
            : this(MemberValidation(prompt, text) ? prompt : null, text, 0) { }

        /// <summary>
        /// This runs as an argument of the constructor chain, so a null member throws before the
        /// base constructor runs. It only returns true or throws, so the caller's ternary always
        /// passes prompt through. Members are checked in declaration order, so when both are null
        /// the exception names "Prompt".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword prompt, OrasLiteralExpr text)
        {
            var argName = prompt == null ? "Prompt"
                       : text == null ? "Text"
                       : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OrasAcceptPromptClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without null checks, and the Serializer builds through this path. The
        /// int argument only keeps this signature apart from the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAcceptPromptClause(OrasKeyword prompt, OrasLiteralExpr text, int __filler)
            : base(0)
        {
            Prompt = prompt;
            Text = text;
        }

        /// <summary>
        /// Validating form that also records a source location. It forwards to the location
        /// constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasAcceptPromptClause(OrasKeyword prompt, OrasLiteralExpr text, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(prompt, text) ? prompt : null, text) { }

        [ExcludeFromCodeCoverage]
        protected OrasAcceptPromptClause(ref LocationInfo locationInfo, OrasKeyword prompt, OrasLiteralExpr text)
            : base(ref locationInfo, false)
        {
            Prompt = prompt;
            Text = text;
        }

        // IsError constructors
        [ExcludeFromCodeCoverage]
        protected OrasAcceptPromptClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw atoms. Prompt and Text stay null, so code that walks an error
        /// node must allow for null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAcceptPromptClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only: it passes isError true and sets no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAcceptPromptClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        // Copy constructor
        [ExcludeFromCodeCoverage]
        protected OrasAcceptPromptClause(PlainAtom node)
            : base(node) { }

        // Node implementation
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows member order and serializer order: index 0 is the keyword and
            // index 1 is the literal. SlotCount must stay 2 to match.
            if (index == 0) return slot.Fill(Prompt);
            if (index == 1) return slot.Fill(Text);

            // Any other index, such as 2 or -1, ends here.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        // Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OrasAcceptPromptClause, Builder> Factory
        {
            // The factory is built on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes error nodes from a location or from raw atoms, and makes builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<OrasAcceptPromptClause, Builder>
        {
            protected override OrasAcceptPromptClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAcceptPromptClause(ref location);
            }

            protected override OrasAcceptPromptClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAcceptPromptClause(text);
            }

            public override Builder CreateBuilder(OrasAcceptPromptClause node)
            {
                return new Builder(node);
            }
        }

        // Copy
        [ExcludeFromCodeCoverage]
        public OrasAcceptPromptClause Copy(
            /* New */ OrasLiteralExpr text = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always kept. A null text argument falls back to the current Text, so
            // Copy() with no arguments gives a new node with the same two members. TrackCopy then
            // links the result to the optional token source.
            var result = OrasEmit.Instance.CreateAcceptPromptClause(Prompt, text ?? Text);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        // Substitution
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds a new clause after the replacer context has applied its substitutions to each
            // child.
            return (OrasEmit.Instance.CreateAcceptPromptClause(
                (ctx.Apply(Prompt)), 
                (ctx.Apply(Text))));
        }

        // Serializer
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OrasAcceptPromptClause>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasAcceptPromptClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This order must match the two Read calls in CreateObject: keyword first, then
                // literal.
                ctx.Write<OrasKeyword>(node.Prompt);
                ctx.Write<OrasLiteralExpr>(node.Text);
            }

            protected override OrasAcceptPromptClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so any child read back as null is stored
                // without an exception.
                return new OrasAcceptPromptClause(((OrasKeyword)(ctx.Read())), ((OrasLiteralExpr)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// The Serializer reports this constant as its Key. Each node class shown here has a
        /// different value.
        /// </summary>
        private const long uniqueKey = unchecked(639276724017945197L);

        /// <summary>
        /// The builder edits only Text and never holds the keyword. A build either copies the
        /// keyword from Origin or leaves the keyword to OrasEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAcceptPromptClause>
        {
            // Members
            private BaseBuilder.Member<OrasLiteralExpr> text;

            // Builder constructor
            public Builder(OrasAcceptPromptClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the text member from the origin, so a build that changes nothing
                    // copies the same literal.
                    text.Value = origin.Text;
                }
            }

            // Accessors
            public OrasLiteralExpr Text
            {
                get { return text.Value; }
                // Null is rejected even when the builder has an origin.
                set { text.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Text value can't be null."), this); }
            }

            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a child builder for the text member through the given factory.
                // The member is passed by ref so GetBuilder can update the field in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref text);
            }

            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasLiteralExpr
            {
                text.SetBuilder(builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetTextSlot()
            {
                // The proxy reaches the text field by reference, so callers can read or replace it
                // through the proxy.
                return CreateMemberProxy<Builder, OrasLiteralExpr>(this, b => ref b.text);
            }

            // Node Type
            public override int TypeId
            {
                get { return OrasConstants.AcceptPromptClause; }
            }

            // Build
            protected override OrasAcceptPromptClause BuildImpl()
            {
                // With an origin, the build is a copy, which keeps the origin's keyword and
                // records the copy under CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(text.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, only the text and the builder's Comments go to the
                    // emitter. An ArgumentNullException for an unset member becomes a
                    // missing-member error through GetMissingMemberException.
                    return OrasEmit.Instance.AcceptPromptClause(text.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
