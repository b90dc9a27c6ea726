/*
 * Defines an immutable syntax-tree node made of an add/set/drop keyword, an option name and an
 * optional string literal, along with the code to create, copy, rewrite, serialize and build it.
 * The internal constructors run MemberValidation before handing off to a protected constructor, so
 * a null keyword or name fails with an ArgumentNullException that names the missing member.
 * GetSlot and SlotCount expose the three children by index in the order keyword, name, literal,
 * and the Serializer writes and reads them in that same order. Builder collects members mutably,
 * and BuildImpl either copies the origin node or emits a new one through Db2Emit.
 */
namespace Miberia.DB2.Sql.Ast
{
	using global::Zenletia.Common.AST;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System;
	using global::System.Collections.Immutable;
	using global::Miberia.AnsiSql.AST;
	using ReplacerContext = global::Zenletia.Common.Tools.ReplacerContext;
	
	public class Db2AlterNicknameOption : Db2Compound
	{
		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument so it executes before the
		/// protected constructor, and it either returns true or throws, so the conditional always
		/// passes keywordAddSetDrop through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterNicknameOption(Db2AddSetDropKeyword keywordAddSetDrop, SqlName nicknameOptionName, Option<SqlLiteral> stringConstant) : this(MemberValidation(keywordAddSetDrop, nicknameOptionName) ? keywordAddSetDrop : null, nicknameOptionName, stringConstant, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2AddSetDropKeyword keywordAddSetDrop, SqlName nicknameOptionName)
		{
			// The keyword is checked first, so when both are null the exception names
			// KeywordAddSetDrop, and StringConstant is never checked here.
			var __errorMetadata__ = keywordAddSetDrop == null ? "KeywordAddSetDrop" : nicknameOptionName == null ? "NicknameOptionName" : null;

			if (__errorMetadata__ != null)
			{
				throw new ArgumentNullException(__errorMetadata__, "Db2AlterNicknameOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterNicknameOption(Db2AddSetDropKeyword keywordAddSetDrop, SqlName nicknameOptionName, Option<SqlLiteral> stringConstant, int __filler) : base(0)
		{
			this.KeywordAddSetDrop = keywordAddSetDrop;
			this.NicknameOptionName = nicknameOptionName;
			this.StringConstant = stringConstant;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterNicknameOption(Db2AddSetDropKeyword keywordAddSetDrop, SqlName nicknameOptionName, Option<SqlLiteral> stringConstant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordAddSetDrop, nicknameOptionName) ? keywordAddSetDrop : null, nicknameOptionName, stringConstant) { }
		/// <summary>
		/// Passes isError false to the base, unlike the single-argument location constructor below,
		/// which marks an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AlterNicknameOption(ref LocationInfo locationInfo, Db2AddSetDropKeyword keywordAddSetDrop, SqlName nicknameOptionName, Option<SqlLiteral> stringConstant) : base(ref locationInfo, false)
		{
			this.KeywordAddSetDrop = keywordAddSetDrop;
			this.NicknameOptionName = nicknameOptionName;
			this.StringConstant = stringConstant;
		}
 
		[ExcludeFromCodeCoverage]
		protected Db2AlterNicknameOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterNicknameOption(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// NodeFactory uses this overload and the text overload to create error nodes, whose
		/// members stay at their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterNicknameOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected Db2AlterNicknameOption(PlainAtom node) : base(node) { }

		public readonly Db2AddSetDropKeyword KeywordAddSetDrop;
		public readonly SqlName NicknameOptionName;
		public readonly Option<SqlLiteral> StringConstant;

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AlterNicknameOption;
		/// <summary>
		/// Index 0 is the keyword, 1 the name and 2 the literal, which fills the slot through the
		/// Option's own Fill, and any other index throws, keeping the range in line with SlotCount
		/// of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ 
			switch(index)
			{
				case 0: return slot.Fill(KeywordAddSetDrop);
				case 1: return slot.Fill(NicknameOptionName);
				case 2: return StringConstant.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		public const string NodeName = "AlterNicknameOption";
		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterNicknameOption, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// A null argument keeps the current member, while for the literal a null Nullable keeps
		/// the current Option and any supplied Option, even an empty one, replaces it, so
		/// Copy(stringConstant: opt) keeps keyword and name and swaps only the literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterNicknameOption Copy(
			Db2AddSetDropKeyword keywordAddSetDrop = null, 
			SqlName nicknameOptionName = null,
			Option<SqlLiteral>? stringConstant = null,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateAlterNicknameOption(keywordAddSetDrop != null ? keywordAddSetDrop : this.KeywordAddSetDrop, nicknameOptionName ?? this.NicknameOptionName, stringConstant.HasValue ? stringConstant.Value : this.StringConstant);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateAlterNicknameOption(ctx.Apply(KeywordAddSetDrop), ctx.Apply(NicknameOptionName), ctx.Apply(StringConstant));
	
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AlterNicknameOption, Builder>
		{
			protected override Db2AlterNicknameOption CreateErrorNode(ref LocationInfo location) => new Db2AlterNicknameOption(ref location);

			protected override Db2AlterNicknameOption CreateErrorNode(Sequence<PlainAtom> text) => new Db2AlterNicknameOption(text);

			public override Builder CreateBuilder(Db2AlterNicknameOption node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterNicknameOption>
		{
			public override long Key => Db2AlterNicknameOption.uniqueKey;
			protected override void WriteChildren(Db2AlterNicknameOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.KeywordAddSetDrop);
				ctx.Write(node.NicknameOptionName);
				node.StringConstant.Serialize(ctx);

			}
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and calls the
			/// non-validating constructor with the filler 0.
			/// </summary>
			protected override Db2AlterNicknameOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new Db2AlterNicknameOption((Db2AddSetDropKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlLiteral>.Read(ctx), 0);
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterNicknameOption>
		{
			/// <summary>
			/// The literal field stays null when the origin's Option has no value.
			/// </summary>
			public Builder(Db2AlterNicknameOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.keywordAddSetDrop = origin.KeywordAddSetDrop;
					this.nicknameOptionName.Value = origin.NicknameOptionName;
					if (origin.StringConstant.HasValue)
					{
						this.stringConstant = origin.StringConstant.Value;
					}
				}
			}

			public override int TypeId { get { return Db2Constants.AlterNicknameOption; } }

			Db2AddSetDropKeyword keywordAddSetDrop;
			/// <summary>
			/// Null is rejected only when there is no origin, and with an origin a null keyword
			/// reaches Copy, which then falls back to the origin's keyword.
			/// </summary>
			public Db2AddSetDropKeyword KeywordAddSetDrop { get { return keywordAddSetDrop; } set { if (this.Origin == null && value == null) throw new ArgumentNullException("value", "KeywordAddSetDrop value can't be null."); keywordAddSetDrop = value; SetModified(); } }

			Member<Miberia.AnsiSql.AST.SqlName> nicknameOptionName;
			/// <summary>
			/// The name setter rejects null in every case, and the Member can hold either a node or
			/// a nested builder set through SetNicknameOptionNameBuilder.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName NicknameOptionName { get { return nicknameOptionName.Value; } set { nicknameOptionName.SetValue(value ?? throw new ArgumentNullException("value", "NicknameOptionName value can't be null."), this); } }
			public TBuilder GetNicknameOptionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.nicknameOptionName); }
			public void SetNicknameOptionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName { this.nicknameOptionName.SetBuilder(builder, this); }
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNicknameOptionNameSlot() { return CreateMemberProxy(this, f => ref f.nicknameOptionName); }

			SqlLiteral stringConstant;
			/// <summary>
			/// Accepts null, and BuildImpl converts this field to Option&lt;SqlLiteral&gt; for
			/// Copy.
			/// </summary>
			public SqlLiteral StringConstant { get { return stringConstant; } set { stringConstant = value; SetModified(); } }

			/// <summary>
			/// With an origin, the builder's values go through Copy, so unset members fall back to
			/// the origin's, and without one Db2Emit builds the node, with any
			/// ArgumentNullException rethrown as a missing-member exception.
			/// </summary>
			protected override Db2AlterNicknameOption BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.keywordAddSetDrop, this.nicknameOptionName.GetValue(), (Option<SqlLiteral>)this.stringConstant, CopyTrackerToken);
				try { return Db2Emit.Instance.AlterNicknameOption(this.keywordAddSetDrop, this.nicknameOptionName.GetValue(), this.stringConstant); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}

		/// <summary>
		/// Lazily filled by the Factory property on first access.
		/// </summary>
		static NodeFactory factory = null;
		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723740036652L;
	}
}
