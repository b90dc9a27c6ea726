using Zenletia.Common.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Implementation of the CLUSTER BY construct used in Snowflake TABLE and VIEW --clustering-- statement.
	/// </summary>
	[GrammarElement("TABLE CLUSTER BY", true, false)]
	[Category("DDL Content", true, false)]
	public class SqlClusterBy: SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlViewOption, ISqlViewSpecification
	{
		/// <summary>
		/// Cluster, By and ElementList are non-null on nodes built through the validating
		/// constructors. Error and text-only nodes leave every field at its default.
		/// </summary>
		public readonly SqlClusterStart Cluster;
		public readonly SqlKeyword By;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<SqlExpr, SqlComma> ElementList;
		public readonly Option<SqlPunctuator> Rpar;

		/// <summary>
		/// Creates a new SqlClusterBy initialized with given values.
		/// </summary>
		/// <param name="cluster">
		/// Cluster component of the clustering statement
		/// </param>
		/// <param name="by">
		/// By component of the clustering statement
		/// </param>
		/// <param name="lpar">
		/// Left parentheses component of the clustering statement
		/// </param>
		/// <param name="elementList">
		/// Element list component of the clustering statement
		/// </param>
		/// <param name="rpar">
		/// Right parentheses component of the clustering statement
		/// </param>
		[ExcludeFromCodeCoverage]
		internal SqlClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar)
			: this(MemberValidation(cluster, by, elementList) ? cluster : default, by, lpar, elementList, rpar, 0)
		{
		}

		/// <summary>
		/// Shared by both public-facing internal constructors and evaluated inside their
		/// constructor initializers, so a null Cluster, By or ElementList throws before any field
		/// is assigned. The first null found in that order is the one reported. Lpar and Rpar are
		/// options and are never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlClusterStart cluster, SqlKeyword by, Sequence<SqlExpr, SqlComma> elementList)
		{
			// The reported parameter name is the field name ("Cluster"), not the constructor
			// argument name ("cluster").
			var nullArg = cluster == null ? nameof(Cluster) : by == null ? nameof(By) : elementList == null ? nameof(ElementList) : null;
			if(nullArg != null) throw new ArgumentNullException(nullArg, $"{nameof(SqlClusterBy)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Creates new SqlClusterBy with cluster, by, lpar, elementList, rpar.
		/// </summary>
		/// <param name="cluster">
		/// Cluster component of the clustering statement
		/// </param>
		/// <param name="by">
		/// By component of the clustering statement
		/// </param>
		/// <param name="lpar">
		/// Left parentheses component of the clustering statement
		/// </param>
		/// <param name="elementList">
		/// Element list component of the clustering statement
		/// </param>
		/// <param name="rpar">
		/// Right parentheses component of the clustering statement
		/// </param>
		/// <param name="__filler">
		/// This field is not used by this overload.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected SqlClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar, int __filler)
			: base(0)
		{
			// This overload skips validation, so the serializer's CreateObject can rebuild a node
			// from whatever it reads.
			Cluster = cluster;
			By = by;
			Lpar = lpar;
			ElementList = elementList;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal SqlClusterBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(cluster, by, elementList) ? cluster : default, by, lpar, elementList, rpar)
		{
		}

		/// <summary>
		/// Unvalidated counterpart that keeps source location; reached only after MemberValidation
		/// from the internal overload above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlClusterBy(ref LocationInfo locationInfo, SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar)
			: base (ref locationInfo, false)
		{
			Cluster = cluster;
			By = by;
			Lpar = lpar;
			ElementList = elementList;
			Rpar = rpar;
		}

		/// <summary>
		/// Lets subclasses build a node with a location and an explicit error flag and no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlClusterBy(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node holding raw text; children stay null, so GetSlot would fill nulls for Cluster
		/// and By.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlClusterBy(Sequence<PlainAtom> text): base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base is always called with isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlClusterBy(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlClusterBy(PlainAtom node): base(node)
		{
		}

		// Overriding AstType to provide the custom type id.
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ClusterBy;

		/// <summary>
		/// If <paramref name="index"/> is valid, fills <paramref name="slot"/> with the child at the specified
		/// <paramref name="index"/>, and returns the number of children that are not filled yet.
		/// </summary>
		/// <param name="index">
		/// The index of the child to retrieve.
		/// </param>
		/// <param name="slot">
		/// Slot struct to fill with a child.
		/// </param>
		/// <returns>
		/// The number of children that are not filled yet.
		/// </returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order Cluster, By, Lpar, ElementList, Rpar matches SlotCount of 5 and the
			// serializer's write order. Keep all three in step when adding a child.
			switch (index)
			{
				case 0:
					return slot.Fill(Cluster);
				case 1:
					return slot.Fill(By);
				case 2:
					// Options and sequences fill the slot themselves, so an absent parenthesis is
					// handled by Option rather than here.
					return Lpar.Fill(ref slot);
				case 3:
					return ElementList.Fill(ref slot);
				case 4:
					return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		// Gets the number of children of  this SqlClusterBy.
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Represents the node-factory associated with the SqlClusterBy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlClusterBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		// Stores the node-factory associated with this AST node
		static NodeFactory factory;

		/// <summary>
		/// It is used by node-factories to carry over language values.
		/// </summary>
		public const string NodeName = "ClusterBy";

		// Unique key identifying this class for serialization
		private const long uniqueKey = 639276723485393512L;

		/// <summary>
		/// Creates a copy of current SqlClusterBy replacing its children with those specified.
		/// </summary>
		/// <param name="cluster">
		/// Cluster component of the clustering statement
		/// </param>
		/// <param name="lpar">
		/// Left parentheses component of the clustering statement
		/// </param>
		/// <param name="elementList">
		/// Element list component of the clustering statement
		/// </param>
		/// <param name="rpar">
		/// Right parentheses component of the clustering statement
		/// </param>
		[ExcludeFromCodeCoverage]
		public SqlClusterBy Copy(
				SqlClusterStart cluster = null, bool? lpar = default, Sequence<SqlExpr, SqlComma> elementList = null, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Only Cluster and ElementList can be replaced; By is always carried over. For lpar
			// and rpar, null keeps the current value, true inserts a fresh punctuator and false
			// drops it.
			var copy = SqlEmit.Instance.CreateClusterBy(
				cluster ?? Cluster,
				By,
				lpar == null ? Lpar : lpar == true ? Punctuator.Lpar : Option.Empty,
				elementList ?? ElementList,
				rpar == null ? Rpar : rpar == true ? Punctuator.Rpar : Option.Empty
			);
			// Registers the copy with the tracker before returning so callers can relate it to
			// this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Checks each child of the SqlClusterBy and replaces them using the specified context.
		/// </summary>
		/// <param name="ctx">
		/// Contextual information about the ocurrent replacement operation.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, By included, goes through the replacer, unlike Copy.
			return SqlEmit.Instance.CreateClusterBy(
				ctx.Apply<SqlClusterStart>(Cluster),
				ctx.Apply<SqlKeyword>(By),
				ctx.Apply<SqlPunctuator>(Lpar),
				ctx.Apply<SqlExpr, SqlComma>(ElementList),
				ctx.Apply<SqlPunctuator>(Rpar)
			);
		}

		/// <summary>
		/// Node factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlClusterBy, Builder>
		{
			protected override SqlClusterBy CreateErrorNode(ref LocationInfo location)
			{
				return new SqlClusterBy(ref location);
			}

			protected override SqlClusterBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlClusterBy(text);
			}

			public override Builder CreateBuilder(SqlClusterBy node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// AST serializer, used internally.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer: CompoundSerializer<SqlClusterBy>
		{
			// Unique key identifying this class
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Read back in CreateObject in exactly this order; reordering either side breaks saved
			/// trees.
			/// </summary>
			protected override void WriteChildren(SqlClusterBy node, SerializerContext ctx)
			{
				ctx.Write(node.Cluster);
				ctx.Write(node.By);
				node.Lpar.Serialize(ctx);
				node.ElementList.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor so stored nodes load even if a required member
			/// was stored as null.
			/// </summary>
			protected override SqlClusterBy CreateObject(SerializerContext ctx)
			{
				return new SqlClusterBy(
					(SqlClusterStart)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<SqlPunctuator>.Read(ctx),
					Sequence<SqlExpr, SqlComma>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// SqlClusterBy's builder
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlClusterBy>
		{
			private BaseBuilder.Member<SqlClusterStart> cluster;
			private bool? lpar;
			private Sequence<SqlExpr, SqlComma> elementList;
			private SequenceBuilder<SqlExpr, SqlComma> elementListBuilder;
			private bool? rpar;

			public Builder(SqlClusterBy origin = null): base(origin)
			{
				if(origin != null)
				{
					cluster.Value = origin.Cluster;
					// Only true is ever recorded; an absent parenthesis leaves lpar null, which
					// Copy reads as "keep origin's value", and that is the same result.
					if(origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
					elementList = origin.ElementList;
					if(origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
				}
			}

			/// <summary>
			/// Returns the AST type ID.
			/// </summary>
			public override int TypeId => SqlConstants.ClusterBy;

			public SqlClusterStart Cluster
			{
				// Returns only a directly set value; a pending builder set through
				// SetClusterBuilder is resolved by GetValue at build time.
				get => cluster.Value;
				set => cluster.SetValue(value ?? throw new ArgumentNullException(
					nameof(value),
					"Cluster value can't be null.")
				, this);
			}

			public TBuilder GetClusterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlClusterStart
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return BaseBuilder.IBaseBuilder.GetBuilder<SqlClusterStart, TNode, TBuilder>(this, factory, ref cluster);
			}

			public void SetClusterBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlClusterStart
			{
				cluster.SetBuilder(builder, this);
			}

			public MemberProxy<SqlClusterStart> GetClusterSlot()
			{
				// Proxy works on the field by reference, so edits through it reach this builder's
				// member.
				return CreateMemberProxy<Builder, SqlClusterStart>(this, builder => ref builder.cluster);
			}

			public bool? Lpar
			{
				get => lpar;
				set
				{
					lpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created lazily from the current list. Once created, its built result takes
			/// precedence over elementList in BuildImpl.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ElementListBuilder => elementListBuilder ?? (elementListBuilder = CreateSequenceBuilder(elementList));

			public Sequence<SqlExpr, SqlComma> ElementList
			{
				get => elementList;
				set
				{
					elementList = value;
					SetModified();
					// Drops any sequence builder so the assigned list is not overridden by stale
					// builder contents at build time.
					elementListBuilder = null;
				}
			}

			public bool? Rpar
			{
				get => rpar;
				set
				{
					rpar = value;
					SetModified();
				}
			}

			protected override SqlClusterBy BuildImpl()
			{
				// With an origin, the node is rebuilt by copying, which preserves By and tracking.
				// A null Cluster or list falls back to the origin's values.
				if(Origin != null)
				{
					return Origin.Copy(
						cluster.GetValue(),
						lpar,
						elementListBuilder?.Build() ?? elementList,
						rpar,
						CopyTrackerToken
					);
				}

				// Without an origin, a missing required member surfaces as ArgumentNullException
				// from construction and is turned into the builder's missing-member error.
				try
				{
					return SqlEmit.Instance.ClusterBy(
						cluster.GetValue(),
						lpar,
						elementListBuilder?.Build() ?? elementList,
						rpar,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
