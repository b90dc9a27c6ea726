/*
 * Represents a Spark SQL name as a SqlName node that wraps one SparkIdent, and answers name
 * queries from that identifier's text. Construction follows the MASK clause pattern: validating
 * constructors reject a null identifier, the serializer writes and reads the single child, and the
 * Builder either copies its origin node or emits a new one through SparkEmit. Every constructor
 * reads InitToken before setting any field.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using SparkName_Builder = Snowflake.CodeModeling.Spark.Sql.AST.SparkName.Builder;
using SparkName_Factory = Zenletia.Common.AST.Factory<Snowflake.CodeModeling.Spark.Sql.AST.SparkName, Snowflake.CodeModeling.Spark.Sql.AST.SparkName.Builder>;

namespace Snowflake.CodeModeling.Spark.Sql.AST {
public class SparkName: Miberia.AnsiSql.AST.SqlName {
    public readonly SparkIdent Ident;

    public const string NodeName = "Name";

    /// <summary>
    /// Reading this field in each constructor ensures that its static initializer, and with it
    /// SparkLanguageServices.InitToken, has been evaluated before any SparkName exists.
    /// </summary>
    private static readonly Nil InitToken = SparkLanguageServices.InitToken;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null Ident throws
    /// ArgumentNullException before the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkName(
                 SparkIdent Ident
                 ) 
                : this(MemberValidation( Ident) ? Ident : null,0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( SparkIdent Ident ) {
        string message = null;
        if ( Ident == null ) message = "Ident";
        if (message != null)
            throw new ArgumentNullException(message, "SparkName must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked constructor used by the serializer and by the validating overload; the int
    /// argument only distinguishes the signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkName(
                SparkIdent Ident,
                int __filler): base(0) {
        _ = InitToken;
        this.Ident = Ident;
    }
    [ExcludeFromCodeCoverage]
    internal SparkName(
                 SparkIdent Ident,
                 ref LocationInfo locationInfo
                ) : this( ref locationInfo, MemberValidation( Ident) ? Ident : null) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkName(
                ref LocationInfo locationInfo,
                SparkIdent Ident): base( ref locationInfo, false) {
        _ = InitToken;
        this.Ident = Ident;
    }

    /// <summary>
    /// The constructors below leave Ident null; the location-only overload and the text overload
    /// serve Factory1152 as error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkName( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError) {_ = InitToken;}
    
    [ExcludeFromCodeCoverage]
    protected internal SparkName( Sequence<PlainAtom> text ) : base( text ) {_ = InitToken;}

    [ExcludeFromCodeCoverage]
    protected internal SparkName( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {_ = InitToken;}

    [ExcludeFromCodeCoverage]
    protected SparkName( PlainAtom node ) : base( node ) {_ = InitToken;}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SparkConstants.Name;

    /// <summary>
    /// Only index 0 exists, matching SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(this.Ident);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    private class Factory1152 : SparkName_Factory {
        protected override SparkName CreateErrorNode(ref LocationInfo location) { return new SparkName(ref location); }
        protected override SparkName CreateErrorNode(Sequence<PlainAtom> text) { return new SparkName(text); }
        public override SparkName_Builder CreateBuilder(SparkName node) => new SparkName_Builder(node);
    }
    /// <summary>
    /// Holds the factory once it has been created on the first read of Factory.
    /// </summary>
    private static SparkName_Factory factory;
    [ExcludeFromCodeCoverage]
    public static SparkName_Factory Factory => factory ?? (factory = new Factory1152());

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : Compound.CompoundSerializer<SparkName> {
        public override long Key => uniqueKey;

        protected override void WriteChildren( SparkName node, SerializerContext ctx ) {
            ctx.Write<SparkIdent>( node.Ident );
        }
        protected override SparkName CreateObject( SerializerContext ctx ) {
            return new SparkName(
                (SparkIdent)ctx.Read(),
                0);
        }
    }

    private const long uniqueKey = 638352107443610200;

#region CodeModel

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SparkName> {
        #region Constructors
        public Builder( SparkName origin = null ): base( origin ) {
            if ( origin != null ) {
                ident = origin.Ident;
            }
        }
        #endregion Constructors
        public override int TypeId => SparkConstants.Name;

        #region Child access
        private SparkIdent ident;
        public SparkIdent Ident {
            get { return ident; }
            set {
                // Null is refused only when the builder has no origin; with an origin, a null
                // Ident means keeping the origin's identifier, because Copy treats a null ident as
                // unchanged.
                if ( Origin == null && value == null )
                    throw new ArgumentNullException("value", "Ident value can't be null.");
                ident = value;
                // Marks the builder modified on every successful set, even when the value is the
                // same.
                SetModified();
            }
        }
        #endregion Child access

        protected override SparkName BuildImpl() {
            var node = Origin;
            // With an origin the result is a copy, so a builder whose Ident was set to null
            // returns a node carrying the origin's Ident.
            if ( node != null )
                return node.Copy( 
                       ident,
                       CopyTrackerToken
                    );
                
            // An ArgumentNullException from SparkEmit.Name is rethrown as the builder's
            // missing-member exception.
            try {
                return SparkEmit.Instance.Name(
                    ident
                );
            }
            catch( ArgumentNullException ex ) {
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion CodeModel

    /// <summary>
    /// A null ident keeps this node's Ident, so Copy() repeats the current identifier in a new node
    /// that is tracked against trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkName Copy(
              SparkIdent ident = null,
              ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = SparkEmit.Instance.CreateName(
                (ident == null) ? this.Ident :
                ident);
        TrackCopy( copy, trackerTokenSource );
        return copy;
    }

    /// <summary>
    /// Runs the Ident through the replacer context and rebuilds the name from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
        return SparkEmit.Instance.CreateName(
                ctx.Apply(this.Ident)
        );
    }
    #region LinearServices
    /// <summary>
    /// A SparkName has exactly one part, the identifier's text.
    /// </summary>
    public override IEnumerable<string> Names { get { return new[] { this.Ident.Text }; } }

    /// <summary>
    /// The format argument is ignored, so every format yields the plain identifier text.
    /// </summary>
    public override string GetName(NameFormat format) => this.Ident.Text;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SparkLanguageServices.Instance;
    #endregion LinearServices
}
}
