/*
 * A syntax-tree node for a table factor that holds one SqlOnlyOuterSpec child plus the sequence of
 * table-factor options kept by the SqlTableFactor base. The member-taking internal constructors
 * run MemberValidation and then hand off to protected constructors that store the readonly field.
 * The location-only and text constructors leave OnlySpec null and are the ones NodeFactory uses
 * for error nodes. Children are exposed by position through GetSlot and SlotCount, written in that
 * same order by the nested Serializer, and re-created through SqlEmit in Copy and Replace. The
 * nested Builder keeps editable copies of both members, and BuildImpl either copies its origin or
 * asks SqlEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;


public class SqlOnlyOuterSpecFactor : SqlTableFactor
{
    [FirstAttribute]
    public readonly SqlOnlyOuterSpec OnlySpec;

    public const string NodeName = "OnlyOuterSpecFactor";

    /// <summary>
    /// MemberValidation runs inside the this(...) initializer so null members are rejected before
    /// any base constructor runs. It either throws or returns true, so onlySpec is always passed on
    /// unchanged. The trailing 0 only selects the protected overload with the extra int parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlOnlyOuterSpecFactor
      ( SqlOnlyOuterSpec onlySpec , Sequence<ISqlTableFactorOption> options )
      : this( MemberValidation(onlySpec, options) ? onlySpec : null, options, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlOnlyOuterSpec onlySpec, Sequence<ISqlTableFactorOption> options)
    {
        // Members are checked in declaration order, so when both are null the exception names
        // "OnlySpec", not "Options".
        var nullMember = onlySpec is null ? "OnlySpec" :
                         options is null ? "Options" :
                         null;

        if (nullMember != null)
            throw new ArgumentNullException(nullMember, "SqlOnlyOuterSpecFactor must not contain null members.");
        return true;
    }

    /// <summary>
    /// Stores the member without any null check. It is reached from the validating constructor and
    /// directly from Serializer.CreateObject, so deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlOnlyOuterSpecFactor
      ( SqlOnlyOuterSpec onlySpec , Sequence<ISqlTableFactorOption> options , int __filler  )
      : base( options , 0 )
    {
        OnlySpec = onlySpec;
    }

    /// <summary>
    /// Applies the same validation as the first internal constructor, but forwards the source
    /// location to the base instead of the 0 overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlOnlyOuterSpecFactor
      ( SqlOnlyOuterSpec onlySpec , Sequence<ISqlTableFactorOption> options , ref LocationInfo locationInfo )
      : this( ref locationInfo , MemberValidation(onlySpec, options) ? onlySpec : null, options )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlOnlyOuterSpecFactor
      ( ref LocationInfo locationInfo , SqlOnlyOuterSpec onlySpec , Sequence<ISqlTableFactorOption> options )
      : base( ref locationInfo , options )
    {
        OnlySpec = onlySpec;
    }

    /// <summary>
    /// Builds an error-flagged or plain node from a location only; OnlySpec is left null here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlOnlyOuterSpecFactor( ref LocationInfo locationInfo, bool isError )
      : base( ref locationInfo , isError )
    {
    }

    /// <summary>
    /// Error node built from raw text; OnlySpec stays null, so slot 0 of such a node holds nothing.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlOnlyOuterSpecFactor(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always passes true as the error flag; NodeFactory.CreateErrorNode(ref LocationInfo) uses
    /// this overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlOnlyOuterSpecFactor( ref LocationInfo locationInfo )
      : base( ref locationInfo , true )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlOnlyOuterSpecFactor(PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.OnlyOuterSpecFactor; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is OnlySpec and 1 is the options sequence, matching SlotCount of 2 and the
        // serializer's write order; any other index, negative included, throws.
        switch (index) {
            case 0: return slot.Fill( OnlySpec );
            case 1: return Options.Fill(ref slot);
            default: throw new ArgumentException( "Index out of bounds" );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlOnlyOuterSpecFactor, Builder> Factory
    {
        // The factory is created on first access and cached in the static field for later calls.
        get { return factory ?? (factory = new NodeFactory()); }
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Passing null for onlySpec makes Copy keep the current OnlySpec, so only the options
        // change.
        return Copy(null, options, trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlOnlyOuterSpecFactor Copy(SqlOnlyOuterSpec onlySpec = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means "keep the existing value", so Copy can replace members but never
        // clear them; for example Copy(options: x) keeps OnlySpec and swaps in x.
        var newNode = SqlEmit.Instance.CreateOnlyOuterSpecFactor(onlySpec ?? OnlySpec, options ?? Options);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply, and a new node is always built from the results
        // rather than this one being changed.
        return SqlEmit.Instance.CreateOnlyOuterSpecFactor
                 ( ctx.Apply( OnlySpec ) , ctx.Apply( Options ) );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlOnlyOuterSpecFactor, Builder>
    {
        protected override SqlOnlyOuterSpecFactor CreateErrorNode(ref LocationInfo location)
        {
            return new SqlOnlyOuterSpecFactor(ref location);
        }

        protected override SqlOnlyOuterSpecFactor CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlOnlyOuterSpecFactor(text);
        }

        public override Builder CreateBuilder(SqlOnlyOuterSpecFactor node)
        {
            return new Builder(node);
        }
    }


    #region Serializer code

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
    internal class Serializer : CompoundSerializer<SqlOnlyOuterSpecFactor>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order, OnlySpec then Options, must match the read order in CreateObject or
        /// deserialization would cast the wrong values.
        /// </summary>
        protected override void WriteChildren( SqlOnlyOuterSpecFactor node, SerializerContext ctx )
        {
            ctx.Write<SqlOnlyOuterSpec>( node.OnlySpec );
            node.Options.Serialize(ctx);
        }

        protected override SqlOnlyOuterSpecFactor CreateObject( SerializerContext ctx )
        {
            // The trailing 0 picks the non-validating protected constructor, so null children read
            // back are stored as they are.
            return new SqlOnlyOuterSpecFactor( ( SqlOnlyOuterSpec ) ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }
    }

    #endregion

    #region  Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlOnlyOuterSpecFactor>
    {
        public Builder( SqlOnlyOuterSpecFactor origin = null ) : base( origin )
        {
            // With an origin, the builder starts from that node's members, so any member left
            // untouched carries over into the built node.
            if( origin != null ) {
                onlySpec.Value = origin.OnlySpec;
                options = origin.Options;
            }

        }

        public override int TypeId { get { return SqlConstants.OnlyOuterSpecFactor; } }




        public SqlOnlyOuterSpec OnlySpec
        {
            get { return onlySpec.Value; }
            set {
                // Assigning null throws at once, so this property can replace OnlySpec but not
                // clear it.
                onlySpec.SetValue(value ?? throw new ArgumentNullException("value", "OnlySpec value can't be null."), this);

            }
        }

        public TBuilder GetOnlySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlOnlyOuterSpec
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<SqlOnlyOuterSpec, TNode, TBuilder>(factory, ref onlySpec);
        }

        public void SetOnlySpecBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlOnlyOuterSpec
        {
            onlySpec.SetBuilder(builder, this);
        }

        /// <summary>
        /// Advance use only: gets a MemberProxy object that represents the OnlySpec member
        /// </summary>
        /// <returns>A MemberProxy instance.</returns>
    	public MemberProxy<SqlOnlyOuterSpec> GetOnlySpecSlot()
    	{
    		// The static lambda returns a reference to the builder's own onlySpec field, letting
    		// the proxy read and write the member in place.
    		return CreateMemberProxy(static ref Member<SqlOnlyOuterSpec> (SqlOnlyOuterSpecFactor.Builder builder)=> ref builder.onlySpec);
    	}

        private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
        public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
        {
            // The sequence builder is created lazily from the current options and kept until
            // Options is reassigned.
            get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options)); }
        }

        public Sequence<ISqlTableFactorOption> Options
        {
            get { return options ; }
            set {
                options = value;
                SetModified();
                // Dropping the cached builder means edits made through an earlier OptionsBuilder
                // are discarded in favour of the newly assigned sequence.
                optionsBuilder = null;
            }
        }


        protected override SqlOnlyOuterSpecFactor BuildImpl()
        {
            // With an origin, Copy keeps any member passed as null. A pending OptionsBuilder takes
            // precedence over the plain options field.
            if (Origin != null)
                return Origin.Copy(onlySpec.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
    
            // Without an origin, an ArgumentNullException for an unset member is turned into the
            // builder's missing-member exception; for example, a new Builder() whose OnlySpec was
            // never set fails here.
            try {
                return
                SqlEmit.Instance.OnlyOuterSpecFactor ( onlySpec.GetValue() , optionsBuilder?.Build() ?? options );
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }



        /// <summary>
        /// Holds either a node value or a nested builder, through SetValue, SetBuilder and
        /// GetValue.
        /// </summary>
        private Member<SqlOnlyOuterSpec> onlySpec;
        private Sequence<ISqlTableFactorOption> options;
    }

    #endregion Builder

    private const long uniqueKey = 639276723485850906;


    private static NodeFactory factory;    
}
