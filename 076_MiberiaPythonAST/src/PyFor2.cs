/*
 * Defines a for-loop statement node with six children in source order: the for keyword, loop
 * variable, in keyword, iterated expression sequence, colon and body block. Public constructors
 * check all six for null and report the first missing one, while protected constructors store them
 * unchecked or make error nodes. GetSlot, the Serializer and Replace all visit the children in
 * that same order. The Builder tracks only the variable, sequence and body. Copying therefore
 * keeps the origin's keyword and colon tokens, while a fresh build passes just those three plus
 * comments to PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.Python.AST
{
	public partial class PyFor2: PyStat
	{
		/// <summary>
		/// Token children (For, In, Colon) are exposed as atoms in GetSlot and are never replaced
		/// by Copy; Variable, ASequence and Body are the compound children.
		/// </summary>
		public readonly PyKeyword For;
		public readonly PyExpr Variable;
		public readonly PyKeyword In;
		public readonly PyExprSequence ASequence;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Body;
		public new const string NodeName = "For2";
		/// <summary>
		/// Serialization key for this node type, returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 636625024530399240L;
		
		[ExcludeFromCodeCoverage]
		internal PyFor2(PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body): this(MemberValidation(@for, variable, @in, aSequence, colon, body) ? @for : null, variable, @in, aSequence, colon, body, 0)
		{
		}
		
		/// <summary>
		/// Checks the children in source order and names only the first null one: with variable and
		/// body both null, the exception's parameter name is "Variable".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body)
		{
			var msg = 
				@for == null ? "For" : 
				variable == null ? "Variable" : 
				@in == null ? "In" : 
				aSequence == null ? "ASequence" : 
				colon == null ? "Colon" : 
				body == null ? "Body" : 
				null;
			if (msg != null)
				throw new ArgumentNullException(msg, "PyFor2 must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this unchecked storing constructor from the validating
		/// one; the Serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyFor2(PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body, int __filler): base(0)
		{
			this.For = @for;
			this.Variable = variable;
			this.In = @in;
			this.ASequence = aSequence;
			this.Colon = colon;
			this.Body = body;
		}
		
		/// <summary>
		/// Validating constructor that also records the source location and passes false as the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyFor2(PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@for, variable, @in, aSequence, colon, body) ? @for : null, variable, @in, aSequence, colon, body)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyFor2(ref LocationInfo locationInfo, PyKeyword @for, PyExpr variable, PyKeyword @in, PyExprSequence aSequence, PyPunctuator colon, PyBlock body): base(ref locationInfo, false)
		{
			this.For = @for;
			this.Variable = variable;
			this.In = @in;
			this.ASequence = aSequence;
			this.Colon = colon;
			this.Body = body;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyFor2(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyFor2(Sequence<PlainAtom> text): base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node from a location only; NodeFactory uses it, and all six children
		/// remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFor2(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyFor2(PlainAtom node): base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.For2; } }
		
		/// <summary>
		/// Indexes 0 to 5 follow source order, with tokens filled as Atom and subtrees as
		/// ICompound; adding a child means updating this switch, SlotCount, the Serializer and
		/// Replace together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill((Atom)For);
			case 1: return slot.Fill((ICompound)Variable);
			case 2: return slot.Fill((Atom)In);
			case 3: return slot.Fill((ICompound)ASequence);
			case 4: return slot.Fill((Atom)Colon);
			case 5: return slot.Fill((ICompound)Body);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }
		
		/// <summary>
		/// Created on the first read of Factory and cached.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<PyFor2, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyFor2, Builder>
		{
			protected override PyFor2 CreateErrorNode(ref LocationInfo location) { return new PyFor2(ref location); }
			protected override PyFor2 CreateErrorNode(Sequence<PlainAtom> text) { return new PyFor2(text); }
			public override Builder CreateBuilder(PyFor2 node) { return new Builder(node); }
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<PyFor2>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the children in source order; CreateObject reads them back in that order and
			/// casts each one, so the two lists must stay aligned.
			/// </summary>
			protected override void WriteChildren(PyFor2 node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.Variable);
				ctx.Write(node.In);
				ctx.Write(node.ASequence);
				ctx.Write(node.Colon);
				ctx.Write(node.Body);
			}
			
			/// <summary>
			/// Builds through the filler constructor, so deserialized children are not null-checked
			/// here.
			/// </summary>
			protected override PyFor2 CreateObject(SerializerContext ctx)
			{
				var node = new PyFor2(
					(PyKeyword)ctx.Read(), 
					(PyExpr)ctx.Read(), 
					(PyKeyword)ctx.Read(), 
					(PyExprSequence)ctx.Read(), 
					(PyPunctuator)ctx.Read(), 
					(PyBlock)ctx.Read(), 0);
				return node;
			}
		}
		
		/// <summary>
		/// Each null argument keeps the current child: Copy(body: b) keeps Variable and ASequence
		/// and swaps only Body, and For, In and Colon always come from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyFor2 Copy(PyExpr variable = null, PyExprSequence aSequence = null, PyBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = PyEmit.Instance.CreateFor2(For, variable ?? Variable, In, aSequence ?? ASequence, Colon, body ?? Body);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		
		/// <summary>
		/// Applies the replacer to every child, tokens included, and emits a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return PyEmit.Instance.CreateFor2(ctx.Apply(For), ctx.Apply(Variable), ctx.Apply(In), ctx.Apply(ASequence), ctx.Apply(Colon), ctx.Apply(Body)); }
		
		/// <summary>
		/// Holds only the replaceable children; each Member can carry either a value or a nested
		/// builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PyFor2>
		{
			private Member<PyExpr> variable;
			private Member<PyExprSequence> aSequence;
			private Member<PyBlock> body;
		
			/// <summary>
			/// Seeding from the origin lets a build with no changes reproduce the origin's
			/// children.
			/// </summary>
			public Builder(PyFor2 origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.variable.Value = origin.Variable;
					this.aSequence.Value = origin.ASequence;
					this.body.Value = origin.Body;
				}
			}
			
			public override int TypeId { get { return PyConstants.For2; } }

			public PyExpr Variable
			{
				get { return this.variable.Value; }
				// Setters throw on null rather than clearing the member.
				set { this.variable.SetValue(value ?? throw new ArgumentNullException("value", "Variable value can't be null."), this);}
			}

			public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PyExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.variable);
			}

			public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : PyExpr
			{
				this.variable.SetBuilder(builder, this);
			}

			public MemberProxy<PyExpr> GetVariableSlot() 
			{
				return CreateMemberProxy<Builder, PyExpr>(this, b => ref b.variable);
			}
			
			public PyExprSequence ASequence
			{
				get { return this.aSequence.Value; }
				set { this.aSequence.SetValue(value ?? throw new ArgumentNullException("value", "ASequence value can't be null."), this);}
			}

			public TBuilder GetASequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PyExprSequence 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyExprSequence, TNode, TBuilder>(factory, ref this.aSequence);
			}

			/// <summary>
			/// Shortcut for the generic overload that uses PyExprSequence.Factory and its Builder
			/// type.
			/// </summary>
			public PyExprSequence.Builder GetASequenceBuilder()
			{
				return GetASequenceBuilder<PyExprSequence, PyExprSequence.Builder>(PyExprSequence.Factory);
			}

			public void SetASequenceBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : PyExprSequence
			{
				this.aSequence.SetBuilder(builder, this);
			}

			public MemberProxy<PyExprSequence> GetASequenceSlot() 
			{
				// The ref lambda gives the proxy access to this builder's own aSequence field, not
				// a copy.
				return CreateMemberProxy<Builder, PyExprSequence>(this, b => ref b.aSequence);
			}
			
			public PyBlock Body
			{
				get { return this.body.Value; }
				set { this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);}
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PyBlock 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.body);
			}

			public PyBlock.Builder GetBodyBuilder()
			{
				return GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : PyBlock
			{
				this.body.SetBuilder(builder, this);
			}

			public MemberProxy<PyBlock> GetBodySlot() 
			{
				return CreateMemberProxy<Builder, PyBlock>(this, b => ref b.body);
			}
			
			/// <summary>
			/// Sequence and body prefer an attached nested builder's output and otherwise use the
			/// stored value, while the variable comes from GetValue. With an origin, null results
			/// fall back to the origin's children through Copy. Otherwise PyEmit.Instance.For2
			/// receives the three members and the builder's Comments, and a null child's
			/// ArgumentNullException is rethrown as the missing-member exception.
			/// </summary>
			protected override PyFor2 BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						variable: this.variable.GetValue(),
						aSequence: this.aSequence.Builder?.Build() ?? this.aSequence.Value,
						body: this.body.Builder?.Build() ?? this.body.Value,
						trackerTokenSource: CopyTrackerToken);
				try
				{
					return PyEmit.Instance.For2(
						variable: this.variable.GetValue(),
						aSequence: this.aSequence.Builder?.Build() ?? this.aSequence.Value,
						body: this.body.Builder?.Build() ?? this.body.Value,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
