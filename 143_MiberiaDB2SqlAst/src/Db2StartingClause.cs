/*
 * Represents a STARTING clause as a syntax-tree node with a required STARTING keyword and an
 * optional FROM keyword. The internal constructors reject a null STARTING, then delegate to
 * protected constructors that only store the fields. Deserialization calls the storing constructor
 * directly. Tree walkers read the two children through GetSlot in the fixed order STARTING then
 * From, and the serializer writes and reads them in that same order. The nested Builder tracks
 * FROM only as a nullable flag and turns it back into a keyword through Copy or the emitter.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using CoreAtom = global::Zenletia.Common.AST.Atom;
using CorePlainAtom = global::Zenletia.Common.AST.PlainAtom;
using SqlKeyword = global::Miberia.AnsiSql.AST.SqlKeyword;
using Keyword = global::Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2StartingClause : Db2Compound
	{
		/// <summary>
		/// Required keyword; the internal constructors throw ArgumentNullException when it is null.
		/// </summary>
		public readonly Db2Keyword STARTING;
		/// <summary>
		/// Empty when the clause has no FROM keyword.
		/// </summary>
		public readonly Option<SqlKeyword> From;
		public const string NodeName = "StartingClause";
		private static NodeFactory factory;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always forwards sTARTING
		/// itself to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2StartingClause(Db2Keyword sTARTING, Option<SqlKeyword> from) 
			: this(MemberValidation(sTARTING)
						 ? sTARTING
						 : null, from, 0)
		{}

		/// <summary>
		/// Throws ArgumentNullException naming STARTING when it is null; the bool result lets the
		/// check run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword sTARTING)
		{
			ArgumentNullException validationException = (sTARTING == null)
				? new ArgumentNullException("STARTING")
				: null;

			if(validationException != null)
			{
				throw new ArgumentNullException(validationException.ParamName, "Db2StartingClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the members without validation; the int parameter only separates this overload
		/// from the validating internal one with the same leading parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2StartingClause(Db2Keyword sTARTING, Option<SqlKeyword> from, int __filler) : base(0)
		{
			STARTING = sTARTING;
			From = from;
		}

		[ExcludeFromCodeCoverage]
		internal Db2StartingClause(Db2Keyword sTARTING, Option<SqlKeyword> from, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sTARTING)
						 ? sTARTING
						 : null, from){}

		[ExcludeFromCodeCoverage]
		protected Db2StartingClause(ref LocationInfo locationInfo, Db2Keyword sTARTING, Option<SqlKeyword> from) : base(ref locationInfo, false)
		{
			STARTING = sTARTING;
			From = from;
		}

		[ExcludeFromCodeCoverage]
		protected Db2StartingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected internal Db2StartingClause(Sequence<PlainAtom> text) : base(text)
		{ }

		/// <summary>
		/// Creates an error node at the given location; STARTING and From keep their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2StartingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2StartingClause(PlainAtom node) : base(node)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.StartingClause;

		/// <summary>
		/// Slot 0 is STARTING and slot 1 is From; any other index throws, matching SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				return slot.Fill(STARTING);
			}
			
			if(index == 1)
			{
				return From.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<Db2StartingClause, Builder>
		{
			protected override Db2StartingClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2StartingClause(ref location);
			}
			
			protected override Db2StartingClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2StartingClause(text);
			}
			
			public override Builder CreateBuilder(Db2StartingClause node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2StartingClause, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// A null from keeps the current From, true sets it to the FROM keyword, and false clears
		/// it; for example, Copy(false) on a node with FROM yields a copy whose From is empty.
		/// STARTING is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2StartingClause Copy(bool? from = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2StartingClause result = Db2Emit.Instance.CreateStartingClause(STARTING, from == null ? From : (from.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.From : (Option<SqlKeyword>)Option.Empty));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateStartingClause(ctx.Apply(STARTING), ctx.Apply(From));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : Compound.CompoundSerializer<Db2StartingClause>
		{
			private const long uniqueKey = 639276723740196782L;
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(Db2StartingClause node, SerializerContext ctx)
			{
				// The order must match CreateObject: STARTING first, then From.
				ctx.Write(node.STARTING);
				node.From.Serialize(ctx);
			}
			
			protected override Db2StartingClause CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so the read keyword is stored without a
				// null check.
				return new Db2StartingClause((Db2Keyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2StartingClause>
		{
			public Builder(Db2StartingClause origin = null) : base(origin)
			{
				// Only a present FROM sets from to true; otherwise from stays null, which Copy
				// treats as keeping the origin's From.
				if(origin != null)
				{
					if(origin.From.HasValue){
						from = origin.From.HasValue;
					}
				}
			}

			public override int TypeId => Db2Constants.StartingClause;


			private bool? from;

			/// <summary>Gets or sets From</summary>
			public bool? From { 
				get => from;
				set {
					from = value;
					SetModified();

				}
			}

			/// <summary>
			/// With an origin, the flag is applied through Copy. Without one, the emitter builds a
			/// fresh node, and any ArgumentNullException it throws is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override Db2StartingClause BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(from, CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.StartingClause(from, Comments);
				}catch(ArgumentNullException invalidState){
					throw GetMissingMemberException(invalidState);
				}
			}
		}
	}
}
