/*
 * Represents a PL/SQL SUBTYPE definition. The node extends the shared type-definition base with a
 * required data type and three optional parts: a constraint or character set, NOT and NULL. Public
 * construction goes through internal constructors that reject null required members. Serialization
 * and error recovery use other constructors that skip this check. GetSlot and SlotCount expose the
 * seven children in the same fixed order the serializer writes them. Copy, Replace and the nested
 * Builder rebuild nodes through OraEmit. The Builder either edits an existing node through Copy or
 * builds a new one from scratch.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

/// <summary>
/// This is the node to represent the statement "SUBTYPE".
/// </summary>
[Category("Statement", true, false)]
[GrammarElement("SUBTYPE DEFINITION", true, false)]
public class OraPlSubtypeDefinition:OraPlTypeDefinition
{
    /// <summary>
    /// Required data type. The three fields below it are Option values, so a subtype with no
    /// constraint, NOT or NULL holds empty options rather than nulls.
    /// </summary>
    public readonly SqlTypeAttribute DataType;
    public readonly Option<OraPlConstraintOrCharacterSet> ConstraintOrCharacterSet;
    public readonly Option<SqlKeyword> Not;
    public readonly Option<SqlKeyword> Null;


    public const string NodeName = "PlSubtypeDefinition";
    private static NodeFactory factory;

    /// <summary>
    /// Serializer key that identifies this node type in serialized data; the nested Serializer
    /// returns it.
    /// </summary>
    private const long uniqueKey = 639276723780620501L;



    /// <summary>
    /// Gives the inherited Type keyword the name this statement uses, SUBTYPE.
    /// </summary>
    public OraKeyword Subtype => this.Type;



    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null required member throws
    /// before any base constructor runs. When it passes, it returns true and the type argument goes
    /// through unchanged.
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    internal OraPlSubtypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType, Option<OraPlConstraintOrCharacterSet> constraintOrCharacterSet, Option<SqlKeyword> @not, Option<SqlKeyword> @null )
        : this( MemberValidation( type, typeName, @is, dataType )?type:null , typeName, @is, dataType, constraintOrCharacterSet, @not, @null, 0 )
        {
        }

    /// <summary>
    /// Checks the required members in order: Type, TypeName, Is, DataType. Only the first null one
    /// is named. For example, if both TypeName and DataType are null, the ArgumentNullException
    /// names "TypeName". The optional parts are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( OraKeyword type, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType )
    {
        string member = null;
        if ( type == null )
        {
            member = "Type";
        }
        else
        {
            if ( typeName == null )
            {
                member = "TypeName";
            }
            else
            {
                if ( @is == null )
                {
                    member = "Is";
                }
                else
                {
                    if ( dataType == null )
                    {
                        member = "DataType";
                    }

                }

            }

        }

        // member stays null only when all four required members are present.
        if ( null != member )
        {
            throw new ArgumentNullException( member, "OraPlSubtypeDefinition must not contain null members." );
        }

        return true;
    }

    /// <summary>
    /// This constructor does no null checks. The serializer calls it directly with values it has
    /// read back.
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlSubtypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType, Option<OraPlConstraintOrCharacterSet> constraintOrCharacterSet, Option<SqlKeyword> @not, Option<SqlKeyword> @null, int __filler )
        : base( type, typeName, @is, 0 )
        {
            this.DataType = dataType;
            this.ConstraintOrCharacterSet = constraintOrCharacterSet;
            this.Not = @not;
            this.Null = @null;
        }

    /// <summary>
    /// This is the located form of the validating constructor; like the other internal constructor,
    /// it checks the required members before anything else runs.
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    internal OraPlSubtypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType, Option<OraPlConstraintOrCharacterSet> constraintOrCharacterSet, Option<SqlKeyword> @not, Option<SqlKeyword> @null, ref LocationInfo locationInfo )
        : this( ref locationInfo, MemberValidation( type, typeName, @is, dataType )?type:null , typeName, @is, dataType, constraintOrCharacterSet, @not, @null )
        {
        }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlSubtypeDefinition( ref LocationInfo locationInfo, OraKeyword type, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType, Option<OraPlConstraintOrCharacterSet> constraintOrCharacterSet, Option<SqlKeyword> @not, Option<SqlKeyword> @null )
        : base( ref locationInfo, type, typeName, @is )
        {
            this.DataType = dataType;
            this.ConstraintOrCharacterSet = constraintOrCharacterSet;
            this.Not = @not;
            this.Null = @null;
        }
    /// <summary>
    /// Constructor for the nodes of type "OraPlSubtypeDefinition"
    /// <param name = "isError">Value to assign to the property <see cref = "IAst.IsError"/> </param> 
    /// This indicates whether or not this node is a Error Node
    /// </summary>
    [ExcludeFromCodeCoverage]
	protected OraPlSubtypeDefinition( ref LocationInfo locationInfo, bool isError ): base( ref locationInfo, isError )
	{
    }

    /// <summary>
    /// Builds an error node from raw atoms; it gets no members, so the readonly fields keep their
    /// defaults.
    /// </summary>
    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [ExcludeFromCodeCoverage]
    protected internal OraPlSubtypeDefinition( Sequence<PlainAtom> text )
		: base( text )
		{
    }

    /// <summary>
    /// Passes true to the base, marking an error node built from a location alone;
    /// NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [ExcludeFromCodeCoverage]
    protected internal OraPlSubtypeDefinition( ref LocationInfo locationInfo )
		: base( ref locationInfo, true )
		{
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [ExcludeFromCodeCoverage]
    protected OraPlSubtypeDefinition( PlainAtom node ):base( node )
        {
        }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OraConstants.PlSubtypeDefinition;
        }
    }

    /// <summary>
    /// Maps a child index to its child in source order: 0 Type, 1 TypeName, 2 Is, 3 DataType, 4
    /// constraint or character set, 5 NOT, 6 NULL. Any other index throws, so SlotCount must stay 7
    /// and match this switch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        switch ( index )
        {
            case 0:
            {
                return slot.Fill((Atom)this.Type);
            }

            case 1:
            {
                return slot.Fill((ICompound)this.TypeName);
            }

            case 2:
            {
                return slot.Fill((Atom)this.Is);
            }

            case 3:
            {
                return slot.Fill((ICompound)this.DataType);
            }

            case 4:
            {
                // The optional children fill the slot through their Option, so an empty option
                // needs no null check here.
                return this.ConstraintOrCharacterSet.Fill( ref slot );
            }

            case 5:
            {
                return this.Not.Fill( ref slot );
            }

            case 6:
            {
                return this.Null.Fill( ref slot );
            }

            default:
            {
                throw new ArgumentException("Index out of bounds");
            }

        }

    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 7;
        }

    }

    /// <summary>
    /// The factory is created on first access and cached in the static field after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlSubtypeDefinition, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Actually the only purpose of this is to return the appropriate type of node from the Copy method (CovariantReturn)
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override OraPlTypeDefinition CopyPlTypeDefinition(SqlName typeName, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Overrides the base type-definition hook, so calling Copy on the base type with only a
        // type name still goes through this class's full Copy.
        return this.Copy(typeName: typeName, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Creates a copy of this node based upon the provided parameters.
    /// </summary>
    [SuppressMessage("AstNodes", "AST009:AssignedSymbolsShouldBeUsed", Justification = "Auto Genned", Scope = "Method")]
    [SuppressMessage("AstNodes", "AST010:Optional copy parameters are given nullable types", Justification = "Auto Genned", Scope = "Method")]
    [SuppressMessage("AstNodes", "AST002:BodyOfCopyShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    public OraPlSubtypeDefinition Copy( SqlName typeName = null, SqlTypeAttribute dataType = null, Option<OraPlConstraintOrCharacterSet>? constraintOrCharacterSet = null, bool? not = null, bool? @null = null, ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // A null argument keeps the current value. not and @null are three-valued. null keeps the
        // existing keyword, true sets a fresh NOT or NULL keyword, and false removes it. For
        // example, Copy(not: false) turns "NOT NULL" into just "NULL". Type and Is are always
        // taken from this node.
        OraPlSubtypeDefinition copiedNode = OraEmit.Instance.CreatePlSubtypeDefinition(this.Type, typeName ?? this.TypeName, this.Is, dataType ?? this.DataType, constraintOrCharacterSet.HasValue ? constraintOrCharacterSet.Value : this.ConstraintOrCharacterSet, not.HasValue ? ( not.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Not	) : Option.Empty ) : this.Not, @null.HasValue ? ( @null.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Null	) : Option.Empty ) : this.Null);
        // Links the new node to this one through the tracker token source, after the node has been
        // built.
        this.TrackCopy(copiedNode, trackerTokenSource);
        return copiedNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
    {
        // Passes every child through the replacer context in slot order and builds a new node from
        // the results, so any replaced child ends up in the new node.
        return OraEmit.Instance.CreatePlSubtypeDefinition(ctx.Apply(this.Type), ctx.Apply(this.TypeName), ctx.Apply(this.Is), ctx.Apply(this.DataType), ctx.Apply(this.ConstraintOrCharacterSet), ctx.Apply(this.Not), ctx.Apply(this.Null));
    }

    /// <summary>
    /// The class for the node factory for the node type "OraPlSubtypeDefinition"
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraPlSubtypeDefinition, Builder>
    {
        /// <summary>
        /// Error nodes come from the constructors that take a location or raw atoms; builders wrap
        /// an existing node as their origin.
        /// </summary>
        protected override OraPlSubtypeDefinition CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlSubtypeDefinition(ref location);
        }

        protected override OraPlSubtypeDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
        {
            return new OraPlSubtypeDefinition(text);
        }

        public override Builder CreateBuilder(OraPlSubtypeDefinition node)
        {
            return new Builder(node);
        }

    }

    /// <summary>
    /// The serializer for the node type "OraPlSubtypeDefinition"
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer: CompoundSerializer< OraPlSubtypeDefinition >
    {
        public override long Key
        {
            get
            {
                return OraPlSubtypeDefinition.uniqueKey;
            }
        }

        protected override void WriteChildren(OraPlSubtypeDefinition node, SerializerContext ctx)
        {
            // Writes the four required members first, then the three optional ones. CreateObject
            // reads them back in this same order, so the two methods must change together.
            ctx.Write<OraKeyword>(node.Type);
            ctx.Write<SqlName>(node.TypeName);
            ctx.Write<SqlKeyword>(node.Is);
            ctx.Write<SqlTypeAttribute>(node.DataType);
            node.ConstraintOrCharacterSet.Serialize(ctx);
            node.Not.Serialize(ctx);
            node.Null.Serialize(ctx);
        }

        protected override OraPlSubtypeDefinition CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor with the unused int argument, so values read
            // back are stored as they are.
            return new OraPlSubtypeDefinition((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlTypeAttribute)ctx.Read(), Option<OraPlConstraintOrCharacterSet>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
        }

    }

    /// <summary>
    /// Builder class for <see cref = "OraPlSubtypeDefinition"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder< OraPlSubtypeDefinition >
    {
        /// <summary>
        /// Each member slot can hold a direct value or an attached sub-builder; BuildImpl prefers a
        /// built sub-builder for the constraint or character set.
        /// </summary>
        private Member<SqlName> typeName;
        private Member<SqlTypeAttribute> dataType;
        private Member<OraPlConstraintOrCharacterSet> constraintOrCharacterSet;
        /// <summary>
        /// null means "not set". With an origin, Copy then keeps the origin's keyword. Without an
        /// origin, the value goes to OraEmit unchanged.
        /// </summary>
        private bool? @not;
        private bool? @null;
        /// <summary>
        /// Creates a builder that wraps the properties of the argument <paramref name="origin"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Builder(OraPlSubtypeDefinition origin = null):base(origin)
        {
            if (origin!=null)
            {
                this.typeName.Value = origin.TypeName;
                this.dataType.Value = origin.DataType;
                if (origin.ConstraintOrCharacterSet.HasValue)
                {
                    this.constraintOrCharacterSet.Value = origin.ConstraintOrCharacterSet.Value;
                }

                // Copies a flag only when the origin has the keyword, so the value stored is
                // always true. An absent keyword leaves the flag null, which Copy reads as "keep
                // the origin's empty option".
                if (origin.Not.HasValue)
                {
                    this.@not = origin.Not.HasValue;
                }

                if (origin.Null.HasValue)
                {
                    this.@null = origin.Null.HasValue;
                }

            }

        }

        public override int TypeId
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return OraConstants.PlSubtypeDefinition;
            }
        }

        public SqlName TypeName
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return this.typeName.Value;
            }

            [ExcludeFromCodeCoverage]
            set
            {
                // The required members reject null in their setters. The optional
                // ConstraintOrCharacterSet setter accepts any value.
                this.typeName.SetValue(value ?? throw new ArgumentNullException("value", "TypeName value can't be null."), this);
            }
        }
     
        /// <summary>
        /// This method allows you to easily set the TypeName member value using the builders for its sub-nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetTypeNameBuilder<TNode, TBuilder>( IBuilderFactory< TNode, TBuilder > factory ) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder< TNode >
        {
            // Returns a sub-builder made by the given factory and bound to the typeName member, so
            // edits through it feed into this builder.
            return ( (BaseBuilder.IBaseBuilder)this ).GetBuilder( factory, ref this.typeName );
        }

        [ExcludeFromCodeCoverage]
        public void SetTypeNameBuilder<TNode>( IAstBuilder< TNode > builder ) where TNode: SqlName
        {
            this.typeName.SetBuilder(builder, this);
        }
     
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlName> GetTypeNameSlot()
        {
            // Gives ref access to the typeName member field through a proxy, so outside code can
            // read or replace the slot in place.
            return CreateMemberProxy< OraPlSubtypeDefinition.Builder, SqlName >( this, member => ref member.typeName );
        }

        public SqlTypeAttribute DataType
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return this.dataType.Value;
            }

            [ExcludeFromCodeCoverage]
            set
            {
                this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
            }
        }
     
        /// <summary>
        /// This method allows you to easily set the DataType member value using the builders for its sub-nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetDataTypeBuilder<TNode, TBuilder>( IBuilderFactory< TNode, TBuilder > factory ) where TNode: SqlTypeAttribute where TBuilder: BaseBuilder, IAstBuilder< TNode >
        {
            return ( (BaseBuilder.IBaseBuilder)this ).GetBuilder( factory, ref this.dataType );
        }

        [ExcludeFromCodeCoverage]
        public void SetDataTypeBuilder<TNode>( IAstBuilder< TNode > builder ) where TNode: SqlTypeAttribute
        {
            this.dataType.SetBuilder(builder, this);
        }
     
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
        {
            return CreateMemberProxy< OraPlSubtypeDefinition.Builder, SqlTypeAttribute >( this, member => ref member.dataType );
        }

        public OraPlConstraintOrCharacterSet ConstraintOrCharacterSet
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return this.constraintOrCharacterSet.Value;
            }

            [ExcludeFromCodeCoverage]
            set
            {
                // Null is accepted here; the constraint or character set is optional.
                this.constraintOrCharacterSet.SetValue(value, this);
            }
        }
     
        /// <summary>
        /// This method allows you to easily set the ConstraintOrCharacterSet member value using the builders for its sub-nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetConstraintOrCharacterSetBuilder<TNode, TBuilder>( IBuilderFactory< TNode, TBuilder > factory ) where TNode: OraPlConstraintOrCharacterSet where TBuilder: BaseBuilder, IAstBuilder< TNode >
        {
            return ( (BaseBuilder.IBaseBuilder)this ).GetBuilder( factory, ref this.constraintOrCharacterSet );
        }

        [ExcludeFromCodeCoverage]
        public OraPlConstraintOrCharacterSet.Builder GetConstraintOrCharacterSetBuilder()
        {
            // Shortcut that uses the node type's own factory, so callers need not pass a factory.
            return this.GetConstraintOrCharacterSetBuilder<OraPlConstraintOrCharacterSet, OraPlConstraintOrCharacterSet.Builder>(OraPlConstraintOrCharacterSet.Factory);
        }

        [ExcludeFromCodeCoverage]
        public void SetConstraintOrCharacterSetBuilder<TNode>( IAstBuilder< TNode > builder ) where TNode: OraPlConstraintOrCharacterSet
        {
            this.constraintOrCharacterSet.SetBuilder(builder, this);
        }
     
        [ExcludeFromCodeCoverage]
        public MemberProxy<OraPlConstraintOrCharacterSet> GetConstraintOrCharacterSetSlot()
        {
            return CreateMemberProxy< OraPlSubtypeDefinition.Builder, OraPlConstraintOrCharacterSet >( this, member => ref member.constraintOrCharacterSet );
        }

        public bool? Not
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return this.@not;
            }

            [ExcludeFromCodeCoverage]
            set
            {
                this.@not = value;
        			// Marks the builder as modified; the nullable flags have no member wrapper to
        			// do this.
        			this.SetModified();
            }
        }

        public bool? Null
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return this.@null;
            }

            [ExcludeFromCodeCoverage]
            set
            {
                this.@null = value;
        			this.SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        protected override OraPlSubtypeDefinition BuildImpl()
        {
            // With an origin, the builder edits that node through Copy and keeps its Type and Is
            // keywords and its copy tracking. Without one, it builds a fresh node.
            if (this.Origin != null)
            {
                // The constraint value is wrapped in a new option every time, so it always
                // overrides the origin's value, never keeping it. An attached sub-builder's result
                // wins over the stored value.
                return this.Origin.Copy(typeName: this.typeName.GetValue(), dataType: this.dataType.GetValue(), constraintOrCharacterSet: Option.New<OraPlConstraintOrCharacterSet>(( (IBuilder<OraPlConstraintOrCharacterSet>)this.constraintOrCharacterSet.Builder )?.Build() ?? this.constraintOrCharacterSet.Value), not: this.@not, @null: this.@null, trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                // Builds a new node from the builder's values and comments through OraEmit; Type
                // and Is are not passed here.
                return OraEmit.Instance.PlSubtypeDefinition(this.typeName.GetValue(), this.dataType.GetValue(), ( (IBuilder<OraPlConstraintOrCharacterSet>)this.constraintOrCharacterSet.Builder )?.Build() ?? this.constraintOrCharacterSet.Value, this.@not, this.@null, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns a null-argument failure into the builder's missing-member exception, so
                // the error names the builder member that was not set.
                throw this.GetMissingMemberException(e);
            }

        }

    }

}
