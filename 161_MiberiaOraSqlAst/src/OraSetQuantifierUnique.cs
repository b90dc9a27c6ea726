/*
 * Represents a set quantifier whose text comes from a single UNIQUE keyword, stored in the Unique
 * field. Validating constructors reject a null keyword, while the filler and error constructors
 * accept one. Copy, Replace and the Builder create nodes through OraEmit, and the Serializer
 * stores and restores the keyword as the node's single child.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;

  public class OraSetQuantifierUnique : SqlSetQuantifier, IOraAst
  {
    /// <summary>
    /// The only child of the node. Error-node constructors leave it null.
    /// </summary>
    public readonly SqlKeyword Unique;
    public const string NodeName = "SetQuantifierUnique";

    static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;

    /// <summary>
    /// The quantifier text is simply the keyword's own text.
    /// </summary>
    public override string GetSetQuantifierText() => Unique.Text;

	/// <summary>Signature: (unique: SqlKeyword)</summary>
	[ExcludeFromCodeCoverage]
	internal OraSetQuantifierUnique(Miberia.AnsiSql.AST.SqlKeyword unique)
	    : this(MemberValidation(unique) ? unique : null, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword unique) {
		// Throws with the member name "Unique" when the keyword is null. Otherwise it returns
		// true, so the keyword is forwarded unchanged.
		string nullMember = unique is null ? "Unique" : null;
		if (nullMember is not null) throw new System.ArgumentNullException(nullMember, "OraSetQuantifierUnique must not contain null members." );
		return true;
	}

	/// <summary>
	/// The int only separates this overload from the validating one. It assigns the keyword without
	/// checking it, and the Serializer relies on it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraSetQuantifierUnique(Miberia.AnsiSql.AST.SqlKeyword unique, int __filler) : base(0) {
	    _ = InitToken;
	    Unique = unique;
	}

	[ExcludeFromCodeCoverage]
	internal OraSetQuantifierUnique(Miberia.AnsiSql.AST.SqlKeyword unique, ref Zenletia.Common.AST.LocationInfo locationInfo)
	    : this(ref locationInfo, MemberValidation(unique) ? unique : null) { }

	/// <summary>
	/// The non-error location constructor, reached after validation by the internal overload above.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraSetQuantifierUnique(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword unique) : base(ref locationInfo, isError: false) {
	    _ = InitToken;
	    Unique = unique;
	}

	/// <summary>
	/// Leaves Unique unassigned, so GetSetQuantifierText would dereference null on such a node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraSetQuantifierUnique(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraSetQuantifierUnique(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraSetQuantifierUnique(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected OraSetQuantifierUnique(Zenletia.Common.AST.PlainAtom node) : base(node) {
	    _ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType {
	    get { return OraConstants.SetQuantifierUnique; }
	}

	/// <summary>
	/// There is one slot, index 0, holding Unique. Any other index throws, which matches SlotCount
	/// of 1.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
	    switch (index) {
	        case 0: return slot.Fill(Unique);
	        default: throw new System.ArgumentException("Index out of bounds");
	    }
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
	    get { return 1; }
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<OraSetQuantifierUnique, Builder> {
	    protected override OraSetQuantifierUnique CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
	        return new OraSetQuantifierUnique(ref location);
	    }

	    protected override OraSetQuantifierUnique CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
	        return new OraSetQuantifierUnique(text);
	    }

	    public override Builder CreateBuilder(OraSetQuantifierUnique node) {
	        return new Builder(node);
	    }
	}

	private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraSetQuantifierUnique/*!*/, Builder/*!*/> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Takes no member arguments. The copy reuses this node's Unique keyword and is tracked against
	/// the token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraSetQuantifierUnique Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
	    var node = OraEmit.Instance.CreateSetQuantifierUnique(Unique);
	    TrackCopy(node, trackerTokenSource);
	    return node;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateSetQuantifierUnique(ctx.Apply(Unique));

	[ExcludeFromCodeCoverage]
	public override Zenletia.Common.AST.LanguageServices Services => OraLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSetQuantifierUnique> {
	    /// <summary>
	    /// Keeps no member fields of its own. The origin, if any, is only used by BuildImpl.
	    /// </summary>
	    public Builder(OraSetQuantifierUnique origin = null) : base(origin) { }

	    public override int TypeId {
            get { return OraConstants.SetQuantifierUnique; }
	    }

	    /// <summary>
	    /// With an origin, it returns a tracked copy of that node. Otherwise it passes the
	    /// builder's Comments to OraEmit.SetQuantifierUnique, turning an ArgumentNullException into
	    /// the missing-member exception.
	    /// </summary>
	    protected override OraSetQuantifierUnique BuildImpl() {
	        if (Origin is not null)
	            return Origin.Copy(CopyTrackerToken);

	        try {
	            return OraEmit.Instance.SetQuantifierUnique(Comments);
	        } catch (System.ArgumentNullException e) {
	            throw GetMissingMemberException(e);
	        }
        }
	}

	/// <summary>
	/// The key that identifies this node type to the serializer.
	/// </summary>
	private const long uniqueKey = 639276723780750515L;

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraSetQuantifierUnique/*!*/> {
	    public override long Key {
	        get { return uniqueKey; }
	    }

	    protected override void WriteChildren(OraSetQuantifierUnique node, SerializerContext ctx) {
	        ctx.Write(node.Unique);
	    }

	    protected override OraSetQuantifierUnique CreateObject(SerializerContext ctx) {
	        return new OraSetQuantifierUnique((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 0);
	    }
	}
}
}
