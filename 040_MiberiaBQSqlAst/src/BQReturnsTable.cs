using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// An immutable <see cref="IAst"/> class representing a RETURNS TABLE grammar element.
	/// </summary>
	public class BQReturnsTable : SqlReturnsType
	{
		/// <summary><see cref="IAst"/> node type name."/></summary>
		public const string NodeName = "ReturnsTable";
		/// <summary>
		/// Touching this field in every constructor makes sure the static initializer, which reads
		/// BQLanguageServices.InitToken, has run before any instance is built.
		/// </summary>
		private static readonly Nil InitToken = BQLanguageServices.InitToken;
	
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQReturnsTable"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal BQReturnsTable(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
			: this((MemberValidation(table, ltype, columnDeclaration, rtype)) ? table: null, ltype, columnDeclaration, rtype, 0)
		{
		}	
		/// <summary>
		/// Throws on the first null member in the order Table, Ltype, ColumnDeclaration, Rtype. An
		/// empty column sequence is not null and passes. It returns true so it can run in the
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
		{
			var error = table == null? "Table":
			ltype == null? "Ltype":
			columnDeclaration == null? "ColumnDeclaration":
			rtype == null? "Rtype":
			null;
			if(error != null)
				throw new ArgumentNullException(error, "BQReturnsTable must not contain null members.");
			return true;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQReturnsTable"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQReturnsTable(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype, int __filler)
			: base(0)
		{
			// This discard reads the static field only for its initialization side effect.
			_ = InitToken;
			this.Table = table;
			this.Ltype = ltype;
			this.ColumnDeclaration = columnDeclaration;
			this.Rtype = rtype;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQReturnsTable"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal BQReturnsTable(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(table, ltype, columnDeclaration, rtype)) ? table: null, ltype, columnDeclaration, rtype)
		{
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQReturnsTable"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQReturnsTable(ref LocationInfo locationInfo, SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Table = table;
			this.Ltype = ltype;
			this.ColumnDeclaration = columnDeclaration;
			this.Rtype = rtype;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQReturnsTable"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQReturnsTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, erroneous <see cref="BQReturnsTable"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected internal BQReturnsTable(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, missing <see cref="BQReturnsTable"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected internal BQReturnsTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, dummy <see cref="BQReturnsTable"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected BQReturnsTable(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
	
		/// <summary>Gets the node type identifier for this <see cref="IAst"/> instance.</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.ReturnsTable; } }
		/// <summary>Fills the given <see cref="IAst"/> <paramref name="slot"/> with the child value at the specified <paramref name="index"/> location.</summary>
		/// <exception cref="ArgumentException">If <paramref name="index"/> is out of bounds (0 to SlotCount - 1).</exception>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Unlike the single-node slots, the column sequence fills its own slot at index 2. The
			// order must match SlotCount and the serializer.
			switch(index)
			{
				case 0: return slot.Fill(Table);
				case 1: return slot.Fill(Ltype);
				// The sequence fills the slot with its column definitions and commas.
				case 2: return ColumnDeclaration.Fill(ref slot);
				case 3: return slot.Fill(Rtype);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>Gets the number of children in this <see cref="IAst"/> instance.</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		/// <summary>Provides access to this node factory</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<BQReturnsTable, BQReturnsTable.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQReturnsTable, BQReturnsTable.Builder>
		{
			protected override BQReturnsTable CreateErrorNode(ref LocationInfo location)
			{
				return new BQReturnsTable(ref location);
			}
			protected override BQReturnsTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQReturnsTable(text);
			}
			public override BQReturnsTable.Builder CreateBuilder(BQReturnsTable node)
			{
				return new BQReturnsTable.Builder(node);
			}
		}
		/// <summary>
		/// The factory is created lazily on first access to Factory.
		/// </summary>
		private static NodeFactory factory = null;
		
		#region Copy Method
		
		/// <summary>
		/// Creates a new node or returns <c>this</c> node with the replacements specified.
		/// <br /> Nodes will only be recreated if the replaced node differs from the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQReturnsTable Copy(Sequence<SqlColumnDefinition, SqlComma> columnDeclaration = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the columns can be replaced. Table and both punctuators always come from this
			// node, and null keeps the current columns.
			if(columnDeclaration == null || columnDeclaration == ColumnDeclaration)
				return this;
			BQReturnsTable copy = BQEmit.Instance.CreateReturnsTable(Table, Ltype, columnDeclaration, Rtype);
			// This records the copy against this node so the token source can link the two.
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion Copy Method

		/// <summary>
		/// Replaces the <c>this</c> node with a equivalent new node as specified by <paramref name="ctx"/> <see cref="ReplacerContext"/>.
		/// <br /> Nodes will only be recreated if a replacement exists for one of its members or one of its children is replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, including the whole column sequence, goes through the context, so
			// replacing any one of them leads to a rebuilt node.
			return BQEmit.Instance.CreateReturnsTable(ctx.Apply(Table), ctx.Apply(Ltype), ctx.Apply(ColumnDeclaration), ctx.Apply(Rtype));
		}

		// Class members
		/// <summary>Represents the <c>TABLE</c> member of a RETURNS TABLE command grammar element.</summary>
		public readonly SqlKeyword Table;
		/// <summary>Represents the <c>Ltype</c> member of a RETURNS TABLE command grammar element.</summary>
		public readonly SqlPunctuator Ltype;
		/// <summary>Represents the comma-separated column definitions of a RETURNS TABLE command grammar element.</summary>
		public readonly Sequence<SqlColumnDefinition, SqlComma> ColumnDeclaration;
		/// <summary>Represents the <c>rtype</c> member of a RETURNS TABLE command grammar element.</summary>
		public readonly SqlPunctuator Rtype;

		//Property Members
		
		/// <summary>
		/// If the base <see cref="LanguageServices"/> for this node.
		/// <br /> Useful for cross-language <see cref="PrimitiveTypeNode"/> comparisons.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
		/// <summary>
		/// This class is exported through MEF as an ISerializerDelegate and is found by discovery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQReturnsTable>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The column sequence writes itself between Ltype and Rtype. CreateObject must read in
			/// the same order.
			/// </summary>
			protected override void WriteChildren(BQReturnsTable node, SerializerContext ctx)
			{
				ctx.Write(node.Table);
				ctx.Write(node.Ltype);
				node.ColumnDeclaration.Serialize(ctx);
				ctx.Write(node.Rtype);
			}

			protected override BQReturnsTable CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so Sequence.Read runs after Ltype and
				// before Rtype, matching WriteChildren. The filler 0 skips null validation.
				return new BQReturnsTable((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnDefinition, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// This value is returned as the serializer Key.
		/// </summary>
		private const long uniqueKey = 639276723730035049L;
			
		#region Builder Class
		/// <summary>A mutable <see cref="BQReturnsTable"/> node builder.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQReturnsTable>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="BQReturnsTable.Builder"/> optioncaling the given
			/// <see cref="BQReturnsTable"/> <paramref name="origin"/> as default values. 
			/// </summary>
			public Builder(BQReturnsTable origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Only the column sequence is carried into the builder. The keyword and
					// punctuators stay with Origin.
					columnDeclaration = origin.ColumnDeclaration;
				}
			}

			/// <summary>Gets the kind of node this builder creates.</summary>
			public override int TypeId { get { return BQConstants.ReturnsTable; } }

			
			#region ColumnDeclaration Member Property

			/// <summary>
			/// Gets the optional <see cref="IAstBuilder{TNode}"/> of the <see cref="ColumnDeclaration"/> sequence.
			/// </summary>
			public SequenceBuilder<SqlColumnDefinition, SqlComma> ColumnDeclarationBuilder
			{
				// The sequence builder is created lazily from the current columns. Edits made
				// through it take precedence at build time.
				get { return columnDeclarationBuilder ?? (columnDeclarationBuilder = CreateSequenceBuilder(columnDeclaration)); }
			}

			/// <summary>
			/// Gets or sets the contents of the ColumnDeclaration element.
			/// </summary>
			public Sequence<SqlColumnDefinition, SqlComma> ColumnDeclaration
			{
				get { return columnDeclaration; }
				set
				{
					// Setting a new sequence discards any pending sequence builder, so a set made
					// after builder edits wins and those edits are lost.
					columnDeclaration = value;
					// The builder is marked modified even if the same sequence is assigned again.
					SetModified();
					columnDeclarationBuilder = null;
				}
			}
			private SequenceBuilder<SqlColumnDefinition, SqlComma> columnDeclarationBuilder;
			private Sequence<SqlColumnDefinition, SqlComma> columnDeclaration;
			#endregion


			#region Build Method * Implementation of the IBuilder Interface *
			/// <summary>
			/// When both exist, the sequence builder output is preferred over the plain field.
			/// Without an Origin, BQEmit creates the whole node from the columns and comments.
			/// </summary>
			protected override BQReturnsTable BuildImpl()
			{
				// Build should construct a new node if Origin has been modified - Otherwise
				//  we can just return the Origin since this builder represents it. 
				if(Origin != null)
				{
					// Table and the punctuators come from Origin, so only the columns can differ
					// in the result.
					return Origin.Copy(columnDeclarationBuilder?.Build() ?? columnDeclaration, CopyTrackerToken);
				}
				// Build a new node otherwise
				try
				{
					// A builder with no Origin and no columns set passes null here. The resulting
					// ArgumentNullException is turned into a missing-member error.
					return BQEmit.Instance.ReturnsTable(columnDeclarationBuilder?.Build() ?? columnDeclaration, Comments);
				}
				catch(ArgumentNullException err)
				{
					throw GetMissingMemberException(err);
				}
			}
			#endregion Build Method * Implementation of the IBuilder Interface *
		}
		#endregion Builder Class
	}
}
