using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Oracle plql iteration control grammar rule with grammar symbol PlQualIterationCtl.
/// Backus-Naur Form: PlQualIterationCtl → non-portable
/// <para>Example: Oracle plql loop control for REVERSE, a FORALL loop control WHILE/UNTIL predicte clause.
/// </para>
/// </summary>
public partial class OraPlQualIterationCtl : SqlCompound
{
	/// <summary>
	/// Optional REVERSE keyword.
	/// </summary>
	public readonly Option<SqlKeyword> Reverse;
	/// <summary>
	/// The iteration control.
	/// </summary>
	public readonly OraPlIterationControl IterationControl;
	/// <summary>
	/// Optional WHILE predicate clause.
	/// </summary>
	public readonly Option<OraPlPredClauseSeqWhile> PredClauseWhile;
	/// <summary>
	/// Optional WHEN predicate clause.
	/// </summary>
	public readonly Option<OraPlPredClauseSeqWhen> PredClauseWhen;
	/// <summary>
	/// The component name assigned to nodes of type PlQualIterationCtl used in serialization     
	/// and GetSlot method.
	/// </summary>
	public const string NodeName = "PlQualIterationCtl";
	/// <summary>
	/// Token that ensures the language services are initialized before any node is created.
	/// </summary>
	private static readonly Zenletia.Common.Nil InitToken;
	/// <summary>   
	/// A ICompoundFactory to build objects of this node type. 
	/// </summary>
	private static NodeFactory factory;
	/// <summary>
	/// Static constructor.
	/// </summary>
	static OraPlQualIterationCtl()
	{
		// Reading the language services token here forces their static initialization before any
		// node of this type can exist.
		InitToken = OraLanguageServices.InitToken;
	}
	/// <summary>
	/// Component constructor.
	/// </summary>
	/// <param name="reverse">A SqlKeyword optional value</param>
	/// <param name="iterationControl">An OraPlIterationControl value</param>
	/// <param name="predClauseWhile">A OraPlPredClauseSeqWhile optional value</param>
	/// <param name="predClauseWhen">A OraPlPredClauseSeqWhen optional value</param>
	/// <param name="__filler">filler to separate signature from code compiled in all supported frameworks</param>
	[ExcludeFromCodeCoverage]
	internal OraPlQualIterationCtl(Option<SqlKeyword> reverse, OraPlIterationControl iterationControl, Option<OraPlPredClauseSeqWhile> predClauseWhile, Option<OraPlPredClauseSeqWhen> predClauseWhen) : this(reverse, iterationControl, predClauseWhile, predClauseWhen, 0) { }

	[ExcludeFromCodeCoverage]
	internal OraPlQualIterationCtl(Option<SqlKeyword> reverse, OraPlIterationControl iterationControl, Option<OraPlPredClauseSeqWhile> predClauseWhile, Option<OraPlPredClauseSeqWhen> predClauseWhen, ref LocationInfo locationInfo) : this(ref locationInfo, reverse, iterationControl, predClauseWhile, predClauseWhen) { }

	[ExcludeFromCodeCoverage]
	protected OraPlQualIterationCtl(Option<SqlKeyword> reverse, OraPlIterationControl iterationControl, Option<OraPlPredClauseSeqWhile> predClauseWhile, Option<OraPlPredClauseSeqWhen> predClauseWhen, int __filler) : base(0)
	{
		// Discarding InitToken still touches the static field, which guarantees the static
		// constructor has run before this node is built.
		_ = InitToken;
		this.Reverse = reverse;
		this.IterationControl= iterationControl;
		this.PredClauseWhile= predClauseWhile;
		this.PredClauseWhen= predClauseWhen;

	}
	/// <summary>
	/// Component constructor with LocationInfo
	/// </summary>
	/// <param name="locationInfo">Node location descriptor object</param>
	/// <param name="reverse">A SqlKeyword optional value</param>
	/// <param name="iterationControl">An OraPlIterationControl value</param>
	/// <param name="predClauseWhile">A OraPlPredClauseSeqWhile optional value</param>
	/// <param name="predClauseWhen">A OraPlPredClauseSeqWhen optional value</param>
	[ExcludeFromCodeCoverage]
	protected OraPlQualIterationCtl(ref LocationInfo locationInfo, Option<SqlKeyword> reverse, OraPlIterationControl iterationControl, Option<OraPlPredClauseSeqWhile> predClauseWhile, Option<OraPlPredClauseSeqWhen> predClauseWhen) : base(ref locationInfo, false)
	{
		// Touches the static token so the language services are initialized on this construction
		// path as well.
		_ = InitToken;
		this.Reverse = reverse;
		this.IterationControl= iterationControl;
		this.PredClauseWhile= predClauseWhile;
		this.PredClauseWhen= predClauseWhen;

	}
	/// <summary>
	/// Component constructor with LocationInfo and explicit error node mark.
	/// </summary> 
	/// <param name="locationInfo">Node location descriptor object</param>
	/// <param name="isError">Explicit error node mark.</param>
	[ExcludeFromCodeCoverage]
	protected OraPlQualIterationCtl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		// Error nodes also touch the static token, so even a failed parse sets up the language
		// services first.
		_ = InitToken;
	}
	/// <summary>
	/// OraPlQualIterationCtl text as potentially unknown tokens constructor
	/// </summary>
	/// <param name="text">Sequence of tokens representing not understood text</param>
	[ExcludeFromCodeCoverage]
	protected internal OraPlQualIterationCtl(Sequence<PlainAtom> text) : base(text)
	{
		// The unknown-text path touches the static token too.
		_ = InitToken;
	}
	/// <summary>
	/// OraPlQualIterationCtl error node constructor
	/// </summary>
	/// <param name="locationInfo">Node location descriptor object</param>
	[ExcludeFromCodeCoverage]
	protected internal OraPlQualIterationCtl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		// The location-only error path touches the static token too.
		_ = InitToken;
	}	
	/// <summary>
	/// OraPlQualIterationCtl error node constructor
	/// </summary>
	/// <param name="node">Single token representing not understood text</param>
	[ExcludeFromCodeCoverage]
	protected OraPlQualIterationCtl(PlainAtom node) : base(node)
	{
		// The single-token error path touches the static token too.
		_ = InitToken;
	}

	/// <summary>
	/// Gets eney type for this node, corresponding to generator nonterminal mark
	/// using the OraConstants enumeration of values.
	/// </summary>  
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlQualIterationCtl;
	/// <summary>
	/// Returns an IAstNode indicating the node in the corresponding reference. 
	/// 0 => Reverse referred as Reverse
	/// 1 => IterationControl referred as IterationControl
	/// 2 => PredClauseWhile referred as PredClauseWhile
	/// 3 => PredClauseWhen referred as PredClauseWhen
	/// </summary>
	/// <param name="index">Index escalar of a node reference.</param>
	/// <returns>The proper IAstNode indicated by the index.</returns>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot indexes follow the order of the fields and of the serialized stream: 0 Reverse, 1
		// IterationControl, 2 PredClauseWhile, 3 PredClauseWhen. SlotCount must stay 4 to match.
		switch(index)
		{
			case 0: //Reverse
				// Optional members fill the slot through their Option, so an absent keyword or
				// clause is handled by Option itself.
				return Reverse.Fill(ref slot);
			case 1: //IterationControl
				// IterationControl is required, so it fills the slot directly.
				return slot.Fill(IterationControl);
			case 2: //PredClauseWhile
				return PredClauseWhile.Fill(ref slot);
			case 3: //PredClauseWhen
				return PredClauseWhen.Fill(ref slot);
			default:
				// Any index outside 0 to 3 is a caller error, not an empty slot.
				throw new ArgumentException("Index out of bounds");
		}
	}

 	/// <summary>
	/// Property indicating the number of references to other nodes or sequences
	/// of nodes, that are contained in this node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

#region Node Factory
	/// <summary>
	/// The factory creates error nodes for the parser and builders for copies. Builders are created
	/// with the node as origin, so a build becomes a copy.
	/// </summary>
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlQualIterationCtl, Builder>
    {
		/// <summary>
		/// Creates error node in case of parsing cannot create valid nodes.
		/// </summary>
		/// <param name="location">A location info object.</param>
		/// <returns>An error node</returns>
        protected override OraPlQualIterationCtl CreateErrorNode(ref LocationInfo location)
        {
            // The location-only constructor passes isError true to the base, marking this as an
            // error node.
            return new OraPlQualIterationCtl(ref location);
        }
		/// <summary>
		/// Creates error node from parsing text.
		/// </summary>
		/// <param name="location">A text sequence collected during a parsing error.</param>
		/// <returns>An error node.</returns>
        protected override OraPlQualIterationCtl CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlQualIterationCtl(text);
        }
		/// <summary>
		/// Creates a builder object to create build instructions for new copies of this node type.
		/// </summary>
		/// <param name="node">The original node to copy.</param>
		/// <returns></returns>
        public override Builder CreateBuilder(OraPlQualIterationCtl node)
        {
            return new Builder(node);
        }
	}
#endregion

#region Serialization

	/// <summary>
	/// An internal class in charge of serialization and deserialization or this node type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<OraPlQualIterationCtl>
	{
		/// <summary>
		/// A unique serialization key further used as the TypeId for this class.
		/// </summary>
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// The serialization writing for this structure or field member.
		/// </summary>
		/// <param name="node">The node to be serialized.</param>
		/// <param name="ctx">The serialization context.</param>
		protected override void WriteChildren(OraPlQualIterationCtl node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The write order must match the read order in CreateObject exactly: Reverse,
			// IterationControl, While, When. Reordering either side corrupts deserialization.
			node.Reverse.Serialize(ctx);
			// The required member is written as a plain node, not through an Option.
			ctx.Write(node.IterationControl);
			node.PredClauseWhile.Serialize(ctx);
			node.PredClauseWhen.Serialize(ctx);
		}
		/// <summary>
		/// The deserialization process for this node type. Creates new objects of this node type
		/// populating all its members.
		/// </summary>
		/// <param name="ctx">An deserializaion context, stream source that is being processed.</param>
		/// <returns>A new node of this class created from the deserialized members.</returns>
		protected override OraPlQualIterationCtl CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The trailing 0 selects the filler constructor that takes no LocationInfo. This path
			// does not go through the emit factory, so no null check is applied here.
			return new OraPlQualIterationCtl(Option<SqlKeyword>.Read(ctx), (OraPlIterationControl)ctx.Read(), Option<OraPlPredClauseSeqWhile>.Read(ctx), Option<OraPlPredClauseSeqWhen>.Read(ctx), 0);
		}
	}
#endregion

#region Factory Extensions

    /// <summary>
    /// Lazy creation without locking. Two threads racing can each create a NodeFactory, and the
    /// last one assigned wins. This is harmless only while NodeFactory holds no state.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlQualIterationCtl, Builder> Factory
    {
        get
        {
            // The factory is created on first access and cached in the static field.
            return factory ?? (factory = new NodeFactory());
        }
    }
#endregion


#region Metadata
 /// <summary>
 /// An internal member that contains unique serialization key associated with this type.
 /// </summary>
private const long uniqueKey = 639276723780532194L;
#endregion

#region Copy

	/// <summary>
	/// This is the immutable copy method. The copy method in charge 
	/// of creating a new node from the original node with  an altered 
	/// member, leaving the original node unchanged. Consequently, 
	/// a graph containing the original node will remain unchanged. Only the altered 
	/// branch from the original copied node and new ancestors will be different.
	/// </summary>
	/// <param name="reverse">Alters member Reverse of original node copy.</param>
	/// <param name="iterationControl">Alters member IterationControl of original node copy.</param>
	/// <param name="predClauseWhile">Alters member PredClauseWhile of original node copy.</param>
	/// <param name="predClauseWhen">Alters member PredClauseWhen of original node copy.</param>
	/// <param name="trackerTokenSource">An optional tracking object in charge of transfering 
	/// tracking information to the copy destination.</param>
	/// <returns>A copy of the original node with one or many members altered.</returns>
	[ExcludeFromCodeCoverage]
	public OraPlQualIterationCtl Copy(bool? reverse=null, OraPlIterationControl iterationControl=null, Option<OraPlPredClauseSeqWhile>? predClauseWhile=null, Option<OraPlPredClauseSeqWhen>? predClauseWhen=null, ICopyTrackerTokenSource trackerTokenSource=null)
	{
		// Reverse is a tri-state flag. null keeps the current Reverse, true creates the REVERSE
		// keyword, and false clears it. A null iterationControl keeps the current one. The clause
		// Options are nullable, so passing Option.Empty explicitly removes a clause, while null
		// keeps it.
		OraPlQualIterationCtl copy = OraEmit.Instance.CreatePlQualIterationCtl(reverse.HasValue? reverse.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Reverse : Option.Empty:Reverse, iterationControl ?? this.IterationControl, predClauseWhile.HasValue? predClauseWhile.Value : this.PredClauseWhile, predClauseWhen.HasValue? predClauseWhen.Value : this.PredClauseWhen);
		// Tracking lets callers map the original node to this copy.
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

#endregion


	/// <summary>
	/// Implements the deep copy functionality when doing Replace method. Each class that implements this
	/// abstract class must reconstruct its references by appliying the deep copy or replacement, according to the ReplacerContext type passed in.
	/// </summary>
	/// <param name="ctx">A context object that hold the replacement functionality to copy references as the tree is
	/// been traversed.</param>
	/// <returns>A new tree with the updated references.</returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Every member goes through the context, so replacements anywhere below this node produce
		// a new node rather than mutating this one.
		return OraEmit.Instance.CreatePlQualIterationCtl(ctx.Apply(this.Reverse), ctx.Apply(this.IterationControl), ctx.Apply(this.PredClauseWhile), ctx.Apply(this.PredClauseWhen));
	}
    
    /// <summary>
    /// Ties this node to the shared Oracle language services instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return OraLanguageServices.Instance; } }    
    
/// <summary>
/// This class provides a fast and immutable way to modify 
/// a existent node parsed from the source code model or created using factories and builders.
/// Builder classes allow the library to manipulate the entire
/// sintax tree structure out of the box providing a simple and
/// powerfull way to generate and query the AST.
/// </summary>
        [ExcludeFromCodeCoverage]     
   		public class Builder : CompoundBuilder<OraPlQualIterationCtl>
    	{
    		/// <summary>
    		/// Tri-state flag: null means Reverse is left unchanged on a copy. It holds true only
    		/// when the origin had the keyword.
    		/// </summary>
    		private bool? reverse;  
    		/// <summary>
    		/// Each Member holds either a direct value or a nested builder.
    		/// </summary>
    		private BaseBuilder.Member<OraPlIterationControl> iterationControl;  
    		private BaseBuilder.Member<OraPlPredClauseSeqWhile> predClauseWhile;  
    		private BaseBuilder.Member<OraPlPredClauseSeqWhen> predClauseWhen;  

    		/// <summary>
    		/// Node session registration constructor
    		/// </summary>
    		/// <param name="origin">An optional registered copy on the original node.</param>
			public Builder(OraPlQualIterationCtl origin=null) : base(origin)
			{
				if(origin != null)
				{
					// When the origin has no REVERSE, the flag stays null. On a copy, null keeps
					// the origin's absent keyword, which has the same effect as false.
					if(origin.Reverse.HasValue)
					{
						// HasValue is already true inside this branch, so this stores true.
						reverse = origin.Reverse.HasValue;;
					}
					// The required member is always copied from the origin.
					iterationControl.Value = origin.IterationControl;
					// Absent clauses leave their Member empty, so a build sends an empty Option to
					// Copy.
					if(origin.PredClauseWhile.HasValue)
					{
						predClauseWhile.Value = origin.PredClauseWhile.Value;;
					}
					if(origin.PredClauseWhen.HasValue)
					{
						predClauseWhen.Value = origin.PredClauseWhen.Value;;
					}
				}
			}
    		
    		/// <summary>
    		/// Gets the current type Id of this builder.
    		/// </summary>
    		public override int TypeId { get { return OraConstants.PlQualIterationCtl;  } }
    		/// <summary>
    		/// Registers builder's registration when Reverse slot is assigned.
    		/// </summary>
    		public bool? Reverse { get { return reverse;  } set{ reverse = value; SetModified(); } }

    		/// <summary>
    		/// Rejects null at assignment so a missing iteration control surfaces here rather than
    		/// at build time.
    		/// </summary>
    		public OraPlIterationControl IterationControl { get { return iterationControl.Value; } set { iterationControl.SetValue(value ?? throw new ArgumentNullException("value", "IterationControl value can't be null."), this); } }
    		/// <summary>
    		/// Returns a nested builder for the iteration control slot, so the child can be edited
    		/// in place. It is built along with this builder.
    		/// </summary>
    		public TBuilder GetIterationControlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlIterationControl where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<OraPlIterationControl, TNode, TBuilder>(factory, ref iterationControl); }
    		/// <summary>
    		/// Attaches an existing builder to the slot. The cast relies on the builder also
    		/// implementing the base node type.
    		/// </summary>
    		public void SetIterationControlBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlIterationControl { iterationControl.SetBuilder((IAstBuilder<OraPlIterationControl>)builder, this); }
    		/// <summary>
    		/// Exposes the slot by reference so generic tooling can read or replace it.
    		/// </summary>
    		public MemberProxy<OraPlIterationControl> GetIterationControlSlot() { return CreateMemberProxy<Builder, OraPlIterationControl>(this, member => ref member.iterationControl); }

    		/// <summary>
    		/// The While clause is optional, so null is accepted and means no clause.
    		/// </summary>
    		public OraPlPredClauseSeqWhile PredClauseWhile { get { return predClauseWhile.Value; } set { predClauseWhile.SetValue(value, this); } }
    		public TBuilder GetPredClauseWhileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlPredClauseSeqWhile where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<OraPlPredClauseSeqWhile, TNode, TBuilder>(factory, ref predClauseWhile); }
    		public void SetPredClauseWhileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlPredClauseSeqWhile { predClauseWhile.SetBuilder((IAstBuilder<OraPlPredClauseSeqWhile>)builder, this); }
    		public MemberProxy<OraPlPredClauseSeqWhile> GetPredClauseWhileSlot() { return CreateMemberProxy<Builder, OraPlPredClauseSeqWhile>(this, member => ref member.predClauseWhile); }

    		/// <summary>
    		/// The When clause is optional, so null is accepted and means no clause.
    		/// </summary>
    		public OraPlPredClauseSeqWhen PredClauseWhen { get { return predClauseWhen.Value; } set { predClauseWhen.SetValue(value, this); } }
    		public TBuilder GetPredClauseWhenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlPredClauseSeqWhen where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<OraPlPredClauseSeqWhen, TNode, TBuilder>(factory, ref predClauseWhen); }
    		public void SetPredClauseWhenBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlPredClauseSeqWhen { predClauseWhen.SetBuilder((IAstBuilder<OraPlPredClauseSeqWhen>)builder, this); }
    		public MemberProxy<OraPlPredClauseSeqWhen> GetPredClauseWhenSlot() { return CreateMemberProxy<Builder, OraPlPredClauseSeqWhen>(this, member => ref member.predClauseWhen); }


			/// <summary>
			/// This method invokes the proper factory processes to instantiate
			/// the current node. If the node was registered as a copy (see node constructor), 
			/// the creation of the object, it will be equivalent to invoke the copy method 
			/// with all properities registered on this builder.
			/// </summary>
			/// <returns>A new node.</returns>
			[ExcludeFromCodeCoverage]
		   	protected override OraPlQualIterationCtl BuildImpl()
		   	{
		   		// With an origin, the build becomes a copy: unchanged members come from the origin
		   		// and tracking is carried forward.
		   		if(Origin!=null)
		   		{
		   			// The clause values are wrapped with Option.New, which passes a concrete
		   			// Option to Copy rather than null. An unset clause therefore replaces the
		   			// origin's clause with whatever the Member holds, not "keep the original".
		   			return Origin.Copy(reverse, iterationControl.GetValue(), Option.New(predClauseWhile.Builder?.Build() ?? predClauseWhile.Value), Option.New(predClauseWhen.Builder?.Build() ?? predClauseWhen.Value), CopyTrackerToken);
		   		}
		   		// Without an origin, the node is created from scratch through the emit factory,
		   		// which also receives any attached comments.
		   		try
		   		{
		   			return OraEmit.Instance.PlQualIterationCtl(iterationControl.GetValue(), reverse, predClauseWhile.Builder?.Build() ?? predClauseWhile.Value, predClauseWhen.Builder?.Build() ?? predClauseWhen.Value, Comments);
		   		}
		   		catch(ArgumentNullException  e)
		   		{
		   			// A null required member raised by the factory is turned into the builder's
		   			// missing-member error.
		   			throw GetMissingMemberException(e);
		   		}
		   	}
		}

	}
/// <summary>
/// PLiteration control when repeat expression
/// 
/// <para>Example: Oracle plql repeat expression</para>
/// [[ label_name ]] repeat_expression
/// <para>
/// The repeat_expression is evaluated before each repetition or calculation and
/// as a group only once.</para>
/// Backus-Naur Form: PlRepeatExpr → [ REPEAT ] Expr 
/// </summary>
public partial class OraPlRepeatExpr : OraPlIterationControl
{
	/// <summary>
	/// Optional REPEAT keyword.
	/// </summary>
	public readonly Option<SqlKeyword> Repeat;
	/// <summary>
	/// The repeated expression.
	/// </summary>
	public readonly SqlExpr Expr;
	/// <summary>
	/// The component name assigned to nodes of type PlRepeatExpr used in serialization     
	/// and GetSlot method.
	/// </summary>
	public const string NodeName = "PlRepeatExpr";
	/// <summary>   
	/// A ICompoundFactory to build objects of this node type. 
	/// </summary>
	private static NodeFactory factory;
	/// <summary>
	/// Component constructor.
	/// </summary>
	/// <param name="repeat">A SqlKeyword optional value</param>
	/// <param name="expr">An SqlExpr value</param>
	/// <param name="__filler">filler to separate signature from code compiled in all supported frameworks</param>
	[ExcludeFromCodeCoverage]
	internal OraPlRepeatExpr(Option<SqlKeyword> repeat, SqlExpr expr) : this(repeat, expr, 0) { }

	[ExcludeFromCodeCoverage]
	internal OraPlRepeatExpr(Option<SqlKeyword> repeat, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, repeat, expr) { }

	[ExcludeFromCodeCoverage]
	protected OraPlRepeatExpr(Option<SqlKeyword> repeat, SqlExpr expr, int __filler) : base(0)
	{
		this.Repeat = repeat;
		this.Expr= expr;

	}
	/// <summary>
	/// Component constructor with LocationInfo
	/// </summary>
	/// <param name="locationInfo">Node location descriptor object</param>
	/// <param name="repeat">A SqlKeyword optional value</param>
	/// <param name="expr">An SqlExpr value</param>
	[ExcludeFromCodeCoverage]
	protected OraPlRepeatExpr(ref LocationInfo locationInfo, Option<SqlKeyword> repeat, SqlExpr expr) : base(ref locationInfo, false)
	{
		this.Repeat = repeat;
		this.Expr= expr;

	}
	/// <summary>
	/// Component constructor with LocationInfo and explicit error node mark.
	/// </summary> 
	/// <param name="locationInfo">Node location descriptor object</param>
	/// <param name="isError">Explicit error node mark.</param>
	[ExcludeFromCodeCoverage]
	protected OraPlRepeatExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}
	/// <summary>
	/// OraPlRepeatExpr text as potentially unknown tokens constructor
	/// </summary>
	/// <param name="text">Sequence of tokens representing not understood text</param>
	[ExcludeFromCodeCoverage]
	protected internal OraPlRepeatExpr(Sequence<PlainAtom> text) : base(text)
	{
	}
	/// <summary>
	/// OraPlRepeatExpr error node constructor
	/// </summary>
	/// <param name="locationInfo">Node location descriptor object</param>
	[ExcludeFromCodeCoverage]
	protected internal OraPlRepeatExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}	
	/// <summary>
	/// OraPlRepeatExpr error node constructor
	/// </summary>
	/// <param name="node">Single token representing not understood text</param>
	[ExcludeFromCodeCoverage]
	protected OraPlRepeatExpr(PlainAtom node) : base(node)
	{
	}

	/// <summary>
	/// Gets eney type for this node, corresponding to generator nonterminal mark
	/// using the OraConstants enumeration of values.
	/// </summary>  
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlRepeatExpr;
	/// <summary>
	/// Returns an IAstNode indicating the node in the corresponding reference. 
	/// 0 => Repeat referred as Repeat
	/// 1 => Expr referred as Expr
	/// </summary>
	/// <param name="index">Index escalar of a node reference.</param>
	/// <returns>The proper IAstNode indicated by the index.</returns>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot 0 is the optional REPEAT keyword and slot 1 is the expression. SlotCount must stay
		// 2.
		switch(index)
		{
			case 0: //Repeat
				return Repeat.Fill(ref slot);
			case 1: //Expr
				return slot.Fill(Expr);
			default:
				// Indexes other than 0 and 1 are rejected.
				throw new ArgumentException("Index out of bounds");
		}
	}

 	/// <summary>
	/// Property indicating the number of references to other nodes or sequences
	/// of nodes, that are contained in this node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

#region Node Factory
	/// <summary>
	/// This factory is the counterpart of the iteration control factory: it creates error nodes and
	/// builders seeded from an existing node.
	/// </summary>
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlRepeatExpr, Builder>
    {
		/// <summary>
		/// Creates error node in case of parsing cannot create valid nodes.
		/// </summary>
		/// <param name="location">A location info object.</param>
		/// <returns>An error node</returns>
        protected override OraPlRepeatExpr CreateErrorNode(ref LocationInfo location)
        {
            // This constructor marks the node as an error through the base isError flag.
            return new OraPlRepeatExpr(ref location);
        }
		/// <summary>
		/// Creates error node from parsing text.
		/// </summary>
		/// <param name="location">A text sequence collected during a parsing error.</param>
		/// <returns>An error node.</returns>
        protected override OraPlRepeatExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlRepeatExpr(text);
        }
		/// <summary>
		/// Creates a builder object to create build instructions for new copies of this node type.
		/// </summary>
		/// <param name="node">The original node to copy.</param>
		/// <returns></returns>
        public override Builder CreateBuilder(OraPlRepeatExpr node)
        {
            return new Builder(node);
        }
	}
#endregion

#region Serialization

	/// <summary>
	/// An internal class in charge of serialization and deserialization or this node type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<OraPlRepeatExpr>
	{
		/// <summary>
		/// A unique serialization key further used as the TypeId for this class.
		/// </summary>
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// The serialization writing for this structure or field member.
		/// </summary>
		/// <param name="node">The node to be serialized.</param>
		/// <param name="ctx">The serialization context.</param>
		protected override void WriteChildren(OraPlRepeatExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The write order, keyword then expression, must mirror CreateObject.
			node.Repeat.Serialize(ctx);
			ctx.Write(node.Expr);
		}
		/// <summary>
		/// The deserialization process for this node type. Creates new objects of this node type
		/// populating all its members.
		/// </summary>
		/// <param name="ctx">An deserializaion context, stream source that is being processed.</param>
		/// <returns>A new node of this class created from the deserialized members.</returns>
		protected override OraPlRepeatExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Uses the filler constructor with no location and no null check, in the same order as
			// WriteChildren.
			return new OraPlRepeatExpr(Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
		}
	}
#endregion

#region Factory Extensions

    /// <summary>
    /// Lazily created without locking, like the other factory. A race is harmless only while
    /// NodeFactory holds no state.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlRepeatExpr, Builder> Factory
    {
        get
        {
            // The factory is created on first access and cached in the static field.
            return factory ?? (factory = new NodeFactory());
        }
    }
#endregion


#region Metadata
 /// <summary>
 /// An internal member that contains unique serialization key associated with this type.
 /// </summary>
private const long uniqueKey = 639276723780534665L;
#endregion

#region Copy

	/// <summary>
	/// This is the immutable copy method. The copy method in charge 
	/// of creating a new node from the original node with  an altered 
	/// member, leaving the original node unchanged. Consequently, 
	/// a graph containing the original node will remain unchanged. Only the altered 
	/// branch from the original copied node and new ancestors will be different.
	/// </summary>
	/// <param name="repeat">Alters member Repeat of original node copy.</param>
	/// <param name="expr">Alters member Expr of original node copy.</param>
	/// <param name="trackerTokenSource">An optional tracking object in charge of transfering 
	/// tracking information to the copy destination.</param>
	/// <returns>A copy of the original node with one or many members altered.</returns>
	[ExcludeFromCodeCoverage]
	public OraPlRepeatExpr Copy(bool? repeat=null, SqlExpr expr=null, ICopyTrackerTokenSource trackerTokenSource=null)
	{
		// repeat null keeps the current keyword, true creates the REPEAT keyword, and false drops
		// it. A null expr keeps the current expression.
		OraPlRepeatExpr copy = OraEmit.Instance.CreatePlRepeatExpr(repeat.HasValue? repeat.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Repeat : Option.Empty:Repeat, expr ?? this.Expr);
		// Records the link between this node and the copy so callers can map one to the other.
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

#endregion


	/// <summary>
	/// Implements the deep copy functionality when doing Replace method. Each class that implements this
	/// abstract class must reconstruct its references by appliying the deep copy or replacement, according to the ReplacerContext type passed in.
	/// </summary>
	/// <param name="ctx">A context object that hold the replacement functionality to copy references as the tree is
	/// been traversed.</param>
	/// <returns>A new tree with the updated references.</returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Rebuilds through the context so that replacements in Expr produce a new node.
		return OraEmit.Instance.CreatePlRepeatExpr(ctx.Apply(this.Repeat), ctx.Apply(this.Expr));
	}
        
/// <summary>
/// This class provides a fast and immutable way to modify 
/// a existent node parsed from the source code model or created using factories and builders.
/// Builder classes allow the library to manipulate the entire
/// sintax tree structure out of the box providing a simple and
/// powerfull way to generate and query the AST.
/// </summary>
        [ExcludeFromCodeCoverage]     
   		public class Builder : CompoundBuilder<OraPlRepeatExpr>
    	{
    		/// <summary>
    		/// Null means "leave Repeat as the origin has it". It is set to true only when the
    		/// origin had the keyword.
    		/// </summary>
    		private bool? repeat;  
    		private BaseBuilder.Member<SqlExpr> expr;  

    		/// <summary>
    		/// Node session registration constructor
    		/// </summary>
    		/// <param name="origin">An optional registered copy on the original node.</param>
			public Builder(OraPlRepeatExpr origin=null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.Repeat.HasValue)
					{
						// This branch only runs when HasValue is true, so this stores true.
						repeat = origin.Repeat.HasValue;;
					}
					// Expr is required, so it is always copied from the origin.
					expr.Value = origin.Expr;
				}
			}
    		
    		/// <summary>
    		/// Gets the current type Id of this builder.
    		/// </summary>
    		public override int TypeId { get { return OraConstants.PlRepeatExpr;  } }
    		/// <summary>
    		/// Registers builder's registration when Repeat slot is assigned.
    		/// </summary>
    		public bool? Repeat { get { return repeat;  } set{ repeat = value; SetModified(); } }

    		/// <summary>
    		/// Null is rejected at assignment so a missing expression fails immediately.
    		/// </summary>
    		public SqlExpr Expr { get { return expr.Value; } set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); } }
    		/// <summary>
    		/// Returns a nested builder for the expression slot. It is built along with this
    		/// builder.
    		/// </summary>
    		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr); }
    		/// <summary>
    		/// The cast relies on the supplied builder also implementing the SqlExpr builder
    		/// interface.
    		/// </summary>
    		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this); }
    		/// <summary>
    		/// Exposes the expression slot by reference for generic tooling.
    		/// </summary>
    		public MemberProxy<SqlExpr> GetExprSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.expr); }



			/// <summary>
			/// This method invokes the proper factory processes to instantiate
			/// the current node. If the node was registered as a copy (see node constructor), 
			/// the creation of the object, it will be equivalent to invoke the copy method 
			/// with all properities registered on this builder.
			/// </summary>
			/// <returns>A new node.</returns>
			[ExcludeFromCodeCoverage]
		   	protected override OraPlRepeatExpr BuildImpl()
		   	{
		   		// A builder created from a node builds through Copy, keeping unchanged members and
		   		// tracking.
		   		if(Origin!=null)
		   		{
		   			// expr.GetValue() gives either a directly set value or the result of a nested
		   			// builder.
		   			return Origin.Copy(repeat, expr.GetValue(), CopyTrackerToken);
		   		}
		   		// Without an origin, the node is created from scratch through the emit factory,
		   		// together with any attached comments.
		   		try
		   		{
		   			return OraEmit.Instance.PlRepeatExpr(expr.GetValue(), repeat, Comments);
		   		}
		   		catch(ArgumentNullException  e)
		   		{
		   			// A null expression reported by the factory is turned into the builder's
		   			// missing-member error.
		   			throw GetMissingMemberException(e);
		   		}
		   	}
		}

	}
}
