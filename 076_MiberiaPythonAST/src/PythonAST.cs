/*
 * Defines three Python syntax tree nodes: a primary expression made of an optional await, an atom
 * and a sequence of tails; a lambda double-star keyword parameter; and a lambda parameter holding
 * a name. Each node follows the same pattern. Internal constructors null-check children before
 * delegating to protected constructors that store them, and GetSlot and SlotCount expose the
 * children by index. Copy and Replace rebuild nodes through PyEmit.Instance, and a nested
 * serializer writes and reads the children in a fixed order. A nested Builder collects edits, then
 * builds either a copy of an origin node or a new node, while error-node constructors reached
 * through each NodeFactory create placeholder nodes from a location or from plain text.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
    // Node Primary (PyPrimary) 
    public class PyPrimary : PyCompound
    {
        #region Children

        /// <summary>
        /// Optional await marker; unlike the other children it is not checked by MemberValidation,
        /// and both Copy and the Builder handle it as a bool? rather than as a node.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyAwait> Await;

        /// <summary>
        /// Required child; both validating constructors throw ArgumentNullException if it is null.
        /// </summary>
        public readonly PyAtomElem AtomElem;

        /// <summary>
        /// Required; MemberValidation rejects null, and it occupies slot 2.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<PyTail> Tail;

        #endregion

        #region Ctors

        // Constructors 
        public const string NodeName = "Primary";

        /// <summary>
        /// Returns true or throws, so it can be called inside a constructor-initializer argument
        /// list, where statements are not allowed, and still run before the chained constructor.
        /// AtomElem is checked before Tail, so when both are null only "AtomElem" is reported as
        /// the parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static bool MemberValidation(PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail)
        {
            var nullParam = atomElem == null ? "AtomElem" : tail == null ? "Tail" : null;
            if (nullParam != null) throw new System.ArgumentNullException(nullParam, $"{nameof(PyPrimary)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal PyPrimary(Zenletia.Common.AST.Option<PyAwait> @await, PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail) : this(MemberValidation(atomElem, tail) ? @await : default, atomElem, tail, 0) { }

        /// <summary>
        /// Same validation, but keeps the parse location by delegating to the location overload,
        /// which marks the node as a regular, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyPrimary(Zenletia.Common.AST.Option<PyAwait> @await, PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(atomElem, tail) ? @await : default, atomElem, tail) { }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it stores the
        /// children without checks and is the constructor the serializer's CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPrimary(Zenletia.Common.AST.Option<PyAwait> @await, PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail, int __filler)
            : base(0)
        {
            Await = @await;
            AtomElem = atomElem;
            Tail = tail;
        }

        /// <summary>
        /// Passes false to the base so the node carrying this location is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPrimary(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<PyAwait> @await, PyAtomElem atomElem, Zenletia.Common.AST.Sequence<PyTail> tail)
            : base(ref locationInfo, false)
        {
            Await = @await;
            AtomElem = atomElem;
            Tail = tail;
        }
        #region ErrorNode Constructors
        /// <summary>
        /// The caller chooses the error flag; the children stay at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPrimary(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from a sequence of plain text atoms, used by
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;); the children stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyPrimary(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Shorthand for an error node at a location: passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyPrimary(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyPrimary(PlainAtom node)
            : base(node)
        { }
        #endregion // ErrorNode ctors
        #endregion // ctors
        #region Properties 

        /// <summary>
        /// Builder.TypeId returns the same PyConstants.Primary value; the two must stay equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Primary;

        /// <summary>
        /// Maps indexes 0, 1 and 2 to Await, AtomElem and Tail in declaration order, matching
        /// SlotCount; any other index throws ArgumentException. The option and sequence children
        /// fill the slot themselves, while the single node is handed to slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => Await.Fill(ref slot),
            1 => slot.Fill(AtomElem),
            2 => Tail.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };


        /// <summary>
        /// Must equal the number of non-default cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first read of Factory and then shared by every PyPrimary.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// The new modifier hides the base Factory, so callers get a factory typed to PyPrimary and
        /// its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyPrimary, Builder> Factory => factory ?? (factory = new NodeFactory());


        #endregion

        # region Public Methods

        [ExcludeFromCodeCoverage]
        public PyPrimary Copy(bool? @await = null, PyAtomElem atomElem = null, Zenletia.Common.AST.Sequence<PyTail> tail = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreatePrimary(@await == null ? this.Await : (@await == false ? (Option<PyAwait>)Option.Empty : PyEmit.Instance.Await()), atomElem ?? AtomElem, tail ?? Tail);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after the replacer context has been applied to each child, in the same
        /// Await, AtomElem, Tail order as the slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreatePrimary(ctx.Apply(Await), ctx.Apply(AtomElem), ctx.Apply(Tail));
        #endregion

        #region Node Factory

        /// <summary>
        /// Connects the generic factory to this node's error constructors and to its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyPrimary, Builder>
        {
            protected override PyPrimary CreateErrorNode(ref LocationInfo location)
            => new PyPrimary(ref location);

            protected override PyPrimary CreateErrorNode(Sequence<PlainAtom> text)
            => new PyPrimary(text);

            public override Builder CreateBuilder(PyPrimary node)
            => new Builder(node);
        }
        #endregion // Node Factory

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it; Key tags
        /// this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyPrimary>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Await, AtomElem and Tail in this order; CreateObject must read them back in
            /// the same order, or the values would land in the wrong children.
            /// </summary>
            protected override void WriteChildren(PyPrimary node, SerializerContext ctx)
            {
                node.Await.Serialize(ctx);
                ctx.Write<PyAtomElem>(node.AtomElem);
                node.Tail.Serialize(ctx);
            }
            protected override PyPrimary CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked filler constructor, so on read no null check runs and
                // no location is attached.
                var result = new PyPrimary(Option<PyAwait>.Read(ctx), (PyAtomElem)ctx.Read(), Sequence<PyTail>.Read(ctx), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag this node type.
        /// </summary>
        private const long uniqueKey = 637812126296626040L;

        #region Builder

        /// <summary>
        /// Mutable builder. With an origin it builds a Copy of that node from the recorded values;
        /// without one it creates a new node and reports any required member that is missing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyPrimary>
        {
            bool? _await;
            Zenletia.Common.AST.BaseBuilder.Member<PyAtomElem> _atomElem;
            /// <summary>
            /// Holds a directly assigned sequence; once _tailBuilder exists, its result takes
            /// precedence over this field in BuildImpl.
            /// </summary>
            Sequence<PyTail> _tail;
            SequenceBuilder<PyTail> _tailBuilder;


            public Builder(PyPrimary origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A present await is loaded as true; an absent one leaves _await null, which
                    // Copy also treats as keeping the origin's empty Await.
                    if (origin.Await.HasValue) _await = origin.Await.HasValue;
                    _atomElem.Value = origin.AtomElem;
                    _tail = origin.Tail;
                }
            }

            public override int TypeId =>
            PyConstants.Primary;


            /// <summary>
            /// Any assignment, including null, marks the builder modified.
            /// </summary>
            public bool? Await
            {
                get => _await;
                set
                {
                    _await = value;
                    SetModified();
                }
            }
            public PyAtomElem AtomElem
            {
                get => _atomElem.Value;
                // Null is always rejected here, even when editing an origin, and the builder
                // itself is passed to SetValue.
                set { _atomElem.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AtomElem)} value can't be null."), this); }
            }
            /// <summary>
            /// Obtains a nested builder for AtomElem from the given factory through a reference to
            /// _atomElem, so the nested builder is stored in this builder's own member.
            /// </summary>
            public TBuilder GetAtomElemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode:PyAtomElem where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
            return GetBuilder<PyAtomElem, TNode, TBuilder>(factory, ref _atomElem);
            }
            public void SetAtomElemBuilder<TNode>(IAstBuilder<TNode> builder)where TNode: PyAtomElem
            {
            _atomElem.SetBuilder(builder, this);}
            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's
            /// member rather than a copy of it.
            /// </summary>
            public MemberProxy<PyAtomElem> GetAtomElemSlot()
            {
                return CreateMemberProxy(this, builder => ref builder._atomElem);
            }
            /// <summary>
            /// Created lazily from the current _tail on first access; from then on its built
            /// sequence replaces _tail in BuildImpl.
            /// </summary>
            public SequenceBuilder<PyTail> TailBuilder =>
            _tailBuilder ?? (_tailBuilder = CreateSequenceBuilder<PyTail>(_tail));
            public Zenletia.Common.AST.Sequence<PyTail> Tail
            {
                get => _tail;
                // Assigning a sequence drops any existing TailBuilder, so earlier builder edits
                // cannot override the new value; the next TailBuilder access starts from this
                // sequence.
                set
                {
                    _tail = value;
                    SetModified();
                    _tailBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, builds a Copy in which null values keep the origin's children; for
            /// example, a builder made from a primary with await, with only Await set to false,
            /// yields that primary without await. Without an origin, PyEmit.Instance.Primary
            /// receives the members plus Comments, and an ArgumentNullException for a missing
            /// member is turned into the builder's missing-member exception. Comments are passed
            /// only on this new-node path.
            /// </summary>
            protected override PyPrimary BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(_await, _atomElem.GetValue(), _tailBuilder?.Build() ?? _tail, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.Primary(_atomElem.GetValue(), _await, (_tailBuilder?.Build() ?? _tail), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    // Node LambdaKwds (PyLambdaKwds) 
    public class PyLambdaKwds : PyCompound
    {
        #region Children

        /// <summary>
        /// Set by the constructors, but neither Copy nor the Builder accepts a replacement; Copy
        /// always reuses it.
        /// </summary>
        public readonly PyOperator DoubleStar;

        public readonly PyLambdaParamNoDefault LambdaParamNoDefault;

        #endregion

        #region Ctors

        // Constructors 
        public const string NodeName = "LambdaKwds";

        /// <summary>
        /// The ternary always yields doubleStar, because MemberValidation returns true or throws
        /// before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaKwds(PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault)
            : this(MemberValidation(doubleStar, lambdaParamNoDefault) ? doubleStar : null, lambdaParamNoDefault, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static bool MemberValidation(PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault)
        {
            // DoubleStar is tested first, so when both are null the exception names "DoubleStar".
            var nullParam = doubleStar == null ? "DoubleStar" : lambdaParamNoDefault == null ? "LambdaParamNoDefault" : null;
            if (nullParam != null) throw new System.ArgumentNullException(nullParam, $"{nameof(PyLambdaKwds)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload called by the serializer; the int only separates its signature from
        /// the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaKwds(PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault, int __filler)
            : base(0)
        {
            DoubleStar = doubleStar;
            LambdaParamNoDefault = lambdaParamNoDefault;
        }

        /// <summary>
        /// Validates, then keeps the location and creates a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaKwds(PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(doubleStar, lambdaParamNoDefault) ? doubleStar : null, lambdaParamNoDefault)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault)
            : base(ref locationInfo, false)
        {
            DoubleStar = doubleStar;
            LambdaParamNoDefault = lambdaParamNoDefault;
        }
        #region ErrorNode Constructors
        /// <summary>
        /// The caller chooses the error flag; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaKwds(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from plain text atoms, created by
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaKwds(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaKwds(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaKwds(PlainAtom node)
            : base(node)
        { }
        #endregion // ErrorNode ctors
        #endregion // ctors
        #region Properties 

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaKwds;

        /// <summary>
        /// Slot 0 is DoubleStar and slot 1 is LambdaParamNoDefault; other indexes throw
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(DoubleStar),
            1 => slot.Fill(LambdaParamNoDefault),
            _ => throw new ArgumentException("Index out of bounds")
        };


        /// <summary>
        /// Must match the two cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read of Factory and then shared by every PyLambdaKwds.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyLambdaKwds, Builder> Factory => factory ?? (factory = new NodeFactory());


        #endregion

        # region Public Methods

        /// <summary>
        /// Only the parameter can be replaced; DoubleStar always comes from this node. Copy() with
        /// no arguments yields a new node with both children unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaKwds Copy(PyLambdaParamNoDefault lambdaParamNoDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateLambdaKwds(DoubleStar, lambdaParamNoDefault ?? LambdaParamNoDefault);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, Replace also lets the context substitute DoubleStar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateLambdaKwds(ctx.Apply(DoubleStar), ctx.Apply(LambdaParamNoDefault));
        #endregion

        #region Node Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyLambdaKwds, Builder>
        {
            protected override PyLambdaKwds CreateErrorNode(ref LocationInfo location)
            => new PyLambdaKwds(ref location);

            protected override PyLambdaKwds CreateErrorNode(Sequence<PlainAtom> text)
            => new PyLambdaKwds(text);

            public override Builder CreateBuilder(PyLambdaKwds node)
            => new Builder(node);
        }
        #endregion // Node Factory

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaKwds>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes DoubleStar and then the parameter; CreateObject reads them in the same order.
            /// </summary>
            protected override void WriteChildren(PyLambdaKwds node, SerializerContext ctx)
            {
                ctx.Write<PyOperator>(node.DoubleStar);
                ctx.Write<PyLambdaParamNoDefault>(node.LambdaParamNoDefault);
            }
            protected override PyLambdaKwds CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked filler constructor, so the read children are not
                // null-checked.
                var result = new PyLambdaKwds((PyOperator)ctx.Read(), (PyLambdaParamNoDefault)ctx.Read(), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag this node type.
        /// </summary>
        private const long uniqueKey = 637823733378476484L;

        #region Builder

        /// <summary>
        /// Tracks only the parameter; the double-star operator is not a builder member, and on the
        /// new-node path PyEmit.Instance.LambdaKwds receives only the parameter and Comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaKwds>
        {
            Zenletia.Common.AST.BaseBuilder.Member<PyLambdaParamNoDefault> _lambdaParamNoDefault;


            public Builder(PyLambdaKwds origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the parameter is loaded from the origin; DoubleStar is reused later by
                    // Origin.Copy.
                    _lambdaParamNoDefault.Value = origin.LambdaParamNoDefault;
                }
            }

            public override int TypeId =>
            PyConstants.LambdaKwds;


            public PyLambdaParamNoDefault LambdaParamNoDefault
            {
                get => _lambdaParamNoDefault.Value;
                // Null is always rejected, even when editing an origin.
                set { _lambdaParamNoDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LambdaParamNoDefault)} value can't be null."), this); }
            }
            /// <summary>
            /// Obtains a nested builder for the parameter from the given factory, stored through a
            /// reference to the member field.
            /// </summary>
            public TBuilder GetLambdaParamNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode:PyLambdaParamNoDefault where TBuilder:BaseBuilder, IAstBuilder<TNode>
            {
            return GetBuilder<PyLambdaParamNoDefault, TNode, TBuilder>(factory, ref _lambdaParamNoDefault);
            }
            public void SetLambdaParamNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)where TNode: PyLambdaParamNoDefault
            {
            _lambdaParamNoDefault.SetBuilder(builder, this);}
            /// <summary>
            /// The lambda returns the field by reference, so the proxy edits this builder's own
            /// member.
            /// </summary>
            public MemberProxy<PyLambdaParamNoDefault> GetLambdaParamNoDefaultSlot()
            {
                return CreateMemberProxy(this, builder => ref builder._lambdaParamNoDefault);
            }

            /// <summary>
            /// With an origin, returns Origin.Copy, which keeps the origin's DoubleStar. Without
            /// one, a missing parameter surfaces as an ArgumentNullException that is converted into
            /// the missing-member exception.
            /// </summary>
            protected override PyLambdaKwds BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(_lambdaParamNoDefault.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.LambdaKwds(_lambdaParamNoDefault.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    // Node LambdaParam (PyLambdaParam) 
    public class PyLambdaParam : PyCompound
    {
        #region Children

        /// <summary>
        /// Only child, exposed as slot 0 and checked for null by MemberValidation.
        /// </summary>
        public readonly PyName Name;

        #endregion

        #region Ctors

        // Constructors 
        public const string NodeName = "LambdaParam";

        /// <summary>
        /// The ternary always yields name, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaParam(PyName name)
            : this(MemberValidation(name) ? name : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static bool MemberValidation(PyName name)
        {
            var nullParam = name == null ? "Name" : null;
            if (nullParam != null) throw new System.ArgumentNullException(nullParam, $"{nameof(PyLambdaParam)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload called by the serializer; the int only separates the signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaParam(PyName name, int __filler)
            : base(0)
        {
            Name = name;
        }

        /// <summary>
        /// Validates the name, then stores it with the location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaParam(PyName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParam(ref Zenletia.Common.AST.LocationInfo locationInfo, PyName name)
            : base(ref locationInfo, false)
        {
            Name = name;
        }
        #region ErrorNode Constructors
        /// <summary>
        /// The caller chooses the error flag; Name stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaParam(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from plain text atoms, created by
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParam(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaParam(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaParam(PlainAtom node)
            : base(node)
        { }
        #endregion // ErrorNode ctors
        #endregion // ctors
        #region Properties 

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaParam;

        /// <summary>
        /// Index 0 is Name; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(Name),
            _ => throw new ArgumentException("Index out of bounds")
        };


        /// <summary>
        /// Must match the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and then shared by every PyLambdaParam.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyLambdaParam, Builder> Factory => factory ?? (factory = new NodeFactory());


        #endregion

        # region Public Methods

        /// <summary>
        /// A null name keeps this node's Name, so Copy() returns a new node equal in content to
        /// this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParam Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateLambdaParam(name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the context-applied Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateLambdaParam(ctx.Apply(Name));
        #endregion

        #region Node Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyLambdaParam, Builder>
        {
            protected override PyLambdaParam CreateErrorNode(ref LocationInfo location)
            => new PyLambdaParam(ref location);

            protected override PyLambdaParam CreateErrorNode(Sequence<PlainAtom> text)
            => new PyLambdaParam(text);

            public override Builder CreateBuilder(PyLambdaParam node)
            => new Builder(node);
        }
        #endregion // Node Factory

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaParam>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PyLambdaParam node, SerializerContext ctx)
            {
                ctx.Write<PyName>(node.Name);
            }
            protected override PyLambdaParam CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked filler constructor, so the read name is not
                // null-checked.
                var result = new PyLambdaParam((PyName)ctx.Read(), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag this node type.
        /// </summary>
        private const long uniqueKey = 637822690937146323L;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaParam>
        {
            /// <summary>
            /// A plain field, unlike the Member-based fields of the other builders, so there is no
            /// nested builder or slot proxy for Name.
            /// </summary>
            PyName _name;


            public Builder(PyLambdaParam origin = null) : base(origin)
            {
                if (origin != null)
                {
                    _name = origin.Name;
                }
            }

            public override int TypeId =>
            PyConstants.LambdaParam;


            public PyName Name
            {
                get => _name;
                // Null is accepted only when editing an origin, where Copy then keeps the origin's
                // Name; without an origin it throws at once.
                set
                {
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null.");
                    _name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, a null _name keeps the origin's Name. Without one,
            /// PyEmit.Instance.LambdaParam receives only the name and no Comments, and an
            /// ArgumentNullException is converted into the missing-member exception.
            /// </summary>
            protected override PyLambdaParam BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(_name, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.LambdaParam(_name);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
