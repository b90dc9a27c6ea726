/*
 * Holds the default part of an accept option as a node with a keyword and a literal text, stored
 * in readonly fields. Validating constructors reject null members, and error constructors leave
 * both null. The nested Serializer writes and reads the keyword and then the text. Copy, Replace
 * and the nested Builder always make a new node through OrasEmit.Instance and never change an
 * existing one. The Builder can edit only the text, so the keyword comes from the origin when
 * copying or from the emitter when building fresh.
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
    public class OrasDefaultClause : OrasAcceptOption
    {
        // Members
        public readonly OrasKeyword Default;
        public readonly OrasLiteralExpr Text;

        // Constants
        public const string NodeName = "DefaultClause";

        // Factory
        private static NodeFactory factory;

        // Node Location
        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return OrasConstants.DefaultClause; }
        }

        // Constructors
        [ExcludeFromCodeCoverage]
        internal OrasDefaultClause(OrasKeyword @default, OrasLiteralExpr text)
            : this(MemberValidation(@default, text) ? @default : null, text, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword @default, OrasLiteralExpr text)
        {
            var argName = @default == null ? "Default"
                       : text == null ? "Text"
                       : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OrasDefaultClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Sets the members without checks. The Serializer constructs through here, and the int
        /// only separates this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasDefaultClause(OrasKeyword @default, OrasLiteralExpr text, int __filler)
            : base(0)
        {
            Default = @default;
            Text = text;
        }

        /// <summary>
        /// Like the validating constructor, but it also records a source location and passes
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasDefaultClause(OrasKeyword @default, OrasLiteralExpr text, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@default, text) ? @default : null, text) { }

        [ExcludeFromCodeCoverage]
        protected OrasDefaultClause(ref LocationInfo locationInfo, OrasKeyword @default, OrasLiteralExpr text)
            : base(ref locationInfo, false)
        {
            Default = @default;
            Text = text;
        }

        // IsError constructors
        [ExcludeFromCodeCoverage]
        protected OrasDefaultClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw atoms. Default and Text remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDefaultClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with isError true and no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDefaultClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        // Copy constructor
        [ExcludeFromCodeCoverage]
        protected OrasDefaultClause(PlainAtom node)
            : base(node) { }

        // Node implementation
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives the keyword and index 1 the literal, the same order the Serializer
            // uses. SlotCount must remain 2.
            if (index == 0) return slot.Fill(Default);
            if (index == 1) return slot.Fill(Text);

            // Reached for any index outside 0 and 1, for example 2.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        // Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OrasDefaultClause, Builder> Factory
        {
            // Lazily creates the factory and caches it for later callers.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Provides error nodes for a location or for raw atoms, and provides builders seeded from
        /// a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<OrasDefaultClause, Builder>
        {
            protected override OrasDefaultClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasDefaultClause(ref location);
            }

            protected override OrasDefaultClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasDefaultClause(text);
            }

            public override Builder CreateBuilder(OrasDefaultClause node)
            {
                return new Builder(node);
            }
        }

        // Copy
        [ExcludeFromCodeCoverage]
        public OrasDefaultClause Copy(
            /* New */ OrasLiteralExpr text = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always reused. A null text keeps the current Text, so Copy() gives a
            // new node with the same members before TrackCopy links it to the token source.
            var result = OrasEmit.Instance.CreateDefaultClause(Default, text ?? Text);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        // Substitution
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Reconstructs the clause from both children after the replacer context has applied
            // its substitutions.
            return (OrasEmit.Instance.CreateDefaultClause(
                (ctx.Apply(Default)), 
                (ctx.Apply(Text))));
        }

        // Serializer
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<OrasDefaultClause>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasDefaultClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Keyword first, then literal; this must match the Read order in CreateObject.
                ctx.Write<OrasKeyword>(node.Default);
                ctx.Write<OrasLiteralExpr>(node.Text);
            }

            protected override OrasDefaultClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so a null child read back is stored
                // rather than rejected.
                return new OrasDefaultClause(((OrasKeyword)(ctx.Read())), ((OrasLiteralExpr)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Serializer Key for this class. It is distinct from the keys of the other node classes
        /// shown.
        /// </summary>
        private const long uniqueKey = unchecked(639276724017947578L);

        /// <summary>
        /// Edits only the literal text. The keyword is never stored in the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasDefaultClause>
        {
            // Members
            private BaseBuilder.Member<OrasLiteralExpr> text;

            // Builder constructor
            public Builder(OrasDefaultClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's literal, so an unmodified build copies the same
                    // text.
                    text.Value = origin.Text;
                }
            }

            // Accessors
            public OrasLiteralExpr Text
            {
                get { return text.Value; }
                // Rejects null whether or not the builder has an origin.
                set { text.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Text value can't be null."), this); }
            }

            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches or creates a child builder for the text member through the factory. The
                // ref argument lets GetBuilder update the field itself.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref text);
            }

            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasLiteralExpr
            {
                text.SetBuilder(builder, this);
            }

            public MemberProxy<OrasLiteralExpr> GetTextSlot()
            {
                // Returns a proxy bound to the text field by reference, so edits through the proxy
                // land in this builder.
                return CreateMemberProxy<Builder, OrasLiteralExpr>(this, b => ref b.text);
            }

            // Node Type
            public override int TypeId
            {
                get { return OrasConstants.DefaultClause; }
            }

            // Build
            protected override OrasDefaultClause BuildImpl()
            {
                // With an origin, the build copies it, which keeps the origin's keyword and tracks
                // the copy under CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(text.GetValue(), CopyTrackerToken);
                try
                {
                    // A fresh build passes only the text and Comments to the emitter. A missing
                    // member's ArgumentNullException is turned into a missing-member error.
                    return OrasEmit.Instance.DefaultClause(text.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
