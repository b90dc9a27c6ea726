/*
 * Represents the optional IN SINGLE or IN MULTIPLE SESSION clause of T12Data isolated loading as
 * an immutable syntax-tree node with three children: an optional IN keyword, a single-or-multiple
 * keyword and the SESSION keyword. GetSlot, the serializer and Replace visit the children in that
 * order. Instances are made by TdEmit.Instance, directly or through Copy. The nested Builder
 * stores the IN flag as a nullable bool and the single-or-multiple choice as an enum value, and
 * rebuilds the keyword nodes from them.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdIsolatedLoadingInSession : TdCompound
    {
        public readonly Option<SqlKeyword> In;

        public readonly TdSingleOrMultipleKeyword SingleOrMultiple;

        public readonly SqlKeyword Session;

        /// <summary>
        /// Only SingleOrMultiple and Session are required; In is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session)
        {
             // SingleOrMultiple is checked first, so when both members are null, the exception
             // names "SingleOrMultiple".
             string memberNameWhichIsNull = singleOrMultiple == null ? "SingleOrMultiple" : session == null ? "Session" : default(string);

             if (memberNameWhichIsNull != null)
                    throw new ArgumentNullException(memberNameWhichIsNull, $"{nameof(TdIsolatedLoadingInSession)} must not contain null members.");

			 return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInSession(Option<SqlKeyword> @in, TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session) : this(MemberValidation(singleOrMultiple, session) ? @in : default, singleOrMultiple, session, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInSession(Option<SqlKeyword> @in, TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(singleOrMultiple, session) ? @in : default, singleOrMultiple, session) { }

        /// <summary>
        /// The __filler parameter only separates this unvalidated overload from the internal
        /// validating one; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInSession(Option<SqlKeyword> @in, TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session, int __filler) : base(0)
        {
            this.In = @in;

            this.SingleOrMultiple = singleOrMultiple;

            this.Session = session;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInSession(ref LocationInfo locationInfo, Option<SqlKeyword> @in, TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session) : base(ref locationInfo, false)
        {
            In = @in;
            SingleOrMultiple = singleOrMultiple;
            Session = session;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInSession(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingInSession(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node that has a location but no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingInSession(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInSession(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.IsolatedLoadingInSession; }
        }

        /// <summary>
        /// Slot order In, SingleOrMultiple, Session must match SlotCount and the serializer's write
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => In.Fill(ref slot),
                1 => slot.Fill(SingleOrMultiple),
                2 => slot.Fill(Session),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #region Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolatedLoadingInSession, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolatedLoadingInSession, Builder>
        {
            protected override TdIsolatedLoadingInSession CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolatedLoadingInSession(ref location);
            }

            protected override TdIsolatedLoadingInSession CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolatedLoadingInSession(text);
            }

            public override Builder CreateBuilder(TdIsolatedLoadingInSession node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        /// <summary>
        /// A null argument keeps the current member; Session is always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingInSession Copy(bool? @in = default(bool?), SingleOrMultipleKeyword? singleOrMultiple = default(SingleOrMultipleKeyword?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A non-null singleOrMultiple always produces a new keyword node from TdEmit with
            // default comments, so any comments on the old keyword are not carried over; @in true
            // adds IN, false removes it.
            TdIsolatedLoadingInSession copy = TdEmit.Instance.CreateIsolatedLoadingInSession(@in == default(bool?) ? In : @in == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.In : Option.Empty, singleOrMultiple == null ? SingleOrMultiple : TdEmit.Instance.SingleOrMultipleKeyword(singleOrMultiple.Value, default(Zenletia.Common.AST.Comments)), Session);

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIsolatedLoadingInSession(ctx.Apply(In), ctx.Apply(SingleOrMultiple), ctx.Apply(Session));
        }

        #region Serializer

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate; uniqueKey tags this node type in
        /// serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolatedLoadingInSession>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdIsolatedLoadingInSession node, SerializerContext ctx)
            {
                // In serializes through its Option so that an absent IN round-trips as empty.
                node.In.Serialize(ctx);
                ctx.Write(node.SingleOrMultiple);
                ctx.Write(node.Session);
            }

            protected override TdIsolatedLoadingInSession CreateObject(SerializerContext ctx)
            {
                // Reads happen left to right in the same order as WriteChildren, without null
                // validation.
                return new TdIsolatedLoadingInSession(Option<SqlKeyword>.Read(ctx), (TdSingleOrMultipleKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723623743529;

        #endregion Serializer

        public const string NodeName = "IsolatedLoadingInSession";

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolatedLoadingInSession>
        {
            private bool? @in;
            /// <summary>
            /// A plain enum value rather than a node, so a builder without an origin starts from
            /// the enum's default value.
            /// </summary>
            private SingleOrMultipleKeyword singleOrMultiple;

            public Builder(TdIsolatedLoadingInSession origin = default(TdIsolatedLoadingInSession)) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.In.HasValue)
                    {
                        this.@in = origin.In.HasValue;
                    }
                    // Turns the origin's keyword node back into its enum kind; BuildImpl then uses
                    // this value to make the keyword node again.
                    this.singleOrMultiple = (SingleOrMultipleKeyword)origin.SingleOrMultiple.Kind;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.IsolatedLoadingInSession; }
            }

            public bool? In
            {
                get
                {
                    return @in;
                }
                set
                {
                    this.@in = value;
                    SetModified();
                }
            }

            public SingleOrMultipleKeyword SingleOrMultiple
            {
                get
                {
                    return singleOrMultiple;
                }
                set
                {
                    this.singleOrMultiple = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Always passes singleOrMultiple to Copy as a non-null value, so even an unchanged
            /// builder replaces the origin's keyword node with a new one.
            /// </summary>
            protected override TdIsolatedLoadingInSession BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(@in, this.singleOrMultiple, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // In this path an ArgumentNullException from TdEmit is rethrown as the
                        // builder's missing-member exception.
                        return TdEmit.Instance.IsolatedLoadingInSession(this.singleOrMultiple, @in, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion Builder
    }
}
