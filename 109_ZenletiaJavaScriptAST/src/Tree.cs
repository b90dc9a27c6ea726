/*
 * Defines syntax-tree nodes for a JavaScript catch clause, a finally clause and a typeof
 * expression, plus an abstract base for unary expressions. Each concrete node keeps its children
 * in readonly fields and rejects null children in its internal constructors. It exposes those
 * children to generic traversal through GetSlot and SlotCount, and rebuilds itself through
 * JSEmit.Instance in Copy and Replace. A nested Serializer writes the children in slot order and
 * reads them back in the same order. A nested Builder edits the replaceable children and either
 * copies its origin node or creates a fresh node through JSEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591 // disable warning on missing comments

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// Node for a catch clause: keyword, left parenthesis, identifier, right parenthesis and block.
	/// This field order is also the order of GetSlot indices 0 to 4 and of the serialized children.
	/// </summary>
	public class JSCatch : JSCompound
	{
		/// <summary>
		/// MemberValidation also uses this as the parameter name when the keyword is null; its
		/// value matches the Catch field name.
		/// </summary>
		public const string NodeName = "Catch";
        
		/// <summary>
		/// Backs the Factory property and stays null until that property is first read.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules",
			"SA1310:FieldNamesMustNotContainUnderscore", Justification = "Factory field")]
		static Factory<JSCatch, JSCatch.Builder> factory;
        
		/// <summary>
		/// Set only by constructors; the error, clone and proxy constructors take no children and
		/// leave all five fields null.
		/// </summary>
		public readonly JSKeyword Catch;
		public readonly JSPunctuator Lpar;
		public readonly JSIdent Ident;
		public readonly JSPunctuator Rpar;
		public readonly JSBlock Body;
        
		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class from its children.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSCatch(JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body)
			: this(MemberValidation(@catch, lpar, ident, rpar, body) ? @catch : null, lpar, ident, rpar, body, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body)
		{
			// Picks the first null child in declaration order. For example, with lpar and body
			// both null, the exception names Lpar.
			string paramName =
				@catch == null ? NodeName :
				lpar == null ? nameof(Lpar) :
				ident == null ? nameof(Ident) :
				rpar == null ? nameof(Rpar) :
				body == null ? nameof(Body) :
                null;
			// A non-null name means a child is missing, so construction stops before any node
			// exists.
			if (paramName != null)
				throw new ArgumentNullException(paramName, $"{nameof(JSCatch)} must not contain null members.");
			// Reached only when all five children are present.
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class from its children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSCatch(JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body, int __filler)
			: base(0) => 
				(Catch, Lpar, Ident, Rpar, Body) = 
				(@catch, lpar, ident, rpar, body);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class from its children and location info.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSCatch(JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@catch, lpar, ident, rpar, body) ? @catch : null, lpar, ident, rpar, body)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class from its children and location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSCatch(ref LocationInfo locationInfo, JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body)
			: base(ref locationInfo, false) => 
				(Catch, Lpar, Ident, Rpar, Body) =
				(@catch, lpar, ident, rpar, body);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSCatch(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class as a cloned error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSCatch(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class as a structural proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSCatch(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSCatch"/> class as a rescue proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSCatch(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Type identifier from JSConstants; the Builder reports the same value as its TypeId.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.Catch;

		/// <summary>
		/// Maps slot indices onto the children in source order, so index 2 yields the identifier.
		/// The valid indices are 0 to SlotCount minus one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0 : return slot.Fill(Catch);
			case 1 : return slot.Fill(Lpar);
			case 2 : return slot.Fill(Ident);
			case 3 : return slot.Fill(Rpar);
			case 4 : return slot.Fill(Body);
			// Negative indices and indices of 5 or more end here.
			default : throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Equals the number of cases handled in GetSlot; the two must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Gets the factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSCatch, JSCatch.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the identifier and body can be swapped; the keyword and both parentheses are reused
		/// from this node. A null argument keeps the current child, so calling Copy() with no
		/// arguments builds a new node from the same five children and hands it to TrackCopy
		/// together with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSCatch Copy([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")] JSIdent ident = null, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated in assert")] JSBlock body = null, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Validated in assert")] ICopyTrackerTokenSource trackerTokenSource = null)
		{
            JSCatch result = JSEmit.Instance.CreateCatch(Catch, Lpar, ident ?? Ident, Rpar, body ?? Body);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this runs every child through the context, tokens included, and builds the
		/// result from whatever Apply returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			JSEmit.Instance.CreateCatch(ctx.Apply(Catch), ctx.Apply(Lpar), ctx.Apply(Ident), ctx.Apply(Rpar), ctx.Apply(Body));
        #region nested types
		/// <summary>
		/// Supplies error nodes and builders to the shared Factory machinery. An error node built
		/// from a location goes through the structural-proxy constructor, which passes true as
		/// isError to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "3", Justification = "Such is the factory nature")]
		class NodeFactory : Factory<JSCatch, JSCatch.Builder>
		{
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSCatch CreateErrorNode(ref LocationInfo location)
			{
				return new JSCatch(ref location);
			}

			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSCatch CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSCatch(text);
			}

			/// <summary>
			/// The new builder takes node as its origin, so building it without changes produces a
			/// copy of node.
			/// </summary>
			public override JSCatch.Builder CreateBuilder(JSCatch node)
			{
				return new JSCatch.Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets MEF composition discover this class as an ISerializerDelegate;
		/// Key links it to this node type's records.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<JSCatch>
		{
			public override long Key
			{
				get { return JSCatch.uniqueKey; }
			}
            
			/// <summary>
			/// The write order here must match the read order in CreateObject, or children come
			/// back in the wrong fields.
			/// </summary>
			protected override void WriteChildren(JSCatch node, SerializerContext ctx)
			{
				ctx.Write(node.Catch);
				ctx.Write(node.Lpar);
				ctx.Write(node.Ident);
				ctx.Write(node.Rpar);
				ctx.Write(node.Body);
			}
            
			/// <summary>
			/// Reads the five children in the order WriteChildren wrote them and casts each one. A
			/// stream whose entries do not fit these types fails with InvalidCastException.
			/// </summary>
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reading ensures casting safety")]
			protected override JSCatch CreateObject(SerializerContext ctx)
			{
				System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<JSCatch>() != null);
				// The trailing 0 selects the protected constructor, which assigns the children
				// without calling MemberValidation.
				var result = new JSCatch((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), (JSIdent)ctx.Read(), (JSPunctuator)ctx.Read(), (JSBlock)ctx.Read(), 0);
				return result;
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 635931956088383996L;
		#endregion
        
		#region Builder
		/// <summary>
		/// Mutable editor for the identifier and body. The keyword and parentheses are not exposed;
		/// they come from Origin when copying, or from JSEmit.Catch when building fresh.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder:
			CompoundBuilder<JSCatch>
		{
			/// <summary>
			/// A plain field, so the identifier has no nested-builder form, unlike body.
			/// </summary>
			JSIdent ident;
			/// <summary>
			/// Holds either a finished block in Value or a nested builder; BuildImpl prefers the
			/// builder when one is set.
			/// </summary>
			Member<JSBlock> body;

			public Builder(JSCatch origin = null)
				: base(origin)
			{
				// Without an origin, both members start out null.
				if(origin != null)
				{
					ident = origin.Ident;
					body.Value = origin.Body;
				}
			}
            
			public override int TypeId => JSConstants.Catch;

			public JSIdent Ident
			{
				get => ident;
				set
				{
					// Null is accepted only while editing an origin, because Copy then treats a
					// null identifier as keeping the origin's one.
					if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Ident value can't be null.");
					ident = value;
					// Runs on every assignment, even when the same value is assigned again.
					SetModified();
				}
			}
            
			public JSBlock Body
			{
				get => body.Value;
				// Unlike Ident, this setter rejects null even when an origin exists.
				set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
			}
            
			/// <summary>
			/// Returns a builder for the body made through the given factory. The member is passed
			/// by reference so GetBuilder works on the stored field rather than a copy.
			/// </summary>
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            
				=> GetBuilder(factory, ref body);

			/// <summary>
			/// Shortcut that uses JSBlock.Factory as the factory.
			/// </summary>
			public JSBlock.Builder GetBodyBuilder()

				=> GetBodyBuilder(JSBlock.Factory);
            
			/// <summary>
			/// Installs an existing builder for the body through the member's SetBuilder.
			/// </summary>
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSBlock
            
				=> body.SetBuilder(builder, this);

			public MemberProxy<JSBlock> GetBodySlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the member in place without capturing a builder instance.
				return CreateMemberProxy(this, static self => ref self.body);
			}
			protected override JSCatch BuildImpl()
			{
                // With an origin, a nested body builder is built first if one is set; otherwise
                // the stored block is used. The identifier is passed as is, so null keeps the
                // origin's. Comments are passed only on the path below.
                if (Origin != null) return Origin.Copy(ident, (body.Builder != null ? body.Builder.Build() : body.Value), this.CopyTrackerToken);
				// Without an origin, JSEmit.Catch receives only the identifier, body and comments.
				// An ArgumentNullException it throws is rethrown as the builder's missing-member
				// exception.
				try { return JSEmit.Instance.Catch(ident, body.Builder != null ? body.Builder.Build() : body.Value, Comments); }
				catch(ArgumentNullException damn) { throw GetMissingMemberException(damn); }
			}
		}
		#endregion
	}
    
	/// <summary>
	/// Node for a finally clause: the keyword, then the block, in slot and serialization order.
	/// </summary>
	public class JSFinally: JSCompound
	{
		/// <summary>
		/// Used as the parameter name when the keyword is null; its value matches the Finally field
		/// name.
		/// </summary>
		public const string NodeName = "Finally";
        
		/// <summary>
		/// Stays null until the Factory property is first read.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules",
			"SA1310:FieldNamesMustNotContainUnderscore", Justification = "Factory field")]
		static Factory<JSFinally, JSFinally.Builder> factory;
        
		public readonly JSKeyword Finally;
		public readonly JSBlock Body;
        
		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class from its children.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSFinally(JSKeyword @finally, JSBlock body)
			: this(MemberValidation(@finally, body) ? @finally : null, body, 0)
		{
		}

		/// <summary>
		/// Runs inside the internal constructors' initializers so the null check happens before any
		/// field is assigned; it either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword @finally, JSBlock body)
		{
			// The keyword is checked before the body, so if both are null the exception names the
			// keyword.
			string paramName =
				@finally == null ? NodeName :
				body == null ? nameof(Body) :
                null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, $"{nameof(JSFinally)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class from its children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFinally(JSKeyword @finally, JSBlock body, int __filler)
			: base(0) => 
				(Finally, Body) = 
				(@finally, body);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class from its children and location info.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSFinally(JSKeyword @finally, JSBlock body, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@finally, body) ? @finally : null, body)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class from its children and location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFinally(ref LocationInfo locationInfo, JSKeyword @finally, JSBlock body)
			: base(ref locationInfo, false) => 
				(Finally, Body) =
				(@finally, body);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFinally(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class as a cloned error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSFinally(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class as a structural proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSFinally(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSFinally"/> class as a rescue proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFinally(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Matches the Builder's TypeId.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.Finally;

		/// <summary>
		/// Index 0 is the keyword and 1 the body; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) return slot.Fill(Finally);
			if(index == 1) return slot.Fill(Body);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Equals the two indices GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Gets the factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSFinally, JSFinally.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the body can be replaced. A null argument keeps the current body, and the keyword
		/// always comes from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSFinally Copy([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")] JSBlock body = null, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated in assert")] ICopyTrackerTokenSource trackerTokenSource = null)
		{
            JSFinally result = JSEmit.Instance.CreateFinally(Finally, body ?? Body);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to the keyword and the body and rebuilds from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			JSEmit.Instance.CreateFinally(ctx.Apply(Finally), ctx.Apply(Body));
        #region nested types
		/// <summary>
		/// Error nodes from a location use the structural-proxy constructor; error nodes from text
		/// use the cloned-error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "3", Justification = "Such is the factory nature")]
		class NodeFactory : Factory<JSFinally, JSFinally.Builder>
		{
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSFinally CreateErrorNode(ref LocationInfo location)
			{
				return new JSFinally(ref location);
			}

			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSFinally CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSFinally(text);
			}

			/// <summary>
			/// Gives node to the builder as its origin, so Build copies node.
			/// </summary>
			public override JSFinally.Builder CreateBuilder(JSFinally node)
			{
				return new JSFinally.Builder(node);
			}
		}

		/// <summary>
		/// Exported so MEF composition can find this serializer.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<JSFinally>
		{
			public override long Key
			{
				get { return JSFinally.uniqueKey; }
			}
            
			/// <summary>
			/// Keyword first, then body; CreateObject reads them in this order.
			/// </summary>
			protected override void WriteChildren(JSFinally node, SerializerContext ctx)
			{
				ctx.Write(node.Finally);
				ctx.Write(node.Body);
			}
            
			/// <summary>
			/// Casts each child back as it is read; entries in the wrong order or of the wrong type
			/// cause InvalidCastException.
			/// </summary>
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reading ensures casting safety")]
			protected override JSFinally CreateObject(SerializerContext ctx)
			{
				System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<JSFinally>() != null);
				// The trailing 0 picks the constructor without MemberValidation.
				var result = new JSFinally((JSKeyword)ctx.Read(), (JSBlock)ctx.Read(), 0);
				return result;
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 635931956088540247L;
		#endregion
        
		#region Builder
		/// <summary>
		/// Edits only the body; the keyword comes from Origin or from JSEmit.Finally.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder:
			CompoundBuilder<JSFinally>
		{
			/// <summary>
			/// Holds a block value or a nested builder, which BuildImpl builds first when present.
			/// </summary>
			Member<JSBlock> body;

			public Builder(JSFinally origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					body.Value = origin.Body;
				}
			}
            
			public override int TypeId => JSConstants.Finally;
            
			public JSBlock Body
			{
				get => body.Value;
				// Null is rejected whether or not an origin exists.
				set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
			}
            
			/// <summary>
			/// Passes the member by reference so GetBuilder acts on the stored field.
			/// </summary>
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            
				=> GetBuilder(factory, ref body);

			/// <summary>
			/// Uses JSBlock.Factory.
			/// </summary>
			public JSBlock.Builder GetBodyBuilder()

				=> GetBodyBuilder(JSBlock.Factory);
            
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSBlock
            
				=> body.SetBuilder(builder, this);

			/// <summary>
			/// The static lambda hands out a reference to the field, so no builder instance is
			/// captured.
			/// </summary>
			public MemberProxy<JSBlock> GetBodySlot()
			{
				return CreateMemberProxy(this, static self => ref self.body);
			}
			protected override JSFinally BuildImpl()
			{
                // Copying keeps the origin's keyword; only the body, built from its nested builder
                // if one is set, changes.
                if (Origin != null) return Origin.Copy((body.Builder != null ? body.Builder.Build() : body.Value), this.CopyTrackerToken);
				// A fresh node gets its keyword from JSEmit.Finally. An ArgumentNullException from
				// that call becomes the builder's missing-member exception.
				try { return JSEmit.Instance.Finally(body.Builder != null ? body.Builder.Build() : body.Value, Comments); }
				catch(ArgumentNullException damn) { throw GetMissingMemberException(damn); }
			}
		}
		#endregion
	}
    
	/// <summary>
	/// Expression node for a typeof operator applied to one operand: the keyword at slot 0 and the
	/// operand at slot 1.
	/// </summary>
	public class JSTypeOf: JSExpr
	{
		/// <summary>
		/// Unary precedence, the same level as JSUnaryExpr.
		/// </summary>
		public override Precedence Precedence => Precedence.Unary;
        
		/// <summary>
		/// Not used in MemberValidation here; the keyword is reported as Typeof instead.
		/// </summary>
		public const string NodeName = "TypeOf";
        
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules",
			"SA1310:FieldNamesMustNotContainUnderscore", Justification = "Factory field")]
		static Factory<JSTypeOf, JSTypeOf.Builder> factory;
        
		/// <summary>
		/// Both fields stay null in the error and proxy constructors.
		/// </summary>
		public readonly JSKeyword Typeof;
		public readonly JSExpr Expression;
        
		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class from its children.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSTypeOf(JSKeyword @typeof, JSExpr expression)
			: this(MemberValidation(@typeof, expression) ? @typeof : null, expression, 0)
		{
		}

		/// <summary>
		/// Called from the internal constructors' initializers; it either throws
		/// ArgumentNullException or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword @typeof, JSExpr expression)
		{
			// The first null child wins, so a missing keyword is reported even when the operand is
			// also missing.
			string paramName =
				@typeof == null ? nameof(Typeof) :
				expression == null ? nameof(Expression) :
                null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, $"{nameof(JSTypeOf)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class from its children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSTypeOf(JSKeyword @typeof, JSExpr expression, int __filler)
			: base(0) => 
				(Typeof, Expression) = 
				(@typeof, expression);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class from its children and location info.
		/// </summary>
		[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")]
		[ExcludeFromCodeCoverage]
		internal JSTypeOf(JSKeyword @typeof, JSExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@typeof, expression) ? @typeof : null, expression)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class from its children and location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSTypeOf(ref LocationInfo locationInfo, JSKeyword @typeof, JSExpr expression)
			: base(ref locationInfo, false) => 
				(Typeof, Expression) =
				(@typeof, expression);

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSTypeOf(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class as a cloned error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSTypeOf(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class as a structural proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSTypeOf(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTypeOf"/> class as a rescue proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSTypeOf(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Same identifier the Builder reports as TypeId.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.TypeOf;

		/// <summary>
		/// Index 0 is the keyword and 1 the operand; anything else throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) return slot.Fill(Typeof);
			if(index == 1) return slot.Fill(Expression);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Matches the two indices GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Gets the factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSTypeOf, JSTypeOf.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the operand can be replaced, and a null argument keeps the current one. The keyword
		/// always comes from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSTypeOf Copy([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in assert")] JSExpr expression = null, [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated in assert")] ICopyTrackerTokenSource trackerTokenSource = null)
		{
            JSTypeOf result = JSEmit.Instance.CreateTypeOf(Typeof, expression ?? Expression);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to the keyword and the operand and rebuilds through
		/// JSEmit.CreateTypeOf.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			JSEmit.Instance.CreateTypeOf(ctx.Apply(Typeof), ctx.Apply(Expression));
        #region nested types
		/// <summary>
		/// Creates error nodes and builders for the shared Factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "3", Justification = "Such is the factory nature")]
		class NodeFactory : Factory<JSTypeOf, JSTypeOf.Builder>
		{
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSTypeOf CreateErrorNode(ref LocationInfo location)
			{
				return new JSTypeOf(ref location);
			}

			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			protected override JSTypeOf CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSTypeOf(text);
			}

			/// <summary>
			/// The builder starts from node as its origin, so Build produces a copy of it.
			/// </summary>
			public override JSTypeOf.Builder CreateBuilder(JSTypeOf node)
			{
				return new JSTypeOf.Builder(node);
			}
		}

		/// <summary>
		/// Exported for MEF discovery as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<JSTypeOf>
		{
			public override long Key
			{
				get { return JSTypeOf.uniqueKey; }
			}
            
			/// <summary>
			/// Keyword, then operand; CreateObject reads them back in this order.
			/// </summary>
			protected override void WriteChildren(JSTypeOf node, SerializerContext ctx)
			{
				ctx.Write(node.Typeof);
				ctx.Write(node.Expression);
			}
            
			/// <summary>
			/// Each entry is cast as it is read, so a mismatched stream fails with
			/// InvalidCastException.
			/// </summary>
			[SuppressMessage("Microsoft.MethodNaming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "JS", Justification = "Part of the language name")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reading ensures casting safety")]
			protected override JSTypeOf CreateObject(SerializerContext ctx)
			{
				System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<JSTypeOf>() != null);
				// The trailing 0 skips MemberValidation.
				var result = new JSTypeOf((JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), 0);
				return result;
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 635931956090571499L;
		#endregion
        
		#region Builder
		/// <summary>
		/// Edits only the operand; the keyword comes from Origin or from JSEmit.TypeOf.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder:
			CompoundBuilder<JSTypeOf>
		{
			/// <summary>
			/// Can hold either an expression value or a nested builder.
			/// </summary>
			Member<JSExpr> expression;

			public Builder(JSTypeOf origin = null)
				: base(origin)
			{
				// Without an origin, the operand starts out null.
				if(origin != null)
				{
					expression.Value = origin.Expression;
				}
			}
            
			public override int TypeId => JSConstants.TypeOf;
            
			public JSExpr Expression
			{
				get => expression.Value;
				// Null is rejected even when an origin exists.
				set => expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
			}
            
			/// <summary>
			/// Passes the member by reference so GetBuilder acts on the stored field.
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            
				=> GetBuilder(factory, ref expression);

			/// <summary>
			/// Installs an existing builder for the operand.
			/// </summary>
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JSExpr
            
				=> expression.SetBuilder(builder, this);

			/// <summary>
			/// The static lambda gives the proxy a reference to the field rather than a copy of it.
			/// </summary>
			public MemberProxy<JSExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, static self => ref self.expression);
			}
			protected override JSTypeOf BuildImpl()
			{
                // With an origin, GetValue supplies the operand and the keyword is reused from the
                // origin.
                if (Origin != null) return Origin.Copy(expression.GetValue(), this.CopyTrackerToken);
				// A fresh node is created by JSEmit.TypeOf together with the comments. An
				// ArgumentNullException from that call is rethrown as the builder's missing-member
				// exception.
				try { return JSEmit.Instance.TypeOf(expression.GetValue(), Comments); }
				catch(ArgumentNullException damn) { throw GetMissingMemberException(damn); }
			}
		}
		#endregion
	}
    
	/// <summary>
	/// Abstract base for unary expressions. It has no children of its own and only forwards each
	/// construction mode to JSExpr.
	/// </summary>
	public abstract class JSUnaryExpr: JSExpr
	{
		/// <summary>
		/// All derived unary expressions share unary precedence unless they override this property.
		/// </summary>
		public override Precedence Precedence => Precedence.Unary;
        
		/// <summary>
		/// Name constant for this abstract node kind.
		/// </summary>
		public const string NodeName = "UnaryExpr";
        
		/// <summary>
		/// Initializes a new instance of the <see cref="JSUnaryExpr"/> class from its children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSUnaryExpr(int __filler)
			: base(0) 
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSUnaryExpr"/> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSUnaryExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSUnaryExpr"/> class as a cloned error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSUnaryExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSUnaryExpr"/> class as a structural proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSUnaryExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JSUnaryExpr"/> class as a rescue proxy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSUnaryExpr(PlainAtom node)
			: base(node)
		{
		}
	}
}
