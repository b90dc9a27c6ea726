/*
 * Represents a ROUTE MESSAGES statement as an immutable syntax node. The node holds the two
 * keywords, the inherited point operator and one required member carrying either to-file echo
 * options or plain echo options. Internal constructors validate with MemberValidation, while the
 * serializer uses the filler constructor. Copy, Replace and Builder.BuildImpl all emit new nodes
 * through TdsEmit. GetSlot, WriteChildren and CreateObject share the order point, route, messages,
 * options, and Builder keeps the choice either directly or in a lazily created ChoiceBuilder.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
 using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.T12Data.Script.Ast
{
#region Miberia.T12Data.Script.Ast.TdsMLRouteMessages (ANTLR verbmulti reference implementation).cs
	[Miberia.Assessment.AssessmentMode.Attributes.Category("Multi Load")]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ROUTE MESSAGES")]
public class TdsMLRouteMessages 
	: TdsStatWithPoint, 
	IMLoadAst
{
	/// <summary>
	/// Route, Messages and ToFileOrEchoOptions are all checked by MemberValidation; only point is
	/// optional.
	/// </summary>
	public readonly TdsKeyword Route;
	public readonly TdsKeyword Messages;
	public readonly Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> ToFileOrEchoOptions;
	public const string NodeName = "MLRouteMessages";
	private static NodeFactory factory;
#region validation methods
/// <summary>
/// Checks route, then messages, then the choice's Value, and throws ArgumentNullException naming
/// the first missing member. A choice whose Value is null is therefore rejected; returning true
/// lets the check run inside constructor initializers.
/// </summary>
[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdsKeyword route,
		TdsKeyword messages,
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions)
	{
		var invalidMember = route == null? "Route" :
			messages == null? "Messages" :
			toFileOrEchoOptions.Value == null? "ToFileOrEchoOptions" :
			null;
		if(invalidMember != null)
			throw new System.ArgumentNullException(invalidMember, "TdsMLRouteMessages must not contain null members.");
		return true;
	}
#endregion
#region constructors

/// <summary>
/// MemberValidation throws or returns true, so point is always passed through; the 0 picks the
/// field-assigning overload.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdsMLRouteMessages(Option<TdsOperator> point, TdsKeyword route, TdsKeyword messages, Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions) : this(MemberValidation(route, messages, toFileOrEchoOptions) ? point : default, route, messages, toFileOrEchoOptions, 0) { }

[ExcludeFromCodeCoverage]
internal TdsMLRouteMessages(Option<TdsOperator> point, TdsKeyword route, TdsKeyword messages, Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(route, messages, toFileOrEchoOptions) ? point : default, route, messages, toFileOrEchoOptions) { }

/// <summary>
/// __filler only separates this signature from the validating constructor; CreateObject calls it,
/// so deserialization does not revalidate.
/// </summary>
[ExcludeFromCodeCoverage]
	protected TdsMLRouteMessages(Option<TdsOperator> point,
		TdsKeyword route,
		TdsKeyword messages,
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions, int __filler)
		: base(point, 0)
	{
		this.Route = route;
		this.Messages = messages;
		this.ToFileOrEchoOptions = toFileOrEchoOptions;
	}

[ExcludeFromCodeCoverage]
	protected TdsMLRouteMessages(ref LocationInfo locationInfo,
		Option<TdsOperator> point,
		TdsKeyword route,
		TdsKeyword messages,
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions)
		: base(ref locationInfo, point)
	{
		this.Route = route;
		this.Messages = messages;
		this.ToFileOrEchoOptions = toFileOrEchoOptions;
	}

[ExcludeFromCodeCoverage]
	protected TdsMLRouteMessages(ref LocationInfo locationInfo,
		bool isError)
		: base(ref locationInfo, isError)
	{
	}

[ExcludeFromCodeCoverage]
	protected internal TdsMLRouteMessages(Sequence<PlainAtom> text)
		: base(text)
	{
	}

/// <summary>
/// Builds an error node from a location: isError is passed as true and no child fields are set.
/// </summary>
[ExcludeFromCodeCoverage]
	protected internal TdsMLRouteMessages(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

[ExcludeFromCodeCoverage]
	protected TdsMLRouteMessages(PlainAtom node) : base(node)
	{
	}


#endregion

[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdsConstants.MLRouteMessages; } }

	/// <summary>Gets the slot element at the provided index.</summary>
	/// <remarks>A elements value can either be an IAst reference or an ImmutableArray reference.    
	/// Slot 0 == SimpleProperty point,     
	/// 1 == Syntax route,     
	/// 2 == Syntax messages,     
	/// 3 == Choice toFileOrEchoOptions.</remarks>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Four slots, matching SlotCount; the choice fills the slot itself with whichever
		// alternative it holds.
		switch(index)
		{
		case 0: return Point.Fill(ref slot);
		case 1: return slot.Fill(Route);
		case 2: return slot.Fill(Messages);
		case 3: return ToFileOrEchoOptions.Fill(ref slot);
		// Indices outside 0 to 3 throw.
		default: throw new System.ArgumentException("Index out of bounds");
		}
	}

[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

	#region NodeBehaviour
	
[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<TdsMLRouteMessages, Builder>
	{
		protected override TdsMLRouteMessages CreateErrorNode(ref LocationInfo location)
		{ return new TdsMLRouteMessages(ref location); }
		protected override TdsMLRouteMessages CreateErrorNode(Sequence<PlainAtom> text)
		{ return new TdsMLRouteMessages(text); }
		public override Builder CreateBuilder(TdsMLRouteMessages node) { return new Builder(node); }
	}

[ExcludeFromCodeCoverage]
	public static Factory<TdsMLRouteMessages, Builder> Factory
	{
		// Created by the first caller and reused after that.
		get { return factory ?? (factory = new NodeFactory()); }
	}

[ExcludeFromCodeCoverage]
	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
	{
		// Only the point operator changes; Route, Messages and the options are kept.
		return Copy(point: point, trackerTokenSource: trackerTokenSource);
	}
	#endregion

#region copy
[ExcludeFromCodeCoverage]
public TdsMLRouteMessages Copy
	(bool? point = null,
	 Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions = default(Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions>),
	 ICopyTrackerTokenSource trackerTokenSource = null)
{
	// Point follows the rule true adds, false removes, null keeps. A passed choice whose Kind is
	// None keeps the current options, and any other choice replaces them; Route and Messages are
	// always reused.
	var newNode = TdsEmit.Instance.CreateMLRouteMessages((point == true? Operator.Point :
		point == false? Option.Empty : Point), Route, Messages,
		toFileOrEchoOptions.Kind == ChoiceKind.None? ToFileOrEchoOptions : toFileOrEchoOptions);
	TrackCopy(newNode, trackerTokenSource);
	return newNode;
}
#endregion copy

#region replace
[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Applies the context to each child in slot order and emits a new node.
		return TdsEmit.Instance.CreateMLRouteMessages(
			ctx.Apply(Point),
			ctx.Apply(Route),
			ctx.Apply(Messages),
			ctx.Apply<TdsMLToFileEchoOptions, TdsMLEchoOptions>(ToFileOrEchoOptions));
	}
#endregion

#region Serialization
	#region static read
/// <summary>
/// Exported for MEF discovery as ISerializerDelegate; Key returns this class's uniqueKey.
/// </summary>
[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdsMLRouteMessages>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdsMLRouteMessages node, SerializerContext ctx)
		{
			// Must stay in step with the read order in CreateObject.
			node.Point.Serialize(ctx);
			ctx.Write(node.Route);
			ctx.Write(node.Messages);
			node.ToFileOrEchoOptions.Serialize(ctx);
		}

		protected override TdsMLRouteMessages CreateObject(SerializerContext ctx)
		{
			// Locals fix the read order of the first three members before the choice is read in
			// the argument list.
			var point = Option<TdsOperator>.Read(ctx);
			var route = (TdsKeyword)ctx.Read();
			var messages = (TdsKeyword)ctx.Read();
			return new TdsMLRouteMessages(
				point,
				route,
				messages,
				Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions>.Read(ctx), 0);
		}
	}

	private const long uniqueKey = 639276723739048816;
	#endregion
#endregion Serialization
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdsMLRouteMessages>
	{
		/// <summary>
		/// Point is set to true only when the origin has one, and the choice is copied as is; with
		/// no origin, fields keep their defaults.
		/// </summary>
		public Builder(TdsMLRouteMessages origin = null)
			: base(origin)
		{
			if(origin == null)
				return;
			if(origin.Point.HasValue)
				this.point = origin.Point.HasValue;
			this.toFileOrEchoOptions = origin.ToFileOrEchoOptions;
		}

		public override int TypeId { get { return TdsConstants.MLRouteMessages; } }

		public bool? Point
		{
			get { return point; }
			set { point = value; SetModified(); }
		}
		bool? point;

		public ChoiceBuilder<TdsMLToFileEchoOptions, TdsMLEchoOptions> ToFileOrEchoOptionsBuilder
		{
			// Created on first access from the current choice.
			get { return toFileOrEchoOptionsBuilder ?? (toFileOrEchoOptionsBuilder = CreateChoiceBuilder<TdsMLToFileEchoOptions, TdsMLEchoOptions>(toFileOrEchoOptions)); }
		}


		/// <exception cref="System.ArgumentNullException">Value is null.</exception>
		public Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> ToFileOrEchoOptions
		{
			get { return toFileOrEchoOptions; }
			set
			{
				// A null Value is rejected only when there is no origin, because a new node
				// requires this member; with an origin it is accepted.
				if(this.Origin == null && value.Value == null)
					throw new System.ArgumentNullException("value", "ToFileOrEchoOptions value can't be null.");
				toFileOrEchoOptions = value;
				// Clearing the builder makes the assigned choice the one BuildImpl uses.
				SetModified(); toFileOrEchoOptionsBuilder = null;
			}
		}
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions;
		ChoiceBuilder<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptionsBuilder;

		protected override TdsMLRouteMessages BuildImpl()
		{
			// If a choice builder exists, its result is built and also stored back into
			// toFileOrEchoOptions; otherwise the stored choice is passed to Copy.
			if(Origin != null)
				return Origin.Copy(
					point: point,
				toFileOrEchoOptions: toFileOrEchoOptionsBuilder == null? toFileOrEchoOptions : (toFileOrEchoOptions = toFileOrEchoOptionsBuilder.Build()),
				trackerTokenSource: CopyTrackerToken);
			// Without an origin a new node is emitted, and an ArgumentNullException becomes the
			// builder's missing-member exception.
			try {
				return TdsEmit.Instance.MLRouteMessages(
					toFileOrEchoOptions: toFileOrEchoOptionsBuilder == null? toFileOrEchoOptions : (toFileOrEchoOptions = toFileOrEchoOptionsBuilder.Build()),
					point: point,
					comments: Comments);
			} catch(System.ArgumentNullException nullArg) {
				throw GetMissingMemberException(nullArg);
			}
		}
	}

}
#endregion Miberia.T12Data.Script.Ast.TdsMLRouteMessages (ANTLR verbmulti reference implementation).cs
}
