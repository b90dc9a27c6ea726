/*
 * An immutable syntax node for a Python parameter list holding four children in a fixed order: a
 * required slash-no-default part, a sequence of parameters without defaults, a sequence of
 * parameters with defaults, and an optional star part. The internal constructors check the three
 * required children before storing them. The nested Serializer writes the children in slot order
 * and reads them back in that same order. Builder holds editable copies of the children and turns
 * them back into a node through PyEmit, or through Origin.Copy when it started from an existing
 * node. Copy and Replace never mutate the node; they return new nodes built through PyEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// This node represents a PyParamsSlashNoDefault in the Python language.
    /// </summary>
    // This is Compound node
    public class PyParamsSlashNoDefault : PyParams
    {
    	#region Atributes

    	/// <summary>
    	/// Required child: the validating constructors reject null, and Builder's setter throws on
    	/// null.
    	/// </summary>
    	public readonly PySlashNoDefault SlashNoDefault;

    	/// <summary>
    	/// May be empty, but the validating constructors reject a null sequence.
    	/// </summary>
    	public readonly Sequence<PyParamNoDefault> ParamsNoDefault;

    	public readonly Sequence<PyParamWithDefault> ParamsWithDefault;

    	/// <summary>
    	/// Held as an Option, so a missing star part is an empty option; MemberValidation does not
    	/// check it.
    	/// </summary>
    	public readonly Option<PyStarEtc> StarEtc;

    	public const string NodeName = "ParamsSlashNoDefault";

    	#endregion
    	#region Construction
    	#region Propietary Construction

    	/// <summary>
    	/// The ternary lets validation run inside a constructor initializer; MemberValidation
    	/// throws on failure, so the null branch is never reached. The trailing 0 selects the
    	/// protected overload that stores the fields.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	internal PyParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
    		:this(MemberValidation(slashNoDefault, paramsNoDefault, paramsWithDefault) ? slashNoDefault : null , paramsNoDefault, paramsWithDefault, starEtc, 0)
    	{
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	private static bool MemberValidation(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault)
    	{
    		// Only the first null member is reported, checked in declaration order. For example,
    		// if both sequences are null, the exception names ParamsNoDefault.
    		string error = null;
    		error =
    				slashNoDefault == null ? "SlashNoDefault" :
    				paramsNoDefault == null ? "ParamsNoDefault" :
    				paramsWithDefault == null ? "ParamsWithDefault" :
    				null;
    		if (error != null)
    			throw new System.ArgumentNullException(error, "PyParamsSlashNoDefault must not contain null members.");
    		
    		return true;
    	}

    	/// <summary>
    	/// Stores the children without checking them; the __filler argument only sets this overload
    	/// apart. The validating constructor and the serializer's CreateObject both use it.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected PyParamsSlashNoDefault(PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler) : base(0)
    	{
    		this.SlashNoDefault = slashNoDefault;
    		this.ParamsNoDefault = paramsNoDefault;
    		this.ParamsWithDefault = paramsWithDefault;
    		this.StarEtc = starEtc;
    		
    	}

    	/// <summary>
    	/// Same validation as the plain internal constructor, but it also carries source location
    	/// into the base node.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	internal PyParamsSlashNoDefault(
    		PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc
    		, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(slashNoDefault, paramsNoDefault, paramsWithDefault) ? slashNoDefault : null , paramsNoDefault, paramsWithDefault, starEtc )
    	{
    	}

    	/// <summary>
    	/// Passes isError false: a node built with members is never an error node.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected PyParamsSlashNoDefault(
    		ref LocationInfo locationInfo, 
    		PySlashNoDefault slashNoDefault, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
    		: base(ref locationInfo, false)
    	{
    		this.SlashNoDefault = slashNoDefault;
    		this.ParamsNoDefault = paramsNoDefault;
    		this.ParamsWithDefault = paramsWithDefault;
    		this.StarEtc = starEtc;
    		
    	}

    	/// <summary>
    	/// Makes an error node with no children set.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected PyParamsSlashNoDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    	{
    	}

    	#endregion
    	#region Builder

    	/// <summary>
    	/// Error node built from raw text; every child field keeps its default value, including
    	/// SlashNoDefault.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected internal PyParamsSlashNoDefault(
    		Sequence<PlainAtom> text) : base(text)
    	{
    	}

    	/// <summary>
    	/// Error node with location only (isError true); the children stay at their defaults, so
    	/// SlashNoDefault is null here.
    	/// </summary>
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected internal PyParamsSlashNoDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    	{
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected PyParamsSlashNoDefault(PlainAtom node) : base(node)
    	{
    	}

    	#endregion
    	#endregion
    	#region Methods

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected override int AstType
    	{
    		// Must match Builder.TypeId, which returns the same constant.
    		get { return PyConstants.ParamsSlashNoDefault; }
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected override int GetSlot(int index, ref Slot slot)
    	{
    		// Index order 0 to 3 must agree with SlotCount and with the order used by the
    		// serializer. Any other index, negative ones included, throws ArgumentException.
    		switch (index)
    		{
    			case 0: return slot.Fill(this.SlashNoDefault);
    			case 1: return ParamsNoDefault.Fill(ref slot);
    			case 2: return ParamsWithDefault.Fill(ref slot);
    			case 3: return StarEtc.Fill(ref slot);
    			default: throw new ArgumentException("Index out of bounds");
    		}
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected override int SlotCount
    	{
    		get { return 4; }
    	}

    	#endregion
    	#region Factory and Building
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    	internal class Serializer : Compound.CompoundSerializer<PyParamsSlashNoDefault>
    	{
    		/// <summary>
    		/// Returns uniqueKey, the key this serializer is registered under.
    		/// </summary>
    		public override long Key
    		{
    			get { return uniqueKey; }
    		}

    		/// <summary>
    		/// CreateObject reads the children back in exactly this order, so a change to either
    		/// method must also be made in the other.
    		/// </summary>
    		protected override void WriteChildren(PyParamsSlashNoDefault node, SerializerContext ctx)
    		{
    			ctx.Write(node.SlashNoDefault);
    			node.ParamsNoDefault.Serialize(ctx);
    			node.ParamsWithDefault.Serialize(ctx);
    			node.StarEtc.Serialize(ctx);
    		}

    		protected override PyParamsSlashNoDefault CreateObject(SerializerContext ctx)
    		{
    			// Uses the non-validating filler constructor, so the stored values come straight
    			// from the stream.
    			var tmp = new PyParamsSlashNoDefault((PySlashNoDefault) ctx.Read(), Sequence<PyParamNoDefault>.Read(ctx), Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), 0);
    			return tmp;
    		}
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	private class NodeFactory : Factory<PyParamsSlashNoDefault, PyParamsSlashNoDefault.Builder>
    	{
    		/// <summary>
    		/// The factory's error nodes come from the two error constructors, which leave every
    		/// child unset.
    		/// </summary>
    		protected override PyParamsSlashNoDefault CreateErrorNode(ref LocationInfo location)
    		{
    			return new PyParamsSlashNoDefault(ref location);
    		}

    		protected override PyParamsSlashNoDefault CreateErrorNode(Sequence<PlainAtom> data)
    		{
    			return new PyParamsSlashNoDefault(data);
    		}

    		public override PyParamsSlashNoDefault.Builder CreateBuilder(PyParamsSlashNoDefault node)
    		{
    			return new PyParamsSlashNoDefault.Builder(node);			
    		}
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	public class Builder : CompoundBuilder<PyParamsSlashNoDefault>
    	{
    		/// <summary>
    		/// With an origin, copies its children so that unchanged members carry over into the
    		/// built node. starEtc is set only when the origin has a star part, so otherwise it
    		/// stays empty.
    		/// </summary>
    		public Builder(PyParamsSlashNoDefault origin = null) : base(origin)
    		{
    			if (origin != null)
    			{
    				slashNoDefault.Value = origin.SlashNoDefault;
    				paramsNoDefault = origin.ParamsNoDefault;
    				paramsWithDefault = origin.ParamsWithDefault;
    				if (origin.StarEtc.HasValue)
    					starEtc.Value = origin.StarEtc.Value;
    			}
    		}

    		public override int TypeId
    		{
    			get { return PyConstants.ParamsSlashNoDefault; }
    		}

    		#region Members

    		public PySlashNoDefault SlashNoDefault
    		{
    			get
    			{
    				return slashNoDefault.Value;
    			}
    			set
    			{
    				// Rejects null at once, unlike the StarEtc setter.
    				this.slashNoDefault.SetValue(value ?? throw new ArgumentNullException("value", "SlashNoDefault value can't be null."),this);
    			}
    		}

    		public TBuilder GetSlashNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySlashNoDefault where TBuilder : BaseBuilder, IAstBuilder<TNode>
    	    {
    	        return GetBuilder<PySlashNoDefault, TNode, TBuilder>(factory, ref slashNoDefault);
    	    }

    	    public PySlashNoDefault.Builder GetSlashNoDefaultBuilder()
    	    {
    	        // Uses the node type's own factory, giving the default builder for the slash part.
    	        return this.GetSlashNoDefaultBuilder<PySlashNoDefault, PySlashNoDefault.Builder>(PySlashNoDefault.Factory);
    	    }

    	    public void SetSlashNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashNoDefault
    	    {
    	        slashNoDefault.SetBuilder(builder, this);
    	    }

    	    public MemberProxy<PySlashNoDefault> GetSlashNoDefaultSlot()
    	    {
    	        // The lambda returns a reference to the field, so the proxy reads and writes the
    	        // builder's own member slot.
    	        return CreateMemberProxy(this, (b) => ref b.slashNoDefault);
    	    }

    		public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder
    		{
    			// Created on first access from the current sequence and then cached. BuildImpl
    			// prefers this builder's output over paramsNoDefault.
    			get { return paramsNoDefaultBuilder ?? (paramsNoDefaultBuilder = CreateSequenceBuilder(paramsNoDefault)); }
    		}

    		public Sequence<PyParamNoDefault> ParamsNoDefault
    		{
    			get { return paramsNoDefault; }
    			set {
    				// Clearing the cached builder makes BuildImpl use the assigned sequence.
    				// Otherwise edits to the old builder would override it.
    				this.paramsNoDefault = value;
    				base.SetModified();
    				this.paramsNoDefaultBuilder = null;
    			}
    		}

    		public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
    		{
    			// Same lazy caching and priority as ParamsNoDefaultBuilder.
    			get { return paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(paramsWithDefault)); }
    		}

    		public Sequence<PyParamWithDefault> ParamsWithDefault
    		{
    			get { return paramsWithDefault; }
    			set {
    				// Drops the cached builder for the same reason as the ParamsNoDefault setter.
    				this.paramsWithDefault = value;
    				base.SetModified();
    				this.paramsWithDefaultBuilder = null;
    			}
    		}

    		public PyStarEtc StarEtc
    		{
    			get
    			{
    				return starEtc.Value;
    			}
    			set
    			{
    				// Null is not rejected here, because this child is optional.
    				this.starEtc.SetValue(value, this);
    			}
    		}
    		public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarEtc where TBuilder : BaseBuilder, IAstBuilder<TNode>
    	    {
    	        return GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref starEtc);
    	    }

    	    public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc
    	    {
    	        starEtc.SetBuilder(builder, this);
    	    }

    	    public MemberProxy<PyStarEtc> GetStarEtcSlot()
    	    {
    	        return CreateMemberProxy(this, (b) => ref b.starEtc);
    	    }

    		#endregion
    		#region Non-public members

    		Member<PySlashNoDefault> slashNoDefault;
    		Sequence<PyParamNoDefault> paramsNoDefault;
    		SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;
    		Sequence<PyParamWithDefault> paramsWithDefault;
    		SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
    		Member<PyStarEtc> starEtc;
    		protected override PyParamsSlashNoDefault BuildImpl()
    		{
    			// A builder made from an existing node rebuilds through Origin.Copy, which tracks
    			// the copy. One made from scratch emits a new node.
    			if (Origin != null)
    				return better();
    			else 
    				return best();

    			PyParamsSlashNoDefault best()
    			{
    				try
    				{
    					// For each sequence or optional member, a pending sub-builder wins over
    					// the stored value. An ArgumentNullException, for example from a
    					// SlashNoDefault that was never set, is turned into the builder's
    					// missing-member exception.
    					return PyEmit.Instance.ParamsSlashNoDefault(slashNoDefault.GetValue(), paramsNoDefaultBuilder?.Build() ?? paramsNoDefault, paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, starEtc.Builder?.Build() ?? starEtc.Value);
    				}
    				catch(ArgumentNullException nullException)
    				{
    					throw this.GetMissingMemberException(nullException);
    				}
    			}

    			PyParamsSlashNoDefault better()
    			{
    				// The star part is wrapped in Option.New because Copy takes an Option, and
    				// CopyTrackerToken links the new node to its origin.
    				return Origin.Copy(slashNoDefault.GetValue(), paramsNoDefaultBuilder?.Build() ?? paramsNoDefault, paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, Option.New<PyStarEtc>(starEtc.Builder?.Build() ?? starEtc.Value), CopyTrackerToken);
    			}

    		}

    		#endregion
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	public PyParamsSlashNoDefault Copy(
    		PySlashNoDefault slashNoDefault = null
    		, Sequence<PyParamNoDefault> paramsNoDefault = null
    		, Sequence<PyParamWithDefault> paramsWithDefault = null
    		, Option<PyStarEtc>? starEtc = null
    		, ICopyTrackerTokenSource trackerTokenSource = null)
    	{
    		// A null argument means keep the current child, so Copy cannot clear a required
    		// member. For starEtc, a nullable Option tells "not given" (null) apart from an empty
    		// Option, which removes the star part.
    		var tmp = PyEmit.Instance.CreateParamsSlashNoDefault(
    			slashNoDefault ?? this.SlashNoDefault
    			, paramsNoDefault ?? this.ParamsNoDefault
    			, paramsWithDefault ?? this.ParamsWithDefault
    			, starEtc == null ? this.StarEtc : starEtc.Value);
    		// Records the copy against the given token source.
    		TrackCopy(tmp, trackerTokenSource);
    		return tmp;
    	}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		// The context is applied to every child, the optional star part included, and the
    		// results form a new node.
    		return PyEmit.Instance.CreateParamsSlashNoDefault(
    			ctx.Apply<PySlashNoDefault>(this.SlashNoDefault)
    			, ctx.Apply<PyParamNoDefault>(this.ParamsNoDefault)
    			, ctx.Apply<PyParamWithDefault>(this.ParamsWithDefault)
    			, ctx.Apply(this.StarEtc));
    	}

    	private const long uniqueKey = 637831212093166738L;

    	static NodeFactory factory;

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    	public static Factory<PyParamsSlashNoDefault, PyParamsSlashNoDefault.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    	#endregion
    }
}
