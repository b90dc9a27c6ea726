/*
 * An immutable syntax-tree node for an ALTER TABLE action that pairs an ADD keyword with a
 * normalize option. Nodes come from validating internal constructors, from error-node constructors
 * reached through the factory, from the Serializer reading two children, or from Builder
 * delegating to TdEmit. GetSlot and SlotCount expose the two children to traversal in a fixed
 * order. Each instance constructor touches InitToken, which the static constructor copies from
 * TdLanguageServices.InitToken.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterTableAddNormalize: SqlAlterTableAction, IT12DataAst
    {
        public readonly SqlKeyword Add;
        public readonly TdNormalizeOption Normalize;
        public const string NodeName = "AlterTableAddNormalize";

        private static readonly Nil InitToken;

        /// <summary>
        /// MemberValidation runs inside the argument list before chaining, so it either throws or
        /// yields true and add passes through unchanged; the trailing 0 only selects the protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterTableAddNormalize(SqlKeyword add, TdNormalizeOption normalize) : this(MemberValidation(add, normalize) ? add : null , normalize, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, TdNormalizeOption normalize)
        {
            // Add is checked before Normalize, so when both are null the exception names "Add".
            var memberName = add is null? "Add" : normalize is null? "Normalize": null;
            if (memberName != null) throw new System.ArgumentNullException(memberName, $@"TdAlterTableAddNormalize must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableAddNormalize(SqlKeyword add, TdNormalizeOption normalize, int __filler) : base(0)
        {
            var __dummy1 = InitToken;
            this.Add = add;
            this.Normalize = normalize;
        }
        /// <summary>
        /// Same validation as the plain constructor, with locationInfo moved to the front of the
        /// list so that the protected location overload is chosen.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterTableAddNormalize(SqlKeyword add, TdNormalizeOption normalize, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, normalize) ? add : null , normalize) { }

        [ExcludeFromCodeCoverage]
        protected TdAlterTableAddNormalize(ref LocationInfo locationInfo, SqlKeyword add, TdNormalizeOption normalize) : base(ref locationInfo, false)
        {
            var __dummy1 = InitToken;
            this.Add = add;
            this.Normalize = normalize;
        }
        [ExcludeFromCodeCoverage]
        protected TdAlterTableAddNormalize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var __dummy1 = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdAlterTableAddNormalize(Sequence<PlainAtom> text) : base(text)
        {
            var __dummy1 = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdAlterTableAddNormalize(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var __dummy1 = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected TdAlterTableAddNormalize(PlainAtom node) : base(node)
        {
            var __dummy1 = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.AlterTableAddNormalize; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Add and 1 is Normalize, matching SlotCount of 2; any other index,
            // negative included, throws.
            if (index == 0) return slot.Fill(Add);
            if (index == 1) return slot.Fill(Normalize);
            throw new System.ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Returned as the Serializer's Key, so it marks this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623391096;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterTableAddNormalize, TdAlterTableAddNormalize.Builder> Factory
        {
            // The NodeFactory is created on first access and reused afterwards.
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// Add is always carried over from this node; only Normalize can be replaced, and a null
        /// argument keeps the current one. For example, Copy() yields a node with the same two
        /// children, linked to this one through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterTableAddNormalize Copy(TdNormalizeOption normalize = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateAlterTableAddNormalize(Add, normalize ?? Normalize);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply and a fresh node is built from the results,
            // leaving this node unchanged.
            return TdEmit.Instance.CreateAlterTableAddNormalize(ctx.Apply(Add), ctx.Apply(Normalize));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdAlterTableAddNormalize, TdAlterTableAddNormalize.Builder>
        {
            protected override TdAlterTableAddNormalize CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterTableAddNormalize(ref location);
            }
            protected override TdAlterTableAddNormalize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterTableAddNormalize(text);
            }
            public override Builder CreateBuilder(TdAlterTableAddNormalize node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdAlterTableAddNormalize>
        {
            public override long Key { get { return TdAlterTableAddNormalize.uniqueKey; } }
            /// <summary>
            /// Children are written Add then Normalize; CreateObject reads them back in that same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdAlterTableAddNormalize node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Normalize);
            }
            protected override TdAlterTableAddNormalize CreateObject(SerializerContext ctx)
            {
                return new TdAlterTableAddNormalize((SqlKeyword)ctx.Read(), (TdNormalizeOption)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Class used to create new instances of <see cref="TdAlterTableAddNormalize"/> or derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdAlterTableAddNormalize>
        {
            /// <summary>
            /// The builder tracks only Normalize; Add comes from Origin when one is given,
            /// otherwise TdEmit supplies it.
            /// </summary>
            private Member<TdNormalizeOption> normalize;
            public Builder(TdAlterTableAddNormalize origin = null): base(origin)
            {
                if (origin != null)
                {
                    normalize.Value = origin.Normalize;
                }
            }

            public override int TypeId { get { return TdConstants.AlterTableAddNormalize; } }
            public TdNormalizeOption Normalize
            {
                get { return normalize.Value; }
                set
                {
                    // Null is rejected here, so a built node never takes a null Normalize from
                    // this setter.
                    normalize.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Normalize value can't be null."), this);
                }
            }
            public TBuilder GetNormalizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNormalizeOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref normalize);
            }
            public void SetNormalizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdNormalizeOption
            {
                normalize.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdNormalizeOption> GetNormalizeSlot()
            {
                // The static lambda returns a ref to the normalize field, so the proxy reads and
                // writes the builder's own slot.
                return CreateMemberProxy<TdAlterTableAddNormalize.Builder, TdNormalizeOption>(this, static builder => ref builder.normalize);
            }

            [ExcludeFromCodeCoverage]
            protected override TdAlterTableAddNormalize BuildImpl()
            {
                // With an Origin, the build is a Copy that keeps the origin's Add and takes the
                // current normalize value and the copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(this.normalize.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, TdEmit creates the node together with the builder's
                    // Comments.
                    return TdEmit.Instance.AlterTableAddNormalize(this.normalize.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException, such as when Normalize was never set, is turned
                    // into a missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
        /// <summary>
        /// Runs once before the first use of the type and fills the static InitToken that every
        /// instance constructor reads.
        /// </summary>
        static TdAlterTableAddNormalize()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
