/*
 * Defines an immutable syntax node with a single keyword child, together with validated
 * construction, slot access, serialization, a builder and copy and replace support. The internal
 * constructors reject a null keyword and then delegate to protected constructors that only store
 * it. The error-node constructors leave it null. The Builder works with the keyword's enum value
 * rather than the node: it reads Kind from an origin, and building turns the value back into a
 * keyword node through TdsEmit.
 */
using System;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents a TdsMLNullsOrBlanks.
	/// </summary>
	public class TdsMLNullsOrBlanks : TdsStat, IMLoadAst
	{
		
		
		/// <summary>
		/// Represents the nullsOrBlanksKeyword of this TdsMLNullsOrBlanks.
		/// </summary>
		public readonly TdsNullsOrBlanksKeyword NullsOrBlanksKeyword;
		/// <summary>
		/// The name of the node.
		/// </summary>
		public new const string NodeName = @"MLNullsOrBlanks";
		
		/// <summary>
		/// Validation runs inside the chaining argument, so a null keyword throws before the base
		/// constructor runs; the default(int) selects the filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLNullsOrBlanks(TdsNullsOrBlanksKeyword nullsOrBlanksKeyword)
		    : this(MemberValidation(nullsOrBlanksKeyword) ? nullsOrBlanksKeyword : null, default(int))
		{
			
		}
		
		/// <summary>
		/// Checks only the single member, and returns true so it can be used inside a
		/// constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsNullsOrBlanksKeyword nullsOrBlanksKeyword)
		{
		    string invalidMemberName = null;
		    invalidMemberName = invalidMemberName ?? ((nullsOrBlanksKeyword == null) ? "NullsOrBlanksKeyword" : null);
		    if (invalidMemberName != null)
		        throw new ArgumentNullException(invalidMemberName, "TdsMLNullsOrBlanks must not contain null members.");
		    return true;
		}
		
		/// <summary>
		/// The __filler argument only distinguishes this overload and is not used. Nothing is
		/// checked here, so deserialization can pass a value through directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLNullsOrBlanks(TdsNullsOrBlanksKeyword nullsOrBlanksKeyword, int __filler)
		    : base(default(int))
		{
		    this.NullsOrBlanksKeyword = nullsOrBlanksKeyword;
		}
		
		/// <summary>
		/// Validates first and then records the source location. The protected overload tells the
		/// base that this is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLNullsOrBlanks(TdsNullsOrBlanksKeyword nullsOrBlanksKeyword, ref LocationInfo locationInfo)
		    : this(ref locationInfo, 	MemberValidation(nullsOrBlanksKeyword) ? nullsOrBlanksKeyword : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsMLNullsOrBlanks(ref LocationInfo locationInfo, TdsNullsOrBlanksKeyword nullsOrBlanksKeyword)
		    : base(ref locationInfo, false)
		{
		   this.NullsOrBlanksKeyword = nullsOrBlanksKeyword;
		}
		
		/// <summary>
		/// An error node that keeps the given isError flag and leaves NullsOrBlanksKeyword null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLNullsOrBlanks(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		    
		}
		
		/// <summary>
		/// An error node made from raw text atoms, with no keyword set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLNullsOrBlanks(Sequence<PlainAtom> text)
		    : base(text)
		{
		    
		}
		
		/// <summary>
		/// An error node with only a location; it always passes true for isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLNullsOrBlanks(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected TdsMLNullsOrBlanks(PlainAtom node)
		    : base(node)
		{ }
		
		
		/// <summary>
		/// Returns the same constant as Builder.TypeId.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.MLNullsOrBlanks; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // Index 0 is the only slot and holds the keyword; any other index throws, which
		    // matches SlotCount of 1.
		    switch (index)
		    {
		        case 0: return slot.Fill(this.NullsOrBlanksKeyword);
		        default: throw new ArgumentException("Index out of bounds");
		
		    }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		
		/// <summary>
		/// Created on the first read of Factory and then reused.
		/// </summary>
		static new NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsMLNullsOrBlanks, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsMLNullsOrBlanks, Builder>
		{
		    protected override TdsMLNullsOrBlanks CreateErrorNode(ref LocationInfo location)
		    {
		        return new TdsMLNullsOrBlanks(ref location);
		    }
		
		    protected override TdsMLNullsOrBlanks CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new TdsMLNullsOrBlanks(text);
		    }
		
		    public override Builder CreateBuilder(TdsMLNullsOrBlanks node)
		    {
		        return new Builder(node);
		    }
		}
		
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723739037095L;
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsMLNullsOrBlanks>
		{
		    public override long Key { get { return uniqueKey; } }
		
		    /// <summary>
		    /// Writes the keyword node itself, not its enum value, so CreateObject casts the object
		    /// it reads back to TdsNullsOrBlanksKeyword.
		    /// </summary>
		    protected override void WriteChildren(TdsMLNullsOrBlanks node, SerializerContext ctx)
		    {
		        ctx.Write(node.NullsOrBlanksKeyword);
		    }
		
		    protected override TdsMLNullsOrBlanks CreateObject(SerializerContext ctx)
		    {
		        // Goes through the unvalidated filler constructor, so a null value read from the
		        // stream is not rejected here.
		        return new TdsMLNullsOrBlanks((TdsNullsOrBlanksKeyword) ctx.Read(), default(int));
		    }
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsMLNullsOrBlanks>
		{
		    /// <summary>
		    /// Stores the enum value, not the keyword node. Without an origin it keeps the enum's
		    /// default value until it is assigned.
		    /// </summary>
		    NullsOrBlanksKeyword	nullsOrBlanksKeyword;
		
		    public Builder(TdsMLNullsOrBlanks origin = null)
		        : base(origin)  
		    {
		        if (origin != null)
		        {
		            // Converts the origin's keyword node to its enum value by casting Kind.
		            this.nullsOrBlanksKeyword 	= (NullsOrBlanksKeyword)origin.NullsOrBlanksKeyword.Kind;
		        }
		    }
		
		    public override int TypeId { get { return TdsConstants.MLNullsOrBlanks; } }
		    
		    public NullsOrBlanksKeyword NullsOrBlanksKeyword
		    {
		        get{ return this.nullsOrBlanksKeyword;}
		        set
		        {
		            this.nullsOrBlanksKeyword = value;
		            // Marks the builder as modified on every assignment, even when the value does
		            // not change.
		            SetModified();
		        }
		    }
		
		    protected override TdsMLNullsOrBlanks BuildImpl()
		    {
		        // The enum field can never be null, so Copy always gets a value and creates a new
		        // keyword node, even when the kind is unchanged.
		        if (Origin != null)
		            return Origin.Copy(nullsOrBlanksKeyword, CopyTrackerToken);
		        try
		        {
		            // Emission receives the enum value and the comments; an ArgumentNullException
		            // from it is turned into a missing-member error.
		            return TdsEmit.Instance.MLNullsOrBlanks(nullsOrBlanksKeyword, Comments);
		        }
		        catch (ArgumentNullException ex)
		        {
		            throw GetMissingMemberException(ex);
		        }
		    }
		}
		
		[ExcludeFromCodeCoverage]
		public TdsMLNullsOrBlanks Copy(NullsOrBlanksKeyword? nullsOrBlanksKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    // A null argument reuses the existing keyword node. Any value is turned into a new
		    // node by TdsEmit.NullsOrBlanksKeyword.
		    var copy = TdsEmit.Instance.CreateMLNullsOrBlanks(	nullsOrBlanksKeyword == null
		                                                    ? this.NullsOrBlanksKeyword
		                                                    : TdsEmit.Instance.NullsOrBlanksKeyword((NullsOrBlanksKeyword)nullsOrBlanksKeyword));
		    this.TrackCopy(copy, trackerTokenSource);
		    return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{   
		    // Applies the replacer context to the keyword and emits a new node from the result.
		    return TdsEmit.Instance.CreateMLNullsOrBlanks(
		                      ctx.Apply(this.NullsOrBlanksKeyword));
		}
	}

}
