/*
 * Represents a T-SQL WITH ( ... ) clause of limited table hints on an UPDATE target, keeping the
 * WITH keyword, both parentheses and the hint sequence as separate members. Internal constructors
 * check that none of the four is null before chaining to protected constructors that assign them,
 * and the error constructors leave them unset. Copy, Replace and the Builder create new nodes
 * through TSqlEmit. Copy and the Builder can change only the hint list, while the keyword and
 * parentheses carry over from the node being copied. The Serializer writes the four members in
 * slot order and reads them back the same way.
 */
#nullable disable
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Builder = TSqlWithTableHintLimitedClause.Builder;
using Miberia.AnsiSql.AST;
using NodeFactory = TSqlWithTableHintLimitedClause.NodeFactory;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Sql Server and Azure SQL With Table Hint(Limited) Clause
/// </summary>
/// <example>
/// UPDATE TableOrView { SET ::= { set_clause | udt_set_clause } [ ,...n ] }
/// [ FROM { &lt; table_source&gt; } [ ,...n ] ]
/// &lt; output_clause&gt;
/// [ OPTION ( &lt; query_hint&gt; [ ,...n ] ) ]
/// &lt; TableOrView&gt; ::=
/// {
/// [ { database_name . schema_name . | schema_name . } ]
/// { table_or_view_name}
/// }
/// </example>
[ExcludeFromCodeCoverage]
public class TSqlWithTableHintLimitedClause : TSqlCompound
{
  #region Slots & Members
  public const string NodeName = "WithTableHintLimitedClause";
  public readonly SqlKeyword With;
  public readonly SqlPunctuator Lpar;
  /// <summary>
  /// MemberValidation rejects a null sequence but not an empty one.
  /// </summary>
  public readonly Sequence<TSqlTableHintLimited> Hints;
  public readonly SqlPunctuator Rpar;
  #endregion
  #region Node initialization
        /// <summary>
        /// Creates a new TSqlWithTableHintLimitedClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithTableHintLimitedClause(SqlKeyword with, SqlPunctuator lpar, Sequence<TSqlTableHintLimited> hints, SqlPunctuator rpar) :
			this(MemberValidation(with, lpar, hints, rpar) ? with : null, lpar, hints, rpar, __filler: 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null; with lpar and
        /// rpar both null, the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword with, SqlPunctuator lpar, Sequence<TSqlTableHintLimited> hints, SqlPunctuator rpar)
        {
            var paramName = with == null ? nameof(With) : lpar == null ? nameof(Lpar) : hints == null ? nameof(Hints) : rpar == null ? nameof(Rpar) : null;
          if (paramName != null) { throw new ArgumentNullException(paramName, "TSqlWithTableHintLimitedClause must not contain null members."); }

          return true;
        }

        /// <summary>
        /// The __filler parameter keeps this signature apart from the internal constructor above.
        /// This overload assigns the members without validation, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintLimitedClause(SqlKeyword with, SqlPunctuator lpar, Sequence<TSqlTableHintLimited> hints, SqlPunctuator rpar, int __filler) : base(0)
        {
            With = with;
            Lpar = lpar;
            Hints = hints;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlWithTableHintLimitedClause(SqlKeyword with, SqlPunctuator lpar, Sequence<TSqlTableHintLimited> hints, SqlPunctuator rpar, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(with, lpar, hints, rpar) ? with : null, lpar, hints, rpar)
        {
        }

        /// <summary>
        /// Unlike the single-argument location constructor, which builds an error node, this
        /// variant passes isError: false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintLimitedClause(ref LocationInfo locationInfo, SqlKeyword with, SqlPunctuator lpar, Sequence<TSqlTableHintLimited> hints, SqlPunctuator rpar) : base(ref locationInfo, isError: false)
        {
            With = with;
            Lpar = lpar;
            Hints = hints;
            Rpar = rpar;
        }

        /// <summary>
        /// These constructors assign no members, leaving With, Lpar, Hints and Rpar null;
        /// NodeFactory builds its error nodes through the location and text forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintLimitedClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTableHintLimitedClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTableHintLimitedClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithTableHintLimitedClause(PlainAtom node) : base(node)
        {
        }
  #endregion

  #region Wrap and Slot methods
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.WithTableHintLimitedClause; } }

        /// <summary>
        /// Slot indexes follow the clause's text order. Hints fills one slot for the whole
        /// sequence, so SlotCount stays 4 however many hints there are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:return slot.Fill(With);
                case 1:return slot.Fill(Lpar);
                case 2:return Hints.Fill(ref slot);
                case 3:return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithTableHintLimitedClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal sealed class NodeFactory : Factory<TSqlWithTableHintLimitedClause, Builder> {
            protected override TSqlWithTableHintLimitedClause CreateErrorNode(ref LocationInfo location) {
            	return new TSqlWithTableHintLimitedClause(ref location);
            }
            protected override TSqlWithTableHintLimitedClause CreateErrorNode(Sequence<PlainAtom> text) {
            	return new TSqlWithTableHintLimitedClause(text);
            }

            public override Builder CreateBuilder(TSqlWithTableHintLimitedClause node) {
                return new Builder(node);
            }
        }
  #endregion

  #region Constructors

        /// <summary>
        /// Only the hint sequence can be replaced; With, Lpar and Rpar are always carried over, and
        /// a null hints argument keeps Hints.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithTableHintLimitedClause Copy
    (
       Sequence<TSqlTableHintLimited> hints = null,
       ICopyTrackerTokenSource trackerTokenSource = null
    )
        {
            var newIAst = TSqlEmit.Instance.CreateWithTableHintLimitedClause
             (
                 With,
                 Lpar,
                 hints ?? Hints,
                 Rpar
             );
            TrackCopy(newIAst, trackerTokenSource);
            return newIAst;
        }

  /// <summary>
  /// Unlike Copy, this lets the context replace the keyword and the parentheses as well.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateWithTableHintLimitedClause
  (
      ctx.Apply(With),
      ctx.Apply(Lpar),
      ctx.Apply(Hints),
      ctx.Apply(Rpar)
  );
  #endregion

  #region Builder
  /// <summary>
  /// Builder class for TSqlWithTableHintLimitedClause.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlWithTableHintLimitedClause>
  {
    #region Members
    /// <summary>
    /// hints holds the plain value, while hintsBuilder, once created, holds the editable form and
    /// takes precedence in BuildImpl.
    /// </summary>
    Sequence<TSqlTableHintLimited> hints;
    SequenceBuilder<TSqlTableHintLimited> hintsBuilder;
    #endregion
    #region Constructor
    public Builder(TSqlWithTableHintLimitedClause origin = null) : base(origin)
    {
      if (origin != null)
      {
        hints = origin.Hints;
      }
    }
    #endregion
    #region Properties

    public override int TypeId { get { return TSqlConstants.WithTableHintLimitedClause; } }

    /// <summary>
    /// The sequence builder is created from the current hints on first use and then cached.
    /// </summary>
    public SequenceBuilder<TSqlTableHintLimited> HintsBuilder => hintsBuilder ?? (hintsBuilder = CreateSequenceBuilder(hints));

    public Sequence<TSqlTableHintLimited> Hints
    {
      get { return hints; }
      // Clearing hintsBuilder makes the next HintsBuilder access start from the new sequence, and
      // stops an older builder from overriding it in BuildImpl.
      set { hints = value; SetModified(); hintsBuilder = null; }
    }
    #endregion
    #region Public methods
    /// <summary>
    /// With an origin, Copy keeps the origin's keyword and parentheses and swaps in only the hints.
    /// Otherwise the clause is emitted from the hints and the builder's Comments, and an
    /// ArgumentNullException becomes a missing-member error.
    /// </summary>
    protected override TSqlWithTableHintLimitedClause BuildImpl()
    {
      if (Origin != null)
        return Origin.Copy
        (
            hintsBuilder?.Build() ?? hints,
            CopyTrackerToken
        );
      try { return TSqlEmit.Instance.WithTableHintLimitedClause( hintsBuilder?.Build() ?? hints, Comments); }
      catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
    }
    #endregion
  }
  #endregion

  #region TSqlWithTableHintLimitedClause Serializer
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlWithTableHintLimitedClause>
  {
    /// <summary>
    /// The key is a constant that differs from the update target serializer's key.
    /// </summary>
    public override long Key { get { return uniqueKey; } }
    private const long uniqueKey = 639276723842656523L;

    protected override void WriteChildren(TSqlWithTableHintLimitedClause node, SerializerContext ctx)
    {
      // The writes must stay in the order CreateObject reads them: keyword, left parenthesis,
      // hints, right parenthesis.
      ctx.Write(node.With);
      ctx.Write(node.Lpar);
      node.Hints.Serialize(ctx);
      ctx.Write(node.Rpar);
    }

    /// <summary>
    /// Uses the __filler constructor, which skips MemberValidation.
    /// </summary>
    protected override TSqlWithTableHintLimitedClause CreateObject(SerializerContext ctx) => new
    (
        (SqlKeyword)ctx.Read(),
        (SqlPunctuator)ctx.Read(),
        Sequence<TSqlTableHintLimited>.Read(ctx),
        (SqlPunctuator)ctx.Read(),
        __filler: 0
    );
  }
  #endregion
}
