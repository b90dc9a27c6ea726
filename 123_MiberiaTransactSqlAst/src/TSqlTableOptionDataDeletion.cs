/*
 * Defines an immutable syntax-tree node made of four children: a keyword, an operator, an on/off
 * keyword and an optional data-deletion body. The first three are null-checked by the
 * public-facing internal constructors, while the body may be absent. Tree walkers reach the
 * children through GetSlot in index order, the nested Serializer writes and reads them in that
 * same order, and Replace and Copy rebuild the node through TSqlEmit. The nested Builder edits
 * only the on/off value and the body, and BuildImpl either copies its origin node or emits a fresh
 * node.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Transact.Sql.Ast
{
    using static TSqlConstants;

    using static TSqlEmit;

    /// <summary>
    /// Besides the normal constructors, there are error-node constructors (from a location or from
    /// raw text) that leave every child field at its default.
    /// </summary>
    public class TSqlTableOptionDataDeletion : TSqlTableOption
    {
        [SuppressMessage("Performance", "CA1805: Member is explicitly initialized to its default value", Justification = "Deserialization relies on a default value being set.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Generated.")]
        public readonly TSqlKeyword Data_Deletion;

        [SuppressMessage("Performance", "CA1805: Member is explicitly initialized to its default value", Justification = "Deserialization relies on a default value being set.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Generated.")]
        public readonly SqlOperator Equals;

        [SuppressMessage("Performance", "CA1805: Member is explicitly initialized to its default value", Justification = "Deserialization relies on a default value being set.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Generated.")]
        public readonly SqlOnOffKeyword OnOff;

        [SuppressMessage("Performance", "CA1805: Member is explicitly initialized to its default value", Justification = "Deserialization relies on a default value being set.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Generated.")]
        public readonly Option<TSqlDataDeletionBody> DeletionBody;
        public const string NodeName = "TableOptionDataDeletion";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, so serialized data of this node type is tied to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723842219295L;

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDataDeletion(TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlDataDeletionBody> deletionBody)
            : this(MemberValidation(data_Deletion, equals, onOff) ? data_Deletion : null, equals, onOff, deletionBody, 0)
        {        
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff)
        {
            // Reports only the first null member in declaration order: if both equals and onOff
            // are null, the exception names Equals.
            string argumentNullException =
                (data_Deletion == null ? "Data_Deletion" :
                (equals == null ? "Equals" :
                (onOff == null ? "OnOff" : null)));
            if (argumentNullException != null)
            {
                throw new ArgumentNullException(argumentNullException, "TSqlTableOptionDataDeletion must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without validation; the trailing int only distinguishes this overload
        /// from the validating one, and the Serializer uses it when recreating nodes.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionDataDeletion(TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlDataDeletionBody> deletionBody, int __filler)
            : base(0)
        {
            Data_Deletion = data_Deletion;
            Equals = equals;
            OnOff = onOff;
            DeletionBody = deletionBody;
        }

        /// <summary>
        /// Same null checks as the location-free overload, then records the source location with
        /// the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDataDeletion(TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlDataDeletionBody> deletionBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(data_Deletion, equals, onOff) ? data_Deletion : null, equals, onOff, deletionBody)
        {        
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionDataDeletion(ref LocationInfo locationInfo, TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlDataDeletionBody> deletionBody)
            : base(ref locationInfo, false)
        {
            Data_Deletion = data_Deletion;
            Equals = equals;
            OnOff = onOff;
            DeletionBody = deletionBody;
        }

        /// <summary>
        /// Lets derived types create a node at a location with an explicit error flag and no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionDataDeletion(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {        
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionDataDeletion(Sequence<PlainAtom> text)
            : base(text)
        {        
        }

        /// <summary>
        /// Error node at a location (error flag true); NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionDataDeletion(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {        
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionDataDeletion(PlainAtom node) : base(node)
        {        
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TableOptionDataDeletion; } }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Performance", "CA1811:Avoid uncalled private code", Justification = "Generated.")]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Data_Deletion);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(OnOff);
                // The Option fills the slot itself, presumably handling the case where no body is
                // present.
                case 3: return DeletionBody.Fill(ref slot);
                // Any index outside 0 to 3 is rejected, matching SlotCount of 4.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1622:GenericTypeParameterDocumentationMustHaveText", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableOptionDataDeletion, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionDataDeletion Copy(OnOffKeyword? onOff = default(OnOffKeyword?), Option<TSqlDataDeletionBody>? deletionBody = default(Option<TSqlDataDeletionBody>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy1 = TSqlEmit.Instance.CreateTableOptionDataDeletion(Data_Deletion, Equals,
                !onOff.HasValue ? OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Comments)),
                deletionBody.HasValue ? deletionBody.Value : DeletionBody);
            // Registers the copy with the tracker token source so the relation between original
            // and copy is recorded.
            TrackCopy(copy1, trackerTokenSource);
            return copy1;
        }

        [SuppressMessage("Performance", "CA1818:Do not use Enumerable methods on indexable collections", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional body, is passed through the replacer context, so
            // a replacement anywhere below this node yields a rebuilt node.
            return TSqlEmit.Instance.CreateTableOptionDataDeletion(ctx.Apply<TSqlKeyword>(Data_Deletion), ctx.Apply<SqlOperator>(Equals), ctx.Apply<SqlOnOffKeyword>(OnOff), ctx.Apply<TSqlDataDeletionBody>(DeletionBody));
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableOptionDataDeletion, Builder>
        {
            protected override TSqlTableOptionDataDeletion CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableOptionDataDeletion(ref location);
            }

            protected override TSqlTableOptionDataDeletion CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableOptionDataDeletion(text);
            }

            public override Builder CreateBuilder(TSqlTableOptionDataDeletion node)
            {
                return new Builder(node);
            }
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlTableOptionDataDeletion>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return TSqlTableOptionDataDeletion.uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject, since reading is
            /// positional.
            /// </summary>
            protected override void WriteChildren(TSqlTableOptionDataDeletion node, SerializerContext ctx)
            {
                ctx.Write(node.Data_Deletion);
                ctx.Write(node.Equals);
                ctx.Write(node.OnOff);
                node.DeletionBody.Serialize(ctx);
            }

            protected override TSqlTableOptionDataDeletion CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three ctx.Read calls consume the
                // keyword, operator and on/off values in the order WriteChildren wrote them.
                return new TSqlTableOptionDataDeletion((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), Option<TSqlDataDeletionBody>.Read(ctx), 0);
            }
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Generated.")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Generated.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableOptionDataDeletion>
        {
            /// <summary>
            /// Stored as the enum value rather than the keyword node, so comments on the original
            /// on/off keyword are not held by the builder.
            /// </summary>
            private OnOffKeyword onOff;
            private BaseBuilder.Member<TSqlDataDeletionBody> deletionBody;

            public Builder(TSqlTableOptionDataDeletion origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The on/off node's Kind is cast to the enum, e.g. a keyword whose Kind
                    // corresponds to ON becomes that OnOffKeyword value.
                    onOff = (OnOffKeyword)origin.OnOff.Kind;
                    // The body member is only filled when the origin has one; otherwise it stays
                    // at its default.
                    if (origin.DeletionBody.HasValue) deletionBody.Value = origin.DeletionBody.Value;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TableOptionDataDeletion; } }

            /// <summary>
            /// Marks the builder modified on every set, even when the value is unchanged.
            /// </summary>
            public OnOffKeyword OnOff { get { return onOff; } set { var origin = Origin; onOff = value; SetModified(); } }
            public TSqlDataDeletionBody DeletionBody { get { return deletionBody.Value; } set { deletionBody.SetValue(value, this); } }

            /// <summary>
            /// Returns a child builder for the body through the shared GetBuilder helper, which
            /// works on the deletionBody member by reference so the builder is stored in it.
            /// </summary>
            public TBuilder GetDeletionBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlDataDeletionBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlDataDeletionBody, TNode, TBuilder>(factory, ref deletionBody);
            }

            public TSqlDataDeletionBody.Builder GetDeletionBodyBuilder()
            {
                return GetDeletionBodyBuilder<TSqlDataDeletionBody, TSqlDataDeletionBody.Builder>(TSqlDataDeletionBody.Factory);
            }

            public void SetDeletionBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlDataDeletionBody
            {
                deletionBody.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlDataDeletionBody> GetDeletionBodySlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // deletionBody member directly.
                return CreateMemberProxy<Builder, TSqlDataDeletionBody>(this, self => ref self.deletionBody);
            }

            [ExcludeFromCodeCoverage]
            protected override TSqlTableOptionDataDeletion BuildImpl()
            {
                // With an origin, the result is a Copy that always passes the enum on/off value,
                // so OnOff is recreated with default Comments, and prefers a body built from a
                // nested builder over the stored body value.
                if (Origin != null) return Origin.Copy(onOff, Zenletia.Common.AST.Option.New(((IBuilder<TSqlDataDeletionBody>)deletionBody.Builder)?.Build() ?? deletionBody.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, a new node is emitted from the on/off value, body and the
                    // builder's Comments.
                    return TSqlEmit.Instance.TableOptionDataDeletion(onOff, ((IBuilder<TSqlDataDeletionBody>)deletionBody.Builder)?.Build() ?? deletionBody.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member surfaces as ArgumentNullException from emission
                    // and is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
