/*
 * Holds a single role-option keyword as an immutable syntax node with one required child, plus
 * constructors for error nodes. The child is exposed as slot 0 and is the only thing serialized.
 * The nested Builder holds just that keyword and either copies an existing node or creates a new
 * one through PgEmit. Copy and Replace both rebuild through PgEmit, and a null argument to Copy
 * means the current keyword is kept.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.Pg.Sql.Ast
{
#region Node

[ExcludeFromCodeCoverage]
  public  class PgKeywordRoleOption : PgCompound, IPgRoleOption
  {
#region structural properties

    public readonly PgCreateUserKeyword Keyword;
#endregion
#region binding

    public const string NodeName = "KeywordRoleOption";
    /// <summary>
    /// Identifies this node type to serialization through Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723732192630L;

    /// <summary>
    /// MemberValidation runs in the initializer, so a null keyword throws an ArgumentNullException
    /// naming Keyword before the base constructor runs; the conditional always yields keyword.
    /// </summary>
    internal
    PgKeywordRoleOption(PgCreateUserKeyword keyword)
      : this(MemberValidation(keyword)?keyword:default(PgCreateUserKeyword), 0)
    {
     
    }

    static bool MemberValidation(PgCreateUserKeyword keyword)
    {
        string memberName = null;
        if(keyword == null)  { memberName = "Keyword"; }
        if(memberName != null) { throw new ArgumentNullException(memberName, "PgKeywordRoleOption must not contain null members."); }
        return true;
    }
    #endregion


    /// <summary>
    /// Stores the keyword as given, without validation; the int parameter is not read and only
    /// separates this overload from the validating constructor.
    /// </summary>
    protected
    PgKeywordRoleOption(PgCreateUserKeyword keyword, int __filler)
      : base(0)
    {
      this.Keyword = keyword;
    }

    /// <summary>
    /// Validating variant that also records source location, passing false as the error flag.
    /// </summary>
    internal
    PgKeywordRoleOption(PgCreateUserKeyword keyword, ref LocationInfo locationInfo):
        this(ref locationInfo, MemberValidation(keyword)?keyword:default(PgCreateUserKeyword))
    {
    }

    protected
    PgKeywordRoleOption(ref LocationInfo locationInfo, PgCreateUserKeyword keyword)
      : base(ref locationInfo, false)
    {
      this.Keyword = keyword;
    }

    /// <summary>
    /// The constructors from here on set no keyword; the factory uses the location and text forms
    /// to create error nodes.
    /// </summary>
    protected
    PgKeywordRoleOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    protected internal
    PgKeywordRoleOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }


    protected internal PgKeywordRoleOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    protected
    PgKeywordRoleOption(PlainAtom node)
      : base(node)
    {
    }

    protected override int AstType
    { get { return PgConstants.KeywordRoleOption; } }

    /// <summary>
    /// Only index 0 exists and it holds Keyword; any other index throws, in line with SlotCount
    /// returning 1.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
     switch(index) {
       case 0: return slot.Fill(Keyword);
     }
     throw new ArgumentException("Index out of bounds");
    }

    protected override int SlotCount {
      get { return 1; }
    }
    #region Factory
#region constructors
   /// <summary>
   /// Created on the first access to Factory and reused afterwards.
   /// </summary>
   private static NodeFactory factory;
    public static Factory<PgKeywordRoleOption, PgKeywordRoleOption.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
       private class NodeFactory : Factory<PgKeywordRoleOption, PgKeywordRoleOption.Builder>
    {
      protected override PgKeywordRoleOption CreateErrorNode(ref LocationInfo location)
      {
          return new PgKeywordRoleOption(ref location);
      }
      protected override PgKeywordRoleOption CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new PgKeywordRoleOption(text);
      }
      public override PgKeywordRoleOption.Builder CreateBuilder(PgKeywordRoleOption node)
      {
          return new PgKeywordRoleOption.Builder(node);
      }
    }
#endregion
    #endregion

#region Serialization
    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgKeywordRoleOption>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgKeywordRoleOption node, SerializerContext ctx)
      {
        ctx.Write<PgCreateUserKeyword>(node.Keyword);
      }

      protected override PgKeywordRoleOption CreateObject(SerializerContext ctx)
      {
        // Reads the single child and uses the unchecked constructor, so the value is restored as
        // it was read.
        return new PgKeywordRoleOption((PgCreateUserKeyword)ctx.Read(), 0);
      }
    }
  #endregion

#region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgKeywordRoleOption>
    {
      private PgCreateUserKeyword keyword;
      public Builder(PgKeywordRoleOption origin = null)
        : base(origin)
      {
        if (origin != null) {
          // Taken from the origin, so building without changes reproduces the original keyword.
          this.keyword = origin.Keyword;
        }
      }
      public override int TypeId {
        get { return PgConstants.KeywordRoleOption; }
      }
      public PgCreateUserKeyword Keyword
      {
           get { return this.keyword; }
           // Null is refused only when there is no origin; with an origin, null is stored and Copy
           // then keeps the origin's keyword, so setting null leaves the keyword unchanged.
           set { if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");  this.keyword = value; SetModified(); }
       }
      /// <summary>
      /// With an origin, the node is rebuilt through Copy; otherwise PgEmit creates it, and an
      /// ArgumentNullException raised there is rethrown through GetMissingMemberException.
      /// </summary>
      protected override PgKeywordRoleOption BuildImpl()
      {
        if(Origin != null) {
          return Origin.Copy(
                          keyword,
                          this.CopyTrackerToken);
        }
        else {
          try {
            return PgEmit.Instance.KeywordRoleOption(
                          keyword);
          }
          catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        }
      }
    } // class Builder
#endregion

    #region Deconstruct

    /// <summary>
    /// A null keyword keeps this node's keyword, so Copy() with no arguments gives a node with the
    /// same keyword that is recorded as a copy of this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgKeywordRoleOption Copy(
        PgCreateUserKeyword keyword = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = PgEmit.Instance.CreateKeywordRoleOption(
                      (null==keyword)? this.Keyword : keyword);
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
    }
    #endregion
    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Builds the result from the keyword after the context has been applied to it.
      return PgEmit.Instance.CreateKeywordRoleOption(
                      ctx.Apply(this.Keyword));
    }

    #endregion
  } // class PgKeywordRoleOption

#endregion
} // namespace Miberia.Pg.Sql.Ast
