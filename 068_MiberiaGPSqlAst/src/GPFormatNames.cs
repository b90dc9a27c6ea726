/*
 * Defines an immutable syntax node that holds one SqlNameList and derives from
 * GPFormatNamesOrAsterisk. The validating constructors reject a null list, while the error and
 * text constructors leave the list unset. Copy, Replace and the Builder all make new nodes through
 * GPEmit.Instance and never change this node. The Serializer rebuilds the node through the
 * unvalidated filler constructor. The one child is exposed as slot 0.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast {
  using sng = SnowFlake.Common.Script.Ast;

public class GPFormatNames : GPFormatNamesOrAsterisk {

    /// <summary>
    /// Only the two constructors that take a list assign this, so nodes made by the error and text
    /// constructors keep it null.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlNameList Names;

    [ExcludeFromCodeCoverage]
    internal GPFormatNames(Miberia.AnsiSql.AST.SqlNameList names) : this(MemberValidation(names) ? names : null, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Miberia.AnsiSql.AST.SqlNameList names) {
      string fw = null;
      if (names == null) fw = "Names";
      if (fw != null) throw new ArgumentNullException(fw, "GPFormatNames must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNames(Miberia.AnsiSql.AST.SqlNameList names, int __filler) : base(0) {
      Names = names;
    }

    [ExcludeFromCodeCoverage]
    internal GPFormatNames(Miberia.AnsiSql.AST.SqlNameList names, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(names) ? names : null) { }

    [ExcludeFromCodeCoverage]
    protected GPFormatNames(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlNameList names) : base(ref locationInfo, false) {
      Names = names;
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNames(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPFormatNames(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal GPFormatNames(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNames(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => GPConstants.FormatNames;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Names);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<GPFormatNames, Builder> {
      protected override GPFormatNames CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new GPFormatNames(ref location);
      }

      protected override GPFormatNames CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new GPFormatNames(text);
      }

      public override Builder CreateBuilder(GPFormatNames node) {
        return new Builder(node);
      }
    }

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<GPFormatNames, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public GPFormatNames Copy(Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var n = GPEmit.Instance.CreateFormatNames(this.Names.Copy(names, trackerTokenSource));
      TrackCopy(n, trackerTokenSource);
      return n;
    }

    public const string NodeName = "FormatNames";

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return GPEmit.Instance.CreateFormatNames(ctx.Apply(this.Names));
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPFormatNames> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(GPFormatNames node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Names);
      }

      protected override GPFormatNames CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Reads back the single child written by WriteChildren and casts it to a name list before
        // storing it.
        return new GPFormatNames((Miberia.AnsiSql.AST.SqlNameList)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<GPFormatNames> {
      /// <summary>
      /// Holds either a plain value or a nested builder for the list, and BuildImpl prefers the
      /// nested builder.
      /// </summary>
      Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNameList> names;

      public Builder(GPFormatNames origin = null) : base(origin) {
        if (origin != null) {
          names.Value = origin.Names;
        }
      }

      public override int TypeId => GPConstants.FormatNames;

      public Miberia.AnsiSql.AST.SqlNameList Names {
        get => names.Value;
        // Null is rejected here, so the member can only be empty if it was never set.
        set => names.SetValue(value ?? throw new ArgumentNullException("value", "Names value can't be null."), this);
      }

      public TBuilder GetNamesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
          where TNode : Miberia.AnsiSql.AST.SqlNameList
          where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        // The call goes through the IBaseBuilder interface so the nested builder is kept in the
        // names member, which is passed by reference.
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlNameList, TNode, TBuilder>(factory, ref names);
      }

      public Miberia.AnsiSql.AST.SqlNameList.Builder GetNamesBuilder() {
        return GetNamesBuilder<Miberia.AnsiSql.AST.SqlNameList, Miberia.AnsiSql.AST.SqlNameList.Builder>(Miberia.AnsiSql.AST.SqlNameList.Factory);
      }

      public void SetNamesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlNameList {
        names.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlNameList>)builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetNamesSlot() {
        // The lambda returns the names field by reference, so the proxy reads and writes this
        // builder's own member.
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlNameList>(this, (Builder builder) => ref builder.names);
      }

      protected override GPFormatNames BuildImpl() {
        try {
          // A set nested builder wins; if it is absent or builds null, the stored value is used.
          // Any ArgumentNullException raised while emitting is rethrown through
          // GetMissingMemberException.
          return GPEmit.Instance.FormatNames(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlNameList>)names.Builder)?.Build() ?? names.Value);
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }

    /// <summary>
    /// This is the value the Serializer reports as Key, and it differs from the key used by
    /// GPFormatOptionsList.
    /// </summary>
    const long uniqueKey = 639276723827939461L;
}

}
