/*
 * Models a Python try statement whose handlers are except* blocks as an immutable node, paired
 * with a mutable Builder, a cached factory and a serializer. The Builder starts empty or from an
 * existing node and holds each member either as a plain value or as a child builder. BuildImpl
 * then either copies the origin node or emits a new one through PyEmit. The six members Try,
 * Colon, Body, Excepts, Else and Finally appear in one fixed order in GetSlot, WriteChildren,
 * CreateObject and Replace, so reordering any one of these requires reordering the others to
 * match.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTryExceptStar : PyTry
    {
		/// <summary>
		/// Mutable counterpart of the node. For every member, BuildImpl prefers the result of an
		/// attached child builder and falls back to the stored value only when no builder is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<PyTryExceptStar>
        {
            private Member<PyBlock> body;
            private Sequence<PyExceptStarBlock> excepts;
            /// <summary>
            /// Built lazily by ExceptsBuilder from the current excepts. Once it exists, BuildImpl
            /// uses its output instead of the plain excepts sequence.
            /// </summary>
            private SequenceBuilder<PyExceptStarBlock> exceptsBuilder;

            private Member<PyElse> @else;

            private Member<PyFinally> @finally;

            /// <summary>
            /// The origin is also handed to the base class, and BuildImpl uses it to choose between
            /// copying and emitting. Else and Finally are copied only when the origin actually has
            /// them, so absent options leave those members unset.
            /// </summary>
            public Builder(PyTryExceptStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.body.Value = origin.Body;
                    // The handler sequence is reused as is. No sequence builder is created until
                    // ExceptsBuilder is first read.
                    this.excepts = origin.Excepts;
                    
                    if (origin.Else.HasValue)
                    {
                        this.@else.Value = origin.Else.Value;
                    }
                    if (origin.Finally.HasValue)
                    {
                        this.@finally.Value = origin.Finally.Value;
                    }
                }
            }

            /// <summary>
            /// Returns the same constant as the node's AstType, so a builder and its node report
            /// one type id.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.TryExceptStar; }
            }

            public PyBlock Body
            {
                get
                {
                    return this.body.Value;
                }
                set
                {
                    // A required member, so null is rejected at once. The Else and Finally setters
                    // accept null.
                    this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
                }
            }

            /// <summary>
            /// The body member is passed by reference so the shared helper acts on this builder's
            /// own member rather than on a copy of it.
            /// </summary>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.body);
            }

            /// <summary>
            /// Convenience overload that uses the default PyBlock factory.
            /// </summary>
            public PyBlock.Builder GetBodyBuilder()
            {
                return GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            }

            /// <summary>
            /// Attaches a caller-supplied child builder. At build time its Build result takes
            /// precedence over any stored Body value.
            /// </summary>
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
            {
                this.body.SetBuilder((IAstBuilder<PyBlock>)builder, this);
            }

            /// <summary>
            /// The delegate returns the field by reference, so the proxy reads and writes the live
            /// member of whichever builder it is given.
            /// </summary>
            public MemberProxy<PyBlock> GetBodySlot()
            {
                return CreateMemberProxy<Builder, PyBlock>(this, delegate (Builder builder) { return ref builder.body; });
            }

            public Sequence<PyExceptStarBlock> Excepts
            {
                get { return this.excepts; }
                set
                {
                    // Assigning a new sequence drops any cached sequence builder. Without that
                    // reset, BuildImpl would still prefer the stale builder's output over this new
                    // value.
                    this.excepts = value;
                    SetModified();
                    this.exceptsBuilder = null;
                }
            }

            public SequenceBuilder<PyExceptStarBlock> ExceptsBuilder
            {
                get 
                { 
                    // Created on first access from the current excepts and cached until Excepts is
                    // assigned again.
                    return this.exceptsBuilder ?? (this.exceptsBuilder = this.CreateSequenceBuilder(excepts));
                }
            }

            public PyElse.Builder GetElseBuilder()
            {
                return GetElseBuilder<PyElse, PyElse.Builder>(Snowflake.SnowConvert.Python.AST.PyElse.Factory);
            }

            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref this.@else);
            }

            
            public PyElse Else
            {
                get
                {
                    return this.@else.Value;
                }
                set
                {
                    // Null is accepted here and means the statement has no else clause.
                    this.@else.SetValue(value, this);
                }
            }


            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse
            {
                this.@else.SetBuilder((IAstBuilder<PyElse>)builder, this);
            }

            public MemberProxy<PyElse> GetElseSlot()
            {
                return CreateMemberProxy<Builder, PyElse>(this, delegate (Builder builder) { return ref builder.@else; });
            }
            
            public PyFinally.Builder GetFinallyBuilder()
            {
                return GetFinallyBuilder<PyFinally, PyFinally.Builder>(Snowflake.SnowConvert.Python.AST.PyFinally.Factory);
            }

            public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFinally where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyFinally, TNode, TBuilder>(factory, ref this.@finally);
            }

            
            
            public PyFinally Finally
            {
                get
                {
                    return this.@finally.Value;
                }
                set
                {
                    // As with Else, null is allowed and means there is no finally clause.
                    this.@finally.SetValue(value, this);
                }
            }


            public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFinally
            {
                this.@finally.SetBuilder((IAstBuilder<PyFinally>)builder, this);
            }

            public MemberProxy<PyFinally> GetFinallySlot()
            {
                return CreateMemberProxy<Builder, PyFinally>(this, delegate (Builder builder) { return ref builder.@finally; });
            }




            /// <summary>
            /// Each member resolves as child builder output when a builder is attached, otherwise
            /// as the stored value. With an origin, the origin's Try and Colon tokens are kept and
            /// the copy is tracked with CopyTrackerToken. Without one, a fresh node is emitted that
            /// also carries the builder's Comments.
            /// </summary>
            protected override PyTryExceptStar BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Else and Finally are always passed as explicit Option values, so Copy's
                    // fallback to the origin's members never applies to them, and the builder's
                    // current state decides.
                    return this.Origin.Copy(
                        ((IBuilder<PyBlock>)this.body.Builder)?.Build() ?? this.body.Value,
                        ((BaseBuilder<Sequence<PyExceptStarBlock>>)this.exceptsBuilder)?.Build() ?? this.excepts,
                        (Option<PyElse>)(((IBuilder<PyElse>)this.@else.Builder)?.Build() ?? this.@else.Value),
                        (Option<PyFinally>)(((IBuilder<PyFinally>)this.@finally.Builder)?.Build() ?? this.@finally.Value),
                        
                        base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.TryExceptStar(
                            ((IBuilder<PyBlock>)this.body.Builder)?.Build() ?? this.body.Value,
                        ((BaseBuilder<Sequence<PyExceptStarBlock>>)this.exceptsBuilder)?.Build() ?? this.excepts,
                        ((IBuilder<PyElse>)this.@else.Builder)?.Build() ?? this.@else.Value,
                        ((IBuilder<PyFinally>)this.@finally.Builder)?.Build() ?? this.@finally.Value,
                            this.Comments);
                    }
                    catch (ArgumentNullException x)
                    {
                        // An ArgumentNullException here comes from a required member such as Body
                        // that was never set. It is rethrown as the base class's missing-member
                        // exception.
                        throw base.GetMissingMemberException(x);
                    }                    
                }
            }






        }

		/// <summary>
		/// Must equal the number of cases GetSlot handles, indexes 0 through 5.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

		/// <summary>
		/// Index order follows member declaration order. Tokens and Body fill the slot directly,
		/// while the sequence and the two options fill it themselves, which lets them represent an
		/// empty or absent member.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Try);
                case 1: return slot.Fill(this.Colon);
                case 2: return slot.Fill(this.Body);
                case 3: return Excepts.Fill(ref slot);
                case 4: return Else.Fill(ref slot);
                case 5: return Finally.Fill(ref slot);
                // Any index outside 0 to 5, for example 6, ends up here.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Backing field for Factory, null until the first read.
        /// </summary>
        private static TryExceptStarFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTryExceptStar, Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                if (factory == null) factory = new TryExceptStarFactory();
                return factory;
            }
        }

		/// <summary>
		/// Builds error nodes from either a source location or raw text, and wraps an existing node
		/// in a Builder through CreateBuilder.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private class TryExceptStarFactory : Factory<PyTryExceptStar, Builder>
        {
            protected override PyTryExceptStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyTryExceptStar(ref location);
            }

            protected override PyTryExceptStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTryExceptStar(text);
            }

            public override PyTryExceptStar.Builder CreateBuilder(PyTryExceptStar node)
            {
                return new PyTryExceptStar.Builder(node);
            }
        }

        /// <summary>
        /// Value reported as Key by the Serializer below to tag this node type.
        /// </summary>
        private const long uniqueKey = 638366885269132720L;

		/// <summary>
		/// Exported as an ISerializerDelegate through MEF composition, so it can be discovered by
		/// contract rather than referenced directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTryExceptStar>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: the two tokens, then
            /// Body, then the handler sequence, then the two options.
            /// </summary>
            protected override void WriteChildren(PyTryExceptStar node, SerializerContext ctx)
            {
                ctx.Write(node.Try);
                ctx.Write(node.Colon);
                ctx.Write(node.Body);
                node.Excepts.Serialize(ctx);
                node.Else.Serialize(ctx);
                node.Finally.Serialize(ctx);
            }
            
            protected override PyTryExceptStar CreateObject(SerializerContext ctx)
            {                
                // The trailing 0 selects the constructor with the filler parameter, so
                // deserialized nodes skip MemberValidation.
                return new PyTryExceptStar(
                    (PyKeyword)ctx.Read(),
                (PyPunctuator)ctx.Read(),
                (PyBlock)ctx.Read(),
                Sequence<PyExceptStarBlock>.Read(ctx),
                Option<PyElse>.Read(ctx),
                Option<PyFinally>.Read(ctx),
                0
                );
            }
        }

        public override string GetName()
        {
            // The node's name is taken from its Body.
            return this.Body.GetName();
        }


        /// <summary>
        /// The try keyword token. Copy always keeps it, while Replace passes it through the
        /// replacer context.
        /// </summary>
        public readonly PyKeyword Try;

        public readonly PyPunctuator Colon;
        public readonly PyBlock Body;
        /// <summary>
        /// Handler blocks in source order. MemberValidation requires the sequence to be non-null.
        /// </summary>
        public readonly Sequence<PyExceptStarBlock> Excepts;
        /// <summary>
        /// Else and Finally are options, so their absence is represented by an empty Option rather
        /// than by null.
        /// </summary>
        public readonly Option<PyElse> Else;
        public readonly Option<PyFinally> Finally;
        public const string NodeName = "TryExceptStar";
        
		/// <summary>
		/// A null argument keeps this node's member. For example, node.Copy(body: b) yields a node
		/// with b and the same Excepts, Else and Finally. Try and Colon are never replaced, and the
		/// new node is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public PyTryExceptStar Copy(
            PyBlock body = null, 
            Sequence<PyExceptStarBlock> excepts = null, 
            Option<PyElse>? @else = null, 
            Option<PyFinally>? @finally = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateTryExceptStar(
                this.Try,
                 this.Colon,
                body ?? this.Body,
                excepts ?? this.Excepts,
                @else ?? this.Else,
                @finally ?? this.Finally
                );

            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #region Implementation details

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts)
        {
            if (@try == null) throw new ArgumentNullException("Try", "PyTryExceptStar must not contain null members.");
            if (colon == null) throw new ArgumentNullException("Colon", "PyTryExceptStar must not contain null members.");
            if (body == null) throw new ArgumentNullException("Body", "PyTryExceptStar must not contain null members.");
            if (excepts == null) throw new ArgumentNullException("Excepts", "PyTryExceptStar must not contain null members.");
            return true;
        }

		/// <summary>
		/// Validates the members, then chains to the filler constructor, which stores them without
		/// any location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PyTryExceptStar(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts, Option<PyElse> @else, Option<PyFinally> @finally)     
            : this(MemberValidation(@try, colon, body, excepts) ? @try : null, colon, body, excepts, @else, @finally, 0)
        {
            
        }

		/// <summary>
		/// The unused int only gives this constructor a distinct signature, so it stores the
		/// members without validating them.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PyTryExceptStar(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts, Option<PyElse> @else, Option<PyFinally> @finally, int __filler)
            : base(0)
        {
            
            Try = @try;
            Colon = colon;
            Body = body;
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }

		/// <summary>
		/// Same validation as above, but the node keeps a source location and is marked as not
		/// being an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PyTryExceptStar(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts, Option<PyElse> @else, Option<PyFinally> @finally, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@try, colon, body, excepts) ? @try : null, colon, body, excepts, @else, @finally)
        {
            
        }

		[ExcludeFromCodeCoverage]
        protected PyTryExceptStar(ref LocationInfo locationInfo, PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExceptStarBlock> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
            : base(ref locationInfo, false)
        {            
            Try = @try;
            Colon = colon;
            Body = body;
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }

		/// <summary>
		/// Sets only the location and the error flag and leaves every member unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PyTryExceptStar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

		/// <summary>
		/// Error node built from raw text, as used by the factory. All members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyTryExceptStar(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		/// <summary>
		/// Error node at a location, with the error flag set to true. This is what the factory's
		/// CreateErrorNode uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyTryExceptStar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		/// <summary>
		/// Wraps a plain atom and leaves all members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PyTryExceptStar(PlainAtom node)
            : base(node)
        {
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId.
            get { return PyConstants.TryExceptStar; }
        }

		/// <summary>
		/// Unlike Copy, every member, Try and Colon included, is passed through the replacer
		/// context in slot order before the new node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                return PyEmit.Instance.CreateTryExceptStar(
                    ctx.Apply(this.Try),
                    ctx.Apply(this.Colon),
                    ctx.Apply(this.Body),
                    ctx.Apply(this.Excepts),
                    ctx.Apply(this.Else),
                    ctx.Apply(this.Finally)
                    );
        }

        #endregion



    }
}
