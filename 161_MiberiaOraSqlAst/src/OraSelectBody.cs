/*
 * Represents the body of an Oracle SELECT: its start options, column list and trailing clauses,
 * with lookups for the Oracle-only MODEL and row-limiting clauses. Validating constructors reject
 * null members, while the filler and error constructors skip that check. Copy, Replace and the
 * Builder all rebuild nodes through OraEmit rather than calling constructors directly. The Builder
 * edits each member either by plain assignment or through a lazily created sequence builder. The
 * Serializer writes the three sequences in slot order and reads them back in the same order.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  using System.Linq;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;

  public class OraSelectBody : SqlSelectBody
  {
    public const string NodeName = "SelectBody";

    /// <summary>
    /// Every constructor reads this field, so the class's static fields are initialized before any
    /// instance exists, and that initialization reads OraLanguageServices.InitToken.
    /// </summary>
    static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;

	/// <summary>
	/// Hides the base property. It scans SelectBodyClauses and returns the first OraModelClause, or
	/// null when there is none.
	/// </summary>
	public new OraModelClause ModelClause => SelectBodyClauses.FirstOrDefault(clause => clause is OraModelClause) as OraModelClause;

  /// <summary>
  /// Finds the first OraRowLimitingClause in SelectBodyClauses the same way, returning null if none
  /// is present.
  /// </summary>
  public new OraRowLimitingClause RowLimitingClause => SelectBodyClauses.FirstOrDefault(clause => clause is OraRowLimitingClause) as OraRowLimitingClause;

    /// <summary>
    /// Gives a result only when there is a FROM clause with exactly one table. If that table is not
    /// an OraNameObjectReference, the result is null; otherwise the answer comes from its
    /// GetPartitionTarget.
    /// </summary>
    public (OraPartitionExtensionClause, ISqlName, ISqlName)? GetSinglePartitionTarget()
    {
      if (FromClause is { } fromClause && fromClause.Tables is { } sequenceTables && sequenceTables.Count == 1)
      {
        return (sequenceTables.First as OraNameObjectReference)?.GetPartitionTarget();
      }
      return null;
    }

	/// <summary>Signature: (startOptions: Sequence&lt;ISqlSelectBodyStartOption&gt;, columns: Sequence&lt;SqlExpr, SqlComma&gt;, selectBodyClauses: Sequence&lt;SqlSelectBodyClause&gt;)</summary>
	[ExcludeFromCodeCoverage]
	internal OraSelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses)
	    : this(MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses) {
		// Checks the members in declaration order and reports only the first null one. For
		// example, if both columns and selectBodyClauses are null, the exception names "Columns".
		string nullMember = startOptions is null ? "StartOptions" : columns is null ? "Columns" : selectBodyClauses is null ? "SelectBodyClauses" : null;
		// Because this either throws or returns true, the validating constructors always forward
		// the original startOptions.
		if (nullMember is not null) throw new System.ArgumentNullException(nullMember, "OraSelectBody must not contain null members." );
		return true;
	}

	/// <summary>
	/// The unused int only separates this overload from the validating one. Nothing is null-checked
	/// here, and the Serializer builds nodes through this constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraSelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses, int __filler) : base(startOptions, columns, selectBodyClauses, 0) {
	    _ = InitToken;
	}

	/// <summary>
	/// Validates the members first, then chains to the location-carrying constructor below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraSelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses, ref Zenletia.Common.AST.LocationInfo locationInfo)
	    : this(ref locationInfo, MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null, columns, selectBodyClauses) { }

	[ExcludeFromCodeCoverage]
	protected OraSelectBody(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses) : base(ref locationInfo, startOptions, columns, selectBodyClauses) {
        _ = InitToken;
	}

	/// <summary>
	/// Builds an error node from location information alone, leaving the members unset.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraSelectBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraSelectBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
	    _ = InitToken;
	}

	/// <summary>
	/// Builds the error node that NodeFactory creates for a location, passing isError true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraSelectBody(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected OraSelectBody(Zenletia.Common.AST.PlainAtom node) : base(node) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType {
	    get { return OraConstants.SelectBody; }
	}

	/// <summary>
	/// Slot indexes 0, 1 and 2 map to StartOptions, Columns and SelectBodyClauses. They must stay
	/// in step with SlotCount and with the Serializer's order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
	    switch (index) {
	        case 0: return StartOptions.Fill(ref slot);
	        case 1: return Columns.Fill(ref slot);
	        case 2: return SelectBodyClauses.Fill(ref slot);
	        // Any index outside 0 to 2 throws.
	        default: throw new System.ArgumentException("Index out of bounds");
	    }
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
	    get { return 3; }
	}

	/// <summary>
	/// Supplies error nodes, built from a location or from raw text, and Builders that start from
	/// an existing node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<OraSelectBody, Builder> {
	    protected override OraSelectBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
	        return new OraSelectBody(ref location);
	    }

	    protected override OraSelectBody CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
	        return new OraSelectBody(text);
	    }

	    public override Builder CreateBuilder(OraSelectBody node) {
	        return new Builder(node);
	    }
	}

	/// <summary>
	/// Created the first time Factory is read.
	/// </summary>
	private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraSelectBody/*!*/, Builder/*!*/> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// A null argument keeps this node's current member, so Copy cannot set a member to null.
	/// Copy(columns: c) keeps StartOptions and SelectBodyClauses. TrackCopy then records the new
	/// node against the token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraSelectBody Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
	    var node = OraEmit.Instance.CreateSelectBody(startOptions ?? StartOptions, columns ?? Columns, selectBodyClauses ?? SelectBodyClauses);
	    TrackCopy(node, trackerTokenSource);
	    return node;
	}

	/// <summary>
	/// Rebuilds the node from each member after the replacer context has applied its substitutions.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateSelectBody(ctx.Apply(StartOptions), ctx.Apply(Columns), ctx.Apply(SelectBodyClauses));

	[ExcludeFromCodeCoverage]
	public override Zenletia.Common.AST.LanguageServices Services => OraLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSelectBody> {
	    public Builder(OraSelectBody origin = null) : base(origin) {
	        // When the Builder starts from an existing node, it takes that node's members as its
	        // starting values.
	        if (origin is not null) {
	            startOptions = origin.StartOptions;
	            columns = origin.Columns;
	            selectBodyClauses = origin.SelectBodyClauses;
	        }
	    }

	    public override int TypeId {
            get { return OraConstants.SelectBody; }
	    }

		Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptions;
		SequenceBuilder<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> startOptionsBuilder;

		/// <summary>
		/// Created on first use from the current startOptions value.
		/// </summary>
		public SequenceBuilder<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsBuilder => startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder(startOptions));

		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptions {
			get { return startOptions; }
			// Assigning a value discards any sequence builder, so edits made through
			// StartOptionsBuilder before this point are lost.
			set {
				startOptions = value;
				SetModified();
				startOptionsBuilder = null;
				}
		}
		Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columns;
		SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> columnsBuilder;

		public SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));

		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Columns {
			get { return columns; }
			set {
				columns = value;
				SetModified();
				columnsBuilder = null;
				}
		}
		Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClauses;
		SequenceBuilder<Miberia.AnsiSql.AST.SqlSelectBodyClause> selectBodyClausesBuilder;

		public SequenceBuilder<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesBuilder => selectBodyClausesBuilder ?? (selectBodyClausesBuilder = CreateSequenceBuilder(selectBodyClauses));

		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClauses {
			get { return selectBodyClauses; }
			set {
				selectBodyClauses = value;
				SetModified();
				selectBodyClausesBuilder = null;
				}
		}

	    /// <summary>
	    /// A sequence builder's output takes precedence over the plain field. With an origin, a
	    /// null member falls back to the origin's value through Copy.
	    /// </summary>
	    protected override OraSelectBody BuildImpl() {
	        if (Origin is not null)
	            return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses, CopyTrackerToken);

	        // Without an origin, every member must be supplied. An ArgumentNullException is
	        // rethrown as the builder's missing-member exception.
	        try {
	            return OraEmit.Instance.SelectBody(startOptionsBuilder?.Build() ?? startOptions, columnsBuilder?.Build() ?? columns, selectBodyClausesBuilder?.Build() ?? selectBodyClauses);
	        } catch (System.ArgumentNullException e) {
	            throw GetMissingMemberException(e);
	        }
        }
	}

	/// <summary>
	/// The key that identifies this node type to the serializer.
	/// </summary>
	private const long uniqueKey = 639276723780749007L;

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraSelectBody/*!*/> {
	    public override long Key {
	        get { return uniqueKey; }
	    }

	    protected override void WriteChildren(OraSelectBody node, SerializerContext ctx) {
	        node.StartOptions.Serialize(ctx);
	        node.Columns.Serialize(ctx);
	        node.SelectBodyClauses.Serialize(ctx);
	    }

	    /// <summary>
	    /// Reads the three sequences in the order WriteChildren wrote them, using the
	    /// non-validating constructor.
	    /// </summary>
	    protected override OraSelectBody CreateObject(SerializerContext ctx) {
	        return new OraSelectBody(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause>.Read(ctx), 0);
	    }
	}
}
}
