using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
/// <para>py_grammar.PyMaybeSequencePattern</para>
/// The actual node definition in the grammar is:
/// <para><code language="ruby">%pattern_capture(MaybeSequencePattern): MaybeStarPatternSequence;</code></para>
/// </summary>
public class PyMaybeSequencePattern : PyCompound
{
    /// <summary>
    /// <para>py_grammar.pyMaybeSequencePattern.MaybeStarPatternSequence</para>
    /// The actual member definition in the grammar is:
    /// <para><code language="ruby">MaybeStarPatternSequence: SequenceNotEmpty<pyMaybeStarPattern, PyComma>;</code></para>
    /// </summary>
    public readonly Sequence<PyMaybeStarPattern, PyComma> MaybeStarPatternSequence;

    /// <summary>
    /// <para>py_grammar.pyMaybeSequencePattern.PyComma</para>
    /// The actual member definition in the grammar is:
    /// <para><code language="ruby">Comma: PyComma?;</code></para>
    /// </summary>
    public readonly Option<PyComma> Comma;
    /// <summary>
    /// Will be used to know the name of the node
    /// </summary>
    public const string NodeName = "MaybeSequencePattern";

    /// <summary>
    /// The name of this pattern is taken from its first element only; later elements are reached
    /// through GetNames.
    /// </summary>
    public override string GetName()
    {
        // FirstOrDefault yields null on an empty sequence, so the pattern match falls through
        // instead of dereferencing a missing element.
        if (MaybeStarPatternSequence.FirstOrDefault() is {} maybeStarPattern)
            return maybeStarPattern.GetName();

        // Reached only when the sequence has no elements; callers must accept a null name.
        return null;
    }

    /// <summary>
    /// One entry per pattern element in sequence order, so the array length equals the element
    /// count; separators are not included.
    /// </summary>
    public override string[] GetNames()
    {
        return MaybeStarPatternSequence
            .Select(n => n.GetName())
            .ToArray();
    }

    /// <summary>
    /// Will initialize the PyMaybeSequencePattern creating a validation for the parameters values.
    /// </summary>
    /// <param name="maybeStarPatternSequence">
    /// <para><code language="ruby">MaybeStarPatternSequence</code></para>
    /// <para>The grammar type of this parameter is <code>SequenceNotEmpty<pyMaybeStarPattern, PyComma></code></para>
    /// </param>
    /// <param name="comma">
    /// <para><code language="ruby">Comma</code></para>
    /// <para>The grammar type of this parameter is <code>PyComma?</code></para>
    /// </param>
    [ExcludeFromCodeCoverage]
    internal PyMaybeSequencePattern(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence, Option<PyComma> comma)
      : this(MemberValidation(maybeStarPatternSequence) ? maybeStarPatternSequence : null, comma, 0)
    {
    }

    /// <param>
    /// Validates the PyMaybeSequencePattern members and checks that those are not null.
    /// Throws <code>ArgumentNullException</code> when the object is null.
    /// </param>
    /// <param name="maybeStarPatternSequence">The <code language="ruby">MaybeStarPatternSequence</code> value to assign for the <code>MaybeStarPatternSequence</code> member.</param>
    /// <returns>
    /// <para>
    /// The <code language="ruby">true</code> return value is a convenience to use the method in the argument list of a constructor.
    /// </para>
    /// </returns>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence)
    {
        // Throwing here, inside the constructor argument list, stops construction before any field
        // is assigned, so no half-built node exists.
        if (maybeStarPatternSequence is null) throw new System.ArgumentNullException("MaybeStarPatternSequence", "PyMaybeSequencePattern must not contain null members.");
        return true;
    }

    /// <summary>
    /// The main constructor of the class PyMaybeSequencePattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyMaybeSequencePattern(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence, Option<PyComma> comma, int __filler)
      : base(0)
    {
        // Only the main constructor assigns fields; the validating overloads route through it so
        // both paths set the same state.
        this.MaybeStarPatternSequence = maybeStarPatternSequence;
        this.Comma = comma;
    }

    /// <summary>
    /// The constructor of the class that cannot be null
    /// </summary>
    /// <param name="maybeStarPatternSequence"></param>
    /// <param name="comma"></param>
    /// <param name="locationInfo"></param>
    [ExcludeFromCodeCoverage]
    internal PyMaybeSequencePattern(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence, Option<PyComma> comma, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(maybeStarPatternSequence) ? maybeStarPatternSequence : null, comma)
    { }

    /// <summary>
    /// The constructor of the class that cannot be null
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyMaybeSequencePattern(ref LocationInfo locationInfo, Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence, Option<PyComma> comma)
      : base(ref locationInfo, false)
    {
        // Same assignments as the main constructor, but the base call carries location information
        // and marks the node as not an error.
        this.MaybeStarPatternSequence = maybeStarPatternSequence;
        this.Comma = comma;
    }

    /// <summary>
    /// The isError flag lets derived types choose between a normal node and an error node while
    /// keeping the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyMaybeSequencePattern(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

/// <summary>
/// The constructors intended to be used for error handling.
/// </summary>

    [ExcludeFromCodeCoverage]
    protected internal PyMaybeSequencePattern(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node built from a location alone; its members stay unassigned, so callers must not
    /// expect a sequence here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyMaybeSequencePattern(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyMaybeSequencePattern(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return PyConstants.MaybeSequencePattern;
        }
    }

    /// <summary>
    /// Warning: This method MUST NOT be called, directly or indirectly, from a constructor, because
    /// it is a virtual method that may be overridden by derived classes.  If it were allowed to be
    /// called from a constructor, the partial object state would make debugging very difficult.
    /// The purpose of this method is to go get the <code language="cs">index</code>th
    /// slot and fill it into the provided <code language="cs">slot</code> argument.
    /// </summary>
    /// <param name="index">
    /// The zero-based index of the member to fill into <code language="cs">slot</code>.
    /// </param>
    /// <param name="slot">
    /// A fresh <see cref="Slot"/> object supplied by the caller that should be filled in
    /// with the member value corresponding to <code language="cs">index</code>.
    /// </param>
    /// <returns>
    /// <para>Returns <code language="cs">index + 1</code>.</para>
    /// <para>In other words, it returns the index of the next item in the node,
    /// or the total number of items in the node (as provided by <see cref="SlotCount"/>)
    /// if this is the last member of the node.</para>
    /// </returns>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match WriteChildren and CreateObject order, and SlotCount, or traversal
        // and serialization disagree.
        switch (index)
        {
          case 0:
                return MaybeStarPatternSequence.Fill(ref slot);
          case 1:
                // An empty Comma option still fills the slot, so the slot index stays stable
                // whether or not the trailing comma exists.
                return Comma.Fill(ref slot);
          default:
            // Any index outside 0 and 1 is a caller error, not an empty slot.
            throw new System.ArgumentException("Index out of bounds");
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // Must stay equal to the number of cases handled in GetSlot.
            return 2;
        }
    }

    /// <summary>
    /// This factory is used to create copies of the <see cref="PyMaybeSequencePattern"/> during tree-translation
    /// and to get initial <see cref="PyMaybeSequencePattern.Builder">builders</see> for <see cref="PyMaybeSequencePattern"/> trees.
    /// This factory also is what allows this class to implement the empty nodes pattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyMaybeSequencePattern, Builder> Factory
    {
        get
        {
            // Lazy creation without locking; two threads may each create a factory, and the last
            // assignment wins, which is harmless because Factory405 holds no state.
            return factory ?? (factory = new Factory405());
        }
    }

    private static Factory405 factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyMaybeSequencePattern>
    {
        public override long Key
        {
            get
            {
                // This key identifies the node type in the serialized stream, so changing it makes
                // earlier serialized trees unreadable.
                return PyMaybeSequencePattern.uniqueKey;
            }
        }

        protected override void WriteChildren(PyMaybeSequencePattern node, SerializerContext ctx)
        {
            // Children are written in slot order; CreateObject must read them back in exactly this
            // order.
            SequenceExt.Serialize<PyMaybeStarPattern, PyComma>(node.MaybeStarPatternSequence, ctx);
            node.Comma.Serialize(ctx);
        }

        protected override PyMaybeSequencePattern CreateObject(SerializerContext ctx)
        {
            Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence = Sequence<PyMaybeStarPattern, PyComma>.Read(ctx);
            Option<PyComma> comma = Option<PyComma>.Read(ctx);
            // Deserialization goes through the non-validating constructor, so a null sequence read
            // from the stream is not rejected here.
            return new PyMaybeSequencePattern(maybeStarPatternSequence, comma, 0);
        }
    }

    /// <summary>
    /// Must be unique among all serializer keys exported for composition, or lookup by key picks
    /// the wrong type.
    /// </summary>
    private const long uniqueKey = 638309936253271990L;

    [ExcludeFromCodeCoverage]
    private class Factory405 : Factory<PyMaybeSequencePattern, Builder>
    {
        protected override PyMaybeSequencePattern CreateErrorNode(ref LocationInfo location)
        {
            return new PyMaybeSequencePattern(ref location);
        }

        protected override PyMaybeSequencePattern CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyMaybeSequencePattern(text);
        }

        public override Builder CreateBuilder(PyMaybeSequencePattern node)
        {
            return new Builder(node);
        }
    }

/// <summary>
/// The builder for the actual non-abstract node type <see cref="PyMaybeSequencePattern"/>. 
/// This builder can be used to build instances of <see cref="PyMaybeSequencePattern"/> nodes using an
/// object initializer just like <see href="http://msdn.microsoft.com/en-us/library/vstudio/bb384062.aspx">C# object initializers</see>.
///
/// <para>The members of this builder are defined in <see cref="PyMaybeSequencePattern"/> by
/// the following construct:</para>
/// <para><code language="ruby">%pattern_capture(MaybeSequencePattern): MaybeStarPatternSequence;</code></para>
/// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyMaybeSequencePattern>
    {
        private Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence;
        private SequenceBuilder<PyMaybeStarPattern, PyComma> maybeStarPatternSequenceBuilder;
        /// <summary>
        /// The builder keeps only whether a comma is present; the comma node itself is recreated on
        /// build, so its comments are not carried over.
        /// </summary>
        private bool? comma;

        /// <summary>
        /// This is the direct builder for the <see cref="MaybeStarPatternSequence"/> member.
        /// Usage of this member is exactly the same as it is for the <see cref="MaybeStarPatternSequence"/> member,
        /// but it will have priority over the <see cref="MaybeStarPatternSequence"/> member if it is provided.
        /// This member is useful for avoiding unnecessary conversions, for instance, if you
        /// are assigning the result of another compound builder as the value of this member,
        /// then using <see cref="MaybeStarPatternSequence"/> member
        /// this builder would have to be built just so it can be assigned to the member. Using
        /// this builder member instead avoids the build of the builder from which the value is
        /// taken.
        /// </summary>
        public SequenceBuilder<PyMaybeStarPattern, PyComma> MaybeStarPatternSequenceBuilder
        {
            get
            {
                // The sequence builder is created on first access from the current sequence, and
                // then takes priority in BuildImpl.
                return maybeStarPatternSequenceBuilder ?? (maybeStarPatternSequenceBuilder = CreateSequenceBuilder(maybeStarPatternSequence));
            }
        }

        /// <summary>
        /// Use this property instead of a <see cref="MaybeStarPatternSequenceBuilder"/> if you need to provide a
        /// a new sequence to replace the whole existing sequence.
        /// This property holds the current sequence nodes for this builder.
        /// Warning: Be careful when using this property and <code language="cs">MaybeStarPatternSequenceBuilder</code> in
        /// conjunction, if you try
        /// to provide a sequence projection for this <see cref="MaybeStarPatternSequence"/> property while already having a
        /// builder assigned to the <see cref="MaybeStarPatternSequenceBuilder"/> property the projection
        /// to that builder you provide with this property will simply be overwritten when
        /// the tree is built. To provide a projection for an existing builder, instead set the property
        /// <see cref="MaybeStarPatternSequenceBuilder"/> to your projection.
        /// </summary>
        /// <seealso cref="MaybeStarPatternSequenceBuilder"/>
        public Sequence<PyMaybeStarPattern, PyComma> MaybeStarPatternSequence
        {
            get
            {
                return maybeStarPatternSequence;
            }

            set
            {
                maybeStarPatternSequence = value;
                SetModified();
                // Setting a whole sequence discards any pending sequence builder, otherwise the
                // builder would override the new value at build time.
                maybeStarPatternSequenceBuilder = null;
            }
        }

        public bool? Comma
        {
            get
            {
                return comma;
            }

            set
            {
                comma = value;
                SetModified();
            }
        }

        public Builder(PyMaybeSequencePattern origin = null)
          : base(origin)
        {
            if (origin is object)
            {
                this.maybeStarPatternSequence = origin.MaybeStarPatternSequence;
                // An absent comma leaves the field null rather than false, which makes Copy keep
                // the origin's comma unchanged.
                if ((origin.Comma.HasValue))
                {
                    this.comma = origin.Comma.HasValue;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return PyConstants.MaybeSequencePattern;
            }
        }

        protected override PyMaybeSequencePattern BuildImpl()
        {
            if (Origin is object)
            {
                // With an origin, Copy keeps unchanged members, so a null comma or sequence here
                // means keep the original rather than remove it.
                return Origin.Copy(maybeStarPatternSequenceBuilder?.Build() ?? maybeStarPatternSequence, comma, CopyTrackerToken);
            }
            else
            {
                try
                {
                    return PyEmit.Instance.MaybeSequencePattern(maybeStarPatternSequenceBuilder?.Build() ?? maybeStarPatternSequence, comma, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member surfaces as an ArgumentNullException from the
                    // emitter and is converted to the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// <para>py_grammar.PyMaybeSequencePattern.Copy</para>
    /// <para>
    /// The actual <c>Copy</c> method signature in the grammar is:
    /// <code language="ruby">%property_values_wrap(Another.Factory): Copy(MaybeStarPatternSequence, Comma);</code>
    /// </para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyMaybeSequencePattern Copy(Sequence<PyMaybeStarPattern, PyComma> maybeStarPatternSequence = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null comma argument keeps the current Comma; true creates a fresh comma node and false
        // removes it.
        PyMaybeSequencePattern copy = PyEmit.Instance.CreateMaybeSequencePattern((maybeStarPatternSequence ?? this.MaybeStarPatternSequence),((comma.HasValue) ? (((comma.Value) ? ((Option<PyComma>)(PyEmit.Instance.Comma(default(Comments)))) : ((Option<PyComma>)Option.Empty)) ): Comma));
        // The copy is recorded against the source so tree-translation can relate the new node to
        // its original.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is rewritten through the replacer context, so replacements made deeper in the
        // tree are picked up.
        return PyEmit.Instance.CreateMaybeSequencePattern(ctx.Apply(this.MaybeStarPatternSequence), ctx.Apply(this.Comma));
    }
}
