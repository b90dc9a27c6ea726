namespace Snowflake.SnowConvert.Python.AST   {
  
  public class PyAsStarTarget : PyCompound
  {
    public readonly global::Snowflake.SnowConvert.Python.AST.PyKeyword As;
    public readonly global::Snowflake.SnowConvert.Python.AST.PyStarTarget StarTarget;
    public const string NodeName = "AsStarTarget";
    private static NodeFactory factory;
    private const long uniqueKey = 638309936253314160L;
    
    public override string GetName()
    {
      return this.StarTarget.GetName();
    }
    
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	internal PyAsStarTarget(global::Snowflake.SnowConvert.Python.AST.PyKeyword @as, global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget)
  		: this(MemberValidation(@as, starTarget) ? @as : null, starTarget, 0)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	private static bool MemberValidation(global::Snowflake.SnowConvert.Python.AST.PyKeyword @as, global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget)
  	{
  		string missing = @as == null ? "As" : starTarget == null ? "StarTarget" : null;
  		if (missing != null)
  		{
  			throw new global::System.ArgumentNullException(missing, "PyAsStarTarget must not contain null members.");
  		}
  		return true;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyAsStarTarget(global::Snowflake.SnowConvert.Python.AST.PyKeyword @as, global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget, int __filler) : base(0)
  	{
  		this.As = @as;
  		this.StarTarget = starTarget;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	internal PyAsStarTarget(global::Snowflake.SnowConvert.Python.AST.PyKeyword @as, global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
  		: this(ref locationInfo, MemberValidation(@as, starTarget) ? @as : null, starTarget)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyAsStarTarget(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Snowflake.SnowConvert.Python.AST.PyKeyword @as, global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget) : base(ref locationInfo, false)
  	{
  		this.As = @as;
  		this.StarTarget = starTarget;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyAsStarTarget(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected internal PyAsStarTarget(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected internal PyAsStarTarget(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyAsStarTarget(global::Zenletia.Common.AST.PlainAtom node) : base(node)
  	{
  	}
    
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int AstType { get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.AsStarTarget; } }
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  	{
  		switch(index)
  		{
        case 0: return slot.Fill(this.As);
        case 1: return slot.Fill(this.StarTarget);
        default: throw new global::System.ArgumentException("Index out of bounds");
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override int SlotCount { get { return 2; } }
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget, global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget.Builder> Factory 
  	{
  		get { return factory ?? (factory = new NodeFactory()); }
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget Copy(global::Snowflake.SnowConvert.Python.AST.PyStarTarget starTarget = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  	{
  		global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget copy = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAsStarTarget(this.As, starTarget ?? this.StarTarget);
  		TrackCopy(copy, trackerTokenSource);
  		return copy;
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
  	{
  		return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateAsStarTarget(ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyKeyword>(this.As), ctx.Apply<global::Snowflake.SnowConvert.Python.AST.PyStarTarget>(this.StarTarget));
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget, global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget.Builder>
  	{
  		protected override global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
  		{
        return new global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget(ref location);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
  		{
        return new global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget(text);
  		}
  		
  		public override global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget.Builder CreateBuilder(global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget node)
  		{
  			return new global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget.Builder(node);
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  	internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget>
  	{
  		public override long Key { get { return uniqueKey; } }
  		
  		protected override void WriteChildren(global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget node, global::Zenletia.Common.Serialization.SerializerContext ctx)
  		{
  		  ctx.Write(node.As);
  		  ctx.Write(node.StarTarget);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
  		{
  			return new global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget(
  				(global::Snowflake.SnowConvert.Python.AST.PyKeyword)ctx.Read(),
  				(global::Snowflake.SnowConvert.Python.AST.PyStarTarget)ctx.Read(),
  				0
  			);
  		}
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget>
  	{
  		private global::Zenletia.Common.AST.BaseBuilder.Member<global::Snowflake.SnowConvert.Python.AST.PyStarTarget> starTarget;
  		
  		public Builder(global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget origin = null) : base(origin)
  		{
  		  if (origin != null)
  		  {
  		    this.starTarget.Value = origin.StarTarget;
  		  }
  		}
  		
  		public override int TypeId { get { return global::Snowflake.SnowConvert.Python.AST.PyConstants.AsStarTarget; } }
  		
  		public global::Snowflake.SnowConvert.Python.AST.PyStarTarget StarTarget
  		{
  			get { return this.starTarget.Value; }
  			set { this.starTarget.SetValue(value != null ? value : throw new global::System.ArgumentNullException(nameof(value), $"{nameof(PyAsStarTarget.StarTarget)} value can't be null."), this); }
  		}
  		
  		public TBuilder GetStarTargetBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Snowflake.SnowConvert.Python.AST.PyStarTarget where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
  		{
  			return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref starTarget);
  		}
  		
  		public void SetStarTargetBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Snowflake.SnowConvert.Python.AST.PyStarTarget
  		{
  		  this.starTarget.SetBuilder(builder, this);
  		}
  		
  		public global::Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.Python.AST.PyStarTarget> GetStarTargetSlot()
  		{
  			return CreateMemberProxy(this, (b) => ref b.starTarget);
  		}
  		
  		protected override global::Snowflake.SnowConvert.Python.AST.PyAsStarTarget BuildImpl()
  		{
  			if (this.Origin != null) return this.Origin.Copy(starTarget.GetValue(), base.CopyTrackerToken);
  			try
  			{
  				return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.@AsStarTarget(starTarget.GetValue(), base.Comments);
  			}
  			catch (global::System.ArgumentNullException e)
  			{
  			  throw GetMissingMemberException(e);
  			}
  		}
  	}
  }
}
