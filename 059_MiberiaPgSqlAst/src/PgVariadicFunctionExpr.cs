/*
 * Models a variadic function argument node made of a keyword token followed by an array
 * expression, exposed to generic tree code as two ordered slots. Internal constructors null-check
 * both members before delegating to protected constructors that only assign fields, and error
 * constructors leave the members unset. The nested Serializer writes keyword then array and reads
 * them back in that order. Copy, Replace and the nested Builder rebuild nodes through PgEmit, and
 * the Builder tracks only the array, so the keyword cannot be changed through it.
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
	public class PgVariadicFunctionExpr : SqlExpr, IPgAst, IAst 
	{
		public readonly PgKeyword Variadic;
		public readonly SqlArrayExpression Array;
		
		public const string NodeName = "VariadicFunctionExpr";

		private const long uniqueKey = 639276723731849988L;
		
				[ExcludeFromCodeCoverage]
		internal PgVariadicFunctionExpr(PgKeyword variadic, SqlArrayExpression array)
							: this(MemberValidation(variadic, array) ? variadic : null, array, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword variadic, SqlArrayExpression array)
		{
			// The first null member in declaration order is the one reported, so two null members
			// yield "Variadic".
			string whatIfNull =
				variadic == null ? "Variadic" :
				array == null ? "Array" :
				null;
			if (whatIfNull != null)
				throw new System.ArgumentNullException(whatIfNull, "PgVariadicFunctionExpr must not contain null members.");
			return true;
		}
		protected override Precedence Precedence => Precedence.Primary;
		
		[ExcludeFromCodeCoverage]
		protected PgVariadicFunctionExpr(PgKeyword variadic, SqlArrayExpression array, int __filler)
		: base(0)
		{
			// Touching InitToken makes sure the static initializer that reads
			// PgLanguageServices.InitToken has run.
			_ = InitToken;
			this.Variadic = variadic;
			this.Array = array;
		}
		[ExcludeFromCodeCoverage]
		internal PgVariadicFunctionExpr(PgKeyword variadic, SqlArrayExpression array, ref LocationInfo locationInfo)
							: this(ref locationInfo, MemberValidation(variadic, array) ? variadic : null, array) {}

		[ExcludeFromCodeCoverage]
		protected PgVariadicFunctionExpr(ref LocationInfo locationInfo, PgKeyword variadic, SqlArrayExpression array)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Variadic = variadic;
			this.Array = array;
		}
		[ExcludeFromCodeCoverage]
		protected PgVariadicFunctionExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgVariadicFunctionExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgVariadicFunctionExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
				[ExcludeFromCodeCoverage]
		protected PgVariadicFunctionExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.VariadicFunctionExpr;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices must stay in step with SlotCount (2) and with the serializer order: 0
			// keyword, 1 array.
			switch (index)
			{
				case 0: return slot.Fill(this.Variadic);
				case 1: return slot.Fill(this.Array);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgVariadicFunctionExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgVariadicFunctionExpr, Builder>
		{
			protected override PgVariadicFunctionExpr CreateErrorNode(ref LocationInfo location)
			{
				return new PgVariadicFunctionExpr(ref location);
			}

			protected override PgVariadicFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgVariadicFunctionExpr(text);
			}
			
			public override Builder CreateBuilder(PgVariadicFunctionExpr node){
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgVariadicFunctionExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PgVariadicFunctionExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Variadic);
				ctx.Write(node.Array);
			}

			/// <summary>
			/// Reads in the same order WriteChildren used and goes through the filler constructor,
			/// which skips validation.
			/// </summary>
			protected override PgVariadicFunctionExpr CreateObject(SerializerContext ctx)
			{
				return new PgVariadicFunctionExpr(
					(PgKeyword)ctx.Read(),
					(SqlArrayExpression)ctx.Read(),
					0
				);
			}
		}
		
		/// <summary>
		/// Only the array can be replaced; a null argument keeps the current array, and the keyword
		/// is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgVariadicFunctionExpr Copy(
			SqlArrayExpression array = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgVariadicFunctionExpr result;
			result = NodePack.Instance.CreateVariadicFunctionExpr(Variadic, array ?? Array);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The replacer context is applied to the keyword as well, which Copy never changes.
			return  NodePack.Instance.CreateVariadicFunctionExpr(ctx.Apply(Variadic), ctx.Apply(Array));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		private static readonly Nil InitToken = PgLanguageServices.InitToken;
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<PgVariadicFunctionExpr>
		{
		private Member<SqlArrayExpression> array;
		/// <summary>
		/// Seeding from an origin preloads the array so an untouched rebuild keeps it.
		/// </summary>
		public Builder(PgVariadicFunctionExpr origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.array.Value = origin.Array;
			}
		}
		public override int TypeId => PgConstants.VariadicFunctionExpr;
		public SqlArrayExpression Array
		{
			get { return array.Value; }
			// Assigning null throws immediately instead of failing later in BuildImpl.
			set { array.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Array value can't be null."), this); }
		}
		public TBuilder GetArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlArrayExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref array);
		}
		/// <summary>
		/// Shorthand that supplies SqlArrayExpression's own Factory to the generic overload.
		/// </summary>
		public SqlArrayExpression.Builder GetArrayBuilder()
		{
			return GetArrayBuilder(SqlArrayExpression.Factory);
		}
		public void SetArrayBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlArrayExpression
		{
			array.SetBuilder(builder, this);
		}
		public MemberProxy<SqlArrayExpression> GetArraySlot()
		{
			// The ref-returning lambda binds the proxy to this builder's array field itself.
			return CreateMemberProxy<Builder, SqlArrayExpression>(this, (Builder builder) => ref builder.array);
		}
		protected override PgVariadicFunctionExpr BuildImpl()
		{
			// With an origin, Copy keeps its keyword and falls back to its array if the builder's
			// value is null.
			if (Origin != null)
			{
				return Origin.Copy(
					array.GetValue(),
					CopyTrackerToken);
			}
			// A fresh build passes only the array and comments to PgEmit; an ArgumentNullException
			// for a missing array becomes the builder's missing-member exception.
			try
			{
				return NodePack.Instance.VariadicFunctionExpr(
					array.GetValue(),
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
