/*
 * Defines the syntax-tree node for a join written as USING followed by a parenthesised column
 * list, with an optional correlation name after it. The validating constructors run
 * MemberValidation before they chain to the protected constructors that assign the fields, while
 * the other constructors build error nodes from a location or raw text. GetSlot exposes the five
 * children to generic traversal by index, and the Serializer writes and reads them in that same
 * order. Copy and Replace rebuild the node through SqlEmit. The nested Builder edits only Columns
 * and CorrelationName, and it either copies an origin node or emits a fresh one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Implements the syntax: USING(field1, field2)
    /// </summary>
    public class SqlNamedColumnsJoin : SqlJoinSpecification
    {
        /// <summary>
        /// Required leading keyword, null-checked together with the parentheses and Columns by
        /// MemberValidation.
        /// </summary>
        public readonly SqlKeyword Using;

        /// <summary>
		/// Left Paren, mapped Lpar
		/// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
		/// Named columns join node, mapped Columns
		/// </summary>
		public readonly SqlNameList Columns;

		/// <summary>
		/// Right Paren, mapped Rpar
		/// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// As? namedColumnsJoin, mapped CorrelationName
        /// </summary>
        public readonly Option<SqlAsCorrelationName> CorrelationName;

        public const String NodeName = "NamedColumnsJoin";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723485845474L;

        [ExcludeFromCodeCoverage()]
        internal SqlNamedColumnsJoin(
            SqlKeyword @using,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<SqlAsCorrelationName> correlationName) :
            this(MemberValidation(@using, lpar, columns, rpar) ? @using : null, lpar, columns, rpar, correlationName, 0)
        {
        }


        /// <summary>
        /// Checks in the order Using, Lpar, Columns, Rpar and names only the first null one as the
        /// exception's parameter name; for example, with both parentheses null the name is "Lpar".
        /// CorrelationName is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
            SqlKeyword @using,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar)
        {
            var message = @using == null ? "Using" :
                lpar == null ? "Lpar" :
                columns == null ? "Columns" :
                rpar == null ? "Rpar" :
                null;
            if (message != null)
            {
                throw new ArgumentNullException(message, $"SqlNamedColumnsJoin must not contain null members.");
            }
            return true;
        }

		/// <summary>
		/// Assigns the members exactly as given, with no null check; Serializer.CreateObject builds
		/// nodes through this overload.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlNamedColumnsJoin(
            SqlKeyword @using,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<SqlAsCorrelationName> correlationName,
            int __filler) : base(0)
        {
            Using = @using;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
            CorrelationName = correlationName;
        }

		/// <summary>
		/// Validating variant that carries a source location; it moves locationInfo to the front so
		/// the call reaches the assigning overload below.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal SqlNamedColumnsJoin(
            SqlKeyword @using,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<SqlAsCorrelationName> correlationName,
            ref LocationInfo locationInfo) :
            this(
                ref locationInfo,
                MemberValidation(@using, lpar, columns, rpar) ? @using : null,
                lpar,
                columns,
                rpar,
                correlationName)
        {}

        /// <summary>
        /// Passes isError false, marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlNamedColumnsJoin(
            ref LocationInfo locationInfo,
            SqlKeyword @using,
            SqlPunctuator lpar,
            SqlNameList columns,
            SqlPunctuator rpar,
            Option<SqlAsCorrelationName> correlationName) : base(ref locationInfo, false)
        {
            Using = @using;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
            CorrelationName = correlationName;
        }

		/// <summary>
		/// Leaves every member at its default and forwards the caller's error flag.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlNamedColumnsJoin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlNamedColumnsJoin(Sequence<PlainAtom> text) : base(text)
        {
        }

		/// <summary>
		/// Error node with only a location; the base always receives isError true.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal SqlNamedColumnsJoin(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlNamedColumnsJoin(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.NamedColumnsJoin;

		/// <summary>
		/// The index order matches the constructor and serialization order, and index 4 hands the
		/// slot to the Option, which fills it whether or not a correlation name is present.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Columns);
                case 3: return slot.Fill(Rpar);
                case 4: return CorrelationName.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles (0 to 4).
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlNamedColumnsJoin, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current value. correlationName is a nullable Option, so
		/// passing an Option with no value removes the correlation name, while passing null keeps
		/// it. Using, Lpar and Rpar are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public SqlNamedColumnsJoin Copy(
            SqlNameList columns = null,
            Option<SqlAsCorrelationName>? correlationName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateNamedColumnsJoin(Using, Lpar, columns ?? Columns, Rpar, correlationName.HasValue ? correlationName.Value : CorrelationName);
            // Records the copy against this node, using the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, the tokens included, goes through the replacer context before the node
            // is rebuilt.
            return SqlEmit.Instance.CreateNamedColumnsJoin(ctx.Apply(Using), ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar), ctx.Apply(CorrelationName));
        }

		/// <summary>
		/// Supplies error nodes and builders to the generic factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<SqlNamedColumnsJoin, Builder>
        {
            protected override SqlNamedColumnsJoin CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNamedColumnsJoin(ref location);
            }

            protected override SqlNamedColumnsJoin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNamedColumnsJoin(text);
            }

            public override Builder CreateBuilder(SqlNamedColumnsJoin node)
            {
                return new Builder(node);
            }
        }


		/// <summary>
		/// Exported so it can be discovered as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNamedColumnsJoin>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlNamedColumnsJoin node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Lpar);
                ctx.Write(node.Columns);
                ctx.Write(node.Rpar);
                node.CorrelationName.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in write order and uses the non-validating overload, so null members are
            /// not rejected here.
            /// </summary>
            protected override SqlNamedColumnsJoin CreateObject(SerializerContext ctx)
            {
                return new SqlNamedColumnsJoin(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlNameList)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

		/// <summary>
		/// Only Columns and CorrelationName can be edited; the keyword and parentheses come from
		/// the origin or from SqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<SqlNamedColumnsJoin>
        {
            /// <summary>
            /// Preloads the editable members from the origin; an absent correlation name leaves
            /// that member unset.
            /// </summary>
            public Builder(SqlNamedColumnsJoin origin = null) : base(origin)
            {
                if (origin is not null)
                {

                    columns.Value = origin.Columns;
                    if (origin.CorrelationName.HasValue) correlationName.Value = origin.CorrelationName.Value;
                }
            }


            public override int TypeId => SqlConstants.NamedColumnsJoin;


            Member<SqlNameList> columns;
            public SqlNameList Columns
            {
                get => this.columns.Value;
                set
                {
                    // Columns is required, so null is rejected at once rather than at Build.
                    this.columns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Columns value can't be null."), this);
                }
            }

            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlNameList
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columns);
            }

            public SqlNameList.Builder GetColumnsBuilder()
            {
                return this.GetColumnsBuilder(SqlNameList.Factory);
            }

            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                this.columns.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNameList> GetColumnsSlot()
            {
                // The proxy reaches the member through a ref accessor, so edits made through it
                // change this builder.
                return CreateMemberProxy<Builder, SqlNameList>(this, builder => ref builder.columns);
            }

            Member<SqlAsCorrelationName> correlationName;
            public SqlAsCorrelationName CorrelationName
            {
                get => this.correlationName.Value;
                set
                {
                    // Null is accepted and means the node has no correlation name.
                    this.correlationName.SetValue(value, this);
                }
            }

            public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlAsCorrelationName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.correlationName);
            }

            public void SetCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.correlationName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetCorrelationNameSlot()
            {
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.correlationName);
            }
            /// <summary>
            /// A nested builder, when one is set, takes priority over a stored value. With an
            /// origin, Copy keeps the origin's tokens and records the copy; Option.New wraps a
            /// correlation name that may be null.
            /// </summary>
            protected override SqlNamedColumnsJoin BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(columns.Builder?.Build() ?? columns.Value,
Option.New(correlationName.Builder?.Build()??correlationName.Value),
CopyTrackerToken);
                }
                // Without an origin, SqlEmit creates the node and the comments collected on the
                // builder are attached.
                try
                {
                    return SqlEmit.Instance.NamedColumnsJoin(columns.Builder?.Build() ?? columns.Value,
correlationName.Builder?.Build()??correlationName.Value,
Comments);
                }
                catch(ArgumentNullException e)
                {
                    // A null required member, such as Columns never being set, comes back as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
