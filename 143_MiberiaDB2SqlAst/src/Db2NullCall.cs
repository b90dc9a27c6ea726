/*
 * Builds the DB2 routine clause [NOT] NULL CALL as an immutable syntax-tree node. It has an
 * optional Not keyword and two required keywords. Validation covers only Null and Call, because an
 * empty Not is legal. Slot access, serialization, copying and replacement keep the order Not,
 * Null, Call. The builder records whether NOT is present as a nullable bool, where null means
 * "keep what the origin has". Copy turns that flag back into a keyword option.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2NullCall : SqlNullClauseRoutine
	{
		/// <summary>
		/// An empty option means the clause was written without NOT.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		public readonly SqlKeyword Null;
		public readonly SqlKeyword Call;
		new public const string NodeName = "NullCall";
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private const long uniqueKey = 639276723740723991L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @null, SqlKeyword call)
		{
			string message = null;
			// Only the first null of Null then Call is reported. Not is never checked.
			if (@null == null)
				message = nameof(Null);
			else if (call == null)
				message = nameof(Call);
			if (message != null)
				throw new ArgumentNullException(message, "Db2NullCall must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal Db2NullCall(Option<SqlKeyword> not, SqlKeyword @null, SqlKeyword call) : this(MemberValidation(@null, call) ? not : default, @null, call, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2NullCall(Option<SqlKeyword> not, SqlKeyword @null, SqlKeyword call, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null, call) ? not : default, @null, call) { }

		[ExcludeFromCodeCoverage]
		protected Db2NullCall(Option<SqlKeyword> not, SqlKeyword @null, SqlKeyword call, int __filler)
			: base(default(int))
		{
			_ = InitToken;
			this.Not = not;
			this.Null = @null;
			this.Call = call;
		}

		[ExcludeFromCodeCoverage]
		protected Db2NullCall(ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlKeyword @null, SqlKeyword call)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Not = not;
			this.Null = @null;
			this.Call = call;
		}

		/// <summary>
		/// This and the following constructors assign no members, so Null and Call stay null and
		/// Not keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2NullCall(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2NullCall(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2NullCall(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2NullCall(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.NullCall;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The option fills the slot itself, which covers the case where NOT is absent.
				// Slot 1 is Null, slot 2 is Call, and any other index throws.
				case 0: return this.Not.Fill(ref slot);
				case 1: return slot.Fill(this.Null);
				case 2: return slot.Fill(this.Call);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2NullCall, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2NullCall, Builder>
		{
			protected override Db2NullCall CreateErrorNode(ref LocationInfo location)
			{
				return new Db2NullCall(ref location);
			}

			protected override Db2NullCall CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2NullCall(text);
			}

			public override Builder CreateBuilder(Db2NullCall node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2NullCall>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2NullCall node, SerializerContext ctx)
			{
				// The option writes itself first, and CreateObject reads it back with
				// Option<SqlKeyword>.Read before the two casts. The two methods must keep the same
				// order.
				node.Not.Serialize(ctx);
				ctx.Write(node.Null);
				ctx.Write(node.Call);
			}

			protected override Db2NullCall CreateObject(SerializerContext ctx)
			{
				return new Db2NullCall(
					Option<SqlKeyword>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					__filler: default(int)
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2NullCall Copy(bool? not = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null flag keeps this node's Not. True puts in Keyword.Not and false gives an empty
			// option. For example, Copy(false) on NOT NULL CALL yields NULL CALL, while Copy()
			// leaves it as it is.
			var newNode = Db2Emit.Instance.CreateNullCall(not != null ? (not == true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty) : Not, Null, Call);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			Db2Emit.Instance.CreateNullCall(ctx.Apply(this.Not), ctx.Apply(this.Null), ctx.Apply(this.Call));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2NullCall>
		{
			/// <summary>
			/// Null means "not set". For a builder made from an origin, that makes BuildImpl keep
			/// the origin's Not unchanged.
			/// </summary>
			bool? not;
			public Builder(Db2NullCall origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Assigns true only when the origin has NOT. Otherwise the field stays null
					// rather than false, and both give the same result when copying.
					if (origin.Not.HasValue) this.not = origin.Not.HasValue;
				}
			}

			public override int TypeId => Db2Constants.NullCall;

			public bool? Not
			{
				get { return not; }
				// SetModified runs even when the same value is assigned again.
				set { not = value; SetModified(); }
			}

			protected override Db2NullCall BuildImpl()
			{
				// The flag goes to Copy, which applies the null, true and false rules above.
				if (Origin != null)
					return Origin.Copy(not, CopyTrackerToken);

				try
				{
					// Without an origin, the flag and the comments are the only inputs. Any
					// ArgumentNullException is rethrown as the exception returned by
					// GetMissingMemberException.
					return Db2Emit.Instance.NullCall(
						not,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
