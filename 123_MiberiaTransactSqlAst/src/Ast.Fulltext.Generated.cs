/*
 * Defines an immutable syntax-tree node for a full-text catalog filegroup clause, made of an ON
 * keyword, a FILEGROUP keyword and a filegroup name. The internal constructors check all three
 * members for null before storing them. The protected constructors, used by deserialization and
 * error recovery, store their values unchecked or leave the members null. Slot access, the nested
 * serializer and Replace all walk the members in the same order: On, Filegroup, FilegroupName. The
 * nested Builder edits only the name, and builds either by copying its origin node or by asking
 * TSqlEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlFulltextCatalogFilegroup : TSqlCompound
	{
		/// <summary>Represents the member of AstType 'FulltextCatalogFilegroup'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly SqlKeyword On;
		/// <summary>Represents the member of AstType 'FulltextCatalogFilegroup'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly TSqlKeyword Filegroup;
		/// <summary>Represents the member of AstType 'FulltextCatalogFilegroup'.</summary>
		/// <remarks>All member nodes must return null for this member.</remarks>
		public readonly SqlName FilegroupName;
		public const string NodeName = "FulltextCatalogFilegroup";
		private static NodeFactory factory;
		/// <summary>
		/// Exposed as Serializer.Key, the value the serializer delegate reports for this node type.
		/// </summary>
		private const long uniqueKey = 639312164147757625;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogFilegroup(SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName) : this(MemberValidation(on, filegroup, filegroupName) ? on : null, filegroup, filegroupName, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName)
		{
			// Checks run in member order, so the first null member is the one named: with on set
			// and filegroup null, the parameter name is "Filegroup" even if filegroupName is null
			// too.
			var missingMember = on == null ? "On" :
		filegroup == null ? "Filegroup" :
		filegroupName == null ? "FilegroupName" :
		(string)null;

			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "TSqlFulltextCatalogFilegroup must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogFilegroup(SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName, int __filler) : base(0)
		{
			this.On = on;
			this.Filegroup = filegroup;
			this.FilegroupName = filegroupName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogFilegroup(SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, filegroup, filegroupName) ? on : null, filegroup, filegroupName)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogFilegroup(ref LocationInfo locationInfo, SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName) : base(ref locationInfo, false)
		{
			this.On = on;
			this.Filegroup = filegroup;
			this.FilegroupName = filegroupName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogFilegroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogFilegroup(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogFilegroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogFilegroup(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.FulltextCatalogFilegroup; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.On);
				case 1: return slot.Fill(this.Filegroup);
				case 2: return slot.Fill(this.FilegroupName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlFulltextCatalogFilegroup, TSqlFulltextCatalogFilegroup.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogFilegroup Copy(SqlName filegroupName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = TSqlEmit.Instance.CreateFulltextCatalogFilegroup(On, Filegroup, filegroupName ?? FilegroupName);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member passes through the replacer context, and a new node is built from the
			// results through TSqlEmit.
			return TSqlEmit.Instance.CreateFulltextCatalogFilegroup(ctx.Apply(this.On), ctx.Apply(this.Filegroup), ctx.Apply(this.FilegroupName));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlFulltextCatalogFilegroup, Builder>
		{
			protected override TSqlFulltextCatalogFilegroup CreateErrorNode(ref LocationInfo location) => new TSqlFulltextCatalogFilegroup(ref location);
			protected override TSqlFulltextCatalogFilegroup CreateErrorNode(Sequence<PlainAtom> text) => new TSqlFulltextCatalogFilegroup(text);
			public override Builder CreateBuilder(TSqlFulltextCatalogFilegroup node) => new Builder(node);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlFulltextCatalogFilegroup>
		{
			public override long Key { get { return TSqlFulltextCatalogFilegroup.uniqueKey; } }

			protected override void WriteChildren(TSqlFulltextCatalogFilegroup node, SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Filegroup);
				ctx.Write(node.FilegroupName);
			}

			/// <summary>
			/// Reads must follow the order used by WriteChildren; the filler constructor skips the
			/// null checks on deserialized members.
			/// </summary>
			protected override TSqlFulltextCatalogFilegroup CreateObject(SerializerContext ctx) => new TSqlFulltextCatalogFilegroup((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlFulltextCatalogFilegroup>
		{
			private Member<SqlName> filegroupName;
			/// <summary>
			/// Only FilegroupName can be edited here; when an origin node is given, its name seeds
			/// the builder.
			/// </summary>
			public Builder(TSqlFulltextCatalogFilegroup origin = null) : base(origin)
			{
				if (origin != null)
				{
					filegroupName.Value = origin.FilegroupName;
				}
			}

			public override int TypeId { get { return TSqlConstants.FulltextCatalogFilegroup; } }
			public SqlName FilegroupName
			{
				get { return this.filegroupName.Value; }
				// A null value is rejected at assignment time rather than at build time.
				set { this.filegroupName.SetValue(value ?? throw new ArgumentNullException("value", "FilegroupName value can't be null."), this); }
			}
			public TBuilder GetFilegroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.filegroupName); }
			public void SetFilegroupNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.filegroupName.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetFilegroupNameSlot() { return CreateMemberProxy(this, b => ref b.filegroupName); }
			protected override TSqlFulltextCatalogFilegroup BuildImpl()
			{
				if (this.Origin != null)
				{
					return Origin.Copy(filegroupName.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.FulltextCatalogFilegroup(filegroupName.GetValue(), this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
