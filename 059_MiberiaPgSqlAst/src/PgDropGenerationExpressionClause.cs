/*
 * Extends the inherited node that holds two keyword children, Drop and Expression, with an
 * optional IfExists child. The internal constructors reject a null keyword, then store IfExists.
 * GetSlot exposes the three children in a fixed order for generic traversal. Copy, Replace and the
 * nested Builder all create new nodes through PgEmit.Instance instead of changing this one. The
 * Serializer writes and reads the children in one matching order, and NodeFactory supplies error
 * nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Pg.Sql.Ast
{
	public class PgDropGenerationExpressionClause : Miberia.AnsiSql.AST.SqlDropGenerationExpressionClause, IPgAst
	{
		/// <summary>
		/// IfExists is held as an Option and is never checked by MemberValidation, so a node may
		/// carry no IfExists at all.
		/// </summary>
		public const string NodeName = "DropGenerationExpressionClause";		public readonly Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExists;
		/// <summary>
		/// Set once by the static constructor from PgLanguageServices.InitToken; each instance
		/// constructor reads it into a discard, and nothing else in this class uses its value.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// The validation call sits inside the this(...) argument so it runs before any base
		/// constructor; it either throws or returns true, so the conditional always passes drop on.
		/// The trailing 0 picks the overload that stores the members without checking them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword expression, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists)
			: this(MemberValidation(drop, expression) ? drop : null, expression, ifExists, 0)
		{
		}
		/// <summary>
		/// Checks Drop before Expression, so when both are null the exception names "Drop";
		/// IfExists is not checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword expression)
		{
			string nullName =
                drop == null ? "Drop" :
                expression == null ? "Expression" :
				null;
			if(nullName != null)
			{
				throw new System.ArgumentNullException(nullName, "PgDropGenerationExpressionClause must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Stores the members without checking them; the validating internal constructor and
		/// Serializer.CreateObject both arrive here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword expression, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, int __filler)
			: base(drop, expression, 0)
		{
			_ = InitToken;
			IfExists = ifExists;
		}
		/// <summary>
		/// Same check as the first internal constructor, but forwards the source location to the
		/// base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgDropGenerationExpressionClause(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword expression, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, expression) ? drop : null, expression, ifExists)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropGenerationExpressionClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword expression, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists)
			: base(ref locationInfo, drop, expression)
		{
			_ = InitToken;
			IfExists = ifExists;
		}
		/// <summary>
		/// Error-node constructor: IfExists is not assigned, so it keeps the default value of its
		/// Option type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropGenerationExpressionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgDropGenerationExpressionClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Used by NodeFactory for error nodes at a location; it always passes true for the base
		/// constructor's error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgDropGenerationExpressionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgDropGenerationExpressionClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.DropGenerationExpressionClause; } }
		/// <summary>
		/// Slot order is 0 Drop, 1 Expression, 2 IfExists and must stay in step with SlotCount; any
		/// other index, such as 3, throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Drop);
			case 1: return slot.Fill(Expression);
			case 2: return IfExists.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgDropGenerationExpressionClause, Builder> Factory =>
			factory ?? (factory = new NodeFactory());
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgDropGenerationExpressionClause, Builder>
		{
			protected override PgDropGenerationExpressionClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgDropGenerationExpressionClause(ref location);
			}
			protected override PgDropGenerationExpressionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgDropGenerationExpressionClause(text);
			}
			public override Builder CreateBuilder(PgDropGenerationExpressionClause node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// A null ifExists keeps this node's IfExists, while any non-null argument, even an empty
		/// Option, replaces it; Drop and Expression are always carried over unchanged. The new node
		/// is then passed to TrackCopy with the given token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgDropGenerationExpressionClause Copy(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgDropGenerationExpressionClause result =
				PgEmit.Instance.CreateDropGenerationExpressionClause(Drop, Expression, (ifExists ?? IfExists));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Each child goes through ctx.Apply, and the results are combined into a new node instead
		/// of changing this one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateDropGenerationExpressionClause(
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Drop),
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Expression),
				ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(IfExists));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		static PgDropGenerationExpressionClause()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgDropGenerationExpressionClause>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes Drop, then Expression, then IfExists; CreateObject must read them back in
			/// this same order.
			/// </summary>
			protected override void WriteChildren(PgDropGenerationExpressionClause node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Expression);
				node.IfExists.Serialize(ctx);
			}
			protected override PgDropGenerationExpressionClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates the arguments left to right, so the reads match the write order;
				// the trailing 0 selects the constructor that skips the null check.
				return new PgDropGenerationExpressionClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), 0);
			}
		}
		
		/// <summary>Represents a builder of <see cref="PgDropGenerationExpressionClause"/> nodes.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgDropGenerationExpressionClause>
		{
			/// <summary>
			/// Only IfExists is copied from the origin, and only when it has a value; otherwise the
			/// member keeps its default.
			/// </summary>
			public Builder(PgDropGenerationExpressionClause origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.IfExists.HasValue)
					{
						ifExists.Value = origin.IfExists.Value;
					}
				}
			}
			
			public override int TypeId { get { return PgConstants.DropGenerationExpressionClause; } }
			
			private Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
			public Miberia.AnsiSql.AST.SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
			}
			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
			{
				ifExists.SetBuilder(builder, this);
			}
			public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, m => ref m.ifExists);
			}

			/// <summary>
			/// With an origin, the result is a copy of it whose IfExists comes from a nested
			/// builder when one was set, else from the stored value. Without an origin, the node is
			/// emitted from IfExists and the builder's Comments, and an ArgumentNullException from
			/// that call is turned into the builder's missing-member exception.
			/// </summary>
			protected override PgDropGenerationExpressionClause BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(
						(ifExists.Builder as IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)?.Build() ?? ifExists.Value), CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.DropGenerationExpressionClause((ifExists.Builder as IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)?.Build() ?? ifExists.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723731492291;
	}
}
