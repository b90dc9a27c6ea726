/*
 * Wraps a single data-encryption node, of type TdsCommonDataEncryption, as a node of its own type.
 * It follows the same pattern as its sibling nodes: validating internal constructors, an unchecked
 * __filler constructor for the serializer, one slot, a lazily created NodeFactory for error nodes,
 * and a Builder. Copy hands its on/off keyword to the child's own Copy rather than replacing the
 * child. The Builder keeps the child in a Member slot that can also be reached through a nested
 * builder or a member proxy.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLDataEncryption : TdsCompound, IFLoadAst
    {
        /// <summary>
        /// The only child; MemberValidation forbids null here, though the unchecked and error
        /// constructors can leave it null.
        /// </summary>
        public readonly TdsCommonDataEncryption DataEncryption;

        public const string NodeName = "FLDataEncryption";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738920918L;

        /// <summary>
        /// Runs the null check before delegating. Because MemberValidation either returns true or
        /// throws, dataEncryption always passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLDataEncryption(TdsCommonDataEncryption dataEncryption)
            : this(
            MemberValidation(dataEncryption) ? dataEncryption : default(TdsCommonDataEncryption), 0)
        {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsCommonDataEncryption dataEncryption)
        {
            string argumentName = dataEncryption == null ? "DataEncryption" : null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "TdsFLDataEncryption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload, picked by the extra int; Serializer.CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDataEncryption(TdsCommonDataEncryption dataEncryption, int __filler)
            : base(0)
        {
            this.DataEncryption = dataEncryption;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLDataEncryption(TdsCommonDataEncryption dataEncryption, ref LocationInfo locationInfo)
            : this(
            ref locationInfo, MemberValidation(dataEncryption) ? dataEncryption : default(TdsCommonDataEncryption))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDataEncryption(ref LocationInfo locationInfo, TdsCommonDataEncryption dataEncryption)
            : base(ref locationInfo, false)
        {
            this.DataEncryption = dataEncryption;
        }

        /// <summary>
        /// These constructors leave DataEncryption null. NodeFactory uses the raw-text form and the
        /// location-only form, which passes true as the error flag, for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDataEncryption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLDataEncryption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLDataEncryption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLDataEncryption(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.FLDataEncryption; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
            // below.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DataEncryption);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsFLDataEncryption, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFLDataEncryption Copy(OnOffKeywords? onOffKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both onOffKeyword and the tracker source go to the child's Copy, so the child's Copy
            // decides what a null keyword means. The new wrapper is then tracked against this node
            // as well.
            var result = TdsEmit.Instance.CreateFLDataEncryption(this.DataEncryption.Copy(onOffKeyword, trackerTokenSource));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to the single child and wraps the result.
            return TdsEmit.Instance.CreateFLDataEncryption(ctx.Apply(this.DataEncryption));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLDataEncryption, Builder>
        {
            protected override TdsFLDataEncryption CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLDataEncryption(ref location);
            }

            protected override TdsFLDataEncryption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLDataEncryption(text);
            }

            public override Builder CreateBuilder(TdsFLDataEncryption node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLDataEncryption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdsFLDataEncryption node, SerializerContext ctx)
            {
                ctx.Write(node.DataEncryption);
            }

            protected override TdsFLDataEncryption CreateObject(SerializerContext ctx)
            {
                // Mirrors WriteChildren with one read, cast to the child type, and uses the
                // unchecked constructor.
                return new TdsFLDataEncryption((TdsCommonDataEncryption)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLDataEncryption>
        {
            /// <summary>
            /// Member holds the child either as a value or through a builder, which is why the
            /// accessors below use Value, SetValue, SetBuilder and GetBuilder instead of plain
            /// assignment.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdsCommonDataEncryption> dataEncryption;

            public Builder(TdsFLDataEncryption origin = null)
                : base(origin)
            {
                
                if (origin != null)
                {
                    // Seeds the member with the origin's child, so the builder starts from the
                    // existing node.
                    this.dataEncryption.Value = origin.DataEncryption;
                }
            }

            public override int TypeId { get { return TdsConstants.FLDataEncryption; } }

            public TdsCommonDataEncryption DataEncryption
            {
                get
                {
                    return this.dataEncryption.Value;
                }
                set
                {
                    // Null is rejected even when an origin exists, unlike the sibling builders,
                    // whose setters accept null to mean "keep the origin's value".
                    this.dataEncryption.SetValue(value ?? throw new ArgumentNullException("value", "DataEncryption value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Obtains a builder for the child from the given factory through GetBuilder, which
            /// works on the member by reference.
            /// </summary>
            public TBuilder GetDataEncryptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonDataEncryption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsCommonDataEncryption, TNode, TBuilder>(factory, ref this.dataEncryption);
            }

            public void SetDataEncryptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonDataEncryption
            {
                this.dataEncryption.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns the member by ref, so the proxy works on this builder's
            /// own field and not on a copy of it.
            /// </summary>
            public MemberProxy<TdsCommonDataEncryption> GetDataEncryptionSlot()
            {
                return CreateMemberProxy<Builder, TdsCommonDataEncryption>(this, static (Builder builder) => ref builder.dataEncryption);
            }

            protected override TdsFLDataEncryption BuildImpl()
            {
                try
                {
                    // This builder always builds through TdsEmit from the member's value, whether
                    // or not there is an origin, and passes no comments. An ArgumentNullException
                    // from it becomes the builder's missing-member exception.
                    return TdsEmit.Instance.FLDataEncryption( this.dataEncryption.GetValue());
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
