/*
 * Represents a notebook markdown cell with one child: a comma-separated sequence of JSON members.
 * It reuses the JsonMembers base but redeclares the name, key, factory, copy, serializer and
 * builder with new, so they work with this type. Every constructor reads a static token taken from
 * the Jupyter language services, and Services reports the Jupyter services, so the cell is handled
 * as Jupyter despite its JSON base. The factory builds error nodes and builders, and the
 * serializer streams the member sequence. The builder edits that sequence either directly or
 * through a lazily created sequence builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterMarkdownCell : Snowflake.SnowConvert.Json.AST.JsonMembers
{
    public new const string NodeName = "MarkdownCell";

    /// <summary>
    /// Copied from JupyterLanguageServices when this class's static fields are initialised; the
    /// constructors read it so that this initialisation has run before any cell exists.
    /// </summary>
    private static readonly Nil InitToken = JupyterLanguageServices.InitToken;

    private static Factory561 factory;
    private new const long uniqueKey = 638346241074328230L;

    /// <summary>
    /// MemberValidation throws on a null sequence and otherwise returns true, so the conditional
    /// always forwards member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal JupyterMarkdownCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member)
      : this(MemberValidation(member)?member:null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member)
    {
		// Only the sequence reference itself is checked; an empty sequence passes and its elements
		// are not inspected.
		string nullMember = member is null ? "Member" : null;
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, "JupyterMarkdownCell must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Skips validation and is used by the serializer; the 0 filler only separates this signature
    /// from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMarkdownCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member, int __filler) : base(member, 0)
    {
        // Reads the static token and discards it. Without a static constructor, the runtime may
        // defer field initialisers until a static field is read, and this read forces them to run.
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal JupyterMarkdownCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(member)?member:null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterMarkdownCell(ref LocationInfo locationInfo, Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member) : base(
      ref locationInfo, member)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error-node constructors pass no members to the base; the factory's CreateErrorNode overloads
    /// use the location form and the raw-text form.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterMarkdownCell(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal JupyterMarkdownCell(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal JupyterMarkdownCell(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected JupyterMarkdownCell(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return JupyterConstants.MarkdownCell; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The sequence fills the slot through its own Fill method; any other index throws,
        // matching SlotCount of 1.
        if(index == 0)
            return Member.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    [ExcludeFromCodeCoverage]
	public static new Factory<JupyterMarkdownCell, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory561());
        }
    }

    [ExcludeFromCodeCoverage]
    private class Factory561 : Factory<JupyterMarkdownCell, Builder>
    {
        protected override JupyterMarkdownCell CreateErrorNode(ref LocationInfo location)
        {
            return new JupyterMarkdownCell(ref location);
        }

        protected override JupyterMarkdownCell CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new JupyterMarkdownCell(text);
        }

        public override Builder CreateBuilder(JupyterMarkdownCell node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public new JupyterMarkdownCell Copy(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current sequence, so Copy cannot produce a cell with its
        // member sequence cleared.
        var result = JupyterEmit.Instance.CreateMarkdownCell(member is not null ? member:Member);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Lets the context transform the whole sequence and builds a new cell from the result.
        return JupyterEmit.Instance.CreateMarkdownCell(ctx.Apply(Member));
    }

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services
    {
      get {
        // Overrides the services inherited from the JSON base, so this node reports the Jupyter
        // language services.
        return JupyterLanguageServices.Instance;
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<JupyterMarkdownCell>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(JupyterMarkdownCell node, SerializerContext ctx)
        {
            // Delegates to the sequence's own serialization, which Sequence.Read in CreateObject
            // reverses.
            node.Member.Serialize(ctx);
        }
        protected override JupyterMarkdownCell CreateObject(SerializerContext ctx)
        {
            return new JupyterMarkdownCell(
              Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma>.Read(ctx),
              0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<JupyterMarkdownCell>
    {
        private Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member;
        /// <summary>
        /// Holds pending element edits; when present, it takes precedence over member in BuildImpl.
        /// </summary>
        private SequenceBuilder<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> memberBuilder;

        public Builder(JupyterMarkdownCell origin = null) : base(origin)
        {
            if (origin is not null)
            {
                member = origin.Member;
            }
        }

        public override int TypeId { get { return JupyterConstants.MarkdownCell; } }
        public SequenceBuilder<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> MemberBuilder
        {
            get
            {
                // Created on first use from the current sequence, so edits start from the origin's
                // members when there is an origin.
                return memberBuilder ?? (memberBuilder = CreateSequenceBuilder(member));
            }
        }
        public Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> Member
        {
            get
            {
                return member;
            }
            set
            {
                member = value;
                SetModified();
                // Dropping the sequence builder discards element edits made before this
                // assignment, so a later MemberBuilder starts from the new value.
                memberBuilder = null;
            }
        }

        protected override JupyterMarkdownCell BuildImpl()
        {
			// Builds the pending sequence if one exists and otherwise uses member; with an origin,
			// a null result makes Copy keep the origin's members.
			if (Origin is not null) return Origin.Copy(memberBuilder?.Build() ?? member, CopyTrackerToken);
            try
            {
                // Without an origin, a null sequence is passed on to the emitter; an
                // ArgumentNullException it raises is rethrown as a missing-member error.
                return JupyterEmit.Instance.MarkdownCell(memberBuilder?.Build() ?? member);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }

}
