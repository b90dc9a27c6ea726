/*
 * Immutable syntax node for the VALIDATE CONSTRAINT action of ALTER TABLE, holding the keyword and
 * the constraint name as readonly children. The internal constructors check both children and
 * throw on null. The protected filler and location overloads assign the children without checking,
 * and the Serializer uses the filler overload. The NodeFactory creates error nodes, which carry no
 * children, and creates Builders seeded from a node. Generic tree code reaches the children
 * through GetSlot by index. Copy and Replace build new instances through PgEmit, and the
 * Serializer writes the children in slot order and reads them back in the same order.
 */
using System;

using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

///<summary>
/// VALIDATE CONSTRAINT inside ALTER TABLE.
///</summary>
///<remarks>
///SYNTAX ::= Validate ConstraintName 
///</remarks>
public partial class PgAlterTableValidateConstraint : SqlAlterTableAction, IPgAst
{
    /// <summary>
    /// Children in source order. The validating constructors ensure both are non-null, while error
    /// nodes leave them unassigned.
    /// </summary>
    public readonly PgKeyword Validate;
    public readonly SqlConstraintNameDefinition ConstraintName;

    public const string NodeName = "AlterTableValidateConstraint";

    /// <summary>
    /// Assigned once from PgLanguageServices.InitToken in the static constructor, and read by every
    /// instance constructor.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken;

    #region Factory
    /// <summary>
    /// Created on the first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    // This will cause the NodeFactory constructor to be called.
    public static Factory<PgAlterTableValidateConstraint, Builder> Factory
    {
    [ExcludeFromCodeCoverage]
    get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterTableValidateConstraint, Builder>
    {
        /// <summary>
        /// Error-node hooks: they build a node flagged as an error from a location or from raw
        /// text, with no child fields set.
        /// </summary>
        protected override PgAlterTableValidateConstraint CreateErrorNode(ref LocationInfo location)
        {
            return new PgAlterTableValidateConstraint(ref location);
        }

        protected override PgAlterTableValidateConstraint CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgAlterTableValidateConstraint(text);
        }

        /// <summary>
        /// Supplies a Builder whose members are seeded from the given node.
        /// </summary>
        public override PgAlterTableValidateConstraint.Builder CreateBuilder(PgAlterTableValidateConstraint node)
        {
            return new PgAlterTableValidateConstraint.Builder(node);
        }
    }
    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgKeyword validate, SqlConstraintNameDefinition constraintName)
    {
        var missingChild = 
            validate == null ? "Validate" :
            constraintName == null ? "ConstraintName" : null;

        if (missingChild != null)
        {
            throw new ArgumentNullException(missingChild, "PgAlterTableValidateConstraint must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableValidateConstraint(PgKeyword validate, SqlConstraintNameDefinition constraintName) : this(MemberValidation(validate, constraintName)? validate : null, constraintName, 0) { }

    [ExcludeFromCodeCoverage]
    protected PgAlterTableValidateConstraint(PgKeyword validate, SqlConstraintNameDefinition constraintName, int __filler) : base(0)
    { 
        // The discarded read ties every construction to the static InitToken set in the static
        // constructor.
        _ = InitToken;
        this.Validate = validate;
        this.ConstraintName = constraintName;
    }

    [ExcludeFromCodeCoverage]
    internal PgAlterTableValidateConstraint(PgKeyword validate, SqlConstraintNameDefinition constraintName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(validate, constraintName)? validate : null, constraintName){}

    [ExcludeFromCodeCoverage]
    protected PgAlterTableValidateConstraint(ref LocationInfo locationInfo, PgKeyword validate, SqlConstraintNameDefinition constraintName) :
        base(ref locationInfo, false)
    {
                _ = InitToken;
        this.Validate = validate;
        this.ConstraintName = constraintName;
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterTableValidateConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal PgAlterTableValidateConstraint(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal PgAlterTableValidateConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterTableValidateConstraint(PlainAtom node) :
        base(node)
    {
        _ = InitToken;
    }
    #endregion

    #region AST overrides
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return PgConstants.AlterTableValidateConstraint; }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
                case 0:   return slot.Fill(this.Validate);
                case 1:   return slot.Fill(this.ConstraintName);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 2; }
    }

    #endregion

    #region Copy

    [ExcludeFromCodeCoverage]
    public PgAlterTableValidateConstraint Copy(SqlConstraintNameDefinition constraintName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = PgEmit.Instance.CreateAlterTableValidateConstraint(this.Validate, constraintName ?? this.ConstraintName);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    #region IReplacerContextProvider Implementation
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PgEmit.Instance.CreateAlterTableValidateConstraint(ctx.Apply(this.Validate), ctx.Apply(this.ConstraintName));
    }
    #endregion
    #endregion

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PgAlterTableValidateConstraint>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes the children in slot order. CreateObject must read them back in exactly this
        /// order.
        /// </summary>
        protected override void WriteChildren(PgAlterTableValidateConstraint node, SerializerContext ctx)
        {
                    ctx.Write(node.Validate);
                    ctx.Write(node.ConstraintName);
        }

        protected override PgAlterTableValidateConstraint CreateObject(SerializerContext ctx)
        {
            // Uses the filler overload, so deserialized children skip MemberValidation.
            return new PgAlterTableValidateConstraint(
            (PgKeyword)ctx.Read(),
            (SqlConstraintNameDefinition)ctx.Read(),
            0
            );
        }
    }
    #endregion

    #region Language Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return PgLanguageServices.Instance; }
    }
    #endregion

    private const long uniqueKey = 639276723731487651;
    
    /// <summary>
    /// Copies the shared init token from PgLanguageServices when the type is initialized.
    /// </summary>
    static PgAlterTableValidateConstraint()
    {
        InitToken = PgLanguageServices.InitToken;
    }
}
