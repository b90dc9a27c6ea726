/*
 * Represents a table option of three keywords followed by an optional column definition list as an
 * immutable syntax-tree node with four ordered children. The three keywords are required and are
 * checked for null by the internal constructors, while the column list is an Option that may be
 * empty and is not validated. Copy and Replace rebuild the node through BQEmit, and the serializer
 * stores the keywords and then the Option. The nested Builder edits only the column list, either
 * copying an origin node or emitting a fresh one. The order With, Partition, Columns,
 * ColumnsDefinition is shared by the constructors, GetSlot, Replace and serialization.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
    ///<summary>
    /// Instances of this type represent the <code>BQWithPartitionColumnsTableOption</code> language element.
    ///</summary>
    [GrammarElement("TABLE WITH PARTITION COLUMNS", true, false)]
    [Category("DDL Content", true, false)]
    public class BQWithPartitionColumnsTableOption : SqlCompound, ISqlCreateTableOption
    {
        ///<summary>Gets a class factory to build instances of this type.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQWithPartitionColumnsTableOption, Builder> Factory
        {
            // Creates the NodeFactory lazily on the first read and returns that same instance
            // afterwards.
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Create a copy of the node with a different subtree.
        /// </summary>
        /// <param name="columnsDefinition">The value to use in the new node, if specified; otherwise, this node's existing value.</param>
        /// <param name="trackerTokenSource">The optional <see cref="ICopyTrackerTokenSource"/> (otherwise, <see cref="ICopyTrackerTokenSource.Create"/>) used to track the copy.</param>
        /// <returns>The new node, with the values specified.</returns>
        [ExcludeFromCodeCoverage]
        public BQWithPartitionColumnsTableOption Copy(
            Option<BQColumnDefinitionList>? columnsDefinition = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The parameter is a nullable Option, so null keeps this node's column list, while any
            // supplied Option, even one with no value, replaces it. The three keywords are always
            // copied from this node.
            var root = BQEmit.Instance.CreateWithPartitionColumnsTableOption(
                With,
                Partition,
                Columns,
                columnsDefinition ?? ColumnsDefinition
            );
            // Records the new root with the copy tracker, defaulting the token source when none is
            // given.
            TrackCopy(root, trackerTokenSource);
            return root;
        }


        /// <summary>
        /// Create a new node with different child nodes.
        /// </summary>
        /// <param name="ctx">The depth-first replacement context.</param>
        /// <returns>The new subtree of the same type as this node, or this node for non-compounds or compounds with no changes.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four children, including the optional list, pass through the replacement context
            // in slot order.
            return BQEmit.Instance.CreateWithPartitionColumnsTableOption(
                ctx.Apply(With),
                ctx.Apply(Partition),
                ctx.Apply(Columns),
                ctx.Apply(ColumnsDefinition)
            );
        }

        ///<summary>Gets a <see cref="LanguageServices"/> instance for this node's language.</summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return BQLanguageServices.Instance; }
        }

        #region Definition

        /// <summary>
        /// Required keywords, in slot order 0 to 2.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword Columns;
        /// <summary>
        /// Slot 3; it is filled through the Option itself rather than directly, and it may hold no
        /// value.
        /// </summary>
        public readonly Option<BQColumnDefinitionList> ColumnsDefinition;

        public const string NodeName = "WithPartitionColumnsTableOption";


        /// <summary>
        /// Read by every constructor, so the class's static initialization, including the read of
        /// BQLanguageServices.InitToken, is complete before instance fields are set.
        /// </summary>
        static readonly Nil InitToken = BQLanguageServices.InitToken;


        private static NodeFactory factory;

        /// <summary>
        /// Key reported by Serializer so this node type can be recognized in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730056880L;


        /// <summary>
        /// Validation covers only the three keywords; the column list is forwarded as is, whether
        /// empty or not. MemberValidation throws before the filler constructor runs, and on success
        /// the conditional forwards with unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithPartitionColumnsTableOption(
            SqlKeyword with,
            SqlKeyword partition,
            SqlKeyword columns,
            Option<BQColumnDefinitionList> columnsDefinition)
            : this(
                  MemberValidation(with, partition, columns) ? with : null,
                  partition,
                  columns,
                  columnsDefinition,
                  0
            )
        { }


        #region Causes self-hosting bootstrap problem

        #pragma warning disable

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword with,
            SqlKeyword partition,
            SqlKeyword columns)
        {
            // Reports the first null in the order With, Partition, Columns: if only Partition and
            // Columns are null, the exception names Partition.
            var paramName = (object)with == null ? "With" : (object)partition == null ? "Partition" : (object)columns == null ? "Columns" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "BQWithPartitionColumnsTableOption must not contain null members.");
            return true;
        }

        #pragma warning restore

        #endregion // Causes self-hosting bootstrap problem


        /// <remarks>This __filler argument is required to prevent self-hosting bootstrap issue.</remarks>
        [ExcludeFromCodeCoverage]
        protected BQWithPartitionColumnsTableOption(
            SqlKeyword with,
            SqlKeyword partition,
            SqlKeyword columns,
            Option<BQColumnDefinitionList> columnsDefinition,
            int __filler)
            : base(0)
        {

            _ = InitToken;

            this.With = with;
            this.Partition = partition;
            this.Columns = columns;
            this.ColumnsDefinition = columnsDefinition;
        }


        /// <summary>
        /// Applies the same keyword checks as the other internal constructor, then hands the
        /// location by reference to the base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQWithPartitionColumnsTableOption(
            SqlKeyword with,
            SqlKeyword partition,
            SqlKeyword columns,
            Option<BQColumnDefinitionList> columnsDefinition,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(with, partition, columns) ? with : null,
                partition,
                columns,
                columnsDefinition
            )
        { }

        /// <summary>Constructs an instance for the '<c>BQWithPartitionColumnsTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithPartitionColumnsTableOption(
            ref LocationInfo locationInfo,
            SqlKeyword with,
            SqlKeyword partition,
            SqlKeyword columns,
            Option<BQColumnDefinitionList> columnsDefinition)
            : base(ref locationInfo, false)
        {

            _ = InitToken;

            this.With = with;
            this.Partition = partition;
            this.Columns = columns;
            this.ColumnsDefinition = columnsDefinition;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithPartitionColumnsTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithPartitionColumnsTableOption(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {

            // Error node whose keyword fields stay null and whose column list stays at the default
            // Option value.
            _ = InitToken;
        }


        /// <summary>Constructs a plain (reduced to tokens) node for the '<c>BQWithPartitionColumnsTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected internal BQWithPartitionColumnsTableOption(
            Sequence<PlainAtom> text)
            : base(text)
        {

            // Token-only node; no child fields are assigned, so they keep their defaults as in the
            // error constructors.
            _ = InitToken;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithPartitionColumnsTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected internal BQWithPartitionColumnsTableOption(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

            _ = InitToken;
        }


        /// <summary>Constructs an erred node for the '<c>BQWithPartitionColumnsTableOption</c>' grammar element.</summary>
        [ExcludeFromCodeCoverage]
        protected BQWithPartitionColumnsTableOption(
            PlainAtom node)
            : base(node)
        {

            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.WithPartitionColumnsTableOption; }
        }


        /// <summary>
        /// Slots 0 to 2 fill keywords directly, while slot 3 goes through the Option, which writes
        /// into the slot by reference. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot
        )
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Partition);
                case 2:
                    return slot.Fill(this.Columns);
                case 3:
                    return this.ColumnsDefinition.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts the optional slot too, so it stays 4 even when ColumnsDefinition has no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }


        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQWithPartitionColumnsTableOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The Option serializes itself after the keywords, which lets CreateObject read it
            /// back with Option.Read in the same position.
            /// </summary>
            protected override void WriteChildren(BQWithPartitionColumnsTableOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Partition);
                ctx.Write(node.Columns);
                node.ColumnsDefinition.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized keywords are not null-checked; the read
            /// order must match WriteChildren.
            /// </summary>
            protected override BQWithPartitionColumnsTableOption CreateObject(SerializerContext ctx)
            {
                return new BQWithPartitionColumnsTableOption(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<BQColumnDefinitionList>.Read(ctx),
                    0
                );
            }
        }

        #endregion Serializer


        #region Factory

        /// <summary>
        /// Produces error nodes from a location or from token text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQWithPartitionColumnsTableOption, Builder>
        {
            protected override BQWithPartitionColumnsTableOption CreateErrorNode(ref LocationInfo location)
            {
                return new BQWithPartitionColumnsTableOption(ref location);
            }

            protected override BQWithPartitionColumnsTableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQWithPartitionColumnsTableOption(text);
            }

            public override Builder CreateBuilder(BQWithPartitionColumnsTableOption node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory


        #region Builder

        /// <summary>
        /// Implements a dynamic builder for <see cref="BQWithPartitionColumnsTableOption"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQWithPartitionColumnsTableOption>
        {
            /// <summary>
            /// Only the column list is editable through the builder; the keywords come from the
            /// origin or from the emit call.
            /// </summary>
            private Member<BQColumnDefinitionList> columnsDefinition;

            /// <summary>
            /// An origin with an empty column list leaves the member unset, so the builder starts
            /// the same way as with no origin.
            /// </summary>
            public Builder(BQWithPartitionColumnsTableOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.ColumnsDefinition.HasValue)
                        this.columnsDefinition.Value = origin.ColumnsDefinition.Value;
                }
            }

            public override int TypeId
            {
                get { return BQConstants.WithPartitionColumnsTableOption; }
            }


            public BQColumnDefinitionList ColumnsDefinition
            {
                get { return this.columnsDefinition.Value; }
                // Null is accepted here; there is no null check like the one on required members
                // in other builders.
                set { columnsDefinition.SetValue(value, this); }
            }
            /// <summary>
            /// Obtains a nested builder for the list through the given factory and holds it in the
            /// member. When building, a nested builder's result takes priority over the stored
            /// value.
            /// </summary>
            public TBuilder GetColumnsDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQColumnDefinitionList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref columnsDefinition); }
            /// <summary>
            /// Overload that uses the list type's own factory.
            /// </summary>
            public BQColumnDefinitionList.Builder GetColumnsDefinitionBuilder()
            { return GetColumnsDefinitionBuilder(BQColumnDefinitionList.Factory); }
            public void SetColumnsDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQColumnDefinitionList
            { columnsDefinition.SetBuilder(builder, this); }

            /// <summary>
            /// Proxy bound to this builder's member field by reference.
            /// </summary>
            public MemberProxy<BQColumnDefinitionList> GetColumnsDefinitionSlot()
            {
                return CreateMemberProxy(this, b => ref b.columnsDefinition);
            }

            protected override BQWithPartitionColumnsTableOption BuildImpl()
            {
                // With an origin, a nested builder's result wins over the stored value. The chosen
                // list is wrapped with Option.New, so Copy receives an explicit Option instead of
                // null and does not fall back to the origin's list.
                if (Origin != null)
                    return Origin.Copy(
                        Option.New(columnsDefinition.Builder?.Build() ?? columnsDefinition.Value),
                        CopyTrackerToken
                    );
                else
                {
                    // Without an origin, the list (the nested builder's result first, then the
                    // stored value) is emitted with the collected comments. An
                    // ArgumentNullException from the emit call is rethrown as the missing-member
                    // exception derived from it.
                    try
                    {
                        return BQEmit.Instance.WithPartitionColumnsTableOption(
                            columnsDefinition.Builder?.Build() ?? columnsDefinition.Value,
                            Comments
                        );
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }

        #endregion Builder

        #endregion Definition
    }
}
