/*
 * Defines an immutable password-option node with a required first keyword and an optional second
 * keyword wrapped in Option. Only the first member is validated as non-null. The optional one
 * fills its own slot, serializes itself and is read back with Option.Read. Copy falls back to this
 * node's values for null arguments. The nested Builder keeps both keywords as plain fields seeded
 * from an origin, and builds either by copying that origin or by emitting a new node through
 * TSqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;




namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// def N TSqlPasswordOption : TSqlSetPasswordOption {
  ///   type : name
  ///   Kind key : readonly TSqlMustChangeUnlockKeyword first_option
  ///   Option value : readonly TSqlMustChangeUnlockKeyword second_option [null]
  /// }
  /// </summary>
  public class TSqlPasswordOption :
    TSqlSetPasswordOption
  {
    public readonly TSqlMustChangeUnlockKeyword FirstOption;
    public readonly Option<TSqlMustChangeUnlockKeyword> SecondOption;

    public const string NodeName = "PasswordOption";

    [ExcludeFromCodeCoverage]
    internal TSqlPasswordOption(TSqlMustChangeUnlockKeyword firstOption, Option<TSqlMustChangeUnlockKeyword> secondOption) : this(MemberValidation(firstOption) ? firstOption : default, secondOption, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TSqlMustChangeUnlockKeyword firstOption)
    {
      var who = firstOption is null ? "FirstOption" : null;
      if (who != null)
      {
        throw new global::System.ArgumentNullException(who, "TSqlPasswordOption must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlPasswordOption(TSqlMustChangeUnlockKeyword firstOption, Option<TSqlMustChangeUnlockKeyword> secondOption, int __filler) : base(0)
    {
      FirstOption = firstOption;
      SecondOption = secondOption;
    }
    [ExcludeFromCodeCoverage]
    internal TSqlPasswordOption(TSqlMustChangeUnlockKeyword firstOption, Option<TSqlMustChangeUnlockKeyword> secondOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(firstOption) ? firstOption : default, secondOption) {}

    [ExcludeFromCodeCoverage]
    protected TSqlPasswordOption(ref LocationInfo locationInfo, TSqlMustChangeUnlockKeyword firstOption, Option<TSqlMustChangeUnlockKeyword> secondOption) : base(ref locationInfo, false)
    {
      FirstOption = firstOption;
      SecondOption = secondOption;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlPasswordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlPasswordOption(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlPasswordOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected TSqlPasswordOption(PlainAtom node) : base(node) {}
    

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.PasswordOption; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 1 is filled by the Option itself through Fill(ref slot) rather than by slot.Fill; any
      // index other than 0 or 1 throws.
      return index switch
      {
        0 => slot.Fill(FirstOption),
        1 => SecondOption.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlPasswordOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlPasswordOption, Builder>
    {
      protected override TSqlPasswordOption CreateErrorNode(ref LocationInfo location) { return new TSqlPasswordOption(ref location); }
      protected override TSqlPasswordOption CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlPasswordOption(text); }
      public override TSqlPasswordOption.Builder CreateBuilder(TSqlPasswordOption node) { return new TSqlPasswordOption.Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    public TSqlPasswordOption Copy(TSqlMustChangeUnlockKeyword firstOption = null, Option<TSqlMustChangeUnlockKeyword>? secondOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // secondOption is a nullable Option, so null keeps SecondOption while any non-null Option,
      // even an empty one, replaces it. firstOption likewise falls back to FirstOption when null.
      var copy = TSqlEmit.Instance.CreatePasswordOption(firstOption ?? FirstOption, secondOption ?? SecondOption);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer to both members, including the optional one, and emits a new node.
      return TSqlEmit.Instance.CreatePasswordOption
      	(
        	ctx.Apply(FirstOption),
        	ctx.Apply(SecondOption)
      	);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlPasswordOption>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlPasswordOption node, SerializerContext ctx)
      {
        // FirstOption is written as a child and SecondOption serializes itself. CreateObject must
        // read them back in this order.
        ctx.Write(node.FirstOption);
        node.SecondOption.Serialize(ctx);
      }

      protected override TSqlPasswordOption CreateObject(SerializerContext ctx)
      {
        // Reading goes through the filler constructor, which skips the null check on FirstOption.
        return new TSqlPasswordOption
        	(
            (TSqlMustChangeUnlockKeyword)ctx.Read(),
            Option<TSqlMustChangeUnlockKeyword>.Read(ctx),
            0
        );
      } 
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlPasswordOption>
    {

      public Builder(TSqlPasswordOption origin = null) : base(origin)
      {
        if (origin != null)
        {
          // The optional keyword is copied into the plain field only when present, so an absent
          // option leaves secondOption null.
          firstOption = origin.FirstOption;
          if (origin.SecondOption.HasValue)
          {
            secondOption = origin.SecondOption.Value;
          }
        }
      }

      /// <summary>
      /// secondOption holds the keyword itself rather than an Option; it is wrapped only in
      /// BuildImpl.
      /// </summary>
      TSqlMustChangeUnlockKeyword firstOption;
      TSqlMustChangeUnlockKeyword secondOption;
      public override int TypeId { get { return TSqlConstants.PasswordOption; } }
      public TSqlMustChangeUnlockKeyword FirstOption
      {
        get
        {
          return firstOption;
        }
        set
        {
          // With an origin, null is allowed: BuildImpl passes it to Copy, whose null fallback then
          // keeps the origin's FirstOption. Without an origin, null is rejected here.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "FirstOption value can't be null.");
          }
          firstOption = value;
          SetModified();
        }
      }
      public TSqlMustChangeUnlockKeyword SecondOption
      {
        get
        {
          return secondOption;
        }
        set
        {
          // Null is accepted here, with or without an origin.
          secondOption = value;
          SetModified();
        }
      }

      protected override TSqlPasswordOption BuildImpl()
      {
        if (Origin != null)
        {
          // The cast yields a non-null Option?, so Copy's fallback never applies to the second
          // member; the builder field, seeded from the origin, always decides it. A null
          // firstOption, by contrast, falls back to the origin's value.
          return Origin.Copy(firstOption, (Option<TSqlMustChangeUnlockKeyword>)secondOption, CopyTrackerToken);
        }
        try
        {
          // Without an origin both fields are passed as they are, and no Comments are passed,
          // unlike in the old-password builder.
          return TSqlEmit.Instance.PasswordOption
          	(
          		firstOption,
          		secondOption
          	);
        }
        catch (ArgumentNullException ex)
        {
          // An ArgumentNullException raised while emitting is replaced by the exception
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
    private const long uniqueKey = 639276723842009693; //TSqlPasswordOption
  }
}
