/*
 * Models a two-bound subscript expression node (lower and upper SqlExpr bounds split by a colon
 * punctuator) and exposes it to generic tree code as three ordered slots. Internal constructors
 * null-check all three members before delegating to protected constructors that only assign
 * fields, while error constructors leave the members unset. The nested Serializer writes the
 * children in slot order and reads them back in that order. Copy, Replace and the nested Builder
 * all rebuild nodes through PgEmit; the Builder tracks only the two bounds, never the colon.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using Zenletia.Common.Tools;
using NodePack = Miberia.Pg.Sql.Ast.PgEmit;
using NObject = System.Object;

namespace Miberia.Pg.Sql.Ast 
{
	public class PgLowerUpperSubscript : SqlExpr, IPgAst, IAst 
	{
		public readonly SqlExpr LowerSubcript;
		public readonly SqlPunctuator Colon;
		public readonly SqlExpr UpperSubcript;
		
		public const string NodeName = "LowerUpperSubscript";

		private const long uniqueKey = 639276723731848006L;
		
				[ExcludeFromCodeCoverage]
		internal PgLowerUpperSubscript(SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript)
							: this(MemberValidation(lowerSubcript, colon, upperSubcript) ? lowerSubcript : null, colon, upperSubcript, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript)
		{
			// Reports only the first null member in declaration order, e.g. if both colon and
			// upperSubcript are null the exception names "Colon".
			string whatIfNull =
				lowerSubcript == null ? "LowerSubcript" :
				colon == null ? "Colon" :
				upperSubcript == null ? "UpperSubcript" :
				null;
			if (whatIfNull != null)
				throw new System.ArgumentNullException(whatIfNull, "PgLowerUpperSubscript must not contain null members.");
			return true;
		}
		protected override Precedence Precedence => Precedence.Primary;
		
		[ExcludeFromCodeCoverage]
		protected PgLowerUpperSubscript(SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript, int __filler)
		: base(0)
		{
			// Reading the static InitToken makes sure this class's static initializer, which pulls
			// PgLanguageServices.InitToken, has run before the instance is used.
			_ = InitToken;
			this.LowerSubcript = lowerSubcript;
			this.Colon = colon;
			this.UpperSubcript = upperSubcript;
		}
		[ExcludeFromCodeCoverage]
		internal PgLowerUpperSubscript(SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript, ref LocationInfo locationInfo)
							: this(ref locationInfo, MemberValidation(lowerSubcript, colon, upperSubcript) ? lowerSubcript : null, colon, upperSubcript) {}

		[ExcludeFromCodeCoverage]
		protected PgLowerUpperSubscript(ref LocationInfo locationInfo, SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.LowerSubcript = lowerSubcript;
			this.Colon = colon;
			this.UpperSubcript = upperSubcript;
		}
		[ExcludeFromCodeCoverage]
		protected PgLowerUpperSubscript(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgLowerUpperSubscript(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Creates an error node with isError forced to true and all three members left null;
		/// NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgLowerUpperSubscript(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
				[ExcludeFromCodeCoverage]
		protected PgLowerUpperSubscript(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.LowerUpperSubscript;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices must match SlotCount and the serializer's write order: 0 lower bound, 1
			// colon, 2 upper bound; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.LowerSubcript);
				case 1: return slot.Fill(this.Colon);
				case 2: return slot.Fill(this.UpperSubcript);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgLowerUpperSubscript, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgLowerUpperSubscript, Builder>
		{
			protected override PgLowerUpperSubscript CreateErrorNode(ref LocationInfo location)
			{
				return new PgLowerUpperSubscript(ref location);
			}

			protected override PgLowerUpperSubscript CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgLowerUpperSubscript(text);
			}
			
			public override Builder CreateBuilder(PgLowerUpperSubscript node){
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgLowerUpperSubscript>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PgLowerUpperSubscript node, SerializerContext ctx)
			{
				ctx.Write(node.LowerSubcript);
				ctx.Write(node.Colon);
				ctx.Write(node.UpperSubcript);
			}

			/// <summary>
			/// Reads the children in exactly the order WriteChildren wrote them and uses the
			/// unvalidated filler constructor, so deserialization performs no null check.
			/// </summary>
			protected override PgLowerUpperSubscript CreateObject(SerializerContext ctx)
			{
				return new PgLowerUpperSubscript(
					(SqlExpr)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlExpr)ctx.Read(),
					0
				);
			}
		}
		
		/// <summary>
		/// A null argument means "keep the current member", so a bound can be swapped but never
		/// cleared here, and Colon is always carried over; e.g. Copy(upperSubcript: x) keeps
		/// LowerSubcript and Colon and replaces only the upper bound.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgLowerUpperSubscript Copy(
			SqlExpr lowerSubcript = null,
			SqlExpr upperSubcript = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgLowerUpperSubscript result;
			result = NodePack.Instance.CreateLowerUpperSubscript(lowerSubcript ?? LowerSubcript, Colon, upperSubcript ?? UpperSubcript);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, the replacer context is applied to all three members, including the
			// colon.
			return  NodePack.Instance.CreateLowerUpperSubscript(ctx.Apply(LowerSubcript), ctx.Apply(Colon), ctx.Apply(UpperSubcript));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		private static readonly Nil InitToken = PgLanguageServices.InitToken;
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<PgLowerUpperSubscript>
		{
		private Member<SqlExpr> lowerSubcript;
		private Member<SqlExpr> upperSubcript;
		/// <summary>
		/// When seeded from an existing node, both bounds are preloaded so unchanged members
		/// survive a rebuild.
		/// </summary>
		public Builder(PgLowerUpperSubscript origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.lowerSubcript.Value = origin.LowerSubcript;
				this.upperSubcript.Value = origin.UpperSubcript;
			}
		}
		public override int TypeId => PgConstants.LowerUpperSubscript;
		public SqlExpr LowerSubcript
		{
			get { return lowerSubcript.Value; }
			// Null is rejected at assignment time rather than at build time.
			set { lowerSubcript.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LowerSubcript value can't be null."), this); }
		}
		public TBuilder GetLowerSubcriptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref lowerSubcript);
		}
		public void SetLowerSubcriptBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlExpr
		{
			lowerSubcript.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetLowerSubcriptSlot()
		{
			// The ref-returning lambda lets the proxy read and write the builder's own member
			// field rather than a copy of it.
			return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.lowerSubcript);
		}
		public SqlExpr UpperSubcript
		{
			get { return upperSubcript.Value; }
			set { upperSubcript.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "UpperSubcript value can't be null."), this); }
		}
		public TBuilder GetUpperSubcriptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref upperSubcript);
		}
		public void SetUpperSubcriptBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlExpr
		{
			upperSubcript.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetUpperSubcriptSlot()
		{
			return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.upperSubcript);
		}
		/// <summary>
		/// With an origin, the rebuild goes through Copy, so the origin's colon is kept and any
		/// bound that comes back null falls back to the origin's value.
		/// </summary>
		protected override PgLowerUpperSubscript BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					lowerSubcript.GetValue(),
					upperSubcript.GetValue(),
					CopyTrackerToken);
			}
			// Without an origin, a missing bound surfaces from PgEmit as ArgumentNullException and
			// is rethrown as the builder's missing-member exception.
			try
			{
				return NodePack.Instance.LowerUpperSubscript(
					lowerSubcript.GetValue(),
					upperSubcript.GetValue(),
					Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				  throw GetMissingMemberException(ex);
			}
		}
	}
		
	}
}
