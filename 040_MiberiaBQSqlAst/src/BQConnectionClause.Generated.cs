/*
 * Defines an immutable syntax tree node for a SQL routine characteristic made of a WITH keyword, a
 * CONNECTION keyword and a name path. Its internal constructors check that all three members are
 * non-null, then chain to protected constructors that store them. Error-node constructors build
 * placeholders without members. The node exposes its children through numbered slots and writes
 * them to the serializer in the same order it reads them back. Copies and replacements are rebuilt
 * through BQEmit. A nested Builder tracks only the path and builds either by copying its origin or
 * by asking BQEmit for a new node.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    ///  The special ast to support the node "BQConnectionClause"
    /// </summary>
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("FUNCTION WITH CONNECTION", true, false)]
	public class BQConnectionClause: SqlCompound, ISqlRoutineCharacteristic
	{

		#region Node members
		/// <summary>
		/// Children in slot order 0, 1, 2; only Path can be swapped through Copy or the Builder.
		/// </summary>
		public readonly SqlKeyword With;
		public readonly SqlKeyword Connection;
		public readonly SqlName Path;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructs Ast for Node "BQConnectionClause".
		/// </summary>	
		[ExcludeFromCodeCoverage]
		internal BQConnectionClause(SqlKeyword with, SqlKeyword connection, SqlName path)
			: this(MemberValidation(with, connection, path)? with
			: null, connection, path, 0)
		{ }

		/// <summary>
		/// Checks that no member of Node "BQConnectionClause" is null.
		/// </summary>	
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword with, SqlKeyword connection, SqlName path)
		{
			// Reports the first null member in declaration order, so if both with and path are
			// null the exception names With.
			string nullMemberName =
				null == with ? "With" :
				null == connection ? "Connection" :
				null == path ? "Path" :
				null;
			if (null != nullMemberName)
				throw new ArgumentNullException(nullMemberName, "BQConnectionClause must not contain null members.");
			// Returning true lets this check run as the condition of a ternary in a constructor
			// initializer, before the chained constructor; the null branch is never taken because
			// a failure throws first.
			return true;
		}

		/// <summary>
		/// Constructs Ast for Node "BQConnectionClause".
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected BQConnectionClause(SqlKeyword with, SqlKeyword connection, SqlName path, int __filler)
			: base(0)
		{
			_ = InitToken;
			With = with;
			Connection = connection;
			Path = path;
		}
		/// <summary>
		/// Constructs Ast for Node "BQConnectionClause".
		/// </summary>	
		[ExcludeFromCodeCoverage]
		internal BQConnectionClause(SqlKeyword with, SqlKeyword connection, SqlName path, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, connection, path)? with
			: null, connection, path)
		{ }

		/// <summary>
		/// Constructs Ast for Node "BQConnectionClause".
		/// </summary>	
		[ExcludeFromCodeCoverage]
		protected BQConnectionClause(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword connection, SqlName path)
			: base(ref locationInfo, false)
		{
			// The base constructor was given isError false, so this builds a regular located node,
			// unlike the error constructors below that pass true.
			_ = InitToken;
			With = with;
			Connection = connection;
			Path = path;
		}
		#endregion

		#region Error node constructors		

		/// <summary>
		/// Constructs an instance of the error node "BQConnectionClause".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQConnectionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		/// <summary>
		/// Constructs an instance of the error node "BQConnectionClause".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQConnectionClause(Sequence text)
			: base(text)
		{ _ = InitToken; }

		/// <summary>
		/// Constructs an instance of the error node "BQConnectionClause".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQConnectionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }
		#endregion

		/// <summary>
		/// Constructs an instance of Ast for Node "BQConnectionClause".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQConnectionClause(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		/// <summary>
		/// Uses the same id as Builder.TypeId, which ties the node and its builder to one type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.ConnectionClause; } }

		#region Children

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices follow member order: 0 With, 1 Connection, 2 Path; index 3 or higher throws,
			// in line with SlotCount of 3.
			switch (index)
			{
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Connection);
				case 2: return slot.Fill(Path);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
        #endregion

        public const string NodeName = "ConnectionClause";

		/// <summary>
		/// Set once in the static constructor from BQLanguageServices.InitToken and read by every
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		static BQConnectionClause()
		{
			InitToken = BQLanguageServices.InitToken;
		}

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<BQConnectionClause, BQConnectionClause.Builder>
		{
			protected override BQConnectionClause CreateErrorNode(ref LocationInfo location)
			{ return new BQConnectionClause(ref location); }

			protected override BQConnectionClause CreateErrorNode(Sequence text)
			{ return new BQConnectionClause(text); }

			public override BQConnectionClause.Builder CreateBuilder(BQConnectionClause node)
			{ return new BQConnectionClause.Builder(node); }
		}

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns the fixed uniqueKey for this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<BQConnectionClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(BQConnectionClause node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Connection);
				ctx.Write(node.Path);
			}

			/// <summary>
			/// Reads children in the order WriteChildren wrote them, because C# evaluates arguments
			/// left to right; the filler constructor used here skips null validation.
			/// </summary>
			protected override BQConnectionClause CreateObject(SerializerContext ctx)
			{ return new BQConnectionClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0); }
		}

		private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<BQConnectionClause,BQConnectionClause.Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy

        [ExcludeFromCodeCoverage]
        public   BQConnectionClause Copy (SqlName path = null,  ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // With and Connection are kept as they are; a null path argument means keep the
            // current Path, so Copy cannot clear it.
            BQConnectionClause copy =  BQEmit.Instance.CreateConnectionClause(With, Connection, path ?? Path);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        private const long  uniqueKey = 639276723730026471L;

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
			// Each of the three children is passed through ctx.Apply, and the node is rebuilt from
			// the results.
			return BQEmit.Instance.CreateConnectionClause(ctx.Apply(this.With), ctx.Apply(this.Connection), ctx.Apply(this.Path));
		}
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<BQConnectionClause>
		{
			/// <summary>
			/// Only the path is held here; the keywords come from the origin through Copy or from
			/// BQEmit.ConnectionClause.
			/// </summary>
			BaseBuilder.Member<SqlName> path;

			public Builder(BQConnectionClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					path.Value=origin.Path;
				}
			}

			public override int TypeId { get { return BQConstants.ConnectionClause; } }

            public SqlName Path
			{
                get
                {
                    return(this.path.Value);
                }
                set
                {
                    // A null value throws at assignment rather than later at build time.
                    this.path.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Path value can't be null."), this);
                }
            }

            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.path);
            }

            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
                this.path.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetPathSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes this
                // builder's own path member.
                return CreateMemberProxy(this, (BaseBuilder.MemberAccessor<SqlName, Builder>)(builder => ref builder.path));
            }

			protected override BQConnectionClause BuildImpl()
            {
                // With an origin, the origin's keywords are reused, and the builder's current path
                // and CopyTrackerToken are passed to Copy.
                if (Origin != null)
                    return Origin.Copy(path.GetValue(), CopyTrackerToken);

				try
				{
					// Without an origin, BQEmit builds the node from the path and the collected
					// Comments; an ArgumentNullException, such as one for a path that was never
					// set, is turned into a missing-member exception.
					return BQEmit.Instance.ConnectionClause(path.GetValue(), Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
