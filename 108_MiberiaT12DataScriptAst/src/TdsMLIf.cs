/*
 * Defines the syntax-tree node for a multi-load IF block: an IF command, a sequence of statements,
 * an optional ELSE part and an END IF command. Public constructors check that the three required
 * members are not null before the protected constructors store them. Unchecked constructors are
 * kept for deserialization and for error nodes. GetSlot, Replace, Copy and the Serializer all
 * handle the members in the same order. The nested Builder holds editable members and produces a
 * node either by copying its origin node or, when it has no origin, by calling TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
#pragma warning disable 108

[Category("Multi Load", true, false)]
[GrammarElement("IF", true, false)]
public class TdsMLIf : TdsStat, IMLoadAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
{
	public readonly TdsMLIfCommand IfCommand;
	public readonly Sequence<ITdsScriptStatement> Statements;
	/// <summary>
	/// Else is an Option, so it is the only member that MemberValidation does not check for null;
	/// an absent ELSE is an empty Option.
	/// </summary>
	public readonly Option<TdsMLElse> Else;
	public readonly TdsMLEndIfCommand EndIf;
	public const string NodeName = "MLIf";
	/// <summary>
	/// Used as the Serializer's Key to identify this node type in serialized data, so changing it
	/// affects reading data that was already written.
	/// </summary>
	private const long uniqueKey = 639276723738970085L;
	/// <summary>
	/// The validation call sits in the chained constructor's argument list so that it runs before
	/// any field is assigned. The conditional always yields ifCommand, because MemberValidation
	/// either returns true or throws.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdsMLIf(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, Option<TdsMLElse> @else, TdsMLEndIfCommand endIf)
	: this(TdsMLIf.MemberValidation(ifCommand, statements, endIf) ? ifCommand : default, statements, @else, endIf, 0)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, TdsMLEndIfCommand endIf)
	{
		// Reports only the first null member, checked in the order IfCommand, Statements, EndIf.
		// For example, if both IfCommand and EndIf are null, the exception names only "IfCommand".
		var nullMember = ifCommand == null ? "IfCommand" :
		statements == null ? "Statements" :
		endIf == null ? "EndIf" :
		null;
		if(nullMember != null) throw new ArgumentNullException(nullMember, "TdsMLIf must not contain null members.");
		return true;
	}
	/// <summary>
	/// The __filler argument only tells this overload apart from the validating one; this path
	/// skips MemberValidation, and Serializer.CreateObject uses it.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIf(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, Option<TdsMLElse> @else, TdsMLEndIfCommand endIf, int __filler)
	: base(0)
	{
		IfCommand = ifCommand;
		Statements = statements;
		Else = @else;
		EndIf = endIf;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdsMLIf(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, Option<TdsMLElse> @else, TdsMLEndIfCommand endIf, ref LocationInfo locationInfo)
	: this(ref locationInfo, TdsMLIf.MemberValidation(ifCommand, statements, endIf) ? ifCommand : default, statements, @else, endIf)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIf(ref LocationInfo locationInfo, TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, Option<TdsMLElse> @else, TdsMLEndIfCommand endIf)
	: base(ref locationInfo, false)
	{
		IfCommand = ifCommand;
		Statements = statements;
		Else = @else;
		EndIf = endIf;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIf(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdsMLIf(Sequence<PlainAtom> text)
	: base(text)
	{
	}
	/// <summary>
	/// Builds an error node with isError set and every member left unassigned;
	/// NodeFactory.CreateErrorNode uses it for locations that failed to parse.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdsMLIf(ref LocationInfo locationInfo)
	: base(ref locationInfo, isError: true)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIf(PlainAtom node)
	: base(node)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdsConstants.MLIf; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot indices follow the declaration order and must stay in step with SlotCount (4);
		// adding a member means updating both. Statements and Else fill the slot themselves, since
		// they are a sequence and an option.
		switch(index)
		{
			case 0: return slot.Fill(IfCommand);
			case 1: return this.Statements.Fill(ref slot);
			case 2: return this.Else.Fill(ref slot);
			case 3: return slot.Fill(EndIf);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TdsMLIf, TdsMLIf.Builder> Factory
	{
		// The factory is created on first access and then reused.
		get { return factory ?? (factory = new NodeFactory()); }
	}
	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TdsMLIf Copy(TdsMLIfCommand ifCommand = null, Sequence<ITdsScriptStatement> statements = null, Option<TdsMLElse>? @else = default(Option<TdsMLElse>?), TdsMLEndIfCommand endIf = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current member. Else is a nullable Option so that a caller can
		// pass an empty Option to drop the ELSE, while leaving it unset keeps this.Else.
		var result = TdsEmit.Instance.CreateMLIf(
			ifCommand ?? this.IfCommand,
			statements ?? this.Statements,
			@else.HasValue ? @else.Value : this.Else,
			endIf ?? this.EndIf);
		// Registers the new node as a copy of this one with the given token source, so the copy
		// can be linked back to its source.
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Rebuilds the node with each member passed through the replacer context, in the same
		// order as the slots.
		return TdsEmit.Instance.CreateMLIf(
		ctx.Apply(this.IfCommand),
		ctx.Apply(this.Statements),
		ctx.Apply(this.Else),
		ctx.Apply(this.EndIf));
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdsMLIf, TdsMLIf.Builder>
	{
		protected override TdsMLIf CreateErrorNode(ref LocationInfo location) { return new TdsMLIf(ref location); }
		protected override TdsMLIf CreateErrorNode(Sequence<PlainAtom> text) { return new TdsMLIf(text); }
		public override TdsMLIf.Builder CreateBuilder(TdsMLIf node) { return new TdsMLIf.Builder(node); }
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdsMLIf>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// Writes the members in the order in which CreateObject reads them back; the two methods
		/// must change together.
		/// </summary>
		protected override void WriteChildren(TdsMLIf node, SerializerContext ctx)
		{
			ctx.Write(node.IfCommand);
			 node.Statements.Serialize(ctx);
			 node.Else.Serialize(ctx);
			ctx.Write(node.EndIf);
		}
		protected override TdsMLIf CreateObject(SerializerContext ctx)
		{
			return new TdsMLIf(
			(TdsMLIfCommand)ctx.Read(),
			 Sequence<ITdsScriptStatement>.Read(ctx),
			 Option<TdsMLElse>.Read(ctx),
			(TdsMLEndIfCommand)ctx.Read(),
			0);
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdsMLIf>
	{
		/// <summary>
		/// With no origin the builder starts empty, and its required members must be set before
		/// Build. Else is copied only when the origin has one, leaving the member unset otherwise.
		/// </summary>
		public Builder(TdsMLIf origin = null)
		: base(origin)
		{
			if(origin == null)
				return;
			this.ifCommand.Value = origin.IfCommand;
			 this.statements = origin.Statements;
			if(origin.Else.HasValue)
				this.@else.Value = origin.Else.Value;
			this.endIf.Value = origin.EndIf;
		}
		public override int TypeId
		{
			get { return TdsConstants.MLIf; }
		}
		public TdsMLIfCommand IfCommand
		{
			get { return this.ifCommand.Value; }
			// IfCommand and EndIf reject null here, but the Else setter accepts null.
			set { this.ifCommand.SetValue(value ?? throw new ArgumentNullException("value", "IfCommand value can't be null."), this); }
		}
		public TBuilder GetIfCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : TdsMLIfCommand
		where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifCommand);
		}
		public void SetIfCommandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLIfCommand
		{
			this.ifCommand.SetBuilder((IAstBuilder<TdsMLIfCommand>)builder, this);
		}
		public MemberProxy<TdsMLIfCommand> GetIfCommandSlot()
		{
			return CreateMemberProxy<TdsMLIf.Builder, TdsMLIfCommand>(this, 
				static (builder) => ref builder.ifCommand);
		}
		private BaseBuilder.Member<TdsMLIfCommand> ifCommand;
		public SequenceBuilder<ITdsScriptStatement> StatementsBuilder
		{
			// The sequence builder is created on first use from the current Statements. BuildImpl
			// prefers its result over the plain statements field.
			get { return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(this.statements)); }
		}
		public Sequence<ITdsScriptStatement> Statements
		{
			get { return this.statements; }
			set
			{
				// Clearing the sequence builder stops a stale builder from overriding the new
				// sequence in BuildImpl.
				this.statements = value;
				SetModified();
				this.statementsBuilder = null;
			}
		}
		private Sequence<ITdsScriptStatement> statements;
		private SequenceBuilder<ITdsScriptStatement> statementsBuilder;
		public TdsMLElse Else
		{
			get { return this.@else.Value; }
			set { this.@else.SetValue(value, this); }
		}
		public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : TdsMLElse
		where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @else);
		}
		public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLElse
		{
			this.@else.SetBuilder((IAstBuilder<TdsMLElse>)builder, this);
		}
		public MemberProxy<TdsMLElse> GetElseSlot()
		{
			return CreateMemberProxy<TdsMLIf.Builder, TdsMLElse>(this, 
				static (builder) => ref builder.@else);
		}
		private BaseBuilder.Member<TdsMLElse> @else;
		public TdsMLEndIfCommand EndIf
		{
			get { return this.endIf.Value; }
			set { this.endIf.SetValue(value ?? throw new ArgumentNullException("value", "EndIf value can't be null."), this); }
		}
		public TBuilder GetEndIfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : TdsMLEndIfCommand
		where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref endIf);
		}
		public void SetEndIfBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLEndIfCommand
		{
			this.endIf.SetBuilder((IAstBuilder<TdsMLEndIfCommand>)builder, this);
		}
		public MemberProxy<TdsMLEndIfCommand> GetEndIfSlot()
		{
			return CreateMemberProxy<TdsMLIf.Builder, TdsMLEndIfCommand>(this, 
				static (builder) => ref builder.endIf);
		}
		private BaseBuilder.Member<TdsMLEndIfCommand> endIf;
		protected override TdsMLIf BuildImpl()
		{
			// With an origin, the node is built through Copy. Else is always passed as a value
			// there, so the result takes the builder's Else, or none, instead of falling back to
			// the origin's.
			if(this.Origin != null)
				return this.Origin.Copy(
					ifCommand.GetValue(),
					this.statementsBuilder?.Build() ?? this.statements,
					Option.New<TdsMLElse>(this.@else.Builder?.Build() ?? this.@else.Value),
					endIf.Builder?.Build() ?? endIf.Value,
					this.CopyTrackerToken);
			// Without an origin, a new node is built from the builder's members; a child builder,
			// when present, takes precedence over the stored value.
			try {
				return TdsEmit.Instance.MLIf(
					ifCommand.GetValue(),
					this.statementsBuilder?.Build() ?? this.statements,
					this.@else.Builder?.Build() ?? this.@else.Value,
					endIf.Builder?.Build() ?? endIf.Value);
				} catch(System.ArgumentNullException exception) {
					// An ArgumentNullException from a missing required member is turned into the
					// builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
		}
	}
}
#pragma warning restore 108
