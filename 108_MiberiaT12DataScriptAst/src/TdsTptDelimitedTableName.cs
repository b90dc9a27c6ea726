/*
 * Defines two syntax tree nodes: one holds a table name literal with an optional delimited
 * keyword, and the other holds a choice between that node and a single-access node. Each node
 * checks its members in its internal constructors and exposes them to generic traversal through
 * numbered slots. Nodes are never changed in place: Copy, Replace and each Builder make new nodes
 * through TdsEmit.Instance. A nested Serializer writes and reads the members in a fixed order
 * under a per-type key, and a nested NodeFactory makes error nodes and builders. A builder started
 * from an existing node goes through Copy, so unchanged members carry over.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SysUrnId = System.String;

namespace Miberia.T12Data.Script.Ast
{
	[ExcludeFromCodeCoverage]
	public class TdsTptDelimitedTableName: TdsCompound, ITptAst
	{
		/// <summary>
		/// Empty when the keyword is absent; only TableName is checked for null, since an Option
		/// carries its own absence.
		/// </summary>
		public readonly Option<TdsKeyword> Delimited;
		public readonly TdsLiteralExpr TableName;

		public const string NodeName = "TptDelimitedTableName";
		static NodeFactory factory;
		/// <summary>
		/// Serializer key that identifies this node type in a serialized stream; it must not clash
		/// with another node type's key.
		/// </summary>
		private const long uniqueKey = 639276723739169158;

		/// <summary>
		/// Throws ArgumentNullException naming the null member, otherwise returns true so it can
		/// run inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsLiteralExpr tableName)
		{
			var error = tableName == null? "TableName":
				default;
			if (error != default)
				throw new ArgumentNullException(error, "TdsTptDelimitedTableName must not contain null members.");

			return true;
		}

		
		/// <summary>
		/// Validation runs while the arguments for the chained constructor are evaluated, so a null
		/// table name throws before any field is set; the trailing 0 selects the field-setting
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDelimitedTableName(Option<TdsKeyword> delimited, TdsLiteralExpr tableName) : this(MemberValidation(tableName) ? delimited : default, tableName, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptDelimitedTableName(Option<TdsKeyword> delimited, TdsLiteralExpr tableName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableName) ? delimited : default, tableName) { }

		/// <summary>
		/// The unused int only gives this overload its own signature; it sets fields without
		/// validation, which the serializer relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableName(Option<TdsKeyword> delimited, TdsLiteralExpr tableName, int __filler)
		: base(0)
		{
			Delimited = delimited;
			TableName = tableName;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableName(ref LocationInfo locationInfo, Option<TdsKeyword> delimited, TdsLiteralExpr tableName)
		: base(ref locationInfo, false)
		{
			Delimited = delimited;
			TableName = tableName;
		}

		/// <summary>
		/// The constructors from here to the end of the group build error or raw-text nodes and
		/// leave both members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableName(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDelimitedTableName(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDelimitedTableName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableName(PlainAtom node)
		: base(node) { }

		/* IAst Members */

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.TptDelimitedTableName;
			}
		}

		/// <summary>
		/// Slot 0 is the optional keyword, which may fill nothing when empty, and slot 1 is the
		/// table name; SlotCount must stay equal to the number of indices handled here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return Delimited.Fill(ref slot);
			else if (index == 1)
				return slot.Fill(TableName);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/* INode members */

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDelimitedTableName, Builder> Factory => factory
			?? (factory = new NodeFactory());

		/// <summary>
		/// Delimited null keeps the current keyword, true sets the Delimited keyword and false
		/// clears it; a null tableName keeps the current one. For example, Copy(delimited: false)
		/// on a delimited node gives a node with an empty Delimited and the same TableName.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDelimitedTableName Copy(bool? delimited = default(bool?), TdsLiteralExpr tableName = null, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TdsEmit.Instance.CreateTptDelimitedTableName(
				delimited:
					delimited == null? Delimited:
					delimited.Value == true? (Option<TdsKeyword>)(TdsKeyword)Keyword.Delimited:
					(Option<TdsKeyword>)Option.Empty,
				tableName:
					tableName ?? TableName);
			// Links the new node to this one through the given token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for each member, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDelimitedTableName(
				delimited: ctx.Apply(Delimited),
				tableName: ctx.Apply(TableName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDelimitedTableName, Builder>
		{
			protected override TdsTptDelimitedTableName CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDelimitedTableName(ref location);
			}

			protected override TdsTptDelimitedTableName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDelimitedTableName(text);
			}

			public override Builder CreateBuilder(TdsTptDelimitedTableName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDelimitedTableName>
		{			
			public override long Key => uniqueKey;

			/// <summary>
			/// Delimited is written before TableName, and CreateObject must read them in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsTptDelimitedTableName node, SerializerContext ctx)
			{
				node.Delimited.Serialize(ctx);
				ctx.Write(node.TableName);
			}

			protected override TdsTptDelimitedTableName CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the Option is read before the table
				// name, which matches WriteChildren; the filler overload skips validation.
				return new TdsTptDelimitedTableName(
					delimited: Option<TdsKeyword>.Read(ctx),
					tableName: (TdsLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdsTptDelimitedTableName>
		{
			/// <summary>
			/// Null means keep or leave out the keyword, true means include it. An origin that
			/// lacks the keyword also gives null, not false, so an unchanged builder keeps the
			/// origin as it is.
			/// </summary>
			bool? delimited; 
			Member<TdsLiteralExpr> tableName;

			public Builder(TdsTptDelimitedTableName origin = null): base(origin)
			{
				if (origin != null)
				{
					delimited = origin.Delimited.HasValue? true: default(bool?);
					tableName.Value = origin.TableName;
				}
			}

			public override int TypeId => TdsConstants.TptDelimitedTableName;

			public bool? Delimited 
			{ 
				get 
				{ return this.delimited; }
				set
				{ this.delimited = value;
					this.SetModified(); }
			}
            public TdsLiteralExpr TableName 
			{ 
				get 
				{ return tableName.Value; }
				// Null is rejected here, so only a table name that was never set can be missing at
				// build time.
				set
				{ tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this); }
			}

			/// <summary>
			/// Returns a child builder for the table name made by the given factory, and links it
			/// to this builder's member.
			/// </summary>
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((IBaseBuilder)this).GetBuilder(factory, ref tableName); }
			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{ tableName.SetBuilder(builder, this); }

			/// <summary>
			/// Gives by-ref access to the member so generic code can read or replace it.
			/// </summary>
			public MemberProxy<TdsLiteralExpr> GetTableNameSlot() { 
				return CreateMemberProxy<Builder, TdsLiteralExpr>(this, m => ref m.tableName); }

			/// <summary>
			/// With an origin, Copy carries over unchanged members and tracks the copy; without
			/// one, the node is emitted fresh with this builder's comments.
			/// </summary>
			protected override TdsTptDelimitedTableName BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						delimited: delimited,
						tableName: tableName.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try { return TdsEmit.Instance.TptDelimitedTableName(
						tableName: tableName.GetValue(),
						delimited: delimited,
						comments: Comments); }
					catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
	}

	[ExcludeFromCodeCoverage]
	public class TdsTptDelimitedTableOrSingleAccess: TdsCompound, ITptAst
	{
		/// <summary>
		/// Holds exactly one of the two alternatives; its Value must not be null after validation.
		/// </summary>
		public readonly Choice<TdsTptDelimitedTableName, TdsSingleAccess> SchemaOrDelimitedTableName;

		public const string NodeName = "TptDelimitedTableOrSingleAccess";
		static NodeFactory factory;
		private const long uniqueKey = 639276723739170939;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName)
		{
			// Checks the Value inside the choice, since the choice itself is always present.
			var error = schemaOrDelimitedTableName.Value == null? "SchemaOrDelimitedTableName":
				default;
			if (error != default)
				throw new ArgumentNullException(error, "TdsTptDelimitedTableOrSingleAccess must not contain null members.");

			return true;
		}

		
		/// <summary>
		/// Validates before the field-setting overload runs; the trailing 0 selects that overload,
		/// as in the class above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDelimitedTableOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName) : this(MemberValidation(schemaOrDelimitedTableName) ? schemaOrDelimitedTableName : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptDelimitedTableOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(schemaOrDelimitedTableName) ? schemaOrDelimitedTableName : default) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableOrSingleAccess(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName, int __filler)
		: base(0)
		{
			SchemaOrDelimitedTableName = schemaOrDelimitedTableName;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableOrSingleAccess(ref LocationInfo locationInfo, Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName)
		: base(ref locationInfo, false)
		{
			SchemaOrDelimitedTableName = schemaOrDelimitedTableName;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableOrSingleAccess(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDelimitedTableOrSingleAccess(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDelimitedTableOrSingleAccess(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected TdsTptDelimitedTableOrSingleAccess(PlainAtom node)
		: base(node) { }

		/* IAst Members */

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.TptDelimitedTableOrSingleAccess;
			}
		}

		/// <summary>
		/// A single slot; the choice fills it with whichever alternative it holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return SchemaOrDelimitedTableName.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/* INode members */

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDelimitedTableOrSingleAccess, Builder> Factory => factory
			?? (factory = new NodeFactory());

		/// <summary>
		/// A choice whose Kind is 0 keeps the current member, and any other choice replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDelimitedTableOrSingleAccess Copy(Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TdsEmit.Instance.CreateTptDelimitedTableOrSingleAccess(
				schemaOrDelimitedTableName:
					schemaOrDelimitedTableName.Kind == 0? SchemaOrDelimitedTableName:
					schemaOrDelimitedTableName);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDelimitedTableOrSingleAccess(
				schemaOrDelimitedTableName: ctx.Apply(SchemaOrDelimitedTableName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDelimitedTableOrSingleAccess, Builder>
		{
			protected override TdsTptDelimitedTableOrSingleAccess CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDelimitedTableOrSingleAccess(ref location);
			}

			protected override TdsTptDelimitedTableOrSingleAccess CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDelimitedTableOrSingleAccess(text);
			}

			public override Builder CreateBuilder(TdsTptDelimitedTableOrSingleAccess node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDelimitedTableOrSingleAccess>
		{			
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTptDelimitedTableOrSingleAccess node, SerializerContext ctx)
			{
				// The choice writes itself, so it can record which alternative it holds along with
				// its value.
				node.SchemaOrDelimitedTableName.Serialize(ctx);
			}

			protected override TdsTptDelimitedTableOrSingleAccess CreateObject(SerializerContext ctx)
			{
				return new TdsTptDelimitedTableOrSingleAccess(
					schemaOrDelimitedTableName: Choice<TdsTptDelimitedTableName, TdsSingleAccess>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdsTptDelimitedTableOrSingleAccess>
		{
			Choice<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableName;
			/// <summary>
			/// Created lazily by SchemaOrDelimitedTableNameBuilder from the current choice; it is
			/// null until then.
			/// </summary>
			ChoiceBuilder<TdsTptDelimitedTableName, TdsSingleAccess> schemaOrDelimitedTableNameBuilder;

			public Builder(TdsTptDelimitedTableOrSingleAccess origin = null): base(origin)
			{
				if (origin != null)
				{
					this.schemaOrDelimitedTableName = origin.SchemaOrDelimitedTableName;
				}
			}

			public override int TypeId => TdsConstants.TptDelimitedTableOrSingleAccess;

			public ChoiceBuilder<TdsTptDelimitedTableName, TdsSingleAccess> SchemaOrDelimitedTableNameBuilder => this.schemaOrDelimitedTableNameBuilder
				?? (this.schemaOrDelimitedTableNameBuilder = this.CreateChoiceBuilder(this.schemaOrDelimitedTableName));

			public Choice<TdsTptDelimitedTableName, TdsSingleAccess> SchemaOrDelimitedTableName {
				get {
					return this.schemaOrDelimitedTableName; }
				set {
					// A null value is rejected only when there is no origin.
					if (this.Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "SchemaOrDelimitedTableName value can't be null.");
					this.schemaOrDelimitedTableName = value;
					SetModified();
					// Drops any choice builder so BuildImpl uses the newly set choice rather than
					// one built from the old value.
					this.schemaOrDelimitedTableNameBuilder = null; }
			}

			protected override TdsTptDelimitedTableOrSingleAccess BuildImpl()
			{
				if (Origin != null)
				{
					// When a choice builder exists, its result is built, stored back into the
					// field and used; otherwise the stored choice is used.
					return Origin.Copy(
						schemaOrDelimitedTableName: this.schemaOrDelimitedTableNameBuilder != null? schemaOrDelimitedTableName = this.schemaOrDelimitedTableNameBuilder.Build(): this.schemaOrDelimitedTableName,
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try { return TdsEmit.Instance.TptDelimitedTableOrSingleAccess(
						schemaOrDelimitedTableName: this.schemaOrDelimitedTableNameBuilder != null? schemaOrDelimitedTableName = this.schemaOrDelimitedTableNameBuilder.Build(): this.schemaOrDelimitedTableName); }
					catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
	}
}
