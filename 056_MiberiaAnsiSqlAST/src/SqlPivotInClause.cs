/*
 * Represents the IN part of a pivot as a syntax node with four children in fixed order: an IN
 * keyword, an opening parenthesis, either a sequence of pivot items or a subquery, and a closing
 * parenthesis. The internal constructors reject null children before storing them. The error
 * constructors build a node from a location or from raw text, and leave every child unset. Tree
 * walkers reach the children through GetSlot indexes 0 to 3, and the serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder each produce a new node through
 * SqlEmit.Instance rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    public class SqlPivotInClause : SqlCompound
    {
        public readonly SqlKeyword In;
        public readonly SqlPunctuator Lpar;
        public readonly Choice<SqlPivotInItemSequence,SqlQuery> ItemsOrSubquery;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "PivotInClause";
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPivotInClause, Builder> Factory {get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        const long uniqueKey = 639276723486344836L;
        [ExcludeFromCodeCoverage]
        internal SqlPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery, SqlPunctuator rpar) : this(MemberValidation(@in,lpar,itemsOrSubquery,rpar) ? @in : default, lpar, itemsOrSubquery, rpar, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery, SqlPunctuator rpar)
        {
            // Checks members in declaration order and names only the first null one, so if both
            // Lpar and Rpar are null the exception names Lpar. For the choice, the wrapped Value
            // is tested, not the Choice itself.
            string nameOfMissingMember = @in is null ? "In" : lpar is null ? "Lpar" : itemsOrSubquery.Value is null ? "ItemsOrSubquery" : rpar is null ? "Rpar" : default;
            if (nameOfMissingMember != null) throw new ArgumentNullException(nameOfMissingMember, "SqlPivotInClause must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery, SqlPunctuator rpar, int __filler) : base(default(int))
        {
            this.In = @in;
            this.Lpar = lpar;
            this.ItemsOrSubquery = itemsOrSubquery;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in,lpar,itemsOrSubquery,rpar) ? @in : default, lpar, itemsOrSubquery, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInClause(ref LocationInfo locationInfo, SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.In = @in;
            this.Lpar = lpar;
            this.ItemsOrSubquery = itemsOrSubquery;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPivotInClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPivotInClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.PivotInClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.In);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.ItemsOrSubquery.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlPivotInClause Copy(Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlPivotInClause copy = SqlEmit.Instance.CreatePivotInClause(this.In, this.Lpar, itemsOrSubquery.Kind == 0 ? this.ItemsOrSubquery : itemsOrSubquery, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each child through the replacer context, using the two-type Apply for the
            // choice, and emits a fresh node from the results.
            return SqlEmit.Instance.CreatePivotInClause(ctx.Apply<SqlKeyword>(this.In), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlPivotInItemSequence, SqlQuery>(this.ItemsOrSubquery), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlPivotInClause, Builder>
        {
            protected override SqlPivotInClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotInClause(ref location);
            }

            protected override SqlPivotInClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotInClause(text);
            }

            public override Builder CreateBuilder(SqlPivotInClause node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPivotInClause>
        {
            public override long Key { get { return uniqueKey;}}
            protected override void WriteChildren(SqlPivotInClause node, SerializerContext ctx)
            {
                // This order must match CreateObject: keyword, left parenthesis, choice, right
                // parenthesis.
                ctx.Write<SqlKeyword>(node.In);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.ItemsOrSubquery.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SqlPivotInClause CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them. C# evaluates arguments
                // left to right, which keeps the reads in that sequence.
                return new SqlPivotInClause((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Choice<SqlPivotInItemSequence,SqlQuery>.Read(ctx), (SqlPunctuator) ctx.Read(), default(int));
            }
        }

        /// <summary>
        /// Provides convenient methods for creating and modifying nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPivotInClause>
        {
            /// <summary>
            /// Holds only the current choice; In and the parentheses are not tracked by this
            /// builder.
            /// </summary>
            Choice<SqlPivotInItemSequence,SqlQuery> itemsOrSubquery;
            ChoiceBuilder<SqlPivotInItemSequence,SqlQuery> itemsOrSubqueryBuilder;
            public Builder(SqlPivotInClause origin = null) : base(origin) 
            {
                if(origin != null)
                {
                    this.itemsOrSubquery = origin.ItemsOrSubquery;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotInClause;
                }
            }

            public ChoiceBuilder<SqlPivotInItemSequence,SqlQuery> ItemsOrSubqueryBuilder
            {
                get
                {
                    // Created lazily from the current choice and then cached. Once it exists,
                    // BuildImpl takes the child from this builder instead of from the field.
                    return this.itemsOrSubqueryBuilder ?? (this.itemsOrSubqueryBuilder = CreateChoiceBuilder<SqlPivotInItemSequence, SqlQuery>(this.itemsOrSubquery));
                }
            }

            public Choice<SqlPivotInItemSequence,SqlQuery> ItemsOrSubquery
            {
                get { return this.itemsOrSubquery; }
                set
                {
                    // A null alternative is refused only when building from scratch; when an
                    // origin exists the check is skipped.
                    if (this.Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), $"{nameof(ItemsOrSubquery)} value can't be null.");
                    this.itemsOrSubquery = value;
                    this.SetModified();
                    // Dropping the cached choice builder makes the next build use the value just
                    // set, not the result of a stale builder.
                    this.itemsOrSubqueryBuilder = null;
                }
            }

            protected override SqlPivotInClause BuildImpl()
            {
                // With an origin, only the choice is rebuilt; In and the parentheses are copied
                // from the origin node.
                if (this.Origin !=  null)
                {
                    var origin = this.Origin;
                    // Writes the built choice back to the field, so later reads of ItemsOrSubquery
                    // return what was built.
                    return origin.Copy(this.itemsOrSubqueryBuilder != null ? this.itemsOrSubquery = itemsOrSubqueryBuilder.Build() : this.itemsOrSubquery, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the choice and the builder's comments are handed to
                    // SqlEmit.Instance.PivotInClause.
                    return SqlEmit.Instance.PivotInClause(this.itemsOrSubqueryBuilder != null ? this.itemsOrSubquery = itemsOrSubqueryBuilder.Build() : this.itemsOrSubquery, comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
