/*
 * Holds a syntax-tree node made of a keyword, a choice between a read-only clause and a check
 * option, and an optional constraint name, and exposes them to generic tree code as three indexed
 * slots. The internal constructors check that the keyword and the choice's value are non-null,
 * then hand off to protected constructors that only assign fields. The nested Builder collects
 * edits and either copies its origin node through Copy or asks OraEmit for a new node. Copy and
 * Replace also create nodes through OraEmit. The nested Serializer writes the members in slot
 * order and reads them back in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Builder = Miberia.Ora.Sql.Ast.OraSubQueryRestrictionClause.Builder;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSubQueryRestrictionClause : OraCompound
    {   
        public readonly SqlKeyword With;
        public readonly Choice<OraReadOnlyClause, OraCheckOption> ReadOnlyOrCheckOption;
        public readonly Option<SqlConstraintNameDefinition> ConstraintName;
        public const string NodeName = "SubQueryRestrictionClause";
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so the check happens before
        /// the base constructor. It either throws or returns true, so the ternary always forwards
        /// `with`. The trailing 0 selects the overload that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubQueryRestrictionClause( SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, Option<SqlConstraintNameDefinition> constraintName )
            : this( MemberValidation( with, readOnlyOrCheckOption ) ? with : null, readOnlyOrCheckOption, constraintName, 0 )
        { }       

        [ExcludeFromCodeCoverage]
        static bool MemberValidation( SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption )
        {
            // The keyword is checked first, so when both members are null the exception names
            // "With". ConstraintName is not checked because an empty Option is a valid value.
            string paramName = with == null ? "With" : readOnlyOrCheckOption.Value == null ? "ReadOnlyOrCheckOption" : null;
            if ( paramName != null )
            {
                throw new ArgumentNullException( paramName, "OraSubQueryRestrictionClause must not contain null members." );
            }
            return true;
        }    

        /// <summary>
        /// The int parameter exists only to give this constructor a different signature from the
        /// validating internal one. The serializer uses it to build nodes without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubQueryRestrictionClause( SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, Option<SqlConstraintNameDefinition> constraintName, int __filler ) : base(0)
        {
            this.With = with;
            this.ReadOnlyOrCheckOption = readOnlyOrCheckOption;
            this.ConstraintName = constraintName;
        }
        /// <summary>
        /// Same validation path as the location-less constructor, but the result carries source
        /// location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubQueryRestrictionClause(SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, Option<SqlConstraintNameDefinition> constraintName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation( with, readOnlyOrCheckOption ) ? with : null, readOnlyOrCheckOption, constraintName  ) {}
        [ExcludeFromCodeCoverage]
        protected OraSubQueryRestrictionClause( ref LocationInfo locationInfo, SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, Option<SqlConstraintNameDefinition> constraintName ) : base(ref locationInfo, false)
        {
            this.With = with;
            this.ReadOnlyOrCheckOption = readOnlyOrCheckOption;
            this.ConstraintName = constraintName;
        }
        /// <summary>
        /// Error-node constructors set none of the three fields, so With, the choice and the
        /// constraint name keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubQueryRestrictionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraSubQueryRestrictionClause(Sequence<PlainAtom> text) : base(text){ }
        /// <summary>
        /// Passes true as the error flag; the factory's CreateErrorNode uses this constructor for
        /// nodes created from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubQueryRestrictionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraSubQueryRestrictionClause(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SubQueryRestrictionClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            // Slot indices 0 to 2 follow SlotCount and the serializer's write order. Any other
            // index throws.
            switch ( index )
            {
                case 0:
                    return slot.Fill( ( Atom )this.With );
                case 1:
                    return this.ReadOnlyOrCheckOption.Fill( ref slot );
                case 2:
                    return this.ConstraintName.Fill( ref slot );            
                default:
                    throw new ArgumentException( "Index out of bounds" );
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        /// <summary>
        /// Created on first access to Factory and reused for later accesses.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraSubQueryRestrictionClause, Builder> Factory => (factory ?? (factory = new NodeFactory()));

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory< OraSubQueryRestrictionClause, Builder> {
              protected override OraSubQueryRestrictionClause CreateErrorNode( ref LocationInfo location ) {
                   return new OraSubQueryRestrictionClause( ref location );
              }

              protected override OraSubQueryRestrictionClause CreateErrorNode( Sequence<PlainAtom> text ) {
                   return new OraSubQueryRestrictionClause( text );
              }

              public override Builder CreateBuilder(OraSubQueryRestrictionClause node ) {
                   return new Builder( node );
              }
        }
        

        /// <summary>
        /// Passing the default choice (Kind None) keeps the current choice. A null nullable Option
        /// keeps the current constraint name. With is always taken from this node. For example,
        /// Copy(constraintName: Option.New(n)) keeps With and the choice and replaces only the
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSubQueryRestrictionClause Copy( Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption = default, Option<SqlConstraintNameDefinition>? constraintName = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraSubQueryRestrictionClause copy = OraEmit.Instance.CreateSubQueryRestrictionClause( this.With, readOnlyOrCheckOption.Kind == ChoiceKind.None ? this.ReadOnlyOrCheckOption : readOnlyOrCheckOption, constraintName != null ? constraintName.Value : this.ConstraintName);
            // Records the link between this node and the new copy, using the optional token
            // source.
            this.TrackCopy( copy, trackerTokenSource );
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
        {
            // Each member goes through the replacer context separately, and the node is rebuilt
            // from the three results.
            return OraEmit.Instance.CreateSubQueryRestrictionClause( ctx.Apply<SqlKeyword>( this.With ), ctx.Apply<OraReadOnlyClause, OraCheckOption>( this.ReadOnlyOrCheckOption ), ctx.Apply<SqlConstraintNameDefinition>( this.ConstraintName ) );
        }
        /// <summary>
        /// Returned as the serializer's Key so that written data can be matched back to this node
        /// type when it is read.
        /// </summary>
        const long uniqueKey = 639276723779095767L;

        /// <summary>
        /// The MEF Export attribute lets this serializer be discovered as an ISerializerDelegate
        /// implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSubQueryRestrictionClause>
        {
            public override long Key => OraSubQueryRestrictionClause.uniqueKey;
            protected override void WriteChildren( OraSubQueryRestrictionClause node, SerializerContext ctx )
            {
                ctx.Write(node.With);
                node.ReadOnlyOrCheckOption.Serialize( ctx );
                node.ConstraintName.Serialize( ctx );
            }
            /// <summary>
            /// Reads the keyword, the choice and the option in the order WriteChildren wrote them.
            /// It uses the filler constructor, so deserialized nodes skip the null validation.
            /// </summary>
            protected override OraSubQueryRestrictionClause CreateObject( SerializerContext ctx )
            {
                return new OraSubQueryRestrictionClause(
                    (SqlKeyword) ctx.Read(),
                    Choice<OraReadOnlyClause, OraCheckOption>.Read(ctx),
                    Option<SqlConstraintNameDefinition>.Read(ctx) , 0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSubQueryRestrictionClause>
        {
            /// <summary>
            /// Only the choice and a present constraint name are copied from the origin. With has
            /// no builder member; it comes back through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder( OraSubQueryRestrictionClause origin = null ) : base( origin )
            {
                if ( origin != null )
                {
                    this.readOnlyOrCheckOption = origin.ReadOnlyOrCheckOption;
                    if ( origin.ConstraintName.HasValue )
                    {
                        this.constraintName.Value = origin.ConstraintName.Value;
                    }
                }
            }
            public override int TypeId => OraConstants.SubQueryRestrictionClause;
            private Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption;
            private ChoiceBuilder<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOptionBuilder;
            /// <summary>
            /// Created lazily from the current choice. Once it exists, BuildImpl builds the choice
            /// from it instead of using the stored field.
            /// </summary>
            public ChoiceBuilder<OraReadOnlyClause, OraCheckOption> ReadOnlyOrCheckOptionBuilder => this.readOnlyOrCheckOptionBuilder ?? (this.readOnlyOrCheckOptionBuilder = this.CreateChoiceBuilder( this.readOnlyOrCheckOption));
            public Choice<OraReadOnlyClause, OraCheckOption> ReadOnlyOrCheckOption 
            {
                get => this.readOnlyOrCheckOption;
                set 
                {
                    // A null choice value is rejected only for a builder without an origin.
                    if ( this.Origin == null && value.Value == null )
                    {
                        throw new ArgumentNullException( "value", "ReadOnlyOrCheckOption value can't be null." );
                    }
                    this.readOnlyOrCheckOption = value;
                    this.SetModified();
                    // Discards any sub-builder so that a stale one cannot override the value just
                    // assigned when BuildImpl runs.
                    this.readOnlyOrCheckOptionBuilder = null;
                }
            }
            /// <summary>
            /// The lambda returns a reference to the field, so the proxy edits the builder's own
            /// constraintName member.
            /// </summary>
            public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot() => CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, builder => ref builder.constraintName);
            private Member<SqlConstraintNameDefinition> constraintName;
        
            public SqlConstraintNameDefinition ConstraintName
            {
                get => constraintName.Value;
                set => constraintName.SetValue(value, this);
            }

            /// <summary>
            /// Obtains or creates a nested builder for the constraint name from the given factory,
            /// stored in the constraintName member.
            /// </summary>
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref constraintName);
            public  void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition => this.constraintName.SetBuilder(builder, this);

            /// <summary>
            /// A nested constraint-name builder takes precedence over the stored value in both
            /// branches. A built choice is written back into the field as a side effect.
            /// </summary>
            protected override OraSubQueryRestrictionClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The option is always passed as non-null, so Copy takes the builder's
                    // constraint name instead of keeping the origin's.
                    return this.Origin.Copy(
                        this.readOnlyOrCheckOptionBuilder != null ? this.readOnlyOrCheckOption = this.readOnlyOrCheckOptionBuilder.Build() : this.readOnlyOrCheckOption,
                        (Option<SqlConstraintNameDefinition>?)Option.New<SqlConstraintNameDefinition>(this.constraintName.Builder?.Build() ?? this.constraintName.Value),
                        this.CopyTrackerToken
                    );
                }
                // Without an origin the node is created fresh, with the builder's comments
                // attached.
                try
                {
                    return OraEmit.Instance.SubQueryRestrictionClause(
                        this.readOnlyOrCheckOptionBuilder != null ? this.readOnlyOrCheckOption = this.readOnlyOrCheckOptionBuilder.Build() : this.readOnlyOrCheckOption,
                        this.constraintName.Builder?.Build() ?? this.constraintName.Value,
                        this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Turns the emitter's null-argument failure into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
