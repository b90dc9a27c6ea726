/*
 * Defines the immutable syntax-tree node for an ALTER SESSION statement, made of two keyword
 * children and a set-or-unset clause. Child nodes are exposed to generic tree walkers by slot
 * index, and the serializer writes and reads them in that same order. New instances come from the
 * internal constructors (which reject null children), from Copy or Replace (which rebuild through
 * SfEmit), from the nested Builder, or from NodeFactory when an error node is needed. Builder only
 * edits the set-or-unset clause; the two keywords come either from the node being copied or from
 * SfEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Children are readonly and set only in constructors, so a change always produces a new node
    /// through Copy, Replace or Builder rather than mutating this one.
    /// </summary>
    public class SfAlterSession : SqlAlterStatement, ISfAst
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Session;
        public readonly SfAlterSessionSetOrUnset SetStatement;

        public override ElementKind GetElementKind() => ElementKind.AlterSession;

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return SfConstants.AlterSession; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            // Indices follow source order, Alter, Session, SetStatement, and must stay consistent
            // with SlotCount of 3 and with the order Serializer writes children.
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Session);
                case 2: return slot.Fill(SetStatement);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        public const String NodeName = "AlterSession";

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always forwards alter
        /// unchanged; its only job is to reject null children before any field is assigned. The
        /// trailing default(int) merely selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterSession(
            SqlKeyword alter,
            SqlKeyword session,
            SfAlterSessionSetOrUnset setStatement)
            : this(MemberValidation(alter, session, setStatement) ? alter : null,
                  session,
                  setStatement,
                  default(int))
        { }

        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ddl", Justification = "There is no better word than 'ddl'")]
        private static Boolean MemberValidation(
            SqlKeyword alter,
            SqlKeyword session,
            SfAlterSessionSetOrUnset setStatement)
        {
            // Reports the first null member in declaration order, so if both Session and
            // SetStatement are null the exception names "Session".
            var paramName =
                alter == null ? "Alter" :
                session == null ? "Session" :
                setStatement == null ? "SetStatement" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(SfAlterSession)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns the children without any null check; the validating constructors chain here
        /// after checking, and Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAlterSession(
            SqlKeyword alter,
            SqlKeyword session,
            SfAlterSessionSetOrUnset setStatement,
            int __filler) : base(0)
        {
            // Reading the static InitToken makes sure this class's static initializers, which read
            // SfLanguageServices.InitToken, have run before the instance is used.
            _ = InitToken;
            this.Alter = alter;
            this.Session = session;
            this.SetStatement = setStatement;
        }

        /// <summary>
        /// Same null validation as the other internal constructor, but the source location is
        /// passed on to the base class with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAlterSession(
            SqlKeyword alter,
            SqlKeyword session,
            SfAlterSessionSetOrUnset setStatement,
            ref LocationInfo locationInfo)
            : this(
                 ref locationInfo,
                 MemberValidation(
                     alter,
                     session,
                     setStatement)
                         ? alter
                         : null,
                 session,
                 setStatement)
        { }

        [ExcludeFromCodeCoverage]
        protected SfAlterSession(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlKeyword session,
            SfAlterSessionSetOrUnset setStatement)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Alter = alter;
            this.Session = session;
            this.SetStatement = setStatement;
        }

        /// <summary>
        /// The error-node constructors leave all three children null; the overload taking only a
        /// location always passes isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAlterSession(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfAlterSession(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfAlterSession(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterSession(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfAlterSession, Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only SetStatement can be swapped; a null argument keeps the current one, so Copy() with
        /// no arguments yields a new node with the same three children. TrackCopy then links the
        /// new node to this one using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAlterSession Copy(
            SfAlterSessionSetOrUnset setStatement = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateAlterSession(
                this.Alter,
                this.Session,
                setStatement ?? this.SetStatement);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Every child is passed through ctx.Apply and a new node is emitted from the results,
        /// keeping the Alter, Session, SetStatement order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterSession(
                ctx.Apply(this.Alter),
                ctx.Apply(this.Session),
                ctx.Apply(this.SetStatement));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        private static readonly Nil InitToken = SfLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022763522L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAlterSession, Builder>
        {
            protected override SfAlterSession CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterSession(ref location);
            }

            protected override SfAlterSession CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterSession(text);
            }

            public override Builder CreateBuilder(SfAlterSession node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAlterSession>
        {
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order; CreateObject reads them back positionally, so
            /// the two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(SfAlterSession node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Session);
                ctx.Write(node.SetStatement);
            }

            /// <summary>
            /// Goes through the unvalidated constructor, so values read here are not null-checked;
            /// a value of another type fails at its cast.
            /// </summary>
            protected override SfAlterSession CreateObject(SerializerContext ctx)
            {
                return new SfAlterSession(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SfAlterSessionSetOrUnset)ctx.Read(),
                    default(int));
            }
        }

        /// <summary>
        /// Represents a builder for <see cref="SfAlterSession"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAlterSession>
        {
            /// <summary>
            /// The builder holds only the set-or-unset clause; Alter and Session are not editable
            /// here.
            /// </summary>
            private Member<SfAlterSessionSetOrUnset> setStatement;

            /// <summary>
            /// Initializes a new instance of the Builder class. <br/>
            /// </summary>
            public Builder(SfAlterSession origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.setStatement.Value = origin.SetStatement;
                }
            }

            /// <summary>
            /// Retrieves the node type id.
            /// </summary>
            public override Int32 TypeId { get { return SfConstants.AlterSession; } }

            public SfAlterSessionSetOrUnset SetStatement
            {
                get { return setStatement.Value; }
                set { setStatement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetStatement value can't be null."), this); }
            }
            
            public TBuilder GetSetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfAlterSessionSetOrUnset
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a child builder for the clause, created through the given factory and
                // tied to this member.
                return GetBuilder(factory, ref setStatement);
            }
            
            public void SetSetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfAlterSessionSetOrUnset
            {
                setStatement.SetBuilder(builder, this);
            }

            public MemberProxy<SfAlterSessionSetOrUnset> GetSetStatementSlot()
            {
                return CreateMemberProxy(this, s => ref s.setStatement);
            }

            /// <summary>
            /// With an origin, the node is copied with the current clause and the copy-tracker
            /// token. Without one, SfEmit builds a new node from the clause and the builder's
            /// comments, and any ArgumentNullException from that call is rethrown as the exception
            /// built by GetMissingMemberException.
            /// </summary>
            protected override SfAlterSession BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.setStatement.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.AlterSession(
                            this.setStatement.GetValue(),
                            this.Comments);
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }
}
