/*
 * Represents a SET keyword followed by a configuration-parameter clause as an immutable
 * syntax-tree node, together with nested helpers for serialization, error-node creation and
 * incremental building. The validated constructors reject null children and then delegate to
 * protected constructors that store the two read-only members, while the error constructors leave
 * both members null. Slot access, serialization and replacement all handle Set first and
 * ConfParameter second. Copy, Replace and the Builder never change an existing node: each produces
 * a new one through PgEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  public class PgSetClause : SqlStat
  {
    public readonly SqlKeyword Set;
    public readonly PgConfigurationParameterClause ConfParameter;

    //
    // Summary:
    //     The name to use in the XML representation.
    public new const string NodeName = "SetClause";

    private static NodeFactory factory;
    /// <summary>
    /// Serializer.Key returns this value to identify the serializer delegate, so changing it
    /// changes that identity.
    /// </summary>
    private const long uniqueKey = 639276723732125901L;

    /// <summary>
    /// The Export attribute publishes this serializer as an ISerializerDelegate through
    /// System.ComponentModel.Composition. WriteChildren writes Set and then ConfParameter, and
    /// CreateObject reads them back in that same order, so the two methods must change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PgSetClause>
    {
      //
      // Summary:
      //     Gets the unique key used to uniquely identify
      //     each serializer delegate.
      //
      // Returns:
      //     The 64-bit key as an integer.
      public override Int64 Key { get { return uniqueKey; } }

      //
      // Summary:
      //     Performs serialization of the child sequence.
      //
      // Parameters:
      //   node:
      //     The Ast object for which to perform serialization.
      //
      //   context:
      //     The serializer context.
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(PgSetClause node, SerializerContext context)
      {
        context.Write(node.Set);
        context.Write(node.ConfParameter);
      }

      //
      // Summary:
      //     Performs deserialization of the object.
      //
      // Parameters:
      //   context:
      //     The serializer context with the bitstream from which to read.
      //
      // Returns:
      //     The de-serialized object.
      [ExcludeFromCodeCoverage]
      protected override PgSetClause CreateObject(SerializerContext context)
      {
        // The int-filler constructor skips MemberValidation, so a null read from the stream is
        // stored as-is rather than rejected here.
        return new PgSetClause(
            (SqlKeyword)context.Read(),
            (PgConfigurationParameterClause)context.Read(),
            0);
      }
    }

    /// <summary>
    /// The factory creates error nodes from a location or from raw text, and creates builders that
    /// are seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgSetClause, PgSetClause.Builder>
    {
      protected override PgSetClause CreateErrorNode(ref LocationInfo location) { return new PgSetClause(ref location); }
      protected override PgSetClause CreateErrorNode(Sequence<PlainAtom> text) { return new PgSetClause(text); }
      public override PgSetClause.Builder CreateBuilder(PgSetClause node) { return new PgSetClause.Builder(node); }
    }
    /// <summary>
    /// Assigned once in the static constructor from PgLanguageServices.InitToken. Each instance
    /// constructor only reads it into a discard.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes set through
    /// unchanged. For example, a non-null set with a null confParameter throws an
    /// ArgumentNullException whose parameter name is "ConfParameter".
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgSetClause(SqlKeyword set, PgConfigurationParameterClause confParameter)
    : this(MemberValidation(set, confParameter) ? set : null, confParameter, 0)
    {
    }

    /// <summary>
    /// Set is checked before ConfParameter, so when both are null the exception names "Set". The
    /// bool return exists only so the check can run inside a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword set, PgConfigurationParameterClause confParameter)
    {
      string parameterName =
        set == null ? "Set" :
        confParameter == null ? "ConfParameter" :
        null;
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "PgSetClause must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter only separates this overload from the validating one with the same
    /// two node parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetClause(SqlKeyword set, PgConfigurationParameterClause confParameter, int __filler)
      : base(0)
    {
      _ = InitToken;
      Set = set;
      ConfParameter = confParameter;
    }

    /// <summary>
    /// Runs the same null check as the location-free overload, then stores the members with the
    /// given location and isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgSetClause(SqlKeyword set, PgConfigurationParameterClause confParameter, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(set, confParameter) ? set : null, confParameter)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgSetClause(ref LocationInfo locationInfo, SqlKeyword set, PgConfigurationParameterClause confParameter)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Set = set;
      ConfParameter = confParameter;
    }

    /// <summary>
    /// Neither this constructor nor the other error constructors below assign Set or ConfParameter,
    /// so an error node has both members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode(text) builds its error node through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgSetClause(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// This is the location-only error constructor: it always passes true for isError.
    /// NodeFactory.CreateErrorNode(ref location) uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgSetClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgSetClause(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.SetClause; } }

    /// <summary>
    /// Index 0 maps to Set and index 1 maps to ConfParameter. Any other index throws, which matches
    /// SlotCount returning 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Set);
        case 1: return slot.Fill(ConfParameter);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// The NodeFactory is created on first access and reused after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgSetClause, PgSetClause.Builder> Factory
    {
      get
      {
        if (factory == null)
        {
          factory = new NodeFactory();
        }
        return factory;
      }
    }

    /// <summary>
    /// A null confParameter, which is the default, keeps the current ConfParameter, so Copy cannot
    /// clear that member. Set is always carried over from this node. TrackCopy then links the new
    /// node to this one through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgSetClause Copy(
      PgConfigurationParameterClause confParameter = default(PgConfigurationParameterClause),
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      PgSetClause copy = PgEmit.Instance.CreateSetClause(
        Set,
        confParameter ?? ConfParameter);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Both children go through ctx.Apply, and a new node is always built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateSetClause(
        ctx.Apply(Set),
        ctx.Apply(ConfParameter));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

    static PgSetClause()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    #region Builder class

    /// <summary>
    /// The builder keeps only ConfParameter as an editable member. Set is taken from the origin
    /// when one exists, and otherwise it is not passed to PgEmit at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgSetClause>
    {
      private Member<PgConfigurationParameterClause> confParameter;

      public Builder(PgSetClause origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Seeds the member from the origin so that an unedited builder copies the origin's
          // clause.
          this.confParameter.Value = origin.ConfParameter;
        }
      }

      public override int TypeId { get { return PgConstants.SetClause; } }

      public PgConfigurationParameterClause ConfParameter
      {
        get { return this.confParameter.Value; }
        // A null value is rejected immediately rather than waiting until build time.
        set { this.confParameter.SetValue(value ?? throw new ArgumentNullException("value", "ConfParameter value can't be null."), this); }
      }
      public TBuilder GetConfParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PgConfigurationParameterClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Passes the field by ref so that the builder obtained from the factory is attached to
        // this member slot.
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.confParameter);
      }

      public void SetConfParameterBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : PgConfigurationParameterClause
      {
        this.confParameter.SetBuilder(builder, this);
      }

      public MemberProxy<PgConfigurationParameterClause> GetConfParameterSlot()
      {
        // The static lambda returns a ref to the field, so the proxy reads and writes the
        // builder's own storage.
        return CreateMemberProxy(this, static builder => ref builder.confParameter);
      }

      /// <summary>
      /// With an origin, the node is rebuilt by Copy using the current member value and this
      /// builder's copy-tracker token. Without one, PgEmit.Instance.SetClause creates the node, and
      /// any ArgumentNullException it raises is rethrown as the exception from
      /// GetMissingMemberException.
      /// </summary>
      protected override PgSetClause BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.confParameter.GetValue(), this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return PgEmit.Instance.SetClause(this.confParameter.GetValue(), this.Comments);
          }
          catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
      }
    }
    #endregion
  }
}
