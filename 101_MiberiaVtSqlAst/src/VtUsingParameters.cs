// Added: the first commit uses this node class (VtEmit.CreateUsingParameters, VtConstants.UsingParameters, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// USING PARAMETERS name = value, ... after the arguments of a function call.
	/// </summary>
	public class VtUsingParameters : VtCompound, ISqlPostArgument
	{
		/// <summary>
		/// Using and Parameter hold the USING and PARAMETERS keyword tokens. Copy reuses them as
		/// they are, and the Builder exposes only Expr.
		/// </summary>
		public readonly SqlKeyword Using;
		public readonly SqlKeyword Parameter;
		/// <summary>
		/// The name = value pairs with their separating commas. GetSlot and the serializer hand
		/// this sequence the slot or context so it fills and writes its own elements.
		/// </summary>
		public readonly Sequence<SqlNameExprValue, SqlComma> Expr;

		public const string NodeName = "UsingParameters";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, which identifies this node type to the serialization
		/// context.
		/// </summary>
		private const long uniqueKey = 639276723798101002L;

		[ExcludeFromCodeCoverage]
		internal VtUsingParameters(SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr)
			: this(MemberValidation(@using, parameter, expr) ? @using : null, parameter, expr, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr)
		{
			// Example: with @using set and both parameter and expr null, missing is "Parameter".
			// Expr is reported only once both keywords are present.
			string missing =
				@using == null ? "Using" :
				parameter == null ? "Parameter" :
				expr == null ? "Expr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "VtUsingParameters must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without any null check. The int argument only separates this signature from the
		/// validating constructor, and CreateObject uses it when reading a node back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtUsingParameters(SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr, int __filler)
			: base(0)
		{
			Using = @using;
			Parameter = parameter;
			Expr = expr;
		}

		/// <summary>
		/// Runs the same validation as the other internal constructor, then passes the location to
		/// the base as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtUsingParameters(SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, parameter, expr) ? @using : null, parameter, expr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtUsingParameters(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword parameter, Sequence<SqlNameExprValue, SqlComma> expr)
			: base(ref locationInfo, false)
		{
			Using = @using;
			Parameter = parameter;
			Expr = expr;
		}

		/// <summary>
		/// The error-node constructors below leave Using, Parameter and Expr null. The
		/// location-only form always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtUsingParameters(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal VtUsingParameters(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal VtUsingParameters(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtUsingParameters(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.UsingParameters;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Using);
				case 1:
					return slot.Fill(Parameter);
				case 2:
					// Expr fills the slot itself because it is a sequence, not a single token like
					// the two keywords.
					return Expr.Fill(ref slot);
				default:
					// Any index outside 0 to 2 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<VtUsingParameters, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public VtUsingParameters Copy(Sequence<SqlNameExprValue, SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Built through VtEmit with the current keywords. TrackCopy then links the copy to
			// this node through the given token source.
			var copy = VtEmit.Instance.CreateUsingParameters(Using, Parameter, expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through the replacer context, and a new node is built from the
			// results.
			return VtEmit.Instance.CreateUsingParameters(ctx.Apply(Using), ctx.Apply(Parameter), ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtUsingParameters, Builder>
		{
			/// <summary>
			/// Both error-node overloads use the constructors that set no members.
			/// </summary>
			protected override VtUsingParameters CreateErrorNode(ref LocationInfo location)
			{
				return new VtUsingParameters(ref location);
			}

			protected override VtUsingParameters CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtUsingParameters(text);
			}

			public override Builder CreateBuilder(VtUsingParameters node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtUsingParameters>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(VtUsingParameters node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Using);
				ctx.Write(node.Parameter);
				// The sequence writes itself after the two keyword tokens.
				node.Expr.Serialize(ctx);
			}

			/// <summary>
			/// The casts rely on the stream holding SqlKeyword values at the first two positions,
			/// as WriteChildren wrote them.
			/// </summary>
			protected override VtUsingParameters CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new VtUsingParameters((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlNameExprValue, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtUsingParameters>
		{
			/// <summary>
			/// Only Expr is editable. The keywords come from Origin when copying, and are left to
			/// VtEmit.UsingParameters when building a new node.
			/// </summary>
			private Sequence<SqlNameExprValue, SqlComma> expr;

			public Builder(VtUsingParameters origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr = origin.Expr;
				}
			}

			public override int TypeId => VtConstants.UsingParameters;

			public Sequence<SqlNameExprValue, SqlComma> Expr
			{
				get => expr;
				set
				{
					expr = value;
					SetModified();
				}
			}

			protected override VtUsingParameters BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, building copies it with the builder's Expr and copy-tracker
					// token, so a null expr keeps the origin's list.
					return Origin.Copy(expr, CopyTrackerToken);
				}
				try
				{
					return VtEmit.Instance.UsingParameters(expr, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from creation is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
