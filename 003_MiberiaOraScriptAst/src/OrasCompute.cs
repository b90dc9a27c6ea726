/*
 * Models a COMPUTE command as a syntax tree node with a required keyword and an optional option
 * child. The internal constructors run MemberValidation, which throws ArgumentNullException naming
 * the missing keyword, and then chain to protected constructors that store the fields. The other
 * constructors build error nodes from a location or from raw text, and NodeFactory uses them.
 * Traversal reads the children through GetSlot at indices 0 and 1. Serializer writes them in that
 * same order and reads them back. Builder tracks only the option; BuildImpl either copies an
 * origin node or creates a new node through OrasEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Script.Ast
{
    [Category("SQL*Plus", true, false)]
    [GrammarElement("COMPUTE", true, false)]
    public class OrasCompute: OrasScriptTopLevelCommand
    {
        /// <summary>
        /// Required keyword token; the validating constructors reject null.
        /// </summary>
        public readonly OrasKeyword Compute;
        /// <summary>
        /// May be empty (HasValue false) when the command has no option.
        /// </summary>
        public readonly Option<OrasComputeOption> ComputeOption;
        public const string NodeName = "Compute";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data as this node type.
        /// </summary>
        private const long uniqueKey = 639276724018013576L;

        public override ElementKind GetElementKind()
        {
            return ElementKind.Compute;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes compute
        /// through unchanged; it exists only to run the null check before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasCompute(OrasKeyword compute, Option<OrasComputeOption> computeOption)
            : this(MemberValidation(compute) ? compute : null, computeOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword compute)
        {
            // Holds the name used as the exception's parameter name; null means nothing is
            // missing.
            string missing = compute == null ? "Compute" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OrasCompute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. It
        /// performs no null check, so Serializer.CreateObject relies on it to accept whatever is
        /// read back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasCompute(OrasKeyword compute, Option<OrasComputeOption> computeOption, int __filler)
            : base(0)
        {
            Compute = compute;
            ComputeOption = computeOption;
        }

        [ExcludeFromCodeCoverage]
        internal OrasCompute(OrasKeyword compute, Option<OrasComputeOption> computeOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compute) ? compute : null, computeOption)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the filler constructor; passes isError false to mark a
        /// well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasCompute(ref LocationInfo locationInfo, OrasKeyword compute, Option<OrasComputeOption> computeOption)
            : base(ref locationInfo, false)
        {
            Compute = compute;
            ComputeOption = computeOption;
        }

        [ExcludeFromCodeCoverage]
        protected OrasCompute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(Sequence) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasCompute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError fixed to true; NodeFactory.CreateErrorNode(ref
        /// LocationInfo) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasCompute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasCompute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, so a node and its builder report the same type.
            get { return OrasConstants.Compute; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 is the option, whose own Fill handles the empty
            // case; any other index, for example 2, throws.
            if (index == 0)
            {
                return slot.Fill((Atom)Compute);
            }
            if (index == 1)
            {
                return ComputeOption.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of indices GetSlot accepts.
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OrasCompute, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OrasCompute Copy(Option<OrasComputeOption>? computeOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current option. A non-null Option replaces it, and an
            // empty Option clears it. The keyword is always reused, so Copy() yields an equal node
            // and Copy(Option.New(x)) swaps in x.
            OrasCompute copy = OrasEmit.Instance.CreateCompute(Compute, computeOption.HasValue ? computeOption.Value : ComputeOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so replacements anywhere below this node come
            // back as a freshly created node.
            return OrasEmit.Instance.CreateCompute(ctx.Apply<OrasKeyword>(Compute), ctx.Apply<OrasComputeOption>(ComputeOption));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasCompute, Builder>
        {
            protected override OrasCompute CreateErrorNode(ref LocationInfo location)
            {
                return new OrasCompute(ref location);
            }

            protected override OrasCompute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasCompute(text);
            }

            public override Builder CreateBuilder(OrasCompute node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasCompute>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasCompute node, SerializerContext ctx)
            {
                // This write order must stay the same as the read order in CreateObject.
                ctx.Write<OrasKeyword>(node.Compute);
                node.ComputeOption.Serialize(ctx);
            }

            protected override OrasCompute CreateObject(SerializerContext ctx)
            {
                // Reads keyword then option and uses the non-validating filler constructor.
                return new OrasCompute((OrasKeyword)ctx.Read(), Option<OrasComputeOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasCompute>
        {
            /// <summary>
            /// The keyword has no member here. A build from an origin copies the origin's keyword,
            /// and a fresh build passes only the option and Comments to OrasEmit.Compute.
            /// </summary>
            private BaseBuilder.Member<OrasComputeOption> computeOption;

            public Builder(OrasCompute origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty origin option leaves the member unset.
                    if (origin.ComputeOption.HasValue)
                    {
                        computeOption.Value = origin.ComputeOption.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OrasConstants.Compute; }
            }

            public OrasComputeOption ComputeOption
            {
                get { return computeOption.Value; }
                set { computeOption.SetValue(value, this); }
            }

            public TBuilder GetComputeOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasComputeOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the child builder for the option, created through the given factory and
                // stored in the computeOption member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasComputeOption, TNode, TBuilder>(factory, ref computeOption);
            }

            public OrasComputeOption.Builder GetComputeOptionBuilder()
            {
                return GetComputeOptionBuilder<OrasComputeOption, OrasComputeOption.Builder>(OrasComputeOption.Factory);
            }

            public void SetComputeOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasComputeOption
            {
                computeOption.SetBuilder((IAstBuilder<OrasComputeOption>)builder, this);
            }

            public MemberProxy<OrasComputeOption> GetComputeOptionSlot()
            {
                // The proxy reaches computeOption by reference, so edits through it change this
                // builder's member.
                return BaseBuilder.CreateMemberProxy<Builder, OrasComputeOption>(this, builder => ref builder.computeOption);
            }

            protected override OrasCompute BuildImpl()
            {
                if (Origin != null)
                {
                    // A child builder, if one is set, wins over the plain value: its Build result,
                    // or the stored value, becomes the copy's option.
                    return Origin.Copy(Option.New<OrasComputeOption>(((IBuilder<OrasComputeOption>)computeOption.Builder)?.Build() ?? computeOption.Value), CopyTrackerToken);
                }
                try
                {
                    return OrasEmit.Instance.Compute(((IBuilder<OrasComputeOption>)computeOption.Builder)?.Build() ?? computeOption.Value, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Rewrites a null-argument failure from OrasEmit as the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
