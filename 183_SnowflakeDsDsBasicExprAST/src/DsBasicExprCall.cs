// Added: the first commit uses this node class (DsBasicExprEmit.CreateCall, DsBasicExprConstants.Call, the
// delegate provider, the matchers, the parser (073) and the DataStage translator of 023) but does not hold
// it; written from its callers, in the form of the other generated node classes (DsBasicExprKeywordBinaryExpr).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	/// <summary>
	/// A function call: name(arg, ...).
	/// </summary>
	public class DsBasicExprCall : DsBasicExprExpression
	{
		/// <summary>
		/// The four children are kept in source order, and GetSlot, the serializer and Replace all
		/// walk them in that same order.
		/// </summary>
		public readonly DsBasicExprIdent FunctionName;
		public readonly DsBasicExprPunctuator Lpar;
		/// <summary>
		/// Arguments are held together with the commas between them. A call with no arguments still
		/// needs a sequence object, because MemberValidation rejects a null Args.
		/// </summary>
		public readonly Sequence<DsBasicExprExpression, DsBasicExprComma> Args;
		public readonly DsBasicExprPunctuator Rpar;

		public const string NodeName = "Call";

		/// <summary>
		/// Filled in by the Factory property the first time it is read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key. The three node classes here use keys ending in 003,
		/// 004 and 005, so each serializer delegate has its own key.
		/// </summary>
		private const long uniqueKey = 639276725183000003L;

		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary always passes
		/// functionName through unchanged. It then chains to the unchecked constructor with no
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprCall(DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar)
			: this(MemberValidation(functionName, lpar, args, rpar) ? functionName : null, lpar, args, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar)
		{
			// For example, if functionName is set and lpar is null, missing becomes "Lpar" and the
			// args and rpar tests are never evaluated.
			string missing =
				functionName == null ? "FunctionName" :
				lpar == null ? "Lpar" :
				args == null ? "Args" :
				rpar == null ? "Rpar" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DsBasicExprCall must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members without any checks and passes 0 to the base. The int argument is
		/// never read; it only selects this overload over the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprCall(DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar, int __filler)
			: base(0)
		{
			FunctionName = functionName;
			Lpar = lpar;
			Args = args;
			Rpar = rpar;
		}

		/// <summary>
		/// Runs the same validation as above, then passes the caller's LocationInfo on to the
		/// located constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprCall(DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(functionName, lpar, args, rpar) ? functionName : null, lpar, args, rpar)
		{
		}

		/// <summary>
		/// Passes isError false, so this node is well formed and carries a source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprCall(ref LocationInfo locationInfo, DsBasicExprIdent functionName, DsBasicExprPunctuator lpar, Sequence<DsBasicExprExpression, DsBasicExprComma> args, DsBasicExprPunctuator rpar)
			: base(ref locationInfo, false)
		{
			FunctionName = functionName;
			Lpar = lpar;
			Args = args;
			Rpar = rpar;
		}

		/// <summary>
		/// Sets no members, so all four fields stay null on nodes made this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprCall(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprCall(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a position: isError is true and the members stay null.
		/// NodeFactory.CreateErrorNode uses this overload and the text one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprCall(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprCall(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DsBasicExprConstants.Call;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					return slot.Fill(FunctionName);
				case 1:
					return slot.Fill(Lpar);
				case 2:
					// Args is a sequence rather than a single node, so it fills the slot itself
					// instead of going through slot.Fill.
					return Args.Fill(ref slot);
				case 3:
					return slot.Fill(Rpar);
				default:
					// Any index other than 0 to 3 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// The first read creates the NodeFactory and stores it in the static field; every later
		/// read returns that same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DsBasicExprCall, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DsBasicExprCall Copy(DsBasicExprIdent functionName = null, Sequence<DsBasicExprExpression, DsBasicExprComma> args = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Lpar and Rpar always come from this node, so the copy keeps the original parenthesis
			// tokens. Passing args as null keeps the same sequence object.
			var copy = DsBasicExprEmit.Instance.CreateCall(functionName ?? FunctionName, Lpar, args ?? Args, Rpar);
			// Records the link between this node and its copy, using the optional token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every member is passed through the replacer context, including the
			// parentheses.
			return DsBasicExprEmit.Instance.CreateCall(ctx.Apply(FunctionName), ctx.Apply(Lpar), ctx.Apply(Args), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DsBasicExprCall, Builder>
		{
			protected override DsBasicExprCall CreateErrorNode(ref LocationInfo location)
			{
				return new DsBasicExprCall(ref location);
			}

			protected override DsBasicExprCall CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DsBasicExprCall(text);
			}

			public override Builder CreateBuilder(DsBasicExprCall node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DsBasicExprCall>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DsBasicExprCall node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.FunctionName);
				ctx.Write(node.Lpar);
				// The sequence writes itself, matching the Sequence.Read call in CreateObject.
				node.Args.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override DsBasicExprCall CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DsBasicExprCall((DsBasicExprIdent)ctx.Read(), (DsBasicExprPunctuator)ctx.Read(), Sequence<DsBasicExprExpression, DsBasicExprComma>.Read(ctx), (DsBasicExprPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsBasicExprCall>
		{
			/// <summary>
			/// Member is a value type: it is used here without ever being created. It can hold
			/// either a node or a nested builder.
			/// </summary>
			private Member<DsBasicExprIdent> functionName;
			/// <summary>
			/// Args is a plain field, so unlike FunctionName it cannot take a nested builder.
			/// </summary>
			private Sequence<DsBasicExprExpression, DsBasicExprComma> args;

			/// <summary>
			/// Only the two editable members are taken from the origin. The parentheses stay on the
			/// origin, and BuildImpl reuses them through Copy.
			/// </summary>
			public Builder(DsBasicExprCall origin = null) : base(origin)
			{
				if (origin != null)
				{
					functionName.Value = origin.FunctionName;
					args = origin.Args;
				}
			}

			public override int TypeId => DsBasicExprConstants.Call;

			public DsBasicExprIdent FunctionName
			{
				get => functionName.Value;
				// Null is rejected, so a builder cannot be told to remove the function name.
				set => functionName.SetValue(value ?? throw new ArgumentNullException("value", "FunctionName value can't be null."), this);
			}

			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprIdent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a nested builder for FunctionName made through the given factory. The
				// field is passed by ref, so it is this builder's own member that is updated.
				return GetBuilder(factory, ref functionName);
			}

			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprIdent
			{
				functionName.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprIdent> GetFunctionNameSlot()
			{
				// The ref lambda gives the proxy this builder's field itself rather than a copy of
				// the Member value.
				return CreateMemberProxy(this, builder => ref builder.functionName);
			}

			public Sequence<DsBasicExprExpression, DsBasicExprComma> Args
			{
				get => args;
				set
				{
					// Accepts null with no check. When the builder has an origin, Copy treats a
					// null args as "keep the origin's sequence".
					args = value;
					SetModified();
				}
			}

			protected override DsBasicExprCall BuildImpl()
			{
				// For a builder made from an existing node, the result is a copy of that node with
				// the edited members and the copy tracker token.
				if (Origin != null)
				{
					return Origin.Copy(functionName.GetValue(), args, CopyTrackerToken);
				}
				try
				{
					// The Call helper receives no parenthesis tokens, only the two editable
					// members and Comments. A missing member shows up here as an
					// ArgumentNullException.
					return DsBasicExprEmit.Instance.Call(functionName.GetValue(), args, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// The ArgumentNullException is replaced by the exception that
					// GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
