/*
 * Represents an OVER clause as an immutable syntax node: the OVER keyword, the two parentheses and
 * an optional window partition clause, with slot access, copying, replacement, serialization and a
 * mutable builder. The internal constructors check the three token members for null before handing
 * off to the protected constructors that assign the fields. The serializer uses the filler
 * constructor directly, so deserialized nodes skip that check. Children appear in source order
 * through four slots, and the serializer writes and reads them in that same order. The builder
 * tracks only the partition clause: with an origin it copies that node, otherwise it emits a new
 * one with the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Auto-Generated Code. Do not Remove!</summary>
	public class OraOverWindowPartitionClause : OraCompound, ISqlPostFunction, ISqlOverWindowClause
	{
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public readonly SqlKeyword Over;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public readonly SqlPunctuator Lpar;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public readonly Option<SqlWindowPartitionClause> WindowPartitionClause;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public readonly SqlPunctuator Rpar;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public const string NodeName = "OverWindowPartitionClause";
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		internal OraOverWindowPartitionClause(SqlKeyword over, SqlPunctuator lpar, Option<SqlWindowPartitionClause> windowPartitionClause, SqlPunctuator rpar) : this(MemberValidation(over, lpar, rpar) ? over : null, lpar, windowPartitionClause, rpar, 0)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword over, SqlPunctuator lpar, SqlPunctuator rpar)
		{
			// The chained conditionals report only the first null in the order Over, Lpar, Rpar;
			// for example, if lpar and rpar are both null the exception names "Lpar".
			// WindowPartitionClause is not checked because it is an Option that may be empty.
			var paramName = over == null ? "Over" : lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;
			// A failure throws instead of returning false, so the true result only lets the call
			// sit inside the constructor initializer's conditional, whose null branch is never
			// taken.
			if (paramName != null) { throw new ArgumentNullException(paramName, "OraOverWindowPartitionClause must not contain null members."); }
			return true;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverWindowPartitionClause(SqlKeyword over, SqlPunctuator lpar, Option<SqlWindowPartitionClause> windowPartitionClause, SqlPunctuator rpar, int __filler) : base(0)
		{
			// Assigns without any checks; both the validating constructor and the deserializer
			// reach here.
			Over = over;
			Lpar = lpar;
			WindowPartitionClause = windowPartitionClause;
			Rpar = rpar;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		internal OraOverWindowPartitionClause(SqlKeyword over, SqlPunctuator lpar, Option<SqlWindowPartitionClause> windowPartitionClause, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(over, lpar, rpar) ? over : null, lpar, windowPartitionClause, rpar)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverWindowPartitionClause(ref LocationInfo locationInfo, SqlKeyword over, SqlPunctuator lpar, Option<SqlWindowPartitionClause> windowPartitionClause, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			// Assigns the same members as the filler constructor, but the base also receives the
			// location and isError false.
			Over = over;
			Lpar = lpar;
			WindowPartitionClause = windowPartitionClause;
			Rpar = rpar;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverWindowPartitionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOverWindowPartitionClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOverWindowPartitionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverWindowPartitionClause(PlainAtom node) : base(node)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OverWindowPartitionClause;

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order, OVER ( partition ), and must agree with SlotCount
			// of 4; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(Over);
				case 1: return slot.Fill(Lpar);
				// The optional member fills the slot through Option's own Fill, so an empty option
				// is handled there rather than by slot.Fill.
				case 2: return WindowPartitionClause.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		private class NodeFactory : Factory<OraOverWindowPartitionClause, OraOverWindowPartitionClause.Builder>
		{
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverWindowPartitionClause CreateErrorNode(ref LocationInfo location)
			{
				// Builds an error node from a location; the base gets isError true and every
				// member stays null.
				return new OraOverWindowPartitionClause(ref location);
			}

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverWindowPartitionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				// Builds an error node from raw text, leaving every member unset.
				return new OraOverWindowPartitionClause(text);
			}
			
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			public override Builder CreateBuilder(OraOverWindowPartitionClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraOverWindowPartitionClause, OraOverWindowPartitionClause.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public OraOverWindowPartitionClause Copy(Option<SqlWindowPartitionClause>? windowPartitionClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current partition clause, while any Option passed in, even
			// an empty one, replaces it; the three tokens are reused as they are.
			var copy = OraEmit.Instance.CreateOverWindowPartitionClause(Over, Lpar, windowPartitionClause ?? WindowPartitionClause, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply and the results produce a new node, since the
			// fields are readonly.
			return OraEmit.Instance.CreateOverWindowPartitionClause(
				ctx.Apply(Over), 
				ctx.Apply(Lpar), 
				ctx.Apply(WindowPartitionClause), 
				ctx.Apply(Rpar)
			);
		}
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraOverWindowPartitionClause>
		{
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			public override long Key => uniqueKey;

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override void WriteChildren(OraOverWindowPartitionClause node, SerializerContext ctx)
			{
				// The write order Over, Lpar, optional clause, Rpar must match the read order in
				// CreateObject.
				ctx.Write(node.Over);
				ctx.Write(node.Lpar);
				// The optional member serializes itself and pairs with Option.Read on the reading
				// side.
				node.WindowPartitionClause.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverWindowPartitionClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates the arguments left to right, so the reads happen in write order;
				// the filler constructor means MemberValidation is not run here.
				return new OraOverWindowPartitionClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlWindowPartitionClause>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned as Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723780703498L;

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOverWindowPartitionClause>
		{
			/// <summary>
			/// Over, Lpar and Rpar are not builder members; they come back only through Origin.Copy
			/// at build time.
			/// </summary>
			public Builder(OraOverWindowPartitionClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// An empty option on the origin leaves the member unset.
					if (origin.WindowPartitionClause.HasValue) { windowPartitionClause.Value = origin.WindowPartitionClause.Value; }
				}
			}

			public override int TypeId { get { return OraConstants.OverWindowPartitionClause; } }

			/// <summary>
			/// Holds either a finished node in Value or a nested builder, and BuildImpl prefers the
			/// builder.
			/// </summary>
			private BaseBuilder.Member<SqlWindowPartitionClause> windowPartitionClause;
			public SqlWindowPartitionClause WindowPartitionClause
			{
				get { return windowPartitionClause.Value; }
				// Null is accepted here because the clause is optional.
				set { this.windowPartitionClause.SetValue(value, this); }
			}

			public TBuilder GetWindowPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWindowPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes this member by reference to the base GetBuilder, so the returned builder
				// is tied to this slot.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref windowPartitionClause);
			}
			
			public SqlWindowPartitionClause.Builder GetWindowPartitionClauseBuilder()
			{
				// Convenience overload that uses the default SqlWindowPartitionClause factory.
				return GetWindowPartitionClauseBuilder(SqlWindowPartitionClause.Factory);
			}
			
			public void SetWindowPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWindowPartitionClause
			{
				// Attaches an outside builder whose built result BuildImpl will use instead of
				// Value.
				windowPartitionClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlWindowPartitionClause> GetWindowPartitionClauseSlot()
			{
				// The ref-returning lambda lets the proxy read and write the member field in
				// place.
				return CreateMemberProxy<Builder, SqlWindowPartitionClause>(this, b => ref b.windowPartitionClause);
			}
			
			protected override OraOverWindowPartitionClause BuildImpl()
			{
				// With an origin, the clause is wrapped with Option.New and passed to Copy with
				// CopyTrackerToken, so the origin's tokens are kept and the copy is tracked.
				if (Origin != null) { return Origin.Copy(Option.New((windowPartitionClause.Builder as IBuilder<SqlWindowPartitionClause>)?.Build() ?? windowPartitionClause.Value), CopyTrackerToken); }
				try
				{
					// Without an origin, only the clause and the builder's Comments go to OraEmit.
					return OraEmit.Instance.OverWindowPartitionClause((windowPartitionClause.Builder as IBuilder<SqlWindowPartitionClause>)?.Build() ?? windowPartitionClause.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from emission is rethrown as the base builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
