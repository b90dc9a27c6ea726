/*
 * Represents the DB2 WAIT FOR OUTCOME clause as a select-body clause node holding three required
 * keyword tokens, WAIT, For and OUTCOME. The internal constructors reject a null keyword through
 * MemberValidation before chaining to the protected constructors that store the fields, and the
 * Serializer writes and reads the three keywords in a fixed order. Every constructor reads
 * InitToken, which the static constructor copies from Db2LanguageServices. The Builder has no
 * members of its own: it either copies an origin node or asks Db2Emit to create the clause.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace	Miberia.DB2.Sql.Ast
{
	public  class Db2WaitForOutcome
         : SqlSelectBodyClause
	{
		public  readonly Db2Keyword WAIT;
		public  readonly Miberia.AnsiSql.AST.SqlKeyword For;
		public  readonly Db2Keyword OUTCOME;

		/// <summary>
		/// Set once by the static constructor; the discard reads in each constructor touch it
		/// whenever a node is created.
		/// </summary>
		private static readonly Nil InitToken;
		private const long uniqueKey = 639276723740506118L;

		static Db2WaitForOutcome()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal Db2WaitForOutcome(Db2Keyword wAIT,Miberia.AnsiSql.AST.SqlKeyword @for,Db2Keyword oUTCOME) : this(MemberValidation(wAIT, @for, oUTCOME) ? wAIT : null, @for, oUTCOME, 0)

		{
		}

		[ExcludeFromCodeCoverage]

		private static bool MemberValidation(Db2Keyword wAIT,Miberia.AnsiSql.AST.SqlKeyword @for,Db2Keyword oUTCOME)
		{
			// Keywords are checked in order and the first null one is named, so with wAIT set and
			// @for null the exception names For even when oUTCOME is also null.
			string missing = wAIT is null ? "WAIT" : @for is null ? "For" : oUTCOME is null ? "OUTCOME" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2WaitForOutcome must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected Db2WaitForOutcome(Db2Keyword wAIT,Miberia.AnsiSql.AST.SqlKeyword @for,Db2Keyword oUTCOME,int __filler)
			: base(0)
		{
			_ = InitToken;

			WAIT = wAIT;
			For = @for;
			OUTCOME = oUTCOME;
		}
		[ExcludeFromCodeCoverage]
		internal Db2WaitForOutcome(Db2Keyword wAIT,Miberia.AnsiSql.AST.SqlKeyword @for,Db2Keyword oUTCOME,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(wAIT, @for, oUTCOME) ? wAIT : null, @for, oUTCOME)

		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2WaitForOutcome(ref LocationInfo locationInfo,Db2Keyword wAIT,Miberia.AnsiSql.AST.SqlKeyword @for,Db2Keyword oUTCOME)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			WAIT = wAIT;
			For = @for;
			OUTCOME = oUTCOME;
		}
		[ExcludeFromCodeCoverage]
		protected Db2WaitForOutcome(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal Db2WaitForOutcome(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal Db2WaitForOutcome(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected Db2WaitForOutcome(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.WaitForOutcome; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is WAIT, For, OUTCOME, matching SlotCount of 3 and the serializer's write
			// order; any other index throws.
			switch (index)
			{
			case 0 : return slot.Fill(WAIT);
			case 1 : return slot.Fill(For);
			case 2 : return slot.Fill(OUTCOME);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}


		public const string NodeName = "WaitForOutcome";
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2WaitForOutcome, Db2WaitForOutcome.Builder>
		{
			protected override Db2WaitForOutcome CreateErrorNode(ref LocationInfo location)
			{
				return new Db2WaitForOutcome(ref location);
			}
			protected override Db2WaitForOutcome CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2WaitForOutcome(text);
			}
			public override Builder CreateBuilder(Db2WaitForOutcome node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2WaitForOutcome, Db2WaitForOutcome.Builder> Factory
		{
			get { return factory ?? (factory = new Db2WaitForOutcome.NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2WaitForOutcome>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2WaitForOutcome node, SerializerContext ctx)
			{
				// Written in the same order that CreateObject reads and casts them, so both
				// methods must change together; CreateObject uses the filler constructor and so
				// skips the null checks.
				ctx.Write<Db2Keyword>(node.WAIT);
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.For);
				ctx.Write<Db2Keyword>(node.OUTCOME);
			}


			protected override Db2WaitForOutcome CreateObject(SerializerContext ctx)
			{
				return new Db2WaitForOutcome((Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
			}
		}


		[ExcludeFromCodeCoverage]
		public  Db2WaitForOutcome Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2WaitForOutcome	result = Db2Emit.Instance.CreateWaitForOutcome(WAIT, For, OUTCOME);
			TrackCopy(result, trackerTokenSource);
			return	result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateWaitForOutcome(ctx.Apply<Db2Keyword>(this.WAIT), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.For), ctx.Apply<Db2Keyword>(this.OUTCOME));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		public new class Builder
		 : CompoundBuilder<Db2WaitForOutcome>
		{
			public Builder(Db2WaitForOutcome origin = null) : base(origin) { }
			public override int TypeId { get { return Db2Constants.WaitForOutcome; } }
			/// <summary>
			/// With an origin the result is a tracked copy of it; otherwise Db2Emit builds the
			/// clause from the builder's Comments alone, and an ArgumentNullException is rethrown
			/// as a missing-member exception.
			/// </summary>
			protected override Db2WaitForOutcome BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return	Db2Emit.Instance.WaitForOutcome(this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
