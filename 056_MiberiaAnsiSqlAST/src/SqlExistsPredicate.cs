/*
 * Models an SQL EXISTS predicate as a syntax-tree node that holds a keyword and a subquery, with
 * both fields set only at construction. The validating constructors check both members and then
 * chain to protected constructors that assign the fields. The error-node constructors leave both
 * fields unset. The node exposes its two children through numbered slots and descriptors, and it
 * serializes them in field order. Copy, Replace and the Builder all produce new nodes through
 * SqlEmit. The Builder tracks only the subquery: building from an existing node keeps that node's
 * keyword through Copy, while a fresh build relies on SqlEmit.ExistsPredicate.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	#region User Code

	[Category("Operator", true, false)]
	[GrammarElement("EXISTS / NOT EXISTS", true)]
	public partial class SqlExistsPredicate : SqlPredicate
	{
    	/// <summary>
    	/// Reports this predicate at the Atomic level of the Precedence scale used by the base
    	/// node.
    	/// </summary>
    	protected internal override Precedence Precedence => Precedence.Atomic;
	}

	#endregion User Code

	public partial class SqlExistsPredicate : SqlPredicate
	{
		public readonly SqlKeyword Exists;
		public readonly SqlSubQuery TableSubQuery;

		public const string NodeName = "ExistsPredicate";

		#region Constructors

		/// <summary>
		/// Validation runs inside the this(...) initializer because that initializer cannot hold
		/// statements. MemberValidation either returns true or throws, so the default branch of the
		/// ternary is never taken. The trailing 0 only selects the protected overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlExistsPredicate(SqlKeyword exists, SqlSubQuery tableSubQuery)
			: this((MemberValidation(exists, tableSubQuery)) ? exists : default(SqlKeyword), tableSubQuery, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword exists, SqlSubQuery tableSubQuery)
		{
			string msg = null;
			// Exists is checked first, so when both members are null the exception names Exists.
			if (exists == null) msg = "Exists";
			else if (tableSubQuery == null) msg = "TableSubQuery";
			if (msg != null)
				throw new ArgumentNullException(msg, "SqlExistsPredicate must not contain null members.");
			return true;
		}
		/// <summary>
		/// Assigns the fields without checking them. The validating constructor uses it, and so
		/// does deserialization, which passes in whatever it read.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlExistsPredicate(SqlKeyword exists, SqlSubQuery tableSubQuery, int __filler) : base(0)
		{
			this.Exists = exists;
			this.TableSubQuery = tableSubQuery;
		}

		/// <summary>
		/// Does the same validation as the constructor above but keeps the source location. The
		/// protected target takes locationInfo first, which keeps the two signatures distinct.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlExistsPredicate(SqlKeyword exists, SqlSubQuery tableSubQuery, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(exists, tableSubQuery)) ? exists : default(SqlKeyword), tableSubQuery)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlExistsPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword exists, SqlSubQuery tableSubQuery) : base(ref locationInfo, false)
		{
			this.Exists = exists;
			this.TableSubQuery = tableSubQuery;
		}

		/// <summary>
		/// Error-node constructor: the base receives the isError flag, and Exists and TableSubQuery
		/// stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlExistsPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlExistsPredicate(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Location-only error node: passes true as the error flag and leaves both members null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlExistsPredicate(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlExistsPredicate(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}
		#endregion

		#region Overridden properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.ExistsPredicate;
			}
		}
		/// <summary>
		/// Index 0 maps to Exists and index 1 to TableSubQuery, matching SlotCount and the order in
		/// EnumerateDescriptors; any other index throws. The cast to Atom picks the Atom overload
		/// of Fill for the keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Zenletia.Common.AST.Atom)Exists);
				case 1: return slot.Fill(TableSubQuery);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.NodeDescriptor[] EnumerateDescriptors()
		{
			return new Zenletia.Common.AST.NodeDescriptor[] {
				new Zenletia.Common.AST.NodeDescriptor("Exists", "Miberia.AnsiSql.AST.SqlKeyword", Zenletia.Common.AST.NodeMemberConcreteness.Abstract),
				new Zenletia.Common.AST.NodeDescriptor("TableSubQuery", "Miberia.AnsiSql.AST.SqlSubQuery", Zenletia.Common.AST.NodeMemberConcreteness.Abstract),
			};
		}
		#region AST factory

		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlExistsPredicate, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and returns the cached instance afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlExistsPredicate, Builder>
		{
			protected override SqlExistsPredicate CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlExistsPredicate(ref location);
			}
			protected override SqlExistsPredicate CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlExistsPredicate(text);
			}

			public override Builder CreateBuilder(SqlExistsPredicate node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serialization support

		/// <summary>
		/// Returned as Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723486112775L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlExistsPredicate>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The keyword is written before the subquery, and CreateObject reads them back in the
			/// same order.
			/// </summary>
			protected override void WriteChildren(SqlExistsPredicate node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Exists);
				ctx.Write<Miberia.AnsiSql.AST.SqlSubQuery>(node.TableSubQuery);
			}
			protected override SqlExistsPredicate CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields the keyword and
				// the second the subquery. The non-validating constructor accepts null values that
				// are read back.
				return new SqlExistsPredicate((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlSubQuery)ctx.Read(), 0);
			}
		}
		#endregion Serialization support

		#region Builders
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlExistsPredicate>
		{
			/// <summary>
			/// Only the subquery has a builder member; the Exists keyword has no builder member.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlSubQuery> tableSubQuery;

			public Builder(SqlExistsPredicate origin = null) : base(origin)
			{
				// A builder started from an existing node begins with that node's subquery.
				if (origin != null)
				{
					tableSubQuery.Value = origin.TableSubQuery;
				}
			}
			public override int TypeId
			{
				get { return SqlConstants.ExistsPredicate; }
			}
			public Miberia.AnsiSql.AST.SqlSubQuery TableSubQuery
			{
				get { return tableSubQuery.Value; }
				// Null is rejected here, so clearing the subquery through this setter is not
				// possible.
				set { tableSubQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableSubQuery value can't be null."), this); }
			}
			public TBuilder GetTableSubQueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSubQuery where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref tableSubQuery);
			}
			public void SetTableSubQueryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlSubQuery
			{
				tableSubQuery.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlSubQuery> GetTableSubQuerySlot()
			{
				// The static lambda returns a reference to this builder's own member, so the proxy
				// reads and writes the member in place.
				return CreateMemberProxy(this, static (builder) => ref builder.tableSubQuery);
			}
			protected override SqlExistsPredicate BuildImpl()
			{
				// When the builder has an origin, Copy keeps the origin's Exists keyword; Comments
				// is not passed on this path.
				if (Origin != null)
				{
					return Origin.Copy(tableSubQuery.GetValue(), CopyTrackerToken);
				}
				try
				{
					// A missing subquery surfaces as ArgumentNullException, which is turned into
					// the builder's missing-member exception.
					return SqlEmit.Instance.ExistsPredicate(tableSubQuery.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion

		#region Copy and Replacement support
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlExistsPredicate Copy(Miberia.AnsiSql.AST.SqlSubQuery tableSubQuery = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current subquery, so calling Copy() with no arguments
			// gives a node with the same children. TrackCopy then records the copy against the
			// token source.
			var copy = SqlEmit.Instance.CreateExistsPredicate(Exists, tableSubQuery ?? TableSubQuery);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Passes each child through the replacer context and builds a new node from the
			// results.
			return SqlEmit.Instance.CreateExistsPredicate(ctx.Apply(Exists), ctx.Apply(TableSubQuery));
		}
		#endregion
	}
}
