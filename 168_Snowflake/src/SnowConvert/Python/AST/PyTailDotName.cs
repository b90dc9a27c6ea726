/*
 * Represents a dotted-name tail in the Python syntax tree: an optional backslash followed by a
 * required dotted name, to which GetName delegates. Internal constructors check only the name
 * before chaining to protected constructors that assign both fields. The slots, serializer and
 * replacer all handle the backslash before the name. Copy and the nested Builder treat the
 * backslash as a yes/no flag, mapping true to the shared Punctuator.BackSlash token and false to
 * an empty option. The Builder edits an existing node through Copy or assembles a new one through
 * PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyTailDotName : PyTail
	{
		/// <summary>
		/// Empty when no backslash precedes the name.
		/// </summary>
		public readonly Option<PyPunctuator> BackSlash;
		public readonly PyDotName DotName;

		public override String GetName()
		{
			return DotName.GetName();
		}
		public const string NodeName = "TailDotName";
		#region Constructor
		/// <summary>
		/// Only DotName is checked; the backslash is an Option and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyDotName dotName)
		{
		    string error =
		        dotName == null ? "DotName" :
		        default(string)
		        ;
		    if (error != null)
		    {
		        throw new ArgumentNullException(error,
		            "PyTailDotName must not contain null members.");
		    }
		    
		    return true;
		}
		
		/// <summary>
		/// The ternary exists only to run validation in the initializer, before the base
		/// constructor. It always yields backSlash, because MemberValidation returns true or
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName) : this(MemberValidation(dotName) ? backSlash : default, dotName, 0) { }

		[ExcludeFromCodeCoverage]
		internal PyTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dotName) ? backSlash : default, dotName) { }

		/// <summary>
		/// Assigns both fields without checks; the int parameter distinguishes this overload and is
		/// used by the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailDotName(
		    Option<PyPunctuator> backSlash,
		    PyDotName dotName,
		    int __filler)
		    :base(0)
		{
		    this.BackSlash = backSlash;
		    this.DotName = dotName;
		}
		
		/// <summary>
		/// Location-aware variant that passes false for the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailDotName(
		    ref LocationInfo locationInfo,
		    Option<PyPunctuator> backSlash,
		    PyDotName dotName)
		    :base(ref locationInfo, false)
		{
		    this.BackSlash = backSlash;
		    this.DotName = dotName;
		}
		
		/// <summary>
		/// Error-node constructors such as this one leave both members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTailDotName(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTailDotName(Sequence<PlainAtom> text)
		    :base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTailDotName(ref LocationInfo locationInfo)
		    :base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTailDotName(PlainAtom node)
		    :base(node)
		{
		}
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
		    get { return PyConstants.TailDotName; }
		}
		/// <summary>
		/// Slot 0 is the optional backslash and slot 1 the name, matching source order; any other
		/// index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        case 0:
		            return BackSlash.Fill(ref slot);
		        case 1:
		            return slot.Fill(DotName);
		        default:
		            throw new ArgumentException("Index out of bounds");
		    }
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		    get { return 2; }
		}
		[ExcludeFromCodeCoverage]
		private class Factory523 : Zenletia.Common.AST.Factory<PyTailDotName, PyTailDotName.Builder>
		{
			protected override PyTailDotName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new PyTailDotName(ref location); }
			protected override PyTailDotName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new PyTailDotName(text); }
			public override PyTailDotName.Builder CreateBuilder(PyTailDotName node) { return new PyTailDotName.Builder(node); }
		}
		/// <summary>
		/// Created on first access to Factory and cached afterwards.
		/// </summary>
		private static Zenletia.Common.AST.Factory<PyTailDotName, PyTailDotName.Builder> factory = null;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyTailDotName, PyTailDotName.Builder> Factory
		{
		    get
		    {
		        return factory ?? (factory = new PyTailDotName.Factory523());
		    }
		}
		#region Copy
		/// <summary>
		/// Null parameters keep the current children. Copy(backSlash: true) inserts
		/// Punctuator.BackSlash, Copy(backSlash: false) empties the option, and a given dotName
		/// replaces the name as passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTailDotName Copy(bool? backSlash = null, PyDotName dotName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var node = PyEmit.Instance.CreateTailDotName(
		        backSlash != null ? (backSlash.Value ? (Option<PyPunctuator>) Punctuator.BackSlash : Option.Empty) : this.BackSlash,
		        dotName ?? this.DotName
		        );
		    TrackCopy(node, trackerTokenSource);
		    return node;
		}
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253397640L;
		#endregion
		#region Replacer
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
		    // Children pass through the replacer context in slot order.
		    return PyEmit.Instance.CreateTailDotName(
		        ctx.Apply(this.BackSlash),
		        ctx.Apply(this.DotName)
		        );
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
		    :Zenletia.Common.AST.Compound.CompoundSerializer<PyTailDotName>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }
		
		    /// <summary>
		    /// Writes the backslash before the name, matching the read order in CreateObject.
		    /// </summary>
		    protected override void WriteChildren(PyTailDotName node, Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        node.BackSlash.Serialize(ctx);
		        ctx.Write(node.DotName);
		    }
		
		    protected override PyTailDotName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		    {
		        // Uses the filler constructor, so deserialized nodes bypass the null check on
		        // DotName.
		        return new PyTailDotName(
		            Option<PyPunctuator>.Read(ctx),
		            (PyDotName)ctx.Read(),
		            0);
		    }
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder
		    : Zenletia.Common.AST.CompoundBuilder<PyTailDotName>
		{
		    /// <summary>
		    /// Null keeps the origin's backslash when Copy is used; for a new node the value is
		    /// passed straight to PyEmit.
		    /// </summary>
		    private bool? backSlash;
		    
		    private Zenletia.Common.AST.BaseBuilder.Member<PyDotName> dotName;
		    [ExcludeFromCodeCoverage]
		    public Builder(PyTailDotName origin = null)
		        :base(origin)
		    {
		        if (origin != null)
		        {
		            if (origin.BackSlash.HasValue)
		            {
		                
		                // Reached only when the origin has a backslash, so this stores true. An
		                // origin without one leaves null, which Copy treats as keep, and keeping
		                // an empty option gives the same result as false.
		                this.backSlash = (bool?)origin.BackSlash.HasValue;
		            }
		            // Stored unconditionally because DotName is required on every validated node.
		            this.dotName.Value = origin.DotName;
		        }
		    }
		
		    public override int TypeId
		    {
		        [ExcludeFromCodeCoverage]
		        get { return PyConstants.TailDotName; }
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
		    public PyDotName DotName
		    {
		        get { return this.dotName.Value; }
		        set
		        {
		            // Rejects null at once because DotName is required.
		            this.dotName.SetValue(value ?? throw new System.ArgumentNullException("value", "DotName value can't be null."), this);
		        }
		    }
		    public TBuilder GetDotNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : PyDotName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		    {
		        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dotName);
		    }
		    public void SetDotNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
		        where TNode : PyDotName
		    {
		        dotName.SetBuilder(builder, this);
		    }
		    [ExcludeFromCodeCoverage]
		    public Zenletia.Common.AST.MemberProxy<PyDotName> GetDotNameSlot()
		    {
		        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, PyDotName>(this, builder => ref builder.dotName);
		    }
		
		    /// <summary>
		    /// With an origin, Copy reuses unchanged children and tracks the copy. Otherwise PyEmit
		    /// takes the name before the backslash flag, the reverse of the constructor order,
		    /// along with the collected comments.
		    /// </summary>
		    protected override PyTailDotName BuildImpl()
		    {
		        if (this.Origin != null)
		        {
		            return this.Origin.Copy(
		                this.backSlash,
		                this.dotName.GetValue(),
		                this.CopyTrackerToken
		            );
		        }
		
		        try
		        {
		            return PyEmit.Instance.TailDotName(
		                this.dotName.GetValue(),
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
