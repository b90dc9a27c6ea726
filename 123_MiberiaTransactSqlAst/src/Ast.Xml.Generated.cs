/*
 * Defines an immutable syntax-tree node for a full-text catalog path clause: an IN keyword, a PATH
 * keyword and an expression giving the root path. Nodes made through the internal constructors
 * must have all three members. The protected constructors, used by deserialization and by
 * NodeFactory's error nodes, skip that check. GetSlot, the serializer and Replace visit the
 * members in the order In, Path, RootPath. The nested Builder exposes only RootPath, and builds
 * either by copying an origin node with a new path or by asking TSqlEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlFulltextCatalogPath : TSqlCompound
	{
		/// <summary>Represents the member of AstType 'FulltextCatalogPath'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly SqlKeyword In;
		/// <summary>Represents the member of AstType 'FulltextCatalogPath'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly SqlKeyword Path;
		/// <summary>Represents the member of AstType 'FulltextCatalogPath'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly SqlExpr RootPath;
		public const string NodeName = "FulltextCatalogPath";
		private static NodeFactory factory;
		/// <summary>
		/// Value reported by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639312164147760271;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogPath(SqlKeyword @in, SqlKeyword path, SqlExpr rootPath) : this(MemberValidation(@in, path, rootPath) ? @in : null, path, rootPath, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @in, SqlKeyword path, SqlExpr rootPath)
		{
			// The first null member in declaration order is reported: if only rootPath is null the
			// parameter name is "RootPath", and if @in and rootPath are both null it is "In".
			var missingMember = @in == null ? "In" :
		path == null ? "Path" :
		rootPath == null ? "RootPath" :
		(string)null;

			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "TSqlFulltextCatalogPath must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogPath(SqlKeyword @in, SqlKeyword path, SqlExpr rootPath, int __filler) : base(0)
		{
			this.In = @in;
			this.Path = path;
			this.RootPath = rootPath;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogPath(SqlKeyword @in, SqlKeyword path, SqlExpr rootPath, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in, path, rootPath) ? @in : null, path, rootPath)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogPath(ref LocationInfo locationInfo, SqlKeyword @in, SqlKeyword path, SqlExpr rootPath) : base(ref locationInfo, false)
		{
			this.In = @in;
			this.Path = path;
			this.RootPath = rootPath;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogPath(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogPath(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogPath(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.FulltextCatalogPath; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.In);
				case 1: return slot.Fill(this.Path);
				case 2: return slot.Fill(this.RootPath);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlFulltextCatalogPath, TSqlFulltextCatalogPath.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogPath Copy(SqlExpr rootPath = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = TSqlEmit.Instance.CreateFulltextCatalogPath(In, Path, rootPath ?? RootPath);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through ctx.Apply before TSqlEmit rebuilds the node.
			return TSqlEmit.Instance.CreateFulltextCatalogPath(ctx.Apply(this.In), ctx.Apply(this.Path), ctx.Apply(this.RootPath));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlFulltextCatalogPath, Builder>
		{
			/// <summary>
			/// Error nodes made from a location get isError true and null members; those made from
			/// text are built from the PlainAtom sequence.
			/// </summary>
			protected override TSqlFulltextCatalogPath CreateErrorNode(ref LocationInfo location) => new TSqlFulltextCatalogPath(ref location);
			protected override TSqlFulltextCatalogPath CreateErrorNode(Sequence<PlainAtom> text) => new TSqlFulltextCatalogPath(text);
			public override Builder CreateBuilder(TSqlFulltextCatalogPath node) => new Builder(node);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlFulltextCatalogPath>
		{
			public override long Key { get { return TSqlFulltextCatalogPath.uniqueKey; } }

			protected override void WriteChildren(TSqlFulltextCatalogPath node, SerializerContext ctx)
			{
				ctx.Write(node.In);
				ctx.Write(node.Path);
				ctx.Write(node.RootPath);
			}

			/// <summary>
			/// The casts and read order mirror WriteChildren, so changing one requires changing the
			/// other.
			/// </summary>
			protected override TSqlFulltextCatalogPath CreateObject(SerializerContext ctx) => new TSqlFulltextCatalogPath((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlFulltextCatalogPath>
		{
			private Member<SqlExpr> rootPath;
			/// <summary>
			/// Seeds rootPath from the origin, so the builder starts from the origin's expression.
			/// </summary>
			public Builder(TSqlFulltextCatalogPath origin = null) : base(origin)
			{
				if (origin != null)
				{
					rootPath.Value = origin.RootPath;
				}
			}

			public override int TypeId { get { return TSqlConstants.FulltextCatalogPath; } }
			public SqlExpr RootPath
			{
				get { return this.rootPath.Value; }
				// A null assignment throws at once, with parameter name "value".
				set { this.rootPath.SetValue(value ?? throw new ArgumentNullException("value", "RootPath value can't be null."), this); }
			}
			public TBuilder GetRootPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.rootPath); }
			public void SetRootPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.rootPath.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetRootPathSlot() { return CreateMemberProxy(this, b => ref b.rootPath); }
			protected override TSqlFulltextCatalogPath BuildImpl()
			{
				if (this.Origin != null)
				{
					return Origin.Copy(rootPath.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.FulltextCatalogPath(rootPath.GetValue(), this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
