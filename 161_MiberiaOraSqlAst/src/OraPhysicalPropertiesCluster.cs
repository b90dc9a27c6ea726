/*
 * Holds the CLUSTER part of a physical-properties clause as an immutable tree node, with a
 * keyword, a cluster name, parentheses and a comma-separated list of key column names. Generic
 * tree code walks the children through five slots, and the column list fills its slot as a
 * sequence. Nodes are made by validating constructors, by the serializer (which skips validation),
 * by Copy and Replace through OraEmit.Instance, or by the nested Builder. The Builder edits only
 * the cluster name and the column list. The cluster name can be given directly or through a child
 * builder. The list can be replaced whole or edited through a lazily made SequenceBuilder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using OraNode = Miberia.Ora.Sql.Ast.OraCompound;

namespace Miberia.Ora.Sql.Ast
{
	using Builder = OraPhysicalPropertiesCluster.Builder;

	/// <summary>
	/// Represents a [DEFERRED]* STORAGE(*) TABLESPACE segment43 CLUSTER * clause.
	/// </summary>
	public class OraPhysicalPropertiesCluster : OraStartingPhysicalProperty
	{
		#region Children
		public readonly SqlKeyword Cluster; //CLUSTER
		public readonly SqlName ClusterName; //Name
		public readonly SqlPunctuator Lpar; //(
		/// <summary>
		/// Names separated by commas; a missing list is null and rejected, but the code does not
		/// check whether a present list is empty.
		/// </summary>
		public readonly Sequence<SqlName, SqlComma> ClusterKeyColumnList; //Name ,
		public readonly SqlPunctuator Rpar; //)
		#endregion

		#region Constructor/s

		/// <summary>
		/// Creates a new [DEFERRED]* STORAGE(*) TABLESPACE segment43 CLUSTER * clause.
		/// </summary>
		/// <remarks>
		/// Children:
		/// <para>0. Cluster </para>
		/// <para>1. ClusterName </para>
		/// <para>2. Lpar </para>
		/// <para>3. ClusterKeyColumnList </para>
		/// <para>4. Rpar </para>
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesCluster(SqlKeyword cluster, SqlName clusterName, SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, SqlPunctuator rpar)
			: this(
				MemberValidation(cluster, clusterName, lpar, clusterKeyColumnList, rpar) ? cluster : null,
				clusterName,
				lpar,
				clusterKeyColumnList,
				rpar					, 0)
		{

		}

		/// <summary>
		/// Reports the first null argument in the order Cluster, ClusterName, Lpar,
		/// ClusterKeyColumnList, Rpar; for example, if only lpar and rpar are null, the exception
		/// names Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword cluster, SqlName clusterName, SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, SqlPunctuator rpar)
		{
			string missingArgument =
				cluster == null ? "Cluster" :
				clusterName == null ? "ClusterName" :
				lpar == null ? "Lpar" :
				clusterKeyColumnList == null ? "ClusterKeyColumnList" :
				rpar == null ? "Rpar" :
				null;

			if (missingArgument != null)
				throw new ArgumentNullException(missingArgument, "OraPhysicalPropertiesCluster must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores all five children unchecked; the serializer's CreateObject builds nodes through
		/// this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesCluster(SqlKeyword cluster, SqlName clusterName, SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, SqlPunctuator rpar, int __filler) : base(0)
		{
			Cluster = cluster;
			ClusterName = clusterName;
			Lpar = lpar;
			ClusterKeyColumnList = clusterKeyColumnList;
			Rpar = rpar;
		}

		/// <summary>
		/// Validates like the plain internal constructor, then passes the position to the base with
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesCluster(SqlKeyword cluster, SqlName clusterName, SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo,
				MemberValidation(cluster, clusterName, lpar, clusterKeyColumnList, rpar) ? cluster : null,
				clusterName,
				lpar,
				clusterKeyColumnList,
				rpar)
		{

		}

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesCluster(ref LocationInfo locationInfo, SqlKeyword cluster, SqlName clusterName, SqlPunctuator lpar, Sequence<SqlName, SqlComma> clusterKeyColumnList, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			Cluster = cluster;
			ClusterName = clusterName;
			Lpar = lpar;
			ClusterKeyColumnList = clusterKeyColumnList;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesCluster(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesCluster(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node: only the position is kept, isError is true, and every child field stays
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesCluster(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesCluster(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Compound Overrides
		/// <summary>
		/// Returns the node type id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PhysicalPropertiesCluster; } }

		/// <summary>
		/// Returns the Slot at the given index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Cluster);
				case 1: return slot.Fill(ClusterName);
				case 2: return slot.Fill(Lpar);
				// The column list fills the slot itself, unlike the single-node children, which go
				// through slot.Fill.
				case 3: return ClusterKeyColumnList.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		#endregion

		#region Factory
		public const string NodeName = "PhysicalPropertiesCluster";
		[ExcludeFromCodeCoverage]
		public static Factory<OraPhysicalPropertiesCluster, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Serves as the Serializer's Key that identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723778767844L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPhysicalPropertiesCluster, Builder>
		{
			protected override OraPhysicalPropertiesCluster CreateErrorNode(ref LocationInfo location)
			{
				return new OraPhysicalPropertiesCluster(ref location);
			}

			protected override OraPhysicalPropertiesCluster CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPhysicalPropertiesCluster(text);
			}

			public override Builder CreateBuilder(OraPhysicalPropertiesCluster node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPhysicalPropertiesCluster>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraPhysicalPropertiesCluster node, SerializerContext ctx)
			{
				ctx.Write(node.Cluster);
				ctx.Write(node.ClusterName);
				ctx.Write(node.Lpar);
				// The list writes itself between the two punctuators, so CreateObject must read it
				// with Sequence.Read at the same position.
				node.ClusterKeyColumnList.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override OraPhysicalPropertiesCluster CreateObject(SerializerContext ctx)
			{
				return new OraPhysicalPropertiesCluster(
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Sequence<SqlName, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(), 0);
			}

		}
		#endregion

		#region Copy/Replace

		/// <summary>
		/// Copies the original node with the given modifications.
		/// Omitted members will be copied as well.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesCluster Copy(
				SqlName	clusterName = null,
				Sequence<SqlName, SqlComma>	clusterKeyColumnList = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Cluster, Lpar and Rpar are always reused from this node, and a null argument keeps
			// the current value, so neither the name nor the list can be cleared through Copy.
			var newNode = OraEmit.Instance.CreatePhysicalPropertiesCluster(
				Cluster,
				clusterName ?? ClusterName,
				Lpar,
				clusterKeyColumnList ?? ClusterKeyColumnList,
				Rpar);
			TrackCopy(newNode, trackerTokenSource);

			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound
		Replace(ReplacerContext ctx)
		{

			// Each of the five children, the list included, goes through the replacer before the
			// node is rebuilt.
			return OraEmit.Instance.CreatePhysicalPropertiesCluster(
				ctx.Apply(Cluster),
				ctx.Apply(ClusterName),
				ctx.Apply(Lpar),
				ctx.Apply(ClusterKeyColumnList),
				ctx.Apply(Rpar));

		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPhysicalPropertiesCluster>
		{

			/// <summary>
			/// Can hold either a name or a child builder; GetValue at build time gives the current
			/// result of either.
			/// </summary>
			Member<SqlName> clusterName;
			Sequence<SqlName, SqlComma> clusterKeyColumnList;
			/// <summary>
			/// Created only on first use of ClusterKeyColumnListBuilder; while it exists, its Build
			/// result wins over clusterKeyColumnList.
			/// </summary>
			SequenceBuilder<SqlName, SqlComma> clusterKeyColumnListBuilder;


			#region Constructor
			public Builder(OraPhysicalPropertiesCluster origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only the editable children are loaded; the keyword and parentheses stay on
					// the origin and come back through Copy.
					this.clusterName.Value = origin.ClusterName;
					this.clusterKeyColumnList = origin.ClusterKeyColumnList;
				}
			}
			#endregion


			#region Overrides


			public override int TypeId { get { return OraConstants.PhysicalPropertiesCluster; } }

			#endregion

			#region Members
			public SqlName ClusterName
			{
				get { return clusterName.Value; }
				// Null is rejected whether or not there is an origin, unlike the Number setter in
				// the PCTTHRESHOLD builder.
				set { clusterName.SetValue(value ?? throw new ArgumentNullException("value", "ClusterName value can't be null."), this); }
			}

			public TBuilder GetClusterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Goes through the IBaseBuilder interface and hands clusterName by reference, so
				// the field itself, not a copy, ends up holding the child builder.
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref clusterName);
			}

			public void SetClusterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				clusterName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetClusterNameSlot()
			{
				// The lambda returns a reference to the builder's field, so reads and writes
				// through the proxy reach clusterName directly.
				return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.clusterName);
			}

			public SequenceBuilder<SqlName, SqlComma> ClusterKeyColumnListBuilder { get
				{
					// Starts from the list as it is now; later edits go to this builder and not to
					// clusterKeyColumnList.
					return clusterKeyColumnListBuilder ?? (clusterKeyColumnListBuilder = CreateSequenceBuilder(clusterKeyColumnList));
				}
			}

			public Sequence<SqlName, SqlComma> ClusterKeyColumnList
			{
				get { return clusterKeyColumnList; }
				// Dropping the sequence builder makes the new list take effect; otherwise the
				// older builder's Build result would override it at build time.
				set { clusterKeyColumnList = value; SetModified(); clusterKeyColumnListBuilder = null; }
			}

			#endregion Nodes
            #region Build

            protected override OraPhysicalPropertiesCluster BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, only the name and list are passed; the punctuators and
					// keyword are copied from the origin inside Copy.
					return Origin.Copy(
						clusterName: clusterName.GetValue(),
						clusterKeyColumnList: clusterKeyColumnListBuilder?.Build() ?? clusterKeyColumnList,
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, OraEmit gets the name, the list and the Comments, and
						// any null it rejects becomes a missing-member error below.
						return OraEmit.Instance.PhysicalPropertiesCluster(
								clusterName.GetValue(),
								clusterKeyColumnListBuilder?.Build() ?? clusterKeyColumnList,
								Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}

			}

			#endregion
		}

		#endregion

	}
}
