/*
 * Represents a call-style tail in the Python syntax tree: a left parenthesis, an optional argument
 * list, a right parenthesis and an optional trailing backslash. Internal constructors check that
 * both parentheses are non-null before chaining to protected constructors that only assign fields,
 * while the error-node constructors leave the children unset. The four children are exposed as
 * numbered slots in source order, and the serializer writes and reads them in that same order. New
 * nodes come either from Copy, which swaps selected children, or from the nested Builder, which
 * edits an existing node through Copy or assembles a new one through PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyTailArguments : PyTail
	{
		public readonly PyPunctuator Lpar;
		/// <summary>
		/// May be empty; GetName then returns null and GetNames returns an empty array.
		/// </summary>
		public readonly Option<PyArguments> Arguments;
		public readonly PyPunctuator Rpar;
		/// <summary>
		/// Present only when a backslash follows the closing parenthesis; Copy and the Builder
		/// handle it as a yes/no flag rather than as a punctuator.
		/// </summary>
		public readonly Option<PyPunctuator> BackSlash;

		public override String GetName()
		{
			// The null-conditional gives null when there are no arguments, while GetNames below
			// falls back to an empty array instead.
			return Arguments.Value?.GetName();
		}
		public override String[] GetNames()
		{
			return Arguments.Value?.GetNames() ?? new string[0];
		}
		public const string NodeName = "TailArguments";
		#region Constructor
		
		/// <summary>
		/// Validation runs inside the constructor initializer, before the base constructor, so a
		/// null parenthesis throws before any node state exists. MemberValidation either returns
		/// true or throws, so the ternary always passes lpar through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTailArguments(
		    PyPunctuator lpar,
		    Option<PyArguments> arguments,
		    PyPunctuator rpar,
		    Option<PyPunctuator> backSlash)
		    : this(MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar, backSlash, 0)
		{
		}
		/// <summary>
		/// Reports the first null member by name, checking Lpar before Rpar; the arguments and
		/// backslash are Option values and are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
		{
		    string error =
		        lpar == null ? "Lpar" :
		        rpar == null ? "Rpar" :
		        default(string)
		        ;
		    if (error != null)
		    {
		        throw new ArgumentNullException(error,
		            "PyTailArguments must not contain null members.");
		    }
		    
		    return true;
		}
		
		/// <summary>
		/// Assigns fields without any null check; the unused int parameter only separates this
		/// overload from the internal one with the same member list, and the serializer uses it to
		/// rebuild nodes directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailArguments(
		    PyPunctuator lpar,
		    Option<PyArguments> arguments,
		    PyPunctuator rpar,
		    Option<PyPunctuator> backSlash,
		    int __filler)
		    :base(0)
		{
		    this.Lpar = lpar;
		    this.Arguments = arguments;
		    this.Rpar = rpar;
		    this.BackSlash = backSlash;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyTailArguments(
		    PyPunctuator lpar,
		    Option<PyArguments> arguments,
		    PyPunctuator rpar,
		    Option<PyPunctuator> backSlash, ref LocationInfo locationInfo)
		    :this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar, backSlash)
		{
		}
		
		/// <summary>
		/// Location-aware counterpart of the filler constructor; it passes false for the error
		/// flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailArguments(
		    ref LocationInfo locationInfo,
		    PyPunctuator lpar,
		    Option<PyArguments> arguments,
		    PyPunctuator rpar,
		    Option<PyPunctuator> backSlash)
		    :base(ref locationInfo, false)
		{
		    this.Lpar = lpar;
		    this.Arguments = arguments;
		    this.Rpar = rpar;
		    this.BackSlash = backSlash;
		}
		
		/// <summary>
		/// Sets no children, so all four members keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailArguments(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTailArguments(Sequence<PlainAtom> text)
		    :base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor used by the factory below; it passes true for the error flag and
		/// sets no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTailArguments(ref LocationInfo locationInfo)
		    :base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTailArguments(PlainAtom node)
		    :base(node)
		{
		}
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get { return PyConstants.TailArguments; }
		}
		/// <summary>
		/// Indexes 0 to 3 follow source order: Lpar, Arguments, Rpar, BackSlash. Optional children
		/// fill the slot through their Option, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0:
		            return slot.Fill(Lpar);
		        case 1:
		            return Arguments.Fill(ref slot);
		        case 2:
		            return slot.Fill(Rpar);
		        case 3:
		            return BackSlash.Fill(ref slot);
		        default:
		            throw new ArgumentException("Index out of bounds");
		    }
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		    get { return 4; }
		}
		[ExcludeFromCodeCoverage]
		private class Factory521 : Zenletia.Common.AST.Factory<PyTailArguments, PyTailArguments.Builder>
		{
			protected override PyTailArguments CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new PyTailArguments(ref location); }
			protected override PyTailArguments CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PyTailArguments(text); }
			public override PyTailArguments.Builder CreateBuilder(PyTailArguments node) { return new PyTailArguments.Builder(node); }
		}
		/// <summary>
		/// Created on first access to Factory and cached for later calls.
		/// </summary>
		private static Zenletia.Common.AST.Factory<PyTailArguments, PyTailArguments.Builder> factory = null;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyTailArguments, PyTailArguments.Builder> Factory
		{
		    get
		    {
		        return factory ?? (factory = new PyTailArguments.Factory521());
		    }
		}
		#region Copy
		/// <summary>
		/// Each null parameter keeps the current child. For example, Copy(backSlash: false) keeps
		/// the arguments but drops the backslash, and Copy(backSlash: true) inserts the shared
		/// Punctuator.BackSlash token. The parentheses are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTailArguments Copy(Option<PyArguments>? arguments = null, bool? backSlash = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var node = PyEmit.Instance.CreateTailArguments(
		        this.Lpar,
		        arguments != null ? arguments.Value : this.Arguments,
		        this.Rpar,
		        backSlash != null ? (backSlash.Value ? (Option<PyPunctuator>) Punctuator.BackSlash : Option.Empty) : this.BackSlash
		        );
		    TrackCopy(node, trackerTokenSource);
		    return node;
		}
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253395740L;
		#endregion
		#region Replacer
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		    // Rebuilds the node with each child passed through the replacer context, in slot
		    // order.
		    return PyEmit.Instance.CreateTailArguments(
		        ctx.Apply(this.Lpar),
		        ctx.Apply(this.Arguments),
		        ctx.Apply(this.Rpar),
		        ctx.Apply(this.BackSlash)
		        );
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
		    :Zenletia.Common.AST.Compound.CompoundSerializer<PyTailArguments>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }
		
		    /// <summary>
		    /// The write order must match the read order in CreateObject, or children would be read
		    /// back into the wrong members.
		    /// </summary>
		    protected override void WriteChildren(PyTailArguments node, Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        ctx.Write(node.Lpar);
		        node.Arguments.Serialize(ctx);
		        ctx.Write(node.Rpar);
		        node.BackSlash.Serialize(ctx);
		    }
		
		    protected override PyTailArguments CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        // Uses the filler constructor, so deserialized nodes skip the null checks on the
		        // parentheses.
		        return new PyTailArguments(
		            (PyPunctuator)ctx.Read(),
		            Option<PyArguments>.Read(ctx),
		            (PyPunctuator)ctx.Read(),
		            Option<PyPunctuator>.Read(ctx),
		            0);
		    }
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder
		    : Zenletia.Common.AST.CompoundBuilder<PyTailArguments>
		{
		    private Zenletia.Common.AST.BaseBuilder.Member<PyArguments> arguments;
		    
		    /// <summary>
		    /// Null means keep whatever the origin has; true adds the backslash and false removes
		    /// it, as handed on to Copy.
		    /// </summary>
		    private bool? backSlash;
		    [ExcludeFromCodeCoverage]
		    public Builder(PyTailArguments origin = null)
		        :base(origin)
		    {
		        if (origin != null)
		        {
		            if (origin.Arguments.HasValue)
		            {
		                
		                this.arguments.Value = origin.Arguments.Value;
		            }
		            if (origin.BackSlash.HasValue)
		            {
		                
		                // Only reached when the origin has a backslash, so this always stores
		                // true.
		                this.backSlash = origin.BackSlash.HasValue;
		            }
		        }
		    }
		
		    public override int TypeId
		    {
		        [ExcludeFromCodeCoverage]
		        get { return PyConstants.TailArguments; }
		    }
		    public PyArguments Arguments
		    {
		        get { return this.arguments.Value; }
		        set
		        {
		            // Null is accepted here because the argument list is optional.
		            this.arguments.SetValue(value, this);
		        }
		    }
		    public TBuilder GetArgumentsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : PyArguments where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		    {
		        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref arguments);
		    }
		    public void SetArgumentsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		        where TNode : PyArguments
		    {
		        arguments.SetBuilder(builder, this);
		    }
		    [ExcludeFromCodeCoverage]
		    public Zenletia.Common.AST.MemberProxy<PyArguments> GetArgumentsSlot()
		    {
		        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyArguments>(this, builder => ref builder.arguments);
		    }
		
		    public bool? BackSlash
		    {
		        get { return this.backSlash; }
		        set
		        {
		            this.backSlash = value;
		            this.SetModified();
		        }
		    }
		
		    /// <summary>
		    /// With an origin, edits go through Copy, so the parentheses are reused and the copy is
		    /// tracked. Without one, PyEmit builds a fresh node from the arguments, the backslash
		    /// flag and the collected comments.
		    /// </summary>
		    protected override PyTailArguments BuildImpl()
		    {
		        if (this.Origin != null)
		        {
		            return this.Origin.Copy(
		                (Option<PyArguments>)(((Zenletia.Common.AST.IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value),
		                this.backSlash,
		                this.CopyTrackerToken
		            );
		        }
		
		        try
		        {
		            // An argument sub-builder, when one is set, is built and takes precedence over
		            // a directly assigned value.
		            return PyEmit.Instance.TailArguments(
		                ((Zenletia.Common.AST.IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value,
		                this.backSlash,
		                this.Comments);
		        }
		        catch (ArgumentNullException ex)
		        {
		            // Turns the null-argument failure into the builder's missing-member error.
		            throw GetMissingMemberException(ex);
		        }
		    }
		}
		#endregion
	}
}
