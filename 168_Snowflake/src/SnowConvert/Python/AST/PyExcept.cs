/*
 * Models one Python except clause as an immutable syntax node that holds the except keyword, an
 * optional expression with alias, the colon and the body block. The internal constructors validate
 * the required members and then delegate to protected constructors that only assign fields. Other
 * constructors build error nodes from raw text or a location. Traversal reads children through
 * numbered slots, and the serializer writes and reads them in that same order. The nested Builder
 * edits the alias and body, then produces a new node either by copying its origin or by emitting a
 * fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents the <b>except</b> clauses of a <b>try</b> compound statement.
    /// </summary>
    /// <remarks>
    /// Python syntax: <b>except</b> [ <i>expression</i> [ <b>as</b> <i>identifier</i> ] ]
    /// </remarks>
    public class PyExcept : PySmallStat, IPyScopeStatement
    {
        /// <summary>
        /// Except, Colon and Body are required and checked by MemberValidation. ExprAsName is
        /// optional and never validated, so a bare except clause carries an option without a value.
        /// </summary>
        public readonly PyKeyword Except;
        public readonly Option<PyExprAsName> ExprAsName;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Body;

        public const string NodeName = nameof(Except);

        private static ExceptFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so it tells this node's serializer apart from others such as
        /// the one for PyExcepts.
        /// </summary>
        private const long uniqueKey = 638309936253358000L;

        public override string GetName()
        {
            // The null-conditional yields null when the option's Value is null, so a clause
            // without an alias can produce no name.
            return ExprAsName.Value?.GetName();
        }

        public string GetScopeName(AstLocatorToken locator)
        {
            // The scope name is built from the clause's line. If GetLine gives 12, the result is
            // "12_ExceptScopeStat", so two except clauses on the same line would share a scope
            // name.
            return GetLine(locator) + "_ExceptScopeStat";
        }

        /// <summary>
        /// MemberValidation runs inside the argument to this(...), so it throws before any field is
        /// assigned. On success it returns true and the original except value is forwarded. The
        /// trailing 0 only selects the field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body)
            : this(MemberValidation(except, colon, body) ? except : null, exprAsName, colon, body, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword except, PyPunctuator colon, PyBlock body)
        {
            // Reports only the first null, checked in the order Except, Colon, Body. If colon and
            // body are both null, the exception names Colon.
            string missing = except is null ? nameof(Except)
                : colon is null ? nameof(Colon)
                : body is null ? nameof(Body)
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "PyExcept must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields with no checks. The serializer's CreateObject calls this overload
        /// directly, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body, int filler)
            : base(0)
        {
            Except = except;
            ExprAsName = exprAsName;
            Colon = colon;
            Body = body;
        }

        /// <summary>
        /// Same validate-then-delegate pattern as the first constructor, but it keeps source
        /// location and passes isError as false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(except, colon, body) ? except : null, exprAsName, colon, body)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcept(ref LocationInfo locationInfo, PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body)
            : base(ref locationInfo, false)
        {
            Except = except;
            ExprAsName = exprAsName;
            Colon = colon;
            Body = body;
        }

        /// <summary>
        /// The error-node constructors leave every member field unassigned, so Except, Colon and
        /// Body are null on such nodes. ExceptFactory uses the text overload and the
        /// single-location overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcept(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExcept(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExcept(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcept(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Except;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order 0 to 3 and must agree with SlotCount. Adding a member
            // needs both a new case and a larger count.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Except);
                case 1:
                    // The optional alias fills the slot through the option's own Fill instead of
                    // slot.Fill.
                    return ExprAsName.Fill(ref slot);
                case 2:
                    return slot.Fill((Atom)Colon);
                case 3:
                    return slot.Fill((ICompound)Body);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyExcept, Builder> Factory => factory ??= new ExceptFactory();

        [ExcludeFromCodeCoverage]
        public PyExcept Copy(Option<PyExprAsName>? exprAsName = null, PyBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's value. Except and Colon are always reused from
            // this node, so Copy cannot replace them. The new node goes through TrackCopy before
            // it is returned.
            PyExcept copy = PyEmit.Instance.CreateExcept(Except, exprAsName ?? ExprAsName, Colon, body ?? Body);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, the keyword and colon included, passes through ctx.Apply before a new
            // node is emitted.
            return PyEmit.Instance.CreateExcept(ctx.Apply<PyKeyword>(Except), ctx.Apply<PyExprAsName>(ExprAsName), ctx.Apply<PyPunctuator>(Colon), ctx.Apply<PyBlock>(Body));
        }

        [ExcludeFromCodeCoverage]
        private class ExceptFactory : Factory<PyExcept, Builder>
        {
            protected override PyExcept CreateErrorNode(ref LocationInfo location)
            {
                return new PyExcept(ref location);
            }

            protected override PyExcept CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExcept(text);
            }

            public override Builder CreateBuilder(PyExcept node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyExcept>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyExcept node, SerializerContext ctx)
            {
                // Children are written in slot order. CreateObject must read them back in exactly
                // this sequence.
                ctx.Write<PyKeyword>(node.Except);
                node.ExprAsName.Serialize(ctx);
                ctx.Write<PyPunctuator>(node.Colon);
                ctx.Write<PyBlock>(node.Body);
            }

            protected override PyExcept CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them and uses the non-validating
                // overload.
                return new PyExcept((PyKeyword)ctx.Read(), Option<PyExprAsName>.Read(ctx), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExcept>
        {
            /// <summary>
            /// Only the alias and body are editable. The keyword and colon come from Origin when
            /// building by copy.
            /// </summary>
            private BaseBuilder.Member<PyExprAsName> exprAsName;
            private BaseBuilder.Member<PyBlock> body;

            public Builder(PyExcept origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // The alias is copied only when the option has a value, so otherwise the
                    // member stays unset.
                    if (origin.ExprAsName.HasValue)
                    {
                        exprAsName.Value = origin.ExprAsName.Value;
                    }
                    body.Value = origin.Body;
                }
            }

            public override int TypeId => PyConstants.Except;

            public PyExprAsName ExprAsName
            {
                get => exprAsName.Value;
                set => exprAsName.SetValue(value, this);
            }

            public TBuilder GetExprAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExprAsName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExprAsName, TNode, TBuilder>(factory, ref exprAsName);
            }

            public void SetExprAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExprAsName
            {
                exprAsName.SetBuilder((IAstBuilder<PyExprAsName>)builder, this);
            }

            public MemberProxy<PyExprAsName> GetExprAsNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyExprAsName>(this, b => ref b.exprAsName);
            }

            public PyBlock Body
            {
                get => body.Value;
                // Null is rejected here at assignment time, whereas the ExprAsName setter passes
                // any value through.
                set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBlock
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
            }

            public PyBlock.Builder GetBodyBuilder()
            {
                // Shortcut that uses PyBlock's own factory to obtain a body builder.
                return GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBlock
            {
                body.SetBuilder((IAstBuilder<PyBlock>)builder, this);
            }

            public MemberProxy<PyBlock> GetBodySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyBlock>(this, b => ref b.body);
            }

            protected override PyExcept BuildImpl()
            {
                // For each member, the output of an attached child builder takes precedence over a
                // directly set value. With an Origin, Copy keeps the origin's keyword and colon
                // and records the copy token.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        (Option<PyExprAsName>)(((IBuilder<PyExprAsName>)exprAsName.Builder)?.Build() ?? exprAsName.Value),
                        ((IBuilder<PyBlock>)body.Builder)?.Build() ?? body.Value,
                        CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, a fresh node is emitted, and the builder's Comments are
                    // attached to it.
                    return PyEmit.Instance.Except(
                        ((IBuilder<PyExprAsName>)exprAsName.Builder)?.Build() ?? exprAsName.Value,
                        ((IBuilder<PyBlock>)body.Builder)?.Build() ?? body.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting, for example when Body was
                    // never set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
