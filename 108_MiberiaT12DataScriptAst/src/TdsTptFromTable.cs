/*
 * Models an immutable node with a required Table keyword, an optional Delimited keyword and a
 * required literal-expression TableName, and supports building, copying, rewriting and serializing
 * it. The public constructors reject a null Table or TableName through MemberValidation and then
 * chain to protected constructors that only assign fields. The error and text constructors create
 * nodes without members. Index-based slot access, the Serializer and Replace all handle the
 * children in the order Table, Delimited, TableName. The nested Builder keeps a Delimited flag and
 * a TableName member and produces a node through Copy on its origin, or through TdsEmit when it
 * starts empty.
 */
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessage("GeneratedCode", "", Justification="Generated code automatically suppresses analysis on this artifact.")]
namespace Miberia.T12Data.Script.Ast {

	/// <summary>
	/// No member can be reassigned after construction, so every change yields a new node through
	/// Copy, Replace or the Builder.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("GeneratedCode", "", Justification="Generated code automatically suppresses analysis on this artifact.")]
	public class TdsTptFromTable : global::Miberia.T12Data.Script.Ast.TdsCompound, global::Miberia.T12Data.Script.Ast.ITptAst {

		/// <exclude/>
		private static global::Miberia.T12Data.Script.Ast.TdsTptFromTable.NodeFactory factory;

		/// <summary>
		/// Required keyword that is never null on a validated node. Copy keeps it unchanged and has
		/// no parameter to replace it.
		/// </summary>
		public readonly global::Miberia.T12Data.Script.Ast.TdsKeyword Table;

		/// <summary>
		/// Empty when the delimited keyword is absent. The Builder and Copy handle it only as a
		/// present or absent flag.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> Delimited;

		/// <summary>
		/// Required literal that MemberValidation and the Builder's TableName setter both reject
		/// when null.
		/// </summary>
		public readonly global::Miberia.T12Data.Script.Ast.TdsLiteralExpr TableName;

		/// <exclude/>
		public const string NodeName = "TptFromTable";

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal TdsTptFromTable (
			global::Miberia.T12Data.Script.Ast.TdsKeyword table,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName)
			: this (MemberValidation(table, tableName) ? table : null, delimited, tableName, 0)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation (
			global::Miberia.T12Data.Script.Ast.TdsKeyword table,
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName)
		{
			// Table is tested first, so when both are null the exception names Table rather than
			// TableName.
			var nullMemberName =
				(table == null) ? "Table"
				: (tableName == null) ? "TableName"
				: null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "TdsTptFromTable must not contain null members.");
			// The true result lets the check run inside the constructor initializer, where the
			// ternary then forwards table unchanged.
			return true;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromTable (
			global::Miberia.T12Data.Script.Ast.TdsKeyword table,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName,
			int __filler)
			: base (0)
			{
			// Assigns without checks. Validated callers and the Serializer both reach this
			// overload, and the int filler only distinguishes it from the other signatures.
			Table = table;
			Delimited = delimited;
			TableName = tableName;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal TdsTptFromTable (
			global::Miberia.T12Data.Script.Ast.TdsKeyword table,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName,
			ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation(table, tableName) ? table : null, delimited, tableName)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromTable (
			ref global::Zenletia.Common.AST.LocationInfo locationInfo,
			global::Miberia.T12Data.Script.Ast.TdsKeyword table,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName)
			: base (ref locationInfo, false)
			{
			// Passes isError false to the base, unlike the location-only constructor, which passes
			// true to mark an error node.
			Table = table;
			Delimited = delimited;
			TableName = tableName;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromTable (ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal TdsTptFromTable (
			global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base (text)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal TdsTptFromTable (ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: base (ref locationInfo, true)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromTable (global::Zenletia.Common.AST.PlainAtom node)
			: base (node)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			// The Builder's TypeId reports the same constant as this type code.
			get { return global::Miberia.T12Data.Script.Ast.TdsConstants.TptFromTable; }
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot (int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// Slot indices follow the member order Table, Delimited, TableName. Any index outside
			// 0 to 2 throws ArgumentException.
			switch (index)
			{
			case (0): return slot.Fill(this.Table);
			// The Option fills the slot through its own Fill instead of through slot.Fill, because
			// Delimited may be empty.
			case (1): return this.Delimited.Fill(ref slot);
			case (2): return slot.Fill(this.TableName);
			default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount
		{
			// This count must equal the number of cases in GetSlot.
			get { return 3; }
		}

		/// <summary>Represents the specific node factory for this AST class.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public static global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Script.Ast.TdsTptFromTable, global::Miberia.T12Data.Script.Ast.TdsTptFromTable.Builder> Factory
		{
			get
			{
				// The factory is built on first access and stored in the static field for later
				// calls, with no lock around the check.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Script.Ast.TdsTptFromTable, global::Miberia.T12Data.Script.Ast.TdsTptFromTable.Builder>
		{
			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromTable CreateErrorNode (
				ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Creates a memberless error node at the given location.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromTable(ref location);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromTable CreateErrorNode (
				global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Creates an error node holding raw text atoms in place of parsed members.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromTable(text);
			}

			/// <exclude/>
			public override global::Miberia.T12Data.Script.Ast.TdsTptFromTable.Builder CreateBuilder (
				global::Miberia.T12Data.Script.Ast.TdsTptFromTable node)
			{
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromTable.Builder(node);
			}
		}

		/// <summary>
		/// Key identifying this type's serializer, distinct from the TptFromSelect value.
		/// </summary>
		private const long uniqueKey = 639276723739203098;

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.T12Data.Script.Ast.TdsTptFromTable>
		{
			/// <exclude/>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <exclude/>
			protected override void WriteChildren (
				global::Miberia.T12Data.Script.Ast.TdsTptFromTable node,
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// CreateObject reads the children back in this exact order: Table, Delimited and
				// TableName.
				ctx.Write(node.Table);
				node.Delimited.Serialize(ctx);
				ctx.Write(node.TableName);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromTable CreateObject (
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Goes through the filler overload, so deserialized members skip MemberValidation.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromTable(
							(global::Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
							global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>.Read(ctx),
							(global::Miberia.T12Data.Script.Ast.TdsLiteralExpr)ctx.Read(),
							0);
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public class Builder
			: global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.T12Data.Script.Ast.TdsTptFromTable>
		{
			/// <summary>
			/// Tri-state flag: null leaves the origin's value, true adds the delimited keyword and
			/// false removes it when Copy runs.
			/// </summary>
			private bool? delimited;

			/// <summary>
			/// Holds either a literal value or a child builder attached through
			/// SetTableNameBuilder.
			/// </summary>
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.T12Data.Script.Ast.TdsLiteralExpr> tableName;

			/// <summary>
			/// With no origin, nothing is preset, and the Table keyword is supplied later by
			/// TdsEmit in BuildImpl.
			/// </summary>
			public Builder (global::Miberia.T12Data.Script.Ast.TdsTptFromTable origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					// A present keyword becomes true. An absent one leaves null, which Copy
					// resolves to the origin's empty option, so both paths agree.
					if (origin.Delimited.HasValue) this.delimited = origin.Delimited.HasValue;
					// Writes Value directly, so the TableName setter's null check is not applied
					// here.
					this.tableName.Value = origin.TableName;
				}
			}

			public override int TypeId
			{
				get { return global::Miberia.T12Data.Script.Ast.TdsConstants.TptFromTable; }
			}

			/// <exclude/>
			public bool? Delimited
			{
				get
				{
					return delimited;
				}
				set
				{
					delimited = value;
					// Marks the builder as modified on every assignment, null included.
					SetModified();
				}
			}

			/// <exclude/>
			public global::Miberia.T12Data.Script.Ast.TdsLiteralExpr TableName
			{
				get { return tableName.Value; }
				// A null value throws ArgumentNullException before it reaches SetValue.
				set { tableName.SetValue(value ?? throw new global::System.ArgumentNullException("value", "TableName value can't be null."), this); }
			}

			/// <exclude/>
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.T12Data.Script.Ast.TdsLiteralExpr
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// The tableName member is passed by ref so the base helper can inspect and update
				// this builder's own field.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.T12Data.Script.Ast.TdsLiteralExpr, TNode, TBuilder>(factory, ref tableName);
			}

			/// <exclude/>
			public void SetTableNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.T12Data.Script.Ast.TdsLiteralExpr
			{
				tableName.SetBuilder((global::Zenletia.Common.AST.IAstBuilder<global::Miberia.T12Data.Script.Ast.TdsLiteralExpr>)builder, this);
			}

			/// <exclude/>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.T12Data.Script.Ast.TdsLiteralExpr> GetTableNameSlot()
			{
				// The lambda returns a ref to the field, so the proxy acts on this builder's
				// tableName member directly.
				return CreateMemberProxy<Builder, global::Miberia.T12Data.Script.Ast.TdsLiteralExpr>(this, builder => ref builder.tableName);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromTable BuildImpl()
			{
				// Building from an origin is a copy that keeps Table and, for a null flag or
				// literal, the origin's value. For example, setting Delimited to false on a
				// builder over a delimited node produces a copy whose Delimited is empty.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						delimited,
						tableName.GetValue(),
						CopyTrackerToken);
				}
				// Without an origin, the flag, the table name and the builder's Comments are
				// handed to TdsEmit to create the node.
				try
				{
					return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.TptFromTable(
						tableName.GetValue(),
						delimited,
						Comments);
				}
				catch (global::System.ArgumentNullException error)
				{
					// Turns an ArgumentNullException from the emit call into the exception
					// returned by GetMissingMemberException.
					throw GetMissingMemberException(error);
				}
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public TdsTptFromTable Copy(
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] bool? delimited = null,
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] global::Miberia.T12Data.Script.Ast.TdsLiteralExpr tableName = null,
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The flag maps to the option: null keeps this.Delimited, true builds an Option from
			// Keyword.Delimited and false uses Option.Empty. For example, Copy(true) on a node
			// without the keyword yields one with it and the same Table and TableName.
			var copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptFromTable(
				this.Table,
				delimited == null ? this.Delimited : (delimited == true ? (global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>)(global::Miberia.T12Data.Script.Ast.TdsKeyword)global::Miberia.T12Data.Script.Ast.Keyword.Delimited : (global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>)global::Zenletia.Common.AST.Option.Empty),
				tableName ?? this.TableName);
			// Records the copy against the supplied tracker token source, which defaults to null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rewrites each child through the context, the option included, then creates a new
			// node from the three results.
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptFromTable(
				ctx.Apply(this.Table),
				ctx.Apply(this.Delimited),
				ctx.Apply(this.TableName));
		}
	}
}
