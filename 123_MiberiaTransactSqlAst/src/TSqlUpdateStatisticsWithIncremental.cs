/*
 * Defines the INCREMENTAL option node of UPDATE STATISTICS ... WITH. It holds a keyword, an
 * operator and an on/off keyword, plus an optional leading comma kept in the
 * TSqlUpdateStatisticsWithOptions base. Public constructors validate the three required members
 * and then chain to protected constructors that store them. GetSlot, Replace and the Serializer
 * all use the same Comma, Incremental, Equal, Keyword order. Copies and Builder results are
 * produced through TSqlEmit. The base-level CopyUpdateStatisticsWithOptions hook lets code that
 * only knows the base type change the comma.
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
public class TSqlUpdateStatisticsWithIncremental : TSqlUpdateStatisticsWithOptions {
  /// <summary>
  /// Checks Incremental, Equal and Keyword in that order and names the first null one in the
  /// exception. Comma is optional and is not checked.
  /// </summary>
  private static bool MemberValidation(
				[DisallowNull] TSqlKeyword incremental, 
				[DisallowNull] SqlOperator equal, 
				[DisallowNull] SqlOnOffKeyword keyword) {

    var missingMember = 
		incremental is null ? "Incremental" : equal is null ? "Equal" : keyword is null ? "Keyword" : null;
    if (missingMember != null) {
      throw new ArgumentNullException(missingMember, "TSqlUpdateStatisticsWithIncremental must not contain null members.");
    }

    return true;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlUpdateStatisticsWithIncremental(Option<SqlPunctuator> comma, [DisallowNull] TSqlKeyword incremental, [DisallowNull] SqlOperator equal, [DisallowNull] SqlOnOffKeyword keyword) : this(MemberValidation(incremental, equal, keyword) ? comma : default, incremental, equal, keyword, 0) { }

  [ExcludeFromCodeCoverage]
  internal TSqlUpdateStatisticsWithIncremental(Option<SqlPunctuator> comma, [DisallowNull] TSqlKeyword incremental, [DisallowNull] SqlOperator equal, [DisallowNull] SqlOnOffKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(incremental, equal, keyword) ? comma : default, incremental, equal, keyword) { }

  /// <summary>
  /// The int parameter only marks this overload. The Serializer uses it, so deserialized nodes skip
  /// validation. The comma goes to the base type.
  /// </summary>
  protected TSqlUpdateStatisticsWithIncremental(
					Option<SqlPunctuator> comma,
					[DisallowNull] TSqlKeyword incremental,
					[DisallowNull] SqlOperator equal,
					[DisallowNull] SqlOnOffKeyword keyword, 
		int __filler) : base(comma, default) {
			Incremental = incremental;
			Equal = equal;
			Keyword = keyword;
  }

  public readonly TSqlKeyword Incremental;
  public readonly SqlOperator Equal;
  public readonly SqlOnOffKeyword Keyword;

  /// <summary>
  /// Serializer.Key returns this number to identify the node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723842680241L;

    /// <summary>
    /// Constructor used in bypass copying..
    /// </summary>
  protected TSqlUpdateStatisticsWithIncremental(ref LocationInfo locationInfo, 
					Option<SqlPunctuator> comma,
					[DisallowNull] TSqlKeyword incremental,
					[DisallowNull] SqlOperator equal,
					[DisallowNull] SqlOnOffKeyword keyword
) : base(ref locationInfo, comma) {
			Incremental = incremental;
			Equal = equal;
			Keyword = keyword;
  }

  /// <summary>
  /// Constructor used in deserialization.
  /// </summary>
  protected TSqlUpdateStatisticsWithIncremental(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

  /// <summary>
  /// Constructor used to create error nodes with content already filled.
  /// </summary>
  protected internal TSqlUpdateStatisticsWithIncremental(Sequence<PlainAtom> text) : base(text) {
  }

  /// <summary>
  /// Constructor used to create error nodes.
  /// </summary>
  protected internal TSqlUpdateStatisticsWithIncremental(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

  protected TSqlUpdateStatisticsWithIncremental(PlainAtom node) : base(node) { }

  protected override int AstType { get { return TSqlConstants.UpdateStatisticsWithIncremental; } }

  /// <summary>
  /// Comma is slot 0 even when it is empty. The four indexes must match SlotCount and the
  /// serializer order.
  /// </summary>
  protected override int GetSlot(int index, ref Slot slot) {
    switch (index) {
      case 0: return Comma.Fill(ref slot);
			case 1: return slot.Fill(Incremental);
			case 2: return slot.Fill(Equal);
			case 3: return slot.Fill(Keyword);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  protected override int SlotCount {
    get {
      return 4;
    }
  }

  public const string NodeName = "UpdateStatisticsWithIncremental";

  private class NodeFactory : Factory<TSqlUpdateStatisticsWithIncremental, TSqlUpdateStatisticsWithIncremental.Builder> {
    protected override TSqlUpdateStatisticsWithIncremental CreateErrorNode(ref LocationInfo location) {
      return new TSqlUpdateStatisticsWithIncremental(ref location);
    }
    protected override TSqlUpdateStatisticsWithIncremental CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlUpdateStatisticsWithIncremental(text);
    }
    public override TSqlUpdateStatisticsWithIncremental.Builder CreateBuilder(TSqlUpdateStatisticsWithIncremental node) {
      return new TSqlUpdateStatisticsWithIncremental.Builder(node);
    }
  }
  private static NodeFactory factory;

  public static Factory<TSqlUpdateStatisticsWithIncremental, TSqlUpdateStatisticsWithIncremental.Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }

    /// <summary>
    /// Passes only the comma choice and the tracker source to Copy, with a null keyword, so the
    /// on/off keyword is kept.
    /// </summary>
    protected override TSqlUpdateStatisticsWithOptions CopyUpdateStatisticsWithOptions(bool? comma, ICopyTrackerTokenSource trackerTokenSource) {

			bool? withComma = comma;
			ICopyTrackerTokenSource tokenSource = trackerTokenSource;
return Copy(withComma, null, tokenSource);
		}

  /// <summary>
  /// Comma is three-way. Null keeps the current Comma, true creates a fresh comma punctuator, and
  /// false gives an empty option. A non-null keyword is re-emitted as a new on/off keyword node,
  /// and null keeps Keyword. Incremental and Equal are always reused. For example, Copy(false,
  /// null) on a node that has a leading comma returns the same option without the comma.
  /// </summary>
  public TSqlUpdateStatisticsWithIncremental Copy(
		bool? comma = default,
		OnOffKeyword? keyword = default,
	ICopyTrackerTokenSource trackerTokenSource = default) {
    var copy = 
			TSqlEmit.Instance.CreateUpdateStatisticsWithIncremental(
				!comma.HasValue ? Comma : comma.Value ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty,
				Incremental,
				Equal,
				!keyword.HasValue ? Keyword : SqlEmit.Instance.OnOffKeyword(keyword.Value, default)
				);
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
  }
  /// <summary>
  /// Applies the replacer to all four members, including the optional comma, and emits a new node
  /// from the results.
  /// </summary>
  protected override Compound Replace(ReplacerContext ctx) {
    return TSqlEmit.Instance.CreateUpdateStatisticsWithIncremental(
			ctx.Apply<SqlPunctuator>(Comma),
			ctx.Apply<TSqlKeyword>(Incremental),
			ctx.Apply<SqlOperator>(Equal),
			ctx.Apply<SqlOnOffKeyword>(Keyword)
		);
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsWithIncremental> {
    public override long Key {
      get { return uniqueKey; }
    }
    /// <summary>
    /// Writes Comma, Incremental, Equal, Keyword. CreateObject reads them back in this order.
    /// </summary>
    protected override void WriteChildren(TSqlUpdateStatisticsWithIncremental node, SerializerContext ctx) {
      node.Comma.Serialize(ctx);
      ctx.Write(node.Incremental);
      ctx.Write(node.Equal);
      ctx.Write(node.Keyword);
    }
    protected override TSqlUpdateStatisticsWithIncremental CreateObject(SerializerContext ctx) {
      return new TSqlUpdateStatisticsWithIncremental(Option<SqlPunctuator>.Read(ctx), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlUpdateStatisticsWithIncremental> {
    /// <summary>
    /// A null comma means "keep the origin's comma" when copying. The keyword is held as the plain
    /// enum value instead of a node.
    /// </summary>
    private bool? comma;
		private OnOffKeyword keyword;

    public Builder(TSqlUpdateStatisticsWithIncremental origin = null) : base(origin) {

			if (origin is not null) {
				if (origin.Comma.HasValue) {
					// Only set when the origin has a comma, so it becomes true. An origin without
					// a comma leaves this null.
					this.comma = origin.Comma.HasValue;
				}
				// Takes the on/off value from the Kind of the origin's keyword node.
				this.keyword = (OnOffKeyword)origin.Keyword.Kind!;
			}

    }

    public override int TypeId {get {return TSqlConstants.UpdateStatisticsWithIncremental;}}

    public bool? Comma {
      get {
			return comma;
      }
      set {
        comma = value;
        SetModified();
      }
    }
    public OnOffKeyword Keyword {
      get {
			return keyword;
      }
      set {
			var _ = this.Origin;
        keyword = value;
        SetModified();
      }
    }

    /// <summary>
    /// With an origin, the node is copied. The keyword field is a non-nullable enum, so it always
    /// reaches Copy as a value and the keyword node is always re-emitted. Without an origin, a new
    /// node is emitted from the keyword, the comma flag and the comments, and a null member becomes
    /// the missing-member exception.
    /// </summary>
    protected override TSqlUpdateStatisticsWithIncremental BuildImpl() {

      if (this.Origin is not null) {
        return this.Origin.Copy(
					comma,
					keyword,
					base.CopyTrackerToken);
      }

      try {
				return TSqlEmit.Instance.UpdateStatisticsWithIncremental(
					keyword,
					comma,
					base.Comments);
      } catch (System.ArgumentNullException e) {
       throw GetMissingMemberException(e);
      }

    }

  }

}
}
