/*
 * Models a Snowflake column action as an immutable syntax-tree node made of an ADD keyword, a
 * COLUMN keyword and a column definition. Nodes come from validating constructors, from the
 * error-node factory, from the serializer, or from the nested Builder. The Builder edits only the
 * column definition and hands off to Copy when it starts from an existing node, or to SfEmit
 * otherwise. Generic tree walkers see the three members through GetSlot in the fixed order Add,
 * Column, ColumnDefinition, and the serializer writes and reads them in that same order. Copy and
 * Replace both rebuild through SfEmit rather than mutating, so every edit yields a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// The add_or_modify_parameters clause to support add column definition
    /// </summary>
    public class SfAddColumnDefinition : SfColumnAction
    {
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "AddColumnDefinition";

        /// <summary>
        /// The AST member Add.
        /// </summary>
        public readonly SqlKeyword Add;

        /// <summary>
        /// The AST member Column.
        /// </summary>
        public readonly SqlKeyword Column;

        /// <summary>
        /// The AST member ColumnDefinition.
        /// </summary>
        public readonly SqlColumnDefinition ColumnDefinition;

        #region Factory

        /// <summary>
        /// Cached factory instance, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAddColumnDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAddColumnDefinition, Builder>
        {
            /// <summary>
            /// Builds a node flagged as an error at the given location, with all three members left
            /// null.
            /// </summary>
            protected override SfAddColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SfAddColumnDefinition(ref location);
            }

            /// <summary>
            /// Builds an error node that wraps the raw text covered by the failed parse; the
            /// members stay null.
            /// </summary>
            protected override SfAddColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAddColumnDefinition(text);
            }

            /// <summary>
            /// Returns a builder seeded from the given node, so edits start from its current column
            /// definition.
            /// </summary>
            public override Builder CreateBuilder(SfAddColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        // Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAddColumnDefinition(SqlKeyword @add, SqlKeyword column, SqlColumnDefinition columnDefinition)
            : this(MemberValidation(@add, column, columnDefinition) ? @add : null, column, columnDefinition, 0)
        {
        }

        /// <summary>
        /// Checks the members in the order Add, Column, ColumnDefinition and throws
        /// ArgumentNullException naming the first null one. For example, a non-null Add with a null
        /// Column reports "Column" even if ColumnDefinition is also null. Returning true lets the
        /// check run inside a constructor initializer, before the chained constructor stores
        /// anything.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @add, SqlKeyword column, SqlColumnDefinition columnDefinition)
        {
            var nilParam = @add == null ? "Add" : (column == null ? "Column" : (columnDefinition == null ? "ColumnDefinition" : null));

            if (nilParam != null)
            {
                throw new ArgumentNullException(nilParam, "SfAddColumnDefinition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SfAddColumnDefinition class.
        /// </summary>
        /// <param name="add">
        /// Value to set the Add member to.
        /// </param>
        /// <param name="column">
        /// Value to set the Column member to.
        /// </param>
        /// <param name="columnDefinition">
        /// Value to set the ColumnDefinition member to.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAddColumnDefinition(SqlKeyword @add, SqlKeyword column, SqlColumnDefinition columnDefinition, int __filler) : base(0)
        {
            // Stores without checks, because this constructor is reached both after
            // MemberValidation and directly from the serializer, which passes whatever it read.
            this.Add = @add;
            this.Column = column;
            this.ColumnDefinition = columnDefinition;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAddColumnDefinition(SqlKeyword @add, SqlKeyword column, SqlColumnDefinition columnDefinition, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@add, column, columnDefinition) ? @add : null, column, columnDefinition)
        {
        }

        /// <summary>
        /// Non-error counterpart that also records the source location; base receives false for the
        /// error flag, while the error-node constructors below pass true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAddColumnDefinition(ref LocationInfo locationInfo, SqlKeyword @add, SqlKeyword column, SqlColumnDefinition columnDefinition) : base(ref locationInfo, false)
        {
            this.Add = @add;
            this.Column = column;
            this.ColumnDefinition = columnDefinition;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAddColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAddColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAddColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAddColumnDefinition(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region AST

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.AddColumnDefinition;

        /// <summary>
        /// Maps a child index to its member for generic traversal; the indices must stay in step
        /// with SlotCount and with the serializer's write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);

                case 1:
                    return slot.Fill(Column);

                case 2:
                    return slot.Fill(ColumnDefinition);

                default:
                    // Any index outside 0 to 2 is rejected rather than filled with nothing.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Copy

        /// <summary>
        /// Only the column definition can be replaced; a null argument keeps the current one, and
        /// Add and Column are always carried over unchanged. TrackCopy then links the new node to
        /// this one through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAddColumnDefinition Copy(SqlColumnDefinition columnDefinition = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateAddColumnDefinition(this.Add, this.Column, columnDefinition != null ? columnDefinition : this.ColumnDefinition);
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and builds a fresh node from the results, so a
            // replacement anywhere below this node ends up in a new parent.
            return SfEmit.Instance.CreateAddColumnDefinition(ctx.Apply(Add), ctx.Apply(Column), ctx.Apply(ColumnDefinition));
        }

        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfAddColumnDefinition>
        {
            /// <summary>
            /// Identifies this node type in serialized data; if the value changes, previously
            /// written data can no longer be matched to this serializer.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => SfAddColumnDefinition.uniqueKey;

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfAddColumnDefinition node, SerializerContext ctx)
            {
                // The write order here must equal the read order in CreateObject.
                ctx.Write(node.Add);
                ctx.Write(node.Column);
                ctx.Write(node.ColumnDefinition);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAddColumnDefinition CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume the values in
                // the order WriteChildren wrote them; the filler constructor skips null
                // validation.
                return new SfAddColumnDefinition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlColumnDefinition)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Mutable staging object for a new or edited node. Only ColumnDefinition can be set here;
        /// the keywords come from the origin node or from SfEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAddColumnDefinition>
        {
            public Builder(SfAddColumnDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin, so a build with no edits reproduces the
                    // same column definition.
                    this.columnDefinition.Value = origin.ColumnDefinition;
                }
            }

            public override int TypeId => SfConstants.AddColumnDefinition;

            private BaseBuilder.Member<SqlColumnDefinition> columnDefinition;
            public SqlColumnDefinition ColumnDefinition
            {
                get => columnDefinition.Value;
                set
                {
                    // Null is refused at assignment time rather than at build time.
                    this.columnDefinition.SetValue(value ?? throw new ArgumentNullException("value", "ColumnDefinition value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the column definition, created through the given
            /// factory and held in this builder's member slot.
            /// </summary>
            public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.columnDefinition);
            }

            public SqlColumnDefinition.Builder GetColumnDefinitionBuilder()
            {
                return this.GetColumnDefinitionBuilder(SqlColumnDefinition.Factory);
            }

            public void SetColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnDefinition
            {
                this.columnDefinition.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the column definition member by reference, so callers can read or replace it
            /// without knowing the concrete builder.
            /// </summary>
            public MemberProxy<SqlColumnDefinition> GetColumnDefinitionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlColumnDefinition>(this, builder => ref builder.columnDefinition);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAddColumnDefinition BuildImpl()
            {
                // A build that starts from an origin copies it, keeping its keywords and tracking
                // the copy through CopyTrackerToken.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.columnDefinition.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.AddColumnDefinition(this.columnDefinition.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A missing required member surfaces from SfEmit as ArgumentNullException
                        // and is rethrown as the builder's missing-member error.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Serialization key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724022797820L;
    }
}
