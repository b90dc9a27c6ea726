/*
 * A SQL name made of two names joined by a dot-operator node. Nodes come from the validating
 * constructors, from the emitter that Builder and Copy call, from Replace, or from the Serializer,
 * which writes Left, Dot and Right and reads them back in that order. GetName and Names flatten
 * the node into text or into a sequence of parts, recursing into Left. Builder edits only Left and
 * Right: the emitter call receives no Dot, and a copy keeps the origin's Dot.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast;

public class TdSetVariablesDotName: SqlName
{
	/// <summary>
	/// The child order Left, Dot, Right is shared by GetSlot, the Serializer and Replace, so a new
	/// member must be placed in the same position in all three.
	/// </summary>
	public readonly SqlName Left;
	public readonly TdDotDoubleDotOperator Dot;
	public readonly SqlName Right;
	
	public const string NodeName = "SetVariablesDotName";
	
	/// <summary>
	/// Read in the static constructor, so TdLanguageServices is initialized before the first node
	/// of this type is created.
	/// </summary>
	private static readonly Nil InitToken;
	
	static TdSetVariablesDotName()
	{
		InitToken = TdLanguageServices.InitToken;
	}
	
	/// <summary>
	/// Error nodes from this factory go through the error constructors and carry no members;
	/// CreateBuilder seeds a Builder from an existing node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<TdSetVariablesDotName, TdSetVariablesDotName.Builder>
	{
		protected override TdSetVariablesDotName CreateErrorNode(ref LocationInfo location)
		{
			return new TdSetVariablesDotName(ref location);
		}
		
		protected override TdSetVariablesDotName CreateErrorNode(Sequence<PlainAtom> text) 
		{
			return new TdSetVariablesDotName(text);
		}
		
		public override TdSetVariablesDotName.Builder CreateBuilder(TdSetVariablesDotName node) 
		{
			return new TdSetVariablesDotName.Builder(node);
		}
	}
	
	private static NodeFactory factory;
	
	/// <summary>Creates a new instance from the specified arguments</summary>
	[ExcludeFromCodeCoverage]
	internal TdSetVariablesDotName(SqlName left, TdDotDoubleDotOperator dot, SqlName right) : 
			this(TdSetVariablesDotName.MemberValidation(left, dot, right) ? left : null, dot, right, 0) { }

	/// <summary>Validates that arguments are not null</summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlName left, TdDotDoubleDotOperator dot, SqlName right) 
	{
		// Names the first null member in declaration order; with Left and Right both null, the
		// exception reports Left only.
		var argumentNullExceptionName = 
			left == null ? "Left" :
			dot == null ? "Dot" :
			right == null ? "Right" :
			null;
		if (argumentNullExceptionName != null) 
		{
			throw new ArgumentNullException(argumentNullExceptionName, "TdSetVariablesDotName must not contain null members.");
		}
		// Returns true only so the call can sit in the constructor-chaining ternary, which forces
		// validation before the unvalidated constructor runs; the ternary's null branch is never
		// taken.
		return true;
	}
	
	/// <summary>Initializes a new instance</summary>
	[ExcludeFromCodeCoverage]
	protected TdSetVariablesDotName(SqlName left, TdDotDoubleDotOperator dot, SqlName right, int __filler) : base(0) 
	{
		// Assigns members without null checks; Serializer.CreateObject calls this constructor
		// through the filler argument, so deserialized nodes skip MemberValidation.
		_ = InitToken;
		this.Left = left;
		this.Dot = dot;
		this.Right = right;
		
	}
	
	/// <summary>Creates a new instance from the specified arguments and with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	internal TdSetVariablesDotName(SqlName left, TdDotDoubleDotOperator dot, SqlName right, ref LocationInfo locationInfo) : 
			this(ref locationInfo, TdSetVariablesDotName.MemberValidation(left, dot, right) ? left : null, dot, right) { }
	
	/// <summary>Initializes a new instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected TdSetVariablesDotName(ref LocationInfo locationInfo, SqlName left, TdDotDoubleDotOperator dot, SqlName right) : 
			base(ref locationInfo, false) 
	{
		_ = InitToken;
		this.Left = left;
		this.Dot = dot;
		this.Right = right;
	}
	
	/// <summary>Initializes an Error instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected TdSetVariablesDotName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
	
	/// <summary>Initializes an Error instance from the given unmatched Text</summary>
	[ExcludeFromCodeCoverage]
	protected internal TdSetVariablesDotName(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
	
	/// <summary>Initializes an uninitialized Error instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected internal TdSetVariablesDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected TdSetVariablesDotName(PlainAtom node) : base(node) { _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.SetVariablesDotName; } }
	
	/// Get the slot with specified index.
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) 
	{ 
		// Slot indices follow the Left, Dot, Right order and must stay below SlotCount (3); any
		// other index throws.
		switch (index) 
		{
			case 0: return slot.Fill(Left);
			case 1: return slot.Fill(Dot);
			case 2: return slot.Fill(Right);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }
	
	/// <summary>Gets a factory object that can be used to construct nodes of this type</summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdSetVariablesDotName, TdSetVariablesDotName.Builder> Factory
	{
		get 
		{
			// Created on first access and cached in the static field.
			return factory ?? (factory = new TdSetVariablesDotName.NodeFactory());
		}
	}

	public override string GetName(NameFormat format) 
	{
		// Joins the full rendering of both sides with the dot operator's raw text and no spacing:
		// Left "a", Dot text "." and Right "b" give "a.b". Left may itself be a dotted name, so
		// the result builds up recursively.
		return Left.GetName(format) + Dot.Text + Right.GetName(format);
	}

	public override IEnumerable<string> Names 
	{
		get
		{
			// Left contributes all of its parts and Right contributes one simple name, so Left
			// parts [a, b] with Right c yield a, b, c; the sequence is produced lazily as it is
			// enumerated.
			foreach(var name in Left.Names) 
			{
				yield return name;
			}
			yield return Right.GetName(NameFormat.Simple);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdSetVariablesDotName> 
	{
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(TdSetVariablesDotName node, SerializerContext ctx) 
		{
			// Write order must match the read order in CreateObject.
			ctx.Write<SqlName>(node.Left);
			ctx.Write<TdDotDoubleDotOperator>(node.Dot);
			ctx.Write<SqlName>(node.Right);
		}
		protected override TdSetVariablesDotName CreateObject(SerializerContext ctx) {
			// Passes the filler argument, so deserialized children are not checked for null.
			return new TdSetVariablesDotName(
				(SqlName)ctx.Read(),
				(TdDotDoubleDotOperator)ctx.Read(),
				(SqlName)ctx.Read(), 0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<TdSetVariablesDotName>
	{
		public Builder(TdSetVariablesDotName origin = null) 
			: base(origin)
		{
			// Dot has no builder member; it survives only through Origin when building.
			if (origin != null)
			{
				left.Value = origin.Left;
				right.Value = origin.Right;
			}
		}
		
		public override int TypeId { get { return TdConstants.SetVariablesDotName; } }

		private BaseBuilder.Member<SqlName> left;
		public SqlName Left
		{
			get { return left.Value; }
			// Rejects null, so Left can be replaced but not cleared.
			set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
		}
		
		public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref left);
		
		public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			=> left.SetBuilder(builder, this);
		
		public MemberProxy<SqlName> GetLeftSlot()
			=> CreateMemberProxy(this, static builder => ref builder.left);
		
		private BaseBuilder.Member<SqlName> right;
		public SqlName Right
		{
			get { return right.Value; }
			set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
		}
		
		public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref right);
		
		public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			=> right.SetBuilder(builder, this);
		
		public MemberProxy<SqlName> GetRightSlot()
			=> CreateMemberProxy(this, static builder => ref builder.right);
		
		protected override TdSetVariablesDotName BuildImpl() 
		{
			// With an origin, the result is a copy that keeps the origin's Dot and takes Left and
			// Right from the member slots. Otherwise the emitter builds a fresh node from Left,
			// Right and the collected Comments.
			if (Origin != null)
				return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
		
			try 
			{
				return TdEmit.Instance.SetVariablesDotName(
					left.GetValue(),
					right.GetValue(),
					Comments
				);
			} 
			catch (ArgumentNullException e) 
			{
				// A null member reported by the emitter is rethrown as the builder's
				// missing-member error.
				throw GetMissingMemberException(e);
			}
		}
	}

	[ExcludeFromCodeCoverage]
	public TdSetVariablesDotName Copy(SqlName left = null, SqlName right = null,  ICopyTrackerTokenSource trackerTokenSource = null) 
	{
		// Null arguments keep the current children, so Copy cannot clear a member, and Dot is
		// always reused; TrackCopy links the copy to this node through the optional token source.
		var copy = TdEmit.Instance.CreateSetVariablesDotName(left ?? this.Left, this.Dot, right ?? this.Right);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) 
	{
		// Each child passes through the replacer context in slot order, and a new node is built
		// from the results.
		return TdEmit.Instance.CreateSetVariablesDotName(ctx.Apply<SqlName>(Left), ctx.Apply<TdDotDoubleDotOperator>(Dot), ctx.Apply<SqlName>(Right));
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services 
	{
		get { return TdLanguageServices.Instance; }
	}

	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serialized records; it differs from
	/// TdShowMap's key.
	/// </summary>
	const long uniqueKey = 639276723624270544;
}
