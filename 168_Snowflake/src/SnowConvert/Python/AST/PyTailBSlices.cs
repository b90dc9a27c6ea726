/*
 * Represents a tail in the Python syntax tree made of one required braced-slices child, to which
 * GetName delegates. Internal constructors reject a null child before chaining to protected
 * constructors that only assign it, and the serializer writes and reads that single child. Copy
 * rebuilds the child through its own Copy. The nested Builder always assembles a new node through
 * PyEmit, whether or not it started from an existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyTailBSlices : PyTail
	{
		public readonly PyBracedSlices BracedSlices;

		public override String GetName()
		{
			// Delegates straight to the child, which the validating constructors guarantee is
			// non-null.
			return BracedSlices.GetName();
		}
		public const string NodeName = "TailBSlices";
		#region Constructor
		
		/// <summary>
		/// MemberValidation runs in the constructor initializer, before the base constructor, and
		/// either returns true or throws, so the argument passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTailBSlices(
		    PyBracedSlices bracedSlices)
		    : this(MemberValidation(bracedSlices) ? bracedSlices : null, 0)
		{
		}
		/// <summary>
		/// Names BracedSlices in the exception when it is null, since it is the only required
		/// member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyBracedSlices bracedSlices)
		{
		    string error =
		        bracedSlices == null ? "BracedSlices" :
		        default(string)
		        ;
		    if (error != null)
		    {
		        throw new ArgumentNullException(error,
		            "PyTailBSlices must not contain null members.");
		    }
		    
		    return true;
		}
		
		/// <summary>
		/// Skips validation; the int parameter only separates this overload from the internal one,
		/// and the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailBSlices(
		    PyBracedSlices bracedSlices,
		    int __filler)
		    :base(0)
		{
		    this.BracedSlices = bracedSlices;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyTailBSlices(
		    PyBracedSlices bracedSlices, ref LocationInfo locationInfo)
		    :this(ref locationInfo, MemberValidation(bracedSlices) ? bracedSlices : null)
		{
		}
		
		/// <summary>
		/// Location-aware variant that passes false for the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailBSlices(
		    ref LocationInfo locationInfo,
		    PyBracedSlices bracedSlices)
		    :base(ref locationInfo, false)
		{
		    this.BracedSlices = bracedSlices;
		}
		
		/// <summary>
		/// Error-node constructors such as this one leave BracedSlices unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailBSlices(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTailBSlices(Sequence<PlainAtom> text)
		    :base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTailBSlices(ref LocationInfo locationInfo)
		    :base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTailBSlices(PlainAtom node)
		    :base(node)
		{
		}
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get { return PyConstants.TailBSlices; }
		}
		/// <summary>
		/// Only index 0 exists, matching SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0:
		            return slot.Fill(BracedSlices);
		        default:
		            throw new ArgumentException("Index out of bounds");
		    }
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		    get { return 1; }
		}
		[ExcludeFromCodeCoverage]
		private class Factory522 : Zenletia.Common.AST.Factory<PyTailBSlices, PyTailBSlices.Builder>
		{
			protected override PyTailBSlices CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new PyTailBSlices(ref location); }
			protected override PyTailBSlices CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PyTailBSlices(text); }
			public override PyTailBSlices.Builder CreateBuilder(PyTailBSlices node) { return new PyTailBSlices.Builder(node); }
		}
		/// <summary>
		/// Filled on first access to Factory and reused afterwards.
		/// </summary>
		private static Zenletia.Common.AST.Factory<PyTailBSlices, PyTailBSlices.Builder> factory = null;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyTailBSlices, PyTailBSlices.Builder> Factory
		{
		    get
		    {
		        return factory ?? (factory = new PyTailBSlices.Factory522());
		    }
		}
		#region Copy
		/// <summary>
		/// The braced-slices child is rebuilt through its own Copy rather than reused. When slices
		/// is non-null it replaces the inner slices, and the same token source tracks both the
		/// inner copy and this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTailBSlices Copy(PySlices slices = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var node = PyEmit.Instance.CreateTailBSlices(
		        this.BracedSlices.Copy(slices, trackerTokenSource)
		        );
		    TrackCopy(node, trackerTokenSource);
		    return node;
		}
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253396620L;
		#endregion
		#region Replacer
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		    // Passes the single child through the replacer context.
		    return PyEmit.Instance.CreateTailBSlices(
		        ctx.Apply(this.BracedSlices)
		        );
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
		    :Zenletia.Common.AST.Compound.CompoundSerializer<PyTailBSlices>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }
		
		    protected override void WriteChildren(PyTailBSlices node, Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        ctx.Write(node.BracedSlices);
		    }
		
		    protected override PyTailBSlices CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        // Uses the filler constructor, so deserialized nodes bypass the null check.
		        return new PyTailBSlices(
		            (PyBracedSlices)ctx.Read(),
		            0);
		    }
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder
		    : Zenletia.Common.AST.CompoundBuilder<PyTailBSlices>
		{
		    private Zenletia.Common.AST.BaseBuilder.Member<PyBracedSlices> bracedSlices;
		    
		    [ExcludeFromCodeCoverage]
		    public Builder(PyTailBSlices origin = null)
		        :base(origin)
		    {
		        if (origin != null)
		        {
		            
		            // The origin's child is stored here because BuildImpl never consults Origin;
		            // without this line, building from an origin would find no braced slices.
		            this.bracedSlices.Value = origin.BracedSlices;
		        }
		    }
		
		    public override int TypeId
		    {
		        [ExcludeFromCodeCoverage]
		        get { return PyConstants.TailBSlices; }
		    }
		    public PyBracedSlices BracedSlices
		    {
		        get { return this.bracedSlices.Value; }
		        set
		        {
		            // Rejects null at once because BracedSlices is required, instead of waiting
		            // for BuildImpl to fail.
		            this.bracedSlices.SetValue(value ?? throw new System.ArgumentNullException("value", "BracedSlices value can't be null."), this);
		        }
		    }
		    public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : PyBracedSlices where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		    {
		        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref bracedSlices);
		    }
		    public void SetBracedSlicesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		        where TNode : PyBracedSlices
		    {
		        bracedSlices.SetBuilder(builder, this);
		    }
		    [ExcludeFromCodeCoverage]
		    public Zenletia.Common.AST.MemberProxy<PyBracedSlices> GetBracedSlicesSlot()
		    {
		        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyBracedSlices>(this, builder => ref builder.bracedSlices);
		    }
		
		    /// <summary>
		    /// There is no Copy path from Origin here: every build produces a new node through
		    /// PyEmit. A missing member surfaces as ArgumentNullException and is rethrown as the
		    /// builder's missing-member error.
		    /// </summary>
		    protected override PyTailBSlices BuildImpl()
		    {
		        
		        try
		        {
		            return PyEmit.Instance.TailBSlices(
		                this.bracedSlices.GetValue());
		        }
		        catch (ArgumentNullException ex)
		        {
		            throw GetMissingMemberException(ex);
		        }
		    }
		}
		#endregion
	}
}
