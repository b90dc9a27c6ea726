/*
 * An immutable syntax-tree node that pairs a keyword with a SQL value expression and serves as an
 * alter-table set action. The public-facing constructors validate both members before chaining to
 * protected ones that only assign fields. The error-node constructors record a location or raw
 * text and leave the members unset. GetSlot and SlotCount expose the two children to generic
 * traversal, and Copy and Replace rebuild the node through VtEmit.Instance. The nested Serializer
 * writes and reads the children in one fixed order, and Builder edits only Value, then either
 * copies its origin or emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtMergeout : VtAlterTableSetAction
    {
        /// <summary>
        /// Keyword child, exposed as slot 0; the validating constructors require it, but Builder
        /// cannot edit it and Copy always keeps it.
        /// </summary>
        public readonly VtKeyword Mergeout;
        /// <summary>
        /// Value expression child, exposed as slot 1; it is required and is the only member that
        /// Copy and Builder can replace.
        /// </summary>
        public readonly SqlExpr Value;
        public const string NodeName = "Mergeout";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, the value that tags this node type for the serializer.
        /// </summary>
        private const long uniqueKey = 639276723730526436L;

        /// <summary>
        /// C# evaluates the chained arguments before the target constructor runs, so
        /// MemberValidation throws on a null member first. Because it otherwise returns true, the
        /// null branch of the conditional is never taken, and the literal 0 only selects the
        /// field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtMergeout(VtKeyword mergeout, SqlExpr value)
            : this(MemberValidation(mergeout, value) ? mergeout : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword mergeout, SqlExpr value)
        {
            // Reports only the first missing member, checking Mergeout before Value; for example,
            // when both are null, the ArgumentNullException names "Mergeout".
            string missing = mergeout == null ? "Mergeout" : value == null ? "Value" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtMergeout must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checks; the int parameter only gives this overload a signature distinct
        /// from the validating one, and Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtMergeout(VtKeyword mergeout, SqlExpr value, int __filler)
            : base(0)
        {
            Mergeout = mergeout;
            Value = value;
        }

        /// <summary>
        /// Same validation as the constructor above, but the node also records the given source
        /// location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtMergeout(VtKeyword mergeout, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(mergeout, value) ? mergeout : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtMergeout(ref LocationInfo locationInfo, VtKeyword mergeout, SqlExpr value)
            : base(ref locationInfo, false)
        {
            Mergeout = mergeout;
            Value = value;
        }

        /// <summary>
        /// Leaves Mergeout and Value null, and the caller's isError decides how the base marks the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtMergeout(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with both members left null; NodeFactory reaches it
        /// through CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtMergeout(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, always flagged by passing true to the base; both members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtMergeout(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtMergeout(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.Mergeout; }
        }

        /// <summary>
        /// Maps child positions for traversal: 0 fills the keyword as an Atom and 1 fills the
        /// expression as a compound. Any other index, negatives included, throws, which must stay
        /// consistent with SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Mergeout);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<VtMergeout, Builder> Factory
        {
            // Built on first access, then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null value argument means keep the current Value rather than clear it, so Copy(null)
        /// reproduces both children. The new node is then linked to this one through TrackCopy with
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtMergeout Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtMergeout copy = VtEmit.Instance.CreateMergeout(Mergeout, value ?? Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, keyword first and value second, and
            // a new node is emitted from the results.
            return VtEmit.Instance.CreateMergeout(ctx.Apply<VtKeyword>(Mergeout), ctx.Apply<SqlExpr>(Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtMergeout, Builder>
        {
            protected override VtMergeout CreateErrorNode(ref LocationInfo location)
            {
                return new VtMergeout(ref location);
            }

            protected override VtMergeout CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtMergeout(text);
            }

            public override Builder CreateBuilder(VtMergeout node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtMergeout>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(VtMergeout node, SerializerContext ctx)
            {
                // The order matters, because CreateObject reads the children back in exactly this
                // sequence.
                ctx.Write<VtKeyword>(node.Mergeout);
                ctx.Write<SqlExpr>(node.Value);
            }

            protected override VtMergeout CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the keyword and
                // the second the value, matching WriteChildren. This goes through the filler
                // constructor, so MemberValidation does not run here.
                return new VtMergeout((VtKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtMergeout>
        {
            /// <summary>
            /// Holds either a concrete expression or a nested builder for the value; the keyword
            /// has no builder member.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> value;

            public Builder(VtMergeout origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return VtConstants.Mergeout; }
            }

            public SqlExpr Value
            {
                get { return value.Value; }
                // Null is rejected with ArgumentNullException; SetValue also receives this builder
                // so the change is recorded on it.
                set { this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this); }
            }

            /// <summary>
            /// Creates a child builder for the value through the given factory and stores it in the
            /// same member that BuildImpl reads through GetValue.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                value.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The lambda returns the field by reference, so edits through the proxy act on
                // this builder's value member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value);
            }

            /// <summary>
            /// With an origin, building copies it, which keeps the origin's keyword and, when
            /// GetValue gives null, its value too. Without an origin, the value and collected
            /// comments go to VtEmit.Instance.Mergeout, and a null-argument failure there is
            /// rethrown as the framework's missing-member exception.
            /// </summary>
            protected override VtMergeout BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.Mergeout(value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
