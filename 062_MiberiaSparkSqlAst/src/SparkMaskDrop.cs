/*
 * Represents the DROP MASK alter-column action as an immutable syntax-tree node with two keyword
 * children, Drop and Mask. The internal constructors null-check both keywords before assigning.
 * The filler-argument overload used by deserialization assigns without checks. GetSlot exposes the
 * keywords at indices 0 and 1, and the serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder all create nodes through SparkEmit. The Builder has no settable
 * members, so a build without an origin passes only Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
	#region Nodes

	using Miberia.Assessment.AssessmentMode.Attributes;

	[Category("DDL Content", true, false)]
	[GrammarElement("DROP MASK", true, false)]
	public class SparkMaskDrop: SqlAlterColumnAction
	{
	    public readonly SqlKeyword Drop;
	    public readonly SparkKeyword Mask;
	
	    #region Language Constants
	
	    public const string NodeName="MaskDrop";
	    private static readonly Nil InitToken;
	
	    #endregion
	    
	    /// <summary>
	    /// Validation runs in the constructor-chain argument, so a null keyword throws before the
	    /// fields are set; if both are null, the exception names Drop.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SparkMaskDrop(SqlKeyword drop, SparkKeyword mask):
	    this(
	        MemberValidation(drop, mask)? drop: default,
	        mask,
	        0
	    )
	    {
	    }
	    
	    [ExcludeFromCodeCoverage]
	    static bool MemberValidation(SqlKeyword drop, SparkKeyword mask)
	    {
	        string name=
	            drop==null?"Drop":
	            mask==null?"Mask":
	            null;
	        if(name!=null) throw new ArgumentNullException(name, "SparkMaskDrop must not contain null members.");
	        return true;
	    }
	    
	    /// <summary>
	    /// Unchecked overload, distinguished only by the unused __filler; CreateObject calls it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SparkMaskDrop(SqlKeyword drop, SparkKeyword mask, int __filler):
	        base(0)
	    {
			_=InitToken;
	        Drop=drop;
	        Mask=mask;
	    }
	
	    [ExcludeFromCodeCoverage]
	    internal SparkMaskDrop(SqlKeyword drop, SparkKeyword mask, ref LocationInfo locationInfo):
	        this(
	            ref locationInfo, 
	            MemberValidation(drop, mask)? drop: default,
	            mask
	        )
	    {
	    }
	
	    /// <summary>
	    /// Assigns the keywords along with the source location and marks the node as not an error.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SparkMaskDrop(ref LocationInfo locationInfo, SqlKeyword drop, SparkKeyword mask):
	        base(ref locationInfo, false)
	    {
			_=InitToken;
	        Drop=drop;
	        Mask=mask;
	    }
	
	    /// <summary>
	    /// The error-node constructors here and below leave Drop and Mask null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SparkMaskDrop(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	    {
			_=InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected internal SparkMaskDrop(Sequence<PlainAtom> text): base(text)
	    {
			_=InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected internal SparkMaskDrop(ref LocationInfo locationInfo): base(ref locationInfo, true)
	    {
			_=InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected SparkMaskDrop(PlainAtom node):
	        base(node)
	    {
			_=InitToken;
	    }
	
	    #region Slots
	
	    [ExcludeFromCodeCoverage]
	    protected override int AstType
	    {
	        get
	        {
	            return SparkConstants.MaskDrop;
	        }
	    }
	
	    /// <summary>
	    /// 0 is Drop, 1 is Mask, and anything else throws; SlotCount must stay 2 to match.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int GetSlot(int index, ref Slot slot)
	    {
	        return
	            index==0?
	                slot.Fill(Drop):
	            index==1?
	                slot.Fill(Mask):
	                throw new ArgumentException("Index out of bounds");
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected override int SlotCount
	    {
	        get
	        {
	            return 2;
	        }
	    }
	
	    #endregion
	
	    static NodeFactory factory;
	
	    /// <summary>
	    /// NodeFactory is created on first access and reused after that.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public static Factory<SparkMaskDrop, Builder> Factory
	    {
	        get{
	            return factory = factory ?? new NodeFactory();
	        }
	    }
	
	    /// <summary>
	    /// Takes no member arguments, so the copy always reuses both keywords of this node; the
	    /// tracker token source only affects copy tracking.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public SparkMaskDrop Copy(
	        ICopyTrackerTokenSource trackerTokenSource=null
	    )
	    {
	        var copy=SparkEmit.Instance.CreateMaskDrop(
	            this.Drop,
	            this.Mask
	        );
	        this.TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }
	
	    #region Replace
	
	    /// <summary>
	    /// Passes both keywords through the replacer context and emits a new node from the results.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx)
	    {
	        return SparkEmit.Instance.CreateMaskDrop(
	            ctx.Apply(this.Drop),
	            ctx.Apply(this.Mask)
	        )
	        ;
	    }
	
	    #endregion
	    
	    [ExcludeFromCodeCoverage]
	    public override LanguageServices Services {
	        get {
	            return SparkLanguageServices.Instance;
	        }
	    }
	    
	    /// <summary>
	    /// Copies the language-wide token once for this type, which makes SparkLanguageServices
	    /// initialize before any node of this type exists.
	    /// </summary>
	    static SparkMaskDrop()
	    {
	        InitToken=SparkLanguageServices.InitToken;
	    }
	    
	    /// <summary>
	    /// Error nodes come from the location-only or the text constructor, and builders wrap an
	    /// existing node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    class NodeFactory : Zenletia.Common.AST.Factory<SparkMaskDrop, SparkMaskDrop.Builder>
	    {
	        protected override SparkMaskDrop CreateErrorNode(ref LocationInfo location) {
	            return new SparkMaskDrop(ref location);
	        }
	
	        protected override SparkMaskDrop CreateErrorNode(Sequence<PlainAtom> text) {
	            return new SparkMaskDrop(text);
	        }
	
	        public override SparkMaskDrop.Builder CreateBuilder(
	            SparkMaskDrop node
	        ) {
	            return new SparkMaskDrop.Builder(node);
	        }
	    }
	    #region Serializer
	    
	    /// <summary>
	    /// The write order, Drop then Mask, must match the read order in CreateObject.
	    /// </summary>
	    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
	     internal class Serializer:
	        Compound.CompoundSerializer<SparkMaskDrop>
	    {
	        public override long Key { 
	            get {
	                return uniqueKey; 
	            }
	        }
	
	        protected override void WriteChildren(
	            SparkMaskDrop node, Zenletia.Common.Serialization.SerializerContext ctx
	        ) {
	            ctx.Write(node.Drop);
	            ctx.Write(node.Mask);
	        }
	
	        /// <summary>
	        /// Uses the unchecked constructor, so stored null keywords are not rejected when read
	        /// back.
	        /// </summary>
	        protected override SparkMaskDrop CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
	            return new SparkMaskDrop(
	                (SqlKeyword)ctx.Read(),
	                (SparkKeyword)ctx.Read(),
	                0
	            );
	        }
	    }
	    
	    #endregion
	    /// <summary>
	    /// Serializer key for this node type, distinct from SparkAlterColumnDefinition's key.
	    /// </summary>
	    const long uniqueKey=639276723765185140L;
	    [ExcludeFromCodeCoverage]
	    public class Builder:
	        Zenletia.Common.AST.CompoundBuilder<SparkMaskDrop>
	    {
	        /// <summary>
	        /// Holds no member state; the origin is kept only by the base class.
	        /// </summary>
	        public Builder(SparkMaskDrop origin=null):
	            base(origin)
	        {
	        }
	
	        public override int TypeId
	        {
	            get
	            {
	                return SparkConstants.MaskDrop;
	            }
	        }
	        
	        /// <summary>
	        /// With an Origin, Copy reproduces its keywords. Without one, only Comments are passed,
	        /// and an ArgumentNullException from SparkEmit is rethrown as a missing-member error.
	        /// </summary>
	        protected override SparkMaskDrop BuildImpl() {
	            if(Origin!=null)
	            {
	                return Origin.Copy(
	                    this.CopyTrackerToken
	                );
	            }
	            try
	            {
	                return SparkEmit.Instance.MaskDrop(
	                    Comments
	                );
	            }
	            catch(ArgumentNullException ex)
	            {
	                throw GetMissingMemberException(ex);
	            }
	        }
	    }
	
	    #region Members
	
	    #endregion
	}
	#endregion
}
