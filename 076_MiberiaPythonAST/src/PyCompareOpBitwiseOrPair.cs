/*
 * Holds a comparison operator paired with the bitwise-or operand that follows it, as an immutable
 * node with two children, plus a builder, a factory, copy and replace support, and a serializer.
 * The internal constructors check both children for null and then delegate to protected
 * constructors that only store them. The error-node constructors leave both children unset.
 * GetSlot and SlotCount expose the children in a fixed order, CompareOp then BitwiseOr, and the
 * serializer writes and reads them in that same order. Builder collects the members and, on build,
 * either copies its origin node or creates a new node through PyEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public class PyCompareOpBitwiseOrPair : global::Miberia.Python.AST.PyCompound
    {
        /// <summary>
        /// Slot 0 of the node; it is left null on error nodes, because their constructors never
        /// assign it.
        /// </summary>
        public readonly PyCompareOp CompareOp;
        public readonly PyBitwiseOr BitwiseOr;
        public const string NodeName = "CompareOpBitwiseOrPair";
        /// <summary>
        /// Cached instance returned by Factory; it stays null until Factory is first read.
        /// </summary>
        private static global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key as the key of this node type's serializer.
        /// </summary>
        private const long uniqueKey = 637806221363639470;

        /// <summary>
        /// MemberValidation runs inside the argument list of the chained constructor call, so a
        /// null child throws before any base constructor runs. The conditional always yields
        /// compareOp, because validation either returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyCompareOpBitwiseOrPair(global::Miberia.Python.AST.PyCompareOp compareOp, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr) : 
                this(global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.MemberValidation(compareOp, bitwiseOr) ? compareOp : default(global::Miberia.Python.AST.PyCompareOp), bitwiseOr, 0)
        {
        }

        /// <summary>
        /// Reports only the first null child, checking CompareOp before BitwiseOr, so with both
        /// null the exception names CompareOp. It returns true so that it can sit inside a
        /// constructor-chain expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.Python.AST.PyCompareOp compareOp, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr)
        {
            string nullMemberName = 
                (compareOp == null) ? "CompareOp" : 
                (bitwiseOr == null) ? "BitwiseOr" : 
                default(string);
            if (nullMemberName != null) throw new global::System.ArgumentNullException(nullMemberName, "PyCompareOpBitwiseOrPair must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any check; the unused int parameter only gives this overload
        /// a signature distinct from the internal two-argument constructor. The serializer calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyCompareOpBitwiseOrPair(global::Miberia.Python.AST.PyCompareOp compareOp, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, int __filler) : 
                base(0)
        {
            this.CompareOp = compareOp;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, then records the source
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyCompareOpBitwiseOrPair(global::Miberia.Python.AST.PyCompareOp compareOp, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.MemberValidation(compareOp, bitwiseOr) ? compareOp : default(global::Miberia.Python.AST.PyCompareOp), bitwiseOr)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, which marks a normal node that carries a
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyCompareOpBitwiseOrPair(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.Python.AST.PyCompareOp compareOp, global::Miberia.Python.AST.PyBitwiseOr bitwiseOr) : 
                base(ref locationInfo, false)
        {
            this.CompareOp = compareOp;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>
        /// Leaves both children unassigned; the caller chooses the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyCompareOpBitwiseOrPair(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it for text-based error
        /// nodes, and both children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyCompareOpBitwiseOrPair(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Builds an error node with a location only; the base receives true as the error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyCompareOpBitwiseOrPair(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom through the base; both children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyCompareOpBitwiseOrPair(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get => global::Miberia.Python.AST.PyConstants.CompareOpBitwiseOrPair;
        }

        /// <summary>
        /// Maps slot indexes to children in declaration order. Any other index, including a
        /// negative one, throws, so this method must stay in step with SlotCount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if (index == 0) return slot.Fill(this.CompareOp);
            else if (index == 1) return slot.Fill(this.BitwiseOr);
            else throw new global::System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get => 2;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair, global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.Builder> Factory
        {
            // Creates the factory on first read and caches it in the static field, so later reads
            // return the same instance.
            get => factory ?? (factory = new global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.NodeFactory());
        }

        /// <summary>
        /// A null argument means keep this node's current child, so Copy can replace children but
        /// never clear them. For example, Copy(bitwiseOr: x) keeps CompareOp and swaps BitwiseOr
        /// for x. The result is then linked to this node through TrackCopy with the optional token
        /// source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyCompareOpBitwiseOrPair Copy(global::Miberia.Python.AST.PyCompareOp compareOp = default(global::Miberia.Python.AST.PyCompareOp), global::Miberia.Python.AST.PyBitwiseOr bitwiseOr = default(global::Miberia.Python.AST.PyBitwiseOr), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Miberia.Python.AST.PyEmit.Instance.CreateCompareOpBitwiseOrPair(compareOp ?? this.CompareOp, bitwiseOr ?? this.BitwiseOr);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the context's replacement for each child, taken in slot order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => global::Miberia.Python.AST.PyEmit.Instance.CreateCompareOpBitwiseOrPair(ctx.Apply(this.CompareOp), ctx.Apply(this.BitwiseOr));

        /// <summary>
        /// Supplies the factory hooks for this node type: error nodes built from a location or from
        /// raw text, and builders seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair, global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.Builder>
        {
            protected override global::Miberia.Python.AST.PyCompareOpBitwiseOrPair CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) => new global::Miberia.Python.AST.PyCompareOpBitwiseOrPair(ref location);

            protected override global::Miberia.Python.AST.PyCompareOpBitwiseOrPair CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) => new global::Miberia.Python.AST.PyCompareOpBitwiseOrPair(text);

            public override global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.Builder CreateBuilder(global::Miberia.Python.AST.PyCompareOpBitwiseOrPair node) => new global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.Builder(node);
        }

        /// <summary>
        /// Registered through the MEF export as a serializer delegate. WriteChildren writes
        /// CompareOp then BitwiseOr, and CreateObject reads them back in that order, so the two
        /// methods must change together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair>
        {
            public override long Key
            {
                get => global::Miberia.Python.AST.PyCompareOpBitwiseOrPair.uniqueKey;
            }

            protected override void WriteChildren(global::Miberia.Python.AST.PyCompareOpBitwiseOrPair node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.CompareOp);
                ctx.Write(node.BitwiseOr);
            }

            protected override global::Miberia.Python.AST.PyCompareOpBitwiseOrPair CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so null children read from the context are
                // stored as they are rather than rejected.
                var result = new global::Miberia.Python.AST.PyCompareOpBitwiseOrPair((global::Miberia.Python.AST.PyCompareOp)ctx.Read(), (global::Miberia.Python.AST.PyBitwiseOr)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Members can be set directly or through nested builders,
        /// and building produces an immutable node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Python.AST.PyCompareOpBitwiseOrPair>
        {
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Python.AST.PyCompareOp> compareOp;
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Python.AST.PyBitwiseOr> bitwiseOr;

            public Builder(global::Miberia.Python.AST.PyCompareOpBitwiseOrPair origin = null) : 
                    base(origin)
            {
                // Seeds the members from the origin so that unchanged members carry over when
                // BuildImpl copies the origin.
                if (origin != null)
                {
                    this.compareOp.Value = origin.CompareOp;
                    this.bitwiseOr.Value = origin.BitwiseOr;
                }
            }

            public override int TypeId
            {
                get => global::Miberia.Python.AST.PyConstants.CompareOpBitwiseOrPair;
            }

            public global::Miberia.Python.AST.PyCompareOp CompareOp
            {
                get => this.compareOp.Value;
                // Rejects null before SetValue is reached, so the stored member keeps its previous
                // value.
                set => this.compareOp.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "CompareOp value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the CompareOp member made by the given factory; the
            /// base GetBuilder does the work against this member's field.
            /// </summary>
            public TBuilder GetCompareOpBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.Python.AST.PyCompareOp where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref this.compareOp);

            public void SetCompareOpBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.Python.AST.PyCompareOp => this.compareOp.SetBuilder(builder, this);

            /// <summary>
            /// Gives a proxy over the compareOp field, reached by ref through a static lambda so
            /// that no builder instance is captured.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.Python.AST.PyCompareOp> GetCompareOpSlot() => CreateMemberProxy(this, static builder => ref builder.compareOp);

            public global::Miberia.Python.AST.PyBitwiseOr BitwiseOr
            {
                get => this.bitwiseOr.Value;
                set => this.bitwiseOr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "BitwiseOr value can't be null."), this);
            }

            public TBuilder GetBitwiseOrBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.Python.AST.PyBitwiseOr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref this.bitwiseOr);

            public void SetBitwiseOrBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.Python.AST.PyBitwiseOr => this.bitwiseOr.SetBuilder(builder, this);

            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.Python.AST.PyBitwiseOr> GetBitwiseOrSlot() => CreateMemberProxy(this, static builder => ref builder.bitwiseOr);

            /// <summary>
            /// With an origin, builds through Copy, which fills any null member from the origin and
            /// records the copy against CopyTrackerToken. Without an origin, it creates a fresh
            /// node through PyEmit.
            /// </summary>
            protected override PyCompareOpBitwiseOrPair BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.compareOp.GetValue(), this.bitwiseOr.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return global::Miberia.Python.AST.PyEmit.Instance.CompareOpBitwiseOrPair(this.compareOp.GetValue(), this.bitwiseOr.GetValue());
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        // Turns an ArgumentNullException from node creation into the base
                        // builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
