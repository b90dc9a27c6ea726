/*
 * Models a JavaScript for-of loop whose iteration variable is declared in its head, as a syntax
 * node with eight readonly child slots. The internal constructors check that no member is null and
 * then hand off to protected constructors that only store the fields. Other constructors build
 * error nodes from a location or from raw text. GetSlot, Replace and the Serializer all use one
 * child order: For, Lpar, VarDeclarationKeyword, IterationVar, Of, CollectionExpr, Rpar, Body.
 * Edits go through Copy or the nested Builder, which either copies an origin node or emits a new
 * one through JSEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Tools = Zenletia.Common.Tools;


namespace Zenletia.JavaScript.AST
{
	public class JSForVarOf : JSBaseFor
	{
		/// <summary>
		/// For, Lpar, Rpar and Body are held by JSBaseFor; only the four members between the
		/// parentheses are stored here.
		/// </summary>
		[After("Lpar")]
		public readonly JSVarDeclarationKeyword VarDeclarationKeyword;
		public readonly JSVarDecl IterationVar;
		public readonly JSKeyword Of;
		public readonly JSExpr CollectionExpr;		
		public const string NodeName = "ForVarOf";

		[ExcludeFromCodeCoverage]
		internal JSForVarOf (JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
			: this (MemberValidation (@for, lpar, varDeclarationKeyword, iterationVar, of, collectionExpr, rpar, body) ? @for : null, lpar, varDeclarationKeyword, iterationVar, of, collectionExpr, rpar, body, 0)
		{
			
		}

		/// <summary>
		/// Names only the first null member in source order. For example, with both Lpar and Body
		/// null, the exception names "Lpar". It returns a bool so that it can appear in a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation (JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
		{
			string paramName = @for == null ? "For" : lpar == null ? "Lpar" : varDeclarationKeyword == null ? "VarDeclarationKeyword" : iterationVar == null ? "IterationVar" : of == null ? "Of" : collectionExpr == null ? "CollectionExpr" : rpar == null ? "Rpar" : body == null ? "Body" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "JSForVarOf must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores members without checking them. __filler only tells this signature apart from the
		/// internal one, and the Serializer calls this overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSForVarOf (JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body, int __filler) 
			: base(@for, lpar, rpar, body, 0)
		{
			this.VarDeclarationKeyword = varDeclarationKeyword;
			this.IterationVar = iterationVar;
			this.Of = of;
			this.CollectionExpr = collectionExpr;
		}



		/// <summary>
		/// Validates like the overload above, but also passes a source location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSForVarOf(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo) 
			: this (ref locationInfo, MemberValidation (@for, lpar, varDeclarationKeyword, iterationVar, of, collectionExpr, rpar, body) ? @for : null, lpar, varDeclarationKeyword, iterationVar, of, collectionExpr, rpar, body)
		{
		}

		/// <summary>
		/// Stores members and location without checking for nulls; callers must already have
		/// validated them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSForVarOf (ref LocationInfo locationInfo, JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body) : 
			base (ref locationInfo, @for, lpar, rpar, body)
		{
			this.VarDeclarationKeyword = varDeclarationKeyword;
			this.IterationVar = iterationVar;
			this.Of = of;
			this.CollectionExpr = collectionExpr;
		}
		
		/// <summary>
		/// Lets subclasses choose the error flag themselves, unlike the location-only constructor
		/// below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSForVarOf(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError)
		{			
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory uses it when a node can't be parsed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSForVarOf (Sequence<PlainAtom> text)
			: base(text)
		{			
		}

		/// <summary>
		/// Error node at a location; it always passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSForVarOf (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{			
		}
		
		[ExcludeFromCodeCoverage]
		protected JSForVarOf(PlainAtom node) : 
			base (node)
		{			
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return JSConstants.ForVarOf;
			}
		}		

		/// <summary>
		/// Indexes 0 to 7 map to children in source order; any other index, negative included,
		/// throws. This must stay in step with SlotCount and WriteChildren.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill (this.For);
				case 1: return slot.Fill (this.Lpar);
				case 2: return slot.Fill (this.VarDeclarationKeyword);
				case 3: return slot.Fill (this.IterationVar);
				case 4: return slot.Fill (this.Of);
				case 5: return slot.Fill (this.CollectionExpr);
				case 6: return slot.Fill (this.Rpar);
				case 7: return slot.Fill (this.Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 8;			
			}
		}
		
		/// <summary>
		/// Created on first access to Factory and cached after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<JSForVarOf, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory ());
			}
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSForVarOf, Builder>
		{
			protected override JSForVarOf CreateErrorNode(ref LocationInfo location)
			{
				return new JSForVarOf (ref location);
			}

			protected override JSForVarOf CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSForVarOf (text);
			}

			public override Builder CreateBuilder(JSForVarOf node)
			{
				return new Builder (node);
			}
		}

		/// <summary>
		/// Lets JSBaseFor code replace only the body while every other child of this node is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override JSBaseFor CopyBaseFor (JSStat body, Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy (body: body, trackerTokenSource: trackerTokenSource);
		}
		
		/// <summary>
		/// A null argument keeps the current member, so Copy can't clear one. For example,
		/// Copy(body: b) reuses all seven other children. For, Lpar, Of and Rpar are always reused,
		/// while a given keyword kind is rebuilt as a new token through JSEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSForVarOf Copy(VarDeclarationKeyword? varDeclarationKeyword = null, JSVarDecl iterationVar = null, JSExpr collectionExpr = null, JSStat body = null, Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			JSForVarOf copy = JSEmit.Instance.CreateForVarOf(this.For, this.Lpar,
			    varDeclarationKeyword == null ? this.VarDeclarationKeyword : JSEmit.Instance.VarDeclarationKeyword(varDeclarationKeyword.Value),
			    iterationVar ?? this.IterationVar, this.Of,
			    collectionExpr ?? this.CollectionExpr, this.Rpar, body ?? this.Body);

			// Records the copy through the tracker token source, which may be null.
			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Runs ctx.Apply on every child, the punctuation tokens included, and then rebuilds the
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Common.Tools.ReplacerContext ctx) =>
			JSEmit.Instance.CreateForVarOf(ctx.Apply(this.For), ctx.Apply(this.Lpar), ctx.Apply(this.VarDeclarationKeyword), 
			    ctx.Apply(this.IterationVar), ctx.Apply(this.Of), ctx.Apply(this.CollectionExpr), ctx.Apply(this.Rpar), ctx.Apply(this.Body));

		/// <summary>
		/// Returned as Serializer.Key so this node type can be found among serializers.
		/// </summary>
		const long uniqueKey = 637515937192303732L;

		/// <summary>
		/// The MEF export lets composition discover this serializer as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<JSForVarOf>
		{
			public override long Key
			{
				get
				{
					return JSForVarOf.uniqueKey;
				}
			}

			protected override void WriteChildren(JSForVarOf node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.Lpar);
				ctx.Write(node.VarDeclarationKeyword);
				ctx.Write(node.IterationVar);
				ctx.Write(node.Of);
				ctx.Write(node.CollectionExpr);
				ctx.Write(node.Rpar);
				ctx.Write(node.Body);
			}

			/// <summary>
			/// Reads children in the exact order WriteChildren wrote them, and calls the storing
			/// constructor, so no null check happens.
			/// </summary>
			protected override JSForVarOf CreateObject(SerializerContext ctx)
			{
				JSForVarOf value = new JSForVarOf(
				    (JSKeyword)ctx.Read(),
				    (JSPunctuator)ctx.Read(),
				    (JSVarDeclarationKeyword)ctx.Read(),
				    (JSVarDecl)ctx.Read(),
				    (JSKeyword)ctx.Read(),
				    (JSExpr)ctx.Read(),
				    (JSPunctuator)ctx.Read(),
				    (JSStat)ctx.Read(), 0);
			    return value;
			}
		}

		/// <summary>
		/// Holds the keyword as a nullable enum and the other children as Member slots, each
		/// holding either a value or a child builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSForVarOf>
		{
			VarDeclarationKeyword? varDeclarationKeyword;
			Member<JSVarDecl> iterationVar;
			Member<JSExpr> collectionExpr;
 			Member<JSStat> body;

			public Builder(JSForVarOf origin = null)
			: base (origin)
			{
				if (origin != null)
				{
					// The existing token's Kind is turned back into the enum, so the builder can
					// later emit an equivalent keyword.
					this.varDeclarationKeyword = (VarDeclarationKeyword)origin.VarDeclarationKeyword.Kind;
					this.iterationVar.Value = origin.IterationVar;
					this.collectionExpr.Value = origin.CollectionExpr;
					this.body.Value = origin.Body;
				}
			}

			public override int TypeId
			{
				get
				{
					return JSConstants.ForVarOf;
				}
			}

			public VarDeclarationKeyword VarDeclarationKeyword
			{
				get
				{
					// Returns the enum's default value when no keyword has been set.
					return varDeclarationKeyword.GetValueOrDefault();
				}

				set
				{
					// Null is accepted only when an origin exists, where it means "keep the
					// origin's keyword"; without an origin it throws.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "VarDeclarationKeyword value can't be null.");
					varDeclarationKeyword = value;
					SetModified();
				}
			}

			public JSVarDecl IterationVar
			{
				get
				{
					return iterationVar.Value;
				}

				set
				{
					// Null throws even when an origin exists, so it can't be used here to mean
					// "keep the original".
					iterationVar.SetValue(value ?? throw new ArgumentNullException("value", "IterationVar value can't be null."), this);
				}
			}

			public TBuilder GetIterationVarBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSVarDecl
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a child builder for the slot through the base GetBuilder, passing the slot
				// by ref so the slot itself is updated.
				return GetBuilder(factory, ref iterationVar);
			}

			public void SetIterationVarBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSVarDecl
			{
				iterationVar.SetBuilder(builder, this);
			}

			public MemberProxy<JSVarDecl> GetIterationVarSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.iterationVar);
			}

			public JSExpr CollectionExpr
			{
				get
				{
					return collectionExpr.Value;
				}

				set
				{
					collectionExpr.SetValue(value ?? throw new ArgumentNullException("value", "CollectionExpr value can't be null."), this);
				}
			}

			public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref collectionExpr);
			}

			public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSExpr
			{
				collectionExpr.SetBuilder(builder, this);
			}

			public MemberProxy<JSExpr> GetCollectionExprSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.collectionExpr);
			}

			public JSStat Body
			{
				get
				{
					return body.Value;
				}

				set
				{
					body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
				}
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSStat
				where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref body);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSStat
			{
				body.SetBuilder(builder, this);
			}

			public MemberProxy<JSStat> GetBodySlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.body);
			}

			/// <summary>
			/// With an origin, Copy treats unset members as "keep the origin's values". Without
			/// one, every member is required. Any ArgumentNullException, including the one for a
			/// missing keyword, is turned into a missing-member error by GetMissingMemberException.
			/// </summary>
			protected override JSForVarOf BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(varDeclarationKeyword, iterationVar.GetValue(), collectionExpr.GetValue(), body.GetValue(), CopyTrackerToken);
				try
				{
					return JSEmit.Instance.ForVarOf(varDeclarationKeyword ?? throw new ArgumentNullException("VarDeclarationKeyword"), iterationVar.GetValue(), collectionExpr.GetValue(), body.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
				    throw GetMissingMemberException(ex);
				}
			}
		}

	}

}
