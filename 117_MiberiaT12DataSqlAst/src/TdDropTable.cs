/*
 * Models a DROP TABLE statement as a syntax-tree node with five ordered children: Drop, optional
 * Temporary, Table, Name and optional All. The internal constructors check the required members
 * before handing off to protected constructors that only assign fields, while the error and text
 * constructors leave every child unset. GetSlot and SlotCount expose the children by index, Copy
 * and Replace rebuild the node through TdEmit, and the nested Serializer writes and reads the
 * children in slot order. The nested Builder holds the optional keywords as nullable flags and
 * either copies an origin node or emits a new one.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// <para><b>Grammar: DROP TABLE</b></para>
	/// <para>Defines a class corresponding to the DropTable AST node.</para>
	/// <para>Supporting types exposed by this node: </para>
	/// <para /><para>This class is a compound element with 5 children:</para><para>  0: <see cref="Drop"/> (<see cref="SqlKeyword"/>!)</para><para>  1: <see cref="Temporary"/> (<see cref="SqlKeyword"/>)</para><para>  2: <see cref="Table"/> (<see cref="SqlKeyword"/>!)</para><para>  3: <see cref="Name"/> (<see cref="SqlName"/>!)</para><para>  4: <see cref="All"/> (<see cref="SqlKeyword"/>)</para><para /><para><b>BNF:</b></para><blockquote><pre>DropTable ::= <i>t</i>DROP [dt] ![<i>t</i>TEMPORARY] <i>t</i>TABLE !SqlName [<i>t</i>ALL]
	/// </pre></blockquote>
	/// </summary>
	[Category("DDL", true, false), GrammarElement("DROP TABLE", true, false)]
	public class TdDropTable
		: SqlDropStatement
		, IT12DataAst
	{
		public readonly SqlKeyword Drop;
		public readonly Option<SqlKeyword> Temporary;
		public readonly SqlKeyword Table;
		public readonly SqlName Name;
		public readonly Option<SqlKeyword> All;

		public const string NodeName = "DropTable";

		/// <summary>
		/// Set once by the static constructor from TdLanguageServices.InitToken and read in each
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		public string CodeUnitCategory
		{
			get
			{
				return "TABLE";
			}
		}

		/// <summary>
		/// Yields exactly one object name, the dropped table.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<ISqlName> GetObjectNames()
		{
			yield return Name;
		}

		public override ElementKind GetElementKind()
		{
			return ElementKind.DropTable;
		}

		/// <summary>
		/// Initializes a new instance of the TdDropTable class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropTable(
			SqlKeyword drop,
			Option<SqlKeyword> temporary,
			SqlKeyword table,
			SqlName name,
			Option<SqlKeyword> all)
			: this(MemberValidation(drop, table, name) ? drop : null, temporary, table, name, all, 0)
		{
		}

		/// <summary>
		/// Checks the required members in the order Drop, Table, Name and throws
		/// ArgumentNullException naming the first null one; Temporary and All are not checked. It
		/// returns true so it can sit inside the conditional in a constructor initializer. For
		/// example, if both table and name are null, the exception names "Table".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword drop,
			SqlKeyword table,
			SqlName name)
		{
			string argumentName =
                 drop == null ? "Drop" :
                 table == null ? "Table" :
                 name == null ? "Name" :
				 null;

			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "TdDropTable must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropTable(
			SqlKeyword drop,
			Option<SqlKeyword> temporary,
			SqlKeyword table,
			SqlName name,
			Option<SqlKeyword> all,
			int __filler) : base(0)
		{
			_ = InitToken; // must not be removed

			// There are no null checks here. The serializer's CreateObject calls this overload
			// directly with the filler 0, so deserialized children are stored exactly as read.
			this.Drop = drop;
			this.Temporary = temporary;
			this.Table = table;
			this.Name = name;
			this.All = all;
		}

		/// <summary>
		/// Initializes a new instance of the TdDropTable class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropTable(
			SqlKeyword drop,
			Option<SqlKeyword> temporary,
			SqlKeyword table,
			SqlName name,
			Option<SqlKeyword> all,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, table, name) ? drop : null, temporary, table, name, all)
		{
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropTable(
			ref LocationInfo locationInfo,
			SqlKeyword drop,
			Option<SqlKeyword> temporary,
			SqlKeyword table,
			SqlName name,
			Option<SqlKeyword> all) : base(ref locationInfo, false)
		{
			_ = InitToken; // must not be removed

			this.Drop = drop;
			this.Temporary = temporary;
			this.Table = table;
			this.Name = name;
			this.All = all;
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// This error constructor and the text, location-only and PlainAtom constructors below
			// leave Drop, Table and Name null and both options at their default.
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropTable(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdDropTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken; // must not be removed
		}

		/// <summary>
		/// Only intended for internal and subclass use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropTable(PlainAtom node) : base(node)
		{
			_ = InitToken; // must not be removed
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DropTable;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow the grammar order. The two optional keywords fill the slot through
			// Option.Fill instead of slot.Fill, and any index outside 0 to 4 throws, matching
			// SlotCount.
			switch (index)
			{
				case 0: return slot.Fill(this.Drop);
				case 1: return this.Temporary.Fill(ref slot);
				case 2: return slot.Fill(this.Table);
				case 3: return slot.Fill(this.Name);
				case 4: return this.All.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdDropTable, TdDropTable.Builder>
		{
			protected override TdDropTable CreateErrorNode(
				ref LocationInfo location)
			{
				return new TdDropTable(ref location);
			}

			protected override TdDropTable CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new TdDropTable(text);
			}

			public override TdDropTable.Builder CreateBuilder(TdDropTable node)
			{
				return new TdDropTable.Builder(node);
			}
		}

		/// <summary>
		/// Created on first access to Factory and then reused.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdDropTable, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdDropTable Copy(
			Nullable<Boolean> temporary = default(Nullable<Boolean>),
			SqlName name = default(SqlName),
			Nullable<Boolean> all = default(Nullable<Boolean>),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// A null argument keeps the current member. For temporary, true inserts the TEMPORARY
			// keyword, false clears it to Option.Empty and null keeps this.Temporary; all behaves
			// the same way. Drop and Table are always carried over. For example, Copy(all: false)
			// on a node that has ALL returns the same statement without ALL.
			TdDropTable copy = TdEmit.Instance.CreateDropTable(
				this.Drop,
				temporary != null ? (temporary.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Temporary : Option.Empty) : this.Temporary,
				this.Table,
                 name != null ? name : this.Name,
				all != null ? (all.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.All : Option.Empty) : this.All);
			// Links the new node to this one, using the tracker token source when one is given.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, optional ones included, goes through the context, so a replacement can
			// target any of the five slots.
			return TdEmit.Instance.CreateDropTable(
                ctx.Apply<SqlKeyword>(this.Drop),
                ctx.Apply<SqlKeyword>(this.Temporary),
                ctx.Apply<SqlKeyword>(this.Table),
                ctx.Apply<SqlName>(this.Name),
                ctx.Apply<SqlKeyword>(this.All));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TdDropTable>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(
				TdDropTable node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly. Otherwise a
				// child would be cast to the wrong type, for example Table read back as an Option.
				ctx.Write<SqlKeyword>(node.Drop);
				node.Temporary.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Table);
				ctx.Write<SqlName>(node.Name);
				node.All.Serialize(ctx);
			}

			protected override TdDropTable CreateObject(SerializerContext ctx)
			{
				// Passing 0 selects the non-validating protected constructor.
				return new TdDropTable(
					(SqlKeyword) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					(SqlKeyword) ctx.Read(),
					(SqlName) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					0);
			}
		}

		private const long uniqueKey = 639276723624021382L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropTable>
		{
			/// <summary>
			/// A null flag means "keep the origin's keyword" when building from an origin, or
			/// "leave it out" otherwise. True requests the keyword and false removes it.
			/// </summary>
			Nullable<Boolean> temporary;
			private Member<SqlName> name;
			Nullable<Boolean> all;

			public Builder(TdDropTable origin = default(TdDropTable)) : base(origin)
			{
				if (origin != null)
				{
					// The flag is set only when the origin has the keyword. An origin without
					// TEMPORARY therefore leaves the flag null rather than false, and Copy then
					// keeps the origin's empty option, which gives the same result.
					if (origin.Temporary.HasValue)
					{
						this.temporary = origin.Temporary.HasValue;
					}

					this.name.Value = origin.Name;

					if (origin.All.HasValue)
					{
						this.all = origin.All.HasValue;
					}
				}
			}

			public override int TypeId => TdConstants.DropTable;

			public Nullable<Boolean> Temporary
			{
				get => this.temporary;
				set
				{
					// Plain fields have no Member wrapper, so the builder has to be marked
					// modified explicitly. Name's setter does this through Member.SetValue, which
					// also receives the builder.
					this.temporary = value;
					this.SetModified();
				}
			}

			public SqlName Name
			{
				get => this.name.Value;
				set
				{
					this.name.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."),
						this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, _ => ref _.name);
			}

			public Nullable<Boolean> All
			{
				get => this.all;
				set
				{
					this.all = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy, so Drop, Table and any unset flags
			/// come from the origin. Without an origin, TdEmit.DropTable builds the node from the
			/// name, the flags and the builder's comments.
			/// </summary>
			protected override TdDropTable BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.temporary,
						this.name.GetValue(),
						this.all,
						this.CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.DropTable(
						this.name.GetValue(),
						this.temporary,
						this.all,
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null required member, most likely an unset Name, surfaces as
					// ArgumentNullException and is turned into the builder's missing-member
					// exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}

		/// <summary>
		/// Initializes InitToken from TdLanguageServices before any instance constructor reads it.
		/// </summary>
		static TdDropTable()
		{
			InitToken = TdLanguageServices.InitToken;
		}
	}
}
