/*
 * Represents a function-call expression as four children: the name identifier, the opening
 * parenthesis, the comma-separated argument sequence and the closing parenthesis. Visitors and the
 * mining API see it as a call with a name and its argument expressions, and a one-argument call to
 * a listed function can be unwrapped to its argument. Public construction goes through validating
 * constructors that throw ArgumentNullException naming the first null member, while protected
 * constructors store members unchecked and error constructors leave them null. Copy, Replace and
 * the Builder never mutate a node; they create a new one through InfExprEmit. The Serializer
 * writes the children in slot order and reads them back in that same order.
 */
using System;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfExpr.AST;


public class InfExprCall : InfExprExpression {
	public readonly InfExprIdent FunctionName;
	public readonly InfExprPunctuator Lpar;
	/// <summary>
	/// Argument expressions together with their separating commas; enumerating it yields the
	/// expressions, which GetMiningValueArguments relies on.
	/// </summary>
	public readonly Sequence<InfExprExpression, InfExprComma> Args;
	public readonly InfExprPunctuator Rpar;
	
	public const string NodeName = "Call";
	private static NodeFactory factory; 
	/// <summary>
	/// Returned as the Serializer's Key to tag this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723443548572L;
	
	public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
	{
		// The visitor receives the raw name text, which is null on error nodes where FunctionName
		// was never set.
		return visitor.Call(FunctionName?.Text, Args);
	}

	public override Snowflake.Etl.AST.Mining.EtlMiningValueKind GetMiningValueKind()
	{
		return Snowflake.Etl.AST.Mining.EtlMiningValueKind.Call;
	}

	public override string GetMiningValueName()
	{
		// Error nodes have no FunctionName, so the mining name is null for them.
		return FunctionName == null ? null : FunctionName.Text;
	}

	public override System.Collections.Generic.IReadOnlyList<Snowflake.Etl.AST.Mining.IEtlMiningValueShape> GetMiningValueArguments()
	{
		// Builds a new list on each call, so callers can keep or change it without touching the
		// node; commas are not included.
		var args = new System.Collections.Generic.List<Snowflake.Etl.AST.Mining.IEtlMiningValueShape>();
		foreach (var arg in Args)
		{
			args.Add(arg);
		}
		return args;
	}

	public override Snowflake.Etl.AST.Mining.IEtlMiningValueShape GetMiningValueWrapped()
	{
		// A null name becomes an empty string, and the empty string is not in the set, so unnamed
		// calls are never unwrapped.
		var name = GetMiningValueName() ?? string.Empty;
		// Both conditions must hold: "trim(x)" returns x because the set ignores case, while
		// "TRIM(x, y)" and "CONCAT(x)" both return null.
		if (Args.Count == 1 && ValuePreservingWrappers.Contains(name))
		{
			return Args[0];
		}
		return null;
	}

	/// <summary>
	/// Functions whose single argument is returned by GetMiningValueWrapped in place of the call;
	/// matching ignores case.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> ValuePreservingWrappers = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
	{
		"LTRIM",
		"RTRIM",
		"TRIM",
		"TO_CHAR",
		"TO_INTEGER",
		"TO_DECIMAL"
	};
	
	#region Node Features

	// Validating constructor.
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal InfExprCall(InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar) : this((MemberValidation(functionName, lpar, args, rpar) ? functionName : null), lpar, args, rpar, 0)
	{
	}

	/// <summary>
	/// Checks the members in declaration order and reports only the first null one. It returns true
	/// so that it can run inside the constructor-initializer expressions.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
	{
		string msg = (functionName == null) ? nameof(FunctionName) : (lpar == null) ? nameof(Lpar) : (args == null) ? nameof(Args) : (rpar == null) ? nameof(Rpar) : null;
		if (msg != null)
		  throw new System.ArgumentNullException(msg, $"{nameof(InfExprCall)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Stores members without validation and is used by Serializer.CreateObject for nodes read back
	/// from a stream.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprCall(InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, int __filler) : base(0)
	{
		this.FunctionName = functionName;
		this.Lpar = lpar;
		this.Args = args;
		this.Rpar = rpar;
	}
	/// <summary>
	/// Validating constructor that also records source location; it passes false as the base error
	/// flag.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal InfExprCall(InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(functionName, lpar, args, rpar) ? functionName : null), lpar, args, rpar)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprCall(ref LocationInfo locationInfo, InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar) : base(ref locationInfo, false)
	{
		this.FunctionName = functionName;
		this.Lpar = lpar;
		this.Args = args;
		this.Rpar = rpar;
	}
	/// <summary>
	/// This constructor and the text, location-only and atom constructors below leave all four
	/// members null; NodeFactory uses them for error nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprCall(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal InfExprCall(Sequence<PlainAtom> text) : base(text)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal InfExprCall(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprCall(PlainAtom node) : base(node)
	{
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return InfExprConstants.Call; }
	}

	/// <summary>
	/// Slot indexes follow source order: 0 name, 1 "(", 2 arguments, 3 ")". Args fills the slot
	/// itself because it is a sequence; any other index throws.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			case 0 :
				return slot.Fill(this.FunctionName);
			case 1 :
				return slot.Fill(this.Lpar);
			case 2 :
				return this.Args.Fill(ref slot);
			case 3 :
				return slot.Fill(this.Rpar);
		}
		throw new System.ArgumentException("Index out of bounds");
	} 


	/// <summary>
	/// Has to match the number of cases in GetSlot.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 4; }
	}

	// Builder Infrastructure
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<InfExprCall, Builder> Factory 
	{ 
		// The factory is created on first access and then cached in the static field.
		get 
		{
			return factory ?? (factory = new NodeFactory());
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public InfExprCall Copy(InfExprIdent functionName = null, Sequence<InfExprExpression, InfExprComma> args = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
	  // A null argument keeps this node's current member, so Copy cannot clear a member. The
	  // parentheses are always taken from this node, and TrackCopy links the copy to the original.
	  var result = InfExprEmit.Instance.CreateCall((functionName == null) ? this.FunctionName : functionName, this.Lpar, (args ?? this.Args), this.Rpar);
	  TrackCopy(result, trackerTokenSource);
	  return result;
	} 

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Builds a new call from the replacer's result for each of the four children.
		return InfExprEmit.Instance.CreateCall(
			ctx.Apply(this.FunctionName),
			ctx.Apply(this.Lpar),
			ctx.Apply(this.Args),
			ctx.Apply(this.Rpar));
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<InfExprCall, InfExprCall.Builder>
	{
		protected override InfExprCall CreateErrorNode(ref LocationInfo location)
		{
			return new InfExprCall(ref location);
		}
		protected override InfExprCall CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new InfExprCall(text);
		}
		
		public override InfExprCall.Builder CreateBuilder(InfExprCall node)
		{
			return new InfExprCall.Builder(node);
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<InfExprCall>
	{
		public override long Key { get { return InfExprCall.uniqueKey; }}
		/// <summary>
		/// The order written here (name, "(", arguments, ")") must match the order CreateObject
		/// reads.
		/// </summary>
		protected override void WriteChildren(InfExprCall node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.FunctionName);
			ctx.Write(node.Lpar);
            node.Args.Serialize(ctx);
			ctx.Write(node.Rpar);
		}
		protected override InfExprCall CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new InfExprCall((InfExprIdent)ctx.Read(), (InfExprPunctuator)ctx.Read(), Sequence<InfExprExpression, InfExprComma>.Read(ctx), (InfExprPunctuator)ctx.Read(), 0);
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<InfExprCall>
	{
		private InfExprIdent functionName;
		private Sequence<InfExprExpression, InfExprComma> args;
		private SequenceBuilder<InfExprExpression, InfExprComma> argsBuilder;
		
		/// <summary>
		/// When editing an existing node, the builder starts from that node's name and arguments.
		/// </summary>
		public Builder(InfExprCall origin = null) : base(origin)
		{
			if (origin != null)
			{
				functionName = origin.FunctionName;
				args = origin.Args;
			}
		}

		public override int TypeId => InfExprConstants.Call;

		public InfExprIdent FunctionName
		{
			get 
			{
				return functionName;
			}
			set 
	  		{
				// A null name is rejected only for a new node; with an origin, null passes to
				// Copy, which keeps the origin's name.
				if (this.Origin == null && value == null)
				{
					throw new System.ArgumentNullException(nameof(value), $"{nameof(FunctionName)} value can't be null.");
				}
				functionName = value;
				SetModified();
			}
		}

		public SequenceBuilder<InfExprExpression, InfExprComma> ArgsBuilder
		{
			get 
			{
				// Created lazily from the current args, so edits made through it override the args
				// field at build time.
				return argsBuilder ?? (argsBuilder = CreateSequenceBuilder(args));
			}
		}

		public Sequence<InfExprExpression, InfExprComma> Args
		{
			get 
			{
				return args;
			}
			set 
	  		{
				args = value;
				SetModified();
				// Dropping the old sequence builder makes the next build use the newly assigned
				// sequence instead of stale edits.
				argsBuilder = null;
			}
		}

		protected override InfExprCall BuildImpl()
		{
			// An origin means Copy is used; otherwise a new node is emitted with the builder's
			// comments. A null member then makes the emitter throw, and that error is rethrown as
			// a missing-member exception.
			if (this.Origin != null)
			  return this.Origin.Copy(functionName, argsBuilder?.Build() ?? args, this.CopyTrackerToken);
			try
			{
				return InfExprEmit.Instance.Call(functionName, argsBuilder?.Build() ?? args, this.Comments);
			}
			catch (ArgumentNullException exc)
			{
				throw this.GetMissingMemberException(exc);
			}
		}
	}
}
#endregion
