/*
 * Models a CONCAT_STAT clause holding one identifier, usable as a table-contents source or a
 * create-table option. The internal constructors run MemberValidation and throw
 * ArgumentNullException for a null Concat, while the serializer and factory use protected
 * constructors that skip the check. The node exposes its one child through GetSlot and SlotCount,
 * and rebuilds itself in Replace and Copy via SparkEmit.Instance. Builder either edits an existing
 * node by copying it or assembles a new one.
 */
using System;
using System.Linq;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
  [GrammarElement("CONCAT_STAT")]
  [Category("DDL Content")]
  public class SparkConcatStat: SparkCompound, ISqlTableContentsSource, ISqlCreateTableOption
  {
    /// <summary>
    /// The only child; set by the validating constructors, but left null on error nodes built from
    /// a location or from atom text.
    /// </summary>
    public readonly SqlIdent Concat;

    public const string NodeName = "ConcatStat";

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkConcatStat(SqlIdent concat)
      : this(MemberValidation(concat) ? concat : null, 0) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlIdent concat)
    {
      string paramIfEmpty = (
       concat == null ? "Concat" : null
      );
      if (paramIfEmpty != null)
      {
        throw new global::System.ArgumentNullException(paramIfEmpty, "SparkConcatStat must not contain null members.");
      }
      return true;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkConcatStat(SqlIdent concat, int __filler)
      : base(0)
    {
      Concat = concat;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkConcatStat(SqlIdent concat, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(concat) ? concat : null) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkConcatStat(ref LocationInfo locationInfo, SqlIdent concat)
      : base(ref locationInfo, false)
    {
      Concat = concat;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkConcatStat(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkConcatStat(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkConcatStat(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkConcatStat(PlainAtom node)
      : base(node)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SparkConstants.ConcatStat;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Concat and any other index throws, so SlotCount must stay equal to the number of
      // cases.
      switch (index)
      {
        case 0: return slot.Fill(Concat);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkConcatStat>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Children are written in the same order CreateObject reads them; changing one without the
      /// other misreads the stream.
      /// </summary>
      protected override void WriteChildren(SparkConcatStat node, SerializerContext ctx)
      {
        ctx.Write(node.Concat);
      }

      protected override SparkConcatStat CreateObject(SerializerContext ctx)
      {
        // Goes through the non-validating constructor, so whatever ctx.Read returns is stored as
        // is.
        return new SparkConcatStat(
          (SqlIdent)ctx.Read(),
          0
        );
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory1145 : Factory<SparkConcatStat, Builder>
    {
      protected override SparkConcatStat CreateErrorNode(ref LocationInfo location)
      {
        return new SparkConcatStat(ref location);
      }

      protected override SparkConcatStat CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SparkConcatStat(text);
      }

      public override Builder CreateBuilder(SparkConcatStat node)
      {
        return new Builder(node);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SparkConcatStat, Builder> Factory
    {
      get
      {
        // Created on first access and cached in the static field.
        return factory ?? (factory = new Factory1145());
      }
    }
    static Factory1145 factory;
    /// <summary>
    /// Returned by Serializer.Key to tie serialized data to this node type.
    /// </summary>
    const long uniqueKey = 638449003121151640L;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkConcatStat Copy(SqlIdent concat = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument means "keep the current value", so Copy cannot clear Concat: Copy()
      // rebuilds with the same identifier, and Copy(x) swaps in x.
      var result =  SparkEmit.Instance.CreateConcatStat(concat == null ? Concat : concat);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // ctx.Apply maps Concat to whatever the context yields, and the result is wrapped in a fresh
      // node rather than mutating this one.
      return SparkEmit.Instance.CreateConcatStat(
        ctx.Apply(Concat)
      );
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkConcatStat>
    {
      public Builder(SparkConcatStat origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          concat = origin.Concat;
        }
      }

      public override int TypeId
      {
        get
        {
          return SparkConstants.ConcatStat;
        }
      }

      SqlIdent concat;
      public SqlIdent Concat
      {
        get
        {
          return concat;
        }
        set
        {
          // Null is rejected only for a builder without an origin; with an origin, null is
          // allowed, and Copy in BuildImpl then keeps the origin's Concat.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "Concat value can't be null.");
          }
          concat = value;
          SetModified();
        }
      }

      protected override SparkConcatStat BuildImpl()
      {
        // Editing an existing node copies it and passes the copy tracker token; a concat left null
        // yields the origin's value.
        if (Origin != null)
          return Origin.Copy(concat, CopyTrackerToken);
        try {
          return SparkEmit.Instance.ConcatStat(concat);
        } catch(ArgumentNullException ex) {
          // An ArgumentNullException raised while emitting is converted by
          // GetMissingMemberException before being rethrown.
          throw GetMissingMemberException(ex);
        }
      }
    }

  }
}
