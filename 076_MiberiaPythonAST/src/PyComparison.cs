/*
 * Holds a comparison as a leading bitwise-or operand followed by a sequence of operator and
 * operand pairs, stored as an immutable node with two slots. The internal constructors check that
 * neither the operand nor the sequence is null, then delegate to protected constructors that store
 * them. The error-node constructors leave both members unset. The whole sequence fills slot 1, and
 * the serializer writes the operand and then the sequence, reading them back in the same order.
 * Its Builder holds the sequence either as a plain value or through a lazily created sequence
 * builder, and the builder's output wins when both exist.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public class PyComparison : global::Miberia.Python.AST.PyCompound
    {
        /// <summary>
        /// Leading operand in slot 0; it is null only on error nodes.
        /// </summary>
        public readonly PyBitwiseOr BitwiseOr;
        /// <summary>
        /// Pairs that follow the operand. The sequence may be empty, since validation rejects only
        /// null, and it is null on error nodes.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairs;
        public const string NodeName = "Comparison";
        private static global::Miberia.Python.AST.PyComparison.NodeFactory factory = null;
        private const long uniqueKey = 637806224925360972;

        /// <summary>
        /// MemberValidation runs inside the chained call's arguments, so a null member throws
        /// before the base constructor runs. The conditional then always passes bitwiseOr through
        /// unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyComparison(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs) : 
                this(global::Miberia.Python.AST.PyComparison.MemberValidation(bitwiseOr, compareOpBitwiseOrPairs) ? bitwiseOr : default(global::Miberia.Python.AST.PyBitwiseOr), compareOpBitwiseOrPairs, 0)
        {
        }

        /// <summary>
        /// Checks BitwiseOr before the sequence and names only the first null; an empty sequence
        /// passes. Returning true lets the check sit inside a constructor expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs)
        {
            string nullMemberName = 
                (bitwiseOr == null) ? "BitwiseOr" : 
                (compareOpBitwiseOrPairs == null) ? "CompareOpBitwiseOrPairs" : 
                default(string);
            if (nullMemberName != null) throw new global::System.ArgumentNullException(nullMemberName, "PyComparison must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members unchecked; the int parameter exists only to give this overload its
        /// own signature. The serializer's CreateObject relies on it and so bypasses validation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyComparison(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs, int __filler) : 
                base(0)
        {
            this.BitwiseOr = bitwiseOr;
            this.CompareOpBitwiseOrPairs = compareOpBitwiseOrPairs;
        }

        /// <summary>
        /// Validating counterpart of the two-argument constructor that also records a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyComparison(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, global::Miberia.Python.AST.PyComparison.MemberValidation(bitwiseOr, compareOpBitwiseOrPairs) ? bitwiseOr : default(global::Miberia.Python.AST.PyBitwiseOr), compareOpBitwiseOrPairs)
        {
        }

        /// <summary>
        /// The base receives false as the error flag, marking a normal node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyComparison(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs) : 
                base(ref locationInfo, false)
        {
            this.BitwiseOr = bitwiseOr;
            this.CompareOpBitwiseOrPairs = compareOpBitwiseOrPairs;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyComparison(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node used by NodeFactory; both members stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyComparison(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Location-only error node, flagged as an error by passing true to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyComparison(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyComparison(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get => global::Miberia.Python.AST.PyConstants.Comparison;
        }

        /// <summary>
        /// Slot 0 holds the operand, and slot 1 is delegated to the sequence's own Fill, so the
        /// whole sequence counts as one slot. Any other index throws, so this method must stay in
        /// step with SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(this.BitwiseOr);
            else if (index == 1) return this.CompareOpBitwiseOrPairs.Fill(ref slot);
            else throw new global::System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get => 2;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyComparison, global::Miberia.Python.AST.PyComparison.Builder> Factory
        {
            // Created on first read and reused after that.
            get => factory ?? (factory = new global::Miberia.Python.AST.PyComparison.NodeFactory());
        }

        /// <summary>
        /// Null arguments keep the current members, so passing null for the sequence keeps the
        /// existing pairs, and dropping all pairs needs an empty sequence. The copy is registered
        /// through TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyComparison Copy(global::Miberia.Python.AST.PyBitwiseOr bitwiseOr = default(global::Miberia.Python.AST.PyBitwiseOr), global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Miberia.Python.AST.PyEmit.Instance.CreateComparison(bitwiseOr ?? this.BitwiseOr, compareOpBitwiseOrPairs ?? this.CompareOpBitwiseOrPairs);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from the context's replacements for the operand and for the whole
        /// sequence.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => global::Miberia.Python.AST.PyEmit.Instance.CreateComparison(ctx.Apply(this.BitwiseOr), ctx.Apply(this.CompareOpBitwiseOrPairs));

        /// <summary>
        /// Factory hooks: error nodes built from a location or from text, and builders seeded from
        /// an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyComparison, global::Miberia.Python.AST.PyComparison.Builder>
        {
            protected override global::Miberia.Python.AST.PyComparison CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new global::Miberia.Python.AST.PyComparison(ref location);

            protected override global::Miberia.Python.AST.PyComparison CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new global::Miberia.Python.AST.PyComparison(text);

            public override global::Miberia.Python.AST.PyComparison.Builder CreateBuilder(global::Miberia.Python.AST.PyComparison node) => new global::Miberia.Python.AST.PyComparison.Builder(node);
        }

        /// <summary>
        /// MEF-exported serializer delegate keyed by uniqueKey. WriteChildren and CreateObject must
        /// keep the same order: the operand first, then the sequence through the sequence helpers.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Python.AST.PyComparison>
        {
            public override long Key
            {
                get => global::Miberia.Python.AST.PyComparison.uniqueKey;
            }

            protected override void WriteChildren(global::Miberia.Python.AST.PyComparison node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.BitwiseOr);
                global::Zenletia.Common.AST.SequenceExt.Serialize(node.CompareOpBitwiseOrPairs, ctx);
            }

            protected override global::Miberia.Python.AST.PyComparison CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The protected three-argument constructor skips MemberValidation, so whatever the
                // context yields is stored unchecked.
                var result = new global::Miberia.Python.AST.PyComparison((global::Miberia.Python.AST.PyBitwiseOr)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair>.Read(ctx), 0);
                return result;
            }
        }

        /// <summary>
        /// Mutable form of the node. The sequence may be replaced whole through
        /// CompareOpBitwiseOrPairs or edited through CompareOpBitwiseOrPairsBuilder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Python.AST.PyComparison>
        {
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Python.AST.PyBitwiseOr> bitwiseOr;
            /// <summary>
            /// Plain sequence value; it is used at build time only when no sequence builder exists
            /// or the builder yields null.
            /// </summary>
            private Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs;
            /// <summary>
            /// Created on first access of CompareOpBitwiseOrPairsBuilder from the current sequence,
            /// and cleared whenever the sequence is set.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairsBuilder;

            public Builder(global::Miberia.Python.AST.PyComparison origin = null) : 
                    base(origin)
            {
                // Copies the origin's members so that building from the origin starts from them.
                if (origin != null)
                {
                    this.bitwiseOr.Value = origin.BitwiseOr;
                    this.compareOpBitwiseOrPairs = origin.CompareOpBitwiseOrPairs;
                }
            }

            public override int TypeId
            {
                get => global::Miberia.Python.AST.PyConstants.Comparison;
            }

            public global::Miberia.Python.AST.PyBitwiseOr BitwiseOr
            {
                get => this.bitwiseOr.Value;
                // Null is rejected before SetValue runs, so the member keeps its previous value.
                set => this.bitwiseOr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "BitwiseOr value can't be null."), this);
            }

            public TBuilder GetBitwiseOrBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.Python.AST.PyBitwiseOr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref this.bitwiseOr);

            public void SetBitwiseOrBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.Python.AST.PyBitwiseOr => this.bitwiseOr.SetBuilder(builder, this);

            /// <summary>
            /// Proxy over the bitwiseOr field, reached by ref through a static lambda.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.Python.AST.PyBitwiseOr> GetBitwiseOrSlot() => CreateMemberProxy(this, static builder => ref builder.bitwiseOr);

            public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairsBuilder {
                // Seeded from whatever sequence is stored when it is first read. Replacing the
                // sequence later drops this builder and any edits made through it.
                get => this.compareOpBitwiseOrPairsBuilder ?? (this.compareOpBitwiseOrPairsBuilder = this.CreateSequenceBuilder(this.compareOpBitwiseOrPairs));
            }

            public global::Zenletia.Common.AST.Sequence<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairs {
                get => this.compareOpBitwiseOrPairs;
                // Marks the builder modified and discards the sequence builder, so the new value
                // is the one used at build time. For example, after pairs are added through
                // CompareOpBitwiseOrPairsBuilder and then s is assigned here, BuildImpl uses s.
                set {
                    this.compareOpBitwiseOrPairs = value;
                    this.SetModified();
                    this.compareOpBitwiseOrPairsBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's result over the stored sequence. With an origin, Copy
            /// also falls back to the origin's members for anything null. Without an origin, PyEmit
            /// creates the node, and an ArgumentNullException is turned into the missing-member
            /// exception.
            /// </summary>
            protected override PyComparison BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.bitwiseOr.GetValue(), this.compareOpBitwiseOrPairsBuilder?.Build() ?? this.compareOpBitwiseOrPairs, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return global::Miberia.Python.AST.PyEmit.Instance.Comparison(this.bitwiseOr.GetValue(), this.compareOpBitwiseOrPairsBuilder?.Build() ?? this.compareOpBitwiseOrPairs);
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
