/*
 * Defines two immutable syntax-tree node types for a script grammar: an integer attribute
 * declaration made of a keyword, an attribute name, an optional equals operator and an optional
 * value expression, and a node that holds one of two alternatives. Each node checks its required
 * members in its internal constructors, exposes its children through indexed slots, and writes
 * them through a serializer in that same slot order. Each node can also be copied with chosen
 * members changed through TdsEmit. Each nested Builder collects member values or nested builders.
 * BuildImpl then either copies the origin node with those values or creates a fresh node, turning
 * an ArgumentNullException into a missing-member exception.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;



namespace Miberia.T12Data.Script.Ast
{
	/// <definition>
	///  TptIntegerAttributeDeclaration
	///      : Integer SingleAccess ~[ "Equals" ] ~["Equals" Expr ]
	///      ;				
	/// </definition>
	///
	public class TdsTptIntegerAttributeDeclaration : TdsTptAttributeDeclarationType
	{ 	
		/// <summary>
		/// The members are kept in the same order used by GetSlot, WriteChildren and CreateObject:
		/// Integer, AttributeName, Equals, Value.
		/// </summary>
		[FirstAttribute]
		public readonly TdsKeyword Integer;
		/// <summary>
		/// Empty when the declaration has no equals operator; Value is likewise empty when no
		/// expression follows.
		/// </summary>
		[After(nameof(AttributeName))]
		public readonly Option<TdsOperator> Equals;
		[After(nameof(Equals))]
		public readonly Option<TdsExpr> Value;



		public const string NodeName = "TptIntegerAttributeDeclaration";
		
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type; the second node
		/// type in this file returns a different constant.
		/// </summary>
		private const long uniqueKey = 639276723739213765L;
		
		/// <summary>
		/// Unvalidated path. The trailing int only separates this signature from the validating
		/// internal constructor with the same first four parameters. Serializer.CreateObject uses
		/// it, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptIntegerAttributeDeclaration(TdsKeyword integer, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsExpr> value, int __filler)
			: 
			base(attributeName, 0)
		{
			this.Integer = integer;
			this.Equals = equals;
			this.Value = value;
		}
		
		
		/// <summary>
		/// Creates a positional <see cref="TdsTptIntegerAttributeDeclaration"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptIntegerAttributeDeclaration(TdsKeyword integer, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsExpr> value) : this(MemberValidation(integer, attributeName) ? integer : null, attributeName, equals, value, 0)
		{
		}
		
		/// <summary>
		/// Checks Integer before AttributeName and reports only the first null it finds. For
		/// example, if both are null, the exception's parameter name is "Integer". It returns true
		/// so it can run inside the constructor initializer's conditional, before the base
		/// constructor. The optional members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword integer, TdsSingleAccess attributeName)
		{
			string _ = null;
			if (integer == null) _ = "Integer";
			else if (attributeName == null) _ = "AttributeName";
			if (_ != null) throw new System.ArgumentNullException(_, $"TdsTptIntegerAttributeDeclaration must not contain null members.");
			return true;
		}
		/// <summary>
		/// Creates a positional <see cref="TdsTptIntegerAttributeDeclaration"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptIntegerAttributeDeclaration(TdsKeyword integer, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsExpr> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(integer, attributeName) ? integer : null, attributeName, equals, value)
		{
		}

		/// <summary>
		/// The location-aware counterpart of the filler constructor; the base receives the location
		/// and the attribute name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptIntegerAttributeDeclaration(ref LocationInfo locationInfo, TdsKeyword integer, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsExpr> value) : base(ref locationInfo, attributeName)
		{
			this.Integer = integer;
			this.Equals = equals;
			this.Value = value;
		}
		
		/// <summary>
		/// Leaves every member at its default, so Integer is null and both options keep their
		/// default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptIntegerAttributeDeclaration(ref LocationInfo locationInfo, bool isError)
			:
			base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptIntegerAttributeDeclaration(Zenletia.Common.AST.Sequence<PlainAtom> text)
			:
			base(text)
		{
		}

		/// <summary>
		/// Always passes true as the error flag to the base; NodeFactory uses it for error nodes
		/// created at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptIntegerAttributeDeclaration(ref LocationInfo locationInfo)
			:
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptIntegerAttributeDeclaration(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptIntegerAttributeDeclaration; } }
		
		/// <summary>
		/// Maps index 0 to Integer, 1 to AttributeName, 2 to Equals and 3 to Value. Optional
		/// members fill the slot themselves. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Integer);
				// The cast to ICompound selects the Fill overload for compound children.
				case 1: return slot.Fill((ICompound)AttributeName);
				case 2: return this.Equals.Fill(ref slot);
				case 3: return this.Value.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must match the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptIntegerAttributeDeclaration, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Supplies error nodes and builders for this node type to the generic Factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptIntegerAttributeDeclaration, Builder>
		{
			protected override TdsTptIntegerAttributeDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptIntegerAttributeDeclaration(ref location);
			}

			protected override TdsTptIntegerAttributeDeclaration CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsTptIntegerAttributeDeclaration(text);
			}
			
			public override Builder CreateBuilder(TdsTptIntegerAttributeDeclaration node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so a MEF composition container can discover it.
		/// WriteChildren and CreateObject must keep the same member order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptIntegerAttributeDeclaration>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTptIntegerAttributeDeclaration node, SerializerContext ctx)
			{
				ctx.Write(node.Integer);
				ctx.Write(node.AttributeName);
				node.Equals.Serialize(ctx);
				node.Value.Serialize(ctx);
			}

			protected override TdsTptIntegerAttributeDeclaration CreateObject(SerializerContext ctx)
			{
				// Reads members in the order WriteChildren wrote them: the keyword, the name, then
				// the two options.
				return new TdsTptIntegerAttributeDeclaration((TdsKeyword)ctx.Read(), (TdsSingleAccess)ctx.Read(), Option<TdsOperator>.Read(ctx), Option<TdsExpr>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Calls Copy with every member left null, so each member keeps its current value and only
		/// the copy tracking token is applied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsTptAttributeDeclarationType CopyTptAttributeDeclarationType(TdsIdent name, ICopyTrackerTokenSource trackerTokenSource)
		{

			return Copy(attributeName: null, trackerTokenSource: trackerTokenSource);
		}
		
		/// <summary>
		/// Creates a copy of this node changing zero or more members.
		/// </summary>
		/// <param name="attributeName">New member value or null to preserve the original value.</param>
		/// <param name="equals">New member value or null to preserve the original value.</param>
		/// <param name="value">New member value or null to preserve the original value.</param>
		/// <param name="trackerTokenSource">Optional copy tracking token source.</param>
		/// <returns>A new <see cref="TdsTptIntegerAttributeDeclaration"/> instance.</returns>
		[ExcludeFromCodeCoverage]

		public TdsTptIntegerAttributeDeclaration Copy(TdsSingleAccess attributeName = null, bool? equals = null, Option<TdsExpr>? value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Integer is never changed by Copy. For equals, null keeps the current option, true
			// creates an option holding the Equals operator, and false gives an empty option.
			// Because value is a nullable Option, passing an explicit empty Option clears Value,
			// while null keeps it.
			var result = TdsEmit.Instance.CreateTptIntegerAttributeDeclaration(Integer, attributeName ?? AttributeName, equals != null ? (equals.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Equals : Option.Empty) : Equals, value ?? Value);
			// Records the new node as a copy of this one, using the optional token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Restores the node according to the children state.
		/// </summary>
		/// <param name="ctx">Context used to determines which elements have been modified. First value of tuple is the original element, second the replacement.</param>
		/// <returns>A new node with the changes or the same if nothing changed.</returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, so any child with a registered replacement is
			// swapped in before the node is rebuilt.
			return TdsEmit.Instance.CreateTptIntegerAttributeDeclaration(ctx.Apply(this.Integer), ctx.Apply(this.AttributeName), ctx.Apply(this.Equals), ctx.Apply(this.Value));
		}
		
	
		/// <summary>
		/// Represents a <see cref="TdsTptIntegerAttributeDeclaration"/> builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptIntegerAttributeDeclaration>
		{
			/// <summary>
			/// Seeds the builder from an existing node. Equals is stored as true only when the
			/// origin has the operator; otherwise it stays null. The builder has no Integer member,
			/// and BuildImpl never passes one.
			/// </summary>
			public Builder(TdsTptIntegerAttributeDeclaration origin = null)
				:
				base(origin)
			{
				if (origin != null)
				{
					attributeName.Value = origin.AttributeName;
					if (origin.Equals.HasValue)
						equals = origin.Equals.HasValue;
					if (origin.Value.HasValue)
						value.Value = origin.Value.Value;
				}
			}
			
			/// <summary>
			/// Gets the type of the node to build. <see cref="TdsConstants.TptIntegerAttributeDeclaration"/>
			/// </summary>
			public override int TypeId => TdsConstants.TptIntegerAttributeDeclaration;
						
	        
			/// <summary>
			/// Holds either a node value or a nested builder for AttributeName.
			/// </summary>
			Member<TdsSingleAccess> attributeName;
			/// <summary>
			/// Gets or sets the value of the LAST node in the AttributeName member or null in case the node isn't set.
			/// </summary>
			public TdsSingleAccess AttributeName
			{
				get => attributeName.Value;
				// Unlike Value, AttributeName rejects null immediately, because the node requires
				// it.
				set => attributeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AttributeName value can't be null."), this);
			}

			/// <summary>
			/// Returns a nested builder for AttributeName, created through the given factory and
			/// stored in the member.
			/// </summary>
			public TBuilder GetAttributeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=>  GetBuilder(factory, ref attributeName);
			
			public void SetAttributeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
				=>  attributeName.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the member through a ref-returning lambda, so edits made through
			/// it change this builder's own field.
			/// </summary>
			public MemberProxy<TdsSingleAccess> GetAttributeNameSlot()
				=> CreateMemberProxy<Builder, TdsSingleAccess>(this, builder => ref builder.attributeName);
			
			/// <summary>
			/// A three-state flag: true adds the equals operator, false removes it, and null keeps
			/// the origin's option when copying. Setting it marks the builder as modified.
			/// </summary>
			public bool? Equals
			{
				get => equals;
				set 
				{ 
					equals = value; 
					SetModified();
				}
			} 
			bool? equals;
			
			Member<TdsExpr> value;
			/// <summary>
			/// Gets or sets the value of the LAST node in the Value member or null in case the node isn't set.
			/// </summary>
			public TdsExpr Value
			{
				get => value.Value;
				// The explicit this is needed because the setter parameter value hides the field.
				// Null is accepted, since Value is optional.
				set => this.value.SetValue(value, this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=>  GetBuilder(factory, ref this.value);
			
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
				=>  this.value.SetBuilder(builder, this);

			public MemberProxy<TdsExpr> GetValueSlot()
				=> CreateMemberProxy<Builder, TdsExpr>(this, builder => ref builder.value);
			
			/// <summary>
			/// When an origin exists, the node is copied. A nested Value builder takes precedence
			/// over a stored Value, and the result is wrapped with Option.New. Without an origin, a
			/// fresh node is created with the builder's comments, and an ArgumentNullException from
			/// a missing required member becomes the base class's missing-member exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "RCS1044:SimplifyLogicalNegationRemoveDuplicateBangOperator")]
			protected override TdsTptIntegerAttributeDeclaration BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(attributeName: attributeName.GetValue(), equals: equals, Zenletia.Common.AST.Option.New<TdsExpr>(value.Builder?.Build() ?? value.Value), trackerTokenSource: CopyTrackerToken);
				
				try
				{	
					return TdsEmit.Instance.TptIntegerAttributeDeclaration(attributeName: attributeName.GetValue(), equals: equals, value: value.Builder?.Build() ?? value.Value, comments: Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}	
		
	}

	/// <definition>
	///  TptMacroCharsetOrDeffered
	///      : CommonMacrocharset
	///      | TptAsDeferred
	///      ;				
	/// </definition>
	///
	public class TdsTptMacroCharsetOrDeffered : TdsCompound, ITptAst
	{ 	
		/// <summary>
		/// Holds whichever alternative was parsed, either a TdsCommonMacrocharset or a
		/// TdsTptAsDeferred.
		/// </summary>
		public readonly Choice<TdsCommonMacrocharset, TdsTptAsDeferred> MacroCharsetOrDeffered;



		public const string NodeName = "TptMacroCharsetOrDeffered";
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723739215687L;
		
		/// <summary>
		/// The choice must carry a non-null Value, whichever alternative it holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered)
		{
			string _ = null;
			if (macroCharsetOrDeffered.Value == null) _ = "MacroCharsetOrDeffered";
			if (_ != null) throw new System.ArgumentNullException(_, $"TdsTptMacroCharsetOrDeffered must not contain null members.");
			return true;
		}
		
		
		[ExcludeFromCodeCoverage]
		internal TdsTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered) : this(MemberValidation(macroCharsetOrDeffered) ? macroCharsetOrDeffered : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(macroCharsetOrDeffered) ? macroCharsetOrDeffered : default) { }

		/// <summary>
		/// Unvalidated path used by Serializer.CreateObject; the int only separates this signature
		/// from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered, int __filler)
			: 
			base(0)
		{
			this.MacroCharsetOrDeffered = macroCharsetOrDeffered;
		}
		
		/// <summary>
		/// Passes false, so a node built here with a location is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptMacroCharsetOrDeffered(ref LocationInfo locationInfo, Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered) : base(ref locationInfo, false)
		{
			this.MacroCharsetOrDeffered = macroCharsetOrDeffered;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsTptMacroCharsetOrDeffered(ref LocationInfo locationInfo, bool isError)
			:
			base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsTptMacroCharsetOrDeffered(Zenletia.Common.AST.Sequence<PlainAtom> text)
			:
			base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptMacroCharsetOrDeffered(ref LocationInfo locationInfo)
			:
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptMacroCharsetOrDeffered(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptMacroCharsetOrDeffered; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The only slot; the choice fills it with whichever alternative it holds.
				case 0: return MacroCharsetOrDeffered.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptMacroCharsetOrDeffered, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptMacroCharsetOrDeffered, Builder>
		{
			protected override TdsTptMacroCharsetOrDeffered CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptMacroCharsetOrDeffered(ref location);
			}

			protected override TdsTptMacroCharsetOrDeffered CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsTptMacroCharsetOrDeffered(text);
			}
			
			public override Builder CreateBuilder(TdsTptMacroCharsetOrDeffered node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptMacroCharsetOrDeffered>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTptMacroCharsetOrDeffered node, SerializerContext ctx)
			{
				node.MacroCharsetOrDeffered.Serialize(ctx);
			}

			/// <summary>
			/// Reads back the single choice written by WriteChildren.
			/// </summary>
			protected override TdsTptMacroCharsetOrDeffered CreateObject(SerializerContext ctx)
			{
				return new TdsTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset, TdsTptAsDeferred>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Creates a copy of this node changing zero or more members.
		/// </summary>
		/// <param name="macroCharsetOrDeffered">New member value or default to preserve the original value.</param>
		/// <param name="trackerTokenSource">Optional copy tracking token source.</param>
		/// <returns>A new <see cref="TdsTptMacroCharsetOrDeffered"/> instance.</returns>
		[ExcludeFromCodeCoverage]

		public TdsTptMacroCharsetOrDeffered Copy(Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A choice whose Kind is default counts as not supplied. For example, Copy() passes a
			// default choice, so the current MacroCharsetOrDeffered is kept.
			var result = TdsEmit.Instance.CreateTptMacroCharsetOrDeffered(macroCharsetOrDeffered.Kind == default ? MacroCharsetOrDeffered : macroCharsetOrDeffered);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Restores the node according to the children state.
		/// </summary>
		/// <param name="ctx">Context used to determines which elements have been modified. First value of tuple is the original element, second the replacement.</param>
		/// <returns>A new node with the changes or the same if nothing changed.</returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacement context is applied to whichever alternative the choice currently
			// holds.
			return TdsEmit.Instance.CreateTptMacroCharsetOrDeffered(ctx.Apply<TdsCommonMacrocharset,TdsTptAsDeferred>(this.MacroCharsetOrDeffered));
		}
		
	
		/// <summary>
		/// Represents a <see cref="TdsTptMacroCharsetOrDeffered"/> builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptMacroCharsetOrDeffered>
		{
			/// <summary>
			/// Copies the origin's choice so that a build with no edits reproduces the same member.
			/// </summary>
			public Builder(TdsTptMacroCharsetOrDeffered origin = null)
				:
				base(origin)
			{
				if (origin != null)
				{
					macroCharsetOrDeffered = origin.MacroCharsetOrDeffered;
				}
			}
			
			/// <summary>
			/// Gets the type of the node to build. <see cref="TdsConstants.TptMacroCharsetOrDeffered"/>
			/// </summary>
			public override int TypeId => TdsConstants.TptMacroCharsetOrDeffered;
						

			/// <summary>
			/// Created from the current choice on the first read of MacroCharsetOrDefferedBuilder.
			/// The setter discards it, so an older builder cannot override a newly set choice.
			/// </summary>
			ChoiceBuilder<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDefferedBuilder;
			public ChoiceBuilder<TdsCommonMacrocharset, TdsTptAsDeferred> MacroCharsetOrDefferedBuilder => macroCharsetOrDefferedBuilder ?? (macroCharsetOrDefferedBuilder = CreateChoiceBuilder(macroCharsetOrDeffered));
			
			Choice<TdsCommonMacrocharset, TdsTptAsDeferred> macroCharsetOrDeffered;

			public Choice<TdsCommonMacrocharset, TdsTptAsDeferred> MacroCharsetOrDeffered
			{
				get => macroCharsetOrDeffered;
				set
				{
					// A null value is accepted only when an origin exists. BuildImpl then passes
					// it to Copy, which keeps the original member when the choice's Kind is
					// default.
					if (Origin == null && value.Value == null) throw new System.ArgumentNullException(nameof(value), "MacroCharsetOrDeffered value can't be null.");
					macroCharsetOrDeffered = value;
					SetModified();
					macroCharsetOrDefferedBuilder = null;
				}
			}
			
			
			/// <summary>
			/// When a choice builder exists, its result is built, stored back into the field, and
			/// then used, so later reads of MacroCharsetOrDeffered return the built choice. An
			/// ArgumentNullException from validation becomes the missing-member exception.
			/// </summary>
			protected override TdsTptMacroCharsetOrDeffered BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(macroCharsetOrDeffered: macroCharsetOrDefferedBuilder != null ? (macroCharsetOrDeffered = macroCharsetOrDefferedBuilder.Build()) : macroCharsetOrDeffered, trackerTokenSource: CopyTrackerToken);
				
				try
				{	
					return TdsEmit.Instance.TptMacroCharsetOrDeffered(macroCharsetOrDefferedBuilder != null ? (macroCharsetOrDeffered = macroCharsetOrDefferedBuilder.Build()) : macroCharsetOrDeffered);
				}
				catch (System.ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}	
		
	}
}
