/*
 * A syntax-tree node for a table factor made of a left punctuator, a SqlTableReference element and
 * a right punctuator, plus the table-factor options kept by the SqlTableFactor base. The
 * member-taking internal constructors check all four members for null and then hand off to
 * protected constructors that store the readonly fields. The location-only and text constructors
 * build error nodes with null members. GetSlot, the Serializer and Replace all visit the members
 * in source order: Lpar, Element, Rpar, then Options. Copy and the nested Builder let callers
 * change only Element and Options, while Copy carries the punctuators over from the existing node.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;


public class SqlParenthesizedJoinedTable : SqlTableFactor
{
    [FirstAttribute]
    public readonly SqlPunctuator Lpar;

    [AfterAttribute("Lpar")]
    public readonly SqlTableReference Element;

    [AfterAttribute("Element")]
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ParenthesizedJoinedTable";

    /// <summary>
    /// The validation call sits inside the this(...) initializer so a null member throws before the
    /// base constructor runs. It returns true or throws, so lpar is always forwarded unchanged, and
    /// the 0 only selects the non-validating protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlParenthesizedJoinedTable
      ( SqlPunctuator lpar , SqlTableReference element , SqlPunctuator rpar , Sequence<ISqlTableFactorOption> options )
      : this( MemberValidation(lpar, element, rpar, options) ? lpar : null, element, rpar, options, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, SqlTableReference element, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
    {
        // The first null in the order Lpar, Element, Rpar, Options becomes the parameter name. For
        // example, with Element and Rpar both null, the exception names "Element".
        var nullMember = lpar is null ? "Lpar" :
                         element is null ? "Element" :
                         rpar is null ? "Rpar" :
                         options is null ? "Options" :
                         null;

        if (nullMember != null)
            throw new ArgumentNullException(nullMember, "SqlParenthesizedJoinedTable must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns the members with no null check. Serializer.CreateObject reaches this overload
    /// directly, so deserialized nodes are not validated.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlParenthesizedJoinedTable
      ( SqlPunctuator lpar , SqlTableReference element , SqlPunctuator rpar , Sequence<ISqlTableFactorOption> options , int __filler  )
      : base( options , 0 )
    {
        Lpar = lpar;
        Element = element;
        Rpar = rpar;
    }

    /// <summary>
    /// Same validation as above, but the source location is forwarded to the base along with the
    /// options.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlParenthesizedJoinedTable
      ( SqlPunctuator lpar , SqlTableReference element , SqlPunctuator rpar , Sequence<ISqlTableFactorOption> options , ref LocationInfo locationInfo )
      : this( ref locationInfo , MemberValidation(lpar, element, rpar, options) ? lpar : null, element, rpar, options )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlParenthesizedJoinedTable
      ( ref LocationInfo locationInfo , SqlPunctuator lpar , SqlTableReference element , SqlPunctuator rpar , Sequence<ISqlTableFactorOption> options )
      : base( ref locationInfo , options )
    {
        Lpar = lpar;
        Element = element;
        Rpar = rpar;
    }

    /// <summary>
    /// Location-only node whose error state is chosen by the caller; Lpar, Element and Rpar all
    /// remain null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlParenthesizedJoinedTable( ref LocationInfo locationInfo, bool isError )
      : base( ref locationInfo , isError )
    {
    }

    /// <summary>
    /// Error node built from raw text; none of the three child fields is set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlParenthesizedJoinedTable(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory.CreateErrorNode(ref LocationInfo) uses this
    /// overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlParenthesizedJoinedTable( ref LocationInfo locationInfo )
      : base( ref locationInfo , true )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlParenthesizedJoinedTable(PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.ParenthesizedJoinedTable; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index) {
            // Slots 0 to 3 follow source order, matching SlotCount of 4 and the serializer's write
            // order; any other index throws.
            case 0: return slot.Fill( Lpar );
            case 1: return slot.Fill( Element );
            case 2: return slot.Fill( Rpar );
            case 3: return Options.Fill(ref slot);
            default: throw new ArgumentException( "Index out of bounds" );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlParenthesizedJoinedTable, Builder> Factory
    {
        // The NodeFactory instance is created on first access and reused afterwards through the
        // static field.
        get { return factory ?? (factory = new NodeFactory()); }
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
    {
        // The null element makes Copy keep the current Element, so only the options are replaced.
        return Copy(null, options, trackerTokenSource);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlParenthesizedJoinedTable Copy(SqlTableReference element = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Lpar and Rpar are always taken from this node, and null arguments keep the current
        // Element or Options. For example, Copy(element: e) yields (Lpar, e, Rpar, Options).
        var newNode = SqlEmit.Instance.CreateParenthesizedJoinedTable(Lpar, element ?? Element , Rpar, options ?? Options);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, Replace passes every child through ctx.Apply, including both punctuators.
        return SqlEmit.Instance.CreateParenthesizedJoinedTable
                 ( ctx.Apply( Lpar ) , ctx.Apply( Element ) , ctx.Apply( Rpar ) , ctx.Apply( Options ) );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlParenthesizedJoinedTable, Builder>
    {
        protected override SqlParenthesizedJoinedTable CreateErrorNode(ref LocationInfo location)
        {
            return new SqlParenthesizedJoinedTable(ref location);
        }

        protected override SqlParenthesizedJoinedTable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlParenthesizedJoinedTable(text);
        }

        public override Builder CreateBuilder(SqlParenthesizedJoinedTable node)
        {
            return new Builder(node);
        }
    }


    #region Serializer code

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
    internal class Serializer : CompoundSerializer<SqlParenthesizedJoinedTable>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes four children in slot order; CreateObject must read them back in exactly this
        /// order for its casts to line up.
        /// </summary>
        protected override void WriteChildren( SqlParenthesizedJoinedTable node, SerializerContext ctx )
        {
            ctx.Write<SqlPunctuator>( node.Lpar );
            ctx.Write<SqlTableReference>( node.Element );
            ctx.Write<SqlPunctuator>( node.Rpar );
            node.Options.Serialize(ctx);
        }

        protected override SqlParenthesizedJoinedTable CreateObject( SerializerContext ctx )
        {
            // Reads Lpar, Element, Rpar, then the options sequence, and the trailing 0 picks the
            // protected constructor that skips MemberValidation.
            return new SqlParenthesizedJoinedTable( ( SqlPunctuator ) ctx.Read() , ( SqlTableReference ) ctx.Read()  , ( SqlPunctuator ) ctx.Read() , Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }
    }

    #endregion

    #region  Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlParenthesizedJoinedTable>
    {
        public Builder( SqlParenthesizedJoinedTable origin = null ) : base( origin )
        {
            // Only Element and Options are copied from the origin because the builder has no
            // punctuator members; the origin's Lpar and Rpar come back through Origin.Copy in
            // BuildImpl.
            if( origin != null ) {
                element.Value = origin.Element;
                options = origin.Options;
            }

        }

        public override int TypeId { get { return SqlConstants.ParenthesizedJoinedTable; } }



        /// <summary>
        /// Get/Set the Element member of type SqlTableReference
        /// </summary>
        public SqlTableReference Element
        {
            get { return element.Value; }
            set {
                // A null value throws immediately, so Element can be replaced through the builder
                // but never cleared.
                element.SetValue(value ?? throw new ArgumentNullException("value", "Element value can't be null."), this);

            }
        }

        public TBuilder GetElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlTableReference
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Goes through the element Member field by reference so the nested builder for TNode
            // is stored in this builder's field.
            return GetBuilder<SqlTableReference, TNode, TBuilder>(factory, ref element);
        }
        /// <summary>
        /// Advance use only: sets the member's builder.
        /// </summary>
        public void SetElementBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlTableReference
        {
            element.SetBuilder(builder, this);
        }

        /// <summary>
        /// Advance use only: gets a MemberProxy object that represents the Element member
        /// </summary>
        /// <returns>A MemberProxy instance.</returns>
    	public MemberProxy<SqlTableReference> GetElementSlot()
    	{
    		// The static lambda hands back a reference to this builder's element field so the
    		// proxy can read and write it in place.
    		return CreateMemberProxy(static ref Member<SqlTableReference> (SqlParenthesizedJoinedTable.Builder builder)=> ref builder.element);
    	}

        private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
        public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
        {
            // Created from the current options the first time it is read, and cached until Options
            // is reassigned.
            get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options)); }
        }

        public Sequence<ISqlTableFactorOption> Options
        {
            get { return options ; }
            set {
                options = value;
                SetModified();
                // Clearing the cached sequence builder discards edits made through any earlier
                // OptionsBuilder, so the assigned value wins.
                optionsBuilder = null;
            }
        }


        protected override SqlParenthesizedJoinedTable BuildImpl()
        {
            // With an origin, the result keeps the origin's parentheses. A pending OptionsBuilder
            // overrides the options field.
            if (Origin != null)
                return Origin.Copy(element.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
    
            // Without an origin, the emitter gets only the element, the options and the builder's
            // Comments, with no punctuators. An ArgumentNullException for an unset Element is
            // turned into the builder's missing-member exception.
            try {
                return
                SqlEmit.Instance.ParenthesizedJoinedTable ( element.GetValue() , optionsBuilder?.Build() ?? options, Comments );
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }



        /// <summary>
        /// Holds either a SqlTableReference value or a nested builder for it.
        /// </summary>
        private Member<SqlTableReference> element;
        private Sequence<ISqlTableFactorOption> options;
    }

    #endregion Builder

    private const long uniqueKey = 639276723485852565;


    /// <summary>
    /// Cache backing the Factory property, filled on its first access.
    /// </summary>
    private static NodeFactory factory;    
}
