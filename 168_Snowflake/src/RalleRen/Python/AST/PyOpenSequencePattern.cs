using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
/// <para>py_grammar.PyOpenSequencePattern</para>
/// The actual node definition in the grammar is:
/// <para><code language="ruby">%pattern_capture(OpenSequencePattern): MaybeSequencePattern &lt; MaybeStarPattern, Comma, MaybeSequencePattern &gt;;</code></para>
/// </summary>
public class PyOpenSequencePattern : PyPatterns
{
    /// <summary>
    /// <para>py_grammar.pyOpenSequencePattern.MaybeStarPattern</para>
    /// The actual member definition in the grammar is:
    /// <para><code language="ruby">MaybeStarPattern: PyMaybeStarPattern;</code></para>
    /// </summary>
    public readonly PyMaybeStarPattern MaybeStarPattern;

    /// <summary>
    /// <para>py_grammar.pyOpenSequencePattern.PyComma</para>
    /// The actual member definition in the grammar is:
    /// <para><code language="ruby">Comma: PyComma;</code></para>
    /// </summary>
    public readonly PyComma Comma;

    /// <summary>
    /// <para>py_grammar.pyOpenSequencePattern.PyMaybeSequencePattern</para>
    /// The actual member definition in the grammar is:
    /// <para><code language="ruby">MaybeSequencePattern: PyMaybeSequencePattern?;</code></para>
    /// </summary>
    public readonly Option<PyMaybeSequencePattern> MaybeSequencePattern;
    /// <summary>
    /// Will be used to know the name of the node
    /// </summary>
    public const string NodeName = "OpenSequencePattern";

    /// <summary>
    /// Represents the value of MaybeStarPattern is just that.
    /// </summary>
    /// <returns>It will always return the MaybeStarPattern name</returns>
    public override string GetName()
    {
        // Assumes MaybeStarPattern is set; on error nodes built without members this dereferences
        // null.
        return MaybeStarPattern.GetName();
    }

    public override string[] GetNames()
    {
        // Names come from the leading MaybeStarPattern followed by the trailing sequence; an
        // empty array is returned when neither binds a name, never null.
        return [.. (MaybeStarPattern?.GetNames() ?? []), .. (MaybeSequencePattern.Value?.GetNames() ?? [])];
    }

    /// <summary>
    /// Will initialize the PyOpenSequencePattern creating a validation for the parameters values.
    /// </summary>
    /// <param name="maybeStarPattern">
    /// <para><code language="ruby">MaybeStarPattern</code></para>
    /// <para>The grammar type of this parameter is <code>PyMaybeStarPattern</code></para>
    /// </param>
    /// <param name="comma">
    /// <para><code language="ruby">Comma</code></para>
    /// <para>The grammar type of this parameter is <code>PyComma</code></para>
    /// </param>
    /// <param name="maybeSequencePattern">
    /// <para><code language="ruby">MaybeSequencePattern</code></para>
    /// <para>The grammar type of this parameter is <code>PyMaybeSequencePattern?</code></para>
    /// </param>
    [ExcludeFromCodeCoverage]
    internal PyOpenSequencePattern(PyMaybeStarPattern maybeStarPattern, PyComma comma, Option<PyMaybeSequencePattern> maybeSequencePattern)
      : this(MemberValidation(maybeStarPattern, comma) ? maybeStarPattern : null, comma, maybeSequencePattern, 0)
    {
    }

    /// <param>
    /// Validates the PyOpenSequencePattern members and checks that those are not null.
    /// Throws <code>ArgumentNullException</code> when the object is null.
    /// </param>
    /// <param name="maybeStarPattern">The <code language="ruby">MaybeStarPattern</code> value to assign for the <code>MaybeStarPattern</code> member.</param>
    /// <param name="comma">The <code language="ruby">Comma</code> value to assign for the <code>Comma</code> member.</param>
    /// <returns>
    /// <para>
    /// The <code language="ruby">true</code> return value is a convenience to use the method in the argument list of a constructor.
    /// </para>
    /// </returns>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyMaybeStarPattern maybeStarPattern, PyComma comma)
    {
        // Both leading members are required, while the trailing sequence is an Option and so has
        // no null check.
        if (maybeStarPattern is null) throw new System.ArgumentNullException("MaybeStarPattern", "PyOpenSequencePattern must not contain null members.");
        if (comma is null) throw new System.ArgumentNullException("Comma", "PyOpenSequencePattern must not contain null members.");
        return true;
    }

    /// <summary>
    /// The main constructor of the class PyOpenSequencePattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyOpenSequencePattern(PyMaybeStarPattern maybeStarPattern, PyComma comma, Option<PyMaybeSequencePattern> maybeSequencePattern, int __filler)
      : base(0)
    {
        // Field assignment stays in the main constructor; validation is done by the internal
        // overloads before reaching it.
        this.MaybeStarPattern = maybeStarPattern;
        this.Comma = comma;
        this.MaybeSequencePattern = maybeSequencePattern;
    }

    /// <summary>
    /// The constructor of the class that cannot be null
    /// </summary>
    /// <param name="maybeStarPattern"></param>
    /// <param name="comma"></param>
    /// <param name="maybeSequencePattern"></param>
    /// <param name="locationInfo"></param>
    [ExcludeFromCodeCoverage]
    internal PyOpenSequencePattern(PyMaybeStarPattern maybeStarPattern, PyComma comma, Option<PyMaybeSequencePattern> maybeSequencePattern, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(maybeStarPattern, comma) ? maybeStarPattern : null, comma, maybeSequencePattern)
    { }

    /// <summary>
    /// The constructor of the class that cannot be null
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyOpenSequencePattern(ref LocationInfo locationInfo, PyMaybeStarPattern maybeStarPattern, PyComma comma, Option<PyMaybeSequencePattern> maybeSequencePattern)
      : base(ref locationInfo, false)
    {
        // Same assignments as the main constructor, with location information and the node marked
        // as not an error.
        this.MaybeStarPattern = maybeStarPattern;
        this.Comma = comma;
        this.MaybeSequencePattern = maybeSequencePattern;
    }

    /// <summary>
    /// The isError flag lets derived types choose between a normal node and an error node while
    /// keeping the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyOpenSequencePattern(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

/// <summary>
/// The constructors intended to be used for error handling.
/// </summary>

    [ExcludeFromCodeCoverage]
    protected internal PyOpenSequencePattern(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node from a location only; all three members stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyOpenSequencePattern(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Wraps a single plain atom, used when the parsed text could not form this pattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyOpenSequencePattern(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return PyConstants.OpenSequencePattern;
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
        // Slot order is pattern, comma, trailing sequence, and must match the serializer order and
        // SlotCount.
        switch (index)
        {
          case 0:
                // Required members fill the slot directly, while the optional member fills through
                // its Option.
                return slot.Fill(MaybeStarPattern);
          case 1:
                return slot.Fill(Comma);
          case 2:
                // An empty option still occupies slot 2, keeping the slot count fixed at 3.
                return MaybeSequencePattern.Fill(ref slot);
          default:
            // Any index outside 0 to 2 is a caller error.
            throw new System.ArgumentException("Index out of bounds");
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // Must stay equal to the number of cases handled in GetSlot.
            return 3;
        }
    }

    /// <summary>
    /// This factory is used to create copies of the <see cref="PyOpenSequencePattern"/> during tree-translation
    /// and to get initial <see cref="PyOpenSequencePattern.Builder">builders</see> for <see cref="PyOpenSequencePattern"/> trees.
    /// This factory also is what allows this class to implement the empty nodes pattern.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyOpenSequencePattern, Builder> Factory
    {
        get
        {
            // Lazy creation without locking; a race creates duplicate but stateless factories and
            // is harmless.
            return factory ?? (factory = new Factory406());
        }
    }

    private static Factory406 factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyOpenSequencePattern>
    {
        public override long Key
        {
            get
            {
                // Changing this key makes earlier serialized trees of this type unreadable.
                return PyOpenSequencePattern.uniqueKey;
            }
        }

        protected override void WriteChildren(PyOpenSequencePattern node, SerializerContext ctx)
        {
            // Children are written in slot order; CreateObject reads them in the same order.
            ctx.Write<PyMaybeStarPattern>(node.MaybeStarPattern);
            ctx.Write<PyComma>(node.Comma);
            node.MaybeSequencePattern.Serialize(ctx);
        }

        protected override PyOpenSequencePattern CreateObject(SerializerContext ctx)
        {
            // The casts throw InvalidCastException if the stream holds a different node type at
            // this position.
            PyMaybeStarPattern maybeStarPattern = (PyMaybeStarPattern)ctx.Read();
            PyComma comma = (PyComma)ctx.Read();
            Option<PyMaybeSequencePattern> maybeSequencePattern = Option<PyMaybeSequencePattern>.Read(ctx);
            // Uses the non-validating constructor, so null members read from the stream are not
            // rejected.
            return new PyOpenSequencePattern(maybeStarPattern, comma, maybeSequencePattern, 0);
        }
    }

    /// <summary>
    /// Must be unique among exported serializer keys.
    /// </summary>
    private const long uniqueKey = 638309936253273020L;

    [ExcludeFromCodeCoverage]
    private class Factory406 : Factory<PyOpenSequencePattern, Builder>
    {
        protected override PyOpenSequencePattern CreateErrorNode(ref LocationInfo location)
        {
            return new PyOpenSequencePattern(ref location);
        }

        protected override PyOpenSequencePattern CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyOpenSequencePattern(text);
        }

        public override Builder CreateBuilder(PyOpenSequencePattern node)
        {
            return new Builder(node);
        }
    }

/// <summary>
/// The builder for the actual non-abstract node type <see cref="PyOpenSequencePattern"/>. 
/// This builder can be used to build instances of <see cref="PyOpenSequencePattern"/> nodes using an
/// object initializer just like <see href="http://msdn.microsoft.com/en-us/library/vstudio/bb384062.aspx">C# object initializers</see>.
///
/// <para>The members of this builder are defined in <see cref="PyOpenSequencePattern"/> by
/// the following construct:</para>
/// <para><code language="ruby">%pattern_capture(OpenSequencePattern): MaybeSequencePattern &lt; MaybeStarPattern, Comma, MaybeSequencePattern &gt;;</code></para>
/// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyOpenSequencePattern>
    {
        private Member<PyMaybeStarPattern> maybeStarPattern;
        /// <summary>
        /// The builder has no member for Comma; built nodes reuse the origin's comma or get one
        /// from the emitter.
        /// </summary>
        private Member<PyMaybeSequencePattern> maybeSequencePattern;

        /// <summary>
        /// <para>Store this member into a local variable to avoid repeated CompoundProperty lookups.</para>
        /// <code language="cs">MaybeStarPattern</code> this is the value for the <see cref="MaybeStarPattern"/>
        /// member
        /// definition taken from the grammar is:
        /// <para><code language="ruby">MaybeStarPattern: PyMaybeStarPattern;</code></para>
        /// </summary>
        /// <value>An instanced object of type <see cref="PyMaybeStarPattern"/>.</value>
        public PyMaybeStarPattern MaybeStarPattern
        {
            get
            {
                return maybeStarPattern.Value;
            }

            set
            {
                // The required member rejects null at assignment time rather than at build time.
                maybeStarPattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MaybeStarPattern value can't be null."), this);
            }
        }

        /// <code language="cs">public TBuilder GetMaybeStarPatternBuilder&lt;TBuilder, TNode&gt;();</code>
        /// <summary>
        /// <para>
        /// This function provides access to the PyMaybeStarPattern builder member. If that member had no previous builder, then this
        /// function will create one, configure it with the current member value and return it to you.
        /// </para>
        /// <para>
        /// Use this function to make any modifications to this member. Once you configure the builder with the desired
        /// set of actions, you may let the builder continue to exist and make modifications or you may get
        /// rid of it. This builder is still available by accessing the property <code language="cs">MaybeStarPattern</code>,
        /// which return the actual built PyMaybeStarPattern member defined by this grammar construct:
        /// <code language="ruby">MaybeStarPattern: PyMaybeStarPattern;</code>
        /// </para>
        /// <para>
        /// The type of this member is PyMaybeStarPattern, so the builder returned here is of type
        /// PyMaybeStarPattern.
        /// </para>
        /// </summary>
        /// <typeparam name="TNode">The type of node that this CompoundProperty represents or any node convertible to that node type.</typeparam>
        /// <typeparam name="TBuilder">The type of builder that this CompoundProperty requires or any builder convertible to that builder type.</typeparam>
        /// <param name="factory">The factory for the builder to be used if no previous builder exists.</param>
        /// <returns>The builder for the PyMaybeStarPattern member.</returns>
        public TBuilder GetMaybeStarPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyMaybeStarPattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder( factory, ref maybeStarPattern);
        }

        /// <summary>
        /// <para>
        /// Use this property to assign a new builder to this builder member. The builder you
        /// assign will be ignored if you provide a valid value to the <see cref="MaybeStarPattern"/> property.
        /// </para>
        /// <para>
        /// The type of builder required for this member is PyMaybeStarPattern. If the type of the builder
        /// you provide is not convertible to a PyMaybeStarPattern builder, then an exception will be thrown
        /// when you attempt to build this builder.
        /// </para>
        /// </summary>
        public void SetMaybeStarPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyMaybeStarPattern
        {
            maybeStarPattern.SetBuilder(builder, this);
        }

        public MemberProxy<PyMaybeStarPattern> GetMaybeStarPatternSlot()
        {
            return CreateMemberProxy<Builder, PyMaybeStarPattern>(this, static self => ref self.maybeStarPattern);
        }

        /// <summary>
        /// <para>Store this member into a local variable to avoid repeated CompoundProperty lookups.</para>
        /// <code language="cs">MaybeSequencePattern</code> this is the value for the <see cref="MaybeSequencePattern"/>
        /// member
        /// definition taken from the grammar is:
        /// <para><code language="ruby">MaybeSequencePattern: PyMaybeSequencePattern?;</code></para>
        /// </summary>
        /// <value>
        /// The value of this member may be null of type <see cref="PyMaybeSequencePattern"/>.
        /// </value>
        public PyMaybeSequencePattern MaybeSequencePattern
        {
            get
            {
                return maybeSequencePattern.Value;
            }

            set
            {
                // Null is allowed here because the member is optional in the grammar.
                maybeSequencePattern.SetValue(value, this);
            }
        }

        /// <code language="cs">public TBuilder GetMaybeSequencePatternBuilder&lt;TBuilder, TNode&gt;();</code>
        /// <summary>
        /// <para>
        /// This function provides access to the PyMaybeSequencePattern builder member. If that member had no previous builder, then this
        /// function will create one, configure it with the current member value and return it to you.
        /// </para>
        /// <para>
        /// Use this function to make any modifications to this member. Once you configure the builder with the desired
        /// set of actions, you may let the builder continue to exist and make modifications or you may get
        /// rid of it. This builder is still available by accessing the property <code language="cs">MaybeSequencePattern</code>,
        /// which return the actual built PyMaybeSequencePattern member defined by this grammar construct:
        /// <code language="ruby">MaybeSequencePattern: PyMaybeSequencePattern?;</code>
        /// </para>
        /// <para>
        /// The type of this member is PyMaybeSequencePattern, so the builder returned here is of type
        /// PyMaybeSequencePattern.Builder.
        /// </para>
        /// </summary>
        /// <typeparam name="TNode">The type of node that this CompoundProperty represents or any node convertible to that node type.</typeparam>
        /// <typeparam name="TBuilder">The type of builder that this CompoundProperty requires or any builder convertible to that builder type.</typeparam>
        /// <param name="factory">The factory for the builder to be used if no previous builder exists.</param>
        /// <returns>The builder for the PyMaybeSequencePattern member.</returns>
        public TBuilder GetMaybeSequencePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyMaybeSequencePattern where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder( factory, ref maybeSequencePattern);
        }

        /// <summary>
        /// <para>This method provides access to the builder attached to the <see cref="MaybeSequencePattern"/> member.</para>
        /// <para>
        /// If that member had no previous builder, then the builder will be created and configured with the current
        /// member value and then returned.
        /// </para>
        /// <para>
        /// Use this function to make any modifications to this member. Once you configure the builder with the desired
        /// set of actions, you may let the builder continue to exist and make modifications or you may get
        /// rid of it. This builder is still available by accessing the property <code language="cs">MaybeSequencePattern</code>,
        /// which return the actual built PyMaybeSequencePattern member defined by this grammar construct:
        /// <code language="ruby">MaybeSequencePattern: PyMaybeSequencePattern?;</code>
        /// </para>
        /// <para>
        /// The type of this member is <code>PyMaybeSequencePattern</code>, so the builder returned here is of type
        /// <code>PyMaybeSequencePattern.Builder</code>.
        /// </para>
        /// </summary>
        public PyMaybeSequencePattern.Builder GetMaybeSequencePatternBuilder()
        {
            // Uses this type's factory so the returned builder is a
            // PyMaybeSequencePattern.Builder.
            return GetMaybeSequencePatternBuilder(PyMaybeSequencePattern.Factory);
        }

        /// <summary>
        /// <para>
        /// Use this property to assign a new builder to this builder member. The builder you
        /// assign will be ignored if you provide a valid value to the <see cref="MaybeSequencePattern"/> property.
        /// </para>
        /// <para>
        /// The type of builder required for this member is PyMaybeSequencePattern. If the type of the builder
        /// you provide is not convertible to a PyMaybeSequencePattern builder, then an exception will be thrown
        /// when you attempt to build this builder.
        /// </para>
        /// </summary>
        public void SetMaybeSequencePatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyMaybeSequencePattern
        {
            maybeSequencePattern.SetBuilder(builder, this);
        }

        public MemberProxy<PyMaybeSequencePattern> GetMaybeSequencePatternSlot()
        {
            return CreateMemberProxy<Builder, PyMaybeSequencePattern>(this, static self => ref self.maybeSequencePattern);
        }

        public Builder(PyOpenSequencePattern origin = null)
          : base(origin)
        {
            if (origin is object)
            {
                // Only the required member is copied; the optional one is set just when present,
                // leaving an empty member otherwise.
                this.maybeStarPattern.Value = origin.MaybeStarPattern;
                if ((origin.MaybeSequencePattern.HasValue))
                {
                    this.maybeSequencePattern.Value = origin.MaybeSequencePattern.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return PyConstants.OpenSequencePattern;
            }
        }

        protected override PyOpenSequencePattern BuildImpl()
        {
            if (Origin is object)
            {
                // A builder on the optional member takes priority over its stored value.
                return Origin.Copy(maybeStarPattern.GetValue(), maybeSequencePattern.Builder?.Build() ?? maybeSequencePattern.Value, CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, the emitter creates the comma; a missing MaybeStarPattern
                    // raises ArgumentNullException, which is translated below.
                    return PyEmit.Instance.OpenSequencePattern(maybeStarPattern.GetValue(), maybeSequencePattern.Builder?.Build() ?? maybeSequencePattern.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the emitter's null-argument failure into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// <para>py_grammar.PyOpenSequencePattern.Copy</para>
    /// <para>
    /// The actual <c>Copy</c> method signature in the grammar is:
    /// <code language="ruby">%property_values_wrap(Another.Factory): Copy(MaybeStarPattern, MaybeSequencePattern);</code>
    /// </para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyOpenSequencePattern Copy(PyMaybeStarPattern maybeStarPattern = null, Option<PyMaybeSequencePattern>? maybeSequencePattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The comma cannot be changed through Copy and is always taken from this node; a null
        // optional argument keeps the current trailing sequence.
        PyOpenSequencePattern copy = PyEmit.Instance.CreateOpenSequencePattern((maybeStarPattern ?? this.MaybeStarPattern),this.Comma,(maybeSequencePattern ?? this.MaybeSequencePattern));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child, including the comma, is rewritten through the replacer context so deeper
        // replacements are picked up.
        return PyEmit.Instance.CreateOpenSequencePattern(ctx.Apply(this.MaybeStarPattern), ctx.Apply(this.Comma), ctx.Apply(this.MaybeSequencePattern));
    }
}
