// Added: the first commit uses this node class (Db2Emit.CreateTypeStringConstantExpr, Db2Constants.TypeStringConstantExpr, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// A typed string constant used as an expression.
	/// </summary>
	public class Db2TypeStringConstantExpr : SqlExpr, IDb2Ast
	{
		/// <summary>
		/// The only child; value constructors set it, but the error-node constructors below never
		/// assign it, so on error nodes it stays null.
		/// </summary>
		public readonly Db2TypeStringConstant Value;

		public const string NodeName = "TypeStringConstantExpr";

		/// <summary>
		/// Because this static initializer reads Db2LanguageServices.InitToken, Db2LanguageServices
		/// is touched no later than this class's first use; constructors then read the field
		/// through a discard.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag serialized instances of this node.
		/// </summary>
		private const long uniqueKey = 639276723799143027L;

		/// <summary>
		/// MemberValidation runs before the filler constructor and throws on null, so the ternary's
		/// null branch is never reached; a non-null value passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypeStringConstantExpr(Db2TypeStringConstant value)
			: this(MemberValidation(value) ? value : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2TypeStringConstant value)
		{
			// With a single member the chain has one test: a null value yields "Value" as the
			// parameter name, and any other value yields null.
			string missing =
				value == null ? "Value" :
				null;
			if (missing != null)
			{
				// Builder.BuildImpl catches this exception type to report a missing member.
				throw new ArgumentNullException(missing, "Db2TypeStringConstantExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only tells this overload apart from the validating one; Value is stored
		/// without checks, which is why deserialization calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypeStringConstantExpr(Db2TypeStringConstant value, int __filler)
			: base(0)
		{
			_ = InitToken;
			Value = value;
		}

		/// <summary>
		/// Same validation as the plain constructor, plus a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypeStringConstantExpr(Db2TypeStringConstant value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(value) ? value : null)
		{
		}

		/// <summary>
		/// Parameters are swapped relative to the validating overload so the two signatures differ;
		/// the base gets isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypeStringConstantExpr(ref LocationInfo locationInfo, Db2TypeStringConstant value)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Value = value;
		}

		/// <summary>
		/// Error-node constructors leave Value null; this one lets the caller choose the error
		/// flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypeStringConstantExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory to build an error node from raw atom text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TypeStringConstantExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory for an error node at a location, with isError fixed to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TypeStringConstantExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TypeStringConstantExpr(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Same id as Builder.TypeId, so a node and its builder report the same kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.TypeStringConstantExpr;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Value);
				default:
					// Any index other than 0, negative ones included, throws, so callers should
					// stay below SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2TypeStringConstantExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2TypeStringConstantExpr Copy(Db2TypeStringConstant value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Going through the emitter rather than a constructor means the copy is validated; a
			// null argument falls back to the current Value, so passing null never clears the
			// child.
			var copy = Db2Emit.Instance.CreateTypeStringConstantExpr(value ?? Value);
			// Links the copy to this node through the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply yields the child's replacement, and a new node is built even when the
			// child is unchanged.
			return Db2Emit.Instance.CreateTypeStringConstantExpr(ctx.Apply(Value));
		}

		protected override Precedence Precedence => Precedence.Atomic;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TypeStringConstantExpr, Builder>
		{
			protected override Db2TypeStringConstantExpr CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TypeStringConstantExpr(ref location);
			}

			protected override Db2TypeStringConstantExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TypeStringConstantExpr(text);
			}

			public override Builder CreateBuilder(Db2TypeStringConstantExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TypeStringConstantExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2TypeStringConstantExpr node, SerializerContext ctx)
			{
				// Writes the single child in the position CreateObject reads it back from.
				ctx.Write(node.Value);
			}

			protected override Db2TypeStringConstantExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2TypeStringConstantExpr((Db2TypeStringConstant)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2TypeStringConstantExpr>
		{
			/// <summary>
			/// Holds either a finished child node or a nested builder for it.
			/// </summary>
			private Member<Db2TypeStringConstant> value;

			public Builder(Db2TypeStringConstantExpr origin = null) : base(origin)
			{
				// Without an origin the member starts empty, and BuildImpl reports it as missing
				// unless it is set.
				if (origin != null)
				{
					value.Value = origin.Value;
				}
			}

			public override int TypeId => Db2Constants.TypeStringConstantExpr;

			public Db2TypeStringConstant Value
			{
				get => value.Value;
				// Null is rejected at assignment time rather than at build time.
				set => this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2TypeStringConstant
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2TypeStringConstant
			{
				value.SetBuilder(builder, this);
			}

			public MemberProxy<Db2TypeStringConstant> GetValueSlot()
			{
				// The lambda returns a reference to the field, so the proxy works on this
				// builder's own member, not a copy of it.
				return CreateMemberProxy(this, builder => ref builder.value);
			}

			protected override Db2TypeStringConstantExpr BuildImpl()
			{
				if (Origin != null)
				{
					// Copy replaces a null child with the origin's Value, so an origin-based build
					// never fails for a missing value.
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				}
				try
				{
					// An ArgumentNullException raised during creation is turned into the builder's
					// missing-member exception.
					return Db2Emit.Instance.TypeStringConstantExpr(value.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
