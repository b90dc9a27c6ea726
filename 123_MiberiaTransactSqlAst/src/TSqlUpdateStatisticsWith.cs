/*
 * Defines the syntax-tree node that holds the WITH part of an UPDATE STATISTICS statement: a
 * keyword, an optional value and a sequence of options. Each public constructor passes through
 * MemberValidation and then a protected constructor that stores the three fields. The same With,
 * Value, Options order is used by GetSlot, Replace and the Serializer's write and read. Copy and
 * the nested Builder create changed nodes through TSqlEmit instead of changing this one, and
 * TrackCopy links each copy to its source.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
[ExcludeFromCodeCoverage]
public class TSqlUpdateStatisticsWith : TSqlCompound {
  /// <summary>
  /// Checks With first and then Options, so when both are null the exception names "With". Value is
  /// not checked. It returns true so that constructor initializers can call it inside a ternary; it
  /// either returns true or throws.
  /// </summary>
  private static bool MemberValidation(
				[DisallowNull] SqlKeyword with, 
				[DisallowNull] Sequence<TSqlUpdateStatisticsWithOptions> options) {

    var missingMember = 
		with is null ? "With" : options is null ? "Options" : null;
    if (missingMember != null) {
      throw new ArgumentNullException(missingMember, "TSqlUpdateStatisticsWith must not contain null members.");
    }

    return true;
  }

  /// <summary>
  /// The unused int parameter keeps this overload apart from the others. The Serializer calls it
  /// directly, so deserialized nodes skip MemberValidation.
  /// </summary>
  protected TSqlUpdateStatisticsWith(
					[MaybeNull, AllowNull] SqlKeyword with,
					[DisallowNull] Option<TSqlUpdateStatisticsWithValue> value,
					[DisallowNull] Sequence<TSqlUpdateStatisticsWithOptions> options, 
		int __filler) : base(0) {
			With = with;
			Value = value;
			Options = options;
  }

  public readonly SqlKeyword @With;
  public readonly Option<TSqlUpdateStatisticsWithValue> Value;
  public readonly Sequence<TSqlUpdateStatisticsWithOptions> Options;

  /// <summary>
  /// Serializer.Key returns this number to identify the node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723842677512L;

  /// <summary>
  /// Standard constructor.
  /// </summary>
  internal TSqlUpdateStatisticsWith(
	[DisallowNull] SqlKeyword with,
	[DisallowNull] Option<TSqlUpdateStatisticsWithValue> value,
	[DisallowNull] Sequence<TSqlUpdateStatisticsWithOptions> options
	)
	: this(MemberValidation(with, options) ? with! : default, value, options, 0) {
  }

  /// <summary>
  /// Constructor used in parsing
  /// </summary>
  internal TSqlUpdateStatisticsWith(
	[DisallowNull] SqlKeyword with,
	[DisallowNull] Option<TSqlUpdateStatisticsWithValue> value,
	[DisallowNull] Sequence<TSqlUpdateStatisticsWithOptions> options,
	ref LocationInfo locationInfo
	)
	: this(ref locationInfo, MemberValidation(with, options) ? with! : default, value, options) {
  }

    /// <summary>
    /// Constructor used in bypass copying..
    /// </summary>
  protected TSqlUpdateStatisticsWith(ref LocationInfo locationInfo, 
					[MaybeNull, AllowNull] SqlKeyword with,
					[DisallowNull] Option<TSqlUpdateStatisticsWithValue> value,
					[DisallowNull] Sequence<TSqlUpdateStatisticsWithOptions> options
) : base(ref locationInfo, false) {
			With = with;
			Value = value;
			Options = options;
  }

  /// <summary>
  /// Constructor used in deserialization.
  /// </summary>
  protected TSqlUpdateStatisticsWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

  /// <summary>
  /// Constructor used to create error nodes with content already filled.
  /// </summary>
  protected internal TSqlUpdateStatisticsWith(Sequence<PlainAtom> text) : base(text) {
  }

  /// <summary>
  /// Constructor used to create error nodes.
  /// </summary>
  protected internal TSqlUpdateStatisticsWith(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

  /// <summary>
  /// Wraps an existing PlainAtom through the base constructor and leaves the three fields unset.
  /// </summary>
  protected TSqlUpdateStatisticsWith(PlainAtom node) : base(node) { }

  protected override int AstType { get { return TSqlConstants.UpdateStatisticsWith; } }

  /// <summary>
  /// Slot indexes follow source order. Index 0 is With, 1 is the optional Value and 2 is Options.
  /// They must stay in step with SlotCount and with the serializer's write order.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0: return slot.Fill(With);
			case 1: return Value.Fill(ref slot);
			case 2: return Options.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  protected override int SlotCount {
    get {
      return 3;
    }
  }

  public const string NodeName = "UpdateStatisticsWith";

  private class NodeFactory : Factory<TSqlUpdateStatisticsWith, TSqlUpdateStatisticsWith.Builder> {
    protected override TSqlUpdateStatisticsWith CreateErrorNode(ref LocationInfo location) {
      return new TSqlUpdateStatisticsWith(ref location);
    }
    protected override TSqlUpdateStatisticsWith CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlUpdateStatisticsWith(text);
    }
    public override TSqlUpdateStatisticsWith.Builder CreateBuilder(TSqlUpdateStatisticsWith node) {
      return new TSqlUpdateStatisticsWith.Builder(node);
    }
  }
  private static NodeFactory factory;

  /// <summary>
  /// The factory is created on first access and reused after that. It makes error nodes and
  /// Builders for this type.
  /// </summary>
  public static Factory<TSqlUpdateStatisticsWith, TSqlUpdateStatisticsWith.Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }


  /// <summary>
  /// With always comes from this node. A null value argument keeps the current Value, and a default
  /// (null) options argument keeps Options. For example, Copy(options: s) returns a node with the
  /// same With and Value and the sequence s.
  /// </summary>
  public TSqlUpdateStatisticsWith Copy(
		Option<TSqlUpdateStatisticsWithValue>? value = default,
		Sequence<TSqlUpdateStatisticsWithOptions> options = default,
	ICopyTrackerTokenSource trackerTokenSource = default) {
    var copy = 
			TSqlEmit.Instance.CreateUpdateStatisticsWith(
				With,
				value is not null ? (Option<TSqlUpdateStatisticsWithValue>)value! : Value,
				options ?? Options
				);
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
  }
  /// <summary>
  /// Runs the replacer context over each child in slot order and emits a new node, so any child the
  /// context substitutes ends up in the result.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx) {
    return TSqlEmit.Instance.CreateUpdateStatisticsWith(
			ctx.Apply<SqlKeyword>(With),
			ctx.Apply<TSqlUpdateStatisticsWithValue>(Value),
			ctx.Apply(Options)
		);
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsWith> {
    public override long Key {
      get { return uniqueKey; }
    }
    /// <summary>
    /// Writes With, then Value, then Options. CreateObject must read them back in exactly this
    /// order.
    /// </summary>
    protected override void WriteChildren(TSqlUpdateStatisticsWith node, SerializerContext ctx) {
      ctx.Write(node.With);
      node.Value.Serialize(ctx);
      node.Options.Serialize(ctx);
    }
    protected override TSqlUpdateStatisticsWith CreateObject(SerializerContext ctx) {
      return new TSqlUpdateStatisticsWith((SqlKeyword)ctx.Read(), Option<TSqlUpdateStatisticsWithValue>.Read(ctx), Sequence<TSqlUpdateStatisticsWithOptions>.Read(ctx), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlUpdateStatisticsWith> {
    /// <summary>
    /// The optional value is kept as a Member, so it can hold either a finished node or a child
    /// builder that GetValueBuilder or SetValueBuilder installs.
    /// </summary>
    private Member<TSqlUpdateStatisticsWithValue> value;
    private Sequence<TSqlUpdateStatisticsWithOptions> options;
    private SequenceBuilder<TSqlUpdateStatisticsWithOptions> optionsBuilder;

    /// <summary>
    /// The value is taken from the origin only when the origin has one. Options is always taken
    /// from it.
    /// </summary>
    public Builder(TSqlUpdateStatisticsWith origin = null) : base(origin) {

			if (origin is not null) {
				if (origin.Value.HasValue) {
					this.value.Value = origin.Value.Value;
				}
				this.options = origin.Options;
			}

    }

    public override int TypeId {get {return TSqlConstants.UpdateStatisticsWith;}}

    public TSqlUpdateStatisticsWithValue Value {
      get {
			return value.Value;
      }
      set {
        this.value.SetValue(value, this);
      }
    }

    public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlUpdateStatisticsWithValue where TBuilder : BaseBuilder, IAstBuilder<TNode> {
      return this.GetBuilder(factory, ref value);
    }
    public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlUpdateStatisticsWithValue {
      this.value.SetBuilder(builder, this);
    }
    public MemberProxy<TSqlUpdateStatisticsWithValue> GetValueSlot() {
      return CreateMemberProxy<Builder, TSqlUpdateStatisticsWithValue>(this, (builder) => ref builder.value);
    }

    /// <summary>
    /// The sequence builder is created on first use, seeded with the current options, and kept
    /// until Options is assigned.
    /// </summary>
    public SequenceBuilder<TSqlUpdateStatisticsWithOptions> OptionsBuilder {
			get {
				return this.optionsBuilder ?? (this.optionsBuilder = base.CreateSequenceBuilder<TSqlUpdateStatisticsWithOptions>(this.options));
			}
		}

    /// <summary>
    /// Assigning Options drops any sequence builder. Otherwise BuildImpl would build from the old
    /// builder and ignore the new sequence.
    /// </summary>
    public Sequence<TSqlUpdateStatisticsWithOptions> Options {
			get {
				return this.options;
			}
			set {
				this.options = value;
				this.SetModified();
				optionsBuilder = null;
			}
		}

    /// <summary>
    /// In both branches a child builder wins over a stored value or sequence. An origin node is
    /// copied, which keeps its With and tracks the copy. Without an origin a new node is emitted
    /// with the builder's comments. A null member then surfaces as the missing-member exception.
    /// </summary>
    protected override TSqlUpdateStatisticsWith BuildImpl() {

      if (this.Origin is not null) {
        return this.Origin.Copy(
					Option.New<TSqlUpdateStatisticsWithValue>(this.value.Builder?.Build() ?? value.Value),
					this.optionsBuilder?.Build() ?? options,
					base.CopyTrackerToken);
      }

      try {
				return TSqlEmit.Instance.UpdateStatisticsWith(
					value.Builder?.Build() ?? value.Value,
					optionsBuilder?.Build() ?? options,
					base.Comments);
      } catch (System.ArgumentNullException e) {
       throw GetMissingMemberException(e);
      }

    }

  }

}
}
