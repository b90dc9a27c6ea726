/*
 * Defines parse-tree node types for three parenthesized or bracketed Python expression forms, plus
 * the abstract PyAtomElem base that two of them share. Each node holds its children in readonly
 * fields and exposes them by index through GetSlot and SlotCount. It is created through PyEmit,
 * through its lazily cached Factory, or by its exported Serializer. Copy and Replace make a new
 * node through PyEmit rather than changing the existing one. Each nested Builder holds editable
 * members and turns them back into a node in BuildImpl, converting a missing member into the
 * builder's own missing-member exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    // Members
    [ExcludeFromCodeCoverage]
	public class PyGroupYieldExpr : PyGroup
	{
	    #region Members
	    public readonly PyPunctuator Lpar;
	    public readonly PyYieldExpr YieldExpr;
	    public readonly PyPunctuator Rpar;
    
	    #endregion
    
	    #region Extra Members
	    /// <summary>
	    /// Tag string for this node kind. AstType and Builder.TypeId both use the
	    /// PyConstants.GroupYieldExpr value rather than this string.
	    /// </summary>
	    public const string NodeName = "GroupYieldExpr";
	
		protected override int AstType { get { return PyConstants.GroupYieldExpr; } }
	
		/// <summary>
		/// The group takes its name from the wrapped yield expression, so a node built with a null
		/// YieldExpr through the filler constructor would fail here.
		/// </summary>
		public override string GetName()
		{
			return this.YieldExpr.GetName();
		}
	
	    #endregion
    
	    #region Constructors
		
	    /// <summary>
	    /// MemberValidation runs inside the constructor initializer, so a null child throws before
	    /// any base constructor runs. It returns true only when nothing is missing, so the ternary
	    /// always passes lpar through unchanged.
	    /// </summary>
	    internal PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
	    :
	    	   this(MemberValidation(lpar, yieldExpr, rpar) ? lpar : default, yieldExpr, rpar, 0)
	    {
	    }
	    
	    private static bool MemberValidation(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
	    {
	    	// Checks the children in order and reports only the first null one. For example, with
	    	// lpar present and both yieldExpr and rpar null, the exception names "YieldExpr".
	    	string missingMember = lpar == null ? "Lpar" : yieldExpr == null ? "YieldExpr" : rpar == null ? "Rpar" : null;
	    	if (missingMember != null)
	    	{
	    	    throw new System.ArgumentNullException(missingMember, "PyGroupYieldExpr must not contain null members.");
	    	}
	    	return true;
	    }
	
	    /// <summary>
	    /// The unused int only separates this overload from the validating one. It passes no
	    /// location to the base and does no null checks; the serializer calls this directly.
	    /// </summary>
	    protected PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar, int __filler)
	    :
	        base(default(int))
	    {
	        this.Lpar = lpar;
	        this.YieldExpr = yieldExpr;
	        this.Rpar = rpar;
		}
	    
		/// <summary>
		/// Same validation as above, but the node also records the given source location and is
		/// built as a non-error node.
		/// </summary>
		internal PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar, ref LocationInfo locationInfo)
		:
		    this(ref locationInfo, MemberValidation(lpar, yieldExpr, rpar) ? lpar : default, yieldExpr, rpar)
		{
		}
	
		protected PyGroupYieldExpr(ref LocationInfo locationInfo, PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
		:
		    base(ref locationInfo, false)
		{
		    this.Lpar = lpar;
		    this.YieldExpr = yieldExpr;
		    this.Rpar = rpar;
		}
		
		/// <summary>
		/// Lets a subclass pick the error flag itself. The children are left unset.
		/// </summary>
		protected PyGroupYieldExpr(ref LocationInfo locationInfo, bool isError)
		:
		    base(ref locationInfo, isError)
		{
		}
	
		protected internal PyGroupYieldExpr(Sequence<PlainAtom> text)
		:
		    base(text)
		{
		}
	
		/// <summary>
		/// Error-node form used by the factory when parsing fails at a location: isError is true
		/// and all three children stay null.
		/// </summary>
		protected internal PyGroupYieldExpr(ref LocationInfo locationInfo) 
		:
		    base(ref locationInfo, true)
		{
		}
	
		protected PyGroupYieldExpr(PlainAtom node)
		:
		    base(node)
		{
		}
		#endregion
        
	    #region Compound
		/// <summary>
		/// Maps slot 0, 1 and 2 to Lpar, YieldExpr and Rpar, so generic traversal sees the children
		/// in source order. Any other index throws, which matches SlotCount being 3.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
	    {
	        switch (index)
	        {
	            case 0: return slot.Fill(this.Lpar);
	            case 1: return slot.Fill(this.YieldExpr);
	            case 2: return slot.Fill(this.Rpar);
	            default: throw new System.ArgumentException("Index out of bounds");
	        }
	    }
	
	    protected override int SlotCount { get { return 3; } }
		#endregion
	    
	    #region Semantics
	    #endregion
	
	    #region Factory
	    /// <summary>
	    /// Cached on first access to Factory, so later reads return the same Factory344 instance.
	    /// </summary>
	    private static Factory344 factory;
		public static new Factory<PyGroupYieldExpr, Builder> Factory { get { return factory ?? (factory = new Factory344()); } }
	    /// <summary>
	    /// Supplies error nodes for failed parses and opens a Builder preloaded from an existing
	    /// node.
	    /// </summary>
	    private class Factory344 : Factory<PyGroupYieldExpr, Builder>
	    {
			protected override PyGroupYieldExpr CreateErrorNode(ref LocationInfo location)
			{
				return new PyGroupYieldExpr(ref location);
			}
	
			protected override PyGroupYieldExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyGroupYieldExpr(text);
			}
	
			public sealed override Builder CreateBuilder(PyGroupYieldExpr node)
			{
				return new Builder(node);
			}
	    }
		#endregion
	
		#region Serialization
		/// <summary>
		/// Identifier that the Serializer reports through Key. The number is not used anywhere else
		/// in this class.
		/// </summary>
		private const long uniqueKey = 638309936253211010L;
    
		/// <summary>
		/// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so a MEF
		/// container can discover it without an explicit registration.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyGroupYieldExpr>
		{
	        public sealed override long Key { get { return uniqueKey; } }
	        /// <summary>
	        /// The write order Lpar, YieldExpr, Rpar must match the three reads in CreateObject.
	        /// Reordering either side would cast the wrong child.
	        /// </summary>
	        protected sealed override void WriteChildren(PyGroupYieldExpr node, SerializerContext ctx)
	        {
	            ctx.Write(node.Lpar);
	            ctx.Write(node.YieldExpr);
	            ctx.Write(node.Rpar);
	        }
	
	        /// <summary>
	        /// C# evaluates the arguments left to right, so the three Read calls happen in the same
	        /// order the children were written.
	        /// </summary>
	        protected sealed override PyGroupYieldExpr CreateObject (SerializerContext ctx)
	        {
	            return new PyGroupYieldExpr((PyPunctuator)ctx.Read(), (PyYieldExpr)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
	        }
	    }
		#endregion
        
	    #region Copying
	    /// <summary>
	    /// Reuses the same Lpar and Rpar objects and replaces only the yield expression. A null
	    /// argument keeps the current one.
	    /// </summary>
	    public PyGroupYieldExpr Copy(PyYieldExpr yieldExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
	        PyGroupYieldExpr result = PyEmit.Instance.CreateGroupYieldExpr(Lpar, yieldExpr ?? this.YieldExpr, Rpar);
			// Links the new node to this one through TrackCopy, using the caller's token source
			// when one is given.
			this.TrackCopy(result, trackerTokenSource);
	        return result;
	    }
    
	    /// <summary>
	    /// Runs the replacer over each child, including the punctuators, and builds a fresh node
	    /// from the results.
	    /// </summary>
	    protected sealed override Compound Replace(ReplacerContext ctx)
	    {
	        return PyEmit.Instance.CreateGroupYieldExpr(ctx.Apply(Lpar), ctx.Apply(YieldExpr), ctx.Apply(Rpar));
	    }

		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyGroupYieldExpr>
		{
		    /// <summary>
		    /// The only editable member: the builder exposes no Lpar or Rpar, and when it has no
		    /// origin, BuildImpl passes only the yield expression and comments to PyEmit.
		    /// </summary>
		    private Member<PyYieldExpr> yieldExpr;
            public Builder(PyGroupYieldExpr origin = null):
            	base(origin)
            {
	            if (origin != null)
	            {
	                // Seeds the member from the origin, so an untouched builder rebuilds an
	                // equivalent node.
	                this.yieldExpr.Value = origin.YieldExpr;
	            }
            }
            
            public sealed override int TypeId { get { return PyConstants.GroupYieldExpr; } }
            
            public PyYieldExpr YieldExpr 
            {
                get
                {
                    return this.yieldExpr.Value;
                }
                set
                {
                    // A null assignment throws at once instead of failing later in BuildImpl.
                    this.yieldExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "YieldExpr value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets a nested builder for the yield-expression member through the given factory. It
            /// works on the member by ref, so any builder state stored in the member stays with
            /// this builder.
            /// </summary>
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyYieldExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
            	return ((IBaseBuilder)this).GetBuilder<PyYieldExpr, TNode, TBuilder>(factory, ref this.yieldExpr);
            }
            
            public void SetYieldExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyYieldExpr
            {
            	this.yieldExpr.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyYieldExpr> GetYieldExprSlot()
            {
            	// The lambda returns the field by ref, so the proxy reads and writes this
            	// builder's own member rather than a copy of it.
            	return BaseBuilder.CreateMemberProxy(this, bi => ref bi.yieldExpr);
            }
		
			/// <summary>
			/// With an origin, the node is rebuilt by Copy, which keeps the origin's punctuators
			/// and records the copy with CopyTrackerToken. Without an origin, PyEmit builds the
			/// node from the yield expression and base.Comments.
			/// </summary>
			protected sealed override PyGroupYieldExpr BuildImpl()
			{
			    if (this.Origin != null)
			    {
			        return this.Origin.Copy(yieldExpr.GetValue(), this.CopyTrackerToken);
			    }
			
			    try
			    {
			    	return PyEmit.Instance.GroupYieldExpr(yieldExpr.GetValue(), base.Comments);
			    }
			    catch (System.ArgumentNullException e)
			    {
			    	// Turns the ArgumentNullException thrown by node validation into the builder's
			    	// missing-member error.
			    	throw GetMissingMemberException(e);
			    }
			}
		}
		// of inner class Builder
		#endregion
	}

    /// <summary>
    /// A dictionary display used as an atom, wrapping a single PyDict child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyAtomDict : PyAtomElem
    {
        #region Members
        public readonly PyDict Dict;

        #endregion

        #region Extra Members
        public const string NodeName = "AtomDict";

        protected override int AstType { get { return PyConstants.AtomDict; } }

        public override string GetName()
        {
            return this.Dict.GetName();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Validates inside the initializer, so a null dict throws ArgumentNullException naming
        /// "Dict" before the base constructor runs.
        /// </summary>
        internal PyAtomDict(PyDict dict)
        :
               this(MemberValidation(dict) ? dict : default, 0)
        {
        }

        private static bool MemberValidation(PyDict dict)
        {
            string missingMember = dict == null ? "Dict" : null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "PyAtomDict must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation and location. The serializer uses this with whatever child it reads.
        /// </summary>
        protected PyAtomDict(PyDict dict, int __filler)
        :
            base(default(int))
        {
            this.Dict = dict;
        }

        internal PyAtomDict(PyDict dict, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(dict) ? dict : default)
        {
        }

        protected PyAtomDict(ref LocationInfo locationInfo, PyDict dict)
        :
            base(ref locationInfo, false)
        {
            this.Dict = dict;
        }

        protected PyAtomDict(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }

        protected internal PyAtomDict(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }

        /// <summary>
        /// Error-node form: isError is true and Dict stays null.
        /// </summary>
        protected internal PyAtomDict(ref LocationInfo locationInfo) 
        :
            base(ref locationInfo, true)
        {
        }

        protected PyAtomDict(PlainAtom node)
        :
            base(node)
        {
        }
        #endregion

        #region Compound
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Dict);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Semantics
        #endregion

        #region Factory
        /// <summary>
        /// Lazily created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory345 factory;
        public static new Factory<PyAtomDict, Builder> Factory { get { return factory ?? (factory = new Factory345()); } }
        private class Factory345 : Factory<PyAtomDict, Builder>
        {
    		protected override PyAtomDict CreateErrorNode(ref LocationInfo location)
    		{
    			return new PyAtomDict(ref location);
    		}

    		protected override PyAtomDict CreateErrorNode(Sequence<PlainAtom> text)
    		{
    			return new PyAtomDict(text);
    		}

    		public sealed override Builder CreateBuilder(PyAtomDict node)
    		{
    			return new Builder(node);
    		}
        }
        #endregion

    	#region Serialization
    	private const long uniqueKey = 638309936253211940L;

    	[Export(typeof(ISerializerDelegate))]
    	internal class Serializer : CompoundSerializer<PyAtomDict>
    	{
            public sealed override long Key { get { return uniqueKey; } }
            protected sealed override void WriteChildren(PyAtomDict node, SerializerContext ctx)
            {
                // Writes one child, which CreateObject reads back as a PyDict.
                ctx.Write(node.Dict);
            }

            protected sealed override PyAtomDict CreateObject (SerializerContext ctx)
            {
                return new PyAtomDict((PyDict)ctx.Read(), 0);
            }
        }
    	#endregion

        #region Copying
        /// <summary>
        /// Builds the copy through Dict.Copy, handing it the optional double-star pairs and the
        /// same token source, then wraps the result in a new atom. The default of null is passed on
        /// unchanged, so what it means is decided by Dict.Copy.
        /// </summary>
        public PyAtomDict Copy(Option<PyDoubleStarKvpairs>? doubleStarKvpairs = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyAtomDict result = PyEmit.Instance.CreateAtomDict(Dict.Copy(doubleStarKvpairs, trackerTokenSource));
    		this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to the single child and wraps the result in a new atom.
        /// </summary>
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAtomDict(ctx.Apply(Dict));
        }

    	#endregion
    	#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyAtomDict>
		{
		    private Member<PyDict> dict;
            public Builder(PyAtomDict origin = null):
            	base(origin)
            {
	            if (origin != null)
	            {
	                this.dict.Value = origin.Dict;
	            }
            }
            
            public sealed override int TypeId { get { return PyConstants.AtomDict; } }
            
            public PyDict Dict 
            {
                get
                {
                    return this.dict.Value;
                }
                set
                {
                    // Null is rejected at assignment, which keeps Dict usable as a fallback in
                    // BuildImpl.
                    this.dict.SetValue(value ?? throw new System.ArgumentNullException("value", "Dict value can't be null."), this);
                }
            }
            
            public TBuilder GetDictBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDict where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
            	return ((IBaseBuilder)this).GetBuilder<PyDict, TNode, TBuilder>(factory, ref this.dict);
            }
            
            public void SetDictBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDict
            {
            	this.dict.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyDict> GetDictSlot()
            {
            	// The by-ref lambda lets the proxy update this builder's own dict member.
            	return BaseBuilder.CreateMemberProxy(this, bi => ref bi.dict);
            }
		
			/// <summary>
			/// Unlike the other builders here, this one has no origin branch, so it always builds a
			/// new node through PyEmit even when it started from an existing one.
			/// </summary>
			protected sealed override PyAtomDict BuildImpl()
			{
			    try
			    {
			    	// A nested builder set on the member takes priority and is built now. Only
			    	// when there is none is the stored Dict value used.
			    	return PyEmit.Instance.AtomDict(this.dict.Builder?.Build() ?? this.dict.Value);
			    }
			    catch (System.ArgumentNullException e)
			    {
			    	throw GetMissingMemberException(e);
			    }
			}
		}
		// of inner class Builder
		#endregion
	}

    /// <summary>
    /// A dictionary comprehension used as an atom, wrapping a single PyDictComp child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyAtomDictComp : PyAtomElem
    {
        #region Members
        public readonly PyDictComp DictComp;

        #endregion

        #region Extra Members
        public const string NodeName = "AtomDictComp";

        protected override int AstType { get { return PyConstants.AtomDictComp; } }

        public override string GetName()
        {
            return this.DictComp.GetName();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Validates inside the initializer, so a null dictComp throws ArgumentNullException naming
        /// "DictComp".
        /// </summary>
        internal PyAtomDictComp(PyDictComp dictComp)
        :
               this(MemberValidation(dictComp) ? dictComp : default, 0)
        {
        }

        private static bool MemberValidation(PyDictComp dictComp)
        {
            string missingMember = dictComp == null ? "DictComp" : null;
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "PyAtomDictComp must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Bypasses validation and location info; it is the path used by deserialization.
        /// </summary>
        protected PyAtomDictComp(PyDictComp dictComp, int __filler)
        :
            base(default(int))
        {
            this.DictComp = dictComp;
        }

        internal PyAtomDictComp(PyDictComp dictComp, ref LocationInfo locationInfo)
        :
            this(ref locationInfo, MemberValidation(dictComp) ? dictComp : default)
        {
        }

        protected PyAtomDictComp(ref LocationInfo locationInfo, PyDictComp dictComp)
        :
            base(ref locationInfo, false)
        {
            this.DictComp = dictComp;
        }

        protected PyAtomDictComp(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }

        protected internal PyAtomDictComp(Sequence<PlainAtom> text)
        :
            base(text)
        {
        }

        /// <summary>
        /// Error-node form: isError is true and DictComp stays null.
        /// </summary>
        protected internal PyAtomDictComp(ref LocationInfo locationInfo) 
        :
            base(ref locationInfo, true)
        {
        }

        protected PyAtomDictComp(PlainAtom node)
        :
            base(node)
        {
        }
        #endregion

        #region Compound
        /// <summary>
        /// Only index 0 is valid, in step with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.DictComp);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Semantics
        #endregion

        #region Factory
        /// <summary>
        /// Created on first access to Factory and cached in this static field.
        /// </summary>
        private static Factory346 factory;
        public static new Factory<PyAtomDictComp, Builder> Factory { get { return factory ?? (factory = new Factory346()); } }
        private class Factory346 : Factory<PyAtomDictComp, Builder>
        {
    		protected override PyAtomDictComp CreateErrorNode(ref LocationInfo location)
    		{
    			return new PyAtomDictComp(ref location);
    		}

    		protected override PyAtomDictComp CreateErrorNode(Sequence<PlainAtom> text)
    		{
    			return new PyAtomDictComp(text);
    		}

    		public sealed override Builder CreateBuilder(PyAtomDictComp node)
    		{
    			return new Builder(node);
    		}
        }
        #endregion

    	#region Serialization
    	private const long uniqueKey = 638309936253212850L;

    	[Export(typeof(ISerializerDelegate))]
    	internal class Serializer : CompoundSerializer<PyAtomDictComp>
    	{
            public sealed override long Key { get { return uniqueKey; } }
            protected sealed override void WriteChildren(PyAtomDictComp node, SerializerContext ctx)
            {
                ctx.Write(node.DictComp);
            }

            /// <summary>
            /// Reads back the single PyDictComp child written by WriteChildren.
            /// </summary>
            protected sealed override PyAtomDictComp CreateObject (SerializerContext ctx)
            {
                return new PyAtomDictComp((PyDictComp)ctx.Read(), 0);
            }
        }
    	#endregion

        #region Copying
        /// <summary>
        /// Delegates to DictComp.Copy with the optional key-value pair and clauses, passing null
        /// when a part is to be kept, then wraps the result in a new atom.
        /// </summary>
        public PyAtomDictComp Copy(PyKvpair kvpair = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyAtomDictComp result = PyEmit.Instance.CreateAtomDictComp(DictComp.Copy(kvpair, forIfClauses, trackerTokenSource));
    		this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAtomDictComp(ctx.Apply(DictComp));
        }

    	#endregion
    	#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyAtomDictComp>
		{
		    private Member<PyDictComp> dictComp;
            public Builder(PyAtomDictComp origin = null):
            	base(origin)
            {
	            if (origin != null)
	            {
	                this.dictComp.Value = origin.DictComp;
	            }
            }
            
            public sealed override int TypeId { get { return PyConstants.AtomDictComp; } }
            
            public PyDictComp DictComp 
            {
                get
                {
                    return this.dictComp.Value;
                }
                set
                {
                    // Null assignments throw immediately.
                    this.dictComp.SetValue(value ?? throw new System.ArgumentNullException("value", "DictComp value can't be null."), this);
                }
            }
            
            public TBuilder GetDictCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDictComp where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
            	return ((IBaseBuilder)this).GetBuilder<PyDictComp, TNode, TBuilder>(factory, ref this.dictComp);
            }
            
            /// <summary>
            /// Shorthand for the generic overload using PyDictComp's own factory, so callers get a
            /// PyDictComp.Builder without naming type arguments.
            /// </summary>
            public PyDictComp.Builder GetDictCompBuilder()
            {
            	return this.GetDictCompBuilder<PyDictComp, PyDictComp.Builder>(PyDictComp.Factory);
            }
            
            public void SetDictCompBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDictComp
            {
            	this.dictComp.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyDictComp> GetDictCompSlot()
            {
            	// Uses a by-ref lambda so the proxy works on this builder's member itself.
            	return BaseBuilder.CreateMemberProxy(this, bi => ref bi.dictComp);
            }
		
			/// <summary>
			/// Has no origin branch either: it always rebuilds through PyEmit from the member's
			/// current value. A missing value surfaces as the builder's missing-member exception.
			/// </summary>
			protected sealed override PyAtomDictComp BuildImpl()
			{
			    try
			    {
			    	return PyEmit.Instance.AtomDictComp(dictComp.GetValue());
			    }
			    catch (System.ArgumentNullException e)
			    {
			    	throw GetMissingMemberException(e);
			    }
			}
		}
		// of inner class Builder
		#endregion
	}

    // Classifiers
    [ExcludeFromCodeCoverage]
	public abstract class PyAtomElem : PyCompound
	{
	    #region Extra Members
	    public const string NodeName = "AtomElem";
	
	    #endregion
    
	    #region Constructors
		
	    /// <summary>
	    /// The int only selects the overload. The base gets default(int) whatever value is passed.
	    /// </summary>
	    protected PyAtomElem(int __filler)
	    :
	        base(default(int))
		{
		}
	    
		protected PyAtomElem(ref LocationInfo locationInfo, bool isError)
		:
		    base(ref locationInfo, isError)
		{
		}
	
		protected PyAtomElem(Sequence<PlainAtom> text)
		:
		    base(text)
		{
		}
	
		/// <summary>
		/// Location-only construction always marks the node as an error, just like the error
		/// constructors in the subclasses.
		/// </summary>
		protected PyAtomElem(ref LocationInfo locationInfo) 
		:
		    base(ref locationInfo, true)
		{
		}
	
		protected PyAtomElem(PlainAtom node)
		:
		    base(node)
		{
		}
		#endregion
        
	    #region Compound
	    #endregion
	    
	    #region Semantics
	    #endregion
	}

}
