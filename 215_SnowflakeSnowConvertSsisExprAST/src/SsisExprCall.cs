// Added: the first commit uses this node class (SsisExprEmit.CreateCall, SsisExprConstants.Call, the
// delegate provider, the matchers, the parser (195) and the SSIS translator of 023) but does not hold it;
// written from its callers, in the form of the other generated node classes (the twin InfExprCall of 097).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
	/// <summary>
	/// A function call: name(arg, ...).
	/// </summary>
	public class SsisExprCall : SsisExprExpression
	{
		/// <summary>
		/// These readonly children are set only by the two constructors that take members. The
		/// error and text constructors leave all four null.
		/// </summary>
		public readonly SsisExprIdent FunctionName;
		public readonly SsisExprPunctuator Lpar;
		/// <summary>
		/// Holds the argument expressions together with the SsisExprComma tokens that separate
		/// them.
		/// </summary>
		public readonly Sequence<SsisExprExpression, SsisExprComma> Args;
		public readonly SsisExprPunctuator Rpar;

		public const string NodeName = "Call";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key to tie stored data to this class. It must not change or
		/// collide with another node type's key.
		/// </summary>
		private const long uniqueKey = 639276725215000020L;

		/// <summary>
		/// Validation runs in the initializer argument before any field is assigned.
		/// MemberValidation either throws or returns true, so functionName is always passed on
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SsisExprCall(SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar)
			: this(MemberValidation(functionName, lpar, args, rpar) ? functionName : null, lpar, args, rpar, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar)
		{
			// Example: functionName set, lpar null and args null gives "Lpar", so Args is not
			// reported.
			string missing =
				functionName == null ? "FunctionName" :
				lpar == null ? "Lpar" :
				args == null ? "Args" :
				rpar == null ? "Rpar" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SsisExprCall must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns all four members without checks. Both the validating overload above and the
		/// serializer's CreateObject use it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprCall(SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar, int __filler)
			: base(0)
		{
			FunctionName = functionName;
			Lpar = lpar;
			Args = args;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal SsisExprCall(SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(functionName, lpar, args, rpar) ? functionName : null, lpar, args, rpar)
		{
		}

		/// <summary>
		/// Passes isError as false, so a node built with members at a location is not marked as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprCall(ref LocationInfo locationInfo, SsisExprIdent functionName, SsisExprPunctuator lpar, Sequence<SsisExprExpression, SsisExprComma> args, SsisExprPunctuator rpar)
			: base(ref locationInfo, false)
		{
			FunctionName = functionName;
			Lpar = lpar;
			Args = args;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprCall(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node made from raw text. No members are assigned, so all four fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprCall(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this error-node constructor. It sets isError to true and assigns no
		/// fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprCall(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprCall(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SsisExprConstants.Call;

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
					// through its own Fill.
					return Args.Fill(ref slot);
				case 3:
					return slot.Fill(Rpar);
				default:
					// Any index outside 0 to 3 throws, so callers must stay below SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// The NodeFactory is created on first read and cached afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SsisExprCall, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SsisExprCall Copy(SsisExprIdent functionName = null, Sequence<SsisExprExpression, SsisExprComma> args = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Lpar and Rpar always come from this node. Example: passing an empty sequence as args
			// keeps the name and parentheses but drops every argument, while passing null keeps
			// the current arguments.
			var copy = SsisExprEmit.Instance.CreateCall(functionName ?? FunctionName, Lpar, args ?? Args, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All four children pass through ctx.Apply, so a replacer can change the parentheses
			// too, which Copy cannot.
			return SsisExprEmit.Instance.CreateCall(ctx.Apply(FunctionName), ctx.Apply(Lpar), ctx.Apply(Args), ctx.Apply(Rpar));
		}

		/// <summary>
		/// The operand an ISNULL(operand) call tests (SsisExprNot reads !ISNULL(x) as "x is not null"), or null
		/// for any other call.
		/// </summary>
		public IPredicateOperand GetNullTestedOperand()
		{
			// These checks also cover error nodes, whose members are unset. Example: ISNULL(a, b)
			// has a Count of 2 and yields null.
			if (FunctionName == null || Args == null || Args.Count != 1)
				return null;
			// The name comparison is ordinal and case-insensitive, so isnull(x) and IsNull(x) both
			// yield x.
			return string.Equals(FunctionName.Text, "ISNULL", StringComparison.OrdinalIgnoreCase) ? Args[0] : null;
		}

		/// <summary>A null function name reaches the visitor as a null name rather than throwing.</summary>
		public override ValueNode Accept(IValueExpressionVisitor visitor)
		{
			// The visitor receives the name text and the argument sequence as it stands.
			return visitor.Call(FunctionName?.Text, Args);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SsisExprCall, Builder>
		{
			protected override SsisExprCall CreateErrorNode(ref LocationInfo location)
			{
				// Builds an error node at a location through the constructor that marks isError as
				// true.
				return new SsisExprCall(ref location);
			}

			protected override SsisExprCall CreateErrorNode(Sequence<PlainAtom> text)
			{
				// Builds an error node that holds raw text instead of members.
				return new SsisExprCall(text);
			}

			public override Builder CreateBuilder(SsisExprCall node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SsisExprCall>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SsisExprCall node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.FunctionName);
				ctx.Write(node.Lpar);
				// The sequence writes itself, and CreateObject reads it back with Sequence.Read at
				// the same position.
				node.Args.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override SsisExprCall CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SsisExprCall((SsisExprIdent)ctx.Read(), (SsisExprPunctuator)ctx.Read(), Sequence<SsisExprExpression, SsisExprComma>.Read(ctx), (SsisExprPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SsisExprCall>
		{
			private Member<SsisExprIdent> functionName;
			/// <summary>
			/// Args is a plain field rather than a Member, so its setter has to call SetModified
			/// itself.
			/// </summary>
			private Sequence<SsisExprExpression, SsisExprComma> args;

			public Builder(SsisExprCall origin = null) : base(origin)
			{
				if (origin != null)
				{
					functionName.Value = origin.FunctionName;
					// Lpar and Rpar are not held by the builder, so a build from an origin reuses
					// the origin's parentheses.
					args = origin.Args;
				}
			}

			public override int TypeId => SsisExprConstants.Call;

			public SsisExprIdent FunctionName
			{
				get => functionName.Value;
				// A null value is refused at once with an exception naming "value", so the name
				// cannot be cleared here.
				set => functionName.SetValue(value ?? throw new ArgumentNullException("value", "FunctionName value can't be null."), this);
			}

			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SsisExprIdent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The field is passed by ref so that GetBuilder can put a child builder into the
				// member itself.
				return GetBuilder(factory, ref functionName);
			}

			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprIdent
			{
				functionName.SetBuilder(builder, this);
			}

			public MemberProxy<SsisExprIdent> GetFunctionNameSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own
				// functionName field.
				return CreateMemberProxy(this, builder => ref builder.functionName);
			}

			public Sequence<SsisExprExpression, SsisExprComma> Args
			{
				get => args;
				set
				{
					// Unlike FunctionName, Args is not checked for null here. With an origin, a
					// null value keeps the origin's arguments through Copy.
					args = value;
					SetModified();
				}
			}

			protected override SsisExprCall BuildImpl()
			{
				if (Origin != null)
				{
					// Copy reuses the origin's parentheses, and a null args keeps the origin's
					// arguments.
					return Origin.Copy(functionName.GetValue(), args, CopyTrackerToken);
				}
				try
				{
					// Without an origin, no parenthesis tokens are passed here, since the builder
					// holds none.
					return SsisExprEmit.Instance.Call(functionName.GetValue(), args, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A null-member failure is handed to GetMissingMemberException, and its result
					// is thrown instead.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
