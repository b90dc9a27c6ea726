/*
 * Represents the second NOTIFY parameter as a node with a required keyword and an optional
 * literal. Constructors that take members run MemberValidation while their arguments are
 * evaluated, so a null keyword throws ArgumentNullException before the base constructor runs.
 * Slots, serializer order and Replace all follow the same keyword-then-literal order. The Builder
 * tracks only the literal, so Copy and the origin path always keep the existing keyword.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;
    #pragma warning disable CS0108, CS0114, CS0169, CS1998, CS0660, CS0661, CS0618

    #pragma warning restore CS0108, CS0114, CS0169, CS1998, CS0660, CS0661, CS0618
    public class TdsNotifyParameter : TdsCompound
    {

        /// <summary>
        /// Required. The validating constructors reject null here.
        /// </summary>
        public TdsKeyword NotifySecondKeywordParameter;
        public Option<TdsLiteral> LiteralParameter;
        public const string NodeName = "NotifyParameter";
        private static TdsNotifyParameter.NodeFactory factory;
        private const long uniqueKey = 639276723738665464L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes the
        /// keyword on and its null branch is never taken.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsNotifyParameter(TdsKeyword notifySecondKeywordParameter, Option<TdsLiteral> literalParameter)
        : 
            this(MemberValidation(notifySecondKeywordParameter)? notifySecondKeywordParameter: null, literalParameter, 0)
        {
        }

        /// <summary>
        /// The exception names "NotifySecondKeywordParameter" as the missing member.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword notifySecondKeywordParameter)
        {
            string nullMember = notifySecondKeywordParameter == null ? "NotifySecondKeywordParameter" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdsNotifyParameter must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Does not validate. Serializer.CreateObject uses this overload, so deserialized nodes
        /// skip the null check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotifyParameter(
            TdsKeyword notifySecondKeywordParameter,
            Option<TdsLiteral> literalParameter,
            int __filler)
        : 
            base(0)
        {
            this.NotifySecondKeywordParameter = notifySecondKeywordParameter;
            this.LiteralParameter = literalParameter;
        }

        /// <summary>
        /// Validates like the first constructor, then forwards with the location moved to the
        /// front.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsNotifyParameter(TdsKeyword notifySecondKeywordParameter, Option<TdsLiteral> literalParameter, ref LocationInfo locationInfo)
        : 
            this(ref locationInfo, MemberValidation(notifySecondKeywordParameter)? notifySecondKeywordParameter: null, literalParameter)
        {
        }

        /// <summary>
        /// Passes isError false, marking this as a normal, non-error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotifyParameter(
            ref LocationInfo locationInfo,
            TdsKeyword notifySecondKeywordParameter,
            Option<TdsLiteral> literalParameter)
        : 
            base(ref locationInfo, false)
        {
            this.NotifySecondKeywordParameter = notifySecondKeywordParameter;
            this.LiteralParameter = literalParameter;
        }

        /// <summary>
        /// Error-node constructor. Both members are left unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotifyParameter(ref LocationInfo locationInfo, bool isError)
        : 
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node used by NodeFactory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsNotifyParameter(Sequence<PlainAtom> text)
        : 
            base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with isError true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsNotifyParameter(ref LocationInfo locationInfo)
        : 
            base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotifyParameter(PlainAtom node)
        : 
            base(node)
        {
        }

        /// <summary>
        /// Must equal Builder.TypeId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.NotifyParameter;
            }
        }

        /// <summary>
        /// Index 0 is the required keyword and index 1 is the optional literal. Any other index
        /// throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.NotifySecondKeywordParameter);
            }

            if (index == 1)
            {
                return this.LiteralParameter.Fill(ref slot);
            }

            throw new global::System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the two indexes GetSlot accepts.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<TdsNotifyParameter, TdsNotifyParameter.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the literal can change: null keeps the current one, and any Option, including an
        /// empty one, replaces it. The keyword is always copied over.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsNotifyParameter Copy(Option<TdsLiteral>? literalParameter = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsNotifyParameter newNode = TdsEmit.Instance.CreateNotifyParameter(this.NotifySecondKeywordParameter, literalParameter.HasValue ? literalParameter.Value : this.LiteralParameter);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's results for both children.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            Compound temp0 = TdsEmit.Instance.CreateNotifyParameter(ctx.Apply(this.NotifySecondKeywordParameter), ctx.Apply(this.LiteralParameter));
            return temp0;
        }

        /// <summary>
        /// Creates error nodes and builders for this type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsNotifyParameter, Builder>
        {
            protected override TdsNotifyParameter CreateErrorNode(ref LocationInfo location)
            {
                return new TdsNotifyParameter(ref location);
            }

            protected override TdsNotifyParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsNotifyParameter(text);
            }

            public override Builder CreateBuilder(TdsNotifyParameter node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsNotifyParameter>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject must read back in the same keyword-then-literal order.
            /// </summary>
            protected override void WriteChildren(TdsNotifyParameter node, SerializerContext ctx)
            {
                ctx.Write(node.NotifySecondKeywordParameter);
                node.LiteralParameter.Serialize(ctx);
            }

            protected override TdsNotifyParameter CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating filler overload, so no location is attached.
                return new TdsNotifyParameter(((TdsKeyword)(ctx.Read())), Option<TdsLiteral>.Read(ctx), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdsNotifyParameter>
        {
            /// <summary>
            /// Stored unwrapped; BuildImpl converts it to an Option.
            /// </summary>
            private TdsLiteral literalParameter;

            /// <summary>
            /// Copies the origin's literal only when one is present.
            /// </summary>
            public Builder(TdsNotifyParameter origin = null)
            : 
                base(origin)
            {
                if (origin != null)
                {
                    if (origin.LiteralParameter.HasValue)
                    {
                        this.literalParameter = origin.LiteralParameter.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.NotifyParameter;
                }
            }

            public TdsLiteral LiteralParameter
            {
                get
                {
                    return this.literalParameter;
                }

                // Marks the builder modified.
                set
                {
                    this.literalParameter = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the literal is always passed to Copy, so the builder's value
            /// replaces the origin's. Without one, TdsEmit creates the node, and an
            /// ArgumentNullException becomes the missing-member exception.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdsNotifyParameter BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy((Option<TdsLiteral>)this.literalParameter, this.CopyTrackerToken);
                }

                try
                {
                    TdsNotifyParameter emitResult = TdsEmit.Instance.NotifyParameter(literalParameter, this.Comments);
                    return emitResult;
                }
                catch (global::System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
