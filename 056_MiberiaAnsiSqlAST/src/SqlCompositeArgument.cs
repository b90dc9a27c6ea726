/*
 * Defines the AST node for an SQL argument made of a sequence of pre-arguments, an optional
 * central argument and a sequence of post-arguments, together with its factory, serializer and
 * builder. The node's fields are readonly, so Copy, Replace and the builder each produce a new
 * node through SqlEmit.Instance instead of changing an existing one. Tree walkers reach the three
 * children through GetSlot in a fixed order, and the serializer writes and reads them in that same
 * order. The builder either copies its origin node with the changed members or, with no origin,
 * creates a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlCompositeArgument: SqlArgumentBase
	{
		public readonly Sequence<ISqlPreArgument> PreArguments;
		/// <summary>
		/// Held as an Option, so unlike the two sequences it is not null-checked by
		/// MemberValidation and may be empty.
		/// </summary>
		public readonly Option<SqlArgumentBase> Argument;
		public readonly Sequence<ISqlPostArgument> PostArguments;
		new public const string NodeName = "CompositeArgument";
		
		protected internal override Precedence Precedence => Precedence.Unary;
		
		#region Constructor
		/// <summary>
		/// A constructor initializer cannot run statements first, so MemberValidation is called
		/// inside the conditional. It either throws or returns true, which passes preArguments
		/// through unchanged to the filler overload. The trailing 0 serves only to pick that
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlCompositeArgument(Sequence<ISqlPreArgument> preArguments, Option<SqlArgumentBase> argument, Sequence<ISqlPostArgument> postArguments) : this(MemberValidation(preArguments,postArguments)
		               ?  preArguments
		               :  null,argument,postArguments,
		               0)
		{    
		}
		
		/// <summary>
		/// Throws ArgumentNullException naming the first null sequence, checking PreArguments
		/// before PostArguments, so with both null the message names PreArguments. The optional
		/// argument is not checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(Sequence<ISqlPreArgument> preArguments, Sequence<ISqlPostArgument> postArguments)
		{
		    var memberName = preArguments == null ? "PreArguments" : postArguments == null ? "PostArguments" : null;
		    if(memberName != null)
		    {
		        throw new System.ArgumentNullException(memberName,typeof(SqlCompositeArgument).Name + " must not contain null members.");
		    }
		    return true;
		}
		
		/// <summary>
		/// Unvalidated overload: the extra int only gives it a signature distinct from the internal
		/// constructor. The serializer uses it to rebuild nodes without the null checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCompositeArgument(Sequence<ISqlPreArgument> preArguments, Option<SqlArgumentBase> argument, Sequence<ISqlPostArgument> postArguments, int __filler): base(0)
		{
			this.PreArguments = preArguments;
			this.Argument = argument;
			this.PostArguments = postArguments;
		}
		
		/// <summary>
		/// Uses the same validation trick as the location-free constructor, but forwards the
		/// location so the node carries its source position; the target constructor marks it as not
		/// an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlCompositeArgument(Sequence<ISqlPreArgument> preArguments, Option<SqlArgumentBase> argument, Sequence<ISqlPostArgument> postArguments, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(preArguments,postArguments)
		               ?  preArguments
		               :  null,argument,postArguments)
		{
			
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCompositeArgument(ref LocationInfo locationInfo, Sequence<ISqlPreArgument> preArguments, Option<SqlArgumentBase> argument, Sequence<ISqlPostArgument> postArguments): base(ref locationInfo, false)
		{
			this.PreArguments = preArguments;
			this.Argument = argument;
			this.PostArguments = postArguments;
		}
		
		/// <summary>
		/// Passes the error flag to the base; the three members are left unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCompositeArgument(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory when only the covered text is known; members
		/// are left unassigned, as in the location-only overload below, which forces isError to
		/// true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlCompositeArgument(Sequence<PlainAtom> text): base(text)
		{
			
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlCompositeArgument(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Wraps a single PlainAtom through the base; members are left unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCompositeArgument(PlainAtom node): base(node)
		{
		}
		
		#endregion
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.CompositeArgument;
		
		/// <summary>
		/// Slot 0 is PreArguments, 1 the optional Argument and 2 PostArguments. Each member fills
		/// the slot itself, so a sequence or an empty option decides what it contributes. Any other
		/// index throws, and the mapping must agree with SlotCount.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return PreArguments.Fill(ref slot);
				case 1: return Argument.Fill(ref slot);
				case 2: return PostArguments.Fill(ref slot);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 3;
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Created on first access and then reused from the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlCompositeArgument, Builder> Factory =>
		           factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Supplies error nodes and builders for this node type to the shared factory base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCompositeArgument, Builder>
		{
		    protected override SqlCompositeArgument CreateErrorNode(ref LocationInfo location)
		    {
		        return new SqlCompositeArgument(ref location);
		    }
		    protected override SqlCompositeArgument CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new SqlCompositeArgument(text);
		    }
		    /// \cond DONT_GENERATE_DOCS
		    public override Builder CreateBuilder(SqlCompositeArgument node)
		    {
		        return new Builder(node);
		    }
		    /// \endcond
		}
		
		/// <summary>
		/// Each non-null parameter replaces the matching member and null keeps the current one.
		/// Argument is a nullable Option, so null means keep while an Option without a value clears
		/// it. The result comes from SqlEmit and is registered with TrackCopy against the optional
		/// token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlCompositeArgument Copy(
				Sequence<ISqlPreArgument> preArguments = null,
				Option<SqlArgumentBase>? argument = null,
				Sequence<ISqlPostArgument> postArguments = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var result = SqlEmit.Instance.CreateCompositeArgument(
				preArguments ??
				this.PreArguments,
				argument ??
				this.Argument,
				postArguments ??
				this.PostArguments);
		    TrackCopy(result, trackerTokenSource);
		    return result;
		}
				
		/// <summary>
		/// Exported as ISerializerDelegate so composition can find it, and Key ties it to this
		/// type. WriteChildren and CreateObject handle the children in the order PreArguments,
		/// Argument, PostArguments. The two must stay in step or members are read into the wrong
		/// places.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#region Serializer
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlCompositeArgument>
		{
			public override long Key => uniqueKey; 
		   
			protected override void WriteChildren(SqlCompositeArgument node, SerializerContext ctx)
			{
				SequenceExt.Serialize(node.PreArguments, ctx);
				node.Argument.Serialize(ctx);
				SequenceExt.Serialize(node.PostArguments, ctx);
			}
			
			/// <summary>
			/// Rebuilds through the filler constructor, so a deserialized node skips the null
			/// checks.
			/// </summary>
			protected override SqlCompositeArgument CreateObject(SerializerContext ctx)
			{
				return new SqlCompositeArgument(
					Sequence<ISqlPreArgument>.Read(ctx),
					Option<SqlArgumentBase>.Read(ctx),
					Sequence<ISqlPostArgument>.Read(ctx), 0);
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds the node with ctx applied to each child, keeping the slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateCompositeArgument(
				ctx.Apply(this.PreArguments),
				ctx.Apply(this.Argument),
				ctx.Apply(this.PostArguments));
		}

		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723485864090L;
		/// <summary>
		/// Mutable counterpart of the node. A sequence can be set whole or edited through a lazily
		/// made SequenceBuilder. The argument sits in a BaseBuilder.Member that holds either a
		/// value or a nested builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#region Builder
		public class Builder: CompoundBuilder<SqlCompositeArgument>
		{
		    public override int TypeId { get { return SqlConstants.CompositeArgument; } }
		    public Builder(SqlCompositeArgument origin = null):base(origin)
		    {
		        // An empty Argument on the origin leaves the member unset instead of storing null.
		        if(origin != null)
		        {
		            this.preArguments = origin.PreArguments;
		            if(origin.Argument.HasValue) this.argument.Value = origin.Argument.Value;
		            this.postArguments = origin.PostArguments;
		        }
		    }
		    
		    Sequence<ISqlPreArgument> preArguments;
		    SequenceBuilder<ISqlPreArgument> preArgumentsBuilder;
		    /// <summary>
		    /// Made on first use from the current sequence and kept until PreArguments is assigned.
		    /// </summary>
		    public SequenceBuilder<ISqlPreArgument> PreArgumentsBuilder
		    {
		        get
		        {
		            return this.preArgumentsBuilder
		                ?? (this.preArgumentsBuilder = this.CreateSequenceBuilder(preArguments));
		        }
		    }
		    public Sequence<ISqlPreArgument> PreArguments
		    {
		        get
		        {
		            return preArguments;
		        }
		        // Assigning a whole sequence drops any pending sequence builder. BuildImpl prefers
		        // a builder's result over the stored sequence, so a kept builder would discard the
		        // new value.
		        set
		        {
		            preArguments = value;
		            SetModified();
		            preArgumentsBuilder = null;
		        }
		    }
		    
		    BaseBuilder.Member<SqlArgumentBase> argument;
		    public SqlArgumentBase Argument
		    {
		        get { return this.argument.Value; }
		        // No null check, since the argument is optional.
		        set
		        {
		            this.argument.SetValue(value, this);
		        }
		    }
		    
		    public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlArgumentBase where TBuilder: BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder<SqlArgumentBase, TNode, TBuilder>(factory, ref argument);
		    }
		    
		    public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlArgumentBase
		    {
		        argument.SetBuilder<TNode>(builder, this);
		    }
		    
		    /// <summary>
		    /// Returns a proxy bound by ref to the argument member, so edits through it land in
		    /// this builder.
		    /// </summary>
		    public MemberProxy<SqlArgumentBase> GetArgumentSlot()
		    {
		        return CreateMemberProxy(this, it => ref it.argument);
		    }
		    
		    Sequence<ISqlPostArgument> postArguments;
		    SequenceBuilder<ISqlPostArgument> postArgumentsBuilder;
		    public SequenceBuilder<ISqlPostArgument> PostArgumentsBuilder
		    {
		        get
		        {
		            return this.postArgumentsBuilder
		                ?? (this.postArgumentsBuilder = this.CreateSequenceBuilder(postArguments));
		        }
		    }
		    public Sequence<ISqlPostArgument> PostArguments
		    {
		        get
		        {
		            return postArguments;
		        }
		        // Same rule as PreArguments: the pending sequence builder is dropped.
		        set
		        {
		            postArguments = value;
		            SetModified();
		            postArgumentsBuilder = null;
		        }
		    }
		    
		    /// <summary>
		    /// With an origin it builds through Copy so that copy tracking applies. Each member
		    /// uses its builder's result if there is one, else the stored value, and the argument
		    /// is always passed wrapped, so it always replaces the origin's. Without an origin the
		    /// node is created fresh, and an ArgumentNullException is turned into the builder's
		    /// missing-member error.
		    /// </summary>
		    protected override SqlCompositeArgument BuildImpl()
		    {
		        if(this.Origin != null)
		        {
		            return this.Origin.Copy(preArgumentsBuilder?.Build() ?? preArguments, Option.New<SqlArgumentBase>(argument.Builder?.Build() ?? argument.Value), postArgumentsBuilder?.Build() ?? postArguments, this.CopyTrackerToken);
		        }else{
		            try
		            {
		                return SqlEmit.Instance.CompositeArgument(preArgumentsBuilder?.Build() ?? preArguments, argument.Builder?.Build() ?? argument.Value, postArgumentsBuilder?.Build() ?? postArguments);
		            }catch(ArgumentNullException ex)
		            {
		                throw GetMissingMemberException(ex);
		            }
		        }
		    }
		}
		#endregion
	}
}
