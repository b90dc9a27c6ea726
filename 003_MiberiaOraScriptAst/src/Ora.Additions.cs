/*
 * Defines two Oracle-script AST node types: a keyword atom for the wrapped/truncated keyword kind,
 * and a statement node that holds a single declaration item. Both are produced through
 * OrasEmit.Instance, and each has a nested serializer exported as ISerializerDelegate and
 * identified by a fixed long key. The statement node follows the compound pattern: validating
 * constructors for normal nodes, error constructors that take a location or raw atoms, one child
 * slot read by index, and a Builder whose BuildImpl emits a fresh node from its member value.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
// added usings
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast
{
	/// <summary>
	/// Keyword atom whose kind is a WrappedTruncatedEnum value cast to the base Keyword type, so
	/// the enum's numeric value is passed to the base unchanged.
	/// </summary>
	public class OrasWrappedTruncatedKeyword : OrasKeyword
	{
		private const long uniqueKey = 639276724018065216L;

		/// <summary>
		/// Obtained once, when the type is initialized, from Atom.GetNodeIndex, and returned by
		/// NodeIndex for every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		internal OrasWrappedTruncatedKeyword(WrappedTruncatedEnum kind, ref EmitMetadata md)
			: base( (Keyword)kind , ref md)
		{
		}

		internal OrasWrappedTruncatedKeyword(string text, WrappedTruncatedEnum kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Parameterless constructor that the serializer's CreateObject calls.
		/// </summary>
		protected OrasWrappedTruncatedKeyword()
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.WrappedTruncatedKeyword;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		/// <summary>
		/// Lets a WrappedTruncatedEnum value be used wherever this keyword node is expected; the
		/// node comes from OrasEmit.Instance with no attached comments.
		/// </summary>
		public static implicit operator OrasWrappedTruncatedKeyword(WrappedTruncatedEnum kind)
		{
			return OrasEmit.Instance.WrappedTruncatedKeyword(kind, default(Comments));
		}

		/// <summary>The Serializer for WrappedTruncatedKeyword.</summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OrasWrappedTruncatedKeyword>
		{
			protected override OrasWrappedTruncatedKeyword CreateObject(SerializerContext ctx)
			{
				return new OrasWrappedTruncatedKeyword();
			}

			/// <summary>
			/// Ties serialized records to this serializer, so it has to differ from every other
			/// serializer's key.
			/// </summary>
			public override long Key => uniqueKey;
		}
	}

	/// <summary>
	/// Models a declaration item statement.
	/// </summary>
	[ExcludeFromCodeCoverage(Justification = "This is a temporal fix until SCT-3520 is completed. This AST should not be parsed nor need factory")]
	public class OrasDeclarationItemStat : OrasStat
	{
	  public const string NodeName = "DeclarationItemStat";
  
	  /// <summary>
	  /// The only child; the validating constructors reject null, while the error, text and atom
	  /// constructors leave it unset.
	  /// </summary>
	  public readonly SqlDeclarationItemWithSemiColon ItemDeclaration;
  
	  private static NodeFactory factory;
	  
	  private const long uniqueKey = 639276724017931159L;
  
	  [ExcludeFromCodeCoverage]
	  internal OrasDeclarationItemStat(SqlDeclarationItemWithSemiColon itemDeclaration)
		  : this(MemberValidation(itemDeclaration) ? itemDeclaration : default,0)  {}
  
	  [ExcludeFromCodeCoverage]
	  private static bool MemberValidation(SqlDeclarationItemWithSemiColon itemDeclaration)
	  {
		// The exception names the field ItemDeclaration rather than the constructor parameter.
		if (itemDeclaration == null) throw new ArgumentNullException(nameof(ItemDeclaration), "OrasDeclarationItemStat must not contain null members.");
		return true;
	  }
  
	  /// <summary>
	  /// Assigns without validation; the serializer's CreateObject also calls this overload
	  /// directly.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  protected OrasDeclarationItemStat(SqlDeclarationItemWithSemiColon itemDeclaration, int __filler)
		  : base(0) 
	  {
		ItemDeclaration = itemDeclaration;
	}
  
	  [ExcludeFromCodeCoverage]
	  internal OrasDeclarationItemStat(SqlDeclarationItemWithSemiColon itemDeclaration, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(itemDeclaration) ? itemDeclaration : default)  {}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasDeclarationItemStat(ref LocationInfo locationInfo, SqlDeclarationItemWithSemiColon itemDeclaration)
		  : base(ref locationInfo, false)
	  {
		ItemDeclaration = itemDeclaration;
	  }
  
	  /// <summary>
	  /// Error-node path: isError is forwarded to the base and ItemDeclaration stays unset; the
	  /// location-only overload below always passes true.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  protected OrasDeclarationItemStat(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError) {}
  
	  [ExcludeFromCodeCoverage]
	  protected internal OrasDeclarationItemStat(Sequence<PlainAtom> text)
		: base(text){}
  
	  [ExcludeFromCodeCoverage]
	  protected internal OrasDeclarationItemStat(ref LocationInfo locationInfo)
		: base(ref locationInfo, true){}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasDeclarationItemStat(PlainAtom node)
		: base(node){}
  
	  [ExcludeFromCodeCoverage]
	  protected override int AstType
	  {
		get { return OrasConstants.DeclarationItemStat; }
	  }
  
	  [ExcludeFromCodeCoverage]
	  protected override int GetSlot(int index, ref Slot slot)
	  {
		// Slot 0 is the only child, matching SlotCount of 1; any other index throws
		// ArgumentException.
		switch (index)
		{
		  case 0: return slot.Fill(ItemDeclaration);
	  
		default: throw new ArgumentException("Index out of bounds");
	 }
	}
  
	  [ExcludeFromCodeCoverage]
	  protected override int SlotCount { get { return 1; } }
  
	  /// <summary>
	  /// The factory that allows for OrasDeclarationItemStat creation.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  public static Factory<OrasDeclarationItemStat, Builder> Factory
	  {
		get
		{
		  // Created on first access and reused on every later call.
		  if (factory == null)
		  {
			factory = new NodeFactory();
		  }
		  return factory;
		}
	  }

	  [ExcludeFromCodeCoverage]
	  public OrasDeclarationItemStat Copy(ISqlTopLevelStatement item = default, ICopyTrackerTokenSource trackerTokenSource = default)
	  {
		// The child is copied first through its own Copy, which receives item and
		// trackerTokenSource unchanged, and the new statement wraps that copy; the result and
		// token source then go to TrackCopy.
		OrasDeclarationItemStat copy = OrasEmit.Instance.CreateDeclarationItemStat(ItemDeclaration.Copy(item, trackerTokenSource));
		TrackCopy(copy, trackerTokenSource);
		return copy;
	  }
  
	  [ExcludeFromCodeCoverage]
	  protected override Compound Replace(ReplacerContext ctx)
	  {
		// Applies the replacer context to the single child and emits a new statement around the
		// result.
		return OrasEmit.Instance.CreateDeclarationItemStat(ctx.Apply<SqlDeclarationItemWithSemiColon>(ItemDeclaration));
	  }
  
	  [ExcludeFromCodeCoverage]
	  private class NodeFactory : Factory<OrasDeclarationItemStat, Builder>
	  {
		/// <summary>
		/// Error nodes made by the factory come from the error constructors, so they have no
		/// ItemDeclaration.
		/// </summary>
		protected override OrasDeclarationItemStat CreateErrorNode(ref LocationInfo location) { return new OrasDeclarationItemStat(ref location); }
  
		protected override OrasDeclarationItemStat CreateErrorNode(Sequence<PlainAtom> text) { return new OrasDeclarationItemStat(text); }
  
		public override Builder CreateBuilder(OrasDeclarationItemStat node) { return new Builder(node); }
	  }
	  /// <summary>
	  /// The Serializer for OrasDeclarationItemStat.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  [Export(typeof(ISerializerDelegate))]
	  internal class Serializer : CompoundSerializer<OrasDeclarationItemStat>
	  {
		public override long Key => uniqueKey;
  
		protected override void WriteChildren(OrasDeclarationItemStat node,SerializerContext ctx)
		{
		  // Writes the single child; CreateObject reads it back and passes it to the filler
		  // constructor, which skips the null check.
		  ctx.Write(node.ItemDeclaration);
		}
		protected override OrasDeclarationItemStat CreateObject(SerializerContext ctx)
		{
		  return new OrasDeclarationItemStat((SqlDeclarationItemWithSemiColon)ctx.Read(),0);
		}
	  }
	  /// <summary>
	  /// The builder for OrasDeclarationItemStat that allows for node editing and replacing.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  public class Builder : CompoundBuilder<OrasDeclarationItemStat>
	  {
		/// <summary>
		/// Holds either a plain value or a child builder for the declaration item.
		/// </summary>
		private BaseBuilder.Member<SqlDeclarationItemWithSemiColon> itemDeclaration;

		/// <summary>
		/// Initializes a new instance of the <see cref="OrasDeclarationItemStat.Builder"/> class.
		/// </summary>
		public Builder(OrasDeclarationItemStat origin = default) : base(origin)
		{
		 // When editing an existing node, the member is seeded with that node's child.
		 if (origin != null)
		 {
			itemDeclaration.Value = origin.ItemDeclaration;
		 }
		}
		public override int TypeId { get { return OrasConstants.DeclarationItemStat; } }
  
		/// <summary>
		/// A generalized type reference to a node.
		/// </summary>
		public SqlDeclarationItemWithSemiColon ItemDeclaration
		{
		  get { return itemDeclaration.Value; }
		  // Null is rejected here, before it reaches the member.
		  set { itemDeclaration.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ItemDeclaration value can't be null."), this); }
		}
		/// <summary>
		/// Obtains a child builder through factory and stores it in the itemDeclaration member by
		/// reference.
		/// </summary>
		public TBuilder GetItemDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : SqlDeclarationItemWithSemiColon
			=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDeclarationItemWithSemiColon, TNode, TBuilder>(factory, ref itemDeclaration);
 
		public void SetItemDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)
	  where TNode : SqlDeclarationItemWithSemiColon
		  => itemDeclaration.SetBuilder((IAstBuilder<SqlDeclarationItemWithSemiColon>)builder, this);
		/// <summary>
		/// Returns a proxy that reads and writes the member through a by-ref accessor.
		/// </summary>
		public MemberProxy<SqlDeclarationItemWithSemiColon> GetItemDeclarationSlot()
		=> CreateMemberProxy<Builder, SqlDeclarationItemWithSemiColon>(this, builder => ref builder.itemDeclaration);
		protected override OrasDeclarationItemStat BuildImpl()
		{
		  try
		  {
			// Always emits a new node from the member's value, even when the builder has an
			// origin; an ArgumentNullException for a missing member is rethrown as the builder's
			// missing-member exception.
			return OrasEmit.Instance.DeclarationItemStat(itemDeclaration.GetValue());
		  }
		  catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
		}
	  }
	}
}
