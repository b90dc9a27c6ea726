/*
 * Represents a partition argument made of an OraHashListRangeKeyword, a parenthesised expression
 * list with SqlComma separators, and an optional streaming clause, all stored in five read-only
 * fields. Validating constructors reject nulls among the four required members, while the
 * serializer and the protected constructors store whatever they receive. Slots 0 to 4 expose the
 * members in source order, and the serializer writes and reads them in that same order. Copy and
 * Replace rebuild the node through OraEmit.Instance. The nested Builder holds editable keyword,
 * column and streaming-clause state, then either copies its origin with those values or asks
 * OraEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Ast of the PlPartitionArgumentByHashRange production.</summary>
#pragma warning disable CA1001
    public partial class OraPlPartitionArgumentByHashRange : OraPlPartitionArgumentByValue
#pragma warning restore CA1001
    {
        /// <summary>The constant name for the production represented by 'OraPlPartitionArgumentByHashRange' on this or any derived class.</summary>
        public new const string NodeName = @"PlPartitionArgumentByHashRange";
        
        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlPartitionArgumentByHashRange, OraPlPartitionArgumentByHashRange.Builder> Factory
        {
            // Creates the shared NodeFactory on first access and reuses it afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>Contains the custom AST instantiation logic.</summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlPartitionArgumentByHashRange, Builder>
        {
            /// <summary>
            /// Error node at a location, built through the constructor that forces isError to true.
            /// </summary>
            protected override OraPlPartitionArgumentByHashRange CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlPartitionArgumentByHashRange(ref location);
            }

            /// <summary>
            /// Error node built only from raw text atoms.
            /// </summary>
            protected override OraPlPartitionArgumentByHashRange CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlPartitionArgumentByHashRange(text);
            }

            /// <summary>
            /// Seeds the builder with the node, so that BuildImpl copies it with any edits applied.
            /// </summary>
            public override Builder CreateBuilder(OraPlPartitionArgumentByHashRange node)
            {
                return new Builder(node);
            }
        }
        #endregion // Factory

#pragma warning disable CA1000
        #pragma warning disable CA1002
        #pragma warning disable CA1819
        #region Constructor
        /// <summary>
        /// MemberValidation either throws or returns true, so keyword always reaches the storing
        /// constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPartitionArgumentByHashRange(OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar, Option<OraPlStreamingClause> streamingClause)
            : this(MemberValidation(keyword, lpar, column, rpar) ? keyword : null, lpar, column, rpar, streamingClause, 0)
        {
        }

        /// <summary>
        /// Checks keyword, lpar, column and rpar in that order and names the first null one. For
        /// example, if both Lpar and Rpar are null, the exception names "Lpar". StreamingClause is
        /// an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar)
        {
            string missingMemberId =
                keyword == null ? "Keyword" :
                lpar == null ? "Lpar" :
                column == null ? "Column" :
                rpar == null ? "Rpar" : null;

            if (missingMemberId != null)
            {
                throw new ArgumentNullException(missingMemberId, "OraPlPartitionArgumentByHashRange must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores all five members without checks. The int argument only separates this overload
        /// from the validating one. The serializer depends on this constructor to recreate nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByHashRange(OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar, Option<OraPlStreamingClause> streamingClause, int __filler) : base (0)
        {
            Keyword = keyword;
            Lpar = lpar;
            Column = column;
            Rpar = rpar;
            StreamingClause = streamingClause;
        }
        #endregion //Constructor

        #pragma warning restore CA1819
        #pragma warning restore CA1002
        #pragma warning restore CA1000

        #region ErrorConstructors
        #pragma warning disable CA1000
        #pragma warning disable CA1002
        /// <summary>
        /// Validates like the plain constructor, then stores the members with a location and marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPartitionArgumentByHashRange(OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar, Option<OraPlStreamingClause> streamingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, lpar, column, rpar) ? keyword : null, lpar, column, rpar, streamingClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByHashRange(ref LocationInfo locationInfo, OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar, Option<OraPlStreamingClause> streamingClause) : base(ref locationInfo, false)
        {
            Keyword = keyword;
            Lpar = lpar;
            Column = column;
            Rpar = rpar;
            StreamingClause = streamingClause;
        }

        /// <summary>
        /// Lets derived types pass their own error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByHashRange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlPartitionArgumentByHashRange(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This overload always flags the node as an error and leaves every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlPartitionArgumentByHashRange(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByHashRange(PlainAtom node) : base(node)
        {
        }
        #pragma warning restore CA1002
        #pragma warning restore CA1000
        #endregion //ErrorConstructors

        #region Navigation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlPartitionArgumentByHashRange; }
        }

        /// <summary>
        /// Column and StreamingClause fill the slot through their own Fill methods rather than
        /// slot.Fill. Any index past 4 throws, in line with SlotCount 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return Column.Fill(ref slot);
                case 3:
                    return slot.Fill(Rpar);
                case 4:
                    return StreamingClause.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion //Navigation

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        
public readonly OraHashListRangeKeyword Keyword;
public readonly SqlPunctuator Lpar;
public readonly Sequence<SqlExpr, SqlComma> Column;
public readonly SqlPunctuator Rpar;
public readonly Option<OraPlStreamingClause> StreamingClause;

        #region Serializer
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<OraPlPartitionArgumentByHashRange>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order defines the stream layout. The sequence and the option serialise
            /// themselves between the single-node writes.
            /// </summary>
            protected override void WriteChildren(OraPlPartitionArgumentByHashRange node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Lpar);
                                node.Column.Serialize(ctx);
                ctx.Write(node.Rpar);
                                node.StreamingClause.Serialize(ctx);
            }

            protected override OraPlPartitionArgumentByHashRange CreateObject(SerializerContext ctx)
            {
                // Reads the members in the same order as WriteChildren and uses the non-validating
                // constructor, so nothing read back is checked for null.
                return new OraPlPartitionArgumentByHashRange((OraHashListRangeKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<OraPlStreamingClause>.Read(ctx), 0);
            }
        }
        #endregion //Serializer

        #region Methods
        /// <summary>
        /// Each optional argument left null keeps this node's member. For example, passing only
        /// column yields a node with the original keyword, punctuators and streaming clause. Lpar
        /// and Rpar cannot be replaced here. The streaming clause is a nullable Option, so null
        /// means keep, which differs from passing an Option explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlPartitionArgumentByHashRange Copy(OraHashListRangeKeyword keyword = null, Sequence<SqlExpr, SqlComma> column = null, Option<OraPlStreamingClause>? streamingClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = OraEmit.Instance.CreatePlPartitionArgumentByHashRange(keyword == null ? this.Keyword : keyword, this.Lpar, column == null ? this.Column : column, this.Rpar, streamingClause == null ? this.StreamingClause : streamingClause.Value);

            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        #endregion //Methods

#pragma warning disable CA1822
#pragma warning disable IDE0060
#pragma warning disable CA1822
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every member, including both punctuators, and emits a new
            // node from the results.
            return OraEmit.Instance.CreatePlPartitionArgumentByHashRange(ctx.Apply(Keyword), ctx.Apply(Lpar), ctx.Apply(Column), ctx.Apply(Rpar), ctx.Apply(StreamingClause));
        }
#pragma warning restore CA1822
#pragma warning restore IDE0060
#pragma warning restore CA1822

        
        /// <summary>
        /// This key is reported by Serializer. The by-any node uses a different constant.
        /// </summary>
        const long uniqueKey = 639276723780549043L;

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlPartitionArgumentByHashRange>
        {
            /// <summary>
            /// Builder state holds the keyword, the column list as a sequence or through a lazily
            /// made sequence builder, and the streaming clause as a Member that can hold either a
            /// value or a nested builder.
            /// </summary>
            OraHashListRangeKeyword keyword;
            Sequence<SqlExpr, SqlComma> column; SequenceBuilder<SqlExpr, SqlComma> columnBuilder;
            Member<OraPlStreamingClause> streamingClause;
            #pragma warning disable CS8618
            /// <summary>
            /// Copies editable state from origin. The streaming clause is set only when origin has
            /// one; otherwise it stays at the Member's default.
            /// </summary>
            public Builder(OraPlPartitionArgumentByHashRange origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    column = origin.Column;
                    if (origin.StreamingClause.HasValue)
                    {
                        streamingClause.Value = origin.StreamingClause.Value;
                    }
                }
            }
            #pragma warning restore CS8618

            public override int TypeId
            {
                get { return OraConstants.PlPartitionArgumentByHashRange; }
            }

            public OraHashListRangeKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // A null keyword is refused only when there is no origin. With an origin, null
                    // is accepted, and Copy in BuildImpl then keeps the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    
                    keyword = value;
                    SetModified();
                }
            }

            public SequenceBuilder<SqlExpr, SqlComma> ColumnBuilder
            {
                // The sequence builder is made on first use from the current column. Once it
                // exists, BuildImpl builds the column from it instead of from the column field.
                get { return columnBuilder ?? (columnBuilder = CreateSequenceBuilder(column)); }
            }

            public Sequence<SqlExpr, SqlComma> Column
            {
                get
                {
                    return column;
                }
                set
                {
                    column = value;
                    SetModified();
                    // Dropping columnBuilder lets the newly set sequence win in BuildImpl.
                    // Otherwise a builder obtained earlier would override this assignment.
                    columnBuilder = null;
                }
            }
        
            public OraPlStreamingClause StreamingClause
            {
                get
                {
                    return streamingClause.Value;
                }
                set
                {
                    // The setter goes through Member.SetValue and passes this builder, instead of
                    // assigning the value directly.
                    streamingClause.SetValue(value, this);
                }
            }

            public TBuilder GetStreamingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlStreamingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the streamingClause field by reference, so GetBuilder can update the
                // Member in place when it supplies a builder from the factory.
                return ((IBaseBuilder)this).GetBuilder<OraPlStreamingClause, TNode, TBuilder>(factory, ref streamingClause);
            }

            public OraPlStreamingClause.Builder GetStreamingClauseBuilder()
            {
                // Convenience overload that uses the default OraPlStreamingClause.Factory.
                return GetStreamingClauseBuilder<OraPlStreamingClause, OraPlStreamingClause.Builder>(OraPlStreamingClause.Factory);
            }

            public void SetStreamingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlStreamingClause
            {
                streamingClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlStreamingClause> GetStreamingClauseSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // streamingClause field, not to a copy of it.
                return CreateMemberProxy(this,
                    (OraPlPartitionArgumentByHashRange.Builder builder) => ref builder.streamingClause);
            }

            /// <summary>
            /// A nested streaming-clause builder, when present, takes precedence over the stored
            /// value, just as columnBuilder takes precedence over column. On the origin path the
            /// streaming value is wrapped with Option.New, so the keep-original branch in Copy is
            /// never taken for it, and Lpar and Rpar come from the origin.
            /// </summary>
            protected override OraPlPartitionArgumentByHashRange BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, columnBuilder?.Build() ?? column, Option.New(((IBuilder<OraPlStreamingClause>)streamingClause.Builder)?.Build() ?? streamingClause.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, OraEmit receives the keyword, column, streaming clause
                    // and comments but no punctuators. Any ArgumentNullException is rethrown as
                    // the exception that GetMissingMemberException builds from it.
                    return OraEmit.Instance.PlPartitionArgumentByHashRange(keyword, columnBuilder?.Build() ?? column, ((IBuilder<OraPlStreamingClause>)streamingClause.Builder)?.Build() ?? streamingClause.Value, Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
        #endregion //Builder
    }
}
