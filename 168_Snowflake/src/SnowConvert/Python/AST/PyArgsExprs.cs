using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary> Represents <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />. </summary>
    public class PyArgsExprs : Snowflake.SnowConvert.Python.AST.PyArgs
    {
        /// <summary>
        /// Positional arguments as PyArgExpr items separated by PyComma. The validating
        /// constructors reject null here, but the protected filler constructor used by
        /// deserialization stores whatever it is given.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> ArgExprs;
        /// <summary>
        /// Option is a value type, because Copy takes it as a nullable, so this field is never
        /// null. An absent value means the call has no trailing keyword arguments.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> CommaKwargs;
        public const string NodeName = "ArgsExprs";

        /// <summary> Gets the name of the node. </summary>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgExpr.GetName" /> </returns>
        public override string GetName()
        {
            // Returns null when the sequence is empty, so callers must handle a null name.
            return this.ArgExprs.FirstOrDefault()?.GetName();
        }

        /// <summary> Gets the names of the node. </summary>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgExpr.GetName" />s </returns>
        public override string[] GetNames()
        {
            // Yields one name per argument expression, in source order. An empty sequence gives an
            // empty array, not null.
            return this.ArgExprs.Select(x => x.GetName()).ToArray();
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" /> with no location info.
        /// </summary>
        /// <param name="argExprs"> The argument expressions. </param>
        /// <param name="commaKwargs"> The optional trailing keyword arguments. </param>
        [ExcludeFromCodeCoverage]
        internal PyArgsExprs (Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> commaKwargs) : this (MemberValidation(argExprs)? argExprs : null, commaKwargs, 0)
        {
        }

        /// <summary> Verifies that the parameters supplied aren't null. </summary>
        /// <param name="argExprs"> The ArgExprs param.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs)
        {
            {
                // This method either throws or returns true. The null branch of the conditional in
                // the calling constructors is therefore never taken.
                System.String paramName;
                // Only ArgExprs is checked; CommaKwargs is a value type and cannot be null.
                paramName = argExprs == null ? "ArgExprs" : null;
                if (paramName != null) throw new System.ArgumentNullException(paramName, "PyArgsExprs must not contain null members.");
            }
            return true;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="PyArgsExprs" /> with no location info and skips all validations and normalizations.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsExprs(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> commaKwargs, int __filler) : base (0)
        {
            // No validation happens here, so a null ArgExprs read back by the serializer is stored
            // as is.
            this.ArgExprs = argExprs;
            this.CommaKwargs = commaKwargs;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.
        /// </summary>
        /// <param name="argExprs"> The argument expressions. </param>
        /// <param name="commaKwargs"> The optional trailing keyword arguments. </param>
        /// <param name="locationInfo"> The location information.</param>
        [ExcludeFromCodeCoverage]
        internal PyArgsExprs (Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> commaKwargs, ref Zenletia.Common.AST.LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(argExprs)? argExprs : null, commaKwargs)
        {
        }

        /// <summary> Initializes a new instance of <see cref="PyArgsExprs" /> with location info.</summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> commaKwargs) : base (ref locationInfo, false)
        {
            // The validating constructor with location info has already checked argExprs before
            // this runs.
            this.ArgExprs = argExprs;
            this.CommaKwargs = commaKwargs;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="PyArgsExprs" /> and optionally marks node as error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        /// <summary> 
        /// Initializes a new instance of an error <see cref="PyArgsExprs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgsExprs (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base (text)
        {
        }

        /// <summary> 
        /// Initializes a new instance of an error <see cref="PyArgsExprs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgsExprs (ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor; neither member is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsExprs(Zenletia.Common.AST.PlainAtom node) : base (node)
        {
        }

        /// <summary> Gets the type of the AST.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get{ 
                // This must stay equal to Builder.TypeId, since both identify the same node kind.
                return PyConstants.ArgsExprs;
            }
        }

        /// <summary> Gets the slot with the specified index.</summary>
        /// <param name="index"> Zero-based index of the slot.</param>
        /// <param name="slot"> The slot to store the value.</param>
        /// <returns> Index of the next slot.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The slot order, ArgExprs then CommaKwargs, must agree with SlotCount and with the
            // order the serializer writes.
            switch (index)              {
                case 0:                  return this.ArgExprs.Fill(ref slot);
                case 1:                  return this.CommaKwargs.Fill(ref slot);
                // Any index other than 0 or 1 is outside the two slots.
                default: throw new System.ArgumentException ("Index out of bounds");
            }
        }

        /// <summary> Gets the number of members.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get{ 
                // This count must change together with the cases in GetSlot.
                return 2;
            }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsExprs, Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder> factory;

        /// <summary> Gets the factory. </summary>
        /// <value> The factory. </value>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsExprs, Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder> Factory
        {
          get{ 
                // There is no lock, so concurrent first accesses can each create a factory
                // instance; only one of them stays stored.
                return factory ?? (factory = new Factory257 ());
            }
        }

        /// <summary> Copies the node.</summary>
        /// <param name="argExprs"> Optional replacement for the argument expressions.</param>
        /// <param name="commaKwargs"> Optional replacement for the trailing keyword arguments.</param>
        /// <param name="trackerTokenSource"> Optional tracker token source.</param>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</returns>
        [ExcludeFromCodeCoverage]
        public Snowflake.SnowConvert.Python.AST.PyArgsExprs Copy(
            Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs = null,
            Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs>? commaKwargs = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argExprs keeps the current sequence, so Copy cannot set it to null. A
            // commaKwargs left at default keeps the current option. To drop the keyword arguments,
            // pass an Option that has no value.
            Snowflake.SnowConvert.Python.AST.PyArgsExprs node = Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateArgsExprs(argExprs ?? this.ArgExprs, commaKwargs.HasValue ? commaKwargs.Value : this.CommaKwargs);
            
            // Registers the new node with the tracker token source so the copy can be linked back
            // to this node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary> Replaces the children with the specified context.</summary>
        /// <param name="ctx">The replacement context.</param>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children go through the replacement context, and a new node is built from the
            // results; this node is left unchanged.
            return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateArgsExprs(ctx.Apply<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma>(this.ArgExprs), ctx.Apply<Snowflake.SnowConvert.Python.AST.PyCommaKwargs>(this.CommaKwargs));
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory257 : Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsExprs, Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder>
        {
            /// <summary>
            /// The error node carries only location info and sets neither member.
            /// </summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsExprs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyArgsExprs(ref location);
            }

            /// <summary>
            /// The error node keeps the raw atoms it was parsed from.
            /// </summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsExprs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyArgsExprs(text);
            }

            /// <summary>
            /// The builder starts from the given node's members, so unchanged members carry over.
            /// </summary>
            public override Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyArgsExprs node)
            {
                return new PyArgsExprs.Builder(node);
            }
        }

        /// <summary> Serializer for <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Snowflake.SnowConvert.Python.AST.PyArgsExprs>
        {
            /// <summary> Gets the unique serializer key.  </summary>
            public override long Key
            {
              // This key selects this serializer when data is read back.
              get{ 
                    return uniqueKey;
                }
            }

            /// <summary> Writes the children.</summary>
            /// <param name="node"><see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</param>
            /// <param name="ctx">Serialization context.</param>
            protected override void WriteChildren(Snowflake.SnowConvert.Python.AST.PyArgsExprs node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or the members are
                // misread.
                node.ArgExprs.Serialize(ctx);
                node.CommaKwargs.Serialize(ctx);
            }

            /// <summary> Creates a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</summary>
            /// <param name="ctx">Serialization context.</param>
            /// <returns><see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.</returns>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsExprs CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips the null check and records no location
                // info.
                return new PyArgsExprs (Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma>.Read(ctx), Zenletia.Common.AST.Option<Snowflake.SnowConvert.Python.AST.PyCommaKwargs>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// This key ties stored data to this serializer. Changing it makes data written earlier
        /// unreadable by this class.
        /// </summary>
        private const long uniqueKey = 638309936253095120;

        /// <summary>
        /// Builder for <see cref="Snowflake.SnowConvert.Python.AST.PyArgsExprs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Python.AST.PyArgsExprs>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder" /> class.
            /// </summary>
            /// <param name="origin">The node that must be used to populate the initial values of the builder.</param>
            public Builder (Snowflake.SnowConvert.Python.AST.PyArgsExprs origin = null) : base (origin)
            {
                // Without an origin, every member starts empty.
                if (origin != null)
                {
                    this.argExprs = origin.ArgExprs;
                    // When the origin has no keyword arguments, the member is left unset rather
                    // than assigned an empty value.
                    if (origin.CommaKwargs.HasValue)
                    {
                        this.commaKwargs.Value = origin.CommaKwargs.Value;
                    }
                }
            }

            /// <summary> Gets the builder type as int.</summary>
            public override int TypeId
            {
              get{ 
                    return PyConstants.ArgsExprs;
                }
            }

            /// <summary>
            /// A value assigned directly. BuildImpl ignores it whenever argExprsBuilder exists.
            /// </summary>
            private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprs;
            private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> argExprsBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> commaKwargs;

            public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> ArgExprsBuilder
            {
                  get {
                        // Created lazily from the current argExprs. Once it exists, its result
                        // takes precedence over argExprs in BuildImpl.
                        return this.argExprsBuilder ?? (this.argExprsBuilder = this.CreateSequenceBuilder<PyArgExpr, PyComma>(this.argExprs));
                    }
            }
            public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyArgExpr, Snowflake.SnowConvert.Python.AST.PyComma> ArgExprs
            {
                get {
                        return this.argExprs;
                    }
                set {
                        // Setting a sequence directly drops any sequence builder, so the assigned
                        // value is what gets built.
                        this.argExprs = value;
                        this.SetModified();
                        // Without this reset, edits made earlier through ArgExprsBuilder would
                        // override the new value.
                        this.argExprsBuilder = null;
                    }
            }

            public Snowflake.SnowConvert.Python.AST.PyCommaKwargs CommaKwargs
            {
              get{ 
                    return this.commaKwargs.Value;
                }
              set{ 
                    // Unlike the Kwargs setter in PyArgsKwargs, this setter has no null check of
                    // its own.
                    this.commaKwargs.SetValue(value, this);
                }
            }

            /// <summary> 
            /// Gets the <see cref="PyCommaKwargs" /> builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder of the child node.</typeparam>
            /// <param name="factory">The builder factory.</param>
            /// <returns>Value of <see cref="PyCommaKwargs" />.</returns>
            public TBuilder GetCommaKwargsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)            where TNode : Snowflake.SnowConvert.Python.AST.PyCommaKwargs            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a child builder tied to the commaKwargs member. Its built result is
                // preferred over the stored value in BuildImpl.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Python.AST.PyCommaKwargs, TNode, TBuilder>(factory, ref this.commaKwargs);
            }

            /// <summary> 
            /// Sets the <see cref="PyCommaKwargs" /> builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The child builder.</param>
            public void SetCommaKwargsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Python.AST.PyCommaKwargs        
            {
                this.commaKwargs.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> GetCommaKwargsSlot()
            {
                // The proxy works through a ref to the member, so writes through it change this
                // builder's state.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder, Snowflake.SnowConvert.Python.AST.PyCommaKwargs>(this, (ref Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyCommaKwargs> (Snowflake.SnowConvert.Python.AST.PyArgsExprs.Builder builder) => ref builder.commaKwargs));
            }

            /// <summary> Builds this instance.</summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsExprs BuildImpl()
            {
                // With an origin, the node is copied, so the origin's tracking and unchanged
                // members carry over.
                if (this.Origin != null)
                {
                      // For each member, a built child builder wins over the stored value. A null
                      // sequence here makes Copy keep the origin's sequence.
                      return this.Origin.Copy(this.argExprsBuilder?.Build() ?? this.argExprs, this.commaKwargs.Builder?.Build() ?? this.commaKwargs.Value, this.CopyTrackerToken);
                }

                try
                {
                      // Without an origin, the node is created fresh. A null ArgExprs makes the
                      // validation throw.
                      return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.ArgsExprs(this.argExprsBuilder?.Build() ?? this.argExprs, this.commaKwargs.Builder?.Build() ?? this.commaKwargs.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                      // The null-argument error is turned into the builder's missing-member error,
                      // so callers learn which member was never set.
                      throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
