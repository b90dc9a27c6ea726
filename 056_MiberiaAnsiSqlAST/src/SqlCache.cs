/*
 * Syntax node for a CACHE option: a keyword and a signed numeric literal, with its factory, binary
 * serializer and mutable builder. Internal constructors reject null members, while the filler
 * constructor used by the serializer does not check them. GetSlot exposes the children keyword
 * first, then number, and the serializer keeps that same order. The builder edits only the number
 * and, when it starts from an existing node, rebuilds through Copy, which keeps the original
 * keyword.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using ArgumentNullException = System.ArgumentNullException;
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST {
 /// <summary>
 /// NS: Miberia.AnsiSql.Ast
 /// <br/>
 /// AT: Cache
 /// </summary>
 public class SqlCache : SqlCacheIdentityOption
 {
  /// <summary>
  /// Never null in nodes built through the validating internal constructors.
  /// </summary>
  public readonly SqlKeyword Cache;
  public readonly SqlSignedNumericLiteral NumericConstant;

  public const string NodeName = "Cache";
  private static NodeFactory factory;
  /// <summary>
  /// Returned as Serializer.Key to tag this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723485219957L;
  #region Constructors

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCache(SqlKeyword cache, SqlSignedNumericLiteral numericConstant)
		: this(MemberValidation(cache, numericConstant) ? cache : null, numericConstant, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword cache, SqlSignedNumericLiteral numericConstant)
		{
			// Cache is checked first, so when both arguments are null the exception names Cache,
			// not NumericConstant.
			var member = cache == null ? nameof(SqlCache.Cache)
				: numericConstant == null ? nameof(NumericConstant)
				: default;
			if(member != default)
				throw new ArgumentNullException(member, $"{ nameof(SqlCache) } must not contain null members.");
			
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCache(SqlKeyword cache, SqlSignedNumericLiteral numericConstant, int __filler)
		: base(0)
		{
			this.Cache = cache;
			this.NumericConstant = numericConstant;
		}
		#endregion
		#region Location Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlCache(SqlKeyword cache, SqlSignedNumericLiteral numericConstant, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(cache, numericConstant) ? cache : null, numericConstant)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCache(ref LocationInfo locationInfo, SqlKeyword cache, SqlSignedNumericLiteral numericConstant)
		: base(ref locationInfo, false)
		{
			this.Cache = cache;
			this.NumericConstant = numericConstant;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCache(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{

		}
		#endregion
		#region Error Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlCache(Sequence<PlainAtom> text)
		: base(text)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlCache(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCache(PlainAtom node)
		: base(node)
		{

		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.Cache;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Indices follow field order and must stay in step with SlotCount; any index other
				// than 0 or 1 throws.
				case 0: return slot.Fill(Cache);
				case 1: return slot.Fill(NumericConstant);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Instanciador exclusivo de <see cref="SqlCache"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlCache, Builder> Factory => factory ?? (factory = new NodeFactory());
  #region Copy and Replace
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCache Copy(
   SqlSignedNumericLiteral numericConstant = default,
   ICopyTrackerTokenSource trackerTokenSource = null)
  {
   // The keyword is always reused from this node; a null numericConstant, the default, keeps the
   // current literal.
   SqlCache copy = SqlEmit.Instance.CreateCache(this.Cache,
    numericConstant ?? this.NumericConstant);
   TrackCopy(copy, trackerTokenSource);
   return copy;
  }
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
   // Both children, the keyword included, pass through the replacer context, so a replacement can
   // swap either one.
   return SqlEmit.Instance.CreateCache(
    ctx.Apply(this.Cache),
    ctx.Apply(this.NumericConstant));
  }
  #endregion

  #region Factory Implementation
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  class NodeFactory : Factory<SqlCache, Builder>
		{
			protected override SqlCache CreateErrorNode(ref LocationInfo location)
			{
				return new SqlCache(ref location);
			}

			protected override SqlCache CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlCache(text);
			}

			public override Builder CreateBuilder(SqlCache node)
			{
				return new Builder(node);
			}
		}
  #endregion
  #region Serialization
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlCache>
  {
   public override long Key => uniqueKey;

   protected override void WriteChildren(SqlCache node, Zenletia.Common.Serialization.SerializerContext ctx)
   {
    // This order must match the reads in CreateObject, keyword first.
    ctx.Write<SqlKeyword>(node.Cache);
    ctx.Write<SqlSignedNumericLiteral>(node.NumericConstant);
    
   }
   protected override SqlCache CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
   {
    // Goes through the filler constructor, so the deserialized children are not null-checked.
    return new SqlCache((SqlKeyword)ctx.Read(),
     (SqlSignedNumericLiteral)ctx.Read(),
     0);
   }
		}
  #endregion
  #region Builder
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<SqlCache>
  {
   private Member<SqlSignedNumericLiteral> numericConstant;
   public Builder(SqlCache origin = null)
   : base(origin)
   {
    if(origin != null)
    {
     // Seeds the member directly through Value, skipping the setter's null check; the keyword has
     // no builder member and comes from the origin during Copy.
     this.numericConstant.Value = origin.NumericConstant;
    }
   }

   public override int TypeId => SqlConstants.Cache;
   public SqlSignedNumericLiteral NumericConstant
   {
    get => numericConstant.Value;
    set => numericConstant.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(NumericConstant) + " value can't be null."), this);
   }

   public TBuilder GetNumericConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : SqlSignedNumericLiteral
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
   {
    return GetBuilder(factory, ref this.numericConstant);
   }

   public void SetNumericConstantBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : SqlSignedNumericLiteral
   {
    numericConstant.SetBuilder(builder, this);
   }

   public MemberProxy<SqlSignedNumericLiteral> GetNumericConstantSlot()
   {
    return CreateMemberProxy(this, static builder => ref builder.numericConstant);
   }
   protected override SqlCache BuildImpl()
   {
    // With an origin, building copies that node so its keyword is kept; otherwise a new node is
    // emitted with the builder's comments.
    if(Origin != null)
     return Origin.Copy(
      numericConstant.GetValue(),
      this.CopyTrackerToken);
    // Only this path turns an ArgumentNullException from emitting into the exception from
    // GetMissingMemberException.
    try
    {
     return SqlEmit.Instance.Cache(
      numericConstant.GetValue(),
      Comments);
    }
    catch(ArgumentNullException e)
    {
     throw this.GetMissingMemberException(e);
    }
   }
  }
  #endregion
 }
}
#pragma warning restore 1591
