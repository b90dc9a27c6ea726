/*
 * Represents a parsed boolean flag as an immutable compound syntax node with five child tokens,
 * kept in the fixed order Minus, DoubleX, Colon, PlusMinus, FlagName. Slot access, serialization,
 * copying and replacement all use that order. Public creation goes through constructors that
 * reject null members, while deserialization and the error paths use overloads that skip the
 * check. The nested Builder can edit only Minus, PlusMinus and FlagName, and builds either through
 * Copy on an origin node or through HvEmit. A lazily created static factory produces error nodes
 * and builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Zenletia.Common.Visitor;

namespace Miberia.Hv.Sql.Ast
{
  public class HvJvmBooleanFlag : HvCompound, IHvJvmFlag
  {
    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so the null check happens
    /// before any field is set; it returns true or throws, so the conditional always passes minus
    /// through. The trailing 0 selects the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvJvmBooleanFlag (
      SqlSign minus,
      HvKeyword doubleX,
      SqlPunctuator colon,
      SqlSign plusMinus,
      SqlName flagName) 
      : this(
          MemberValidation(minus, doubleX, colon, plusMinus, flagName) ? minus: null,
          doubleX,
          colon,
          plusMinus,
          flagName,
          0)
    {}   

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlSign minus,
      HvKeyword doubleX,
      SqlPunctuator colon,
      SqlSign plusMinus,
      SqlName flagName)
    {
      // The chain reports only the first null member in slot order, so if both colon and flagName
      // are null, the exception names "Colon".
      var arg = minus == null ? "Minus" : doubleX == null ? "DoubleX" : colon == null ? "Colon" : plusMinus == null ? "PlusMinus" : flagName == null ? "FlagName" : null;
      if (arg != null)
      {
        throw new ArgumentNullException(arg, "HvJvmBooleanFlag must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// __filler only makes this signature distinct from the checked internal constructor. Nothing
    /// here validates members, so callers must already hold non-null values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvJvmBooleanFlag(
      SqlSign minus,
      HvKeyword doubleX,
      SqlPunctuator colon,
      SqlSign plusMinus,
      SqlName flagName,
      int __filler) : base(0)
    {
            this.Minus = minus;
            this.DoubleX = doubleX;
            this.Colon = colon;
            this.PlusMinus = plusMinus;
            this.FlagName = flagName;
    }

    /// <summary>
    /// This is the location-aware counterpart of the checked constructor and validates with the
    /// same conditional trick.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvJvmBooleanFlag(
      SqlSign minus,
      HvKeyword doubleX,
      SqlPunctuator colon,
      SqlSign plusMinus,
      SqlName flagName,
      ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(minus, doubleX, colon, plusMinus, flagName) ? minus : null, doubleX, colon, plusMinus, flagName)
    {}

    [ExcludeFromCodeCoverage]
    protected HvJvmBooleanFlag(
      ref LocationInfo locationInfo,
      SqlSign minus,
      HvKeyword doubleX,
      SqlPunctuator colon,
      SqlSign plusMinus,
      SqlName flagName) : base(ref locationInfo, false)
    {
            this.Minus = minus;
            this.DoubleX = doubleX;
            this.Colon = colon;
            this.PlusMinus = plusMinus;
            this.FlagName = flagName;
    }

    /// <summary>
    /// isError is handed to the base unchanged; the five member fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvJvmBooleanFlag(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    /// <summary>
    /// Builds a node from raw text with no children set; NodeFactory uses it for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvJvmBooleanFlag (Sequence<PlainAtom> text) : base (text) {  }

    /// <summary>
    /// Always marks the node as an error, and leaves every member null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvJvmBooleanFlag (ref LocationInfo locationInfo): base (ref locationInfo, true) {  }

    [ExcludeFromCodeCoverage]
    protected HvJvmBooleanFlag(PlainAtom node) : base(node) {  }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get{ return HvConstants.JvmBooleanFlag; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indices follow the same order as the constructors and the serializer, so index 2 is always
      // Colon.
      switch (index)
      {
              case 0: return slot.Fill(this.Minus);
              case 1: return slot.Fill(this.DoubleX);
              case 2: return slot.Fill(this.Colon);
              case 3: return slot.Fill(this.PlusMinus);
              case 4: return slot.Fill(this.FlagName);
        // Only indices 0 to 4 are valid, matching SlotCount.
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 5; }
    }

    /// <summary>
    /// The factory is created on first access and cached in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<HvJvmBooleanFlag, HvJvmBooleanFlag.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary> Only used by internals, do not consume it. </summary>
    public const string NodeName = "JvmBooleanFlag";

    private static NodeFactory factory = null;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvJvmBooleanFlag, HvJvmBooleanFlag.Builder>
    {
      /// <summary>
      /// Error nodes carry only location or text, never child members.
      /// </summary>
      protected override HvJvmBooleanFlag CreateErrorNode(ref LocationInfo location) {
        return new HvJvmBooleanFlag(ref location);
      }

      protected override HvJvmBooleanFlag CreateErrorNode(Sequence<PlainAtom> text) {
        return new HvJvmBooleanFlag(text);
      }
      
      public override Builder CreateBuilder(HvJvmBooleanFlag node) {
        return new HvJvmBooleanFlag.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvJvmBooleanFlag>
    {
      /// <summary>
      /// uniqueKey is what identifies this node type to the serializer.
      /// </summary>
      public override long Key { get { return HvJvmBooleanFlag.uniqueKey; } }

      /// <summary>
      /// This write order must match the read order in CreateObject, or the members would be cast
      /// to the wrong types.
      /// </summary>
      protected override void WriteChildren(HvJvmBooleanFlag node, SerializerContext ctx) {
        ctx.Write(node.Minus);
        ctx.Write(node.DoubleX);
        ctx.Write(node.Colon);
        ctx.Write(node.PlusMinus);
        ctx.Write(node.FlagName);
      }

      /// <summary>
      /// The members are read back in written order and passed to the unchecked filler constructor.
      /// </summary>
      protected override HvJvmBooleanFlag CreateObject(SerializerContext ctx) {
        return new HvJvmBooleanFlag(
          (SqlSign)ctx.Read(),
          (HvKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          (SqlSign)ctx.Read(),
          (SqlName)ctx.Read(),
          0);
      }
    }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvJvmBooleanFlag>
    {
      /// <summary>
      /// Only the three editable members are copied from origin; DoubleX and Colon have no builder
      /// fields and come from the origin during BuildImpl.
      /// </summary>
      public Builder(HvJvmBooleanFlag origin = null) : base(origin)
      {
        if(origin != null)
        {
                    this.minus.Value = origin.Minus;
                    this.plusMinus.Value = origin.PlusMinus;
                    this.flagName.Value = origin.FlagName;
        }
      }

      public override int TypeId { get { return HvConstants.JvmBooleanFlag; } }

            public SqlSign Minus
            {
                get
                {
                    return this.minus.Value;
                }
                set
                {
                    // Assigning null throws at once instead of failing later at build time.
                    this.minus.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.Minus)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the Minus member, created through the given factory and
            /// stored in the minus member.
            /// </summary>
            public TBuilder GetMinusBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlSign where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref this.minus);
            }

            public void SetMinusBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlSign
            {
                this.minus.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref lambda gives the proxy direct access to the builder's own minus field, so
            /// writes through the slot change this builder.
            /// </summary>
            public MemberProxy<SqlSign> GetMinusSlot()
            {
                return CreateMemberProxy<Builder, SqlSign>(this, builder => ref builder.minus);
            }
            public SqlSign PlusMinus
            {
                get
                {
                    return this.plusMinus.Value;
                }
                set
                {
                    this.plusMinus.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.PlusMinus)} value can't be null."), this);
                }
            }

            public TBuilder GetPlusMinusBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlSign where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref this.plusMinus);
            }

            public void SetPlusMinusBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlSign
            {
                this.plusMinus.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSign> GetPlusMinusSlot()
            {
                return CreateMemberProxy<Builder, SqlSign>(this, builder => ref builder.plusMinus);
            }
            public SqlName FlagName
            {
                get
                {
                    return this.flagName.Value;
                }
                set
                {
                    this.flagName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.FlagName)} value can't be null."), this);
                }
            }

            public TBuilder GetFlagNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.flagName);
            }

            public void SetFlagNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlName
            {
                this.flagName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetFlagNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.flagName);
            }


      /// <summary>
      /// Builds in one of two ways: a copy of the origin, which keeps its DoubleX and Colon, or a
      /// fresh node from HvEmit.
      /// </summary>
      protected override HvJvmBooleanFlag BuildImpl()
      {
        if(this.Origin != null)
        {
                    // Copy treats null arguments as keep the current value, so any member that
                    // GetValue yields as null keeps the origin's value.
                    return this.Origin.Copy(minus: this.minus.GetValue(), plusMinus: this.plusMinus.GetValue(), flagName: this.flagName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
        }

        try{
        // Only the three editable members and the builder's comments are passed here.
        return HvEmit.Instance.JvmBooleanFlag(
          this.minus.GetValue(), 
          this.plusMinus.GetValue(), 
          this.flagName.GetValue(),
          this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null member surfaces as ArgumentNullException and is rewrapped so the error names
          // the missing builder member.
          throw this.GetMissingMemberException(ex);
        }
      }
            /// <summary>
            /// Member wrappers hold either a value or a nested builder for each editable child.
            /// </summary>
            private Member<SqlSign> minus;
            private Member<SqlSign> plusMinus;
            private Member<SqlName> flagName;
    }

    [ExcludeFromCodeCoverage]
    public HvJvmBooleanFlag Copy(global::Miberia.AnsiSql.AST.SqlSign minus = null, global::Miberia.AnsiSql.AST.SqlSign plusMinus = null, global::Miberia.AnsiSql.AST.SqlName flagName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each null argument falls back to this node's value, so Copy(flagName: x) keeps Minus and
      // PlusMinus and swaps only FlagName; a member can't be cleared this way. DoubleX and Colon
      // are always reused.
      var copy = HvEmit.Instance.CreateJvmBooleanFlag(
      minus: minus ?? this.Minus,
      doubleX: this.DoubleX,
      colon: this.Colon,
      plusMinus: plusMinus ?? this.PlusMinus,
      flagName: flagName ?? this.FlagName);
      // Records the link from this node to its copy through the optional token source.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Unlike Copy, every child, DoubleX and Colon included, passes through the replacer context
      // before the node is rebuilt.
      return HvEmit.Instance.CreateJvmBooleanFlag(
      minus: ctx.Apply(this.Minus),
      doubleX: ctx.Apply(this.DoubleX),
      colon: ctx.Apply(this.Colon),
      plusMinus: ctx.Apply(this.PlusMinus),
      flagName: ctx.Apply(this.FlagName));
    }
    
    /// <summary>
    /// Serves as the serializer Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723729561523L;

    /// <summary> Internal field used for navigation, do not use it. </summary>
    public readonly SqlSign Minus;

    /// <summary> Internal field used for navigation, do not use it. </summary>
    public readonly HvKeyword DoubleX;

    /// <summary> Internal field used for navigation, do not use it. </summary>
    public readonly SqlPunctuator Colon;

    /// <summary> Internal field used for navigation, do not use it. </summary>
    public readonly SqlSign PlusMinus;

    /// <summary> Internal field used for navigation, do not use it. </summary>
    public readonly SqlName FlagName;

    
  
}}
