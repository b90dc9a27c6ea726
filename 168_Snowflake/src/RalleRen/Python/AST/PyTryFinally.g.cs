namespace Snowflake.SnowConvert.Python.AST   {
  
  public class PyTryFinally : PyTry
  {
    public readonly global::Snowflake.SnowConvert.Python.AST.PyKeyword Try;
    public readonly global::Snowflake.SnowConvert.Python.AST.PyPunctuator Colon;
    public readonly global::Snowflake.SnowConvert.Python.AST.PyBlock Body;
    public readonly global::Snowflake.SnowConvert.Python.AST.PyFinally Finally;
    public const string NodeName = "TryFinally";
    private static NodeFactory factory;
    private const long uniqueKey = 638309936253313220L;
    
    public override string GetName()
    {
      return this.Body.GetName();
    }
    
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	internal PyTryFinally(global::Snowflake.SnowConvert.Python.AST.PyKeyword @try, global::Snowflake.SnowConvert.Python.AST.PyPunctuator colon, global::Snowflake.SnowConvert.Python.AST.PyBlock body, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally)
  		: this(MemberValidation(@try, colon, body, @finally) ? @try : null, colon, body, @finally, 0)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	private static bool MemberValidation(global::Snowflake.SnowConvert.Python.AST.PyKeyword @try, global::Snowflake.SnowConvert.Python.AST.PyPunctuator colon, global::Snowflake.SnowConvert.Python.AST.PyBlock body, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally)
  	{
  		string missing = @try == null ? global::Snowflake.SnowConvert.Python.AST.PyTry.NodeName : colon == null ? "Colon" : body == null ? "Body" : @finally == null ? "Finally" : null;
  		if (missing != null)
  		{
  			throw new global::System.ArgumentNullException(missing, "PyTryFinally must not contain null members.");
  		}
  		return true;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyTryFinally(global::Snowflake.SnowConvert.Python.AST.PyKeyword @try, global::Snowflake.SnowConvert.Python.AST.PyPunctuator colon, global::Snowflake.SnowConvert.Python.AST.PyBlock body, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally, int __filler) : base(0)
  	{
  		this.Try = @try;
  		this.Colon = colon;
  		this.Body = body;
  		this.Finally = @finally;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	internal PyTryFinally(global::Snowflake.SnowConvert.Python.AST.PyKeyword @try, global::Snowflake.SnowConvert.Python.AST.PyPunctuator colon, global::Snowflake.SnowConvert.Python.AST.PyBlock body, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
  		: this(ref locationInfo, MemberValidation(@try, colon, body, @finally) ? @try : null, colon, body, @finally)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyTryFinally(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.Python.AST.PyKeyword @try, global::Snowflake.SnowConvert.Python.AST.PyPunctuator colon, global::Snowflake.SnowConvert.Python.AST.PyBlock body, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally) : base(ref locationInfo, false)
  	{
  		this.Try = @try;
  		this.Colon = colon;
  		this.Body = body;
  		this.Finally = @finally;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyTryFinally(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected internal PyTryFinally(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected internal PyTryFinally(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyTryFinally(global::Zenletia.Common.AST.PlainAtom node) : base(node)
  	{
  	}
    
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int AstType { get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.TryFinally; } }
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  	{
  		switch(index)
  		{
        case 0: return slot.Fill(this.Try);
        case 1: return slot.Fill(this.Colon);
        case 2: return slot.Fill(this.Body);
        case 3: return slot.Fill(this.Finally);
        default: throw new global::System.ArgumentException("Index out of bounds");
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int SlotCount { get { return 4; } }
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.Python.AST.PyTryFinally, global::Snowflake.SnowConvert.Python.AST.PyTryFinally.Builder> Factory 
  	{
  		get { return factory ?? (factory = new NodeFactory()); }
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public global::Snowflake.SnowConvert.Python.AST.PyTryFinally Copy(global::Snowflake.SnowConvert.Python.AST.PyBlock body = null, global::Snowflake.SnowConvert.Python.AST.PyFinally @finally = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  	{
  		global::Snowflake.SnowConvert.Python.AST.PyTryFinally copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateTryFinally(this.Try, this.Colon, body ?? this.Body, @finally ?? this.Finally);
  		TrackCopy(copy, trackerTokenSource);
  		return copy;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
  	{
  		return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateTryFinally(ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyKeyword>(this.Try), ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyPunctuator>(this.Colon), ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyBlock>(this.Body), ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyFinally>(this.Finally));
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.Python.AST.PyTryFinally, global::Snowflake.SnowConvert.Python.AST.PyTryFinally.Builder>
  	{
  		protected override global::Snowflake.SnowConvert.Python.AST.PyTryFinally CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
  		{
        return new global::Snowflake.SnowConvert.Python.AST.PyTryFinally(ref location);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyTryFinally CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
  		{
        return new global::Snowflake.SnowConvert.Python.AST.PyTryFinally(text);
  		}
  		
  		public override global::Snowflake.SnowConvert.Python.AST.PyTryFinally.Builder CreateBuilder(global::Snowflake.SnowConvert.Python.AST.PyTryFinally node)
  		{
  			return new global::Snowflake.SnowConvert.Python.AST.PyTryFinally.Builder(node);
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  	internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.Python.AST.PyTryFinally>
  	{
  		public override long Key { get { return uniqueKey; } }
  		
  		protected override void WriteChildren(global::Snowflake.SnowConvert.Python.AST.PyTryFinally node, global::Zenletia.Common.Serialization.SerializerContext ctx)
  		{
  		  ctx.Write(node.Try);
  		  ctx.Write(node.Colon);
  		  ctx.Write(node.Body);
  		  ctx.Write(node.Finally);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyTryFinally CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
  		{
  			return new global::Snowflake.SnowConvert.Python.AST.PyTryFinally(
  				(global::Snowflake.SnowConvert.Python.AST.PyKeyword)ctx.Read(),
  				(global::Snowflake.SnowConvert.Python.AST.PyPunctuator)ctx.Read(),
  				(global::Snowflake.SnowConvert.Python.AST.PyBlock)ctx.Read(),
  				(global::Snowflake.SnowConvert.Python.AST.PyFinally)ctx.Read(),
  				0
  			);
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.Python.AST.PyTryFinally>
  	{
  		private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyBlock> body;
  		private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyFinally> @finally;
  		
  		public Builder(global::Snowflake.SnowConvert.Python.AST.PyTryFinally origin = null) : base(origin)
  		{
  		  if (origin != null)
  		  {
  		    this.body.Value = origin.Body;
  		    this.@finally.Value = origin.Finally;
  		  }
  		}
  		
  		public override int TypeId { get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.TryFinally; } }
  		
  		public global::Snowflake.SnowConvert.Python.AST.PyBlock Body
  		{
  			get { return this.body.Value; }
  			set { this.body.SetValue(value != null ? value : throw new global::System.ArgumentNullException(nameof(value), $"{nameof(PyTryFinally.Body)} value can't be null."), this); }
  		}
  		
  		public TBuilder GetBodyBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Python.AST.PyBlock where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
  		{
  			return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref body);
  		}
  		
  		public global::Snowflake.SnowConvert.Python.AST.PyBlock.Builder GetBodyBuilder()
  		{
  			return GetBodyBuilder(global::Snowflake.SnowConvert.Python.AST.PyBlock.Factory);
  		}
  		
  		public void SetBodyBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Python.AST.PyBlock
  		{
  		  this.body.SetBuilder(builder, this);
  		}
  		
  		public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyBlock> GetBodySlot()
  		{
  			return CreateMemberProxy(this, (b) => ref b.body);
  		}
  		public global::Snowflake.SnowConvert.Python.AST.PyFinally Finally
  		{
  			get { return this.@finally.Value; }
  			set { this.@finally.SetValue(value != null ? value : throw new global::System.ArgumentNullException(nameof(value), $"{nameof(PyTryFinally.Finally)} value can't be null."), this); }
  		}
  		
  		public TBuilder GetFinallyBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Python.AST.PyFinally where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
  		{
  			return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @finally);
  		}
  		
  		public global::Snowflake.SnowConvert.Python.AST.PyFinally.Builder GetFinallyBuilder()
  		{
  			return GetFinallyBuilder(global::Snowflake.SnowConvert.Python.AST.PyFinally.Factory);
  		}
  		
  		public void SetFinallyBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Python.AST.PyFinally
  		{
  		  this.@finally.SetBuilder(builder, this);
  		}
  		
  		public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyFinally> GetFinallySlot()
  		{
  			return CreateMemberProxy(this, (b) => ref b.@finally);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyTryFinally BuildImpl()
  		{
  			if (this.Origin != null) return this.Origin.Copy(body.Builder?.Build() ?? body.Value, @finally.Builder?.Build() ?? @finally.Value, base.CopyTrackerToken);
  			try
  			{
  				return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.@TryFinally(body.Builder?.Build() ?? body.Value, @finally.Builder?.Build() ?? @finally.Value, base.Comments);
  			}
  			catch (global::System.ArgumentNullException e)
  			{
  			  throw GetMissingMemberException(e);
  			}
  		}
  	}
  }
}
