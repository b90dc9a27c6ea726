/*
 * Represents an Oracle LOCK TABLE statement as an immutable syntax node. It holds the LOCK and
 * TABLE keywords, a comma-separated list of table names, and the IN ... MODE part. As a
 * data-manipulation statement, it reports itself as a lock relation for lineage and as a LockTable
 * element. The validating constructors check all four members for null before chaining on, while
 * the serializer and the error paths bypass that check. Edits produce new nodes through Copy,
 * Replace or the Builder, which can change the name list as a whole sequence or through a lazily
 * created sequence builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Xml.Serialization;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	[GrammarElement("LOCK TABLE", true, false)]
	public class OraLockTable : SqlDataManipulationLanguage, IOraAst, IScriptLineageRelation
	{
		public readonly OraKeyword Lock;

		public readonly SqlKeyword Table;

		public readonly Sequence<OraLockTableName, SqlComma> LockTableName;

		public readonly OraLockTableInMode InMode;

		/// <summary>
		/// Fixed values reported through IScriptLineageRelation: category OTHER and relation kind
		/// Lock.
		/// </summary>
		public string CodeUnitCategory => "OTHER";

		public RelationKind RelationKind => RelationKind.Lock;

		public ElementKind GetElementKind()
		{
			return ElementKind.LockTable;
		}

		/// <summary>
		/// Validating entry point: MemberValidation runs inside the chained call before any
		/// assignment; the trailing 0 selects the non-validating overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal OraLockTable(OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode): this(
			MemberValidation(@lock, table, lockTableName, inMode) ? @lock : null, table, lockTableName, inMode, 0)
			{
			}

		/// <summary>
		/// Checks in the order Lock, Table, LockTableName, InMode and names only the first null it
		/// finds. For example, with both Table and InMode null, the exception names Table.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode)
		{
			System.String name =
				(@lock == null) ? "Lock" :
				(table == null) ? "Table" :
				(lockTableName == null) ? "LockTableName" :
				(inMode == null) ? "InMode" :
				null;
			if (name != null)
			{
				throw new global::System.ArgumentNullException(name, "OraLockTable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating constructor, used directly by the serializer's CreateObject.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockTable(OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode, int __filler):
			base(0)
		{
			// Reading the static InitToken ensures the type's static initializer, and with it
			// OraLanguageServices.InitToken, has run before the node is built; every constructor
			// does the same.
			global::System.Object initToken = InitToken;
			this.Lock = @lock;
			this.Table = table;
			this.LockTableName = lockTableName;
			this.InMode = inMode;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal OraLockTable(OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode, ref LocationInfo locationInfo):
			this(ref locationInfo,
			MemberValidation(@lock, table, lockTableName, inMode) ? @lock : null, table, lockTableName, inMode)
			{
			}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockTable(ref LocationInfo locationInfo, OraKeyword @lock, SqlKeyword table, Sequence<OraLockTableName, SqlComma> lockTableName, OraLockTableInMode inMode):
			base(ref locationInfo, isError: false)
		{
			global::System.Object initToken = InitToken;
			this.Lock = @lock;
			this.Table = table;
			this.LockTableName = lockTableName;
			this.InMode = inMode;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockTable(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
			global::System.Object initToken = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal OraLockTable(Sequence<PlainAtom> text): base(text) { global::System.Object initToken = InitToken; }

		/// <summary>
		/// Error-node constructors set up only location or raw text and leave all four members
		/// unset; NodeFactory uses these forms to build error nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal OraLockTable(ref LocationInfo locationInfo):
			base(ref locationInfo, isError: true)
		{
			global::System.Object initToken = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockTable(PlainAtom node): base(node) { global::System.Object initToken = InitToken; }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType
		{
			get { return OraConstants.LockTable; }
		}

		/// <summary>
		/// Children are numbered Lock, Table, name list, InMode, and the list fills its slot
		/// through the sequence's own Fill. Indices outside 0 to 3 throw, so this must agree with
		/// SlotCount of 4.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lock);
				case 1: return slot.Fill(Table);
				case 2: return LockTableName.Fill(ref slot);
				case 3: return slot.Fill(InMode);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<OraLockTable, OraLockTable.Builder>
		{
			protected override OraLockTable CreateErrorNode(ref LocationInfo location)
			{
				return new OraLockTable(ref location);
			}
			protected override OraLockTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLockTable(text);
			}
			public override OraLockTable.Builder CreateBuilder(OraLockTable node)
			{
				return new OraLockTable.Builder(node);
			}
		}

		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static Factory<OraLockTable, OraLockTable.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Exported to MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep the
		/// same member order, since reading back is purely positional.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLockTable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraLockTable node, SerializerContext ctx)
			{
				ctx.Write(node.Lock);
				ctx.Write(node.Table);
				node.LockTableName.Serialize(ctx);
				ctx.Write(node.InMode);
			}

			protected override OraLockTable CreateObject(SerializerContext ctx)
			{
				return new OraLockTable((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<OraLockTableName, SqlComma>.Read(ctx), (OraLockTableInMode)ctx.Read(), 0);
			}
		}

		public const string NodeName = "LockTable";
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		private const long uniqueKey = 639276723780205267L;

		/// <summary>
		/// A null argument keeps the current list or mode; Lock and Table are always carried over
		/// unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public OraLockTable Copy(Sequence<OraLockTableName, SqlComma> lockTableName = null, OraLockTableInMode inMode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraLockTable copy = OraEmit.Instance.CreateLockTable(this.Lock, this.Table, lockTableName ?? this.LockTableName, inMode ?? this.InMode);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLockTable(ctx.Apply(this.Lock), ctx.Apply(this.Table), ctx.Apply(this.LockTableName), ctx.Apply(this.InMode));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public class Builder : CompoundBuilder<OraLockTable>
		{
			/// <summary>
			/// Seeds the builder with the origin's list and mode, so building without edits copies
			/// the same members.
			/// </summary>
			public Builder(OraLockTable origin = null): base(origin)
			{
				if (origin != null)
				{
					this.lockTableName = origin.LockTableName;
					this.inMode.Value = origin.InMode;
				}
			}

			public override int TypeId { get { return OraConstants.LockTable; } }

			/// <summary>
			/// Created on first access from the current list; once it exists, BuildImpl uses its
			/// built result instead of the lockTableName field.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<OraLockTableName, SqlComma> LockTableNameBuilder
			{
				get { return this.lockTableNameBuilder ?? (this.lockTableNameBuilder = CreateSequenceBuilder<OraLockTableName, SqlComma>(this.lockTableName)); }
			}
			public Sequence<OraLockTableName, SqlComma> LockTableName
			{
				get { return this.lockTableName; }
				// Assigning a whole list discards any sequence builder, so edits made through the
				// old builder are not applied over the new list.
				set
				{
					this.lockTableName = value;
					this.SetModified();
					this.lockTableNameBuilder = null;
				}
			}
			private Sequence<OraLockTableName, SqlComma> lockTableName;
			private Zenletia.Common.AST.SequenceBuilder<OraLockTableName, SqlComma> lockTableNameBuilder;

			public OraLockTableInMode InMode
			{
				get { return this.inMode.Value; }
				// Null is rejected with ArgumentNullException before the value reaches the member.
				set { this.inMode.SetValue(value ?? throw new System.ArgumentNullException("value", "InMode value can't be null."), this); }
			}
			public TBuilder GetInModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraLockTableInMode where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.inMode);
			}
			public void SetInModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraLockTableInMode
			{
				this.inMode.SetBuilder(builder, this);
			}
			/// <summary>
			/// Returns a proxy over the inMode field, which the static lambda reaches by reference
			/// on the given builder.
			/// </summary>
			public MemberProxy<OraLockTableInMode> GetInModeSlot() {
				return CreateMemberProxy(this, static builder => ref builder.inMode);
			}
			private Member<OraLockTableInMode> inMode;

			/// <summary>
			/// With an origin, values flow through Copy, where a null mode keeps the origin's
			/// InMode. Without one, a new statement is emitted from mode, names and comments, and a
			/// missing member surfaces as the builder's missing-member exception instead of a raw
			/// ArgumentNullException.
			/// </summary>
			protected override OraLockTable BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.lockTableNameBuilder?.Build() ?? this.lockTableName, this.inMode.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.LockTable(this.inMode.GetValue(), this.lockTableNameBuilder?.Build() ?? this.lockTableName, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

	}
}
