/*
 * Models a DB2 check-or-constraint clause as a syntax-tree node with exactly one child, a
 * check-constraint keyword, and places it in the unique-specification hierarchy. The internal
 * constructors reject a null keyword and then delegate to protected constructors that assign it.
 * Other protected constructors create error nodes from a location or raw text. The nested
 * Serializer, Factory and Builder follow the same pattern as other DB2 nodes: the serializer
 * writes and reads the one child, and the builder either copies an origin or asks Db2Emit for a
 * new clause.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
public class Db2CheckOrConstraintClause : SqlUniqueSpecification {
    /// <summary>
    /// Taken from Db2LanguageServices.InitToken in the static constructor; each constructor calls
    /// AssertReady on it first.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Serialization key for this node type, returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723740034171L;
    /// <summary>
    /// Identifies the language specific type of this tree node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.CheckOrConstraintClause; } }
    public readonly Db2CheckConstraintKeyword CheckOrConstraint;
    /// <summary>The name for this node type.</summary>
    public const string NodeName = "CheckOrConstraintClause";

    /// <summary>
    /// MemberValidation throws ArgumentNullException for a null keyword, so the keyword reaches the
    /// protected constructor only when it is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CheckOrConstraintClause(Db2CheckConstraintKeyword checkOrConstraint)
        : this(MemberValidation(checkOrConstraint) ? checkOrConstraint : null, 0) {
        
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2CheckConstraintKeyword checkOrConstraint) {
        var s = checkOrConstraint == null? "CheckOrConstraint" : null;
        if(s != null) {
            throw new ArgumentNullException(s, "Db2CheckOrConstraintClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Unvalidated assignment used by Serializer.CreateObject; the 0 only selects this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2CheckOrConstraintClause(Db2CheckConstraintKeyword checkOrConstraint, int __filler)
        : base(0) {
        
        InitToken.AssertReady();
        CheckOrConstraint = checkOrConstraint;
    }

    [ExcludeFromCodeCoverage]
    internal Db2CheckOrConstraintClause(Db2CheckConstraintKeyword checkOrConstraint, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(checkOrConstraint) ? checkOrConstraint : null) {
    }

    /// <summary>
    /// The false tells the base this is not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2CheckOrConstraintClause(ref LocationInfo locationInfo, Db2CheckConstraintKeyword checkOrConstraint)
        : base(ref locationInfo, false) {
        
        InitToken.AssertReady();
        CheckOrConstraint = checkOrConstraint;
    }

    [ExcludeFromCodeCoverage]
    protected Db2CheckOrConstraintClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        
        InitToken.AssertReady();
    }

    /// <summary>
    /// Error node from raw text; CheckOrConstraint stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2CheckOrConstraintClause(Sequence<PlainAtom> text)
        : base(text) {
        
        InitToken.AssertReady();
    }

    /// <summary>
    /// Error node at a location (isError true); CheckOrConstraint stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2CheckOrConstraintClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        
        InitToken.AssertReady();
    }

    [ExcludeFromCodeCoverage]
    protected Db2CheckOrConstraintClause(PlainAtom node)
        : base(node) {
        
        InitToken.AssertReady();
    }
    
    /// <summary>
    /// Matches the single case in GetSlot; any index other than 0 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch(index) {
        case 0:
            return slot.Fill(CheckOrConstraint);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    public static Factory<Db2CheckOrConstraintClause, Db2CheckOrConstraintClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    /// <summary>
    /// A null argument keeps the current keyword. Casting to object makes the null test a reference
    /// comparison, so any overloaded == on the keyword type is not used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CheckOrConstraintClause Copy(Db2CheckConstraintKeyword checkOrConstraint = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
        var res = Db2Emit.Instance.CreateCheckOrConstraintClause((object)checkOrConstraint == null ? CheckOrConstraint : checkOrConstraint);
        TrackCopy(res, trackerTokenSource);
        return res;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
            // Builds a new clause from the replaced keyword, even if the replacement returns the
            // same one.
            return Db2Emit.Instance.CreateCheckOrConstraintClause(ctx.Apply(CheckOrConstraint));
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

    static Db2CheckOrConstraintClause() {
        InitToken = Db2LanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2CheckOrConstraintClause, Db2CheckOrConstraintClause.Builder> {
        protected override Db2CheckOrConstraintClause CreateErrorNode(ref LocationInfo location) {
            return new Db2CheckOrConstraintClause(ref location);
        }
        protected override Db2CheckOrConstraintClause CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2CheckOrConstraintClause(text);
        }
        public override Db2CheckOrConstraintClause.Builder CreateBuilder(Db2CheckOrConstraintClause node) { return new Db2CheckOrConstraintClause.Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2CheckOrConstraintClause> {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Writes the single child, which CreateObject reads back and casts to the keyword type.
        /// </summary>
        protected override void WriteChildren(Db2CheckOrConstraintClause node, SerializerContext ctx) {
            ctx.Write(node.CheckOrConstraint);
        }
        protected override Db2CheckOrConstraintClause CreateObject(SerializerContext ctx) {
            return new Db2CheckOrConstraintClause((Db2CheckConstraintKeyword)ctx.Read(),0);
        }
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2CheckOrConstraintClause> {
        private Db2CheckConstraintKeyword checkOrConstraint;
        /// <summary>
        /// With an origin, the field starts as the origin's keyword, so building without edits
        /// reproduces it.
        /// </summary>
        public Builder(Db2CheckOrConstraintClause origin = null) : base(origin) {
            if(origin != null) {
                checkOrConstraint = origin.CheckOrConstraint;
            }
        }
        public override int TypeId { get { return Db2Constants.CheckOrConstraintClause;  } }
        public Db2CheckConstraintKeyword CheckOrConstraint {
            get { return checkOrConstraint; }
            set {
                // Null is refused only when there is no origin; with an origin, a null keyword
                // makes Copy keep the origin's keyword.
                if(Origin == null && value == null) {
                    throw new ArgumentNullException("value", "CheckOrConstraint value can't be null.");
                }
                checkOrConstraint = value;
                SetModified();
            }
        }
        /// <summary>
        /// With an origin, the result comes from Copy, so a null field falls back to the original
        /// keyword. Otherwise Db2Emit builds the clause, and an ArgumentNullException for a missing
        /// keyword is turned into a missing-member exception.
        /// </summary>
        protected override Db2CheckOrConstraintClause BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(checkOrConstraint,CopyTrackerToken);
            }
            try {
                return Db2Emit.Instance.CheckOrConstraintClause(checkOrConstraint);
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
}
