/*
 * Represents a parsed RECONFIGURE statement as an immutable syntax node. It holds a required
 * RECONFIGURE keyword and optional WITH and OVERRIDE keywords. Internal constructors validate the
 * members, then chain to protected constructors that assign the fields; the other protected
 * constructors make error or raw-text nodes and leave the members unset. GetSlot, the Serializer
 * and Replace all walk the members in the same order: Reconfigure, With, Override. New nodes come
 * from TSqlEmit directly, through Copy, or through the nested Builder, which keeps two nullable
 * flags and turns them into a Copy or a fresh emit when built.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;

namespace Miberia.Transact.Sql.Ast
{
    //MD/GrammarElement
    [GrammarElement("RECONFIGURE", true)]
    public class TSqlReconfigureStatement : SqlStat,
        ITSqlAst,
        //Generic Interfaces
        ISqlTopLevelStatement
    {
        /// <summary>
        /// Required keyword; it is null only in nodes made by the error or raw-text constructors,
        /// which never assign it.
        /// </summary>
        public readonly TSqlKeyword Reconfigure;
        /// <summary>
        /// An empty Option means the statement has no WITH; absence is never expressed as null.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        public readonly Option<TSqlKeyword> Override;
        public const string NodeName = @"ReconfigureStatement";
        /// <summary>
        /// The same category string is returned for every instance, whichever optional keywords are
        /// present.
        /// </summary>
        public string CodeUnitCategory { get { return ("OTHER"); } }

        public ElementKind GetElementKind()
        {
            return (ElementKind.Reconfigure);
        }

        /// <summary>
        /// MemberValidation runs while the chained arguments are evaluated, so a null Reconfigure
        /// throws before any field is set. It either throws or returns true, so the original
        /// keyword is passed on, and the trailing 0 selects the protected assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlReconfigureStatement(TSqlKeyword reconfigure, Option<SqlKeyword> with, Option<TSqlKeyword> override_)
            : this(MemberValidation(reconfigure)
                  ? reconfigure
                  : default,
                  with,
                  override_, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword reconfigure)
        {
            // Only Reconfigure is checked, because With and Override are Options and carry absence
            // as an empty value.
            var nullMemberName =
                reconfigure is null
                ? "Reconfigure"
                : default;
            if (nullMemberName is not null)
                throw new System.ArgumentNullException(nullMemberName, $"{"TSqlReconfigureStatement"} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the internal validating one, which
        /// has the same member parameters. The Serializer calls this one directly, so deserialized
        /// nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlReconfigureStatement(//Token Fields
            TSqlKeyword reconfigure, Option<SqlKeyword> with, Option<TSqlKeyword> override_, int __filler)
            : base(0)
        {
            // Reading the static InitToken ensures its initializer, which pulls
            // TSqlLanguageServices.InitToken, has run before a node is constructed.
            _ = InitToken;
            Reconfigure = reconfigure;
            With = with;
            Override = override_;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlReconfigureStatement(TSqlKeyword reconfigure, Option<SqlKeyword> with, Option<TSqlKeyword> override_, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(reconfigure)
                  ? reconfigure
                  : default,
                  with,
                  override_)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlReconfigureStatement(ref LocationInfo locationInfo, //Token Fields
            TSqlKeyword reconfigure, Option<SqlKeyword> with, Option<TSqlKeyword> override_)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Reconfigure = reconfigure;
            With = with;
            Override = override_;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlReconfigureStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlReconfigureStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a source location: every member stays null or default, so code that reads
        /// Reconfigure on such a node must allow null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlReconfigureStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlReconfigureStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.ReconfigureStatement;

        /// <summary>
        /// Slot indexes 0 to 2 follow member order and must agree with SlotCount. The optional
        /// members fill through their Option rather than through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(Reconfigure);
            case 1:
                return With.Fill(ref slot);
            case 2:
                return Override.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlReconfigureStatement, TSqlReconfigureStatement.Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        public TSqlReconfigureStatement Copy(
                System.Nullable<bool> with = default,
            System.Nullable<bool> @override = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateReconfigureStatement(Reconfigure,
                    with.HasValue
                    ? (with.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Option.Empty)
                    : this.With,
                    @override.HasValue
                    ? (@override.Value ? (TSqlKeyword)Keyword.Override : Option.Empty)
                    : this.Override);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply in slot order, and a new node is emitted from the
            // results; this node's readonly fields stay unchanged.
            return TSqlEmit.Instance.CreateReconfigureStatement(ctx.Apply(this.Reconfigure), ctx.Apply(this.With), ctx.Apply(this.Override));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlReconfigureStatement, Builder>
        {
            protected override TSqlReconfigureStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlReconfigureStatement(ref location);
            }

            protected override TSqlReconfigureStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlReconfigureStatement(text);
            }

            public override Builder CreateBuilder(TSqlReconfigureStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TSqlReconfigureStatement>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant, so changing that constant changes the key this
            /// serializer is found under.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                TSqlReconfigureStatement node,
                SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, so a change to one
                // needs the same change in the other.
                ctx.Write(node.Reconfigure);
                node.With.Serialize(ctx);
                node.Override.Serialize(ctx);
            }

            protected override TSqlReconfigureStatement CreateObject(SerializerContext ctx)
            {
                return new TSqlReconfigureStatement(
                    (TSqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<TSqlKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlReconfigureStatement>
        {
            /// <summary>
            /// A flag is copied only when the origin has that keyword, and then it is true. An
            /// absent keyword leaves the flag null, which Copy treats as keep-current, so an
            /// unmodified builder rebuilds the same keywords.
            /// </summary>
            public Builder(TSqlReconfigureStatement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.With.HasValue)
                    {
                        @with = origin.With.HasValue;
                    }
                    if (origin.Override.HasValue)
                    {
                        @override = origin.Override.HasValue;
                    }
                }
            }
            public override int TypeId => TSqlConstants.ReconfigureStatement;

            System.Nullable<bool> @with;
            public System.Nullable<bool> With
            {
                get => @with;
                // Every set marks the builder modified; assigning null returns the flag to
                // keep-the-origin behaviour when built over an origin.
                set
                {
                    this.@with = value;
                    SetModified();
                }
            }
            
            System.Nullable<bool> @override;
            public System.Nullable<bool> Override
            {
                get => @override;
                set
                {
                    this.@override = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flags are handed to Copy with the copy tracker token. Without
            /// one, TSqlEmit builds a new statement from the flags and the collected Comments. An
            /// ArgumentNullException for a missing member is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlReconfigureStatement BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(this.@with, 
                    this.@override, CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.ReconfigureStatement(
                        @with, 
                        @override, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        const long uniqueKey = 639276723842549150L;
    }
}
