using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary> Represents <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />. </summary>
    public class PyArgsKwargs : Snowflake.SnowConvert.Python.AST.PyArgs
    {
        /// <summary>
        /// Never null when the node is made through the validating constructors or through the
        /// builder. The filler constructor stores whatever it is given.
        /// </summary>
        public readonly Snowflake.SnowConvert.Python.AST.PyKwargs Kwargs;
        public const string NodeName = "ArgsKwargs";

        /// <summary> Gets the name of the node. </summary>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyKwargs.GetName" /> </returns>
        public override string GetName()
        {
            // Delegates to the keyword arguments, so a null Kwargs reached through the filler
            // constructor throws here.
            return this.Kwargs.GetName();
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" /> with no location info.
        /// </summary>
        /// <param name="kwargs"> The keyword arguments. </param>
        [ExcludeFromCodeCoverage]
        internal PyArgsKwargs (Snowflake.SnowConvert.Python.AST.PyKwargs kwargs) : this (MemberValidation(kwargs)? kwargs : null, 0)
        {
        }

        /// <summary> Verifies that the parameters supplied aren't null. </summary>
        /// <param name="kwargs"> The Kwargs param.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Python.AST.PyKwargs kwargs)
        {
            {
                // This method either throws or returns true; the null branch in the calling
                // constructors is never taken.
                System.String paramName;
                paramName = kwargs == null ? "Kwargs" : null;
                if (paramName != null) throw new System.ArgumentNullException(paramName, "PyArgsKwargs must not contain null members.");
            }
            return true;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="PyArgsKwargs" /> with no location info and skips all validations and normalizations.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsKwargs(Snowflake.SnowConvert.Python.AST.PyKwargs kwargs, int __filler) : base (0)
        {
            // No validation happens here; this constructor is the one deserialization uses.
            this.Kwargs = kwargs;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.
        /// </summary>
        /// <param name="kwargs"> The keyword arguments. </param>
        /// <param name="locationInfo"> The location information.</param>
        [ExcludeFromCodeCoverage]
        internal PyArgsKwargs (Snowflake.SnowConvert.Python.AST.PyKwargs kwargs, ref Zenletia.Common.AST.LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(kwargs)? kwargs : null)
        {
        }

        /// <summary> Initializes a new instance of <see cref="PyArgsKwargs" /> with location info.</summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsKwargs(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Python.AST.PyKwargs kwargs) : base (ref locationInfo, false)
        {
            // The validating constructor with location info has already checked kwargs before this
            // runs.
            this.Kwargs = kwargs;
        }

        /// <summary> 
        /// Initializes a new instance of <see cref="PyArgsKwargs" /> and optionally marks node as error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsKwargs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        /// <summary> 
        /// Initializes a new instance of an error <see cref="PyArgsKwargs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgsKwargs (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base (text)
        {
        }

        /// <summary> 
        /// Initializes a new instance of an error <see cref="PyArgsKwargs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgsKwargs (ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor; Kwargs stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgsKwargs(Zenletia.Common.AST.PlainAtom node) : base (node)
        {
        }

        /// <summary> Gets the type of the AST.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get{ 
                // This must stay equal to Builder.TypeId, since both identify the same node kind.
                return PyConstants.ArgsKwargs;
            }
        }

        /// <summary> Gets the slot with the specified index.</summary>
        /// <param name="index"> Zero-based index of the slot.</param>
        /// <param name="slot"> The slot to store the value.</param>
        /// <returns> Index of the next slot.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)              {
                // The only slot is the keyword arguments node itself; any other index throws.
                case 0:                  return slot.Fill (this.Kwargs);
                default: throw new System.ArgumentException ("Index out of bounds");
            }
        }

        /// <summary> Gets the number of members.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
          get{ 
                // This count must change together with the cases in GetSlot.
                return 1;
            }
        }

        private static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsKwargs, Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder> factory;

        /// <summary> Gets the factory. </summary>
        /// <value> The factory. </value>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsKwargs, Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder> Factory
        {
          get{ 
                // Created on first access without a lock, then reused.
                return factory ?? (factory = new Factory258 ());
            }
        }

        /// <summary> Copies the node.</summary>
        /// <param name="kwargs"> Optional replacement for the keyword arguments.</param>
        /// <param name="trackerTokenSource"> Optional tracker token source.</param>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</returns>
        [ExcludeFromCodeCoverage]
        public Snowflake.SnowConvert.Python.AST.PyArgsKwargs Copy(
            Snowflake.SnowConvert.Python.AST.PyKwargs kwargs = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null kwargs keeps the current keyword arguments, so Copy can never clear them.
            Snowflake.SnowConvert.Python.AST.PyArgsKwargs node = Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateArgsKwargs(kwargs ?? this.Kwargs);
            
            // Registers the new node with the tracker token source so the copy can be linked back
            // to this node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary> Replaces the children with the specified context.</summary>
        /// <param name="ctx">The replacement context.</param>
        /// <returns> <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The child is passed through the replacement context and a new node is built; this
            // node is left unchanged.
            return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateArgsKwargs(ctx.Apply<Snowflake.SnowConvert.Python.AST.PyKwargs>(this.Kwargs));
        }

        [ExcludeFromCodeCoverage]
        private class Factory258 : Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyArgsKwargs, Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder>
        {
            /// <summary>
            /// The error node carries only location info and sets no Kwargs.
            /// </summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsKwargs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyArgsKwargs(ref location);
            }

            /// <summary>
            /// The error node keeps the raw atoms it was parsed from.
            /// </summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsKwargs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyArgsKwargs(text);
            }

            /// <summary>
            /// The builder starts from the given node's Kwargs.
            /// </summary>
            public override Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyArgsKwargs node)
            {
                return new PyArgsKwargs.Builder(node);
            }
        }

        /// <summary> Serializer for <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Snowflake.SnowConvert.Python.AST.PyArgsKwargs>
        {
            /// <summary> Gets the unique serializer key.  </summary>
            public override long Key
            {
              get{ 
                    // This key selects this serializer when data is read back.
                    return uniqueKey;
                }
            }

            /// <summary> Writes the children.</summary>
            /// <param name="node"><see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</param>
            /// <param name="ctx">Serialization context.</param>
            protected override void WriteChildren(Snowflake.SnowConvert.Python.AST.PyArgsKwargs node, SerializerContext ctx)
            {
                // The single child written here is read back by CreateObject through ctx.Read.
                ctx.Write(node.Kwargs);
            }

            /// <summary> Creates a new instance of <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</summary>
            /// <param name="ctx">Serialization context.</param>
            /// <returns><see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.</returns>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsKwargs CreateObject(SerializerContext ctx)
            {
                // The cast throws if the object read back is not a PyKwargs. The filler
                // constructor skips the null check.
                return new PyArgsKwargs ((Snowflake.SnowConvert.Python.AST.PyKwargs)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// This key ties stored data to this serializer. Changing it makes data written earlier
        /// unreadable by this class.
        /// </summary>
        private const long uniqueKey = 638309936253097400;

        /// <summary>
        /// Builder for <see cref="Snowflake.SnowConvert.Python.AST.PyArgsKwargs" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Python.AST.PyArgsKwargs>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder" /> class.
            /// </summary>
            /// <param name="origin">The node that must be used to populate the initial values of the builder.</param>
            public Builder (Snowflake.SnowConvert.Python.AST.PyArgsKwargs origin = null) : base (origin)
            {
                if (origin != null)
                {
                    // Without an origin, Kwargs stays unset, and building then fails with a
                    // missing-member error.
                    this.kwargs.Value = origin.Kwargs;
                }
            }

            /// <summary> Gets the builder type as int.</summary>
            public override int TypeId
            {
              get{ 
                    return PyConstants.ArgsKwargs;
                }
            }

            /// <summary>
            /// Holds either a value or a child builder for the keyword arguments.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyKwargs> kwargs;

            public Snowflake.SnowConvert.Python.AST.PyKwargs Kwargs
            {
              get{ 
                    return this.kwargs.Value;
                }
              set{ 
                    // Null is rejected at assignment, so an unset member can only come from never
                    // assigning it.
                    this.kwargs.SetValue(value ?? throw new System.ArgumentNullException ("value", "Kwargs value can't be null."), this);
                }
            }

            /// <summary> 
            /// Gets the <see cref="PyKwargs" /> builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder of the child node.</typeparam>
            /// <param name="factory">The builder factory.</param>
            /// <returns>Value of <see cref="PyKwargs" />.</returns>
            public TBuilder GetKwargsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)            where TNode : Snowflake.SnowConvert.Python.AST.PyKwargs            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a child builder tied to the kwargs member so the keyword arguments can
                // be edited in place.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Python.AST.PyKwargs, TNode, TBuilder>(factory, ref this.kwargs);
            }

            /// <summary> 
            /// Sets the <see cref="PyKwargs" /> builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The child builder.</param>
            public void SetKwargsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Python.AST.PyKwargs        
            {
                this.kwargs.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Python.AST.PyKwargs> GetKwargsSlot()
            {
                // The proxy works through a ref to the member, so writes through it change this
                // builder's state.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder, Snowflake.SnowConvert.Python.AST.PyKwargs>(this, (ref Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Python.AST.PyKwargs> (Snowflake.SnowConvert.Python.AST.PyArgsKwargs.Builder builder) => ref builder.kwargs));
            }

            /// <summary> Builds this instance.</summary>
            protected override Snowflake.SnowConvert.Python.AST.PyArgsKwargs BuildImpl()
            {
                // With an origin, the node is copied, so its tracking carries over.
                if (this.Origin != null)
                {
                      // If GetValue yields null, Copy keeps the origin's Kwargs instead of
                      // failing.
                      return this.Origin.Copy(this.kwargs.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                      // Without an origin, a null Kwargs makes the validation throw.
                      return Snowflake.SnowConvert.Python.AST.PyEmit.Instance.ArgsKwargs(this.kwargs.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                      // The null-argument error is turned into the builder's missing-member error.
                      throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
