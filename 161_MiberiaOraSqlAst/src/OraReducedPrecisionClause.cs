/*
 * Models a parsed clause made of three keyword children (a with-or-without keyword, the reduced
 * keyword and the precision keyword) as an immutable AST node. Public constructors reject null
 * children before chaining to protected ones that store them. Other constructors build error
 * nodes, or build nodes from a location or raw text. Traversal reads the children through numbered
 * slots. The nested serializer writes and reads the children in slot order. Copy, Replace and the
 * Builder all create new nodes through OraEmit rather than changing this one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast {
/// <summary>
/// AST Node OraReducedPrecisionClause.
/// </summary>
public class OraReducedPrecisionClause : OraCompound {
    public readonly SqlWithOrWithoutKeyword WithWithout;
    public readonly OraKeyword Reduced;
    public readonly SqlKeyword Precision;

    public const string NodeName = "ReducedPrecisionClause";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Identifies this node type to the serialization framework through Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723778471172L;

    /// <summary>
    /// Creates a new OraReducedPrecisionClause instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraReducedPrecisionClause(SqlWithOrWithoutKeyword withWithout, OraKeyword reduced, SqlKeyword precision)
        :this(MemberValidation(withWithout, reduced, precision) ? withWithout : null, reduced, precision, 0) {
    }

    /// <summary>
    /// Returns true only so that it can run inside a constructor initializer, before the chained
    /// constructor stores anything; on any null it throws instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlWithOrWithoutKeyword withWithout, OraKeyword reduced, SqlKeyword precision) {
        // Checks the children in declaration order and names the first null one, e.g. a non-null
        // withWithout with a null reduced yields "Reduced".
        string argName = withWithout == null ? "WithWithout" : reduced == null ? "Reduced" : precision == null ? "Precision" : null;
        if(argName != null) {
            throw new ArgumentNullException(argName, "OraReducedPrecisionClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only gives this unvalidated constructor a distinct signature;
    /// Serializer.CreateObject calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReducedPrecisionClause(SqlWithOrWithoutKeyword withWithout, OraKeyword reduced, SqlKeyword precision, int __filler) : base(0)  {
        this.WithWithout = withWithout;
        this.Reduced = reduced;
        this.Precision = precision;
    }

    /// <summary>
    /// Same validation as the plain constructor, but the new node also records the given source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraReducedPrecisionClause(SqlWithOrWithoutKeyword withWithout, OraKeyword reduced, SqlKeyword precision, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(withWithout, reduced, precision) ? withWithout : null, reduced, precision) {
    }

    [ExcludeFromCodeCoverage]
    protected OraReducedPrecisionClause(ref LocationInfo locationInfo, SqlWithOrWithoutKeyword withWithout, OraKeyword reduced, SqlKeyword precision) : base(ref locationInfo, false) {
        this.WithWithout = withWithout;
        this.Reduced = reduced;
        this.Precision = precision;
    }

    /// <summary>
    /// Stores no children, so all three fields stay null; only the base class records the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReducedPrecisionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraReducedPrecisionClause(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Creates an error node.<para/>
    /// WARNING: Can only be used as an argument to 'Add' methods and other error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraReducedPrecisionClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
    }

    /// <summary>
    /// WARNING: DO NOT USE. This constructor may be deleted in future versions. Only used for serialization.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraReducedPrecisionClause(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ReducedPrecisionClause; } }

    /// <summary>
    /// Slots 0 to 2 follow the same order as Serializer.WriteChildren, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch(index) {
        case 0: return slot.Fill(this.WithWithout);
        case 1: return slot.Fill(this.Reduced);
        case 2: return slot.Fill(this.Precision);
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<OraReducedPrecisionClause, Builder> Factory {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Only WithWithout can be replaced; passing null keeps this node's value, and Reduced and
    /// Precision are always carried over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraReducedPrecisionClause Copy(SqlWithOrWithoutKeyword withWithout = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = OraEmit.Instance.CreateReducedPrecisionClause(withWithout ?? this.WithWithout, this.Reduced, this.Precision);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs the context on each child and builds a new node from the results, leaving this node
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return OraEmit.Instance.CreateReducedPrecisionClause(ctx.Apply(this.WithWithout), ctx.Apply(this.Reduced), ctx.Apply(this.Precision));
    }

    /// <summary>
    /// Gives the shared factory the ways to create error nodes and builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraReducedPrecisionClause, Builder> {
        protected override OraReducedPrecisionClause CreateErrorNode(ref LocationInfo location) {
            return new OraReducedPrecisionClause(ref location);
        }

        protected override OraReducedPrecisionClause CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraReducedPrecisionClause(text);
        }

        public override Builder CreateBuilder(OraReducedPrecisionClause node) {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute lets composition discover this serializer as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraReducedPrecisionClause>
    {
        public override long Key {
            get { return OraReducedPrecisionClause.uniqueKey; }
        }
        
        /// <summary>
        /// CreateObject reads the children back in this order, so the two methods must change
        /// together.
        /// </summary>
        protected override void WriteChildren(OraReducedPrecisionClause node, SerializerContext ctx) {
            ctx.Write(node.WithWithout);
            ctx.Write(node.Reduced);
            ctx.Write(node.Precision);
        }

        /// <summary>
        /// The reads are evaluated left to right, matching the write order, and the unvalidated
        /// constructor is used.
        /// </summary>
        protected override OraReducedPrecisionClause CreateObject(SerializerContext ctx) {
            return new OraReducedPrecisionClause((SqlWithOrWithoutKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
        
    }

    /// <summary>
    /// Builder for OraReducedPrecisionClause.<para/>
    /// Each time Build is called a new object is created. If Origin is not a null (empty) builder
    /// the new object is a memberwise copy of the original with the properties that had been set to
    /// new values.<para/>
    /// Default values for all properties are the values of origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraReducedPrecisionClause> {

        /// <summary>
        /// Creates a new builder for OraReducedPrecisionClause, given an origin node (can be null).
        /// </summary>
        /// <param name="origin">Origin node</param>
        public Builder(OraReducedPrecisionClause origin = null) : base(origin) {
            // Only WithWithout is taken from the origin, because the builder exposes no other
            // children.
            if(origin != null) {
                this.withWithout = origin.WithWithout;
            }
        }

        public override int TypeId {
            get {
                return OraConstants.ReducedPrecisionClause;
            }
        }

        private SqlWithOrWithoutKeyword withWithout;
        public SqlWithOrWithoutKeyword WithWithout {
            get {
                return this.withWithout;
            }
            set {
                // A null value is allowed only when there is an origin, and in that case Copy
                // keeps the origin's value.
                if(this.Origin == null && value == null) {
                    throw new ArgumentNullException("value", "WithWithout value can't be null.");
                }
                this.withWithout = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, builds a copy that takes any WithWithout set on the builder; without
        /// one, emits a fresh node from the builder's fields.
        /// </summary>
        protected override OraReducedPrecisionClause BuildImpl() {
            if(this.Origin != null) {
                // Use the element argument instead of the local property because it may be null when the origin is not null.
                return this.Origin.Copy(withWithout, this.CopyTrackerToken);
            } else {
                try {
                    // Any ArgumentNullException, for example when WithWithout was never set, is
                    // turned into the base builder's missing-member exception.
                    return OraEmit.Instance.ReducedPrecisionClause(this.withWithout, this.Comments);
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

} // Miberia.Ora.Sql.Ast
