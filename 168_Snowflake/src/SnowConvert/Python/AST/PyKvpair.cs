// Added: the first commit uses this node class (PyConstants.Kvpair, the delegate provider, the matchers, the
// parser (001) and the symbol table (121)) but does not hold it; written from its callers, in the form of the
// other generated node classes (076 holds the older twin of the same node).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// A key: value pair of a dictionary display or comprehension.
	/// </summary>
	public class PyKvpair : PyCompound
	{
		/// <summary>
		/// The key expression. Only the member-setting constructors assign the three fields, so
		/// error nodes built through the other constructors leave all three null.
		/// </summary>
		public readonly PyExpr LExpr;
		public readonly PyPunctuator Colon;
		public readonly PyExpr RExpr;

		public const string NodeName = "Kvpair";

		/// <summary>
		/// Created on the first read of Factory and then reused for every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to mark serialized data as belonging to this node type.
		/// </summary>
		private const long uniqueKey = 639276725168000001L;

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes lExpr
		/// on. The call only forces validation to run before the filler constructor assigns the
		/// fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
			: this(MemberValidation(lExpr, colon, rExpr) ? lExpr : null, colon, rExpr, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
		{
			// With lExpr set and both colon and rExpr null, missing becomes "Colon", because the
			// conditional stops at the first null.
			string missing =
				lExpr == null ? "LExpr" :
				colon == null ? "Colon" :
				rExpr == null ? "RExpr" :
				null;
			if (missing != null)
			{
				// The member name becomes the exception's parameter name, which BuildImpl's catch
				// block then turns into a missing-member error.
				throw new ArgumentNullException(missing, "PyKvpair must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only selects this overload over the validating one. It assigns members
		/// without checks and is shared by the validating constructor and Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr, int __filler)
			: base(0)
		{
			LExpr = lExpr;
			Colon = colon;
			RExpr = rExpr;
		}

		/// <summary>
		/// Same validation as the plain constructor, but it keeps the caller's location. It chains
		/// to the constructor below, which passes isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyKvpair(PyExpr lExpr, PyPunctuator colon, PyExpr rExpr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lExpr, colon, rExpr) ? lExpr : null, colon, rExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyKvpair(ref LocationInfo locationInfo, PyExpr lExpr, PyPunctuator colon, PyExpr rExpr)
			: base(ref locationInfo, false)
		{
			LExpr = lExpr;
			Colon = colon;
			RExpr = rExpr;
		}

		[ExcludeFromCodeCoverage]
		protected PyKvpair(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Reached through NodeFactory.CreateErrorNode when the parser only has raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyKvpair(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes isError true and leaves every member null; NodeFactory uses it for errors known
		/// only by location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyKvpair(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyKvpair(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Builder.TypeId returns the same constant, so a node and its builder report one type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.Kvpair;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(LExpr);
				case 1:
					return slot.Fill(Colon);
				case 2:
					return slot.Fill(RExpr);
				default:
					// Any index outside 0 to 2, including a negative one, ends up here.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<PyKvpair, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyKvpair Copy(PyExpr lExpr = null, PyExpr rExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Because null means keep the current value, Copy can't clear a member. On an error
			// node whose LExpr is null, omitting lExpr still throws ArgumentNullException naming
			// LExpr.
			var copy = new PyKvpair(lExpr ?? LExpr, Colon, rExpr ?? RExpr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace also passes the Colon token through the context. The validating
			// constructor throws if any replacement yields null.
			return new PyKvpair(ctx.Apply(LExpr), ctx.Apply(Colon), ctx.Apply(RExpr));
		}

		/// <summary>The pair is named after its key.</summary>
		public override string GetName()
		{
			// For a pair such as x: 1, the name is whatever the key expression x reports.
			return LExpr.GetName();
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyKvpair, Builder>
		{
			protected override PyKvpair CreateErrorNode(ref LocationInfo location)
			{
				return new PyKvpair(ref location);
			}

			protected override PyKvpair CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyKvpair(text);
			}

			public override Builder CreateBuilder(PyKvpair node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyKvpair>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PyKvpair node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.LExpr);
				ctx.Write(node.Colon);
				ctx.Write(node.RExpr);
			}

			protected override PyKvpair CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new PyKvpair((PyExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyKvpair>
		{
			/// <summary>
			/// Only key and value are tracked. The colon comes from Origin through Copy, or is made
			/// new in BuildImpl.
			/// </summary>
			private Member<PyExpr> lExpr;
			private Member<PyExpr> rExpr;

			public Builder(PyKvpair origin = null) : base(origin)
			{
				// Without an origin, both members start unset, and BuildImpl depends on the node
				// constructor's null check to report them.
				if (origin != null)
				{
					lExpr.Value = origin.LExpr;
					rExpr.Value = origin.RExpr;
				}
			}

			public override int TypeId => PyConstants.Kvpair;

			public PyExpr LExpr
			{
				get => lExpr.Value;
				// A null value is rejected as soon as it is assigned, not later at build time.
				set => lExpr.SetValue(value ?? throw new ArgumentNullException("value", "LExpr value can't be null."), this);
			}

			public TBuilder GetLExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref lExpr);
			}

			public void SetLExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				lExpr.SetBuilder(builder, this);
			}

			public MemberProxy<PyExpr> GetLExprSlot()
			{
				// The lambda returns the field by reference, so the proxy works on this builder's
				// own member rather than on a copy of it.
				return CreateMemberProxy(this, builder => ref builder.lExpr);
			}

			public PyExpr RExpr
			{
				get => rExpr.Value;
				set => rExpr.SetValue(value ?? throw new ArgumentNullException("value", "RExpr value can't be null."), this);
			}

			public TBuilder GetRExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref rExpr);
			}

			public void SetRExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				rExpr.SetBuilder(builder, this);
			}

			public MemberProxy<PyExpr> GetRExprSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.rExpr);
			}

			protected override PyKvpair BuildImpl()
			{
				if (Origin != null)
				{
					// Any member that comes back null falls back to the origin's value through
					// Copy's null handling. The origin's Colon is kept.
					return Origin.Copy(lExpr.GetValue(), rExpr.GetValue(), CopyTrackerToken);
				}
				try
				{
					// The fresh colon token carries the builder's Comments.
					return new PyKvpair(lExpr.GetValue(), PyEmit.Instance.Punctuator(AST.Punctuator.Colon, Comments), rExpr.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// The exception names the first missing member, in declaration order, as
					// chosen by MemberValidation.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
