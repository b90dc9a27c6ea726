/*
 * Defines the syntax node for an overflow clause followed by a STORE IN clause, holding the
 * Overflow keyword and an OraStoreIn child node. Validating internal constructors reject either
 * member being null, and Copy and Replace rebuild through OraEmit. Slots 0 and 1 and the
 * Serializer expose and store the keyword and the child in that order. The nested Builder keeps
 * the StoreIn child in a member holder that can hold either a finished node or a child builder,
 * and at build time the child builder's result takes precedence. Building with an origin copies
 * that node; building without one asks OraEmit for a new node with the builder's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Ora specific case of <c>OraOverFlow</c>
    /// </summary>
    /// <remarks>
    /// This node is generated based on the following rules:
    /// 
    /// Grammar Rule:
    /// overFlowStoreIn = Overflow StoreInClause;
    /// </remarks>
    public class OraOverFlowStoreIn : OraCompound
    {
        /// <summary>
        /// Overflow member
        /// </summary>
        public readonly SqlKeyword Overflow;
        /// <summary>
        /// StoreIn child
        /// </summary>
        public readonly OraStoreIn StoreIn;
        /// <summary>
        /// Node type name
        /// </summary>
        public const string NodeName = "OverFlowStoreIn";
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static OraOverFlowStoreIn.NodeFactory factory;
        /// <summary>
        /// Key the nested Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778841399L;

        /// <summary>
        /// Validation runs as part of the chaining argument, before the storing constructor assigns
        /// anything.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOverFlowStoreIn(SqlKeyword overflow, OraStoreIn storeIn)
            : this(MemberValidation(overflow, storeIn) ? overflow : null, storeIn, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword overflow, OraStoreIn storeIn)
        {
            // Checks the keyword first, so when both members are null the exception names
            // Overflow.
            string name = overflow == null ? "Overflow" : (storeIn == null ? "StoreIn" : null);
            if (name != null) throw new System.ArgumentNullException(name, $"OraOverFlowStoreIn must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler int only separates this non-checking overload from the validating one; the
        /// Serializer creates nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlowStoreIn(SqlKeyword overflow, OraStoreIn storeIn, int __filler)
            : base(0)
        {
            Overflow = overflow;
            StoreIn = storeIn;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOverFlowStoreIn(SqlKeyword overflow, OraStoreIn storeIn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(overflow, storeIn) ? overflow : null, storeIn)
        {
        }

        /// <summary>
        /// Stores both members and passes false as isError, so the node keeps its location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlowStoreIn(ref LocationInfo locationInfo, SqlKeyword overflow, OraStoreIn storeIn)
            : base(ref locationInfo, false)
        {
            Overflow = overflow;
            StoreIn = storeIn;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlowStoreIn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOverFlowStoreIn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; both members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOverFlowStoreIn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlowStoreIn(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OverFlowStoreIn;

        /// <summary>
        /// Index 0 yields the keyword as an atom and index 1 the child as a compound. Other indexes
        /// throw, matching SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill((Atom)Overflow);
            if (index == 1) return slot.Fill((ICompound)StoreIn);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraOverFlowStoreIn, OraOverFlowStoreIn.Builder> Factory => factory ?? (factory = new OraOverFlowStoreIn.NodeFactory());

        /// <summary>
        /// Only the StoreIn child can be replaced; the keyword always comes from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOverFlowStoreIn Copy(OraStoreIn storeIn = default(OraStoreIn), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Example: Copy() passes null, so the ?? keeps this node's child, while Copy(s) with a
            // non-null s puts s in the new node.
            var result = OraEmit.Instance.CreateOverFlowStoreIn(Overflow, storeIn ?? StoreIn);
            // Links the new node to this one through the token source, which may be default.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and builds a new node, leaving this one
            // unchanged.
            return OraEmit.Instance.CreateOverFlowStoreIn(ctx.Apply<SqlKeyword>(Overflow), ctx.Apply<OraStoreIn>(StoreIn));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOverFlowStoreIn, OraOverFlowStoreIn.Builder>
        {
            protected override OraOverFlowStoreIn CreateErrorNode(ref LocationInfo location)
            {
                return new OraOverFlowStoreIn(ref location);
            }
            protected override OraOverFlowStoreIn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOverFlowStoreIn(text);
            }
            public override OraOverFlowStoreIn.Builder CreateBuilder(OraOverFlowStoreIn node)
            {
                return new OraOverFlowStoreIn.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOverFlowStoreIn>
        {
            public override long Key => OraOverFlowStoreIn.uniqueKey;
            /// <summary>
            /// Writes the keyword and then the child; CreateObject reads them in the same order and
            /// casts each record to the matching type.
            /// </summary>
            protected override void WriteChildren(OraOverFlowStoreIn node, SerializerContext ctx)
            {
                ctx.Write(node.Overflow);
                ctx.Write(node.StoreIn);
            }
            protected override OraOverFlowStoreIn CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so no null check runs on the values read
                // back.
                return new OraOverFlowStoreIn((SqlKeyword)ctx.Read(), (OraStoreIn)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder class OverFlowStoreIn
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOverFlowStoreIn>
        {
            // Members
            private BaseBuilder.Member<OraStoreIn> storeIn;

            /// <summary>
            /// Creates a child of OraOverFlowStoreIn
            /// </summary>
            public Builder(OraOverFlowStoreIn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's child, so an unchanged builder rebuilds an equal
                    // node; the keyword is not tracked here.
                    storeIn.Value = origin.StoreIn;
                }
            }

            /// <summary>
            /// Gets the node's type identifier.
            /// </summary>
            public override int TypeId => OraConstants.OverFlowStoreIn;

            /// <summary>
            /// The OraOverFlowStoreIn.StoreIn member
            /// </summary>
            /// <exception cref="System.ArgumentNullException">Setting to null throws ArgumentNullException</exception>
            public OraStoreIn StoreIn
            {
                get { return storeIn.Value; }
                // Null is rejected whether or not the builder has an origin, unlike the
                // NullOrLiteral builder.
                set { storeIn.SetValue(value ?? throw new System.ArgumentNullException("value", "StoreIn value can't be null."), this); }
            }
            /// <summary>
            /// Returns a child builder for StoreIn
            /// </summary>
            public TBuilder GetStoreInBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraStoreIn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference, so GetBuilder can create a child builder with
                // the given factory and store it in this builder's own holder.
                return GetBuilder(factory, ref storeIn);
            }
            /// <summary>
            /// Returns a child builder for StoreIn
            /// </summary>
            public  OraStoreIn.Builder GetStoreInBuilder()
            {
            // Shortcut that uses OraStoreIn's own shared factory.
            return GetStoreInBuilder(OraStoreIn.Factory);
            }
            /// <summary>
            /// Sets a child builder for StoreIn 
            /// </summary>
            public void SetStoreInBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraStoreIn
            {
                // Stores the given builder in the holder; at build time its result is used in
                // place of the stored value.
                storeIn.SetBuilder(builder, this);
            }
            /// <summary>
            /// Allows indirect chaning of the the StoreIn member. This allows chaning the StoreIn member while the actual change is delayed until the builder is built.
            /// </summary>
            public MemberProxy<OraStoreIn> GetStoreInSlot()
            {
                // The lambda returns a reference to the field, so changes made through the proxy
                // reach this builder's own holder.
                return CreateMemberProxy(this, b => ref b.storeIn);
            }

            /// <summary>
            /// On both paths, a child builder's result takes precedence over the stored value.
            /// </summary>
            protected override OraOverFlowStoreIn BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy keeps the origin's child when both the builder result
                    // and the stored value are null.
                    return Origin.Copy(storeIn.Builder?.Build() ?? storeIn.Value, CopyTrackerToken);
                }
                // An ArgumentNullException raised while creating the node, such as for an unset
                // StoreIn, is rethrown as the exception GetMissingMemberException produces.
                try
                {
                    return OraEmit.Instance.OverFlowStoreIn(storeIn.Builder?.Build() ?? storeIn.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
