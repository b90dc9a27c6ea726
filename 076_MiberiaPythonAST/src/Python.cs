/*
 * Defines immutable syntax-tree nodes for two pieces of Python syntax: a parameter tail made of a
 * star operator, a parameter with no default, further parameters and optional keywords, and a
 * comma followed by an optional type comment, plus two abstract bases. Each concrete node checks
 * its required children when built, exposes them to generic traversal through numbered slots, and
 * is never changed in place. Copy, Replace and the nested Builder all make a new node through
 * PyEmit.Instance. Each nested Serializer writes the children in slot order and reads them back in
 * that same order, so the two methods must change together.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Node with four children in slot order: Star, ParamNoDefault, ParamsMaybeDefault and Kwds;
	/// the validating constructors require the first three to be non-null.
	/// </summary>
	public class PyStarEtcNoDefault : Miberia.Python.AST . PyStarEtc
	{
		/// <summary>
		/// The Builder has no member for this field, so a rebuild from an origin keeps the origin's
		/// Star and only Replace can swap it.
		/// </summary>
		public readonly Miberia.Python.AST . PyOperator/*!*/ Star;
		public readonly Miberia.Python.AST . PyParamNoDefault/*!*/ ParamNoDefault;
		public readonly Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ ParamsMaybeDefault;
		/// <summary>
		/// Optional child: the validating constructors do not check it, and an Option with no value
		/// is a valid node.
		/// </summary>
		public readonly Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds> Kwds;

		#region Constructors
		/// <summary>
		/// Validation sits inside the argument of the chained call because a constructor
		/// initializer runs before any body; MemberValidation either throws or returns true, so the
		/// conditional always forwards star itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarEtcNoDefault
    	(
			Miberia.Python.AST . PyOperator/*!*/ star, 
			Miberia.Python.AST . PyParamNoDefault/*!*/ paramNoDefault, 
			Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ paramsMaybeDefault, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds> kwds
		) 
		: this
		(
			MemberValidation(star, paramNoDefault, paramsMaybeDefault) ? star : null,
			paramNoDefault, 
			paramsMaybeDefault, 
			kwds
			, 0
		) 
		{}
		/// <summary>
		/// Checks in declaration order and names only the first null member; e.g. a non-null star
		/// with paramNoDefault and paramsMaybeDefault both null throws with parameter name
		/// "ParamNoDefault".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.Python.AST . PyOperator/*!*/ star, 
			Miberia.Python.AST . PyParamNoDefault/*!*/ paramNoDefault, 
			Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ paramsMaybeDefault)
		{
			var member = 
			star == null? "Star": 
			paramNoDefault == null? "ParamNoDefault": 
			paramsMaybeDefault == null? "ParamsMaybeDefault": 
			null;
			if(member != null) 
				throw new ArgumentNullException(member, "PyStarEtcNoDefault must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The trailing int exists only to select this overload; it assigns the fields with no null
		/// check, so the serializer's CreateObject, which calls it, skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarEtcNoDefault
    	(
			Miberia.Python.AST . PyOperator/*!*/ star, 
			Miberia.Python.AST . PyParamNoDefault/*!*/ paramNoDefault, 
			Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ paramsMaybeDefault, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds> kwds, 
			int __filler) : base(0)
		{
			this.Star = star;
			this.ParamNoDefault = paramNoDefault;
			this.ParamsMaybeDefault = paramsMaybeDefault;
			this.Kwds = kwds;
		}
	    /// <summary>
	    /// Same null check as the plain internal constructor, then records the source location
	    /// through the protected constructor below.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		internal PyStarEtcNoDefault
    	(
			Miberia.Python.AST . PyOperator/*!*/ star, 
			Miberia.Python.AST . PyParamNoDefault/*!*/ paramNoDefault, 
			Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ paramsMaybeDefault, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds> kwds, 
			ref LocationInfo locationInfo
		) : 
			this(ref locationInfo, MemberValidation(star, paramNoDefault, paramsMaybeDefault) ? 
			star : null, paramNoDefault, paramsMaybeDefault, kwds) 
		{}
		/// <summary>
		/// Passes isError false to the base; the error-node constructors pass true instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarEtcNoDefault
    	(
			ref LocationInfo locationInfo, 
			Miberia.Python.AST . PyOperator/*!*/ star, 
			Miberia.Python.AST . PyParamNoDefault/*!*/ paramNoDefault, 
			Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>/*!*/ paramsMaybeDefault, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds> kwds
		) : 
			base(ref locationInfo, false)
		{
			this.Star = star;
			this.ParamNoDefault = paramNoDefault;
			this.ParamsMaybeDefault = paramsMaybeDefault;
			this.Kwds = kwds;
		}
	    /// <summary>
	    /// Lets subclasses set the error flag themselves; no child field is assigned.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected PyStarEtcNoDefault(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError) 
		{}

		/// <summary>
		/// Error node built from raw text; the readonly children are never assigned and keep their
		/// default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcNoDefault(Sequence<PlainAtom> text)
			: base(text)
		{}
		/// <summary>
		/// Error node at a location with isError true; Star and ParamNoDefault stay null here, so
		/// readers of an error node must not assume the non-null rule.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcNoDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		[ExcludeFromCodeCoverage]
		protected PyStarEtcNoDefault(PlainAtom node) : base(node) {}
		#endregion
	
		/// <summary>
		/// Type tag from PyConstants; the Builder's TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.StarEtcNoDefault; }
		}

		/// <summary>
		/// Maps slot numbers to children in declaration order. Required children fill the slot
		/// directly, while the sequence and the option fill it through their own Fill, which
		/// decides what an absent Kwds contributes. Any index outside 0 to 3 throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Star);
				case 1:
					return slot.Fill(this.ParamNoDefault);
				case 2:
					return this.ParamsMaybeDefault.Fill(ref slot);
				case 3:
					return this.Kwds.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot; raising it without adding a case makes the
		/// new index throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		/// <summary>
		/// The new modifier hides the inherited NodeName constant, so access through a base type
		/// still yields the base value.
		/// </summary>
		public new const string NodeName = "StarEtcNoDefault";

		/// <summary>
		/// Stays null until the Factory property is first read, then holds the cached instance.
		/// </summary>
		private static Factory<PyStarEtcNoDefault, PyStarEtcNoDefault.Builder> factory = null;

		/// <summary>
		/// Supplies error nodes and Builders of this exact type to the shared Factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarEtcNoDefault, PyStarEtcNoDefault.Builder>
		{
			protected override PyStarEtcNoDefault CreateErrorNode(ref LocationInfo location)
			{ return new PyStarEtcNoDefault(ref location); }
			protected override PyStarEtcNoDefault CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{ return new PyStarEtcNoDefault(text); }
			public override PyStarEtcNoDefault.Builder CreateBuilder(PyStarEtcNoDefault node)
        	{
				return new PyStarEtcNoDefault.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarEtcNoDefault, PyStarEtcNoDefault.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Always returns a new node. A null argument keeps the current child. Kwds is a nullable
		/// Option so that null (keep) differs from an explicit Option with no value (remove). For
		/// example, Copy(kwds: emptyOption) keeps both parameter children and drops Kwds. Star
		/// cannot be changed here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarEtcNoDefault Copy(
			 PyParamNoDefault paramNoDefault = null, 
			 Sequence<PyParamMaybeDefault> paramsMaybeDefault = null, 
			 Option<PyKwds>? kwds = null, 
 			  ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var result = PyEmit.Instance.CreateStarEtcNoDefault(
				this.Star, (
					paramNoDefault
				)	??	(
					this.ParamNoDefault
				), (
					paramsMaybeDefault
				)	??	(
					this.ParamsMaybeDefault
				), (
					kwds == null ? 
						this.Kwds : 
					kwds.Value
				)
			);
			// Links the result to this node as a copy, using the optional token source; the
			// Builder passes its CopyTrackerToken here.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Passes every child, Star included, through the context and rebuilds, so unlike Copy this
		/// path can change Star.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateStarEtcNoDefault(ctx.Apply<Miberia.Python.AST . PyOperator>(this.Star), ctx.Apply<Miberia.Python.AST . PyParamNoDefault>(this.ParamNoDefault), ctx.Apply<Miberia.Python.AST . PyParamMaybeDefault>(this.ParamsMaybeDefault), ctx.Apply<Miberia.Python.AST . PyKwds>(this.Kwds));
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key returns the constant below to
		/// identify this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarEtcNoDefault>
		{
			public override long Key
			{ get { return PyStarEtcNoDefault.uniqueKey; } }
        	/// <summary>
        	/// Write order (Star, ParamNoDefault, sequence, option) must match the read order in
        	/// CreateObject exactly.
        	/// </summary>
        	protected override void WriteChildren(PyStarEtcNoDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
        	{
				ctx.Write<PyOperator>(node.Star); 
				ctx.Write<PyParamNoDefault>(node.ParamNoDefault); 
				node.ParamsMaybeDefault.Serialize(ctx); 
				node.Kwds.Serialize(ctx); 
			}
			/// <summary>
			/// Reads children by position and calls the filler constructor, so a null read from the
			/// stream is not rejected here.
			/// </summary>
			protected override PyStarEtcNoDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var res = new PyStarEtcNoDefault((Miberia.Python.AST . PyOperator) ctx.Read(), (Miberia.Python.AST . PyParamNoDefault) ctx.Read(), Zenletia.Common.AST . Sequence<Miberia.Python.AST . PyParamMaybeDefault>.Read(ctx), Zenletia.Common.AST . Option<Miberia.Python.AST . PyKwds>.Read(ctx),0);
				return res;
			}
		}
		private const long uniqueKey = 637830159007986811;
		/// <summary>
		/// Mutable staging area for a new or changed node. With an origin, Build goes through
		/// origin.Copy. Without one, it goes through PyEmit.Instance.StarEtcNoDefault.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarEtcNoDefault>
		{
			/// <summary>
			/// Seeds the members from origin; Kwds is copied only when present, so its member stays
			/// unset otherwise, and Star is not staged at all.
			/// </summary>
			public Builder(PyStarEtcNoDefault origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.paramNoDefault.Value = origin.ParamNoDefault;
					this.paramsMaybeDefault = origin.ParamsMaybeDefault;
					if(origin.Kwds.HasValue)
						this.kwds.Value = origin.Kwds.Value;
				}
			}
			public override int TypeId { get { return PyConstants.StarEtcNoDefault; } }
			/// <summary>
			/// Holds either a value or a child builder registered through SetParamNoDefaultBuilder.
			/// </summary>
			private BaseBuilder.Member<Miberia.Python.AST . PyParamNoDefault> paramNoDefault = new BaseBuilder.Member<Miberia.Python.AST . PyParamNoDefault>();
		 	public Miberia.Python.AST . PyParamNoDefault ParamNoDefault
			{ 
				get { return this.paramNoDefault.Value; } 
		   		// Rejects null, unlike the Kwds setter, because the node requires this child.
		   		set { paramNoDefault.SetValue( value 	??	throw new ArgumentNullException("value", "ParamNoDefault value can't be null."), this); } 
			}
			public TBuilder GetParamNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST . PyParamNoDefault
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{ return GetBuilder<Miberia.Python.AST . PyParamNoDefault, TNode, TBuilder>(factory, ref this.paramNoDefault); }
			public void SetParamNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST . PyParamNoDefault
			{ paramNoDefault.SetBuilder(builder, this); }
			
			/// <summary>
			/// The proxy reaches the member through a ref-returning lambda, so changes made through
			/// it land in this builder's own field.
			/// </summary>
			public MemberProxy<Miberia.Python.AST . PyParamNoDefault> GetParamNoDefaultSlot()
			{ return CreateMemberProxy(this, (builder) => ref builder.paramNoDefault); }
			/// <summary>
			/// A plain sequence and a lazily made sequence builder coexist; BuildImpl uses the
			/// builder's result when one exists, otherwise this field.
			/// </summary>
			private Sequence<Miberia.Python.AST . PyParamMaybeDefault> paramsMaybeDefault;
 			private SequenceBuilder<Miberia.Python.AST . PyParamMaybeDefault> paramsMaybeDefaultBuilder = null;
			/// <summary>
			/// The first read creates the sequence builder from the current sequence; later reads
			/// return that same builder.
			/// </summary>
			public SequenceBuilder<Miberia.Python.AST . PyParamMaybeDefault> ParamsMaybeDefaultBuilder
			{ get { return this.paramsMaybeDefaultBuilder ??	(this.paramsMaybeDefaultBuilder = base.CreateSequenceBuilder<Miberia.Python.AST . PyParamMaybeDefault>(this.paramsMaybeDefault)); } }
			/// <summary>
			/// Assigning marks the builder modified and drops any sequence builder, so edits made
			/// through an earlier ParamsMaybeDefaultBuilder are discarded in favour of the assigned
			/// value.
			/// </summary>
			public Sequence<Miberia.Python.AST . PyParamMaybeDefault> ParamsMaybeDefault
		  { get { return this.paramsMaybeDefault; } set { this.paramsMaybeDefault = value; this.SetModified();
				this.paramsMaybeDefaultBuilder = null;
		   } }
			private BaseBuilder.Member<Miberia.Python.AST . PyKwds> kwds = new BaseBuilder.Member<Miberia.Python.AST . PyKwds>();
		 	public Miberia.Python.AST . PyKwds Kwds
			{ 
				get { return this.kwds.Value; } 
		   		// Null is accepted and means no Kwds.
		   		set { kwds.SetValue( value , this); } 
			}
			public TBuilder GetKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST . PyKwds
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{ return GetBuilder<Miberia.Python.AST . PyKwds, TNode, TBuilder>(factory, ref this.kwds); }
			public void SetKwdsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST . PyKwds
			{ kwds.SetBuilder(builder, this); }
			
			public MemberProxy<Miberia.Python.AST . PyKwds> GetKwdsSlot()
			{ return CreateMemberProxy(this, (builder) => ref builder.kwds); }
		   /// <summary>
		   /// A child builder, when set, takes precedence over a stored value. On the origin path,
		   /// Kwds is always wrapped and passed, so Copy replaces the origin's Kwds instead of
		   /// keeping it. On the other path no Star is passed, and an ArgumentNullException from
		   /// the emitter is rethrown through GetMissingMemberException.
		   /// </summary>
		   protected override PyStarEtcNoDefault BuildImpl()
		   {
			   if(this.Origin != null) return this.Origin.Copy(		this.paramNoDefault.GetValue(), 		this.paramsMaybeDefaultBuilder?.Build() ?? this.paramsMaybeDefault, 		Zenletia.Common.AST.Option.New(this.kwds.Builder?.Build() ?? this.kwds.Value),this.CopyTrackerToken);
				   else
				   try { return PyEmit.Instance.StarEtcNoDefault(		this.paramNoDefault.GetValue(), 		this.paramsMaybeDefaultBuilder?.Build() ?? this.paramsMaybeDefault, 		this.kwds.Builder?.Build() ?? this.kwds.Value, 		this.Comments); } 
				   catch (ArgumentNullException exception) { throw this.GetMissingMemberException(exception); } 
		   }
		}
	}

	/// <summary>
	/// Abstract base for type-comment nodes; it adds no children, only constructors that forward to
	/// PyCompound and its own NodeName.
	/// </summary>
	public abstract class PyTypeComment : Miberia.Python.AST . PyCompound
	{

		#region Constructors
	    [ExcludeFromCodeCoverage]
		protected PyTypeComment(int __filler)
			: base(0)
		{}
	    [ExcludeFromCodeCoverage]
		protected PyTypeComment(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError) 
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeComment(Sequence<PlainAtom> text)
			: base(text)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeComment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeComment(PlainAtom node) : base(node) {}
		#endregion
	
		public new const string NodeName = "TypeComment";

	}
	/// <summary>
	/// Abstract base of PyTypeCommentSuffixComma; like PyTypeComment it adds no children of its
	/// own.
	/// </summary>
	public abstract class PyTypeCommentSuffix : Miberia.Python.AST . PyCompound
	{

		#region Constructors
	    [ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(int __filler)
			: base(0)
		{}
	    [ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError) 
		{}

		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(Sequence<PlainAtom> text)
			: base(text)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffix(PlainAtom node) : base(node) {}
		#endregion
	
		public new const string NodeName = "TypeCommentSuffix";

	}
	/// <summary>
	/// Two children in slot order: a required Comma and an optional TypeComment.
	/// </summary>
	public class PyTypeCommentSuffixComma : Miberia.Python.AST . PyTypeCommentSuffix
	{
		public readonly Miberia.Python.AST . PyPunctuator/*!*/ Comma;
		public readonly Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment> TypeComment;

		#region Constructors
		/// <summary>
		/// Throws ArgumentNullException named "Comma" when comma is null; a TypeComment with no
		/// value is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTypeCommentSuffixComma
    	(
			Miberia.Python.AST . PyPunctuator/*!*/ comma, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment> typeComment
		) 
		: this
		(
			MemberValidation(comma) ? comma : null,
			typeComment
			, 0
		) 
		{}
		/// <summary>
		/// Only Comma is checked, since TypeComment is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.Python.AST . PyPunctuator/*!*/ comma)
		{
			var member = 
			comma == null? "Comma": 
			null;
			if(member != null) 
				throw new ArgumentNullException(member, "PyTypeCommentSuffixComma must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The int only selects this overload; it assigns without the null check and is the
		/// constructor the serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixComma
    	(
			Miberia.Python.AST . PyPunctuator/*!*/ comma, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment> typeComment, 
			int __filler) : base(0)
		{
			this.Comma = comma;
			this.TypeComment = typeComment;
		}
	    /// <summary>
	    /// Same check as above, then records the location through the protected constructor, which
	    /// marks the node as not an error.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		internal PyTypeCommentSuffixComma
    	(
			Miberia.Python.AST . PyPunctuator/*!*/ comma, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment> typeComment, 
			ref LocationInfo locationInfo
		) : 
			this(ref locationInfo, MemberValidation(comma) ? 
			comma : null, typeComment) 
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixComma
    	(
			ref LocationInfo locationInfo, 
			Miberia.Python.AST . PyPunctuator/*!*/ comma, 
			Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment> typeComment
		) : 
			base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.TypeComment = typeComment;
		}
	    [ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixComma(ref LocationInfo locationInfo, bool isError) : 
			base(ref locationInfo, isError) 
		{}

		[ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixComma(Sequence<PlainAtom> text)
			: base(text)
		{}
		/// <summary>
		/// Error node: Comma and TypeComment are left at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTypeCommentSuffixComma(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		[ExcludeFromCodeCoverage]
		protected PyTypeCommentSuffixComma(PlainAtom node) : base(node) {}
		#endregion
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TypeCommentSuffixComma; }
		}

		/// <summary>
		/// Slot 0 is Comma and slot 1 is the optional TypeComment, filled through the Option's own
		/// Fill; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Comma);
				case 1:
					return this.TypeComment.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the two cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		public new const string NodeName = "TypeCommentSuffixComma";

		private static Factory<PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder> factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder>
		{
			protected override PyTypeCommentSuffixComma CreateErrorNode(ref LocationInfo location)
			{ return new PyTypeCommentSuffixComma(ref location); }
			protected override PyTypeCommentSuffixComma CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{ return new PyTypeCommentSuffixComma(text); }
			public override PyTypeCommentSuffixComma.Builder CreateBuilder(PyTypeCommentSuffixComma node)
        	{
				return new PyTypeCommentSuffixComma.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<PyTypeCommentSuffixComma, PyTypeCommentSuffixComma.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Comma is always kept. A null typeComment keeps the current one, while an Option with no
		/// value removes it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTypeCommentSuffixComma Copy(
			 Option<Miberia.Python.AST . PyTypeComment>? typeComment = null, 
 			  ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var result = PyEmit.Instance.CreateTypeCommentSuffixComma(
				this.Comma, (
					typeComment == null ? 
						this.TypeComment : 
					typeComment.Value
				)
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, this passes Comma through the context as well, so the comma itself can
			// be replaced.
			return PyEmit.Instance.CreateTypeCommentSuffixComma(ctx.Apply<Miberia.Python.AST . PyPunctuator>(this.Comma), ctx.Apply<Miberia.Python.AST . PyTypeComment>(this.TypeComment));
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyTypeCommentSuffixComma>
		{
			public override long Key
			{ get { return PyTypeCommentSuffixComma.uniqueKey; } }
        	/// <summary>
        	/// Comma is written before the option, matching the read order in CreateObject.
        	/// </summary>
        	protected override void WriteChildren(PyTypeCommentSuffixComma node, Zenletia.Common.Serialization.SerializerContext ctx)
        	{
				ctx.Write<PyPunctuator>(node.Comma); 
				node.TypeComment.Serialize(ctx); 
			}
			/// <summary>
			/// Reads by position into the filler constructor, so no null check runs on Comma here.
			/// </summary>
			protected override PyTypeCommentSuffixComma CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var res = new PyTypeCommentSuffixComma((Miberia.Python.AST . PyPunctuator) ctx.Read(), Zenletia.Common.AST . Option<Miberia.Python.AST . PyTypeComment>.Read(ctx),0);
				return res;
			}
		}
		private const long uniqueKey = 637828512963742289;
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTypeCommentSuffixComma>
		{
			/// <summary>
			/// Only TypeComment is staged; Comma stays with the origin and is reused by Copy.
			/// </summary>
			public Builder(PyTypeCommentSuffixComma origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.TypeComment.HasValue)
						this.typeComment.Value = origin.TypeComment.Value;
				}
			}
			public override int TypeId { get { return PyConstants.TypeCommentSuffixComma; } }
			private BaseBuilder.Member<Miberia.Python.AST . PyTypeComment> typeComment = new BaseBuilder.Member<Miberia.Python.AST . PyTypeComment>();
		 	public Miberia.Python.AST . PyTypeComment TypeComment
			{ 
				get { return this.typeComment.Value; } 
		   		set { typeComment.SetValue( value , this); } 
			}
			public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.Python.AST . PyTypeComment
				where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{ return GetBuilder<Miberia.Python.AST . PyTypeComment, TNode, TBuilder>(factory, ref this.typeComment); }
			public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.Python.AST . PyTypeComment
			{ typeComment.SetBuilder(builder, this); }
			
			public MemberProxy<Miberia.Python.AST . PyTypeComment> GetTypeCommentSlot()
			{ return CreateMemberProxy(this, (builder) => ref builder.typeComment); }
		   /// <summary>
		   /// On the origin path, the type comment is always passed wrapped, so it replaces the
		   /// origin's. On the other path, the emitter receives the type comment and Comments but
		   /// no comma. An ArgumentNullException is rethrown through GetMissingMemberException.
		   /// </summary>
		   protected override PyTypeCommentSuffixComma BuildImpl()
		   {
			   if(this.Origin != null) return this.Origin.Copy(		Zenletia.Common.AST.Option.New(this.typeComment.Builder?.Build() ?? this.typeComment.Value),this.CopyTrackerToken);
				   else
				   try { return PyEmit.Instance.TypeCommentSuffixComma(		this.typeComment.Builder?.Build() ?? this.typeComment.Value, 		this.Comments); } 
				   catch (ArgumentNullException exception) { throw this.GetMissingMemberException(exception); } 
		   }
		}
	}
}
