using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
[Category("Statement"), GrammarElement("RESTRICT REFERENCES PRAGMA")]
public class OraPlPragmaRestrictReferences : OraPlPragma
{
    /// <summary>
    /// Hides the base class constant so this node type reports its own name.
    /// </summary>
    public new const string NodeName = "PlPragmaRestrictReferences";

    // Children nodes
    public readonly OraKeyword Restrict_References;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Holds either a name or a keyword; validation looks at the choice's Value rather than the
    /// choice itself.
    /// </summary>
    public readonly Choice<SqlName, SqlKeyword> NameOrDefault;
    public readonly SqlPunctuator Comma;
    public readonly Sequence<OraRestrictReferencePragmaMode> Mode;
    public readonly SqlPunctuator Rpar;


    [ExcludeFromCodeCoverage]
    internal OraPlPragmaRestrictReferences(
        OraKeyword pragma,
        OraKeyword restrict_References,
        SqlPunctuator lpar,
        Choice<SqlName, SqlKeyword> nameOrDefault,
        SqlPunctuator comma,
        Sequence<OraRestrictReferencePragmaMode> mode,
        SqlPunctuator rpar
        )
        : this (
                MemberValidation(
                    pragma, restrict_References, lpar, nameOrDefault, comma, mode, rpar)
                    ? pragma
                    : null,
                restrict_References,
                lpar,
                nameOrDefault,
                comma,
                mode,
                rpar,
            0)
    {
    }

    /// <summary>
    /// Checks children in source order and reports only the first null it finds. For example, if
    /// both lpar and comma are null, the ArgumentNullException names Lpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        OraKeyword pragma,
        OraKeyword restrict_References,
        SqlPunctuator lpar,
        Choice<SqlName, SqlKeyword> nameOrDefault,
        SqlPunctuator comma,
        Sequence<OraRestrictReferencePragmaMode> mode,
        SqlPunctuator rpar)
    {
        var invalidMemberName =
            (pragma == null) ? nameof (Pragma) :
            (restrict_References == null) ? nameof (Restrict_References) :
            (lpar == null) ? nameof (Lpar) :
    
            (nameOrDefault.Value == null) ? nameof (NameOrDefault) :
    
            (comma == null) ? nameof (Comma) :
            (mode == null) ? nameof (Mode) :
            (rpar == null) ? nameof (Rpar) :


            null;
        
        if (invalidMemberName != null)
        {
            throw new ArgumentNullException(
                invalidMemberName, "OraPlPragmaRestrictReferences must not contain null members.");
        }
    
        // The return value exists only so the check can run inside a constructor initializer.
        return true;
    }

    /// <summary>
    /// Stores children without any null checks. The __filler argument only separates this overload
    /// from the validating one. The serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaRestrictReferences(
        OraKeyword pragma,
        OraKeyword restrict_References,
        SqlPunctuator lpar,
        Choice<SqlName, SqlKeyword> nameOrDefault,
        SqlPunctuator comma,
        Sequence<OraRestrictReferencePragmaMode> mode,
        SqlPunctuator rpar,
        int __filler)
        : base(pragma, 0)
    {
        this.Restrict_References = restrict_References;
        this.Lpar = lpar;
        this.NameOrDefault = nameOrDefault;
        this.Comma = comma;
        this.Mode = mode;
        this.Rpar = rpar;

    }
    
    /// <summary>
    /// Does the same validation as the plain internal constructor but keeps source location info.
    /// Here locationInfo goes first, so the overloads stay distinct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlPragmaRestrictReferences(
        OraKeyword pragma,
        OraKeyword restrict_References,
        SqlPunctuator lpar,
        Choice<SqlName, SqlKeyword> nameOrDefault,
        SqlPunctuator comma,
        Sequence<OraRestrictReferencePragmaMode> mode,
        SqlPunctuator rpar,
        ref LocationInfo locationInfo) : this(
                    ref locationInfo,
                    MemberValidation(
                        pragma, restrict_References, lpar, nameOrDefault, comma, mode, rpar)
                        ? pragma
                        : null,
                    restrict_References,
                    lpar,
                    nameOrDefault,
                    comma,
                    mode,
                    rpar
                )
    {
    }

    /// <summary>
    /// This is the unchecked location-aware overload that the validating constructor above forwards
    /// to.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaRestrictReferences(
        ref LocationInfo locationInfo,
        OraKeyword pragma,
        OraKeyword restrict_References,
        SqlPunctuator lpar,
        Choice<SqlName, SqlKeyword> nameOrDefault,
        SqlPunctuator comma,
        Sequence<OraRestrictReferencePragmaMode> mode,
        SqlPunctuator rpar) : base(ref locationInfo, pragma)
    {
        this.Restrict_References = restrict_References;
        this.Lpar = lpar;
        this.NameOrDefault = nameOrDefault;
        this.Comma = comma;
        this.Mode = mode;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Error-node constructors leave every child field null, so GetSlot on them may pass nulls to
    /// Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaRestrictReferences(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaRestrictReferences(Sequence<PlainAtom> text) : base(text){}

    /// <summary>
    /// A location-only node is always built as an error node, because true is passed as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaRestrictReferences(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

    [ExcludeFromCodeCoverage]
    protected OraPlPragmaRestrictReferences(PlainAtom node) : base(node){}


    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlPragmaRestrictReferences;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0: return slot.Fill(Pragma);
        case 1: return slot.Fill(Restrict_References);
        case 2: return slot.Fill(Lpar);
        case 3: return NameOrDefault.Fill(ref slot);
        case 4: return slot.Fill(Comma);
        case 5: return Mode.Fill(ref slot);
        case 6: return slot.Fill(Rpar);
        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot, which is 0 to 6.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    /// <summary>
    /// Created on first access to Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<OraPlPragmaRestrictReferences, Builder> Factory => 
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlPragmaRestrictReferences, Builder>
    {
        /// <summary>
        /// Error nodes made by the factory go through the location-only or text constructors, never
        /// the validating ones.
        /// </summary>
        protected override OraPlPragmaRestrictReferences CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlPragmaRestrictReferences(ref location);
        }

        protected override OraPlPragmaRestrictReferences CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlPragmaRestrictReferences(text);
        }

        public override Builder CreateBuilder(OraPlPragmaRestrictReferences node)
        {
            return new Builder(node);
        }
    }

    
    //*********************************************************************
    // Serialization
    //*********************************************************************

    const long uniqueKey = 639276723780634092L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Key identifies this node's serialized form.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlPragmaRestrictReferences>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here must match the read order in CreateObject exactly, or children
        /// would be cast to the wrong types.
        /// </summary>
        protected override void WriteChildren(OraPlPragmaRestrictReferences node, SerializerContext ctx)
        {
            ctx.Write(node.Pragma);
            ctx.Write(node.Restrict_References);
            ctx.Write(node.Lpar);
            node.NameOrDefault.Serialize(ctx);
            ctx.Write(node.Comma);
            node.Mode.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// Rebuilds the node through the __filler constructor, so deserialized data skips the null
        /// validation.
        /// </summary>
        protected override OraPlPragmaRestrictReferences CreateObject(SerializerContext ctx)
        {
            return new OraPlPragmaRestrictReferences(
                (OraKeyword)ctx.Read(),
                (OraKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
            Choice<SqlName, SqlKeyword>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                Sequence<OraRestrictReferencePragmaMode>.Read(ctx),
                (SqlPunctuator)ctx.Read(), 0);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraPlPragmaRestrictReferences>
    {
        /// <summary>
        /// Only the two editable members are copied from the origin; the remaining children are
        /// always taken from Origin when building.
        /// </summary>
        public Builder(OraPlPragmaRestrictReferences origin = null) : base(origin)
        {
            if (origin != null)
            {
            
                this.nameOrDefault = origin.NameOrDefault;
                this.mode = origin.Mode;
            
            }
        }
    
        public override int TypeId
        {
            get
            { return OraConstants.PlPragmaRestrictReferences; }
        }
    
        
        private Choice<SqlName, SqlKeyword> nameOrDefault;
        /// <summary>
        /// Created lazily from nameOrDefault; when present it wins over the field at build time.
        /// </summary>
        private ChoiceBuilder<SqlName, SqlKeyword> nameOrDefaultBuilder;
        private Sequence<OraRestrictReferencePragmaMode> mode;
        private SequenceBuilder<OraRestrictReferencePragmaMode> modeBuilder;
        
    
        public ChoiceBuilder<SqlName, SqlKeyword> NameOrDefaultBuilder
        {
            get
            { return nameOrDefaultBuilder ?? (nameOrDefaultBuilder = CreateChoiceBuilder<SqlName, SqlKeyword>(nameOrDefault)); }
        }
    
        public Choice<SqlName, SqlKeyword> NameOrDefault
        {
            get { return this.nameOrDefault; }
            set 
            {
                // Empty values are refused only when building from scratch, since a copy from an
                // origin can fall back to its existing value.
                if (Origin == null && value.Value == null)
                {
                    throw new ArgumentNullException(nameof(value), "NameOrDefault value can't be null.");
                }
                nameOrDefault = value;
                SetModified(); 
                // Dropping the sub-builder makes the next NameOrDefaultBuilder access start from
                // the newly set value, and makes BuildImpl use the field.
                nameOrDefaultBuilder = null;
            }
        }
    
    
        public SequenceBuilder<OraRestrictReferencePragmaMode> ModeBuilder
        {
            get
            { return modeBuilder ?? (modeBuilder = CreateSequenceBuilder<OraRestrictReferencePragmaMode>(mode)); }
        }
    
        public Sequence<OraRestrictReferencePragmaMode> Mode
        {
            get { return this.mode; }
            set 
            {
                mode = value;
                SetModified(); 
                // Same reset as for NameOrDefault, so a stale ModeBuilder cannot override the
                // assigned sequence.
                modeBuilder = null;
            }
        }
    
        /// <summary>
        /// When built from an origin, the result copies it with the edited members. Otherwise
        /// OraEmit creates a new node from those members plus Comments.
        /// </summary>
        protected override OraPlPragmaRestrictReferences BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(
                    
                        nameOrDefaultBuilder != null
                            ? nameOrDefault = nameOrDefaultBuilder.Build()
                            : nameOrDefault,
                    
                        modeBuilder?.Build() ?? mode,
                CopyTrackerToken);
            try
            {
                var md = OraEmit.Instance;
                return md.PlPragmaRestrictReferences(
                    
                        nameOrDefaultBuilder != null
                            ? nameOrDefault = nameOrDefaultBuilder.Build()
                            : nameOrDefault,
                    
                    modeBuilder?.Build() ?? mode, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Turns a null-argument failure from OraEmit into the builder's missing-member
                // exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    
    
    [ExcludeFromCodeCoverage]
    protected override OraPlPragma CopyPlPragma (ICopyTrackerTokenSource trackerTokenSource)
    {
        ICopyTrackerTokenSource tts = trackerTokenSource;
        // Passing a default choice and a null mode tells Copy to keep the node's current values.
        return Copy(default(Choice<SqlName, SqlKeyword>), null, tts);
    }
    
    [ExcludeFromCodeCoverage]
    public OraPlPragmaRestrictReferences Copy(
        Choice<SqlName, SqlKeyword> nameOrDefault = default(Choice<SqlName, SqlKeyword>),
        Sequence<OraRestrictReferencePragmaMode> mode = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A choice whose Kind is 0 counts as unset and falls back to the existing NameOrDefault. A
        // null mode likewise keeps Mode. The other children are reused as they are.
        var instance = OraEmit.Instance.CreatePlPragmaRestrictReferences(
            Pragma,
            Restrict_References,
            Lpar,
            nameOrDefault.Kind == 0
                ? NameOrDefault
                : nameOrDefault,
            Comma,
            mode ?? Mode,
            Rpar);
        // Registers the new instance with the tracker source, which may be null.
        TrackCopy(instance, trackerTokenSource);
        return instance;
    }
    
    /// <summary>
    /// Builds a new node from each child after the replacer context has applied to it, in source
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreatePlPragmaRestrictReferences(
            ctx.Apply(Pragma),
            ctx.Apply(Restrict_References),
            ctx.Apply(Lpar),
            ctx.Apply(NameOrDefault),
            ctx.Apply(Comma),
            ctx.Apply(Mode),
            ctx.Apply(Rpar));
    }
}

}
