using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// AST TPumpErrorTable.
	/// </summary>
	public class TdsTPumpErrorTable : TdsStat, ITPump
	{

		/// <summary>
		///  AST children element ErrorTable.
		/// </summary>
		public readonly TdsKeyword ErrorTable;
		/// <summary>
		///  AST children element TableName.
		/// </summary>
		public readonly TdsTableName TableName;
		/// <summary>
		///  AST children element Append.
		/// </summary>
		public readonly Option<TdsKeyword> Append;
		/// <summary>
		///  AST children element NoDrop.
		/// </summary>
		public readonly Option<TdsKeyword> NoDrop;
		/// <summary>
		///  AST children element QueueTable.
		/// </summary>
		public readonly Option<TdsKeyword> QueueTable;

		public const string NodeName = "TPumpErrorTable";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739462974L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTPumpErrorTable(TdsKeyword errorTable, TdsTableName tableName, Option<TdsKeyword> append, Option<TdsKeyword> noDrop, Option<TdsKeyword> queueTable) : this(MemberValidation(errorTable, tableName) ? errorTable : null, tableName, append, noDrop, queueTable, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword errorTable, TdsTableName tableName)
		{
			string nullMemberName = errorTable is null ? "ErrorTable" : tableName is null ? "TableName" : null;

			if (nullMemberName != null)
			{
				throw new ArgumentNullException(nullMemberName, "TdsTPumpErrorTable must not contain null members.");
			}

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTable(TdsKeyword errorTable, TdsTableName tableName, Option<TdsKeyword> append, Option<TdsKeyword> noDrop, Option<TdsKeyword> queueTable, int __filler) : base(0)
		{
			this.ErrorTable = errorTable;
			this.TableName = tableName;
			this.Append = append;
			this.NoDrop = noDrop;
			this.QueueTable = queueTable;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTPumpErrorTable(TdsKeyword errorTable, TdsTableName tableName, Option<TdsKeyword> append, Option<TdsKeyword> noDrop, Option<TdsKeyword> queueTable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorTable, tableName) ? errorTable : null, tableName, append, noDrop, queueTable)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTable(ref LocationInfo locationInfo, TdsKeyword errorTable, TdsTableName tableName, Option<TdsKeyword> append, Option<TdsKeyword> noDrop, Option<TdsKeyword> queueTable) : base(ref locationInfo, false)
		{
			this.ErrorTable = errorTable;
			this.TableName = tableName;
			this.Append = append;
			this.NoDrop = noDrop;
			this.QueueTable = queueTable;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTPumpErrorTable(Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTPumpErrorTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTPumpErrorTable(PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TPumpErrorTable;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.ErrorTable);
				case 1: return slot.Fill(this.TableName);
				case 2: return this.Append.Fill(ref slot);
				case 3: return this.NoDrop.Fill(ref slot);
				case 4: return this.QueueTable.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpErrorTable, TdsTPumpErrorTable.Builder> Factory => factory ?? (factory = new NodeFactory());

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTPumpErrorTable Copy(TdsTableName tableName = null, bool? append = null, bool? noDrop = null, bool? queueTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdsEmit.Instance.CreateTPumpErrorTable(this.ErrorTable, tableName ?? this.TableName, append.HasValue ? append.Value ? (TdsKeyword)Keyword.Append : Option.Empty : this.Append, noDrop.HasValue ? noDrop.Value ? (TdsKeyword)Keyword.NoDrop : Option.Empty : this.NoDrop, queueTable.HasValue ? queueTable.Value ? (TdsKeyword)Keyword.QueueTable : Option.Empty : this.QueueTable);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTPumpErrorTable(ctx.Apply(this.ErrorTable), ctx.Apply(this.TableName), ctx.Apply(this.Append), ctx.Apply(this.NoDrop), ctx.Apply(this.QueueTable));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<TdsTPumpErrorTable, TdsTPumpErrorTable.Builder>
		{
			protected override TdsTPumpErrorTable CreateErrorNode(ref LocationInfo location) => new TdsTPumpErrorTable(ref location);
			protected override TdsTPumpErrorTable CreateErrorNode(Sequence<PlainAtom> text) => new TdsTPumpErrorTable(text);

			public override TdsTPumpErrorTable.Builder CreateBuilder(TdsTPumpErrorTable node) => new TdsTPumpErrorTable.Builder(node);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTPumpErrorTable>
		{
			public override long Key => TdsTPumpErrorTable.uniqueKey;

			protected override void WriteChildren(TdsTPumpErrorTable node, SerializerContext ctx)
			{
				ctx.Write(node.ErrorTable);
				ctx.Write(node.TableName);
				node.Append.Serialize(ctx);
				node.NoDrop.Serialize(ctx);
				node.QueueTable.Serialize(ctx);
			}

			protected override TdsTPumpErrorTable CreateObject(SerializerContext ctx) => new TdsTPumpErrorTable((TdsKeyword)ctx.Read(), (TdsTableName)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsKeyword>.Read(ctx), Option<TdsKeyword>.Read(ctx), 0);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpErrorTable>
		{
			Zenletia.Common.AST.BaseBuilder.Member<TdsTableName> tableName;
			bool? append;
			bool? noDrop;
			bool? queueTable;

			public Builder(TdsTPumpErrorTable origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.tableName.Value = origin.TableName;
					if (origin.Append.HasValue)
					{
						this.append = origin.Append.HasValue;
					}
					if (origin.NoDrop.HasValue)
					{
						this.noDrop = origin.NoDrop.HasValue;
					}
					if (origin.QueueTable.HasValue)
					{
						this.queueTable = origin.QueueTable.HasValue;
					}
				}
			}

			public override int TypeId => TdsConstants.TPumpErrorTable;
			public TdsTableName TableName { get { return this.tableName.Value; } set { this.tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this); } }
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.tableName);
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName => this.tableName.SetBuilder(builder, this);
			public Zenletia.Common.AST.MemberProxy<TdsTableName> GetTableNameSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdsTPumpErrorTable.Builder, TdsTableName>(this, static builder => ref builder.tableName);
			public bool? Append { get { return this.append; } set { this.append = value; this.SetModified(); } }
			public bool? NoDrop { get { return this.noDrop; } set { this.noDrop = value; this.SetModified(); } }
			public bool? QueueTable { get { return this.queueTable; } set { this.queueTable = value; this.SetModified(); } }

			protected override TdsTPumpErrorTable BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(this.tableName.GetValue(), this.append, this.noDrop, this.queueTable, base.CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.TPumpErrorTable(this.tableName.GetValue(), this.append, this.noDrop, this.queueTable, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}

}
