/*
 * Models a DB2 ALTER TABLE APPEND action as an immutable node holding the APPEND keyword in slot 0
 * and an ON/OFF keyword in slot 1. Internal constructors null-check both children before
 * delegating to protected constructors that only assign them, and every instance constructor reads
 * the static InitToken taken from Db2LanguageServices. Copy can swap the ON/OFF value by enum. The
 * nested Builder holds that value as an OnOffKeyword so it can be edited before BuildImpl copies
 * the origin or emits a new node.
 */
#pragma warning disable
namespace Miberia.DB2.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public class Db2AlterTableAppend : SqlAlterTableAction, IDb2Ast
	{

		/*** MEMBERS FIELDS ***/

		public readonly Db2Keyword APPEND;

		public readonly SqlOnOffKeyword Keyword;


		public const string NodeName = "AlterTableAppend";

		static NodeFactory factory;

		/// <summary>
		/// MemberValidation either throws an ArgumentNullException naming the missing member or
		/// returns true, so aPPEND always reaches the unchecked constructor, and the check runs
		/// before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAppend(Db2Keyword aPPEND, SqlOnOffKeyword keyword)
			: this(MemberValidation(aPPEND, keyword) ? aPPEND : null, keyword, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword aPPEND, SqlOnOffKeyword keyword)
		{
			if (aPPEND == null) throw new ArgumentNullException("APPEND", "Db2AlterTableAppend must not contain null members.");
			if (keyword == null) throw new ArgumentNullException("Keyword", "Db2AlterTableAppend must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAppend(Db2Keyword aPPEND, SqlOnOffKeyword keyword, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.APPEND = aPPEND;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAppend(Db2Keyword aPPEND, SqlOnOffKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aPPEND, keyword) ? aPPEND : null, keyword)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAppend(ref LocationInfo locationInfo, Db2Keyword aPPEND, SqlOnOffKeyword keyword)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.APPEND = aPPEND;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAppend(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAppend(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAppend(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAppend(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Set only by the static constructor; each instance constructor reads and discards it.
		/// </summary>
		static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableAppend; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(APPEND);
				case 1: return slot.Fill(Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableAppend, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// When a keyword value is given, the copy gets a new ON/OFF keyword from SqlEmit with
		/// default comments; when it is null, this node's Keyword is reused. For example, Copy(v)
		/// changes only the ON/OFF part, while Copy() keeps both children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2AlterTableAppend Copy(OnOffKeyword? keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var thisCopy = Db2Emit.Instance.CreateAlterTableAppend(APPEND, keyword.HasValue ? SqlEmit.Instance.OnOffKeyword(keyword.Value, default(Comments)) : this.Keyword);
			this.TrackCopy(thisCopy, trackerTokenSource);
			return thisCopy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAppend(ctx.Apply(APPEND), ctx.Apply(Keyword));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}

		static Db2AlterTableAppend()
		{
			// Reading Db2LanguageServices.InitToken ensures that Db2LanguageServices' static
			// initialization has run before this type's own initialization finishes.
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AlterTableAppend, Builder>
		{
			protected override Db2AlterTableAppend CreateErrorNode(ref LocationInfo location) { return new Db2AlterTableAppend(ref location); }

			protected override Db2AlterTableAppend CreateErrorNode(Sequence<PlainAtom> text) { return new Db2AlterTableAppend(text); }

			public override Builder CreateBuilder(Db2AlterTableAppend node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2AlterTableAppend>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2AlterTableAppend node, SerializerContext ctx)
			{
				ctx.Write(node.APPEND);
				ctx.Write(node.Keyword);
			}

			protected override Db2AlterTableAppend CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the first Read is APPEND and the
				// second is Keyword, the same order WriteChildren uses; this overload does no null
				// checks.
				return new Db2AlterTableAppend((Db2Keyword)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2AlterTableAppend>
		{
			OnOffKeyword keyword;

			public Builder(Db2AlterTableAppend origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The origin's Keyword is viewed as a SqlKeyword and its Kind is cast to the
					// enum, so the builder starts with the origin's current ON/OFF value.
					keyword = (OnOffKeyword)((SqlKeyword)origin.Keyword).Kind;
				}
			}

			public override int TypeId { get { return Db2Constants.AlterTableAppend; } }

			public OnOffKeyword Keyword
			{
				get { return keyword; }
				set
				{
					var source = Origin;
					this.keyword = value;
					this.SetModified();
				}
			}

			protected override Db2AlterTableAppend BuildImpl()
			{
				// Because keyword is a non-nullable enum, Copy always receives a value here and
				// rebuilds the ON/OFF keyword with default comments, even when Keyword was never
				// set.
				if (Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
				try
				{
					// Without an origin, keyword is whatever was set, or the enum's default if it
					// was never set; any ArgumentNullException from the emit call is replaced by
					// the builder's missing-member exception.
					return Db2Emit.Instance.AlterTableAppend(
						keyword: keyword,
						comments: Comments
					);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

		const long uniqueKey = 639276723739985966;
	}
}
#pragma warning restore
