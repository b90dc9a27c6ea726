/*
 * Represents a FILETABLE table option as an immutable syntax node holding one required
 * keyword-equals expression. The validating constructors throw ArgumentNullException when that
 * member is null. The protected constructors assign it directly for serialization and error nodes.
 * Copy forwards its arguments to the member's own Copy and wraps the result. The Builder always
 * produces a new node through TSqlEmit.Instance and uses any origin only to seed its single
 * member.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
	public class TSqlTableOptionFileTable
		: TSqlTableOption
	{
		public readonly TSqlKeywordEqualsExpr FileTable;

		/// <summary>
		/// MemberValidation either throws or returns true, so the member passes through unchanged;
		/// the trailing 0 picks the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionFileTable(
			TSqlKeywordEqualsExpr fileTable
		) : this(MemberValidation(fileTable) ? fileTable : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TSqlKeywordEqualsExpr fileTable
		) {
			// With one required member, the only outcome besides success is an exception naming
			// FileTable.
			string __resultName = null;
			__resultName =
				fileTable == null ? "FileTable" :
				 null;

			if (__resultName != null) {
				throw new ArgumentNullException(__resultName, "TSqlTableOptionFileTable must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns without checks; used by the validating constructor and by the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionFileTable(
			TSqlKeywordEqualsExpr fileTable,
			int __filler
		) : base(0)
		{
			this.FileTable = fileTable;
		}

		public const string NodeName = "TableOptionFileTable";

		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionFileTable(
			TSqlKeywordEqualsExpr fileTable,
			ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(fileTable) ? fileTable : null)
		{
		}

		/// <summary>
		/// Located variant; false tells the base that this is a well-formed node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionFileTable(ref LocationInfo locationInfo, TSqlKeywordEqualsExpr fileTable) : base(ref locationInfo, false)
		{
			this.FileTable = fileTable;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionFileTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node constructors used by NodeFactory, which leave FileTable null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionFileTable(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionFileTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionFileTable(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.TableOptionFileTable;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The only valid slot is index 0, matching SlotCount of 1; any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(this.FileTable);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableOptionFileTable, Builder>
		{
			protected override TSqlTableOptionFileTable CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTableOptionFileTable(ref location);
			}

			protected override TSqlTableOptionFileTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTableOptionFileTable(text);
			}

			public override Builder CreateBuilder(TSqlTableOptionFileTable node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableOptionFileTable, Builder> Factory
		{
			get
			{
				// Created on first access and then returned for every later call.
				if (factory == null)
				{
					factory = new NodeFactory();
				}

				return factory;
			}
		}

		/// <summary>
		/// Keyword, expr and the tracker source go to FileTable.Copy, and the outer node is rebuilt
		/// around that copy before it is tracked as well.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTableOptionFileTable Copy(
			SqlName keyword = null,
			SqlExpr expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var copy = TSqlEmit.Instance.CreateTableOptionFileTable(this.FileTable.Copy(
				keyword,
				expr,
				trackerTokenSource
			));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the single member and rebuilds the node through
			// TSqlEmit.
			return TSqlEmit.Instance.CreateTableOptionFileTable(
				ctx.Apply(this.FileTable)
			);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlTableOptionFileTable>
		{
			/// <summary>
			/// Seeded from the origin in the constructor; SetFileTableBuilder can attach a nested
			/// builder to it instead.
			/// </summary>
			private BaseBuilder.Member<TSqlKeywordEqualsExpr> fileTable;

			public Builder(TSqlTableOptionFileTable origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.fileTable.Value = origin.FileTable;
				}
			}

			public override int TypeId
			{
			    get { return TSqlConstants.TableOptionFileTable; }
			}

			public TSqlKeywordEqualsExpr FileTable
			{
				get
				{
					return this.fileTable.Value;
				}
				set
				{
					this.fileTable.SetValue(value ?? throw new ArgumentNullException("value", "FileTable value can't be null."), this);
				}
			}

			public TBuilder GetFileTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : TSqlKeywordEqualsExpr
			    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			    return GetBuilder<TSqlKeywordEqualsExpr, TNode, TBuilder>(factory, ref this.fileTable);
			}

			public void SetFileTableBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : TSqlKeywordEqualsExpr {
			    this.fileTable.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlKeywordEqualsExpr> GetFileTableSlot()
			{
				return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, b => ref b.fileTable);
			}

			/// <summary>
			/// No Copy of the origin is made, so the node is always rebuilt from fileTable; a
			/// missing member reaches here as ArgumentNullException and is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override TSqlTableOptionFileTable BuildImpl()
			{
				try
				{
					return TSqlEmit.Instance.TableOptionFileTable(
						this.fileTable.GetValue()
					);
				}
				catch (ArgumentNullException __e)
				{
					throw GetMissingMemberException(__e);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlTableOptionFileTable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the one member; CreateObject reads it back and passes it to the
			/// non-validating constructor.
			/// </summary>
			protected override void WriteChildren(TSqlTableOptionFileTable node, SerializerContext ctx)
			{
				ctx.Write(node.FileTable);
			}

			protected override TSqlTableOptionFileTable CreateObject(SerializerContext ctx)
			{
				return new TSqlTableOptionFileTable(
					(TSqlKeywordEqualsExpr)ctx.Read(),
					0);
			}
		}
		private const long uniqueKey = 639276723842221954L;
	}

}
